/*
 * Maps a bank statement XML document for XmlSerializer: the PPIZVOD root holds a ZAGLAVLJE element
 * and a STAVKE element, and STAVKE holds the repeated STAVKA lines. Every line field is a string,
 * so amounts and dates arrive as raw text and nothing here converts them to numbers or dates.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Norvovik.Model.Ckb
{
    [XmlRoot(ElementName = "STAVKA")]
    public class STAVKA
    {
        /// <summary>
        /// Element names are matched case-sensitively, so these lowercase names must match the XML
        /// exactly, and an element absent from a line leaves its property null.
        /// </summary>
        [XmlElement(ElementName = "id")]
        public string Id { get; set; }
        [XmlElement(ElementName = "odliv")]
        public string Odliv { get; set; }
        [XmlElement(ElementName = "priliv")]
        public string Priliv { get; set; }
        [XmlElement(ElementName = "datum_promene")]
        public string Datum_promene { get; set; }
        [XmlElement(ElementName = "opis")]
        public string Opis { get; set; }
        [XmlElement(ElementName = "partner_racun")]
        public string Partner_racun { get; set; }
        [XmlElement(ElementName = "partner_naziv")]
        public string Partner_naziv { get; set; }
        [XmlElement(ElementName = "partner_banka")]
        public string Partner_banka { get; set; }
        [XmlElement(ElementName = "partner_ref")]
        public string Partner_ref { get; set; }
        [XmlElement(ElementName = "doc_tip")]
        public string Doc_tip { get; set; }
        [XmlElement(ElementName = "doc_ref")]
        public string Doc_ref { get; set; }
        [XmlElement(ElementName = "trn_in")]
        public string Trn_in { get; set; }
        [XmlElement(ElementName = "provizija")]
        public string Provizija { get; set; }
        [XmlElement(ElementName = "provizija_val")]
        public string Provizija_val { get; set; }
        [XmlElement(ElementName = "dev_osnov")]
        public string Dev_osnov { get; set; }
    }

    [XmlRoot(ElementName = "STAVKE")]
    public class STAVKE
    {
        /// <summary>
        /// XmlElement is used rather than XmlArray, so each STAVKA child of STAVKE becomes one list
        /// entry without an extra wrapper element.
        /// </summary>
        [XmlElement(ElementName = "STAVKA")]
        public List<STAVKA> STAVKA { get; set; }
    }

    [XmlRoot(ElementName = "PPIZVOD")]
    public class PPIZVOD
    {
        [XmlElement(ElementName = "ZAGLAVLJE")]
        public ZAGLAVLJE ZAGLAVLJE { get; set; }
        [XmlElement(ElementName = "STAVKE")]
        public STAVKE STAVKE { get; set; }
    }
}
