using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;

namespace Core.Db.Database
{
	/// <summary>
	/// A single database table and all its properties
	/// </summary>
	public abstract partial class Table : ITable
	{
		#region Async methods

		protected void AddOrUpdateAsync(bool? exists, ITableKey key, ITableData data, Action<bool> onComplete)
		{
			bool result = this.AddOrUpdate(exists, key, data);
			SysAction.RunAction(onComplete, result);
		}

		protected void DeleteAsync(ITableFilter filter, Action<bool> onComplete)
		{
			bool result = this.Delete(filter);
			SysAction.RunAction(onComplete, result);
		}

		protected void DeleteListAsync<K>(List<K> keys, Action<List<K>> onComplete)
			where K : ITableKey
		{
			var deletedKeys = new List<K>();
			foreach (K key in keys)
			{
				// A key is reported as deleted only when its own delete succeeded. Failures are
				// left out and do not stop the rest of the keys.
				if (this.Delete(key.ToFilter()))
				{
					deletedKeys.Add(key);
				}
			}

			SysAction.RunAction(onComplete, deletedKeys);
		}

		private bool GetBestMatchRow<K>(
			IInstanceOrXidFilter filter,
			int[] columns,
			out DataRow matchingRow)
			where K : class, IInstanceXidKey
		{
			// A failed query, a null row collection and an empty result all come back as "no
			// match" with a null row, so later code can index rows safely.
			if (!this.GetDataRows(columns, this.GetWhereConditions(filter), null, out DataRowCollection rows) ||
				rows == null || rows.Count == 0)
			{
				matchingRow = null;
				return false;
			}

			var matchesOnlyXid = new List<DataRow>();
			var rowsWithNoXid = new List<DataRow>();
			foreach (DataRow row in rows)
			{
				// A fresh key is filled for each row so that Xid and Instance are read through the
				// table's own column mapping.
				K tempKey = this.NewKey() as K;
				this.FillKeyFromRow(tempKey, row);
				// Ranking rule: a row matching both Xid and Instance wins right away, then the
				// first row matching only the Xid, then the first row at all.
				if (tempKey.Xid == filter.Xid)
				{
					if (tempKey.Instance == filter.Instance)
					{
						matchingRow = row;
						return true;
					}
					matchesOnlyXid.Add(row);
				}
				else
				{
					rowsWithNoXid.Add(row);
				}
			}

			if (matchesOnlyXid.Count > 0)
			{
				matchingRow = matchesOnlyXid[0];
				return true;
			}

			// Reached only when no row matched the Xid, so any row from the filtered query counts
			// as a match. The first row is taken, so the result depends on the order the query
			// returns rows in.
			matchingRow = rowsWithNoXid[0];
			return true;
		}

		protected bool BestMatchExists<K>(
			IInstanceOrXidFilter filter,
			out K key)
			where K : class, IInstanceXidKey
		{
			if (!this.GetBestMatchRow<K>(filter, this.GetKeyColumns(), out DataRow matchingRow))
			{
				key = default(K);
				return false;
			}

			key = this.NewKey() as K;
			this.FillKeyFromRow(key, matchingRow);
			return true;
		}

		protected bool GetBestMatch<K, D>(
			IInstanceOrXidFilter filter,
			out D data)
			where K : class, IInstanceXidKey
			where D : class, ITableData
		{
			if (!this.GetBestMatchRow<K>(filter, this.GetDataColumns(), out DataRow matchingRow))
			{
				data = default(D);
				return false;
			}

			data = this.NewData() as D;
			this.FillDataFromRow(data, matchingRow);
			return true;
		}

		protected bool GetListOfBestMatches<K, D>(
			IInstanceOrXidFilter filter,
			out List<D> list)
			where K : class, IInstanceXidKey
			where D : class, ITableData
		{
			list = new List<D>();
			int errors = 0;
			// Each unique filter is resolved on its own, so the list has at most one entry per
			// unique filter, in the order the filters are returned.
			foreach (IInstanceOrXidFilter uniqueFilter in filter.GetUniqueFilters())
			{
				if (!this.GetBestMatch<K, D>(uniqueFilter, out D temp))
				{
					errors++;
				}
				else
				{
					list.Add(temp);
				}
			}

			// True only when every unique filter found a row. The list still holds the matches
			// that did succeed, so a caller gets partial results along with false.
			return errors == 0;
		}

		protected void BestMatchExistsAsync<K>(
			IInstanceOrXidFilter filter,
			Action<bool, K> onComplete)
			where K : class, IInstanceXidKey
		{
			// Without a callback nothing can receive the result, so the lookup is skipped.
			if (onComplete == null)
			{
				return;
			}

			bool result = this.BestMatchExists<K>(filter, out K key);
			SysAction.RunAction(onComplete, result, key);
		}

		protected void GetBestMatchAsync<K, D>(
			IInstanceOrXidFilter filter,
			Action<bool, D> onComplete)
			where K : class, IInstanceXidKey
			where D : class, ITableData
		{
			if (onComplete == null)
			{
				return;
			}

			bool result = this.GetBestMatch<K, D>(filter, out D data);
			SysAction.RunAction(onComplete, result, data);
		}

		protected void GetListOfBestMatchesAsync<K, D>(
			IInstanceOrXidFilter filter,
			Action<bool, List<D>> onComplete)
			where K : class, IInstanceXidKey
			where D : class, ITableData
		{
			if (onComplete == null)
			{
				return;
			}

			bool result = this.GetListOfBestMatches<K, D>(filter, out List<D> list);
			SysAction.RunAction(onComplete, result, list);
		}

		#endregion Async methods

		#region Blob storage info

		/// <summary>
		/// Delete all blob storage associated with this table.  This assumes we are about to deleting 
		/// all the records in the table.
		/// </summary>
		private bool DeleteBlobsForTable()
		{
			if (!this.HasBlobStoragePath)
			{
				return true;
			}
			// Blob records are grouped under the table's simple name, so this single-item list
			// selects every blob belonging to this table.
			var versions = new List<string> { this.GetName(NameStyleEnum.Database) };
			List<BlobFileRecord> records = BlobFiles.GetRecs(false, versions, true);
			if (records != null)
			{
				foreach (BlobFileRecord rec in records)
				{
					// Each file is removed before the records. A failed file delete is ignored,
					// and only the outcome of the record delete is returned.
					string pathName = System.IO.Path.Combine(rec.Directory, rec.File);
					DBFileSysDelete(pathName, out string _);
				}
			}

			return BlobFiles.Delete(false, versions, true);
		}

		#endregion Blob storage info

		#region Table creation methods

		/// <summary>
		/// Create this table in the given database.  This class assumes that the caller
		/// has checked beforehand whether this table should be created on this database.
		/// It will check, however, whether this table exists in this database and, if so,
		/// make sure it is laid out correctly.  If it is laid out incorrectly, the method
		/// will drop the table and recreate it.  Typically, if the table already exists then
		/// it is perfectly fine and no change will be made.
		/// </summary>
		/// <param name="alreadyExists">
		/// Whether the table already exists in the database
		/// </param>
		private bool CreateTable(out bool alreadyExists)
		{
			// When only generating SQL, the table is treated as missing, so the create path always
			// runs and emits its statement.
			alreadyExists = !ServerCommunicate.GenerateSQLOnly && this.Exists();
			bool success;
			if (alreadyExists)
			{
				// An existing table is checked and repaired in place. Indexes are checked only
				// after the layout check passes.
				success = this.CheckLayout();
				if (success)
				{
					string reason = string.Empty;
					success = this.CheckIndexes(out bool _, ref reason);
				}
				return success;
			}

			bool connectionError = false;
			// A driver with no server style has no connection to create the table on, so creation
			// fails.
			if (Settings.DriverStyle(this.Driver) == ServerStyle.Container)
			{
				connectionError = true;
			}

			if (connectionError)
			{
				success = false;
			}
			else
			{
				success = this.CreateTable_SQL();
			}

			if (success)
			{
				// The surrogate key is added only once the create statement has succeeded. The
				// method returns early for offline drivers and for tables that already have an
				// identity column.
				success = this.AddSurrogatePrimaryKeyIfNeeded(out string _);
			}

			// The cached list of existing tables is updated so that a later existence check sees
			// the new table. Names are stored in lower case in the compare style.
			if (success && _existingTables != null)
			{
				_existingTables.Add(this.GetName(NameStyleEnum.Database).ToLower());
			}

			return success;
		}

		/// <summary>
		/// Get the primary key constraint name for the index that represents
		/// the primary key.
		/// </summary>
		/// <returns>The primary key constraint name</returns>
		[CanBeNull]
		private string GetPrimaryKeyConstraintName()
		{
			Index index = this.Layout.PrimaryIndex;
			return index == null
				? null
				: this.IndexName(index);
		}

		[CanBeNull]
		private string GetPrimaryKeyClause(bool uniqueOnly)
		{
			// For example, uniqueOnly true gives "unique (col1,col2)" and false gives "primary key
			// (col1,col2)", built from the primary index columns.
			return string.Format(
				"{0} ({1})",
				uniqueOnly ? "unique" : "primary key",
				this.SQLColumnList(this.Layout.PrimaryIndexColumns(), null, false));
		}

		/// <summary>
		/// Get the primary key for this table, if any, returning the string to be used by a
		/// 'create table' statement.
		/// </summary>
		/// <returns>The primary key constraint</returns>
		[CanBeNull]
		private string GetPrimaryKeyConstraint(bool uniqueOnly = false)
		{
			string constraintName = this.GetPrimaryKeyConstraintName();
			// With no primary index there is no constraint name, so null is returned and no
			// constraint clause can be produced.
			return constraintName == null
				? null
				: string.Format("constraint {0} {1}", constraintName, this.GetPrimaryKeyClause(uniqueOnly));
		}

		/// <summary>
		/// Determine whether we need to add a primary key constraint when creating a table.
		/// </summary>
		/// <returns>Whether we need a primary key constraint</returns>
		private bool NeedToAddPrimaryKeyConstraint()
		{
			if (this.Layout.PrimaryIndex != null)
			{
				switch (this.Driver)
				{
					// We always check for identity in ksql because that is what we put in
					// the column attributes that we use when creating sqlite tables.  But
					// for all other DBs (in server code) we generally embed the identity 
					// in the create sql and it doesn't show up in the Column attributes.
					case DriverEnum.SQLite:
						{
							// On KSql, an identity column on the table already acts as the key, so
							// the constraint is added only when the table has no identity column.
							bool hasIdentityColumn = this.Layout.Columns.Any(column => column.Identity);
							if (!hasIdentityColumn)
							{
								return true;
							}
							break;
						}
					case DriverEnum.PostgreSQL:
						// PostgreSQL always gets an explicit constraint when a primary index
						// exists. All other drivers get none in the create statement.
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Create the table in this database.  This method assumes the table does not already exist
		/// and the caller has checked that this table should be created in this database.
		/// It will use a generated command to create the table based upon this class's member variables.
		/// </summary>
		/// <returns>
		/// Whether the table was successfully created in this database.
		/// </returns>
		private bool CreateTable_SQL()
		{
			bool success = false;
			var create = new StringBuilder(256);
			create.AppendFormat("create table {0} (", this.FullName);
			Column[] columns = this.Layout.Columns;
			int target = columns.Length;
			for (int i = 0; i < target; i++)
			{
				Column col = columns[i];
				// A null column means the statement cannot be built, so the method gives up before
				// touching the database.
				if (col == null)
				{
					return false;
				}

				create.Append(this.SQLColumnCreateClause(col, false));
				// Commas go between column clauses only. The constraint clause adds its own
				// leading comma.
				if (i != target - 1)
				{
					create.Append(",");
				}
			}

			if (this.NeedToAddPrimaryKeyConstraint())
			{
				create.AppendFormat(", {0}", this.GetPrimaryKeyConstraint());
			}

			create.Append(")");
			try
			{
				Database database = this.Database;
				if (database == null)
				{
					return false;
				}

				database.ExecuteNonQuery(create.ToString(), true);
				success = true;
			}
			catch (XDbException)
			{
				// The table could not be created for some reason.  The ExecuteNonQuery should
				// have logged this; otherwise, there would probably be infinite recursion!
			}

			return success;
		}

		/// <summary>
		/// Drop the sequence associated with a column.
		/// </summary>
		/// <param name="column">The column associated with the sequence</param>
		/// <returns>Whether the sequence was dropped successfully (or is nonexistent)</returns>
		private bool DropSequence(Column column)
		{
			if (column == null)
			{
				return false;
			}

			Database database = this.Database;
			if (database == null)
			{
				return false;
			}

			bool success = true;
			try
			{
				database.ExecuteNonQuery("drop sequence " + this.SQLSequenceName(column), true);
			}
			catch (XDbException x)
			{
				const string tableOrViewDoesNotExist = "42S02";
				// A missing sequence counts as already dropped. Any other database error is
				// reported as a failure.
				success = x.SQLState == tableOrViewDoesNotExist;
			}

			return success;
		}

		/// <summary>
		/// Check that all indexes on this table are correct.
		/// </summary>
		/// <param name="madeChanges">Whether this method made any corrections</param>
		/// <param name="reason">The failure reason if any corrections could not be made</param>
		/// <returns>Whether the indexes are okay or could be fixed</returns>
		private bool CheckIndexes(out bool madeChanges, [NotNull] ref string reason)
		{
			madeChanges = false;
			bool success = true;
			foreach (Index index in this.Layout.Indexes)
			{
				if (index == null)
				{
					continue;
				}

				// Each index gets a fresh reason, and every failure is appended on a new line, so
				// one bad index does not hide the others.
				string tempReason = string.Empty;
				// madeChanges is overwritten on each pass, so after the loop it reflects only the
				// last index checked.
				if (!this.CheckIndex(index, out madeChanges, ref tempReason))
				{
					reason = string.Format("{0}\n{1}", reason, tempReason);
					success = false;
				}
			}

			return success;
		}

		/// <summary>
		/// Check the given index to verify that the columns that make it up are laid
		/// out correctly.
		/// </summary>
		/// <param name="index">The index to check</param>
		/// <param name="madeChange">
		/// Whether the check made any changes (i.e., a drop and create of the index)
		/// </param>
		/// <param name="reason">
		/// The reason if the index was not (and could not be) successfully checked
		/// </param>
		/// <returns>Whether the index checks out or could be fixed</returns>
		private bool CheckIndex(
			[NotNull] Index index,
			out bool madeChange,
			[NotNull] ref string reason)
		{
			madeChange = false;
			// This code does not allow TS queries, so don't run it.
			if (BuildType.Product == Core.Data.BuildProductEnum.TS)
			{
				return true;
			}

			bool dropAndRecreate = false;
			List<string> columnNames;
			switch (this.Driver)
			{
				case DriverEnum.SQLServer:
					{
						string command = string.Format(
							"select syscolumns.name from syscolumns " +
							"join sysindexkeys on sysindexkeys.id = syscolumns.id " +
							"and sysindexkeys.colid = syscolumns.colid " +
							"where sysindexkeys.id = object_id('{0}') " +
							"and sysindexkeys.indid in " +
							"(select sysindexes.indid from sysindexes where id = object_id('{0}') " +
							"and impid = 0 and name = '{1}') order by sysindexkeys.keyno",
							this.FullName,
							this.IndexName(index));
						columnNames = this.ExecuteSingleColumnCommand(command, out reason);
						break;
					}
				case DriverEnum.SQLite:
					{
						// SQLite keeps no named index for the primary key, so its columns are read
						// from table_info. A nonzero "pk" value gives the column's position in the
						// key.
						if (index == this.Layout.PrimaryIndex)
						{
							string tableName = this.GetName(NameStyleEnum.Database);
							string command = string.Format("pragma table_info('{0}')", tableName);
							var dataSet = new DataSet();
							if (!this.FillDataSet(dataSet, tableName, null, command))
							{
								reason = RS.COULD_NOT_DETERMINE_COLUMNS_FOR_INDEX(
									this.GetName(NameStyleEnum.Display),
									this.IndexName(index) ?? "<null>");
								return false;
							}

							var pkColumns = new Dictionary<int, string>();
							foreach (DataRow row in dataSet.Tables[tableName].Rows)
							{
								int indexColumn = Core.Interface.IDatabase.IDbUtils.ColumnAsInteger(row, "pk");
								if (indexColumn != 0)
								{
									pkColumns[indexColumn] = Core.Interface.IDatabase.IDbUtils.ColumnAsString(row, "name");
								}
							}

							// The key columns are read back sorted by their "pk" position.
							columnNames = pkColumns.OrderBy(p => p.Key).Select(p => p.Value).ToList();
						}
						else
						{
							string command = string.Format(
								"select sql from sqlite_master where type = 'index' and name = '{0}' and tbl_name = '{1}'",
								this.IndexName(index),
								this.GetName(NameStyleEnum.Database));
							List<string> temp = this.ExecuteSingleColumnCommand(command, out reason);
							string createSql = temp == null || temp.Count == 0
								? null
								: temp[0];
							// When no index SQL is found, the list is empty. The count check below
							// then triggers a drop and recreate.
							columnNames = createSql == null
								? new List<string>()
								: GetColumnNamesFromCreateSql(createSql);
						}
						break;
					}
				case DriverEnum.DB2:
					{
						string indexName = this.IndexName(index);
						if (index.Primary)
						{
							// An implicit index is only generated when creating a primary index,
							// and it is uppercase.
							indexName = indexName.ToUpper();
						}
						string tableOwner = _tableOwner;
						Server.GetFieldDelimiters(this.Driver, out string left, out string _);
						if (left.Length == 0)
						{
							// When delimiters are not used, DB2 is case sensitive with our
							// stored procedures and tables names, which generally have a
							// mix of lower and upper case letters.
							tableOwner = tableOwner.ToUpper();
							indexName = indexName.ToUpper();
						}

						string command = string.Format(
							"select colname from sysibm.sysindexcoluse where indschema = '{0}' and indname = '{1}' order by colseq",
							tableOwner,
							indexName);
						columnNames = this.ExecuteSingleColumnCommand(command, out reason);
						break;
					}
				case DriverEnum.Oracle:
					{
						// Without a configured owner, the owner is looked up through a synonym so
						// that indexes under another schema are found.
						string tableOwner = string.IsNullOrEmpty(_tableOwner)
							? this.GetOracleTableOwner()
							: _tableOwner;
						string command;
						string synonym = "";
						if (!string.IsNullOrEmpty(tableOwner))
						{
							synonym = string.Format(" and table_owner = '{0}'", tableOwner);
						}

						command = string.Format("select column_name from all_ind_columns where index_name = '{0}'{1} order by column_position",
							this.IndexName(index), synonym);
						columnNames = this.ExecuteSingleColumnCommand(command, out reason);
						break;
					}
				case DriverEnum.PostgreSQL:
					{
						string command = string.Format(
							"select a.attname from " +
							"pg_class t, pg_class i, pg_index ix, pg_attribute a " +
							"where t.oid = ix.indrelid " +
							"and i.oid = ix.indexrelid " +
							"and a.attrelid = t.oid " +
							"and a.attnum = ANY(ix.indkey) " +
							"and t.relkind = 'r' " +
							"and t.relname = '{0}' " +
							"and i.relname = '{1}' " +
							"order by a.attnum",
							this._simpleName, this.IndexName(index));

						columnNames = this.ExecuteSingleColumnCommand(command, out reason);
					}
					break;
				// Drivers not listed here skip the check and count it as passed.
				default:
					DBLogFile.Log(RS.ONLY_SQL_SERVER_WILL_TEST_INDEX_LAYOUTS);
					return true;
			}

			if (columnNames == null)
			{
				reason = RS.COULD_NOT_DETERMINE_COLUMNS_FOR_INDEX(
					this.GetName(NameStyleEnum.Display),
					this.IndexName(index) ?? "<null>");
				return false;
			}

			// A different number of columns, or any column differing by name at the same position
			// (case ignored), means the index is rebuilt.
			if (columnNames.Count != index.Columns.Length)
			{
				dropAndRecreate = true;
			}
			else
			{
				for (int i = 0; i < columnNames.Count; i++)
				{
					const bool ignoreCase = true;
					if (string.Compare(index.Columns[i].GetName(NameStyleEnum.Database),
									   columnNames[i],
									   ignoreCase) != 0)
					{
						dropAndRecreate = true;
					}
				}
			}

			if (dropAndRecreate)
			{
				if (!this.DropIndex(index))
				{
					reason = RS.COULD_NOT_DROP_INDEX;
					return false;
				}

				// The change is recorded as soon as the drop succeeds, so if the recreate fails
				// the caller still learns that the index was removed.
				madeChange = true;
				if (!this.CreateIndex(index))
				{
					reason = RS.COULD_NOT_CREATE_INDEX;
					return false;
				}
			}

			return true;
		}

		private string GetOracleTableOwner()
		{
			string command = string.Format(
				"select table_owner from all_synonyms where owner = '{0}' and synonym_name = '{1}' and table_name = '{1}'",
				this.ObjectCase(this.Database.Server.User), this.ObjectCase(this.GetName(NameStyleEnum.Database)));
			List<string> v = this.ExecuteSingleColumnCommand(command, out string _);
			// When no synonym row is found, this falls back to the configured owner, which may
			// itself be empty.
			return v == null || v.Count == 0 ? this._tableOwner : v[0];
		}

		/// <summary>
		/// Parse a database-specific "create" statement and extract the column names
		/// from its column list in order.  The sqlite driver uses this method to read
		/// the columns of an index.
		/// </summary>
		/// <param name="createSql">
		/// The database-specific sql used to create an index
		/// </param>
		/// <returns>The list of columns in the order they are used by the index</returns>
		[CanBeNull]
		private static List<string> GetColumnNamesFromCreateSql([NotNull] string createSql)
		{
			// Only the first parenthesised list is read. For "create index ix on t ([a], [b])" the
			// result is ["a", "b"].
			int index = createSql.IndexOf('(');
			if (index == -1)
			{
				return null;
			}

			index++;
			int end = createSql.IndexOf(')', index);
			if (end == -1)
			{
				return null;
			}

			string[] columnsCreateSql = createSql.Substring(index, end - index).Split(
				new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

			var list = new List<string>();
			foreach (string columnSql in columnsCreateSql)
			{
				// Every column must be written in square brackets. One unbracketed entry makes the
				// whole result null.
				index = columnSql.IndexOf('[');
				if (index == -1)
				{
					return null;
				}

				index++;
				end = columnSql.IndexOf(']', index);
				if (end == -1)
				{
					return null;
				}

				list.Add(columnSql.Substring(index, end - index));
			}

			return list;
		}

		/// <summary>
		/// Execute a SQL command in this database expecting a single column return value
		/// (with 0 or more rows).
		/// </summary>
		/// <param name="sqlCommand">The SQL command to execute</param>
		/// <param name="reason">The reason for a query error</param>
		/// <returns>A list of values from the single column</returns>
		[CanBeNull]
		private List<string> ExecuteSingleColumnCommand([NotNull] string sqlCommand, [CanBeNull] out string reason)
		{
			Database database = this.Database;
			Server server = this.Server;
			if (database == null ||
				server == null)
			{
				reason = "Database or server is null";
				return null;
			}

			var data = new List<string>();
			using (XConnection connection = database.NewConnection())
			{
				using (XCommand xCommand = server.CreateCommand(connection, sqlCommand))
				{
					try
					{
						server.OpenConnection(connection);
						using (IDataReader reader = xCommand.Command.ExecuteReader())
						{
							if (reader == null)
							{
								reason = "Reader is null";
								return null;
							}

							try
							{
								while (reader.Read())
								{
									// A database null becomes an empty string, so the list always
									// has one entry per row.
									data.Add(reader.IsDBNull(0) ? "" : reader.GetString(0));
								}
							}
							finally
							{
								reader.Close();
							}
						}
					}
					catch (Exception x)
					{
						// Any failure while opening, executing or reading returns null with the
						// message as the reason. The connection is still closed in finally.
						reason = x.Message;
						return null;
					}
					finally
					{
						server.CloseConnection(connection);
					}
				}
			}

			reason = null;
			return data;
		}

		/// <summary>
		/// Create the sequence for the primary key column.
		/// </summary>
		/// <returns>Whether the sequence was successfully created</returns>
		private bool CreateSequence()
		{
			// The column comes from the identity index, which must be valid for the layout.
			return this.CreateSequence(this.Layout.Columns[this.Layout.IdentityCol], out string _);
		}

		/// <summary>
		/// Create the sequence for the given column.
		/// </summary>
		/// <param name="column">The column to associate with the sequence</param>
		/// <param name="reason">
		/// The reason if the sequence could not be created
		/// </param>
		/// <returns>Whether the sequence was successfully created</returns>
		private bool CreateSequence([CanBeNull] Column column, [CanBeNull] out string reason)
		{
			if (column == null)
			{
				reason = "column is null";
				return false;
			}

			Database database = this.Database;
			if (database == null)
			{
				reason = "database is null";
				return false;
			}

			try
			{
				database.ExecuteNonQuery(this.SQLCreateSequence(column), true);
			}
			catch (XDbException dbException)
			{
				// An existing sequence or trigger is accepted, so this can be run again on a
				// partly set-up table.
				const string relationAlreadyExist = "42S11";
				if (dbException.SQLState != relationAlreadyExist)
				{
					reason = "Could not create sequence.  Exception: '" + dbException.Message + "'";
					return false;
				}
			}

			try
			{
				database.ExecuteNonQuery(this.SQLCreateSequenceTrigger(column), true);
			}
			catch (XDbException dbException)
			{
				const string relationAlreadyExist = "42S11";
				if (dbException.SQLState != relationAlreadyExist)
				{
					reason = "Could not create trigger.  Exception: '" + dbException.Message + "'";
					return false;
				}
			}

			reason = null;
			return true;
		}

		/// <summary>
		/// Whether a unique constraint should be used on SIDs instead of a primary key constraint.
		/// </summary>
		/// <returns>Whether to use a unique constraint instead of primary key constraint</returns>
		private bool UseUniqueConstraintInsteadOfPrimaryKeyConstraint()
		{
			return this.Driver.IsOnline();
		}

		/// <summary>
		/// Drop the primary key constraint associated with this table, if any.
		/// </summary>
		/// <returns>Whether the primary key constraint was successfully dropped</returns>
		private bool DropPrimaryKeyConstraint(out string reason)
		{
			return this.DropConstraint(this.GetPrimaryKeyConstraintName(), out reason);
		}

		private bool DropConstraint(string name, out string reason)
		{
			// A table without a primary index has no constraint name, so there is nothing to drop.
			if (string.IsNullOrEmpty(name))
			{
				reason = null;
				return true;
			}

			string dropConstraint = "alter table " + this.FullName + " drop constraint " + name;
			try
			{
				Database database = this.Database;
				if (database == null)
				{
					reason = "database is null";
					return false;
				}

				database.ExecuteNonQuery(dropConstraint, true);
			}
			catch (XDbException dbException)
			{
				// A missing constraint is treated as success, so dropping can be repeated safely.
				const string dependentsOnOtherObject = "42S12";
				const string postgresMissingObject = "42704";
				if (dbException.SQLState == dependentsOnOtherObject ||
					dbException.SQLState == postgresMissingObject)
				{
					// These errors just mean there were no primary key constraints
					// to drop.  This is okay; it just means we don't have to do
					// anything.
					reason = null;
					return true;
				}
				// Print out all other errors
				reason = dbException.Message;
				return false;
			}
			catch(Exception ex)
			{
				reason = ex.Message;
				return false;
			}

			reason = null;
			return true;
		}

		private bool AddPrimaryKeyConstraint(bool uniqueOnly, out string reason)
		{
			if (this.Layout.PrimaryIndex == null)
			{
				reason = null;
				return true;
			}

			string pkConstraint = this.GetPrimaryKeyConstraint(uniqueOnly);
			if (pkConstraint == null)
			{
				reason = "Could not get primary key constraint clause";
				return false;
			}
			return this.AddConstraint(pkConstraint, out reason);
		}

		private bool AddConstraint(string constraintClause, out string reason)
		{
			string addConstraint = "alter table " + this.FullName + " add " + constraintClause;
			try
			{
				Database database = this.Database;
				if (database == null)
				{
					reason = "database is null";
					return false;
				}

				database.ExecuteNonQuery(addConstraint, true);
			}
			catch (XDbException dbException)
			{
				// These codes mean the constraint already exists, so adding can be repeated.
				const string cannotAddIndexOnExistingTable = "42S11";
				const string duplicateObject = "42889";
				const string functionCannotCreateUniqueIndexOnExistingIndex = "2261";
				if (dbException.SQLState == cannotAddIndexOnExistingTable ||
					dbException.SQLState == duplicateObject ||
					dbException.SQLState == functionCannotCreateUniqueIndexOnExistingIndex)
				{
					// These errors just mean the constraint already exists.
					// This is okay; it just means we don't have to do anything.
					reason = null;
					return true;
				}
				// Print out all other errors
				reason = dbException.Message;
				return false;
			}
			catch(Exception ex)
			{
				reason = ex.Message;
				return false;
			}

			reason = null;
			return true;
		}

		public bool ChangeOldPrimaryKeyConstraintToUniqueConstraint(out string reason)
		{
			// On Oracle, when a primary key column allows null, the old constraint is left as it
			// is.
			if (this.Driver == DriverEnum.Oracle &&
				this.Layout.PrimaryIndex != null &&
				this.Layout.PrimaryIndex.Columns.Any(c => c.AllowsNull(Driver)))
			{
				reason = null;
				return true;
			}

			
			// The primary key constraint is dropped before the unique one is added under the same
			// constraint name, since both use the primary index's name.
			if (!this.DropPrimaryKeyConstraint(out reason))
			{
				return false;
			}

			if (!this.AddPrimaryKeyConstraint(true, out reason))
			{
				
				return false;
			}

			return true;
		}

		public bool ChangeUniqueConstraintToPrimaryKeyConstraint(Index index, out string reason)
		{
			// The unique constraint is replaced by a primary key under the same name and on the
			// same columns.
			string uniqueConstraint = this.IndexName(index);
			if (!this.DropConstraint(uniqueConstraint, out reason))
			{
				return false;
			}

			string columnsStr = string.Join(",", index.Columns.Select(c => this.ObjectName(c.GetName(NameStyleEnum.Database))));
			if (!this.AddConstraint("constraint " + uniqueConstraint + " primary key (" + columnsStr + ")", out reason))
			{
				return false;
			}

			reason = null;
			return true;
		}

		#region Surrogate Primary Key

		public Column GetSidColumn(bool allowNull = false)
		{
			return Column.IdentityColumn("sid", false, allowNull);
		}

		public bool AddSurrogatePrimaryKeyIfNeeded(out string reason)
		{
			// Only online drivers get a surrogate key, and only when the table has no identity
			// column yet.
			if (!this.Driver.IsOnline() ||
				this.Layout.IdentityCol != -1)
			{
				reason = null;
				return true;
			}

			// Existing rows would have no value in the new column, so it is added as nullable at
			// first and made not-null only after it has been filled.
			bool tableAlreadyContainsData = this.Count(null, 1) > 0;
			Column sidColumn = this.GetSidColumn(tableAlreadyContainsData);
			if (!this.AddNewColumns(new[] { sidColumn }, out reason))
			{
				return false;
			}

			var spkIndex = new Index("spk", new[] { sidColumn }, isUnique: false, isPrimary: true);
			if (!this.CreateIndex(spkIndex))
			{
				reason = RS.COULD_NOT_CREATE_INDEX;
				return false;
			}

			// On Oracle, the sequence and trigger must exist before the column is filled, because
			// the fill takes its values from the sequence.
			if (this.Driver == DriverEnum.Oracle &&
				!this.CreateSequence(sidColumn, out reason))
			{
				return false;
			}

			if (tableAlreadyContainsData)
			{
				if (!this.PopulateSidColumn(sidColumn, out reason))
				{
					return false;
				}

				sidColumn = this.GetSidColumn(allowNull: false);
				if (!this.AlterColumn(sidColumn, out reason))
				{
					return false;
				}
			}

			// The old primary key must become a unique constraint before the sid index can become
			// the primary key, since a table holds one primary key.
			if (!this.ChangeOldPrimaryKeyConstraintToUniqueConstraint(out reason))
			{
				return false;
			}

			if (!this.ChangeUniqueConstraintToPrimaryKeyConstraint(spkIndex, out reason))
			{
				return false;
			}

			return true;
		}

		private bool PopulateSidColumn(Column column, out string reason)
		{
			// The procedure is created, run and then dropped. If the run fails, the drop is
			// skipped and the procedure stays in the database.
			if (!this.CreateInitSidProcedure(column, out reason))
			{
				return false;
			}

			if (!RunInitSidProcedure(out reason))
			{
				return false;
			}

			if (!this.DropInitSidProcedure(out reason))
			{
				return false;
			}

			reason = null;
			return true;
		}

		private string GetInitSidProcedureName()
		{
			return "init_sid_" + GetName(NameStyleEnum.Database);
		}

		private string GetOracleInitSidProcedureCommand(Column column)
		{
			string tableName = this.ObjectName(this.GetName(NameStyleEnum.Database));
			string columnName = column.GetName(NameStyleEnum.Database);
			string seqName = this.SQLSequenceName(column);
			string procName = this.GetInitSidProcedureName();
			// Rows with a null sid are filled in batches of 1000, with a commit after each batch
			// to keep transactions small. The loop ends when the cursor finds no more null rows.
			string procedureCommand =
				"create or replace\r\n" +
				"procedure " + procName + "\r\n" +
				"as\r\n" +
				"begin\r\n" +
				"\tdeclare\r\n" +
				"\t\ttype rowid_array is table of rowid;\r\n" +
				"\t\tids rowid_array;\r\n" +
				"\t\tcursor cur is \r\n" +
				"\t\t\tselect rowid as id \r\n" +
				"\t\t\tfrom " + tableName + "\r\n" +
				"\t\t\twhere " + columnName + " is null;\r\n" +
				"\tbegin\r\n" +
				"\t\topen cur;\r\n" +
				"\t\tloop\r\n" +
				"\t\t\tfetch cur bulk collect into ids limit 1000;\r\n" +
				"\t\t\texit when ids.count = 0;\r\n" +
				"\t\t\tforall c in ids.first .. ids.last \r\n" +
				"\t\t\t\tupdate " + tableName + "\r\n" +
				"\t\t\t\tset " + columnName + " = " + seqName + ".nextval\r\n" +
				"\t\t\t\twhere rowid=ids(c);\r\n" +
				"\t\t\tcommit;\r\n" +
				"\t\tend loop;\r\n" +
				"\t\tclose cur;\r\n" +
				"\tend;\r\n" +
				"end " + procName + ";";
			return procedureCommand;
		}

		public bool CreateInitSidProcedure(Column column, out string reason)
		{
			if (this.Driver != DriverEnum.Oracle)
			{
				reason = $"Unsupported driver {Driver} in CreateInitializeSidProcedure";
				return false;
			}

			string initSidProcedureCommand = this.GetOracleInitSidProcedureCommand(column);

			string scriptFileName = System.IO.Path.Combine(Paths.DataCorePath,
				string.Format("Script_Init_Sid_" + GetName(NameStyleEnum.Database) + "_Procedure.sql"));
			return this.Database.ExecuteCreateCommand(initSidProcedureCommand, scriptFileName, out reason);
		}

		public bool DropInitSidProcedure(out string reason)
		{
			if (this.Driver != DriverEnum.Oracle)
			{
				reason = $"Unsupported driver {Driver} in DropInitializeSidProcedure";
				return false;
			}

			string dropCommand = "drop procedure " + this.GetInitSidProcedureName();
			return this.Database.ExecuteDropCommand(dropCommand, out reason);
		}

		private bool RunInitSidProcedure(out string reason)
		{
			if (this.Driver != DriverEnum.Oracle)
			{
				reason = string.Format("Unsupported driver {0} in RunInitSidProcedure", this.Driver);
				return false;
			}

			string procName = this.GetInitSidProcedureName();
			return this.Database.TryRunExecuteProcedure(procName, null, retryOnTimeout: true, layoutChange: true, 
				reason: out reason);
		}

		#endregion Surrogate Primary Key

		#endregion Table creation methods

		/// <summary>
		/// Get the data we want to update before performing an update operation, which is
		/// most of the keys in the table if there is an XML representation that must
		/// keep in sync with the database.
		/// Later we will compare the data after the update to determine which rows
		/// were updated so that the correct rows can be updated in the XML.
		/// </summary>
		/// <param name="whereConditions">
		/// The update where conditions that indicate which rows may be affected
		/// during the update.  If the rows that are affected need to be written
		/// to XML, we need to pull those rows out first before doing the update,
		/// afterwards we will check the actual rows modified via the XMLexport
		/// columns.
		/// </param>
		private DataSet GetDataSetBeforeOperation(
			[CanBeNull] WhereConditions whereConditions,
			[CanBeNull] XmlUpdate xmlUpdate,
			IEnumerable<ColumnValue> updateColumnValues,
			out int numRows)
		{
			numRows = -1;
			// Rows are captured before the operation only when blob files or XML must be kept in
			// step with them. Otherwise no query is made.
			if (!this.HasBlobStoragePath &&
				xmlUpdate == null)
			{
				return null;
			}

			int[] keyColumnsInOrder;
			if (xmlUpdate != null &&
				updateColumnValues != null)
			{
				var updateColumnIndices = new Core.Sys.SysDictionary<int>();
				foreach (ColumnValue colValue in updateColumnValues)
				{
					updateColumnIndices.AddIfNotExists(colValue.Column);
				}

				// Add the key columns first
				var columns = new List<int>(this.Layout.PrimaryIndexColumns());

				// Add the remaining columns that are not being updated
				for (int i = 0; i < this.Layout.Columns.Length; i++)
				{
					if (!updateColumnIndices.Contains(i) && !columns.Contains(i))
					{
						columns.Add(i);
					}
				}

				keyColumnsInOrder = columns.ToArray();
			}
			else
			{
				// Only need the keys for both blob storage and xml.  Additionally, the keys
				// may be all that is needed depending on the search conditions.
				keyColumnsInOrder = this.Layout.PrimaryIndexColumns();
			}

			DataSet dataSet = null;

			// If the conditions were coming from an instance filter, we can save some time
			// by not querying the database again.  This happens a fair amount when updating
			// standard rooms, etc.
			List<WhereCondition> whereCond = whereConditions?.ToSimpleArray(false);
			// When the where conditions give exactly one value per needed column, the single row
			// is built from them and the query is skipped.
			if (whereCond != null && whereCond.Count == keyColumnsInOrder.Length)
			{
				var data = new List<object>();
				foreach (int columnIndex in keyColumnsInOrder)
				{
					foreach (WhereCondition condition in whereCond)
					{
						if (condition.Column.Index == columnIndex)
						{
							data.Add(condition.Value);
							break;
						}
					}
				}

				// If any needed column has no condition, the count falls short and the database is
				// queried instead.
				if (data.Count == keyColumnsInOrder.Length)
				{
					// We have all the data we need without querying the database.
					dataSet = new DataSet();
					dataSet.Tables.Add(this.GetName(NameStyleEnum.Database));
					Column[] columns = this.Layout.Columns;
					foreach (int columnIndex in keyColumnsInOrder)
					{
						dataSet.Tables[0].Columns.Add(columns[columnIndex].GetName(NameStyleEnum.Database));
					}

					DataRow row = dataSet.Tables[0].NewRow();
					row.ItemArray = data.ToArray();
					dataSet.Tables[0].Rows.Add(row);
				}
			}

			if (dataSet == null)
			{
				dataSet = this.GetDataSet(keyColumnsInOrder, null, whereConditions, null, false, false, -1, -1, null);
			}

			if (dataSet != null)
			{
				numRows = dataSet.Tables[0].Rows.Count;
			}

			return dataSet;
		}

		#region Truncation methods

		/// <summary>
		/// Remove all the data from this table using the database-specific technique.
		/// </summary>
		/// <returns>Whether all the data was removed</returns>
		private bool Truncate_SqlServer()
		{
			Database database = this.Database;
			Server server = this.Server;
			if (database == null ||
				server == null)
			{
				return false;
			}

			int rowsAffected = 0;
			using (XConnection connection = database.NewConnection())
			{
				using (XCommand xCommand = server.CreateCommand(connection, ""))
				{
					try
					{
						server.OpenConnection(connection);
						string sqlCommand = this.SQLTruncateStatement();
						xCommand.CommandText = sqlCommand;
						// Blob files are removed before the rows. If that removal fails, no
						// truncation takes place.
						if (!this.DeleteBlobStorage(null, false, null, out string _))
						{
							return false;
						}

						rowsAffected = server.ExecuteNonQuery(xCommand, layoutChange: false);
					}
					catch
					{
						// We have already logged the error.
					}
					finally
					{
						xCommand.Parameters.Clear();
						server.CloseConnection(connection);
					}
				}
			}

			// Success is judged by the driver returning -1 for the truncate. A caught exception
			// leaves the count at 0, so the result is false.
			return rowsAffected == -1;
		}

		#endregion Truncation methods
	}
}
