/*
 * Gives Table its row-level writes (insert, update, delete and a buffered bulk insert), XML import
 * and export, copying of columns between two tables, reading of single blob values, and zip
 * compression of blobs and documents. Most writes open their own connection from Database, build a
 * statement with the SQL builder helpers and run it through Server. Blob storage and the End hooks
 * are brought in line only after the statement has succeeded. Blob columns can live in the row or
 * in blob storage on disk, so the copy and read paths branch on each table's HasBlobStoragePath.
 * Insert and BulkInsertEnd share _bulkInsertValues and _bulkInsertStatement, so a bulk run needs
 * BulkInsertBegin first and BulkInsertEnd last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using System.Xml;
using Core.Data.Res;
using Core.Interface.IDatabase;

namespace Core.Db.Database
{
    /// <summary>
    /// Members of Table that this version's files or the callers call, or that ITable asks for,
    /// but that none of this version's files declares. They are joined from the other version of
    /// the part (055_CoreDbDatabase; each block names its file),
    /// written against this version's helpers (the insert and update statements take the
    /// last-updated flag, the where clause the used table aliases).
    /// </summary>
    public abstract partial class Table
    {
        // ITable.Export, which 078 (Ixrerio.Busi.DataTransfer) calls, as 055's copy of Table had it: the rows (through the
        // table's filter when filtered) are written by WriteToXml; the style decides only whether blobs go to files.
        public virtual bool Export([NotNull] string path, bool filtered, ExportStyleEnum style, bool exportEmpty, bool forOverwrite,
            [NotNull] ref List<string> files, out string reason)
        {
            // An unfiltered export passes no condition to WriteToXml. A filtered one uses the
            // conditions GetFilterConditions builds at this table's FilterLevel.
            WhereConditions where = filtered ? GetFilterConditions(FilterLevel) : null;
            // The two flags travel inside ExportOptions, and the caller's files list is handed on
            // to WriteToXml.
            return WriteToXml(path, style, where, new ExportOptions(exportEmpty, forOverwrite), files, out reason);
        }

        /// <summary>
        /// Suffix of a data file's base name. GetBlobPath strips it to find the folder that holds
        /// that file's blobs.
        /// </summary>
        private const string XML_DATA_SUFFIX = "_data";

        /// <summary>
        /// Inserts (appends) a new row into the table. The SQL INSERT command requires the name of all columns and the data to insert.
        /// </summary>
        public bool Insert([NotNull] ColumnValue[] columnValues, ref bool alreadyExists, ref string reason, bool returnIdentity, out int ident, [CanBeNull] XmlUpdate xmlUpdate, bool updateLastUpdated)
        {
            bool success = false;
            alreadyExists = false;
            reason = string.Empty;
            // ident stays -1 unless an identity value is read back below.
            ident = -1;

            Database db = Database;
            Server server = Server;

            // Without a database or a server nothing is attempted, and the out values keep the
            // state they were just reset to.
            if (db == null || server == null)
            {
                reason = "Database or server is null";
                return false;
            }

            xmlUpdate = null;

            // SQLInsertStatement sets this when the row was added to the bulk list instead of
            // producing a statement to run.
            bool savedToBulk = false;

            using (XConnection conn = db.NewConnection())
            {
                using (XCommand cmd = server.CreateCommand(conn, ""))
                {
                    try
                    {
                        // build the insert command
                        string bulkInsertStatement = _bulkInsertStatement;
                        // _bulkInsertValues is non-null only between BulkInsertBegin and
                        // BulkInsertEnd on DB2. The insert-into prefix the helper returns is kept
                        // in _bulkInsertStatement, because BulkInsertEnd prepends it to every
                        // chunk.
                        cmd.CommandText = SQLInsertStatement(columnValues, cmd.Parameters, updateLastUpdated, false, _bulkInsertValues, ref bulkInsertStatement, out savedToBulk);
                        _bulkInsertStatement = bulkInsertStatement;

                        if (savedToBulk)
                        {
                            // A queued row reports success but touches neither the database, blob
                            // storage nor the identity.
                            success = true;
                        }
                        else
                        {
                            // The connection is opened only for a row that is really written, so a
                            // queued bulk row costs no round trip.
                            server.OpenConnection(conn);
                            // Exactly one affected row counts as success.
                            success = server.ExecuteNonQuery(cmd, false) == 1;

                            // The identity is fetched when the caller wants it, or when the table
                            // keeps blobs on disk, because InsertBlobStorage below is given ident.
                            // A table without an identity column leaves ident at -1.
                            if (success && Layout.IdentityCol != -1 && (returnIdentity || HasBlobStoragePath))
                            {
                                string identityCommand = SQLSelectIdentity();
                                // With no identity query for this driver the row is written but
                                // its identity cannot be read, so the insert reports failure. The
                                // finally block still clears the parameters and closes the
                                // connection.
                                if (string.IsNullOrEmpty(identityCommand))
                                {
                                    reason = RS.COULD_NOT_DETERMINE_IDENTITY;
                                    return false;
                                }

                                // The same command and open connection are reused, so the identity
                                // query runs in the session that inserted the row.
                                cmd.CommandText = identityCommand;

                                using (IDataReader identity = server.ExecuteReader(cmd, CommandBehavior.Default))
                                {
                                    try
                                    {
                                        // If no row is read, ident stays -1 while success stays
                                        // true.
                                        if (identity.Read())
                                        {
                                            ident = Convert.ToInt32(identity.GetValue(0));
                                        }
                                    }
                                    finally
                                    {
                                        identity.Close();
                                    }
                                }
                            }
                        }
                    }
                    catch (XDbException ex)
                    {
                        // SQLSTATE 23000 is the standard class for integrity constraint violations
                        // and is reported as alreadyExists. Any other database error only fills
                        // reason, and exceptions that are not XDbException are not caught here.
                        if (ex.SQLState == "23000") // integrity violation (duplicate primary key?
                        {
                            alreadyExists = true;
                        }

                        reason = FormatException(ex);
                    }
                    finally
                    {
                        // Clearing the parameters leaves the command with none of this row's
                        // values. CloseConnection also runs for queued rows, whose connection was
                        // never opened.
                        cmd.Parameters.Clear();
                        server.CloseConnection(conn);
                    }
                }
            }

            // Binary data is stored after the row has been inserted, so that the identity is known.
            if (success && !savedToBulk && !InsertBlobStorage(columnValues, ident, out reason))
            {
                // A blob storage failure turns the whole insert into a failure, though the row
                // stays in the table and reason holds the storage message.
                success = false;
            }

            if (success)
            {
                if (xmlUpdate != null)
                {
                    CreateXmlUpdateForInsert(xmlUpdate, columnValues);
                }

                // EndInsert runs only after a fully successful insert, and that includes rows that
                // were only queued for the bulk insert.
                EndInsert();
            }

            return success;
        }

        /// <summary>
        /// Updates column values for all rows in the table that meet the specified criterion, and
        /// sets the last-updated stamp.
        /// </summary>
        /// <returns>The number of rows affected.</returns>
        public int Update([NotNull] ColumnValue[] columnValues, WhereConditions whereConditions)
        {
            // Delegates with the last-updated stamp on, no XmlUpdate and a connection of its own.
            return Update(columnValues, whereConditions, true);
        }

        /// <summary>
        /// Updates column values for all rows in the table that meet the specified criterion. An
        /// open connection, when given, is used and left open.
        /// </summary>
        /// <returns>The number of rows affected, -1 on failure.</returns>
        public int Update([NotNull] ColumnValue[] columnValues, WhereConditions whereConditions, bool updateLastUpdated, [CanBeNull] XmlUpdate xmlUpdate = null, [CanBeNull] XConnection connection = null)
        {
            Database db = Database;
            Server server = Server;

            if (db == null || server == null)
                return -1;

            xmlUpdate = null;

            int numRows;
            // The matching rows are read before the change, so UpdateBlobStorage and the XmlUpdate
            // can still see the rows as they were.
            DataSet ds = GetDataSetBeforeOperation(whereConditions, xmlUpdate, columnValues, out numRows);

            int rowsAffected;

            // A connection passed in belongs to the caller and is neither opened, closed nor
            // disposed here. Otherwise a new connection is made, and this call owns it.
            XConnection conn = connection ?? db.NewConnection();
            try
            {
                using (XCommand cmd = server.CreateCommand(conn, ""))
                {
                    try
                    {
                        if (connection == null)
                            server.OpenConnection(conn);

                        // The set list and the where clause both add to cmd.Parameters. The empty
                        // alias set means no table alias is in use in the where clause.
                        string commandText = SQLUpdateStatement(columnValues, cmd.Parameters, updateLastUpdated);
                        string whereText = SQLWhereClause(whereConditions, cmd.Parameters, null, new HashSet<string>());
                        cmd.CommandText = commandText + whereText;

                        // ConvertingEmptyStrings is passed to the server call here, while Insert
                        // and Delete pass false.
                        rowsAffected = server.ExecuteNonQuery(cmd, ConvertingEmptyStrings);
                    }
                    catch (XDbException)
                    {
                        // Only database errors become -1. Other exceptions leave the method after
                        // both finally blocks have run.
                        rowsAffected = -1;
                    }
                    finally
                    {
                        cmd.Parameters.Clear();
                        if (connection == null)
                            server.CloseConnection(conn);
                    }
                }
            }
            finally
            {
                if (connection == null)
                    conn.Dispose();
            }

            string reason;
            // Stored blobs are updated only after rows changed, using the data set captured before
            // the statement. A storage failure reports -1 even though the rows were already
            // updated.
            if (rowsAffected > 0 && !UpdateBlobStorage(ds, columnValues, out reason))
            {
                rowsAffected = -1;
            }

            if (rowsAffected > 0)
            {
                if (xmlUpdate != null && ds != null)
                {
                    CreateXmlUpdateForUpdate(xmlUpdate, ds, columnValues);
                }

                // EndUpdate runs only when at least one row changed and blob storage kept up. Zero
                // matching rows returns 0 without calling it.
                EndUpdate();
            }

            return rowsAffected;
        }

        /// <summary>
        /// Deletes all rows in the table that meet the specified criterion.
        /// </summary>
        /// <returns>The number of rows affected, -1 on failure.</returns>
        public int Delete(WhereConditions whereConditions, [CanBeNull] XmlUpdate xmlUpdate = null)
        {
            Database db = Database;
            Server server = Server;

            if (db == null || server == null)
                return -1;

            xmlUpdate = null;

            int numRows;
            // The rows are captured before deletion, so DeleteBlobStorage and the XmlUpdate know
            // which rows are removed.
            DataSet ds = GetDataSetBeforeOperation(whereConditions, xmlUpdate, null, out numRows);
            int rowsAffected = -1;

            using (XConnection conn = db.NewConnection())
            {
                using (XCommand cmd = server.CreateCommand(conn, ""))
                {
                    try
                    {
                        string reason;
                        // Stored blobs are removed before the rows themselves.
                        if (!DeleteBlobStorage(whereConditions, true, ds, out reason))
                        {
                            // A blob storage failure stops the delete before any row is deleted,
                            // and the using blocks still dispose the command and connection.
                            return -1;
                        }

                        server.OpenConnection(conn);

                        string commandText = SQLDeleteStatement();
                        string whereText = SQLWhereClause(whereConditions, cmd.Parameters, null, new HashSet<string>());
                        cmd.CommandText = commandText + whereText;

                        // rowsAffected keeps -1 if the statement throws, so a failure can be told
                        // apart from a delete that matched no rows.
                        rowsAffected = server.ExecuteNonQuery(cmd, false);
                    }
                    catch (Exception)
                    {
                        // CanModify sets WantExceptions so it can catch the database error itself.
                        // Otherwise every exception is swallowed and -1 is returned, and any
                        // stored blobs removed above stay removed.
                        if (WantExceptions)
                        {
                            throw;
                        }
                    }
                    finally
                    {
                        cmd.Parameters.Clear();
                        server.CloseConnection(conn);
                    }
                }
            }

            if (rowsAffected > 0)
            {
                if (xmlUpdate != null && ds != null)
                {
                    CreateXmlUpdateForDelete(xmlUpdate, ds);
                }

                // EndDelete runs only when rows were actually removed.
                EndDelete();
            }

            return rowsAffected;
        }

        public void BulkInsertBegin()
        {
            // Only DB2 gets a buffer. For other drivers no list is created here, so Insert keeps
            // writing each row at once.
            if (Driver == DriverEnum.DB2)
            {
                _bulkInsertValues = new List<string>();
            }

            // The insert-into prefix is cleared, so a prefix from an earlier run is not reused.
            _bulkInsertStatement = null;
        }

        public bool BulkInsertEnd(bool commit, IDynamicProgress prog, out string reason)
        {
            // A null list means BulkInsertBegin did not set up buffering for this driver (only DB2
            // gets a list): rows were inserted directly, so there is nothing to flush.
            if (_bulkInsertValues == null)
            {
                reason = null;
                return true;
            }

            // An empty buffer has nothing to send. The list is dropped so later Inserts write
            // directly again.
            if (_bulkInsertValues.Count == 0)
            {
                _bulkInsertValues = null;
                reason = null;
                return true;
            }

            // Progress counts the queued rows. The finally block ends the progress and drops the
            // list on every path below, so the queued rows are discarded whether or not they were
            // sent.
            ProgressHelpers.Begin(prog, RS.CDB_UPDATE_REC, _bulkInsertValues.Count);
            try
            {
                // Without a prefix the queued value lists cannot be turned into statements.
                if (_bulkInsertStatement == null)
                {
                    reason = "No 'insert into' string has been provided.";
                    return false;
                }

                // With commit false the queued rows are discarded without any of them being sent.
                if (!commit)
                {
                    reason = "Bulk insert not committing";
                    return false;
                }

                Database db = Database;
                Server server = Server;
                if (db == null || server == null)
                {
                    reason = "Database or server is null";
                    return false;
                }

                if (Driver == DriverEnum.DB2)
                {
                    using (XConnection conn = db.NewConnection())
                    {
                        try
                        {
                            server.OpenConnection(conn);
                            using (XCommand cmd = server.CreateCommand(conn, String.Empty))
                            {
                                StringBuilder result = new StringBuilder();
                                result.Append(_bulkInsertStatement);
                                // resultLen tracks the text length so chunks can be cut without
                                // measuring the builder each time. savedRows counts the rows in
                                // the current chunk, and that count must equal the rows the server
                                // reports.
                                int resultLen = _bulkInsertStatement.Length;
                                int savedRows = 0;
                                for (int i = 0; i < _bulkInsertValues.Count; ++i)
                                {
                                    if (ProgressHelpers.IsCancelled(prog))
                                    {
                                        reason = RS.USER_CANCELLED_OPERATION;
                                        return false;
                                    }

                                    string insertion = _bulkInsertValues[i] ?? string.Empty;
                                    // Example: a 40-character prefix and three 10,000-character
                                    // value lists. Row 1 brings the text to 10,041 characters with
                                    // its comma, and row 2 to 20,042. Row 3 would pass 25,000, so
                                    // the first two rows are sent with the trailing comma trimmed.
                                    // The builder then restarts with the prefix, and row 3 is sent
                                    // after the loop as a chunk of one.
                                    if (resultLen + insertion.Length > 25000) // insert in chunks for performance
                                    {
                                        cmd.CommandText = result.ToString().TrimEnd(',');
                                        // A chunk counts as written only if the affected row count
                                        // equals the rows it holds. A mismatch stops the run, and
                                        // the chunks sent earlier stay in the table.
                                        if (server.ExecuteNonQuery(cmd, false) != savedRows)
                                        {
                                            reason = RS.COULD_NOT_UPDATE_TABLE;
                                            return false;
                                        }

                                        result = new StringBuilder();
                                        result.Append(_bulkInsertStatement);
                                        resultLen = _bulkInsertStatement.Length;
                                        savedRows = 0;
                                    }

                                    result.Append(insertion);
                                    resultLen += insertion.Length;
                                    // No comma is added after the final row, and TrimEnd removes
                                    // the comma left before a flush.
                                    if (i < _bulkInsertValues.Count - 1)
                                    {
                                        result.Append(",");
                                        resultLen += 1;
                                    }

                                    ++savedRows;
                                    // Progress reports the rows placed in chunks, not the rows the
                                    // server has confirmed.
                                    ProgressHelpers.SetValue(prog, i + 1);
                                }

                                // Sends the last partial chunk, which holds at least one row
                                // whenever the buffer was non-empty.
                                if (savedRows > 0)
                                {
                                    cmd.CommandText = result.ToString().TrimEnd(',');
                                    if (server.ExecuteNonQuery(cmd, false) != savedRows)
                                    {
                                        reason = RS.COULD_NOT_UPDATE_TABLE;
                                        return false;
                                    }
                                }
                            }
                        }
                        catch (XDbException ex)
                        {
                            reason = FormatException(ex);
                            return false;
                        }
                        finally
                        {
                            server.CloseConnection(conn);
                        }
                    }

                    reason = null;
                    return true;
                }

                // Reached only when a buffer exists for a driver other than DB2, and
                // BulkInsertBegin does not create one for those drivers.
                reason = "Have not implemented Bulk Insert for specified driver";
                return false;
            }
            finally
            {
                ProgressHelpers.End(prog);
                // Clearing the list ends bulk mode for this table, so later Inserts run their
                // statements directly.
                _bulkInsertValues = null;
            }
        }

        /// <summary>
        /// Imports the XML data files of the directory and of each folder under its "recurse"
        /// folder, as one import run.
        /// </summary>
        public virtual bool Import(
            [NotNull] IVirtualDirectory path,
            ImportOptions options,
            PreWriteDataRow preWrite,
            out PreWriteResultEnum[] preWriteResults,
            IDynamicProgress prog,
            out string reason)
        {
            preWriteResults = null;
            reason = String.Empty;

            bool success = false;

            try
            {
                // The given directory is imported first, then each folder under its recurse
                // subfolder, in the order GetDirectories returns them.
                List<IVirtualDirectory> existingPaths = new List<IVirtualDirectory> { path };

                IVirtualDirectory recursePath = path.SubDirectory("recurse");
                if (recursePath.Exists())
                {
                    foreach (IVirtualDirectory dir in recursePath.GetDirectories())
                    {
                        existingPaths.Add(dir);
                    }
                }

                // Progress over the paths is shown only when there is more than one. The prog
                // passed in still goes to LoadFromXml for each directory.
                IDynamicProgress progFinal = (existingPaths.Count > 1) ? prog : null;
                ProgressHelpers.Begin(progFinal, RS.PROCESSING_PATHS, existingPaths.Count);

                // BeginIterativeImport and EndIterativeImport bracket all the paths as one run.
                // EndIterativeImport sits in the finally, so it runs even on failure, cancellation
                // or an exception.
                BeginIterativeImport();
                try
                {
                    int i = 0;
                    foreach (IVirtualDirectory d in existingPaths)
                    {
                        string thisPath = d.FullName;
                        // The label is the path relative to the base directory for the first entry
                        // and relative to the recurse folder for the rest. For the base directory
                        // itself the label is empty.
                        ProgressHelpers.CurrentItem(progFinal, i == 0 ? thisPath.Substring(path.FullName.Length).TrimStart('\\') : thisPath.Substring(recursePath.FullName.Length).TrimStart('\\'));

                        string reason2;
                        bool attempted;
                        string xmlName = null;
                        // xmlName starts null for each directory, and preWriteResults ends up
                        // holding only the last directory's results.
                        success = LoadFromXml(d, ref xmlName, options, preWrite, out preWriteResults, prog, out reason2, out attempted);
                        // The first failing directory stops the run. Its reason is appended on a
                        // new line to any earlier text in reason.
                        if (!success)
                        {
                            if (reason.Length > 0)
                                reason = reason + "\n" + reason2;
                            else
                                reason = reason2;
                            break;
                        }

                        // Cancellation is checked only between directories, so the directory in
                        // progress finishes first.
                        if (ProgressHelpers.IsCancelled(progFinal))
                        {
                            reason = RS.USER_CANCELLED_OPERATION;
                            return false;
                        }

                        ProgressHelpers.SetValue(progFinal, ++i);
                    }
                }
                finally
                {
                    EndIterativeImport();

                    ProgressHelpers.End(progFinal);
                }
            }
            catch (Exception err)
            {
                // Exceptions from listing or loading directories become the reason instead of
                // propagating.
                reason = FormatException(err);
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Written from UpdateBlobStorage's own account (this version's Table.BlobStorage.cs): the stored
        /// blobs need updating only when the table keeps blobs in storage and one of the changed
        /// columns is a blob column.
        /// </summary>
        private bool NeedToUpdateBlobStorage([NotNull] ColumnValue[] columnValues)
        {
            // A table that keeps blobs in its rows never needs stored copies touched.
            if (!HasBlobStoragePath)
                return false;
            int[] blobCols = Layout.BlobColumns();
            foreach (ColumnValue columnValue in columnValues)
            {
                // One changed blob column is enough. Columns outside the layout's blob list are
                // ignored.
                if (Array.IndexOf(blobCols, columnValue.Column) != -1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The adds of an update (joined from 055's Table.6.cs): the XML files are imported into
        /// the table, which is taken as already cleared, through the table's update pre-write step.
        /// </summary>
        internal bool UpdateAdds([NotNull] IVirtualDirectory path, [CanBeNull] out string reason)
        {
            PreWriteResultEnum[] preWriteResults;
            // No progress object is passed, the pre-write step comes from
            // GetPreWriteFunctionForUpdate, and the per-row pre-write results are discarded.
            return Import(path, new ImportOptions(false, true, false), this.GetPreWriteFunctionForUpdate(), out preWriteResults, null, out reason);
        }

        [CanBeNull]
        private IVirtualDirectory GetBlobPath([NotNull] IVirtualFile xmlFile, bool nullIfNotExists)
        {
            // The blobs are all in a sub path with the basename of the xmlfile
            // If the file is called VOBJKTDT_data.XML then blob data is in VOBJKTDT
            // If its something like VOBJKTDT_data.1562417428.XML then the blob data
            // is in VOBJKTDT.1562417428
            if (Layout.HasBlobs)
            {
                // GetFileNameWithoutExtension drops only the last extension, so a stamped name
                // keeps its middle part for the split below.
                string nameAsDir = Path.GetFileNameWithoutExtension(xmlFile.FullName) ?? @"<null>";

                String[] bits = nameAsDir.Split('.');
                // Only the first dot-separated part loses the suffix, so a stamp after the dot is
                // carried into the folder name.
                if (bits[0].EndsWith(XML_DATA_SUFFIX))
                    bits[0] = bits[0].Remove(bits[0].Length - XML_DATA_SUFFIX.Length);
                IVirtualDirectory pathToBlobs = xmlFile.Directory.SubDirectory(string.Join(@".", bits));
                // With nullIfNotExists false the folder is returned even when it does not exist. A
                // layout without blobs always gives null.
                if (pathToBlobs.Exists() || !nullIfNotExists)
                    return pathToBlobs;
            }
            return null;
        }
            // Joined from 055's Table.10.cs: copying columns from another table (InsertColumnsFromTable, UpdateColumnsFromTable, CopyFromSelf) and the reader behind GetBlobBytes.
    /// <summary>
    /// Copies one blob column from a table that stores blobs on disk into destValues. It then drops
    /// that column from cols so the SQL copy does not carry the column again. This changes the
    /// caller's ColumnMap.
    /// </summary>
    static bool InsertColumnFromTable([NotNull] ColumnMap cols, [NotNull] Table sourceTbl, int destBlobColumn, [NotNull] ColumnValue[] primaryIndexValues, [NotNull] ColumnValue[] destValues, [CanBeNull] out string reason) {
      // If reading the source blob fails, the copy stops and the source table's reason is passed
      // back.
      Byte[] content;
      if (!sourceTbl.GetBlobForColumn(cols[destBlobColumn], primaryIndexValues, out content, null, out reason)) {
        return false;
      }
      // Only the first destValues entry for the column takes the bytes. With no such entry the
      // bytes are dropped, but the column is still removed from the map.
      foreach (ColumnValue val in destValues) {
        if (val.Column == destBlobColumn) {
          val.Value = content;
          break;
        }
      }
      cols.Remove(destBlobColumn);
      return true;
    }

    /// <summary>
    /// Inserts into destTbl the source rows that match sourceValues and additionalWhere. Mapped
    /// columns come from the source row and the other columns from destValues. Blob columns are
    /// then copied in whichever way the two tables store them. Returns the inserted row count, or
    /// -1 when the statement failed or the blobs could not be copied.
    /// </summary>
    static int InsertColumnsFromTable2([NotNull] Table sourceTbl, [NotNull] Table destTbl, [NotNull] ColumnValue[] sourceValues, WhereConditions additionalWhere, [NotNull] ColumnValue[] destValues, [NotNull] ColumnMap cols, ref bool alreadyExists, [NotNull] ref string reason, bool returnIdentity, out int ident) {

      int count = -1;
      ident = -1;
      alreadyExists = false;
      reason = String.Empty;
      // Each source value becomes an equality condition, and all of them are joined with And.
      WhereConditions where = new WhereConditions();
      foreach (ColumnValue val in sourceValues) {
        where.And(new WhereCondition(val.Column, val.Value));
      }
      if (additionalWhere != null) {
        where.And(additionalWhere);
      }

      var destBlobCols = destTbl.Layout.BlobColumns();

      // for any changed blob cols
      var blobsToCopy = new List<int>();
      // blobsToCopy holds the mapped destination columns that are blob columns there. It is filled
      // before any column is removed from cols.
      foreach (int destBlobCol in cols.Keys) {
        if (Array.IndexOf(destBlobCols, destBlobCol) != -1) {
          blobsToCopy.Add(destBlobCol);
        }
      }
      // When only the source keeps blobs on disk, each blob is read into destValues and its column
      // leaves the map. The insert then writes those bytes as a value instead of selecting the
      // source column.
      if (sourceTbl.HasBlobStoragePath && !destTbl.HasBlobStoragePath) {
        ColumnValue[] primaryIndexVals = sourceTbl.GetPrimaryIndexValues(sourceValues);
        foreach (int destBlobCol in blobsToCopy) {
          if (!InsertColumnFromTable(cols, sourceTbl, destBlobCol, primaryIndexVals, destValues, out reason)) {
            return -1;
          }
        }
      }

      Database db = destTbl.Database;
      Server svr = destTbl.Server;
      if (db == null || svr == null) {
        return -1;
      }
      // The outer finally disposes this connection whatever happens, including the early -1
      // returns inside.
      var conn = db.NewConnection();
      try {
        using (var cmd = svr.CreateCommand(conn, "")) {
          try {
            svr.OpenConnection(conn);

            cmd.CommandText = destTbl.SQLInsertFromOtherTableStatement(sourceTbl, where, destValues, cols, cmd.Parameters);
            count = svr.ExecuteNonQuery(cmd, false);

            // The identity is read only after at least one row went in, and only if the caller
            // asked for it or the destination keeps blobs on disk.
            if (count > 0 && destTbl.Layout.IdentityCol != -1) {
              if (returnIdentity || destTbl.HasBlobStoragePath) {
                cmd.CommandText = destTbl.SQLSelectIdentity();
                using (var dr = svr.ExecuteReader(cmd, CommandBehavior.Default)) {
                  if (dr.Read()) {
                    ident = Convert.ToInt32(dr.GetValue(0));
                  }
                }
              }
            }

            if (count > 0) {
              // When both tables keep blobs on disk, the stored blobs are copied, and the new
              // identity is placed into destValues for the destination key.
              if (destTbl.HasBlobStoragePath && sourceTbl.HasBlobStoragePath) {
                if (!InsertOrUpdateBlobStorageFromTable(sourceTbl, destTbl, sourceValues, destValues, cols, ident, out reason)) {
                  return -1;
                }
              }
              else if (!sourceTbl.HasBlobStoragePath && blobsToCopy.Count > 0) {
                var srcCols = new Int32[blobsToCopy.Count];
                for (var idx = 0; idx < blobsToCopy.Count; idx++) {
                  srcCols[idx] = cols[blobsToCopy[idx]];
                }
                DataRowCollection rows;
                if (sourceTbl.GetDataRows(srcCols, where, null, out rows)) {
                  foreach (DataRow row in rows) {
                    if (row != null) {
                      var ident2 = new List<ColumnValue>();
                      // The destination key comes from destValues, not from the source row. Each
                      // blob column's bytes from that row follow it.
                      ident2.InsertRange(0, destTbl.GetPrimaryIndexValues(destValues));
                      for (var idx = 0; idx < blobsToCopy.Count; idx++) {
                        ident2.Add(new ColumnValue(blobsToCopy[idx], sourceTbl.GetColumnAsBlob(cols[blobsToCopy[idx]], row)));
                      }
                      if (!destTbl.InsertBlobStorage(ident2.ToArray(), -1, out reason)) {
                        return -1;
                      }
                    }
                  }
                }
              }
            }
          }
          catch (XDbException e) {
            // A 23000 integrity violation marks the row as already present. For any database error
            // reason is filled by the source table's formatter.
            if (e.SQLState == "23000") {
              alreadyExists = true;
            }
            reason = sourceTbl.FormatException(e) ?? "<null>";
          }
          finally {
            cmd.Parameters.Clear();
            svr.CloseConnection(conn);
          }
        }
      }
      finally {
        conn.Dispose();
      }
      return count;
    }

    /// <summary>
    /// Updates the destination rows matched by destPrimaryValues with values selected from the
    /// source row matched by sourceValues, following the column map. Returns the affected row
    /// count, 1 for a storage-only copy, or -1 on failure. destValues only receives blob bytes read
    /// from source storage.
    /// </summary>
    static int UpdateColumnsFromTable2([NotNull] Table sourceTbl, [NotNull] Table destTbl, [NotNull] ColumnValue[] sourceValues, [NotNull] ColumnValue[] destValues, [NotNull] ColumnValue[] destPrimaryValues, [NotNull] ColumnMap cols) {

      int count = -1;
      string reason;

      int[] sourceBlobCols = sourceTbl.Layout.BlobColumns();
      int[] destBlobCols = destTbl.Layout.BlobColumns();
      // useSQL ends true only when every mapped pair is a blob column on both sides, and an empty
      // map also leaves it true.
      bool useSQL = true;
      foreach (KeyValuePair<int, int> col in cols) {
        if (Array.IndexOf(destBlobCols, col.Key) == -1) {
          useSQL = false;
          break;
        }
        if (Array.IndexOf(sourceBlobCols, col.Value) == -1) {
          useSQL = false;
          break;
        }
      }

      // When every mapped column is a stored blob on both sides, only the stored blobs are copied
      // and no statement runs. count 1 stands for that copy.
      if (useSQL && destTbl.HasBlobStoragePath && sourceTbl.HasBlobStoragePath) {
        if (!InsertOrUpdateBlobStorageFromTable(sourceTbl, destTbl, sourceValues, destPrimaryValues, cols, -1, out reason)) {
          return -1;
        }
        count = 1;
      }
      else {
        WhereConditions sourceWhere = new WhereConditions();
        foreach (ColumnValue val in sourceValues) {
          sourceWhere.And(new WhereCondition(val.Column, val.Value));
        }
        WhereConditions destWhere = new WhereConditions();
        foreach (ColumnValue val in destPrimaryValues) {
          destWhere.And(new WhereCondition(val.Column, val.Value));
        }

        List<int> blobsToCopy = new List<int>();
        foreach (int colkey in cols.Keys) {
          if (Array.IndexOf(destBlobCols, colkey) != -1) {
            blobsToCopy.Add(colkey);
          }
        }
        // When only the source keeps blobs on disk, the bytes go into destValues and those columns
        // leave the map, so the update statement does not select them.
        if (sourceTbl.HasBlobStoragePath && !destTbl.HasBlobStoragePath) {
          ColumnValue[] primaryIndexVals = sourceTbl.GetPrimaryIndexValues(sourceValues);
          for (int idx = 0; idx < blobsToCopy.Count; idx++) {
            var blob = blobsToCopy[idx];
            // UpdateColumnFromTable keeps the read's reason to itself, so this path reports only
            // -1.
            if (!UpdateColumnFromTable(sourceTbl, cols, blob, primaryIndexVals, destValues)) {
              return -1;
            }
          }
        }

        Database db = destTbl.Database;
        Server svr = destTbl.Server;
        if (db == null || svr == null) {
          return -1;
        }
        using (var conn = db.NewConnection()) {
          using (var cmd = svr.CreateCommand(conn, "")) {
            try {
              svr.OpenConnection(conn);
              var set = destTbl.SQLUpdateFromOtherTableStatement(sourceTbl, sourceWhere, cols, cmd.Parameters);
              // destPrimaryValues chooses the destination rows. The subselects share
              // cmd.Parameters with this clause.
              var whereClause = destTbl.SQLWhereClause(destWhere, cmd.Parameters, null, new HashSet<string>());
              cmd.CommandText = set + whereClause;
              count = svr.ExecuteNonQuery(cmd, false);

              // for any changed blob cols
              if (count > 0) {
                if (destTbl.HasBlobStoragePath && sourceTbl.HasBlobStoragePath) {
                  if (!InsertOrUpdateBlobStorageFromTable(sourceTbl, destTbl, sourceValues, destPrimaryValues, cols, -1, out reason)) {
                    return -1;
                  }
                }
                else if (!sourceTbl.HasBlobStoragePath && blobsToCopy.Count > 0) {
                  Int32[] srcCols = new Int32[blobsToCopy.Count];
                  for (int idx = 0; idx < blobsToCopy.Count; idx++) {
                    srcCols[idx] = cols[blobsToCopy[idx]];
                  }
                  DataRowCollection rows;
                  // Only the first matching source row supplies the blobs, and they are stored
                  // under destPrimaryValues.
                  if (sourceTbl.GetDataRows(srcCols, sourceWhere, null, out rows)) {
                    if (rows.Count > 0) {
                      DataRow row = rows[0];
                      if (row != null) {
                        List<ColumnValue> ident = new List<ColumnValue>();
                        ident.InsertRange(0, destPrimaryValues);
                        for (int idx = 0; idx < blobsToCopy.Count; idx++) {
                          ident.Add(new ColumnValue(blobsToCopy[idx], sourceTbl.GetColumnAsBlob(cols[blobsToCopy[idx]], row)));
                        }
                        if (!destTbl.InsertBlobStorage(ident.ToArray(), -1, out reason)) {
                          return -1;
                        }
                      }
                    }
                  }
                }
              }
            }
            catch (XDbException) {
              // A database error yields -1. Blob failures return -1 directly, and the finally
              // still clears the parameters and closes the connection.
              count = -1;
            }
            finally {
              cmd.Parameters.Clear();
              svr.CloseConnection(conn);
            }
          }
        }
      }
      return count;
    }

    /// <summary>
    /// Loads one stored source blob into destValues and removes the column from the caller's map,
    /// as InsertColumnFromTable does, but the read's reason is not passed out.
    /// </summary>
    static bool UpdateColumnFromTable([NotNull] Table sourceTbl, [NotNull] ColumnMap cols, int destBlobColumn, [NotNull] ColumnValue[] primaryIndexValues, [NotNull] ColumnValue[] destValues) {
      Byte[] content;
      string reason;
      if (!sourceTbl.GetBlobForColumn(cols[destBlobColumn], primaryIndexValues, out content, null, out reason)) {
        return false;
      }
      foreach (ColumnValue val in destValues) {
        if (val.Column == destBlobColumn) {
          val.Value = content;
          break;
        }
      }
      cols.Remove(destBlobColumn);
      return true;
    }

    /// <summary>
    /// Non-distinct form of the reader below.
    /// </summary>
    internal IDataReader ExecuteReader(int[] selectColumns, WhereConditions whereConditions, OrderBy[] orderBy, CommandBehavior behavior, out XConnection conn, int firstRow, int maxRows) {
      return ExecuteReader(selectColumns, whereConditions, orderBy, false /* distinct */, behavior, out conn, firstRow, maxRows);
    }

    /// <summary>
    /// On success the open connection is handed to the caller through conn, and the caller must
    /// close and dispose it after the reader. If no reader comes back, or the command throws, the
    /// connection is closed and disposed here and conn stays null.
    /// </summary>
    IDataReader ExecuteReader(int[] selectColumns, WhereConditions whereConditions, OrderBy[] orderBy, bool distinct, CommandBehavior behavior, out XConnection conn, int firstRow, int maxRows) {
      conn = null;
      Database db = Database;
      Server svr = Server;
      if (db == null || svr == null) {
        return null;
      } 
      IDataReader result = null;
      var c = db.NewConnection();
      using (var cmd = svr.CreateCommand(c, string.Empty)) {
        try {
          svr.OpenConnection(c);
          cmd.CommandText = GetCommandText(selectColumns, whereConditions, orderBy, distinct, cmd.Parameters, firstRow, maxRows);
          result = svr.ExecuteReader(cmd, behavior);
        }
        finally {
          if (result == null) {
            svr.CloseConnection(c);
            c.Dispose();
          }
        }
      }
      if (result != null) {
        conn = c;
      }
      return result;
    }

        // Joined from 055's Table.8.cs: the insert ... select statement.
		private string SQLInsertFromOtherTableStatement([Core.Sys.NotNull] Table sourceTbl, WhereConditions sourceWhere, [Core.Sys.NotNull] ColumnValue[] destValues, [Core.Sys.NotNull] ColumnMap cols, [Core.Sys.NotNull] IDataParameterCollection parameters)
		{
			StringBuilder columnList = new StringBuilder(128);
			StringBuilder selectList = new StringBuilder(128);
			columnList.Append("(");
			// On Oracle the identity column takes its value from the column's sequence, added
			// first to both lists.
			if (Driver == DriverEnum.Oracle && Layout.IdentityCol != -1)
			{
				Column column = Layout.Columns[Layout.IdentityCol];
				columnList.AppendFormat("{0},", SQLColumnName(column.GetName(Core.Interface.IDatabase.NameStyleEnum.Database), null));
				selectList.AppendFormat("{0}.nextval,", SQLSequenceName(column));
			}
			int valueCount = destValues.Length;
			for (int i = 0; i < valueCount; i++)
			{
				// Identity columns in destValues are skipped. Oracle's is filled from the sequence
				// above, and other drivers get no value for it.
				if (!Layout.Columns[destValues[i].Column].Identity)
				{
					Column destColumn = Layout.Columns[destValues[i].Column];
					columnList.Append(SQLColumnName(destColumn.GetName(Core.Interface.IDatabase.NameStyleEnum.Database), null));
					int colNum;
					// A mapped column is selected from the source row under alias a. An unmapped
					// column takes its value from destValues, rendered by SQLColumnValue.
					if (cols.TryGetValue(destValues[i].Column, out colNum))
					{
						Column sourceColumn = sourceTbl.Layout.Columns[colNum];
						selectList.Append(SQLColumnName(sourceColumn.GetName(Core.Interface.IDatabase.NameStyleEnum.Database), "a"));
					}
					else
					{
						selectList.Append(SQLColumnValue(destColumn, destValues[i].Value, parameters, false, "a"));
					}
					// A comma follows unless this is the last entry, or the next entry is the last
					// and is an identity column. Example: columns A, B, Id with Id the identity
					// give (A,B). A, Id, B also gives (A,B), because Id is skipped after A's
					// comma.
					if (i < valueCount - 1)
					{
						int nextIndex = i + 1;
						if (nextIndex != valueCount - 1 || !Layout.Columns[destValues[nextIndex].Column].Identity)
						{
							columnList.Append(",");
							selectList.Append(",");
						}
					}
				}
			}
			columnList.Append(")");
			StringBuilder statement = new StringBuilder(128);
			// The source where clause is built with alias a marked as in use, matching the alias
			// TableAsAlias gives the source table.
			string whereClause = sourceTbl.SQLWhereClause(sourceWhere, parameters, "a", new HashSet<string> { "a" });
			StringBuilder statementBuilder = statement;
			// Gives the shape insert into dest (columns) select values from source a where ..., so
			// one statement copies every matching source row.
			string format = "insert into {0} {1} select {2} from {3}{4}";
			object[] formatArgs = new object[5];
			formatArgs[0] = FullName;
			formatArgs[1] = columnList;
			formatArgs[2] = selectList;
			formatArgs[3] = sourceTbl.TableAsAlias("a");
			formatArgs[4] = whereClause;
			statementBuilder.AppendFormat(format, formatArgs);
			return statement.ToString();
		}

        // Joined from 055's Table.8.cs: the update from another table.
		private string SQLUpdateFromOtherTableStatement([Core.Sys.NotNull] Table sourceTbl, WhereConditions sourceWhere, [Core.Sys.NotNull] ColumnMap cols, [Core.Sys.NotNull] IDataParameterCollection parameters)
		{
			StringBuilder setList = new StringBuilder(128);
			// Each mapped destination column is set to a one-column subselect from the source.
			// With two mapped columns the text reads update dest set X=(select ...),Y=(select
			// ...). The where clause is rendered again for each column, adding its parameters once
			// per column.
			foreach (KeyValuePair<int, int> item in cols)
			{
				int key = item.Key;
				int value = item.Value;
				if (setList.Length > 0)
				{
					setList.Append(",");
				}
				setList.Append(SQLColumnName(key, null));
				setList.Append("=(");
				setList.Append(sourceTbl.SQLSelectStatement(new int[1] { value }, "a"));
				setList.Append(sourceTbl.SQLWhereClause(sourceWhere, parameters, "a", new HashSet<string> { "a" }));
				setList.Append(")");
			}
			StringBuilder statement = new StringBuilder(128);
			// No where clause is added here. The caller appends the one that picks the destination
			// rows.
			statement.AppendFormat("update {0} set {1}", FullName, setList);
			return statement.ToString();
		}

        // Joined from 055's Tables.cs: reading one blob value.
      /// <summary>
      /// Gets the value of the given blob column as a byte array. When the table has a blob storage path
      /// and the column is not part of the primary key the value is got through a data set. Otherwise
      /// falls back to a reader with sequential access.
      /// </summary>
      private bool GetBlobStream( // true if found or no row found
                                 int column,
                                 [CanBeNull] WhereConditions whereConditions,
                                 [CanBeNull] out byte[] bytes) // must save as new array since does not live on after reader is closed.
      {
         bool ok = false;
         bytes = null;

         // In a table with blob storage a non-key column is read through GetDataSet. ok is true
         // only when exactly one row with at least one column came back, and bytes is null when
         // that value is not a byte array.
         if (HasBlobStoragePath)
         {
            int[] primaryKeyCols = Layout.PrimaryIndexColumns();
            if (Array.IndexOf(primaryKeyCols, column) == -1) // not a primary key / filename column
            {
               int[] columns = new int[1] {column};
               DataSet dataSet = GetDataSet(columns, null, whereConditions, null, false, false, -1, -1, null);
               try
               {
                  if (dataSet != null && dataSet.Tables.Count == 1 &&
                      dataSet.Tables[0].Rows.Count == 1 && dataSet.Tables[0].Columns.Count > 0)
                  {
                     ok = true;
                     bytes = dataSet.Tables[0].Rows[0][0] as byte[];
                  }
               }
               finally
               {
                  if (dataSet != null)
                  {
                     dataSet.Dispose();
                  }
               }
               return ok;
            }
         }

         // if we are here then primary key or not an attachment table
         int[] columnIndexes = new int[1] {column};
         XConnection conn = null;
         try
         {
            // The reader is asked for sequential access, and the single column is read once
            // through GetBlobFromReaderColumn.
            IDataReader reader = ExecuteReader(columnIndexes, whereConditions, null,
                                               CommandBehavior.SequentialAccess, out conn, -1, -1);
            using (reader)
            {
               try
               {
                  if (reader.Read())
                  {
                     bytes = GetBlobFromReaderColumn(reader, 0);
                     ok = true;
                  }
               }
               finally
               {
                  reader.Close();
               }
            }
         }
         catch (XDbException ex)
         {
            bytes = null;
            // A lost connection leaves bytes null and ok false. Any other database error is
            // rethrown.
            if (ex.IsConnectionFailure == false)
            {
               throw; // do not continue if reason not connection
            }
         }
         catch (Exception)
         {
            bytes = null;
            throw; // do not continue if not XDbException
         }
         finally
         {
            // ExecuteReader leaves its connection to the caller, so it is closed and disposed
            // here.
            if (conn != null)
            {
               conn.Close();
               conn.Dispose();
            }
         }

         if (bytes != null)
         {
            if (bytes.Length == 0) // could mean there is not any data but there is a row
            {
               // Count with a limit of 1 checks whether any matching row exists. A row holding an
               // empty blob keeps the empty array, while no row at all turns it into null.
               if (Count(whereConditions, 1) == 0)
               {
                  bytes = null; // if there is not a row then return null
               }
            }
         }

         return ok;
      }

      /// <summary>
      /// If the value is a byte array then returns it, otherwise returns null.
      /// </summary>
      /// <returns>The matching blob bytes or null.</returns>
      [CanBeNull]
      private static byte[] GetBlobFromReaderColumn([NotNull] IDataReader reader, int column)
      {
         // DBNull, or any other value that is not a byte array, gives null.
         object value = reader.GetValue(column);
         byte[] bytes = value as byte[];
         if (bytes != null)
         {
            return bytes;
         }
         return null;
      }

        // Joined from 055's Tables.cs: copying stored blobs between tables.
      static bool InsertOrUpdateBlobForColumn([NotNull] Table sourceTbl, [NotNull] Table destTbl,
                                              [NotNull] ColumnValue[] sPrimaryIndexValues,
                                              [NotNull] ColumnValue[] dPrimaryIndexValues,
                                              int sBlobColIndex, int dBlobColIndex,
                                              [CanBeNull] out string reason)
      {
         // Reads the source row's stored blob for the source column, then writes it under the
         // destination key and column.
         BlobStorage blobStorage = new BlobStorage(sourceTbl, sBlobColIndex, sPrimaryIndexValues);
         byte[] bytes;
         if (!blobStorage.Read(out bytes, null, out reason))
         {
            return false;
         }
         // A missing source blob is not an error: nothing is written and the destination keeps
         // what it had.
         if (bytes == null)
         {
            reason = null;
            return true;
         }
         blobStorage = new BlobStorage(destTbl, dBlobColIndex, dPrimaryIndexValues);
         return blobStorage.Write(bytes, null, out reason);
      }

      /// <summary>
      /// Copies all blob data from source table record(s) to a corresponding
      /// destination rows.
      /// </summary>
      /// <param name="cols">Keys are indexes for columns in destTbl and
      /// values are indexes for columns in sourceTbl for matching columns that
      /// are blobs.</param>
      /// <param name="ident">If not -1 then is the value for the primary index for a new row so
      /// should be incorporated into destValues.</param> 
      static bool InsertOrUpdateBlobStorageFromTable(
         [NotNull] Table sourceTbl, [NotNull] Table destTbl,
         [NotNull] ColumnValue[] sourceValues, [NotNull] ColumnValue[] destValues,
         [NotNull] ColumnMap cols, int ident,
         [CanBeNull] out string reason)
      {
         reason = null;
         if (!(destTbl.HasBlobStoragePath && sourceTbl.HasBlobStoragePath))
         {
            // Stored blobs are copied only when both tables keep blobs on disk.
            return true; // ignore blobs
         }

         // Check if the destValues contains a value for the ident ... if not then
         // set it there since it might be a primary key so must be for BlobStorage.
         // Note the use of the layout ident since it might be different.
         if (ident != -1)
         {
            bool hasIdent = false;
            foreach (ColumnValue cv in destValues)
            {
               if (cv.Column == destTbl.Layout.IdentityCol)
               {
                  // The existing ColumnValue object is changed in place, so the caller's
                  // destValues sees the identity too. The new array built below is local and
                  // leaves the caller's array unchanged.
                  cv.Value = ident;
                  hasIdent = true;
                  break;
               }
            }
            if (!hasIdent)
            {
               ColumnValue[] columnValues2 = new ColumnValue[destValues.Length + 1];
               Array.Copy(destValues, columnValues2, destValues.Length);
               columnValues2[destValues.Length] = new ColumnValue(destTbl.Layout.IdentityCol, ident);
               destValues = columnValues2;
            }
         }

         int[] sBlobCols = sourceTbl.Layout.BlobColumns();
         int[] dBlobCols = destTbl.Layout.BlobColumns();
         // Both key sets are taken once and shared by every column copy.
         ColumnValue[] sPrimaryIndexValues = sourceTbl.GetPrimaryIndexValues(sourceValues);
         ColumnValue[] dPrimaryIndexValues = destTbl.GetPrimaryIndexValues(destValues);
         foreach (KeyValuePair<int, int> kvp in cols)
         {
            int colIndex = kvp.Key;
            // Only pairs that are blob columns on both sides are copied. Other entries in the map
            // are left to the SQL statement.
            if (Array.IndexOf(dBlobCols, colIndex) != -1)
            {
               if (Array.IndexOf(sBlobCols, kvp.Value) != -1)
               {
                  if (!InsertOrUpdateBlobForColumn(sourceTbl, destTbl, sPrimaryIndexValues,
                                dPrimaryIndexValues, kvp.Value, colIndex, out reason))
                  {
                     return false;
                  }
               }
            }
         }
         return true;
      }
    
        // Joined from 055's Table.4.cs: compressing blobs and documents.
		public byte[] Compress(byte[] bytes, int blobColID, DateTime lastModified)
		{
			// Null stays null. Otherwise the bytes become the single entry of a new zip, named
			// table.column plus the column's export extension and stamped with lastModified.
			if (bytes == null)
				return null;
			string name = string.Format("{0}.{1}{2}", GetName(NameStyleEnum.Database), Layout.Columns[blobColID].GetName(NameStyleEnum.Database), Layout.Columns[blobColID].ExportExtension);
			XactZip zf = new XactZip();
			zf.AddFile(name, bytes, lastModified);
			byte[] zip;
			zf.SaveToByteArray(false, out zip);
			return zip;
		}
		public byte[] Decompress(byte[] bytes, int blobColID, out DateTime lastModified)
		{
			// lastModified defaults to the current time, and that is what the caller gets for null
			// input or a zip without the expected entry.
			lastModified = DateTime.Now;
			if (bytes == null)
				return null;
			// The entry name must match the one Compress wrote, so bytes compressed under another
			// table or column name return null.
			string name = GetName(NameStyleEnum.Database) + "." + Layout.Columns[blobColID].GetName(NameStyleEnum.Database) + Layout.Columns[blobColID].ExportExtension;
			XactZip zf = new XactZip();
			string reason;
			if (!zf.Load(bytes, out reason) || !zf.ContainsFile(name))
				return null;
			lastModified = zf.GetOriginalHeaderByName(name).LastModified;
			return zf.ReadFile(name);
		}
		/// <summary>
		/// Only Document instances carry the internal file name. Other IDbDoc types are left
		/// unchanged.
		/// </summary>
		private void SetInternalFilename(IDbDoc doc, int blobColID)
		{
			Document xactDoc = doc as Document;
			if (xactDoc != null)
			{
				Column column = Layout.Columns[blobColID];
				xactDoc.InternalFilename = GetName(NameStyleEnum.Database) + "." + column.GetName(NameStyleEnum.Database) + column.ExportExtension;
			}
		}
		public bool CompressDoc(IDbDoc doc, int blobColID, [CanBeNull] out byte[] bytes)
		{
			bytes = null;
			// A null document counts as success with null bytes.
			if (doc == null)
				return true;
			try
			{
				SetInternalFilename(doc, blobColID);
				// Any exception while naming or zipping becomes false.
				return doc.SaveZip(out bytes);
			}
			catch
			{
				return false;
			}
		}
		public bool DecompressDoc(IDbDoc doc, byte[] bytes, int blobColID)
		{
			// Both a document and bytes are required, and either one null gives false.
			if (doc != null && bytes != null)
			{
				SetInternalFilename(doc, blobColID);
				return doc.LoadZip(bytes);
			}
			return false;
		}
		public bool CompressDoc(XmlDocument doc, int blobColID, [CanBeNull] out byte[] bytes)
		{
			bytes = null;
			if (doc == null)
				return true;
			try
			{
				// The XML is saved to memory and then zipped through Compress under the column's
				// entry name, stamped with the current time.
				MemoryStream memStream = new MemoryStream();
				doc.Save(memStream);
				bytes = Compress(memStream.ToArray(), blobColID, DateTime.Now);
				return true;
			}
			catch
			{
				return false;
			}
		}
		public bool DecompressDoc([NotNull] XmlDocument doc, byte[] array, int blobColID)
		{
			if (array != null)
			{
				DateTime lastModified;
				// Null from Decompress, for an unreadable zip or a missing entry, gives false. An
				// error inside doc.Load propagates.
				byte[] buffer = Decompress(array, blobColID, out lastModified);
				if (buffer != null)
				{
					MemoryStream memStream = new MemoryStream(buffer);
					doc.Load(memStream);
					return true;
				}
			}
			return false;
		}
		public bool GetDecompressedDocFromRow(int col, [NotNull] DataRow row, IDbDoc doc, out bool isNull)
		{
			isNull = true;
			// A null column value returns true with isNull set and doc untouched. If decompression
			// fails, isNull stays true.
			byte[] bufferResult = GetColumnAsBlob(col, row);
			if (bufferResult == null)
				return true;
			bool result = DecompressDoc(doc, bufferResult, col);
			if (result)
				isNull = bufferResult.Length == 0;
			return result;
		}
		public bool GetDecompressedDocFromRow(int col, [NotNull] DataRow row, [NotNull] XmlDocument doc, out bool isNull)
		{
			isNull = true;
			byte[] bufferResult = GetColumnAsBlob(col, row);
			if (bufferResult == null)
				return true;
			bool result = DecompressDoc(doc, bufferResult, col);
			if (result)
				isNull = bufferResult.Length == 0;
			return result;
		}
		public bool GetDecompressedDoc(int col, WhereConditions where, IDbDoc doc, out bool isNull)
		{
			bool result = false;
			isNull = false;
			byte[] bytes;
			// A failed read returns false with isNull set. A read that finds no value returns true
			// with isNull set and doc untouched. Otherwise the result is whether decompression
			// succeeded.
			if (!GetBlobBytes(col, where, out bytes))
			{
				isNull = true;
				return result;
			}
			if (bytes == null)
			{
				isNull = true;
				return true;
			}
			if (DecompressDoc(doc, bytes, col))
				result = true;
			return result;
		}
		public bool GetDecompressedDoc(int col, WhereConditions where, [NotNull] XmlDocument doc, out bool isNull)
		{
			bool result = false;
			isNull = false;
			byte[] bytes;
			// Same rules as the IDbDoc form, with the XML loaded into doc.
			if (!GetBlobBytes(col, where, out bytes))
			{
				isNull = true;
				return result;
			}
			if (bytes == null)
			{
				isNull = true;
				return true;
			}
			if (DecompressDoc(doc, bytes, col))
				result = true;
			return result;
		}
		/// <summary>

        // Joined from 055's Table.2.cs: whether this connection may change the table
        // (Core.Db.Tables' CoreTables asks it of the user roles table before it modifies roles).

        /// <summary>
        /// Executes delete statement to check if general access to table.
        /// </summary>
        /// <returns>True if we are allowed to modify the table.</returns>
        public bool CanModify()
        {
            // WantExceptions makes Delete rethrow, so a permission error reaches the catch below.
            // The finally sets it back to false afterwards, whatever it was before.
            WantExceptions = true;
            try
            {
                WhereConditions whereConditions = null;
                // The condition asks for a null in the first column that does not allow nulls,
                // which a stored row should not hold. The delete therefore tests the permission
                // while matching no rows.
                for (int i = 0; i < this.Layout.Columns.Length; ++i)
                {
                    if (!Layout.Columns[i].AllowsNull(Driver))
                    {
                        whereConditions = new WhereConditions(new WhereCondition(i, WhereCondition.CompareTypeEnum.Null));
                        break;
                    }
                }
                // A table whose columns all allow nulls runs no statement and is reported as
                // modifiable.
                if (whereConditions != null)
                    Delete(whereConditions);
            }
            catch (XDbException e)
            {
                // SQLSTATE 42501 is insufficient privilege. Any other database error still counts
                // as modifiable, and exceptions that are not XDbException propagate.
                if (e.SQLState == "42501")
                {
                    return false;
                }
            }
            finally
            {
                WantExceptions = false;
            }

            return true;
        }
    
        // Joined from 055's Table.2.cs for Ixrerio.Db.Tables (115): the insert and update forms
        // that record the change in an XmlUpdate (with the last-updated stamp, as this version's
        // plain forms set it), and the layout steps' column widening and index rebuild.
        public bool Insert([NotNull] ColumnValue[] columnValues, [CanBeNull] XmlUpdate xmlUpdate)
        {
            bool alreadyExists = false;
            string reason = string.Empty;
            int ident;

            // Both short forms ask for no identity and always set the last-updated stamp.
            return Insert(columnValues, ref alreadyExists, ref reason, false, out ident, xmlUpdate, true);
        }

        public bool Insert([NotNull] ColumnValue[] columnValues, ref bool alreadyExists, ref string reason, [CanBeNull] XmlUpdate xmlUpdate)
        {
            int ident;

            return Insert(columnValues, ref alreadyExists, ref reason, false, out ident, xmlUpdate, true);
        }

        public int Update([NotNull] ColumnValue[] columnValues, WhereConditions whereConditions, [CanBeNull] XmlUpdate xmlUpdate)
        {
            // Keeps the last-updated stamp on and uses a connection of its own.
            return Update(columnValues, whereConditions, true, xmlUpdate);
        }

        /// <summary>
        /// Brings the named column of the stored table to its width in the layout (the old width is
        /// not needed: the column is altered to the layout's definition).
        /// </summary>
        public bool AlterColumnWidth(string name, int oldWidth, int newWidth, out string reason)
        {
            // Names are matched case-insensitively against the database-style column names, and
            // the first match is altered.
            foreach (Column col in Layout.Columns)
            {
                if (string.Compare(col.GetName(Core.Interface.IDatabase.NameStyleEnum.Database), name, true) == 0)
                    return AlterColumn(col, out reason);
            }

            reason = "Could not find column '" + name + "' in table layout for table '" + GetName(Core.Interface.IDatabase.NameStyleEnum.Display) + "'";
            return false;
        }

        /// <summary>
        /// Drops and recreates an index.
        /// </summary>
        public bool RecreateIndex([NotNull] Index index, [CanBeNull] out string reason)
        {
            // The index is dropped before it is created again, so a failed creation leaves the
            // table without it.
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

            reason = null;
            return true;
        }
    }
}
