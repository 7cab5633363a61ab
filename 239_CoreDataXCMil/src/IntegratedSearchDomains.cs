/*
 * Wraps a list of SiteDomain records read from data-contract XML with no namespace, and exposes
 * the list for non-generic enumeration. The string constructor encodes the XML as UTF-8 and reads
 * a whole IntegratedSearchDomains instance from it. It keeps only that instance's list.
 */
namespace Core.Data.XCMil
{
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Xml;


    [DataContract(Namespace = "")]
    [DefaultMember("Item")]
    public class IntegratedSearchDomains : IEnumerable
    {
        /// <summary>
        /// IsRequired makes the serializer reject a body without this element, and
        /// CreateFromXmlStream turns that rejection into an empty list.
        /// </summary>
        [DataMember(IsRequired = true, Name = "IntegratedSearchDomains")]
        public List<SiteDomain> _integratedSearchDomains;

        public IntegratedSearchDomains()
        {
            this._integratedSearchDomains = new List<SiteDomain>();
        }

        public IntegratedSearchDomains(string xml)
        {
            using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                // A body that is not well-formed XML, or that the serializer cannot read, leaves
                // the list empty instead of throwing.
                this.CreateFromXmlStream(memoryStream);
            }
        }
        
        public IEnumerator GetEnumerator()
        {
            return this._integratedSearchDomains.GetEnumerator();
        }

        private void CreateFromXmlStream(Stream reader)
        {
            try
            {
                // The deserializer builds its own instance without running the constructors, so
                // its list is taken over by reference.
                IntegratedSearchDomains obj =
                    (IntegratedSearchDomains)new DataContractSerializer(typeof(IntegratedSearchDomains)).ReadObject(reader);
                this._integratedSearchDomains = obj._integratedSearchDomains;
            }
            catch (XmlException)
            {
                this._integratedSearchDomains = new List<SiteDomain>();
            }
            catch (SerializationException)
            {
                this._integratedSearchDomains = new List<SiteDomain>();
            }
        }
    }
}
