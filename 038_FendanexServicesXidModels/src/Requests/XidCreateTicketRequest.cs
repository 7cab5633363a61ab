using System.Xml.Linq;
using Fendanex.Services.Models;
using Fendanex.Services.Xid.Models.Responses;

namespace Fendanex.Services.Xid.Models.Requests
{
    /// <summary>
    /// Generates an XID ticket for a user
    /// </summary>
    public class XidCreateTicketRequest : XidRequest
    {
        private readonly long _xid;

        /// <summary>
        /// Generates an XID ticket for the provided user
        /// </summary>
        /// <param name="xid">The user's ID in XID</param>
        public XidCreateTicketRequest(long xid)
        {
            _xid = xid;
        }

        protected override XElement GetRequestContents()
        {
            // Only userid is sent; the ticket attribute stays null, so it is omitted.
            return new XElement(XConstants.Requests.CreateTicket,
                XmlHelper.SerializeObject(new XidTicket { Xid = _xid }));
        }

        public override WebServiceResponse GetResponse(XDocument response)
        {
            return new XidTicketResponse(response);
        }
    }
}
