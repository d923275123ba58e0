/*
 * One line of a report as the screens show it: the stored line values plus the display format and
 * the italic flag that come from the line definition. ToBilansStavka gives the row to store.
 */
namespace Norvovik.Taxis.Model
{
    public class StavkaIzvestaja : IStavkaIzvestaja
    {
        public string BoldProperties { get; set; }

        public string Formula { get; set; }

        public string GrupaRacuna { get; set; }

        public decimal? Iznos1 { get; set; }

        public decimal? Iznos2 { get; set; }

        public decimal? Iznos3 { get; set; }

        public decimal? Iznos4 { get; set; }

        public string Napomena { get; set; }

        public string Pozicija { get; set; }

        public string RedniBroj { get; set; }

        /// <summary>
        /// Grid format of the amount cells, e.g. "n0".
        /// </summary>
        public string FormatStr { get; set; }

        /// <summary>
        /// "1" shows the line in italics.
        /// </summary>
        public string ItalicProperties { get; set; }

        public BilansStavka ToBilansStavka()
        {
            return new BilansStavka
            {
                BoldProperties = BoldProperties,
                Formula = Formula,
                GrupaRacuna = GrupaRacuna,
                Iznos1 = Iznos1,
                Iznos2 = Iznos2,
                Iznos3 = Iznos3,
                Iznos4 = Iznos4,
                Napomena = Napomena,
                Pozicija = Pozicija,
                RedniBroj = RedniBroj
            };
        }
    }
}
