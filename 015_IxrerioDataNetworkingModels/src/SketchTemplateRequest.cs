/*
 * A named sketch template sent as raw bytes, tagged with the instance and Xid.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class SketchTemplateRequest
    {
        public byte[] DocBytes { get; set; }
        public int InstanceId { get; set; }
        public string Name { get; set; }
        public long Xid { get; set; }
    }
}
