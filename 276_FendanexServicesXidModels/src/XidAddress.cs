/*
 * Maps one postal address to the "Address" XML element, with its fields as attributes, and also to
 * a data contract. The primary flag is a "Y"/"N" string in the XML and a bool in the contract, and
 * both views share one backing value.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Fendanex.Services.Xid.Models
{
    [XmlRoot(ElementName = "Address")]
    [DataContract]
    public class XidAddress
    {
        #region - XML -

        [XmlAttribute("addressid")]
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        [XmlAttribute("address1")]
        public string Address1 { get; set; }

        [DataMember]
        [XmlAttribute("address2")]
        public string Address2 { get; set; }

        [XmlAttribute("city")]
        [DataMember]
        public string City { get; set; }

        [DataMember]
        [XmlAttribute("state_province")]
        public string StateProvince { get; set; }

        [XmlAttribute("zip_postal")]
        [DataMember]
        public string ZipPostalCode { get; set; }

        [DataMember]
        [XmlAttribute("county")]
        public string County { get; set; }

        [DataMember]
        [XmlAttribute("country")]
        public string Country { get; set; }

        /// <summary>
        /// Holds the raw XML text. It has no DataMember, so the data contract carries only the bool
        /// view below.
        /// </summary>
        [XmlAttribute("is_primary")]
        public string IsPrimaryString { get; set; }

        [XmlIgnore]
        [DataMember]
        public bool IsPrimary
        {
            get
            {
                return IsPrimaryString != null && IsPrimaryString.Equals("Y", System.StringComparison.OrdinalIgnoreCase);
            }
            set
            {
                IsPrimaryString = value ? "Y" : "N";
            }
        }

        [XmlAttribute("address_type")]
        [DataMember]
        public string AddressType { get; set; }

        #endregion

    }
}
