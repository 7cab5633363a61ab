using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Persistence.Migration;
using Mono.Data.Sqlite;
using System.IO;
using System;

namespace Shared.SyncQueue.Migration.V1
{
    public class EstimateQueueMigrationV2 : IQueueMigration<IEstimateQueueItem>
    {
        public const int DB_VERSION_V2 = 2;
        /// <summary>
        /// Must be non-null; it is called without a check.
        /// </summary>
        IQueueMigration<IEstimateQueueItem> _v1Migrator;
        string _filePath;

        public EstimateQueueMigrationV2(IQueueMigration<IEstimateQueueItem> v1Migrator, string filePath)
        {
            _v1Migrator = v1Migrator;
            _filePath = filePath;
        }


        /// <summary>
        /// NOTE! This migration is intended to be run ONLY IN SERVICES!
        /// 
        /// Added retain project status version.
        /// Version 2:
        /// * add column RetainProjectStatus
        /// </summary>
        public void MigrateToNextVersionIfNeeded()
        {
            _v1Migrator.MigrateToNextVersionIfNeeded();

            if (!File.Exists(_filePath))
            {
                return;
            }

            using (var connection = new SqliteConnection($"Data Source={_filePath}"))
            {
                connection.Open();

                // Without the table there is nothing to alter, so the file is left as is.
                if (!CheckForTable(connection))
                {
                    return;
                }
                if (!IsCurrentDBVersionValid(connection))
                {
                    return;
                }
                UpdateDBTable(connection);

                MarkTheCurrentVersion(connection);
            }
        }

        private static bool CheckForTable(SqliteConnection connection)
        {
            using (var command = connection.CreateCommand())
            {
                // Check if a table exists. Table MUST exist!
                command.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name='EstimateQueue'";

                // ExecuteScalar yields null when no row matches, which makes the method return
                // false.
                var result = command.ExecuteScalar()?.ToString();

                return result != null;
            }
        }

        private static bool IsCurrentDBVersionValid(SqliteConnection connection)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "PRAGMA user_version";

                var queryResult = command.ExecuteScalar()?.ToString();

                // An unparsable or missing result counts as nothing to migrate.
                if (!int.TryParse(queryResult, out var version))
                {
                    return false;
                }

                // return false if the current version is greater than 2, migration is not needed.
                if (version >= DB_VERSION_V2)
                {
                    // Example: a new file reads 0 and is migrated; a file at 2 or higher is
                    // skipped, which also stops the ALTER from running a second time and failing
                    // on the duplicate column.
                    return false;
                }

                return true;
            }
        }

        private static void UpdateDBTable(SqliteConnection connection)
        {
            using (var command = connection.CreateCommand())
            {
                // Existing rows get NULL in the new column, since no default is given.
                command.CommandText = "ALTER TABLE EstimateQueue ADD RetainProjectStatus BOOLEAN";
                command.ExecuteNonQuery();
            }
        }

        private static void MarkTheCurrentVersion(SqliteConnection connection)
        {
            using (var command = connection.CreateCommand())
            {
                // Written after the ALTER, so a later call sees version 2 and skips.
                command.CommandText = $"PRAGMA user_version = \"{DB_VERSION_V2}\"";
                command.ExecuteNonQuery();
            }
        }
    }

}
