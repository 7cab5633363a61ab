/*
 * Pairs a reports-collection key with its value, both plain strings.
 */
namespace Ixrerio.Db.Windows.Records
{
    public class ReportsCollection
    {
        public string ReportsCollectionKey { get; set; }
        public string ReportsCollectionValue { get; set; }
    }
}
