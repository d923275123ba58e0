/*
 * Tariff rows with a total rate Stopa. Two derived, unmapped properties turn that rate into the
 * share of a gross amount.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Models
{
    [Table("Tarife")]
    public class Tarife
    {
        [Key]
        public string Tarifa { get; set; }

        [Column("NazivTarife")]
        public string Naziv { get; set; }

        [Column("ZbirnaStopa")]
        public decimal Stopa { get; set; }

        public string KontoUlazniPdv { get; set; }
        
        public string KontoIzlazniPdv { get; set; }
        
        public string KontoUkalkulisaniPdv { get; set; }

        /// <summary>
        /// For example, Stopa 21 gives 21 * 100 / 121 ≈ 17.355372, a percentage of the gross. Stopa
        /// -100 makes the divisor 0 and throws DivideByZeroException.
        /// </summary>
        [NotMapped]
        public decimal PreracunataStopa => Stopa * 100 / (Stopa + 100);

        /// <summary>
        /// The same share as a fraction, rounded to six places. For example, Stopa 21 gives 21 /
        /// 1.21 / 100 ≈ 0.173554.
        /// </summary>
        [NotMapped]
        public decimal PreracunataStopa2 => Math.Round((Stopa / (Stopa / 100 + 1)/100),6) ;
    }
}
