/*
 * The ToXml extension turns a pmtorderrq into an XML string with XmlSerializer, using the object's
 * runtime type. A null argument throws at GetType.
 */
using System.IO;
using System.Xml.Serialization;
using VelriTec.Models.Virmani;

namespace VelriTec.Models.Virmani
{
    public static class XmlExtensions
    {
        public static string ToXml(this pmtorderrq obj)
        {
            var serializer = new XmlSerializer(obj.GetType());
            // Because the writer is a StringWriter, the XML declaration names utf-16 as its
            // encoding.
            using (StringWriter textWriter = new StringWriter())
            {
                serializer.Serialize(textWriter, obj);
                return textWriter.ToString();
            }
        }
    }

}
