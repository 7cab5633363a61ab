/*
 * Request that looks a user up by username, by XID or by a caller-built XidUser; each form is
 * serialized as a User element under UserLookup, and the reply is parsed as an XidUserResponse.
 */
using System.Xml.Linq;
using Fendanex.Services.Models;
using Fendanex.Services.Xid.Models.Responses;

namespace Fendanex.Services.Xid.Models.Requests
{
    public class XidUserLookupRequest : XidRequest
    {
        private readonly XidUser _xidUser;

        /// <summary>
        /// Xid stays zero here, so ShouldSerializeXid leaves out the userid attribute and only the
        /// login is sent.
        /// </summary>
        public XidUserLookupRequest(string username)
        {
            _xidUser = new XidUser { Username = username };
        }

        public XidUserLookupRequest(long xid)
        {
            _xidUser = new XidUser { Xid = xid };
        }

        public XidUserLookupRequest(XidUser xidUser)
        {
            _xidUser = xidUser;
        }

        protected override XElement GetRequestContents()
        {
            return new XElement(XConstants.Requests.UserLookup, XmlHelper.SerializeObject(_xidUser));
        }

        public override WebServiceResponse GetResponse(XDocument response)
        {
            return new XidUserResponse(response);
        }
    }
}
