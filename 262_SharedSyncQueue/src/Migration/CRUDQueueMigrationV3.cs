using System.Collections.Generic;
using Shared.SyncQueue.Interfaces.Persistence.Migration;
using Shared.SyncQueue.Interfaces.CRUD;
using System.IO;
using Mono.Data.Sqlite;

namespace Shared.SyncQueue.Migration
{
	/// <summary>
	/// Rebuilds the CRUDQueue table so that UserCode becomes part of its primary key. The V2
	/// migrator runs first.
	/// </summary>
	public class CRUDQueueMigrationV3 : IQueueMigration<ICRUDQueueTask>
	{
		static string TABLE_NAME = "CRUDQueue";
		/// <summary>
		/// Must match the PRIMARY KEY clause in the CREATE TABLE below.
		/// </summary>
		static List<string> PRIMARY_KEY_LIST = new List<string>{ "Id", "Type", "Op", "UserCode" };
		private IQueueMigration<ICRUDQueueTask> _migratorV2;
		public string _filePath;

		public CRUDQueueMigrationV3(string filePath, IQueueMigration<ICRUDQueueTask> migratorV2)
		{
			_filePath = filePath;
			_migratorV2 = migratorV2;
		}

		public void MigrateToNextVersionIfNeeded()
		{
			// Earlier steps run before this one. The V2 migrator may be null, in which case only
			// this step runs.
			_migratorV2?.MigrateToNextVersionIfNeeded();
			if (!File.Exists(_filePath))
            {
                return;
            }
			using (var connection = new SqliteConnection("Data Source=" + _filePath))
			{
				connection.Open();
				using (var command = connection.CreateCommand())
				{
					// CRUDQueue: added UserCode to the primary key
					command.CommandText = "PRAGMA table_info(" + TABLE_NAME + ");";

					using (SqliteDataReader reader = command.ExecuteReader())
					{
						// No rows means the table does not exist, so there is nothing to migrate.
						if (!reader.HasRows)
							return;

						while (reader.Read())
						{
							// Columns other than UserCode are skipped. If no column is named
							// UserCode, the loop ends and the rebuild still runs.
							if (reader.GetString(1) == "UserCode") // Column name
							{
								if (reader.GetInt32(5) == 0) // Column isn't part of primary key
								{
									// Must migrate table so it will include UserCode in primary key
									reader.Close();
									break;
								}
							}
							else
							{
								continue;
							}
							// Reached only when UserCode is already part of the key.
							return; // Early return if UserCode column is already part of primary key
						}
					}
				}

				string backupTableName = "CRUDQueueDeleteMe";

				using (var transaction = connection.BeginTransaction())
				{
				// Rename the table
				using (var command = connection.CreateCommand())
				{
					// Rows are kept in the renamed table until the new table has been filled.
					command.CommandText = "ALTER TABLE " + TABLE_NAME + " RENAME TO " + backupTableName + ";";
					command.ExecuteNonQuery();
				}

				// Create new table
				using (var command = connection.CreateCommand())
				{
					// SELECT * copies columns by position, so this column order must match the old
					// table's column order.
					command.CommandText = "CREATE TABLE " + TABLE_NAME + " (Id VARCHAR(64), InstanceId INTEGER, UserCode VARCHAR(64), "
					+ "UserXid INTEGER, Op INTEGER, Type INTEGER, "
					+ "Payload VARCHAR(1024) NOT NULL DEFAULT '', PRIMARY KEY (Id, Type, Op, UserCode) )";
					command.ExecuteNonQuery();
				}

				// Copy in data
				using (var command = connection.CreateCommand())
				{
					// Rows that duplicate an Id, Type, Op and UserCode combination make this
					// insert fail.
					command.CommandText = "INSERT INTO " + TABLE_NAME + " SELECT * FROM " + backupTableName + ";";
					command.ExecuteNonQuery();
				}

				// Remove temporary table
				using (var command = connection.CreateCommand())
				{
					// Dropped only after the copy succeeds. If an earlier step throws, all steps
					// are rolled back and the original table is left in place.
					command.CommandText = "DROP TABLE IF EXISTS " + backupTableName + ";";
					command.ExecuteNonQuery();
				}

				transaction.Commit();
				}
			}
		}
	}
}
