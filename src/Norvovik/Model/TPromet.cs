/*
 * One line of a journal entry waiting to be posted (table TPromet).
 */
using System;

namespace Norvovik.Model
{
    public class TPromet
    {
        public string Nalog { get; set; }
        public int RedBroj { get; set; }
        public string Konto { get; set; }
        public DateTime Datum { get; set; }
        public string Opis { get; set; }
        public string Dokument { get; set; }
        public short Promena { get; set; }
        public decimal Duguje { get; set; }
        public decimal Potrazuje { get; set; }
        public string Rj { get; set; }
    }
}
