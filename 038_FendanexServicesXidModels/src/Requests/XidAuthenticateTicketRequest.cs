/*
 * Request that sends an XidTicket back to the service inside an AuthorizeTicket element and reads
 * the reply as an XidAuthenticatedUserResponse, the same response type that username and password
 * authentication produces.
 */
using System.Xml.Linq;
using Fendanex.Services.Models;
using Fendanex.Services.Xid.Models.Responses;

namespace Fendanex.Services.Xid.Models.Requests
{
    public class XidAuthenticateTicketRequest : XidRequest
    {
        private readonly XidTicket _ticket;

        public XidAuthenticateTicketRequest(XidTicket ticket)
        {
            _ticket = ticket;
        }

        protected override XElement GetRequestContents()
        {
            return new XElement(XConstants.Requests.AuthenticateTicket,
                XmlHelper.SerializeObject(_ticket));
        }

        public override WebServiceResponse GetResponse(XDocument response)
        {
            return new XidAuthenticatedUserResponse(response);
        }
    }
}
