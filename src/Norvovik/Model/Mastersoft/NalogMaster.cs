/*
 * Summary of one posting order, with its totals, balance and item count.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Norvovik.Model.Mastersoft
{
    public class NalogMaster
    {
        /// <summary>
        /// Builds a label from the type and the number, each zero-padded to three digits, so Vrsta
        /// 1 and BrojNaloga 23 give 001023. NotMapped keeps it out of the table mapping.
        /// </summary>
        [NotMapped]
        public string Nalog => $"{this.Vrsta:000}{this.BrojNaloga:000}";
        public int BrojNaloga { get; set; }
        public int Vrsta { get; set; }
        public bool Knjizeno { get; set; }
        public DateTime? DatumNaloga { get; set; }
        public decimal? UkupnoDuguje { get; set; }
        public decimal? UkupnoPotrazuje { get; set; }
        public decimal? Saldo { get; set; }
        public int? Stavki { get; set; }
        public int? FirmaId { get; set; }
    }
}
