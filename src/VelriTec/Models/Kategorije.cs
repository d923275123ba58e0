/*
 * Two mappings of the same `Kategorije` table. `Kategorije` is keyed by category alone.
 * `KategorijeExtended` is keyed by category and level and adds length, counter, prefix and group
 * columns.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Models
{
    [Table("Kategorije")]
    public class Kategorije
    {
        [Key]
        [Column("Kategorija")]
        public int Id { get; set; }
        [Column("Ime")]
        public string Naziv { get; set; }
        public int Nivo { get; set; }
    }

    [Table("Kategorije")]
    public class KategorijeExtended
    {
        /// <summary>
        /// Unlike `Kategorije`, this key pairs `Kategorija` with `Nivo`, so one category number can
        /// appear once per level.
        /// </summary>
        [Key]
        [Column("Kategorija", Order = 1)]
        public int Id { get; set; }

        [Key]
        [Column("Nivo", Order = 2)]
        public int Nivo { get; set; }

        [Column("Ime")]
        public string Naziv { get; set; }
        public int Duzina { get; set; }
        public int Brojac { get; set; }
        public bool Autoinc { get; set; }
        public string Prefiks { get; set; }

        [Column("Grupa")]
        public int? GrupaId { get; set; }
    }

}
