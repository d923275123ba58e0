/*
 * Describes one row that belongs to a BilansArh: its own key, the owner's id, text fields, an
 * optional level, four text columns and four optional decimal amounts.
 */
namespace Norvovik.Taxis.Model
{
    public class BilansArhStavka
    {
        public int Id { get; set; }
        /// <summary>
        /// Id of the owning record, matching the BilansArh reference at the end of the class.
        /// </summary>
        public int BilansArhId { get; set; }
        public string Opis { get; set; }
        public string RedniBroj { get; set; }
        public string GrupaRacuna { get; set; }
        public string Napomena { get; set; }
        public string Pozicija { get; set; }
        public int? Nivo { get; set; }
        public string Col1 { get; set; }
        public string Col2 { get; set; }
        public string Col3 { get; set; }
        public string Col4 { get; set; }
        /// <summary>
        /// Null means no amount, which is distinct from zero.
        /// </summary>
        public decimal? Iznos1 { get; set; }
        public decimal? Iznos2 { get; set; }
        public decimal? Iznos3 { get; set; }
        public decimal? Iznos4 { get; set; }
        public string Naziv { get; set; }
        public string Naslov { get; set; }

        /// <summary>
        /// Virtual, so a derived type can override how the owner is fetched.
        /// </summary>
        public virtual BilansArh BilansArh { get; set; }
    }
}
