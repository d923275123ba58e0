/*
 * Property bag for the outcome of fiscalizing a bill: numbering, codes, totals, a fiscalized flag,
 * error details, an offline flag and payments.
 */
using Fiskalizacija.Models;
using System;

namespace Fiskalizacija.Services
{
    public class FiscalBillOutput
    {
        public string InvNum { get; set; }
        public int InvOrdNum { get; set; }
        public string Ikof { get; set; }
        public string Jikr { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Nullable, unlike Date, so an instance can carry no order date.
        /// </summary>
        public DateTime? OrderDate { get; set; }
        public string OperatorCode { get; set; }
        public string BusinUnitCode { get; set; }
        public string QrCode { get; set; }
        public string TcrCode { get; set; }
        public decimal TotalPrice { get; set; }
        public decimal TaxAmount { get; set; }
        public bool Fiskalized { get; set; }
        public string ErrorMessage { get; set; }
        public int ErrorCode { get; set; }
        public bool OffLine { get; set; }

        /// <summary>
        /// Starts as an empty list, so a new instance can take payments without a null check.
        /// </summary>
        public System.Collections.Generic.ICollection<BillPaymentDto> BillPayments { get; set; } = new System.Collections.Generic.List<BillPaymentDto>();
    }
}
