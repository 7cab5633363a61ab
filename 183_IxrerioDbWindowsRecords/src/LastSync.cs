/*
 * Holds an Xid, an instance number and a last-sync time kept as text, which is parsed only when
 * asked.
 */
using System;

namespace Ixrerio.Db.Windows.Records
{
    public class LastSync
    {
        public long Xid { get; set; }
        public int Instance { get; set; }
        public string LastSuccessfulSyncTime { get; set; }

        public bool TryGetLastSuccessfulSyncDateTime(out DateTime lastSync)
        {
            lastSync = DateTime.MinValue;

            // Null or empty text gives false with MinValue; text that will not parse also gives
            // false through TryParse.
            if (String.IsNullOrEmpty(LastSuccessfulSyncTime))
            {
                return false;
            }

            return DateTime.TryParse(LastSuccessfulSyncTime, out lastSync);
        }
    }
}
