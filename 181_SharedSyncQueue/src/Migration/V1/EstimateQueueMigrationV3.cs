using System;
using System.Data.Common;
using Mono.Data.Sqlite;
using System.IO;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Persistence.Migration;

namespace Shared.SyncQueue.Migration.V1
{
    public class EstimateQueueMigrationV3 : IQueueMigration<IEstimateQueueItem>
    {
        public const int DB_VERSION_V3 = 3;
        
        private IQueueMigration<IEstimateQueueItem> _v2Migrator;
        private string _filePath;
        
        public EstimateQueueMigrationV3(IQueueMigration<IEstimateQueueItem> v2Migrator, string filePath)
        {
            _v2Migrator = v2Migrator;
            _filePath = filePath;
        }

        public void MigrateToNextVersionIfNeeded()
        {
            // The predecessor runs first, so by the time this step reads user_version, all earlier
            // versions have been applied.
            _v2Migrator.MigrateToNextVersionIfNeeded();
            
            if (!File.Exists(_filePath))
            {
                return;
            }
            
            using (var connection = new SqliteConnection("Data Source=" + _filePath))
            {
                connection.Open();
                
                //If table doesnt exist skip migration
                using (var command = connection.CreateCommand())
                {
                    command.CommandText =
                        @"SELECT name FROM sqlite_master WHERE type='table' AND name='EstimateQueue'";

                    // With no EstimateQueue table there is nothing to alter, and the version stays
                    // as it was.
                    if (command.ExecuteScalar()?.ToString() == null)
                    {
                        return;
                    }
                }
                
                //If version changed skip migration
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "PRAGMA user_version";
                    
                    int existingVersion;
                    // An unreadable version or one of 3 or higher skips the step. For example, a
                    // file at 2 gets the column and is set to 3.
                    if (!int.TryParse(command.ExecuteScalar()?.ToString(), out existingVersion) || existingVersion >= DB_VERSION_V3)
                    {
                        return;
                    }
                }

                //Add Attachment Type column
                using (SqliteCommand command = connection.CreateCommand())
                {
                    // Rows already in the table take -1 as their attachment type.
                    command.CommandText = $"ALTER TABLE EstimateQueue ADD AttachmentType INTEGER DEFAULT -1";
                    command.ExecuteNonQuery();
                }
                
                //Update Schema Version
                using (SqliteCommand command = connection.CreateCommand())
                {
                    // The version is written only after the column exists, so a later run at 3
                    // skips the ALTER.
                    command.CommandText = $"PRAGMA user_version = \"{DB_VERSION_V3}\"";
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
