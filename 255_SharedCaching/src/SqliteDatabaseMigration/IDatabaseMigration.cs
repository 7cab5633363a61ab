/*
 * Contract for one schema step applied to an open SQLite connection.
 */
using Mono.Data.Sqlite;
namespace Shared.Caching.SqliteDatabaseMigration
{
    public interface IDatabaseMigration
    {
        void Migrate(SqliteConnection connection);
    }
}
