using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace Fiskalizacija.Efi
{
    /// <remarks/>
    [Serializable]
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "https://efi.tax.gov.me/fs/schema")]
    [XmlRoot(Namespace = "https://efi.tax.gov.me/fs/schema", IsNullable = false)]
    public partial class RegisterInvoiceRequest : IEfiRequest
    {
        /// <remarks/>
        public RegisterInvoiceRequestHeaderType Header { get; set; }

        /// <remarks/>
        public InvoiceType Invoice { get; set; }

        /// <remarks/>
        [XmlElement(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public SignatureType Signature { get; set; }

        /// <remarks/>
        [XmlAttribute(DataType = "ID")]
        public string Id { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public int Version { get; set; } = 1;
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "https://efi.tax.gov.me/fs/schema")]
    [XmlRoot(Namespace = "https://efi.tax.gov.me/fs/schema", IsNullable = false)]
    public partial class RegisterTCRRequest : IEfiRequest
    {
        /// <remarks/>
        public RegisterTCRRequestHeaderType Header { get; set; }

        /// <remarks/>
        public TCRType TCR { get; set; }

        /// <remarks/>
        [XmlElement(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public SignatureType Signature { get; set; }

        /// <remarks/>
        [XmlAttribute(DataType = "ID")]
        public string Id { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public int Version { get; set; } = 1;
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "https://efi.tax.gov.me/fs/schema")]
    [XmlRoot(Namespace = "https://efi.tax.gov.me/fs/schema", IsNullable = false)]
    public partial class RegisterCashDepositRequest : IEfiRequest
    {
        /// <remarks/>
        public RegisterCashDepositRequestHeaderType Header { get; set; }

        /// <remarks/>
        public CashDepositType CashDeposit { get; set; }

        /// <remarks/>
        [XmlElement(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public SignatureType Signature { get; set; }

        /// <remarks/>
        [XmlAttribute(DataType = "ID")]
        public string Id { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public int Version { get; set; } = 1;
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "https://efi.tax.gov.me/fs/schema")]
    [XmlRoot(Namespace = "https://efi.tax.gov.me/fs/schema", IsNullable = false)]
    public partial class RegisterInvoiceResponse : IEfiResponse
    {
        /// <remarks/>
        public RegisterInvoiceResponseHeaderType Header { get; set; }

        /// <remarks/>
        public string FIC { get; set; }

        /// <remarks/>
        [XmlElement(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public SignatureType Signature { get; set; }

        /// <remarks/>
        [XmlAttribute(DataType = "ID")]
        public string Id { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public int Version { get; set; } = 1;

        /// <remarks/>
        [XmlIgnore]
        public IEfiRequest Request { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "https://efi.tax.gov.me/fs/schema")]
    [XmlRoot(Namespace = "https://efi.tax.gov.me/fs/schema", IsNullable = false)]
    public partial class RegisterTCRResponse : IEfiResponse
    {
        /// <remarks/>
        public RegisterTCRResponseHeaderType Header { get; set; }

        /// <remarks/>
        public string TCRCode { get; set; }

        /// <remarks/>
        [XmlElement(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public SignatureType Signature { get; set; }

        /// <remarks/>
        [XmlAttribute(DataType = "ID")]
        public string Id { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public int Version { get; set; } = 1;

        /// <remarks/>
        [XmlIgnore]
        public IEfiRequest Request { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("svcutil", "4.8.3928.0")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "https://efi.tax.gov.me/fs/schema")]
    [XmlRoot(Namespace = "https://efi.tax.gov.me/fs/schema", IsNullable = false)]
    public partial class RegisterCashDepositResponse : IEfiResponse
    {
        /// <remarks/>
        public RegisterCashDepositResponseHeaderType Header { get; set; }

        /// <remarks/>
        public string FCDC { get; set; }

        /// <remarks/>
        [XmlElement(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public SignatureType Signature { get; set; }

        /// <remarks/>
        [XmlAttribute(DataType = "ID")]
        public string Id { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public int Version { get; set; } = 1;

        /// <remarks/>
        [XmlIgnore]
        public IEfiRequest Request { get; set; }
    }

    /// <remarks/>
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class registerInvoiceRequest1
    {
        [MessageBodyMember(Namespace = "https://efi.tax.gov.me/fs/schema", Order = 0)]
        public RegisterInvoiceRequest RegisterInvoiceRequest;

        public registerInvoiceRequest1()
        {
        }

        public registerInvoiceRequest1(RegisterInvoiceRequest RegisterInvoiceRequest)
        {
            this.RegisterInvoiceRequest = RegisterInvoiceRequest;
        }
    }

    /// <remarks/>
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class registerInvoiceResponse1
    {
        [MessageBodyMember(Namespace = "https://efi.tax.gov.me/fs/schema", Order = 0)]
        public RegisterInvoiceResponse RegisterInvoiceResponse;

        public registerInvoiceResponse1()
        {
        }

        public registerInvoiceResponse1(RegisterInvoiceResponse RegisterInvoiceResponse)
        {
            this.RegisterInvoiceResponse = RegisterInvoiceResponse;
        }
    }

    /// <remarks/>
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class registerTCRRequest1
    {
        [MessageBodyMember(Namespace = "https://efi.tax.gov.me/fs/schema", Order = 0)]
        public RegisterTCRRequest RegisterTCRRequest;

        public registerTCRRequest1()
        {
        }

        public registerTCRRequest1(RegisterTCRRequest RegisterTCRRequest)
        {
            this.RegisterTCRRequest = RegisterTCRRequest;
        }
    }

    /// <remarks/>
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class registerTCRResponse1
    {
        [MessageBodyMember(Namespace = "https://efi.tax.gov.me/fs/schema", Order = 0)]
        public RegisterTCRResponse RegisterTCRResponse;

        public registerTCRResponse1()
        {
        }

        public registerTCRResponse1(RegisterTCRResponse RegisterTCRResponse)
        {
            this.RegisterTCRResponse = RegisterTCRResponse;
        }
    }

    /// <remarks/>
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class registerCashDepositRequest1
    {
        [MessageBodyMember(Namespace = "https://efi.tax.gov.me/fs/schema", Order = 0)]
        public RegisterCashDepositRequest RegisterCashDepositRequest;

        public registerCashDepositRequest1()
        {
        }

        public registerCashDepositRequest1(RegisterCashDepositRequest RegisterCashDepositRequest)
        {
            this.RegisterCashDepositRequest = RegisterCashDepositRequest;
        }
    }

    /// <remarks/>
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    public partial class registerCashDepositResponse1
    {
        [MessageBodyMember(Namespace = "https://efi.tax.gov.me/fs/schema", Order = 0)]
        public RegisterCashDepositResponse RegisterCashDepositResponse;

        public registerCashDepositResponse1()
        {
        }

        public registerCashDepositResponse1(RegisterCashDepositResponse RegisterCashDepositResponse)
        {
            this.RegisterCashDepositResponse = RegisterCashDepositResponse;
        }
    }
}
