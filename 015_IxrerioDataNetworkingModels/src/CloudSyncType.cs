using Core.Data;
using System;

namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// Represents an XDM type to synchonize around.
    /// </summary>
    [Serializable]
    public class CloudSyncType : IMobileSyncDoc
    {
        /// <summary>
        /// Name of the Type
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Timestamp of when this type was last sync'd
        /// </summary>
        public long LastModifiedTicks { get; set; }

        /// <summary>
        /// this table has total sync
        /// </summary>
        public bool IsTableType { get; set; }

        /// <summary>
        /// table name with total sync
        /// </summary>
        public string TableTypeName { get; set; }
    }
}
