/*
 * Request carrying a model statement's name, profile and document bytes for an instance and an
 * Xid.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class ModelStatementRequest
    {
        public string Name { get; set; }

        public string Profile { get; set; }

        public byte[] DocBytes { get; set; }

        public int InstanceId { get; set; }

        public long Xid { get; set; }
    }
}
