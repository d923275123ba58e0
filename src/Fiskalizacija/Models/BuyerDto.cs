/*
 * Describes the buyer on a bill: tax number, name, address, town, enum country and TIC, with
 * required and length limits given as data annotations. BuyerNorvovikDto adds a country code held
 * as a free-text string.
 */
using Fiskalizacija.Efi;
using System.ComponentModel.DataAnnotations;

namespace Fiskalizacija.Models
{
    public class BuyerNorvovikDto : BuyerDto
    {
        public string CountryCode { get; set; }
    }

    public class BuyerDto
    {
        [Required]
        [MinLength(1)]
        [MaxLength(20)]
        public string Pib { get; set; }
        [Required]
        [MaxLength(400)]
        public string Name { get; set; }
        /// <summary>
        /// Address
        /// </summary>
        [MaxLength(200)]
        public string Address { get; set; }
        /// <summary>
        /// Town
        /// </summary>
        [Required]
        [MaxLength(100)]
        public string Town { get; set; }
        public CountryCodeSType Country { get; set; }
        [MaxLength(20)]
        public string TIC { get; set; }
    }
}
