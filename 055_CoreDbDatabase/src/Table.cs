/*
 * Models one database table across file-based, container and DBMS drivers. It keeps the table's
 * layout, its database, an owner and a fallback driver, and from these it composes driver-specific
 * delimited names. Database, Server and Driver are resolved on each read, and the attached
 * TableManager's database wins over the one given at construction, so changing the manager rebinds
 * the table. Exists and Count build per-driver SQL text and run it through the database or server,
 * while CheckLayout combines Exists with a one-row select to verify column names. A static counter
 * set by BeginForeach and EndForeach switches Exists from one query per table to a single cached
 * list of table names, shared by every instance until the outermost EndForeach clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using Core.Interface.IDatabase;
using Core.Data;
using Core.Sys;
using Core.Db.Database;
using Core.Data.Res;

namespace Core.Db.Database
{
	[Serializable()]
	public abstract partial class Table : ITable
	{
		public const int ONE_MEG = 1024 * 1024;
		public const int ONE_K = 1024;
		public const string LIKE_ESCAPE_CHAR = "~";
		public const string LIKE_WILDCARD_SINGLE = "_";
		public const string LIKE_WILDCARD_MULTIPLE = "%";

		/// <summary>
		/// Starts empty rather than null and is carried over by the copy constructor.
		/// </summary>
		private string _primaryIndexColumnList = string.Empty;
		private const string XML_DATA_SUFFIX = "_data";
		private const string XML_SCHEMA_SUFFIX = "_schema";
		private const string XML_KEYS_SUFFIX = "_keys";

		internal const string ORACLE_EMPTY_STRING = " "; // Oracle does not have a way to specify an empty string for CHAR or VARCHAR2

		private const string _db2Extension = ".ixf";
		private const string _sqlExtension = ".tbl";
		private const string _oracleExtension = ".dmp";
		private const string _sqliteExtension = ".sqlite";

		/// <summary>
		/// Type names written into DDL per driver. Entries holding {0}, or {0} and {1}, are format
		/// strings filled with a length or with precision and scale; for example varchar({0}) with
		/// 40 gives varchar(40), and decimal({0},{1}) with 10 and 2 gives decimal(10,2).
		/// </summary>
		private const string ACCESS_BLOB_UNLIMITED = "image";
		private const string ACCESS_BLOB_LIMITED = "varbinary({0})";
		private const string ACCESS_BOOLEAN = "char(1)";                    // 0 is FALSE, 1 is TRUE, null is NULL
		private const string ACCESS_DATETIME = "datetime";
		// NUMBERs and DECIMALs in Access have a specified precision and fractional part with no maximum values.
		// But they're not exactly stored as ASCII; they're compressed.  Sometimes we have to specify values
		// rather large and, given the compression, the actual storage size might be off ... too small, causing errors.
		// So the best way is to force them to DOUBLE.
		private const string ACCESS_DECIMAL = "double";
		private const string ACCESS_DOUBLE = "double";
		private const string ACCESS_INTEGER = "integer";
		private const string ACCESS_LONG = "number";
		private const string ACCESS_STRING_UNLIMITED = "memo";
		private const string ACCESS_STRING_FIXED = "char({0})";
		private const string ACCESS_STRING_VARIABLE = "varchar({0})";

		private const string FOXPRO_BLOB_UNLIMITED = "memo";
		private const string FOXPRO_BOOLEAN = "char(1)";                    // 0 is FALSE, 1 is TRUE, null is NULL
		private const string FOXPRO_DATETIME = "timestamp";
		private const string FOXPRO_DECIMAL = "numeric({0},{1})";
		private const string FOXPRO_DOUBLE = "double";
		private const string FOXPRO_INTEGER = "integer";
		private const string FOXPRO_LONG = "numeric(19,0)";
		private const string FOXPRO_STRING_UNLIMITED = "memo";
		private const string FOXPRO_STRING_FIXED = "char({0})";

		private const string CODEBASE_BLOB_UNLIMITED = "longvarbinary";
		private const string CODEBASE_BOOLEAN = "char(1)";                    // 0 is FALSE, 1 is TRUE, null is NULL
		private const string CODEBASE_DATETIME = "timestamp";
		private const string CODEBASE_DECIMAL = "numeric({0},{1})";
		private const string CODEBASE_DOUBLE = "double";
		private const string CODEBASE_INTEGER = "integer";
		private const string CODEBASE_LONG = "numeric(19,0)";
		private const string CODEBASE_STRING_UNLIMITED = "memo";
		private const string CODEBASE_STRING_FIXED = "char({0})";
		private const string CODEBASE_STRING_VARIABLE = "varchar({0})";

		private const string DB2_BLOB_UNLIMITED = "blob";
		private const string DB2_BLOB_LIMITED = "blob({0})";
		private const string DB2_BOOLEAN = "char(1)";                    // 0 is FALSE, 1 is TRUE, null is NULL
		private const string DB2_DATETIME = "timestamp";
		private const string DB2_DECIMAL = "decimal({0},{1})";
		private const string DB2_DOUBLE = "double";
		private const string DB2_INTEGER = "integer";
		private const string DB2_LONG = "bigint";
		private const string DB2_STRING_UNLIMITED = "long varchar";
		private const string DB2_STRING_FIXED = "char({0})";
		private const string DB2_STRING_VARIABLE = "varchar({0})";

		private const string SQL_SERVER_BLOB_UNLIMITED = "image";
		private const string SQL_SERVER_BLOB_LIMITED = "varbinary({0})";
		private const string SQL_SERVER_BOOLEAN = "char(1)";                    // 0 is FALSE, 1 is TRUE, null is NULL
		private const string SQL_SERVER_DATETIME = "datetime";
		private const string SQL_SERVER_DECIMAL = "decimal({0},{1})";
		private const string SQL_SERVER_DOUBLE = "float";
		private const string SQL_SERVER_INTEGER = "integer";
		private const string SQL_SERVER_LONG = "bigint";
		private const string SQL_SERVER_STRING_UNLIMITED = "text";
		private const string SQL_SERVER_STRING_FIXED = "char({0})";
		private const string SQL_SERVER_STRING_VARIABLE = "varchar({0})";

		private const string SQLLITE_BLOB_UNLIMITED = "image";
		private const string SQLLITE_BLOB_LIMITED = "varbinary({0})";
		private const string SQLLITE_BOOLEAN = "char(1)";                    // 0 is FALSE, 1 is TRUE, null is NULL
		private const string SQLLITE_DATETIME = "datetime";
		private const string SQLLITE_DECIMAL = "decimal({0},{1})";
		private const string SQLLITE_DOUBLE = "float";
		private const string SQLLITE_INTEGER = "integer";    // SQLite autoincrement type must be "integer"
		private const string SQLLITE_LONG = "bigint";
		private const string SQLLITE_STRING_UNLIMITED = "text";
		private const string SQLLITE_STRING_FIXED = "char({0})";
		private const string SQLLITE_STRING_VARIABLE = "varchar({0})";

		private const string ORACLE_BLOB_UNLIMITED = "BLOB";
		private const string ORACLE_BLOB_LIMITED = "RAW({0})";
		private const string ORACLE_BOOLEAN = "CHAR(1)";                    // 0 is FALSE, 1 is TRUE, <space> is NULL
		private const string ORACLE_DATETIME = "TIMESTAMP WITH TIME ZONE";
		private const string ORACLE_DECIMAL = "NUMBER({0},{1})";
		private const string ORACLE_DOUBLE = "FLOAT";
		private const string ORACLE_NUMBER = "NUMBER({0})";
		private const int ORACLE_INTEGER_PRECISION = 10;     // required for Oracle OracleType.Number (because Oracle doesn't have a native type, just NUMBER(P,S) where S==0)
		private const int ORACLE_LONG_PRECISION = 19;		// required for Oracle OracleType.Number (because Oracle doesn't have a native type, just NUMBER(P,S) where S==0)
		private const string ORACLE_STRING_UNLIMITED = "NCLOB";
		private const string ORACLE_STRING_FIXED = "CHAR({0})";
		private const string ORACLE_STRING_VARIABLE = "VARCHAR2({0})";

		private const int BIN_BASE = 254;
		private Database _database;                 // Do not use this member directly.  Use Database read-only property
		private string _tableOwner;
		[NotNull]
		private TableLayout _layout;
		private bool WantExceptions;
		/// <summary>
		/// Driver captured at construction. The Driver property falls back to it only when no
		/// server is reachable or the server reports Unknown.
		/// </summary>
		public Server.DriverEnum _driver;
		public string _blobStoragePath;
		public bool _dontNullOutFileSystemBlobColumn;
		[NonSerialized()]
		private TableManager _tableManager;
		/// <summary>
		/// Nesting depth of BeginForeach/EndForeach calls, shared by all tables. While it is above
		/// zero, Exists answers from _existingTables instead of querying for each table.
		/// </summary>
		static private int _foreach;
		/// <summary>
		/// Lower-cased names of all tables, loaded by the first Exists call inside a foreach block
		/// and reset to null when the depth returns to zero.
		/// </summary>
		static private Core.Sys.KeyList _existingTables;

		/// <summary>
		/// Backing delegates for the events below. The add and remove accessors lock on this
		/// instance so concurrent subscribers do not lose each other's handlers when delegates are
		/// combined.
		/// </summary>
		private IDbUtils.AfterInsert _afterInsertHandlers;
		private IDbUtils.AfterUpdate _afterUpdateHandlers;
		private IDbUtils.AfterDelete _afterDeleteHandlers;
		private IDbUtils.AfterChange _afterChangeHandlers;
		public event IDbUtils.AfterInsert OnAfterInsert
		{
			add { lock (this) { _afterInsertHandlers += value; } }
			remove { lock (this) { _afterInsertHandlers -= value; } }
		}
		public event IDbUtils.AfterUpdate OnAfterUpdate
		{
			add { lock (this) { _afterUpdateHandlers += value; } }
			remove { lock (this) { _afterUpdateHandlers -= value; } }
		}
		public event IDbUtils.AfterDelete OnAfterDelete
		{
			add { lock (this) { _afterDeleteHandlers += value; } }
			remove { lock (this) { _afterDeleteHandlers -= value; } }
		}

		public IBlobFilesBase BlobFiles { get; set; }

		private int _iterativeDelete;
		private int _iterativeInsert;
		private int _iterativeUpdate;
		private string _bulkInsertStatement;
		private List<string> _bulkInsertValues;
		private static bool ConvertingEmptyStrings;
		private string _bcpFilename;
		private static IDynamicProgress _progressInfo;
		private static int _progressInfoStep;
		internal Dictionary<string, Dictionary<int, object>> ExistingKeysForUpdate;
		internal SysDictionary<string> UpdateDeletesDone;
		private static FileLogHandler _fileLogHandler;

		[NotNull]
		private string _simpleName = string.Empty;

		/// <summary>
		/// _layout is set first because _simpleName is read from it. FullName is composed last
		/// because ComposeTableName reads the driver, owner and database assigned just before it.
		/// When no owner is given, the database's default owner is used; with no database, the
		/// owner is null and the driver is Unknown.
		/// </summary>
		protected Table([NotNull] TableLayout layout, [CanBeNull] Database database, [CanBeNull] string tableOwner, [CanBeNull] TableManager tableManager)
		{
			this._layout = layout;
			this._database = database;
			this._tableManager = tableManager;
			_simpleName = Layout.TableName;
			_driver = database == null ? Server.DriverEnum.Unknown : database.Server.Driver;
			_tableOwner = tableOwner == null ? (database == null ? null : database.DefaultOwner) : tableOwner;
			FullName = ComposeTableName(_simpleName);
		}

		/// <summary>
		/// Copies references, not deep copies: layout, database, manager and blob files are shared
		/// with the source. Event handlers, RecycleBin, the filter level and the insert/update
		/// state are not copied, so the new table starts with the defaults for those.
		/// </summary>
		protected Table([NotNull] Table table)
		{
			this._database = table._database;
			this._tableOwner = table._tableOwner;
			this.FullName = table.FullName;
			this._layout = table._layout;
			this._blobStoragePath = table._blobStoragePath;
			this.BlobFiles = table.BlobFiles;
			this._primaryIndexColumnList = table._primaryIndexColumnList;
			this._driver = table._driver;
			this._simpleName = table._simpleName;
			this._tableManager = table._tableManager;
		}

		public abstract ITable ConstructCopy();

		[CanBeNull]
		private string ObjectCase([CanBeNull] string obj)
		{
			Server.DriverEnum Driver = this.Driver;
			switch (Driver)
			{
				case Server.DriverEnum.Oracle: return obj == null ? obj : obj.ToUpper();

				default: return obj;
			}
		}

		/// <summary>
		/// Delimit object name appropriately for use in DBMS queries, etc.
		/// </summary>
		/// <param name="name"></param>
		/// <returns>Appropriate object name</returns>
		[NotNull]
		private string ObjectName(string name)
		{
			// Wraps the cased name in the driver's start and end delimiters. If the delimiters
			// were [ and ], the name Orders would become [Orders]; with empty delimiters the name
			// comes back bare.
			string StartChar, EndChar;
			Server.GetFieldDelimiters(Driver, out StartChar, out EndChar);
			return String.Format("{0}{1}{2}", StartChar, ObjectCase(name), EndChar);
		}

		private string ConditionalOwner
		{
			get
			{
				// No owner gives an empty prefix, so the table name stands alone; otherwise the
				// prefix is the delimited owner followed by a dot.
				if (string.IsNullOrEmpty(_tableOwner))
				{
					return "";
				}
				return ObjectName(_tableOwner) + ".";
			}
		}

		[Core.Sys.CanBeNull]
		private string ComposeTableName(string name)
		{
			// File drivers get a quoted path made of the database folder, a backslash, the name
			// and the server's table extension inside single quotes. For example, folder D:\db,
			// name Orders and extension .dbf give 'D:\db\Orders.dbf'. If the database or server is
			// missing, or the style is none of the three, the result stays null. Container drivers
			// use the bare delimited name, and DBMS drivers prefix it with the owner.
			string ComponentFullName = null;
			Server.StyleEnum Style = Server.DriverStyle(this.Driver);
			switch (Style)
			{
				case Server.StyleEnum.Files:
					Database Database = this.Database;
					Server Server = this.Server;
					if (Database != null && Server != null)
					{
						ComponentFullName = "'" + Database.FullName + "\\" + name + Server.TableExtension + "'";
					}
					break;

				case Server.StyleEnum.Container:
					ComponentFullName = ObjectName(name);
					break;

				case Server.StyleEnum.DBMS:
					ComponentFullName = ConditionalOwner + ObjectName(name);
					break;
			}

			return ComponentFullName;
		}

		/// <summary>
		/// Index names exist only for DBMS drivers; file and container styles throw. DB2 delimits
		/// the name and prefixes the owner, Oracle prefixes the owner to the raw undelimited name,
		/// and other DBMS drivers delimit the name without an owner.
		/// </summary>
		private string ComposeIndexName(string name)
		{
			string ComponentFullName = null;
			Server.DriverEnum Driver = this.Driver;
			switch (Server.DriverStyle(Driver))
			{
				case Server.StyleEnum.Files:
					throw new Exception(RS.CASE_SHOULD_NOT_BE_CALLED);

				case Server.StyleEnum.Container:
					throw new Exception(RS.CASE_SHOULD_NOT_BE_CALLED);

				case Server.StyleEnum.DBMS:
					switch (Driver)
					{
						case Server.DriverEnum.DB2:
							ComponentFullName = ConditionalOwner + ObjectName(name);
							break;

						case Server.DriverEnum.Oracle:
							ComponentFullName = ConditionalOwner + name;
							break;

						default:
							ComponentFullName = ObjectName(name);
							break;
					}
					break;
			}

			return ComponentFullName;
		}

		#region Member updaters

		public TableManager Manager { get { return _tableManager; } set { _tableManager = value; } }

		/// <summary>
		/// Reports whether a BlobFiles handler is attached, not whether BlobStoragePath has been
		/// set.
		/// </summary>
		public bool HasBlobStoragePath
		{
			get
			{
				return null != this.BlobFiles;
			}
		}

		public string BlobStoragePath
		{
			get { return _blobStoragePath; }
			set { _blobStoragePath = value; }
		}

		#endregion

		#region Readers

		[NotNull]
		public TableLayout Layout { get { return _layout; } }

		[NotNull]
		public string GetName(NameStyleEnum style) { return Server.GetName(_simpleName, style); }

		[CanBeNull]
		public string FullName { get; private set; }

		[CanBeNull]
		public Database Database
		{
			// The manager's database wins whenever the manager has one, so the database passed to
			// the constructor is only a fallback.
			get
			{
				if ((Manager == null) || (Manager.Database == null))
				{
					return _database;
				}
				else
				{
					return Manager.Database;
				}
			}
		}

		public IDatabase IDatabase { get { return Database; } }

		[CanBeNull]
		public Server Server
		{
			// Uses the same precedence as Database and also falls back when the manager's database
			// has no server. Returns null when neither source can supply one.
			get
			{
				if ((Manager == null) || (Manager.Database == null) || (Manager.Database.Server == null))
				{
					if (_database == null)
					{
						return null;
					}
					else
					{
						return _database.Server;
					}
				}
				else
				{
					return Manager.Database.Server;
				}
			}
		}

		public Server.DriverEnum Driver
		{
			// A live server's driver takes precedence. The cached _driver covers the case of no
			// server, or a server whose driver is Unknown.
			get
			{
				Server Server = this.Server;
				if ((Server == null) || (Server.Driver == Server.DriverEnum.Unknown))
				{
					return _driver;
				}
				else
				{
					return Server.Driver;
				}
			}
		}

		/// <summary>
		/// Joins the database identity and FullName with a dot. Requires a resolvable Database.
		/// </summary>
		public string Identity { get { return Database.Identity + "." + FullName; } }
		public string FullIdentity { get { return Database.FullIdentity + "." + FullName; } }

		public IRecycleBin RecycleBin { get; set; }

		private FilterLevelEnum _filterLevel = FilterLevelEnum.fileAll;
		public FilterLevelEnum FilterLevel
		{
			get { return _filterLevel; }
			set { _filterLevel = value; }
		}

		/// <summary>
		/// Each test requires every bit of the named flag to be present in filterLevel. A composite
		/// flag such as fileAll therefore matches only when all of its bits are set.
		/// </summary>
		public static bool FilterIncludesInstance(FilterLevelEnum filterLevel)
		{
			return (((int)(filterLevel) & (int)FilterLevelEnum.fileInstance) == (int)FilterLevelEnum.fileInstance);
		}

		public static bool FilterIncludesProfile(FilterLevelEnum filterLevel)
		{
			return (((int)(filterLevel) & (int)FilterLevelEnum.fileProfile) == (int)FilterLevelEnum.fileProfile);
		}

		public static bool FilterIncludesType(FilterLevelEnum filterLevel)
		{
			return (((int)(filterLevel) & (int)FilterLevelEnum.fileType) == (int)FilterLevelEnum.fileType);
		}

		public static bool FilterIncludesAll(FilterLevelEnum filterLevel)
		{
			return (((int)(filterLevel) & (int)FilterLevelEnum.fileAll) == (int)FilterLevelEnum.fileAll);
		}

		public string GetColumnName(int columnIndex, NameStyleEnum style)
		{
			return Layout.Columns[columnIndex].GetName(style);
		}

		/// <summary>
		/// Looks the value up by the column's ColumnName-style name. A null name is replaced by
		/// "&lt;null&gt;" so the DataRow indexer always receives a string.
		/// </summary>
		public object GetColumnValue([NotNull] DataRow row, int columnIndex)
		{
			return row[GetColumnName(columnIndex, NameStyleEnum.ColumnName) ?? "<null>"];
		}

		public void SetColumnValue([NotNull] DataRow row, int columnIndex, object value)
		{
			row[GetColumnName(columnIndex, NameStyleEnum.ColumnName) ?? "<null>"] = value;
		}

		/// <summary>
		/// Builds the identity index list used to select every column; for example, three layout
		/// columns give {0,1,2}.
		/// </summary>
		protected int[] GetAllColumns()
		{
			int[] result = new int[Layout.Columns.Length];
			for (int i = 0; i < Layout.Columns.Length; ++i)
			{
				result[i] = i;
			}
			return result;
		}

		[NotNull]
		public WhereConditions GetFilterConditions()
		{
			return GetFilterConditions(FilterLevel);
		}

		[NotNull]
		public virtual WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
		{
			return new WhereConditions();
		}

		/// <summary>
		/// Adds nothing when the level excludes types or when types is null. A single type becomes
		/// one condition on column col holding the converted value. Several types are each
		/// converted by function and combined into an InList condition, and an empty array also
		/// takes that path, giving an InList with no values.
		/// </summary>
		protected static void AddTypesToWhere<T>(FilterLevelEnum filterLevel, int col, [CanBeNull] T[] types, [NotNull] TypeToStringHandler<T> function, [NotNull] WhereConditions where)
		{
			if (!FilterIncludesType(filterLevel))
			{
				return;
			}
			if (types == null)
			{
				return;
			}
			if (types.Length == 1)
			{
				where.And(new WhereCondition(col, function(types[0])));
				return;
			}
			List<string> Matches = new List<string>();
			foreach (T type in types)
			{
				Matches.Add(function(type));
			}
			where.And(new WhereCondition(col, WhereCondition.CompareTypeEnum.InList, Matches.ToArray()));
		}

		/// <summary>
		/// Appends the delimited alias after FullName, separated by a space, when an alias is
		/// given. A null or empty alias yields FullName alone.
		/// </summary>
		private string TableAsAlias([CanBeNull] string tableAlias)
		{
			if (!string.IsNullOrEmpty(tableAlias)) // not null and not empty
			{
				return (this.FullName + " " + this.ObjectName(tableAlias));
			}
			else
			{
				return this.FullName;
			}
		}

		[CanBeNull]
		private static string EscapeLiteral([CanBeNull] string value)
		{
			// Doubles single quotes so the value can sit inside a quoted SQL literal; for example,
			// it's becomes it''s. Null stays null.
			return value == null ? null : value.Replace("'", "''");
		}
		#endregion

		/// <summary>
		/// Determine whether the base table already exists; for files, indices aren't considered
		/// </summary>
		/// <returns>True if it exists</returns>
		public bool Exists()
		{
			// Stays false unless a branch below proves the table exists, including when there is
			// no database.
			bool result = false;
			Database Database = this.Database;
			if (Database == null)
			{
				return false;
			}
			Server Server = Database.Server;
			Server.DriverEnum Driver = Server.Driver;
			switch (Server.DriverStyle(Driver))
			{
				case Server.StyleEnum.Files:
					// File drivers only check for the file built from the folder, the platform
					// separator, the server-style name and the extension; indexes are not
					// considered.
					string ExistencePath = string.Format("{0}{1}{2}{3}", Database.FullName, Path.DirectorySeparatorChar, GetName(NameStyleEnum.ServerName), Server.TableExtension);
					FileInfo FileInfo = new FileInfo(ExistencePath);
					result = FileInfo.Exists;
					break;

				case Server.StyleEnum.Container:
					{
						// Container drivers probe by counting rows. Any non-null scalar means the
						// table answered, so even an empty table counts as existing. A missing
						// table surfaces as an XDbException, which is swallowed and logged only
						// when its SQLState is not 42S02.
						StringBuilder ContainerSelectBuffer = new StringBuilder(64);
						ContainerSelectBuffer.AppendFormat("select count(1) from {0}", GetName(NameStyleEnum.ContainerName));
						try
						{
							object ContainerObject = Database.ExecuteScalar(ContainerSelectBuffer.ToString());
							if (ContainerObject != null)
							{
								result = true;
							}
						}
						catch (XDbException e)
						{
							// Looking for the table but not finding it shouldn't throw error
							// ... but make it only an explicit debug log item.
							if (e.SQLState != "42S02") // SQLState never exists for SQLite, but includes the error text to that effect
							{
								DBLogFile.Log(e.Message);
							}
						}
						break;
					}

				case Server.StyleEnum.DBMS:
					{
						StringBuilder DbmsSelectBuffer = new StringBuilder(64);
						switch (Driver)
						{
							case Server.DriverEnum.DB2:
								{
									// The owner defaults to the server user and is upper-cased
									// only when the driver uses no identifier delimiters. In
									// foreach mode the query lists every table for that owner
									// instead of counting one name.
									string Owner = !string.IsNullOrEmpty(_tableOwner) ? _tableOwner : Database.Server.User;
									string StartChar, EndChar;
									Core.Db.Database.Server.GetFieldDelimiters(Driver, out StartChar, out EndChar);
									if (StartChar.Length == 0)
									{
										Owner = Owner.ToUpper();
									}
									if (_foreach > 0)
									{
										DbmsSelectBuffer.AppendFormat("select name as name from sysibm.systables where type = 'T' and creator = '{0}'", EscapeLiteral(Owner));
									}
									else
									{
										DbmsSelectBuffer.AppendFormat("select count(1) from sysibm.systables where type = 'T' and name = '{0}' and creator = '{1}'", EscapeLiteral(GetName(NameStyleEnum.ContainerName).ToUpper()), EscapeLiteral(Owner));
									}
									break;
								}

							// In foreach mode this lists all user tables, limited to the
							// database's default owner schema when one is set. Otherwise it checks
							// the composed FullName through object_id.
							case Server.DriverEnum.SQLServer:
								if (_foreach > 0)
								{
									DbmsSelectBuffer.AppendFormat("select name as name from dbo.sysobjects where (objectproperty(id, 'IsUserTable') = 1)");
									if (!string.IsNullOrEmpty(Database.DefaultOwner)) // not null and not empty
									{
										DbmsSelectBuffer.AppendFormat(" and (uid = schema_id('{0}'))", EscapeLiteral(Database.DefaultOwner));
									}
								}
								else
								{
									DbmsSelectBuffer.AppendFormat("select count(1) from dbo.sysobjects where (id = object_id('{0}')) and (objectproperty(id, 'IsUserTable') = 1)", EscapeLiteral(FullName));
								}
								break;

							case Server.DriverEnum.SQLite:
								if (_foreach > 0)
								{
									// sqlite_sequence is left out because it is SQLite's internal
									// autoincrement bookkeeping table, not a user table.
									DbmsSelectBuffer.AppendFormat("select name as name from sqlite_master where type = 'table' and name != 'sqlite_sequence'");
								}
								else
								{
									DbmsSelectBuffer.AppendFormat("select count(1) from sqlite_master where name = '{0}' and type = 'table'", EscapeLiteral(GetName(NameStyleEnum.ContainerName)));
								}
								break;

							case Server.DriverEnum.Oracle:
								if (_foreach > 0)
								{
									// Table and owner names go through ObjectCase, which
									// upper-cases them for Oracle's dictionary. dropped='NO'
									// leaves out tables that sit dropped in the recycle bin.
									DbmsSelectBuffer.AppendFormat("select table_name as name from all_tables where dropped='NO'");
									if (!string.IsNullOrEmpty(_tableOwner)) // not null and not empty
									{
										DbmsSelectBuffer.AppendFormat(" and owner='{0}'", EscapeLiteral(ObjectCase(_tableOwner)));
									}
								}
								else
								{
									DbmsSelectBuffer.AppendFormat("select count(1) from all_tables where table_name='{0}'", EscapeLiteral(ObjectCase(GetName(NameStyleEnum.ContainerName))));
									if (!string.IsNullOrEmpty(_tableOwner)) // not null and not empty
									{
										DbmsSelectBuffer.AppendFormat(" and owner='{0}'", EscapeLiteral(ObjectCase(_tableOwner)));
									}
								}
								break;
						}

						try
						{
							// The first Exists call inside a foreach block fills _existingTables
							// with every listed name, lower-cased and without duplicates. Later
							// calls from any table only look up their own DisplayName-style name,
							// also lower-cased, without running another query.
							if (_foreach > 0)
							{
								if (_existingTables == null)
								{
									DataSet DataSet = new DataSet();
									FillDataSet(DataSet, "Exists", null, DbmsSelectBuffer.ToString());
									DataRowCollection Rows = DataSet.Tables[0].Rows;
									_existingTables = new KeyList();
									foreach (DataRow Row in Rows)
									{
										string tableName = ((string)Row["name"]).ToLower();
										if (!((SysSortedList<string>)_existingTables).Contains(tableName))
											_existingTables.Add(tableName);
									}
								}

								result = ((SysSortedList<string>)_existingTables).Contains(GetName(NameStyleEnum.DisplayName).ToLower());
							}
							else
							{
								// Outside foreach mode, a count of zero or a null scalar means the
								// table is absent. Database errors are logged and leave the result
								// false.
								object ExecuteScalarObject = Database.ExecuteScalar(DbmsSelectBuffer.ToString());
								if (ExecuteScalarObject != null)
								{
									result = (Convert.ToInt32(ExecuteScalarObject) != 0);
								}
							}
						}
						catch (XDbException E)
						{
							DBLogFile.Log(E.Message);
						}
						break;
					}
			}

			return result;
		}

		/// <summary>
		/// Counts under this table's own filter level.
		/// </summary>
		public int Count(int atMost)
		{
			return Count(GetFilterConditions(), atMost);
		}

		/// <summary>
		/// Returns -1 when there is no database or server, or when the query fails. Any atMost
		/// other than 1 runs a full count, with the where clause appended to SQLCountStatement, and
		/// ignores the cap.
		/// </summary>
		public int Count(WhereConditions where, int atMost)
		{
			Database Database = this.Database;
			Server Server = this.Server;
			if ((Database == null) || (Server == null))
			{
				return -1;
			}
			int ruleCount = -1;
			using (XConnection conn = Database.NewConnection())
			{
				using (XCommand cmd = Server.CreateCommand(conn, ""))
				{
					try
					{
						// Every branch aliases the inner table as a so that the where clause
						// generated with that alias binds to it. The outer select of the constant
						// 1 exists only to apply each driver's row-limit syntax, and ruleCount
						// takes whatever Server.FillDataSet returns.
						if (atMost == 1)
						{
							StringBuilder query = new StringBuilder();
							switch (Driver)
							{
								case Core.Db.Database.Server.DriverEnum.DB2:
									{
										string whereClause = SQLWhereClause(where, cmd.Parameters, "a");
										// The suffix chooses row or rows; with atMost fixed at 1
										// on this path it is always row.
										query.AppendFormat("select 1 from {0} where exists (select * from {1} {2}) fetch first {3} row{4} only", FullName, this.TableAsAlias("a"), whereClause, atMost, atMost > 1 ? "s" : "");
										break;
									}

								case Core.Db.Database.Server.DriverEnum.Oracle:
									{
										string whereClause = SQLWhereClause(where, cmd.Parameters, "a");
										query.AppendFormat("select 1 from {0} where exists (select * from {1} {2}) and rownum <= {3}", FullName, this.TableAsAlias("a"), whereClause, atMost);
										break;
									}

								case Core.Db.Database.Server.DriverEnum.SQLite:
									{
										string whereClause = SQLWhereClause(where, cmd.Parameters, "a");
										query.AppendFormat("select 1 from {0} where exists (select * from {1} {2}) limit {3}", FullName, this.TableAsAlias("a"), whereClause, atMost);
										break;
									}

								default:
									{
										string whereClause = SQLWhereClause(where, cmd.Parameters, "a");
										query.AppendFormat("select top {0} 1 from {1} where exists (select * from {2} {3})", atMost, FullName, this.TableAsAlias("a"), whereClause);
										break;
									}
							}
							cmd.CommandText = query.ToString();
							DataSet DataSet;
							try
							{
								DataSet = new DataSet();
								ruleCount = Server.FillDataSet(cmd, DataSet);
							}
							catch (XDbException)
							{
								ruleCount = -1;
							}
						}
						else
						{
							try
							{
								// This path opens the connection explicitly and closes it in
								// finally, even when the scalar throws. A failed scalar leaves
								// ruleCount at -1.
								Server.OpenConnection(conn);
								string countString = SQLCountStatement();
								string whereString = SQLWhereClause(where, cmd.Parameters, null);
								cmd.CommandText = countString + whereString;
								object ExecuteScalarObject = null;
								try
								{
									ExecuteScalarObject = Server.ExecuteScalar(cmd);
								}
								catch (XDbException)
								{
									ruleCount = -1;
								}
								if (ExecuteScalarObject != null)
								{
									ruleCount = Convert.ToInt32(ExecuteScalarObject);
								}
							}
							finally
							{
								Server.CloseConnection(conn);
							}
						}
					}
					finally
					{
						// Parameters added by SQLWhereClause are cleared on every exit path.
						cmd.Parameters.Clear();
					}
				}
			}
			return ruleCount;
		}

		/// <summary>
		/// DLL builds skip the check and report true. Otherwise the table must exist, and a one-row
		/// select of every layout column must return matching names.
		/// </summary>
		public bool CheckLayout()
		{
			if ( BuildType.Product == BuildProductEnum.DLL )
			{
				return true;
			}
			bool consistent = false;
			if (this.Exists())
			{
				consistent = this.HasColumns(Layout.Columns);
			}
			return consistent;
		}

		private bool HasColumns([NotNull] IEnumerable<Column> columns)
		{
			// Each requested column is located in Layout.Columns using ==. A column missing from
			// the layout returns false before any query runs.
			List<int> columnIndices = new List<int>();
			foreach ( Column column in columns )
			{
				int index = -1;
				for ( int i = 0; i < Layout.Columns.Length; ++i )
				{
					if ( Layout.Columns[ i ] == column )
					{
						index = i;
						break;
					}
				}
				if ( index == -1 )
				{
					return false;
				}
				columnIndices.Add( index );
			}
			bool hasColumns = false;
			Database Database = this.Database;
			Server Server = this.Server;
			if ((Database == null) || (Server == null))
			{
				return false;
			}
			using (XConnection Connection = Database.NewConnection())
			{
				using (XCommand Command = Server.CreateCommand(Connection, ""))
				{
					// Builds a top-1 select of just these columns, so the returned columns are
					// expected in request order and position i is compared with columnIndices[i].
					Command.CommandText = SQLSelectTopX(1, columnIndices.ToArray(), null, null, Command.Parameters);
					try
					{
						try
						{
							DataSet DataSet = new DataSet(GetName(NameStyleEnum.ColumnName) + "_DataSet");
							Database.FillDataSet(DataSet, GetName(NameStyleEnum.ColumnName), (IList<Column>)null, Command, true);
							hasColumns = true;
							DataColumnCollection DataColumns = DataSet.Tables[GetName(NameStyleEnum.ColumnName)].Columns;
							for (int i = 0; i < columnIndices.Count; ++i)
							{
								Column TableColumn = Layout.Columns[columnIndices[i]];
								DataColumn DataColumn = DataColumns[i];
								// Names are compared case-insensitively, so a layout name OrderId
								// matches a returned ORDERID. The first mismatch, or any database
								// error, makes the answer false.
								if (string.Compare(TableColumn.GetName(NameStyleEnum.ColumnName), DataColumn.ColumnName, true) != 0)
								{
									hasColumns = false;
									break;
								}
							}
						}
						catch (XDbException)
						{
							hasColumns = false;
						}
					}
					finally
					{
						Command.Parameters.Clear();
					}
				}
			}

			return hasColumns;
		}

		/// <summary>
		/// Uses the database's notion of now when a database is attached, otherwise the local
		/// machine clock.
		/// </summary>
		public DateTime CurrentDateTime()
		{
			Database Database = this.Database;
			if (Database != null)
			{
				return Database.CurrentDateTime();
			}
			return DateTime.Now;
		}

		/// <summary>
		/// Each call must be paired with EndForeach. Nesting is counted, and only the outermost
		/// EndForeach drops the cached table list, so the next batch reads fresh names.
		/// </summary>
		public static void BeginForeach()
		{
			++_foreach;
		}

		public static void EndForeach()
		{
			--_foreach;
			if (_foreach == 0)
				_existingTables = null;
		}
	}
}
