// Written for the build: the reports-collection table that 050's SQLiteReportsCollectionsRepo reads and writes
// (see WindowsKeyValueTable.cs).
using Ixrerio.Db.Windows.Records;

namespace Ixrerio.Db.Windows.Tables
{
    public class ReportsCollectionTable : WindowsKeyValueTable
    {
        public ReportsCollectionTable()
            : base("ReportsCollection", "ReportsCollectionKey", "ReportsCollectionValue")
        {
        }

        public bool TryGetReportsCollection(string key, out ReportsCollection record)
        {
            string value;
            record = TryGetValue(key, out value) ? new ReportsCollection { ReportsCollectionKey = key, ReportsCollectionValue = value } : null;
            return record != null;
        }
    }
}
