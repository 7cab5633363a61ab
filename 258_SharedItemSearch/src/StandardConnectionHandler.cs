/*
 * Creates an unopened SQLite connection whose connection string is 'URI=file:' followed by the
 * given path.
 */
using Mono.Data.Sqlite;

namespace Shared.ItemSearch
{
    public class StandardConnectionHandler : IConnectionHandler
    {
        public SqliteConnection CreateConnection(string path)
        {
            return new SqliteConnection(string.Format("URI=file:{0}", path));
        }
    }
}
