/*
 * A business unit (`Objekat`) keyed by its code in the `Objekat` column. It carries a name,
 * account codes for stock, purchases and income, discount values stored as text, and optional type
 * fields.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Models
{
    [Table("Objekat")]
    public class Objekti
    {
        [Key]
        [Column("Objekat")]
        public string Sifra { get; set; }
        public string Naziv { get; set; }
        public string BuCode { get; set; }

        public string Konto { get; set; }

        public string KontoNabavna { get; set; }
        public string KontoPrihod { get; set; }
        public string KontoPrihodNs { get; set; }

        public string Rabat { get; set; }

        public string RabatNs { get; set; }

        public string Rabat0 { get; set; }

        public int? Tip { get; set; }

        public int? TipCene { get; set; }
    }
}
