/*
 * Holds one invoice service line. It carries the invoice type, number, date, amount and currency,
 * along with the supplier, service type, service period and boarding. It also has cost and selling
 * figures, each with its own currency, plus the tour operator, user, client and passenger count.
 */
using System;

namespace Norvovik.Model.Braverio
{
    public class ToInvAnal
    {
        public int AUTONUMLI { get; set; }
        public int INVOICENUMLI { get; set; }
        public int RECORDTYPE { get; set; }
        public string MANUAL { get; set; }
        public string INVTYPE { get; set; }
        public int INVNUMB { get; set; }
        public DateTime INVDATE { get; set; }
        public decimal INVAMOUNT { get; set; }
        public string INVCURR { get; set; }
        public int AUTOBOOK { get; set; }
        /// <summary>
        /// BOOKDATE is text, unlike the DateTime INVDATE, so it needs parsing before any date
        /// comparison.
        /// </summary>
        public string BOOKDATE { get; set; }
        public string SUPPLIERCODE { get; set; }
        public string SUPPLIERNAME { get; set; }
        public string SERVTYPE { get; set; }
        public string SERVTYPENAME { get; set; }
        public string SERVFROM { get; set; }
        public string SERVTO { get; set; }
        public string BOARDING { get; set; }
        /// <summary>
        /// The cost fields are strings while the selling price, quantity and total are numeric, so
        /// cost values must be parsed before any arithmetic.
        /// </summary>
        public string SERVCOSTMT { get; set; }
        public string SERVCOSTQTY { get; set; }
        public string SERVCOSTTOT { get; set; }
        public string SERVCOSTCURR { get; set; }
        public string TOUROPCODE { get; set; }
        public string TOUROPNAME { get; set; }
        public decimal SERVSELLMT { get; set; }
        public int SERVSELLQTY { get; set; }
        public decimal SERVSELLTOT { get; set; }
        public string SERVSELLCURR { get; set; }
        public string USERNR { get; set; }
        public string USERNAME { get; set; }
        public string CLIENTNAME { get; set; }
        public string TOTALPAX { get; set; }
        public int COMPANY { get; set; }
    }
}
