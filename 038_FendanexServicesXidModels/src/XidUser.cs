using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Fendanex.Services.Xid.Models
{
    /// <summary>
    /// Models user information XID serializes to XML elements
    /// 
    /// Models the "User" XML element that XID services respond to/request
    /// to/from
    /// 
    /// Will only serialize around some basic user information, NOT including password
    /// </summary>
    [XmlRoot(XConstants.User.ElementName)]
    [KnownType(typeof(XidFullUser))]
    [DataContract]
    public class XidUser
    {
        [XmlAttribute(XConstants.User.Xid), DataMember]
        public long Xid { get; set; }
        [XmlAttribute(XConstants.User.Username), DataMember]
        public string Username { get; set; }
        [XmlAttribute(XConstants.User.Email), DataMember]
        public string Email { get; set; }
        [XmlAttribute(XConstants.User.Email2), DataMember]
        public string Email2 { get; set; }
        [XmlAttribute(XConstants.User.FirstName), DataMember]
        public string FirstName { get; set; }
        [XmlAttribute(XConstants.User.LastName), DataMember]
        public string LastName { get; set; }
        [XmlAttribute(XConstants.User.PhoneNumber), DataMember]
        public string Phone { get; set; }
        [XmlAttribute(XConstants.User.CompanyName), DataMember]
        public string CompanyName { get; set; }
        [XmlAttribute(XConstants.User.AccountCode), DataMember]
        public string AccountCode { get; set; }
        [XmlAttribute(XConstants.User.CompanyType), DataMember]
        public string CompanyType { get; set; }
        [XmlArray(XConstants.Address.ElementArrayName), XmlArrayItem(XConstants.Address.ElementName), DataMember]
        public List<XidAddress> Addresses
        {
            get { return _addresses; }
            // The setter copies the list, so the caller's list is not shared. Passing null throws.
            set { _addresses = new List<XidAddress>(value); }
        }
        private List<XidAddress> _addresses = new List<XidAddress>();
        /// <summary>
        /// Holds the raw "Y"/"N" flag for XML. Only IsEmailAuthenticated is part of the data
        /// contract.
        /// </summary>
        [XmlAttribute(XConstants.User.IsEmailAuthenticated)]
        public string IsEmailAuthenticatedString { get; set; }
        [XmlIgnore, DataMember]
        public bool IsEmailAuthenticated
        {
            get { return IsEmailAuthenticatedString != null && IsEmailAuthenticatedString.Equals("Y", StringComparison.OrdinalIgnoreCase); }
            set { IsEmailAuthenticatedString = value ? "Y" : "N"; }
        }

        /// <summary>
        /// Used when deserializing
        /// </summary>
        public XidUser()
        {

        }

        /// <summary>
        /// Constructs a copy of <see cref="XidUser"/>, excluding
        /// extra properties XID requires that we don't normally want to send back
        /// to the service, eg password isn't serialized in this class
        /// </summary>
        public XidUser(XidUser user)
        {
            if (user != null)
            {
                Xid = user.Xid;
                Username = user.Username;
                Email = user.Email;
                Email2 = user.Email2;
                FirstName = user.FirstName;
                LastName = user.LastName;
                Phone = user.Phone;
                CompanyName = user.CompanyName;
                AccountCode = user.AccountCode;
                CompanyType = user.CompanyType;
                // Goes through the copying setter, so the copy gets its own list of the same
                // address objects.
                Addresses = user.Addresses;
                IsEmailAuthenticatedString = user.IsEmailAuthenticatedString;
            }
        }

        /// <summary>
        /// Leaves userid out when it is 0 or less, which lets a new user or a lookup by login send
        /// no id.
        /// </summary>
        public bool ShouldSerializeXid() { return Xid > 0; }
        /// <summary>
        /// Leaves out an empty Addresses wrapper.
        /// </summary>
        public bool ShouldSerializeAddresses() { return Addresses.Count > 0; }
    }
}
