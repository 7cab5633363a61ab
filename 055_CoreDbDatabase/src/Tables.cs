using System;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Core.Sys;
using Core.Data.Res;
using Core.Interface.IDatabase;
using IDBConnection = System.Data.IDbConnection;

namespace Core.Db.Database
{
   public abstract partial class Table : ITable
   {
      #region private BlobStorage methods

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

         if (HasBlobStoragePath)
         {
            int[] primaryKeyCols = Layout.PrimaryIndexColumns();
            // A key column lives in the database itself, not in storage, so it is read directly
            // below.
            if (Array.IndexOf(primaryKeyCols, column) == -1) // not a primary key / filename column
            {
               int[] columns = new int[1] {column};
               // For a non-key column, GetDataSet adds the key columns and loads the value from
               // the storage folder.
               DataSet dataSet = GetDataSet(columns, null, whereConditions, null, false, false, -1, -1, null);
               try
               {
                  // Exactly one row must match. No row, or more than one row, returns false with
                  // null bytes.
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
            IDataReader reader = ExecuteReader(columnIndexes, whereConditions, null,
                                               CommandBehavior.SequentialAccess, out conn);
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
            // A connection failure is swallowed and the method returns false with null bytes. Any
            // other database error propagates.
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
            if (conn != null)
            {
               conn.Close();
               conn.Dispose();
            }
         }

         if (bytes != null)
         {
            // A row whose blob is empty and a missing row both give an empty array. The extra
            // count tells them apart, and only a missing row gives null.
            if (bytes.Length == 0) // could mean there is not any data but there is a row
            {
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
         object value = reader.GetValue(column);
         byte[] bytes = value as byte[];
         if (bytes != null)
         {
            return bytes;
         }
         return null;
      }

      bool InsertBlobForColumn(int blobColIndex, [NotNull] byte[] bytes,
                               [CanBeNull] XactDoc doc,
                               [NotNull] ColumnValue[] primaryIndexValues, // values for the columns of the primary keys in the bytes row 
                               [CanBeNull] out string reason)
      {
         BlobStorage blobStorage = new BlobStorage(this, blobColIndex, primaryIndexValues);
         return blobStorage.Write(bytes, doc, out reason);
      }

      /// <summary>
      /// Do non-DB insertions for blobs (and xactdoc) for the given inserted row.
      /// </summary>
      /// <param name="ident">The value for the identity for a new row or -1 if ident
      /// was not altered or the value for the primary key.</param>
      bool InsertBlobStorage([NotNull] ColumnValue[] columnValues, int ident, [CanBeNull] out string reason)
      {
         reason = null;
         if (!HasBlobStoragePath)
         {
            return true; // ignore blobs
         }

         try
         {
            if (ident != -1)
            {
               // check if column values include ident. if not then put it there
               // because the index columns must be there for primary index
               bool hasIdent = false;
               foreach (ColumnValue cv in columnValues)
               {
                  if (cv.Column == Layout.IdentityCol)
                  {
                     // This sets the value on the caller's ColumnValue object. Without the
                     // identity, the primary key of a new row could not be built and the file
                     // location would be unknown.
                     cv.Value = ident;
                     hasIdent = true;
                     break;
                  }
               }
               if (!hasIdent)
               {
                  // The identity is appended to a copy, so the caller's array keeps its length.
                  ColumnValue[] columnValues2 = new ColumnValue[columnValues.Length + 1];
                  Array.Copy(columnValues, columnValues2, columnValues.Length);
                  columnValues2[columnValues.Length] = new ColumnValue(Layout.IdentityCol, ident);
                  columnValues = columnValues2;
               }
            }
            ColumnValue[] primaryIndexValues = GetPrimaryIndexValues(columnValues); // determines if primary key values are there
            int[] blobCols = Layout.BlobColumns();
            foreach (ColumnValue cv in columnValues)
            {
               // Null and DBNull blobs write nothing. A new row has no older file to clear.
               if (Array.IndexOf(blobCols, cv.Column) != -1 && cv.Value != DBNull.Value &&
                   cv.Value != null && cv.Value != DBNull.Value)
               {
                  byte[] bytes = cv.Value as byte[];
                  XactDoc doc = cv.Value as XactDoc;
                  // The first failing column stops the loop. Files already written for earlier
                  // columns are left in place.
                  if (!InsertBlobForColumn(cv.Column, bytes, doc, primaryIndexValues, out reason))
                  {
                     return false;
                  }
               }
            }
            return true;
         }
         catch (Exception ex)
         {
            reason = ex.Message;
            return false;
         }
      }

      /// <summary>
      /// Returns value as a string suitable for use in a blob folder name.
      /// </summary>
      [NotNull]
      internal static string ColumnValueForKey([CanBeNull] object value)
      {
         if (value is Enum)
         {
            // An enum is written by its number, not its name, so the folder name stays stable if
            // the enum member is renamed.
            return Convert.ToInt32(value).ToString();
         }
         if (value is DateTime)
         {
            // Ticks give only digits. The default DateTime text holds separators such as ':' and
            // '/', which do not suit a path and vary with culture.
            return ((DateTime)value).Ticks.ToString();
         }
         if (value != null)
         {
            return value.ToString();
         }
         // A null value gives an empty part in the key path.
         return string.Empty;
      }

      static bool InsertOrUpdateBlobForColumn([NotNull] Table sourceTbl, [NotNull] Table destTbl,
                                              [NotNull] ColumnValue[] sPrimaryIndexValues,
                                              [NotNull] ColumnValue[] dPrimaryIndexValues,
                                              int sBlobColIndex, int dBlobColIndex,
                                              [CanBeNull] out string reason)
      {
         BlobStorage blobStorage = new BlobStorage(sourceTbl, sBlobColIndex, sPrimaryIndexValues);
         byte[] bytes;
         if (!blobStorage.Read(out bytes, null, out reason))
         {
            return false;
         }
         // A source with no stored blob writes nothing, so any existing destination file is left
         // as it was.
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
                  // The destination table's own identity column is used, since it can differ from
                  // the source table's column.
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
         ColumnValue[] sPrimaryIndexValues = sourceTbl.GetPrimaryIndexValues(sourceValues);
         ColumnValue[] dPrimaryIndexValues = destTbl.GetPrimaryIndexValues(destValues);
         foreach (KeyValuePair<int, int> kvp in cols)
         {
            int colIndex = kvp.Key;
            // A column is copied only when it is a blob in both the destination and the source.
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

      /// <summary>
      /// Gets the related column values for the given primary key columns. The matching
      /// column value is taken from the columns where the column is changed - if not
      /// changed then from the old values.
      /// </summary>
      /// <remarks>Handles the upper column index for new values (for the new - which might
      /// be modified - primary index).</remarks>
      /// <returns>If none then array length is 0.</returns>
      /// <param name="indexCols">Indexes of the primary key columns.</param>
      [NotNull]
      static ColumnValue[] GetPrimaryIndexValues(
         [NotNull] int[] indexCols,
         [NotNull] IEnumerable<ColumnValue> columnValues,
         [NotNull] IEnumerable<ColumnValue> oldIndexValues)
      {
         ColumnValue[] indexColValues = new ColumnValue[indexCols.Length];
         for (int i = 0; i < indexCols.Length; ++i)
         {
            int colIndex = indexCols[i];
            // Each slot starts with a null value, so a key column found in neither list stays in
            // the result with null.
            indexColValues[i] = new ColumnValue(colIndex, null);
            bool found = false;
            foreach (ColumnValue cv in columnValues)
            {
               if (colIndex == cv.Column)
               {
                  if (cv.Value is ModifiedColumn)
                  {
                     // if the value is to be modified then we  have to account for that
                     ModifiedColumn modifiedColumn = cv.Value as ModifiedColumn;
                     // Only an Upper modification of this same key column is followed. Any other
                     // modified value breaks out with found still false, so the old key value
                     // below is used instead.
                     if (modifiedColumn.Index != colIndex || modifiedColumn.ModifyFunction != ModifiedColumn.ModifyFunctionEnum.Upper)
                     {
                        break;
                     }

// ReSharper disable PossibleUnintendedReferenceComparison
                     foreach (ColumnValue oldCV in oldIndexValues)
                     {
                        if (colIndex == oldCV.Column)
                        {
                           string oldWhereText;
                           // get the old value so we can upper it
                           if (!TryGetWhereValueAsString(oldCV.Value, out oldWhereText))
                           {
                              // If the old value cannot be read as a string, found stays false and
                              // the old value is used unchanged.
                              break;
                           }
                           // The new key is the old key in upper case, e.g. "abc" gives "ABC".
                           // This matches what the database will hold after the update, so the
                           // stored file is looked up under the key the row will have.
                           indexColValues[i].Value = oldWhereText.ToUpper(); // upper the value and use as primary key
                           found = true;
                           break;
                        }
                     }
// ReSharper restore PossibleUnintendedReferenceComparison
                     break;
                  }
                  indexColValues[i].Value = cv.Value; // for new index value
                  found = true;
                  break;
               }
            }
            // A key column with no new value keeps its old value, so an update that leaves the key
            // alone gives the same key values as before.
            if (!found)
            {
               foreach (ColumnValue cv in oldIndexValues)
               {
                  if (colIndex == cv.Column)
                  {
                     indexColValues[i].Value = cv.Value; // for old index value
                     break;
                  }
               }
            }
         }
         return indexColValues;
      }

      // Compares the values by their string representation.
      static bool ColumnValuesEqual([CanBeNull] ColumnValue[] a, [CanBeNull] ColumnValue[] b)
      {
         if (a == null)
         {
            return b == null;
         }
         if (b == null)
         {
            return false;
         }
         if (a.Length != b.Length)
         {
            return false;
         }
         for (int i = 0; i < a.Length; ++i)
         {
            // The comparison is by position, so both arrays must list the key columns in the same
            // order.
            if (a[i].Value.ToString() != b[i].Value.ToString())
            {
               return false;
            }
         }
         return true;
      }

      /// <param name="dataSet">Contains modified column values.</param>
      bool UpdateBlobStorage([CanBeNull] DataSet dataSet, [NotNull] ColumnValue[] columnValues,
         [CanBeNull] out string reason)
      {
         reason = null;
         if (!HasBlobStoragePath)
         {
            return true; // ignore blobs
         }

         if (dataSet == null)
         {
            // I reckon it is possible to get here like if the connection failed.
            reason = RS.COULD_NOT_GET_FROM_TABLE;
            return false;
         }

         // Only the first table of the data set is used. It holds the rows as they were before the
         // update.
         DataTable dataTable = dataSet.Tables[0];
         if (dataTable == null)
         {
            reason = RS.COULD_NOT_GET_FROM_TABLE;
            return false;
         }

         int[] indexCols = Layout.PrimaryIndexColumns();
         int[] blobCols = Layout.BlobColumns();
         Dictionary<int, int> map = GetPrimaryIndexMap(dataTable);
         foreach (DataRow dataRow in dataTable.Rows)
         {
            if (dataRow != null)
            {
               // Processing stops at the first failing row. Rows already handled keep their moved
               // or updated files.
               if (!UpdateBlobStorage(dataRow, columnValues, indexCols, blobCols, map, out reason))
               {
                  return false;
               }
            }
         }
         return true;
      }

      /// <summary>
      /// Updates the blob for column.
      /// </summary>
      bool UpdateBlobForColumn(
         [NotNull] ColumnValue[] oldIndexValues,
         [NotNull] ColumnValue[] newIndexValues,
         [NotNull] ColumnValue[] columnValues,
         int blobColumnIndex,
         bool hasNewBytes,
         [CanBeNull] byte[] bytes,
         [CanBeNull] XactDoc doc,
         bool needsMoved,
         [CanBeNull] out string reason)
      {
         reason = null;

         if (hasNewBytes || needsMoved)
         {
            BlobStorage blobStorage = new BlobStorage(this, blobColumnIndex, oldIndexValues);
            // The column was set with no bytes and no doc, as when it is set to DBNull. That
            // clears the attachment, so the stored file is deleted instead of written.
            if (hasNewBytes && bytes == null && doc == null)
            {
               if (!blobStorage.Delete(true, out reason))
               {
                  return false;
               }
            }
            else
            {
               if (!hasNewBytes)
               {
                  // When the row only moves, the current file is read first. The delete below
                  // removes it, and its content would be lost if it were not read beforehand.
                  if (!blobStorage.Read(out bytes, null, out reason))
                  {
                     return false;
                  }
               }

               // A move deletes the file under the old key and then writes it under the new key.
               // The order must stay read, then delete, then write.
               if (needsMoved)
               {
                  if (!blobStorage.Delete(true, out reason))
                  {
                     return false;
                  }
                  // If nothing was stored under the old key, nothing is written under the new key.
                  if ((bytes != null || doc != null) && 
                      !InsertBlobForColumn(blobColumnIndex, bytes, doc, newIndexValues, out reason))
                  {
                     return false;
                  }
               }
               else
               {
                  // With an unchanged key, the file is updated in place under the old key.
                  if (!blobStorage.Update(bytes, doc, true, columnValues, out reason))
                  {
                     return false;
                  }
               }
            }
            
            reason = null;
         }
         
         return true;
      }

      /// <param name="oldDataRow">The row as it is set before the update where the old primary key values are.</param>
      /// <param name="columnValues">The modified column values.</param>
      /// <param name="indexCols">The indexes of the primary indexes.</param>
      /// <param name="map">Keys are index of index col and values are row key (for faster lookup).</param>
      bool UpdateBlobStorage([NotNull] DataRow oldDataRow, [NotNull] ColumnValue[] columnValues,
                             [NotNull] int[] indexCols, [NotNull] int[] blobCols, [NotNull]  Dictionary<int, int> map,
                             [CanBeNull] out string reason)
      {
         reason = null;
         if (!HasBlobStoragePath)
         {
            return true; // ignore blobs
         }

         ColumnValue[] oldIndexValues = GetPrimaryIndexValues(oldDataRow, map);
         ColumnValue[] newIndexValues = GetPrimaryIndexValues(indexCols, columnValues, oldIndexValues);
         // The key values are compared by their string form, so 5 and "5" count as equal. When
         // they differ, every blob file of the row has to move to the folder for the new key.
         bool needsMoved = !ColumnValuesEqual(oldIndexValues, newIndexValues);

         foreach (int blobColIndex in blobCols)
         {
            bool hasNewBytes = false;
            byte[] bytes = null;
            XactDoc doc = null;
            foreach (ColumnValue cv in columnValues)
            {
               if (blobColIndex == cv.Column)
               {
                  hasNewBytes = true;
                  // DBNull still counts as new bytes. It leaves both bytes and doc null, which
                  // UpdateBlobForColumn treats as a delete.
                  if (cv.Value == DBNull.Value)
                  {
                     break;
                  }
                  if (cv.Value is byte[])
                  {
                     bytes = cv.Value as byte[];
                     break;
                  }
                  if (cv.Value is XactDoc)
                  {
                     doc = cv.Value as XactDoc;
                     break;
                  }
               }
            }

            if (!UpdateBlobForColumn(oldIndexValues, newIndexValues, 
                    columnValues, blobColIndex, hasNewBytes, bytes, doc, needsMoved, out reason))
            {
               return false;
            }
         }
         
         return true;
      }

      /// <param name="recycle">Set to true if it could be useful to recycle the data back into the database.
      /// This could be important for large xactdoc datastores.</param>
      bool DeleteBlobStorageForColumn(int blobCol, [NotNull] ColumnValue[] primaryIndexValues,
                                      bool recycle, [CanBeNull] out string reason)
      {
         BlobStorage blobStorage = new BlobStorage(this, blobCol, primaryIndexValues);
         return blobStorage.Delete(recycle, out reason);
      }

      /// <summary>
      /// Deletes from blob store for the matching rows.
      /// </summary>
      /// <param name="dataSet">Can be set to avoid getting the information twice.</param>
      bool DeleteBlobStorage([CanBeNull] WhereConditions where,
                             bool recycle, // only sometimes will the user be given recycle option
                             [CanBeNull] DataSet dataSet, [CanBeNull] out string reason)
      {
         reason = null;
         if (!HasBlobStoragePath)
         {
            return true; // ignore blobs
         }

         if (dataSet == null)
         {
            // Without a given data set, the rows are read here before the delete, because the key
            // values are needed to find the files.
            dataSet = GetDataSetBeforeOperation(where, null, null);
         }
         if (dataSet == null)
         {
            reason = RS.COULD_NOT_GET_FROM_TABLE;
            return false;
         }
         
         DataTable dataTable = dataSet.Tables[0];
         if (dataTable == null)
         {
            reason = RS.COULD_NOT_GET_FROM_TABLE;
            return false;
         }

         int[] blobCols = Layout.BlobColumns();
         Dictionary<int, int> map = GetPrimaryIndexMap(dataTable);
         foreach (DataRow dataRow in dataTable.Rows)
         {
            if (dataRow != null)
            {
               ColumnValue[] primaryIndexValues = GetPrimaryIndexValues(dataRow, map);
               foreach (int blobCol in blobCols)
               {
                  // The first failure stops the delete. Files already deleted for earlier rows or
                  // columns are not restored.
                  if (!DeleteBlobStorageForColumn(blobCol, primaryIndexValues, recycle, out reason))
                  {
                     return false;
                  }
               }
            }
         }
         return true;
      }

      bool GetBlobFilename(int blobCol, [NotNull] ColumnValue[] primaryIndexValues, 
         bool create, [CanBeNull] out string filename, [CanBeNull] out string reason)
      {
         Column column = this.Layout.Columns[blobCol];
         // A column with no export extension has no file in storage. The method returns true with
         // a null filename.
         if (column.ExportExtension.Length == 0)
         {
            filename = null;
            reason = null;
            return true;
         }

         string folder = BlobStoragePath;
         // Trailing separators are trimmed so that the combined path does not repeat the
         // separator.
         string path = folder.TrimEnd(Path.DirectorySeparatorChar);
         string primaryKeysPath = GetPrimaryKeysPath(column.GetName(NameStyleEnum.FileSystem), 
            column.ExportExtension, primaryIndexValues);
         filename = Path.Combine(path, primaryKeysPath);
         if (create)
         {
            string dir = Path.GetDirectoryName(filename);
            // The folder is created only when writing. A read only builds the name.
            if (dir != null && !DBFileSysCreateDir(dir, out reason))
            {
               return false;
            }
         }
         reason = null;
         return true;
      }

      /// <summary>
      /// Reads the blob for the given column from the blob storage.
      /// </summary>
      /// <param name="blobColIndex">Index of the column being processed.</param>
      /// <param name="primaryIndexValues">The primary index values matching the blob columns.</param>
      bool GetBlobForColumn(int blobColIndex, [NotNull] ColumnValue[] primaryIndexValues,
         [CanBeNull] out byte[] bytes, [CanBeNull] ZippedFilesIn zippedFilesIn, [CanBeNull] out string reason)
      {
         BlobStorage blobStorage = new BlobStorage(this, blobColIndex, primaryIndexValues);
         return blobStorage.Read(out bytes, zippedFilesIn, out reason);
      }

      bool OldGetBlobForColumn(int blobColIndex, [NotNull] ColumnValue[] primaryIndexValues,
         [CanBeNull] out byte[] bytes, [CanBeNull] out string reason)
      {
         bytes = null;
         string filename;

         if (!GetBlobFilename(blobColIndex, primaryIndexValues, false, out filename, out reason) || filename == null)
         {
            // Without a filename, or with a failed name lookup, the result is success with null
            // bytes, as if nothing were stored.
            return true;
         }
         if (DBFileSysExists(filename) == false)
         {
            // A missing file is treated as an empty attachment, not as an error.
            return true;
         }
         if (DBFileSysRead(filename, out bytes, null, out reason) == false)
         {
            return false;
         }
         return true;
      }

      /// <summary>
      /// Only works if the blob columns of the current table have a primary key in the result table -
      /// otherwise it cannot find the location in the file system.
      /// </summary>
      /// <param name="columns">Index of columns in this table for the result columns.</param>
      bool GetBlobsFromFileSystem([NotNull] DataSet result, [NotNull] int[] columns,
                  [CanBeNull] Dictionary<int, ZippedFilesIn> columnZippedFilesIn, [CanBeNull] out string reason)
         
      {
         reason = null;
         bool oldStyleOfBlobAccess = false;
         // Without a blob storage path set up, a plain folder name still enables the older
         // per-file access.
         if (!HasBlobStoragePath)
         {
            // Without a blob storage path set up the old style of file access is used
            // when a storage folder is given.
            if (string.IsNullOrEmpty(BlobStoragePath))
            {
               // Neither storage is configured, so the values from the database are left as they
               // are.
               return true;
            }
            oldStyleOfBlobAccess = true;
         }
         
         int[] blobCols = Layout.BlobColumns();
         Column[] allColumns = Layout.Columns;
         foreach (DataTable dataTable in result.Tables)
         {
            if (dataTable != null)
            {
               // Dictionary with key the index of the index column and value the index of the
               // associated column in the result DataTable.
               Dictionary<int, int> map = GetPrimaryIndexMap(dataTable);
               foreach (DataRow dataRow in dataTable.Rows)
               {
                  if (dataRow != null)
                  {
                     ColumnValue[] primaryIndexValues = GetPrimaryIndexValues(dataRow, map);
                     foreach (int blobColIndex in blobCols)
                     {
                        // Only blob columns present in the result are filled.
                        int blobTableIndex = Array.IndexOf(columns, blobColIndex);
                        if (blobTableIndex != -1)
                        {
                           byte[] bytes;
                           if (oldStyleOfBlobAccess)
                           {
                              if (!OldGetBlobForColumn(blobColIndex, primaryIndexValues, out bytes, out reason))
                              {
                                 return false;
                              }
                           }
                           else
                           {
                              ZippedFilesIn zippedFilesIn = null;
                              // columns[blobTableIndex] equals blobColIndex, so the zip map is
                              // keyed by table column index.
                              if (columnZippedFilesIn != null && columnZippedFilesIn.ContainsKey(columns[blobTableIndex]))
                              {
                                 zippedFilesIn = columnZippedFilesIn[columns[blobTableIndex]];
                              }
                              if (!GetBlobForColumn(blobColIndex, primaryIndexValues, out bytes, zippedFilesIn, out reason))
                              {
                                 return false;
                              }
                           }

                           // With no stored bytes, the value read from the database is kept in the
                           // row.
                           if (bytes != null)
                           {
                              dataRow[allColumns[blobColIndex].GetName(NameStyleEnum.Internal)] = bytes;
                           }
                        }
                     }
                  }
               }
            }
         }
         return true;
      }

      /// <summary>
      /// Has to get the result in indexes of the columns of this table.
      /// </summary>
      /// <returns>[NotNull]</returns>
      [NotNull]
      ColumnValue[] GetPrimaryIndexValues([NotNull] ColumnValue[] columnValues)
      {
         int i;
         int[] indexCols = Layout.PrimaryIndexColumns();
         ColumnValue[] indexColValues = new ColumnValue[indexCols.Length];
         for (i = 0; i < indexCols.Length; ++i)
         {
            int colIndex = indexCols[i];
            foreach (ColumnValue cv in columnValues)
            {
               if (cv.Column == colIndex)
               {
                  // A key column missing from columnValues leaves a null slot in the result.
                  indexColValues[i] = new ColumnValue(colIndex, cv.Value);
                  break;
               }
            }
         }
         return indexColValues;
      }

      /// <summary>
      /// Used to find the primary index values and their associated values.
      /// </summary>
      /// <param name="row">Contains the old column values.</param>
      /// <param name="map">Keys are the table column indexes for the primary index and values
      /// are the index of the column in the parameter named column.</param>
      /// <returns>[NoNull]</returns>
      [NotNull]
      static ColumnValue[] GetPrimaryIndexValues([NotNull] DataRow row, [NotNull] Dictionary<int, int> map)
      {
         List<ColumnValue> result = new List<ColumnValue>();
         foreach (KeyValuePair<int, int> kvp in map)
         {
            // Only key columns found in the result table appear here. If a key column is absent,
            // the array is shorter than the key.
            result.Add(new ColumnValue(kvp.Key, row.ItemArray[kvp.Value]));
         }
         return result.ToArray();
      }
      
      /// <returns>[NoNull] Never returns null but the count of the columns can be zero.</returns>
      [NotNull]
      Dictionary<int, int> GetPrimaryIndexMap([NotNull] DataTable dataTable)
      {
         Column[] allColumns = Layout.Columns;
         Dictionary<int, int> indexColValues = new Dictionary<int, int>();
         foreach (int primaryIndexColumn in Layout.PrimaryIndexColumns())
         {
            string name = allColumns[primaryIndexColumn].GetName(NameStyleEnum.Internal);
            for (int j = 0; j < dataTable.Columns.Count; ++j)
            {
               DataColumn dataColumn = dataTable.Columns[j];
               // Names are matched without regard to case, as returned column names may differ in
               // case from the layout.
               if (string.Compare(dataColumn.ColumnName, name, true) == 0)
               {
                  indexColValues.Add(primaryIndexColumn, j);
                  break;
               }
            }
         }
         return indexColValues;
      }

      #endregion

      internal bool IsEstimateTable()
      {
         // The table name is compared without regard to case, so "Estimates" also matches.
         return string.Compare(this.GetName(NameStyleEnum.HumanReadable), "estimates", true) == 0;
      }

      #region GetDataSet

      /// <summary>
      /// Called to get data from a (set of) table(s). If WHERE does not include table name prefixes then
      /// this must be relation independent.
      /// </summary>
      /// <param name="columns">Indexes of the columns for the result, or all columns if null or zero length.</param>
      /// <returns>DataSet</returns>
      [CanBeNull]
      internal DataSet GetDataSet(
         [NotNull] int[] columns,
         [CanBeNull] AggregateColumn aggregateColumn,
         [CanBeNull] WhereConditions whereConditions, [CanBeNull] OrderBy[] orderBy,
         bool distinct, bool willNotCastUseConvertTo,
         // firstRow is zero based. maxRows can be -1 to indicate all.
         int firstRow, int maxRows, 
         [CanBeNull] Dictionary<int, ZippedFilesIn> columnZippedFilesIn)
      {
         Database db = this.Database;
         Server dbServer = this.Server;
         if (db == null || dbServer == null)
         {
            return null;
         } 

         DataSet dataSet = new DataSet(GetName(NameStyleEnum.Internal) + "_DataSet");

         // A blob where the blob storage path is set is not in the database, so if the user 
         // requests it we need to get the value of the primary key column and then read the
         // attachment from the storage and see if they get the blob or the blob key.
         bool hasBlobColumn = false;
         bool hasBlobStorage = HasBlobStoragePath;
         if (hasBlobStorage == false)
         {
            // check legacy code :
            hasBlobStorage = !string.IsNullOrEmpty(BlobStoragePath);
         }
         if (hasBlobStorage && Layout.HasBlobs)
         {
            // When a requested column is a stored blob, the key columns are needed to locate its
            // file.
            int[] blobColumns = Layout.BlobColumns(); // DO NOT replace with it's contents 'cos it is called several times in a loop.
            foreach (int column in blobColumns)
            {
               foreach (int c in columns)
               {
                  if (c == column)
                  {
                     hasBlobColumn = true; // then need to make sure keyCol is also in the columns list:
                     break;
                  }
               }
            }
         }

         if (hasBlobColumn)
         {
            int[] primaryIndexCols = Layout.PrimaryIndexColumns(); // DO NOT replace with it's contents 'cos it is called several times in a loop.
            foreach (int keyCol in primaryIndexCols)
            {
               // Missing key columns are appended at the end. For example, columns {3} with key
               // {0} becomes {3, 0}, so the caller's positions for its own columns are unchanged.
               if (Array.IndexOf(columns, keyCol) == -1)
               {
                  int[] newColumns = new int[columns.Length + 1];
                  Array.Copy(columns, newColumns, columns.Length);
                  newColumns[columns.Length] = keyCol;
                  columns = newColumns;
               }
            }
         }
         
         XConnection conn = db.NewConnection();
         try
         {
            XCommand cmd = dbServer.CreateCommand(conn, "");
            try
            {
               cmd.CommandText =
                  GetCommandText(columns, aggregateColumn, whereConditions, orderBy, distinct, cmd.Parameters, firstRow, maxRows);
               Column[] allColumns = Layout.Columns;
               Column[] dbColumns = new Column[columns.Length];
               for (int colIndex = 0; colIndex < columns.Length; ++colIndex)
               {
                  dbColumns[colIndex] = allColumns[columns[colIndex]];
               }

               try
               {
                  db.FillDataSet(dataSet, GetName(NameStyleEnum.Internal), dbColumns, cmd, willNotCastUseConvertTo);
                  if (hasBlobColumn)
                  {
                     string reason;
                     if (!GetBlobsFromFileSystem(dataSet, columns, columnZippedFilesIn, out reason))
                     {
                        // A failure to read any stored file discards the whole result and returns
                        // null.
                        return null;
                     }
                  }
               }
               catch (XDbException ex)
               {
                  // A connection failure returns a null data set. Any other database error
                  // propagates.
                  dataSet = null;
                  if (ex.IsConnectionFailure == false)
                  {
                     throw;
                  }
               }
               finally
               {
                  // The parameters are cleared even when the fill throws, before the command is
                  // disposed.
                  cmd.Parameters.Clear();
               }
            }
            finally
            {
               cmd.Dispose();
            }
         }
         finally
         {
            conn.Dispose();
         }

         return dataSet;
      }

      /// <summary>
      /// Gets the first count rows of the table for the given conditions and order.
      /// </summary>
      [CanBeNull]
      DataSet GetTopXDataSet(int count, [NotNull] int[] columns,
                     [CanBeNull] WhereConditions where, [CanBeNull] OrderBy[] orderBy)
      {
         Database db = this.Database;
         Server dbServer = this.Server;
         if (db == null || dbServer == null)
         {
            return null;
         } 

         DataSet dataSet = new DataSet(GetName(NameStyleEnum.Internal) + "_DataSet");

         // A blob where the blob storage path is set is not in the database, so if the user 
         // requests it we need to get the value of the primary key column and then read the
         // attachment from the storage and see if they get the blob or the blob key.
         if (HasBlobStoragePath && Layout.HasBlobs)
         {
            int[] primaryIndexCols = Layout.PrimaryIndexColumns(); // DO NOT replace with it's contents 'cos it is called several times in a loop.
            foreach (int keyCol in primaryIndexCols)
            {
               if (Array.IndexOf(columns, keyCol) == -1)
               {
                  int[] newColumns = new int[columns.Length + 1];
                  Array.Copy(columns, newColumns, columns.Length);
                  newColumns[columns.Length] = keyCol;
                  columns = newColumns;
               }
            }
         }

         XConnection conn = db.NewConnection();
         try
         {
            XCommand cmd = dbServer.CreateCommand(conn, "");
            try
            {
               cmd.CommandText = SQLSelectTopX(count, columns, where, orderBy, cmd.Parameters);
               Column[] allColumns = Layout.Columns;
               Column[] dbColumns = new Column[columns.Length];
               for (int colIndex = 0; colIndex < columns.Length; ++colIndex)
               {
                  dbColumns[colIndex] = allColumns[columns[colIndex]];
               }

               try
               {
                  db.FillDataSet(dataSet, GetName(NameStyleEnum.Internal), dbColumns, cmd, false);
                  string reason;
                  // This is always called here, but it returns straight away when no storage is
                  // configured.
                  if (!GetBlobsFromFileSystem(dataSet, columns, null, out reason))
                  {
                     return null;
                  }
               }
               finally
               {
                  cmd.Parameters.Clear();
               }
            }
            finally
            {
               cmd.Dispose();
            }
         }
         finally
         {
            conn.Dispose();
         }

         return dataSet;
      }
      #endregion

      #region UpdateDataTableLayout

      /// <summary>
      /// Converts Column.DataTypeEnum to matching data type.
      /// </summary>
      static Type ColumnDataTypeToDataColumnType(Column.DataTypeEnum type)
      {
         switch (type)
         {
            case Column.DataTypeEnum.Blob:
               return typeof(Byte[]);
            case Column.DataTypeEnum.Decimal:
               return typeof(Decimal);
            case Column.DataTypeEnum.Double:
               return typeof(Double);
            case Column.DataTypeEnum.Integer:
               return typeof(Int32);
            case Column.DataTypeEnum.Long:
               return typeof(Int64);
            default:
               // Any type not listed, including dates, is held as a string.
               return typeof(String);
         }
      }

      /// <summary>
      /// Doing it this way maintains and derived data tables - only new columns are added.
      /// </summary>
      bool UpdateDataTableLayout([NotNull] DataTable dataTable, out string reason)
      {
         try
         {
            DataColumnCollection dataTableColumns = dataTable.Columns;
            foreach (Column column in Layout.Columns)
            {
               string columnName = column.GetName(NameStyleEnum.Internal);
               // Columns already in the table are left untouched, so a derived table keeps its own
               // columns and types.
               if (dataTableColumns.Contains(columnName) == false)
               {
                  DataColumn dataColumn = new DataColumn(columnName)
                     {
                        DataType = ColumnDataTypeToDataColumnType(column.DataType),
                        DefaultValue = column.DefaultValue,
                        AllowDBNull = column.AllowsNull(Driver)
                     };
                  dataTableColumns.Add(dataColumn);
               }
            }
            reason = null;
            return true;
         }
         catch (Exception ex)
         {
            // Any failure, such as a default value that does not fit the type, is returned as the
            // reason instead of thrown.
            reason = ex.Message;
            return false;
         }
      }
      #endregion
   }
}
