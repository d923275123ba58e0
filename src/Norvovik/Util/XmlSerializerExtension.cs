/*
 * Generic XmlSerializer helpers: two serializers to string that differ only in whether the XML
 * declaration is written, and one that reads an object from a file.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Norvovik.Util
{


    public static class XmlSerializerExtension
    {

        public static string SerializeWithoutDeclaration<T>(this T obj)
        {
            // For value types this check is always false, so only null references are rejected.
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            var serializer = new XmlSerializer(typeof(T));
            var settings = new XmlWriterSettings
            {
                OmitXmlDeclaration = true,
                Indent = true,
                Encoding = new UTF8Encoding(false), // Without BOM
                NamespaceHandling = NamespaceHandling.OmitDuplicates
            };


            using (var stringWriter = new StringWriter())
            using (var xmlWriter = XmlWriter.Create(stringWriter, settings))
            {
                serializer.Serialize(xmlWriter, obj);
                return stringWriter.ToString();
            }
        }


        /// <summary>
        /// Deserializes an object from an XML file.
        /// </summary>
        /// <typeparam name="T">The type of object to deserialize.</typeparam>
        /// <param name="filePath">The path to the XML file.</param>
        /// <returns>The deserialized object.</returns>
        public static T DeserializeFromFile<T>(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                throw new ArgumentException("File path cannot be null or empty.", nameof(filePath));

            var serializer = new XmlSerializer(typeof(T));
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // A root element that does not match T makes Deserialize throw
                // InvalidOperationException; a missing file already fails when the stream is
                // opened.
                return (T)serializer.Deserialize(fileStream);
            }
        }

        public static string SerializeWithDeclaration<T>(this T obj)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            var serializer = new XmlSerializer(typeof(T));
            var settings = new XmlWriterSettings
            {
                OmitXmlDeclaration = false,
                Indent = true,
                Encoding = new UTF8Encoding(false), // Without BOM
                NamespaceHandling = NamespaceHandling.OmitDuplicates
            };


            using (var stringWriter = new Utf8StringWriter())
            using (var xmlWriter = XmlWriter.Create(stringWriter, settings))
            {
                serializer.Serialize(xmlWriter, obj);
                return stringWriter.ToString();
            }
        }

        private sealed class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding
            {
                get { return new UTF8Encoding(false); }
            }
        }

    }
}
