/*
 * Stores model opening statements as rows keyed by instance, profile and name, with each
 * statement's text held compressed in a blob column alongside its last-modified time. The table
 * layout is built once and shared by every instance of the class. Reads, writes and selections
 * filter rows through the two GetWhereConditions overloads, which build on the base class's filter
 * conditions. After a successful insert, update or delete, Add, Update and Delete queue the change
 * bytes to the instance data table without waiting. Locking goes through the core lock service
 * under a fixed type name, and the interface methods ending in Async run synchronously before
 * invoking their callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
	/// <summary>
	/// A table of model opening statements
	/// </summary>
	[Serializable]
	public class ModelOpeningStatement : Xm8ProfileTable, IModelOpeningStatement
	{
		#region Layout
		/// <summary>
		/// Column positions index into the cols array built in GetLayout, so their values must
		/// follow that array's order; indexes, where conditions and row reads all use them.
		/// </summary>
		private const int colInstance = 0;
		private const int colProfile = 1;
		private const int colName = 2;
		private const int colText = 3;
		internal const int dbLengthName = 32;

		/// <summary>
		/// Static cache, so every table instance shares one layout object.
		/// </summary>
		private static TableLayout _layout;

		[NotNull]
		internal static TableLayout GetLayout()
		{
			// Built on the first call only; later calls return the cached layout unchanged.
			if (_layout == null)
			{
				// Columns
				var cols = new[]
				{
					new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
					new Column("profile", Column.DataTypeEnum.String, false, CoreTables.dbLengthProfile, 0, true, true, null, StringCaseEnum.Upper),
					new Column("name", Column.DataTypeEnum.String, false, dbLengthName, 0),
					Column.BlobColumn("text", true, 32768, "rtf", true)
				};

				// The index covers instance, profile and name, the same columns an exact lookup
				// through GetWhereConditions(profile, name, true) filters on.
				var indexCols = new[]
				{
					cols[colInstance],
					cols[colProfile],
					cols[colName]
				};

				var indexes = new[]
				{
					new Index("i0", indexCols, true, true)
				};

				_layout = new TableLayout("model_opening_stmts", cols, indexes);
			}

			return _layout;
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="database">The database in which this table resides
		/// </param>
		/// <param name="tableOwner">The table acting as the owner of this table, e.g. the Xm8tables instance</param>
		public ModelOpeningStatement(Core.Db.Database.Database database, string tableOwner, Xm8Tables xm8Tables) : base(GetLayout(), database, tableOwner, xm8Tables)
		{
		}

		/// <summary>
		/// Copy-constructor
		/// </summary>
		/// <param name="table">The table to copy</param>
		public ModelOpeningStatement([NotNull] ModelOpeningStatement table) : base(table)
		{

		}

		/// <summary>
		/// Construct a copy table layout for this table type (for serialisation purposes)
		/// </summary>
		public override ITable ConstructCopy()
		{
			return new ModelOpeningStatement(this);
		}
		#endregion

		/// <summary>
		/// Tells the base class which column holds the instance value; the profile column is
		/// exposed the same way below.
		/// </summary>
		public override int InstanceColumn
		{
			get { return colInstance; }
		}

		public override int ProfileColumn
		{
			get { return colProfile; }
		}

		#region Methods
		/// <summary>
		/// A null name leaves the filter on profile alone. A non-exact match wraps the name for a
		/// Like test, so "abc" becomes "%abc%" and matches any name containing it.
		/// </summary>
		private WhereConditions GetWhereConditions(string profile, string name, bool matchExact)
		{
			var where = GetFilterConditions(profile);

			if (name != null)
			{
				if (matchExact)
					where.And(new WhereCondition(colName, name));
				else
					where.And(new WhereCondition(colName, WhereCondition.CompareTypeEnum.Like, "%" + name + "%"));
			}

			return where;
		}

		/// <summary>
		/// A null profile list adds no profile test. When name is given, queryParams is
		/// dereferenced, so callers must pass one. The name test is OR-ed with ProfilesToSearch: a
		/// row passes if its profile is in that list or its name matches. The combined test is then
		/// AND-ed with the rest.
		/// </summary>
		private WhereConditions GetWhereConditions(List<string> profiles, string name, bool matchExact, ModelOpeningStatementPagedQueryParams queryParams)
		{
			var where = GetFilterConditions(null);

			if (profiles != null)
				where.And(new WhereCondition(colProfile, WhereCondition.CompareTypeEnum.InList, profiles.ToArray()));

			if (name != null)
			{
				var nameQuery = new WhereConditions();

				if (queryParams.ProfilesToSearch != null)
					nameQuery.Or(new WhereCondition(colProfile, WhereCondition.CompareTypeEnum.InList, queryParams.ProfilesToSearch));

				if (matchExact)
					nameQuery.Or(new WhereCondition(colName, name));
				else
					nameQuery.Or(new WhereCondition(colName, WhereCondition.CompareTypeEnum.Like, "%" + name + "%"));

				where.And(nameQuery);
			}

			return where;
		}

		/// <summary>
		/// The lock key is the string form of the profile and code key under type "MOS". Without
		/// Xm8Tables, the method reports failure and returns an empty lockedBy array, never null.
		/// </summary>
		public bool Lock(string profile, string code, LockTypeEnum lockType, string owner, out string[] lockedBy)
		{
			if (Xm8Tables == null)
			{
				lockedBy = new string[0];
				return false;
			}

			var key = new ModelOpeningStatementKey(profile, code);
			return Xm8Tables.Core.Locks.Lock("MOS", key.ToString(), lockType, owner, out lockedBy);
		}

		public bool IsLocked(string profile, string code, LockTypeEnum minLockType)
		{
			if (Xm8Tables == null)
				return false;

			var key = new ModelOpeningStatementKey(profile, code);
			return Xm8Tables.Core.Locks.IsLocked("MOS", key.ToString(), minLockType);
		}

		public bool Unlock(string profile, string code)
		{
			if (Xm8Tables == null)
				return false;

			var key = new ModelOpeningStatementKey(profile, code);
			return Xm8Tables.Core.Locks.Unlock("MOS", key.ToString());
		}

		/// <summary>
		/// Any exception from the count is reported as not existing.
		/// </summary>
		public bool Exists(string profile, string name)
		{
			try
			{
				return Count(GetWhereConditions(profile, name, true), 1) > 0;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// False means only that the blob read failed. True with a null rec covers a row whose text
		/// is null and text that decompresses to null. Decompress also returns the last-modified
		/// time stored with the text.
		/// </summary>
		public bool Get(string profile, string name, out ModelOpeningStatementRecord rec)
		{
			rec = null;

			byte[] textBytes;

			if (GetBlobBytes(colText, GetWhereConditions(profile, name, true), out textBytes) == false)
				return false;

			if (textBytes == null)
				return true;

			DateTime lastModified;
			var uncompressedTextBytes = Decompress(textBytes, colText, out lastModified);

			if (uncompressedTextBytes != null)
				rec = new ModelOpeningStatementRecord(SysConvert.ByteArrayToString(uncompressedTextBytes), lastModified);

			return true;
		}

		/// <summary>
		/// A null profile is stored as an empty string, and the key sent to instance data uses the
		/// same substitution so it matches the row. The text is compressed together with
		/// rec.LastModified.
		/// </summary>
		public bool Add(string profile, string name, [NotNull] ModelOpeningStatementRecord rec)
		{
			var values = new[]
			{
				new ColumnValue(colInstance, Instance), 
				new ColumnValue(colProfile, profile ?? ""),
				new ColumnValue(colName, name), 
				new ColumnValue(colText, rec.Text == null ? null : Compress(SysConvert.StringToByteArray(rec.Text), colText, rec.LastModified))
			};

			var update = new XmlUpdate();
			var result = Insert(values, update);

			// The change bytes are queued only when both the insert and the update record
			// succeeded; the callback ignores the outcome, so the return value reflects the insert
			// alone.
			if (result && update.Result)
			{
				var dtb = new XWDateTime(true);
				var key = new ModelOpeningStatementKey(profile ?? "", name);

				var instanceData = Xm8Tables.CoreTables.InstanceDataTable;
				instanceData.AddOrUpdateAsync(null, InstanceDataType.OpenStatementUpdate, key.ToString(), XWDateTime.ToDb(dtb), update.Bytes, result2 => { });
			}

			return result;
		}

		/// <summary>
		/// Only the text column is rewritten. The result is true when at least one row with that
		/// exact profile and name changed.
		/// </summary>
		public bool Update([NotNull] string profile, [NotNull] string name, [NotNull] ModelOpeningStatementRecord rec)
		{
			var values = new[]
			{
				new ColumnValue(colText, rec.Text == null ? null : Compress(SysConvert.StringToByteArray(rec.Text), colText, rec.LastModified))
			};

			var update = new XmlUpdate();
			var result = Update(values, GetWhereConditions(profile, name, true), update) > 0;

			if (result && update.Result)
			{
				var dtb = new XWDateTime(true);
				var key = new ModelOpeningStatementKey(profile ?? "", name);

				var instanceData = Xm8Tables.CoreTables.InstanceDataTable;
				instanceData.AddOrUpdateAsync(null, InstanceDataType.OpenStatementUpdate, key.ToString(), XWDateTime.ToDb(dtb), update.Bytes, result2 => { });
			}

			return result;
		}

		/// <summary>
		/// Exceptions from the delete or from queuing the change are reported as false.
		/// </summary>
		public bool Delete(string profile, string name)
		{
			try
			{
				var update = new XmlUpdate();
				var result = Delete(GetWhereConditions(profile, name, true), update) > 0;

				if (result && update.Result)
				{
					var dtb = new XWDateTime(true);
					var key = new ModelOpeningStatementKey(profile ?? "", name);

					var instanceData = Xm8Tables.CoreTables.InstanceDataTable;
					instanceData.AddOrUpdateAsync(null, InstanceDataType.OpenStatementUpdate, key.ToString(), XWDateTime.ToDb(dtb), update.Bytes, result2 => { });
				}

				return result;
			}
			catch
			{
				return false;
			}
		}

		#region Selection
		/// <summary>
		/// RowToItem reads exactly these two columns, so the lists must stay in step.
		/// </summary>
		[NotNull]
		private static int[] GetSelectionItemColumns()
		{
			return new[] { colProfile, colName };
		}

		[NotNull]
		private List<ModelOpeningStatementSelectionItem> RowsToItems([NotNull] DataRowCollection rows)
		{
			var items = new List<ModelOpeningStatementSelectionItem>();

			foreach (DataRow row in rows)
			{
				if (row != null)
					items.Add(RowToItem(row));
			}

			return items;
		}

		/// <summary>
		/// Returns null when the row fetch fails. Rows come back sorted by profile, then name, both
		/// ascending.
		/// </summary>
		[CanBeNull]
		private List<ModelOpeningStatementSelectionItem> GetSelectionItemsWhere([CanBeNull] WhereConditions where)
		{
			var sortOrder = new[] 
			{ 
				new OrderBy(colProfile, false),
				new OrderBy(colName, false)
			};

			DataRowCollection rows;
			if (!GetDataRows(GetSelectionItemColumns(), where, sortOrder, out rows) || rows == null)
				return null;

			return RowsToItems(rows);
		}

		/// <summary>
		/// Select records from the table for use in a list of statements
		/// </summary>
		public List<ModelOpeningStatementSelectionItem> GetSelectionItems(List<string> profiles)
		{
			// Unpaged selection of every statement in the given profiles, with no name filter.
			return GetSelectionItemsWhere(GetWhereConditions(profiles, null, true, null));
		}

		/// <summary>
		/// Any order value other than Profile sorts by name.
		/// </summary>
		private static int GetPageQueryColumn(ModelOpeningStatementOrderByEnum orderBy)
		{
			switch (orderBy)
			{
				case ModelOpeningStatementOrderByEnum.Profile:
					return colProfile;
				case ModelOpeningStatementOrderByEnum.Name:
					return colName;
			}
			return colName;
		}

		/// <summary>
		/// With null queryParams the result is the unpaged, profile-then-name selection. An empty
		/// search string skips the name filter, and with it the ProfilesToSearch alternative.
		/// </summary>
		[CanBeNull]
		public List<ModelOpeningStatementSelectionItem> GetSelectionItems([CanBeNull] List<string> profiles, [CanBeNull] ModelOpeningStatementPagedQueryParams queryParams)
		{
			try
			{
				var searchString = queryParams == null ? null : queryParams.SearchString;

				var noSearchString = string.IsNullOrEmpty(searchString);

				WhereConditions where;
				
				if (noSearchString)
					where = GetWhereConditions(profiles, null, true, queryParams);
				else
					where = GetWhereConditions(profiles, searchString, false, queryParams);

				if (queryParams == null)
					return GetSelectionItemsWhere(where);

				var sortOrder = new[]
				{
					new OrderBy(GetPageQueryColumn(queryParams.OrderBy), queryParams.Descending),
				};

				DataRowCollection rows;
				if (!GetDataRows(GetSelectionItemColumns(), where, sortOrder, queryParams.FirstRow, queryParams.MaxRows, out rows) || rows == null)
					return null;

				// TotalRows comes from a separate count over the same filter without paging, so a
				// caller can size pages. For example, a page of 20 rows out of 57 matches sets
				// TotalRows to 57.
				queryParams.TotalRows = Count(where, -1);

				return RowsToItems(rows);
			}
			catch
			{
				// Any failure, including the paged fetch or count, yields null, which the async
				// wrappers turn into an empty collection.
				return null;
			}
		}

		private ModelOpeningStatementSelectionItem RowToItem([NotNull] DataRow row)
		{
			return new ModelOpeningStatementSelectionItem
			{
				Profile = GetColumnAsString(colProfile, row), 
				Name = GetColumnAsString(colName, row)
			};
		}
		#endregion

		#region Full table access
		/// <summary>
		/// Get a list of all ModelOpeningStatements via keys
		/// </summary>
		public bool AllKeys(out List<ModelOpeningStatementKey> keys, List<string> profiles)
		{
			// Keys are sorted by name only, so keys from different profiles interleave. On a
			// failed fetch the method returns false and leaves keys as an empty list.
			keys = new List<ModelOpeningStatementKey>();

			var columns = new[]
			{
				colProfile,
				colName
			};

			var sortOrder = new[]
			{
				new OrderBy(colName, false)
			};

			DataRowCollection rows;
			if (GetDataRows(columns, GetWhereConditions(profiles, null, true, null), sortOrder, out rows))
			{
				foreach (DataRow row in rows)
				{
					if (row != null)
						keys.Add(new ModelOpeningStatementKey(GetColumnAsString(colProfile, row), GetColumnAsString(colName, row)));
				}
				return true;
			}
			return false;
		}
		#endregion
		#endregion

		#region IModelOpeningStatement implementation
		/// <summary>
		/// Does nothing at all when the callback is null. A failed selection is delivered as an
		/// empty collection rather than null.
		/// </summary>
		public void GetSelectionItemsAsync(List<string> profiles, Action<ObservableCollection<ModelOpeningStatementSelectionItem>> onComplete)
		{
			if (onComplete != null)
			{
				var list = GetSelectionItems(profiles);
				onComplete(list == null ? new ObservableCollection<ModelOpeningStatementSelectionItem>() : new ObservableCollection<ModelOpeningStatementSelectionItem>(list));
			}
		}

		/// <summary>
		/// The callback is not null-checked here, and queryParams is handed back so the caller can
		/// read the TotalRows it now holds.
		/// </summary>
		public void GetSelectionItemsAsync(
			[CanBeNull] List<string> profiles,
			[CanBeNull] ModelOpeningStatementPagedQueryParams queryParams,
			[NotNull] Action<ObservableCollection<ModelOpeningStatementSelectionItem>, ModelOpeningStatementPagedQueryParams> onComplete)
		{
			var list = GetSelectionItems(profiles, queryParams);
			onComplete(list == null ? new ObservableCollection<ModelOpeningStatementSelectionItem>() : new ObservableCollection<ModelOpeningStatementSelectionItem>(list), queryParams);
		}

		/// <summary>
		/// The callback receives null whenever the record is missing, its text is null, or the read
		/// fails.
		/// </summary>
		public void GetAsync(string profile, string name, Action<string> onComplete)
		{
			if (onComplete != null)
			{
				ModelOpeningStatementRecord rec;
				if (Get(profile, name, out rec) && rec != null)
				{
					onComplete(rec.Text);
					return;
				}
				onComplete(null);
			}
		}

		/// <summary>
		/// The statement's Detail becomes the stored text, stamped with the current local time as
		/// its last-modified value.
		/// </summary>
		public void AddAsync(string profile, [NotNull] ModelStatement statement, Action<ModelStatement> onComplete)
		{
			var result = Add(profile, statement.Name, new ModelOpeningStatementRecord(statement.Detail, DateTime.Now));
			if (onComplete != null)
				onComplete(result ? statement : null);
		}

		/// <summary>
		/// The row is found by oldStatement.Name and only its text changes; statement.Name is not
		/// written to the table.
		/// </summary>
		public void UpdateAsync([NotNull] string profile, [NotNull] ModelStatement oldStatement, [NotNull] ModelStatement statement, Action<ModelStatement> onComplete)
		{
			var result = Update(profile, oldStatement.Name, new ModelOpeningStatementRecord(statement.Detail, DateTime.Now));
			if (onComplete != null)
				onComplete(result ? statement : null);
		}

		public void DeleteAsync(string profile, string name, Action<bool> onComplete)
		{
			var result = Delete(profile, name);
			if (onComplete != null)
				onComplete(result);
		}

		/// <summary>
		/// Keys are deleted one at a time, and the callback receives only those whose delete
		/// reported success, in input order.
		/// </summary>
		public void DeleteListAsync([NotNull] List<ModelOpeningStatementKey> keys, Action<List<ModelOpeningStatementKey>> onComplete)
		{
			var deletedKeys = new List<ModelOpeningStatementKey>();
			foreach (var key in keys)
			{
				if (Delete(key.Profile, key.Name))
					deletedKeys.Add(key);
			}

			if (onComplete != null)
				onComplete(deletedKeys);
		}
		#endregion
	}
}
