/*
 * Maps one UserApps entry to XML attributes for XmlSerializer; it has no data-contract attributes
 * and no ShouldSerialize methods, so its numeric properties are written even when zero.
 */
using System.Xml.Serialization;

namespace Fendanex.Services.Xid.Models
{
    /// <summary>
    /// Models an item within the "UserApps" XML element within the "User" XML element
    /// </summary>
    [XmlRoot(XConstants.UserApplication.ElementName)]
    public class XidUserApplication
    {
        [XmlAttribute(XConstants.UserApplication.Id)]
        public int Id { get; set; }
        /// <summary>
        /// Binds to the user's userid attribute name, so an entry names its user the same way a
        /// User element does.
        /// </summary>
        [XmlAttribute(XConstants.User.Xid)]
        public long Xid { get; set; }
        [XmlAttribute(XConstants.UserApplication.AppId)]
        public int ApplicationId { get; set; }
        [XmlAttribute(XConstants.UserApplication.AppUserKey)]
        public string ApplicationUserKey { get; set; }
        [XmlAttribute(XConstants.UserApplication.AppName)]
        public string ApplicationName { get; set; }
        [XmlAttribute(XConstants.UserApplication.AppDescription)]
        public string ApplicationDescription { get; set; }
        [XmlAttribute(XConstants.UserApplication.LoginUrl)]
        public string LoginUrl { get; set; }
        /// <summary>
        /// Uses pwd_level, a different attribute from the user's pwd_level_used.
        /// </summary>
        [XmlAttribute(XConstants.UserApplication.SecurityTier)]
        public long SecurityTier { get; set; }
    }
}
