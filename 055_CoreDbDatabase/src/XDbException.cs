using System;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using Core.Data.Res;
using Core.Sys;
using IBM.Data.DB2;
using Oracle.DataAccess.Client;

namespace Core.Db.Database
{
	#region XDbException
	/// <summary>
	/// Wraps a provider exception and maps its engine-specific error into a common SQLState; the
	/// SetException methods fill SQLState and IsConnectionFailure after construction.
	/// </summary>
	[Serializable]
	public class XDbException : Exception
	{
		protected XDbException(SerializationInfo info, StreamingContext context) : base(info, context) {}

		public string SQLState {get; private set;}
		public bool IsConnectionFailure {get; private set;}

		public delegate void DatabaseFull(string text, bool isRemote);
		public delegate void FileSystemFailure(string text);
		public delegate void ServerConnectionFailure(string text, bool isRemote);

		public static Action<string, bool> ShowDatabaseError {get; set;}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool SetException_SQLServer(Exception sqlException, XConnection connection)
		{
			// Cleared first so a previous mapping never survives a call that matches no case; the
			// DB2 and Oracle methods do not clear it.
			SQLState = null;
			if (sqlException is SqlException ex)
			{
				var msg = ex.Message;

				// Connection to server lost, check class >= 20 will terminate server
				// http://msdn.microsoft.com/en-us/library/cc526713.aspx -- Database error messages that have a fixed severity
				if (ex.Class >= 20)
				{
					IsConnectionFailure = true;

					if (ShowDatabaseError != null)
					{
						// A remote connection reports with false and no termination text; a local
						// one adds the will-terminate text and passes true.
						if (connection != null && connection.IsRemote)
							ShowDatabaseError(RS.CANNOT_CONNECT_TO_DATABASE_SERVER(string.Empty, msg), false);
						else
							ShowDatabaseError(RS.CANNOT_CONNECT_TO_DATABASE_SERVER(RS.CANNOT_CONNECT_TO_DATABASE_SERVER_WILL_TERMINATE, msg), true);
					}
					return true;
				}

				//http://msdn.microsoft.com/en-us/library/cc645600.aspx
				switch (ex.Class)
				{
					case 11: // object not Found, doesn't exists etc
						switch (ex.Number)
						{
							case 3701: // table not found, can't drop table
								switch (ex.State)
								{
									case 1: // The object '%.*ls' does not exist.
									case 5:
										SQLState = "42S02";
										break;
									// Left unmapped because this message can also mean missing
									// permission, not only a missing table.
									case 6:  // Cannot drop the table '%.*ls', because it does not exist or you do not have permission
										break;
									case 7: // There is no index on table '%.*ls' named '%.*ls'.
										SQLState = "42S12";
										break;
									case 8: // The object '%.*ls' cannot be dropped because it does not exist or you do not have permission.
										SQLState = "42S02";
										break;
								}
								break;
						}
						break;

					case 14: // permission denied, duplicate key
						switch (ex.Number)
						{
							case 2601: // Cannot insert duplicate key row in object '%.*ls' with unique index '%.*ls'.
								switch (ex.State)
								{
									case 1:  // The statement has been terminated.  Violation of PRIMARY KEY constraint
									case 3:
										SQLState = "23000";
										break;
								}
								break;

							case 2627:	// Violation of %ls constraint '%.*ls'. Cannot insert duplicate key in object '%.*ls'.
								switch (ex.State)
								{
									case 1:
										SQLState = "23000";
										break;
								}
								break;

							case 229: // EXECUTE permission was denied on the object '%.*ls', database '%.*ls', schema '%.*ls'.
								switch (ex.State)
								{
									case 5:
										SQLState = "42501";
										break;
								}
								break;

						}
						break;

					case 16: // removing constraint
						switch (ex.Number)
						{
							case 208: // Invalid object name. Table don't exists, can't drop
								switch (ex.State)
								{
									case 1: // Invalid object name '%.*ls'.
										SQLState = "42S02";
										break;
								}
								break;
							case 1801: // Database with the specified name already exists.
								switch (ex.State)
								{
									case 3:
										SQLState = "42000";
										break;
								}
								break;
							case 1913: // existing constraint, can't create
								switch (ex.State)
								{
									case 1: // The operation failed because an index or statistics with name '%.*ls' already exists on table '%.*ls'.
										SQLState = "42S11";
										break;
								}
								break;
							case 2705: // Create Table failing
								switch (ex.State)
								{
									case 4: // Column names in each table must be unique. Column name '%.*ls' in table '%.*ls' is specified more than once.
										SQLState = "42711";
										break;
								}
								break;
							case 2714: // Type already exists
								switch (ex.State)
								{
									case 2:
										// Not a real SQLState; callers compare against this exact
										// text.
										SQLState = "Already Exists"; // just marker
										break;
								}
								break;
							case 1779:	// Table '%.*ls' already has a primary key defined on it.
								SQLState = "42S11";
								break;
							case 3728: // 'constraint' is not a constraint.
								SQLState = "42S12";
								break;
						}
						break;
					case 17:
						switch (ex.Number)
						{
							case 1105: // max database size limit reached
								// Reported to the user but IsConnectionFailure stays false, since
								// the connection itself is still usable.
								if (ShowDatabaseError != null)
								{
									ShowDatabaseError(RS.CDB_UI_MAX_DB_SIZE + "\n\n" + msg, false);
								}
								return true;
						}
						break;
				}
			}

			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool SetException_SQLite([NotNull] Exception sqLiteException, [NotNull] XConnection connection)
		{
			// no any exception
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool SetException_DB2(Exception db2Exception, XConnection connection)
		{
			if (db2Exception is DB2Exception ex)
			{
				var msg = ex.Message;
				// Only the first error in the collection is inspected; an empty collection would
				// throw here.
				switch (ex.Errors[0].SQLState)
				{
					case "23505": // duplicate value in a unique index or primary key
						SQLState = "23000";
						break;

					case "55032":
						SQLState = ex.Errors[0].SQLState;
						IsConnectionFailure = true;
						if (ShowDatabaseError != null)
						{
							if (connection != null && connection.IsRemote)
								ShowDatabaseError(RS.CANNOT_CONNECT_TO_DATABASE_SERVER(string.Empty, msg), false);
							else
								ShowDatabaseError(RS.CANNOT_CONNECT_TO_DATABASE_SERVER(RS.CANNOT_CONNECT_TO_DATABASE_SERVER_WILL_TERMINATE, msg), true);
						}
						return true;

					case "08001":
						SQLState = ex.Errors[0].SQLState;
						IsConnectionFailure = true;
						if (ShowDatabaseError != null)
						{
							if (connection != null && connection.IsRemote)
								ShowDatabaseError(RS.CANNOT_CONNECT_TO_DATABASE_SERVER(string.Empty, msg), false);
							else
								ShowDatabaseError(RS.CANNOT_CONNECT_TO_DATABASE_SERVER(RS.CANNOT_CONNECT_TO_DATABASE_SERVER_WILL_TERMINATE, msg), true);
						}
						return true;

					// Unmapped DB2 states pass through unchanged, so callers see the engine's own
					// SQLState.
					default:
						SQLState = ex.Errors[0].SQLState;
						break;
				}

			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool SetException_Oracle(Exception oracleException, XConnection connection)
		{
			// Always returns false: Oracle errors are only mapped, never shown to the user or
			// flagged as connection failures.
			if (oracleException is OracleException ex)
			{
				switch (ex.Number)
				{
					case 1:
						SQLState = "23000";
						break;

					case 942:
						SQLState = "42S02";
						break;

					case 955: // name is already used by an existing object
						SQLState = "42S11";
						break;

					case 1418: // The specified index does not exist
						SQLState = "42S12";
						break;

					case 1430: // column being added already exists in table
						SQLState = "42711";
						break;

					case 2289: // sequence does not exist
						SQLState = "42S02";
						break;

					case 4080: // trigger does not exist
						SQLState = "42S02";
						break;
					default:
						// Unmapped errors yield the bare Oracle number as text, for example
						// "12541", not a five-character SQLState.
						SQLState = ex.Number.ToString();
						break;
				}

			}
			return false;
		}

		// exception encapsulation
		internal XDbException(Exception exception) : this(exception.Message)
		{
			// Only the exception type and message are logged; the stack trace and inner exception
			// are not kept.
			DBLogFile.Log($"Exception: Type '{exception.GetType()}', Message '{exception.Message}'");
		}

		internal XDbException(String message) : base(message)
		{
		}
	}
	#endregion
}
