using System;
using System.Data.Common;
using Mono.Data.Sqlite;
using System.IO;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Persistence.Migration;

namespace Shared.SyncQueue.Migration.V1
{
    public class EstimateQueueMigrationV4 : IQueueMigration<IEstimateQueueItem> 
    { 
        public const int DB_VERSION_V4 = 4;
        
        private IQueueMigration<IEstimateQueueItem> _v3Migrator;
        private string _filePath;
        
        public EstimateQueueMigrationV4(IQueueMigration<IEstimateQueueItem> v3Migrator, string filePath)
        {
            _v3Migrator = v3Migrator;
            _filePath = filePath;
        }
        
        public void MigrateToNextVersionIfNeeded()
        {
            // Chaining to V3 first means a version-2 file gets AttachmentType before this step
            // reads the version.
            _v3Migrator.MigrateToNextVersionIfNeeded();
            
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

                    // If the EstimateQueue table is absent, the step returns and leaves the file
                    // untouched.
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
                    // The step is skipped when the version can't be parsed or is already 4 or
                    // higher. A file at 3 is upgraded to 4.
                    if (!int.TryParse(command.ExecuteScalar()?.ToString(), out existingVersion) || existingVersion >= DB_VERSION_V4)
                    {
                        return;
                    }
                }

                //Add Bypass Wifi Only column
                using (SqliteCommand command = connection.CreateCommand())
                {
                    // No default is given, so rows already present hold NULL in this column.
                    command.CommandText = $"ALTER TABLE EstimateQueue ADD BypassWifiOnly BOOLEAN";
                    command.ExecuteNonQuery();
                }
                
                //Update Schema Version
                using (SqliteCommand command = connection.CreateCommand())
                {
                    // Set last, so the version only reaches 4 once the column has been added.
                    command.CommandText = $"PRAGMA user_version = \"{DB_VERSION_V4}\"";
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
