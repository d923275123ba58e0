/*
 * Holds one imported invoice service line. It keeps the source amount, service code, station and
 * description next to the accounting fields filled for output, with Valid and Message recording
 * the outcome of checking the line.
 */
namespace Norvovik.Model.Braverio
{
    public class RacunImportStavka
    {
        private ServiceArtikal _serviceArtikal;

        [System.ComponentModel.Browsable(false)]
        public int FileId { get; set; }
        [System.ComponentModel.Browsable(false)]
        public int DetailSalesId { get; set; }
        public decimal InvoicedAmount { get; set; }
        public string Service { get; set; }

        [System.ComponentModel.Browsable(false)]
        public virtual ServiceArtikal ServiceArtikal { get { return _serviceArtikal; } set { _serviceArtikal = value; } }
        [System.ComponentModel.Browsable(false)]
        public TransferKalkulacija TransferKalkulacija { get; set; }
        public bool Valid { get; set; }
        public string Message { get; set; }
        public string Station { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Upper-cases Station before comparing, so "Montenegro" gives true; a null Station gives
        /// false, so such a line counts as foreign.
        /// </summary>
        public bool IsDomestic { get { return Station?.ToUpper() == "MONTENEGRO"; } }

        public int RedBroj { get; set; }
        public int Sifra { get; set; }
        public string Opis { get; set; }
        public decimal Kolicina { get; set; }
        public decimal Cena { get; set; }
        public decimal Iznos { get; set; }
        public decimal Stopa { get; set; }
        public string Tarifa { get; set; }
        public string Konto { get; set; }
    }
}
