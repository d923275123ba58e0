/*
 * Maps an XML document with an "edi" root onto objects through XmlSerializer: the root holds a
 * list of documents, and each document has one header and a list of items. Every value from the
 * XML is kept as a string exactly as read. Read-only properties convert those strings to DateTime
 * or decimal each time they are read, so bad text only fails when that property is used.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace Norvovik.Model.Piramida
{
    [Serializable]
    [XmlType(AnonymousType = true, TypeName = "edi")]
    [XmlRoot(Namespace = "", IsNullable = false, ElementName = "edi")]
    [System.ComponentModel.DesignerCategory("code")]
    public class Edi
    {
        /// <summary>
        /// Each "dokument" element directly under the root becomes one array entry, with no wrapper
        /// element around them.
        /// </summary>
        [XmlElement("dokument")]
        public EdiDokument[] dokument { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    [System.ComponentModel.DesignerCategory("code")]
    public class EdiDokument
    {
        public EdiDokumentZaglavlje zaglavlje { get; set; }

        /// <summary>
        /// Items are read from a "stavke" wrapper element whose children are named "stavka".
        /// </summary>
        [XmlArrayItem("stavka", IsNullable = false)]
        public EdiDokumentStavka[] stavke { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    [System.ComponentModel.DesignerCategory("code")]
    public class EdiDokumentZaglavlje
    {
        public string pibDobavljaca { get; set; }

        public string nazivDobavljaca { get; set; }

        public string brDok { get; set; }

        public string brPor { get; set; }

        public string datDok { get; set; }

        /// <summary>
        /// Convert.ToDateTime parses with the current culture. A null datDok gives
        /// DateTime.MinValue, and unreadable text throws FormatException.
        /// </summary>
        public DateTime DatumDokumenta => Convert.ToDateTime(datDok);

        public DateTime DatumDospeca => Convert.ToDateTime(datDos);

        public string datDos { get; set; }

        public string sifraKupca { get; set; }

        public string PIBKupca { get; set; }

        public string nazivKupca { get; set; }

        public string mestoKupca { get; set; }

        public string sifraPoslovne { get; set; }

        public string istovarnoMesto { get; set; }

        public string mestoPoslovne { get; set; }

        public string ukVPIznos { get; set; }

        /// <summary>
        /// Parsing uses the invariant culture, so "1234.50" reads as 1234.50 on any machine and a
        /// null string gives 0. A comma counts as a thousands separator here, so "1234,50" reads as
        /// 123450.
        /// </summary>
        public decimal VpIznos => Convert.ToDecimal(ukVPIznos, CultureInfo.InvariantCulture);

        public string ukRabat { get; set; }

        public decimal Rabat => Convert.ToDecimal(ukRabat, CultureInfo.InvariantCulture);

        public string ukPDV { get; set; }

        public decimal PDV => Convert.ToDecimal(ukPDV, CultureInfo.InvariantCulture);

        public string ukIznosSaPDV { get; set; }

        public decimal IznosSaPDV => Convert.ToDecimal(ukIznosSaPDV, CultureInfo.InvariantCulture);
        /// <summary>
        /// Greska and Import are public read/write properties, so XmlSerializer treats them as
        /// elements like the rest. Import stays true when its element is absent.
        /// </summary>
        public string Greska { get; set; }
        public bool Import { get; set; } = true;
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    [System.ComponentModel.DesignerCategory("code")]
    public class EdiDokumentStavka
    {
        /// <summary>
        /// RBr is parsed as a short during deserialization, so non-numeric text fails the whole
        /// read.
        /// </summary>
        public short RBr { get; set; }

        public string SifArtDob { get; set; }

        public string Barkod { get; set; }

        public string NazArt { get; set; }

        public string SifJMDD { get; set; }

        public string Kol { get; set; }

        public string CenBrt { get; set; }

        public string VpIznos { get; set; }

        public string rabatProcUgovor { get; set; }

        public string rabatProcAkcija { get; set; }

        public string rabatIznos { get; set; }

        /// <summary>
        /// Parsed like the header totals: invariant culture, and null gives 0.
        /// </summary>
        public decimal RabatUkupno => Convert.ToDecimal(rabatIznos, CultureInfo.InvariantCulture);

        public string PDVProcenat { get; set; }

        public decimal StopaPDV => Convert.ToDecimal(PDVProcenat, CultureInfo.InvariantCulture);

        public string PDVIznos { get; set; }

        public decimal PDV => Convert.ToDecimal(PDVIznos, CultureInfo.InvariantCulture);

        public string IznosSaPDV { get; set; }

        public decimal IznosUkupnoSaPDV => Convert.ToDecimal(IznosSaPDV, CultureInfo.InvariantCulture);
    }
}
