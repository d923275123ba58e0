/*
 * Aggregates bill totals and keeps one BillTotalTax row per tax rate. GetTotal rounds every row to
 * two decimals and rebuilds the bill-level totals as the sums of the rows. BillDto.GetTotals fills
 * the rows with four-place amounts and then calls GetTotal, so the bill-level values it had added
 * up are replaced. PriceWithVAT decides which of each row's amounts is rounded and which is
 * derived from the others.
 */
using System.Collections.Generic;

namespace Fiskalizacija.Models
{
    public class BillTotal
    {
        public decimal Total { get; set; }
        public decimal Discount { get; set; }
        public decimal Tax { get; set; }
        public decimal ExemptFromVAT { get; set; }
        public decimal TotalBeforeVat { get; set; }
        public bool PriceWithVAT { get; set; }
        public ICollection<BillTotalTax> BillTotalTaxes { get; set; } = new List<BillTotalTax>();

        public void GetTotal()
        {
            // With no rows, the stored totals are left as they are rather than set to zero.
            if (BillTotalTaxes != null && BillTotalTaxes.Count > 0)
            {
                Total = 0M;
                Tax = 0M;
                Discount = 0M;
                TotalBeforeVat = 0M;
                ExemptFromVAT = 0M;
                foreach (var tl in BillTotalTaxes)
                {
                    // For prices with tax, gross and tax are rounded and the net is derived, so
                    // net plus tax equals gross. For example, Total 27.0049 and Tax 4.6861 become
                    // 27.00 and 4.69, which gives a net of 22.31.
                    if (PriceWithVAT)
                    {
                        tl.Total = decimal.Round(tl.Total, 2, System.MidpointRounding.AwayFromZero);
                        tl.Tax = decimal.Round(tl.Tax, 2, System.MidpointRounding.AwayFromZero);
                        tl.Discount = decimal.Round(tl.Discount, 2, System.MidpointRounding.AwayFromZero); ;
                        tl.TotalBeforeVat = tl.Total - tl.Tax;
                    }
                    else
                    {
                        // For prices without tax, net and tax are rounded and the gross is derived
                        // from them, so gross again equals net plus tax to the cent.
                        tl.TotalBeforeVat = System.Math.Round(tl.TotalBeforeVat, 2, System.MidpointRounding.AwayFromZero);
                        tl.Tax = decimal.Round(tl.Tax, 2, System.MidpointRounding.AwayFromZero);
                        tl.Total = tl.TotalBeforeVat + tl.Tax;
                        tl.Discount = decimal.Round(tl.Discount, 2, System.MidpointRounding.AwayFromZero);
                    }

                    Total += tl.Total;
                    Tax += tl.Tax;
                    Discount += tl.Discount;
                    TotalBeforeVat += tl.TotalBeforeVat;
                    // The row's ExemptFromVAT is added without rounding.
                    ExemptFromVAT += tl.ExemptFromVAT;

                }

            }
        }
    }

    public class BillTotalTax
    {
        /// <summary>
        /// Tax rate 12/7/3/0
        /// </summary>
        public decimal TaxRate { get; set; }
        /// <summary>
        /// Total amount 
        /// </summary>
        public decimal Total { get; set; }
        /// <summary>
        /// Total discount 
        /// </summary>
        public decimal Discount { get; set; }
        /// <summary>
        /// Tax amount
        /// </summary>
        public decimal Tax { get; set; }
        /// <summary>
        /// Exempt fromtax amount
        /// </summary>
        public decimal ExemptFromVAT { get; set; }
        /// <summary>
        /// Cash without tax
        /// </summary>
        public decimal TotalBeforeVat { get; set; }
    }
}
