using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace VelriTec.Plate.Obrasci
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XmlSchemaClassGenerator", "3.0.1221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute("TypeOperacijaNaziv", Namespace="urn:IOPD_V1_0.xsd", AnonymousType=true)]
    public enum TypeOperacijaNaziv {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("osnovna")]
        Osnovna,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("izmjenjena")]
        Izmjenjena,
    }
}
