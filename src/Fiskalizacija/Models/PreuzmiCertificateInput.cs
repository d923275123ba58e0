/*
 * Request input carrying one required tax number of 8 to 13 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace Fiskalizacija.Models
{
    public class PreuzmiCertificateInput
    {
        /// <summary>
        /// Pib
        /// </summary>
        [Required]
        [MinLength(8)]
        [MaxLength(13)]
        public string Pib { get; set; }
    }
}
