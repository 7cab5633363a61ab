using System.Xml.Linq;
using Fendanex.Services.Models;
using Fendanex.Services.Xid.Models.Responses;

namespace Fendanex.Services.Xid.Models.Requests
{
    /// <summary>
    /// Generates a password reset ticket for a single user
    /// </summary>
    public class XidCreatePasswordResetTicketRequest : XidRequest
    {
        private readonly long _xid;

        /// <summary>
        /// Generates a password reset ticket for a user
        /// </summary>
        /// <param name="xid">The user's ID in XID</param>
        public XidCreatePasswordResetTicketRequest(long xid)
        {
            _xid = xid;
        }

        protected override XElement GetRequestContents()
        {
            // Only Xid is set, so the serializer drops every empty attribute and list and sends
            // just userid.
            return new XElement(XConstants.Requests.CreatePasswordResetTicket,
                // The request is formatted as <CreatePwResetTicket><User userid="10345" /></CreatePwResetTicket>
                XmlHelper.SerializeObject(new XidFullUser { Xid = _xid }));
        }

        public override WebServiceResponse GetResponse(XDocument response)
        {
            return new XidTicketResponse(response);
        }
    }
}
