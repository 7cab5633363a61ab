/*
 * Maps a login ticket string and the numeric user id it belongs to, read from the "Ticket" XML
 * element.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Fendanex.Services.Xid.Models
{
    [XmlRoot(ElementName = "Ticket")]
    [DataContract]
    public class XidTicket
    {
        [DataMember]
        [XmlAttribute("ticket")]
        public string Ticket { get; set; }

        [DataMember]
        [XmlAttribute("userid")]
        public long Xid { get; set; }
    }
}
