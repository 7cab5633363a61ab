/*
 * Adds the RetainProjectStatus column to the EstimateQueue table of a SQLite file and stamps
 * user_version 2, after first running the wrapped earlier migration. Each check returns early: no
 * file, no EstimateQueue table, or a version already at 2 or higher leaves the database untouched.
 */
using Mono.Data.Sqlite;
using System.IO;
using Shared.Data;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Persistence.Migration;
using Shared.SyncQueue.Migration.V1;

namespace Shared.SyncQueue.Migration.V1
{
    public class EstimateQueueMigrationV2 : IQueueMigration<IEstimateQueueItem>
    {
        private IQueueMigration<IEstimateQueueItem> _v1Migrator;
        private readonly string _filePath;
        /// <summary>
        /// The user_version written by this step; files already at or above it are skipped.
        /// </summary>
        public const int DB_VERSION_V2 = 2;

        public EstimateQueueMigrationV2(IQueueMigration<IEstimateQueueItem> v1Migrator, string filePath)
        {
            _v1Migrator = v1Migrator;
            _filePath = filePath;
        }

        public void MigrateToNextVersionIfNeeded()
        {
            _v1Migrator.MigrateToNextVersionIfNeeded();

            if (!File.Exists(_filePath))
            {
                return;
            }

            var connection = new SqliteConnection($"Data Source={_filePath}");
            connection.Open();

            using (SqliteCommand command = connection.CreateCommand())
            {
                // determine that the database is not empty
                command.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name='EstimateQueue'";
                // ExecuteScalar gives null when sqlite_master has no matching row, meaning the
                // table does not exist.
                if (command.ExecuteScalar()?.ToString() == null)
                {
                    // nothing here...
                    return;
                }
            }

            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "PRAGMA user_version";
                // Example: user_version 0 on an existing table is below 2, so the column is added;
                // 2 or 3 returns here, as does a result that does not parse as an int.
                if (!int.TryParse(command.ExecuteScalar()?.ToString(), out var output) || output >= DB_VERSION_V2)
                {
                    // we are properly migrated and up to date.
                    return;
                }
            }

            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "ALTER TABLE EstimateQueue ADD RetainProjectStatus BOOLEAN";
                command.ExecuteNonQuery();
            }

            // Writing the version after the ALTER makes a repeat run stop at the version check
            // instead of trying to add the column again.
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = $"PRAGMA user_version = \"{DB_VERSION_V2}\"";
                command.ExecuteNonQuery();
            }
        }
    }
}
