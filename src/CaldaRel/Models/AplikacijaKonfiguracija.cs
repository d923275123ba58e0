/*
 * Holds one updatable program's settings: where its update comes from, which server endpoint
 * describes it, where its executable sits locally and on the server, and whether to update, back
 * up or install it. Licence data enters only through SetPretplata and the module only through
 * SetModul, because those properties have private setters. UpdateInfo is a separate small record
 * of one version check.
 */
using Newtonsoft.Json;
using System;

namespace CaldaRel.Models
{
    public class AplikacijaKonfiguracija
    {
        public string DownloadUrl { get; set; } = @"https://updater.example/updates/";
        public string KonfiguracijaEndpoint { get; set; } = "norvovik";
        public string Naziv { get; set; } = "Norvovik";
        public bool UkljuciUpdate { get; set; } = true;

        public bool BackupSamoPreuzeteDatoteke { get; set; } = false;

        public bool InstalirajAkoNema { get; set; } = false;

        /// <summary>
        /// Naziv aplikacije za prikaz korisniku —
        /// "BrideNo" vraća "VelriTec (BrideNo.exe)", "Norvovik" vraća
        /// "Fiskalizacija i fakturisanje (Norvovik.exe)" itd. Ako <see cref="Naziv"/>
        /// nije ni jedan poznat, vraća se sam <see cref="Naziv"/>.
        /// </summary>
        [JsonIgnore]
        public string NazivZaPrikaz => (Naziv ?? "").ToLowerInvariant() switch
        {
            "brideno" => "VelriTec (BrideNo.exe)",
            "norvovik" => "Fiskalizacija i fakturisanje (Norvovik.exe)",
            "konverter" => "Konverter PDF izvoda (pdf2dld.exe)",
            "caldarel" => "Program za ažuriranje (CaldaRel.exe)",
            "plate" => "Plate",
            _ => Naziv ?? ""
        };
        /// <summary>
        /// Stays null until SetPretplata copies the licence's version, which may itself be null.
        /// </summary>
        public string Verzija { get; private set; }
        public string PutanjaLokal { get; set; } = @"c:\VelriTec\Reports\Norvovik.exe";
        public string PutanjaServer { get; set; } = @"c:\VelriTec\Reports\Norvovik.exe";
        /// <summary>
        /// The default "0000" is plain text; after SetPretplata it holds the Base64 form of the
        /// licence partner.
        /// </summary>
        public string Partner { get; private set; } = "0000";
        public string Modul { get; private set; }
        public string NazivPartnera { get; private set; } = ".";
        public string MasinaKod { get; private set; } = "x";


        public void SetModul(string modul)
        {
            Modul = modul;
        }
        public void SetPretplata(KorisnikLicenca licenca)
        {
            if (licenca == null)
                throw new ArgumentNullException(nameof(licenca));
            // Encodes the partner as UTF-8 and then Base64, so "1234" becomes "MTIzNA=="; a null
            // licence partner makes GetBytes throw.
            Partner =System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(licenca.Partner));
            NazivPartnera = licenca.NazivFirme;
            Verzija = licenca.Verzija;
            // A blank or null machine code in the licence leaves the current value in place, which
            // is "x" by default.
            if (!string.IsNullOrWhiteSpace(licenca.MasinaKod) && licenca.MasinaKod != null)
            {
                MasinaKod = licenca.MasinaKod;
            }
        }

        
    }

    public class UpdateInfo
    {
        public string Naziv { get; set; } = "Norvovik";
        public string Verzija { get; set; } = "1.0.0";
        public DateTime VremeProvere { get; set; } = DateTime.Now;
        public string DownloadUrl { get; set; } = @"https://updater.example/updates/norvovik.exe";
    }

    
}
