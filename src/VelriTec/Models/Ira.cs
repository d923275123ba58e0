/*
 * Maps one row of the table "ira" through DataAnnotations attributes: a key, a set of document and
 * partner fields, and a breakdown of amounts. There is no logic here, so every value comes from
 * the database or from the code that fills the object.
 */
namespace  VelriTec.Models {
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("ira")]
    public class Ira {
        /// <summary>
        /// The Column attribute maps Id to a column named "Record". Order = 1 places it first in
        /// the key. The key is a long here.
        /// </summary>
        [Key]
        [Column("Record", Order = 1)]
        public long Id { get; set; }

        public int Tip { get; set; }

        public int RedBroj { get; set; }

        public string Dokument { get; set; }

        /// <summary>
        /// Datum is non-nullable, so an unset value is DateTime.MinValue rather than null. Dospece,
        /// further down, can be null.
        /// </summary>
        public DateTime Datum { get; set; }

        public string Partner { get; set; }

        public string Naziv { get; set; }

        public string Pib { get; set; }

        public string Napomena { get; set; }

        public bool Placen { get; set; }

        /// <summary>
        /// IznosRn is a plain decimal, so a new instance holds 0. The breakdown amounts that follow
        /// are nullable and start as null, so sums over them must handle null.
        /// </summary>
        public decimal IznosRn { get; set; }

        public decimal? NePodl { get; set; }

        public decimal? Oslob { get; set; }

        public decimal? Nulta { get; set; }

        public decimal? OsnObvez { get; set; }

        public decimal? PorObvez { get; set; }

        public decimal? OsnPotr { get; set; }

        public decimal? PorPotr { get; set; }

        public int? Protokol { get; set; }

        public string Konto { get; set; }

        public string Nalog { get; set; }

        public string Objekat { get; set; }

        public DateTime? Dospece { get; set; }

        public int? Operater { get; set; }

        public string KontoKd { get; set; }

        /// <summary>
        /// This group and the SS group name their columns explicitly, in the table's upper-case
        /// "NS"/"SS" spelling. Without the attribute, the column name would be taken from the
        /// property name exactly as written.
        /// </summary>
        [Column("OsnovicaNS")]
        public decimal? OsnovicaNs { get; set; }

        [Column("OsnObvezNS")]
        public decimal? OsnObvezNs { get; set; }

        [Column("PorObvezNS")]
        public decimal? PorObvezNs { get; set; }

        [Column("OsnPotrNS")]
        public decimal? OsnPotrNs { get; set; }

        [Column("PorPotrNS")]
        public decimal? PorPotrNs { get; set; }

        public string KontoPr7 { get; set; }

        [Column("OsnovicaSS")]
        public decimal? OsnovicaSs { get; set; }
        
        [Column("OsnObvezSS")]
        public decimal? OsnObvezSs { get; set; }
        
        [Column("PorObvezSS")]
        public decimal? PorObvezSs { get; set; }
        
        [Column("OsnPotrSS")]
        public decimal? OsnPotrSs { get; set; }
        
        [Column("PorPotrSS")]
        public decimal? PorPotrSs { get; set; }
        
        public string KontoPr15 { get; set; }
        
        /// <summary>
        /// Ikof is a plain string and has no length or format checks here.
        /// </summary>
        public string Ikof { get; set; }
    }
}
