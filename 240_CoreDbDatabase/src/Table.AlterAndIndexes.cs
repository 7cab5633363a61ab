using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;

using Core.Sys;
using Core.Sys.NoRes;
using Core.Db;
using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;

namespace Core.Db.Database
{
    public abstract partial class Table : ITable
    {
        /// <summary>
        /// Get a description of the change AlterColumn might make for the design view.
        /// </summary>
        public string AlterColumnDescription(int columnIndex)
        {
            Column column = Layout.Columns[columnIndex];

            // Produces text such as "Modify ORDERS.STATUS to ..." with the table and column names
            // upper-cased and DataType and MaxLength inserted as they stand; it only describes the
            // layout's target definition and runs nothing.
            return string.Format(
                "Modify {0}.{1} to {2}({3})"
                , GetName(NameStyleEnum.Database).ToUpper()
                , column.GetName(NameStyleEnum.Database).ToUpper()
                , column.DataType
                , column.MaxLength
                );
        }
        /// <summary>
        /// Generate a default constraint name from the table and column names.
        /// </summary>
        internal static string GenerateColumnDefaultConstraintName(string tableName, string columnName)
        {
            // Keeps the table and column parts to 14 characters between them. Example: table
            // CUSTOMER_ORDERS (15) and column STATUS_CODE (11) total 26, and both exceed their
            // shares, so they become 9 and 5 characters: DF__customer___statu__ followed by eight
            // characters.
            int tableLength = tableName.Length;
            int columnLength = columnName.Length;
            if ((tableLength + columnLength) > 14)
            {
                if (tableLength > 9 && columnLength > 5)
                {
                    tableLength = 9;
                    columnLength = 5;
                }
                else if (tableLength > 9)
                {
                    // Only the table is long, so it takes whatever the column leaves: a
                    // 13-character table with column ID (2) keeps 12 table characters.
                    tableLength = 14 - columnLength;
                }
                else
                {
                    // The table is 9 characters or fewer, so the column is cut to fill the rest:
                    // ORDERS (6) with DESCRIPTION (11) keeps 8 column characters, descript.
                    columnLength = 14 - tableLength;
                }
            }
            // The first 8 characters of a default-format Guid string are hex digits, so repeated
            // calls for the same table and column produce different names.
            string sGuid = System.Guid.NewGuid().ToString().Substring(0, 8);
            return string.Format(
                "DF__{0}__{1}__{2}",
                tableName.Substring(0, tableLength).ToLower(),
                columnName.Substring(0, columnLength).ToLower(),
                sGuid.ToUpper());
        }

        /// <returns>False if fails, with reason why.</returns>
        public bool AlterColumn(int columnIndex, out string reason)
        {
            // Looks the index up in the current layout and delegates; the index must be valid for
            // Layout.Columns.
            return AlterColumn(Layout.Columns[columnIndex], out reason);
        }

        /// <returns>False if fails, with reason why.</returns>
        public bool AlterColumn(Column column, out string reason)
        {
            //(1) Get the column's current default constraint.
            string constraintName, constraintDef;
            // Reads the existing name and definition so they can be restored if the alter fails
            // and the name reused when the new default is added; an empty name means the column
            // had none.
            if (!GetColumnDefaultConstraint(column, out constraintName, out constraintDef, out reason))
            {
                return false;
            }

            //(2) Drop the old constraint.
            if (!DropConstraint(constraintName, out reason))
            {
                // The drop comes before the alter so the column is changed with no default
                // constraint attached; if the drop fails, nothing has changed yet.
                return false;
            }

            //(3) Alter the column.
            if (!DoAlterColumn(column, out reason))
            {
                // Rollback re-creates the old constraint with its original definition. If that
                // also fails, its reason is appended after the alter's reason on a new line, and
                // the method still returns false.
                string reason2;
                if (!CreateColumnDefaultConstraint(column, constraintName, constraintDef, out reason2))
                {
                    reason += "\n" + reason2;
                }
                return false;
            }

            //(4) If a default is specified, add it.
            if (column.DefaultValue != null)
            {
                // SQLite and PostgreSQL skip this step: DoAlterColumn sets a PostgreSQL default
                // itself with a separate set statement, and SQLite rebuilds the whole table
                // through Create.
                switch (Driver)
                {
                    case DriverEnum.SQLite:
                    case DriverEnum.PostgreSQL:
                        break;
                    default:
                        // The default is rendered as SQL literal text; when it renders as the
                        // literal "null", no constraint is created.
                        string valueAsString = SQLColumnValue(column, column.DefaultValue, null, false, null);
                        if (valueAsString != "null")
                        {
                            //(5) If we don't have a name already (because none was supplied) generate one.
                            if (string.IsNullOrEmpty(constraintName))
                            {
                                // A name is generated only when the column had no constraint
                                // before; otherwise the old name is reused.
                                constraintName = GenerateColumnDefaultConstraintName(GetName(NameStyleEnum.Database), column.GetName(NameStyleEnum.Database));
                            }

                            // On failure this reason replaces the null left by the successful
                            // alter.
                            if (!CreateColumnDefaultConstraint(column, constraintName, valueAsString, out reason))
                            {
                                return false;
                            }
                        }
                        break;
                }
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Builds one or two driver-specific statements and runs them in order. SQL Server and
        /// unlisted drivers use alter column, Oracle uses modify with parentheses, and PostgreSQL
        /// adds a second statement that sets the default when SQLColumnDefaultPhrase returns text.
        /// SQLite goes through the table rebuild instead.
        /// </summary>
        private bool DoAlterColumn(Column column, out string reason)
        {
            List<string> commands = new List<string>(3);
            switch (Driver)
            {
                case DriverEnum.SQLServer:
                    commands.Add(string.Format("alter table {0} alter column {1}", FullName, SQLColumnAlterClause(column)));
                    break;
                case DriverEnum.Oracle:
                    commands.Add(string.Format("alter table {0} modify ({1})", FullName, SQLColumnAlterClause(column)));
                    break;
                case DriverEnum.PostgreSQL:
                    commands.Add(string.Format("alter table {0} alter column {1}", FullName, SQLColumnAlterClause(column)));
                    string defPhrase = SQLColumnDefaultPhrase(column, false);
                    if (!string.IsNullOrEmpty(defPhrase))
                    {
                        // The default phrase is appended directly after set with no space added,
                        // so any separating space has to come from SQLColumnDefaultPhrase.
                        commands.Add(string.Format("alter table {0} alter column {1} set{2}", FullName, ObjectName(column.GetName(NameStyleEnum.Database)), defPhrase));
                    }
                    break;
                case DriverEnum.SQLite:
                    return AlterSQLiteTable(out reason);
                default:
                    commands.Add(string.Format("alter table {0} alter column {1}", FullName, SQLColumnAlterClause(column)));
                    break;
            }
            try
            {
                Database database = Database;
                // A null Database returns false with a fixed reason before any statement runs.
                if (database == null) { reason = "Database is null"; return false; }
                foreach (string command in commands)
                {
                    // Statements run in list order; if the first throws, the PostgreSQL default
                    // statement is never attempted.
                    database.ExecuteNonQuery(command, true);
                }
            }
            catch (XDbException e)
            {
                // An XDbException with SQLState 1442 counts as success and skips the remaining
                // statements, while any other state becomes the reason; exceptions of other types
                // are not caught here.
                if (e.SQLState != "1442")
                {
                    reason = FormatException(e);
                    return false;
                }
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// Applies layout changes on SQLite by rebuilding the table: drop the layout's indexes,
        /// rename the live table to a temporary name, create the table again from the layout, copy
        /// the shared columns back and drop the temporary table. Flags record how far it got, so
        /// the finally block can undo partial work in reverse order.
        /// </summary>
        private bool AlterSQLiteTable(out string reason)
        {
            Database database = Database;
            Server server = Server;
            if (database == null || server == null) { reason = "Database or Server is null"; return false; }

            //Get a rowset with the existing columns.
            SysDictionary<string> existingColumns = new SysDictionary<string>();
            // A separate connection is opened only to read the schema, and it is disposed with the
            // command before the rebuild starts.
            using (XConnection connection = database.NewConnection())
            using (XCommand selectCommand = server.CreateCommand(connection, ""))
            {
                // A condition that is never true returns no rows but still gives the table's
                // current columns, which is all the data set is read for.
                selectCommand.CommandText = string.Format("select * from {0} where 0 <> 0", FullName);
                try
                {
                    string tableName = GetName(NameStyleEnum.Database);
                    DataSet dataSet = new DataSet(tableName + "_DataSet");
                    database.FillDataSet(dataSet, tableName, null, selectCommand, true);
                    foreach (DataColumn column in dataSet.Tables[tableName].Columns)
                    {
                        // Names are lower-cased so the later match against layout names ignores
                        // case; AddIfNotExists keeps duplicates out.
                        existingColumns.AddIfNotExists(column.ColumnName.ToLower());
                    }
                }
                catch (Exception e) 
                { reason = e.Message; return false; }
                finally
                {
                    selectCommand.Parameters.Clear();
                }
            }
            // Only layout columns that already exist in the table are copied. Example: existing a,
            // b, c and layout a, b, d copy a and b, so d gets whatever the re-created table gives
            // it, and c's data is lost when the temporary table is dropped.
            List<string> columnNamesList = new List<string>();
            foreach (Column column in Layout.Columns)
            {
                string columnName = column.GetName(NameStyleEnum.Database);
                if (existingColumns.Contains(columnName.ToLower()))
                {
                    // SQLColumnName formats each name for the copy statement, which uses the same
                    // list for both the insert and the select columns.
                    columnNamesList.Add(SQLColumnName(columnName, null));
                }
            }

            string fullName = FullName;
            // The temporary name is the simple name with a trailing underscore, passed through
            // ComposeTableName like the table's own name.
            string tempName = ComposeTableName(_simpleName + "_");

            List<Index> dropIndexes = new List<Index>();
            bool tempTableCreated = false;
            bool newTableCreated = false;
            bool done = false;
            try
            {
                // dropCount can only reach 1: the loop stops at the first index that cannot be
                // dropped, and that index is not added to dropIndexes, so rollback re-creates only
                // the indexes that were actually dropped.
                int dropCount = 0;
                foreach (Index index in Layout.Indexes)
                {
                    if (!DropIndex(index))
                    {
                        dropCount++;
                        break;
                    }
                    dropIndexes.Add(index);
                }
                if (dropCount == 0)
                {
                    //Create a temporary table with the data, after making the columns changes.
                    ExecuteNonQuery(string.Format("alter table {0} rename to {1}", fullName, tempName), true);
                    // Set right after the rename so the finally block knows the live data now sits
                    // under tempName and has to be renamed back.
                    tempTableCreated = true;

                    // Create builds the table under the original name from the current layout; a
                    // false return skips the copy and leaves done false, which triggers the
                    // rollback.
                    newTableCreated = Create();
                    if (newTableCreated)
                    {
                        //Copy the data back, and delete the temporary table.
                        ExecuteNonQuery(string.Format("insert into {0} ({1}) select {1} from {2}",
                            fullName,
                            string.Join(",", columnNamesList),
                            tempName), true);
                        // The temporary table is dropped only after the copy succeeds; if the copy
                        // throws, the temporary table is left for the rollback to rename back.
                        ExecuteNonQuery(string.Format("drop table {0}", tempName), true);
                        done = true;
                    }
                }
            }
            catch (Exception e)
            {
                reason = e.Message;
                return false;
            }
            finally
            {
                // Rollback undoes the work in reverse: drop the partly built new table, rename the
                // original back, then re-create the dropped indexes. It also runs after the catch
                // block has set its reason and returned.
                if (!done)
                {
                    if (newTableCreated)
                    {
                        ExecuteNonQuery(string.Format("drop table {0}", fullName), true);
                    }
                    if (tempTableCreated)
                    {
                        ExecuteNonQuery(string.Format("alter table {0} rename to {1}", tempName, fullName), true);
                    }
                    foreach (Index index in dropIndexes)
                    {
                        CreateIndex(index);
                    }
                }
            }
            if (!done)
            {
                // Reached only when nothing threw: if the rename happened, Create must have
                // failed; otherwise an index drop did.
                reason = tempTableCreated ? "Could not create table " + fullName : RS.COULD_NOT_DROP_INDEX;
                return false;
            }
            reason = null;
            return true;
        }

        /// <param name="columnIndexes">Valid column indexes.</param>
        /// <returns>False if fails, with reason why.</returns>
        public bool AddNewColumns([NotNull("columnIndexes")] int[] columnIndexes, out string reason)
        {
            // Looks up each index's layout column, keeping the order, and passes them all to the
            // array overload.
            List<Column> columnList = new List<Column>();
            foreach (int columnIndex in columnIndexes)
            {
                columnList.Add(Layout.Columns[columnIndex]);
            }
            return AddNewColumns(columnList.ToArray(), out reason);
        }

        /// <summary>
        /// Get a description of the changes AddNewColumns might make for the design view.
        /// </summary>
        public string AddNewColumnsDescription([NotNull("columnIndexes")] int[] columnIndexes)
        {
            List<string> columnNames = new List<string>();
            foreach (int columnIndex in columnIndexes)
            {
                columnNames.Add(Layout.Columns[columnIndex].GetName(NameStyleEnum.Database).ToUpper());
            }
            // Example: the NAME and CITY columns of customers give "Add columns NAME, CITY to
            // CUSTOMERS table"; a single column drops the plural s.
            return string.Format("Add column{1} {0} to {2} table",
                string.Join(", ", columnNames.ToArray()),
                columnNames.Count > 1 ? "s" : "",
                GetName(NameStyleEnum.Database).ToUpper());
        }

        /// <param name="columns">Valid columns.</param>
        /// <returns>False if fails, with reason why.</returns>
        public bool AddNewColumns([NotNull("columns")] Column[] columns, out string reason)
        {
            // reason starts as null, so paths that return without an exception message, such as a
            // null Database, report none.
            reason = null;
            DriverEnum driver = this.Driver;
            // For SQLite, several columns are added one per statement by recursing with
            // one-element arrays. The first failure stops the loop, and the columns added before
            // it stay in place.
            if (driver == DriverEnum.SQLite && columns.Length > 1)
            {
                foreach (Column column in columns)
                {
                    if (!AddNewColumns(new Column[] { column }, out reason))
                    {
                        return false;
                    }
                }
                return true;
            }

            StringBuilder commandText = new StringBuilder();
            commandText.AppendFormat("alter table {0} add", FullName);
            if (driver == DriverEnum.Oracle)
            {
                commandText.Append("(");
            }
            // join is appended after every clause and the last one is trimmed after the loop. SQL
            // Server repeats add without commas, PostgreSQL repeats add after commas, and the
            // others use commas, Oracle inside parentheses. Example: PostgreSQL gives "alter table
            // T add c1 ..., add c2 ...", and Oracle gives "alter table T add( c1 ..., c2 ...)".
            string join;
            switch (driver)
            {
                case DriverEnum.SQLServer:
                    join = " add";
                    break;
                case DriverEnum.PostgreSQL:
                    join = ", add";
                    break;
                default:
                    join = ",";
                    break;
            }
            bool columnAdded = false;
            foreach(Column column in columns)
            {
                // Null entries are skipped; columnAdded records whether any clause was written, so
                // the trailing join is removed only if one exists.
                if (column != null)
                {
                    commandText.AppendFormat(" {0}{1}",
                        SQLColumnCreateClause(column, true),
                        join);
                    columnAdded = true;
                }
            }
            if (columnAdded) { commandText.Remove(commandText.Length - join.Length, join.Length); }

            if (driver == DriverEnum.Oracle)
            {
                commandText.Append(")");
            }

            bool result = false;
            try
            {
                Database database = Database;
                // A null Database returns false with reason still null.
                if (database == null) { return false; }
                database.ExecuteNonQuery(commandText.ToString(), true);
                result = true;
            }
            catch (XDbException e)
            {
                if (e.SQLState == "42711") //Column already exists: ignore it.
                {
                    // After a duplicate-column error, the result depends on HasColumns confirming
                    // the columns; the exception text becomes the reason only when it does not.
                    result = HasColumns(columns);
                }
                if (!result)
                {
                    reason = FormatException(e);
                }
            }
            return result;
        }

        /// <summary>
        /// Get a description of the changes ColumnToUpper might make for the design view.
        /// </summary>
        public string ColumnToUpperDescription([NotNull("columnIndex")] int columnIndex)
        {
            Column column = Layout.Columns[columnIndex];
            string colName = column.GetName(NameStyleEnum.Database).ToUpper();
            // Example output: "Force ORDERS.CODE column to uppercase".
            return string.Format("Force {0}.{1} column to uppercase", GetName(NameStyleEnum.Database).ToUpper(), colName);
        }

        public bool ColumnToUpper([NotNull("columnIndex")] int columnIndex, [CanBeNull("reason")] out string reason)
        {
            // The column's StringCase is switched to Fixed while the update runs and restored in
            // the finally block even if Update throws, so the layout keeps its original setting.
            Column column = _layout.Columns[columnIndex];
            StringCaseEnum stringCase = column.StringCase;
            column.SetStringCase(StringCaseEnum.Fixed);
            try
            {
                //Update any rows that need it.
                ModifiedColumn modCol = new ModifiedColumn(columnIndex, ModifiedColumn.ModifyFunctionEnum.Upper, null, null);
                ColumnValue[] updateValues = new ColumnValue[1];
                updateValues[0] = new ColumnValue(columnIndex, modCol);
                const WhereCondition.CompareTypeEnum compareType = WhereCondition.CompareTypeEnum.NotEqual;
                WhereCondition condition = new WhereCondition(columnIndex, compareType, modCol);
                WhereConditions conditions = new WhereConditions(condition);
                // A negative count from Update means failure; zero updated rows counts as success.
                if (Update(updateValues, conditions, true) < 0)
                {
                    string tableAndColumnName = string.Format("{0}.{1}", GetName(NameStyleEnum.Database), column.GetName(NameStyleEnum.Database));
                    reason = RS.COULD_NOT_MODIFY_TYPE_CODE(tableAndColumnName, "<all>");
                    return false;
                }
                reason = null;
                return true;
            }
            finally
            {
                column.SetStringCase(stringCase);
            }
        }

        /// <summary>
        /// Cuts each underscore-separated word to its first three characters. Example:
        /// customer_order_lines gives cus_ord_lin; words of three characters or fewer, and empty
        /// words from doubled underscores, are kept as they are.
        /// </summary>
        private static string AbbreviatedName([NotNull("name")] string name)
        {
            string[] words = name.Split('_');
            StringBuilder retval = new StringBuilder();
            foreach (string word in words)
            {
                if (retval.Length > 0) { retval.Append("_"); }
                retval.Append(word.Length > 3 ? word.Substring(0, 3) : word);
            }
            return retval.ToString();
        }

        /// <summary>
        /// Builds the index name as the table name followed by _pk for a primary index, or by an
        /// underscore and the index's own name otherwise. Only the table part is shortened to fit
        /// the driver's limit: SQL Server uses 18 (the DB2Max constant), Oracle 30 and PostgreSQL
        /// 63, while other drivers keep -1, meaning no limit.
        /// </summary>
        private string IndexName([NotNull("index")] Index index)
        {
            const int OracleMax = 30;
            const int DB2Max = 18;
            const int PostgreSQLMax = 63; //NAMEDATALEN
            DriverEnum driver = Driver;
            int maxLen = -1;
            switch (driver)
            {
                case DriverEnum.SQLServer: maxLen = DB2Max; break;
                case DriverEnum.Oracle: maxLen = OracleMax; break;
                case DriverEnum.PostgreSQL: maxLen = PostgreSQLMax; break;
            }

            string name = GetName(NameStyleEnum.Database);
            string suffix = index.Primary ? "_pk" : ("_" + index.GetName(NameStyleEnum.Database));
            // Example for Oracle: table CUSTOMER_ORDER_LINES (20) with suffix _BY_CUSTOMER_DATE
            // (17) leaves room for 13, so the table part is abbreviated to CUS_ORD_LIN (11), which
            // fits; if it were still too long, it would be cut to 13 characters.
            if (maxLen >= 0 && name.Length > maxLen - suffix.Length)
            {
                name = AbbreviatedName(GetName(NameStyleEnum.Database));
                if (name.Length > maxLen - suffix.Length)
                {
                    name = name.Substring(0, maxLen - suffix.Length);
                }
            }

            string retval = string.Format("{0}{1}", name, suffix);
            if (driver == DriverEnum.SQLServer)
            {
                // SQL Server names lose any leading characters that are not letters or digits; for
                // example, a primary index on table _tmp becomes tmp_pk.
                while (!char.IsLetterOrDigit(retval, 0))
                    retval = retval.Remove(0, 1);
            }
            return ObjectCase(retval);
        }

        /// <summary>
        /// Drops the index with each driver's syntax and reports success as a bool with no reason.
        /// For a primary index on any driver but SQLite, the primary key constraint is dropped
        /// first, and a failure there stops the method.
        /// </summary>
        public bool DropIndex([NotNull("index")] Index index)
        {
            DriverEnum driver = Driver;
            if (index.Primary && (driver != DriverEnum.SQLite))
            {
                if (!DropPrimaryKeyConstraint(out string reason2))
                {
                    return false;
                }
            }
            bool result = false;
            string commandText;
            switch (driver)
            {
                case DriverEnum.SQLServer:
                    string indexName = IndexName(index);
                    // On SQL Server the primary index name is upper-cased, and when the driver has
                    // no field delimiters the owner and index name are both upper-cased.
                    if (index.Primary) { indexName = indexName.ToUpper(); }
                    string ownerName = ConditionalOwner;
                    Server.GetFieldDelimiters(driver, out string startQuote, out string endQuote);
                    if (startQuote.Length == 0)
                    {
                        ownerName = ownerName.ToUpper();
                        indexName = indexName.ToUpper();
                    }
                    commandText = "drop index " + ownerName + indexName;
                    break;
                case DriverEnum.Oracle:
                    commandText = "drop index " + ConditionalOwner + IndexName(index);
                    break;
                case DriverEnum.PostgreSQL:
                    commandText = "drop index " + ConditionalOwner + IndexName(index);
                    break;
                case DriverEnum.SQLite:
                    commandText = "drop index " + IndexName(index);
                    break;
                default:
                    // Other drivers qualify the index with the table's full name, as in drop index
                    // T.IX.
                    commandText = "drop index " + FullName + "." + IndexName(index);
                    break;
            }
            try
            {
                Database database = Database;
                // A null Database returns false.
                if (database == null) { return false; }
                database.ExecuteNonQuery(commandText, true);
                result = true;
            }
            catch (XDbException e)
            {
                if (e.SQLState == "42S12" || e.SQLState == "42704") //Index was not found: ignore it.
                {
                    result = true;
                }
            }
            // Any other XDbException is swallowed and gives false; exceptions of other types
            // propagate.
            return result;
        }

        /// <summary>
        /// Creates the index and then, for a primary index on drivers other than PostgreSQL and
        /// SQLite, adds the primary key constraint. Drivers whose style is ServerStyle.Container
        /// are not handled, and for them the method returns false.
        /// </summary>
        public bool CreateIndex([NotNull("index")] Index index)
        {
            bool result = false;
            DriverEnum driver = Driver;
            bool isUnsupported = false;
            if (Settings.DriverStyle(driver) == ServerStyle.Container)
            {
                isUnsupported = true;
            }
            if (!isUnsupported)
            {
                StringBuilder command = new StringBuilder(64);
                command.Append("create ");
                if (index.Unique) { command.Append("unique "); }
                // Example: create unique index IX on T(A,B). The index name passes through
                // IndexName and then ComposeIndexName, and each column name through ObjectName.
                command.AppendFormat("index {0} on {1}(", ComposeIndexName(IndexName(index)), FullName);
                int n = index.Columns.Length;
                for (int i = 0; i < n; i++)
                {
                    command.Append(ObjectName(index.Columns[i].GetName(NameStyleEnum.Database)));
                    if (i != (n - 1)) { command.Append(","); }
                }
                command.Append(")");
                bool columnsFound = false;
                try
                {
                    Database database = Database;
                    if (database == null) { return false; }
                    database.ExecuteNonQuery(command.ToString(), true);
                    result = true;
                    // columnsFound is set only when the create statement itself ran, so an index
                    // reported as already existing does not get a primary key constraint added.
                    columnsFound = true;
                }
                catch (XDbException e)
                {
                    switch (e.SQLState)
                    {
                        case "42S11": // Index already exists: ignore it.
                            result = true;
                            break;
                        default:
                            // Other XDbException states are logged and leave the result false;
                            // exceptions of other types propagate.
                            DBLogFile.Log(e.Message);
                            break;
                    }
                }
                if (columnsFound && index.Primary && driver != DriverEnum.PostgreSQL && driver != DriverEnum.SQLite)
                {
                    // For a primary index, the overall result becomes the result of
                    // AddPrimaryKeyConstraint, and its reason is discarded.
                    result = AddPrimaryKeyConstraint(UseUniqueConstraintInsteadOfPrimaryKeyConstraint(), out string reason2);
                }
            }
            return result;
        }

        /// <summary>
        /// Get a description of the changes CreateIndex might make for the design view.
        /// </summary>
        public string CreateIndexesDescription([NotNull("indexIndexes")] int[] indexIndexes, bool dropFirst)
        {
            List<string> indexNames = new List<string>();
            foreach (int indexIndex in indexIndexes)
            {
                indexNames.Add(Layout.Indexes[indexIndex].GetName(NameStyleEnum.Database).ToUpper());
            }
            // Example: two indexes with dropFirst true give "Re-create indexes IX_A, IX_B in
            // ORDERS table"; the es suffix appears only when there is more than one.
            return string.Format("{0} index{2} {1} in {3} table",
                dropFirst ? "Re-create" : "Create",
                string.Join(", ", indexNames.ToArray()),
                indexNames.Count > 1 ? "es" : "",
                GetName(NameStyleEnum.Database).ToUpper());
        }

        /// <summary>
        /// Looks up each position in Layout.Indexes and passes the resulting array on.
        /// </summary>
        public bool CreateIndexes([NotNull("indexIndexes")] int[] indexIndexes, bool dropFirst, [CanBeNull("reason")] out string reason)
        {
            List<Index> indexList = new List<Index>();
            foreach (int indexIndex in indexIndexes)
            {
                indexList.Add(Layout.Indexes[indexIndex]);
            }
            return CreateIndexes(indexList.ToArray(), dropFirst, out reason);
        }

        public bool CreateIndexes([NotNull("indexes")] Index[] indexes, bool dropFirst, [CanBeNull("reason")] out string reason)
        {
            // Each index is dropped and then created before moving to the next; a missing index
            // counts as dropped. The first failure returns a resource message, leaving earlier
            // indexes already rebuilt and, if creation failed, the current one dropped.
            foreach (Index index in indexes)
            {
                if (!DropIndex(index))
                {
                    reason = RS.COULD_NOT_DROP_INDEX;
                    return false;
                }
                if (!CreateIndex(index))
                {
                    reason = RS.COULD_NOT_CREATE_INDEX;
                    return false;
                }
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// The base version creates nothing and reports success; derived tables can override it.
        /// </summary>
        public virtual bool CreateTriggers(out string reason)
        {
            reason = null;
            return true;
        }

        private string GetColumnName(int columnIndex)
        {
            Column column = Layout.Columns[columnIndex];
            // Returns the database name passed through ObjectName, which is the form the trigger
            // text embeds.
            return ObjectName(column.GetName(NameStyleEnum.Database));
        }

        private void GetColumnNames(out string instanceColumnName, out string profileColumnName, out string userColumnName, out string xidColumnName, out string typeColumnName, out string lastUpdatedColumnName)
        {
            // BaseInstanceTable is checked before InstanceTable, so a table that is both uses
            // BaseInstanceColumn.
            if (this is BaseInstanceTable)
            {
                instanceColumnName = GetColumnName(((BaseInstanceTable)this).BaseInstanceColumn);
            }
            else
            {
                instanceColumnName = (this is InstanceTable) ?
                  GetColumnName(((InstanceTable)this).InstanceColumn)
                : null;
            }

            // Each name is null when the table does not implement the matching interface, and the
            // trigger builders then write their empty literal in its place.
            userColumnName = (this is IUserDbTable) ?
              GetColumnName(((IUserDbTable)this).UserColumn)
            : null;

            xidColumnName = (this is IXidDbTable) ?
              GetColumnName(((IXidDbTable)this).XidColumn)
            : null;

            profileColumnName = (this is IProfileDbTable) ?
              GetColumnName(((IProfileDbTable)this).ProfileColumn)
            : null;

            typeColumnName = (this is ITypeDbTable) ?
              GetColumnName(((ITypeDbTable)this).TypeColumn)
            : null;

            // A LastUpdatedCol of -1 means the layout has no last-updated column.
            lastUpdatedColumnName = (Layout.LastUpdatedCol == -1) ?
              null
            : GetColumnName(Layout.LastUpdatedCol);
        }

        public bool CreateAuditTrigger(out string reason)
        {
            // Drivers for which IsOnline is false, and tables without a last-updated column, have
            // nothing to create; both count as success with no reason.
            if (!Driver.IsOnline() || Layout.LastUpdatedCol == -1)
            {
                reason = null;
                return true;
            }

            List<Tuple<string, string>> commands = new List<Tuple<string, string>>();
            string tableName = GetName(NameStyleEnum.Database);
            string instanceColumnName, profileColumnName, userColumnName, xidColumnName, typeColumnName, lastUpdatedColumnName;
            GetColumnNames(out instanceColumnName, out profileColumnName, out userColumnName, out xidColumnName, out typeColumnName, out lastUpdatedColumnName);
            switch (Driver)
            {
                case DriverEnum.Oracle:
                    // Missing columns are written as the SQL literal of a single space in the
                    // update_audit_table arguments.
                    string command = GetOracleCreateAuditTriggerCommand(instanceColumnName, "' '", profileColumnName, userColumnName, xidColumnName, typeColumnName, lastUpdatedColumnName);
                    // Each command is paired with a script file name under Paths.DataCorePath, and
                    // the two are passed together to ExecuteCreateCommand.
                    string resFilename = System.IO.Path.Combine(Paths.DataCorePath, string.Format("Script_{0}_Trigger.sql", tableName));
                    commands.Add(new Tuple<string, string>(command, resFilename));
                    break;
                case DriverEnum.PostgreSQL:
                    // The function is queued before the trigger because the trigger statement
                    // calls audit_ followed by the table name.
                    command = GetPostgreSQLCreateAuditFunctionCommand(instanceColumnName, "' '", profileColumnName, userColumnName, xidColumnName, typeColumnName, lastUpdatedColumnName);
                    resFilename = System.IO.Path.Combine(Paths.DataCorePath, string.Format("Script_{0}_Function.sql", tableName));
                    commands.Add(new Tuple<string, string>(command, resFilename));
                    command = GetPostgreSQLCreateAuditTriggerCommand();
                    resFilename = System.IO.Path.Combine(Paths.DataCorePath, string.Format("Script_{0}_Trigger.sql", tableName));
                    commands.Add(new Tuple<string, string>(command, resFilename));
                    break;
            }
            // Online drivers other than Oracle and PostgreSQL leave the list empty and fail with a
            // message naming the driver.
            if (commands.Count == 0)
            {
                reason = string.Format("Unsupported driver {0} in CreateAuditTrigger", Driver);
                return false;
            }
            foreach (Tuple<string, string> cmd in commands)
            {
                // Commands run in list order, and the first failure returns ExecuteCreateCommand's
                // reason.
                if (!Database.ExecuteCreateCommand(cmd.Item1, cmd.Item2, out reason)) { return false; }
            }
            reason = null;
            return true;
        }

        public string CreateAuditTriggerDescription()
        {
            // Example: "Fix AUDIT_ORDERS Trigger".
            return string.Format("Fix AUDIT_{0} Trigger", GetName(NameStyleEnum.Database).ToUpper());
        }

        /// <summary>
        /// Drops the PostgreSQL function named audit_ followed by the table name; other drivers,
        /// and tables without a last-updated column, succeed without doing anything. An
        /// XDbException with SQLState 42883 counts as success, and any other state returns its
        /// message.
        /// </summary>
        private bool DropAuditFunction(out string reason)
        {
            if (Driver != DriverEnum.PostgreSQL || Layout.LastUpdatedCol == -1)
            {
                reason = null;
                return true;
            }

            string tableName = ObjectCase(GetName(NameStyleEnum.Database));
            string commandText = string.Format("drop function audit_{0}()", tableName);
            try
            {
                Database.ExecuteScalar(commandText, true);
            }
            catch (XDbException e)
            {
                if (e.SQLState != "42883")
                {
                    reason = e.Message;
                    return false;
                }
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// Builds an Oracle row trigger that stamps the last-updated column on insert and update.
        /// It calls update_audit_table with the old values on delete and, when a key column is
        /// being updated, also on update. Each of the instance, profile, user and type values is a
        /// :n. or :o. reference, or the empty literal when the column is absent.
        /// </summary>
        private string GetOracleCreateAuditTriggerCommand(string instanceColumnName, string empty, string profileColumnName, string userColumnName, string xidColumnName, string typeColumnName, string lastUpdatedColumnName)
        {
            string simpleName = GetName(NameStyleEnum.Database);

            string newInstance = (instanceColumnName == null) ? empty : string.Format("to_char(:n.{0})", instanceColumnName);
            string oldInstance = (instanceColumnName == null) ? empty : string.Format("to_char(:o.{0})", instanceColumnName);

            string newProfile = (profileColumnName == null) ? empty : string.Format(":n.{0}", profileColumnName);
            string oldProfile = (profileColumnName == null) ? empty : string.Format(":o.{0}", profileColumnName);

            string newUser = (userColumnName == null) ? empty : string.Format(":n.{0}", userColumnName);
            string oldUser = (userColumnName == null) ? empty : string.Format(":o.{0}", userColumnName);

            // With an xid column, the user value becomes a case expression: an xid of 0 falls back
            // to the user column, or to the empty literal when there is none; any other xid is
            // converted with to_char.
            if (xidColumnName != null)
            {
                if (userColumnName == null)
                {
                    newUser = string.Format("case :n.{0} when 0 then {1} else to_char(:n.{0}) end", xidColumnName, empty);
                    oldUser = string.Format("case :o.{0} when 0 then {1} else to_char(:o.{0}) end", xidColumnName, empty);
                }
                else
                {
                    newUser = string.Format("case :n.{0} when 0 then :n.{1} else to_char(:n.{0}) end", xidColumnName, userColumnName);
                    oldUser = string.Format("case :o.{0} when 0 then :o.{1} else to_char(:o.{0}) end", xidColumnName, userColumnName);
                }
            }

            string newType = (typeColumnName == null) ? empty : string.Format(":n.{0}", typeColumnName);
            string oldType = (typeColumnName == null) ? empty : string.Format(":o.{0}", typeColumnName);

            string newLastUpdated = (lastUpdatedColumnName == null) ? empty : string.Format(":n.{0}", lastUpdatedColumnName);

            string[] ckColumnNames = new string[] { instanceColumnName, profileColumnName, userColumnName, xidColumnName, typeColumnName };
            string updateCriteria = string.Empty;
            foreach (string columnName in ckColumnNames)
            {
                if (!string.IsNullOrEmpty(columnName))
                {
                    if (updateCriteria.Length != 0) { updateCriteria += " or "; }
                    updateCriteria += string.Format("updating('{0}')", columnName);
                }
            }

            // With no last-updated column, the insert/update branch instead calls
            // update_audit_table with the new values through placeholders {1} to {4};
            // CreateAuditTrigger never reaches that case because it returns early. Otherwise the
            // column is set to the current UTC time as ISO-style text ending in Z.
            string setLastUpdated = lastUpdatedColumnName == null ?
                "update_audit_table({1},{2},'{0}',{3},{4})"
                : string.Format("{0} := {1}", newLastUpdated
                , "to_char(sys_extract_utc(current_timestamp),'YYYY-MM-DD\"T\"HH24:MI:SS\"Z\"')");

            // This text and setLastUpdated are concatenated into the format string before
            // string.Format runs, so their placeholders {0} to {9} are filled from the same
            // argument list.
            string checkUpdate = string.IsNullOrEmpty(updateCriteria) ? "" :
@"    if updating then
      if {9} then
        update_audit_table({5},{6},'{0}',{7},{8});
      end if;
    end if;
";

            // Placeholder order: {0} is the table, {1} to {4} the new instance, profile, type and
            // user, {5} to {8} the old ones, and {9} the update criteria, so update_audit_table
            // receives instance, profile, table name, type and user.
            string retval =
string.Format(
@"create or replace
TRIGGER audit_{0}
before insert or delete or update on {0} 
referencing old as o new as n 
for each row 
begin
  if inserting or updating then
    " + setLastUpdated + ";\r\n" + checkUpdate +
@"  else
    update_audit_table({5},{6},'{0}',{7},{8});
  end if;
end;", simpleName, newInstance, newProfile, newType, newUser, oldInstance, oldProfile, oldType, oldUser, updateCriteria);
            return retval;
        }

        /// <summary>
        /// Builds the PostgreSQL trigger function with the same argument layout as the Oracle
        /// trigger, using new. and old. references and casting to character varying instead of
        /// using to_char.
        /// </summary>
        private string GetPostgreSQLCreateAuditFunctionCommand(string instanceColumnName, string empty, string profileColumnName, string userColumnName, string xidColumnName, string typeColumnName, string lastUpdatedColumnName)
        {
            string newInstance = (instanceColumnName == null) ? empty : string.Format("cast(new.{0} as {1})", instanceColumnName, "character varying");
            string oldInstance = (instanceColumnName == null) ? empty : string.Format("cast(old.{0} as {1})", instanceColumnName, "character varying");

            string newProfile = (profileColumnName == null) ? empty : string.Format("new.{0}", profileColumnName);
            string oldProfile = (profileColumnName == null) ? empty : string.Format("old.{0}", profileColumnName);

            string newUser = (userColumnName == null) ? empty : string.Format("new.{0}", userColumnName);
            string oldUser = (userColumnName == null) ? empty : string.Format("old.{0}", userColumnName);

            if (xidColumnName != null)
            {
                if (userColumnName == null)
                {
                    newUser = string.Format("case new.{0} when 0 then {1} else cast(new.{0} as {2}) end", xidColumnName, empty, "character varying");
                    oldUser = string.Format("case old.{0} when 0 then {1} else cast(old.{0} as {2}) end", xidColumnName, empty, "character varying");
                }
                else
                {
                    newUser = string.Format("case new.{0} when 0 then new.{1} else cast(new.{0} as {2}) end", xidColumnName, userColumnName, "character varying");
                    oldUser = string.Format("case old.{0} when 0 then old.{1} else cast(old.{0} as {2}) end", xidColumnName, userColumnName, "character varying");
                }
            }

            string newType = (typeColumnName == null) ? empty : string.Format("new.{0}", typeColumnName);
            string oldType = (typeColumnName == null) ? empty : string.Format("old.{0}", typeColumnName);

            string newLastUpdated = (lastUpdatedColumnName == null) ? empty : string.Format("new.{0}", lastUpdatedColumnName);

            string[] ckColumnNames = new string[] { instanceColumnName, profileColumnName, userColumnName, xidColumnName, typeColumnName };
            string updateCriteria = string.Empty;
            foreach (string columnName in ckColumnNames)
            {
                if (!string.IsNullOrEmpty(columnName))
                {
                    if (updateCriteria.Length != 0) { updateCriteria += " or "; }
                    updateCriteria += string.Format("new.{0} <> old.{0}", columnName);
                }
            }

            //Get utc via the server.
            string setLastUpdated = lastUpdatedColumnName == null ?
                "update_audit_table({1},{2},'{0}',{3},{4})"
                : string.Format("{0} := {1}", newLastUpdated
                , "to_char(current_timestamp at time zone 'utc','YYYY-MM-DD\"T\"HH24:MI:SS\"Z\"')");

            string checkUpdate = string.IsNullOrEmpty(updateCriteria) ? "" :
@"      if tg_op='UPDATE' then
        if {9} then
          execute update_audit_table({5},{6},'{0}',{7},{8});
        end if;
      end if;
";

            // When the session user equals the fixed literal in the text, the function returns the
            // row unchanged, skipping both the stamp and the audit call. Otherwise insert and
            // update return new after the stamp and any audit call, and delete calls
            // update_audit_table with the old values and returns old.
            string fmt =
@"create or replace
function audit_{0}()
returns trigger
language 'plpgsql'
as
$body$
  begin
    if user='dms' then
      if tg_op='INSERT' or tg_op='UPDATE' then
        return new;
      else
        return old;
      end if;
    end if;
    if tg_op='INSERT' or tg_op='UPDATE' then
      " + setLastUpdated + ";\r\n" + checkUpdate + "      return new;" +
@"
    else
      execute update_audit_table({5},{6},'{0}',{7},{8});
      return old;
    end if;
    return null;
  end;
$body$;";

            // The table name goes through ObjectCase, matching the names used by the trigger
            // command and by DropAuditFunction.
            string simpleName = ObjectCase(GetName(NameStyleEnum.Database));
            string retval = string.Format(fmt, simpleName, newInstance, newProfile, newType, newUser, oldInstance, oldProfile, oldType, oldUser, updateCriteria);
            return retval;
        }

        /// <summary>
        /// Creates a row trigger named after the table with _changed that runs audit_ followed by
        /// the table name before insert, update or delete; the function has to exist already, which
        /// is why CreateAuditTrigger queues it first.
        /// </summary>
        private string GetPostgreSQLCreateAuditTriggerCommand()
        {
            string fmt =
@"create trigger {0}_changed
before insert or update or delete on {0}
for each row
execute procedure audit_{0}();";
            string simpleName = ObjectCase(GetName(NameStyleEnum.Database));
            return string.Format(fmt, simpleName);
        }

        /// <summary>
        /// Convenience overload that discards the already-exists flag and the reason.
        /// </summary>
        public bool Insert([NotNull("columnValues")] ColumnValue[] columnValues)
        {
            bool alreadyExists = false;
            string reason = string.Empty;

            return Insert(columnValues, ref alreadyExists, ref reason);
        }

        public bool Insert([NotNull("columnValues")] ColumnValue[] columnValues, ref bool alreadyExists, ref string reason)
        {
            // Passes fixed values for the full overload's remaining parameters and discards the
            // returned row index.
            return Insert(columnValues, ref alreadyExists, ref reason, false, out int rowIndex, null, true);
        }
    }
}
