/*
 * Holds one approval summary of a bill as plain decimals: discount, return, VAT rate, VAT-exempt,
 * VAT and total amounts.
 */
namespace Fiskalizacija.Models
{
    public class BillApproval
    {
        public decimal DiscountAmt { get; set; }
        public decimal ReturnAmt { get; set; }
        public decimal VATRate { get; set; }
        public decimal ExemptFromVAT { get; set; }                
        public decimal VATAmt { get; set; }
        public decimal TotalAmt { get; set; }
    }
}
