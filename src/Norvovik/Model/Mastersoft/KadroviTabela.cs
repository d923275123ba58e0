/*
 * Maps one employee row of the kadrovi_tabela table: personal and identity data, residence,
 * employment dates and status, and pay figures. Every property binds to the column of the same
 * name, and most are nullable to match NULL columns.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Norvovik.Model.Mastersoft
{
    [Table("kadrovi_tabela")]
    public class KadroviTabela
    {
        public string? ime_roditelja { get; set; }  
        public string? djev_prezime { get; set; }  
        public string? opst_rodjenja { get; set; }  
        public string? drzava_rodjenja { get; set; }  
        public string? drzavljanstvo { get; set; }  
        public string? vid { get; set; }  
        public string? bid { get; set; }  
        public string? izdat_od { get; set; }  
        public string? zanimanje { get; set; }  
        public string? prebiv_drzava { get; set; }  
        public string? prebiv_opstina { get; set; }  
        public string? prebiv_mjesto { get; set; }  
        public string? prebiv_ulica { get; set; }  
        public string? prebiv_tel { get; set; }  
        public string? rboj { get; set; }  
        public string? osnov_osig { get; set; }  
        public int? radno_vrijeme { get; set; } 
        public DateTime? jpr_datum { get; set; }
        public string? kod42 { get; set; }  
        public string? kod51 { get; set; }  
        public int? sati { get; set; } 
        public string? brk { get; set; }  
        /// <summary>
        /// Neither id nor any other property carries a key attribute, so which column identifies a
        /// row is left to the mapper's conventions or configuration.
        /// </summary>
        public int id { get; set; }
        public int? sifra { get; set; } 
        public int? firma_id { get; set; } 
        /// <summary>
        /// Ime, Prezime and Ime_i_prezime are stored separately, and nothing here derives the full
        /// name from its parts, so an update to one does not change the others.
        /// </summary>
        public string? Ime { get; set; }  
        public string? Prezime { get; set; }  
        public string? Ime_i_prezime { get; set; }  
        public DateTime? datum_rodjenja { get; set; }
        public string? mjesto_rodjenja { get; set; }  
        public string? jmbg { get; set; }  
        public int? pol { get; set; } 
        public string? adresa { get; set; }  
        public DateTime? datum_zasnivanja_ro { get; set; }
        public DateTime? datum_prestanka_ro { get; set; }
        public int? radni_staz { get; set; } 
        public string? strucna_sprema { get; set; }  
        public float? koeficijent { get; set; }
        public string? Banka { get; set; }  
        public string? racun { get; set; }  
        public int? rj { get; set; } 
        /// <summary>
        /// status and status_text are independent columns, so changing the code does not update its
        /// text.
        /// </summary>
        public int? status { get; set; } 
        /// <summary>
        /// Pay amounts are float with about seven significant digits, so 1234567.89 is stored as
        /// 1234567.875.
        /// </summary>
        public float? neto_plata { get; set; }
        public float? bruto_plata { get; set; }
        public int? godina { get; set; } 
        public int? direktor { get; set; } 
        public float? obustava { get; set; }
        public float? topli_obrok { get; set; }
        public float? prevoz { get; set; }
        public string? status_text { get; set; }  
        public float? minuli_rad { get; set; }
        public float? koef_period { get; set; }
        public float? min_rad_stopa { get; set; }
        public string? mjesto_rada { get; set; } 
    }
}
