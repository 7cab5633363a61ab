/*
 * Stores CRUD queue tasks in a SQLite table and reads them back into a queue.
 * CreateTableIfNotExist switches the database to WAL journaling and creates the CRUDQueue table.
 * Insert and Delete keep one row per task, keyed on identifier, type, operation and user code.
 * Load rebuilds tasks for the current user through the registered task factories, then appends any
 * macro-code add tasks that the conversion step returns. The connection opened in the constructor
 * is shared by every method until Dispose closes it.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;
using Shared.IoC;
using Core.Interface.ITables;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Shared;
using System.Text;
using Newtonsoft.Json;
using System.IO.Abstractions;
using Shared.Conversion;

namespace Shared.SyncQueue
{
	public class CRUDQueuePersistor : IQueueSaver<ICRUDQueueTask>, IDisposable, IQueueLoader<ICRUDQueueTask>
	{
		private string _filePath;
		/// <summary>
		/// Opened once in the constructor and set to null by Dispose, which is how Load tells that
		/// the persistor has been disposed.
		/// </summary>
		private SqliteConnection _db;
		private const int BusyTimeout = 5000;

		public CRUDQueuePersistor(string filePath)
		{
			_filePath = filePath;
			_db = new SqliteConnection("Data Source=" + _filePath);
			_db.Open();
		}

		public void CreateTableIfNotExist()
		{
			// WAL is set before the table is created, so the journal mode is in place before any
			// queue rows are written.
			this.EnableWal();

			using(SqliteCommand cmd = _db.CreateCommand())
			{
				cmd.CommandText =
					"CREATE TABLE IF NOT EXISTS CRUDQueue " +
					"(Id VARCHAR(64), " +
					 "InstanceId INTEGER, " +
					 "UserCode VARCHAR(64), " +
					 "UserXid INTEGER, " +
					 "Op INTEGER, " +
					 "Type INTEGER, " +
					 "Payload VARCHAR(1024) NOT NULL DEFAULT '', " +
					 "PRIMARY KEY (Id, Type, Op, UserCode) )";
				
				cmd.ExecuteNonQuery();
			}
		}

		private bool CheckIfTableExists()
		{
			using(SqliteCommand cmd = _db.CreateCommand())
			{
				cmd.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table' AND name = 'CRUDQueue' ";
				using(SqliteDataReader reader = cmd.ExecuteReader())
				{
					// An empty result means the table was never created, so Load reports that
					// nothing was loaded.
					if(!reader.HasRows)
					{
						return false;
					}
				}
			}

			return true;
		}

		private bool EnqueueItemsFromDatabase(IXm8State xm8State, ISyncQueue<ICRUDQueueTask> queue)
		{
			// Shared by every row in the loop and passed by ref, so each ChangeUser call can see
			// the user code left by the previous row.
			String oldUserCode = null; // for ChangeUser
			// The count taken before loading is compared at the end. For example, with 2 tasks
			// already queued and 3 rows read, the count becomes 5, and 5 > 2 returns true.
			int loadcount = queue.Count();
			var factory = IoCContainer.Instance.Resolve<ICRUDQueueAbstractFactory>();

			using (SqliteCommand cmd = _db.CreateCommand())
			{
				cmd.CommandText = "SELECT InstanceId, UserCode, Id, Type, Op, Payload FROM CRUDQueue " +
				                  "WHERE UserXid IN (@UserXid, 0)";
				cmd.Parameters.AddWithValue("@UserXid", xm8State.UserXid);
				using (SqliteDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						int instanceId = reader.GetInt32(0);
						string userCode = reader.GetString(1);
						string id = reader.GetString(2);
						CRUDQueueTaskType type = (CRUDQueueTaskType) reader.GetInt32(3);
						CRUDQueueOperation operation = (CRUDQueueOperation) reader.GetInt32(4);
						string payloadData = reader.GetString(5);

						string payload = String.Empty;
						if (!String.IsNullOrEmpty(payloadData))
						{
							// Reverses the encoding done in Insert: Base64 to ASCII JSON, then
							// each doubled backslash is collapsed back to one.
							payload = Encoding.ASCII.GetString(Convert.FromBase64String(payloadData)).Replace("\\\\", "\\");
						}

						// Each row gets its own copy of the state, so the instance and user set
						// for one task don't carry over to the tasks built from other rows.
						IXm8State xmState = xm8State.ConstructICopy() as IXm8State; // Get a fresh clone...
						xmState.SetInstance(instanceId);
						// When ChangeUser returns false, the row is skipped and no task is built
						// for it.
						if (xmState.ChangeUser(userCode, ref oldUserCode))
						{
							var task = factory.GetFactory(type).Make(id, operation, xmState, payload);
							queue.Insert(task);
						}
					}
				}
			}

			var macroCodes = Conversions.ConvertMacrosIfNecessary(xm8State);
			if (macroCodes != null && macroCodes.Any())
			{
				var macroFactory = factory.GetFactory(CRUDQueueTaskType.MacroCode);
				// Macro tasks are built with the caller's original state rather than a per-row
				// clone, and they are appended with Enqueue instead of Insert.
				var addItems = macroCodes.Select(macroCode => macroFactory.Make(macroCode, CRUDQueueOperation.Add, xm8State)).ToList();
				foreach (var item in addItems)
				{
					queue.Enqueue(item);
				}
			}

			return queue.Count() > loadcount;
		}

		private void EnableWal()
		{
			using(SqliteCommand cmd = _db.CreateCommand())
			{
				cmd.CommandText = "PRAGMA journal_mode=WAL; ";
				cmd.ExecuteNonQuery();
			}
		}

		public bool Load(ISyncQueue<ICRUDQueueTask> queue, IXm8State xm8State)
		{
			if(_db == null)
			{
				return false;
			}

			try
			{
				if (!CheckIfTableExists())
				{
					return false;
				}

				return EnqueueItemsFromDatabase(xm8State, queue);
			}
			catch(Exception ex)
			{
				// The handler is optional. If none is registered, the exception is swallowed and
				// the load still reports false.
				IoCContainer.Instance.Resolve<IQueueLoaderExceptionHandler>()?.HandleLoadException(this, ex);
				return false;
			}
		}

		public void Delete(ICRUDQueueTask item)
		{
			using(SqliteCommand cmd = _db.CreateCommand())
			{
				cmd.CommandText = "DELETE FROM CRUDQueue WHERE Id=@Id AND Type=@Type AND Op=@Op AND UserCode=@UserCode";
				// Null identifiers and user codes are saved as empty strings by Insert, so the
				// same substitution is needed here for the key to match.
				cmd.Parameters.AddWithValue("@Id", item.Identifier ?? String.Empty);
				cmd.Parameters.AddWithValue("@Type", (int) item.Type);
				cmd.Parameters.AddWithValue("@Op", (int) item.Op);
				cmd.Parameters.AddWithValue("@UserCode", item.UserCode ?? String.Empty);

				cmd.ExecuteNonQuery();
			}
		}

		public void Insert(ICRUDQueueTask item)
		{
			// We can okay with there being no payload for the CRUD queue
			String payloadData = String.Empty;
			// Tasks that don't carry a payload are stored with an empty Payload, which Load turns
			// back into an empty string.
			if (item is ICRUDQueueTaskPayload)
			{
				var payload = (item as ICRUDQueueTaskPayload).Payload;
				if (payload != null)
				{
					// Backslashes in the JSON are doubled before it is ASCII-encoded and
					// Base64-encoded. Load undoes this in reverse order.
					var json = JsonConvert.SerializeObject(payload).Replace("\\", "\\\\");
					payloadData = Convert.ToBase64String(Encoding.ASCII.GetBytes(json));
				}
			}

			using(SqliteCommand cmd = _db.CreateCommand())
			{
				// With OR REPLACE, saving a task whose four key columns match an existing row
				// overwrites that row instead of failing.
				cmd.CommandText = "INSERT OR REPLACE INTO CRUDQueue " +
					"(InstanceId, UserCode, UserXid, Id, Type, Op, Payload) VALUES " +
					"(@InstanceId, @UserCode, @UserXid, @Id, @Type, @Op, @Payload)";
				cmd.Parameters.AddWithValue("@InstanceId", item.InstanceId);
				cmd.Parameters.AddWithValue("@UserCode", item.UserCode ?? String.Empty);
				cmd.Parameters.AddWithValue("@UserXid", item.UserXid);
				cmd.Parameters.AddWithValue("@Id", item.Identifier ?? String.Empty);
				cmd.Parameters.AddWithValue("@Type", (int) item.Type);
				cmd.Parameters.AddWithValue("@Op", (int) item.Op);
				cmd.Parameters.AddWithValue("@Payload", payloadData);

				cmd.ExecuteNonQuery();
			}
		}

		public void Dispose()
		{
			_db?.Close();
			_db = null;
		}
	}
}
