/*
 * Stores lists of replacements keyed by an integer and lets XmlSerializer handle them through
 * IXmlSerializable. The dictionary body is passed to DataContractSerializer. ReadXml replaces the
 * whole dictionary, and WriteXml writes it inside the root element that the caller opens.
 */
namespace Core.Data.XCMil
{
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    [DefaultMember("Item")]
    [XmlRootAttribute("MilTypeReplacementList")]
    public class MilTypeReplacementList : IXmlSerializable
    {
        [XmlIgnore]
        private SerializableDictionary<int, List<MilTypeReplacement>> _typeReplacements = new SerializableDictionary<int, List<MilTypeReplacement>>();

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var valueSerializer = new DataContractSerializer(typeof(SerializableDictionary<int, List<MilTypeReplacement>>));
            var wasEmpty = reader.IsEmptyElement;
            // Steps past the MilTypeReplacementList start tag. A self-closing element has no end
            // tag to consume, so the method returns and the dictionary stays as it was.
            reader.Read();

            if (wasEmpty)
            {
                return;
            }

            this._typeReplacements = (SerializableDictionary<int, List<MilTypeReplacement>>)valueSerializer.ReadObject(reader); 
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            var valueSerializer = new DataContractSerializer(typeof(SerializableDictionary<int, List<MilTypeReplacement>>));
            valueSerializer.WriteObject(writer, this._typeReplacements); 
        }
    }
}
