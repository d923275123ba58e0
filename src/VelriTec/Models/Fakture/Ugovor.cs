/*
 * Maps a row of the Ugovori table: a partner code of up to 8 characters, a price with and without
 * tax, a quantity, and a one-character Tip kept alongside the TipUgovora enum. It also holds a
 * contract number and date, a PraviFakture flag and an optional FakturaPodlogaId link.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Models.Fakture
{
    [Table("Ugovori")]
    public class Ugovor
    {
        [Key]
        public int Id { get; set; }
        [StringLength(8)]
        public string Partner { get; set; }
        public decimal Cena { get; set; }
        public decimal CenaSaPdv { get; set; }
        public  int Kolicina { get; set; }
        [StringLength(1)]
        public string Tip { get; set; }
        public TipPodlogeEnum TipUgovora { get; set; }
        [StringLength(15)]
        public string BrojUgovora { get; set; }
        public DateTime? DatumUgovora { get; set; }
        public bool PraviFakture { get; set; }
        public int? FakturaPodlogaId { get; set; }
    }
}
