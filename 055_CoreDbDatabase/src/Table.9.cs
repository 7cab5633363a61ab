/*
 * Manages a table's physical schema and builds change snapshots for it. Creating a table either
 * checks an existing table's layout and indexes or builds a new one, through ADOX for container
 * drivers or through a CREATE TABLE statement otherwise. Index checking reads each index's columns
 * from the server catalog and drops and recreates the index when they differ from the layout.
 * Insert, update and delete snapshots start from the old rows that GetDataSetBeforeOperation
 * pulls. The CreateXmlUpdate methods turn those rows into data and delete-key tables, and
 * SaveXmlUpdate zips them into the XmlUpdate result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using ADOX;
using ADODB;
using Core.Data;
using Core.Data.Res;
using Core.Sys;
using Core.Win32;
using System.Data.OleDb;
using Core.Interface.IDatabase;

namespace Core.Db.Database
{
	public abstract partial class Table : ITable
    {
        #region Server Dependencies

        /// <summary>
        /// Builds the relative blob path as the table name, then one "column=value" folder for each
        /// primary key value in the order given, then the blob column name plus extension. For
        /// table Orders with keys Id=5 and Line=2, blob column Photo and extension ".jpg", the
        /// result is Orders\Id=5\Line=2\Photo.jpg on Windows, provided ColumnValueForKey renders
        /// the keys as 5 and 2.
        /// </summary>
        [NotNull()]
        private string GetPrimaryKeysPath([NotNull()] string blobColName, [CanBeNull()] string blobColExt, [NotNull()] ColumnValue[] primaryIndexValues)
        {
            // The trailing separator lets each loop pass and the final format simply append the
            // next segment.
            string ret = string.Format("{0}{1}", Layout.TableName, Path.DirectorySeparatorChar);
            string name;
            foreach (ColumnValue cv in primaryIndexValues)
            {
                // Key folders use the database-case column name, so the path depends on that name
                // style as well as on the key values.
                name = Layout.Columns[cv.Column].GetName(NameStyleEnum.DatabaseCase);
                ret = string.Format("{0}{1}={2}{3}", ret, name, ColumnValueForKey(cv.Value), Path.DirectorySeparatorChar);
            }
            return string.Format("{0}{1}{2}", ret, blobColName, blobColExt);
        }

        #endregion Server Dependencies

        #region Events

        public delegate void FileLogHandler(string message);
        /// <summary>
        /// The event is static, so one subscription is shared by every Table instance rather than
        /// belonging to one table.
        /// </summary>
        public static event FileLogHandler FileLogger
        {
            add { h += value; }
            remove { h -= value; }
        }

        #endregion Events

        #region Implementation
        /// <summary>
        /// Returns true at once when the table has no blob storage path. Otherwise it deletes each
        /// file listed in the blob file records for this table, then deletes those records. Only
        /// the record deletion decides the result; the outcome of each file delete is not checked.
        /// </summary>
        private bool DeleteBlobsForTable()
        {
            if(!HasBlobStoragePath) { return true; }

            List<String> tableNames = new List<string>();
            tableNames.Add(GetName(NameStyleEnum.DatabaseCase));
            // The list holds just this table's database-case name, so only its records are fetched
            // and later deleted.
            List<BlobFileRecord> recs = this.BlobFiles.GetRecs(false, tableNames, true);

            if(recs != null)
            {
                foreach(BlobFileRecord rec in recs)
                {
                    String blobPath = System.IO.Path.Combine(rec.Directory, rec.File);
                    string message;
                    DBFileSysDelete(blobPath, out message);
                }
            }

            if(!this.BlobFiles.Delete(false, tableNames, true)) { return false; }

            return true;
        }
		/// <summary>
		/// In generate-SQL-only mode no existence check runs and the table is always treated as
		/// new, so the create statements are produced. For an existing table the result is the
		/// layout check followed by the index check; the index check's reason text is not passed
		/// back.
		/// </summary>
		private bool CreateTable(out bool alreadyExists)
		{
			bool generateSql = ServerCommunicate.GenerateSQLOnly;
			alreadyExists = generateSql ? false : Exists();
			
			bool result;
			
			if(alreadyExists)
			{
				// The index check runs only when the layout check passes.
				result = CheckLayout();
				
				if(result)
				{
					bool madeChanges;
					string reason = string.Empty;
					result = CheckIndexes(out madeChanges, ref reason);
				}
			}
			else
			{
				bool isContainer = false;
				{
					Server.StyleEnum curStyle = Server.DriverStyle(Driver);
					if(curStyle == Server.StyleEnum.Container)
					{
						isContainer = true;
					}
				}
					
				// Container-style drivers go through ADOX. The nullability pass in
				// ModifyTable_ADOX runs only after the ADOX create succeeds.
				if(isContainer)
				{
					result = CreateTable_ADOX();
					
					if(result)
					{
						result = ModifyTable_ADOX();
					}
				}
				else
				{
					result = CreateTable_SQL();
				}
			
				// The existing-table cache, when present, stores lower-cased all-style names. A
				// later existence lookup can then find this table without asking the server.
				if(result && _existingTables != null)
				{
					_existingTables.Add(GetName(NameStyleEnum.All).ToLower());
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// Opens an ADODB connection from the database's provider string and builds an ADOX table
		/// with one column per layout column, then one index per layout index. It appends the table
		/// to the catalog only after every column and index is defined. A COMException is logged
		/// and gives false, and the connection is closed in every case.
		/// </summary>
		private bool CreateTable_ADOX()
		{
				bool success = false;
				Connection conn = new Connection();
				try
				{
					string connectionString = this.Database.ComposeProviderString();
					conn.Open(connectionString, "", "", 0);
					
					Catalog cat = new Catalog();
					cat.ActiveConnection = conn;
					
					ADOX.Table tbl = new ADOX.Table();
					// FoxPro table names are qualified with the server's database-case name and a
					// backslash. Other drivers use the bare table name.
					if(this.Driver == Server.DriverEnum.FoxPro)
					{
						tbl.Name = this.Database.Server.GetName(NameStyleEnum.DatabaseCase) + @"\" + GetName(NameStyleEnum.DatabaseCase);
					}
					else
					{
						tbl.Name = GetName(NameStyleEnum.DatabaseCase);
					}
					tbl.ParentCatalog = cat;

                    ADOX.Column adoColumn;
					Column column;
					ADOX.DataTypeEnum dataType;

					int iMax = Layout.Columns.Length;
					int jMax;
					int i;
					for(i = 0; i < iMax; i++)
					{
						column = Layout.Columns[i];
						// A MaxLength of -1 starts the column as not sized. ToADOX may change the
						// flag by reference. When the flag ends true the MaxLength is passed as
						// the defined size, and when it ends false the size passed is 0.
						bool nullable = column.MaxLength != -1;
						dataType = ToADOX(column.DataType, ref nullable);
						
						tbl.Columns.Append(column.GetName(NameStyleEnum.TableCase), dataType, nullable ? column.MaxLength : 0);
					}

					iMax = 0;
					if(Layout.Indexes != null) 
					{
						iMax = Layout.Indexes.Length;
					}
					Index index;
					ADOX.Index adoIndex;
					int j;
					Column columnA;

					for(i = 0; i < iMax; i++)
					{
						index = Layout.Indexes[i];

						adoIndex = new ADOX.Index();
						adoIndex.Name = IndexName(index);
						adoIndex.Unique = index.Unique;

						jMax = index.Columns.Length;
						for(j = 0; j < jMax; j++)
						{
							columnA = index.Columns[j];

							// Index columns are looked up in the ADOX table by the same table-case
							// names used when appending the columns above. The type and size are
							// copied from the ADOX column that was just defined.
							adoColumn = tbl.Columns[columnA.GetName(NameStyleEnum.TableCase)];
							adoIndex.Columns.Append(adoColumn.Name, adoColumn.Type, adoColumn.DefinedSize);
						}

						tbl.Indexes.Append(adoIndex);
					}

					
					cat.Tables.Append(tbl);

					success = true;
				}
				catch(COMException e)
				{
					DBLogFile.Log(e.Message);
				}
				finally
				{
					conn.Close();
				}
				return success;
		}

        /// <summary>
        /// Runs an "alter table ... alter column ... null" statement for each column whose
        /// AllowsNull(Driver) is true. It stops at the first XDbException, so tried is then one
        /// more than succeeded and the result is false. With no nullable columns both counts are 0
        /// and the result is true.
        /// </summary>
        private bool ModifyTable_ADOX()
        {
            int succeeded = 0;
            int tried = 0;
            {
                int i;
                int iMax = Layout.Columns.Length;
                Column column;
                for (i = 0; i < iMax; i++)
                {
                    column = Layout.Columns[i];
                    if (column.AllowsNull(Driver))
                    {
                        StringBuilder sb = new StringBuilder(256);
                        sb.AppendFormat("alter table {0} alter column {1} null", FullName, SQLColumnName(column.GetName(NameStyleEnum.TableCase), null));

                        try
                        {
                            ++tried;
                            this.Database.ExecuteNonQuery(sb.ToString(), true);
                            ++succeeded;
                        }
                        catch(XDbException e)
                        {
                            DBLogFile.Log(e.Message);
                            break;
                        }
                    }
                }
            }
            return succeeded == tried;
        }

        [CanBeNull()]
        private string GetPrimaryKeyConstraintName()
        {
            // A layout without a primary index has no constraint name. The callers below then
            // return null or false.
            Index primaryIndex = Layout.PrimaryIndex;

            if(primaryIndex == null) { return null; }

            return IndexName(primaryIndex);
        }
        [CanBeNull()]
        private string GetPrimaryKeyConstraint()
        {
            string constraintName = GetPrimaryKeyConstraintName();
            if(constraintName == null) { return null; }

            // For a primary index named PK_Orders on Id and Line, this yields "constraint
            // PK_Orders primary key (<column list>)". The column list text comes from
            // SQLColumnList.
            return string.Format("constraint {0} primary key ({1})", constraintName, SQLColumnList(Layout.PrimaryIndexColumns(), null, false));
        }

		/// <summary>
		/// Joins one create clause per layout column with commas inside "create table FullName
		/// (...)". For two columns a and b the statement is "create table FullName (&lt;a
		/// clause&gt;,&lt;b clause&gt;)". A null column aborts with false before anything runs, and
		/// an XDbException from execution also gives false.
		/// </summary>
		private bool CreateTable_SQL()
		{
			bool result = false;
			StringBuilder sb = new StringBuilder(256);
						
			sb.AppendFormat("create table {0} (", FullName);
			Column[] columns = Layout.Columns;
			int iMax = columns.Length;
			Column column;
			for(int i = 0; i < iMax; i++)
			{
				column = columns[i];
				if(column == null) { return false; }
				sb.Append(SQLColumnCreateClause(column, false));

				// No comma follows the last column, so the statement closes cleanly with ")".
				if(i != iMax - 1)
				{
					sb.Append(@",");
				}
			}
			sb.Append(@")");
			
		try
		{
			Database curDb = this.Database;
			if(curDb == null) { return false; }
			curDb.ExecuteNonQuery(sb.ToString(), true);
			result = true;
		}
		catch(XDbException)
		{
		}
			return result;
		}

		/// <summary>
		/// Drops the sequence named after the identity column. The one SQLState code accepted in
		/// the catch counts as success, and any other database error gives false.
		/// </summary>
		private bool DropSequence()
		{
			Column col = Layout.Columns[Layout.IdentityCol];
			if(col == null) { return false; }
			Database db = this.Database;
			if(db == null) { return false; }

			bool result = true;
			try
			{
				db.ExecuteNonQuery("drop sequence " + SQLSequenceName(col), true);
			}
			catch(XDbException e)
			{
				result = e.SQLState == "42S02";
			}

			return result;
		}

		/// <summary>
		/// Checks every non-null layout index even after one fails. Each failure description is
		/// appended to reason after a newline, so reason collects all problems. madeChanges is
		/// overwritten by each index check.
		/// </summary>
		private bool CheckIndexes(out bool madeChanges, [NotNull()] ref string reason)
		{
			bool result = true; // start locically positive, change to false if there is a problem
			
			madeChanges = false;
			foreach(Index index in Layout.Indexes)
			{
				if(index == null) { continue; }
				string description = string.Empty;
				if(!CheckIndex(index, out madeChanges, ref description))
				{
					reason = string.Format("{0}\n{1}", reason, description);
					result = false;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Reads the index's columns from the driver's catalog in key order. When the count or any
		/// column name (compared case-insensitively, position by position) differs from the layout,
		/// it drops and recreates the index. Drivers without a catalog query here only log and
		/// count as matching.
		/// </summary>
		private bool CheckIndex([NotNull()] Index index, out bool madeChange, [NotNull()] ref string reason)
		{
			madeChange = false;

            if (BuildType.Product == BuildProductEnum.AdvancedReports)
            {
                // A bug in the Conversion program made some indexes with incorrect column indexes.
                // The conversion program has already been released in an Advanced Reports setup program.
                // This check would cause all Advanced Reports tables to be overwritten by the next
                // setup program (this change generation 6).  Calling methods will interrupt this if the
                // function result is false

                // It does no harm to set all indexes correctly / for multiple trials.
                return true;
            }

			bool modified = false;
			List<string> indexColumns;

			switch(Driver)
			{
				case Server.DriverEnum.SQLServer:
				{
					// The query keeps the key order of the named index so the result can be
					// compared by position with the layout's index columns.
					string command = 
						String.Format(@"select syscolumns.name from syscolumns join sysindexkeys on sysindexkeys.id = syscolumns.id and sysindexkeys.colid = syscolumns.colid where sysindexkeys.id = object_id('{0}') and sysindexkeys.indid in (select sysindexes.indid from sysindexes where id = object_id('{0}') and impid = 0 and name = '{1}') order by sysindexkeys.keyno", FullName, IndexName(index));

					indexColumns = ExecuteSingleColumnCommand(command, out reason);
				}
					break;
				case Server.DriverEnum.SQLite:
				{
					// NOTE - Sqlite's pragma command causes problems. 
					// This command may return a schema, owner or database different from this table or connection. It may return an entirely different database type as well. Having such a return value without a way to discover its distinctive attributes is a problem because they behave differently.
					// The pragma command also suffers from the fact that our schema and owner mechanisms are not supported - our database name is the only one used, so the pragma returns nothing.
					// So... our workaround is to check sqlite_master's sql column, which represents the schema we created earlier.

					String command = string.Format("select sql from sqlite_master where type = 'index' and name = '{0}' and tbl_name = '{1}'", IndexName(index), GetName(NameStyleEnum.TableCase));
					List<String> sqlLst = ExecuteSingleColumnCommand(command, out reason);
					string sql = sqlLst == null || sqlLst.Count == 0 ? null : sqlLst[0];

					// No matching index row in sqlite_master is reported as an undeterminable
					// column list rather than as a mismatch.
					if(sql == null)
					{ 
						reason = RS.COULD_NOT_DETERMINE_COLUMNS_FOR_INDEX(GetName(NameStyleEnum.LowerCamelCase), IndexName(index) ?? "<null>");
						return false; 
					}

					indexColumns = GetColumnNamesFromCreateSql(sql);
				}
					break;
				case Server.DriverEnum.DB2:
					{
						string indexName = IndexName(index);
						// Primary index names are upper-cased for DB2 before the catalog lookup.
						if(index.Primary) { indexName = indexName.ToUpper(); }
						string indexOwner = this._tableOwner;

						string container, escape;
						Server.GetFieldDelimiters(this.Driver, out container, out escape);
						// An empty container delimiter means identifiers are not quoted, so owner
						// and index name are upper-cased to match how the catalog stores them.
						if(container.Length == 0) 
						{ 
							indexOwner = indexOwner.ToUpper(); 
							indexName = indexName.ToUpper();
						}

						string command = string.Format(@"select colname from sysibm.sysindexcoluse where indschema = '{0}' and indname = '{1}' order by colseq", 
							indexOwner, indexName);

						indexColumns = ExecuteSingleColumnCommand(command, out reason);
					}
					break;
				case Server.DriverEnum.Oracle:
				{
					string command = string.Format("SELECT COLUMN_NAME FROM ALL_IND_COLUMNS WHERE TABLE_OWNER = '{0}' and INDEX_NAME = '{1}' order by COLUMN_POSITION",
                        ObjectCase(this._tableOwner), IndexName(index));
					indexColumns = ExecuteSingleColumnCommand(command, out reason);
				}
					break;
				default:
					DBLogFile.Log(RS.ONLY_SQL_SERVER_WILL_TEST_INDEX_LAYOUTS);
					return true;
			}

			if(indexColumns == null)
			{
				reason = RS.COULD_NOT_DETERMINE_COLUMNS_FOR_INDEX(GetName(NameStyleEnum.LowerCamelCase), IndexName(index) ?? "<null>");
				return false;
			}

			// A different column count is enough to rebuild, so the name-by-name loop runs only
			// when the counts are equal.
			if(indexColumns.Count != index.Columns.Length) { modified = true; }
			else
			{
				for(int i = 0; i < indexColumns.Count; ++i)
				{
					if(String.Compare(index.Columns[i].GetName(NameStyleEnum.TableCase), indexColumns[i], true) != 0) { modified = true; }
				}
			}

			if(modified)
			{
				if(!DropIndex(index))
				{
					reason = RS.COULD_NOT_DROP_INDEX;
					return false;
				}
				// madeChange is set as soon as the drop succeeds, so it reports true even when the
				// recreate then fails.
				madeChange = true;
				if(!CreateIndex(index))
				{
					reason = RS.COULD_NOT_CREATE_INDEX;
					return false;
				}
			}
			return true;
		}

        [CanBeNull()]
        private static List<string> GetColumnNamesFromCreateSql([NotNull()] string createSql)
        {
            // 'create index [indexName] on [schemaName[.]]tableName ([colA[ ASC|DESC]][,colB[ ASC|DESC]])[;'
            // or
            // 'create [unique] index indexName on tableName (tableName.colA, tableName.colB))'

            int pos = createSql.IndexOf('(');
            if(pos == -1) { return null; }
            pos += 1; // for starting after the '('
            int endParenth = createSql.IndexOf(')', pos);
            if(endParenth == -1) { return null; }
            string tmp = createSql.Substring(pos, endParenth - pos);

            string[] splits = tmp.Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
            List<string> colNames = new List<string>();
            foreach(string  split in splits)
            {
                pos = split.IndexOf('[');
				if(pos == -1) { return null; }
				pos += 1; // for starting after the '['
				int end = split.IndexOf(']', pos);
				if(end == -1) { return null; }
				colNames.Add(split.Substring(pos, end - pos));
            }
            return colNames;
        }

        [CanBeNull()]
        private List<string> ExecuteSingleColumnCommand([NotNull()] string sqlCommand, [CanBeNull()] out string reason)
        {
            Database db = this.Database;
            Server srv = this.Server;

            if(db == null || srv == null)
            {
                reason = "Database or server is null";
                return null;
            }

            List<string> retVal = new List<string>();
            using(XConnection con = db.NewConnection())
            {
                using(XCommand cmd = srv.CreateCommand(con, sqlCommand))
                {
                    try
                    {
                        srv.OpenConnection(con);

                        using(IDataReader reader = cmd.Command.ExecuteReader())
                        {
                            if(reader == null)
                            {
                                reason = "Reader is null";
                                return null;
                            }

                            try
                            {
                                while(reader.Read()) { retVal.Add(reader.IsDBNull(0) ? "" : reader.GetString(0)); }
                            }
                            finally
                            {
                                reader.Close();
                            }
                        }
                    }
                    catch(Exception e)
                    {
                        reason = e.Message;
                        return null;
                    }
                    finally
                    {
                        srv.CloseConnection(con);
                    }
                }
            }
            reason = null;
            return retVal;
        }

		/// <summary>
		/// Creates the identity column's sequence and then its trigger. For either statement, the
		/// one SQLState code accepted counts as success. The trigger step's outcome replaces the
		/// sequence step's result.
		/// </summary>
		private bool CreateSequence()
		{
			Column col = Layout.Columns[Layout.IdentityCol];
			if(col == null) { return false; }
			Database db = this.Database;
			if(db == null) { return false; }

			bool result = true;
			try
			{
				db.ExecuteNonQuery(SQLCreateSequence(col), true);
			}
			catch(XDbException e)
			{
				result = e.SQLState == "42S11";
			}

			try
			{
				db.ExecuteNonQuery(SQLCreateSequenceTrigger(col), true);
			}
			catch(XDbException e)
			{
				result = e.SQLState == "42S11";
			}
			return result;
		}

		/// <summary>
		/// Drops the primary key constraint by name and returns false when the layout has no
		/// primary index. The two listed SQLState codes are treated as success, and any other
		/// database error gives false.
		/// </summary>
		private bool DropPrimaryKeyConstraint()
		{
			string constraintName = GetPrimaryKeyConstraintName();
            if (constraintName == null) { return false; }

			string command = @"alter table " + FullName + @" drop constraint " + constraintName;
			try
			{
				Database db = this.Database;
				if(db == null) { return false; }
				db.ExecuteNonQuery(command, true);
				return true;
			}
			catch(XDbException e)
			{
				if(e.SQLState == "42S12" 
					|| e.SQLState == "42704"
					)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Adds the primary key constraint built by GetPrimaryKeyConstraint and returns false when
		/// there is none. The two listed SQLState codes count as success.
		/// </summary>
		private bool AddPrimaryKeyConstraint()
		{
			string constraint = GetPrimaryKeyConstraint();
			if(constraint == null) { return false; }

			string command = @"alter table " + FullName + @" add " + constraint;
			try
			{
				Database db = this.Database;
				if(db == null) { return false; }
				db.ExecuteNonQuery(command, true);
				return true;
			}
			catch(XDbException e)
			{
				if(e.SQLState == "42S11" 
					|| e.SQLState == "42889"
					)
					return true;
			}
			return false;

		}
		#endregion Implementation

		/// <summary>
		/// Supplies the rows as they were before a change, for blob cleanup and for XML snapshots.
		/// It returns null when neither blob storage nor an XmlUpdate is involved. When the where
		/// conditions name every pulled column with a simple condition, it builds a one-row DataSet
		/// from those values without querying. Otherwise it reads the pulled columns through
		/// GetDataSet.
		/// </summary>
		private DataSet GetDataSetBeforeOperation([CanBeNull()] WhereConditions whereConditions, [CanBeNull()] XmlUpdate xmlUpdate
			, IEnumerable<ColumnValue> updateColumnValues)
		{
			if(!HasBlobStoragePath && xmlUpdate == null) { return null; }

			DataSet oldDataSet = null;
			int[] pullCols;

			// Optimization for updates only					// The where condition might affect other columns (updateColumnValues could be subset)

			if(xmlUpdate != null && updateColumnValues != null)
			{
				// pull the update columns and the primary columns
				SysDictionary<int> uniqueTable = new SysDictionary<int>();
                // For updates with a snapshot, the pulled columns are the primary key columns plus
                // every column not being updated. CreateXmlUpdateForUpdate then fills the
                // non-updated columns of the new rows from these old values.
                foreach(ColumnValue curColumnValue in updateColumnValues) { uniqueTable.AddIfNotExists(curColumnValue.Column); }
				List<int> columnList = new List<int>(Layout.PrimaryIndexColumns());
                for(int i = 0; i < Layout.Columns.Length; ++i)
				{
					if(!uniqueTable.Contains(i) && !columnList.Contains(i)) { columnList.Add(i); }
				}
				pullCols = columnList.ToArray();
			}
			else
			{
				pullCols = Layout.PrimaryIndexColumns();
			}

			// pull the old DataSet for the specified columns
			if(whereConditions != null)
			{
				List<WhereCondition> whereConds = whereConditions.ToSimpleArray(false);
				// The shortcut applies only when the number of simple conditions equals the number
				// of pulled columns. For example, with primary key Id, no update list and "where
				// Id = 7", pullCols is {Id} and the result is one row holding 7.
				if(whereConds != null && whereConds.Count == pullCols.Length)
				{
					List<object> values = new List<object>();
					{
						foreach(int curCol in pullCols)
						{
							foreach(WhereCondition curSimpleCond in whereConds)
							{
								if(curSimpleCond.Column.Index == curCol) 
								{ 
									values.Add(curSimpleCond.Value);
									break; 
								}
							}
						}

						// create the dataset (and bypass the DB)
						if(values.Count == pullCols.Length)
						{
							oldDataSet = new DataSet();
							oldDataSet.Tables.Add(GetName(NameStyleEnum.DataSetCase));
							Column[] layoutCols = Layout.Columns;
							foreach(int curCol in pullCols)
							{
								oldDataSet.Tables[0].Columns.Add(layoutCols[curCol].GetName(NameStyleEnum.DataSetCase));
							}
							DataRow row = oldDataSet.Tables[0].NewRow();
							row.ItemArray = values.ToArray();
							oldDataSet.Tables[0].Rows.Add(row);
						}
					}
				}
			}
			if(oldDataSet == null)
			{
				oldDataSet = GetDataSet(pullCols, null, whereConditions, null, false, false, -1, -1, null);
			}

			return oldDataSet;
		}
        /// <summary>
        /// Deletes all of the table's blob storage before truncating, because the truncate itself
        /// does not identify the table for blob cleanup. If the blob delete fails, it returns false
        /// without truncating. Exceptions during execution are swallowed, and the result is true
        /// only when ExecuteNonQuery returns -1.
        /// </summary>
        private bool Truncate_SqlServer()
        {
            Database db = this.Database;
            Server srv = this.Server;

            if(db == null || srv == null) { return false; }
            int retVal = 0;

            using(XConnection con = db.NewConnection())
            {
                using(XCommand cmd = srv.CreateCommand(con, ""))
                {
                    try
                    {
                        srv.OpenConnection(con);
                        string cmdTxt = SQLTruncateStatement();
                        cmd.CommandText = cmdTxt;

                        // delete all blobs for this table					// because table truncation won't give the table name, we have to do this here
                        string reason;
                        if(!DeleteBlobStorage(null, false, null, out reason))
                        {
                            return false;
                        }

						retVal = srv.ExecuteNonQuery(cmd, false);
                    }
					catch
                    {
                    }
                    finally
                    {
                        cmd.Parameters.Clear();
                        srv.CloseConnection(con);
                    }
                }
            }
            return retVal == -1;
        }
		/// <summary>
		/// Converts a raw column value into the value stored in a snapshot DataRow, based on the
		/// layout column's type. Null and DBNull become null, and a ModifiedColumn value throws.
		/// Decimal columns are stored as doubles. String columns are upper-cased when the column's
		/// StringCase is Upper, and unlisted types pass through unchanged.
		/// </summary>
		private static object ColumnValueToDataSetValue([CanBeNull()]object val, [NotNull()]Column column)
		{
			if(val == null || val is DBNull) 
			{
				return null; 
			}
			
			ModifiedColumn modCol = val as ModifiedColumn;
			if(modCol != null) { throw new XDbException("Modified Columns not supported"); }

			switch(column.DataType)
			{
				case Column.DataTypeEnum.Blob:
					return IDbUtils.ObjectToBlob(val);
				case Column.DataTypeEnum.Boolean:
					return IDbUtils.ObjectToBoolean(val);
                case Column.DataTypeEnum.DateTime:
					return IDbUtils.ObjectToDateTime(val);
				case Column.DataTypeEnum.XDateTime:
					return IDbUtils.ObjectToXDateTime(val);
                case Column.DataTypeEnum.Decimal:
					return IDbUtils.ObjectToDouble(val);
                case Column.DataTypeEnum.Double:
					return IDbUtils.ObjectToDouble(val);
                case Column.DataTypeEnum.Integer:
					return IDbUtils.ObjectToInteger(val);
                case Column.DataTypeEnum.Long:
					return IDbUtils.ObjectToLong(val);
				case Column.DataTypeEnum.String:
					return UpperText(IDbUtils.ObjectToString(val, true), column.StringCase == StringCaseEnum.Upper);
				default:
					return val;
			}
		}

		/// <summary>
		/// Builds a one-row data table from the inserted values and saves it as a snapshot without
		/// delete keys. Each value goes to the DataRow column whose ordinal equals its layout
		/// column index, so GetDataDataTable's column order must match the layout. Any exception is
		/// recorded as the XmlUpdate's reason with a false result.
		/// </summary>
		private void CreateXmlUpdateForInsert([NotNull()] XmlUpdate xmlUpdate, [NotNull()] IEnumerable<ColumnValue> columnValues)
		{
			try
			{
				Column[] layoutColumns = this.Layout.Columns;
				DataTable dataTbl = GetDataDataTable();
				DataRow dataRow = dataTbl.NewRow();
				foreach(ColumnValue curColumnValue in columnValues) 
				{
					dataRow[curColumnValue.Column] = ColumnValueToDataSetValue(curColumnValue.Value, layoutColumns[curColumnValue.Column]);
				}
				dataTbl.Rows.Add(dataRow);
				DataSet dataDataSet = new DataSet(GetName(NameStyleEnum.DataSetCase) + "_DataSet");
				dataDataSet.Tables.Add(dataTbl);
				
				SaveXmlUpdate(xmlUpdate, dataDataSet, null);
			}
			catch(Exception e)
			{
				xmlUpdate.Reason = e.Message;
				xmlUpdate.Result = false;
			}
		}
		/// <summary>
		/// Maps each delete-keys column to the old table column with the same name, compared
		/// case-insensitively. It then copies those values from every old row into one keys row
		/// each. A delete-keys column missing from the old data gives false with a reason, and an
		/// old table with no rows gives an empty keys table and true.
		/// </summary>
		private bool CreateXmlUpdateDeleteKeys([NotNull()] DataSet oldDataSet, [NotNull()] out DataTable deleteKeysTable, [CanBeNull()] out string reason)
		{
			deleteKeysTable = GetDeleteKeysDataTable();
			DataTable oldDataTbl = oldDataSet.Tables[0];
			if(oldDataTbl == null)
			{
				reason = RS.COULD_NOT_GET_FROM_TABLE;
				return false;
			}

			DataColumnCollection oldDataCols = oldDataTbl.Columns;
			DataColumnCollection deleteKeysCols = deleteKeysTable.Columns;
			int[] deleteKeysDataColumnIndices = new int[deleteKeysCols.Count];
			
			for(int i = 0; i < deleteKeysCols.Count; ++i)
			{							
				int curIndex = -1;
				
				DataColumn deleteCol = deleteKeysCols[i];
				for(int j = 0; j < oldDataCols.Count; ++j)
				{
					DataColumn curCol = oldDataCols[j];
					if(String.Compare(deleteCol.ColumnName, curCol.ColumnName, true) == 0)
					{
						curIndex = j;
						break;
					}
				}
				
				if(curIndex == -1)
				{
					reason = RS.COULD_NOT_FIND_X_IN_Y("Delete Keys Column", "Old DataSet");
					return false;
				}
				
				deleteKeysDataColumnIndices[i] = curIndex;
			} // for DeleteKeysCols
			
			foreach(DataRow dataRow in oldDataTbl.Rows)
			{
				if(dataRow == null) { continue; }
				DataRow row = deleteKeysTable.NewRow();

				for(int i = 0; i < deleteKeysDataColumnIndices.Length; ++i)
				{
					row[i] = dataRow[deleteKeysDataColumnIndices[i]];
				}
				
				deleteKeysTable.Rows.Add(row);
			}
			reason = null;
			return true;
		}
		/// <summary>
		/// Produces one new row per old row. Each data column takes the supplied update value whose
		/// Column equals its ordinal, or else the old value from the same-named old column. For
		/// layout columns Id, Name, Qty, an update Qty=3 and an old row (1, "A", 5), the new row is
		/// (1, "A", 3). A column found in neither source fails the snapshot.
		/// </summary>
		private void CreateXmlUpdateForUpdate([NotNull()] XmlUpdate xmlUpdate, [NotNull()] DataSet oldDataSet, [NotNull()]ColumnValue[] columnValues)
		{
			try
			{
				// arrays for number of columns
				Column[] layoutColumns = this.Layout.Columns;
				DataTable dataTbl = GetDataDataTable();
				DataTable oldDataTbl = oldDataSet.Tables[0];
				if(oldDataTbl == null)
				{
					xmlUpdate.Reason = RS.COULD_NOT_GET_FROM_TABLE;
					xmlUpdate.Result = false;
					return;
				}

				DataColumnCollection oldDataCols = oldDataTbl.Columns;
				DataColumnCollection dataCols = dataTbl.Columns;
				int iMax = dataCols.Count;
				int[] dataOldColumnIndices = new int[iMax];
				int[] dataNewColumnIndices = new int[iMax];

				// initialize the old data column index map
				// and
				// find the new data column indices
				for(int i = 0; i < iMax; ++i)
				{
					DataColumn dataCol = dataCols[i];
					dataOldColumnIndices[i] = dataNewColumnIndices[i] = -1;

					// The first matching column value wins when the same column appears more than
					// once in the update list.
					for(int j = 0; j < columnValues.Length; ++j)
					{
						if(columnValues[j].Column == i) { dataNewColumnIndices[i] = j; break;}
					}

					// find the old data column index
					if(dataNewColumnIndices[i] == -1)
					{
						for(int j = 0; j < oldDataCols.Count; ++j)
						{
							DataColumn curCol = oldDataCols[j];
							if(String.Compare(curCol.ColumnName, dataCol.ColumnName, true) == 0)
							{
								dataOldColumnIndices[i] = j;
								break;
							}
						}
					
						if(dataOldColumnIndices[i] == -1)
						{
							xmlUpdate.Reason = RS.COULD_NOT_FIND_X_IN_Y("New Column", "Old Data Table or New Column Values");
							xmlUpdate.Result = false;
							return;
						}
					}
				}
				
				foreach(DataRow oldDataRow in oldDataTbl.Rows)
				{
					DataRow dataRow = dataTbl.NewRow();
					for(int i = 0; i < iMax; ++i)
					{
						if(dataNewColumnIndices[i] != -1) 
						{ 
							dataRow[i] = ColumnValueToDataSetValue(columnValues[dataNewColumnIndices[i]].Value, layoutColumns[i]); 
							continue; 
						}
						// When a column is found in both sources, the update value takes
						// precedence because the new-value branch continues first.
						if(dataOldColumnIndices[i] != -1) { dataRow[i] = ColumnValueToDataSetValue(oldDataRow[dataOldColumnIndices[i]], layoutColumns[i]); }
					}
					dataTbl.Rows.Add(dataRow);
				}
				DataSet dataDataSet = new DataSet(GetName(NameStyleEnum.DataSetCase) + "_DataSet");
				dataDataSet.Tables.Add(dataTbl);
				{
					string reason;				
					DataTable deleteKeysTbl;
					// Delete keys come from the old rows, so the snapshot records both the rows
					// being replaced and their new contents.
					if(!CreateXmlUpdateDeleteKeys(oldDataSet, out deleteKeysTbl, out reason))
					{
						xmlUpdate.Reason = reason;
						xmlUpdate.Result = false;
						return;
					}

					SaveXmlUpdate(xmlUpdate, dataDataSet, deleteKeysTbl);
				}
			}
			catch(Exception e)
			{
				xmlUpdate.Reason = e.Message;
				xmlUpdate.Result = false;
			}
		}

		/// <summary>
		/// A delete snapshot holds an empty data table plus the keys of every old row, taken from
		/// the before-operation data.
		/// </summary>
		private void CreateXmlUpdateForDelete([NotNull()] XmlUpdate xmlUpdate, [NotNull()] DataSet oldDataSet)
		{
			try
			{
				string reason;
				DataTable deleteKeysTbl;
				if(!CreateXmlUpdateDeleteKeys(oldDataSet, out deleteKeysTbl, out reason))
				{
					xmlUpdate.Reason = reason;
					xmlUpdate.Result = false;
                    return;
                }
                
				DataSet dataDataSet = new DataSet(GetName(NameStyleEnum.DataSetCase) + "_DataSet");
				dataDataSet.Tables.Add(GetDataDataTable());
			
				SaveXmlUpdate(xmlUpdate, dataDataSet, deleteKeysTbl);
			}
			catch(Exception e)
			{
				xmlUpdate.Reason = e.Message;
				xmlUpdate.Result = false;
			}
		}

		/// <summary>
		/// Zips the data XML and its schema under names formed from the database-case table name
		/// plus the data and schema suffixes, adding a keys XML entry only when a keys table is
		/// given. A successful save stores the bytes with a true result and a null reason. A failed
		/// zip save records the zip error with a false result and leaves Bytes unset.
		/// </summary>
		private void SaveXmlUpdate([NotNull()] XmlUpdate xmlUpdate, [NotNull()] DataSet dataDataSet, [CanBeNull()]DataTable keysDataTable)
		{
			XactZip xactZip = new XactZip();
			String format = GetName(NameStyleEnum.DatabaseCase) + "{0}.xml";
			string archiveXmlDataFile = string.Format(format, XML_DATA_SUFFIX);
			MemoryStream stream = new MemoryStream();
            dataDataSet.WriteXml(stream);
			xactZip.AddFile(archiveXmlDataFile, stream.ToArray());

			String archiveXmlSchemaFile = string.Format(format, XML_SCHEMA_SUFFIX);
			stream = new MemoryStream();
            dataDataSet.WriteXmlSchema(stream);
			xactZip.AddFile(archiveXmlSchemaFile, stream.ToArray());

			if(keysDataTable != null)
			{
				String archiveXmlKeysFile = string.Format(format, XML_KEYS_SUFFIX);
				// The keys DataSet reuses the data DataSet's name, so both XML documents share the
				// same root element name.
				DataSet keysDataSet = new DataSet(dataDataSet.DataSetName);
				keysDataSet.Tables.Add(keysDataTable);
				stream = new MemoryStream();
                keysDataSet.WriteXml(stream);
				xactZip.AddFile(archiveXmlKeysFile, stream.ToArray());
			}

			byte[] byteArray;
			if(!xactZip.SaveToByteArray(true, out byteArray))
			{ 
				xmlUpdate.Reason = RS.COULD_NOT_SAVE_ZIP; 
				xmlUpdate.Result = false; 
				return;
			}
			xmlUpdate.Bytes = byteArray;
			xmlUpdate.Reason = null;
			xmlUpdate.Result = true;
		}
	}
}
