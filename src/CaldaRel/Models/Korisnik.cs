/*
 * Plain data for a customer and for the licence data that AplikacijaKonfiguracija.SetPretplata
 * copies into an application's settings.
 */
using System;

namespace CaldaRel.Models
{
    public class Korisnik
    {
        public string Partner { get; set; } = "0000";
        public string NazivFirme { get; set; } = ".";
        public string? Mesto { get; set; }
        public string? Adresa { get; set; }
        public string? Email { get; set; }
        public string? Telefon { get; set; }
        public string? Pib { get; set; }
        public bool JeAktivan { get; set; } = true;
        public bool DozvoliUpdate { get; set; } = true;
        public Guid? TenantId { get; set; }
    }

    public class KorisnikLicenca
    {
        /// <summary>
        /// Kept as plain text; SetPretplata Base64-encodes it.
        /// </summary>
        public string Partner { get; set; } = "0000";
        public string NazivFirme { get; set; } = ".";
        /// <summary>
        /// When left null, SetPretplata keeps the configuration's existing machine code.
        /// </summary>
        public string MasinaKod { get; set; } = null;
        public string Verzija { get; set; } = null;
    }
}
