// Written for the build: the table of the last successful sync per instance and user (041's sync page writes it after
// a profile sync, 103's dashboard reads it to allow one automatic sync a day); a LastSync record's time is stored as
// round-trip text under "instance|xid" (see WindowsKeyValueTable.cs).
using System;
using Ixrerio.Db.Windows.Records;

namespace Ixrerio.Db.Windows.Tables
{
    public class LastSyncTable : WindowsKeyValueTable
    {
        public LastSyncTable()
            : base("LastSync", "InstanceXid", "LastSuccessfulSyncTime")
        {
        }

        private static string Key(int instance, long xid)
        {
            return instance + "|" + xid;
        }

        public bool SetLastSuccessfulSyncTime(int instance, long xid, DateTime syncTime)
        {
            return AddOrUpdate(Key(instance, xid), syncTime.ToString("o"));
        }

        public bool TryGetLastSuccessfulSyncTime(int instance, long xid, out DateTime lastSync)
        {
            string value;
            var record = new LastSync
            {
                Instance = instance,
                Xid = xid,
                LastSuccessfulSyncTime = TryGetValue(Key(instance, xid), out value) ? value : null
            };
            return record.TryGetLastSuccessfulSyncDateTime(out lastSync);
        }
    }
}
