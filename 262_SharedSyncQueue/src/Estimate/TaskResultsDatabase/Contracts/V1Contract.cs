/*
 * Holds the second schema of the same task results table, adding the network error type and HTTP
 * status code of a failed task to the first schema's columns. It supplies the column names, a
 * create statement, and an insert statement whose parameter names are derived from the column
 * constants. It also provides a builder that fills those parameters and turns every absent
 * optional value into -1.
 */
using System;
using System.Net;

using Core.Data;

using Mono.Data.Sqlite;

using Shared.Networking.Errors;
using Shared.Networking.Errors.Extensions;

using Shared.SyncQueue.Interfaces.Estimate;

namespace Shared.SyncQueue.Estimate.TaskResultsDatabase.Contracts
{
	public class V1Contract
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
			public const string NetworkErrorType = "NetworkErrorType";
			public const string NetworkStatusCode = "NetworkStatusCode";
		}

		/// <summary>
		/// Uses the same table name as V0Contract together with IF NOT EXISTS. An existing table is
		/// therefore left as it is, and the two new columns only appear when the table is created
		/// from this text.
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
			$"DateTime TEXT," +
			$"NetworkErrorType INTEGER," +
			$"NetworkStatusCode INTEGER " +
			$")";

		private static readonly string InsertTaskResultCommandText =
			$"INSERT INTO {TableName} " +
			$"(UserXid, ProjectGuid, Type, AttachmentType, AttachmentGuid, ExceptionMessage, ExceptionStackTrace, DateTime, NetworkErrorType, NetworkStatusCode) " +
			$"VALUES (" +
			$"{GetParameterFromColumn(Column.UserXid)}, " +
			$"{GetParameterFromColumn(Column.ProjectGuid)}, " +
			$"{GetParameterFromColumn(Column.Type)}, " +
			$"{GetParameterFromColumn(Column.AttachmentType)}, " +
			$"{GetParameterFromColumn(Column.AttachmentGuid)}, " +
			$"{GetParameterFromColumn(Column.ExceptionMessage)}, " +
			$"{GetParameterFromColumn(Column.ExceptionStackTrace)}, " +
			$"datetime('now'), " +
			$"{GetParameterFromColumn(Column.NetworkErrorType)}, " +
			$"{GetParameterFromColumn(Column.NetworkStatusCode)}" +
			$")";

		private static string GetParameterFromColumn(string column)
		{
			return "@" + column;
		}

		/// <summary>
		/// Maps null to -1 and passes any other value through; for example, a null attachment type
		/// is stored as -1 and HttpStatusCode.NotFound as 404.
		/// </summary>
		private static long ConvertNullableLongToLong(long? e)
		{
			if (e == null)
				return -1;

			return (long)e;
		}

		public static SqliteCommand GetCreateTaskResultsTableCommand(SqliteConnection connection)
		{
			return new SqliteCommand(CreateTaskResultsTableCommandText, connection);
		}

		/// <summary>
		/// Builds the insert but does not execute it. The three optional enums are cast to int? and
		/// then widened to long? for ConvertNullableLongToLong, so a missing network error type or
		/// status code is stored as -1 rather than NULL.
		/// </summary>
		public static SqliteCommand GetInsertTaskResultCommand(SqliteConnection connection,
			long userXid, string projectGuid, EstimateQueueTaskType type, Core.Data.AttachmentTypeEnum? attachmentType, string attachmentGuid,
			string exceptionMessage, string exceptionStackTrace, NetworkTaskException.ErrorType? networkErrorType, HttpStatusCode? networkStatusCode)
		{

			var command = new SqliteCommand(InsertTaskResultCommandText, connection);

			command.Parameters.AddWithValue(Column.UserXid, userXid);
			command.Parameters.AddWithValue(Column.ProjectGuid, projectGuid);
			command.Parameters.AddWithValue(Column.Type, (int)type);
			command.Parameters.AddWithValue(Column.AttachmentType, ConvertNullableLongToLong((int?)attachmentType));
			command.Parameters.AddWithValue(Column.AttachmentGuid, attachmentGuid);
			command.Parameters.AddWithValue(Column.ExceptionMessage, exceptionMessage);
			command.Parameters.AddWithValue(Column.ExceptionStackTrace, exceptionStackTrace);
			command.Parameters.AddWithValue(Column.NetworkErrorType, ConvertNullableLongToLong((int?)networkErrorType));
			command.Parameters.AddWithValue(Column.NetworkStatusCode, ConvertNullableLongToLong((int?)networkStatusCode));

			return command;
		}
	}
}
