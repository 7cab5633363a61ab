using Mono.Data.Sqlite;

namespace Shared.ItemSearch
{
    /// <summary>
    /// Handles the connection to the underlying database, as per the its given database files path.
    /// </summary>
    public class StandardConnectionHandler : IConnectionHandler
    {
        public SqliteConnection CreateConnection(string path)
        {
            // The path goes straight into the connection string as a file URI.
            return new SqliteConnection(string.Format("URI=file:{0}", path));
        }
    }
}
