/*
 * Maps one link between a user and an application to a "UserApp" XML element. The link carries the
 * user's key, name, login URL and required security tier. It has only XML attributes and no data
 * contract, and XidFullUser lists these under "UserApps".
 */
using System.Xml.Serialization;

namespace Fendanex.Services.Xid.Models
{
    [XmlRoot(ElementName = "UserApp")]
    public class XidUserApplication
    {
        #region - XML -

        [XmlAttribute("userappid")]
        public int Id { get; set; }

        [XmlAttribute("userid")]
        public long Xid { get; set; }

        [XmlAttribute("appid")]
        public int ApplicationId { get; set; }

        [XmlAttribute("appuserkey")]
        public string ApplicationUserKey { get; set; }

        [XmlAttribute("appname")]
        public string ApplicationName { get; set; }

        [XmlAttribute("appdesc")]
        public string ApplicationDescription { get; set; }

        [XmlAttribute("loginurl")]
        public string LoginUrl { get; set; }

        /// <summary>
        /// Is read from "pwd_level", a separate attribute from the user's "pwd_level_used".
        /// </summary>
        [XmlAttribute("pwd_level")]
        public long SecurityTier { get; set; }

        #endregion
    }
}
