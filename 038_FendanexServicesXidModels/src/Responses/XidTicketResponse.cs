/*
 * Parses a ticket reply: when the response has a content element, its first child element is
 * deserialized into Ticket; with no content or no child, Ticket stays null.
 */
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Fendanex.Services.Models;

namespace Fendanex.Services.Xid.Models.Responses
{
    [DataContract]
    public class XidTicketResponse : XidResponse
    {
        /// <summary>
        /// The <see cref="XidTicket"/> generated
        /// </summary>
        [DataMember]
        public readonly XidTicket Ticket;

        public XidTicketResponse(XDocument response)
            : base(response)
        {
            // Only the first child is read; any further children are ignored.
            if (ContentElement == null) return;

            var ticketElement = ContentElement.Elements().FirstOrDefault();
            if (ticketElement == null) return;

            Ticket = XmlHelper.DeserializeObject<XidTicket>(ticketElement);
        }
    }
}
