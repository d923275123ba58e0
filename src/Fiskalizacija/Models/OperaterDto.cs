/*
 * Describes an operator: id, a required code of up to 10 characters, a required name of up to 50,
 * password, tax number, internal code and an optional demo flag.
 */
using System.ComponentModel.DataAnnotations;

namespace Fiskalizacija.Models
{
    public class OperaterDto
    {
        public string OperaterId { get; set; }
        /// <summary>
        /// Operater code
        /// </summary>
        [MaxLength(10)]
        [Required]
        public string OperaterCode { get; set; }
        /// <summary>
        /// Operater name
        /// </summary>
        [MaxLength(50)]
        [Required]
        public string OperaterName { get; set; }
        /// <summary>
        /// Operator password
        /// </summary>
        public string OperaterPassword { get; set; }
        /// <summary>
        /// pib
        /// </summary>
        public string Pib { get; set; }
        /// <summary>
        /// Defaults to "001", which meets the three-character minimum; MinLength treats null as
        /// valid.
        /// </summary>
        [MinLength(3)]
        public string InternalCode { get; set; } = "001";
        public bool? Demo { get; set; }
    }
}
