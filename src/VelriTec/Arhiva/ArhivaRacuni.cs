// Request and response models of the archive service (IArhivaServiceClient) for bills and invoices.
namespace VelriTec.Arhiva
{
    /// <summary>A fiscalized bill kept in the archive.</summary>
    public class Bill 
    {
        /// <summary>
        /// The two attribute settings repeat on every property in these models: Required.Default
        /// lets the key be missing or null, and NullValueHandling.Ignore leaves a null property out
        /// when serializing and skips a JSON null when reading, so the property keeps the value it
        /// already had (null on a fresh object).
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; }
    
        /// <summary>
        /// TenantId is nullable, so a bill with no tenant sends no "tenantId" key at all; a
        /// non-nullable Guid would always be written, as an all-zero value.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("tenantId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? TenantId { get; set; }
    
        /// <summary>
        /// The bill's own "pib" sits at the top level, apart from Seller.Pib and Buyer.Pib; nothing
        /// in this class ties the three together or checks their format.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("pib", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Pib { get; set; }
    
        /// <summary>
        /// OrderDate is the only non-nullable date on Bill, so Ignore never drops it on output.
        /// Under Newtonsoft's default settings an unset value is written as DateTimeOffset's
        /// default (year 1, offset zero), and a missing or null "orderDate" in a response leaves
        /// that same default rather than null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("orderDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset OrderDate { get; set; }
    
        /// <summary>
        /// Unlike OrderDate, an unset DueDate leaves out the "dueDate" key entirely, and a response
        /// without one reads back as null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dueDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? DueDate { get; set; }
    
        /// <summary>
        /// InvOrdNum is a nullable integer and InvNum a free-form string; they are held separately
        /// and neither is derived from the other here.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("invOrdNum", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? InvOrdNum { get; set; }
    
        [Newtonsoft.Json.JsonProperty("invNum", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string InvNum { get; set; }
    
        /// <summary>
        /// Money uses decimal? so amounts keep exact base-10 digits through JSON, e.g. 0.10 is held
        /// exactly where a double would not be; null means no value was sent or set.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("totalPrice", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? TotalPrice { get; set; }
    
        /// <summary>
        /// The key is "taxAmount" here but "totalVATAmount" on Invoice, so moving data between Bill
        /// and Invoice has to map each field by hand.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("taxAmount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? TaxAmount { get; set; }
    
        /// <summary>
        /// TaxPeriod is kept as text in whatever form it arrives; nothing here parses it into a
        /// date or checks it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("taxPeriod", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TaxPeriod { get; set; }
    
        /// <summary>
        /// Ikof and Jikr are carried as opaque strings, with no check on length or format in this
        /// class.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ikof", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Ikof { get; set; }
    
        [Newtonsoft.Json.JsonProperty("jikr", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Jikr { get; set; }
    
        /// <summary>
        /// The four codes (business unit, operator, TCR, software) go out under the exact keys
        /// shown. The key "operaterCode" differs from Invoice's "operatorCode", so renaming either
        /// string would stop it matching JSON that uses the current spelling.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("businessUnitCode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BusinessUnitCode { get; set; }
    
        [Newtonsoft.Json.JsonProperty("operaterCode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OperaterCode { get; set; }
    
        [Newtonsoft.Json.JsonProperty("tcrCode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TcrCode { get; set; }
    
        [Newtonsoft.Json.JsonProperty("softwareCode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SoftwareCode { get; set; }
    
        /// <summary>
        /// The key is plural "notes" here but singular "note" on Invoice.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("notes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Notes { get; set; }
    
        /// <summary>
        /// Nested objects are serialized with their own per-property rules, so a SellerDto with
        /// only Name set yields {"name": ...} and nothing else inside "seller".
        /// </summary>
        [Newtonsoft.Json.JsonProperty("seller", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public SellerDto Seller { get; set; }
    
        /// <summary>
        /// A null Buyer leaves out the whole "buyer" object rather than writing an empty one.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("buyer", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public BuyerDto Buyer { get; set; }
    
        /// <summary>
        /// Because the property is declared as ICollection, Json.NET fills a
        /// List&lt;BillLineDto&gt; when reading. When "billLines" is missing or null the property
        /// stays null rather than empty, so callers have to check before iterating.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("billLines", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<BillLineDto> BillLines { get; set; }
    }

    /// <summary>One line of an archived bill.</summary>
    public class BillLineDto 
    {
        /// <summary>
        /// Every line field is optional, so a line can arrive with any subset of them set.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("productName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ProductName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("unitName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UnitName { get; set; }
    
        /// <summary>
        /// UnitId is a string, not a number, so leading zeros or letters pass through exactly as
        /// sent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("unitId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string UnitId { get; set; }
    
        /// <summary>
        /// Price, TaxRate and Quantity are stored as given; nothing in this class multiplies them
        /// into a line total or applies the rate.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("price", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? Price { get; set; }
    
        [Newtonsoft.Json.JsonProperty("taxRate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? TaxRate { get; set; }
    
        [Newtonsoft.Json.JsonProperty("quantity", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? Quantity { get; set; }
    }

    /// <summary>Issuer of an archived bill.</summary>
    public class SellerDto 
    {
        /// <summary>
        /// SellerDto names the tax number "pib", while Invoice's Seller uses "idNum" in the same
        /// place, so the two seller types cannot read each other's JSON.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("pib", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Pib { get; set; }
    
        [Newtonsoft.Json.JsonProperty("address", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Address { get; set; }
    
        [Newtonsoft.Json.JsonProperty("town", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Town { get; set; }
    }

    /// <summary>Buyer on an archived bill.</summary>
    public class BuyerDto 
    {
        /// <summary>
        /// BuyerDto has the same keys as SellerDto plus "country".
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("pib", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Pib { get; set; }
    
        [Newtonsoft.Json.JsonProperty("address", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Address { get; set; }
    
        [Newtonsoft.Json.JsonProperty("town", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Town { get; set; }
    
        /// <summary>
        /// Country is a free string with no list of allowed codes enforced here; only BuyerDto
        /// carries it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("country", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Country { get; set; }
    }

    /// <summary>An incoming invoice as read from the tax portal (verify invoice), kept in the archive with its QR code.</summary>
    public class Invoice 
    {
        /// <summary>
        /// Id and TenantId follow the same rules as on Bill: a string key, and a Guid? tenant that
        /// is left out when null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("tenantId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? TenantId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("pib", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Pib { get; set; }
    
        /// <summary>
        /// The QR code is kept as one string; this class neither splits nor validates it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("qrCode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string QrCode { get; set; }
    
        /// <summary>
        /// DateTimeCreated is nullable, unlike Bill.OrderDate, so a missing creation time reads
        /// back as null instead of year 1.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dateTimeCreated", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? DateTimeCreated { get; set; }
    
        [Newtonsoft.Json.JsonProperty("payDeadline", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? PayDeadline { get; set; }
    
        /// <summary>
        /// InvoiceOrderNumber and InvoiceNumber mirror Bill's InvOrdNum and InvNum under different
        /// keys, as a nullable integer and a string.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("invoiceOrderNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? InvoiceOrderNumber { get; set; }
    
        [Newtonsoft.Json.JsonProperty("invoiceNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string InvoiceNumber { get; set; }
    
        [Newtonsoft.Json.JsonProperty("totalPrice", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? TotalPrice { get; set; }
    
        /// <summary>
        /// The key is "totalVATAmount", not the "taxAmount" Bill uses for its tax total.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("totalVATAmount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? TotalVATAmount { get; set; }
    
        /// <summary>
        /// The issuer's tax number is also kept at the top level, apart from Seller.IdNum; nothing
        /// here checks that the two match.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("issuerTaxNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IssuerTaxNumber { get; set; }
    
        [Newtonsoft.Json.JsonProperty("taxPeriod", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TaxPeriod { get; set; }
    
        /// <summary>
        /// Iic and Fic are opaque strings under their own keys, with no format check.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("iic", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Iic { get; set; }
    
        [Newtonsoft.Json.JsonProperty("fic", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Fic { get; set; }
    
        [Newtonsoft.Json.JsonProperty("businessUnit", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BusinessUnit { get; set; }
    
        /// <summary>
        /// The key is "operatorCode", spelled differently from Bill's "operaterCode"; each class
        /// only matches JSON that uses its own spelling.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("operatorCode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string OperatorCode { get; set; }
    
        [Newtonsoft.Json.JsonProperty("tcrCode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TcrCode { get; set; }
    
        [Newtonsoft.Json.JsonProperty("softwareCode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SoftwareCode { get; set; }
    
        /// <summary>
        /// The key is singular "note" here, against "notes" on Bill.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("note", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Note { get; set; }
    
        [Newtonsoft.Json.JsonProperty("seller", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Seller Seller { get; set; }
    
        [Newtonsoft.Json.JsonProperty("buyer", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Buyer Buyer { get; set; }
    
        /// <summary>
        /// Items, SameTaxes and PaymentMethods each deserialize as a List&lt;T&gt; behind
        /// ICollection&lt;T&gt; and stay null when their key is missing, so each needs its own null
        /// check before use.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("items", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Item> Items { get; set; }
    
        [Newtonsoft.Json.JsonProperty("sameTaxes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SameTax> SameTaxes { get; set; }
    
        [Newtonsoft.Json.JsonProperty("paymentMethods", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<PaymentMethod> PaymentMethods { get; set; }
    }

    /// <summary>Issuer of an archived invoice.</summary>
    public class Seller 
    {
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("idNum", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IdNum { get; set; }
    
        [Newtonsoft.Json.JsonProperty("address", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Address { get; set; }
    
        [Newtonsoft.Json.JsonProperty("town", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Town { get; set; }
    }

    /// <summary>Buyer on an archived invoice.</summary>
    public class Buyer 
    {
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("idNum", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IdNum { get; set; }
    
        [Newtonsoft.Json.JsonProperty("address", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Address { get; set; }
    
        [Newtonsoft.Json.JsonProperty("town", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Town { get; set; }
    }

    /// <summary>One line of an archived invoice.</summary>
    public class Item 
    {
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("unit", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Unit { get; set; }
    
        /// <summary>
        /// Quantity and the two prices are nullable, so an item may arrive without them; code
        /// reading them must handle null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("quantity", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? Quantity { get; set; }
    
        /// <summary>
        /// An item carries a price before VAT and a VAT rate, not a gross amount; nothing in this
        /// class computes the tax or the line total from Quantity, PriceBeforeVat and VatRate.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("priceBeforeVat", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? PriceBeforeVat { get; set; }
    
        [Newtonsoft.Json.JsonProperty("vatRate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? VatRate { get; set; }
    }

    /// <summary>VAT group of an archived invoice.</summary>
    public class SameTax 
    {
        /// <summary>
        /// NumberOfItems is the only non-nullable number in the invoice models. A missing or null
        /// "numberOfItems" leaves 0, and 0 is written on output under default settings, so a zero
        /// count cannot be told apart from an absent one.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numberOfItems", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int NumberOfItems { get; set; }
    
        [Newtonsoft.Json.JsonProperty("priceBeforeVat", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? PriceBeforeVat { get; set; }
    
        [Newtonsoft.Json.JsonProperty("vatRate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? VatRate { get; set; }
    
        /// <summary>
        /// ExemptFromVat is a string, not a bool, so whatever value arrives is kept verbatim; a
        /// null value leaves the key out.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("exemptFromVat", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ExemptFromVat { get; set; }
    
        /// <summary>
        /// VatAmount is stored as sent, not recomputed from PriceBeforeVat and VatRate, so it can
        /// differ from their product if the sender rounded differently.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("vatAmount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? VatAmount { get; set; }
    }

    /// <summary>Payment of an archived invoice.</summary>
    public class PaymentMethod 
    {
        /// <summary>
        /// The payment type is free text; no enum limits the values it can hold.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Type { get; set; }
    
        /// <summary>
        /// Amount is nullable, so a payment method can arrive with no amount; nothing here checks
        /// that the amounts add up to TotalPrice.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("amount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? Amount { get; set; }
    }

    /// <summary>A file sent to the archive service as multipart form data.</summary>
    public class FileParameter
    {
        /// <summary>
        /// Only the stream is supplied here, so FileName and ContentType both stay null.
        /// </summary>
        public FileParameter(System.IO.Stream data)
            : this(data, null, null)
        {
        }

        /// <summary>
        /// A file name is supplied but ContentType stays null.
        /// </summary>
        public FileParameter(System.IO.Stream data, string fileName)
            : this(data, fileName, null)
        {
        }

        /// <summary>
        /// All three constructors end here, and no argument is checked, so a null stream, name or
        /// content type is stored as given.
        /// </summary>
        public FileParameter(System.IO.Stream data, string fileName, string contentType)
        {
            // The stream reference itself is stored, not a copy: reading it elsewhere moves its
            // Position, and this class never closes it, so disposal stays with the caller.
            Data = data;
            FileName = fileName;
            ContentType = contentType;
        }

        /// <summary>
        /// Private setters fix all three values once the constructor returns, though the stream
        /// they point to can still change.
        /// </summary>
        public System.IO.Stream Data { get; private set; }

        public string FileName { get; private set; }

        public string ContentType { get; private set; }
    }
}
