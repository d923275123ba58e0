/*
 * Shares one report form and builds output paths for Excel and PDF exports under a dldizv folder
 * in the user's Documents folder. Both name builders take the same steps. They pass the title
 * through NorvovikStr.FileNameReplace, make sure the folder exists, then clear the way for the
 * file. Whenever a step throws they fall back to another path, so they always return a name.
 * RadnikDto is a plain property bag for an employee record.
 */
namespace Norvovik.Izvestaji
{
    using System;
    using Norvovik.Util;
    using System.IO;

    public class Report
    {
        static IzvestajiFlex _forma;

        /// <summary>
        /// Creates the IzvestajiFlex form on the first call and returns that same instance
        /// afterwards, so every caller shares whatever state earlier callers left on it.
        /// </summary>
        public static IzvestajiFlex GetReportForm()
        {
            return _forma ?? (_forma = new IzvestajiFlex());
        }

        public static string GetExcelFileName(string naslov)
        {
            naslov = NorvovikStr.FileNameReplace(naslov);
            var fileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\dldizv\\" + naslov + ".xls";
            const string direktorijum = "dldizv";
            var dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + direktorijum;
            // If creating dldizv throws, the path switches to the Documents folder itself.
            if (!Directory.Exists(dir))
            {
                try
                {
                    Directory.CreateDirectory(dir);
                }
                catch (Exception ex)
                {
                    fileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + naslov  + ".xls";
                }
            }
            // An older file with the same name is deleted so the export can write a fresh one. If
            // deletion throws, for example because the file is open in another program, a stamp is
            // inserted before the extension: Lager.xls becomes Lagerdd_MM_hh_mm_ss.xls with the
            // current values filled in. hh is the 12-hour clock, so a morning time and an
            // afternoon time can give the same stamp.
            if (File.Exists(fileName))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (Exception)
                {
                    fileName = fileName.Replace(".xls", DateTime.Now.ToString("dd_MM_hh_mm_ss") + ".xls");
                }
            }
            return fileName;
        }

        /// <summary>
        /// Takes the same steps as GetExcelFileName with the .pdf extension: Documents\dldizv
        /// first, Documents if the folder can't be made, and a stamp before .pdf when an existing
        /// file can't be deleted.
        /// </summary>
        public static string GetPDFFileName(string naslov) 
        {
            naslov = NorvovikStr.FileNameReplace(naslov);
            var fileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\dldizv\\" + naslov + ".pdf";
            const string direktorijum = "dldizv";
            var dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + direktorijum;
            if (!Directory.Exists(dir))
            {
                try
                {
                    Directory.CreateDirectory(dir);
                }
                catch (Exception ex)
                {
                    fileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + naslov  + ".pdf";
                }
            }
            if (File.Exists(fileName))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (Exception)
                {
                    fileName = fileName.Replace(".pdf", DateTime.Now.ToString("dd_MM_hh_mm_ss") + ".pdf");
                }
            }
            return fileName;
        }
    }

    /// <summary>
    /// Flat employee record whose nullable fields allow a value to be absent; it holds data only
    /// and has no behaviour.
    /// </summary>
    public class RadnikDto
    {
        #region Properties

        public string Sifra { get; set; }

        public string Prezime { get; set; }

        public string Ime { get; set; }

        public string Sr_Slovo { get; set; }

        public string Rj { get; set; }

        public string Pol { get; set; }

        public string Jmbg { get; set; }

        public string LicniBroj { get; set; }

        public DateTime? DatumRodjenja { get; set; }

        public decimal? Koeficijent { get; set; }

        public decimal? Plata { get; set; }

        public string Adresa { get; set; }

        public string Mesto { get; set; }

        public string Prebivaliste { get; set; }

        public string Telefon { get; set; }

        public short? staz_god { get; set; }

        public short? staz_mes { get; set; }

        public short? staz_dan { get; set; }

        public string RadnoMesto { get; set; }

        public string Kvalifikacija { get; set; }

        public string Kvalifikacija2 { get; set; }

        public string Opstina { get; set; }

        public bool Aktivan { get; set; }

        public DateTime? DatumZaposlenja { get; set; }

        public string NacinIsplate { get; set; }

        public string Banka { get; set; }

        public string Partija { get; set; }

        public string Slika { get; set; }

        public DateTime? DatumDo { get; set; }

        public short? Status { get; set; }

        public bool Sindikat { get; set; }

        public int? ExternalId { get; set; }

        public decimal? NetoPlata { get; set; }

        public string TekuciRacun { get; set; }

        public int? Beneficirani { get; set; }

        public int? NedeljnoRadnoVreme { get; set; }

        public bool? StazObracunaj { get; set; }

        public string ImeRoditelja { get; set; }

        public string DevojackoPrezime { get; set; }

        public string MestoRodjenja { get; set; }

        public string OpstinaRodjenja { get; set; }

        public string DrzavaRodjenja { get; set; }

        public string Drzavljanstvo { get; set; }

        public string VrstaIdDokumenta { get; set; }

        public string BrojIdDokumenta { get; set; }

        public string IzdatOd { get; set; }

        public string Zanimanje { get; set; }

        public string PrebivDrzava { get; set; }

        public string PrebivOpstina { get; set; }

        public string RbOj { get; set; }

        public string OsnovOsiguranja { get; set; }

        public int? RadnoVreme { get; set; }

        public DateTime? JprDatum { get; set; }

        public string Kod42 { get; set; }

        public string Kod51 { get; set; }

        public int? Sati { get; set; }

        public string BrojKnjizice { get; set; }

        public string StrucnaSprema { get; set; }

        public string MestoRada { get; set; }

        public string StatusText { get; set; }

        #endregion
    }
}
