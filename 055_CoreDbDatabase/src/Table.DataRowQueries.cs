/*
 * Builds and runs SQL for one table. It covers filtered deletes and truncation, paged, distinct,
 * aggregate, top-N and multi-table join selects, correlated sub-selects, copying rows within or
 * between tables, raw readers and non-queries, plus typed readers for single row values. Most
 * row-returning calls go through GetDataSet and then GetDataSetRows, which picks the result table
 * by the table's database-style name. SQL for this table uses the alias "a", and joined tables
 * take "b", "c" and so on in JoinInfo order. Each command is built on a new connection, and its
 * parameter collection is cleared in a finally block, so the parameters are detached even when
 * execution throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Db.Database
{
	public abstract partial class Table: ITable
	{
        #region Delete All

        /// <summary>
        /// Goes through Delete with the table's current filter, so only rows that pass
        /// GetFilterConditions are removed, not the whole table; unfiltered removes every row.
        /// </summary>
        public int DeleteAll(bool unfiltered = false)
		{
			return Delete(unfiltered ? null : GetFilterConditions());
		}

		public bool Truncate()
		{
            bool result;

            // SQL Server has its own truncate path. Every other driver deletes with no conditions
            // at all, ignoring the table's filter.
            switch (this.Driver)
			{
                case DriverEnum.SQLServer:
                    result = Truncate_SqlServer();
					break;

                default:
                    // Only -1 from Delete counts as failure, so deleting zero rows from an empty
                    // table still reports success.
                    result = (Delete((WhereConditions) null) != -1);
					break;
			}

            if (result)
            {
                // EndDelete runs only after a successful truncate, so a failed attempt triggers
                // none of its follow-up work.
                EndDelete();
            }

            return result;
        }

        #endregion

        #region GetBlobBytes

        /// <summary>
        /// The result is whatever GetBlobStream returns, and the out array is the one that call
        /// set.
        /// </summary>
        public bool GetBlobBytes(int column, WhereConditions whereConditions, out byte[] array)
        {
            // Get the blob (either from disk or the database)
            if (GetBlobStream(column, whereConditions, out array))
            {
                return true;
            }

            return false;
        }

        #endregion

        #region GetDataRows

        #region Utility Functions

        /// <summary>
        /// Returns a driver-specific paged select, where firstRow is 1-based and 0 is read as 1.
        /// orderBy must be a complete " order by ..." clause: SQL Server and Oracle place it inside
        /// over(...), while SQLite appends it after the where clause. Example: firstRow 11, maxRows
        /// 10 gives "row_num between 11 and 20" on SQL Server and Oracle, and "limit 10 offset 10"
        /// on SQLite.
        /// </summary>
        private string GetPagedQueryFormat(string orderBy, string columns, string tableAlias, string where, int firstRow, int maxRows)
		{
            firstRow = firstRow == 0 ? 1 : firstRow;

			switch (this.Driver)
			{
                case DriverEnum.SQLServer:
					// The column list appears both inside the CTE and in the outer select. The CTE
					// is aliased with tableAlias, so alias-qualified names such as a.col still
					// resolve in the outer select.
					return String.Format("with TempTable as (select row_number() over({0}) as row_num, {1} from {2} {3}) select {1} from TempTable as {6} where row_num between {4} and {5}",
                        orderBy, columns, TableAsAlias(tableAlias), where, firstRow, firstRow + maxRows - 1, tableAlias);

                case DriverEnum.SQLite:
                    // SQLite offsets are zero-based, which is why one is subtracted from the
                    // 1-based firstRow.
                    return String.Format("select {0} from {1} {2} {3} limit {4} offset {5}",
                        columns, TableAsAlias(tableAlias), where, orderBy, maxRows, firstRow - 1);

                case DriverEnum.Oracle:
					return String.Format("select {1} from (select row_number() over({0}) as row_num, {1} from {2} {3}) {6} where row_num between {4} and {5}",
						orderBy, columns, TableAsAlias(tableAlias), where, firstRow, firstRow + maxRows - 1, tableAlias);
			}

            // A null result tells the caller that this driver has no paged form, so the plain
            // select is used instead.
            return null;
        }

        private string GetCommandText(
            int[] columns,
            WhereConditions whereConditions,
            OrderBy[] orderBy,
            bool distinct,
            IDataParameterCollection parameters,
            int firstRow,
            int maxRows)
        {
            return GetCommandText(columns, null, whereConditions, orderBy, distinct, parameters, firstRow, maxRows);
        }

        private string GetCommandText(
            int[] columns,
            AggregateColumn aggregateColumn,
            WhereConditions whereConditions,
            OrderBy[] orderBy,
            bool distinct,
            IDataParameterCollection parameters,
            int firstRow,
            int maxRows)
        {
            // Where conditions are qualified with alias "a", and "a" is the only alias registered
            // as in use for this single-table query.
            string where = SQLWhereClause(whereConditions, parameters, "a", new HashSet<string> { "a" });
            string orderByClause = SQLOrderByClause(orderBy, columns);

            string groupBy = String.Empty;
            if (aggregateColumn != null)
            {
                // For aggregate queries, every listed non-aggregate column becomes a group-by
                // column.
                groupBy = " group by " + SQLColumnList(columns, null, "a", false);
            }

            // Paging applies only when both firstRow and maxRows differ from -1. A -1 in either
            // one returns the whole result.
            if (firstRow != -1 && maxRows != -1)
            {
                if (String.IsNullOrEmpty(orderByClause))
                {
                    // row_number() over(...) needs an order, and limit/offset is only repeatable
                    // with one, so the primary index columns are used when the caller gave no
                    // ordering.
                    orderByClause = " order by " + SQLPrimaryIndexColumnList("a");
                }

                string pagedQuery = GetPagedQueryFormat(orderByClause, SQLColumnList(columns, aggregateColumn, "a", true), "a", where, firstRow, maxRows);

                if (pagedQuery != null)
                {
                    return pagedQuery;
                }
            }

            // The pieces are concatenated in the order SQL requires: select list, where, group by,
            // then order by.
            return
                SQLSelectStatement(columns, aggregateColumn, "a", distinct) +
                where + groupBy + orderByClause;
        }

        /// <summary>
        /// A null DataSet gives false and null rows. Otherwise the rows come from the DataSet table
        /// named with the database-style table name.
        /// </summary>
        private bool GetDataSetRows(DataSet dataSet, out DataRowCollection rows)
        {
            if (dataSet == null)
            {
                rows = null;
                return false;
            }

            rows = dataSet.Tables[GetName(NameStyleEnum.Database)].Rows;
            return true;
        }

        #endregion

        #region GetDataRows

        public bool GetDataRows(int[] columns, WhereConditions whereConditions, OrderBy[] orderBy, Dictionary<int, ZippedFilesIn> columnZippedFilesIn, out DataRowCollection rows)
        {
            // This overload carries the zipped-files map and never pages.
            return GetDataSetRows(GetDataSet(columns, null, whereConditions, orderBy, false, false, -1, -1, columnZippedFilesIn), out rows);
        }

        public bool GetDataRows(int[] columns, WhereConditions whereConditions, OrderBy[] orderBy, out DataRowCollection rows)
        {
            // Passing -1 for both paging values disables paging.
            return GetDataRows(columns, whereConditions, orderBy, -1, -1, out rows);
        }

        public bool GetDataRows(int[] columns, WhereConditions whereConditions, OrderBy[] orderBy, int firstRow, int maxRows, out DataRowCollection rows)
        {
            return GetDataSetRows(GetDataSet(columns, null, whereConditions, orderBy, false, false, firstRow, maxRows, null), out rows);
        }
        #endregion

        #region Distinct GetDataRows

        public bool GetDataRowsDistinct(int[] columns, WhereConditions whereConditions, OrderBy[] orderBy, out DataRowCollection rows)
        {
            return GetDataSetRows(GetDataSetDistinct(columns, whereConditions, orderBy), out rows);
        }

        #endregion

        #region GetAggregateDataRows

        public bool GetAggregateDataRows(int[] columns, AggregateColumn aggregateColumn,
            WhereConditions whereConditions, OrderBy[] orderBy, out DataRowCollection rows)
        {
            DataSet dataSet = GetDataSet(columns, aggregateColumn, whereConditions, orderBy, false, false, -1, -1, null);
            return GetDataSetRows(dataSet, out rows);
        }

        #endregion

        #region Selection Set Datarows

        /// <summary>
        /// Renames result columns by position, so the i-th name in columns.Names goes to the i-th
        /// column of the first table. The names must therefore be in the same order as columns.IDs.
        /// A null DataSet passes straight through.
        /// </summary>
        private static DataSet SetSelectionDataSetColumns(DataSet dataSet, SelectionSetColumns columns)
        {
            if (dataSet == null)
            {
                return null;
            }
            DataColumnCollection selectionSetColumns = dataSet.Tables[0].Columns;
            for (int columnsCounter = 0; columnsCounter < columns.Names.Count; columnsCounter++)
            {
                selectionSetColumns[columnsCounter].ColumnName = columns.Names[columnsCounter];
            }
            
            return dataSet;
        }

        public DataSet GetSelectionDataSet(SelectionSetColumns columns, WhereConditions where, OrderBy[] orderBy)
        {
            // The selection set's column IDs choose and order the selected columns, and their
            // names then relabel the result.
            return SetSelectionDataSetColumns(GetDataSet(columns.IDs.ToArray(), null, where, orderBy, false, false, -1, -1, null), columns);
        }

        public DataSet GetSelectionDataSetDistinct(SelectionSetColumns columns, WhereConditions where, OrderBy[] orderBy)
        {
            return SetSelectionDataSetColumns(GetDataSetDistinct(columns.IDs.ToArray(), where, orderBy), columns);
        }

        #endregion

        #region GetDataSetDistinct

        private DataSet GetDataSetDistinct(int[] columns, WhereConditions whereConditions, OrderBy[] orderBy)
        {
            // Differs from the plain row queries only in passing true for the two flags they pass
            // as false. It never pages.
            return GetDataSet(columns, null, whereConditions, orderBy, true, true, -1, -1, null);
        }

        #endregion

        #region GetTopXDataRows
        public bool GetTopXDataRows(int count, int[] columns, WhereConditions where, OrderBy[] orderBy, out DataRowCollection rows)
        {
            return GetDataSetRows(GetTopXDataSet(count, columns, where, orderBy), out rows);
        }
        #endregion

        #endregion

        #region Database Query Execute

        /// <summary>
        /// Returns false when the table is not attached to a database and server. The connection
        /// and command are disposed by the using blocks once the fill returns or throws.
        /// </summary>
        protected bool FillDataSet(DataSet dataSet, string tableName, IList<Column> columns, string commandText)
        {
            Database database = this.Database;
            Server server = this.Server;
            if (database == null || server == null)
            {
                return false;
            }

            using (XConnection conn = database.NewConnection())
            using (XCommand command = server.CreateCommand(conn, commandText))
            {
                try
                {
                    return database.FillDataSet(dataSet, tableName, columns, command);
                }
                finally
                {
                    command.Parameters.Clear();
                }
            }
        }

        /// <summary>
        /// Sorts on every primary index column in index order, and applies the table's current
        /// filter.
        /// </summary>
        public DataSet GetAllKeys()
        {
            List<OrderBy> orderBy = new List<OrderBy>();
            foreach (int c in Layout.PrimaryIndexColumns())
            {
                orderBy.Add(new OrderBy(c, false));
            }

            return GetDataSet(Layout.PrimaryIndexColumns(), null,
                GetFilterConditions(), orderBy.ToArray(), false, false, -1, -1, null);
        }

        /// <summary>
        /// When filtered, each primary key column that GetValueForColumnNotInDataSet gives a
        /// non-null, non-DBNull value for adds an equality condition. Key columns with no value
        /// leave the result unrestricted on that column. When unfiltered, the where is null.
        /// </summary>
        private DataSet GetPrimaryKeyDataSet(bool filtered)
        {
            List<int> primaryColumns = new List<int>();
            WhereConditions where = filtered ? new WhereConditions() : null;
            object val;
            foreach (int column in Layout.PrimaryIndexColumns())
            {
                if (where != null)
                {
                    val = GetValueForColumnNotInDataSet(column);
                    if (val != null && val != DBNull.Value)
                    {
                        where.And(new WhereCondition(column, val));
                    }
                }

                primaryColumns.Add(column);
            }

            return GetDataSet(primaryColumns.ToArray(), null, where, null, false, false, -1, -1, null);
        }

        #region Join Queries

        /// <summary>
        /// A convenience overload that runs a non-distinct inner join.
        /// </summary>
        public DataSet GetJoin(int[] myColumns,
            Table otherTable,
            int[] otherTableColumns,
            int[] myColumnsMatch, int[] otherTableColumnsMatch,
            WhereConditions myAdditionalWhereClause,
            WhereConditions otherTableAdditionalWhereClause,
            string joinTableName)
        {
            return GetJoin(myColumns, otherTable, otherTableColumns, myColumnsMatch, otherTableColumnsMatch,
                myAdditionalWhereClause, otherTableAdditionalWhereClause, joinTableName, false, JoinTypeEnum.Inner);
        }

        public DataSet GetJoin(int[] myColumns,
            Table otherTable,
            int[] otherTableColumns,
            int[] myColumnsMatch, int[] otherTableColumnsMatch,
            WhereConditions myAdditionalWhereClause,
            WhereConditions otherTableAdditionalWhereClause,
            string joinTableName,
            bool distinct,
            JoinTypeEnum joinType)
        {
            // Pairs myColumnsMatch[i] with otherTableColumnsMatch[i]. Example: {2, 5} matched with
            // {0, 1} yields a.col2 = b.col0 and a.col5 = b.col1. The second array needs at least
            // as many entries as the first.
            JoinCondition[] joinConditions = new JoinCondition[myColumnsMatch.Length];
            for (int i = 0; i < myColumnsMatch.Length; i++)
            {
                joinConditions[i] = new JoinCondition(this, myColumnsMatch[i], otherTable, otherTableColumnsMatch[i]);
            }

            return GetMultipleJoin(myColumns, new JoinInfo[] {
                new JoinInfo(otherTable, otherTableColumns, joinConditions, otherTableAdditionalWhereClause)
            }, myAdditionalWhereClause, joinTableName, distinct, joinType);
        }

        public DataSet GetMultipleJoin(
            int[] myColumns,
            JoinInfo[] joinInfo,
            WhereConditions myWhere,
            string joinTableName,
            bool distinct,
            JoinTypeEnum joinType)
        {
            // Returns null when no database or server is attached. It also returns null when a
            // database exception occurs or any blob load fails.
            Database database = this.Database;
            Server server = this.Server;

            if (database == null || server == null)
            {
                return null;
            }

            DataSet joinDataSet = new DataSet(joinTableName + "_DataSet");

            using (XConnection conn = database.NewConnection())
            using (XCommand command = server.CreateCommand(conn, ""))
            {
                // Filled by GetMultipleJoinSql with Column descriptors in the same order as the
                // select list, so the fill can type each result column.
                List<Column> joinedColumns = new List<Column>();
                command.CommandText = GetMultipleJoinSql(myColumns, joinInfo, 
                    myWhere, distinct, joinType, command.Parameters, joinedColumns);

                try
                {
                    database.FillDataSet(joinDataSet, joinTableName, joinedColumns.ToArray(), command, false);

                    string reason;

                    // After the fill, blobs kept on the file system are loaded, first for this
                    // table's columns and then for each joined table's. Any failure discards the
                    // whole result, and the reason string is not passed on.
                    if(myColumns != null && !GetBlobsFromFileSystem(joinDataSet, myColumns, null, out reason))
                    {
                        return null;
                    }

                    foreach (JoinInfo info in joinInfo)
                    {
                        if (info.ColumnsInResult != null)
                        {
                            // Reads ColumnsInResult after GetMultipleJoinSql has run, so any
                            // primary key columns it appended to the JoinInfo are included here.
                            if (!info.OtherTable.GetBlobsFromFileSystem(joinDataSet, info.ColumnsInResult, null, out reason))
                            {
                                return null;
                            }
                        }
                    }
                }
                catch (XDbException)
                {
                    joinDataSet = null;
                }
                finally
                {
                    command.Parameters.Clear();
                }
            }

            return joinDataSet;
        }

        /// <summary>
        /// Produces "select [distinct] columns from table a [joins] [where]". Along the way it
        /// appends one Column to columnArray per selected column, in select order. The where
        /// conditions of this table and of each joined table are merged into one where clause.
        /// </summary>
        private string GetMultipleJoinSql(
            int[] myColumns,
            JoinInfo[] joinInfo,
            WhereConditions myWhere,
            bool distinct,
            JoinTypeEnum joinType,
            IDataParameterCollection paremeters,
            List<Column> columnArray)
        {
            int columnCount = 0; // Total count of all columns selected

            // Build the select column list, and column array for DataSets
            System.Text.StringBuilder select = new System.Text.StringBuilder();
            select.Append("select ");
            if (distinct)
            {
                select.Append("distinct ");
            }

            if (this.HasBlobStoragePath && Layout.HasBlobs)
            {
                // Check if blob columns that will be stored on the file system are supposed to
                // be read. If so, add this table's primary key to the select list (if it's not
                // already there) so blobs can be retrieved even if their columns are specified
                // in the select list.
                foreach (int blobColumn in Layout.BlobColumns())
                {
                    if (myColumns != null && Array.IndexOf(myColumns, blobColumn) != -1)
                    {
                        foreach (int primaryColumn in Layout.PrimaryIndexColumns())
                        {
                            if (Array.IndexOf(myColumns, primaryColumn) == -1)
                            {
                                // Grows the array by one for each missing key column. Example:
                                // myColumns {3, 7} with primary key {0} becomes {3, 7, 0}. Only
                                // this local copy changes; the caller's array is left as it was.
                                int[] newMyColumns = new int[myColumns.Length + 1];
                                Array.Copy(myColumns, newMyColumns, myColumns.Length);
                                newMyColumns[myColumns.Length] = primaryColumn;
                                myColumns = newMyColumns;
                            }
                        }
                        break;
                    }
                }
            }

            if (myColumns != null && myColumns.Length > 0)
            {
                // columnCount records whether anything is already selected, which decides if a
                // comma must come before the joined tables' columns.
                columnCount += myColumns.Length;
                select.Append(SQLColumnList(myColumns, "a", true));

                foreach (int column in myColumns)
                {
                    columnArray.Add(Layout.Columns[column]);
                }
            }

            System.Text.StringBuilder where = new System.Text.StringBuilder();
            where.Append(SQLWhereClause(myWhere, paremeters, "a", new HashSet<string> { "a" }));

            // Track the alias of each table so join conditions can resolve them
            List<object[]> aliases = new List<object[]>();
            // Each entry pairs a Table with its alias. AliasForTable looks tables up in this list
            // when join conditions are written.
            aliases.Add(new object[] { this, "a" });

            char tableAlpha = 'b'; // This is a counter that tracks the joined table alias'

            bool andRequiredForMyWhere = false; // NOTE: This variable tracks whether the existing where clause
            // has already been wrapped in parentheses, so that the joined
            // tables' conditions can be appended with "and "

            StringBuilder joinedTables = new System.Text.StringBuilder();

            foreach (JoinInfo info in joinInfo)
            {
                if (info.OtherTable.HasBlobStoragePath && info.OtherTable.Layout.HasBlobs)
                {
                    // Check if blob columns that will be stored on the file system are
                    // supposed to be read. If so, add the other table's primary key to
                    // the select list (if it's not already there) so blobs can be
                    // retrieved even if their columns are specified in the select list.
                    foreach (int blobColumn in info.OtherTable.Layout.BlobColumns())
                    {
                        if (info.ColumnsInResult != null
                            && Array.IndexOf(info.ColumnsInResult, blobColumn) != -1)
                        {
                            foreach (int primaryColumn in info.OtherTable.Layout.PrimaryIndexColumns())
                            {
                                if (Array.IndexOf(info.ColumnsInResult, primaryColumn) == -1)
                                {
                                    int[] newMyColumns = new int[info.ColumnsInResult.Length + 1];
                                    Array.Copy(info.ColumnsInResult, newMyColumns, info.ColumnsInResult.Length);
                                    newMyColumns[info.ColumnsInResult.Length] = primaryColumn;
                                    // Unlike this table's list, the extended array is stored back
                                    // into the JoinInfo, so the caller's JoinInfo object keeps the
                                    // added key columns.
                                    info.ColumnsInResult = newMyColumns;
                                }
                            }
                            break;
                        }
                    }
                }

                // Construct an alias  for this joined table
                string alias = (tableAlpha++).ToString();

                if (info.ColumnsInResult != null
                    && info.ColumnsInResult.Length > 0)
                {
                    if (columnCount > 0)
                    {
                        select.Append(",");
                    }

                    columnCount += info.ColumnsInResult.Length;
                    select.Append(info.OtherTable.SQLColumnList(info.ColumnsInResult, alias, true));

                    foreach (int column in info.ColumnsInResult)
                    {
                        columnArray.Add(info.OtherTable.Layout.Columns[column]);
                    }
                }

                // Determine the type of join
                string joinTypeClause = string.Empty;
                // The same join type applies to every joined table. A value not listed below
                // leaves the clause empty, which produces a plain "join".
                switch (joinType)
                {
                    case JoinTypeEnum.FullOuter:
                        joinTypeClause = "full outer ";
                        break;

                    case JoinTypeEnum.Inner:
                        joinTypeClause = "inner ";
                        break;

                    case JoinTypeEnum.LeftOuter:
                        joinTypeClause = "left outer ";
                        break;

                    case JoinTypeEnum.RightOuter:
                        joinTypeClause = "right outer ";
                        break;
                }

                joinedTables.AppendFormat(" {0}join {1} on ", joinTypeClause, info.OtherTable.TableAsAlias(alias));

                // Register the alias of this joined table
                aliases.Add(new object[] { info.OtherTable, alias });

                for (int j = 0; j < info.JoinConditions.Length; j++)
                {
                    JoinCondition j_cond = info.JoinConditions[j];
                    if (j > 0)
                    {
                        joinedTables.Append(" and ");
                    }

                    // A null TableA or TableB in a condition stands for this table or the table
                    // currently being joined.
                    Table tableA = j_cond.TableA ?? this;
                    Table tableB = j_cond.TableB ?? info.OtherTable;

                    string aliasA = tableA.AliasForTable(aliases);
                    string aliasB = tableB.AliasForTable(aliases);

                    joinedTables.AppendFormat("{0} = {1}",
                        tableA.SQLColumnName(j_cond.ColumnA, aliasA),
                        tableB.SQLColumnName(j_cond.ColumnB, aliasB));
                }

                // The joined table's own conditions are qualified with its alias, and share the
                // command's parameter collection.
                string joinWhere = info.OtherTable.SQLWhereClause(info.WhereConditions, paremeters, alias, new HashSet<string> { alias });
                // Merging works like this: a joined table's " where " prefix (7 characters) is
                // stripped, the existing where is wrapped in parentheses just once after its own
                // prefix, and the new part is added as " and (...)". Example: " where a.x = @p0"
                // followed by " where b.y = @p1" becomes " where (a.x = @p0) and (b.y = @p1)".
                if (where.Length > 0)
                {
                    if (joinWhere.Length > 0 && joinWhere.StartsWith(" where "))
                    {
                        joinWhere = joinWhere.Remove(0, 7);
                        if (!andRequiredForMyWhere)
                        {
                            where.Insert(7, "(");
                            where.Append(")");
                            andRequiredForMyWhere = true;
                        }

                        where.AppendFormat(" and ({0})", joinWhere);
                    }
                }
                else
                {
                    where.Append(joinWhere);
                }
            }

            // The joins follow "from table a", and the merged where comes last.
            select.AppendFormat(" from {0} {1}{2}", TableAsAlias("a"), joinedTables.ToString(), where);

            return select.ToString();
        }
        #endregion

        /// <summary>
        /// On success the reader is returned and the open connection is handed out through conn, so
        /// the caller must close and dispose it once the reader is finished. If opening or
        /// executing throws, or no reader comes back, the finally block closes and disposes the
        /// connection, and conn stays null.
        /// </summary>
        public IDataReader ExecuteReader(string commandText, CommandBehavior behavior, out XConnection conn)
        {
            conn = null;

            Database database = this.Database;
            Server server = this.Server;
            if (database == null || server == null)
            {
                return null;
            }

            IDataReader reader = null;
            XConnection cn = database.NewConnection();
            XCommand cmd = server.CreateCommand(cn, "");
            
            try
            {
                server.OpenConnection(cn);
                cmd.CommandText = commandText;
                reader = server.ExecuteReader(cmd, behavior);
            }
            finally
            {
                if (reader == null)
                {
                    server.CloseConnection(cn);
                    cn.Dispose();
                }
            }

            if (reader != null)
            {
                conn = cn;
            }

            return reader;
        }
        #region Insert Copy Update (Database) Queries

        /// <summary>
        /// Builds the correlated sub-select "select * from inner alias where ...", which ties the
        /// inner table's columns to the outer table's.
        /// </summary>
        private static string SQLSubSelect(
            Table innerTable, string innerAlias, int[] innerColumns,
            Table outerTable, string outerAlias, int[] outerColumns,
            WhereConditions innerAdditionalWhere,
            IDataParameterCollection paremeters,
            HashSet<string> usedTableAliases)
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();
            sql.AppendFormat("select * from {0}", innerTable.TableAsAlias(innerAlias));
            string where = SQLSubSelectWherePhrase(innerTable, innerAlias, innerColumns, outerTable, outerAlias, outerColumns,
                innerAdditionalWhere, paremeters, usedTableAliases);
            if (where.Length != 0)
            {
                sql.AppendFormat(" where {0}", where);
            }
            return sql.ToString();
        }

        private static string SQLSubSelectWherePhrase(
            Table innerTable, string innerAlias, int[] innerColumns,
            Table outerTable, string outerAlias, int[] outerColumns,
            WhereConditions innerAdditionalWhere,
            IDataParameterCollection paremeters,
            HashSet<string> usedTableAliases)
        {
            StringBuilder where = new StringBuilder();

            // Pairs innerColumns[i] with outerColumns[i]. Example: inner {1} and outer {4} give
            // "i.col1 = o.col4", using the inner and outer aliases passed in.
            for (int i = 0; i < innerColumns.Length; ++i)
            {
                if (where.Length != 0)
                {
                    where.Append(" and ");
                }
                where.AppendFormat("{0} = {1}",
                                   innerTable.SQLColumnName(innerColumns[i], innerAlias),
                                   outerTable.SQLColumnName(outerColumns[i], outerAlias));
            }

            // When column equalities exist, the extra restriction is added after "and" in
            // parentheses; otherwise it becomes the whole phrase.
            string innerRestriction = innerTable.SQLWherePhrase(innerAdditionalWhere, paremeters, innerAlias, usedTableAliases);
            if (where.Length != 0)
            {
                where.AppendFormat(" and ({0})", innerRestriction);
            }
            else
            {
                where.Append(innerRestriction);
            }
            return where.ToString();
        }

        public int InsertColumnsFromTable(Table sourceTbl, Table destTbl, ColumnValue[] sourceValues,
                        ColumnValue[] destValues, ColumnMap cols, ref bool alreadyExists, ref string reason,
                        bool returnIdentity, out int ident)
        {
            // No extra where is passed. EndInsert runs only when a positive count comes back.
            int ret = InsertColumnsFromTable2(sourceTbl, destTbl, sourceValues, null, destValues, cols, ref alreadyExists, ref reason, returnIdentity, out ident);
            if (ret > 0)
            {
                EndInsert();
            }
            return ret;
        }

        public int UpdateColumnsFromTable(Table sourceTbl, Table destTbl, ColumnValue[] sourceValues, ColumnValue[] destValues,
                        ColumnValue[] destPrimaryValues, ColumnMap cols)
        {
            // EndUpdate runs only when at least one row was updated.
            int ret = UpdateColumnsFromTable2(sourceTbl, destTbl, sourceValues, destValues, destPrimaryValues, cols);
            if (ret > 0)
            {
                EndUpdate();
            }
            return ret;
        }

        /// <summary>
        /// Copies rows of this table back into itself. Columns named in columnsToChange get the
        /// given values, and every other column is mapped onto itself. If the insert fails because
        /// rows already exist, it falls back to reading the source rows and inserting them one by
        /// one.
        /// </summary>
        public int CopyFromSelf(ColumnValue[] columnsToChange, ColumnValue[] sourceWhere, WhereConditions additionalWhere)
        {
            if(this.HasBlobStoragePath)
            {
                throw new Exception(@"CopyFromSelf doesn't work with blobs on file-system yet.");
            }

            ColumnMap map = new ColumnMap();
            List<ColumnValue> destValues = new List<ColumnValue>();

            int[] allColumns = GetAllColumns();
            foreach (int i in allColumns)
            {
                bool changed = false;
                // The default value is an unmodified reference to the same column. It is replaced
                // by the first matching entry in columnsToChange.
                object v = new ModifiedColumn(i, ModifiedColumn.ModifyFunctionEnum.None, null, null);
                foreach (ColumnValue cv in columnsToChange)
                {
                    if (cv.Column == i)
                    {
                        changed = true;
                        v = cv.Value;
                        break;
                    }
                }
                if (!changed)
                {
                    // Only unchanged columns go into the map, but every column gets an entry in
                    // destValues.
                    map.Add(i, i);
                }
                destValues.Add(new ColumnValue(i, v));
            }

            bool alreadyExists = false;
            string reason = String.Empty;
            int ident;
            int ret = InsertColumnsFromTable2(this, this, sourceWhere, additionalWhere, destValues.ToArray(), map,
                                              ref alreadyExists, ref reason, false, out ident);
            if (ret > 0)
            {
                EndInsert();
            }
            else if (ret < 0)
            {
                if (alreadyExists)
                {
                    // Reselects the source rows using the same equality conditions as the copy,
                    // plus additionalWhere.
                    WhereConditions cond = new WhereConditions();
                    foreach (ColumnValue cv in sourceWhere)
                    {
                        cond.And(new WhereCondition(cv.Column, cv.Value));
                    }

                    if (additionalWhere != null)
                    {
                        cond.And(additionalWhere);
                    }

                    DataRowCollection amendRows;
                    if (GetDataRows(allColumns, cond, null, out amendRows) && amendRows != null)
                    {
                        int failures = 0;

                        foreach (DataRow row in amendRows)
                        {
                            foreach (ColumnValue cv in columnsToChange)
                            {
                                row[GetColumnName(cv.Column, NameStyleEnum.Database)] = cv.Value;
                            }

                            List<ColumnValue> insertCols = new List<ColumnValue>();
                            // Each value's position in ItemArray is used as its column index. This
                            // only matches when the row's columns follow the table's column
                            // numbering.
                            for (int i = 0; i < row.ItemArray.Length; ++i)
                            {
                                insertCols.Add(new ColumnValue(i, row.ItemArray[i]));
                            }

                            bool amendAlreadyExists = false;
                            // A row rejected only because it already exists is not counted as a
                            // failure.
                            if (!Insert(insertCols.ToArray(), ref amendAlreadyExists, ref reason)
                                && !amendAlreadyExists)
                            {
                                ++failures;
                            }
                        }

                        // Returns the number of rows read when none failed, otherwise the negated
                        // failure count. Example: 5 rows with 2 failures gives -2.
                        ret = failures == 0 ? amendRows.Count : -failures;
                    }
                }
            }

            return ret;
        }
        #endregion

        /// <summary>
        /// The base implementation does nothing; derived tables override it if they keep a cache.
        /// </summary>
        public virtual void ResetCache()
        {
        }

        #region Format Helper Function (DataRows -> Datatypes)

        public string GetColumnAsString(int columnIndex, DataRow row)
        {
            // Treats a null value as allowed, the same as passing true to the other overload.
            return IDbUtils.ObjectToString(GetColumnValue(row, columnIndex), true);
        }

        public string GetColumnAsString(int columnIndex, DataRow row, bool allowNull)
        {
            return IDbUtils.ObjectToString(GetColumnValue(row, columnIndex), allowNull);
        }

        /// <summary>
        /// Like the other typed readers, this fetches the value with GetColumnValue and converts it
        /// with the matching IDbUtils function.
        /// </summary>
        public int GetColumnAsInteger(int columnIndex, DataRow row)
        {
            return IDbUtils.ObjectToInteger(GetColumnValue(row, columnIndex));
        }

        public long GetColumnAsLong(int columnIndex, DataRow row)
        {
            return IDbUtils.ObjectToLong(GetColumnValue(row, columnIndex));
        }

        public int GetIntegerFromBinString(int columnIndex, DataRow row)
        {
            // The value is read as a string with null allowed, and that string is then parsed by
            // StringToBinNumber.
            return StringToBinNumber(IDbUtils.ObjectToString(GetColumnValue(row, columnIndex), true));
        }

        public DateTime GetColumnAsDateTime(int columnIndex, DataRow row)
        {
            return IDbUtils.ObjectToDateTime(GetColumnValue(row, columnIndex));
        }

        public XWDateTime GetColumnAsXDateTime(int columnIndex, DataRow row)
        {
            return IDbUtils.ObjectToXDateTime(GetColumnValue(row, columnIndex));
        }

        public bool GetColumnAsBoolean(int columnIndex, DataRow row)
        {
            return IDbUtils.ObjectToBoolean(GetColumnValue(row, columnIndex));
        }

        public decimal GetColumnAsDecimal(int columnIndex, DataRow row)
        {
            return IDbUtils.ObjectToDecimal(GetColumnValue(row, columnIndex));
        }

        public double GetColumnAsDouble(int columnIndex, DataRow row)
        {
            return IDbUtils.ObjectToDouble(GetColumnValue(row, columnIndex));
        }

        public byte[] GetColumnAsBlob(int columnIndex, DataRow row)
        {
            return IDbUtils.ObjectToBlob(GetColumnValue(row, columnIndex));
        }

        #endregion

        /// <summary>
        /// Returns -1 when no database or server is attached; otherwise returns whatever
        /// server.ExecuteNonQuery reports. The connection is opened explicitly, and the finally
        /// block closes it and clears the parameters even if execution throws.
        /// </summary>
        protected int ExecuteNonQuery(string commandText, bool layoutChange)
        {
            Database database = this.Database;
            Server server = this.Server;
            if (database == null || server == null)
            {
                return -1;
            }

            using (XConnection connection = database.NewConnection())
            using (XCommand command = server.CreateCommand(connection, ""))
            {
                try
                {
                    server.OpenConnection(connection);
                    command.CommandText = commandText;
                    // layoutChange is passed on to the server unchanged.
                    return server.ExecuteNonQuery(command, layoutChange);
                }
                finally
                {
                    command.Parameters.Clear();
                    server.CloseConnection(connection);
                }
            }
        }

        /// <summary>
        /// The base version changes nothing and reports success with a null reason; derived tables
        /// override it.
        /// </summary>
        public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, List<string> descriptionsOnly, out string reason)
        {
            reason = null;
            return true;
        }

        #endregion
    }
}
