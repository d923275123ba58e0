/*
 * Describes one bill line with a price, a quantity, a percentage discount and a tax rate. It
 * derives the line's gross total, tax amount and tax base from these, treating Price as already
 * including tax.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Fiskalizacija.Models
{
    public class BillLineDto
    {
        public decimal Price { get; set; }
        public decimal Quantity { get; set; }
        public decimal Discount { get; set; }
        public decimal TaxRate { get; set; }
        // Oznaka poreza
        public string TaxId { get; set; } = "A";
        /// <summary>
        /// Nova mjera kol
        /// </summary>
        public string UnitName { get; set; } = "kom";
        public string OrderId { get; set; }
        public string ProductId { get; set; }
        public string UnitId { get; set; }
        /// <summary>
        /// Naziv prozivoda
        /// </summary>
        [Required]
        [MaxLength(250)]
        public string ProductName { get; set; }
        [Required]
        [MaxLength(13)]
        public string ProductCode { get; set; }

        public decimal GetTotalPrice()
        {
            // Discount is a percentage, so Price 10, Quantity 3 and Discount 10 give 10*3*0.9 =
            // 27.0000; adding 0.0000M keeps four decimal places in the result.
            return Math.Round(Price * Quantity * (1 - (Discount / 100)), 4) + 0.0000M;
        }

        public decimal GetTaxBase()
        {
            // The base is the gross amount minus the tax. With the numbers above this is 27.0000 -
            // 4.6860 = 22.3140, so base plus tax equals the total exactly.
            decimal itemTotalVat = Math.Round(Price * Quantity * (1 - (Discount / 100)), 4) + 0.0000M;
            decimal itemtPrice = GetTaxAmount();
            return itemTotalVat - itemtPrice;
        }

        public decimal GetTaxAmount()
        {
            decimal itemTotalVat = Math.Round(Price * Quantity * (1 - (Discount / 100)), 4) + 0.0000M;
            // Takes the tax out of a gross amount as gross*(1 - 1/(1+rate/100)). For example,
            // 27.0000 at rate 21 rounds to 4.6860.
            return Math.Round(itemTotalVat * (1 - 1 / (1 + TaxRate / 100M)), 4) + 0.0000M;
        }
    }
}
