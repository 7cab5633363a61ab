using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlTypes;
using Oracle.DataAccess.Client;
using Oracle.DataAccess.Types;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using ADODB;
using Core.Sys;
using Core.Data.Res;
using Core.Interface.IDatabase;

namespace Core.Db.Database
{
	/// <summary>
	/// A class that represents a database table.
	/// </summary>
    public abstract partial class Table : Core.Interface.IDatabase.ITable 
	{
		/// <summary>
		/// Listeners added here are raised after every delete, insert or update notification,
		/// following the operation-specific handler.
		/// </summary>
		public event Core.Interface.IDatabase.IDbUtils.AfterChange OnAfterChange
		{
			add { g += value; }
			remove { g -= value; }
		}
		
		public void BeginIterativeDelete()
		{
			_iterativeDelete++;
		}
		
		public void EndIterativeDelete()
		{
			_iterativeDelete--;
			EndDelete();
		}
		
		private void EndDelete()
		{
			// Notifications are deferred while any iterative delete is open. Begin and End calls
			// must be balanced, or the counter never returns to 0 and listeners are never told.
			if (_iterativeDelete == 0)
			{
				ResetCache();
				if (f != null) f();
				if (g != null) g();
			}
		}
		
		public void BeginIterativeInsert()
		{
			_iterativeInsert++;
		}
		
		public void EndIterativeInsert()
		{
			_iterativeInsert--;
			EndInsert();
		}
		
		private void EndInsert()
		{
			if (_iterativeInsert == 0)
			{
				ResetCache();
				if (d != null) d();
				if (g != null) g();
			}
		}
		
		public void BeginIterativeUpdate()
		{
			_iterativeUpdate++;
		}
		
		public void EndIterativeUpdate()
		{
			_iterativeUpdate--;
			EndUpdate();
		}
		
		private void EndUpdate()
		{
			if (_iterativeUpdate == 0)
			{
				ResetCache();
				if (e != null) e();
				if (g != null) g();
			}
		}
		
		public void BeginIterativeImport()
		{
			BeginIterativeInsert();
			BeginIterativeUpdate();
			BeginIterativeDelete();
		}
		
		/// <summary>
		/// The order mirrors BeginIterativeImport. Each End fires its own notifications once its
		/// counter reaches zero.
		/// </summary>
		public void EndIterativeImport()
		{
			EndIterativeInsert();
			EndIterativeUpdate();
			EndIterativeDelete();
		}

		public bool Create()
		{
			bool alreadyExists;
			// Indexes, triggers and a sequence are created only for a brand-new table. A table
			// that already existed is left as it is and counts as success.
			bool tableCreated = CreateTable(out alreadyExists);
			int errors = tableCreated ? 0 : 1;

			if (tableCreated && !alreadyExists)
			{
				Index[] indexes = Layout.Indexes;
				if (indexes != null)
				{
					for (int i = 0, indexesLength = indexes.Length; i < indexesLength; i++)
					{
						Index index = indexes[i];
						if (index != null)
						{
							tableCreated = CreateIndex(index);
							if (!tableCreated) errors += 1;
						}
					}
				}

				string reason;
				tableCreated = CreateTriggers(out reason);
				if (!tableCreated) errors += 1;

				// Oracle has no identity column type here, so a sequence is created for the
				// identity column.
				if (Driver == Server.DriverEnum.Oracle && Layout.IdentityCol != -1)
				{
					tableCreated = CreateSequence();
					if (!tableCreated) errors += 1;
				}
			}
			return errors == 0;
		}

		public bool Drop()
		{
			Database db = this.Database;
			if (db == null)
			{
				return false;
			}

			bool success = false;

			try
			{
				db.ExecuteNonQuery("drop table " + this.FullName, true);
				success = true;
				// Stored blobs are removed only when the drop statement itself succeeded, not when
				// the table was already missing.
				DeleteBlobsForTable();
			}
			catch (XDbException ex)
			{
				// SQLSTATE 42S02 and 42704 mean the table is not there, which already gives the
				// desired result. Any other error leaves success false.
				if (ex.SQLState == "42S02" || ex.SQLState == "42704") // table not found
				{
					success = true; // if table was not found, it means it is already dropped which is what we wanted.
				}
			}

			if (success && Driver == Server.DriverEnum.Oracle && Layout.IdentityCol != -1)
			{
				success = DropSequence();
			}

			if (success && _existingTables != null)
			{
				// The cache of known tables is keyed by the lower-cased full name.
				_existingTables.Remove(GetName(NameStyleEnum.Full).ToLower());
			}

			if (success)
			{
				EndDelete();
			}

			return success;
		}

		public bool AlterColumnWidth(string name, int oldWidth, int newWidth, out string reason)
		{
			Column column = null;

			foreach (Column col in Layout.Columns)
			{
				if (string.Compare(col.GetName(NameStyleEnum.Plain), name, true) == 0)
				{
					column = col;
					break;
				}
			}

			if (column == null)
			{
				reason = "Could not find column '" + name + "' in table layout for table '" + GetName(NameStyleEnum.Format) + "'";
				return false;
			}

			StringBuilder sql = new StringBuilder();
			Server.DriverEnum driver = Driver;
			switch (driver)
			{
				case Server.DriverEnum.DB2:
					//ALTER TABLE table-name ALTER COLUMN column-name SET DATA TYPE data-type
					string column2 = SQLColumnCreateClause(column, false);
					int index = column2.IndexOf(' ');
					if (index > -1)
					{
						column2 = column2.Insert(index + 1, "set data type ");
					}
					sql.AppendFormat("alter table {0} alter column {1}", FullName, column2);
					break;

				case Server.DriverEnum.Oracle:
					sql.AppendFormat("alter table {0} modify ({1})", FullName, SQLColumnCreateClause(column, false));
					break;

				case Server.DriverEnum.SQLite:
					// SQLite does not support multiple alterations, so we neither have a simple way of updating the table nor a simple way of updating columns (Sept
					// 2009).
					return AlterSQLiteTable(out reason);

				default:
					sql.AppendFormat("alter table {0} alter column {1}", FullName, SQLColumnCreateClause(column, false));
					break;
			}

			try
			{
				Database db = Database;
				if (db == null)
				{
					reason = "Database is null";
					return false;
				}

				db.ExecuteNonQuery(sql.ToString(), true);
			}
			catch (XDbException ex)
			{
				reason = FormatException(ex);
				return false;
			}

			reason = null;
			return true;
		}

		private bool AlterSQLiteTable(out string reason)
		{
			Database db = Database;
			Server server = Server;
			if (db == null || server == null)
			{
				reason = "Database or Server is null";
				return false;
			}

			SysDictionary<string> sQLiteColumns = new SysDictionary<string>();
			using (XConnection tmpc = db.NewConnection())
			{
				using (XCommand tmpcmd = server.CreateCommand(tmpc, ""))
				{
					// Get the columns in the existing old table since they may not be completely in sync with Layout
					tmpcmd.CommandText = string.Format("select * from {0} where 0 <> 0", FullName);
					try
					{
						string tableName = GetName(NameStyleEnum.Schema);
						DataSet tmpds = new DataSet(tableName + "_DataSet");
						db.FillDataSet(tmpds, tableName, null, tmpcmd, true);
						foreach (DataColumn dbcolumn in tmpds.Tables[tableName].Columns)
						{
							sQLiteColumns.AddIfNotExists(dbcolumn.ColumnName.ToLower());
						}
					}
					catch (System.Exception ex)
					{
						reason = ex.Message;
						return false;
					}
					finally
					{
						tmpcmd.Parameters.Clear();
					}
				}
			}

			List<string> columnList = new List<string>();
			foreach (Column column in Layout.Columns)
			{
				string name = column.GetName(NameStyleEnum.Normal);
				if (sQLiteColumns.Contains(name.ToLower()))
				{
					columnList.Add(SQLColumnName(name, null));
				}
			}

			string tableName1 = FullName;
			// The table is rebuilt: indexes are dropped, the table is renamed to name plus "_", a
			// new table is created from Layout, the shared columns are copied, and the old table
			// is dropped. Only columns that exist in both the old table and Layout are copied.
			string tempName = ComposeTableName(_simpleName + "_");

			List<Index> deletedIndexes = new List<Index>();
			bool renamed = false;
			bool created = false;
			bool loaded = false;

			try
			{
				int errors = 0;
				foreach (Index index in Layout.Indexes)
				{
					if (!DropIndex(index))
					{
						errors += 1;
						// The loop stops at the first failed index drop, and nothing is renamed;
						// the finally block recreates the indexes already dropped.
						break;
					}
					deletedIndexes.Add(index);
				}
				if (errors == 0)
				{
					ExecuteNonQuery(string.Format("alter table {0} rename to {1}", tableName1, tempName), true);
					renamed = true;
					created = Create();
					if (created)
					{
						ExecuteNonQuery(string.Format("insert into {0} ({1}) select {1} from {2}", tableName1, string.Join(",", columnList.ToArray()), tempName), true);
						ExecuteNonQuery(string.Format("drop table {0}", tempName), true);
						loaded = true;
					}
				}
			}
			catch (System.Exception ex)
			{
				reason = ex.Message;
				return false;
			}
			finally
			{
				// If the copy did not complete, the new table is dropped and the old one renamed
				// back. Each undo step is guarded by how far the rebuild got.
				if (!loaded)
				{
					if (created)
					{
						ExecuteNonQuery(string.Format("drop table {0}", tableName1), true);
					}
					if (renamed)
					{
						ExecuteNonQuery(string.Format("alter table {0} rename to {1}", tempName, tableName1), true);
					}
					foreach (Index index in deletedIndexes)
					{
						CreateIndex(index);
					}
				}
			}
			if (!loaded)
			{
				reason = renamed ? "Could not create table " + tableName1 : RS.COULD_NOT_DROP_INDEX;
				return false;
			}

			reason = null;
			return true;
		}

		public bool AddNewColumns([NotNull] int[] columnIndexes, out string reason)
		{
			List<Column> list = new List<Column>();
			foreach (int index in columnIndexes)
			{
				list.Add(Layout.Columns[index]);
			}

			return AddNewColumns(list.ToArray(), out reason);
		}

		public bool AddNewColumns([NotNull] Column[] columns, out string reason)
		{
			reason = null;
			Server.DriverEnum driver = Driver;

			// SQLite accepts only one column per ALTER TABLE, so each column is added in its own
			// call. The first failure stops the rest, and earlier columns stay added.
			if (driver == Server.DriverEnum.SQLite && columns.Length > 1)
			{
				// SQLite does not support multiple alterations, call ourselves each time (Sept 2009).
				foreach (Column column in columns)
				{
					if (!AddNewColumns(new Column[] {column}, out reason))
					{
						return false;
					}
				}
				return true;
			}

			StringBuilder sb = new StringBuilder();

			sb.AppendFormat("alter table {0} add", FullName);
			if (driver == Server.DriverEnum.Oracle)
			{
				sb.Append('(');
			}

			// DB2 repeats the keyword, as in "add a ... add b ...". The other drivers use a comma
			// list, which Oracle wraps in parentheses. The trailing delimiter is removed below.
			string delimiter = driver == Server.DriverEnum.DB2 ? " add" : ",";
			bool anyColumns = false;

			foreach (Column column in columns)
			{
				if (column != null)
				{
					sb.AppendFormat(" {0}{1}", SQLColumnCreateClause(column, true), delimiter);

					anyColumns = true;
				}
			}

			if (anyColumns)
			{
				sb.Remove(sb.Length - delimiter.Length, delimiter.Length);
			}

			if (driver == Server.DriverEnum.Oracle)
			{
				sb.Append(')');
			}

			bool result = false;

			try
			{
				Database db = Database;
				if (db == null)
				{
					return false;
				}

				db.ExecuteNonQuery(sb.ToString(), true);
				result = true;
			}
			catch (XDbException ex)
			{
				// SQLSTATE 42711 is a duplicate column. This is still success if every requested
				// column already matches the layout, which makes repeated calls harmless.
				if (ex.SQLState == "42711") // duplicate column name
				{
					result = HasColumns(columns); // if all the columns already are like we want them, then it is fine.
				}

				if (!result)
				{
					reason = FormatException(ex);
				}
			}

			return result;
		}

        /// <summary>
        /// Sometimes we need to abbreviate a name in order to make it fit within a certain number of characters (i.e. index column names in the ISeries).
        /// </summary>
        /// <param name="name">The name to abbreviate.</param>
        /// <returns>The abbreviated name.</returns>
        private static string AbbreviatedName([NotNull] string name)
        {
            // Each underscore-separated block is cut to three characters. For example,
            // "customer_order_line" becomes "cus_ord_lin".
            string[] names = name.Split('_');
            var result = new StringBuilder();

            foreach (string block in names)
            {
                if (result.Length > 0)
                {
                    result.Append("_");
                }
                result.Append((block.Length > 3) ? block.Substring(0, 3) : block);
            }
            
            return result.ToString();
        }
		
		/// <summary>
		/// Constructs an index name from a specific index name and the table name.
		/// </summary>
		private string IndexName([NotNull] Index index)
		{
			int maxLength = -1;
			Server.DriverEnum driver = Driver;

			switch (driver)
			{
				case Server.DriverEnum.DB2:
					// DB2 is limited to 18 characters and Oracle to 30. If the table name is too
					// long it is abbreviated first, then truncated so that the index suffix fits.
					// For example, DB2 with "_pk" leaves 15 characters for the table part.
					maxLength = 18;
					break;
				case Server.DriverEnum.Oracle:
					maxLength = 30;
					break;
			}

			string tableName = GetName(NameStyleEnum.Normal);
			string indexName = (index.Primary ? "_pk" : "_" + index.GetName(NameStyleEnum.Normal));
			if (maxLength >= 0)
			{
				if (tableName.Length > (maxLength - indexName.Length))
				{
					tableName = AbbreviatedName(GetName(NameStyleEnum.Normal));
					if (tableName.Length > (maxLength - indexName.Length))
					{
						tableName = tableName.Substring(0, maxLength - indexName.Length);
					}
				}
			}

			string name = String.Format("{0}{1}", tableName, indexName);

			switch (driver)
			{
				case Server.DriverEnum.DB2:
					// DB2 names must not start with a non-alphanumeric character, so leading
					// characters are removed. This throws if no letter or digit remains.
					while (!Char.IsLetterOrDigit(name, 0))
					{
						name = name.Remove(0, 1);
					}
					break;
			}

			return ObjectCase(name);
		}

        public bool DropIndex([NotNull] Index index)
        {
            var driver = Driver;

            // Some drivers must drop primary key constraint before primary key index.
            if (index.Primary && (driver != Server.DriverEnum.Oracle) && (driver != Server.DriverEnum.SQLite) && !DropPrimaryKeyConstraint())
            {
                return false;
            }

            bool success = false;
            string sql;
            switch (driver)
            {
                case Server.DriverEnum.DB2:
                    string name = IndexName(index);
					// A DB2 primary-key index name is compared in upper case. Without field
					// delimiters, the schema and name are upper-cased as well.
					if (index.Primary) name = name.ToUpper();

                    string schema = ConditionalOwner;
                    string prefix;
                    string postfix;
                    Server.GetFieldDelimiters(driver, out prefix, out postfix);
                    if (prefix.Length == 0)
                    {
                        schema = schema.ToUpper();
                        name = name.ToUpper();
                    }

                    sql = "drop index " + schema + name;
                    break;

                case Server.DriverEnum.Oracle:
                    sql = "drop index " + ConditionalOwner + IndexName(index);
                    break;

                case Server.DriverEnum.SQLite:
                    sql = "drop index " + IndexName(index);
                    break;

                default:
                    sql = "drop index " + this.FullName + "." + IndexName(index);
                    break;
            }

            try
            {
				Database db = Database;
				if (db == null)
				{
					return false;
				}
				
				db.ExecuteNonQuery(sql, true);
                success = true;
            }
            catch (XDbException ex)
            {
                // SQLSTATE 42S12 and 42704 mean the index is already gone, which counts as
                // success.
                if (ex.SQLState == "42S12" || ex.SQLState == "42704")
                {
                    success = true; // index file not found
                }
            }

            return success;
        }

        public bool CreateIndex([NotNull] Index index)
        {
            bool success = false;
            var driver = Driver;
            bool driverIsContainer = false;
            if (Server.DriverStyle(driver) == Server.StyleEnum.Container)
            {
                driverIsContainer = true;
            }

            // Container-style drivers have no separate indexes, so nothing is created and the call
            // reports success.
            if (driverIsContainer)
            {
                success = true;
            }
            else
            {
                var builder = new StringBuilder(64);

                builder.Append("create ");
                if (index.Unique)
                {
                    builder.Append("unique ");
                }
                builder.AppendFormat("index {0} on {1}(", ComposeIndexName(IndexName(index)), FullName);

                var offset = index.Columns.Length;
                for (int x = 0; x < offset; x++)
                {
                    builder.Append(ObjectName(index.Columns[x].GetName(NameStyleEnum.Normal)));

                    if (x != (offset - 1))
                    {
                        builder.Append(",");
                    }
                }
                builder.Append(")");

                bool commandExecuted = false;
                try
                {
                    Database db = Database;
                    if (db == null)
                    {
                        return false;
                    }

                    db.ExecuteNonQuery(builder.ToString(), true);
                    success = true;
                    commandExecuted = true;
                }
                catch (XDbException ex)
                {
                    // SQLSTATE 42S11 means the index already exists, which counts as success. In
                    // that case the primary-key constraint is not added, because commandExecuted
                    // stays false.
                    if (ex.SQLState == "42S11") // index already exists
                    {
                        success = true;
                    }
                    else
                    {
						DBLogFile.Log(ex.Message);
                    }
                }

                // These drivers need the primary-key constraint added after its index, the reverse
                // of DropIndex. The result of adding it replaces the success value.
                if (commandExecuted && index.Primary && driver != Server.DriverEnum.Oracle && driver != Server.DriverEnum.SQLite)
                {
                    success = AddPrimaryKeyConstraint();
                }
            }

            return success;
        }
		
		/// <summary>
		/// Drops and recreates an index.
		/// </summary>
		/// <param name="index">The index to recreate.</param>
		/// <param name="reason">A reason given when false is returned from the method. If the reason is placed in a messagebox it has to be localized.</param>
		/// <returns>True if the method succeeds.</returns>
		public bool RecreateIndex([NotNull] Index index, [CanBeNull] out string reason)
		{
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

		public virtual bool CreateTriggers(out string reason)
		{
			reason = null;
			return true;
		}

		/// <summary>
		/// Converts from the column data type to the ADOX counterpart.
		/// </summary>
		/// <param name="dataType">The data type to convert.</param>
		/// <param name="fixedLength">Force fixed length.</param>
		/// <returns>The converted type.</returns>
		private ADOX.DataTypeEnum ToADOX(Column.DataTypeEnum dataType, ref bool fixedLength)
		{
			ADOX.DataTypeEnum type;
			Server.DriverEnum driver = Driver;

			// Access stores Boolean as a fixed-length wide string and Decimal as a double. The
			// fixedLength flag is written back so the caller can size the column to match.
			if (driver == Server.DriverEnum.Access)
			{
				switch (dataType)
				{
					case Column.DataTypeEnum.Blob:
						type = ADOX.DataTypeEnum.adLongVarBinary;
						break;
					case Column.DataTypeEnum.Boolean:
						fixedLength = true;
						type = ADOX.DataTypeEnum.adVarWChar;
						break;
					case Column.DataTypeEnum.DateTime:
						fixedLength = false;
						type = ADOX.DataTypeEnum.adDate;
						break;
					case Column.DataTypeEnum.Decimal:
						fixedLength = false;
						type = ADOX.DataTypeEnum.adDouble;
						break;
					case Column.DataTypeEnum.Double:
						fixedLength = false;
						type = ADOX.DataTypeEnum.adDouble;
						break;
					case Column.DataTypeEnum.Integer:
						fixedLength = false;
						type = ADOX.DataTypeEnum.adInteger;
						break;
					case Column.DataTypeEnum.String:
						type = fixedLength ? ADOX.DataTypeEnum.adVarWChar : ADOX.DataTypeEnum.adLongVarWChar;
						break;
					default:
						throw new System.Exception(RS.UNKNOWN_DATATYPE);
				}
			}
			else
			{
				switch (dataType)
				{
					case Column.DataTypeEnum.Blob:
						type = fixedLength ? ADOX.DataTypeEnum.adVarBinary : ADOX.DataTypeEnum.adLongVarBinary;
						break;
					case Column.DataTypeEnum.Boolean:
						type = ADOX.DataTypeEnum.adChar;
						break;
					case Column.DataTypeEnum.DateTime:
						type = ADOX.DataTypeEnum.adDBTimeStamp;
						break;
					case Column.DataTypeEnum.Decimal:
						type = ADOX.DataTypeEnum.adDecimal;
						break;
					case Column.DataTypeEnum.Double:
						type = ADOX.DataTypeEnum.adDouble;
						break;
					case Column.DataTypeEnum.Integer:
						type = ADOX.DataTypeEnum.adInteger;
						break;
					case Column.DataTypeEnum.String:
						type = fixedLength ? ADOX.DataTypeEnum.adVarChar : ADOX.DataTypeEnum.adLongVarChar;
						break;
					default:
						throw new System.Exception(RS.UNKNOWN_DATATYPE);
				}
			}

			return type;
		}

		/// <summary>
		/// Executes delete statement to check if general access to table.
		/// </summary>
		/// <returns>True if we are allowed to modify the table.</returns>
		public bool CanModify()
		{
			// The probe deletes rows where a non-nullable column is null, so it should match
			// nothing while still needing delete permission. SQLSTATE 42501 (insufficient
			// privilege) means no access. Any other error, or a table whose columns all allow
			// null, counts as modifiable.
			WantExceptions = true;
			try
			{
				WhereConditions whereConditions = null;
				for (int i = 0; i < this.Layout.Columns.Length; ++i)
				{
					if (!Layout.Columns[i].AllowsNull(Driver))
					{
						whereConditions = new WhereConditions(new WhereCondition(i, WhereCondition.CompareTypeEnum.Null));
						break;
					}
				}
				if (whereConditions != null)
				  Delete(whereConditions);
			}
			catch (XDbException e)
			{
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

		/// <summary>
		/// Inserts (appends) a new row into the table. The SQL INSERT command requires the name of all columns and the data to insert.
		/// </summary>
		/// <param name="columnValues">An array of ColumnValue. Used to construct the SQL INSERT command.</param>
		/// <returns>True if the method succeeds. False if the connection could not be found or an error occured while executing the SQL command.</returns>
		public bool Insert([NotNull] ColumnValue[] columnValues)
		{
			bool alreadyExists = false;
			string reason = string.Empty;
			int ident;

			return Insert(columnValues, ref alreadyExists, ref reason, false, out ident, null);
		}

		public bool Insert([NotNull] ColumnValue[] columnValues, bool returnIdentity, out int ident)
		{
			bool alreadyExists = false;
			string reason = string.Empty;

			return Insert(columnValues, ref alreadyExists, ref reason, returnIdentity, out ident, null);
		}

		public bool Insert([NotNull] ColumnValue[] columnValues, ref bool alreadyExists, ref string reason)
		{
			int ident;

			return Insert(columnValues, ref alreadyExists, ref reason, false, out ident, null);
		}

		public bool Insert([NotNull] ColumnValue[] columnValues, ref bool alreadyExists, ref string reason, bool returnIdentity, out int ident)
		{
			return Insert(columnValues, ref alreadyExists, ref reason, returnIdentity, out ident, null);
		}

		public bool Insert([NotNull] ColumnValue[] columnValues, [CanBeNull] XmlUpdate xmlUpdate)
		{
			bool alreadyExists = false;
			string reason = string.Empty;
			int ident;

			return Insert(columnValues, ref alreadyExists, ref reason, false, out ident, xmlUpdate);
		}

		public bool Insert([NotNull] ColumnValue[] columnValues, bool returnIdentity, out int ident, [CanBeNull] XmlUpdate xmlUpdate)
		{
			bool alreadyExists = false;
			string reason = string.Empty;

			return Insert(columnValues, ref alreadyExists, ref reason, returnIdentity, out ident, xmlUpdate);
		}

		public bool Insert([NotNull] ColumnValue[] columnValues, ref bool alreadyExists, ref string reason, [CanBeNull] XmlUpdate xmlUpdate)
		{
			int ident;

			return Insert(columnValues, ref alreadyExists, ref reason, false, out ident, xmlUpdate);
		}

		public bool Insert([NotNull] ColumnValue[] columnValues, ref bool alreadyExists, ref string reason, bool returnIdentity, out int ident, [CanBeNull] XmlUpdate xmlUpdate)
        {
            bool success = false;
            alreadyExists = false;
            reason = string.Empty;
			ident = -1;

			Database db = Database;
			Server server = Server;

			if (db == null || server == null)
			{
				reason = "Database or server is null";
				return false;
			}

			// The xmlUpdate argument is overwritten with null here, so the XML update block below
			// never runs.
			xmlUpdate = null;

			bool savedToBulk = false;

			using (XConnection conn = db.NewConnection())
			{
				using (XCommand cmd = server.CreateCommand(conn, ""))
				{
					try
					{
						// build the insert command
						string bulkInsertStatement = _bulkInsertStatement;
						// With a non-null _bulkInsertValues, SQLInsertStatement may only queue the
						// row and set savedToBulk. The statement prefix it returns is kept so that
						// BulkInsertEnd can reuse it.
						cmd.CommandText = SQLInsertStatement(columnValues, cmd.Parameters, _bulkInsertValues, ref bulkInsertStatement, out savedToBulk);
						_bulkInsertStatement = bulkInsertStatement;

						if (savedToBulk)
						{
							// A queued row reports success but touches neither the database, blob
							// storage nor the identity. Listeners are still notified through
							// EndInsert even though the row is not stored yet.
							success = true; // if true, nothing is added to database yet!!
						}
						else
						{
							server.OpenConnection(conn);
							// Exactly one affected row counts as success; any other count is
							// treated as failure without an exception.
							success = server.ExecuteNonQuery(cmd, false) == 1; // false in case we are inserting directly from one table into another

							// The identity is also fetched when blob storage is in use, because
							// InsertBlobStorage needs it, even if the caller did not ask for it.
							if (success && Layout.IdentityCol != -1 && (returnIdentity || HasBlobStoragePath))
							{
								string identityCommand = SQLSelectIdentity();
								if (string.IsNullOrEmpty(identityCommand))
								{
									reason = RS.COULD_NOT_DETERMINE_IDENTITY;
									return false;
								}
								
								cmd.CommandText = identityCommand;

								using (IDataReader identity = server.ExecuteReader(cmd, CommandBehavior.Default))
								{
									try
									{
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
						if (ex.SQLState == "23000") // integrity violation (duplicate primary key?
						{
							alreadyExists = true;
						}

						// notify user that error occurred
						reason = FormatException(ex);
					}
					finally
					{
						cmd.Parameters.Clear();
						server.CloseConnection(conn);
					}
				}
			}

			// Binary data is stored after the row has been inserted, so that the identity is known if it exists. It is skipped when the row is
			// only saved for a bulk insert later.
			// 
			if (success && !savedToBulk && !InsertBlobStorage(columnValues, ident, out reason))
			{
				success = false;
			}
			
			// Notifies all views and forms that something has changed
			// Also add changes to the XML update file. 
			// (Together with the where condition created to select same row,
			// this can later be used together with an update statement to the
			// table).
			if (success)
			{
				if (xmlUpdate != null)
				{
					CreateXmlUpdateForInsert(xmlUpdate, columnValues);
				}

				EndInsert();
			}
            
			return success;
        }

		public void BulkInsertBegin()
		{
			Server.DriverEnum driver = Driver;

			if (driver == Server.DriverEnum.DB2)
			{
				_bulkInsertValues = new List<string>();
			}

			_bulkInsertStatement = null;
		}

		public bool BulkInsertEnd(bool commit, IDynamicProgress prog, out string reason)
		{
			// A null list means BulkInsertBegin did not set up buffering for this driver (only DB2
			// gets a list). In that case rows were inserted directly, so there is nothing to
			// flush.
			if (_bulkInsertValues == null)
			{
				reason = null;
				return true;
			}

			if (_bulkInsertValues.Count == 0)
			{
				_bulkInsertValues = null;
				reason = null;
				return true;
			}

			// The progress total is the number of queued rows. It is ended in the finally block on
			// every exit path.
			ProgressHelpers.Begin(prog, RS.CDB_UPDATE_REC, _bulkInsertValues.Count);
			try
			{
				if (_bulkInsertStatement == null)
				{
					reason = "No 'insert into' string has been provided.";
					return false;
				}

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

				Server.DriverEnum driver = Driver;
				if (driver == Server.DriverEnum.DB2)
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
									// Rows are sent in chunks of roughly 25000 characters of SQL
									// per statement. A single value longer than that still goes
									// out on its own, because the check only runs before
									// appending. When the very first value already exceeds the
									// limit, the flush runs with savedRows at 0, so the statement
									// is just the insert prefix.
									if (resultLen + insertion.Length > 25000) // insert in chunks for performance
									{
										cmd.CommandText = result.ToString().TrimEnd(',');
										// Each chunk must report exactly as many affected rows as
										// values it carried; any mismatch aborts the remaining
										// chunks. Chunks already executed are not undone here.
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
									// The comma is left off only after the very last value
									// overall. A chunk flushed in the middle therefore ends with a
									// comma, which the TrimEnd calls strip before execution.
									if (i < _bulkInsertValues.Count - 1)
									{
										result.Append(",");
										resultLen += 1;
									}

									++savedRows;
									ProgressHelpers.SetValue(prog, i + 1);
								}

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

				reason = "Have not implemented Bulk Insert for specified driver";
                return false;
			}
			finally
			{
				ProgressHelpers.End(prog);
				// The pending values are always discarded here, whether the bulk insert succeeded,
				// failed, was cancelled or was called with commit false. A later call sees null
				// and returns true without doing anything.
				_bulkInsertValues = null;
			}
		}
		
		/// <summary>
        /// Updates column values for all rows in the table that meet the specified criterion. Only one update can be done at a time.
        /// </summary>
        /// <param name="columnValues">An array of ColumnValue. Used to construct the SQL UPDATE command.</param>
        /// <param name="whereConditions">An instance of WhereConditions. Used to construct the SQL WHERE clause.</param>
        /// <returns>The number of rows affected.</returns>
		public int Update([NotNull] ColumnValue[] columnValues, WhereConditions whereConditions)
		{
			return Update(columnValues, whereConditions, (XmlUpdate) null);
		}
        
		/// <summary>
        /// Updates column values for all rows in the table that meet the specified criterion. Only one update can be done at a time.
        /// </summary>
        /// <param name="columnValues">An array of ColumnValue. Used to construct the SQL UPDATE command.</param>
        /// <param name="whereConditions">An instance of WhereConditions. Used to construct the SQL WHERE clause.</param>
		/// <param name="xmlUpdate">If not null, keeps track of changes so that this change as an XML change can be send to remote clients, who can then
		/// do the update themselves instead of sending the sql statement.</param>
        /// <returns>The number of rows affected.</returns>
        public int Update([NotNull] ColumnValue[] columnValues, WhereConditions whereConditions, [CanBeNull] XmlUpdate xmlUpdate)
        {
			Database db = Database;
			Server server = Server;

			if (db == null || server == null)
				return -1;

			// xmlUpdate is set to null before the pre-operation snapshot, so no XML change is
			// recorded by this method.
			xmlUpdate = null;

			// The rows are read before the update so that blob storage can be matched to the
			// affected rows afterwards. The result may be null.
			DataSet ds = GetDataSetBeforeOperation(whereConditions, xmlUpdate, columnValues); // can be null

			int rowsAffected;

			using (XConnection conn = db.NewConnection())
			{
				using (XCommand cmd = server.CreateCommand(conn, ""))
				{
					try
					{
						server.OpenConnection(conn);

						// create the command text to execute
						string commandText = SQLUpdateStatement(columnValues, cmd.Parameters);
						string whereText = SQLWhereClause(whereConditions, cmd.Parameters, null);
						cmd.CommandText = commandText + whereText;
						
						// execute the command and store the number of rows affected
						rowsAffected = server.ExecuteNonQuery(cmd, ConvertingEmptyStrings);
					}
					catch (XDbException)
					{
                        rowsAffected = -1;
                    }
					finally
					{
						cmd.Parameters.Clear();
						server.CloseConnection(conn);
					}
				}
			}

			string reason;
			// Blob storage is synced only after the SQL update has changed at least one row. If
			// that sync fails, the whole call reports -1 even though the rows were already
			// updated.
			if (rowsAffected > 0 && !UpdateBlobStorage(ds, columnValues, out reason))
			{
				{ rowsAffected = -1; }
			}

			// Notifies all views and forms that something has changed
			// Also add changes to the XML update file. (Together with the
			// where condition created to select same row, this can later be
			// used together with an update statement to the table).
			if (rowsAffected > 0)
			{
				if (xmlUpdate != null && ds != null)
				{
					CreateXmlUpdateForUpdate(xmlUpdate, ds, columnValues);
				}

				EndUpdate();
            }
            
			return rowsAffected;
		}
        
		/// <summary>
		/// Deletes all rows in the table that meet the specified criterion. Only one delete can be done at a time.
		/// </summary>
		/// <param name="whereConditions">An instance of WhereConditions. Used to construct the SQL WHERE clause.</param>
		/// <returns>The number of rows affected.</returns>
		public int Delete(WhereConditions whereConditions)
		{
			return Delete(whereConditions, null);
		}

		/// <summary>
		/// Deletes all rows in the table that meet the specified criterion. Only one delete can be done at a time.
		/// </summary>
		/// <param name="whereConditions">An instance of WhereConditions. Used to construct the SQL WHERE clause.</param>
		/// <param name="xmlUpdate">If not null, keeps track of changes so that this change as an XML change can be send to remote clients, who can then
		/// do the update themselves instead of sending the sql statement.</param>
		/// <returns>The number of rows affected.</returns>
		public int Delete(WhereConditions whereConditions, [CanBeNull] XmlUpdate xmlUpdate)
		{
			Database db = Database;
			Server server = Server;

			if (db == null || server == null)
				return -1;

			// As in Update, xmlUpdate is cleared, so CreateXmlUpdateForDelete is never reached.
			xmlUpdate = null;

			DataSet ds = GetDataSetBeforeOperation(whereConditions, xmlUpdate, null); // can be null
			int rowsAffected = -1;

			using (XConnection conn = db.NewConnection())
			{
				using (XCommand cmd = server.CreateCommand(conn, ""))
				{
					try
					{
						string reason;
						// Stored blobs are removed before the rows themselves. If the SQL delete
						// then fails, those blobs are already gone.
						if (!DeleteBlobStorage(whereConditions, true, ds, out reason))
						{
							return -1;
						}

						server.OpenConnection(conn);

						// create the command text to execute
						string commandText = SQLDeleteStatement();
						string whereText = SQLWhereClause(whereConditions, cmd.Parameters, null);
						cmd.CommandText = commandText + whereText;

						// execute the command and store the number of rows affected
						rowsAffected = server.ExecuteNonQuery(cmd, false);
					}
					catch (Exception) // unknown what can be thrown here
					{
						// Exceptions are swallowed, returning -1, unless WantExceptions is set.
						// CanModify relies on that flag to see permission errors.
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

			// Notifies all views and forms that something has changed
			// Also add changes to the XML update file. (Together with the
			// where condition created to select same row, this can later be
			// used together with an update statement to the table).
			if (rowsAffected > 0)
			{
				if (xmlUpdate != null && ds != null)
				{
					CreateXmlUpdateForDelete(xmlUpdate, ds);
				}

				EndDelete();
			}

			return rowsAffected;
		}
	}
}
