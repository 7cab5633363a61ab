/*
 * Request that updates a user: the XidFullUser, including any password, security answer and
 * application list it holds, is serialized under an UpdateUser element, and the reply is parsed as
 * an XidUserResponse.
 */
using System.Xml.Linq;
using Fendanex.Services.Models;
using Fendanex.Services.Xid.Models.Responses;

namespace Fendanex.Services.Xid.Models.Requests
{
    /// <summary>
    /// Updates user information
    /// </summary>
    public class XidUpdateUserRequest : XidRequest
    {
        private readonly XidFullUser _user;

        /// <summary>
        /// Updates user information
        /// </summary>
        public XidUpdateUserRequest(XidFullUser user)
        {
            _user = user;
        }

        protected override XElement GetRequestContents()
        {
            return new XElement(XConstants.Requests.UpdateUser,
                XmlHelper.SerializeObject(_user));
        }

        public override WebServiceResponse GetResponse(XDocument response)
        {
            return new XidUserResponse(response);
        }
    }
}
