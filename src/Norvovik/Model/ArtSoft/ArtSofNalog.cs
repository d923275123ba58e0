/*
 * Plain records for journal orders, their ledger lines, accounts and staff exchanged with another
 * bookkeeping product. A NalogArt carries its lines in Stavke next to stored totals and a line
 * count. Nothing here derives those values from the lines, so they agree only if whoever fills the
 * object sets them together.
 */
using System;
using System.Collections.Generic;

namespace Norvovik.Model.ArtSoft
{
    public class NalogArt
    {
        public string Nalog { get; set; }
        public int Vrsta { get; set; }
        /// <summary>
        /// New orders start marked as booked unless the caller clears this.
        /// </summary>
        public bool Knjizeno { get; set; } = true;
        public DateTime DatumNaloga { get; set; }
        public decimal UkupnoDuguje { get; set; }
        public decimal UkupnoPotrazuje { get; set; }
        public decimal Saldo { get; set; }
        public int Stavki { get; set; }
        public string Opis { get; set; }
        /// <summary>
        /// Starts as an empty list so lines can be added without a null check.
        /// </summary>
        public List<GlKnjiga> Stavke { get; set; } = new List<GlKnjiga>();
    }

    public class GlKnjiga
    {
        public string Nalog { get; set; }
        public DateTime DatumN { get; set; }
        public string Opis { get; set; }
        public decimal Duguje { get; set; }
        public decimal Potrazuje { get; set; }
        public string BrKont { get; set; }
        public string Stavka { get; set; }
        public string Storno { get; set; }
        public string SifDob { get; set; }
        public string Podbr { get; set; }
        /// <summary>
        /// Nullable, unlike DatumN, so a line can carry no value here.
        /// </summary>
        public DateTime? Valuta { get; set; }
        public string OpNal { get; set; }
        public int Dinar { get; set; }
    }

    public class Konta
    {
        public string BrKont { get; set; }
        public string NazKont { get; set; }
        public string Analit { get; set; }
    }

    public class RadnikArt
    {
        public string Mb { get; set; }
        public string Prezime { get; set; }
        public string Ime { get; set; }
        public string ImeOca { get; set; }
        public string MatBr { get; set; }
    }
}
