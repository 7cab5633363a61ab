/*
 * Adds XML reading and writing to Dictionary. Each entry becomes a KeyValuePair element holding
 * Key and Value elements, whose content is the DataContractSerializer form of the key and the
 * value. The element around the entries belongs to the caller.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Core.Data.XCMil
{
    [XmlRootAttribute("Dictionary")]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Starts on the dictionary's element; an empty one is consumed and nothing is added. Each
        /// pass reads one pair. MoveToContent skips whitespace so the loop test sees the next pair
        /// or the closing tag, and a repeated key makes Add throw ArgumentException.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            var keySerializer = new DataContractSerializer(typeof(TKey));
            var valueSerializer = new DataContractSerializer(typeof(TValue));

            var wasEmpty = reader.IsEmptyElement;
            reader.Read();
            if (wasEmpty)
                return;

            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("KeyValuePair");
                reader.ReadStartElement("Key");

                var key = (TKey)keySerializer.ReadObject(reader);

                reader.ReadEndElement();
                reader.ReadStartElement("Value");

                var value = (TValue)valueSerializer.ReadObject(reader);

                reader.ReadEndElement();

                Add(key, value);
                reader.ReadEndElement();
                reader.MoveToContent();
            } // Undeleted from XmlSerializer example. It was getting an exception after the last node.
            // Consumes the dictionary's closing tag so the caller's reader continues after it.
            reader.ReadEndElement(); 
        }

        public void WriteXml(XmlWriter writer)
        {
            var keySerializer = new DataContractSerializer(typeof(TKey));
            var valueSerializer = new DataContractSerializer(typeof(TValue));

            // Entries are written in the order the keys enumerate.
            foreach (TKey key in Keys)
            {
                writer.WriteStartElement("KeyValuePair");
                writer.WriteStartElement("Key");
                keySerializer.WriteObject(writer, key);
                writer.WriteEndElement();
                writer.WriteStartElement("Value");
                valueSerializer.WriteObject(writer, this[key]);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
        #endregion
    }
}
