using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Fendanex.Services.Models;
using Fendanex.Services.Xid.Models.Requests;

namespace Fendanex.Services.Xid.Models.Responses
{
    /// <summary>
    /// Models a user response.  Also holds a user object.
    /// </summary>
    [DataContract]
    public class XidUserResponse : XidResponse
    {
        /// <summary>
        /// The user that was provided in the XID request
        /// </summary>
        [DataMember]
        public readonly XidFullUser User;

        public XidUserResponse(XDocument response)
            : base(response)
        {
            // On failure there may be no content element, and then User is left null.
            if (ContentElement == null) return;

            var userElement = ContentElement.Elements().FirstOrDefault();
            if (userElement == null) return;

            // Only the first child element is read; any further children are ignored.
            User = XmlHelper.DeserializeObject<XidFullUser>(userElement);
        }
    }
}
