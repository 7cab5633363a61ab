/*
 * Moves the SQLite estimate queue to schema version 5 by adding a Payload column and blanking it
 * on every row. It calls the V4 migrator first, so all earlier schema steps run before this one,
 * and it takes that migrator by its concrete type rather than the interface. After confirming the
 * file, the EstimateQueue table and a user_version below 5, it adds the column, clears the payload
 * on all rows and records version 5.
 */
using System;
using System.IO;
using Mono.Data.Sqlite;
using Newtonsoft.Json;
using Shared.SyncQueue.Estimate;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Persistence.Migration;

namespace Shared.SyncQueue.Migration.V1
{
    public class EstimateQueueMigrationV5 : IQueueMigration<IEstimateQueueItem>
    {
        public const int DB_VERSION_V5 = 5;
        /// <summary>
        /// Typed as EstimateQueueMigrationV4, so only that class can sit below this step; it must
        /// not be null.
        /// </summary>
        readonly EstimateQueueMigrationV4 _v4Migrator;
        readonly string _filePath;

        public EstimateQueueMigrationV5(EstimateQueueMigrationV4 v4Migrator, string filePath)
        {
            _v4Migrator = v4Migrator;
            _filePath = filePath;
        }


        /// <summary>
        /// NOTE! This migration is intended to be run ONLY IN SERVICES!
        /// 
        /// Added Payload String in queue item
        /// Version 5:
        /// * add sting Payload
        /// </summary>
        public void MigrateToNextVersionIfNeeded()
        {
            _v4Migrator.MigrateToNextVersionIfNeeded();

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
                // Example: a file at 4 proceeds; at 5 or more nothing is changed.
                if (!IsCurrentDBVersionValid(connection))
                {
                    return;
                }

                UpdateDBTable(connection);

                // Must follow UpdateDBTable, since the UPDATE names the Payload column that step
                // creates.
                RemoveOperationPayload(connection);

                // Set last, so a failure in either earlier statement leaves the version below 5.
                MarkTheCurrentVersion(connection);
            }
        }

        private static bool CheckForTable(SqliteConnection connection)
        {
            using (var command = connection.CreateCommand())
            {
                // Check if a table exists. Table MUST have existed!
                command.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name='EstimateQueue'";

                // Null from ExecuteScalar means no such table.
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

                // A missing or non-numeric result is treated as nothing to migrate.
                if (!int.TryParse(queryResult, out var version))
                {
                    return false;
                }

                // return false if the current version is greater than 4, migration is not needed.
                if (version >= DB_VERSION_V5)
                {
                    return false;
                }

                return true;
            }
        }

        private static void UpdateDBTable(SqliteConnection connection)    //add string Payload V5
        {
            using (var command = connection.CreateCommand())
            {
                // TEXT with no default, so rows hold NULL until the following UPDATE runs.
                command.CommandText = "ALTER TABLE EstimateQueue ADD COLUMN Payload TEXT";
                command.ExecuteNonQuery();
            }
        }

        private static void RemoveOperationPayload(SqliteConnection connection) //remove all Operatino payload
        {

            using (var command = connection.CreateCommand())
            {
                // No WHERE clause, so every row in the table is updated.
                command.CommandText = "UPDATE EstimateQueue SET Payload=\"\"";
                command.ExecuteNonQuery();
            }
        }

        private static void MarkTheCurrentVersion(SqliteConnection connection)   //mark the new version
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = $"PRAGMA user_version = \"{DB_VERSION_V5}\"";
                command.ExecuteNonQuery();
            }
        }
    }

}
