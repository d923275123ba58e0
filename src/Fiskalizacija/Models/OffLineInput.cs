/*
 * Input carrying a vendor tax number of up to 13 characters and a required issue date.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Fiskalizacija.Models
{
    public class OffLineInput
    {
        /// <summary>
        /// Pib of vendor
        /// </summary>
        [MaxLength(13)]
        public string Pib { get; set; }
        [Required]
        public DateTime IssueDate { get; set; }
    }
}
