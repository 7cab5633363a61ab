/*
 * Extends the basic user with login secrets, status, lock, security tier, last login and the
 * user's application links, all as XML attributes or elements. None of the added members carries
 * DataMember, so a data-contract reply only exposes the inherited fields.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Fendanex.Services.Xid.Models
{
    [XmlRoot(ElementName = "User")]
    [DataContract]
    public class XidFullUser : XidUser
    {
        #region - XML -

        [XmlAttribute("password")]
        public string Password { get; set; }

        [XmlAttribute("security_question")]
        public string SecurityQuestion { get; set; }

        [XmlAttribute("security_answer")]
        public string SecurityAnswer { get; set; }

        [XmlArray("UserApps")]
        [XmlArrayItem("UserApp")]
        public List<XidUserApplication> UserApplications
        {
            // Lazily recreates the list if the field is null, so readers never get null.
            get { return _userApplications ?? (_userApplications = new List<XidUserApplication>()); }
            // Copies the incoming items into a new list, so later changes to the caller's list are
            // not seen. A null value throws from the List constructor.
            set { _userApplications = new List<XidUserApplication>(value); }
        }

        [XmlAttribute("status")]
        public string Status { get; set; }

        [XmlAttribute("account_lock")]
        public string IsAccountLockedString { get; set; }

        [XmlAttribute("pwd_level_used")]
        public long SecurityTier { get; set; }

        [XmlAttribute("last_login")]
        public string LastLoginString { get; set; }


        #endregion

        #region - Properties -

        private List<XidUserApplication> _userApplications = new List<XidUserApplication>();

        #endregion
    }
}
