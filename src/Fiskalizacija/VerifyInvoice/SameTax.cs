/*
 * Property bag with an item count and nullable price-before-VAT, VAT rate and VAT amount, plus a
 * string exemption field.
 */
namespace Fiskalizacija.VerifyInvoice
{
    public class SameTax
    {
        public int NumberOfItems { get; set; }
        public decimal? PriceBeforeVat { get; set; }
        public decimal? VatRate { get; set; }
        public string ExemptFromVat { get; set; }
        public decimal? VatAmount { get; set; }
    }
}
