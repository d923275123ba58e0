using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Fiskalizacija.Efi
{
    /// <remarks/>
    [Serializable]
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://efi.tax.gov.me/fs/schema")]
    public partial class InvoiceType
    {
        /// <remarks/>
        [XmlArrayItem("PayMethod", IsNullable = false)]
        public PayMethodType[] PayMethods { get; set; }

        /// <remarks/>
        public SellerType Seller { get; set; }

        /// <remarks/>
        public BuyerType Buyer { get; set; }

        /// <remarks/>
        public CorrectiveInvType CorrectiveInv { get; set; }

        /// <remarks/>
        [XmlArrayItem("IICRef", IsNullable = false)]
        public IICRefType[] IICRefs { get; set; }

        /// <remarks/>
        public SupplyDateOrPeriodType SupplyDateOrPeriod { get; set; }

        /// <remarks/>
        [XmlArrayItem("I", IsNullable = false)]
        public InvoiceItemType[] Items { get; set; }

        /// <remarks/>
        [XmlArrayItem("SameTax", IsNullable = false)]
        public SameTaxType[] SameTaxes { get; set; }

        /// <remarks/>
        [XmlArrayItem("Approval", IsNullable = false)]
        public ApprovalType[] Approvals { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public InvoiceSType TypeOfInv { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public bool IsSimplifiedInv { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public DateTime IssueDateTime { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string InvNum { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public int InvOrdNum { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string TCRCode { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public bool IsIssuerInVAT { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal TaxFreeAmt { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool TaxFreeAmtSpecified { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal TotPriceWoVAT { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal TotVATAmt { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool TotVATAmtSpecified { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal TotPrice { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string OperatorCode { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string BusinUnitCode { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string SoftCode { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string IIC { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string IICSignature { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public bool IsReverseCharge { get; set; }

        /// <remarks/>
        [XmlAttribute(DataType = "date")]
        public DateTime PayDeadline { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool PayDeadlineSpecified { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string TaxPeriod { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string Note { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public InvoiceTSType InvType { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://efi.tax.gov.me/fs/schema")]
    public partial class InvoiceItemType
    {
        /// <remarks/>
        [XmlAttribute]
        public string N { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string C { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string U { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public double Q { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal UPB { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal UPA { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal R { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool RSpecified { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public bool RR { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool RRSpecified { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal PB { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal VR { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool VRSpecified { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal VA { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool VASpecified { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public ExemptFromVATSType EX { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool EXSpecified { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public bool IN { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal PA { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://efi.tax.gov.me/fs/schema")]
    public partial class SameTaxType
    {
        /// <remarks/>
        [XmlAttribute]
        public int NumOfItems { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal PriceBefVAT { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal VATRate { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool VATRateSpecified { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public ExemptFromVATSType ExemptFromVAT { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool ExemptFromVATSpecified { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal VATAmt { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool VATAmtSpecified { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://efi.tax.gov.me/fs/schema")]
    public partial class ApprovalType
    {
        /// <remarks/>
        [XmlAttribute]
        public decimal TotalAmt { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal DiscountAmt { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool DiscountAmtSpecified { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal ReturnAmt { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal VATRate { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool VATRateSpecified { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal VATAmt { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool VATAmtSpecified { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://efi.tax.gov.me/fs/schema")]
    public partial class PayMethodType
    {
        /// <remarks/>
        [XmlAttribute]
        public PaymentMethodTypeSType Type { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal Amt { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://efi.tax.gov.me/fs/schema")]
    public partial class IICRefType
    {
        /// <remarks/>
        [XmlAttribute]
        public string IIC { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public DateTime IssueDateTime { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal Amount { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://efi.tax.gov.me/fs/schema")]
    public partial class SellerType
    {
        /// <remarks/>
        [XmlAttribute]
        public IDTypeSType IDType { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string IDNum { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string Name { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string Address { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string Town { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://efi.tax.gov.me/fs/schema")]
    public partial class BuyerType
    {
        /// <remarks/>
        [XmlAttribute]
        public IDTypeSType IDType { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string IDNum { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string Name { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string Address { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string Town { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public CountryCodeSType Country { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool CountrySpecified { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string TIC { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://efi.tax.gov.me/fs/schema")]
    public partial class CorrectiveInvType
    {
        /// <remarks/>
        [XmlAttribute]
        public string IICRef { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public DateTime IssueDateTime { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public CorrectiveInvTypeSType Type { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "https://efi.tax.gov.me/fs/schema")]
    public partial class SupplyDateOrPeriodType
    {
        /// <remarks/>
        [XmlAttribute(DataType = "date")]
        public DateTime Start { get; set; }

        /// <remarks/>
        [XmlAttribute(DataType = "date")]
        public DateTime End { get; set; }
    }
}
