/*
 * Moves a table's rows between the database and XML files in both directions, tracking rows by
 * their primary key values. On export, WriteToXml can first write a "_keys" file listing every
 * primary key combination that a WHERE condition selects, and then WriteHelper writes the data and
 * schema files from the DataSet that WriteToDataSet fills. On import, UpdateDeletes runs
 * LoadDeleteKeysFromXml and LoadDeleteKeysFromDataXml to collect a de-duplicated table of keys
 * from the keys file and the data files. DeleteFromKeys then turns each key into WHERE conditions
 * and deletes in batches, using the static key-list helpers to check and consume a list of keys
 * already in the table. The two ToSQL overloads render string and byte values as SQL literals or
 * parameters, depending on the driver.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Core.Data;
using Core.Data.Res;
using Core.Interface;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.NoRes;

namespace Core.Db.Database
{
    public abstract partial class Table : 
        ITable
    {
        /// <summary>
        /// Keeps the entries of existingKeys that ExistingKeyMatchesPrimaryKey accepts, in list
        /// order, and stops once atMost matches are collected. A null input list gives null rather
        /// than an empty list, and callers check for both.
        /// </summary>
        internal static List<Dictionary<int, object>> GetMatchingExistingKeys(List<Dictionary<int, object>> existingKeys,
            Dictionary<int, object> primaryKeyColumnValues, int? atMost = null)
        {
            if (existingKeys == null)
                return null;
            var ret = new List<Dictionary<int, object>>();
            foreach (var key in existingKeys)
            {
                if (ExistingKeyMatchesPrimaryKey(key, primaryKeyColumnValues))
                {
                    ret.Add(key);
                    // Because the count is checked only after an Add, an atMost of zero or less is
                    // never reached and sets no limit. An atMost of 1 stops at the first match.
                    if (atMost != null && ret.Count == atMost)
                        break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Asks for at most one match, so the scan ends early. It returns false and a null key when
        /// the list is null or nothing matches.
        /// </summary>
        internal static bool GetExistingKey(List<Dictionary<int, object>> existingKeys, Dictionary<int, object> primaryKeyColumnValues, out Dictionary<int, object> existingKey)
        {
            existingKey = null;
            var matches = GetMatchingExistingKeys(existingKeys, primaryKeyColumnValues, 1);
            if (matches == null || matches.Count == 0)
                return false;
            existingKey = matches[0];
            return true;
        }

        /// <summary>
        /// The matches are gathered first and removed afterwards, because removing items from
        /// existingKeys while enumerating it would throw. List.Remove compares these dictionaries
        /// by reference, which works here because the matches are the same instances held in the
        /// list.
        /// </summary>
        internal static void RemoveExistingKeys(List<Dictionary<int, object>> existingKeys,
            Dictionary<int, object> primaryKeyColumnValues)
        {
            var existingKeysToRemove = GetMatchingExistingKeys(existingKeys, primaryKeyColumnValues);
            if (existingKeysToRemove == null)
                return;
            foreach (var existingKey in existingKeysToRemove)
            {
                existingKeys.Remove(existingKey);
            }
        }

        /// <summary>
        /// Only acts for a table that implements both interfaces with XidXorInstance set, and only
        /// when values already holds both the XID and the instance column. A nonzero XID forces the
        /// instance to 0; otherwise the XID becomes 0L. For example, xid=5 and instance=3 gives
        /// instance 0, while xid=0 or null with instance=3 gives xid 0L, so at most one of the two
        /// stays nonzero.
        /// </summary>
        void FixInstanceXorXidColumns(Dictionary<int, object> values)
        {
            var xTable = this as IXidDbTable;
            if (xTable == null || !xTable.XidXorInstance)
                return;
            var iTable = this as IInstanceDbTable;
            if (iTable == null)
                return;
            object xidValue;
            if (!values.TryGetValue(xTable.XidColumn, out xidValue))
                return;
            object value;
            if (!values.TryGetValue(iTable.InstanceColumn, out value))
                return;
            if (xidValue != null && IDbUtils.ObjectToLong(xidValue) != 0L)
            {
                // must be an XID!
                value = 0;
                values[iTable.InstanceColumn] = value;
            }
            else
            {
                // must be an instance value!
                xidValue = 0L;
                values[xTable.XidColumn] = xidValue;
            }
            // After the first branch, value holds the instance value that was kept. When the XID
            // won, value is 0, so this step leaves the XID untouched.
            if (value != null && IDbUtils.ObjectToInteger(value) != 0)
            {
                xidValue = 0L;
                values[xTable.XidColumn] = xidValue;
            }
        }

        /// <summary>
        /// Builds a map from table column index to key value, using a map from each table primary
        /// key column to its column in the DataRow. An entry of -1 means the column is absent from
        /// the data set, so GetValueForColumnNotInDataSet supplies the value. A missing value fails
        /// with a reason naming the column unless allowNullColumns is set.
        /// </summary>
        bool GetPrimaryKeyColumnValues([NotNull]DataRow row, [NotNull]Dictionary<int, int> tableToDataTablePrimaryIndexMap, bool allowNullColumns,
            [CanBeNull]out Dictionary<int, object> values, out string reason)
        {
            // Maps the primary key columns' index to the value
            var ret = new Dictionary<int, object>();

            foreach (var pair in tableToDataTablePrimaryIndexMap)
            {
                object val;
                if (pair.Value == -1)
                {
                    val = GetValueForColumnNotInDataSet(pair.Key);
                    if (val == null || val == DBNull.Value)
                    {
                        if (!allowNullColumns)
                        {
                            values = null;
                            reason = $"Could not determine value for primary key column {Layout.Columns[pair.Key].GetName(NameStyleEnum.Display)}";
                            return false;
                        }
                        // A null is normalized to DBNull.Value because DeleteFromKeys detects
                        // missing key parts by comparing with DBNull.Value. A plain null would
                        // slip past that check.
                        val = DBNull.Value;
                    }
                }
                else
                {
                    val = row[pair.Value];
                    if (val != DBNull.Value)
                    {
                        Column destCol = Layout.Columns[pair.Key];
                        // Only an all-blank string in a fixed-width string column becomes
                        // string.Empty. Non-blank values keep any trailing padding.
                        if (destCol.FixedWidth && destCol.DataType == Column.DataTypeEnum.String
                            && IDbUtils.ObjectToString(val, false).TrimEnd().Length == 0)
                        {
                            val = string.Empty;
                        }
                    }
                }

                ret.Add(pair.Key, val);
            }

            // Runs after every column has been gathered, so both the XID and the instance entries
            // are present when they form part of the key.
            FixInstanceXorXidColumns(ret);
            reason = null;
            values = ret;
            return true;
        }

        /// <summary>
        /// The keys are table column indexes, and each value is written through SetColumnValue. The
        /// row must therefore contain every column named in columnValues.
        /// </summary>
        void FillPrimaryKeyRow(DataRow row, [NotNull]Dictionary<int, object> columnValues)
        {
            foreach (var pair in columnValues)
            {
                SetColumnValue(row, pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Joins one equality condition per entry with AND, so {ID:7, CODE:"A"} becomes ID = 7 AND
        /// CODE = 'A'.
        /// </summary>
        [NotNull]
        WhereConditions GetWhereFromColumnValues([NotNull]Dictionary<int, object> columnValues)
        {
            var ret = new WhereConditions();
            foreach (var cv in columnValues)
            {
                ret.And(new WhereCondition(cv.Key, cv.Value));
            }
            return ret;
        }

        /// <summary>
        /// The lowercased full path is the key in UpdateDeletesDone, so a directory is processed
        /// once per set regardless of letter case, and with no set nothing is tracked. The path is
        /// recorded only after the deletes succeed, so a failed run can be retried. Deletes run in
        /// batches of 100 keys.
        /// </summary>
        internal bool UpdateDeletes([NotNull] IVirtualDirectory path, [CanBeNull] PreWriteDataRow preWrite, IDynamicProgress prog, out string reason)
        {
            string fn = path.FullName.ToLower();

            if (UpdateDeletesDone != null && UpdateDeletesDone.Contains(fn))
            {
                reason = null;
                return true;
            }

            DataTable dt;
            if (!LoadDeleteKeysFromXml(path, preWrite, out dt, out reason))
                return false;
            if (!DeleteFromKeys(dt, 100, prog, out reason))
                return false;
            if (UpdateDeletesDone != null)
            {
                UpdateDeletesDone.Add(fn);
            }

            return true;
        }
        /// <summary>
        /// Each name is the database-style table name, then a suffix, then the extension. For
        /// example, a table named ORDERS with ".xml" yields ORDERS_data.xml, ORDERS_schema.xml and
        /// ORDERS_keys.xml in path.
        /// </summary>
        void GetXmlFiles([NotNull]IVirtualDirectory path,
            [NotNull] out IVirtualFile dataFile, [NotNull] out IVirtualFile schemaFile, [NotNull] out IVirtualFile keysFile,
            [NotNull] string extension)
        {
            string format = GetName(NameStyleEnum.Database) + "{0}" + extension;
            dataFile = path.SubFile(String.Format(format, "_data"));
            schemaFile = path.SubFile(String.Format(format, "_schema"));
            keysFile = path.SubFile(String.Format(format, "_keys"));
        }

        /// <summary>
        /// Uses the ".xml" extension, the same one LoadDeleteKeysFromXml looks for when reading the
        /// files back.
        /// </summary>
        public bool WriteToXml([NotNull] string path, ExportStyleEnum style, [CanBeNull] WhereConditions where,
            [NotNull] ExportOptions options, [NotNull] List<string> files, [CanBeNull] out string reason)
        {
            return WriteToXml(path, ".xml", style, where, options, files, out reason);
        }

        /// <summary>
        /// Returns false with a reason when the directory is missing. The keys file for an
        /// overwrite export is written before the emptiness check. So when Count finds no rows for
        /// where and ExportEmpty is off, the keys file alone is produced and the call still returns
        /// true.
        /// </summary>
        bool WriteToXml([NotNull] string path, [NotNull] string extension, ExportStyleEnum style, [CanBeNull] WhereConditions where, [NotNull] ExportOptions options,
            [NotNull] List<string> files, [CanBeNull] out string reason)
        {
            reason = String.Empty;
            if (!Directory.Exists(path))
            {
                reason = RS.CANNOT_NAVIGATE_TO_PATH(path);
                return false;
            }

            IVirtualFile dataFile, schemaFile, keysFile;
            GetXmlFiles(new RealDirectory(path), out dataFile, out schemaFile, out keysFile, extension);

            if (options.ForOverwrite)
            {
                if (!WriteOverwriteKeys(where, new FileInfo(keysFile.FullName), options, out reason))
                    return false;
                files.Add(keysFile.FullName);
            }

            if (!options.ExportEmpty)
            {
                if (Count(where, 1) == 0)
                    return true;
            }

            return WriteHelper(style, options, new FileInfo(dataFile.FullName),
                new FileInfo(schemaFile.FullName), where, files, out reason);
        }

        /// <summary>
        /// Advances indexes like an odometer over the value lists, with the last position moving
        /// fastest, and returns false once every combination has been used. With list lengths
        /// [2,3], indexes [0,2] become [1,0] and the call returns true; from [1,2] the carry pushes
        /// the first index to 2, which is not below 2, so it returns false. An empty index list
        /// returns false at once.
        /// </summary>
        internal static bool IncrementIndex([NotNull]IList<object[]> values, [NotNull]IList<int> indexes)
        {
            if (indexes.Count == 0)
                return false;
            var idx = indexes.Count - 1;
            indexes[idx]++;
            for (var i = indexes.Count - 1; i >= 0; i--)
            {
                if (indexes[i] < values[i].Length)
                    return true;
                if (i == 0)
                    return false;
                indexes[i] = 0;
                indexes[--idx]++;
            }
            return false;
        }

        /// <summary>
        /// Writes one combination: column i gets values[i][indexes[i]]. So the table's columns must
        /// be in the same order as the value lists.
        /// </summary>
        static void AddOverwriteKeysRow([NotNull] object[][] values, [NotNull] int[] indexes, [NotNull]DataTable table)
        {
            DataRow row = table.NewRow();
            for (var i = 0; i < indexes.Length; i++)
            {
                row[i] = values[i][indexes[i]];
            }

            table.Rows.Add(row);
        }
        
        /// <summary>
        /// Writes a keys file with one row per combination of the WHERE values on the primary key
        /// columns, limited to ColumnsToInclude when that is set, in Layout order. A column with no
        /// condition contributes a single DBNull. Equal contributes its value, and InList
        /// contributes each element. For example, A = 5 with B in (1,2) gives the rows (5,1) and
        /// (5,2).
        /// </summary>
        bool WriteOverwriteKeys([CanBeNull] WhereConditions where, [NotNull] FileInfo keysFile, [NotNull] ExportOptions options,
            [CanBeNull] out string reason)
        {
            var table = new DataTable(GetDeleteKeysDataTableName());
            var whereArray = where == null ? null : where.ToSimpleArray(false);

            int[] primaryIndexes = Layout.PrimaryIndexColumns();
            if (options.ColumnsToInclude != null)
            {
                var columnsToInclude = new List<int>();
                foreach (var primaryIndex in primaryIndexes)
                {
                    if (options.ColumnsToInclude.Contains(primaryIndex))
                    {
                        columnsToInclude.Add(primaryIndex);
                    }
                }

                primaryIndexes = columnsToInclude.ToArray();
            }

            // multi dimensional array of values for each column e.g. {{0, 1}, {string, int}}
            var valuesForColumns = new List<object[]>();

            // For each column that is being written        
            foreach (var colIndex in primaryIndexes)
            {
                // The column is defined so that its name is kept,
                // in case we completely leave the column out in the
                // XML.
                var col = Layout.Columns[colIndex];
                table.Columns.Add(col.GetName(NameStyleEnum.DataSet), col.GetDataSetDataType());

                // Get corresponding WHERE condition
                WhereCondition condition = null;
                // When several conditions refer to the same column, the first one found in the
                // simple array is used.
                if (whereArray != null)
                {
                    foreach (var cond in whereArray)
                    {
                        if (cond.Column.Index == colIndex)
                        {
                            condition = cond;
                            break;
                        }
                    }
                }

                if (condition == null)
                {
                    // A DBNull placeholder still produces a column and a cell. The column name
                    // therefore survives in the keys file's schema even though the WHERE does not
                    // restrict that column.
                    valuesForColumns.Add(new[] { DBNull.Value });
                    continue;
                }

                // NOTE: Anything this does not handle will simply
                // result in all rows being processed.
                switch (condition.Type)
                {
                    case WhereCondition.CompareTypeEnum.Equal:
                        valuesForColumns.Add(new[] { condition.Value });
                        break;
                    case WhereCondition.CompareTypeEnum.InList:
                        var list = condition.Value as Array;
                        if (list == null || list.Length == 0)
                        {
                            // If the list accidentally has no values, we still want to
                            // move forward with this function. So just say we wrote the keys.
                            reason = null;
                            return true;
                        }

                        List<object> values = new List<object>();

                        foreach (var item in list)
                        {
                            values.Add(item);
                        }

                        valuesForColumns.Add(values.ToArray());
                        break;
                    // Any other comparison type returns success without writing a keys file, just
                    // as an empty InList does.
                    default:
                        reason = null;
                        return true;
                }
            }

            int[] indexes = new int[valuesForColumns.Count];
            for (int i = 0; i < indexes.Length; i++)
            {
                indexes[i] = 0;
            }

            object[][] valuesArr = valuesForColumns.ToArray();
            // The do-while writes at least one row, so single-valued columns produce exactly one
            // row. With no primary columns at all, the loop writes one row that has no columns.
            do
            {
                AddOverwriteKeysRow(valuesArr, indexes, table);
            }
            while (IncrementIndex(valuesArr, indexes));

            DataSet dataSet = new DataSet(table.TableName + "_DataSet");
            dataSet.Tables.Add(table);
            // WriteSchema embeds the column types in the file, so reading it back with ReadXml in
            // LoadDeleteKeysFromXml restores those types.
            dataSet.WriteXml(keysFile.FullName, System.Data.XmlWriteMode.WriteSchema);
            reason = null;
            return true;
        }

        /// <summary>
        /// Fills a DataSet first. For the XmlBlobsInFiles style, it also writes blob contents under
        /// the directory GetBlobPath returns, skipping that step when the result is null. The XML
        /// and schema files are written and appended to files only when every earlier step
        /// succeeded, and the log entry closes with that same result.
        /// </summary>
        private bool WriteHelper(ExportStyleEnum style, ExportOptions options, [NotNull] FileInfo xmlFile, [NotNull] FileInfo schemaFile,
            WhereConditions @where, [NotNull] List<string> files, out string reason)
        {
            string xmlPath = xmlFile.FullName;
            LogInfo func = LogBegin($"Write to Xml '{xmlPath}'");

            DataSet dataSet = new DataSet(GetName(NameStyleEnum.DataSet) + "_DataSet");
            bool ret = WriteToDataSet(dataSet, where, options, out reason);
            if (ret && style == ExportStyleEnum.XmlBlobsInFiles)
            {
                IVirtualDirectory blobPath = GetBlobPath(new RealFile(xmlPath), false);
                if (blobPath != null)
                {
                    ret = WriteBlobs(dataSet, blobPath.FullName, files, options, out reason);
                }
            }

            if (ret)
            {
                string schemaPath = schemaFile.FullName;
                dataSet.WriteXml(xmlPath);
                dataSet.WriteXmlSchema(schemaPath);
                files.Add(xmlPath);
                files.Add(schemaPath);
            }
            SQLLogFile.LogEnd(func, ret);
            return ret;
        }

        /// <summary>
        /// Chooses the columns to export: ColumnsToInclude, or every column when it is null, minus
        /// the last-updated and identity columns when the options exclude them. It then selects
        /// those columns with the WHERE clause, ordered by primary key, and fills the DataSet.
        /// XDbException is turned into a reason and false; other exceptions propagate.
        /// </summary>
        public bool WriteToDataSet([NotNull]DataSet dataSet, WhereConditions @where,
            ExportOptions options, [CanBeNull]out string reason)
        {
            bool ret = false;

            var includedCols = new List<int>();

            for (var i = 0; i < Layout.Columns.Length; i++)
            {
                if (options.ColumnsToInclude == null || options.ColumnsToInclude.Contains(i))
                {
                    includedCols.Add(i);
                }
            }

            if (options.ExcludeLastUpdated && Layout.LastUpdatedCol != -1)
            {
                includedCols.Remove(Layout.LastUpdatedCol);
            }

            if (options.ExcludeIdentity && Layout.IdentityCol != -1)
            {
                includedCols.Remove(Layout.IdentityCol);
            }

            var columns = includedCols.ToArray();

            var database = Database;
            var server = Server;
            // Checked before any connection is opened. The reason is the only report of this
            // failure.
            if (database == null || server == null)
            {
                reason = "Database or server is null";
                return false;
            }

            using (var conn = database.NewConnection())
            {
                using (var cmd = server.CreateCommand(conn, ""))
                {
                    HashSet<string> usedTableAliases = new HashSet<string>();
                    // The same alias set goes to SQLWhereClause, so any aliases it picks are
                    // tracked alongside the table's own alias.
                    string tableAlias = GetUnusedTableAlias(this, usedTableAliases);
                    string sql = SQLWhereClause(where, cmd.Parameters, tableAlias, usedTableAliases);
                    cmd.CommandText = $"select {SQLColumnList(columns, tableAlias, true)}" +
                        $" from {TableAsAlias(tableAlias)}{sql} order by {SQLPrimaryIndexColumnList(tableAlias)}";

                    // Note that the column order returned by SQLColumnList and the ordering of columns
                    // returned by the select above are identical. This way we can simply set the column
                    // names in the DataSet/DataTable rather than doing various remappings. It makes
                    // a little bit more time-consuming to iterate over the column values later on
                    // dynamically, but it gets rid of cryptic bugs and should not significantly
                    // impact performance.
                    var cols = new Column[columns.Length];
                    for (var i = 0; i < columns.Length; i++)
                    {
                        cols[i] = Layout.Columns[columns[i]];
                    }
                    
                    try
                    {
                        // The cols array is parallel to the selected columns, so FillDataSet can
                        // name the DataTable's columns by position without remapping.
                        database.FillDataSet(dataSet, GetName(NameStyleEnum.DataSet), cols, cmd);
                        if (!GetBlobsFromFileSystem(dataSet, columns, null, out reason))
                            return false;
                        ret = true;
                    }
                    catch (XDbException e)
                    {
                        reason = FormatException(e);
                    }
                    finally
                    {
                        // Clears the parameters that SQLWhereClause bound, whether the fill
                        // succeeded or threw, before the command is disposed.
                        cmd.Parameters.Clear();
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Used both for the table written to the keys file and for the lookup when reading it
        /// back, so the two names always match.
        /// </summary>
        internal string GetDeleteKeysDataTableName()
        {
            return GetName(NameStyleEnum.DataSet) + "_keys";
        }
        
        /// <summary>
        /// Declares every layout column in layout order, with its DataSet name and type.
        /// </summary>
        [NotNull]
        DataTable GetDataDataTable()
        {
            var dt = new DataTable(GetName(NameStyleEnum.DataSet));

            for (var i = 0; i < Layout.Columns.Length; i++)
            {
                Column c = Layout.Columns[i];
                dt.Columns.Add(c.GetName(NameStyleEnum.DataSet), c.GetDataSetDataType());
            }
            return dt;
        }
        
        /// <summary>
        /// Declares the primary key columns. With excludeDefaultedColumns set, it leaves out those
        /// whose value GetValueForColumnNotInDataSet can supply, since GetPrimaryKeyColumnValues
        /// fills those in anyway. For example, when both the XID and instance defaults are null,
        /// the XID/instance fix sets the XID to 0L, so the XID column is dropped while the instance
        /// column stays.
        /// </summary>
        [NotNull]
        DataTable GetDeleteKeysDataTable(bool excludeDefaultedColumns = true)
        {
            var dt = new DataTable(GetDeleteKeysDataTableName());
            Dictionary<int, object> defaults = null;
            if (excludeDefaultedColumns)
            {
                defaults = new Dictionary<int, object>();
                foreach (var colIdx in Layout.PrimaryIndexColumns())
                {
                    defaults.Add(colIdx, GetValueForColumnNotInDataSet(colIdx));
                }
                FixInstanceXorXidColumns(defaults);
            }

            foreach (var colIdx in Layout.PrimaryIndexColumns())
            {
                var include = true;
                if (defaults != null)
                {
                    var val = defaults[colIdx];
                    include = val == null || val == DBNull.Value;
                }
                if (include)
                {
                    var c = Layout.Columns[colIdx];
                    dt.Columns.Add(c.GetName(NameStyleEnum.DataSet), c.GetDataSetDataType());
                }
            }
            return dt;
        }

        /// <summary>
        /// Called by DeleteFromKeys for each matched key, with a row holding every primary key
        /// column, before that key joins the batched delete condition.
        /// </summary>
        protected virtual void PreImportDelete(DataRow row)
        {
            // do nothing by default
        }

        /// <summary>
        /// Starts from an empty key table. When a keys file exists, it takes the file's table
        /// instead, after dropping any columns that the expected table lacks. Rows from the data
        /// files are merged in afterwards. A failure reading the keys file returns false, with the
        /// file path appended to the message.
        /// </summary>
        bool LoadDeleteKeysFromXml([NotNull] IVirtualDirectory path, PreWriteDataRow preWrite, out DataTable dataTable, out string reason)
        {
            // return a new table with the structure of the delete keys table.
            // If a file exists, get that file and add any columns that exist in the file but not in the new table.
            dataTable = GetDeleteKeysDataTable();
            string tableName = dataTable.TableName;

            IVirtualFile dataFile, schemaFile, keysFile;
            GetXmlFiles(path, out dataFile, out schemaFile, out keysFile, ".xml");
            if (keysFile.Exists())
            {
                try
                {
                    var dataSet = new DataSet(tableName + "_DataSet");
                    using (var stream = keysFile.OpenRead())
                    {
                        dataSet.ReadXml(stream);
                    }
                    var keysDataTable = dataSet.Tables[tableName];
                    var colsToRemove = new List<DataColumn>();
                    foreach (DataColumn col in keysDataTable.Columns)
                    {
                        if (col.ColumnName == null || !dataTable.Columns.Contains(col.ColumnName))
                            colsToRemove.Add(col);
                    }

                    foreach (var col in colsToRemove)
                    {
                        if (col != null)
                            keysDataTable.Columns.Remove(col);
                    }

                    keysDataTable.AcceptChanges();

                    dataTable = keysDataTable;
                }
                catch (Exception e)
                {
                    reason = e.Message + $" [{keysFile.FullName}]";
                    return false;
                }
            }
            return LoadDeleteKeysFromDataXml(path, preWrite, dataTable, out reason);
        }

        /// <summary>
        /// Returns true only when there is no blob directory, no pre-write callback, no identity
        /// column, no blob storage path and no column forced to upper case.
        /// LoadDeleteKeysFromDataXml reads a data file only when this is true, so otherwise only
        /// the keys file supplies delete keys.
        /// </summary>
        bool CanUseAdapterInsert([CanBeNull]IVirtualDirectory blobPath, [CanBeNull]PreWriteDataRow preWrite)
        {
            if (blobPath != null)
                return false;
            if (preWrite != null)
                return false;
            if (Layout.IdentityCol != -1)
                return false;
            if (HasBlobStoragePath)
                return false;
            // if the table has any columns with StringCaseEnum of Upper, we cannot use adapter
            foreach (var column in Layout.Columns)
            {
                if (column.StringCase == StringCaseEnum.Upper)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Merges the key columns of every row in the data files into keysDataTable and skips
        /// duplicates. Each row's signature is its key values joined with a trailing "|". For
        /// example, ID 7 and CODE "A" give "7|A|". Signatures from rows already in the table are
        /// recorded first, so a key present in both the keys file and a data file is added once.
        /// </summary>
        bool LoadDeleteKeysFromDataXml([NotNull]IVirtualDirectory path, [CanBeNull]PreWriteDataRow preWrite,
            [NotNull]DataTable keysDataTable, [CanBeNull]out string reason)
        {
            var tableNames = new SysDictionary<string>();
            var colNames = new List<string>();
            foreach (DataColumn col in keysDataTable.Columns)
            {
                colNames.Add(col.ColumnName);
            }

            var tableValue = new StringBuilder();

            foreach (DataRow row in keysDataTable.Rows)
            {
                if (row == null)
                    continue;
                tableValue.Clear();
                foreach (var colName in colNames)
                {
                    if (colName == null)
                        continue;
                    tableValue.AppendFormat("{0}|", IDbUtils.ColumnAsString(row, colName));
                }
                tableNames.Add(tableValue.ToString());
            }
            
            string fullName = null;
            var files = GetXmlDataFiles(path, ref fullName);
            try
            {
                foreach (var f in files)
                {
                    if (f.Exists())
                    {
                        var blobPath = GetBlobPath(f, true);
                        // GetBlobPath is called with true here, and a non-null blob directory
                        // excludes the file through CanUseAdapterInsert.
                        if (CanUseAdapterInsert(blobPath, preWrite))
                        {
                            var dataSet = new DataSet();
                            using (var stream = f.OpenRead())
                            {
                                dataSet.ReadXml(stream);
                            }

                            if (dataSet.Tables.Count > 0)
                            {
                                var dataTable = dataSet.Tables[0];
                                foreach (DataColumn dataColumn in dataTable.Columns)
                                {
                                    foreach (var colName in colNames)
                                    {
                                        // Data file columns whose names differ from a key column
                                        // only in letter case are renamed to the key table's
                                        // spelling before the rows are copied by name.
                                        if (String.Compare(colName, dataColumn.ColumnName, ignoreCase: true) == 0)
                                        {
                                            dataColumn.ColumnName = colName;
                                            break;
                                        }
                                    }
                                }

                                dataTable.AcceptChanges();

                                foreach (DataRow dataRow in dataTable.Rows)
                                {
                                    DataRow newRow = keysDataTable.NewRow();
                                    var rowStr = new StringBuilder();
                                    foreach (var colName in colNames)
                                    {
                                        if (colName == null)
                                            continue;
                                        // A data file missing a key column throws here. The catch
                                        // below turns that into a false result with a reason.
                                        newRow[colName] = dataRow[colName];
                                        rowStr.AppendFormat("{0}|", IDbUtils.ColumnAsString(dataRow, colName));
                                    }

                                    var tableValueStr = rowStr.ToString();

                                    if (!tableNames.Contains(tableValueStr))
                                    {
                                        tableNames.Add(tableValueStr);
                                        keysDataTable.Rows.Add(newRow);
                                    }
                                }

                                keysDataTable.AcceptChanges();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                reason = e.Message + $" [{fullName}]";
                return false;
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Deletes the rows named by keys. A key with a null part is deleted at once, matching only
        /// its non-null columns. A complete key is deleted only when it appears in the existing
        /// keys, and such keys are OR-ed together and deleted batchSize at a time. The iterative
        /// delete and the progress report are always ended in the finally block, including on early
        /// returns.
        /// </summary>
        bool DeleteFromKeys([NotNull] DataTable keys, int batchSize, IDynamicProgress prog, out string reason)
        {
            if (keys.Rows.Count == 0)
            {
                reason = null;
                return true;
            }

            bool ret = true;
            reason = null;
            var where = new WhereConditions();
            int firstIndex = 0;
            ProgressHelpers.Begin(prog, Core.Data.Res.RS.CDB_DEL_REC, keys.Rows.Count);
            BeginIterativeDelete();
            try
            {
                Dictionary<int, int> tableToDataTablePrimaryIndexMap = GetTableToDataTablePrimaryIndexMappings(keys);
                DataRow row = null;
                List<Dictionary<int, object>> existingKeys;
                // Returning here still runs the finally block, so EndIterativeDelete and
                // ProgressHelpers.End happen before the caller sees false.
                if (!GetExistingKeysForUpdate(out existingKeys, out reason))
                    return false;
                var count = 0;
                foreach (DataRow r in keys.Rows)
                {
                    if (ProgressHelpers.IsCancelled(prog))
                    {
                        reason = RS.USER_CANCELLED_OPERATION;
                        return false;
                    }

                    // The batch is flushed before the next key is added, so one delete carries at
                    // most batchSize keys. With 100 and 250 matched keys, the deletes hold 100,
                    // 100 and then 50 after the loop.
                    if (count == batchSize)
                    {
                        if (Delete(where.Simplify()) < 0)
                        {
                            ret = false;
                            break;
                        }
                        where = new WhereConditions();
                        count = 0;
                    }

                    Dictionary<int, object> primaryKeyColumnValues;
                    // This early return keeps the reason from GetPrimaryKeyColumnValues, because
                    // the generic message at the end is never reached.
                    if (r == null || !GetPrimaryKeyColumnValues(r, tableToDataTablePrimaryIndexMap, true, out primaryKeyColumnValues, out reason) ||
                        primaryKeyColumnValues == null)
                    {
                        return false;
                    }
                    
                    // cannot use DBNull values in where clause, so remove any columns with null values from the criteria,
                    // and then easily see if we need to do an update to a single row or an "atLeastOne" update,
                    // which is more efficient for the datasets that are being imported via Data_Tables
                    bool hasAnyNullValues = false;
                    var nullColIndexes = new List<int>();
                    foreach (var pair in primaryKeyColumnValues)
                    {
                        if (pair.Value == DBNull.Value)
                        {
                            nullColIndexes.Add(pair.Key);
                            hasAnyNullValues = true;
                        }
                    }

                    if (hasAnyNullValues)
                    {
                        foreach (var colIndex in nullColIndexes)
                        {
                            primaryKeyColumnValues.Remove(colIndex);
                        }
                        // Null columns cannot go into the WHERE clause, so this delete uses only
                        // the remaining columns. It runs immediately instead of joining the batch.
                        var singleColDelete = Delete(GetWhereFromColumnValues(primaryKeyColumnValues));
                        if (singleColDelete >= 0)
                        {
                            // Existing keys matching the reduced values are dropped so that later
                            // rows do not schedule them for deletion again.
                            RemoveExistingKeys(existingKeys, primaryKeyColumnValues);
                        }
                        else
                        {
                            ret = false;
                            break;
                        }
                    }
                    else
                    {
                        Dictionary<int, object> existingKey;
                        if (GetExistingKey(existingKeys, primaryKeyColumnValues, out existingKey))
                        {
                            // Created once and reused for every match. The table is built without
                            // excluding defaulted columns, so every primary key column is present
                            // for FillPrimaryKeyRow.
                            if (row == null)
                            {
                                row = GetDeleteKeysDataTable(excludeDefaultedColumns: false).NewRow();
                            }

                            // The row is filled from the existing key rather than from the
                            // imported values, so PreImportDelete sees the stored values, such as
                            // the XID/instance adjustment.
                            FillPrimaryKeyRow(row, existingKey);
                            PreImportDelete(row);
                            where.Or(GetWhereFromColumnValues(existingKey));
                            count++;
                            // Consuming the key means a repeated key in the keys table is neither
                            // counted nor added to the condition twice.
                            RemoveExistingKeys(existingKeys, existingKey);
                        }
                        else
                        {
                            // the where keys are not currently in the Update table, so we don't need to delete it since it is new
                            // we still return true to indicate the operation was successful.
                            reason = "";
                        }
                    }

                    // Advances for every processed row, whether it was deleted, skipped as new, or
                    // handled as a partial-key delete.
                    ProgressHelpers.SetValue(prog, ++firstIndex);
                }

                // Delete everything not already deleted
                if (ret && count > 0 && Delete(where.Simplify()) < 0)
                {
                    ret = false;
                }
            }
            catch (Exception e)
            {
                reason = FormatException(e);
                return false;
            }
            finally
            {
                EndIterativeDelete();
                ProgressHelpers.End(prog);
            }
            // Any failed delete replaces whatever reason was set earlier, including the empty one
            // left for keys that were not found, with this message naming the table.
            if (!ret)
            {
                reason = "Error deleting specified keys" +
                         $" [{GetName(NameStyleEnum.Database)}]";
            }
            return ret;
        }

        /// <summary>
        /// Converts a string to SQL. Null becomes null. An empty string that the column treats
        /// specially becomes null or a single space, as IsEmptyIsNullString decides. When
        /// ParameterizeValue does not bind a parameter, the value is quoted with its single quotes
        /// doubled, so O'Brien becomes 'O''Brien'.
        /// </summary>
        string ToSQL([CanBeNull] string val, DriverEnum driver, [NotNull] Column column,
            [CanBeNull] IDataParameterCollection parameters)
        {
            if (val == null)
                return "null";
            // Check empty string to null mapping
            bool retEmptyString;
            if (val.Length == 0 && column.IsEmptyIsNullString(driver, out retEmptyString))
            {
                if (retEmptyString)
                {
                    return "null";
                }

                // else empty IS ' '.
                val = " ";
            }
            // Check parameterization
            string ret;
            if (ParameterizeValue(val, driver, column, parameters, IsPreUnicodeColumn, out ret))
                return ret;

            // Not parameterized.
            return string.Format("'{0}'", val.Replace("'", "''"));
        }

        /// <summary>
        /// Renders bytes as a literal for each driver. BitConverter gives hyphenated hex such as
        /// 01-AB. SQL Server strips the hyphens to 0x01AB, and PostgreSQL writes '\x01AB', using
        /// '\x00' for an empty array. Oracle uses empty_blob() for an empty value in a column wider
        /// than 2000 or unbounded, and otherwise falls through to the quoted hyphenated form.
        /// </summary>
        private static string BlobAsText(byte[] val, DriverEnum driver, [NotNull] Column column)
        {
            if (val == null)
                return "null";
            switch (driver)
            {
                case DriverEnum.DB2:
                    return $"BLOB(x'{BitConverter.ToString(val)}')";
                case DriverEnum.SQLServer:
                    return $"0x{BitConverter.ToString(val).Replace("-", string.Empty)}";
                case DriverEnum.Oracle:
                    if (val.Length == 0)
                    {
                        if (column.MaxLength == -1 || column.MaxLength > 2000)
                            return "empty_blob()";
                    }
                    break;
                case DriverEnum.PostgreSQL:
                    return $"'\\x{(val.Length == 0 ? "00" : BitConverter.ToString(val).Replace("-", string.Empty))}'";
            }
            return $"'{BitConverter.ToString(val)}'";
        }

        /// <summary>
        /// Without a parameter collection, the value becomes a literal through BlobAsText.
        /// Otherwise each driver gets its own parameter helper, and a null value is passed with
        /// length 0. DB2 uses a literal in WHERE clauses, Oracle uses empty_blob() for an empty
        /// array, and the CodeBase driver and any unlisted driver throw.
        /// </summary>
        string ToSQL([CanBeNull] byte[] val, DriverEnum driver, [NotNull] Column column,
            [NotNull] IDataParameterCollection parameters, bool forWhereClause)
        {
            if(parameters == null)
                return BlobAsText(val, driver, column);
            var length = val == null ? 0 : val.Length;
            // Parameterized

            switch (driver)
            {
                case DriverEnum.Codebase:
                    throw new Exception(Core.Data.Res.RS.PARAMETERIZED_DATA_NOT_SUPPORTED_BY_CODEDBASE_DRIVER);
                case DriverEnum.DB2:
                    if(forWhereClause)
                        return BlobAsText(val, driver, column);
                    return DB2ToSQL(val, length, column, parameters);
                case DriverEnum.SQLServer:
                    return SQLServerToSQL(val, length, column, parameters);
                case DriverEnum.SQLite:
                    return SQLiteToSQL(val, length, column, parameters);
                case DriverEnum.Oracle:
                    if (val.Length == 0)
                        return "empty_blob()";
                    return OracleToSQL(val, length, column, parameters,
                        IsPreUnicodeColumn);
                case DriverEnum.PostgreSQL:
                    return PostgreSQLToSQL(val, length, column, parameters);
                default:
                    throw new XDbException(RS.UNSUPPORTED_DRIVER);
            }
        }
    }
}
