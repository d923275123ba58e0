/*
 * Header of a journal entry waiting to be posted (table TPrometBr); its lines are TPromet rows
 * with the same Nalog.
 */
using System;
using System.Collections.Generic;

namespace Norvovik.Model
{
    public class TPrometBr
    {
        public string Nalog { get; set; }
        public DateTime DatumNaloga { get; set; }
        public short Vrsta { get; set; }
        public bool Knjizeno { get; set; }
        public int Stavki { get; set; }

        public ICollection<TPromet> TPromet { get; set; } = new List<TPromet>();
    }
}
