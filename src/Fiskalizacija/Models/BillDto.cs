using Fiskalizacija.Efi;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;


namespace Fiskalizacija.Models
{
    /// <summary>
    /// BillDTO Model 
    /// </summary>
    public class BillDto
    {
        /// <summary>
        /// Unique Id of Bill 
        /// If Database is in use and BillDTO is linked to bill record Id is database record unique id 
        /// Not Used in Fiscal slip
        /// </summary>
        [MaxLength(40)] 
        public string Id { get; set; }
        /// <summary>
        /// Kind of fiscal invoice, taken from the Efi types.
        /// </summary>
        public InvoiceFiskType InvoiceType { get; set; }
        /// <summary>
        /// External Id - Connects invoice with some external db
        /// </summary>
        [MaxLength(36)]
        public string ExternalId { get; set; }
        /// <summary>
        /// External order number technical admin
        /// </summary>
        [MaxLength(36)]
        public string OrderNo { get; set; }
        /// <summary>
        /// Invoice number given by billing
        /// </summary>
        [MaxLength(36)]
        public string InvNum { get; set; }
        /// <summary>
        /// Order status Id
        /// </summary>
        public int OrderStatusId { get; set; }
        /// <summary>
        /// Is Cash Invoice or not  Predracun or Ponuda
        /// Automatic transforms in invoice if is registered with fiscal register
        /// </summary>
        [Required]
        public bool CashInvoice { get; set; }
        /// <summary>
        /// Are order items as well as total amount in price with Vat 
        /// </summary>
        [Required]
        public bool PriceWithVAT { get; set; }
        [Required]
        public DateTime OrderDate { get; set; }
        /// <summary>
        /// Order total amount 
        /// </summary>
        [Required]
        public decimal TotalPrice { get; set; }
        /// <summary>
        /// Order total discount amount 
        /// </summary>
        [Required]
        public decimal DiscountAmount { get; set; }
        /// <summary>
        /// Summ of all tax of order. Total amount with tax minus tottal amount withou tax 
        /// </summary>
        [Required]
        public decimal TaxAmount { get; set; }
        /// <summary>
        /// Null means no exempt-goods amount was given, as distinct from zero.
        /// </summary>
        public decimal? GoodsExAmt { get; set; }
        /// <summary>
        /// Next invoice  InvOrdNum
        /// </summary>
        public int Broj { get; set; }
        /// <summary>
        /// Invoice InvOrdNum for vat fiscalization
        /// </summary>
        [Required]
        public int InvOrdNum { get; set; }
        public string Notes { get; set; }
        public string Ikof { get; set; }
        public string Jikr { get; set; }
        /// <summary>
        /// Pib of invoicer
        /// </summary>
        [Required]
        [MaxLength(13)]
        public string Pib
        {
            get => _pib;
            // Trims surrounding spaces so the value placed in links and requests carries none;
            // null and empty are kept as given.
            set
            {
                _pib = value;

                if (!string.IsNullOrEmpty(_pib)) _pib = _pib.Trim();
            }
        }
        /// <summary>
        /// Business unit code braceletPoslovnog prostora.
        /// Assigned by unit for filsal purpouse
        /// </summary>
        [MaxLength(10)]
        [MinLength(10)]
        public string BusinessUnitCode { get; set; }
        /// <summary>
        /// Operator code
        /// </summary>
        [MaxLength(10)]
        [Required]
        public string OperaterCode { get; set; }
        /// <summary>
        /// TCR code
        /// </summary>
        [Required]
        public string TcrCode { get; set; }
        /// <summary>
        /// Software code
        /// </summary>
        public string SoftwareCode { get; set; }
        /// <summary>
        /// Optional. Document. XML Models are add on 
        /// </summary>
        public string Dokument  { get; set; }
        [MaxLength(8)]
        public string Partner { get; set; }
        public string Objekat { get; set; }
        /// <summary>
        /// Date until payment shold be collected
        /// </summary>
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// Qr code
        /// </summary>
        public string QrCode
        {
            get
            {
                // Without an Ikof no link can be built, so the literal "Error" is returned instead
                // of a URL.
                if (string.IsNullOrWhiteSpace(Ikof))
                    return "Error";
                // ISO 8601 with offset, e.g. 2024-01-05T14:30:00+01:00; zzz uses the machine's
                // offset when OrderDate has Kind Unspecified.
                var date = OrderDate.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);

                var qrString = "https://mapr.tax.gov.me/ic/#/verify";
                // SetDemo(true) switches the link to the test verification host.
                if (_demo) qrString = "https://efitest.tax.gov.me/ic/#/verify";

                // Fields are concatenated without URL-encoding, so the '+' of the offset in crtd
                // goes through raw. Seller.Pib is used for tin, not this bill's Pib. Price always
                // has two decimals with a dot, e.g. 123.5 becomes "123.50".
                return qrString +
                    "?iic=" + Ikof?.Trim() +
                    "&tin=" + Seller?.Pib +
                    string.Format("&crtd={0}&ord={1}&bu={2}&cr={3}", date, InvOrdNum, BusinessUnitCode?.Trim(), TcrCode?.Trim()) +
                    "&sw=" + SoftwareCode?.Trim() +
                    "&prc=" + TotalPrice.ToString("0.00", CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// Method replaced qrCode property
        /// </summary>
        public string GetQrCode()
        {
            // Builds the same link as QrCode; both must be changed together to stay identical.
            if (string.IsNullOrWhiteSpace(Ikof))
                return "Error";
            var date = OrderDate.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);

            var qrString = "https://mapr.tax.gov.me/ic/#/verify";
            if (_demo) qrString = "https://efitest.tax.gov.me/ic/#/verify";

            return qrString +
                "?iic=" + Ikof?.Trim() +
                "&tin=" + Seller?.Pib +
                string.Format("&crtd={0}&ord={1}&bu={2}&cr={3}", date, InvOrdNum, BusinessUnitCode?.Trim(), TcrCode?.Trim()) +
                "&sw=" + SoftwareCode?.Trim() +
                "&prc=" + TotalPrice.ToString("0.00", CultureInfo.InvariantCulture);
        }
        public int? DelivType { get; set; }
        public bool IsOffLine { get; set; }
        //------------------------------------------------------------------------------
        // New proprety for off line fiscalisation
        /// <summary>
        /// Off line Invoices 
        /// Property to be depreciated in next version 
        /// </summary>
        [Obsolete("Pleas use IsOffLine in next version will be removed")]
        public bool OffLine { get; set; }
        /// <summary>
        /// Void invoice
        /// </summary>
        public bool IsVoid  { get; set; }
        public string IkofRefOrigin { get; set; }

        // Seller List 1:1
        public virtual SellerDto Seller { get; set; }
        // Buyer List 1:1
        public virtual BuyerDto Buyer { get; set; }
        /// <summary>
        /// Faktura storna/strona ugovora
        /// </summary>
        public virtual CorrectiveInvoiceDto CorrectiveInvoice { get; set; }
        // SumInvoiceRef 1:N
        public virtual ICollection<SumInvDto> SumInvoiceRefs { get; set; }
        /// <summary>
        /// Broj za graficku sirilu
        /// </summary>
        public int? TableNo { get; set; }
        /// <summary>
        /// Datum fiskalizacije
        /// </summary>
        public DateTime? DatumFiskal { get; set; }
        /// <summary>
        /// Tax Period format yyyy-mm 7 symbols
        /// </summary>
        [MaxLength(7)] 
        public string TaxPeriod { get; set; }

        // List of Bill Lines
        public ICollection<BillLineDto> BillLines { get; set; } = new List<BillLineDto>();
        // List of Bill Payments
        public ICollection<BillPaymentDto> BillPayments { get; set; } = new List<BillPaymentDto>();


        public ICollection<BillApproval> BillApprovals { get; set; } = new List<BillApproval>();

        public ICollection<IIcRefDto> IIcRefs { get; set; } = new List<IIcRefDto>();

        private bool _demo;
        private string _pib;

        /// <summary>
        /// Only affects which verification host QrCode and GetQrCode use.
        /// </summary>
        public void SetDemo(bool demo)
        {
            _demo = demo;
        }

        public BillTotal GetTotals()
        {
            // Lines with identical name, code, rate, tax id, unit, price and discount are merged
            // and their quantities summed before any rounding, so totals do not depend on how
            // items were split across lines.
            var groupedLines = BillLines
                .GroupBy(ol => new { ol.ProductName, ol.ProductCode, ol.TaxRate, ol.TaxId, ol.UnitName, ol.Price, ol.Discount })
                .Select(g => new BillLineDto
                {
                    ProductName = g.Key.ProductName,
                    ProductCode = g.Key.ProductCode,
                    TaxRate = g.Key.TaxRate,
                    TaxId = g.Key.TaxId,
                    UnitName = g.Key.UnitName,
                    Price = g.Key.Price,
                    Discount = g.Key.Discount,
                    Quantity = g.Sum(s => s.Quantity)
                }).ToList();

            BillTotal bilTotal = new BillTotal();
            // One empty accumulator per distinct tax rate; lines with equal rates but different
            // TaxId share one bucket.
            var taxList = groupedLines
                .GroupBy(rg => new { rg.TaxRate })
                .Select(taxGroup => new BillTotalTax
                {
                    TaxRate = taxGroup.Key.TaxRate,
                    Total = 0M,
                    Tax = 0M,
                    Discount = 0M,
                    ExemptFromVAT = 0M,
                    TotalBeforeVat = 0M
                }).ToList();

            bilTotal.BillTotalTaxes = taxList;

            foreach (var item in groupedLines)
            {
                // Gross line value rounded to 4 places, e.g. price 10, quantity 3, discount 10
                // gives 27.0000.
                decimal ItemTotalVat = Math.Round(item.Price * item.Quantity * (1 - (item.Discount / 100)), 4) + 0.0000M;

                // Lines whose merged quantity is zero add nothing to any total.
                if (item.Quantity != 0)
                {
                    decimal ItemVPrice = 0M;
                    decimal ItemTPrice = 0.0000M;
                    decimal ItemVPriceT = 0.0000M;
                    decimal ItemDPrice = 0M;

                    if    (PriceWithVAT)
                    {
                        // Prices include VAT, so tax is pulled out of the gross: 27 at 21% gives
                        // 27 * (1 - 1/1.21) = 4.6860, base 22.3140.
                        ItemTPrice = Math.Round(ItemTotalVat * (1 - 1 / (1 + item.TaxRate / 100M)), 4) + 0.0000M;
                        ItemVPriceT = ItemTotalVat - ItemTPrice + 0.0000M;
                        ItemVPrice = item.Price * (1 - (item.Discount / 100));
                        // Discount is list value minus discounted value, each rounded to 4 places:
                        // 30.0000 - 27.0000 = 3.0000.
                        ItemDPrice = Math.Round(item.Price * item.Quantity, 4) - Math.Round(ItemVPrice * item.Quantity, 4);
                    }
                    else
                    {
                        // Prices exclude VAT, so tax is added on top: base 27.0000 at 21% gives
                        // tax 5.6700 and gross 32.6700.
                        decimal ItemsPriceWoVat = Math.Round(item.Price , 4, MidpointRounding.AwayFromZero) + 0.0000M;
                         ItemVPrice = ItemsPriceWoVat * (1 - (item.Discount / 100));
                         ItemDPrice = Math.Round(ItemsPriceWoVat * item.Quantity, 4) - Math.Round(ItemVPrice * item.Quantity, 4);
                        ItemVPriceT = Math.Round(ItemVPrice * item.Quantity, 4) + 0.0000M;
                        ItemTPrice = Math.Round(ItemVPriceT * item.TaxRate / 100, 4, MidpointRounding.AwayFromZero) + 0.0000M;
                        ItemTotalVat = Math.Round((ItemVPriceT + ItemTPrice), 4, MidpointRounding.AwayFromZero);
                    }

                    // Always finds a bucket because buckets were built from these same lines.
                    var stopaTotal = bilTotal.BillTotalTaxes.FirstOrDefault(x => x.TaxRate == item.TaxRate);
                    if (stopaTotal != null)
                    {
                        stopaTotal.Total += ItemTotalVat;
                        stopaTotal.TotalBeforeVat += ItemVPriceT;
                        stopaTotal.Tax += ItemTPrice;
                        stopaTotal.Discount += ItemDPrice;
                    }

                    bilTotal.Total += ItemTotalVat;
                    bilTotal.TotalBeforeVat += ItemVPriceT;
                    bilTotal.Tax += ItemTPrice;
                    bilTotal.Discount += ItemDPrice;
                    // Only lines marked "N" count as exempt, and only in the bill-level sum, not
                    // in the per-rate buckets.
                    if (item.TaxId == "N") 
                        bilTotal.ExemptFromVAT += ItemTotalVat;

                    // The base is added to the bill-level sum a second time here, but GetTotal
                    // later rebuilds that sum from the per-rate buckets.
                    bilTotal.TotalBeforeVat += ItemVPriceT ;
                }
            }

            bilTotal.PriceWithVAT = PriceWithVAT;
            // Must run last: it rounds each rate bucket to 2 places and replaces the bill-level
            // sums, including ExemptFromVAT, with their totals.
            bilTotal.GetTotal();
            return bilTotal;
        }
    }
}
