using System.Collections.Generic;

namespace Fiskalizacija.Services
{
    /// <summary>
    /// Opcije fiskalizacije: dozvoljene stope PDV-a i provjera interneta pingom.
    /// </summary>
    public class FiscalOptions
    {
        public ICollection<decimal> TaxRates { get; set; } = new List<decimal> { 0, 7, 15, 21 };

        /// <summary>
        /// Bez pinga se pretpostavlja da internet radi.
        /// </summary>
        public bool PingDisabled { get; set; }

        /// <summary>
        /// Adresa koja se pinguje prije slanja; prazna znači da se ne pinguje.
        /// </summary>
        public string PingServer { get; set; }
    }
}
