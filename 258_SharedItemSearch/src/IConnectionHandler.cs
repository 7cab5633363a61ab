/*
 * Lets callers supply how a SQLite connection is created for a given database file path.
 */
using Mono.Data.Sqlite;

namespace Shared.ItemSearch {
    public interface IConnectionHandler {
        SqliteConnection CreateConnection(string path);
    }
}
