/*
 * Builds the SQLite commands used for the task results table, keeping the table name, column
 * names, SQL text and parameter binding together. Each SQL string is assembled once from the
 * Column constants, with parameters named "@" plus the column name. Each Get...Command method
 * wraps one string in a new SqliteCommand on the caller's connection and binds its values, and the
 * caller owns and disposes the returned command. Nullable numbers are stored as -1 rather than
 * NULL, and the reader in the database class turns -1 back into null.
 */
using System;
using Mono.Data.Sqlite;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.Estimate;

namespace Shared.SyncQueue.Estimate.TaskResultsDatabase.Contracts
{
	public static class Contract
	{
		/// <summary>
		/// Column names double as parameter names through GetParameterFromColumn, so renaming one
		/// changes both the schema and every placeholder built from it.
		/// </summary>
		public static class Column
		{
			public const string Id = "Id";
			public const string UserXid = "UserXid";
			public const string ProjectGuid = "ProjectGuid";
			public const string Type = "Type";
			public const string AttachmentType = "AttachmentType";
			public const string AttachmentGuid = "AttachmentGuid";
			public const string ExceptionMessage = "ExceptionMessage";
			public const string ExceptionStackTrace = "ExceptionStackTrace";
			public const string DateTime = "DateTime";
			public const string NetworkErrorType = "NetworkErrorType";
			public const string NetworkStatusCode = "NetworkStatusCode";
		}

		public const string TableName = "TaskResultsTable";

		/// <summary>
		/// IF NOT EXISTS lets this run on every start without failing. MigrationFromV1ToV2 also
		/// creates the table with this text and copies rows into it by position, so the column
		/// order here must match the table it copies from.
		/// </summary>
		private static readonly string CreateTaskResultsTableCommandText =
				$"CREATE TABLE IF NOT EXISTS {TableName} " +
				$"({Column.Id} INTEGER PRIMARY KEY, " +
				$"{Column.UserXid} INTEGER, " +
				$"{Column.ProjectGuid} VARCHAR(64), " +
				$"{Column.Type} INTEGER, " +
				$"{Column.AttachmentGuid} VARCHAR(64), " +
				$"{Column.AttachmentType} INTEGER, " +
				$"{Column.ExceptionMessage} TEXT, " +
				$"{Column.ExceptionStackTrace} TEXT," +
				$"{Column.DateTime} TEXT," +
				$"{Column.NetworkErrorType} INTEGER," +
				$"{Column.NetworkStatusCode} INTEGER " +
				$")";

		/// <summary>
		/// Returns every result of one project, newest first; the reader looks columns up by name,
		/// so the order in this list does not matter to it.
		/// </summary>
		private static readonly string SelectTaskResultsForProjectCommandText =
				$"SELECT {Column.Id}, {Column.UserXid}, {Column.ProjectGuid}, {Column.Type}, " +
				$"{Column.AttachmentGuid}, {Column.ExceptionMessage}, {Column.ExceptionStackTrace}, " +
				$"{Column.DateTime}, {Column.AttachmentType}, {Column.NetworkErrorType}, {Column.NetworkStatusCode} " +
				$"FROM {TableName} " +
				$"WHERE {Column.ProjectGuid}={GetParameterFromColumn(Column.ProjectGuid)} " +
				$"ORDER BY {Column.DateTime} DESC";

		/// <summary>
		/// Matches one task by user, project, task type and attachment GUID. Tasks without an
		/// attachment are stored with an empty GUID, so they match on the empty string, not on
		/// NULL.
		/// </summary>
		private static readonly string SelectTaskResultsForTaskCommandText =
				$"SELECT {Column.Id}, {Column.UserXid}, {Column.ProjectGuid}, {Column.Type}, " +
				$"{Column.AttachmentGuid}, {Column.ExceptionMessage}, {Column.ExceptionStackTrace}, " +
				$"{Column.DateTime}, {Column.AttachmentType}, {Column.NetworkErrorType}, {Column.NetworkStatusCode} " +
				$"FROM {TableName} " +
				$"WHERE {Column.UserXid}={GetParameterFromColumn(Column.UserXid)} " +
				$"AND {Column.ProjectGuid}={GetParameterFromColumn(Column.ProjectGuid)} " +
				$"AND {Column.Type}={GetParameterFromColumn(Column.Type)} " +
				$"AND {Column.AttachmentGuid}={GetParameterFromColumn(Column.AttachmentGuid)} " +
				$"ORDER BY {Column.DateTime} DESC";

		/// <summary>
		/// Uses the same filter as the task select but returns only the row count, which
		/// HasTaskResults expects as a long.
		/// </summary>
		private static readonly string SelectTaskResultsCountCommandText =
				$"SELECT count(*) " +
				$"FROM {TableName} " +
				$"WHERE {Column.UserXid}={GetParameterFromColumn(Column.UserXid)} " +
				$"AND {Column.ProjectGuid}={GetParameterFromColumn(Column.ProjectGuid)} " +
				$"AND {Column.Type}={GetParameterFromColumn(Column.Type)} " +
				$"AND {Column.AttachmentGuid}={GetParameterFromColumn(Column.AttachmentGuid)}";

		/// <summary>
		/// Id is left out so SQLite assigns the INTEGER PRIMARY KEY. DateTime is filled by
		/// datetime('now'), which writes UTC text, so callers never pass a time.
		/// </summary>
		private static readonly string InsertTaskResultCommandText =
				$"INSERT INTO {TableName} " +
				$"({Column.UserXid}, {Column.ProjectGuid}, {Column.Type}, " +
				$"{Column.AttachmentType}, {Column.AttachmentGuid}, {Column.ExceptionMessage}, " +
				$"{Column.ExceptionStackTrace}, {Column.DateTime}, {Column.NetworkErrorType}, {Column.NetworkStatusCode}) " +
				$"VALUES " +
				$"({GetParameterFromColumn(Column.UserXid)}, {GetParameterFromColumn(Column.ProjectGuid)}, " +
				$"{GetParameterFromColumn(Column.Type)}, {GetParameterFromColumn(Column.AttachmentType)}, " +
				$"{GetParameterFromColumn(Column.AttachmentGuid)}, {GetParameterFromColumn(Column.ExceptionMessage)}, " +
				$"{GetParameterFromColumn(Column.ExceptionStackTrace)}, datetime('now'), {GetParameterFromColumn(Column.NetworkErrorType)}, {GetParameterFromColumn(Column.NetworkStatusCode)})";

		/// <summary>
		/// Deletes every row whose stored time is at or before the bound cutoff; both sides are
		/// text, so this is a string comparison.
		/// </summary>
		private static readonly string DeleteExpiredTaskResultsCommandText =
				$"DELETE FROM {TableName} " +
				$"WHERE {Column.DateTime}<={GetParameterFromColumn(Column.DateTime)}";

		/// <summary>
		/// Deletes the oldest half by DateTime. count(*)/2 is integer division, so 7 rows delete 3
		/// and a single row deletes none.
		/// </summary>
		private static readonly string DeleteHalfOfOldestResultsCommandText =
				$"DELETE FROM {TableName} " +
				$"WHERE {Column.Id} IN (SELECT {Column.Id} FROM {TableName} " +
				$"ORDER BY {Column.DateTime} ASC " +
				$"LIMIT ((SELECT count(*) FROM {TableName})/2))";

		/// <summary>
		/// The version is put into the text by string.Format rather than bound; because it is a
		/// long, only a number can end up in the statement.
		/// </summary>
		private static readonly string UpdateDatabaseVersionCommandFormat =
			"PRAGMA user_version = {0}";

		private static readonly string VacuumDatabaseCommandText = "VACUUM";

		/// <summary>
		/// Switches the database to write-ahead logging; SQLite keeps this mode in the file, so
		/// later connections keep it too.
		/// </summary>
		private static readonly string SetJournalModeToWalCommandText =
			"PRAGMA journal_mode=WAL; ";

		/// <summary>
		/// Copies committed pages from the WAL file back into the main database file.
		/// </summary>
		private static readonly string RunCheckpointCommandText =
			"PRAGMA wal_checkpoint; ";

		private static string GetParameterFromColumn(string column)
		{
			return $"@{column}";
		}

		/// <summary>
		/// Turns null into -1, so a missing status code is stored as -1 while 404 stays 404.
		/// ConvertLongToNullableLong in the reader reverses this, so a real value of -1 comes back
		/// as null.
		/// </summary>
		private static long ConvertNullableLongToLong(long? l)
		{
			return l == null ? -1 : (long)l;
		}

		public static SqliteCommand GetCreateTaskResultsTableCommand(SqliteConnection connection)
		{
			SqliteCommand command = new SqliteCommand(CreateTaskResultsTableCommandText, connection);
			return command;
		}

		public static SqliteCommand GetSelectTaskResultsForProjectCommand(SqliteConnection connection, string projectGuid)
		{
			SqliteCommand command = new SqliteCommand(SelectTaskResultsForProjectCommandText, connection);
			command.Parameters.AddWithValue(Column.ProjectGuid, projectGuid);
			return command;
		}

		public static SqliteCommand GetSelectTaskResultsForTaskCommand(SqliteConnection connection, long userXid, string projectGuid, EstimateQueueTaskType type, string attachmentGuid)
		{
			SqliteCommand command = new SqliteCommand(SelectTaskResultsForTaskCommandText, connection);
			command.Parameters.AddWithValue(Column.UserXid, userXid);
			command.Parameters.AddWithValue(Column.ProjectGuid, projectGuid);
			// The enum is stored as its numeric value in an INTEGER column.
			command.Parameters.AddWithValue(Column.Type, (long)type);
			command.Parameters.AddWithValue(Column.AttachmentGuid, attachmentGuid);
			return command;
		}

		public static SqliteCommand GetSelectTaskResultsCountCommand(SqliteConnection connection, long userXid, string projectGuid, EstimateQueueTaskType type, string attachmentGuid)
		{
			SqliteCommand command = new SqliteCommand(SelectTaskResultsCountCommandText, connection);
			command.Parameters.AddWithValue(Column.UserXid, userXid);
			command.Parameters.AddWithValue(Column.ProjectGuid, projectGuid);
			command.Parameters.AddWithValue(Column.Type, (long)type);
			command.Parameters.AddWithValue(Column.AttachmentGuid, attachmentGuid);
			return command;
		}

		/// <summary>
		/// attachmentType carries either an attachment type or a form action type, depending on the
		/// task. All three nullable numbers go through ConvertNullableLongToLong, so none of them
		/// is stored as NULL.
		/// </summary>
		public static SqliteCommand GetInsertTaskResultCommand(SqliteConnection connection, long userXid, string projectGuid, EstimateQueueTaskType type, long? attachmentType, string attachmentGuid, string exceptionMessage, string exceptionStackTrace, NetworkTaskException.ErrorType? networkErrorType, System.Net.HttpStatusCode? networkStatusCode)
		{
			SqliteCommand command = new SqliteCommand(InsertTaskResultCommandText, connection);
			command.Parameters.AddWithValue(Column.UserXid, userXid);
			command.Parameters.AddWithValue(Column.ProjectGuid, projectGuid);
			command.Parameters.AddWithValue(Column.Type, (long)type);
			command.Parameters.AddWithValue(Column.AttachmentType, ConvertNullableLongToLong(attachmentType));
			command.Parameters.AddWithValue(Column.AttachmentGuid, attachmentGuid);
			command.Parameters.AddWithValue(Column.ExceptionMessage, exceptionMessage);
			command.Parameters.AddWithValue(Column.ExceptionStackTrace, exceptionStackTrace);
			// Casting the nullable enums to long? keeps null as null, so a task without a network
			// error stores -1 in both network columns.
			command.Parameters.AddWithValue(Column.NetworkErrorType, ConvertNullableLongToLong((long?)networkErrorType));
			command.Parameters.AddWithValue(Column.NetworkStatusCode, ConvertNullableLongToLong((long?)networkStatusCode));
			return command;
		}

		public static SqliteCommand GetDeleteExpiredTaskResultsCommand(SqliteConnection connection, DateTime dateTime)
		{
			SqliteCommand command = new SqliteCommand(DeleteExpiredTaskResultsCommandText, connection);
			// Converted to UTC to line up with the datetime('now') used on insert, and formatted
			// with the invariant sortable "s" pattern so culture settings cannot change the text.
			command.Parameters.AddWithValue(Column.DateTime, dateTime.ToUniversalTime().ToString("s", System.Globalization.CultureInfo.InvariantCulture));
			return command;
		}

		public static SqliteCommand GetDeleteHalfOfOldestResultsCommand(SqliteConnection connection)
		{
			SqliteCommand command = new SqliteCommand(DeleteHalfOfOldestResultsCommandText, connection);
			return command;
		}

		public static SqliteCommand GetUpdateDatabaseVersionCommand(SqliteConnection connection, long version)
		{
			SqliteCommand command = new SqliteCommand(string.Format(UpdateDatabaseVersionCommandFormat, version), connection);
			return command;
		}

		public static SqliteCommand GetVacuumDatabaseCommand(SqliteConnection connection)
		{
			SqliteCommand command = new SqliteCommand(VacuumDatabaseCommandText, connection);
			return command;
		}

		public static SqliteCommand GetEnableWalCommand(SqliteConnection connection)
		{
			SqliteCommand command = new SqliteCommand(SetJournalModeToWalCommandText, connection);
			return command;
		}

		public static SqliteCommand GetWalCheckpointCommand(SqliteConnection connection)
		{
			SqliteCommand command = new SqliteCommand(RunCheckpointCommandText, connection);
			return command;
		}
	}
}
