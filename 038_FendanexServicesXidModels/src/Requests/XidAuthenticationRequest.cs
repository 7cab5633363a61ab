/*
 * Request that checks a username and password: GetRequestContents wraps an XUserCredentials User
 * element in an AuthorizeUser element, and GetResponse parses the reply as an
 * XidAuthenticatedUserResponse.
 */
using System.Xml.Linq;
using Fendanex.Services.Models;
using Fendanex.Services.Xid.Models.Responses;
using Fendanex.Services.Xid.Models.XElements;

namespace Fendanex.Services.Xid.Models.Requests
{
    /// <summary>
    /// Validates a user's credentials and retrieves their current information
    /// </summary>
    public class XidAuthenticationRequest : XidRequest
    {
        private readonly string _username;
        private readonly string _password;

        public XidAuthenticationRequest(string username, string password)
        {
            _username = username;
            _password = password;
        }

        protected override XElement GetRequestContents()
        {
            // A null or whitespace password is dropped by XUserCredentials, so the element then
            // carries only the login attribute.
            return new XElement(XConstants.Requests.AuthenticateUser,
                new XUserCredentials(_username, _password));
        }

        public override WebServiceResponse GetResponse(XDocument response)
        {
            return new XidAuthenticatedUserResponse(response);
        }
    }
}
