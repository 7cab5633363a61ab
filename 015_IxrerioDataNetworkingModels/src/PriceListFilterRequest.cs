/*
 * Carries a named filter document as raw bytes with its int type, tagged with the instance and
 * Xid.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class PriceListFilterRequest
    {
        public string Name { get; set; }
        public int Type { get; set; }
        public byte[] DocBytes { get; set; }

        public int InstanceId { get; set; }
        public long Xid { get; set; }
    }
}
