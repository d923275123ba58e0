using System;
using System.ComponentModel.DataAnnotations;

namespace Fiskalizacija.Models
{
    /// <summary>
    /// Otkazivanje originalne fiskalizovane fakture i restoringa fakture u kojoj su ispravljene greske
    /// </summary>
    public class CancelInvoiceDto 
    {
        /// <summary>
        ///  faktury gdje su automatski ispravljene greske
        /// </summary>
        [Required]
        [MaxLength(32)]
        [MinLength(32)]
        public string Ikof { get; set; }
        /// <summary>
        /// Datum izdavanja fakture
        /// </summary>
        public DateTime IssueDateTime { get; set; }
    }
}
