/*
 * Maps the table "ura_1". The constructor defaults Objekat to "000", so rows created in code carry
 * that value unless it is overwritten.
 */
namespace VelriTec.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("ura_1")]
    public class Ura1
    {
        public Ura1()
        {
            Objekat = "000";
        }

        [Key]
        public int Id { get; set; }

        public int Broj { get; set; }

        public string Konto { get; set; }

        public decimal Iznos { get; set; }

        public string Opis { get; set; }

        public string Objekat { get; set; }
        
    }
}
