/*
 * Upgrades a version 0 database by adding the two network columns to the older
 * EstimateQueueTaskResultsDatabase table and setting them to -1 in every existing row, the value
 * the reader turns into null. It then records version 1. The commands run in list order, and each
 * is disposed once it has executed.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using Shared.Caching.SqliteDatabaseMigration;
using Shared.SyncQueue.Estimate.TaskResultsDatabase.Contracts;

namespace Shared.SyncQueue.Estimate.TaskResultsDatabase.Migration
{
	public class MigrationFromV0ToV1 : IDatabaseMigration
	{
		public void Migrate(SqliteConnection connection)
		{
			List<SqliteCommand> commands = new List<SqliteCommand>();

			string testCommandText = "ALTER TABLE EstimateQueueTaskResultsDatabase ADD COLUMN NetworkErrorType INTEGER; " +
				"ALTER TABLE EstimateQueueTaskResultsDatabase ADD COLUMN NetworkStatusCode INTEGER;";
			commands.Add(new SqliteCommand(testCommandText, connection));

			string initializeValuesCommandText = $"UPDATE EstimateQueueTaskResultsDatabase SET " +
				$"{"NetworkErrorType"}=\"{-1}\", " +
				$"{"NetworkStatusCode"}=\"{-1}\"";
			commands.Add(new SqliteCommand(initializeValuesCommandText, connection));

			commands.Add(Contract.GetUpdateDatabaseVersionCommand(connection, 1));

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
