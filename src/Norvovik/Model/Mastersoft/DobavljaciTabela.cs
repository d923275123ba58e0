/*
 * Maps one supplier row of the dobavljaci_tabela table, keyed by the dobavljaci_id column through
 * Id.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Norvovik.Model.Mastersoft
{
    [Table("dobavljaci_tabela")]
    public class DobavljaciTabela
    {
        [Key]
        [Column("dobavljaci_id")] 
        public int Id { get; set; }
        /// <summary>
        /// sifra is the only required column besides the key, and the contact and tax fields may be
        /// NULL.
        /// </summary>
        public int sifra { get; set; }
        public string? naziv { get; set; } 
        public string? racun { get; set; } 
        public string? telefon { get; set; } 
        public string? faks { get; set; } 
        public string? adresa { get; set; } 
        public string? mjesto { get; set; } 
        public string? reg_za_pdv { get; set; } 
        public string? pib_broj { get; set; } 
        public string? pdv_broj { get; set; } 
        public int? tip { get; set; }
    }
}
