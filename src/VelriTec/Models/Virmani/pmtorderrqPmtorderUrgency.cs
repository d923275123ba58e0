using System;

namespace VelriTec.Models.Virmani
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum pmtorderrqPmtorderUrgency
    {
        INT,
        ACH,
        RTGS,
    }
}
