/*
 * Holds the same four sync values as SilentCloudSync plus a DownloadUrl, with settable properties
 * and no required constructor.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class V2CloudSyncObject
    {
        public string TableName { get; set; }
        public string DataTypeName { get; set; }
        public long LastModifiedTicks { get; set; }
        public string DownloadUrl { get; set; }
        public int SyncSituation { get; set; }
    }
}
