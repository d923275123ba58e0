/*
 * Maps a BilansStavka table row for Dapper.Contrib: a line item with text fields, four nullable
 * amounts and its header's id.
 */
using Dapper.Contrib.Extensions;

namespace Norvovik.Taxis.Model
{
    [Table("BilansStavka")]
    public class BilansStavka: IStavkaIzvestaja
    {
        public int BilansZaglavljeId { get; set; }
        public string BoldProperties { get; set; }
        public string Formula { get; set; }
        public string GrupaRacuna { get; set; }
        /// <summary>
        /// Key tells Dapper.Contrib the database generates Id, so Insert omits it.
        /// </summary>
        [Key]
        public int Id { get; set; }
        public decimal? Iznos1 { get; set; }
        public decimal? Iznos2 { get; set; }
        public decimal? Iznos3 { get; set; }
        public decimal? Iznos4 { get; set; }
        public string Napomena { get; set; }
        public string Pozicija { get; set; }
        public string RedniBroj { get; set; }
        public int Tip { get; set; }

        /// <summary>
        /// Write(false) keeps this object out of inserts and updates; only BilansZaglavljeId is
        /// stored.
        /// </summary>
        [Write(false)]
        public virtual BilansZaglavlje BilansZaglavlje { get; set; }

        public BilansStavka()
        {
            // New items start as Tip 1 with Iznos1 and Iznos2 at zero, while Iznos3 and Iznos4
            // stay null.
            Tip = 1;
            Iznos1 = 0;
            Iznos2 = 0;
        }
    }
}
