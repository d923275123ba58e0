/*
 * Defines classes that XmlSerializer maps onto a bank statement XML document: a root stmtrslist
 * holds repeated stmtrs statements, each with a status, ledger and available balances, a
 * transaction list and extension data. OtvoriXml is the entry point: it picks a file path,
 * deserializes the whole document into a new stmtrslist and returns it, or returns null when
 * anything fails. Property names match the lowercase XML element names, so renaming a property
 * changes which element it binds to unless an XmlElement name is given.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Norvovik.Model.Ebank
{
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class stmtrslist
    {

        private stmtrslistStmtrs[] stmtrsField;

        /// <summary>
        /// Because XmlElement is used without an array wrapper, each stmtrs element sits directly
        /// under the root and is collected in document order.
        /// </summary>
        [XmlElement("stmtrs")]
        public stmtrslistStmtrs[] stmtrs
        {
            get
            {
                return this.stmtrsField;
            }
            set
            {
                this.stmtrsField = value;
            }
        }

        /// <summary>
        /// Returns a newly deserialized instance instead of filling this one, so the caller must
        /// use the return value, and the object it is called on is left unchanged.
        /// </summary>
        public stmtrslist OtvoriXml(string? fajl)
        {
            // A null or empty argument falls back to the fixed default path, so only a non-empty
            // name selects another file.
            string putanja = fajl??"c:\\Izvodi\\Izvodi - 2024074.xml";
            if (fajl is not null && fajl.Equals(""))
            {
                putanja = "c:\\Izvodi\\Izvodi - 2024074.xml";
            }

            // Every failure, such as a missing file, malformed XML or a value that does not fit
            // its property type, is swallowed and ends in the null return below, so callers cannot
            // tell the causes apart.
            try
            {
                stmtrslist? result = null;
                System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(stmtrslist));

                // The reader settings skip any DTD instead of throwing on it, and they set no
                // XmlResolver, so no external entities or schemas are fetched while reading.
                using (StreamReader reader = new StreamReader(putanja))
                using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                {
                    // Deserialize reads the whole document, and the using blocks close the XML
                    // reader and the file before the result is returned.
                    result = (stmtrslist?)ser.Deserialize(xmlReader);
                }

                return result;
            } catch (Exception)
            {

            }
            return null;
        }
    }

    /// <summary>
    /// Describes one statement for one account. Scalar members are parsed from element text:
    /// stmtnumber must fit a short, so a value above 32767 makes the whole deserialization fail.
    /// The object-typed members accept whatever content those elements have, without a class
    /// describing it.
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class stmtrslistStmtrs
    {

        private string rstypeField;

        private string notificationtypeField;

        private stmtrslistStmtrsStatus statusField;

        private string curdefField;

        private string acctidField;

        private short stmtnumberField;

        private stmtrslistStmtrsLedgerbal ledgerbalField;

        private stmtrslistStmtrsAvailbal availbalField;

        private object reservedfundsField;

        private stmtrslistStmtrsTrnlist trnlistField;

        private stmtrslistStmtrsExtension extensionField;

        private object overdraftremainingField;

        private object overdraftusedField;

        private object directdebitreservedField;

        private object projectedavailField;

        public string rstype
        {
            get
            {
                return this.rstypeField;
            }
            set
            {
                this.rstypeField = value;
            }
        }

        public string notificationtype
        {
            get
            {
                return this.notificationtypeField;
            }
            set
            {
                this.notificationtypeField = value;
            }
        }

        public stmtrslistStmtrsStatus status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }

        public string curdef
        {
            get
            {
                return this.curdefField;
            }
            set
            {
                this.curdefField = value;
            }
        }

        public string acctid
        {
            get
            {
                return this.acctidField;
            }
            set
            {
                this.acctidField = value;
            }
        }

        public short stmtnumber
        {
            get
            {
                return this.stmtnumberField;
            }
            set
            {
                this.stmtnumberField = value;
            }
        }

        public stmtrslistStmtrsLedgerbal ledgerbal
        {
            get
            {
                return this.ledgerbalField;
            }
            set
            {
                this.ledgerbalField = value;
            }
        }

        public stmtrslistStmtrsAvailbal availbal
        {
            get
            {
                return this.availbalField;
            }
            set
            {
                this.availbalField = value;
            }
        }

        public object reservedfunds
        {
            get
            {
                return this.reservedfundsField;
            }
            set
            {
                this.reservedfundsField = value;
            }
        }

        public stmtrslistStmtrsTrnlist trnlist
        {
            get
            {
                return this.trnlistField;
            }
            set
            {
                this.trnlistField = value;
            }

        }

        public stmtrslistStmtrsExtension extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }

        public object overdraftremaining
        {
            get
            {
                return this.overdraftremainingField;
            }
            set
            {
                this.overdraftremainingField = value;
            }
        }

        public object overdraftused
        {
            get
            {
                return this.overdraftusedField;
            }
            set
            {
                this.overdraftusedField = value;
            }
        }

        public object directdebitreserved
        {
            get
            {
                return this.directdebitreservedField;
            }
            set
            {
                this.directdebitreservedField = value;
            }
        }

        public object projectedavail
        {
            get
            {
                return this.projectedavailField;
            }
            set
            {
                this.projectedavailField = value;
            }
        }
    }

    /// <summary>
    /// Holds the status block of a statement. Because code is a byte, a numeric code outside 0 to
    /// 255, or a non-numeric code, fails the whole document.
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class stmtrslistStmtrsStatus
    {

        private byte codeField;

        private string severityField;

        private object detailsField;

        public byte code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }

        public string severity
        {
            get
            {
                return this.severityField;
            }
            set
            {
                this.severityField = value;
            }
        }

        public object details
        {
            get
            {
                return this.detailsField;
            }
            set
            {
                this.detailsField = value;
            }
        }
    }

    /// <summary>
    /// Ledger balance, with the amount and the moment it applies to. dtasof must be in XML Schema
    /// dateTime form, or deserialization fails.
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class stmtrslistStmtrsLedgerbal
    {

        private decimal balamtField;

        private System.DateTime dtasofField;

        public decimal balamt
        {
            get
            {
                return this.balamtField;
            }
            set
            {
                this.balamtField = value;
            }
        }

        public System.DateTime dtasof
        {
            get
            {
                return this.dtasofField;
            }
            set
            {
                this.dtasofField = value;
            }
        }
    }

    /// <summary>
    /// Has the same shape as the ledger balance but is read from the availbal element. The two are
    /// separate types, so a change to one does not affect the other.
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class stmtrslistStmtrsAvailbal
    {

        private decimal balamtField;

        private System.DateTime dtasofField;

        public decimal balamt
        {
            get
            {
                return this.balamtField;
            }
            set
            {
                this.balamtField = value;
            }
        }

        public System.DateTime dtasof
        {
            get
            {
                return this.dtasofField;
            }
            set
            {
                this.dtasofField = value;
            }
        }
    }

    /// <summary>
    /// Transaction list of a statement. The count attribute is taken as given and is not checked
    /// against the number of stmttrn elements; being a byte, it cannot exceed 255.
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class stmtrslistStmtrsTrnlist
    {

        private stmtrslistStmtrsTrnlistStmttrn[] stmttrnField;

        private byte countField;

        [XmlElement("stmttrn")]
        public stmtrslistStmtrsTrnlistStmttrn[] stmttrn
        {
            get
            {
                return this.stmttrnField;
            }
            set
            {
                this.stmttrnField = value;
            }
        }

        [XmlAttribute()]
        public byte count
        {
            get
            {
                return this.countField;
            }
            set
            {
                this.countField = value;
            }
        }
    }
}
