/*
 * FakturaPodlogaStavka is one item row of an invoice template, mapped to the FakturaPodlogaStavke
 * table and tied to its header only by FakturaPodlogaId. StringLength caps Artikal at 13, Tarifa
 * at 4, Konto at 10 and Objekat at 3 characters.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Models.Fakture
{
    [Table("FakturaPodlogaStavke")]
    public class FakturaPodlogaStavka
    {
        [Key]
        public int Id { get; set; }
        public int FakturaPodlogaId { get; set; }
        public int RedBroj { get; set; }
        public int Sifra { get; set; }
        [StringLength(13)]
        public string Artikal { get; set; }
        [StringLength(100)]
        public string Naziv { get; set; }
        [StringLength(4)]
        public string Tarifa { get; set; }
        /// <summary>
        /// Percentage rate, such as 21, that the stored CenaSaPdv is expected to match. Nothing in
        /// this class recomputes CenaSaPdv from it.
        /// </summary>
        public decimal Stopa { get; set; }
        public decimal Kolicina { get; set; }
        public decimal Rabat { get; set; }
        public decimal Cena { get; set; }
        public decimal CenaSaPdv { get; set; }
        [StringLength(10)]
        public string Konto { get; set; }  
        [StringLength(3)]
        public string Objekat { get; set; }
    }
}
