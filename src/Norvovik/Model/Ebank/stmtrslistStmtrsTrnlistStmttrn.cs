/*
 * One transaction (stmttrn) of the XML bank statement list and the statement's extension element.
 * Dates are kept as text, so an unexpected date format does not make the whole file fail to load;
 * elements not named here are skipped by the serializer.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace Norvovik.Model.Ebank
{
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class stmtrslistStmtrsTrnlistStmttrn
    {
        public string trntype { get; set; }

        public string fitid { get; set; }

        public string benefit { get; set; }

        public string dtposted { get; set; }

        public decimal trnamt { get; set; }

        public string purpose { get; set; }

        public string purposecode { get; set; }

        public stmtrslistStmtrsTrnlistStmttrnPayeeinfo payeeinfo { get; set; }

        public stmtrslistStmtrsTrnlistStmttrnPayeeaccountinfo payeeaccountinfo { get; set; }

        public string refnumber { get; set; }

        public string payeerefnumber { get; set; }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class stmtrslistStmtrsTrnlistStmttrnPayeeinfo
    {
        public string name { get; set; }

        public string city { get; set; }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class stmtrslistStmtrsTrnlistStmttrnPayeeaccountinfo
    {
        public string acctid { get; set; }

        public string bankname { get; set; }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true)]
    public class stmtrslistStmtrsExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
