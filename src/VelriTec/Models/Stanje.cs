/*
 * Stock row keyed by the pair Objekat and Sifra, linked to an Artikli. The constructor sets the
 * numeric fields to 0 and Komision to false, so a new row carries zeros rather than nulls.
 * Objekat, CenaBod and Dobavljac stay null.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VelriTec.Models {
    public class Stanje {
        /// <summary>
        /// The nullable columns can still arrive as null when rows are loaded, even though the
        /// constructor sets them to zero.
        /// </summary>
        public Stanje() {
            Sifra = 0;
            Zalihe = 0;
            Rezervacija = 0;
            Cena = 0;
            MpCena = 0;
            NabCena = 0;
            Komision = false;
            FakturnaCena = 0;
            Vrednost = 0;
            NabavnaVrednost = 0;
            MinZalihe = 0;
            MaxZalihe = 0;

        }
        
        /// <summary>
        /// Two Key attributes form a composite key, and the Order values (Objekat 1, Sifra 2) fix
        /// the sequence of the key columns.
        /// </summary>
        [Key] 
        [Column("Objekat", Order = 1)]
        public string Objekat { get; set; }
        
        [Key] 
        [Column("Sifra", Order = 2)]
        public int Sifra { get; set; }
        
        public decimal? Zalihe { get; set; }
        
        public decimal? Rezervacija { get; set; }
        
        public decimal? Cena { get; set; }
        
        public decimal? MpCena { get; set; }
        
        public decimal? NabCena { get; set; }
        
        public bool? Komision { get; set; }
        
        /// <summary>
        /// CenaBod is the one price the constructor leaves null.
        /// </summary>
        public decimal? CenaBod { get; set; }
        
        public string Dobavljac { get; set; }
        
        public decimal? FakturnaCena { get; set; }
        
        public decimal? Vrednost { get; set; }
        
        public decimal? NabavnaVrednost { get; set; }
        
        public decimal? MinZalihe { get; set; }
        
        public decimal? MaxZalihe { get; set; }

        public virtual Artikli Artikli { get; set; }
    }
}
