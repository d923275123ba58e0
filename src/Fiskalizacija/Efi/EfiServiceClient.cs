using System;
using System.Runtime.Versioning;
using System.ServiceModel;
using System.Xml.Serialization;

namespace Fiskalizacija.Efi
{
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#", IncludeInSchema=false)]
    public enum ItemsChoiceType2 {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("##any:")]
        Item,
        
        /// <remarks/>
        KeyName,
        
        /// <remarks/>
        KeyValue,
        
        /// <remarks/>
        MgmtData,
        
        /// <remarks/>
        PGPData,
        
        /// <remarks/>
        RetrievalMethod,
        
        /// <remarks/>
        SPKIData,
        
        /// <remarks/>
        X509Data,
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://efi.tax.gov.me/fs/schema")]
    public enum ExemptFromVATSType {
        
        /// <remarks/>
        VAT_CL3,
        
        /// <remarks/>
        VAT_CL4,
        
        /// <remarks/>
        VAT_CL14,
        
        /// <remarks/>
        VAT_CL15,
        
        /// <remarks/>
        VAT_CL17,
        
        /// <remarks/>
        VAT_CL20,
        
        /// <remarks/>
        VAT_CL26,
        
        /// <remarks/>
        VAT_CL27,
        
        /// <remarks/>
        VAT_CL28,
        
        /// <remarks/>
        VAT_CL29,
        
        /// <remarks/>
        VAT_CL30,
        
        /// <remarks/>
        VAT_CL44,
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://efi.tax.gov.me/fs/schema")]
    public enum FeeTypeSType {
        
        /// <remarks/>
        PACK,
        
        /// <remarks/>
        COMMISSION,
        
        /// <remarks/>
        OTHER,
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://efi.tax.gov.me/fs/schema")]
    public enum IDTypeSType {
        
        /// <remarks/>
        TIN,
        
        /// <remarks/>
        ID,
        
        /// <remarks/>
        PASS,
        
        /// <remarks/>
        VAT,
        
        /// <remarks/>
        TAX,
        
        /// <remarks/>
        SOC,
    }

    public interface IEfiRequest
    {
        string Id { get; set; }
        SignatureType Signature { get; set; }
    }

    public interface IEfiResponse
    {
        SignatureType Signature { get; set; }
        IEfiRequest Request { get; set; }
    }

    public interface IEfiHeader
    {
        string UUID { get; set; }
        DateTime SendDateTime { get; set; }
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://efi.tax.gov.me/fs/schema")]
    public enum InvoiceSType {
        
        /// <remarks/>
        CASH,
        
        /// <remarks/>
        NONCASH,
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://efi.tax.gov.me/fs/schema")]
    public enum InvoiceTSType {
        
        /// <remarks/>
        INVOICE,
        
        /// <remarks/>
        CORRECTIVE,
        
        /// <remarks/>
        SUMMARY,
        
        /// <remarks/>
        PERIODICAL,
        
        /// <remarks/>
        ADVANCE,
        
        /// <remarks/>
        CREDIT_NOTE,
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://efi.tax.gov.me/fs/schema")]
    public enum PaymentMethodTypeSType {
        
        /// <remarks/>
        BANKNOTE,
        
        /// <remarks/>
        CARD,
        
        /// <remarks/>
        BUSINESSCARD,
        
        /// <remarks/>
        SVOUCHER,
        
        /// <remarks/>
        COMPANY,
        
        /// <remarks/>
        ORDER,
        
        /// <remarks/>
        ADVANCE,
        
        /// <remarks/>
        ACCOUNT,
        
        /// <remarks/>
        FACTORING,
        
        /// <remarks/>
        OTHER,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("OTHER-CASH")]
        OTHERCASH,
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://efi.tax.gov.me/fs/schema")]
    public enum SelfIssSType {
        
        /// <remarks/>
        AGREEMENT,
        
        /// <remarks/>
        DOMESTIC,
        
        /// <remarks/>
        ABROAD,
        
        /// <remarks/>
        SELF,
        
        /// <remarks/>
        OTHER,
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://efi.tax.gov.me/fs/schema")]
    public enum SubseqDelivTypeSType {
        
        /// <remarks/>
        NOINTERNET,
        
        /// <remarks/>
        BOUNDBOOK,
        
        /// <remarks/>
        SERVICE,
        
        /// <remarks/>
        TECHNICALERROR,
        
        /// <remarks/>
        BUSINESSNEEDS,
    }

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://efi.tax.gov.me/fs/schema")]
    public enum TCRSType {
        
        /// <remarks/>
        REGULAR,
        
        /// <remarks/>
        VENDING,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="https://efi.tax.gov.me/fs", ConfigurationName="FiscalizationServicePortType")]
    public interface FiscalizationServicePortType
    {
        [System.ServiceModel.OperationContractAttribute(Action="https://efi.tax.gov.me/fs/RegisterInvoice", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        registerInvoiceResponse1 registerInvoice(registerInvoiceRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://efi.tax.gov.me/fs/RegisterInvoice", ReplyAction="*")]
        System.Threading.Tasks.Task<registerInvoiceResponse1> registerInvoiceAsync(registerInvoiceRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://efi.tax.gov.me/fs/RegisterTCR", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        registerTCRResponse1 registerTCR(registerTCRRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://efi.tax.gov.me/fs/RegisterTCR", ReplyAction="*")]
        System.Threading.Tasks.Task<registerTCRResponse1> registerTCRAsync(registerTCRRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://efi.tax.gov.me/fs/RegisterCashDeposit", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        registerCashDepositResponse1 registerCashDeposit(registerCashDepositRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://efi.tax.gov.me/fs/RegisterCashDeposit", ReplyAction="*")]
        System.Threading.Tasks.Task<registerCashDepositResponse1> registerCashDepositAsync(registerCashDepositRequest1 request);
    }


}
