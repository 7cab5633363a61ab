/*
 * Moves a table's rows between the database and XML files on disk, and turns loaded values into
 * the form each column expects. Export writes a data file, a schema file and, for an overwrite, a
 * keys file listing every primary key the export covers. On update, UpdateDeletes deletes the rows
 * named by a keys file and by the incoming data files, and UpdateAdds imports the data through
 * Import. Incoming keys are matched as lower-cased, pipe-joined strings against
 * ExistingKeysForUpdate, a cache of the table's own keys that is built on first use and shrinks as
 * DeleteFromKeys deletes. String literals for SQL are inlined, or bound as driver-specific
 * parameters once they pass 64 characters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Data;						// For DataSet
using Core.Data.Res;					// For our string resources
using Core.Win32;						// For Win32 error codes
using Core.Sys;							// For NotNull
using Core.Interface.IDatabase;


namespace Core.Db.Database
{
	public abstract partial class Table : ITable
	{
		/// <summary>
		/// Loads rows through LoadFromDataSet2 and calls EndInsert only when that load reports
		/// success; preWriteResults and reason come straight from LoadFromDataSet2.
		/// </summary>
		public bool LoadFromDataSet([NotNull] DataSet dataSet, [CanBeNull] IVirtualDirectory blobPath, 
            PreWriteDataRow preWrite, out PreWriteResultEnum[] preWriteResults, IDynamicProgress prog, ref string reason)
		{
            bool ok = LoadFromDataSet2(dataSet, blobPath, preWrite, out preWriteResults, prog, ref reason);
            if (ok)
            {
                EndInsert();
            }
            return ok;
		}		
		/// <summary>
		/// Converts the value at columnIndex of a DataRow into the form the database column
		/// expects; the same index is used for the row and for Layout.Columns, so the row's columns
		/// must line up with the layout. Returns false with a reason when a string arrives for a
		/// blob column or a blob file cannot be added to the zip; every other path returns true.
		/// </summary>
		private bool ConvertedColumnObject(int columnIndex, 
            [NotNull] DataRow row, [CanBeNull]IVirtualDirectory blobPath, [NotNull] Dictionary<int, int> tableToDataTablePrimaryIndexMap, 
            out object result, out string reason)
		{
			object orgVal = row[columnIndex];
            // result starts as the untouched value, so any type or branch that does not replace it
            // passes the value through unchanged.
            result = orgVal;
            reason = null;

			Column col = this.Layout.Columns[columnIndex];
			switch(col.DataType)
			{
				case Column.DataTypeEnum.Blob:
                    // A string in a blob column would have to be reinterpreted as bytes, so it is
                    // rejected rather than stored.
                    if (orgVal is string)
                    {
                        reason = RS.CANNOT_CONVERT_STRING_TO_BLOB_PROBABLE_LOSS_OF_DATA;
                        return false;
                    }
                    else if (orgVal == DBNull.Value && blobPath != null)
                    {
                        // Only a null blob with a blob path is read from disk. The blob name is
                        // built from the row's primary-key values, so this collects the data-table
                        // indexes of the key columns the row actually has and skips those mapped
                        // to -1; for example, the map {0→2, 3→-1} yields [2].
                        List<int> pkColumnIndexes = new List<int>();
                        foreach(KeyValuePair<int, int> kvp in tableToDataTablePrimaryIndexMap)
                        {
                            if (kvp.Value != -1)
                            {
                                pkColumnIndexes.Add(kvp.Value);
                            }
                        }
						string blobName = this.GetBlobName(row, columnIndex, pkColumnIndexes);
						
						// A directory named after the blob holds a multi-file blob whose files are
						// zipped into one byte array; otherwise a single file with the column's
						// export extension is tried.
						IVirtualDirectory dir = blobPath.SubDirectory(blobName);
						if (dir.Exists())
						{
							// A multi-file blob.  Zip up the files for passing to the database...
							
							XactZip zip = new XactZip();
							foreach(IVirtualFile file in dir.GetFiles())
							{
								if (!zip.AddFile(file.FullName, ref reason))
								{
									return false;
								}
							}
							
							// A directory with no files adds nothing to the zip, so result stays
							// DBNull instead of becoming an empty archive.
							if (zip.Count > 0)
							{
								byte[] val;
								zip.SaveToByteArray(false, out val);
								result = val;
							}
						}
						else 
						{
							// Single file blob...
							 
							IVirtualFile file = blobPath.SubFile(string.Format(@"{0}{1}", blobName, col.ExportExtension));
							// A missing file also leaves result as DBNull.
							if (file.Exists())
							{
								using(Stream s = file.OpenRead())
								{
									// The whole file is read in one call. The checked cast throws
									// OverflowException for files over int.MaxValue bytes, and if
									// Read returns fewer bytes than the length, result stays
									// DBNull.
									long length = s.Length;
									byte[] data = new byte[length];
									
									if (s.Read(data, 0, checked((int)length)) == length)
									{
										// If we are exporting and compressing LOBs then we capture the data creation date of 
										// the blob (only do this for actual files).  After the data is relocated and the blob is
										// exported again, the recompressed data will have a new creation time.  We set the 
										// creation time for the compressed blob so that when the data is exported again
										// the timestamp comparison will result in the data being flagged as up-to-date.
										
										var blobStamp = DateTime.MinValue;
										// Only files on the real file system have a write time to
										// capture; other virtual files keep DateTime.MinValue as
										// the stamp.
										if (file is RealFile)
										{
											blobStamp = new FileInfo(file.FullName).LastWriteTime;
										}
										
										// With ExportUnzip set, the raw file bytes are compressed
										// again under the captured stamp; otherwise they are
										// stored exactly as read.
										result = col.ExportUnzip ? this.Compress(data, columnIndex, blobStamp) : data;
									}
								}
							}
						}
					}
					break;
					
				case Column.DataTypeEnum.String:
					byte[] bytes = orgVal as byte[];			// DB2 v4 returns strings as byte[]
					if (bytes != null)
					{
						// The bytes are decoded as UTF-8 into a string.
						result = new string(Encoding.UTF8.GetChars(bytes));
					}
                    // Upper-casing comes after any decoding, so values that arrived as byte[] are
                    // treated the same as plain strings.
                    if (col.StringCase == StringCaseEnum.Upper)
                    {
                        result = this.UpperText(IDbUtils.ObjectToString(result, true), true);
                    }
					break;
				
				// Only string values are parsed into numbers; values that are already numeric pass
				// through unchanged.
				case Column.DataTypeEnum.Integer:		
					string strVal = orgVal as string;
					if (strVal != null)
					{
						result = StringToBinNumber(strVal);			// Oracle can return integers as strings
					}
					break;
			}

            // reason is cleared here, so a true result always comes with a null reason, even from
            // the blob branch.
            reason = null;
            return true;
		}
        /// <summary>
        /// The default null means UpdateAdds imports with no pre-write callback; a subclass
        /// overrides this to supply one.
        /// </summary>
        public virtual PreWriteDataRow GetPreWriteFunctionForUpdate()
        {
            return null;
        }
        /// <summary>
        /// By default the DataSet is left unchanged and the call succeeds.
        /// </summary>
        public virtual bool UpdateDataSetVersion(DataSet dataSet, ref string reason)
        {
            return true;
        }
        /// <summary>
        /// The default null means every primary-key column must come from the data set. A subclass
        /// returns a value for a key column that a data set may omit, and GetPrimaryKeyColumnValues
        /// and GetDeleteKeysDataTable then use that value instead.
        /// </summary>
        protected virtual object GetValueForColumnNotInDataSet(int column)
        {
            return null;
        }
        /// <summary>
        /// Maps each primary-key column index of the layout to the index of the column with the
        /// same local name in dataTable, or to -1 when dataTable lacks it, since
        /// DataColumnCollection.IndexOf returns -1. For example, key columns 0 and 3, with only
        /// column 3 present at position 1, give {0→-1, 3→1}.
        /// </summary>
        [NotNull]
        protected Dictionary<int, int> GetTableToDataTablePrimaryIndexMappings([NotNull] DataTable dataTable)
        {
            DataColumnCollection columns = dataTable.Columns;
            Dictionary<int, int> mappings = new Dictionary<int, int>();
            foreach (int index in this.Layout.PrimaryIndexColumns())
            {
                string name = this.Layout.Columns[index].GetName(NameStyleEnum.Local);
                mappings.Add(index, columns.IndexOf(name));
            }
            return mappings;
        }
        /// <summary>
        /// On the first call, builds a cache that maps the lower-cased key string of each row
        /// returned by the primary-key data set to that row's key values; later calls return the
        /// same dictionary. DeleteFromKeys removes entries from it as it deletes, so the cache
        /// holds the keys still believed to be in the table.
        /// </summary>
        private bool GetExistingKeysForUpdate(out Dictionary<string, Dictionary<int, object>> keys, out string reason)
        {
            keys = null;

            if (this.ExistingKeysForUpdate == null)
            {
                this.ExistingKeysForUpdate = new Dictionary<string, Dictionary<int, object>>();

                // Get all the existing key values in the table...

                DataSet primaryKeyDataSet = this.GetPrimaryKeyDataSet(true);
                // A null data set or table leaves the cache empty, so no incoming full key will be
                // matched.
                if (primaryKeyDataSet != null)
                {
                    DataTable table = primaryKeyDataSet.Tables[0];
                    if (table != null)
                    {
                        Dictionary<int, int> mappings = this.GetTableToDataTablePrimaryIndexMappings(table);
                        foreach (DataRow row in table.Rows)
                        {
                            if (row != null)
                            {
                                Dictionary<int, object> values;
                                // Null key columns are not allowed here: a key column that is
                                // neither in the data set nor supplied by
                                // GetValueForColumnNotInDataSet fails the whole build.
                                if (!this.GetPrimaryKeyColumnValues(row, mappings, false, out values, out reason) || values == null)
                                {
                                    return false;
                                }
                                // Dictionary.Add throws if two rows produce the same key string,
                                // for example keys that differ only in letter case.
                                this.ExistingKeysForUpdate.Add(GetKeyFromColumnValues(values), values);
                            }
                        }
                    }
                }
            }

            keys = this.ExistingKeysForUpdate;
            reason = null;
            return true;
        }
        /// <summary>
        /// Collects the value of every primary-key column for one row, keyed by layout column
        /// index. Columns present in the row are read through the map, and absent ones come from
        /// GetValueForColumnNotInDataSet. With allowNullColumns false, an absent column without a
        /// value fails with a reason; with it true, the column is recorded as DBNull, which
        /// DeleteFromKeys leaves out of its delete condition.
        /// </summary>
        private bool GetPrimaryKeyColumnValues([NotNull] DataRow row, [NotNull] Dictionary<int, int> tableToDataTablePrimaryIndexMap, 
            bool allowNullColumns, [CanBeNull] out Dictionary<int, object> values, out string reason)
        {
            Dictionary<int, object> dict = new Dictionary<int, object>();
            foreach (KeyValuePair<int, int> kvp in tableToDataTablePrimaryIndexMap)
            {
                object obj;
                if (kvp.Value == -1)
                {
                    obj = this.GetValueForColumnNotInDataSet(kvp.Key);
                    if (obj == null || obj == DBNull.Value)
                    {
                        if (!allowNullColumns)
                        {
                            values = null;
                            reason = string.Format("Could not determine value for primary key column {0}", this.Layout.Columns[kvp.Key].GetName(NameStyleEnum.XmlAttribute));
                            return false;
                        }
                        obj = DBNull.Value;
                    }
                }
                else
                {
                    obj = row[kvp.Value];
                    if (obj != DBNull.Value)
                    {
                        Column col = this.Layout.Columns[kvp.Key];
                        // A fixed-width string key made only of blanks becomes an empty string, so
                        // "   " and "" give the same key text; strings with other content keep
                        // their padding.
                        if (col.FixedWidth && col.DataType == Column.DataTypeEnum.String)
                        {
                            string str = IDbUtils.ObjectToString(obj, false);
                            if (str.TrimEnd(new char[0]).Length == 0)
                            {
                                obj = string.Empty;
                            }
                        }
                    }
                }
                dict.Add(kvp.Key, obj);
            }
            reason = null;
            values = dict;
            return true;
        }
        /// <summary>
        /// Joins every non-null key value, each followed by "|", and lower-cases the result to give
        /// a case-insensitive lookup key; the values 7 and "AB" give "7|ab|". DBNull values add
        /// nothing, so 7 with a null column gives "7|".
        /// </summary>
        [NotNull]
        private static string GetKeyFromColumnValues([NotNull] Dictionary<int, object> columnValues)
        {
            StringBuilder builder = new StringBuilder();
            foreach (object val in columnValues.Values)
            {
                if (val != DBNull.Value)
                {
                    builder.AppendFormat("{0}|", val);
                }
            }
            return builder.ToString().ToLower();
        }
        /// <summary>
        /// ANDs one condition per entry, each on that layout column and its value, so passing a
        /// dictionary whose null columns were removed limits the condition to the remaining key
        /// columns.
        /// </summary>
        [NotNull]
        private WhereConditions GetWhereFromColumnValues([NotNull] Dictionary<int, object> columnValues)
        {
            WhereConditions where = new WhereConditions();
            foreach (KeyValuePair<int, object> kvp in columnValues)
            {
                where.And(new WhereCondition(kvp.Key, kvp.Value));
            }
            return where;
        }
        /// <summary>
        /// Deletes the rows named by the keys file and the incoming data files under path, in
        /// batches of 100 keys. The lower-cased full path is remembered in UpdateDeletesDone, so a
        /// second call for the same directory returns at once; when UpdateDeletesDone is null
        /// nothing is remembered and every call deletes again.
        /// </summary>
        internal bool UpdateDeletes([NotNull] IVirtualDirectory path, PreWriteDataRow preWrite, IDynamicProgress prog, out string reason)
        {
            string orgPath = path.FullName.ToLower();
            if (this.UpdateDeletesDone != null && this.UpdateDeletesDone.Contains(orgPath))
            {
                reason = null;
                return true;
            }

            DataTable deleteKeys;
            if (!this.LoadDeleteKeysFromXml(path, preWrite, out deleteKeys, out reason))
            {
                return false;
            }
            if (!this.DeleteFromKeys(deleteKeys, 100, prog, out reason))
            {
                return false;
            }
            // The path is recorded only after the delete succeeded, so a failed run is attempted
            // again on the next call.
            if (this.UpdateDeletesDone != null)
            {
                this.UpdateDeletesDone.Add(orgPath);
            }
            return true;
        }
        /// <summary>
        /// Imports the files under path through Import, using the pre-write callback from
        /// GetPreWriteFunctionForUpdate; the per-row pre-write results are discarded and no
        /// progress is passed.
        /// </summary>
        internal bool UpdateAdds([NotNull] IVirtualDirectory path, [CanBeNull] out string reason)
        {
            PreWriteResultEnum[] preWriteResults;
            return Import(path, false, false, true, this.GetPreWriteFunctionForUpdate(), out preWriteResults, null, out reason);
        }
        /// <summary>
        /// Derives the data, schema and keys file names from the dotted table name, a suffix for
        /// each kind and the extension. The template becomes name + "{0}" + extension, so a name
        /// "a.b" with ".xml" gives "a.b" + XML_DATA_SUFFIX + ".xml", and likewise for the other
        /// two. All three are produced whether or not the files exist.
        /// </summary>
        private void GetXmlFiles([NotNull] IVirtualDirectory path, 
            [NotNull] out IVirtualFile dataFile, [NotNull] out IVirtualFile schemaFile, [NotNull] out IVirtualFile keysFile, 
            [NotNull] string extension)
        {
            string name = this.GetName(NameStyleEnum.Dots);
            extension = name + "{0}" + extension ?? "{0}";
            dataFile = path.SubFile(string.Format(extension, XML_DATA_SUFFIX));
            schemaFile = path.SubFile(string.Format(extension, XML_SCHEMA_SUFFIX));
            keysFile = path.SubFile(string.Format(extension, XML_KEYS_SUFFIX));
        }

		/// <summary>
		/// Public entry point that writes with the ".xml" extension.
		/// </summary>
		public bool WriteToXml([NotNull] string path, ExportStyleEnum style, 
            [CanBeNull] WhereConditions where, 
            bool exportEmpty, bool forOverwrite, [NotNull] List<string> files, [CanBeNull] out string reason)
		{
			return this.WriteToXml(path, ".xml", style, where, exportEmpty, forOverwrite, files, out reason);
		}
		/// <summary>
		/// Writes the table to XML files in an existing directory and adds each written path to
		/// files.
		/// </summary>
		private bool WriteToXml([NotNull] string path, [NotNull] string extension, ExportStyleEnum style, 
            [CanBeNull] WhereConditions where, bool exportEmpty, bool forOverwrite, [NotNull] List<string> files, [CanBeNull] out string reason)
		{
			reason = string.Empty;
			// A missing directory fails with a reason; it is not created.
			if (!Directory.Exists(path))
			{
				reason = RS.CANNOT_NAVIGATE_TO_PATH(path);
				return false;
			}

            IVirtualDirectory dir = new RealDirectory(path);
			IVirtualFile xmlFileV, schemaFileV, keysFileV;
            this.GetXmlFiles(dir, out xmlFileV, out schemaFileV, out keysFileV, extension);
            // The keys file is written before the emptiness check, so an overwrite export with no
            // matching rows still lists the keys to delete.
            if (forOverwrite)
			{
                if (!this.WriteOverwriteKeys(where, new FileInfo(keysFileV.FullName), out reason))
				{
					return false;
				}
                files.Add(keysFileV.FullName);
			}

            // With exportEmpty false and no matching rows, no data or schema file is written and
            // the call still succeeds.
            if (!exportEmpty && this.Count(where, 1) == 0)
			{
				return true;
			}
            return this.WriteHelper(style, new FileInfo(xmlFileV.FullName), new FileInfo(schemaFileV.FullName), where, files, out reason);
		}
        /// <summary>
        /// Advances indexes like an odometer over the value lists, with the last position moving
        /// fastest, and returns false once every combination has been visited. With list lengths 2
        /// and 3, [0,2] becomes [1,0]; from [1,2] the carry takes position 0 to 2, which ends the
        /// walk with false. Both lists need the same count of at least one, and each counter must
        /// start below its list's length.
        /// </summary>
        internal static bool IncrementIndex([NotNull] IList<object[]> values, [NotNull] IList<int> indexes)
        {
            int last = checked(indexes.Count - 1);
            indexes[last] = checked(indexes[last] + 1);

            for (int n = checked(indexes.Count - 1); n >= 0; n = checked(n - 1))
            {
                if (indexes[n] < values[n].Length)
                {
                    return true;
                }
                if (n == 0)
                {
                    return false;
                }
                indexes[n] = 0;

                int previous = checked(n - 1);
                indexes[previous] = checked(indexes[previous] + 1);
            }
            return false;
        }
        /// <summary>
        /// Adds one row whose i-th column holds the value that indexes[i] picks from values[i], so
        /// the column order must match the order of values.
        /// </summary>
        private static void AddOverwriteKeysRow([NotNull] object[][] values, [NotNull] int[] indexes, [NotNull] DataTable table)
        {
            DataRow row = table.NewRow();
            for (int i = 0; i < indexes.Length; i = checked(i + 1))
            {
                row[i] = values[i][indexes[i]];
            }
            table.Rows.Add(row);
        }
        /// <summary>
        /// Writes the keys file, with one column per primary-key column and one row per combination
        /// of key values that the where conditions allow. For example, key column A = 5 and B in
        /// (x, y) produce the rows (5, x) and (5, y). A key column without a condition gets a
        /// single DBNull, which DeleteFromKeys leaves out of its delete condition.
        /// </summary>
        private bool WriteOverwriteKeys([CanBeNull] WhereConditions where, [NotNull] FileInfo keysFile, [CanBeNull] out string reason)
        {
            DataTable table = new DataTable(this.GetDeleteKeysDataTableName());
            List<WhereCondition> conds = (where == null) ? null : where.ToSimpleArray(true);
            List<object[]> values = new List<object[]>();
            foreach (int index in this.Layout.PrimaryIndexColumns())
            {
                Column col = this.Layout.Columns[index];
                table.Columns.Add(col.GetName(NameStyleEnum.Local), col.GetDataSetDataType());
                WhereCondition condition = null;
                if (conds != null)
                {
                    foreach (WhereCondition cond in conds)
                    {
                        // The first condition on this key column wins, and any later ones on the
                        // same column are ignored.
                        if (cond.Column.Index == index)
                        {
                            condition = cond;
                            break;
                        }
                    }
                }
                if (condition == null)
                {
                    values.Add(new object[] { DBNull.Value });
                }
                else
                {
                    switch (condition.Type)
                    {
                        case WhereCondition.CompareTypeEnum.Equal:
                            values.Add(new object[] { condition.Value });
                            break;

                        // An in-list contributes each of its items as a separate value,
                        // multiplying the number of rows.
                        case WhereCondition.CompareTypeEnum.InList:
                            Array arr = condition.Value as Array;
                            // When the list value is not an array, no keys file is written and the
                            // call still reports success.
                            if (arr == null)
                            {
                                reason = null;
                                return true;
                            }
                            List<object> list = new List<object>();
                            foreach (object val in arr)
                            {
                                list.Add(val);
                            }
                            values.Add(list.ToArray());
                            break;

                        // Any other comparison type also returns success without writing a keys
                        // file.
                        default:
                            reason = null;
                            return true;
                    }
                }
            }
            // Every counter starts at zero, so the first row uses the first value of each list;
            // the do-while writes that row before the first advance, so at least one row is always
            // written.
            int[] indexes = new int[values.Count];
            for (int j = 0; j < indexes.Length; j = checked(j + 1))
            {
                indexes[j] = 0;
            }
            object[][] valueArr = values.ToArray();
            do
            {
                AddOverwriteKeysRow(valueArr, indexes, table);
            }
            while (IncrementIndex(valueArr, indexes));
            // DataTable.WriteXml replaces any file already at this path.
            table.WriteXml(keysFile.FullName);
            reason = null;
            return true;
        }
        /// <summary>
        /// Fills a DataSet named after the table, writes the blobs beside the data when the style
        /// is EmbedLobs, then writes the data and schema XML and records both paths. Nothing is
        /// written if filling or blob writing fails, and the operation is closed with LogEnd
        /// whatever the outcome.
        /// </summary>
        private bool WriteHelper(ExportStyleEnum style, [NotNull] FileInfo xmlFile, [NotNull] FileInfo schemaFile, 
            WhereConditions where, [NotNull] List<string> files, out string reason)
		{
			string file = xmlFile.FullName;
            
			LogInfo logInfo = this.LogBegin("Write to Xml '" + file + "'");

			string dataSetName = this.GetName(NameStyleEnum.Local) + "_DataSet";
			DataSet ds = new DataSet(dataSetName);

			bool ret = this.WriteToDataSet(ds, where, out reason);
			if (ret)
			{
				if (style == ExportStyleEnum.EmbedLobs)
				{
					// A null blob path skips blob writing without failing.
					IVirtualDirectory blobPath = GetBlobPath(new RealFile(file), false);
					if (blobPath != null)
					{
						ret = WriteBlobs(ds, blobPath.FullName, files, out reason);
					}
				}
			}

			if (ret)
			{
				string data = schemaFile.FullName;				

				ds.WriteXml(file);
				ds.WriteXmlSchema(data);

				files.Add(file);
				files.Add(data);
			}
			
			SQLLogFile.LogEnd(logInfo, ret);
			return ret;
		}
		/// <summary>
		/// Selects every layout column in declaration order, filtered by where and ordered by
		/// primary key, into a table of dataSet named after the table, then lets
		/// GetBlobsFromFileSystem fill the blob columns. Returns false with a reason when the
		/// database or server is missing, when blobs cannot be fetched, or when an XDbException is
		/// thrown; other exceptions propagate.
		/// </summary>
		public bool WriteToDataSet([NotNull] DataSet dataSet, WhereConditions where, [CanBeNull] out string reason)
		{
			bool ret = false;
			
			// We want to export the data in a known column order.  Because the order of the declaration of
			// the columns could be altered over time, we want to fix the order, so we just assume the order
			// they appear in the Column[].  That order should never change.
			
			int[] columnIndexes = new int[this.Layout.Columns.Length];
			for (int i = 0; i < columnIndexes.Length; i++)
			{
				columnIndexes[i] = i;
			}
			
            Database db = this.Database;
            Server server = this.Server;
			if (db == null || server == null)
			{
				reason = "Database or server is null";
				return false;
			}

            using (XConnection cnn = db.NewConnection())
			{
                using (XCommand cmd = server.CreateCommand(cnn, ""))
				{
					// Values from the where clause can be added to cmd.Parameters; the finally
					// block clears them on every path, including the early return when fetching
					// blobs fails.
					string whereClause = this.SQLWhereClause(where, cmd.Parameters, "a");
					cmd.CommandText = "select " + this.SQLColumnList(columnIndexes, "a", true) + " from " + this.TableAsAlias("a") + whereClause + " order by " + this.SQLPrimaryIndexColumnList("a");
				
					Column[] cols = new Column[columnIndexes.Length];
					for (int i = 0; i < columnIndexes.Length; i++)
					{
						cols[i] = Layout.Columns[columnIndexes[i]];
					}
					
					string tableName = this.GetName(NameStyleEnum.Local);
					
					try
					{
						db.FillDataSet(dataSet, tableName, cols, cmd, false);
						if (!this.GetBlobsFromFileSystem(dataSet, columnIndexes, null, out reason))
						{
							return false;
						}
						
						ret = true;
					}
					catch(XDbException x)
					{
						reason = this.FormatException(x);
					}
					finally
					{
						cmd.Parameters.Clear();
					}
				}
			}
		
			return ret;
		}
		/// <summary>
		/// Name of the keys table: the local table name plus XML_KEYS_SUFFIX. Both
		/// WriteOverwriteKeys and LoadDeleteKeysFromXml use it, so the table written and the table
		/// looked up carry the same name.
		/// </summary>
		internal string GetDeleteKeysDataTableName()
		{
            return this.GetName(NameStyleEnum.Local) + XML_KEYS_SUFFIX;
		}
        /// <summary>
        /// Builds an empty table with one column per layout column, named and typed as in the data
        /// set export.
        /// </summary>
        [NotNull]
        private DataTable GetDataDataTable()
        {
            DataTable table = new DataTable(GetName(NameStyleEnum.Local));
            for (int i = 0; i < this.Layout.Columns.Length; i++)
            {
                Column col = this.Layout.Columns[i];
                table.Columns.Add(col.GetName(NameStyleEnum.Local), col.GetDataSetDataType());
            }
            return table;
        }
        /// <summary>
        /// Builds the empty keys table with only those primary-key columns for which
        /// GetValueForColumnNotInDataSet gives no value; key columns that the override supplies are
        /// not part of it.
        /// </summary>
        [NotNull]
        private DataTable GetDeleteKeysDataTable()
        {
            DataTable table = new DataTable(this.GetDeleteKeysDataTableName());
            foreach (int index in this.Layout.PrimaryIndexColumns())
            {
                object obj2 = this.GetValueForColumnNotInDataSet(index);
                if ((obj2 == null) || (obj2 == DBNull.Value))
                {
                    Column col = this.Layout.Columns[index];
                    table.Columns.Add(col.GetName(NameStyleEnum.Local), col.GetDataSetDataType());
                }
            }
            return table;
        }
        /// <summary>
        /// Hook called by DeleteFromKeys with each incoming row whose key is queued for deletion;
        /// it does nothing by default.
        /// </summary>
        protected virtual void PreImportDelete(DataRow row) { }
        /// <summary>
        /// Starts from the empty keys template, replaces it with the keys file's table when that
        /// file exists, then adds keys from the data files. A keys file that cannot be read fails
        /// with the exception message and the file path.
        /// </summary>
        private bool LoadDeleteKeysFromXml([NotNull] IVirtualDirectory path, PreWriteDataRow preWrite, [NotNull] out DataTable dataTable, out string reason)
        {
            dataTable = this.GetDeleteKeysDataTable();
            string tableName = dataTable.TableName;

            IVirtualFile dataFile, schemaFile, keysFile;
            this.GetXmlFiles(path, out dataFile, out schemaFile, out keysFile, ".xml");
            if (keysFile.Exists())
            {
                try
                {
                    DataSet set = new DataSet(tableName + "_DataSet");
                    using (Stream stream = keysFile.OpenRead())
                    {
                        set.ReadXml(stream);
                    }
                    // If the file has no table of this name, table2 is null and the exception is
                    // reported by the catch below. Columns that the template lacks are then
                    // removed, so the result has no columns beyond the template's.
                    DataTable table2 = set.Tables[tableName];
                    List<DataColumn> list = new List<DataColumn>();
                    foreach (DataColumn column in table2.Columns)
                    {
                        if ((column.ColumnName == null) || !dataTable.Columns.Contains(column.ColumnName))
                        {
                            list.Add(column);
                        }
                    }
                    foreach (DataColumn column2 in list)
                    {
                        if (column2 != null)
                        {
                            table2.Columns.Remove(column2);
                        }
                    }
                    table2.AcceptChanges();
                    dataTable = table2;
                }
                catch (Exception exception)
                {
                    reason = exception.Message + string.Format(" [{0}]", keysFile.FullName);
                    return false;
                }
            }
            return this.LoadDeleteKeysFromDataXml(path, preWrite, dataTable, out reason);
        }
        /// <summary>
        /// True only when there is no blob path, no pre-write callback, no identity column, no blob
        /// storage path and no upper-case column; any one of these makes it false.
        /// </summary>
        private bool CanUseAdapterInsert([CanBeNull] IVirtualDirectory blobPath, [CanBeNull] PreWriteDataRow preWrite)
        {
            if (blobPath != null)
            {
                return false;
            }
            if (preWrite != null)
            {
                return false;
            }
            if (this.Layout.IdentityCol != -1)
            {
                return false;
            }
            if (this.HasBlobStoragePath)
            {
                return false;
            }
            foreach (Column column in this.Layout.Columns)
            {
                if (column.StringCase == StringCaseEnum.Upper)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Adds to keysDataTable the key columns of every row in the incoming data files, skipping
        /// keys already present, so rows that the data files carry are also queued for deletion.
        /// Only files that exist and pass CanUseAdapterInsert contribute.
        /// </summary>
        private bool LoadDeleteKeysFromDataXml([NotNull] IVirtualDirectory path, PreWriteDataRow preWrite, [NotNull] DataTable keysDataTable, [CanBeNull] out string reason)
        {
            // Keys are compared as the column text of each key column joined with "|"; for
            // example, values 5 and "x" give "5|x|".
            SysDictionary<string> keys = new SysDictionary<string>();
            List<string> list = new List<string>();
            foreach (DataColumn column in keysDataTable.Columns)
            {
                list.Add(column.ColumnName);
            }
            foreach (DataRow row in keysDataTable.Rows)
            {
                if (row != null)
                {
                    StringBuilder builder = new StringBuilder();
                    foreach (string str in list)
                    {
                        if (str != null)
                        {
                            builder.AppendFormat("{0}|", IDbUtils.ColumnAsString(row, str, false));
                        }
                    }
                    keys.Add(builder.ToString());
                }
            }
            string name = null;
            // name is filled in by GetXmlDataFiles and used only in the error message.
            List<IVirtualFile> dataFiles = this.GetXmlDataFiles(path, ref name);
            try
            {
                foreach (IVirtualFile file in dataFiles)
                {
                    if (file.Exists())
                    {
                        IVirtualDirectory blobPath = this.GetBlobPath(file, true);
                        if (this.CanUseAdapterInsert(blobPath, preWrite))
                        {
                            DataSet ds = new DataSet();
                            using (Stream stream = file.OpenRead())
                            {
                                ds.ReadXml(stream);
                            }
                            if (ds.Tables.Count != 0)
                            {
                                DataTable t = ds.Tables[0];
                                foreach (DataColumn column2 in t.Columns)
                                {
                                    foreach (string str2 in list)
                                    {
                                        // A data-file column is renamed to the keys table's
                                        // spelling when the two differ only in letter case, so the
                                        // row2[str3] lookups below find it.
                                        if (string.Compare(str2, column2.ColumnName, true) == 0)
                                        {
                                            column2.ColumnName = str2;
                                            break;
                                        }
                                    }
                                }
                                t.AcceptChanges();
                                foreach (DataRow row2 in t.Rows)
                                {
                                    DataRow row3 = keysDataTable.NewRow();
                                    StringBuilder builder2 = new StringBuilder();
                                    foreach (string str3 in list)
                                    {
                                        if (str3 != null)
                                        {
                                            // Every key column must exist in the data file; a
                                            // missing one throws, and the catch returns false with
                                            // the message.
                                            row3[str3] = row2[str3];
                                            builder2.AppendFormat("{0}|", IDbUtils.ColumnAsString(row2, str3, false));
                                        }
                                    }
                                    string key = builder2.ToString();
                                    if (!keys.Contains(key))
                                    {
                                        keys.Add(key);
                                        keysDataTable.Rows.Add(row3);
                                    }
                                }
                                keysDataTable.AcceptChanges();
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                reason = exception.Message + string.Format(" [{0}]", name);
                return false;
            }
            reason = null;
            return true;
        }
        /// <summary>
        /// Deletes the rows named in keys, ORing full keys into conditions of up to batchSize
        /// before each Delete. A key with any DBNull column is deleted at once using only its
        /// non-null columns. A full key is queued only when the cache from GetExistingKeysForUpdate
        /// holds it, and it is then removed from the cache. Cancelling returns false at once, and
        /// the keys queued so far are not deleted; BeginIterativeDelete and EndIterativeDelete
        /// bracket the work on every path.
        /// </summary>
        private bool DeleteFromKeys([NotNull] DataTable keys, int batchSize, IDynamicProgress prog, out string reason)
        {
			
			if (keys.Rows.Count == 0)
            {
                reason = null;
                return true;
            }

            bool ok = true;
            reason = null;
            
            WhereConditions cond = new WhereConditions();
            int progress = 0;
            ProgressHelpers.Begin(prog, RS.CDB_DEL_REC, keys.Rows.Count);
            this.BeginIterativeDelete();
            try
            {
                Dictionary<int, int> mappings = this.GetTableToDataTablePrimaryIndexMappings(keys);
                int i = 0;
                foreach (DataRow row in keys.Rows)
                {
                    if (ProgressHelpers.IsCancelled(prog))
                    {
                        reason = RS.USER_CANCELLED_OPERATION;
                        return false;
                    }
                    // The batch is flushed when a key arrives after batchSize keys have been
                    // queued, and the last partial batch is flushed after the loop; 250 queued
                    // keys with batchSize 100 are deleted as 100, 100 and 50.
                    if (i == batchSize)
                    {
                        if (this.Delete(cond.Simplify()) < 0)
                        {
                            ok = false;
                            break;
                        }
                        cond = new WhereConditions();
                        i = 0;
                    }
                    Dictionary<int, object> columnValues;
                    if (row == null || !this.GetPrimaryKeyColumnValues(row, mappings, true, out columnValues, out reason) || columnValues == null)
                    {
                        return false;
                    }
                    string values = GetKeyFromColumnValues(columnValues);
                    Dictionary<string, Dictionary<int, object>> existingKeys;
                    // Only the first call builds the cache; later rows reuse the same dictionary
                    // and see the removals made so far.
                    if (!this.GetExistingKeysForUpdate(out existingKeys, out reason))
                    {
                        return false;
                    }
                    List<int> nullColumnIndexes = new List<int>();
                    foreach (KeyValuePair<int, object> kvp2 in columnValues)
                    {
                        if (kvp2.Value == DBNull.Value)
                        {
                            nullColumnIndexes.Add(kvp2.Key);
                        }
                    }
                    if (nullColumnIndexes.Count > 0)
                    {
                        foreach (int nci in nullColumnIndexes)
                        {
                            columnValues.Remove(nci);
                        }
                        if (Delete(GetWhereFromColumnValues(columnValues)) >= 0)
                        {
                            List<string> list3 = new List<string>();
                            foreach (KeyValuePair<string, Dictionary<int, object>> existingKey in existingKeys)
                            {
                                // Every cached existing key whose values equal the supplied
                                // non-null key columns is removed, whichever columns are null.
                                // For example, a delete key with values 7 and null matches cached
                                // keys with values 7,a and 7,b.
                                bool match = true;
                                foreach (KeyValuePair<int, object> kvp3 in columnValues)
                                {
                                    object existingVal;
                                    // Values are compared as formatted text, ignoring case, in
                                    // line with the case-insensitive lookup key; a cached key that
                                    // lacks the column does not match.
                                    if (!existingKey.Value.TryGetValue(kvp3.Key, out existingVal) ||
                                        string.Compare(string.Format("{0}", existingVal), string.Format("{0}", kvp3.Value), true) != 0)
                                    {
                                        match = false;
                                        break;
                                    }
                                }
                                if (match)
                                {
                                    list3.Add(existingKey.Key);
                                }
                            }
                            foreach (string str2 in list3)
                            {
                                if (str2 != null)	// avoid compiler warning
                                {
                                    existingKeys.Remove(str2);
                                }
                            }
                        }
                        else
                        {
                            ok = false;
                            break;
                        }
                    }
                    else
                    {
                        Dictionary<int, object> dict2;
                        // A full key that is not in the cache is skipped: nothing is queued for it
                        // and reason is set to an empty string.
                        if (existingKeys.TryGetValue(values, out dict2))
                        {
                            this.PreImportDelete(row);
                            // The condition is built from the cached values read from the
                            // database, not from the incoming row, so it carries the stored
                            // values, including their letter case.
                            cond.Or(GetWhereFromColumnValues(dict2));
                            i++;
                            existingKeys.Remove(values);
                        }
                        else
                        {
                            reason = "";
                        }
                    }
                    ProgressHelpers.SetValue(prog, ++progress);
                }
                // Flushes the final partial batch, but only if no earlier delete failed.
                if ((ok && (i > 0)) && (this.Delete(cond.Simplify()) < 0))
                {
                    ok = false;
                }
            }
            catch (Exception exception)
            {
                reason = this.FormatException(exception);
                return false;
            }
            finally
            {
                this.EndIterativeDelete();
                ProgressHelpers.End(prog);
            }
            // Any failed Delete replaces reason with a general message that names the table.
            if (!ok)
            {
                reason = ("Error deleting specified keys" + string.Format(" [{0}]", this.GetName(NameStyleEnum.Short)));
            }
            return ok;
        }
		/// <summary>
		/// Renders a string for SQL. Null becomes the keyword null. A string up to 64 characters is
		/// inlined as a quoted literal with its single quotes doubled and an N prefix when
		/// allowUnicode is set, so O'Hara becomes N'O''Hara'. A longer string is bound as a
		/// parameter of the current driver when a parameter collection is given, and the
		/// placeholder is returned; other drivers, or no collection, always inline.
		/// </summary>
		private string ToSQL([CanBeNull] string val, [CanBeNull] IDataParameterCollection parameters, 
									bool oracleString, bool nullForEmptyString, bool allowUnicode)
		{
			if (val != null)
			{
				StringBuilder s = new StringBuilder(checked(val.Length + 2));		// Allow 2 extra chars
				
				// For Oracle, an empty string becomes the keyword null, or a single space when
				// nullForEmptyString is false; other drivers keep ''.
				if (val.Length == 0 && oracleString)
				{
					if (nullForEmptyString)
					{
						return "null";
					}
					else 
					{
						val = " ";			// Oracle treats empty strings as nulls so we have to work around this
					}
				}
				
				bool ok = false;
				if (parameters != null)
				{	
					switch(this.Driver)
					{
						case Server.DriverEnum.DB2:
							// DB2 and SQLite use positional "?" placeholders, so parameters must
							// be added in the same order as their placeholders appear in the
							// command text.
							if (val.Length > DB2_INLINE_PARAMS_UPTO)
							{
								this.DB2ToSQL(val, parameters);
								s.Append("?");
								ok = true;
							}
							break;
							
						case Server.DriverEnum.SQLServer:
							if (val.Length > SQLSERVER_INLINE_PARAMS_UPTO)
							{
								// The name is numbered by how many parameters exist already, so
								// with two present this one is @P2.
								string name = "@P" + parameters.Count;
								
								this.SQLServerToSQL(name, val, allowUnicode, parameters);
								s.Append(name);
								ok = true;
							}
							break;
							
						case Server.DriverEnum.SQLite:
							if (val.Length > SQLITE_INLINE_PARAMS_UPTO)
							{
								this.SQLiteToSQL(val, parameters);
								s.Append("?");
								ok = true;
							}
							break;
							
						case Server.DriverEnum.Oracle:
							if (val.Length > ORACLE_INLINE_PARAMS_UPTO)
							{
								string name = ":P" + parameters.Count;
								
								this.OracleServerToSQL(name, val, allowUnicode, parameters);
								s.Append(name);
								ok = true;
							}
							break;
					}
				}
				
				if (!ok)
				{
					s.AppendFormat("{1}'{0}'", val.Replace("'", "''"), allowUnicode ? "N" : "");
				}

				return s.ToString();
			}
			
			return "null";
		}
		private bool IsParameterizedValue([NotNull] string value)
		{
			switch(this.Driver)
			{
				case Server.DriverEnum.DB2:			
					return value == "?";
				
				case Server.DriverEnum.SQLServer:	
					return value.StartsWith("@P");
				
				case Server.DriverEnum.SQLite:		
					return value == "?";
				
				case Server.DriverEnum.Oracle:		
					return value.StartsWith(":P");
					
				default:
					return false;
			}
		}
        #region Fields
        /// <summary>
        /// ToSQL binds strings longer than these lengths, counted in characters, as parameters; a
        /// string of exactly 64 characters is still inlined.
        /// </summary>
        private const int ORACLE_INLINE_PARAMS_UPTO = 64;
        private const int SQLSERVER_INLINE_PARAMS_UPTO = 64;
        private const int DB2_INLINE_PARAMS_UPTO = 64;
        private const int SQLITE_INLINE_PARAMS_UPTO = 64;
        #endregion
	}
}
