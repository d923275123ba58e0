/*
 * Maps one row of the artikli_tabela table to properties through data annotations. Each property
 * binds to the column of the same name except Id, and the nullable types let columns hold NULL.
 * Prices, margins and quantities are float values, while cijena_1 and zaliha are text.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Norvovik.Model.Mastersoft
{
    [Table("artikli_tabela")]
    public class ArtikliTabela
    {
        /// <summary>
        /// Binds to the _id column and is ordered first among the columns.
        /// </summary>
        [Column("_id", Order = 0)] 
        public int Id { get;set; }
        public int? sifra { get;set; }
        public string? artikl { get;set; } 
        public string? jm { get;set; } 
        public string? sifra_dob { get;set; } 
        public int? sifra_knjig { get;set; }
        public int? dobavljac { get;set; } 
        public int? por_stopa { get;set; } 
        public int? robna_grupa { get;set; } 
        public int? robna_podgrupa { get;set; }
        /// <summary>
        /// Single-precision floats keep about seven significant digits, so 123456.78 is stored as
        /// 123456.78125, and sums of prices can drift from decimal totals.
        /// </summary>
        public float? min_kol { get;set; }
        public float? pc { get;set; }
        public float? nc { get;set; }
        public float? tc { get;set; }
        public float? pros_nc { get;set; }
        public float? vpc { get;set; }
        public float? mpc { get;set; }
        public float? cij_preduzimaci { get;set; }
        public float? cij_investitori { get;set; }
        public float? marza { get;set; }
        public float? marza_preduzimaci { get;set; }
        public float? marza_investitori { get;set; }
        public float? marza_mpc { get;set; }
        public int? aktivan { get;set; } 
        public string? bar_kod { get;set; } 
        public int? upditem { get;set; } 
        public DateTime? upddate { get;set; }
        public int? Additem { get;set; } 
        /// <summary>
        /// These two are non-nullable strings, unlike the numeric price and stock fields around
        /// them, so they carry text, and any arithmetic on them needs a parse first.
        /// </summary>
        public string cijena_1 { get;set; }  
        public string zaliha { get;set; }  
        public float? cijena_2 { get;set; }
        public string? ean { get;set; }  
        public int? sifra_pakovanja { get;set; } 
        public float? komada_u_paketu { get;set; } 
        public float? prelevman { get;set; }
        public float? carina { get;set; }
        public float? akciza { get;set; }
        public int? firma_id { get;set; } 
        public float? cijena_sa_pdv { get;set; }
        public float? cijena_bez_pdv { get;set; }
        public float? pdv_stopa { get;set; }
        public string? klasa { get;set; }  
        public string? tarifa_ { get;set; }  
        public float? mpc_kupac { get;set; }
        public int? vp { get;set; } 
        public string? naziv_kasa { get;set; }  
        public float? popis_artikli { get;set; }
        public int? godina { get;set; } 
    }
}
