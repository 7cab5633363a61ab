/*
 * One LAST_SYNC element recording, for an instance, a data type name and a table name, together
 * with the last-modified tick count from a sync. LastSyncDocs finds an entry by matching instance
 * ID, data type name and table name together.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data
{
    public class LastSyncDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("LAST_SYNC");
        private static readonly XMLTag ATTR_INSTANCE_ID = XMLTagStrings.GetTag("instanceId");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("dataTypeName");
        private static readonly XMLTag ATTR_LAST_MODIFIED = XMLTagStrings.GetTag("lastModified");
        private static readonly XMLTag ATTR_TABLE_TYPE_NAME = XMLTagStrings.GetTag("tableName");

        public LastSyncDoc()
            : base(TAG_NAME)
        {
        }

        public LastSyncDoc([Core.Sys.NoRes.NotNull] LastSyncDoc peer)
            : base(peer)
        { }

        public int InstanceID
        {
            get { return ReadInt(ATTR_INSTANCE_ID); }
            set { Write(ATTR_INSTANCE_ID, value); }
        }

        public string DataTypeName
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        /// <summary>
        /// A raw long tick count stored under the lastModified attribute; no conversion to a date
        /// is done here.
        /// </summary>
        public long LastModifiedTicks
        {
            get { return ReadLong(ATTR_LAST_MODIFIED); }
            set { Write(ATTR_LAST_MODIFIED, value); }
        }

        public string TableName
        {
            get { return ReadString(ATTR_TABLE_TYPE_NAME); }
            set { Write(ATTR_TABLE_TYPE_NAME, value); }
        }
    }
}
