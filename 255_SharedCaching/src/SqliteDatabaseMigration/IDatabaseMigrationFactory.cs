/*
 * Contract mapping a stored database version to the migration that advances it.
 */
namespace Shared.Caching.SqliteDatabaseMigration
{
    public interface IDatabaseMigrationFactory
    {
        IDatabaseMigration CreateDatabaseMigration(long version);
    }
}
