/*
 * Reads a CKB foreign-currency statement (root PPIZVOD, see CkbIzvod.cs) with XmlSerializer.
 * ZAGLAVLJE keeps the header's elements as read, since the lines are all the statement needs.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Norvovik.Model.Ckb
{
    public class DevizniIzvod
    {
        /// <summary>
        /// Returns null on any failure, including a missing file or invalid XML.
        /// </summary>
        public PPIZVOD OtvoriXml(string fajl)
        {
            if (string.IsNullOrEmpty(fajl))
            {
                return null;
            }

            try
            {
                PPIZVOD result = null;
                XmlSerializer ser = new XmlSerializer(typeof(PPIZVOD));

                using (StreamReader reader = new StreamReader(fajl))
                using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                {
                    result = (PPIZVOD)ser.Deserialize(xmlReader);
                }

                return result;
            }
            catch (Exception)
            {

            }
            return null;
        }
    }

    [XmlRoot(ElementName = "ZAGLAVLJE")]
    public class ZAGLAVLJE
    {
        [XmlAnyElement]
        public XmlElement[] Polja { get; set; }
    }
}
