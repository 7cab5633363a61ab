/*
 * Converts between XElement trees and objects of a given type with XmlSerializer, by writing the
 * input out as text and reading that text back on the other side.
 */
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Fendanex.Services.Models
{
    public static class XmlHelper
    {
        /// <summary>
        /// Takes an XElement and attempts to deserialize it into an object of T
        /// </summary>
        public static T DeserializeObject<T>(XElement element)
        {
            var xmlSerializer = new XmlSerializer(typeof(T));
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add("", "");
            var xmlReaderSettings = new XmlReaderSettings();
            // The element is turned into a string and read again, so the serializer sees it as a
            // standalone document whose root must match the element name T expects.
            using (var stringReader = new StringReader(element.ToString()))
            using (var reader = XmlReader.Create(stringReader, xmlReaderSettings))
            {
                return (T) xmlSerializer.Deserialize(reader);
            }
        }
        
        /// <summary>
        /// Takes an object of T and serializes it to an XElement
        /// </summary>
        public static XElement SerializeObject<T>(T obj)
        {
            var xmlSerializer = new XmlSerializer(typeof(T));
            var namespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to no namespace leaves out the xmlns:xsi and xmlns:xsd
            // declarations that XmlSerializer otherwise adds to the output.
            namespaces.Add("", "");
            // Leaving out the XML declaration keeps the written text a bare element that
            // XElement.Parse can read below.
            var settings = new XmlWriterSettings {OmitXmlDeclaration = true};
            using (var stringWriter = new StringWriter())
            using (var writer = XmlWriter.Create(stringWriter, settings))
            {
                xmlSerializer.Serialize(writer, obj, namespaces);
                return XElement.Parse(stringWriter.ToString());
            }
        }
    }
}
