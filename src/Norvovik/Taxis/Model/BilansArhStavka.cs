/*
 * Holds one line of an archived balance sheet, tied to its parent by BilansArhId and the BilansArh
 * reference. Text columns Col1 to Col4 and amounts Iznos1 to Iznos4 run in parallel.
 */
using System;

namespace Norvovik.Taxis.Model
{
    public class BilansArhStavka
    {
        public int Id { get; set; }

        public int BilansArhId { get; set; }

        public string Opis { get; set; }

        public string RedniBroj { get; set; }

        public string GrupaRacuna { get; set; }

        public string Napomena { get; set; }

        public string Pozicija { get; set; }

        /// <summary>
        /// Nivo is nullable, so a line may carry no level at all.
        /// </summary>
        public int? Nivo { get; set; }

        public string Col1 { get; set; }

        public string Col2 { get; set; }

        public string Col3 { get; set; }

        public string Col4 { get; set; }


        /// <summary>
        /// Every amount is nullable, so an empty cell stays distinct from a zero.
        /// </summary>
        public Decimal? Iznos1 { get; set; }

        public Decimal? Iznos2 { get; set; }

        public Decimal? Iznos3 { get; set; }

        public Decimal? Iznos4 { get; set; }

        public string Naziv { get; set; }

        public string Naslov { get; set; }

        public virtual BilansArh BilansArh { get; set; }

    }
}
