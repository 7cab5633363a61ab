/*
 * Request carrying a company header's code, name, profile and document bytes, scoped by instance
 * number and Xid.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class CompanyHeaderRequest
    {
        public string Code { get; set; }

        public byte[] DocBytes { get; set; }

        public int Instance { get; set; }

        public string Name { get; set; }

        public string Profile { get; set; }

        public long Xid { get; set; }
    }
}
