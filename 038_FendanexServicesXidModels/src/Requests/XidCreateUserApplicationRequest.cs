/*
 * Request that adds a user to an application: it serializes the given XidUserApplication under a
 * CreateUserApp element and parses the reply as an XidUserApplicationResponse, whose
 * UserApplication comes from the reply's first content child.
 */
using System.Xml.Linq;
using Fendanex.Services.Models;
using Fendanex.Services.Xid.Models.Responses;

namespace Fendanex.Services.Xid.Models.Requests
{
    /// <summary>
    /// Adds the user to the specified application/app key
    /// </summary>
    public class XidCreateUserApplicationRequest : XidRequest
    {
        private readonly XidUserApplication _userApplication;

        /// <summary>
        /// Only the reference is kept, and serialization happens when GetRequestContents runs, so
        /// changes made to the object before then are sent.
        /// </summary>
        public XidCreateUserApplicationRequest(XidUserApplication userApplication)
        {
            _userApplication = userApplication;
        }

        protected override XElement GetRequestContents()
        {
            return new XElement(XConstants.Requests.CreateUserApplication,
                XmlHelper.SerializeObject(_userApplication));
        }

        public override WebServiceResponse GetResponse(XDocument response)
        {
            return new XidUserApplicationResponse(response);
        }
    }
}
