/*
 * Collection of LAST_SYNC entries, one for each table, data type and instance, that tracks the
 * latest modification tick seen. Callers either append with Add, which does no check, or use
 * AddOrUpdate. AddOrUpdate looks an entry up with the linear Get scan and updates its ticks in
 * place. The V2CloudSyncObject overloads only unpack the table name, data type name and ticks,
 * then forward them.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data
{
    public class LastSyncDocs : XactDocContainer<LastSyncDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("LAST_SYNCS");

        public LastSyncDocs()
            : base(TAG_NAME)
        {
        }

        public LastSyncDocs([Core.Sys.NoRes.NotNull] LastSyncDocs peer)
            : base(peer)
        {
        }

        public LastSyncDocs([Core.Sys.NoRes.NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        public void Add(NetworkingModels.V2CloudSyncObject syncObject, int instanceId)
        {
            Add(syncObject.TableName, syncObject.DataTypeName, syncObject.LastModifiedTicks, instanceId);
        }

        /// <summary>
        /// Appends without checking for an existing match, so repeated calls can create entries
        /// with the same key; Get then returns the first of them.
        /// </summary>
        public void Add(string tableName, string dataTypeName, long lastModifiedTicks, int instanceId)
        {
            Add(new LastSyncDoc()
            {
                InstanceID = instanceId,
                DataTypeName = dataTypeName,
                LastModifiedTicks = lastModifiedTicks,
                TableName = tableName
            });
        }

        /// <summary>
        /// When only this method is used, it keeps at most one entry per key. An existing match has
        /// its ticks overwritten whether the new value is larger or smaller; otherwise a new entry
        /// is appended.
        /// </summary>
        public void AddOrUpdate(string tableName, string dataTypeName, long lastModifiedTicks, int instanceId)
        {
            if (Get(tableName, dataTypeName, instanceId, out var doc))
            {
                doc.LastModifiedTicks = lastModifiedTicks;
            }
            else
            {
                Add(tableName, dataTypeName, lastModifiedTicks, instanceId);
            }
        }

        public bool Get([Core.Sys.NoRes.NotNull] NetworkingModels.V2CloudSyncObject syncObject, int instanceId, out LastSyncDoc lastSyncDoc)
        {
            return Get(syncObject.TableName, syncObject.DataTypeName, instanceId, out lastSyncDoc);
        }

        /// <summary>
        /// Compares instance ID, data type name and table name with ordinal string equality and
        /// stops at the first match in document order. When nothing matches, lastSyncDoc is left
        /// holding whatever GetFirst or GetNext last set, so only the return value is meaningful.
        /// </summary>
        public bool Get(string tableName, string dataTypeName, int instanceId, out LastSyncDoc lastSyncDoc)
        {
            bool got = false;
            if (GetFirst(out lastSyncDoc))
            {
                do
                {
                    if (instanceId == lastSyncDoc.InstanceID && dataTypeName == lastSyncDoc.DataTypeName && tableName == lastSyncDoc.TableName)
                    {
                        got = true;
                        break;
                    }
                } while (GetNext(ref lastSyncDoc));
            }
            return got;
        }
    }
}
