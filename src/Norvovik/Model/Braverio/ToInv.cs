/*
 * Holds an invoice header with the tour operator, invoice type, number and date, currency, booking
 * number, total amount and company.
 */
using System;

namespace Norvovik.Model.Braverio
{
    public class ToInv
    {
        public int AUTONUMLI { get; set; }
        public string TOUROP { get; set; }
        public DateTime INVDATE { get; set; }
        public string INVTYPE { get; set; }
        public int INVNUMB { get; set; }
        public string CURR1 { get; set; }
        public int AUTOBOOK { get; set; }
        public decimal TOTALAMOUNT { get; set; }
        public int COMPANY { get; set; }
    }
}
