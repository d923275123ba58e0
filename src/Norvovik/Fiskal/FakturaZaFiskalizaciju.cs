/*
 * One row of the invoice list in FormFiskalizacijaLista: the invoice, its customer with contact
 * data, and the tick that selects it for fiscalization, printing or e-mail.
 */
using System;

namespace Norvovik.Fiskal
{
    public class FakturaZaFiskalizaciju
    {
        public bool Fiskalizuj { get; set; }
        public int Broj { get; set; }
        public string Dokument { get; set; }
        public DateTime Datum { get; set; }
        public string Partner { get; set; }
        public string NazivKupca { get; set; }
        public string Pib { get; set; }
        public string Mesto { get; set; }
        public string Email { get; set; }
        public string KontaktOsoba { get; set; }
        public string Objekat { get; set; }
        public string Ikof { get; set; }
        public string Jikr { get; set; }
        public string TaxPeriod { get; set; }
    }
}
