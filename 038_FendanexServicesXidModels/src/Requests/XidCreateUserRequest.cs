/*
 * Request that creates a user: the XidFullUser is serialized under a CreateUser element, and the
 * reply is read as an XidUserResponse that carries the stored user. A second constructor builds a
 * placeholder user from a username alone.
 */
using System.Xml.Linq;
using Fendanex.Services.Models;
using Fendanex.Services.Xid.Models.Responses;
using Fendanex.Services.Xid.Models.XElements;

namespace Fendanex.Services.Xid.Models.Requests
{
    /// <summary>
    /// Creates a user account out of the <see cref="XidFullUser"/> and populates
    /// the Xid.
    /// </summary>
    public class XidCreateUserRequest : XidRequest
    {
        private readonly XidFullUser _user;

        public XidCreateUserRequest(XidFullUser user)
        {
            _user = user;
        }

        public XidCreateUserRequest(string username)
        {
            // Email is set to the username, and the first and last names are a single space rather
            // than empty; IsPlaceholder = true stores "PH" in Status.
            _user = new XidFullUser
            {
                Username = username,
                Password = @"Password123",
                Email = username,
                FirstName = " ",
                LastName = " ",
                IsPlaceholder = true
            };
        }

        protected override XElement GetRequestContents()
        {
            return new XElement(XConstants.Requests.CreateUser,
                // The request is formatted as <CreateUser><User userid="10345" /></CreateUser>
                XmlHelper.SerializeObject(_user));
        }

        public override WebServiceResponse GetResponse(XDocument response)
        {
            return new XidUserResponse(response);
        }
    }
}
