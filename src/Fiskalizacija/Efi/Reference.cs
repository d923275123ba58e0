namespace Fiskalizacija.Efi {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class FiscalizationServicePortTypeClient : System.ServiceModel.ClientBase<FiscalizationServicePortType>, FiscalizationServicePortType {

        public async System.Threading.Tasks.Task<RegisterInvoiceResponse> RacuniAsync(RegisterInvoiceRequest request) {
            return (await registerInvoiceAsync(request)).RegisterInvoiceResponse;
        }

        public async System.Threading.Tasks.Task<RegisterCashDepositResponse> DepozitAsync(RegisterCashDepositRequest request) {
            return (await registerCashDepositAsync(request)).RegisterCashDepositResponse;
        }

        public async System.Threading.Tasks.Task<RegisterTCRResponse> EnuAsync(RegisterTCRRequest request)
        {
            return (await registerTCRAsync(request)).RegisterTCRResponse;
        }

        public bool CheckResponseSignature { get; set; }

        protected override FiscalizationServicePortType CreateChannel() {
            return base.CreateChannel();
        }
        
        public FiscalizationServicePortTypeClient() {
        }

        public FiscalizationServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        registerInvoiceResponse1 FiscalizationServicePortType.registerInvoice(registerInvoiceRequest1 request) {
            return base.Channel.registerInvoice(request);
        }
        
        public RegisterInvoiceResponse registerInvoice(RegisterInvoiceRequest RegisterInvoiceRequest) {
            registerInvoiceRequest1 inValue = new registerInvoiceRequest1();
            inValue.RegisterInvoiceRequest = RegisterInvoiceRequest;
            return ((FiscalizationServicePortType)(this)).registerInvoice(inValue).RegisterInvoiceResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<registerInvoiceResponse1> FiscalizationServicePortType.registerInvoiceAsync(registerInvoiceRequest1 request) {
            return base.Channel.registerInvoiceAsync(request);
        }
        
        public System.Threading.Tasks.Task<registerInvoiceResponse1> registerInvoiceAsync(RegisterInvoiceRequest RegisterInvoiceRequest) {
            registerInvoiceRequest1 inValue = new registerInvoiceRequest1();
            inValue.RegisterInvoiceRequest = RegisterInvoiceRequest;
            return ((FiscalizationServicePortType)(this)).registerInvoiceAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        registerTCRResponse1 FiscalizationServicePortType.registerTCR(registerTCRRequest1 request) {
            return base.Channel.registerTCR(request);
        }
        
        public RegisterTCRResponse registerTCR(RegisterTCRRequest RegisterTCRRequest) {
            registerTCRRequest1 inValue = new registerTCRRequest1();
            inValue.RegisterTCRRequest = RegisterTCRRequest;
            return ((FiscalizationServicePortType)(this)).registerTCR(inValue).RegisterTCRResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<registerTCRResponse1> FiscalizationServicePortType.registerTCRAsync(registerTCRRequest1 request) {
            return base.Channel.registerTCRAsync(request);
        }
        
        public System.Threading.Tasks.Task<registerTCRResponse1> registerTCRAsync(RegisterTCRRequest RegisterTCRRequest) {
            registerTCRRequest1 inValue = new registerTCRRequest1();
            inValue.RegisterTCRRequest = RegisterTCRRequest;
            return ((FiscalizationServicePortType)(this)).registerTCRAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        registerCashDepositResponse1 FiscalizationServicePortType.registerCashDeposit(registerCashDepositRequest1 request) {
            return base.Channel.registerCashDeposit(request);
        }
        
        public RegisterCashDepositResponse registerCashDeposit(RegisterCashDepositRequest RegisterCashDepositRequest) {
            registerCashDepositRequest1 inValue = new registerCashDepositRequest1();
            inValue.RegisterCashDepositRequest = RegisterCashDepositRequest;
            return ((FiscalizationServicePortType)(this)).registerCashDeposit(inValue).RegisterCashDepositResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<registerCashDepositResponse1> FiscalizationServicePortType.registerCashDepositAsync(registerCashDepositRequest1 request) {
            return base.Channel.registerCashDepositAsync(request);
        }
        
        public System.Threading.Tasks.Task<registerCashDepositResponse1> registerCashDepositAsync(RegisterCashDepositRequest RegisterCashDepositRequest) {
            registerCashDepositRequest1 inValue = new registerCashDepositRequest1();
            inValue.RegisterCashDepositRequest = RegisterCashDepositRequest;
            return ((FiscalizationServicePortType)(this)).registerCashDepositAsync(inValue);
        }
        
        class SpyStream : System.IO.MemoryStream
        {
            System.IO.Stream _writeStream;
            long _lastPosition;

            public SpyStream(System.IO.Stream writeStream)
            {
                _writeStream = writeStream;
            }

            public override void Flush()
            {
                Seek(_lastPosition, System.IO.SeekOrigin.Begin);
                CopyTo_(_writeStream);
                _lastPosition = Position;
            }

            public override void Close()
            {
                base.Close();
                _writeStream.Close();
            }

            private void CopyTo_(System.IO.Stream destination, int bufferSize = 4096)
            {
                byte[] array = new byte[bufferSize];
                int count;
                while ((count = Read(array, 0, array.Length)) != 0)
                {
                    destination.Write(array, 0, count);
                }
            }
        }
    }
}

namespace Fiskalizacija.Efi {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://efi.tax.gov.me/fs/schema")]
    [System.SerializableAttribute()]
    public partial class RegisterCashDepositRequestHeaderType : IEfiHeader {
        
        private string uUIDField;
        
        private System.DateTime sendDateTimeField;
        
        private SubseqDelivTypeSType subseqDelivTypeField;
        
        private bool subseqDelivTypeFieldSpecified;
        

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UUID {
            get {
                return this.uUIDField;
            }
            set {
                this.uUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime SendDateTime {
            get {
                return this.sendDateTimeField;
            }
            set {
                this.sendDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SubseqDelivTypeSType SubseqDelivType {
            get {
                return this.subseqDelivTypeField;
            }
            set {
                this.subseqDelivTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubseqDelivTypeSpecified {
            get {
                return this.subseqDelivTypeFieldSpecified;
            }
            set {
                this.subseqDelivTypeFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://efi.tax.gov.me/fs/schema")]
    [System.SerializableAttribute()]
    public partial class RegisterTCRRequestHeaderType : IEfiHeader {
        
        private string uUIDField;
        
        private System.DateTime sendDateTimeField;
        

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UUID {
            get {
                return this.uUIDField;
            }
            set {
                this.uUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime SendDateTime {
            get {
                return this.sendDateTimeField;
            }
            set {
                this.sendDateTimeField = value;
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://efi.tax.gov.me/fs/schema")]
    [System.SerializableAttribute()]
    public partial class RegisterInvoiceRequestHeaderType : IEfiHeader {
        
        private string uUIDField;
        
        private System.DateTime sendDateTimeField;
        
        private SubseqDelivTypeSType subseqDelivTypeField;
        
        private bool subseqDelivTypeFieldSpecified;
        

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UUID {
            get {
                return this.uUIDField;
            }
            set {
                this.uUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime SendDateTime {
            get {
                return this.sendDateTimeField;
            }
            set {
                this.sendDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SubseqDelivTypeSType SubseqDelivType {
            get {
                return this.subseqDelivTypeField;
            }
            set {
                this.subseqDelivTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubseqDelivTypeSpecified {
            get {
                return this.subseqDelivTypeFieldSpecified;
            }
            set {
                this.subseqDelivTypeFieldSpecified = value;
            }
        }
    }


    /// <remarks/>
    public partial class FaultType {
        
        /// <remarks/>
        public string FaultCode {
            get;
            set;
        }
        
        /// <remarks/>
        public string FaultString {
            get;
            set;
        }
        
        /// <remarks/>
        public FaultDetailType Detail {
            get;
            set;
        }
    }

    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class FaultDetailType {
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string responseUUID {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string requestUUID {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Code {
            get;
            set;
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://efi.tax.gov.me/fs/schema")]
    [System.SerializableAttribute()]
    public partial class RegisterCashDepositResponseHeaderType {
        
        private string uUIDField;
        
        private string requestUUIDField;
        
        private System.DateTime sendDateTimeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UUID {
            get {
                return this.uUIDField;
            }
            set {
                this.uUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RequestUUID {
            get {
                return this.requestUUIDField;
            }
            set {
                this.requestUUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime SendDateTime {
            get {
                return this.sendDateTimeField;
            }
            set {
                this.sendDateTimeField = value;
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://efi.tax.gov.me/fs/schema")]
    [System.SerializableAttribute()]
    public partial class CashDepositType {
        
        private System.DateTime changeDateTimeField;
        
        private CashDepositOperationSType operationField;
        
        private decimal cashAmtField;
        
        private string tCRCodeField;
        
        private string issuerTINField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime ChangeDateTime {
            get {
                return this.changeDateTimeField;
            }
            set {
                this.changeDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CashDepositOperationSType Operation {
            get {
                return this.operationField;
            }
            set {
                this.operationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal CashAmt {
            get {
                return this.cashAmtField;
            }
            set {
                this.cashAmtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TCRCode {
            get {
                return this.tCRCodeField;
            }
            set {
                this.tCRCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string IssuerTIN {
            get {
                return this.issuerTINField;
            }
            set {
                this.issuerTINField = value;
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://efi.tax.gov.me/fs/schema")]
    [System.SerializableAttribute()]
    public partial class RegisterTCRResponseHeaderType {
        
        private string uUIDField;
        
        private string requestUUIDField;
        
        private System.DateTime sendDateTimeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UUID {
            get {
                return this.uUIDField;
            }
            set {
                this.uUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RequestUUID {
            get {
                return this.requestUUIDField;
            }
            set {
                this.requestUUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime SendDateTime {
            get {
                return this.sendDateTimeField;
            }
            set {
                this.sendDateTimeField = value;
            }
        }
    }


    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://efi.tax.gov.me/fs/schema")]
    [System.SerializableAttribute()]
    public partial class TCRType {
        
        private string issuerTINField;
        
        private string businUnitCodeField;
        
        private string tCRIntIDField;
        
        private string softCodeField;
        
        private string maintainerCodeField;
        
        private System.DateTime validFromField;
        
        private bool validFromFieldSpecified;
        
        private System.DateTime validToField;
        
        private bool validToFieldSpecified;
        
        private TCRSType typeField;
        
        private bool typeFieldSpecified;
        
        private string valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string IssuerTIN {
            get {
                return this.issuerTINField;
            }
            set {
                this.issuerTINField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BusinUnitCode {
            get {
                return this.businUnitCodeField;
            }
            set {
                this.businUnitCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TCRIntID {
            get {
                return this.tCRIntIDField;
            }
            set {
                this.tCRIntIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SoftCode {
            get {
                return this.softCodeField;
            }
            set {
                this.softCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MaintainerCode {
            get {
                return this.maintainerCodeField;
            }
            set {
                this.maintainerCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
        public System.DateTime ValidFrom {
            get {
                return this.validFromField;
            }
            set {
                this.validFromField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValidFromSpecified {
            get {
                return this.validFromFieldSpecified;
            }
            set {
                this.validFromFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
        public System.DateTime ValidTo {
            get {
                return this.validToField;
            }
            set {
                this.validToField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValidToSpecified {
            get {
                return this.validToFieldSpecified;
            }
            set {
                this.validToFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TCRSType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://efi.tax.gov.me/fs/schema")]
    [System.SerializableAttribute()]
    public partial class RegisterInvoiceResponseHeaderType {
        
        private string uUIDField;
        
        private string requestUUIDField;
        
        private System.DateTime sendDateTimeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UUID {
            get {
                return this.uUIDField;
            }
            set {
                this.uUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RequestUUID {
            get {
                return this.requestUUIDField;
            }
            set {
                this.requestUUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime SendDateTime {
            get {
                return this.sendDateTimeField;
            }
            set {
                this.sendDateTimeField = value;
            }
        }
    }
}
