/*
 * Brings the SQLite estimate queue to schema version 3 by adding an AttachmentType column. It
 * first runs the V2 migrator, so a file at version 0 is lifted to 2 there and then, reading 2
 * here, to 3. Each step needs the file and the EstimateQueue table to exist and user_version to
 * read below 3; otherwise the database is left untouched.
 */
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Persistence.Migration;
using Mono.Data.Sqlite;
using System.IO;
using System;

namespace Shared.SyncQueue.Migration.V1
{
    public class EstimateQueueMigrationV3 : IQueueMigration<IEstimateQueueItem>
    {
        public const int DB_VERSION_V3 = 3;
        /// <summary>
        /// Must be non-null; it is called without a check, before anything else here.
        /// </summary>
        IQueueMigration<IEstimateQueueItem> _v2Migrator;
        string _filePath;

        public EstimateQueueMigrationV3(IQueueMigration<IEstimateQueueItem> v2Migrator, string filePath)
        {
            _v2Migrator = v2Migrator;
            _filePath = filePath;
        }


        /// <summary>
        /// NOTE! This migration is intended to be run ONLY IN SERVICES!
        /// 
        /// Added Attachment Type
        /// Version 3:
        /// * add column AttachmentType
        /// </summary>
        public void MigrateToNextVersionIfNeeded()
        {
            _v2Migrator.MigrateToNextVersionIfNeeded();

            if (!File.Exists(_filePath))
            {
                return;
            }

            using (var connection = new SqliteConnection($"Data Source={_filePath}"))
            {
                connection.Open();

                // A missing table stops the migration without changing the version.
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

                // ExecuteScalar gives null when the table is absent, so the result is false.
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

                // A null or non-numeric result is treated as nothing to migrate.
                if (!int.TryParse(queryResult, out var version))
                {
                    return false;
                }

                // return false if the current version is greater than 3, migration is not needed.
                if (version >= DB_VERSION_V3)
                {
                    // Version 3 or higher means the column is already there, and adding it again
                    // would fail.
                    return false;
                }

                return true;
            }
        }

        private static void UpdateDBTable(SqliteConnection connection)    //add column AttachmentType V3
        {
            using (var command = connection.CreateCommand())
            {
                // DEFAULT -1 gives every existing row -1 in the new column.
                command.CommandText = "ALTER TABLE EstimateQueue ADD AttachmentType INTEGER DEFAULT -1";
                command.ExecuteNonQuery();
            }
        }

        private static void MarkTheCurrentVersion(SqliteConnection connection)   //mark the new version
        {
            using (var command = connection.CreateCommand())
            {
                // Set only after the column is added, so a failed ALTER leaves the version below 3
                // and the step is tried again on the next call.
                command.CommandText = $"PRAGMA user_version = \"{DB_VERSION_V3}\"";
                command.ExecuteNonQuery();
            }
        }
    }

}
