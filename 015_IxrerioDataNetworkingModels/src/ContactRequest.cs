/*
 * Request describing one contact by kind, company, name, phone, position, code and network
 * address. It also holds document bytes, a document type number, an instance and an Xid.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class ContactRequest
    {
        public int Type { get; set; }

        public string Company { get; set; }

        public int DocType { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Position { get; set; }
        public string XactNetAddress { get; set; }

        public string Code { get; set; }

        public byte[] DocBytes { get; set; }

        public int IntanceId { get; set; }

        public long Xid { get; set; }
    }
}
