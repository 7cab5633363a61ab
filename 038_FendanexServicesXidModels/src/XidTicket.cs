using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Fendanex.Services.Xid.Models
{
    /// <summary>
    /// Models a XID ticket, which can be used as an authentication token to validate
    /// the user's account contained within it.
    /// </summary>
    [XmlRoot(XConstants.Ticket.ElementName)]
    [DataContract]
    public class XidTicket
    {
        [DataMember]
        [XmlAttribute("ticket")]
        public string Ticket { get; set; }

        [DataMember]
        [XmlAttribute("userid")]
        public long Xid { get; set; }

        /// <summary>
        /// Leaves out userid when it is 0 or less, for example when authenticating with the ticket
        /// string alone.
        /// </summary>
        public bool ShouldSerializeXid() { return Xid > 0; }
    }
}
