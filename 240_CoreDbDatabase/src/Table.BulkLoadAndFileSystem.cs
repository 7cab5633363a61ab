/*
 * Reads table rows into DataSets, loads DataSets back into the table, and wraps the file-system
 * calls that hold blob files. Reading builds a select command and fills a DataSet; when asked, it
 * also pulls blob contents from files. A query that fails with SQLState "11" rebuilds the indexes
 * and retries once. Loading first aligns the incoming DataTable's columns with the layout. It then
 * either hands the set to an adapter update, or walks the rows on one connection, optionally in a
 * transaction, inside a BulkInsertBegin/BulkInsertEnd pair. File helpers return false with a
 * reason string on failure, log deletes, writes and moves through the static FileLogger, and probe
 * for a lost mapped drive when a path is missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Data;
using Core.Db;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Data;
using Core.Data.Res;
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;
using Core.Sys.Zip;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using RS = Core.Data.Res.RS;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Core.Db.Database
{
    public abstract partial class Table : ITable
    {
        #region getting dataset

        /// <summary>
        /// Runs a select on the caller's connection and returns the filled DataSet. It returns null
        /// when blob loading fails or the connection drops. The reindexed flag limits the
        /// index-rebuild retry to a single attempt, so a second SQLState "11" failure is rethrown
        /// instead of looping.
        /// </summary>
        [CanBeNull]
        internal DataSet RunGetDataSet([NotNull] int[] columns, [CanBeNull] AggregateColumn aggregateColumn, [CanBeNull] WhereConditions whereConditions,
            [CanBeNull] OrderBy[] orderBy, bool distinct, bool willNotCastUseConvertTo, int firstRow, int maxRows, [CanBeNull] Dictionary<int, ZippedFilesIn> columnZippedFilesIn,
            XConnection conn, bool selectingFileSystemBlob, bool reindexed = false)
        {
            DataSet dataSet = new DataSet(GetName(NameStyleEnum.Database) + "_DataSet");
            using (var command = Server.CreateCommand(conn, ""))
            {
                // GetCommandText adds its parameters to command.Parameters, which the finally
                // block clears again whichever way the method exits.
                command.CommandText = GetCommandText(columns, aggregateColumn, whereConditions, orderBy, distinct, command.Parameters, firstRow, maxRows);
                try
                {
                    Database.FillDataSet(dataSet, GetName(NameStyleEnum.Database), ColumnIndexesToColumnArray(columns), command, willNotCastUseConvertTo);
                    string reason;
                    // Blob files are read only when the caller asks for them. A failure here
                    // discards the reason and returns null rather than a partly filled set.
                    if (selectingFileSystemBlob && !GetBlobsFromFileSystem(dataSet, columns, columnZippedFilesIn, out reason))
                    {
                        return null;
                    }
                }
                catch (XDbException e)
                {
                    // Cleared first so that the connection-failure branch below falls through and
                    // returns null.
                    dataSet = null;
                    if (e.SQLState == "11" &&
                            !reindexed)
                    {
                        // Each index is recreated one at a time and its reason is ignored. The
                        // query is then rerun recursively with reindexed set to true.
                        foreach (var index in Layout.Indexes)
                        {
                            string reason;
                            CreateIndexes(new[] { index }, true, out reason);
                        }

                        return RunGetDataSet(columns, aggregateColumn, whereConditions, orderBy, distinct, willNotCastUseConvertTo, firstRow, maxRows,
                            columnZippedFilesIn, conn, selectingFileSystemBlob, true);
                    }
                    else if (e.IsConnectionFailure == true)
                    {
                        // Do nothing
                    }
                    else
                    {
                        throw;
                    }
                }
                finally
                {
                    command.Parameters.Clear();
                }
            }
            return dataSet;
        }

        /// <summary>
        /// Opens its own connection, unlike RunGetDataSet, and returns null when no Database or
        /// Server is attached. Blob files are always read here, with no zipped-file filter.
        /// </summary>
        [CanBeNull]
        DataSet GetTopXDataSet(int count, [NotNull] int[] columns,
            [CanBeNull] WhereConditions where, [CanBeNull] OrderBy[] orderBy)
        {
            Database dataBase = Database;
            Server server = Server;
            if (dataBase == null || server == null)
            {
                return null;
            }

            DataSet dataSet = new DataSet(GetName(NameStyleEnum.Database) + "_DataSet");
            // When blobs are stored on the file system, every primary index column missing from
            // the request is appended to the end. For example, columns {3,5} with primary index
            // {0} become {3,5,0}.
            if (HasBlobStoragePath && Layout.HasBlobs)
            {
                foreach (int colItr in Layout.PrimaryIndexColumns())
                {
                    if (Array.IndexOf(columns, colItr) == -1)
                    {
                        int[] temp = new int[columns.Length + 1];
                        Array.Copy(columns, temp, columns.Length);
                        temp[columns.Length] = colItr;
                        columns = temp;
                    }
                }
            }

            using (XConnection conn = dataBase.NewConnection())
            {
                using (var command = server.CreateCommand(conn, ""))
                {
                    command.CommandText = SQLSelectTopX(count, columns, where, orderBy, command.Parameters);
                    Column[] columnArray = Layout.Columns;
                    // Maps column indexes to Column objects in request order, so the DataSet
                    // columns follow the order of the (possibly extended) index array.
                    Column[] columns2 = new Column[columns.Length];
                    for (int i = 0; i < columns.Length; ++i)
                    {
                        columns2[i] = columnArray[columns[i]];
                    }
                    try
                    {
                        dataBase.FillDataSet(dataSet, GetName(NameStyleEnum.Database), columns2, command);
                        string reason;
                        if (!GetBlobsFromFileSystem(dataSet, columns, null, out reason))
                        {
                            return null;
                        }
                    }
                    finally
                    {
                        command.Parameters.Clear();
                    }
                }
            }

            return dataSet;
        }

        /// <summary>
        /// Kinds of file operation reported to FileLogger by OnFileCommand.
        /// </summary>
        public enum FileLogCommand
        {
            Copy,
            Move,
            Delete,
            Write,
            Exists
        }

        /// <summary>
        /// Receives each logged file operation. For Delete and Write, srcFile is null and destFile
        /// holds the path; for Move, both are set.
        /// </summary>
        public delegate void FileLogHandler(FileLogCommand cmd, string srcFile, string destFile);

        internal delegate bool IsPreUnicodeColumnHandler(Column column);

        #endregion

        #region loading data

        /// <summary>
        /// Maps a layout column type to the .NET type used for a new DataColumn. Any type not
        /// listed, including text types, becomes string.
        /// </summary>
        private static Type ColumnDataTypeToDataColumnType(Column.DataTypeEnum type)
        {
            switch (type)
            {
                case Column.DataTypeEnum.Blob:
                    return typeof(byte[]);
                case Column.DataTypeEnum.Decimal:
                    return typeof(decimal);
                case Column.DataTypeEnum.Double:
                    return typeof(double);
                case Column.DataTypeEnum.Integer:
                    return typeof(int);
                case Column.DataTypeEnum.Long:
                    return typeof(long);
            }
            return typeof(string);
        }

        /// <summary>
        /// Ensures that the data table layout matches that of the data set. This allows older
        /// versions of the file to be loaded into the data set to be updated in the current version
        /// of the file.
        /// </summary>
        /// <param name="dataTable"> The data table to update. </param>
        /// <param name="reason"> The reason why the operation failed if it doesn't succeed. </param>
        /// <returns> True if the data table layout was updated without error. </returns>
        private bool UpdateDataTableLayout([NotNull] DataTable dataTable, out string reason)
        {
            try
            {
                DataColumnCollection dataColumns = dataTable.Columns;
                for (int i = 0; i < Layout.Columns.Length; ++i)
                {
                    Column column = Layout.Columns[i];
                    string colName = column.GetName(NameStyleEnum.Database);
                    DataColumn dataColumn;
                    bool found = false;
                    // The search starts at i because columns 0..i-1 have already been moved into
                    // place. For layout [A,B,C] and data columns [B,A]: A moves to ordinal 0, B is
                    // already at 1, and C is added at 2.
                    for (int j = i; j < dataColumns.Count; ++j)
                    {
                        dataColumn = dataColumns[j];
                        if (String.Compare(dataColumn.ColumnName, colName,
                                StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            found = true;
                            // SetOrdinal shifts the columns in between by one, so columns already
                            // placed before i are not disturbed.
                            if (j != i)
                            {//Column found at wrong ordinal, fix.
                                dataColumn.SetOrdinal(i);
                            }
                            break;
                        }
                    }
                    if (!found)
                    {
                        // The new column takes the layout's type, default and nullability, so
                        // existing rows get the default value.
                        dataColumn =
                            new DataColumn(colName)
                            {
                                DataType = ColumnDataTypeToDataColumnType(column.DataType),
                                DefaultValue = column.DefaultValue,
                                AllowDBNull = column.AllowsNull(Driver)
                            };
                        // Data columns with no match in the layout stay after the layout columns.
                        // The column count can then still differ, which CheckDataTableLayout
                        // reports.
                        dataColumns.Add(dataColumn);
                        dataColumn.SetOrdinal(i);
                    }
                }
                reason = null;
                return true;
            }
            catch (Exception e)
            {
                reason = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Imports the DataTable whose name matches this table. A missing table fails, and an empty
        /// table succeeds without touching the database.
        /// </summary>
        private bool LoadFromDataSet2([NotNull] DataSet dataSet, [CanBeNull] IVirtualDirectory blobPath,
            ImportOptions options, [CanBeNull] PreWriteDataRow preWrite, [CanBeNull] out PreWriteResultEnum[] preWriteResults,
            [CanBeNull] IDynamicProgress prog, bool useTransactions, [NotNull] out string reason)
        {
            preWriteResults = null;

            DataTable dataTable = dataSet.Tables[GetName(NameStyleEnum.Database)];//Table needs to have the same name as the one that we are importing into
            if (dataTable == null)
            {
                reason = Jalterel.Core.ResourceStrings.Data.RS.COULD_NOT_GET_FROM_TABLE;
                return false;
            }
            if (dataTable.Rows.Count == 0)
            {
                reason = null;
                return true;
            }

            // Taken before the layout update, which may reorder or add columns. SetRowBlobs uses
            // this original mapping, while TryLoadRows builds a second mapping after the update
            // for key lookups.
            Dictionary<int, int> originalMap = GetTableToDataTablePrimaryIndexMappings(dataTable);

            if (!UpdateDataSetVersion(dataSet, out reason))
            {
                return false;
            }

            if (!CheckDataTableLayout(dataTable, out reason))
            {
                return false;
            }

            // use data adapter if no blobs or preWrite
            bool blobFromFileSystem = CanUseAdapterInsert(blobPath, preWrite);
            // True sends the whole set through UpdateFromDataSet, and the row-by-row path and
            // bulk-insert bracket below are skipped.
            if (blobFromFileSystem)
            {
                return UpdateFromDataSet(dataSet, prog, out reason);
            }
            else
            {
                Database database = Database;
                Server server = Server;
                if (database == null || server == null)
                {
                    reason = "Database or server is null";
                    return false;
                }

                // Pending bulk inserts collected by InsertRow are flushed by BulkInsertEnd. Every
                // early return below skips that flush.
                BulkInsertBegin();

                using (XConnection conn = database.NewConnection())
                {
                    server.OpenConnection(conn);
                    try
                    {
                        if (useTransactions)
                        {
                            // With a transaction, a row failure rolls back every row written on
                            // this connection. Without one, rows written before the failure stay
                            // in place.
                            using (IDbTransaction tx = conn.Connection.BeginTransaction(IsolationLevel.ReadCommitted))
                            {
                                if (!TryLoadRows(dataTable.Rows, conn, server, originalMap, dataTable, blobPath, options, preWrite, out preWriteResults, prog, out reason))
                                {
                                    if (tx != null)
                                    {
                                        tx.Rollback();
                                    }
                                    return false;
                                }
                                if (tx != null)
                                {
                                    tx.Commit();
                                }
                            }
                        }
                        else
                        {
                            if (!TryLoadRows(dataTable.Rows, conn, server, originalMap, dataTable, blobPath, options, preWrite, out preWriteResults, prog, out reason))
                            {
                                return false;
                            }
                        }
                    }
                    finally
                    {
                        // Closes and disposes explicitly in finally. The enclosing using also
                        // disposes the connection.
                        server.CloseConnection(conn);
                        conn.Dispose();
                    }
                }

                // Runs only after the connection is closed and every row has succeeded.
                if (!BulkInsertEnd(true, null, out reason))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Processes rows in order on the given connection. preWriteResults gets one entry per row,
        /// and entries for rows never reached keep their initial Fail value. A Fail result from the
        /// callback is recorded and processing goes on. Cancellation, a blob conversion error or an
        /// insert/update error stops at once, returning every reason joined by newlines.
        /// </summary>
        private bool TryLoadRows([NotNull] DataRowCollection rows, [NotNull] XConnection conn, [NotNull] Server server,
            [NotNull] Dictionary<int, int> originalMap, [NotNull] DataTable dataTable, [CanBeNull] IVirtualDirectory blobPath,
            ImportOptions options, [CanBeNull] PreWriteDataRow preWrite, [CanBeNull] out PreWriteResultEnum[] preWriteResults,
            [CanBeNull] IDynamicProgress prog, [NotNull] out string reason)
        {
            preWriteResults = null;
            try
            {
                ProgressHelpers.Begin(prog, RS.CDB_ADD_REC, rows.Count);

                // Starting every entry at Fail means an early return leaves unprocessed rows
                // marked as failed.
                preWriteResults = GetInitializedPreWriteResultArray(rows.Count);

                int numCols = Layout.Columns.Length;
                // One array, reused for every row; InsertOrUpdateRow overwrites each Value before
                // use.
                ColumnValue[] values = GetEmptyColumnValuesArray(numCols);

                Dictionary<int, int> modifiedMap = GetTableToDataTablePrimaryIndexMappings(dataTable);

                List<string> errors = new List<string>();
                for (int i = 0; i < rows.Count; ++i)
                {
                    if (ProgressHelpers.IsCancelled(prog))
                    {
                        errors.Add(RS.USER_CANCELLED_OPERATION);
                        reason = String.Join("\n", errors.ToArray());
                        return false;
                    }

                    DataRow row = rows[i];
                    // Editing is opened before blob conversion so that CancelEdit can undo the
                    // converted values for skipped rows.
                    row.BeginEdit();

                    if (!SetRowBlobs(row, numCols, blobPath, originalMap, out reason))
                    {
                        errors.Add(reason);
                        reason = String.Join("\n", errors.ToArray());
                        return false;
                    }

                    bool insertOrUpdate = false;
                    if (preWrite == null)
                    {
                        preWriteResults[i] = PreWriteResultEnum.Continue;
                    }
                    else
                    {
                        // The callback sees this loop's connection, and so its transaction,
                        // through PreWriteConnection. The previous value is restored even if the
                        // callback throws.
                        XConnection storePreWriteConn = PreWriteConnection;
                        try
                        {
                            PreWriteConnection = conn;
                            preWriteResults[i] = preWrite(row, out reason);
                        }
                        finally
                        {
                            PreWriteConnection = storePreWriteConn;
                        }
                    }

                    // Skip and Fail both bypass the write. Fail also adds the callback's reason to
                    // errors. Continue, or any other value, lets the row be written.
                    switch (preWriteResults[i])
                    {
                        case PreWriteResultEnum.Skip:
                            insertOrUpdate = true;
                            break;
                        case PreWriteResultEnum.Fail:
                            insertOrUpdate = true;
                            errors.Add(reason);
                            break;
                    }

                    if (!insertOrUpdate)
                    {
                        if (!InsertOrUpdateRow(row, values, numCols, modifiedMap, server, conn, options, out reason))
                        {
                            errors.Add(reason);
                            reason = String.Join("\n", errors.ToArray());
                            return false;
                        }
                        row.EndEdit();
                    }
                    else
                    {
                        // Reverts the blob values that SetRowBlobs wrote into the row.
                        row.CancelEdit();
                    }

                    ProgressHelpers.SetValue(prog, i + 1);
                }

                // Reached when every row was handled but at least one pre-write returned Fail. The
                // method then reports false even though other rows were written.
                if (errors.Count != 0)
                {
                    reason = String.Join("\n", errors.ToArray());
                    return false;
                }
            }
            catch (XDbException e)
            {
                // Only database exceptions are turned into a reason. Others propagate after the
                // progress is ended.
                reason = FormatException(e);
                return false;
            }
            finally
            {
                ProgressHelpers.End(prog);
            }

            reason = null;

            return true;
        }

        /// <summary>
        /// Returns count entries, all set to Fail.
        /// </summary>
        private static PreWriteResultEnum[] GetInitializedPreWriteResultArray(int count)
        {
            PreWriteResultEnum[] preWriteResults = new PreWriteResultEnum[count];
            for (int i = 0; i < count; ++i)
            {
                preWriteResults[i] = PreWriteResultEnum.Fail;
            }
            return preWriteResults;
        }

        /// <summary>
        /// Builds one ColumnValue per layout column, with index i and a null value.
        /// </summary>
        private static ColumnValue[] GetEmptyColumnValuesArray(int numCols)
        {
            ColumnValue[] values = new ColumnValue[numCols];
            for (int i = 0; i < numCols; ++i)
            {
                values[i] = new ColumnValue(i, null);
            }
            return values;
        }

        /// <summary>
        /// Tries a layout update only when the column counts differ. Equal counts are accepted
        /// without comparing names or order.
        /// </summary>
        private bool CheckDataTableLayout(DataTable dataTable, out string reason)
        {
            int dataColumnCount = dataTable.Columns.Count;
            int colNum = Layout.Columns.Length;
            if (colNum != dataColumnCount)
            {//Allows us to import data from an older file version.
                if (!UpdateDataTableLayout(dataTable, out reason))
                {
                    return false;
                }
                // After the update, extra data columns with no layout match keep the count above
                // the layout's, and the import is refused.
                dataColumnCount = dataTable.Columns.Count;
                if (colNum != dataColumnCount)
                {//Our update to the data table did not change its column count, a type mismatch must have occurred.
                    reason = RS.CANT_LOAD_FROM_DATA_SET_COLUMN_COUNT_DIFFERS(GetName(NameStyleEnum.Database), colNum, dataColumnCount);
                    return false;
                }
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// Certain columns need to be fixed up before they are inserted into the database,
        /// namely padding of blob files to max size.
        /// </summary>
        private bool SetRowBlobs(DataRow row, int numCols, IVirtualDirectory blobPath, Dictionary<int, int> originalMap, out string reason)
        {
            // Replaces each layout column's value in the row with its converted form, using the
            // original mapping. The first conversion failure stops the loop, and earlier columns
            // keep their converted values.
            for (int i = 0; i < numCols; ++i)
            {
                object fixedValue;
                if (!ConvertedColumnObject(i, row, blobPath, originalMap, out fixedValue, out reason))
                {
                    return false;
                }
                row[i] = fixedValue;
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// Chooses between update and insert by primary key. A row whose key matches an existing
        /// key is updated, and any other row, including one whose key values come back null, is
        /// inserted.
        /// </summary>
        private bool InsertOrUpdateRow(DataRow row, ColumnValue[] values, int numCols,
            Dictionary<int, int> modifiedMap, Server server, XConnection conn, ImportOptions options, out string reason)
        {
            // Copies the row into the shared values array by position, which relies on the data
            // columns being in layout order.
            for (int i = 0; i < numCols; ++i)
            {
                values[i].Value = row[i];
            }

            Dictionary<int, object> primaryKeyValues;
            if (!GetPrimaryKeyColumnValues(row, modifiedMap, false, out primaryKeyValues, out reason))
            {
                return false;
            }

            List<Dictionary<int, object>> existingKeysForUpdate;
            if (!GetExistingKeysForUpdate(out existingKeysForUpdate, out reason))
            {
                return false;
            }

            Dictionary<int, object> existingRow;
            if (primaryKeyValues != null && GetExistingKey(existingKeysForUpdate, primaryKeyValues, out existingRow))
            {
                WhereConditions where = GetWhereFromColumnValues(existingRow);
                // The update must touch exactly one row; zero or several rows count as failure.
                if (Update(values, where, options.UpdateLastUpdated, null, conn) != 1)
                {
                    reason = RS.COULD_NOT_UPDATE_TABLE;
                    return false;
                }
            }
            else
            {
                if (!InsertRow(server, conn, values, options, out reason))
                {
                    return false;
                }
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Either adds the row to the pending bulk insert or executes it at once. Only an immediate
        /// insert stores its blob data, passing the new identity, or -1 when none was read.
        /// </summary>
        private bool InsertRow(Server server, XConnection conn, ColumnValue[] values,
            ImportOptions options, out string reason)
        {
            using (var command = server.CreateCommand(conn, ""))
            {
                // The pending bulk statement is passed in by ref and stored back, so it grows
                // across calls until BulkInsertEnd.
                string statement = _bulkInsertStatement;
                bool addedToBulkInsert;

                command.CommandText = SQLInsertStatement(values, command.Parameters, options.UpdateLastUpdated,
                    options.KeepIdentity, _bulkInsertValues, ref statement, out addedToBulkInsert);

                _bulkInsertStatement = statement;

                if (!addedToBulkInsert)
                {
                    server.ExecuteNonQuery(command, false);
                    int identity = -1;
                    // The identity is read back only when the table has an identity column and a
                    // blob storage path.
                    if (Layout.IdentityCol != -1 && HasBlobStoragePath == true)
                    {
                        command.CommandText = SQLSelectIdentity();

                        using (var reader = server.ExecuteReader(command, CommandBehavior.Default))
                        {
                            try
                            {
                                if (reader.Read())
                                {
                                    identity = Convert.ToInt32(reader.GetValue(0));
                                }
                            }
                            finally
                            {
                                reader.Close();
                            }
                        }
                    }
                    if (!InsertBlobStorage(values, identity, out reason))
                    {
                        return false;
                    }
                }

                command.Parameters.Clear();
                command.Dispose();
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// Searches pairs of [table, alias] from the end, so the latest entry for this table wins.
        /// The table is compared by reference, and String.Empty is returned when no pair matches.
        /// </summary>
        [CanBeNull]
        private string AliasForTable([NotNull] List<object[]> aliases)
        {
            for (int i = aliases.Count; i > 0; --i)
            {
                var aliase = aliases[i - 1];
                if (this == aliase[0])
                {
                    return aliase[1] as string;
                }
            }
            return String.Empty;
        }

        #endregion

        #region static file system

        /// <summary>
        /// Probes for a lost drive mapping before reporting a missing file.
        /// </summary>
        static bool CheckFileExists([NotNull] string file, [CanBeNull] out string reason)
        {
            if (!File.Exists(file))
            {
                CheckForLostDriveMapping(file);
                reason = RS.FILE_DOESNT_EXIST(file);
                return false;
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// Same as CheckFileExists, for directories.
        /// </summary>
        static bool CheckDirExists([NotNull] string dir, [CanBeNull] out string reason)
        {
            if (!Directory.Exists(dir))
            {
                CheckForLostDriveMapping(dir);
                reason = RS.COULD_NOT_NAV_DIR(dir);
                return false;
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// Discards the reason, and may also raise the drive-mapping prompt when the file is
        /// missing.
        /// </summary>
        bool DBFileSysExists([NotNull] string file)
        {
            string ignored;
            return CheckFileExists(file, out ignored);
        }

        /// <summary>
        /// Does nothing when no FileLogger is attached.
        /// </summary>
        static void OnFileCommand(FileLogCommand command, [CanBeNull] string sourceFile, [CanBeNull] string targetFile)
        {
            if (FileLogger != null)
                FileLogger(command, sourceFile, targetFile);
        }

        /// <summary>
        /// A missing file is not treated as failure: the method returns true and logs nothing,
        /// though reason still holds the not-found message. Only an exception returns false.
        /// </summary>
        internal bool DBFileSysDelete([NotNull] string file, [CanBeNull] out string reason)
        {
            try
            {
                bool deleted = false;
                if (CheckFileExists(file, out reason))
                {
                    File.Delete(file);
                    deleted = true;
                }
                if (deleted)
                {
                    OnFileCommand(FileLogCommand.Delete, null, file);
                }
            }
            catch (Exception e)
            {
                reason = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the whole file's bytes or, with zippedFilesIn, a new archive containing only the
        /// listed relative paths. Any exception becomes the reason and bytes stays null.
        /// </summary>
        internal bool DBFileSysRead([NotNull] string file, out byte[] bytes, [CanBeNull] ZippedFilesIn zippedFilesIn, [CanBeNull] out string reason)
        {
            bytes = null;
            try
            {
                if (!CheckFileExists(file, out reason))
                {
                    return false;
                }
                if (zippedFilesIn != null)
                {
                    XactDocZip xactDocZip = new XactDocZip(zippedFilesIn.DoubleZipped);
                    if (!xactDocZip.Load(file))
                    {
                        reason = RS.COULD_NOT_LOAD_XML_FROM_FILE(file);
                        return false;
                    }
                    // Copies only the listed relative paths into a second archive, whose bytes
                    // are returned.
                    XactDocZip xactDocZip2 = new XactDocZip(zippedFilesIn.DoubleZipped);
                    xactDocZip.CopyTo(xactDocZip2, zippedFilesIn.RelativePaths, false);
                    if (!xactDocZip2.Save(out bytes))
                    {
                        reason = RS.COULD_NOT_SAVE_ZIP;
                        return false;
                    }
                }
                else
                {
                    bytes = File.ReadAllBytes(file);
                }
            }
            catch (Exception e)
            {
                reason = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tries to write the specified document or binary content to the specified file
        /// on the file system.
        /// </summary>
        /// <param name="file">The file path to save to.</param>
        /// <param name="blob">Document content. If the content should be saved as a
        /// document this can null (provided doc is not null) but it is recommended to
        /// pass in the byte array representing the document if it is available.</param>
        /// <param name="doc">Document to save.</param>
        /// <param name="reason">If not null, this will be the reason the save failed.</param>
        private bool TryDBFileSysWrite([NotNull] string file, [NotNull] byte[] blob,
            [CanBeNull] XactDoc doc, [CanBeNull] out string reason)
        {
            try
            {
                // The document is saved only when no bytes are given. Whenever blob is non-null it
                // is written as-is, even if a document is also passed.
                if (blob == null && doc != null)
                {
                    if (!doc.Save(file, true))
                    {
                        reason = RS.COULD_NOT_SAVE_XML;
                        return false;
                    }
                }
                else
                {
                    File.WriteAllBytes(file, blob);
                }
                OnFileCommand(FileLogCommand.Write, null, file);
                reason = null;
                return true;
            }
            catch (Exception e)
            {
                reason = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Tries the write up to three times, probing the drive mapping and waiting three seconds
        /// between attempts but not after the last. A persistent failure costs about six seconds of
        /// waiting.
        /// </summary>
        internal bool DBFileSysWrite([NotNull] string file, [NotNull] byte[] blob,
            [CanBeNull] XactDoc doc, [CanBeNull] out string reason)
        {
            reason = null;
            for (int i = 1; i <= 3; i++)
            {
                if (TryDBFileSysWrite(file, blob, doc, out reason))
                {
                    reason = null;
                    return true;
                }
                if (i == 3)
                {
                    break;
                }

                CheckForLostDriveMapping(file);
                Thread.Sleep(3000);
            }
            // Keeps the last attempt's reason and uses a generic message only when none was given.
            if (reason == null)
            {
                reason = RS.FAILED_TO_SAVE;
            }
            return false;
        }

        /// <summary>
        /// Fails when the source is missing. After an exception, the destination path is the one
        /// probed for a lost drive mapping.
        /// </summary>
        internal bool DBFileSysMove([NotNull] string file, [NotNull] string newFile, [CanBeNull] out string reason)
        {
            try
            {
                if (!CheckFileExists(file, out reason))
                {
                    return false;
                }
                File.Move(file, newFile);
                OnFileCommand(FileLogCommand.Move, file, newFile);
            }
            catch (Exception e)
            {
                CheckForLostDriveMapping(newFile);
                reason = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true whether the directory already existed or was created. After creating it,
        /// reason still holds the not-found message from CheckDirExists.
        /// </summary>
        internal bool DBFileSysCreateDir([NotNull] string dir, [CanBeNull] out string reason)
        {
            try
            {
                if (!CheckDirExists(dir, out reason))
                {
                    Directory.CreateDirectory(dir);
                }
            }
            catch (Exception e)
            {
                reason = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows a network-mapping error only when a ShowDatabaseError handler is set. The root
        /// must contain the volume separator and be neither a fixed nor a CD-ROM drive, and
        /// Directory.Exists must report it unreachable.
        /// </summary>
        static void CheckForLostDriveMapping([NotNull] string path)
        {
            if (XDbException.ShowDatabaseError == null)
                return;
            // For "X:\data\a.db" the root is "X:\", which contains ':' and is checked further. A
            // UNC root such as "\\server\share" has no ':' and is skipped.
            var root = Path.GetPathRoot(path);
            bool isDriveMapping = root != null
                                    && root.IndexOf(Path.VolumeSeparatorChar) != -1;
            if (!isDriveMapping)
                return;
            DriveType driveType;
            driveType = new DriveInfo(root).DriveType;
            if (driveType == DriveType.Fixed
                || driveType == DriveType.CDRom)
                return;
            // An exception while probing the root is swallowed and no message is shown.
            try
            {
                if (Directory.Exists(root))
                    return;
            }
            catch
            {
                return;
            }
            XDbException.ShowDatabaseError(RS.CDB_UI_NETWORK_MAPPING(
                root), false);
        }
        #endregion
    }
}
