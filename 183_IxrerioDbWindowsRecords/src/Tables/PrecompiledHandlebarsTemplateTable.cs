// Written for the build: the compiled report-template table that 050's SQLiteCompiledTemplatesRepo reads and writes
// (see WindowsKeyValueTable.cs); its caller names the lookup TryGetReportsCollection, as on ReportsCollectionTable.
using Ixrerio.Db.Windows.Records;

namespace Ixrerio.Db.Windows.Tables
{
    public class PrecompiledHandlebarsTemplateTable : WindowsKeyValueTable
    {
        public PrecompiledHandlebarsTemplateTable()
            : base("PrecompiledHandlebarsTemplate", "HandlebarsTemplateKey", "HandlebarsTemplateValue")
        {
        }

        public bool TryGetReportsCollection(string key, out PrecompiledHandlebarsTemplate record)
        {
            string value;
            record = TryGetValue(key, out value) ? new PrecompiledHandlebarsTemplate { HandlebarsTemplateKey = key, HandlebarsTemplateValue = value } : null;
            return record != null;
        }
    }
}
