/*
 * Stores and reads the outcomes of sync queue tasks in one SQLite file, using a single connection
 * that the constructor opens and Dispose closes. Every SQL statement comes from Contract and runs
 * here. Reads go through the nested TaskResultsReader, which turns rows into result models and
 * maps -1 columns back to null. CreateTablesIfNotExist switches on WAL and creates the table,
 * which the other methods need. The two Delete methods enforce the size and age limits and vacuum
 * after removing rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Data;
using Ixrerio.Busi.EstimateData;
using Mono.Data.Sqlite;
using Shared.Networking.Errors;
using Shared.Project.Troubleshooting.Models;
using Shared.SyncQueue.Estimate.TaskResultsDatabase.Contracts;
using Shared.SyncQueue.Estimate.TaskResultsDatabase.Migration;
using Shared.SyncQueue.Interfaces.Estimate;
using VALDANOR.Forms.Busi.FormActions;

namespace Shared.SyncQueue.Estimate.TaskResultsDatabase
{
	public class EstimateQueueTaskResultsDatabase : IEstimateQueueTaskResultsDatabase
	{
		private string _filePath;
		/// <summary>
		/// Stays open for the object's lifetime and is used by every method, so nothing may be
		/// called after Dispose sets it to null.
		/// </summary>
		private SqliteConnection _connection;

		/// <summary>
		/// CreateTablesIfNotExist writes this as user_version; the migration factory's steps from 0
		/// and 1 end at this version.
		/// </summary>
		public const long Version = 2L;

		private const int BusyTimeout = 5000;

		public EstimateQueueTaskResultsDatabase(string filePath)
		{
			_filePath = filePath;
			_connection = new SqliteConnection($"Data Source={_filePath}");
			_connection.Open();
		}

		public void CreateTablesIfNotExist()
		{
			EnableWal();

			using (SqliteCommand command = Contract.GetCreateTaskResultsTableCommand(_connection))
			{
				command.ExecuteNonQuery();
			}
			// Marks the file with the current schema version, which is the layout the create
			// command just produced.
			using (SqliteCommand command = Contract.GetUpdateDatabaseVersionCommand(_connection, Version))
			{
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Checks only the main file's length. Megabytes are decimal, so 2.5 becomes 2,500,000
		/// bytes. Returns the number of rows deleted, or 0 when the file is missing or within the
		/// limit.
		/// </summary>
		public int DeleteHalfOfResultsIfDatabaseTooLarge(double maximumDatabaseFileSizeInMegaBytes)
		{
			FileInfo fileInfo = new FileInfo(_filePath);
			double maximumDatabaseFileSizeInBytes = maximumDatabaseFileSizeInMegaBytes * 1.0e+6;
			int numberOfRowsDeleted = 0;

			if (fileInfo.Exists
				&& fileInfo.Length > maximumDatabaseFileSizeInBytes)
			{
				using (SqliteCommand command = Contract.GetDeleteHalfOfOldestResultsCommand(_connection))
				{
					numberOfRowsDeleted = command.ExecuteNonQuery();
				}
				// Nothing needs reclaiming when the table had fewer than two rows and nothing was
				// deleted.
				if (numberOfRowsDeleted > 0)
				{
					// VACUUM rebuilds the file so freed pages are given back and its length
					// shrinks; the checkpoint that follows moves the WAL content into the main
					// file.
					using (SqliteCommand command = Contract.GetVacuumDatabaseCommand(_connection))
					{
						command.ExecuteNonQuery();
					}
					WalCheckpoint();
				}
			}

			return numberOfRowsDeleted;
		}

		public int DeleteExpiredResults(int daysUntilResultsExpire)
		{
			// The cutoff is now minus the given days, so 30 keeps only the last 30 days and 0
			// deletes everything up to now. Contract converts this local time to UTC.
			DateTime maximumDateTime = DateTime.Now.AddDays(0 - daysUntilResultsExpire);
			int numberOfRowsDeleted = 0;
			using (SqliteCommand command = Contract.GetDeleteExpiredTaskResultsCommand(_connection, maximumDateTime))
			{
				numberOfRowsDeleted = command.ExecuteNonQuery();
			}
			if (numberOfRowsDeleted > 0)
			{
				using (SqliteCommand command = Contract.GetVacuumDatabaseCommand(_connection))
				{
					command.ExecuteNonQuery();
				}
			}
			return numberOfRowsDeleted;
		}

		public List<IEstimateQueueTaskResultModel> GetTaskResults(IEstimateQueueTaskData task)
		{
			// Tasks without an attachment use an empty GUID, the same value Insert stores for
			// them, so the equality filter finds their rows.
			string attachmentGuid = (task as IEstimateQueueTaskAttachmentData)?.AttachmentGUID ?? string.Empty;
			using (SqliteCommand command = Contract.GetSelectTaskResultsForTaskCommand(_connection, task.UserXid, task.EstKey.ProjectID, task.Type, attachmentGuid))
			{
				// ToList enumerates and then disposes the enumerator, which closes the
				// SqliteDataReader before the command is disposed.
				TaskResultsReader reader = new TaskResultsReader(command.ExecuteReader());
				List<IEstimateQueueTaskResultModel> list = reader.ToList();
				return list;
			}
		}

		public bool HasTaskResults(IEstimateQueueTaskData task)
		{
			string attachmentGuid = (task as IEstimateQueueTaskAttachmentData)?.AttachmentGUID ?? string.Empty;
			using (SqliteCommand command = Contract.GetSelectTaskResultsCountCommand(_connection, task.UserXid, task.EstKey.ProjectID, task.Type, attachmentGuid))
			{
				// SQLite returns count(*) as a 64-bit integer; the type check returns false
				// instead of throwing if anything else comes back.
				var count = command.ExecuteScalar();
				return count is long && (long)count > 0;
			}
		}

		public List<IEstimateQueueTaskResultModel> GetTaskResults(string projectGuid)
		{
			using (SqliteCommand command = Contract.GetSelectTaskResultsForProjectCommand(_connection, projectGuid))
			{
				TaskResultsReader reader = new TaskResultsReader(command.ExecuteReader());
				List<IEstimateQueueTaskResultModel> list = reader.ToList();
				return list;
			}
		}

		public void Insert(IEstimateQueueTaskData taskData, EstimateQueueTaskResult result)
		{
			string attachmentGuid = (taskData as IEstimateQueueTaskAttachmentData)?.AttachmentGUID ?? string.Empty;
			Exception exception = result?.InnerException;
			// Stored as the exception's full type name, a colon and its message. A null result, or
			// one without an InnerException, stores empty strings.
			string exceptionMessage = (exception != null) ? $"{exception.GetType()}: {exception.Message}" : string.Empty;
			string exceptionStackTrace = exception?.StackTrace ?? string.Empty;
			long? type = null;
			// Form action tasks reuse the AttachmentType column for their action type, and the
			// reader tells the two apart by the task Type. Other tasks without an attachment leave
			// this null, which is stored as -1.
			if (taskData is IEstimateFormActionTaskData formActionTaskData)
			{
				type = (long)formActionTaskData.FormAction.ActionType;
			}
			else
			{
				type = (long?)(taskData as IEstimateQueueTaskAttachmentData)?.AttachmentType;
			}
			NetworkTaskException.ErrorType? networkErrorType = null;
			System.Net.HttpStatusCode? networkStatusCode = null;
			// Only network failures carry an error type and status code; all other outcomes store
			// -1 in both columns.
			if (exception is NetworkTaskException newtorkException)
			{
				networkErrorType = newtorkException.Error;
				networkStatusCode = newtorkException.StatusCode;
			}
			using (SqliteCommand command = Contract.GetInsertTaskResultCommand(_connection, taskData.UserXid,taskData.EstKey.ProjectID, taskData.Type, type, attachmentGuid, exceptionMessage, exceptionStackTrace, networkErrorType, networkStatusCode))
			{
				command.ExecuteNonQuery();
			}
		}

		public void EnableWal()
		{
			using (SqliteCommand command = Contract.GetEnableWalCommand(_connection))
			{
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Called after vacuuming so the main file holds the rebuilt pages.
		/// </summary>
		public void WalCheckpoint()
		{
			using (SqliteCommand command = Contract.GetWalCheckpointCommand(_connection))
			{
				command.ExecuteNonQuery();
			}
		}

		public void Dispose()
		{
			_connection?.Close();
			_connection = null;
		}

		/// <summary>
		/// Wraps a data reader as a single-pass sequence: GetEnumerator always hands out the same
		/// enumerator and Reset throws, so the sequence can be enumerated only once.
		/// </summary>
		private class TaskResultsReader : IEnumerable<IEstimateQueueTaskResultModel>
		{
			private TaskResultsEnumerator _enumerator;

			public TaskResultsReader(SqliteDataReader sqliteReader)
			{
				_enumerator = new TaskResultsEnumerator(sqliteReader);
			}

			public IEnumerator<IEstimateQueueTaskResultModel> GetEnumerator()
			{
				return _enumerator;
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return _enumerator;
			}

			private class TaskResultsEnumerator : IEnumerator<IEstimateQueueTaskResultModel>
			{
				private IEstimateQueueTaskResultModel _currentItem;
				private SqliteDataReader _sqliteReader;

				public IEstimateQueueTaskResultModel Current => _currentItem;

				object IEnumerator.Current => _currentItem;

				public TaskResultsEnumerator(SqliteDataReader sqliteReader)
				{
					_sqliteReader = sqliteReader;
				}

				/// <summary>
				/// Closing the data reader happens only here, so the sequence must be enumerated to
				/// completion or disposed to release it.
				/// </summary>
				public void Dispose()
				{
					_currentItem = null;
					_sqliteReader.Close();
				}

				public bool MoveNext()
				{
					// The casts expect every column to hold a value, which is why Insert writes -1
					// and empty strings instead of NULL.
					if (_sqliteReader.Read())
					{
						_currentItem = new Shared.Project.Troubleshooting.Models.EstimateQueueTaskResultModel
						{
							Identifier = (long)_sqliteReader["Id"],
							UserXid = (long)_sqliteReader["UserXid"],
							ProjectGuid = (string)_sqliteReader["ProjectGuid"],
							Type = (EstimateQueueTaskType)(long)_sqliteReader["Type"],
							AttachmentGUID = (string)_sqliteReader["AttachmentGuid"],
							ExceptionMessage = (string)_sqliteReader["ExceptionMessage"],
							ExceptionStackTrace = (string)_sqliteReader["ExceptionStackTrace"],
							DateTime = DateTime.Parse((string)_sqliteReader["DateTime"]),
						};

						// A stored -1 becomes null. The same column is then read as a form action
						// type or as an attachment type, depending on Type.
						long? dbAttachmentType = ConvertLongToNullableLong((long)_sqliteReader["AttachmentType"]);

						// Action type stored in attachment type column.
						if (_currentItem.Type == EstimateQueueTaskType.ExecuteFormAction)
						{
							var dbFormActionType = dbAttachmentType;
							_currentItem.FormActionType = (dbFormActionType != null) ? (APIFormActionType)(long)dbFormActionType : (APIFormActionType?)null;
						}
						else
						{
							var dbAttachmentType2 = dbAttachmentType;
							_currentItem.AttachmentType = (dbAttachmentType2 != null) ? (AttachmentTypeEnum)(long)dbAttachmentType2 : (AttachmentTypeEnum?)null;
						}

						// -1 means the failure was not a network error, and it comes back as null.
						var dbNetworkErrorType = ConvertLongToNullableLong((long)_sqliteReader["NetworkErrorType"]);
						_currentItem.NetworkErrorType = (dbNetworkErrorType != null) ? (NetworkTaskException.ErrorType)(long)dbNetworkErrorType : (NetworkTaskException.ErrorType?)null;

						var dbNetworkStatusCode = ConvertLongToNullableLong((long)_sqliteReader["NetworkStatusCode"]);
						_currentItem.NetworkStatusCode = (dbNetworkStatusCode != null) ? (System.Net.HttpStatusCode)(long)dbNetworkStatusCode : (System.Net.HttpStatusCode?)null;

						return true;
					}
					return false;
				}

				public void Reset()
				{
					throw new NotSupportedException();
				}

				/// <summary>
				/// Reverses Contract.ConvertNullableLongToLong.
				/// </summary>
				private long? ConvertLongToNullableLong(long dbLong)
				{
					if (dbLong == -1) {
						return null;
					}
					return dbLong;
				}
			}
		}
	}
}
