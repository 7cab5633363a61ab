using Mono.Data.Sqlite;
using System;
using System.IO;

namespace Shared.Caching.SqliteDatabaseMigration
{
    public static class DatabaseMigrator
    {
        public static void RunIfNeeded(string filePath, long finalVersion, IDatabaseMigrationFactory databaseMigrationFactory)
        {
            if (!File.Exists(filePath))
            {
                return;
            }

            var connection = new SqliteConnection($"Data Source={filePath}");
            connection.Open();
            try
            {
                var previousVersion = GetCurrentVersion(connection);
                while (previousVersion < finalVersion)
                {
                    var databaseMigration = databaseMigrationFactory.CreateDatabaseMigration(previousVersion);
                    databaseMigration.Migrate(connection);

                    var expectedNextVersion = previousVersion + 1;
                    var actualNextVersion = GetCurrentVersion(connection);
                    // Example: stored version 2 and finalVersion 4 run the migrations for 2 and 3,
                    // expecting 3 and then 4; a migration that jumps straight to 4 fails this
                    // check.
                    if (actualNextVersion != expectedNextVersion)
                    {
                        throw new Exception(string.Format("Failed to migrate database from version \"{0}\" to version \"{1}\".", previousVersion, expectedNextVersion));
                    }
                    previousVersion = actualNextVersion;
                }
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Reads the database version using the PRAGMA user_version statement.
        /// </summary>
        private static long GetCurrentVersion(SqliteConnection connection)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "PRAGMA user_version";
                return (command.ExecuteScalar() as long?) ?? 0;
            }
        }
    }
}
