/*
 * Maps the basic profile of a user, with identity, contact, company data, addresses and the
 * email-verified flag, to the "User" XML element and to a data contract. XidFullUser extends it
 * and shares the same root element name. The email flag keeps the same "Y"/"N" string and bool
 * pair as the address primary flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Fendanex.Services.Xid.Models
{
    [XmlRoot(ElementName = "User")]
    [DataContract]
    [KnownType(typeof(XidFullUser))]
    public class XidUser
    {
        #region - XML -

        [XmlAttribute("userid")]
        [DataMember]
        public long Xid { get; set; }

        [XmlAttribute("login")]
        [DataMember]
        public string Username { get; set; }

        [XmlAttribute("email")]
        [DataMember]
        public string Email { get; set; }

        [DataMember]
        [XmlAttribute("email2")]
        public string Email2 { get; set; }

        [DataMember]
        [XmlAttribute("first_name")]
        public string FirstName { get; set; }

        [DataMember]
        [XmlAttribute("last_name")]
        public string LastName { get; set; }

        [XmlAttribute("phone")]
        [DataMember]
        public string Phone { get; set; }

        [XmlAttribute("company_name")]
        [DataMember]
        public string CompanyName { get; set; }

        [XmlAttribute("account_code")]
        [DataMember]
        public string AccountCode { get; set; }

        [DataMember]
        [XmlAttribute("company_type")]
        public string CompanyType { get; set; }

        [XmlArray("Addresses")]
        [XmlArrayItem("Address")]
        [DataMember]
        public List<XidAddress> Addresses
        {
            // Unlike the applications list on XidFullUser, this getter has no null fallback, so it
            // returns null if the field is ever cleared.
            get { return _addresses; }
            // Copies the items into a fresh list, and a null value throws from the List
            // constructor.
            set { _addresses = new List<XidAddress>(value); }
        }

        /// <summary>
        /// Is the raw XML form and is left out of the contract, where only the bool view travels.
        /// </summary>
        [XmlAttribute("email_authenticated")]
        public string IsEmailAuthenticatedString { get; set; }

        [DataMember]
        [XmlIgnore]
        public bool IsEmailAuthenticated
        {
            get
            {
                return IsEmailAuthenticatedString != null && IsEmailAuthenticatedString.Equals("Y", System.StringComparison.OrdinalIgnoreCase);
            }
            set
            {
                IsEmailAuthenticatedString = value ? "Y" : "N";
            }
        }

        #endregion

        #region - Properties -

        private List<XidAddress> _addresses = new List<XidAddress>();

        #endregion

    }
}
