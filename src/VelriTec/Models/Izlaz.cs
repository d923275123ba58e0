/*
 * Maps an output document header to `Izlaz0` and its lines to `Izlaz`. It reuses the invoice shape
 * and marks `Naslov`, `Konto` and `Dana` as not mapped for this header.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Models
{
    [Table("Izlaz0")]
    public class Izlaz0 : Faktura
    {
        [NotMapped]
        public string Naslov { get; set; }
        [NotMapped]
        public string Konto { get; set; }
        [NotMapped]
        public short? Dana { get; set; }

        /// <summary>
        /// Hides the base `Stavke` with a collection of `Izlaz` lines.
        /// </summary>
        public ICollection<Izlaz> Stavke { get; set; } = new List<Izlaz>();
    }

    [Table("Izlaz")]
    public class Izlaz : FakturaStavka
    {

    }
}
