using System;

namespace Fiskalizacija.Models
{
    /// <summary>
    /// Račun obuhvaćen zbirnim računom (SUMMARY).
    /// </summary>
    public class SumInvDto
    {
        public string Ikof { get; set; }
        public decimal TotalPrice { get; set; }
        public DateTime IssueDateTime { get; set; }
    }
}
