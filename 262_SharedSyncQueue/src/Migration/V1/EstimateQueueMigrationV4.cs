/*
 * Raises the SQLite estimate queue to schema version 4 by adding a BypassWifiOnly column. The V3
 * migrator runs first, and through it every earlier step, so in the normal case this step sees a
 * file already at version 3. It changes the table only when the file and the EstimateQueue table
 * exist and user_version is below 4, and it finishes by setting the version to 4.
 */
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Persistence.Migration;
using Mono.Data.Sqlite;
using System.IO;
using System;

namespace Shared.SyncQueue.Migration.V1
{
    public class EstimateQueueMigrationV4 : IQueueMigration<IEstimateQueueItem>
    {
        public const int DB_VERSION_V4 = 4;
        /// <summary>
        /// Called without a null check, so it must be supplied.
        /// </summary>
        IQueueMigration<IEstimateQueueItem> _v3Migrator;
        string _filePath;

        public EstimateQueueMigrationV4(IQueueMigration<IEstimateQueueItem> v3Migrator, string filePath)
        {
            _v3Migrator = v3Migrator;
            _filePath = filePath;
        }


        /// <summary>
        /// NOTE! This migration is intended to be run ONLY IN SERVICES!
        /// 
        /// Added BypassWifiOnly boolean in queue item
        /// Version 4:
        /// * add bool BypassWifiOnly
        /// </summary>
        public void MigrateToNextVersionIfNeeded()
        {
            _v3Migrator.MigrateToNextVersionIfNeeded();

            // With no file there is no table to alter, so the call ends here.
            if (!File.Exists(_filePath))
            {
                return;
            }

            using (var connection = new SqliteConnection($"Data Source={_filePath}"))
            {
                connection.Open();

              
                if (!CheckForTable(connection))
                {
                    return;
                }
                // Example: a file at 3 proceeds; one at 4 or 5 is left alone.
                if (!IsCurrentDBVersionValid(connection))
                {
                    return;
                }
                UpdateDBTable(connection);

                // Recording 4 is what keeps later calls from adding the column again.
                MarkTheCurrentVersion(connection);
            }
        }

        private static bool CheckForTable(SqliteConnection connection)
        {
            using (var command = connection.CreateCommand())
            {
                // Check if a table exists. Table MUST exist!
                command.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name='EstimateQueue'";

                var result = command.ExecuteScalar()?.ToString();

                // True only when sqlite_master lists a table named EstimateQueue.
                return result != null;
            }
        }

        private static bool IsCurrentDBVersionValid(SqliteConnection connection)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "PRAGMA user_version";

                var queryResult = command.ExecuteScalar()?.ToString();

                // A null or non-numeric user_version is treated as not needing this step.
                if (!int.TryParse(queryResult, out var version))
                {
                    return false;
                }

                // return false if the current version is greater than 3, migration is not needed.
                if (version >= DB_VERSION_V4)
                {
                    return false;
                }

                return true;
            }
        }

        private static void UpdateDBTable(SqliteConnection connection)    //add bool BypassWifiOnly V4
        {
            using (var command = connection.CreateCommand())
            {
                // No default is given, so existing rows hold NULL in BypassWifiOnly.
                command.CommandText = "ALTER TABLE EstimateQueue ADD BypassWifiOnly BOOLEAN";
                command.ExecuteNonQuery();
            }
        }

        private static void MarkTheCurrentVersion(SqliteConnection connection)   //mark the new version
        {
            using (var command = connection.CreateCommand())
            {
                // Runs after the ALTER; if the ALTER throws, the version stays below 4.
                command.CommandText = $"PRAGMA user_version = \"{DB_VERSION_V4}\"";
                command.ExecuteNonQuery();
            }
        }
    }

}
