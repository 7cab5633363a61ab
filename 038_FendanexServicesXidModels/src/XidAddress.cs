/*
 * Maps an address between XML attributes and data-contract members; the primary flag and the id
 * carry extra logic so the XML keeps the service's format.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Fendanex.Services.Xid.Models
{
    /// <summary>
    /// Models address information XID serializes
    /// </summary>
    [XmlRoot(XConstants.Address.ElementName), DataContract]
    public class XidAddress
    {
        [XmlAttribute(XConstants.Address.Id), DataMember]
        public int Id { get; set; }
        [XmlAttribute(XConstants.Address.Address1), DataMember]
        public string Address1 { get; set; }
        [XmlAttribute(XConstants.Address.Address2), DataMember]
        public string Address2 { get; set; }
        [XmlAttribute(XConstants.Address.City), DataMember]
        public string City { get; set; }
        [XmlAttribute(XConstants.Address.StateProvince), DataMember]
        public string StateProvince { get; set; }
        [XmlAttribute(XConstants.Address.ZipPostal), DataMember]
        public string ZipPostalCode { get; set; }
        [XmlAttribute(XConstants.Address.County), DataMember]
        public string County { get; set; }
        [XmlAttribute(XConstants.Address.Country), DataMember]
        public string Country { get; set; }
        /// <summary>
        /// Raw is_primary text; it has no DataMember, so data contracts carry only the IsPrimary
        /// boolean.
        /// </summary>
        [XmlAttribute(XConstants.Address.IsPrimary)]
        public string IsPrimaryString { get; set; }
        [XmlIgnore, DataMember]
        public bool IsPrimary
        {
            // Only "Y", in any letter case, reads as true; null, "N" or any other text reads as
            // false, and the setter writes "Y" or "N".
            get { return IsPrimaryString != null && IsPrimaryString.Equals("Y", StringComparison.OrdinalIgnoreCase); }
            set { IsPrimaryString = value ? "Y" : "N"; }
        }
        [XmlAttribute(XConstants.Address.Type), DataMember]
        public string AddressType { get; set; }
        /// <summary>
        /// XmlSerializer finds this by naming convention; an Id of zero or less leaves the
        /// addressid attribute out.
        /// </summary>
        public bool ShouldSerializeId() { return Id > 0; }
    }
}
