/*
 * Target types for the portal's JSON verification reply, read with case-insensitive property
 * names. Seller, Buyer, Item and PaymentMethod mirror the nested objects of the reply; none of
 * these types has behaviour.
 */
using System;
using System.Collections.Generic;

namespace Fiskalizacija.VerifyInvoice
{
    /// <summary>
    /// Račun kako ga vraća provjera na portalu poreske uprave.
    /// </summary>
    public class VerifyInvoiceResponse
    {
        public string Id { get; set; }
        public string Iic { get; set; }
        public string Fic { get; set; }
        public string IssuerTaxNumber { get; set; }
        public string BusinessUnit { get; set; }
        public string TcrCode { get; set; }
        public string OperatorCode { get; set; }
        public string SoftwareCode { get; set; }
        /// <summary>
        /// Nullable members stay null when the reply omits them or sends null.
        /// </summary>
        public DateTime? DateTimeCreated { get; set; }
        public DateTime? PayDeadline { get; set; }
        /// <summary>
        /// TotalPrice is not nullable. It stays 0 when missing, and a JSON null here makes
        /// System.Text.Json throw.
        /// </summary>
        public decimal TotalPrice { get; set; }
        public decimal? TotalVATAmount { get; set; }
        public int? InvoiceOrderNumber { get; set; }
        public string InvoiceNumber { get; set; }
        public string TaxPeriod { get; set; }
        public string Note { get; set; }
        public Seller Seller { get; set; }
        public Buyer Buyer { get; set; }
        /// <summary>
        /// The lists start empty, so a reply without these arrays still gives empty lists. An
        /// explicit JSON null replaces a list with null.
        /// </summary>
        public List<Item> Items { get; set; } = new List<Item>();
        public List<SameTax> SameTaxes { get; set; } = new List<SameTax>();
        public List<PaymentMethod> PaymentMethods { get; set; } = new List<PaymentMethod>();
    }

    /// <summary>
    /// Seller and Buyer have the same members but are separate types, and each maps its own reply
    /// object.
    /// </summary>
    public class Seller
    {
        public string Name { get; set; }
        public string IdNum { get; set; }
        public string Address { get; set; }
        public string Town { get; set; }
        public string Country { get; set; }
    }

    public class Buyer
    {
        public string Name { get; set; }
        public string IdNum { get; set; }
        public string Address { get; set; }
        public string Town { get; set; }
        public string Country { get; set; }
    }

    /// <summary>
    /// Unit and line prices, before and after VAT, are taken as sent; nothing here computes one
    /// from another.
    /// </summary>
    public class Item
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public string Unit { get; set; }
        public decimal Quantity { get; set; }
        public decimal PriceBeforeVat { get; set; }
        public decimal PriceAfterVat { get; set; }
        public decimal UnitPriceBeforeVat { get; set; }
        public decimal UnitPriceAfterVat { get; set; }
        public decimal? VatRate { get; set; }
        public decimal? VatAmount { get; set; }
        public decimal? Rebate { get; set; }
        public bool? RebateReducing { get; set; }
        public string ExemptFromVat { get; set; }
    }

    /// <summary>
    /// Amount is nullable, so a payment sent without an amount reads as null, not 0.
    /// </summary>
    public class PaymentMethod
    {
        public string Type { get; set; }
        public decimal? Amount { get; set; }
    }
}
