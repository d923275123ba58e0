/*
 * One ledger row of the Epitome text export. A line holds, separated by tabs (or by ';' when it
 * has no tab): account, date, description, document, debit, credit and cost centre. Dates and
 * amounts are read in the current culture, as in the casino import; a bad value throws
 * FormatException and stops the import.
 */
using System;

namespace Norvovik.Model
{
    public class RedEpitomeImport
    {
        public string Konto { get; set; }
        public DateTime Datum { get; set; }
        public string Opis { get; set; }
        public string Dokument { get; set; }
        public decimal Duguje { get; set; }
        public decimal Potrazuje { get; set; }
        public string Rj { get; set; }

        public RedEpitomeImport()
        {
        }

        public RedEpitomeImport(string linija)
        {
            string[] polja = linija.Split(linija.Contains("\t") ? '\t' : ';');
            Konto = Polje(polja, 0);
            Datum = Convert.ToDateTime(Polje(polja, 1));
            Opis = Polje(polja, 2);
            Dokument = Polje(polja, 3);
            Duguje = Iznos(Polje(polja, 4));
            Potrazuje = Iznos(Polje(polja, 5));
            Rj = Polje(polja, 6);
        }

        private static string Polje(string[] polja, int i)
        {
            return i < polja.Length ? polja[i].Trim() : "";
        }

        private static decimal Iznos(string tekst)
        {
            return string.IsNullOrEmpty(tekst) ? 0 : Convert.ToDecimal(tekst);
        }
    }
}
