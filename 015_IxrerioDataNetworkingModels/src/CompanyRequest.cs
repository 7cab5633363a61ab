/*
 * Request describing one company by type, code, name, phone, street address parts and network
 * address, plus document bytes.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class CompanyRequest
    {
        public string Type { get; set; }

        public string Code { get; set; }

        public string City { get; set; }

        public string Country { get; set; }

        public string Name { get; set; }

        public string Phone { get; set; }

        public string PostalCode { get; set; }

        public string State { get; set; }

        public string Street { get; set; }

        public string XactNetAddress { get; set; }

        public byte[] DocBytes { get; set; }

        /// <summary>
        /// InstanceId and Xid are value types, so they default to zero when a sender leaves them
        /// out.
        /// </summary>
        public int InstanceId { get; set; }

        public long Xid { get; set; }
    }
}
