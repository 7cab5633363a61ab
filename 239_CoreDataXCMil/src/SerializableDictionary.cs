/*
 * A Dictionary that XmlSerializer can write and read. Each entry is stored as a KeyValuePair
 * element with Key and Value children, whose contents come from DataContractSerializer for TKey
 * and TValue. WriteXml and ReadXml use the same element names and order, so a change to one needs
 * the same change in the other.
 */
namespace Core.Data.XCMil
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    [XmlRoot("Dictionary")]
    public class SerializableDictionary<TKey, TValue>
    : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var keySerializer = new DataContractSerializer(typeof(TKey));
            var valueSerializer = new DataContractSerializer(typeof(TValue));

            var wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
            {
                return;
            }

            // Reads entries until the wrapper's end tag. Each entry must be KeyValuePair, then
            // Key, then Value, in that order.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("KeyValuePair");
                reader.ReadStartElement("Key");
                var key = (TKey)keySerializer.ReadObject(reader);
                reader.ReadEndElement();
                reader.ReadStartElement("Value");
                var value = (TValue)valueSerializer.ReadObject(reader);
                reader.ReadEndElement();
                // Add throws if the XML gives the same key twice.
                this.Add(key, value);
                reader.ReadEndElement();
                // MoveToContent skips whitespace between entries, so the loop test sees either the
                // next element or the end tag.
                reader.MoveToContent();
            }

            reader.ReadEndElement(); 
        }

        public void WriteXml(XmlWriter writer)
        {
            var keySerializer = new DataContractSerializer(typeof(TKey));
            var valueSerializer = new DataContractSerializer(typeof(TValue));

            foreach (var key in Keys)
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
    }
}
