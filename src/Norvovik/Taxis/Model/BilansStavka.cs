/*
 * Maps one balance sheet line to the BilansStavka table through Dapper.Contrib. It holds up to
 * four nullable amounts, formula and formatting text, and a link to its header through
 * BilansZaglavljeId.
 */
using Dapper.Contrib.Extensions;

namespace Norvovik.Taxis.Model
{
    [Table("BilansStavka")]
    public class BilansStavka : IStavkaIzvestaja
    {
        /// <summary>
        /// A new line starts with Tip 1 and with Iznos1 and Iznos2 at zero rather than null, while
        /// Iznos3 and Iznos4 stay null until set.
        /// </summary>
        public BilansStavka()
        {
            Tip = 1;
            Iznos1 = default(decimal);
            Iznos2 = default(decimal);
        }
        #region === IStavkaIzvestaja  ====

        public int BilansZaglavljeId { get; set; }

        public string BoldProperties { get; set; }

        public string Formula { get; set; }

        public string GrupaRacuna { get; set; }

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



        #endregion


        /// <summary>
        /// Write(false) keeps Dapper.Contrib from writing this reference on insert or update, so
        /// only BilansZaglavljeId is stored.
        /// </summary>
        [Write(false)]
        public virtual BilansZaglavlje BilansZaglavlje { get; set; }
    }
}
