/*
 * Points to the fiscalized invoice being corrected through an IkofRef of exactly 32 characters and
 * its issue time, along with the correction type.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Fiskalizacija.Efi;

namespace Fiskalizacija.Models
{
    public class CorrectiveInvoiceDto
    {
        [Required]
        [MinLength(32)]
        [MaxLength(32)]
        public string IkofRef { get; set; }
        /// <summary>
        /// Datum fiskalizacije originalne
        /// </summary>
        [Required]
        public DateTime IssueDateTime { get; set; }
        public CorrectiveInvoiceType Type { get; set; }
    }
}
