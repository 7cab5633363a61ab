/*
 * Holds the first schema of the SQLite table that records queue task results. It provides the
 * column names, a statement that creates the table when it is absent, and a builder for
 * parameterised insert commands. Each row stores the user ID, project GUID, task type, attachment
 * details and the exception message and stack trace.
 */
using System;

using Mono.Data.Sqlite;

using Shared.SyncQueue.Interfaces.Estimate;

namespace Shared.SyncQueue.Estimate.TaskResultsDatabase.Contracts
{
	public class V0Contract
	{
		public const string TableName = "EstimateQueueTaskResultsDatabase";
		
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
		}

		/// <summary>
		/// IF NOT EXISTS makes the statement do nothing when the table is already there, so running
		/// it again leaves an existing table and its rows untouched.
		/// </summary>
		private static readonly string CreateTaskResultsTableCommandText =
			$"CREATE TABLE IF NOT EXISTS {TableName} (" +
			$"Id INTEGER PRIMARY KEY AUTOINCREMENT, " +
			$"UserXid INTEGER, " +
			$"ProjectGuid VARCHAR(64), " +
			$"Type INTEGER, " +
			$"AttachmentGuid VARCHAR(64), " +
			$"AttachmentType INTEGER, " +
			$"ExceptionMessage TEXT, " +
			$"ExceptionStackTrace TEXT," +
			$"DateTime TEXT " +
			")";

		/// <summary>
		/// The DateTime column is not a parameter: SQLite fills it with datetime('now'), the
		/// current UTC time as text, when the row is inserted.
		/// </summary>
		private static readonly string InsertTaskResultCommandText =
			$"INSERT INTO {TableName} " +
			$"(UserXid, ProjectGuid, Type, AttachmentType, AttachmentGuid, ExceptionMessage, ExceptionStackTrace, DateTime) " +
			$"VALUES (@UserXid, @ProjectGuid, @Type, @AttachmentType, @AttachmentGuid, @ExceptionMessage, @ExceptionStackTrace, datetime('now'))";

		public static SqliteCommand GetCreateTaskResultsTableCommand(SqliteConnection connection)
		{
			return new SqliteCommand(CreateTaskResultsTableCommandText, connection);
		}

		/// <summary>
		/// Builds the insert but does not execute it; the caller must run the returned command on
		/// the given connection.
		/// </summary>
		public static SqliteCommand GetInsertTaskResultCommand(SqliteConnection connection, 
			long userXid, string projectGuid, EstimateQueueTaskType type, Core.Data.AttachmentTypeEnum? attachmentType, string attachmentGuid, 
			string exceptionMessage, string exceptionStackTrace)
		{
			var command = new SqliteCommand(InsertTaskResultCommandText, connection);

			command.Parameters.AddWithValue(Column.UserXid, userXid);
			command.Parameters.AddWithValue(Column.ProjectGuid, projectGuid);
			// The task type is stored as its integer enum value.
			command.Parameters.AddWithValue(Column.Type, (int)type);
			// A null attachmentType is stored as -1, the marker the results reader turns into null.
			command.Parameters.AddWithValue(Column.AttachmentType, (int?)attachmentType ?? -1);
			command.Parameters.AddWithValue(Column.AttachmentGuid, attachmentGuid);
			command.Parameters.AddWithValue(Column.ExceptionMessage, exceptionMessage);
			command.Parameters.AddWithValue(Column.ExceptionStackTrace, exceptionStackTrace);

			return command;
		}
	}
}
