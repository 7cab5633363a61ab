/*
 * Moves a table's rows between a DataSet and the database, and between a DataSet and XML plus blob
 * files on disk. On export, WriteBlobs writes each blob cell to a file or an unzipped directory
 * named by GetBlobName from the blob column and key values, then nulls the cell; on import,
 * ConvertedColumnObject rebuilds the same name and reloads the bytes. LoadFromXml finds the data
 * files, LoadFromXmlFile clears or deletes existing rows, reads the schema and data into a DataSet
 * and hands it to LoadFromDataSet. UpdateFromDataSet writes a DataSet table to the database, by
 * bulk copy on SQL Server or through a data adapter elsewhere, with progress kept in static fields
 * that the RowUpdated handlers share. The filter helpers stamp xid, instance, profile, user and
 * type columns from the table's current filter before rows are written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Core.Interface.IDatabase;
using Mono.Data.Sqlite;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Zip;
using XactZip = Core.Sys.Zip.XactZip;
using Core.Data.Res;
using IDatabase = Core.Interface.IDatabase;

namespace Core.Db.Database
{
  public abstract partial class Table : IDatabase.ITable
  {
    /// <summary>
    /// Changes the DataSet in place: each exported blob cell becomes DBNull, and every path written
    /// is appended to files. Returns false with reason at the first unzip, decompress or write
    /// failure; files written before that point stay in the list.
    /// </summary>
    private bool WriteBlobs(
      [NotNull] DataSet dataSet,            // dataSet
      [NotNull] string blobPath,            // path to write all blobs
      [NotNull] List<string> files,         // list of files that were written
      IDatabase.ExportOptions options,      // Export options
      [CanBeNull] out string reason)        // reason for failure
    {
      // Default result
      reason = string.Empty;

      // Get blob column indexes
      int[] blobColumns = Layout.BlobColumns();

      // Get the primary index columns.
      int[] primaryIndexColumns = Layout.PrimaryIndexColumns();

      // With a column restriction, only included key columns form the blob name, matching
      // ConvertedColumnObject, which keeps only key columns present in the imported table.
      if (options.ColumnsToInclude != null)
      {
        List<int> included = new List<int>();
        // Keeps the layout key order, e.g. keys [0,2,3] with included {0,3} gives [0,3].
        foreach (int index in primaryIndexColumns)
        {
          if (options.ColumnsToInclude.Contains(index))
            included.Add(index);
        }
        primaryIndexColumns = included.ToArray();
      }

      // Do each column in each row.
      foreach (DataRow row in dataSet.Tables[GetName(NameStyleEnum.Database)].Rows)
      {
        foreach (int column in blobColumns)
        {
          string columnName = Layout.Columns[column].GetName(NameStyleEnum.Database);

          // Cells that yield no bytes are left as they are and get no file.
          byte[] data = IDbUtils.ObjectToBlob(row[columnName]);

          if (data != null)
          {
            string blobName = GetBlobName(row, column, primaryIndexColumns);
            Column layoutColumn = Layout.Columns[column];

            bool doZip = false;
            // Only a column whose export extension ends in "zip" (any case) and that has
            // ExportUnzip set is expanded into a directory; other ExportUnzip columns go through
            // Decompress into one file.
            if (layoutColumn.ExportExtension.ToLower().EndsWith("zip"))
            {
              if (layoutColumn.ExportUnzip)
                doZip = true;
            }

            if (doZip)
            {
              // Unzip the blob contents into a directory.

              DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(blobPath, blobName));
              // The directory is blobPath/<column name>/<key name>, the layout
              // ConvertedColumnObject checks first on import.
              if (!dirInfo.Exists)
                dirInfo.Create();

              XactZip unzipper = new XactZip();
              if (!unzipper.UnzipAll(data, dirInfo.FullName, out reason))
              {
                return false; // reason is set
              }

              // Include all files in the rows that are extracted from the BLOBs for later removal
              List<FileInfo> myFiles = new List<FileInfo>();
              // The extracted files are listed into files so the caller can find them later.
              if (!unzipper.GetAllFiles(data, dirInfo.FullName, myFiles, out reason))
                return false; // reason is set
              foreach (FileInfo info in myFiles) files.Add(info.FullName);
              // Clearing the cell keeps the bytes out of the XML; on import a DBNull blob cell is
              // the cue to look in the blob path.
              row[columnName] = DBNull.Value;
            }
            else
            {
              // read  blob to xxx.extension where extension is from the blobEntry
              FileInfo blobfile = new
               FileInfo(Path.Combine(blobPath, string.Format("{0}{1}", blobName, layoutColumn.ExportExtension)));
              // The file name is the blob name plus the export extension, e.g. "PHOTO/A1.7" with
              // ".png" gives "PHOTO/A1.7.png" under blobPath.
              if (!blobfile.Directory.Exists)
                blobfile.Directory.Create();

              try
              {
                // Without decompression the file is stamped with the current time; otherwise
                // Decompress supplies the timestamp.
                DateTime timestamp = DateTime.Now;
                byte[] uncompressedData = layoutColumn.ExportUnzip
                  ? Decompress(data, column, out timestamp)
                  : data;
                // A null result from Decompress is reported as an invalid zip.
                if (uncompressedData == null)
                {
                  reason = RS.INVALID_ZIP_FILE;
                  return false;
                }

                File.WriteAllBytes(blobfile.FullName, uncompressedData);
                // The write time is what ConvertedColumnObject reads back and passes to Compress
                // on import.
                blobfile.LastWriteTime = timestamp;
                row[columnName] = DBNull.Value;
                files.Add(blobfile.FullName);
              }
              catch (Exception exc)
              {
                reason = FormatException(exc);
                return false;
              }
            }
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Builds "&lt;blob column name&gt;/&lt;key1&gt;.&lt;key2&gt;…", each key value made
    /// filename-safe by CodeToFilename. With column PHOTO and keys "A1" and "7", and CodeToFilename
    /// leaving them unchanged, the result is "PHOTO/A1.7". TrimEnd removes trailing dots, e.g. from
    /// an empty last key.
    /// </summary>
    [NotNull]
    private string GetBlobName(
      [NotNull] DataRow row,
      int blobColumn,
      [NotNull] IList<int> columns)
    {
      StringBuilder blobFileName = new StringBuilder();

      int count = columns.Count;
      for (int i = 0; i < count; i++)
      {
        string columnName = Layout.Columns[columns[i]].GetName(NameStyleEnum.Database);
        // Key values come from the row's Original version, not its current one.
        string column = row[columnName, DataRowVersion.Original].ToString();
        blobFileName.Append(SysConvert.CodeToFilename(column, true));
        // Dots go only between values, never after the last one.
        if (i < count - 1)
          blobFileName.Append(".");
      }

      return Path
        .Combine(
         Layout.Columns[blobColumn].GetName(NameStyleEnum.Database),
         blobFileName.ToString())
        .TrimEnd('.');
    }

    /// <summary>
    /// Adds one to the shared step counter for each updated row and reports it on _progressInfo;
    /// checked arithmetic throws on overflow. Both fields are static, set by UpdateFromDataSet just
    /// before the adapter runs.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void SqlProgressRowUpdated(object sender, SqlRowUpdatedEventArgs args)
    {
      ProgressHelpers.SetValue(_progressInfo, _progressInfoStep = checked(_progressInfoStep + 1));
    }

    /// <summary>
    /// Same counting as the SQL Server handler, for the SQLite adapter's RowUpdated event.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void SQLiteProgressRowUpdated([CanBeNull] object sender, [CanBeNull] RowUpdatedEventArgs args)
    {
      ProgressHelpers.SetValue(_progressInfo, _progressInfoStep = checked(_progressInfoStep + 1));
    }

    /// <summary>
    /// Selects every column of the DataTable, each qualified with alias "a" by SQLColumnName, from
    /// TableAsAlias("a"). UpdateFromDataSet builds its data adapter on this command. Returns null
    /// when Database or Server is null.
    /// </summary>
    [CanBeNull]
    private XCommand SQLSelectCommand(
      [NotNull] DataTable table,
      XConnection conn)
    {
      StringBuilder columnNames = new StringBuilder(128);
      int count = table.Columns.Count;
      // Commas go only between column names.
      for (int i = 0; i < count; i++)
      {
        string colName = table.Columns[i].ColumnName;

        columnNames.Append(SQLColumnName(colName, "a"));
        if (i < count - 1)
          columnNames.Append(",");
      }

      StringBuilder builder = new StringBuilder(128);
      builder.AppendFormat("select {0} from {1}", columnNames, TableAsAlias("a"));

      Database db = Database;
      Server srv = Server;
      if (db == null || srv == null)
        return null;
      return srv.CreateCommand(conn, builder.ToString());
    }


    /// <summary>
    /// Succeeds only when the number of rows written equals the DataTable's row count. Reason is
    /// null on success, otherwise the failure message or formatted exception.
    /// </summary>
    private bool UpdateFromDataSet(
      [NotNull] DataSet dataSet,
      IDynamicProgress prog,
      out string reason)
    {
      DataTable dataTable = dataSet.Tables[GetName(NameStyleEnum.Database)];

      if (dataTable == null)
      {
        reason = RS.TABLE_NOT_IN_DATA_SET(GetName(NameStyleEnum.Database));
        return false;
      }

      Database database = Database;
      Server server = Server;
      if (database == null || server == null)
      {
        reason = "Database or server is null";
        return false;
      }

      DriverEnum driver = Driver;

      int numRows = dataTable.Rows.Count;

      // Only SQL Server takes the bulk-copy path. Progress there starts with int.MaxValue as its
      // maximum, and no step is reported on that path.
      bool isBigUpdate = (driver == DriverEnum.SQLServer);

      // Begin progress
      ProgressHelpers.Begin(prog, RS.CDB_UPDATE_REC, isBigUpdate ? int.MaxValue : numRows);

      try
      {
        int updatedRows;
        using (XConnection conn = database.NewConnection())
        {
          if (isBigUpdate)
          {
            // SqlBulkCopy needs an open SqlConnection, so the connection is opened first and any
            // other connection type fails.
            conn.Open();
            var sqlConnection = conn.Connection as SqlConnection;
            if (sqlConnection == null)
            {
              reason = RS.COULD_NOT_UPDATE_TABLE;
              return false;
            }

            // The timeout is 1200 seconds. The destination is DataTable.TableName and columns are
            // mapped by identical names, so DataTable names must match the database's.
            SqlBulkCopy bulkCopy = new SqlBulkCopy(sqlConnection)
            {
              BulkCopyTimeout = 1200,
              DestinationTableName = dataTable.TableName
            };

            foreach (DataColumn column in dataTable.Columns)
            {
              bulkCopy.ColumnMappings.Add(column.ColumnName, column.ColumnName);
            }

            bulkCopy.WriteToServer(dataTable);
            // WriteToServer returns no count here, so every row is taken as written.
            updatedRows = numRows;
          }
          else
          {
            using (XCommand cmd = SQLSelectCommand(dataTable, conn))
            {
              DbDataAdapter adapter = database.NewDataAdapter(cmd);
              if (adapter == null || conn == null)
              {
                reason = RS.COULD_NOT_UPDATE_TABLE;
                return false;
              }

              string fieldDelimiterStart, fieldDelimiterEnd;
              // The driver's field delimiters are passed on to BuildInsertCommand to go around
              // field names in the insert it sets on the adapter.
              Server.GetFieldDelimiters(driver, out fieldDelimiterStart, out fieldDelimiterEnd);

              server.BuildInsertCommand(adapter, conn, fieldDelimiterStart, fieldDelimiterEnd);

              // Progress state is set before the handlers are attached, since they read these
              // static fields.
              _progressInfo = prog;
              _progressInfoStep = 0;

              SetRowUpdatedHandler(adapter, driver, false);
              // Returns the number of rows the adapter affected, which is checked against numRows
              // below.
              updatedRows = adapter.Update(dataSet, GetName(NameStyleEnum.Database));
              // Detaches the handler so the static methods stay hooked only for the duration of
              // Update.
              SetRowUpdatedHandler(adapter, driver, true);
            }
          }
        }

        if (updatedRows != numRows)
        {
          reason = RS.COULD_NOT_UPDATE_TABLE;
          return false;
        }

        reason = null;
        return true;
      }
      catch (Exception exc)
      {
        reason = FormatException(exc);
        return false;
      }
      finally
      {
        // Runs on every exit, including early returns and exceptions, so progress always ends and
        // the shared progress target is dropped.
        ProgressHelpers.End(prog);
        _progressInfo = null;
      }
    }

    /// <summary>
    /// clear=false attaches the progress handler and clear=true detaches it. Drivers with no case,
    /// and those whose helpers are empty, get no per-row progress.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void SetRowUpdatedHandler(
      DbDataAdapter adapter,
      DriverEnum driver,
      bool clear)
    {
      switch (driver)
      {
        default:
          break;

        case DriverEnum.SQLServer:
          SetRowUpdatedHandler_SQLServer(adapter, clear);
          break;

        case DriverEnum.SQLite:
          SetRowUpdatedHandler_SQLite(adapter, clear);
          break;

        case DriverEnum.DB2:
          SetRowUpdatedHandler_DB2(adapter, clear);
          break;

        case DriverEnum.Oracle:
          SetRowUpdatedHandler_Oracle(adapter, clear);
          break;

        case DriverEnum.PostgreSQL:
          SetRowUpdatedHandler_PostgreSQL(adapter, clear);
          break;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void SetRowUpdatedHandler_SQLServer(
      DbDataAdapter adapter,
      bool clear)
    {
      // Adapters of any other type are ignored.
      var adapter2 = adapter as SqlDataAdapter;
      if (adapter2 != null)
      {
        if (clear)
          adapter2.RowUpdated -= SqlProgressRowUpdated;
        else
          adapter2.RowUpdated += SqlProgressRowUpdated;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void SetRowUpdatedHandler_SQLite(
      [NotNull] DbDataAdapter adapter,
      bool clear)
    {
      // The handler is attached only when the adapter is a SqliteDataAdapter.
      var adapter2 = adapter as SqliteDataAdapter;
      if (adapter2 != null)
      {
        if (clear)
          adapter2.RowUpdated -= SQLiteProgressRowUpdated;
        else
          adapter2.RowUpdated += SQLiteProgressRowUpdated;
      }
    }

    /// <summary>
    /// Nothing to attach, so this driver reports no per-row progress.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void SetRowUpdatedHandler_DB2(
      DbDataAdapter adapter,
      bool clear)
    {
      // No events
    }

    /// <summary>
    /// Nothing to attach, so this driver reports no per-row progress.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void SetRowUpdatedHandler_Oracle(
      DbDataAdapter adapter,
      bool clear)
    {
      // No events
    }

    /// <summary>
    /// Nothing to attach, so this driver reports no per-row progress.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void SetRowUpdatedHandler_PostgreSQL(
      DbDataAdapter adapter,
      bool clear)
    {
      // No events
    }

    /// <summary>
    /// Loads the default data file and every numbered sibling with the same schema, stopping at the
    /// first file that fails. preWriteResults and attempted reflect the last file loaded. Returns
    /// true when no data file exists at all.
    /// </summary>
    public bool LoadFromXml(
    [NotNull] IVirtualDirectory path,
    ref string filename,
    IDatabase.ImportOptions options,
    IDatabase.PreWriteDataRow preWrite,
    out IDatabase.PreWriteResultEnum[] preWriteResults,
    IDynamicProgress prog,
    out string reason,
    out bool attempted)
    {
      // Default results
      attempted = false;
      preWriteResults = null;
      bool doingUpdateForMultipleXmlFiles = false;

      // A null UpdateDeletesDone marks the outermost call: it creates the shared dictionary and a
      // fresh key cache, and only it clears them afterwards. A call made while they are set reuses
      // them.
      if (UpdateDeletesDone == null)
      {
        UpdateDeletesDone = new SysDictionary<string>();

        doingUpdateForMultipleXmlFiles = true;
        ExistingKeysForUpdate = null;
      }

      try
      {
        IVirtualFile blobs, myschema, mydata;
        // Only the schema file found here is used; every data file is checked against it.
        GetXmlFiles(path, out blobs, out myschema, out mydata, ".xml");

        foreach (IVirtualFile dataFile in GetXmlDataFiles(path, ref filename))
        {
          if (dataFile != null)
          {
            if (!LoadFromXmlFile(dataFile, myschema, options, preWrite, out preWriteResults, prog, out reason,
              out attempted))
            {
              return false;
            }
          }
        }
      }
      finally
      {
        // Clearing in finally resets the shared state even when a file fails or throws.
        if (doingUpdateForMultipleXmlFiles)
        {
          UpdateDeletesDone = null;
          ExistingKeysForUpdate = null;
        }
      }

      reason = null;
      return true;
    }

    /// <summary>
    /// Defaults filename to "&lt;table&gt;_data.xml" and writes it back through the ref parameter.
    /// The list starts with that file, whether or not it exists, followed by numbered siblings such
    /// as "T_data.1.xml" and "T_data.2.xml". A failure listing the directory is swallowed, leaving
    /// only the default file.
    /// </summary>
    [NotNull]
    private List<IVirtualFile> GetXmlDataFiles(
      [NotNull] IVirtualDirectory myPath,
      [NotNull] ref string filename)
    {
      if (string.IsNullOrEmpty(filename))
        filename = string.Format("{0}{1}.xml", GetName(NameStyleEnum.Database), "_data");
      IVirtualFile defaultFile = myPath.SubFile(filename);

      List<IVirtualFile> files = new List<IVirtualFile> { defaultFile };
      try
      {
        // Replace rewrites every ".xml" in the name to build the wildcard pattern.
        foreach (IVirtualFile file in myPath.GetFiles(filename.Replace(".xml", ".*.xml"), SearchOption.TopDirectoryOnly))
        {
          files.Add(file);
        }
      }
      catch
      {
      }

      return files;
    }

    /// <summary>
    /// A missing data or schema file is not an error: it returns true with attempted false and
    /// nothing changed.
    /// </summary>
    public bool LoadFromXmlFile(
      [NotNull] IVirtualFile xmlFile,
      [NotNull] IVirtualFile schemaFile,
      IDatabase.ImportOptions options,
      IDatabase.PreWriteDataRow preWrite,
      out IDatabase.PreWriteResultEnum[] preWriteResults,
      IDynamicProgress prog,
      out string reason,
      out bool attempted)
    {
      // Default results
      attempted = false;
      preWriteResults = null;
      reason = string.Empty;

      string filePath = xmlFile.FullName;
      if (!xmlFile.Exists())
      {
        return true;
      }

      if (!schemaFile.Exists())
      {
        return true;
      }

      // We found the files.
      attempted = true;

      // Probably want to delete all the rows first
      if (options.WantClear)
      {
        // AlreadyCleared on the shared options makes the truncate run once per import even across
        // several data files.
        if (!options.AlreadyCleared)
        {
          if (!Truncate())
          {
            reason = RS.CDB_CANT_CLEAR;
            return false;
          }
          options.AlreadyCleared = true;
          // After truncation the table is known to be empty, so the key cache is set to an empty
          // list and the database is not queried for existing keys.
          ExistingKeysForUpdate = new List<Dictionary<int, object>>();
        }
      }
      else
      {
        // Because we are doing 'greedy' updates, first we delete the contents of each table that is being updated.
        if (!UpdateDeletes(xmlFile.Directory, preWrite, prog, out reason))
          return false;
      }


      // The log entry is closed by LogEnd with the final success flag on both success and failure.
      LogInfo logInfo = LogBegin("Load from Xml '" + filePath + "'");

      bool success = true;

      DataSet dataSet = new DataSet(GetName(NameStyleEnum.Database) + "_DataSet");

      try
      {
        // The schema is read before the data so columns get their declared types rather than being
        // inferred.
        using (Stream schema = schemaFile.OpenRead())
          dataSet.ReadXmlSchema(schema);
        using (Stream data = xmlFile.OpenRead())
          dataSet.ReadXml(data);
      }
      catch (Exception exc)
      {
        reason = FormatException(exc);
        success = false;
      }

      if (success)
      {
        // Blobs are looked up in the blob directory that belongs to this XML file.
        success = LoadFromDataSet(dataSet, GetBlobPath(xmlFile, true), options, preWrite, out preWriteResults, prog, options.UseTransactions, ref reason);
      }

      SQLLogFile.LogEnd(logInfo, success);
      return success;
    }

    /// <summary>
    /// Failure text from LoadFromDataSet2 is appended to reason with a CRLF, so messages pile up
    /// across files loaded in turn. EndInsert runs only after a successful load.
    /// </summary>
    public bool LoadFromDataSet(
      [NotNull] DataSet dataSet,
      [CanBeNull] IVirtualDirectory blobPath,
      IDatabase.ImportOptions options,
      IDatabase.PreWriteDataRow preWrite,
      out IDatabase.PreWriteResultEnum[] preWriteResults, IDynamicProgress prog, bool useTransactions,
      ref string reason)
    {
      string endReason;
      bool success = LoadFromDataSet2(dataSet, blobPath, options, preWrite,
        out preWriteResults,
        prog, useTransactions,
        out endReason);

      if (!string.IsNullOrEmpty(endReason))
      {
        reason += endReason + "\r\n";
      }

      if (success)
        EndInsert();

      return success;
    }

    /// <summary>
    /// Converts one cell to the form the database column needs before writing. Result defaults to
    /// the raw value. Returns false only for a string in a blob column or a blob file that cannot
    /// be added to an archive.
    /// </summary>
    private bool ConvertedColumnObject(int columnIndex,
      [NotNull] DataRow row,
      [CanBeNull] IVirtualDirectory blobPath,
      [NotNull] Dictionary<int, int> tableToDataTablePrimaryIndexMap,
      out object result,
      out string reason)
    {
      reason = null;

      // By default, return the original value
      object objVal = row[columnIndex];
      result = objVal;

      // Get reference to the column
      Column column = Layout.Columns[columnIndex];

      // Based on data type
      Column.DataTypeEnum dataType = column.DataType;

      switch (dataType)
      {
        case Column.DataTypeEnum.String:
          // Convert pure byte[] to string.
          if (objVal is byte[] bytes)
          {
            // Raw bytes in a string column are decoded as UTF-8.
            result = new String(Encoding.UTF8.GetChars(bytes));
          }

          // Uppercase the string - database is always uppercase.
          if (column.StringCase == StringCaseEnum.Upper)
            result = UpperText(IDbUtils.ObjectToString(result, true), true);
          break;

        case Column.DataTypeEnum.Integer:
          // Convert the string to an integer value.
          string strVal = objVal as string;
          if (strVal != null)
          {
            // Only string values are converted; values of any other type pass through unchanged.
            result = StringToBinNumber(strVal);
          }
          break;

        case Column.DataTypeEnum.Blob:
          // Can't handle this at run-time
          if (objVal is String)
          {
            reason = RS.CANNOT_CONVERT_STRING_TO_BLOB_PROBABLE_LOSS_OF_DATA;
            return false;
          }

          // If the object value is the DBNull and we have a blob path, load the blob object from disk
          // All of the blobs will be in subdirectories based on the primary keys.
          if (objVal == DBNull.Value && blobPath != null)
          {
            // Key columns present in the imported table (map value not -1) rebuild the same name
            // WriteBlobs used.
            List<int> primaryIndexColumns = new List<int>();
            foreach (var v in tableToDataTablePrimaryIndexMap)
            {
              if (v.Value != -1)
              {
                primaryIndexColumns.Add(v.Key);
              }
            }

            // Build the proper directory name
            string blobName = GetBlobName(row, columnIndex, primaryIndexColumns);

            // If the blob directory exists...
            IVirtualDirectory blobDirectory = blobPath.SubDirectory(blobName);
            // A directory means the blob was unzipped on export; its files are zipped back into
            // one archive.
            if (blobDirectory.Exists())
            {
              XactZip zipper = new XactZip();
              foreach (IVirtualFile item in blobDirectory.GetFiles())
              {
                if (!zipper.AddFile(item.FullName, out reason))
                  return false;
              }

              // An empty directory leaves the value as DBNull.
              if (zipper.Count > 0)
              {
                zipper.SaveToByteArray(false, out var data);
                result = data;
              }
            }
            else // Try a single blob file with the export extension
            {
              // Otherwise it looks for one file named the blob name plus the export extension; if
              // none exists the value stays DBNull.
              IVirtualFile blobFile = blobPath.SubFile(string.Format("{0}{1}", blobName, column.ExportExtension));
              if (blobFile.Exists())
              {
                using (Stream stream = blobFile.OpenRead())
                {
                  long length = stream.Length;
                  byte[] data = new byte[length];

                  // Read the blob
                  if (stream.Read(data, 0, checked((int)length)) == length)
                  {
                    // Determine the modified date
                    DateTime timestamp;
                    // Only a real file supplies its write time; any other file gets a fixed
                    // constant date.
                    if (blobFile is RealFile)
                      timestamp = new FileInfo(blobFile.FullName).LastWriteTime;
                    else
                      timestamp = new DateTime(1980, 1, 1);
                    result = column.ExportUnzip ? Compress(data, columnIndex, timestamp) : data;
                  }
                }
              }
            }
          }
          break;
      }

      reason = null;
      return true;
    }

    /// <summary>
    /// Only tables implementing one of the filter-column interfaces get PreWriteChangeFilterColumns
    /// as their pre-write step; others get null.
    /// </summary>
    public virtual IDatabase.PreWriteDataRow GetPreWriteFunctionForUpdate()
    {
      if (this is IDatabase.IBaseInstanceDbTable
        || this is IDatabase.IInstanceDbTable
        || this is IDatabase.IProfileDbTable
        || this is IDatabase.IUserDbTable
        || this is IDatabase.ITypeDbTable)
      {
        return PreWriteChangeFilterColumns;
      }

      return null;
    }

    /// <summary>
    /// This base version accepts any DataSet unchanged; derived tables can override it to adjust an
    /// older layout.
    /// </summary>
    public virtual bool UpdateDataSetVersion(DataSet dataSet, out string reason)
    {
      reason = null;
      return true;
    }

    /// <summary>
    /// Gives a value only when the table filters to xid on import, the filter level includes users
    /// and exactly one xid is listed; zero or several xids give null.
    /// </summary>
    protected long? GetFilterXid()
    {
      IDatabase.IXidDbTable xidTable = this as IDatabase.IXidDbTable;
      if (xidTable != null && ((IDatabase.IXidTable)xidTable).FilterToXidDuringImport && FilterIncludesUser(FilterLevel))
      {
        List<long> xids = ((IDatabase.IXidTable)xidTable).GetXids();
        if (xids != null && xids.Count == 1)
          return xids[0];
      }

      return null;
    }

    /// <summary>
    /// True in xid-or-instance mode when the filter pins a non-zero xid.
    /// </summary>
    protected bool FilterOnXidNotInstance()
    {
      IDatabase.IXidDbTable xidTable = this as IDatabase.IXidDbTable;
      if (xidTable != null && ((IDatabase.IXidTable)xidTable).XidXorInstance)
      {
        long? xid = GetFilterXid();
        return xid.HasValue && xid.Value != 0L;
      }

      return false;
    }

    /// <summary>
    /// Checks xid, base instance, instance, profile, user and type columns in that order, and the
    /// first one matching column decides the value. It returns DBNull when the filter does not pin
    /// a value and null when the column is none of these.
    /// </summary>
    protected virtual object GetValueForColumnNotInDataSet(int column)
    {
      IDatabase.IXidDbTable xidTable = this as IDatabase.IXidDbTable;
      if (xidTable != null && column == xidTable.XidColumn)
      {
        long? xid = GetFilterXid();
        if (xid.HasValue)
          return xid.Value;
        return DBNull.Value;
      }

      IDatabase.IBaseInstanceDbTable baseInstanceTable = this as IDatabase.IBaseInstanceDbTable;
      if (baseInstanceTable != null && column == baseInstanceTable.BaseInstanceColumn)
      {
        if (FilterIncludesInstance(FilterLevel))
          return ((IDatabase.IBaseInstanceTable)baseInstanceTable).BaseInstance;
        return DBNull.Value;
      }

      IDatabase.IInstanceDbTable instanceTable = this as IDatabase.IInstanceDbTable;
      if (instanceTable != null && column == instanceTable.InstanceColumn)
      {
        if (FilterIncludesInstance(FilterLevel))
          return FilterOnXidNotInstance() ? 0 : ((IDatabase.IInstanceTable)instanceTable).Instance;
        return DBNull.Value;
      }

      IDatabase.IProfileDbTable profileTable = this as IDatabase.IProfileDbTable;
      if (profileTable != null && column == profileTable.ProfileColumn)
      {
        if (FilterIncludesProfile(FilterLevel) && ((IDatabase.IBaseProfileTable)profileTable).Profile != null)
          return ((IDatabase.IBaseProfileTable)profileTable).Profile;
        return DBNull.Value;
      }

      IDatabase.IUserDbTable userTable = this as IDatabase.IUserDbTable;
      if (userTable != null && ((IDatabase.IUserTable)userTable).FilterToUserDuringImport && column == userTable.UserColumn)
      {
        if (FilterIncludesUser(FilterLevel))
        {
          List<string> users = ((IDatabase.IUserTable)userTable).GetUsers();
          if (users != null && users.Count == 1)
            return users[0];
        }
        return DBNull.Value;
      }

      IDatabase.ITypeDbTable typeTable = this as IDatabase.ITypeDbTable;
      if (typeTable != null && ((IDatabase.ITypeTable)typeTable).FilterToTypeDuringImport && column == typeTable.TypeColumn)
      {
        if (FilterIncludesType(FilterLevel))
        {
          List<string> types = ((IDatabase.ITypeTable)typeTable).GetTypes();
          if (types != null && types.Count == 1)
            return types[0];
        }
        return DBNull.Value;
      }

      return null;
    }

    /// <summary>
    /// In xid-or-instance mode the filter xid is written first, and the instance is written only if
    /// the row's xid is then 0. With filter xid 42, the row's xid becomes 42 and its instance is
    /// left as read; with no xid and a row xid of 0, the instance is written.
    /// </summary>
    private void SetInstanceColumnValue(DataRow row, int instanceColumn, object instanceValue)
    {
      IDatabase.IXidDbTable xidTable = this as IDatabase.IXidDbTable;
      if (xidTable != null && ((IDatabase.IXidTable)xidTable).XidXorInstance)
      {
        object xidValue = GetValueForColumnNotInDataSet(xidTable.XidColumn);
        if (xidValue != null && xidValue != DBNull.Value)
          SetColumnValue(row, xidTable.XidColumn, xidValue);
      }

      if (xidTable == null || !((IDatabase.IXidTable)xidTable).XidXorInstance || GetColumnAsLong(xidTable.XidColumn, row) == 0L)
        SetColumnValue(row, instanceColumn, instanceValue);
    }

    /// <summary>
    /// Overwrites each filter column the table has with the value GetValueForColumnNotInDataSet
    /// gives; null or DBNull leaves the row's own value. It always sets an empty reason and returns
    /// the enum's default value.
    /// </summary>
    protected IDatabase.PreWriteResultEnum PreWriteChangeFilterColumns(DataRow row, out string reason)
    {
      IDatabase.IBaseInstanceDbTable baseInstanceTable = this as IDatabase.IBaseInstanceDbTable;
      if (baseInstanceTable != null)
      {
        object value = GetValueForColumnNotInDataSet(baseInstanceTable.BaseInstanceColumn);
        if (value != null && value != DBNull.Value)
          SetInstanceColumnValue(row, baseInstanceTable.BaseInstanceColumn, value);
      }

      IDatabase.IInstanceDbTable instanceTable = this as IDatabase.IInstanceDbTable;
      if (instanceTable != null)
      {
        object value = GetValueForColumnNotInDataSet(instanceTable.InstanceColumn);
        if (value != null && value != DBNull.Value)
          SetInstanceColumnValue(row, instanceTable.InstanceColumn, value);
      }

      IDatabase.IProfileDbTable profileTable = this as IDatabase.IProfileDbTable;
      if (profileTable != null)
      {
        object value = GetValueForColumnNotInDataSet(profileTable.ProfileColumn);
        if (value != null && value != DBNull.Value)
          SetColumnValue(row, profileTable.ProfileColumn, value);
      }

      IDatabase.IUserDbTable userTable = this as IDatabase.IUserDbTable;
      if (userTable != null)
      {
        object value = GetValueForColumnNotInDataSet(userTable.UserColumn);
        if (value != null && value != DBNull.Value)
          SetColumnValue(row, userTable.UserColumn, value);
      }

      IDatabase.ITypeDbTable typeTable = this as IDatabase.ITypeDbTable;
      if (typeTable != null)
      {
        object value = GetValueForColumnNotInDataSet(typeTable.TypeColumn);
        if (value != null && value != DBNull.Value)
          SetColumnValue(row, typeTable.TypeColumn, value);
      }

      reason = "";
      return default(IDatabase.PreWriteResultEnum);
    }

    /// <summary>
    /// Maps each layout key column index to its index in the DataTable, or -1 when absent. With
    /// keys 0 and 3, where only column 3's name is at DataTable index 1, the map is {0:-1, 3:1}.
    /// </summary>
    [NotNull]
    protected Dictionary<int, int> GetTableToDataTablePrimaryIndexMappings([NotNull] DataTable dataTable)
    {
      DataColumnCollection tableColumns = dataTable.Columns;
      Dictionary<int, int> map = new Dictionary<int, int>();
      foreach (int pk in Layout.PrimaryIndexColumns())
      {
        string name = Layout.Columns[pk].GetName(NameStyleEnum.Database);
        map.Add(pk, tableColumns.IndexOf(name));
      }

      return map;
    }

    /// <summary>
    /// Loads every existing primary key once and caches it in ExistingKeysForUpdate; LoadFromXml
    /// resets the cache at its outermost call. If a row's key cannot be read it returns false
    /// without caching, and GetPrimaryKeyColumnValues supplies the reason.
    /// </summary>
    private bool GetExistingKeysForUpdate(out List<Dictionary<int, object>> keys, out string reason)
    {
      // Use the cache once we've built it
      keys = ExistingKeysForUpdate;
      if (keys == null)
      {
        keys = new List<Dictionary<int, object>>();

        // With no key DataSet or table, an empty list is cached.
        DataSet allkeyDataSet = GetPrimaryKeyDataSet(true);
        if (allkeyDataSet != null)
        {
          DataTable allKeyDataTable = allkeyDataSet.Tables[0];
          if (allKeyDataTable != null)
          {
            Dictionary<int, int> tableToDataTablePrimaryIndexMap =
              GetTableToDataTablePrimaryIndexMappings(allKeyDataTable);

            // Do each row.
            foreach (DataRow row in allKeyDataTable.Rows)
            {
              if (row != null)
              {
                Dictionary<int, object> idColVal;
                if (!GetPrimaryKeyColumnValues(row, tableToDataTablePrimaryIndexMap, false, out idColVal,
                  out reason) || (idColVal == null))
                {
                  return false;
                }

                keys.Add(idColVal);
              }
            }
          }
        }

        ExistingKeysForUpdate = keys;
      }

      // KeyValue was set
      reason = null;
      return true;
    }

    /// <summary>
    /// Compares only the columns the new key has with a non-null, non-DBNull value, by string form
    /// and ignoring case. Missing values count as matching, so {0:"abc",1:5} matches {0:"ABC"}, and
    /// an empty key matches every existing key.
    /// </summary>
    internal static bool ExistingKeyMatchesPrimaryKey(
      Dictionary<int, object> existingKey,
      Dictionary<int, object> primaryKeyColumnValues)
    {
      foreach (KeyValuePair<int, object> kv in existingKey)
      {
        object pkVal;
        if (primaryKeyColumnValues.TryGetValue(kv.Key, out pkVal) && pkVal != null && pkVal != DBNull.Value)
        {
          string s1 = kv.Value?.ToString();
          string s2 = pkVal.ToString();
          if (string.Compare(s1, s2, true) != 0) // case-insensitive
          {
            return false;
          }
        }
      }

      return true;
    }
  }
}
