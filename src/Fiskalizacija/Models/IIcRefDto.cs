/*
 * Refers to an earlier invoice by an IIC of up to 32 characters, its issue time and an amount.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Fiskalizacija.Models
{
    public class IIcRefDto
    {
        [Required]
        [MaxLength(32)]
        public string IIC { get; set; }
        [Required]
        public DateTime IssueDateTime { get; set; }
        public decimal Amount { get; set; }

    }
}
