/*
 * Moves rows from a DataSet into this table's database, and copies or updates columns between two
 * tables, including blob columns. Blob values live either in database columns or under a blob
 * storage path, and each copy routine picks its route from the HasBlobStoragePath flags of source
 * and destination. The reader helpers hand their open connection to the caller. The DBFileSys
 * helpers run file-system work inside an impersonation context and report results as a bool plus a
 * reason string. Most of them raise OnFileCommand after a success, and they check for a lost drive
 * mapping when a path turns out to be missing.
 */
namespace Core.Db.Database {
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.IO;
  using System.Security;
  using System.Threading;
  using ADODB;
  using Core.Data;
  using Core.Interface.IDatabase;
  using Core.Sys;
  using Core.Sys.Native;
  using DataColumn = System.Data.DataColumn;
  using DataTable = System.Data.DataTable;
  using IDbConnection = System.Data.IDbConnection;
  using MessageBox = Core.Win32.X32MessageBoxCtrl.Win32MessageBox;
  using RS = Core.Data.Res.RS;

  public abstract partial class Table : ITable {

    private static DateTime _emptyDateTime = new DateTime();
    protected delegate string TypeToStringHandler<T>(T type);

    /// <summary>
    /// Kinds of file operation passed to FileLogHandler; the DBFileSys helpers raise Copy, Move,
    /// Delete and Write.
    /// </summary>
    public enum FileLogCommand {
      Copy,
      Move,
      Delete,
      Write,
      Exists
    }

    /// <summary>
    /// For Delete and Write, srcFile is null and destFile holds the affected file; Copy and Move
    /// pass both paths.
    /// </summary>
    public delegate void FileLogHandler(FileLogCommand cmd, string srcFile, string destFile);

    /// <summary>
    /// Looks up the DataTable named for this table and repairs a column-count mismatch through
    /// UpdateDataTableLayout. It then either delegates to the adapter path or writes row by row: it
    /// converts each column, asks preWrite whether to write, then updates when the primary key
    /// matches an existing key and inserts otherwise. preWriteResults runs parallel to tab.Rows. It
    /// stays null on early exits and on the adapter path.
    /// </summary>
    bool LoadFromDataSet2([NotNull] DataSet dataSet, [CanBeNull] IVirtualDirectory blobPath, [CanBeNull] PreWriteDataRow preWrite, [CanBeNull] out PreWriteResultEnum[] preWriteResults, [CanBeNull] IDynamicProgress prog, [NotNull] ref string reason) {
      preWriteResults = null;
      // A missing table appends to reason rather than replacing it, so earlier text in reason
      // survives.
      var tab = dataSet.Tables[GetName(NameStyleEnum.DataSetTable)];
      if (tab == null) {
        reason += String.Format("{0}\r\n", RS.COULD_NOT_GET_FROM_TABLE);
        return false;
      }
      // An empty table succeeds without touching the database or changing the version.
      if (tab.Rows.Count == 0) {
        return true;
      }
      Dictionary<int, int> primaryMappings = GetTableToDataTablePrimaryIndexMappings(tab);
      if (!UpdateDataSetVersion(dataSet, ref reason)) {
        return false;
      }
      int dataSetIdx, colCount = this.Layout.Columns.Length;
      int tabColCount = tab.Columns.Count;
      // UpdateDataTableLayout may add or drop DataTable columns, so the count is read again
      // afterwards and must then match exactly.
      if (colCount != tabColCount) {
        if (!UpdateDataTableLayout(tab, out reason)) {
          return false;
        }
        if (colCount != (tabColCount = tab.Columns.Count)) {
          reason = RS.CANT_LOAD_FROM_DATA_SET_COLUMN_COUNT_DIFFERS(GetName(NameStyleEnum.FullName), colCount, tabColCount);
          return false;
        }
      }
      // The adapter route returns its own result directly, and BulkInsertBegin/BulkInsertEnd are
      // not called on it.
      if (CanUseAdapterInsert(blobPath, preWrite)) {
        return UpdateFromDataSet(dataSet, prog, ref reason);
      }
      // Cleared here so that only preWrite error lines from this load accumulate in reason below.
      reason = string.Empty;
      // One array is reused for every row: each ColumnValue keeps its column index, and only Value
      // is overwritten per row.
      var vals = new ColumnValue[colCount];
      for (dataSetIdx = 0; dataSetIdx < colCount; dataSetIdx++) {
        vals[dataSetIdx] = new ColumnValue(dataSetIdx, null);
      }
      // Paired with BulkInsertEnd at the end; early returns in between skip BulkInsertEnd.
      BulkInsertBegin();
      Database db = Database;
      Server svr = Server;
      if (db == null || svr == null) {
        return false;
      }
      var conn = db.NewConnection();
      XCommand cmd = null;
      var rows = tab.Rows;
      int rowCount = rows.Count, progVal = 0;
      ProgressHelpers.Begin(prog, RS.CDB_ADD_REC, rowCount);
      try {
        svr.OpenConnection(conn);
        // Every entry starts as Error, so rows never reached because of a cancel or failure read
        // as Error to the caller.
        preWriteResults = new PreWriteResultEnum[rowCount];
        for (int idx = 0; idx < rowCount; idx++) {
          preWriteResults[idx] = PreWriteResultEnum.Error;
        }
        var primaryIndexes = GetTableToDataTablePrimaryIndexMappings(tab);
        int errs = 0;
        for (int rowIdx = 0; rowIdx < rowCount; rowIdx++) {
          // Cancellation is checked before each row; rows already written stay written, and
          // BulkInsertEnd is not reached.
          if (ProgressHelpers.IsCancelled(prog)) {
            reason = RS.USER_CANCELLED_OPERATION;
            return false;
          }
          var row = rows[rowIdx];
          // Converted values are written back into the DataRow inside an edit, so EndEdit keeps
          // them for written rows and CancelEdit discards them for skipped ones.
          row.BeginEdit();
          for (dataSetIdx = 0; dataSetIdx < colCount; dataSetIdx++) {
            object dataRowObj;
            if (!ConvertedColumnObject(dataSetIdx, row, blobPath, primaryMappings, out dataRowObj, out reason)) {
              return false;
            }
            row[dataSetIdx] = dataRowObj;
          }
          var doAdd = false;
          string preErr = string.Empty;
          // With no preWrite callback every row counts as Success. NoUpdate and Error both skip
          // the write; Error also appends the message and counts it. For example, with three rows
          // where the second returns Error, rows one and three are written, reason holds one line,
          // and the method returns false after the loop.
          preWriteResults[rowIdx] = preWrite != null ? preWrite(row, out preErr) : PreWriteResultEnum.Success;
          switch (preWriteResults[rowIdx]) {
          case PreWriteResultEnum.NoUpdate:
            doAdd = true;
            break;
          case PreWriteResultEnum.Error:
            doAdd = true;
            reason += String.Format("{0}\r\n", preErr);
            errs++;
            break;
          }
          cmd = null;
          if (!doAdd) {
            for (dataSetIdx = 0; dataSetIdx < colCount; dataSetIdx++) {
              vals[dataSetIdx].Value = row[dataSetIdx];
            }
            // try an update first
            Dictionary<int, object> keyVals;
            // keyVals can come back null; the row is then inserted rather than updated.
            if (!GetPrimaryKeyColumnValues(row, primaryIndexes, false, out keyVals, out reason)) {
              return false;
            }
            Dictionary<string, Dictionary<int, object>> existingKeys;
            if (!GetExistingKeysForUpdate(out existingKeys, out reason)) {
              return false;
            }
            Dictionary<int, object> keys;
            // Existing keys are matched through the string built by GetKeyFromColumnValues. An
            // update must touch exactly one row, or the whole load fails.
            if (keyVals != null && existingKeys.TryGetValue(GetKeyFromColumnValues(keyVals), out keys)) {
              int modRef = Update(vals, GetWhereFromColumnValues(keys));
              if (modRef != 1) {
                reason = RS.COULD_NOT_UPDATE_TABLE;
                return false;
              }
            } else {
              using (var command = cmd = svr.CreateCommand(conn, "")) {
                string bSQL = _bulkInsertStatement;
                // SQLInsertStatement may set doAdd and carry the statement forward in
                // _bulkInsertStatement; the row is then not executed here, and no blob storage
                // insert happens for it.
                cmd.CommandText = SQLInsertStatement(vals, cmd.Parameters, _bulkInsertValues, ref bSQL, out doAdd);
                _bulkInsertStatement = bSQL;
                if (!doAdd) {
                  svr.ExecuteNonQuery(cmd, false);
                  int ident = -1;
                  // The new identity is read only when there is an identity column and blobs go to
                  // a storage path; otherwise InsertBlobStorage receives -1.
                  if (Layout.IdentityCol != -1 && HasBlobStoragePath) {
                    cmd.CommandText = SQLSelectIdentity();
                    using (var dr = svr.ExecuteReader(cmd, CommandBehavior.Default)) {
                      if (dr.Read()) {
                        ident = Convert.ToInt32(dr.GetValue(0));
                      }
                    }
                  }
                  if (!InsertBlobStorage(vals, ident, out reason)) {
                    return false;
                  }
                }
              }
              cmd.Parameters.Clear();
            }
            row.EndEdit();
          }
          else {
            row.CancelEdit();
          }
          ProgressHelpers.SetValue(prog, ++progVal);
        }
        // Error results from preWrite fail the load only after every row has been tried, and
        // BulkInsertEnd is skipped.
        if (errs > 0) {
          return false;
        }
      }
      catch (XDbException e) {
        reason = FormatException(e);
        return false;
      }
      finally {
        ProgressHelpers.End(prog);
        if (cmd != null) {
          cmd.Parameters.Clear();
          cmd.Dispose();
        }
        svr.CloseConnection(conn);
        conn.Dispose();
      }
      // Reached only when every row passed; BulkInsertEnd's result and reason become this
      // method's.
      return BulkInsertEnd(true, null, out reason);
    }

    [CanBeNull]
    string AliasForTable([NotNull] List<object[]> aliases) {
      for (int idx = aliases.Count; idx > 0; idx--) {
        object[] res = aliases[idx - 1];
        if ((object)this == res[0]) {
          return res[1] as string;
        }
      }
      return string.Empty;
    }

    /// <summary>
    /// Reads the blob for the mapped source column from the source table's storage and puts it into
    /// the destValues entry for destBlobColumn. It then removes that mapping from cols, which
    /// changes the caller's map. The insert SQL therefore no longer selects that column and takes
    /// the value from destValues instead. If no destValues entry matches, the content is dropped
    /// but the mapping is still removed.
    /// </summary>
    static bool InsertColumnFromTable([NotNull] ColumnMap cols, [NotNull] Table sourceTbl, int destBlobColumn, [NotNull] ColumnValue[] primaryIndexValues, [NotNull] ColumnValue[] destValues, [CanBeNull] out string reason) {
      Byte[] content;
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
    /// Inserts rows selected from sourceTbl into destTbl and returns ExecuteNonQuery's count. It
    /// returns -1 when blob handling fails or the database or server is missing, and leaves count
    /// at -1 when the XDbException comes before the count is set. Blob columns take one of three
    /// routes depending on where each table keeps its blobs.
    /// </summary>
    static int InsertColumnsFromTable2([NotNull] Table sourceTbl, [NotNull] Table destTbl, [NotNull] ColumnValue[] sourceValues, WhereConditions additionalWhere, [NotNull] ColumnValue[] destValues, [NotNull] ColumnMap cols, ref bool alreadyExists, [NotNull] ref string reason, bool returnIdentity, out int ident) {

      int count = -1;
      ident = -1;
      alreadyExists = false;
      reason = String.Empty;
      WhereConditions where = new WhereConditions();
      // Each source value becomes an equality condition joined with AND, so the source row is
      // selected by all of them together.
      foreach (ColumnValue val in sourceValues) {
        where.And(new WhereCondition(val.Column, val.Value));
      }
      if (additionalWhere != null) {
        where.And(additionalWhere);
      }

      var destBlobCols = destTbl.Layout.BlobColumns();

      // for any changed blob cols
      var blobsToCopy = new List<int>();
      // Keeps only destination columns in the map that are blob columns in the destination layout.
      // Example: with cols {3→5, 4→6} and destination blob columns [4], blobsToCopy is [4].
      foreach (int destBlobCol in cols.Keys) {
        if (Array.IndexOf(destBlobCols, destBlobCol) != -1) {
          blobsToCopy.Add(destBlobCol);
        }
      }
      // Source blobs stored by path but destination blobs stored in columns: the content is
      // fetched before the insert, because InsertColumnFromTable removes those columns from cols
      // and the SQL must be built without them.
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
      var conn = db.NewConnection();
      try {
        using (var cmd = svr.CreateCommand(conn, "")) {
          try {
            svr.OpenConnection(conn);

            cmd.CommandText = destTbl.SQLInsertFromOtherTableStatement(sourceTbl, where, destValues, cols, cmd.Parameters);
            count = svr.ExecuteNonQuery(cmd, false);

            // The identity is read back only after a successful insert into a table with an
            // identity column, and only when asked for or when blob storage needs it.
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
              if (destTbl.HasBlobStoragePath && sourceTbl.HasBlobStoragePath) {
                if (!InsertOrUpdateBlobStorageFromTable(sourceTbl, destTbl, sourceValues, destValues, cols, ident, out reason)) {
                  return -1;
                }
              }
              else if (!sourceTbl.HasBlobStoragePath && blobsToCopy.Count > 0) {
                // srcCols lists the source columns mapped from blobsToCopy in the same order, so
                // index idx lines up between the two.
                var srcCols = new Int32[blobsToCopy.Count];
                for (var idx = 0; idx < blobsToCopy.Count; idx++) {
                  srcCols[idx] = cols[blobsToCopy[idx]];
                }
                DataRowCollection rows;
                // Every matching source row is handled. Each one gets a list of the destination
                // primary values followed by one blob ColumnValue per copied column, and that list
                // is stored with identity -1.
                if (sourceTbl.GetDataRows(srcCols, where, null, out rows)) {
                  foreach (DataRow row in rows) {
                    if (row != null) {
                      var ident2 = new List<ColumnValue>();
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
            // SQLSTATE 23000 is the integrity-constraint class, reported to the caller as
            // alreadyExists; count is not reset here.
            if (e.SQLState == "23000") {
              alreadyExists = true;
            }
            reason = sourceTbl.FormatException(e) ?? "<null>";
          }
          finally {
            // Parameters are cleared and the connection closed whether the insert succeeded or
            // not; the outer finally disposes conn even if CreateCommand throws.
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
    /// Updates destination columns from a source row and returns the number of rows changed, or -1
    /// on failure. The route depends on whether every mapping is blob to blob and where each table
    /// stores blobs. Any reason produced inside is discarded, and an XDbException also yields -1.
    /// </summary>
    static int UpdateColumnsFromTable2([NotNull] Table sourceTbl, [NotNull] Table destTbl, [NotNull] ColumnValue[] sourceValues, [NotNull] ColumnValue[] destValues, [NotNull] ColumnValue[] destPrimaryValues, [NotNull] ColumnMap cols) {

      int count = -1;
      string reason;

      int[] sourceBlobCols = sourceTbl.Layout.BlobColumns();
      int[] destBlobCols = destTbl.Layout.BlobColumns();
      bool useSQL = true;
      // useSQL stays true only when every mapping goes from a destination blob column to a source
      // blob column; an empty map also leaves it true.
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

      // When all mapped columns are blobs and both tables store blobs by path, only storage is
      // copied, no SQL runs, and the count is reported as 1.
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
        // As in the insert path, the content is pulled into destValues and the mapping is dropped
        // from cols before the UPDATE text is built.
        if (sourceTbl.HasBlobStoragePath && !destTbl.HasBlobStoragePath) {
          ColumnValue[] primaryIndexVals = sourceTbl.GetPrimaryIndexValues(sourceValues);
          for (int idx = 0; idx < blobsToCopy.Count; idx++) {
            var blob = blobsToCopy[idx];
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
              // The SET part selects from the source row matched by sourceWhere, and the WHERE
              // part targets the destination row by its primary values; both share cmd.Parameters.
              var set = destTbl.SQLUpdateFromOtherTableStatement(sourceTbl, sourceWhere, cols, cmd.Parameters);
              var whereClause = destTbl.SQLWhereClause(destWhere, cmd.Parameters, null);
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
                  if (sourceTbl.GetDataRows(srcCols, sourceWhere, null, out rows)) {
                    // Only the first matching source row is used here, unlike the insert path,
                    // which walks all rows.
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
    /// Same steps as InsertColumnFromTable, including the change to cols, but the reason from
    /// GetBlobForColumn is dropped.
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
    /// Shorthand for the reader below with distinct set to false.
    /// </summary>
    internal IDataReader ExecuteReader(int[] selectColumns, WhereConditions whereConditions, OrderBy[] orderBy, CommandBehavior behavior, out XConnection conn, int firstRow, int maxRows) {
      return ExecuteReader(selectColumns, whereConditions, orderBy, false /* distinct */, behavior, out conn, firstRow, maxRows);
    }

    /// <summary>
    /// Returns an open reader and hands its connection to the caller through conn; the caller must
    /// close and dispose that connection after reading. When no reader is produced, whether from a
    /// throw or a null result, the finally block closes and disposes the connection and conn stays
    /// null. It also returns null when the database or server is missing.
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

    /// <summary>
    /// A missing file also triggers the drive-mapping check, which may show a message before reason
    /// is set.
    /// </summary>
    static bool CheckFileExists([NotNull] String file, [CanBeNull] out string reason) {
      if (!File.Exists(file)) {
        CheckForLostDriveMapping(file);
        reason = RS.FILE_DOESNT_EXIST(file);
        return false;
      }
      reason = null;
      return true;
    }

    /// <summary>
    /// Same pattern as CheckFileExists, applied to directories.
    /// </summary>
    static bool CheckDirExists([NotNull] String dir, [CanBeNull] out string reason) {
      if (!Directory.Exists(dir)) {
        CheckForLostDriveMapping(dir);
        reason = RS.COULD_NOT_NAV_DIR(dir);
        return false;
      }
      reason = null;
      return true;
    }

    /// <summary>
    /// Without a Database it returns a context built from two nulls, so callers can still dispose
    /// the result in a using block.
    /// </summary>
    [NotNull]
    public ImpersonationContext NewImpersonationContext() {
      Database db = Database;
      if (db != null) {
        return db.NewImpersonationContext();
      }
      return new ImpersonationContext(null, null);
    }

    /// <summary>
    /// The reason from CheckFileExists is discarded; only the bool is returned.
    /// </summary>
    bool DBFileSysExists([NotNull] String file) {
      string reason;
      using (NewImpersonationContext()) {
        return CheckFileExists(file, out reason);
      }
    }

    /// <summary>
    /// Called after the file operation and outside the impersonation block; nothing happens when h
    /// is null.
    /// </summary>
    static void OnFileCommand(FileLogCommand command, [CanBeNull] string sourceFile, [CanBeNull] string targetFile) {
      if (h != null) {
        h(command, sourceFile, targetFile);
      }
    }

    /// <summary>
    /// A missing file still returns true, with reason holding the not-found message, and raises no
    /// Delete event. Only an exception returns false.
    /// </summary>
    internal bool DBFileSysDelete([NotNull] String file, [CanBeNull] out string reason) {
      try {
        bool deleted = false;
        using (NewImpersonationContext()) {
          if (CheckFileExists(file, out reason)) {
            File.Delete(file);
            deleted = true;
          }
        }
        if (deleted) {
          OnFileCommand(FileLogCommand.Delete, null, file);
        }
      }
      catch (Exception e) {
        reason = e.Message;
        return false;
      }
      return true;
    }

    /// <summary>
    /// With zippedFilesIn set, the archive is loaded and only its RelativePaths entries are copied
    /// into a new archive. That archive's bytes are returned, so the caller gets a subset rather
    /// than the file as stored. Without it, the raw file bytes are returned.
    /// </summary>
    internal bool DBFileSysRead([NotNull] String file, out Byte[] bytes, [CanBeNull] ZippedFilesIn zippedFilesIn, [CanBeNull] out string reason) {
      bytes = null;
      try {
        using (NewImpersonationContext()) {
          if (!CheckFileExists(file, out reason)) {
            return false;
          }
          if (zippedFilesIn != null) {
            var fromZip = new XactDocZip(zippedFilesIn.DoubleZipped);
            if (!fromZip.Load(file)) {
              reason = RS.COULD_NOT_LOAD_XML_FROM_FILE(file);
              return false;
            }
            var tempZip = new XactDocZip(zippedFilesIn.DoubleZipped);
            fromZip.CopyTo(tempZip, zippedFilesIn.RelativePaths, false);
            // This saves tempZip, which was filled with only the requested relative
            // paths.
            if (!tempZip.Save(ref bytes)) {
              reason = RS.COULD_NOT_SAVE_ZIP;
              return false;
            }
          }
          else {
            bytes = File.ReadAllBytes(file);
          }
        }
      }
      catch (Exception e) {
        reason = e.Message;
        return false;
      }
      return true;
    }

    /// <summary>
    /// Makes up to three attempts, sleeping three seconds after each failure, so three failures
    /// spend about nine seconds before returning false with the last exception message. A doc is
    /// saved only when blob is null; otherwise the bytes are written.
    /// </summary>
    internal bool DBFileSysWrite([NotNull] string file, [NotNull] byte[] blob, [CanBeNull] XactDoc doc, [CanBeNull] out string reason) {
      reason = null;
      for (int i = 0; i < 3; i++) {
        try {
          using (NewImpersonationContext()) {
            if (blob == null && doc != null) {
              doc.Save(file, true);
            }
            else {
              File.WriteAllBytes(file, blob);
            }
          }
          OnFileCommand(FileLogCommand.Write, null, file);
        }
        catch (Exception e) {
          using (NewImpersonationContext()) {
            CheckForLostDriveMapping(file);
          }
          reason = e.Message;
          Thread.Sleep(3000);
          continue;
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// On failure, the mapping check uses the target path, since the source was already confirmed
    /// to exist.
    /// </summary>
    internal bool DBFileSysMove([NotNull] String file, [NotNull] String newFile, [CanBeNull] out string reason) {
      try {
        using (NewImpersonationContext()) {
          if (!CheckFileExists(file, out reason)) {
            return false;
          }
          File.Move(file, newFile);
        }
        OnFileCommand(FileLogCommand.Move, file, newFile);
      }
      catch (Exception e) {
        using (NewImpersonationContext()) {
          CheckForLostDriveMapping(newFile);
        }
        reason = e.Message;
        return false;
      }
      return true;
    }

    /// <summary>
    /// Creates the directory only when CheckDirExists reports it missing; an existing directory
    /// returns true with a null reason.
    /// </summary>
    internal bool DBFileSysCreateDir([NotNull] String dir, [CanBeNull] out string reason) {
      try {
        using (NewImpersonationContext()) {
          if (!CheckDirExists(dir, out reason)) {
            Directory.CreateDirectory(dir);
          }          
        }
      }
      catch (Exception e) {
        reason = e.Message;
        return false;
      }
      return true;
    }

    /// <summary>
    /// Any exception leaves lastModified at DateTime.MinValue and returns false.
    /// </summary>
    internal bool DBFileSysLastModified([NotNull] String file, out DateTime lastModified) {
      lastModified = DateTime.MinValue;
      try {
        using (NewImpersonationContext()) {
          var fi = new FileInfo(file);
          lastModified = fi.LastWriteTime;
        }
      }
      catch {
        return false;
      }
      return true;
    }

    /// <summary>
    /// An existing destination is deleted first because File.Copy without an overwrite flag throws
    /// when the target exists. When the source is missing, the destination is still deleted, the
    /// method returns true and the Copy event is still raised.
    /// </summary>
    internal bool DBFileSysCopy([NotNull] String sFile, [NotNull] String dFile, [CanBeNull] out string reason) {
      try {
        using (NewImpersonationContext()) {
          if (CheckFileExists(sFile, out reason)) {
            if (CheckFileExists(dFile, out reason)) {
              File.Delete(dFile);
            }
            File.Copy(sFile, dFile);
          }
          else {
            if (CheckFileExists(dFile, out reason)) {
              File.Delete(dFile);
            }
          }
        }
        OnFileCommand(FileLogCommand.Copy, sFile, dFile);
      }
      catch (Exception e) {
        reason = e.Message;
        return false;
      }
      return true;
    }

    /// <summary>
    /// Does nothing unless ShowDatabaseError is set, or for paths whose root has no volume
    /// separator, such as UNC roots. Fixed and CD drives are ignored. For other drive types, a root
    /// that exists or that throws on checking is left alone, and a missing root shows the mapping
    /// message. Example: for "Z:\data\a.bin" with no drive Z:, the root "Z:\" does not exist and
    /// the message is shown.
    /// </summary>
    static void CheckForLostDriveMapping([NotNull] string path) {
      if (XDbException.ShowDatabaseError == null) {
        return;
      }
      var pathRoot = Path.GetPathRoot(path);
      if (pathRoot == null || pathRoot.IndexOf(Path.VolumeSeparatorChar) == -1) {
        return;
      }
      var drive = new DriveInfo(pathRoot);
      switch (drive.DriveType) {
      case DriveType.CDRom:
      case DriveType.Fixed:
        return;
      case DriveType.Network: // this is always loaded when are doing something, bad performance
      default:
        try { // if machine is asleep, this will be really slow, don't worry about unavailable networked directories
          if (Directory.Exists(pathRoot)) {
            return;
          }
        }
        catch {
          return;
        }
        XDbException.ShowDatabaseError(RS.CDB_UI_NETWORK_MAPPING(pathRoot), false);
        break;
      }
    }
  }
}
