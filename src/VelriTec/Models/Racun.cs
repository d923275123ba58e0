/*
 * Maps an invoice header to `Racun0` and its lines to `Racun`. `Naslov` and `Konto` are redeclared
 * as not mapped for this header.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Models
{
    [Table("Racun0")]
    public class Racun0 : Faktura
    {
        [NotMapped]
        public string Naslov { get; set; }

        [NotMapped]
        public string Konto { get; set; }

        /// <summary>
        /// Hides the base `Stavke` with a collection of `Racun` lines.
        /// </summary>
        public ICollection<Racun> Stavke { get; set; }= new List<Racun>();
    }

    [Table("Racun")]
    public class Racun : FakturaStavka
    {
    }
}
