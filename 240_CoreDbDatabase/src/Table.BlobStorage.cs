using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;
using Core.Sys.Zip;
using XactZip = Core.Sys.Zip.XactZip;
using ZippedFilesIn = Core.Interface.IDatabase.ZippedFilesIn;
using ResStrings = Jalterel.Core.ResourceStrings.Data.RS;
using Res = Core.Data.Res.RS;

namespace Core.Db.Database
{
  public abstract partial class Table : ITable
  {
    #region DataSet functions

    /// <summary>
    /// Converts a column value into a C# object suitable for use in a DataSet.
    /// </summary>
    [CanBeNull]
    private static object ColumnValueToDataSetValue([CanBeNull] object val, [NotNull] Column column)
    {
      // Null and DBNull both become null, so the DataSet stores a missing value rather than a
      // DBNull object.
      if (val == null || val is DBNull) return null;
      else if (val is ModifiedColumn) throw new XDbException("Modified Columns not supported");
      switch (column.DataType)
      {
      case Column.DataTypeEnum.Blob:
        return IDbUtils.ObjectToBlob(val);
      case Column.DataTypeEnum.Boolean:
        return IDbUtils.ObjectToBoolean(val);
      case Column.DataTypeEnum.DateTime:
        return IDbUtils.ObjectToDateTime(val);
      case Column.DataTypeEnum.XDateTime:
        return IDbUtils.ObjectToXDateTime(val);
      // Decimal columns are stored as double in the DataSet, so the XML carries a double value.
      case Column.DataTypeEnum.Decimal:
        return IDbUtils.ObjectToDouble(val);
      case Column.DataTypeEnum.Double:
        return IDbUtils.ObjectToDouble(val);
      case Column.DataTypeEnum.Integer:
        return IDbUtils.ObjectToInteger(val);
      case Column.DataTypeEnum.Long:
        return IDbUtils.ObjectToLong(val);
      case Column.DataTypeEnum.String:
        // Strings are upper-cased only when the column's case is set to upper, so the exported
        // text matches what is stored.
        return UpperText(IDbUtils.ObjectToString(val, true), column.StringCase == StringCaseEnum.Upper);
      default:
        return val;
      }
    }
    #endregion

    #region API Generation functions

    /// <summary>
    /// Creates an XmlUpdate for inserting an entire table.
    /// </summary>
    private void CreateXmlUpdateForInsert([NotNull] XmlUpdate xmlUpdate, [NotNull] IEnumerable<ColumnValue> columnValues)
    {
      try
      {
        #region Create the table dataset
        // Setup the column datatypes
        Column[] columns = Layout.Columns;

        // Setup the insert datatable
        DataTable insertDataTable = GetDataDataTable();

        // Create the row to pull data from the database
        DataRow insertDataRow = insertDataTable.NewRow();

        // Add the new values to the data set
        foreach (ColumnValue cv in columnValues)
          insertDataRow[cv.Column] = ColumnValueToDataSetValue(cv.Value, columns[cv.Column]);

        // Add the data row
        insertDataTable.Rows.Add(insertDataRow);
        #endregion Create the table dataset

        DataSet insertDataSet = new DataSet(GetName(NameStyleEnum.Database) + "_DataSet");
        insertDataSet.Tables.Add(insertDataTable);

        // An insert has no old rows, so no keys file is written.
        SaveXmlUpdate(xmlUpdate, insertDataSet, null);
      }
      catch (Exception e)
      {
        // Failures are reported through xmlUpdate rather than thrown, so callers must check
        // Result.
        xmlUpdate.Reason = e.Message;
        xmlUpdate.Result = false;
      }
    }

    /// <summary>
    /// Fills the DataTable of Delete Keys, adding the Columns to it and then adding the Rows as found in the
    /// OldDataSet.
    /// </summary>
    private bool CreateXmlUpdateDeleteKeys([NotNull] DataSet oldDataSet,
      [NotNull] out DataTable deleteKeysTable, [CanBeNull] out string reason)
    {
      // Get the Delete Keys DataTable to which all of the information will be added.
      deleteKeysTable = GetDeleteKeysDataTable(true);

      // Get the Old Data DataTable -- this will only have one table within it, as all tables except the first
      // are blobs.
      DataTable oldDataTable = oldDataSet.Tables[0];
      if (oldDataTable == null)
      {
        reason = ResStrings.COULD_NOT_GET_FROM_TABLE;
        return false;
      }
      DataColumnCollection oldColumns = oldDataTable.Columns;
      DataColumnCollection dataColumns = deleteKeysTable.Columns;

      // Map the DeleteKey DataColumns to the Old Data DataColumns.  Store those off in an array.
      // ONLY DO THIS MAPPING ONCE TO MAKE THIS GO FASTER!
      int[] dataColumnsToOldColumnsMapping = new int[dataColumns.Count];
      // Each delete-key column is matched to its old-data column once, and the positions are
      // reused for every row instead of searching names per row.
      for (int d = 0; d < dataColumns.Count; ++d)
      {
        // -1 is used when not mapping
        int oldColumnMapping = -1;

        // Find the matching column name
        DataColumn dataColumn = dataColumns[d];
        for (int o = 0; o < oldColumns.Count; ++o)
        {
          DataColumn oldColumn = oldColumns[o];
          // Names are compared ignoring case, so "Est_Code" matches "est_code".
          if (String.Compare(dataColumn.ColumnName, oldColumn.ColumnName, true) == 0)
          {
            oldColumnMapping = o;
            break;
          }
        }

        // If we could not find the old column, return false
        if (oldColumnMapping == -1)
        {
          // Every delete-key column must exist in the old data, otherwise the keys file would be
          // incomplete, so the method fails instead.
          reason = Res.COULD_NOT_FIND_X_IN_Y("Delete Keys Column", "Old DataSet");
          return false;
        }
        dataColumnsToOldColumnsMapping[d] = oldColumnMapping;
      }

      // Get all of the Delete Keys rows in the Old Data from the Old DataTable
      foreach (DataRow row in oldDataTable.Rows)
      {
        if (null != row)
        {
          DataRow dataRow = deleteKeysTable.NewRow();
          for (int d = 0; d < dataColumnsToOldColumnsMapping.Length; ++d)
            dataRow[d] = row[dataColumnsToOldColumnsMapping[d]];
          deleteKeysTable.Rows.Add(dataRow);
        }
      }
      
      reason = null;
      return true;
    }

    /// <summary>
    /// Creates an XmlUpdate for updating an entire table.
    /// </summary>
    private void CreateXmlUpdateForUpdate([NotNull] XmlUpdate xmlUpdate, [NotNull] DataSet oldDataSet,
      [NotNull] ColumnValue[] columnValues)
    {
      try
      {
        #region Create the Update Data
        // Setup the column datatypes
        Column[] columns = Layout.Columns;

        // Get the Update DataTable that will be used to hold both the old and the new data
        DataTable updateDataTable = GetDataDataTable();

        // Get the Old Data DataTable -- this will only have one table within it, as all tables except the first
        // are blobs.
        DataTable oldDataTable = oldDataSet.Tables[0];
        if (oldDataTable == null)
        {
          xmlUpdate.Reason = ResStrings.COULD_NOT_GET_FROM_TABLE;
          xmlUpdate.Result = false;
          return;
        }
        DataColumnCollection oldDataColumns = oldDataTable.Columns;
        DataColumnCollection updateDataColumns = updateDataTable.Columns;

        // Create mapping arrays
        int colCount = updateDataColumns.Count;
        int[] updateDataColumnsToOldDataColumnsMapping = new int[colCount];
        int[] updateDataColumnsToNewDataColumnsMapping = new int[colCount];

        // Setup the mappings for this table so that we do not have to keep remapping them for every row that is
        // to be updated.
        for (int d = 0; d < colCount; ++d)
        {
          DataColumn updateDataColumn = updateDataColumns[d];

          // Initially assume we will not map this column in the output file
          updateDataColumnsToNewDataColumnsMapping[d] = updateDataColumnsToOldDataColumnsMapping[d] = -1;

          // Set up to copy new columns.  Check to see if this is a new column.  updateDataColumnsToNewColumns[d]
          // will be equal to the index in the columnValues array where that value is at if it is to be inserted
          // into the results once the old results are retrieved.
          for (int v = 0; v < columnValues.Length; ++v)
          {
            // A column given a new value takes that value for every row; the old data is searched
            // only for the remaining columns.
            if (columnValues[v].Column == d)
            {
              updateDataColumnsToNewDataColumnsMapping[d] = v;
              break;
            }
          }

          // If the column is not new, map it from the old data
          if (updateDataColumnsToNewDataColumnsMapping[d] == -1)
          {
            // Find the matching column name
            for (int o = 0; o < oldDataColumns.Count; ++o)
            {
              DataColumn oldDataColumn = oldDataColumns[o];
              if (String.Compare(oldDataColumn.ColumnName, updateDataColumn.ColumnName, true) == 0)
              {
                updateDataColumnsToOldDataColumnsMapping[d] = o;
                break;
              }
            }

            // If we could not find the old column, return false
            if (updateDataColumnsToOldDataColumnsMapping[d] == -1)
            {
              // Every column in the layout must come from either a new value or the old data,
              // otherwise the update row would be incomplete.
              xmlUpdate.Reason = Res.COULD_NOT_FIND_X_IN_Y("New Column", "Old Data Table or New Column Values");
              xmlUpdate.Result = false;
              return;
            }
          }
        }

        // Go through the old data and create the results.
        foreach (DataRow oldDataRow in oldDataTable.Rows)
        {
          DataRow newDataRow = updateDataTable.NewRow();
          // Mapped new values win over old values; a column with neither mapping stays at the
          // DataTable default.
          for (int d = 0; d < colCount; ++d)
          {
            // If this is a new value, use it for the column
            if (updateDataColumnsToNewDataColumnsMapping[d] != -1)
              newDataRow[d] = ColumnValueToDataSetValue(
                columnValues[updateDataColumnsToNewDataColumnsMapping[d]].Value, columns[d]);
            // Otherwise, copy over the column from the old data rows
            else if (updateDataColumnsToOldDataColumnsMapping[d] != -1)
              newDataRow[d] = ColumnValueToDataSetValue(
                oldDataRow[updateDataColumnsToOldDataColumnsMapping[d]], columns[d]);
          }

          // Add row to update datatable
          updateDataTable.Rows.Add(newDataRow);
        }

        // Create the Upload dataset
        DataSet updateDataSet = new DataSet(GetName(NameStyleEnum.Database) + "_DataSet");
        updateDataSet.Tables.Add(updateDataTable);
        #endregion Create the updateDataSet (DataSet in database layout)

        #region Create the keys DataTable
        // Define variables.
        string reason;
        DataTable deleteKeysTable;
        if (!CreateXmlUpdateDeleteKeys(oldDataSet, out deleteKeysTable, out reason))
        {
          xmlUpdate.Reason = reason;
          xmlUpdate.Result = false;
          return;
        }
        #endregion Create the keys DataTable

        // The data file holds rows with the new values, and the keys file holds the old keys, so a
        // receiver can locate rows whose key changed.
        SaveXmlUpdate(xmlUpdate, updateDataSet, deleteKeysTable);
      }
      catch (Exception ex)
      {
        xmlUpdate.Reason = ex.Message;
        xmlUpdate.Result = false;
      }
    }

    /// <summary>
    /// Creates an XmlUpdate for deleting an entire table.
    /// </summary>
    private void CreateXmlUpdateForDelete([NotNull] XmlUpdate xmlUpdate, [NotNull] DataSet oldDataSet)
    {
      try
      {
        // Get the keys
        string reason;
        DataTable deleteKeysTable;
        if (!CreateXmlUpdateDeleteKeys(oldDataSet, out deleteKeysTable, out reason))
        {
          xmlUpdate.Reason = reason;
          xmlUpdate.Result = false;
          return;
        }

        // Setup the keys dataset -- this will only have one table within it, as all tables except the first
        // are blobs.
        DataSet deleteKeysDataSet = new DataSet(GetName(NameStyleEnum.Database) + "_DataSet");
        // A delete sends an empty data table, which carries only the schema, together with the
        // keys of the rows to remove.
        deleteKeysDataSet.Tables.Add(GetDataDataTable());

        // Save off the update with the keys
        SaveXmlUpdate(xmlUpdate, deleteKeysDataSet, deleteKeysTable);
      }
      catch (Exception e)
      {
        xmlUpdate.Reason = e.Message;
        xmlUpdate.Result = false;
      }
    }

    /// <summary>
    /// A helper function for Create*Xml that saves the xmlUpdate to a zip.
    /// 
    /// After this function executes, the xmlUpdate will have either the reason and result populated, or the
    /// bytes populated with the results.
    /// </summary>
    private void SaveXmlUpdate([NotNull] XmlUpdate xmlUpdate, [NotNull] DataSet dataDataSet, [CanBeNull] DataTable keysDataTable)
    {
      // Get the columns after the new data values have been set.
      // Setup the zip with the new data (and schema) values.
      XactZip xmlZip = new XactZip();
      string fileNameFormat = GetName(NameStyleEnum.Database) + "{0}.xml";

      // Setup the data DataSet that will contain all of the new data
      string dataFileName = String.Format(fileNameFormat, "_data");
      MemoryStream dataFileStream = new MemoryStream();
      dataDataSet.WriteXml(dataFileStream);
      xmlZip.AddFile(dataFileName, dataFileStream.ToArray());

      // Setup the schema DataSet that will contain the schema of the new data
      string schemaFileName = String.Format(fileNameFormat, "_schema");
      // A new stream is used for each file so the schema file does not start with the data file's
      // bytes.
      dataFileStream.Dispose();
      dataFileStream = new MemoryStream();
      dataDataSet.WriteXmlSchema(dataFileStream);
      xmlZip.AddFile(schemaFileName, dataFileStream.ToArray());
      dataFileStream.Dispose();

      // The keys file is added only when a keys table is passed; inserts pass null.
      if (keysDataTable != null) // NOT NECESSARILY NULL.  Is null if there's no where clause (i.e. a delete all)
      {
        // Setup the keys dataset that will contain all of the the primary key values that had their data
        // updated.
        string keysFileName = String.Format(fileNameFormat, "_keys");
        // The keys data set uses the same name as the data set so both files share one root
        // element name.
        DataSet keysDataSet = new DataSet(dataDataSet.DataSetName);
        keysDataSet.Tables.Add(keysDataTable);
        dataFileStream = new MemoryStream();
        keysDataSet.WriteXml(dataFileStream);
        xmlZip.AddFile(keysFileName, dataFileStream.ToArray());
        dataFileStream.Dispose();
      }

      // Save off the update
      byte[] bytes;
      // On success Bytes holds the whole zip and Reason is null. On failure Bytes is left as it
      // was.
      if (!xmlZip.SaveToByteArray(true, out bytes))
      {
        xmlUpdate.Reason = Res.COULD_NOT_SAVE_ZIP;
        xmlUpdate.Result = false;
        return;
      }
      xmlUpdate.Bytes = bytes;
      xmlUpdate.Reason = null;
      xmlUpdate.Result = true;
    }
    #endregion API Generation functions

    #region Blob helper functions

    /// <summary>Insert the byte array or the XactDoc into the blob storage.</summary>
    private bool InsertBlobForColumn(int blobColIndex, [NotNull] byte[] bytes, [CanBeNull] XactDoc doc,
      [NotNull] ColumnValue[] primaryIndexValues, [CanBeNull] out string reason)
    {
      BlobStorage blobStorage = new BlobStorage(this, blobColIndex, primaryIndexValues);
      return blobStorage.Write(bytes, doc, out reason);
    }

    /// <summary>Inserts the blobStorage for every column specified in the columnValue.</summary>
    private bool InsertBlobStorage([NotNull] ColumnValue[] columnValues, int ident, [CanBeNull] out string reason)
    {
      reason = null;

      // If we don't have a blob storage path set, return true
      if (!HasBlobStoragePath) return true;

      try
      {
        // If we have an identity column, append it to the columnValues for further processing (only if it's not
        // already explicitly specified).
        if (ident != -1)
        {
          bool foundIdentityCol = false;
          foreach (ColumnValue cv in columnValues)
          {
            if (cv.Column == Layout.IdentityCol)
            {
              cv.Value = ident;
              foundIdentityCol = true;
              break;
            }
          }
          if (!foundIdentityCol)
          {
            // The array is copied rather than resized so the caller's array is not changed when
            // the identity is appended.
            ColumnValue[] newColumnValues = new ColumnValue[columnValues.Length + 1];
            Array.Copy(columnValues, newColumnValues, columnValues.Length);
            newColumnValues[columnValues.Length] = new ColumnValue(Layout.IdentityCol, ident);
            columnValues = newColumnValues;
          }
        }

        // Get the index columns and their values
        ColumnValue[] primaryIndexValues = GetPrimaryIndexValues(columnValues);

        // Get all of the blob columns
        int[] blobColumns = Layout.BlobColumns();

        // Go through the column values and try to insert 
        foreach (ColumnValue cv in columnValues)
        {
          // Only blob columns holding a value are written. A byte[] gives bytes and an XactDoc
          // gives doc; the other stays null.
          if (Array.IndexOf(blobColumns, cv.Column) != -1 && cv.Value != DBNull.Value && cv.Value != null &&
            cv.Value != DBNull.Value)
          {
            // Get the bytes for the blob file
            byte[] bytes = cv.Value as byte[];
            
            // Get the XactDoc for the blob file
            XactDoc doc = cv.Value as XactDoc;
            
            // Save off the blob file
            if (!InsertBlobForColumn(cv.Column, bytes, doc, primaryIndexValues, out reason))
              return false;
          }
        }

        return true;
      }
      catch (Exception e)
      {
        reason = e.Message;
        return false;
      }
    }
    #endregion Blob helper functions
    
    #region Blob Storage Primary Key Renaming Functions.

    /// <summary>
    /// Determines if the table should try to use the old primary key value when attempting to rename blob 
    /// files.
    /// </summary>
    public virtual bool ShouldTryOldPrimaryKeyInBlobFiles(IEnumerable<ColumnValue> newValues,
      out IEnumerable<ColumnValue> oldValues)
    {
      // By default no table uses an old key; subclasses override this to supply one.
      oldValues = null;
      return false;
    }

    /// <summary>
    /// Changes the primary key in the blob files for columns that have used the BlobStorage class.
    /// Affects all blobs, renaming their file and directory names to the new format.
    /// </summary>
    /// <param name="columnIndex">The column whose blob data was stored.</param>
    /// <param name="oldValues">The old primary key values.</param>
    /// <param name="newValues">The new primary key values.</param>
    /// <param name="dryRun">When set to true, don't actually move any files.</param>
    /// <param name="progressEvent">
    /// The function to call for progress -- current code of moving oldEstCode to newEstCode.
    /// </param>
    public bool ChangePrimaryKeyInBlobFiles(int columnIndex, IEnumerable<ColumnValue> oldValues,
      IEnumerable<ColumnValue> newValues, bool dryRun, Action<string> progressEvent, out string reason)
    {
      try
      {
        // If we don't have a blob storage path set, dont' do anything
        if (!HasBlobStoragePath)
        {
          reason = null;
          return true;
        }

        // Get the type code and modified date for any blob file for this table, using the old primary key.
        BlobStorage oldBlobStorage = new BlobStorage(this, columnIndex, oldValues);
        string oldFileName = oldBlobStorage.GetBlobFileFilename();
        IBlobFilesBase blobFiles = BlobFiles;
        BlobFileRecord blobFileRecord;
        // The record is looked up under the old key's file name; without it there is no directory
        // to rename from.
        if (!blobFiles.Get(false, oldFileName, out blobFileRecord))
        {
          reason = Res.COULD_NOT_GET_TYPE_CODE("Blob File", oldFileName);
          return false;
        }

        // Get the new filename
        BlobStorage newBlobStorage = new BlobStorage(this, columnIndex, newValues);
        string newFileName = newBlobStorage.GetBlobFileFilename();
        SysAction.RunAction(progressEvent, String.Format("{0}\t{1}", oldFileName, newFileName));

        // The progress callback has already reported the old and new names, but in a dry run
        // nothing on disk or in the records is changed.
        if (dryRun)
        {
          reason = null;
          return true;
        }

        // Get the old path, then modify the record
        string oldPath = Path.Combine(blobFileRecord.Directory, blobFileRecord.File);
        blobFileRecord.File = newFileName;

        // When a multi-part key becomes a single value, the record moves up to the parent directory
        if (newValues.Count() == 1 && oldValues.Count() > 1)
        {
          DirectoryInfo oldDir = new DirectoryInfo(blobFileRecord.Directory);
          blobFileRecord.Directory = oldDir.Parent.FullName;
        }

        // If the record cannot be renamed but a record under the new name already exists, the old
        // reference is dropped so that only one record points at the blob.
        if (!blobFiles.Update(false, oldFileName, blobFileRecord))
        {
          if (blobFiles.Exists(false, newFileName))
          {
            // Go ahead and delete the old reference itself
            if (!blobFiles.Delete(false, oldFileName)) { /* ignore */ }
          }
          else
          {
            reason = Res.COULD_NOT_MODIFY_TYPE_CODE("Blob File", oldFileName);
            return false;
          }
        }

        // Get the new path, then move the file
        string newPath = Path.Combine(blobFileRecord.Directory, blobFileRecord.File);
        // If the move fails but the target file already exists, the old file is deleted so it is
        // not left orphaned. Otherwise the record is pointed back at the old name, so it still
        // refers to a file that exists.
        if (!DBFileSysMove(oldPath, newPath, out reason))
        {
          if (DBFileSysExists(newPath))
          {
            // Delete the old path to prevent orphans
            string deleteReason;
            if (!DBFileSysDelete(oldPath, out deleteReason)) { /* ignore */ }
          }
          else
          {
            // Fail -- set the file back so we're back to good before we started (and in a failure state)
            // Write the file back so that it doesn't point to a file that doesn't exist anymore.
            blobFileRecord.File = oldFileName;
            // The result of this restore is not checked. The method returns false either way, with
            // the reason from the failed move.
            blobFiles.Update(false, newFileName, blobFileRecord);
            return false;
          }
        }
      }
      catch (Exception e)
      {
        reason = e.Message;
        return false;
      }
      reason = null;
      return true;
    }
  #endregion Blob Storage Primary Key Renaming Functions.

  #region Blob Storage Functions

  /// <summary>Determines if the query is possibly using the fileSystemBlob columns of this table.</summary>
  private bool SelectingFileSystemBlob([CanBeNull] int[] columns)
  {
    if (null == columns) return false;
    // This returns false only when the path flag is off and the path string is also empty. A
    // non-empty path is still checked for blob columns.
    if (!HasBlobStoragePath) { if (string.IsNullOrEmpty(BlobStoragePath)) return false; }
    if (Layout.HasBlobs)
    {
      int[] blobColumns = Layout.BlobColumns();
      foreach (int blob in blobColumns)
        foreach (int col in columns)
          if (col == blob) return true;
    }

    return false;
  }

  /// <summary>Adds the primary key columns to the columns array if it's not already there.</summary>
  private void AddPrimaryKeyColumnsToArrayIfNeeded([CanBeNull] ref int[] columns)
  {
    // A null column list becomes empty, then any missing key columns are appended. For example,
    // columns {3} with keys {0,1} becomes {3,0,1}.
    if (null == columns) columns = new int[] { };
    foreach (int index in Layout.PrimaryIndexColumns())
    {
      if (Array.IndexOf(columns, index) == -1)
      {
        int[] newColumns = new int[columns.Length + 1];
        Array.Copy(columns, newColumns, columns.Length);
        newColumns[columns.Length] = index;
        columns = newColumns;
      }
    }
  }

  /// <summary>
  /// Converts an array of column indexes (as returned from Table[int]) into an array of columns
  /// (as used in GetDataSet).
  /// </summary>
  [CanBeNull]
  private Column[] ColumnIndexesToColumnArray([CanBeNull] int[] columns)
  {
    if (null == columns) return null;
    Column[] tableColumns = Layout.Columns;
    Column[] resultColumns = new Column[columns.Length];

    for (int i = 0; i < columns.Length; ++i)
    {
      int col = columns[i];
      int colA, colB;
      // A combined A-or-B index is split into its two columns and turned into one synthetic
      // column. Plain indexes map directly to the table column.
      if (Column.SplitAorB(col, out colA, out colB))
      {
        Column cA = tableColumns[colA];
        Column cB = tableColumns[colB];
        resultColumns[i] = new Column(ColumnNameAorB(cA, cB), ColumnTypeAorB(cA, cB));
      }
      else
        resultColumns[i] = tableColumns[col];
    }

    return resultColumns;
  }

  /// <summary>
  /// Fill a DataSet with all of the blob files in the BlobStorage system for this table and the specified
  /// DataTable.
  /// </summary>
  private bool GetBlobsFromFileSystem([NotNull] DataSet result, [NotNull] int[] columns,
    [CanBeNull] Dictionary<int, ZippedFilesIn> columnZippedFilesIn, [CanBeNull] out string reason)
  {
    reason = null;
    if (!HasBlobStoragePath && string.IsNullOrEmpty(BlobStoragePath)) return true;

    // Setup the blob columns
    int[] allBlobs = Layout.BlobColumns();
    Column[] columnDefinitions = Layout.Columns;

    // For each DataTable, fill in the blob files
    foreach (DataTable dataTable in result.Tables)
      if (dataTable != null)
      {
        // Get the mapping of primary index key to datatable index for performance benefits.
        Dictionary<int, int> primaryIndexMap = GetPrimaryIndexMap(dataTable);

        foreach (DataRow row in dataTable.Rows)
          if (row != null)
          {
            // Get the primary index values for this row
            ColumnValue[] primaryIndexValues = GetPrimaryIndexValues(row, primaryIndexMap);

            foreach (int blob in allBlobs)
            {
              // Skip if we aren't returning this blob file
              int arrayPos = Array.IndexOf<int>(columns, blob);
              if (arrayPos == -1) continue;

              // Get the blob files
              byte[] bytes;
              ZippedFilesIn zippedFilesIn = null;
              // Each blob column may have its own zip source. Columns without an entry are read
              // with a null source.
              if (columnZippedFilesIn != null && columnZippedFilesIn.ContainsKey(columns[arrayPos]))
                zippedFilesIn = columnZippedFilesIn[columns[arrayPos]];
              if (!GetBlobForColumn(blob, primaryIndexValues, out bytes, zippedFilesIn, out reason))
                return false;

              // If non-null, add it to the resultset
              if (bytes != null)
                row[columnDefinitions[blob].GetName(NameStyleEnum.Database)] = bytes;
            }
          }
      }
    return true;
  }
  #endregion Blob Storage Functions

  #region Primary Index helper functions

  /// <summary>Converts a column value into the string form used in keys.</summary>
  [NotNull]
  internal static string ColumnValueForKey([CanBeNull] object value)
  {
    // Enums are written as their integer value and DateTimes as ticks, so the key text stays the
    // same across locales and enum renames. For example, a DateTime at midnight on 1 January of
    // year 1 gives "0". A null value gives an empty string.
    if (value is Enum) return Convert.ToInt32(value).ToString();
    if (value is DateTime) return ((DateTime)value).Ticks.ToString();
    if (value != null) return value.ToString();
    return String.Empty;
  }

  /// <summary>
  /// Returns an array of ColumnValue objects representing only the Primary Index Columns gleaned from a 
  /// ColumnValues array.  It will always return a value with length equal to PrimaryIndex.Length.
  /// </summary>
  [NotNull]
  private ColumnValue[] GetPrimaryIndexValues([NotNull] ColumnValue[] columnValues)
  {
    // Get all of the key columns
    int[] primaryIndexColumns = Layout.PrimaryIndexColumns();

    // Create the index column value array
    ColumnValue[] indexColumnValues = new ColumnValue[primaryIndexColumns.Length];

    // Find the value of each of the key columns
    for (int i = 0; i < primaryIndexColumns.Length; ++i)
    {
      int pIndex = primaryIndexColumns[i];
      foreach (ColumnValue cv in columnValues)
      {
        // A key column absent from columnValues leaves a null entry, yet the array length still
        // equals the key column count.
        if (cv.Column == pIndex)
        {
          // Set the indexColumnValues
          indexColumnValues[i] = new ColumnValue(pIndex, cv.Value);
          break;
        }
      }
    }
    return indexColumnValues;
  }

  /// <summary>
  /// Takes a DataRow and a Dictionary mapping of Primary Index Column Indexes to DataRow Indexes.
  /// 
  /// This is used to show the relationship between the ColumnValue[] primary index column structure and the
  /// DataRow primary index column structure.  The key is the ColumnValue index value (huge number), and the
  /// value is the DataRow index.
  /// </summary>
  [NotNull]
  private static ColumnValue[] GetPrimaryIndexValues([NotNull] DataRow row, [NotNull] Dictionary<int, int> map)
  {
    // Iterate through map, adding row data to list.
    List<ColumnValue> list = new List<ColumnValue>();
    foreach (KeyValuePair<int, int> kvP in map)
      list.Add(new ColumnValue(kvP.Key, row.ItemArray[kvP.Value]));
    return list.ToArray();
  }
  
  [NotNull]
  private Dictionary<int, int> GetPrimaryIndexMap([NotNull] DataTable dataTable)
  {
    Column[] columnDefinitions = Layout.Columns;
    Dictionary<int, int> map = new Dictionary<int,int>();

    // Get all of the key columns
    int[] primaryIndexColumns = Layout.PrimaryIndexColumns();
    foreach (int index in primaryIndexColumns)
    {
      string pKeyColumnName = columnDefinitions[index].GetName(NameStyleEnum.Database);

      for (int dTIndex = 0; dTIndex < dataTable.Columns.Count; ++dTIndex)
        if (String.Compare(dataTable.Columns[dTIndex].ColumnName, pKeyColumnName, true) == 0)
        {
          // Key columns missing from the DataTable are skipped, so the map can have fewer entries
          // than the primary index. Lookups then build shorter keys.
          map.Add(index, dTIndex);
          break;
        }
    }
    return map;
  }

  /// <summary>
  /// Takes two different column values sets, and combines them using the primary key.  Used for GetDataSet
  /// to get the proper columns for use inside deleteBlobs and insertBlobs.
  /// </summary>
  [NotNull]
  private static ColumnValue[] GetPrimaryIndexValues([NotNull] int[] indexCols,
    [NotNull] IEnumerable<ColumnValue> columnValues, [NotNull] IEnumerable<ColumnValue> oldIndexValues)
  {
    ColumnValue[] indexValues = new ColumnValue[indexCols.Length];
    for (int i = 0; i < indexCols.Length; ++i)
    {
      int indexCol = indexCols[i];
      indexValues[i] = new ColumnValue(indexCol, null);

      bool found = false;
      foreach (ColumnValue cv in columnValues)
        if (indexCol == cv.Column)
        {
          if (cv.Value is ModifiedColumn)
          {
            ModifiedColumn mc = cv.Value as ModifiedColumn;
            // Only an Upper modification of this same key column can be resolved here. The new key
            // value is the old value upper-cased, for example "ab12" becomes "AB12". Any other
            // modification leaves found false.
            if (mc.Index != indexCol || mc.ModifyFunction != ModifiedColumn.ModifyFunctionEnum.Upper) break;
            foreach (ColumnValue oldCV in oldIndexValues)
              if (indexCol == oldCV.Column)
              {
                string val;
                if (!TryGetWhereValueAsString(oldCV.Value, out val)) break;
                indexValues[i].Value = val.ToUpper();
                found = true;
                break;
              }
            // Leaving the loop with found still false sends this column to the old-value fallback
            // below.
            break; // not found if we haven't moved on yet.
          }
          indexValues[i].Value = cv.Value;
          found = true;
          break;
        }

      // If not found, try the oldIndexValues
      if (!found)
      {
        foreach (ColumnValue cv in oldIndexValues)
        {
          if (indexCol == cv.Column)
          {
            indexValues[i].Value = cv.Value;
            break;
          }
        }
      }
    }
    return indexValues;
  }
  #endregion Primary Index helper functions

  #region Changing Blob Storage

  /// <summary>Compares two ColumnValue[] for equality, returns true if they are equal.</summary>
  private static bool ColumnValuesEqual([CanBeNull] ColumnValue[] a, [CanBeNull] ColumnValue[] b)
  {
    // Two null arrays are equal, while a null array and a non-null one are not.
    if (a == null) return b == null;
    else if (b == null) return false;
    if (a.Length != b.Length) return false;
    for (int i = 0; i < a.Length; ++i)
    {
      // Values are compared position by position as text, so 5 and "5" count as equal.
      if (a[i].Value.ToString() != b[i].Value.ToString()) return false;
    }
    return true;
  }

  /// <summary>Called from XInsert, XUpdate when a table is being updated.</summary>
  private bool UpdateBlobStorage([CanBeNull] DataSet dataSet, [NotNull] ColumnValue[] columnValues,
    [CanBeNull] out string reason)
  {
    reason = null;

    // If there are no blobColumns in the columnValues, or the table doesn't have blob storage enabled, ignore.
    if (!NeedToUpdateBlobStorage(columnValues)) return true;

    // Get the old dataset
    if (dataSet == null)
    {
      reason = ResStrings.COULD_NOT_GET_FROM_TABLE;
      return false;
    }

    // Get only the first table
    DataTable dataTable = dataSet.Tables[0];
    if (dataTable == null)
    {
      reason = ResStrings.COULD_NOT_GET_FROM_TABLE;
      return false;
    }

    // Get the key columns in the order, and the blob columns
    int[] indexCols = Layout.PrimaryIndexColumns();
    int[] blobCols = Layout.BlobColumns();

    // Beforehand, get the map
    Dictionary<int, int> map = GetPrimaryIndexMap(dataTable);

    // Get all of the rows in the dataTable and update them
    foreach (DataRow oldDataRow in dataTable.Rows)
    {
      // Null rows are skipped. A failure on one row stops the loop, and rows already handled keep
      // their changes.
      if (null != oldDataRow && !UpdateBlobStorage(oldDataRow, columnValues, indexCols, blobCols, map, out reason))
        return false;
    }
    return true;
  }

  /// <summary>Updates a single DataRow.</summary>
  private bool UpdateBlobForColumn([NotNull] ColumnValue[] oldIndexValues, [NotNull] ColumnValue[] newIndexValues,
    [NotNull] ColumnValue[] columnValues, int blobColumnIndex, bool hasNewBytes, [CanBeNull] byte[] bytes,
    [CanBeNull] XactDoc doc, bool needsMoved, [CanBeNull] out string reason)
  {
    // If the value isn't updated, we're done.
    if (!hasNewBytes && !needsMoved)
    {
      reason = null;
      return true;
    }
    BlobStorage blobStorageOld = new BlobStorage(this, blobColumnIndex, oldIndexValues);
    // A blob column explicitly set to DBNull, or to a value that is neither byte[] nor XactDoc,
    // arrives with both bytes and doc null. That is treated as clearing the blob, so its storage
    // is deleted.
    if (hasNewBytes && (bytes == null && doc == null))
    {
      // Set blob storage info, to null
      if (!blobStorageOld.Delete(true, out reason)) return false;
    }
    else
    {
      // Get the current bytes in the DB
      if (!hasNewBytes)
      {
        // When only the key changed, the current content is read first so it can be rewritten
        // under the new key after the old storage is deleted.
        if (!blobStorageOld.Read(out bytes, null, out reason)) return false;
      }

      // When updating a table that has the primary key changed on update, use the index values for the old
      // query which have been modified by the new index values.  Change means drop the old one and then
      // insert a new one.
      if (needsMoved)
      {
        // Drop the old one
        if (!blobStorageOld.Delete(true, out reason)) return false;

        // If we have bytes or a doc (else, was a delete)
        if ((bytes != null || doc != null) &&
          !InsertBlobForColumn(blobColumnIndex, bytes, doc, newIndexValues, out reason))
          return false;
      }
      else
      {
        // BlobStorage update
        // Write it back
        if (!blobStorageOld.Update(bytes, doc, true, out reason)) return false;
      }
    }
    reason = null;
    return true;
  }
  
  /// <summary>Called from XInsert, XUpdate when a table is being updated.</summary>
  private bool UpdateBlobStorage([NotNull] DataRow oldDataRow, [NotNull] ColumnValue[] columnValues,
    [NotNull] int[] indexCols, [NotNull] int[] blobCols, [NotNull] Dictionary<int, int> map,
    [CanBeNull] out string reason)
  {
    reason = null;

    // If blob storage is not enabled, ignore
    if (!HasBlobStoragePath) return true;

    // Get the old index values from the DataRow and map
    ColumnValue[] oldIndexValues = GetPrimaryIndexValues(oldDataRow, map);

    // Get the new index values from the columnValues (only when needed)
    ColumnValue[] newIndexValues = GetPrimaryIndexValues(indexCols, columnValues, oldIndexValues);
    // Compares the key read from the old row with the key after the new values are applied. If any
    // part differs, every blob of the row must be moved to storage under the new key rather than
    // updated in place.
    bool needsMoved = !ColumnValuesEqual(oldIndexValues, newIndexValues);

    // Go through the rows
    foreach (int blobColumnIndex in blobCols)
    {
      // Determine if the new column values contain a change for this row
      bool hasNewBytes = false;
      byte[] bytes = null;
      XactDoc doc = null;
      foreach (ColumnValue cv in columnValues)
      {
        if (blobColumnIndex == cv.Column)
        {
          hasNewBytes = true;
          if (cv.Value == DBNull.Value) break;
          if (cv.Value is byte[])
          {
            bytes = cv.Value as byte[];
            break;
          }
          if (!(cv.Value is XactDoc)) break;
          doc = cv.Value as XactDoc;
          break;
        }
      }

      // Update the row.
      if (!UpdateBlobForColumn(oldIndexValues, newIndexValues, columnValues, blobColumnIndex, hasNewBytes,
        bytes, doc, needsMoved, out reason))
        return false;
    }
    return true;
  }
  #endregion Changing Blob Storage

  #region Deleting Blob Storage

  /// <summary>Deletes the blob storage for the specified column.</summary>
  private bool DeleteBlobStorageForColumn(int blobCol, [NotNull] ColumnValue[] primaryIndexValues, bool recycle,
    [CanBeNull] out string reason)
  {
    BlobStorage blobStorage = new BlobStorage(this, blobCol, primaryIndexValues);
    return blobStorage.Delete(recycle, out reason);
  }

  /// <summary>Deletes the blob storage for all columns specified in the WHERE.</summary>
  private bool DeleteBlobStorage([CanBeNull] WhereConditions where, bool recycle, [CanBeNull] DataSet dataSet,
    [CanBeNull] out string reason)
  {
    reason = null;

    // If we don't have a blob storage path set, return true
    if (!HasBlobStoragePath) return true;

    // Get the old dataset
    if (dataSet == null)
    {
      int rows;
      // Rows are fetched before the delete so their keys are known. Once the rows are gone, their
      // blob files could no longer be located.
      dataSet = GetDataSetBeforeOperation(where, null, null, out rows);
    }
    if (dataSet == null)
    {
      reason = ResStrings.COULD_NOT_GET_FROM_TABLE;
      return false;
    }

    // Get only the first table
    DataTable dataTable = dataSet.Tables[0];
    if (dataTable == null)
    {
      reason = ResStrings.COULD_NOT_GET_FROM_TABLE;
      return false;
    }

    // Get all of the blob columns
    int[] blobCols = Layout.BlobColumns();
    Dictionary<int, int> map = GetPrimaryIndexMap(dataTable);

    // Get all of the rows in the dataTable
    foreach (DataRow row in dataTable.Rows)
    {
      if (null != row)
      {
        // Get the primary index values
        ColumnValue[] primaryIndexValues = GetPrimaryIndexValues(row, map);

        // For each blob column, delete it
        foreach (int blobCol in blobCols)
          if (!DeleteBlobStorageForColumn(blobCol, primaryIndexValues, recycle, out reason))
            return false;
      }
    }


    return true;
  }
  #endregion Deleting Blob Storage

  #region Getting Blob Storage

  /// <summary>Gets the blob for a column directoryName and optionally the zip file.</summary>
  private bool GetBlobForColumn(int blobColIndex, [NotNull] ColumnValue[] primaryIndexValues,
    [CanBeNull] out byte[] bytes, [CanBeNull] ZippedFilesIn zippedFilesIn, [CanBeNull] out string reason)
  {
    BlobStorage blobStorage = new BlobStorage(this, blobColIndex, primaryIndexValues);
    return blobStorage.Read(out bytes, zippedFilesIn, out reason);
  }
  #endregion Getting Blob Storage

  #region Data functions
  
  /// <summary>Gets the data from a database with the specified parameters set.</summary>
  [CanBeNull]
  internal DataSet GetDataSet([NotNull] int[] columns, [CanBeNull] AggregateColumn aggregateColumn,
    [CanBeNull] WhereConditions whereConditions, [CanBeNull] OrderBy[] orderBy, bool distinct,
    bool willNotCastUseConvertTo, int firstRow, int maxRows,
    [CanBeNull] Dictionary<int, ZippedFilesIn> columnZippedFilesIn)
  {
    // Get the database and server, or return if it's null
    Database database = Database;
    Server server = Server;
    if (database == null || server == null) return null;

    // If the select is using the fileSystemBlob, always select the primary index columns as well.
    bool isFileSystemBlob = SelectingFileSystemBlob(columns);
    // Blob files are located by the row's primary key, so the key columns must be in the result
    // even if the caller did not ask for them. Columns are appended, so caller-requested positions
    // keep their indexes.
    if (isFileSystemBlob) AddPrimaryKeyColumnsToArrayIfNeeded(ref columns);

    // If we are inside a block of PreWrites, use the connection previously captured from Db.PreWrites().
    if (PreWriteConnection != null)
      return RunGetDataSet(columns, aggregateColumn, whereConditions, orderBy, distinct, willNotCastUseConvertTo,
        firstRow, maxRows, columnZippedFilesIn, PreWriteConnection, isFileSystemBlob, false);
    
    using (XConnection connection = database.NewConnection())
    {
      try
      {
        return RunGetDataSet(columns, aggregateColumn, whereConditions, orderBy, distinct,
          willNotCastUseConvertTo, firstRow, maxRows, columnZippedFilesIn, connection, isFileSystemBlob, false);
      }
      finally
      {
        // Close the connection
        server.CloseConnection(connection);
      }
    }
  }
  #endregion Data functions
  }
}
