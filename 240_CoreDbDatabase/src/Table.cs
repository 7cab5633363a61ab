/*
 * Binds a table layout to a database and server, and builds driver-specific quoted names for the
 * table, its owner and its indexes. The table name is built once in the constructor: ObjectCase
 * sets the letter case, ObjectName adds delimiters, and ComposeTableName qualifies the result to
 * give FullName. Database, Server and Driver prefer the Manager's database over the one passed in.
 * Exists, Count, CheckLayout, Create, Drop and FixNotNull build SQL from those names and run it. A
 * static nesting counter and table-name cache, shared by every Table, let Exists answer from one
 * catalog query between BeginForeach and EndForeach. Per-instance Begin/End counters hold back
 * cache resets and after-change callbacks until the outermost End call.
 */
using Core.Data.Res;
using NoRes = Core.Sys.NoRes;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Sys;
using Jalterel.Core.Collections;
using KeyList = Jalterel.Core.Collections.KeyList;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Security.Permissions;
using System.Text;
using System.Xml.Serialization;

namespace Core.Db.Database
{
    [Serializable]
    public abstract partial class Table : ITable
    {
        /// <summary>
        /// Fallback database, used by Database and Server only when the Manager has no database of
        /// its own.
        /// </summary>
        private Database _database;
        /// <summary>
        /// Owner or schema prefix. Null or empty makes ConditionalOwner empty and drops the owner
        /// filter from the Oracle and PostgreSQL existence queries. DB2 then uses the server user
        /// instead.
        /// </summary>
        private String _tableOwner;
        [NoRes.NotNull]
        private String _simpleName = String.Empty;
        [NoRes.NotNull]
        private TableLayout _layout;
        [NoRes.CanBeNull]
        public String FullName { get; private set; }
        /// <summary>
        /// Starts at All. The parameterless GetFilterConditions reads it, and so does Count(int)
        /// through that method.
        /// </summary>
        private FilterLevelEnum _filterLevel = FilterLevelEnum.All;
        private Boolean WantExceptions;
        public DriverEnum _driver;
        /// <summary>
        /// Builds the table from its layout; the owner passed in overrides the database's default
        /// owner, and a null database leaves the driver as DriverEnum.Unknown and the owner null.
        /// </summary>
        protected Table([NoRes.NotNull] TableLayout layout, [NoRes.CanBeNull] Database database, [NoRes.CanBeNull] String tableOwner)
        {
            _layout = layout;
            _database = database;
            _simpleName = Layout.TableName;
            // Captured once here so Driver still has a value later if Server becomes null or
            // reports DriverEnum.Unknown.
            _driver = database == null ? DriverEnum.Unknown : database.Server.Driver;
            _tableOwner = tableOwner != null ? tableOwner : (database != null ? database.DefaultOwner : null);
            // FullName is composed once here from the current Driver and owner, and the shown code
            // never recomputes it.
            FullName = ComposeTableName(_simpleName);
        }
        /// <summary>
        /// Copies the name, location, blob and driver state by reference. FilterLevel is not
        /// copied, so the copy starts at All. The iterative counters start at zero and the
        /// callbacks are unset.
        /// </summary>
        protected Table([NoRes.NotNull] Table table)
        {
            _database = table._database;
            _tableOwner = table._tableOwner;
            FullName = table.FullName;
            _layout = table._layout;
            _blobStoragePath = table._blobStoragePath;
            BlobFiles = table.BlobFiles;
            _driver = table._driver;
            _simpleName = table._simpleName;
        }

        public abstract ITable ConstructCopy();
        /// <summary>
        /// Consulted first by Database and Server, so a manager that has a database overrides the
        /// one given to the constructor.
        /// </summary>
        public abstract TableManager Manager { get; }
        [NoRes.CanBeNull]
        private String ObjectCase([NoRes.CanBeNull] String obj)
        {
            switch (Driver)
            {
                case DriverEnum.Oracle:
                    return obj != null ? obj.ToUpper() : obj;
                case DriverEnum.PostgreSQL:
                    return obj != null ? obj.ToLower() : obj;
                default:
                    return obj;
            }
        }
        [NoRes.NotNull]
        private String ObjectName(String name)
        {
            Server.GetFieldDelimiters(Driver, out String startDelimiter, out String endDelimiter);
            return String.Format("{0}{1}{2}", startDelimiter, ObjectCase(name), endDelimiter);
        }
        /// <summary>
        /// Empty when there is no owner; otherwise the delimited, cased owner followed by a dot,
        /// ready to prefix a table or index name.
        /// </summary>
        private String ConditionalOwner =>
            String.IsNullOrEmpty(_tableOwner) ? "" : ObjectName(_tableOwner) + ".";
        [NoRes.CanBeNull]
        private String ComposeTableName(String name)
        {
            String result = null;
            switch (Settings.DriverStyle(Driver))
            {
                case ServerStyle.Files:
                    {
                        Database database = Database;
                        Server server = Server;
                        if (database == null || server == null)
                            break;
                        result = "'" + database.FullName + "\\" + name + server.TableExtension + "'";
                    }
                    break;
                case ServerStyle.Container:
                    result = ObjectName(name);
                    break;
                case ServerStyle.DBMS:
                    result = ConditionalOwner + ObjectName(name);
                    break;
            }
            return result;
        }
        /// <summary>
        /// Valid only for DBMS-style drivers; Files and Container throw. DB2 qualifies with the
        /// owner and delimits the name. Oracle qualifies with the owner but leaves the index name
        /// uncased and undelimited. PostgreSQL and all other drivers delimit the name without an
        /// owner.
        /// </summary>
        private String ComposeIndexName(String name)
        {
            String result = null;
            switch (Settings.DriverStyle(Driver))
            {
                case ServerStyle.Files:
                    throw new Exception(RS.CASE_SHOULD_NOT_BE_CALLED);
                case ServerStyle.Container:
                    throw new Exception(RS.CASE_SHOULD_NOT_BE_CALLED);
                case ServerStyle.DBMS:
                    {
                        switch (Driver)
                        {
                            case DriverEnum.DB2:
                                result = ConditionalOwner + ObjectName(name);
                                break;
                            case DriverEnum.Oracle:
                                result = ConditionalOwner + name;
                                break;
                            case DriverEnum.PostgreSQL:
                                result = ObjectName(name);
                                break;
                            default:
                                result = ObjectName(name);
                                break;
                        }
                    }
                    break;
            }
            return result;
        }

        public IBlobFilesBase BlobFiles { get; set; }
        /// <summary>
        /// True whenever a BlobFiles handler is attached, whatever BlobStoragePath holds.
        /// </summary>
        public bool HasBlobStoragePath => BlobFiles != null;
        public String _blobStoragePath;
        public String BlobStoragePath { get => _blobStoragePath; set => _blobStoragePath = value; }
        public bool _dontNullOutFileSystemBlobColumn;
        [NoRes.CanBeNull]
        private XConnection PreWriteConnection { get; set; }
        [NoRes.NotNull]
        public TableLayout Layout => _layout;

        [NoRes.NotNull]
        public String GetName(Core.Interface.IDatabase.NameStyleEnum style) => Server.GetName(_simpleName, style);
        [NoRes.CanBeNull]
        public Database Database
        {
            get
            {
                if (Manager != null && Manager.Database != null)
                    return Manager.Database;
                return _database;
            }
        }
        [NoRes.CanBeNull]
        public Server Server
        {
            get
            {
                if (Manager != null && Manager.Database != null && Manager.Database.Server != null)
                    return Manager.Database.Server;
                return (_database != null) ? _database.Server : null;
            }
        }
        public DriverEnum Driver
        {
            get
            {
                Server server = Server;
                // Falls back to the captured driver when there is no server or the server reports
                // DriverEnum.Unknown.
                return (server != null) ? (server.Driver != DriverEnum.Unknown ? server.Driver : _driver) : _driver;
            }
        }
        /// <summary>
        /// Both identity strings dereference Database, so they require a database and append the
        /// composed FullName, owner and delimiters included.
        /// </summary>
        public String Identity => Database.Identity + "." + FullName;
        public String FullIdentity => Database.FullIdentity + "." + FullName;
        public IRecycleBin RecycleBin { get; set; }

        public FilterLevelEnum FilterLevel
        {
            get { return _filterLevel; }
            set
            {
                _filterLevel = value;
            }
        }

        /// <summary>
        /// Each FilterIncludes test is a bit-flag check: true only when every bit of the tested
        /// flag is set in filterLevel. FilterIncludesAll therefore needs all of All's bits, not
        /// just one of them.
        /// </summary>
        public static bool FilterIncludesInstance(FilterLevelEnum filterLevel) => ((int)filterLevel & (int)FilterLevelEnum.Instance) == (int)FilterLevelEnum.Instance;

        public static bool FilterIncludesProfile(FilterLevelEnum filterLevel) => ((int)filterLevel & (int)FilterLevelEnum.Profile) == (int)FilterLevelEnum.Profile;

        public static bool FilterIncludesUser(FilterLevelEnum filterLevel) => ((int)filterLevel & (int)FilterLevelEnum.User) == (int)FilterLevelEnum.User;

        public static bool FilterIncludesType(FilterLevelEnum filterLevel) => ((int)filterLevel & (int)FilterLevelEnum.Type) == (int)FilterLevelEnum.Type;

        public static bool FilterIncludesAll(FilterLevelEnum filterLevel) => ((int)filterLevel & (int)FilterLevelEnum.All) == (int)FilterLevelEnum.All;

        /// <summary>
        /// Column.SplitAorB decides whether the index stands for a pair of layout columns. If it
        /// does, the pair's combined name from ColumnNameAorB goes through Server.GetName.
        /// Otherwise the single column formats its own name in the requested style.
        /// </summary>
        public String GetColumnName(int columnIndex, Core.Interface.IDatabase.NameStyleEnum style)
        {
            if (Column.SplitAorB(columnIndex, out int columnAIndex, out int columnBIndex))
                return Server.GetName(ColumnNameAorB(Layout.Columns[columnAIndex], Layout.Columns[columnBIndex]), style);
            else
                return Layout.Columns[columnIndex].GetName(style);
        }

        /// <summary>
        /// Looks the value up by database-style column name. A null name falls back to the literal
        /// key "&lt;null&gt;", and the DataRow indexer throws if the row has no such column.
        /// SetColumnValue uses the same lookup.
        /// </summary>
        public object GetColumnValue([NoRes.NotNull] DataRow row, int columnIndex)
        {
            return row[GetColumnName(columnIndex, Core.Interface.IDatabase.NameStyleEnum.Database) ?? "<null>"];
        }
        public void SetColumnValue([NoRes.NotNull] DataRow row, int columnIndex, object value)
        {
            row[GetColumnName(columnIndex, Core.Interface.IDatabase.NameStyleEnum.Database) ?? "<null>"] = value;
        }
        /// <summary>
        /// Returns every layout column index in order; for three columns the result is {0, 1, 2}.
        /// </summary>
        protected int[] GetAllColumns()
        {
            int[] columns = new int[Layout.Columns.Length];
            for (int i = 0; i < Layout.Columns.Length; i++)
                columns[i] = i;
            return columns;
        }

        [NoRes.NotNull]
        public WhereConditions GetFilterConditions()
        {
            return GetFilterConditions(FilterLevel);
        }

        [NoRes.NotNull]
        public virtual WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
        {
            WhereConditions where = new WhereConditions();
            return where;
        }

        /// <summary>
        /// Does nothing unless the Type bit is set in filterLevel and types is non-null. Each type
        /// is turned into a string by function and added to where on column col, as described for
        /// AddListToWhereConditionsCheckEmpty.
        /// </summary>
        protected static void AddTypesToWhere<T>(FilterLevelEnum filterLevel, int col, [NoRes.CanBeNull] T[] types, [NoRes.NotNull] IDbUtils.TypeToStringHandler<T> function, [NoRes.NotNull] WhereConditions where)
        {
            if (!FilterIncludesType(filterLevel))
                return;
            if (types == null)
                return;
            List<String> toStrings = new List<string>();
            foreach (T type in types)
                toStrings.Add(function(type));
            AddListToWhereConditionsCheckEmpty(ref where, col, toStrings);
        }

        /// <summary>
        /// A null list adds nothing and returns false. One item adds an equality condition; two or
        /// more add an InList condition; either way it returns false. An empty list still adds an
        /// InList with no values and is the only case that returns true. The caller's where is
        /// created when null, which is why it is passed by ref.
        /// </summary>
        protected static bool AddListToWhereConditionsCheckEmpty<T>(ref WhereConditions where, int columnIndex, List<T> list)
        {
            if (list != null)
            {
                if (list.Count == 1)
                {
                    if (where == null)
                        where = new WhereConditions();
                    where.And(new WhereCondition(columnIndex, list[0]));
                }
                else
                {
                    if (where == null)
                        where = new WhereConditions();
                    where.And(new WhereCondition(columnIndex, WhereCondition.CompareTypeEnum.InList, list.ToArray()));
                    if (list.Count == 0)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Appends the delimited alias after FullName with a space, or returns FullName alone when
        /// there is no alias.
        /// </summary>
        private String TableAsAlias([NoRes.CanBeNull] String tableAlias)
        {
            if (!String.IsNullOrEmpty(tableAlias))
                return FullName + " " + ObjectName(tableAlias);
            return FullName;
        }

        /// <summary>
        /// Returns false, without throwing, when there is no database, for a style or driver with
        /// no case below, and when a database error is caught. Errors are written to the log.
        /// </summary>
        public bool Exists()
        {
            bool exists = false;
            Database database = Database;
            if (database == null)
                return false;
            Server server = database.Server;
            DriverEnum driver = server.Driver;
            switch (Settings.DriverStyle(driver))
            {
                case ServerStyle.Files:
                    {
                        // Files style checks for a file named after the database path, the table
                        // name and the server's table extension.
                        FileInfo fileInfo = new FileInfo($"{database.FullName}{Path.DirectorySeparatorChar}{GetName(Core.Interface.IDatabase.NameStyleEnum.Database)}{server.TableExtension}");
                        exists = fileInfo.Exists;
                    }
                    break;
                case ServerStyle.Container:
                    {
                        StringBuilder sql = new StringBuilder(64);
                        sql.AppendFormat("select count(1) from {0}", GetName(Core.Interface.IDatabase.NameStyleEnum.Database));
                        // Any non-null scalar from select count(1) counts as present. An error
                        // with SQLState 42S02, the state Drop treats as a missing table, leaves
                        // false and is not logged. Any other error is logged.
                        try
                        {
                            if (database.ExecuteScalar(sql.ToString(), false) != null)
                                exists = true;
                        }
                        catch (XDbException e)
                        {
                            if (e.SQLState != "42S02")
                                DBLogFile.Log(e.Message);
                        }
                    }
                    break;
                case ServerStyle.DBMS:
                    {
                        StringBuilder sql = new StringBuilder(64);
                        switch (driver)
                        {
                            case DriverEnum.DB2:
                                {
                                    // The owner falls back to the server user. It is upper-cased
                                    // when the driver has no start delimiter, to match the
                                    // upper-cased table name compared in the single-table query.
                                    String ownerLiteral = !String.IsNullOrEmpty(_tableOwner) ? _tableOwner : database.Server.User;
                                    Server.GetFieldDelimiters(driver, out String sdO, out String edO);
                                    if (sdO.Length == 0)
                                        ownerLiteral = ownerLiteral.ToUpper();
                                    // Inside a BeginForeach scope, each driver builds a query that
                                    // lists all table names under the column alias "name" for the
                                    // cache below. Outside a scope it builds a count query for
                                    // this one table.
                                    if (_foreach > 0)
                                        sql.AppendFormat("select name as name from sysibm.systables where type = 'T' and creator = '{0}'", ownerLiteral);
                                    else
                                        sql.AppendFormat("select count(1) from sysibm.systables where type = 'T' and name = '{0}' and creator = '{1}'", GetName(Core.Interface.IDatabase.NameStyleEnum.Database).ToUpper(), ownerLiteral);
                                }
                                break;
                            case DriverEnum.SQLServer:
                                {
                                    if (_foreach > 0)
                                    {
                                        // Lists user tables, narrowed to the database's default
                                        // owner's schema when one is set. The single-table form
                                        // resolves the owner-qualified, delimited FullName through
                                        // object_id.
                                        sql.AppendFormat("select name as name from dbo.sysobjects where (objectproperty(id, 'IsUserTable') = 1)");
                                        if (!String.IsNullOrEmpty(database.DefaultOwner))
                                            sql.AppendFormat(" and (uid = schema_id('{0}'))", database.DefaultOwner);
                                    }
                                    else
                                        sql.AppendFormat("select count(1) from dbo.sysobjects where (id = object_id('{0}')) and (objectproperty(id, 'IsUserTable') = 1)",
                                            FullName);
                                }
                                break;
                            case DriverEnum.SQLite:
                                {
                                    // Leaves out sqlite_sequence so that the internal table never
                                    // enters the cache.
                                    if (_foreach > 0)
                                        sql.AppendFormat("select name as name from sqlite_master where type = 'table' and name != 'sqlite_sequence'");
                                    else
                                        sql.AppendFormat("select count(1) from sqlite_master where name = '{0}' and type = 'table'", GetName(Core.Interface.IDatabase.NameStyleEnum.Database));
                                }
                                break;
                            case DriverEnum.Oracle:
                                {
                                    if (_foreach > 0)
                                    {
                                        // Keeps rows whose dropped column is 'NO', and narrows to
                                        // the upper-cased owner when one is set.
                                        sql.AppendFormat("select table_name as name from all_tables where dropped='NO'");
                                        if (!String.IsNullOrEmpty(_tableOwner))
                                            sql.AppendFormat(" and owner='{0}'", ObjectCase(_tableOwner));
                                    }
                                    else
                                    {
                                        sql.AppendFormat("select count(1) from all_tables where table_name='{0}'", ObjectCase(GetName(Core.Interface.IDatabase.NameStyleEnum.Database)));
                                        if (!String.IsNullOrEmpty(_tableOwner))
                                            sql.AppendFormat(" and owner='{0}'", ObjectCase(_tableOwner));
                                    }
                                }
                                break;
                            case DriverEnum.PostgreSQL:
                                {
                                    if (_foreach > 0)
                                    {
                                        sql.AppendFormat("select table_name as name from information_schema.tables");
                                        if (!String.IsNullOrEmpty(_tableOwner))
                                            sql.AppendFormat(" where table_schema='{0}'", ObjectCase(_tableOwner));
                                    }
                                    else
                                    {
                                        sql.AppendFormat("select count(1) from information_schema.tables where table_name='{0}'", ObjectCase(GetName(Core.Interface.IDatabase.NameStyleEnum.Database)));
                                        if (!String.IsNullOrEmpty(_tableOwner))
                                            sql.AppendFormat(" and table_schema='{0}'", ObjectCase(_tableOwner));
                                    }
                                }
                                break;
                        }
                        try
                        {
                            if (_foreach > 0)
                            {
                                // The cache is filled only by the first call in a scope, from that
                                // table's query and owner filter. Because it is static, later
                                // tables in the same scope are looked up in that same list. Names
                                // are lower-cased and duplicates skipped, so the lookup ignores
                                // case.
                                if (_existingTables == null)
                                {
                                    DataSet dataSetExisting = new DataSet();
                                    FillDataSet(dataSetExisting, "Exists", null, sql.ToString());
                                    DataRowCollection rows = dataSetExisting.Tables[0].Rows;
                                    _existingTables = new KeyList();
                                    foreach (DataRow row in rows)
                                    {
                                        String name = (String)row["name"];
                                        name = name.ToLower();
                                        if (!_existingTables.Contains(name))
                                            _existingTables.Add(name);
                                    }
                                }
                                exists = _existingTables.Contains(GetName(Core.Interface.IDatabase.NameStyleEnum.Database).ToLower());
                            }
                            else if (database.ExecuteScalar(sql.ToString(), false) is object o)
                                exists = Convert.ToInt32(o) != 0;
                        }
                        catch (XDbException e)
                        {
                            DBLogFile.Log(e.Message);
                        }
                    }
                    break;
            }
            return exists;
        }

        public int Count(int atMost)
        {
            // Counts under the conditions for the current FilterLevel.
            return Count(GetFilterConditions(), atMost);
        }

        /// <summary>
        /// Returns -1 when there is no database or server, or when the query fails. atMost == 1
        /// runs an existence probe, and the result is FillDataSet's return value. Any other value
        /// runs a count statement, where a negative atMost passes no limit. Either way the
        /// parameters that SQLWhereClause added to the command are cleared before the command is
        /// disposed.
        /// </summary>
        public int Count(WhereConditions where, int atMost)
        {
            Database database = Database;
            Server server = Server;
            if (database == null || server == null)
                return -1;
            int count = -1;
            using (XConnection connection = database.NewConnection())
            using (XCommand command = server.CreateCommand(connection, ""))
            {
                try
                {
                    HashSet<String> tableAliases = new HashSet<String>();
                    // The probe pairs an outer select with an exists subquery over the aliased
                    // table, limited in each driver's syntax. PostgreSQL with alias a gives:
                    // select 1 from T where exists (select * from T a <where>) limit 1.
                    if (atMost == 1)
                    {
                        StringBuilder cmdTextBuffer = new StringBuilder();
                        switch (Driver)
                        {
                            case DriverEnum.DB2:
                                {
                                    String tableAlias = GetUnusedTableAlias(this, tableAliases);
                                    String whereClause = SQLWhereClause(where, command.Parameters, tableAlias, tableAliases);
                                    // In this branch atMost is always 1, so the suffix is empty
                                    // and the text reads "fetch first 1 row only".
                                    cmdTextBuffer.AppendFormat("select 1 from {0} where exists (select * from {1} {2}) fetch first {3} row{4} only",
                                        FullName, TableAsAlias(tableAlias), whereClause, atMost, (atMost > 1) ? "s" : "");
                                }
                                break;
                            case DriverEnum.Oracle:
                                {
                                    String tableAlias = GetUnusedTableAlias(this, tableAliases);
                                    String whereClause = SQLWhereClause(where, command.Parameters, tableAlias, tableAliases);
                                    cmdTextBuffer.AppendFormat("select 1 from {0} where exists (select * from {1} {2}) and rownum <= {3}",
                                        FullName, TableAsAlias(tableAlias), whereClause, atMost);
                                }
                                break;
                            case DriverEnum.SQLite:
                            case DriverEnum.PostgreSQL:
                                {
                                    String tableAlias = GetUnusedTableAlias(this, tableAliases);
                                    String whereClause = SQLWhereClause(where, command.Parameters, tableAlias, tableAliases);
                                    cmdTextBuffer.AppendFormat("select 1 from {0} where exists (select * from {1} {2}) limit {3}",
                                        FullName, TableAsAlias(tableAlias), whereClause, atMost);
                                }
                                break;
                            default:
                                {
                                    String tableAlias = GetUnusedTableAlias(this, tableAliases);
                                    String whereClause = SQLWhereClause(where, command.Parameters, tableAlias, tableAliases);
                                    // Drivers not matched above get the top syntax, for example
                                    // "select top 1 1 from ...".
                                    cmdTextBuffer.AppendFormat("select top {0} 1 from {1} where exists (select * from {2} {3})",
                                        atMost, FullName, TableAsAlias(tableAlias), whereClause);
                                }
                                break;
                        }
                        command.CommandText = cmdTextBuffer.ToString();
                        try
                        {
                            DataSet dataSet = new DataSet();
                            count = server.FillDataSet(command, dataSet);
                        }
                        catch (XDbException)
                        {
                            count = -1;
                        }
                    }
                    else
                    {
                        try
                        {
                            // This branch opens the connection itself and closes it in the finally
                            // block, even when building the statement throws.
                            server.OpenConnection(connection);
                            command.CommandText = SQLCountStatement() + SQLWhereClause(where, command.Parameters, null, tableAliases, (atMost < 0) ? null : atMost as int?);
                            object scalar = null;
                            try
                            {
                                // A failed or null scalar leaves count at -1; only a non-null
                                // result is converted.
                                scalar = server.ExecuteScalar(command, false);
                            }
                            catch (XDbException)
                            {
                                count = -1;
                            }
                            if (scalar != null)
                                count = Convert.ToInt32(scalar);
                        }
                        finally
                        {
                            server.CloseConnection(connection);
                        }
                    }
                }
                finally
                {
                    command.Parameters.Clear();
                }
            }
            return count;
        }

        /// <summary>
        /// False when the table does not exist; otherwise the result of checking every layout
        /// column.
        /// </summary>
        public bool CheckLayout()
        {
            bool sane = false;
            if (Exists())
                sane = HasColumns(Layout.Columns);
            return sane;
        }
        /// <summary>
        /// Maps the given columns to layout positions by reference identity and ignores any that
        /// are not layout objects; if none match it returns true. It then selects one row of those
        /// columns and compares the returned column names in order, ignoring case. Example: layout
        /// Id and Name returned as ID and NAME gives true. A mismatch, a database error or a
        /// missing database or server gives false.
        /// </summary>
        private bool HasColumns([NoRes.NotNull] IEnumerable<Column> columns)
        {
            bool has;
            List<int> colIndices = new List<int>();
            foreach (Column column in columns)
            {
                int index = -1;
                for (int i = 0; i < Layout.Columns.Length; i++)
                {
                    if ((object)Layout.Columns[i] == (object)column)
                    {
                        index = i;
                        break;
                    }
                }
                if (index != -1)
                    colIndices.Add(index);
            }
            if (colIndices.Count == 0)
                return true;
            Database database = Database;
            Server server = Server;
            if (database == null || server == null)
                return false;
            using (XConnection connection = database.NewConnection())
            using (XCommand command = server.CreateCommand(connection, ""))
            {
                command.CommandText = SQLSelectTopX(1, colIndices.ToArray(), null, null, command.Parameters);
                try
                {
                    DataSet dataSet = new DataSet(GetName(Core.Interface.IDatabase.NameStyleEnum.Database) + "_DataSet");
                    database.FillDataSet(dataSet, GetName(Core.Interface.IDatabase.NameStyleEnum.Database), (IList<Column>)null, command, true);
                    has = true;
                    DataColumnCollection dataColumns = dataSet.Tables[GetName(Core.Interface.IDatabase.NameStyleEnum.Database)].Columns;
                    for (int i = 0; i < colIndices.Count; i++)
                    {
                        Column column = Layout.Columns[colIndices[i]];
                        DataColumn dataColumn = dataColumns[i];
                        if (String.Compare(column.GetName(Core.Interface.IDatabase.NameStyleEnum.Database), dataColumn.ColumnName, true) != 0)
                        {
                            has = false;
                            break;
                        }
                    }
                }
                catch (XDbException)
                {
                    has = false;
                }
                finally
                {
                    command.Parameters.Clear();
                }
            }
            return has;
        }
        /// <summary>
        /// Uses the database's clock when a database is available, otherwise the local time.
        /// </summary>
        public DateTime CurrentDateTime()
        {
            Database database = Database;
            if (database != null)
                return database.CurrentDateTime();
            else
                return DateTime.Now;
        }

        static private DateTime _emptyDateTime = new DateTime();

        /// <summary>
        /// _foreach is a static nesting depth and _existingTables its name cache, both shared by
        /// every Table. Exists reads the cache only while the depth is above zero.
        /// </summary>
        static int _foreach = 0;
        static KeyList _existingTables = null;
        public static void BeginForeach()
        {
            _foreach++;
        }
        /// <summary>
        /// Begin and End must pair. The cache is dropped only when the depth returns to zero:
        /// Begin, Begin, End leaves depth 1 and keeps the cache, and the next End clears it.
        /// </summary>
        public static void EndForeach()
        {
            _foreach--;
            if (_foreach == 0)
                _existingTables = null;
        }

        public void BeginIterativeDelete()
        {
            _iterativeDelete++;
        }
        /// <summary>
        /// Decrements and then lets EndDelete decide. With two open deletes the first End only
        /// lowers the count to 1; the second reaches 0 and fires the reset and callbacks. The
        /// insert and update pairs below follow the same rule.
        /// </summary>
        public void EndIterativeDelete()
        {
            _iterativeDelete--;
            EndDelete();
        }
        /// <summary>
        /// Also called directly by Drop. When no iterative delete is open, the cache is reset and
        /// OnAfterDelete and then OnAfterChange run at once.
        /// </summary>
        private void EndDelete()
        {
            if (_iterativeDelete == 0)
            {
                ResetCache();
                if (OnAfterDelete != null)
                    OnAfterDelete();
                if (OnAfterChange != null)
                    OnAfterChange();
            }
        }
        public void BeginIterativeInsert()
        {
            _iterativeInsert++;
        }
        public void EndIterativeInsert()
        {
            _iterativeInsert--;
            EndInsert();
        }
        private void EndInsert()
        {
            if (_iterativeInsert == 0)
            {
                ResetCache();
                if (OnAfterInsert != null)
                    OnAfterInsert();
                if (OnAfterChange != null)
                    OnAfterChange();
            }
        }
        public void BeginIterativeUpdate()
        {
            _iterativeUpdate++;
        }
        public void EndIterativeUpdate()
        {
            _iterativeUpdate--;
            EndUpdate();
        }
        private void EndUpdate()
        {
            if (_iterativeUpdate == 0)
            {
                ResetCache();
                if (OnAfterUpdate != null)
                    OnAfterUpdate();
                if (OnAfterChange != null)
                    OnAfterChange();
            }
        }

        /// <summary>
        /// Each callback is invoked only when it is non-null, and only when its counter reaches
        /// zero.
        /// </summary>
        IDbUtils.AfterInsert OnAfterInsert;
        IDbUtils.AfterUpdate OnAfterUpdate;
        IDbUtils.AfterDelete OnAfterDelete;
        IDbUtils.AfterChange OnAfterChange;
        /// <summary>
        /// Per-instance nesting counts; each End* call lowers one count before checking it for
        /// zero.
        /// </summary>
        private int _iterativeDelete;
        private int _iterativeInsert;
        private int _iterativeUpdate;

        /// <summary>
        /// Opens insert, update and delete together. EndIterativeImport closes them in the same
        /// order, so on the outermost close OnAfterInsert, OnAfterUpdate and OnAfterDelete fire in
        /// turn. OnAfterChange runs after each of them, up to three times.
        /// </summary>
        public void BeginIterativeImport()
        {
            BeginIterativeInsert();
            BeginIterativeUpdate();
            BeginIterativeDelete();
        }
        public void EndIterativeImport()
        {
            EndIterativeInsert();
            EndIterativeUpdate();
            EndIterativeDelete();
        }

        public String CreateTableDescription()
        {
            return String.Format("Create table {0}", GetName(Core.Interface.IDatabase.NameStyleEnum.Database).ToUpper());
        }
        /// <summary>
        /// SKIP holds CreateTable's success and counts as one failure when false. Indexes, triggers
        /// and the Oracle identity sequence are added only for a newly created table, never when it
        /// already existed. Each one that fails adds a failure, and the method returns true only
        /// with zero failures.
        /// </summary>
        public bool Create()
        {
            bool alreadyExists;
            bool SKIP = CreateTable(out alreadyExists);
            int failures = SKIP ? 0 : 1;
            if (SKIP && !alreadyExists)
            {
                Index[] indices = Layout.Indexes;
                if (indices != null)
                {
                    for (int t = indices.Length, i = 0; i < t; i++)
                    {
                        Index index = indices[i];
                        // Null entries are skipped, and so is the primary index when
                        // NeedToAddPrimaryKeyConstraint returns true. Every other index that
                        // CreateIndex fails on counts as a failure.
                        if (index != null && !(index == Layout.PrimaryIndex && NeedToAddPrimaryKeyConstraint()) && !CreateIndex(index))
                            failures++;
                    }
                }
                {// add triggers
                    if (!CreateTriggers(out String error))
                        failures++;
                }
                if (Driver == DriverEnum.Oracle && Layout.IdentityCol != -1)
                {//create sequence
                    if (!CreateSequence())
                        failures++;
                }
            }
            return failures == 0;
        }

        /// <summary>
        /// Returns false at once without a database. A drop error with state 42S02 or 42704 still
        /// counts as success, but blob deletion runs only after a successful drop statement. Oracle
        /// then drops the sequence of the identity column, or of the Sid column when there is none.
        /// PostgreSQL drops the audit function when the layout has a last-updated column. Both
        /// steps overwrite result.
        /// </summary>
        public bool Drop()
        {
            Database database = Database;
            if (database == null)
                return false;
            bool result = false;
            try
            {
                database.ExecuteNonQuery("drop table " + FullName, true);
                result = true;
                DeleteBlobsForTable();
            }
            catch (XDbException e)
            {
                if (e.SQLState == "42S02")
                    result = true; //table does not exist
                else if (e.SQLState == "42704")
                    result = true; // table does not exist
            }
            if (result)
            {
                if (Driver == DriverEnum.Oracle)
                {
                    Column identityColumn = Layout.IdentityCol == -1 ? GetSidColumn(false) : Layout.Columns[Layout.IdentityCol];
                    result = DropSequence(identityColumn);
                }
                if (Driver == DriverEnum.PostgreSQL && Layout.LastUpdatedCol != -1)
                {
                    result = DropAuditFunction(out String error);
                }
                // Keeps an active Exists cache in step by removing the lower-cased name, so later
                // lookups in the scope report the table as gone.
                if (result && _existingTables != null)
                    _existingTables.Remove(GetName(Core.Interface.IDatabase.NameStyleEnum.Database).ToLower());
            }
            if (result)
                EndDelete();
            return result;
        }

        internal List<Dictionary<int, Object>> ExistingKeysForUpdate;
        internal SysDictionary<String> UpdateDeletesDone;
        private static bool ConvertingEmptyStrings = false;
        private String _bcpFilename;
        private static IDynamicProgress _progressInfo;
        private static int _progressInfoStep;

        private String _bulkInsertStatement;
        private List<String> _bulkInsertValues;

        /// <summary>
        /// Lists the database-style names of the given columns, comma-separated, in a
        /// human-readable action text.
        /// </summary>
        public String FixNotNullDescription(int[] columns)
        {
            List<String> cols = new List<String>();
            foreach (int colIndex in columns)
                cols.Add(GetColumnName(colIndex, Core.Interface.IDatabase.NameStyleEnum.Database));
            return String.Format("Add NOT NULL attribute to column(s) {0} in table {1} (Oracle only)", String.Join(",", cols.ToArray()), GetName(Core.Interface.IDatabase.NameStyleEnum.Database));
        }
        /// <summary>
        /// Succeeds at once when the driver does not treat empty strings as null. Otherwise columns
        /// must be non-empty, and each column must have StringNeverEmpty set. It alters one column
        /// at a time, so those altered before a failure stay altered.
        /// </summary>
        public bool FixNotNull(int[] columns, out String reason)
        {
            if (!Driver.EmptyIsNull())
            {
                reason = null;
                return true;
            }
            if (columns == null || columns.Length == 0)
            {
                reason = "FixNotNull() columns parameter should not be null or empty";
                return false;
            }
            foreach (int colIndex in columns)
            {
                Column column = Layout.Columns[colIndex];
                String colName = column.GetName(Core.Interface.IDatabase.NameStyleEnum.Database);
                if (!column.StringNeverEmpty)
                {
                    reason = String.Format("FixNotNull should not be called for {0}.{1} (StringNeverEmpty isn't set)", GetName(Core.Interface.IDatabase.NameStyleEnum.Database), colName);
                    return false;
                }
                String colDef = String.Format("{0} NOT NULL ENABLE", ObjectName(column.GetName(Core.Interface.IDatabase.NameStyleEnum.Database)));
                String cmd = String.Format("alter table {0} modify ({1})", FullName, colDef);
                try
                {
                    Database database = Database;
                    if (database == null)
                    {
                        reason = "Database is null";
                        return false;
                    }
                    database.ExecuteNonQuery(cmd, true);
                }
                catch (XDbException e)
                {
                    // An error with SQLState 1442 is ignored and the loop moves on; any other
                    // error stops with a formatted reason.
                    if (e.SQLState != "1442")
                    {
                        reason = FormatException(e);
                        return false;
                    }
                }
            }
            reason = null;
            return true;
        }
        /// <summary>
        /// Drivers other than SQL Server return true with a null name and value. On SQL Server it
        /// reads the name and text of the default constraint on this column from the system catalog
        /// views. No row gives nulls with true; any exception gives false with its message.
        /// </summary>
        private bool GetColumnDefaultConstraint(Column column, out String constraintName, out String constraintValue, out String reason)
        {
            constraintName = null;
            constraintValue = null;
            Database database = Database;
            Server server = Server;
            if (database == null || server == null)
            {
                reason = "Database or Server is null";
                return false;
            }
            if (Driver != DriverEnum.SQLServer)
            {
                reason = null;
                return true;
            }
            using (XConnection connection = database.NewConnection())
            using (XCommand command = server.CreateCommand(connection, ""))
            {
                command.CommandText = String.Format("select \tc_obj.name as {0}, \tcom.text as {1} from \tsysobjects c_obj join \tsyscomments com on c_obj.id = com.id join sysobjects t_obj on c_obj.parent_obj = t_obj.id join \tsysconstraints con on c_obj.id\t= con.constid join \tsyscolumns col on t_obj.id = col.id and con.colid = col.colid where \tt_obj.name = '{2}' and \tcol.name = '{3}' and \tc_obj.xtype\t= 'D' "
, "con_name", "con_val", GetName(Core.Interface.IDatabase.NameStyleEnum.Database), column.GetName(Core.Interface.IDatabase.NameStyleEnum.Database) );
                try
                {
                    DataSet dataSetStatus = new DataSet(GetName(Core.Interface.IDatabase.NameStyleEnum.Database) + "_DataSet");
                    database.FillDataSet(dataSetStatus, GetName(Core.Interface.IDatabase.NameStyleEnum.Database), (IList<Column>)null, command, true);
                    DataRowCollection rows = dataSetStatus.Tables[GetName(Core.Interface.IDatabase.NameStyleEnum.Database)].Rows;
                    if (rows != null && rows.Count > 0)
                    {
                        DataRow row = rows[0];
                        constraintName = row["con_name"] as String;
                        constraintValue = row["con_val"] as String;
                    }
                }
                catch (Exception e)
                {
                    reason = e.Message;
                    return false;
                }
                finally
                {
                    command.Parameters.Clear();
                }
            }
            reason = null;
            return true;
        }
        /// <summary>
        /// Takes the name and value in the shape GetColumnDefaultConstraint returns, so a null or
        /// empty name from it turns this into a successful no-op. Otherwise it adds the named
        /// default constraint for the delimited column and reports any exception's message.
        /// </summary>
        private bool CreateColumnDefaultConstraint(Column column, String constraintName, String constraintValue, out String reason)
        {
            if (String.IsNullOrEmpty(constraintName))
            {
                reason = null;
                return true;
            }
            try
            {
                String cmd = String.Format("alter table {0} add constraint {1} default {2} for {3}", FullName, constraintName, constraintValue, ObjectName(column.GetName(Core.Interface.IDatabase.NameStyleEnum.Database)));
                Database.ExecuteNonQuery(cmd, true);
            }
            catch (Exception e)
            {
                reason = e.Message;
                return false;
            }
            reason = null;
            return true;
        }

        static SysDictionary<String> _preUnicodeColumns = new
                SysDictionary<string>();


        static FileLogHandler FileLogger;

    }
}
