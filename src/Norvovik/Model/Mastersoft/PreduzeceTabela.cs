/*
 * Maps one company settings row of the preduzece_tabela table: identity and tax numbers, contacts,
 * bank accounts, responsible persons and instruction texts. Id is the only non-nullable property,
 * and firma_id also appears on the article, journal and staff rows.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Norvovik.Model.Mastersoft
{
    [Table("preduzece_tabela")]
    public class PreduzeceTabela
    {
        public int Id { get; set; }
        public int? firma_id { get; set; }
        public string? naziv { get; set; } 
        public string? pib { get; set; } 
        public string? pdv { get; set; } 
        public string? adresa { get; set; } 
        public string? fiksni_tel { get; set; } 
        public string? mobil_tel { get; set; } 
        public string? banka { get; set; } 
        public string? ziro_racun { get; set; } 
        public string? sifra_djelatnosti { get; set; } 
        public string? ulica { get; set; } 
        public int? tip_kase { get; set; } 
        public string? e_mail { get; set; } 
        public string? knjigovodja { get; set; } 
        public string? direktor { get; set; } 
        public string? broj_rjesenja { get; set; } 
        public int? godina { get; set; }
        public string? jmbg_direktor { get; set; }
        /// <summary>
        /// Extra bank accounts occupy six fixed columns, ziro_racun_1 to ziro_racun_6, besides
        /// ziro_racun, so a seventh would need a new column and property.
        /// </summary>
        public string? ziro_racun_1 { get; set; } 
        public string? ziro_racun_2 { get; set; } 
        public string? ziro_racun_3 { get; set; } 
        public string? ziro_racun_4 { get; set; } 
        public string? ziro_racun_5 { get; set; } 
        public string? ziro_racun_6 { get; set; }
        public int? broj_zaposlenih { get; set; }
        public string? naziv_objekta { get; set; } 
        public string? opis_djelatnosti { get; set; } 
        /// <summary>
        /// Instruction texts use eight fixed slots, instrukcije1 to instrukcije8, each a separate
        /// nullable column.
        /// </summary>
        public string? instrukcije1 { get; set; } 
        public string? instrukcije2 { get; set; } 
        public string? instrukcije3 { get; set; } 
        public string? instrukcije4 { get; set; } 
        public string? instrukcije5 { get; set; } 
        public string? instrukcije6 { get; set; } 
        public string? instrukcije7 { get; set; } 
        public string? instrukcije8 { get; set; }
        public int? sifra_opstine { get; set; }
        public string? knjigovodja_kontakt { get; set; } 
        public int? dropbox { get; set; }
        public int? pekara { get; set; }
        public string? ovl_lice { get; set; }
        public string? ovl_lice_broj { get; set; }
        public string? ovl_lice_jmbg { get; set; }
    }
}
