using System;
using System.ComponentModel.DataAnnotations;

namespace Fiskalizacija.Models
{
    /// <summary>
    /// Used to asign another day to offline invoice 
    /// Since offline invoces can't be sent for past dates or future dates 
    /// all offline invoice is fiscal on first day internet is glode online  
    /// To minimize money unfair payment by tax authority we asign another  date to off line invoice
    /// because some bussiness days are with big amounts in such ocasions we proporcy split to distribute money in
    /// different taxation periods  
    /// </summary>
    public class OffLineIkofInput
    {
        /// <summary>
        /// Ikof for 
        /// </summary>
        [MaxLength(32)]
        [Required]
        public string Ikof { get; set; }
        /// <summary>
        /// In case some seller have more than one invioce
        /// </summary>
        [MaxLength(13)]
        public string Pib { get; set; }
        /// <summary>
        /// Date of issue of invice
        /// Date can be past or future depend of business nature
        /// </summary>
        public DateTime IssueDateTime { get; set; }
    }

}
