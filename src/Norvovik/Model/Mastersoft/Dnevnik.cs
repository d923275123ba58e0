/*
 * Maps one general-journal line of the dnevnik table, keyed by dnevnik_id. It reads analitika_broj
 * one of two ways depending on the account: as a partner code for the listed accounts, or as an
 * analytic number for all others.
 */
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace Norvovik.Model.Mastersoft
{
    [Table("dnevnik")]
    public class Dnevnik
    {
        [Key]
        [Column("dnevnik_id")] 
        public int Id { get;set; }  
        public int?   broj_naloga { get; set; }
        public int?   vrsta_dok { get; set; }
        public int?   rb { get; set; }
        public DateTime? datum { get; set; }
        public string? konto { get; set; }
        public string? analitika { get; set; }
        public string? opis { get; set; }
        public int?   broj { get; set; }
        public decimal duguje { get; set; }
        public decimal potrazuje { get; set; }
        public string? naziv { get; set; }
        public DateTime? datum_dok { get; set; }
        public DateTime? valuta { get; set; }
        public int? veza { get; set; }
        public int? prodavnica_nalog { get; set; }
        public int? analitika_broj { get; set; }
        public int? broj_1 { get; set; }
        public int? firma_id { get; set; }
        public int? oj { get; set; }

        /// <summary>
        /// konto must equal a listed code exactly. With konto 2020 and analitika_broj 37 this
        /// returns 0037, and with any other konto it returns null. A null analitika_broj on a
        /// listed account gives an empty string.
        /// </summary>
        public string? GetPartner()
        {
            if ("2020,2021,2030,4330,4340,4338".Split(',').Any(x => x == this.konto)) 
            {
                return $"{this.analitika_broj:0000}";
            }
            return null;
        }

        /// <summary>
        /// Mirrors GetPartner over the same list, so a row yields a partner or an analytic number,
        /// never both.
        /// </summary>
        public int? GetAnalitika()
        {
            if ("2020,2021,2030,4330,4340,4338".Split(',').Any(x => x ==   this.konto))
            {
                return null;
            }
            return this.analitika_broj;
        }
    }
}
