/*
 * Holds one casino movement row and fills it from the seven text columns of a RedExcel row.
 */
using System;

using Norvovik.Izvestaji.Model;

namespace Norvovik.Model.Cylavia
{
    public class RedCasino
    {
        public DateTime GameDate { get; set; }
        public string Movement { get; set; }
        public string Station { get; set; }
        public string Konto { get; set; }
        public string CreditDebit { get; set; }
        public decimal Amount { get; set; }
        public string ChipCash { get; set; }

        public RedCasino()
        {
            this.Amount = 0;
        }
        
        /// <summary>
        /// Columns 1 and 6 go through Convert with the current culture, so an empty or malformed
        /// date or amount text throws FormatException. The text columns are copied as they are.
        /// </summary>
        public RedCasino(RedExcel red)
        {
            Movement = red.Kolona2;
            Station = red.Kolona3;
            Konto = red.Kolona4;
            CreditDebit = red.Kolona5;
            ChipCash = red.Kolona7;
            GameDate = Convert.ToDateTime(red.Kolona1);
            Amount = Convert.ToDecimal(red.Kolona6);
            
        }

    }
}
