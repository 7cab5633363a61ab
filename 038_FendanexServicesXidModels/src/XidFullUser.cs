using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Fendanex.Services.Xid.Models.Responses;

namespace Fendanex.Services.Xid.Models
{
    /// <summary>
    /// Models a complete user.  Models the other contained
    /// XML elements the XID service returns that the <see cref="XidUser"/> does not include
    /// 
    /// This model is the same as the XID "User" element
    /// 
    /// <see cref="XidUser"/> for more information
    /// </summary>
    [DataContract, XmlRoot(XConstants.User.ElementName)]
    public class XidFullUser : XidUser
    {
        /// <summary>
        /// Specify the new password when updating a user,
        /// and the existing password when updating a user's password
        /// </summary>
        [XmlAttribute(XConstants.User.Password)]
        public string Password { get; set; }
        [XmlAttribute(XConstants.User.SecurityQuestion)]
        public string SecurityQuestion { get; set; }
        [XmlAttribute(XConstants.User.SecurityAnswer)]
        public string SecurityAnswer { get; set; }
        [XmlArray(XConstants.UserApplication.ElementArrayName), XmlArrayItem(XConstants.UserApplication.ElementName)]
        public List<XidUserApplication> UserApplications
        {
            get { return _userApplications; }
            set { _userApplications = new List<XidUserApplication>(value); }
        }
        private List<XidUserApplication> _userApplications = new List<XidUserApplication>();
        [XmlAttribute(XConstants.User.Status)]
        public string Status { get; set; }
        [XmlIgnore]
        public bool IsPlaceholder
        {
            get { return Status != null && Status.Equals("PH", StringComparison.OrdinalIgnoreCase); }
            // Setting false clears the status completely instead of restoring an earlier value.
            set { Status = value ? "PH" : null; }
        }
        [XmlAttribute(XConstants.User.IsAccountLocked)]
        public string IsAccountLockedString { get; set; }
        [XmlIgnore]
        public bool IsAccountLocked
        {
            get { return IsAccountLockedString != null && IsAccountLockedString.Equals("Y", StringComparison.OrdinalIgnoreCase); }
            set { IsAccountLockedString = value ? "Y" : "N"; }
        }
        [XmlAttribute(XConstants.User.SecurityTier)]
        public long SecurityTier { get; set; }
        [XmlAttribute(XConstants.User.LastLogin)]
        public string LastLoginString { get; set; }
        [XmlIgnore]
        public DateTime? LastLogin
        {
            get
            {
                DateTime parsed;
                // Parsed with the current culture; text that can't be parsed gives null, not an
                // exception.
                return LastLoginString != null && (DateTime.TryParse(LastLoginString, out parsed))
                    ? parsed
                    : (DateTime?) null;
            }
            set
            {
                LastLoginString = value == null
                    ? null
                    : value.Value.ToString(@"O");
            }
        }

        public bool ShouldSerializeUserApplications() { return UserApplications.Count > 0; }
        /// <summary>
        /// Leaves out pwd_level_used when it is 0, so the service default applies.
        /// </summary>
        public bool ShouldSerializeSecurityTier() { return SecurityTier > 0; }
    }
}
