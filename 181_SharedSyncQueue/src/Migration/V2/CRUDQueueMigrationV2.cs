/*
 * Adds a Payload column to the SQLite CRUDQueue table after the V1 migration has run. Instead of
 * user_version, it checks the table's column list for Payload, which makes the step safe to
 * repeat. A missing file or table means nothing is done.
 */
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Persistence.Migration;

namespace Shared.SyncQueue.Migration.V2
{
    public class CRUDQueueMigrationV2 : IQueueMigration<ICRUDQueueTask>
    {
        private IQueueMigration<ICRUDQueueTask> _migratorV1;
        private static string NEW_COLUMN_NAME = "Payload";
        private static string TABLE_NAME = "CRUDQueue";

        public string _filePath;
        
        public CRUDQueueMigrationV2(string filePath, IQueueMigration<ICRUDQueueTask> migratorV1)
        {
            _filePath = filePath;
            _migratorV1 = migratorV1;
        }

        public void MigrateToNextVersionIfNeeded()
        {
            // V1 runs first, so entries migrated from JSON are saved before this step reads the
            // schema.
            _migratorV1.MigrateToNextVersionIfNeeded();
            
            if (!File.Exists(_filePath))
            {
                return;
            }

            using (var connection = new SqliteConnection("Data Source=" + _filePath))
            {
                connection.Open();

                using (var command = connection.CreateCommand())
                {
                    // table_info returns one row per column, and ordinal 1 of each row is the
                    // column name.
                    command.CommandText = $"PRAGMA table_info({TABLE_NAME});";
                    var table_info = command.ExecuteReader();

                    // No rows means the CRUDQueue table does not exist, so there is nothing to
                    // alter.
                    if (!table_info.HasRows)
                    {
                        return ;
                    }
                    
                    while (table_info.Read())
                    {
                        // If Payload already exists, the step has been applied before and returns
                        // without altering anything.
                        if (NEW_COLUMN_NAME == table_info.GetString(1))
                        {
                            connection.Close();
                            return ;
                        }
                    }
                }
                
                using (var command = connection.CreateCommand())
                {
                    // A NOT NULL column needs a default when added, so every existing row gets an
                    // empty string.
                    command.CommandText = $"ALTER TABLE {TABLE_NAME} " +
                                          $"ADD {NEW_COLUMN_NAME} VARCHAR(1024) NOT NULL DEFAULT ''";
                    command.ExecuteNonQuery();
                    
                    return ;
                }
            }
        }
    }
}
