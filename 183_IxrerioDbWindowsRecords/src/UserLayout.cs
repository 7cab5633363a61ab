/*
 * Stores a layout payload for each Xid and type number, and names the grid layouts numbered 1 to
 * 5.
 */
using Ixrerio.Db.Windows.Records.Types;

namespace Ixrerio.Db.Windows.Records
{
    public class UserLayout
    {
        public long Xid { get; set; }
        /// <summary>
        /// A plain int rather than UserLayoutType, so values such as 0 or 6 match no named layout.
        /// </summary>
        public int DataType { get; set; }
        public string Payload { get; set; }
    }
}

namespace Ixrerio.Db.Windows.Records.Types
{
    public enum UserLayoutType
    {
        LocalProjectsGridLayout = 1,
        AllCloudProjectGridLayout = 2,
        MyCloudProjectGridLayout = 3,
        DataMigrationQueuedProjectsGridLayout = 4,
        DataMigrationHistoryGridLayout = 5
    }
}
