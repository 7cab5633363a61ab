/*
 * A sync record naming a table and data type, with last-modified ticks and an int sync situation.
 * Its only constructor requires all four values. V2CloudSyncObject holds the same values plus a
 * DownloadUrl.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class SilentCloudSync
    {
        public string TableName { get; set; }
        public string DataTypeName { get; set; }
        public long LastModifiedTicks { get; set; }
        public int SyncSituation { get; set; }

        public SilentCloudSync(string tableName, string dataTypeName, long lastModifiedTicks, int syncSituation)
        {
            TableName = tableName;
            DataTypeName = dataTypeName;
            LastModifiedTicks = lastModifiedTicks;
            SyncSituation = syncSituation;
        }
    }
}
