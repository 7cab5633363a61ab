/*
 * Parses a user application reply by deserializing the first child of the content element into
 * UserApplication; no content or no child leaves it null, and any error is set by the XidResponse
 * base constructor.
 */
using System.Linq;
using System.Xml.Linq;
using Fendanex.Services.Models;
using Fendanex.Services.Xid.Models.Requests;

namespace Fendanex.Services.Xid.Models.Responses
{
    public class XidUserApplicationResponse : XidResponse
    {
        /// <summary>
        /// The application that was provided in the XID request
        /// </summary>
        public readonly XidUserApplication UserApplication;

        public XidUserApplicationResponse(XDocument response)
            : base(response)
        {
            if (ContentElement == null) return;

            var userElement = ContentElement.Elements().FirstOrDefault();
            if (userElement == null) return;

            UserApplication = XmlHelper.DeserializeObject<XidUserApplication>(userElement);
        }
    }
}
