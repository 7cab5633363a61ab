/*
 * Describes one item to sync: its table and data type names, its last modified time in ticks, a
 * situation number and a download url.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class CloudSyncObject
    {
        public string TableName { get; set; }

        public string DataTypeName { get; set; }

        public long LastModifiedTicks { get; set; }

        public int SyncSituation { get; set; }

        public string DownloadUrl { get; set; }

        /// <summary>
        /// There is no parameterless constructor, so every value must be supplied here when an
        /// instance is built.
        /// </summary>
        public CloudSyncObject(string tableName, string dataTypeName, long lastModifiedTicks, int syncSituation, string downloadUrl)
        {
            TableName = tableName;
            DataTypeName = dataTypeName;
            LastModifiedTicks = lastModifiedTicks;
            SyncSituation = syncSituation;
            DownloadUrl = downloadUrl;
        }
    }
}
