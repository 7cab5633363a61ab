/*
 * Upgrades version 1 to 2. It turns off auto_vacuum, which takes effect only with the VACUUM that
 * follows, renames the old table, creates TaskResultsTable from Contract's schema and copies every
 * row across with SELECT *. SELECT * copies by column position, so the old table's columns must
 * line up with the new definition. Dropping the temporary table and recording version 2 finish the
 * step.
 */
using Mono.Data.Sqlite;
using System.Collections.Generic;
using Shared.Caching.SqliteDatabaseMigration;
using Shared.SyncQueue.Estimate.TaskResultsDatabase.Contracts;

namespace Shared.SyncQueue.Estimate.TaskResultsDatabase.Migration
{
	public class MigrationFromV1ToV2 : IDatabaseMigration
	{
		public void Migrate(SqliteConnection connection)
		{
			List<SqliteCommand> commands = new List<SqliteCommand>();

			string testCommandText = "PRAGMA auto_vacuum=NONE; VACUUM;";
			commands.Add(new SqliteCommand(testCommandText, connection));

			string backupCommandText = "ALTER TABLE EstimateQueueTaskResultsDatabase RENAME TO TempTableName";
			commands.Add(new SqliteCommand(backupCommandText, connection));

			commands.Add(Contract.GetCreateTaskResultsTableCommand(connection));

			string restoreCommandText = "INSERT INTO TaskResultsTable SELECT * FROM TempTableName";
			commands.Add(new SqliteCommand(restoreCommandText, connection));

			string deleteCommandText = "DROP TABLE TempTableName";
			commands.Add(new SqliteCommand(deleteCommandText, connection));

			commands.Add(Contract.GetUpdateDatabaseVersionCommand(connection, 2));
			
			foreach (SqliteCommand command in commands)
			{
				using (command)
				{
					command.ExecuteNonQuery();
				}
			}
		}
	}
}
