/*
 * XmlSerializer types for a payment order request. A root element pmtorderrq carries a count
 * attribute and repeated pmtorder elements. Each order nests payer company and account details,
 * payee company and account details, and transaction fields. Every property is a plain wrapper
 * over its backing field, so the XML holds exactly what the caller assigned. Unless another
 * ordering is given, the serializer writes elements in property declaration order.
 */
namespace  VelriTec.Models {
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;


    /// <summary>
    /// XmlRoot with an empty namespace writes the root as an unqualified pmtorderrq element.
    /// IsNullable = false means a null root is not written with xsi:nil. AnonymousType = true means
    /// the class name itself does not appear as a schema type name.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class pmtorderrq {
        
        /// <summary>
        /// Because of XmlElement("pmtorder"), each array item becomes a pmtorder element directly
        /// under the root, with no wrapping array element. A null or empty array produces no
        /// pmtorder elements.
        /// </summary>
        private pmtorderrqPmtorder[] pmtorderField;
        
        private byte countField;

        [System.Xml.Serialization.XmlElementAttribute("pmtorder")]
        public pmtorderrqPmtorder[] pmtorder {
            get {
                return this.pmtorderField;
            }
            set {
                this.pmtorderField = value;
            }
        }

        /// <summary>
        /// count is written as an attribute, and as a byte it holds 0 through 255. Nothing here
        /// sets it from pmtorder.Length, so the caller assigns both. For example, three orders need
        /// count = 3 set explicitly.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }
    }

    /// <summary>
    /// A single order. With no XmlElement attributes, each property is written as an element named
    /// exactly like the property, such as trnuid or dtdue, in the order declared below.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class pmtorderrqPmtorder {
        
        private pmtorderrqPmtorderCompanyinfo companyinfoField;
        
        private pmtorderrqPmtorderAccountinfo accountinfoField;
        
        private pmtorderrqPmtorderPayeecompanyinfo payeecompanyinfoField;
        
        private pmtorderrqPmtorderPayeeaccountinfo payeeaccountinfoField;
        
        /// <summary>
        /// trnuid is a uint, and value types are always written, so an unassigned trnuid appears as
        /// 0.
        /// </summary>
        private uint trnuidField;
        
        /// <summary>
        /// dtdue is a DateTime, so the serializer writes it as an xs:dateTime including the time
        /// part. An unassigned value is written as DateTime.MinValue.
        /// </summary>
        private System.DateTime dtdueField;
        
        /// <summary>
        /// The serializer formats decimals culture-independently with a dot separator. For example,
        /// 1234.5m becomes "1234.5" whatever the machine's locale.
        /// </summary>
        private decimal trnamtField;
        
        private string trnplaceField;
        
        private string purposeField;
        
        /// <summary>
        /// purposecode is a ushort and holds 0 through 65535.
        /// </summary>
        private ushort purposecodeField;
        
        private string curdefField;
        
        /// <summary>
        /// Because refmodel is typed as object, the serializer adds an xsi:type attribute naming
        /// the runtime type, for example xs:string for a string value. A null refmodel is left out.
        /// payeerefmodel behaves the same way.
        /// </summary>
        private object refmodelField;
        
        /// <summary>
        /// refnumber and payeerefnumber are uint values, limited to 0 through 4294967295 and always
        /// written, even when 0.
        /// </summary>
        private uint refnumberField;
        
        private object payeerefmodelField;
        
        private uint payeerefnumberField;
        
        /// <summary>
        /// urgency and curdef are strings, and a null string omits its element.
        /// </summary>
        private string urgencyField;
        
        private string[] textField;

        public pmtorderrqPmtorderCompanyinfo companyinfo {
            get {
                return this.companyinfoField;
            }
            set {
                this.companyinfoField = value;
            }
        }

        public pmtorderrqPmtorderAccountinfo accountinfo {
            get {
                return this.accountinfoField;
            }
            set {
                this.accountinfoField = value;
            }
        }

        public pmtorderrqPmtorderPayeecompanyinfo payeecompanyinfo {
            get {
                return this.payeecompanyinfoField;
            }
            set {
                this.payeecompanyinfoField = value;
            }
        }

        public pmtorderrqPmtorderPayeeaccountinfo payeeaccountinfo {
            get {
                return this.payeeaccountinfoField;
            }
            set {
                this.payeeaccountinfoField = value;
            }
        }

        public uint trnuid {
            get {
                return this.trnuidField;
            }
            set {
                this.trnuidField = value;
            }
        }

        public System.DateTime dtdue {
            get {
                return this.dtdueField;
            }
            set {
                this.dtdueField = value;
            }
        }

        public decimal trnamt {
            get {
                return this.trnamtField;
            }
            set {
                this.trnamtField = value;
            }
        }

        public string trnplace {
            get {
                return this.trnplaceField;
            }
            set {
                this.trnplaceField = value;
            }
        }

        public string purpose {
            get {
                return this.purposeField;
            }
            set {
                this.purposeField = value;
            }
        }

        public ushort purposecode {
            get {
                return this.purposecodeField;
            }
            set {
                this.purposecodeField = value;
            }
        }

        public string curdef {
            get {
                return this.curdefField;
            }
            set {
                this.curdefField = value;
            }
        }

        public object refmodel {
            get {
                return this.refmodelField;
            }
            set {
                this.refmodelField = value;
            }
        }

        public uint refnumber {
            get {
                return this.refnumberField;
            }
            set {
                this.refnumberField = value;
            }
        }

        public object payeerefmodel {
            get {
                return this.payeerefmodelField;
            }
            set {
                this.payeerefmodelField = value;
            }
        }

        public uint payeerefnumber {
            get {
                return this.payeerefnumberField;
            }
            set {
                this.payeerefnumberField = value;
            }
        }

        public string urgency {
            get {
                return this.urgencyField;
            }
            set {
                this.urgencyField = value;
            }
        }

        /// <summary>
        /// XmlText puts these strings into the pmtorder element as text nodes beside its child
        /// elements, not inside a named element. A null array adds no text.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string[] Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
    }

    /// <summary>
    /// Payer company name and city, written as name and city child elements of companyinfo.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class pmtorderrqPmtorderCompanyinfo {
        
        private string nameField;
        
        private string cityField;

        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        public string city {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class pmtorderrqPmtorderAccountinfo {
        
        private string acctidField;
        
        /// <summary>
        /// The payer's bankid is a byte (0 to 255), while the payee's bankid is a ushort (0 to
        /// 65535). A value that fits one may not fit the other.
        /// </summary>
        private byte bankidField;
        
        private string banknameField;

        public string acctid {
            get {
                return this.acctidField;
            }
            set {
                this.acctidField = value;
            }
        }

        public byte bankid {
            get {
                return this.bankidField;
            }
            set {
                this.bankidField = value;
            }
        }

        public string bankname {
            get {
                return this.banknameField;
            }
            set {
                this.banknameField = value;
            }
        }
    }

    /// <summary>
    /// This class has the same shape as the payer company info but is a separate class. Its element
    /// name, payeecompanyinfo, comes from the property on pmtorderrqPmtorder.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class pmtorderrqPmtorderPayeecompanyinfo {
        
        private string nameField;
        
        private string cityField;

        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        public string city {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class pmtorderrqPmtorderPayeeaccountinfo {
        
        private string acctidField;
        
        /// <summary>
        /// The payee bankid is a ushort, so values above 255 are allowed here, unlike on the payer
        /// side.
        /// </summary>
        private ushort bankidField;
        
        private string banknameField;

        public string acctid {
            get {
                return this.acctidField;
            }
            set {
                this.acctidField = value;
            }
        }

        public ushort bankid {
            get {
                return this.bankidField;
            }
            set {
                this.bankidField = value;
            }
        }

        public string bankname {
            get {
                return this.banknameField;
            }
            set {
                this.banknameField = value;
            }
        }
    }


}
