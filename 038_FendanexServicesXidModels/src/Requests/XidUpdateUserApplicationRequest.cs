/*
 * Request that updates a user's application entry: it serializes the given XidUserApplication
 * under an UpdateUserApp element and parses the reply as an XidUserApplicationResponse, differing
 * from the create request only in the wrapper element name.
 */
using System.Xml.Linq;
using Fendanex.Services.Models;
using Fendanex.Services.Xid.Models.Responses;

namespace Fendanex.Services.Xid.Models.Requests
{
    public class XidUpdateUserApplicationRequest : XidRequest
    {
        private readonly XidUserApplication _userApplication;

        public XidUpdateUserApplicationRequest(XidUserApplication userApplication)
        {
            _userApplication = userApplication;
        }

        protected override XElement GetRequestContents()
        {
            return new XElement(XConstants.Requests.UpdateUserApplication,
                XmlHelper.SerializeObject(_userApplication));
        }

        public override WebServiceResponse GetResponse(XDocument response)
        {
            return new XidUserApplicationResponse(response);
        }
    }
}
