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
	/// Comapny header table - a 'business card' or identity parameters of this installation
	/// </summary>
	[Serializable]
	public class CompanyHeader : Xm8ProfileTable, ICompanyHeader
	{
		#region Columns

		/// <summary>
		/// These are positions in the layout's column array and must stay in step with it.
		/// </summary>
		private const int colInstance = 0;
		private const int colProfile = 1;
		private const int colCode = 2;
		private const int colName = 3;
		private const int colDoc = 4;

		#region Layout

		/// <summary>
		/// Cached table layout
		/// </summary>
		/// <remarks>Minimal initialisation at first access ensures that only tables which
		/// are used actually have the memory created for the layout</remarks>
		private static TableLayout _layout;

		/// <summary>
		/// Database maximum size of columns
		/// </summary>
		internal const int dbLengthCode = 32;

		internal const int dbLengthName = 80;

		/// <summary>
		/// Read-only table fields layout
		/// </summary>
		/// <returns>An instance of TableLayout class</returns>
		[NotNull] internal static TableLayout GetLayout()
		{
			// The layout is built on first use and then shared by all instances.
			return _layout ?? (_layout = CreateTableLayout());
		}

		/// <summary>
		/// Construct and provide the structure of the table
		/// </summary>
		/// <returns>An instance of TableLayout class</returns>
		[NotNull] private static TableLayout CreateTableLayout()
			{
			// The array order must match the column index constants 0 to 4. The doc column holds
			// up to 1048576 bytes.
			var columns = new[]
				{
				new Column("instance", Column.DataTypeEnum.Integer, false),
				new Column("profile", Column.DataTypeEnum.String, false, CoreTables.dbLengthProfile, 0, true, true, null, StringCaseEnum.Fixed),
				new Column("code", Column.DataTypeEnum.String, false, dbLengthCode),
				new Column("name", Column.DataTypeEnum.String, true, dbLengthName),
								Column.XactDocColumn("data", true, 1048576)
				};
			var indexes = new[]
				{
				new Index("i0", new [] { columns[colInstance], columns[colProfile], columns[colCode] }, true, true),
				};

			return new TableLayout("company_headers", columns, indexes);
			}
		#endregion
		#endregion

		/// <summary>
		/// Construct an instance of table
		/// </summary>
		/// <param name="database">Database object to provide read/write access to database file</param>
		/// <param name="tableOwner">Code (name) of entity which uses/owns this table (for logging)</param>
		/// <param name="xm8Tables">Ixrerio system tables object to provide and service callbacks of required
		/// for synchronising tables. May be null if you do need to sync the table</param>
		public CompanyHeader([NotNull] Database database, [CanBeNull] string tableOwner, [CanBeNull] Xm8Tables xm8Tables)
			: base(GetLayout(), database, tableOwner, xm8Tables)
			{
			}

		/// <summary>
		/// Constructing table is expensive. But creating copy is light-weight 
		/// (establishes shallow copy)
		/// </summary>
		/// <param name="table"></param>
		public CompanyHeader([NotNull] CompanyHeader table)
			: base(table)
			{
			}

		/// <summary>
		/// The copy shares the table state of this instance, as the copy constructor describes.
		/// </summary>
		public override ITable ConstructCopy()
			{
			return new CompanyHeader(this);
			}

		#region CoreInstanceTable overrides
		public override int InstanceColumn
			{
			get { return colInstance; }
			}
		#endregion

		#region Xm8ProfileTable overrides
		public override int ProfileColumn
			{
			get { return colProfile; }
			}
		#endregion

		#region ICompanyHeader implementation

		#region Query helpers

		/// <summary>
		/// Constructs a WHERE conditions object for client profile and code
		/// </summary>
		/// <param name="profile">Profile</param>
		/// <param name="code">Client profile records are unique by Code</param>
		/// <returns>An instance of WhereConditions object</returns>
		private WhereConditions GetWhereConditions(string profile, string code)
			{
			var where = GetFilterConditions(profile);
			// A null code adds no code condition, so every code in the filtered profile matches.
			if (code != null)
				where.And(new WhereCondition(colCode, code));
			return where;
			}

		/// <summary>
		/// Constructs a WHERE conditions object for list of profiles and code
		/// </summary>
		/// <param name="profiles">List of profiles</param>
		/// <param name="code">Client profile records are unique by Code</param>
		/// <returns>An instance of WhereConditions object</returns>
		private WhereConditions GetWhereConditions([CanBeNull] List<string> profiles, string code)
			{
			// A null is passed so no single profile is filtered. The profiles are restricted
			// through IN instead, and a null list means no profile restriction.
			var where = GetFilterConditions(null);
			if (profiles != null)
				where.And(new WhereCondition(colProfile, WhereCondition.CompareTypeEnum.InList, profiles.ToArray()));
			if (code != null)
				where.And(new WhereCondition(colCode, code));
			return where;
			}

		/// <summary>
		/// Constructs a WHERE conditions object for code search
		/// </summary>
		/// <param name="profiles">List of profiles</param>
		/// <param name="query">Search string to look for either in Code or Name</param>
		/// <returns>An instance of WhereConditions object</returns>
		private WhereConditions GetSearchWhereConditions([CanBeNull] List<string> profiles, [CanBeNull] string query)
			{
			var where = GetFilterConditions(null);
			if (profiles != null)
				where.And(new WhereCondition(colProfile, WhereCondition.CompareTypeEnum.InList, profiles.ToArray()));
			if (!string.IsNullOrEmpty(query))
				{
				var search = new WhereConditions();
				if (!string.IsNullOrEmpty(query))
					{
					// The wildcards go on both sides after SQLLikePhrase processes the query, so
					// the text matches anywhere in the code or the name.
					var searchString = "%" + SQLLikePhrase(query) + "%";
					search.Or(new WhereCondition(colCode, WhereCondition.CompareTypeEnum.Like, searchString));
					// Code and name are ORed inside their own group and then ANDed with the
					// profile filter.
					search.Or(new WhereCondition(colName, WhereCondition.CompareTypeEnum.Like, searchString));
					}

				where.And(search);
				}
			return where;
			}

		/// <summary>
		/// Constructs a WHERE conditions object for code search with support of filter params
		/// </summary>
		/// <param name="profiles">List of profiles (if has priority over 
		/// filtered profiles params)</param>
		/// <param name="queryParams">Filter params</param>
		/// <returns>An instance of WhereConditions object</returns>
		private WhereConditions GetSearchWhereConditions([CanBeNull] List<string> profiles, [CanBeNull] CompanyHeaderPagedQueryParams queryParams)
			{
			var where = GetFilterConditions(null);
			if (profiles != null)
				where.And(new WhereCondition(colProfile, WhereCondition.CompareTypeEnum.InList, profiles.ToArray()));
			if (queryParams != null && !string.IsNullOrEmpty(queryParams.SearchString))
				{
				var search = new WhereConditions();
				// Only when no explicit profile list is given, the ProfilesToSearch condition is
				// ORed with the text match. A row in one of those profiles then matches even when
				// its code and name do not contain the text.
				if (profiles == null && queryParams.ProfilesToSearch != null)
					search.Or(new WhereCondition(colProfile, WhereCondition.CompareTypeEnum.InList, queryParams.ProfilesToSearch));
				if (!string.IsNullOrEmpty(queryParams.SearchString))
					{
					var searchString = "%" + SQLLikePhrase(queryParams.SearchString) + "%";
					search.Or(new WhereCondition(colCode, WhereCondition.CompareTypeEnum.Like, searchString));
					search.Or(new WhereCondition(colName, WhereCondition.CompareTypeEnum.Like, searchString));
					}
				where.And(search);
				}
			return where;
			}

		#endregion

		#region Synchronous logic

		#region ICompanyHeader

		/// <summary>
		/// Lock edit object
		/// </summary>
		/// <param name="profile">Client profile to lock</param>
		/// <param name="code">CompanyHeader unique code in the profile</param>
		/// <param name="lockType">The requested type of lock</param>
		/// <param name="owner">The code identifying the object/user requesting the lock</param>
		/// <param name="lockedBy">On exit, if lock is denied (result is false), the lockedBy array of codes for current 
		/// lock owners</param>
		/// <returns>True if is locked successfully and false otherwise</returns>
		public bool Lock([NotNull] string profile, [NotNull] string code, LockTypeEnum lockType, [NotNull] string owner, out string[] lockedBy)
			{
			var key = new CompanyHeaderKey(profile, code);

			lockedBy = new string[0];
			// lockedBy is assigned first so the out parameter is set even when there are no system
			// tables, in which case the result is always false. The lock name combines the CH
			// prefix with the key string.
			return Xm8Tables != null && Xm8Tables.Core.Locks.Lock("CH", key.ToString(), lockType, owner, out lockedBy);
			}

		/// <summary>
		/// Check for existing comapny lock for specified key
		/// </summary>
		/// <param name="profile">Client profile to check</param>
		/// <param name="code">CompanyHeader unique code in the profile</param>
		/// <param name="minLockType">The minimal locked state which counts as locked</param>
		/// <returns>True for locked code</returns>
		public bool IsLocked(string profile, string code, LockTypeEnum minLockType)
			{
			var key = new CompanyHeaderKey(profile, code);

			// Without system tables, nothing is ever reported as locked.
			return Xm8Tables != null && Xm8Tables.Core.Locks.IsLocked("CH", key.ToString(), minLockType);
			}

		/// <summary>
		/// Unlocks CompanyHeader
		/// </summary>
		/// <param name="profile">Client profile to unlock</param>
		/// <param name="code">CompanyHeader unique code in the profile</param>
		/// <returns>True if is unlocked successfully and false otherwise</returns>
		public bool Unlock(string profile, string code)
			{
			var key = new CompanyHeaderKey(profile, code);

			return Xm8Tables != null && Xm8Tables.Core.Locks.Unlock("CH", key.ToString());
			}

		/// <summary>
		/// Check if CompanyHeader is already exists by profile and code
		/// </summary>
		/// <param name="profile">Client profile. Can be null. In this case the
		/// function will check if such code already exist for any profile</param>
		/// <param name="code">CompanyHeader unique code</param>
		/// <returns>True if CompanyHeader already exists</returns>
		public bool Exists(string profile, string code)
			{
			try
				{
				var where = GetWhereConditions(profile, code);
				// A limit of 1 is enough to prove existence. Any exception is reported as not
				// existing.
				return Count(where, 1) > 0;
				}
			catch
				{
				return false;
				}
			}

		#region Get

		/// <summary>
		/// Get CompanyHeader from the database by profile and Code
		/// </summary>
		/// <param name="profile">Client profile of requested CompanyHeader</param>
		/// <param name="code">CompanyHeader unique code</param>
		/// <param name="bytes">CompanyHeader as data bytes</param>
		/// <returns>True on success; false if can not get CompanyHeader with specified profile, code</returns>
		public bool Get(string profile, string code, out byte[] bytes)
			{
			return GetBlobBytes(colDoc, GetWhereConditions(profile, code), out bytes);
			}

		/// <summary>
		/// Get CompanyHeader from the database by profile and Code
		/// </summary>
		/// <param name="profile">Client profile of requested CompanyHeader</param>
		/// <param name="code">CompanyHeader unique code</param>
		/// <param name="doc">CompanyHeader object</param>
		/// <returns>True on success; false if can not get CompanyHeader with specified profile, code</returns>
		public bool Get(string profile, string code, out CompanyHeaderDoc doc)
            {
            byte[] bytes;
            if (!Get(profile, code, out bytes))
                {
                doc = null;
                return false;
                }
            doc = new CompanyHeaderDoc();
            // The result is the outcome of Load; doc is non-null even when loading fails.
            return doc.Load(bytes, true);
            }

        #endregion
        #region Add

		/// <summary>
		/// Add new record to the database by CompanyHeader object
		/// </summary>
		/// <param name="profile">Client profile of new CompanyHeader</param>
		/// <param name="data">CompanyHeader data (Code, Name, etc.)</param>
		/// <returns>True if added successfully, and false otherwise</returns> 
		public bool Add(string profile, [NotNull] CompanyHeaderDocData data)
			{
			var values = new []
				{
				new ColumnValue(colInstance, Instance),
				new ColumnValue(colProfile, profile ?? ""), 			// profile may cannot be <null>, but just in case...
				new ColumnValue(colCode, data.Code),
				new ColumnValue(colName, data.Name),
				new ColumnValue(colDoc, data.DocBytes), 
				};
			var xmlUpdate = new XmlUpdate();
			var success = Insert(values, xmlUpdate);
			// A synchronisation entry is queued only when the insert succeeded and produced an XML
			// update. Its outcome is ignored, so the return value reflects the insert alone.
			if (success && xmlUpdate.Result)
				{
				var now = new XWDateTime(true);
				// An empty profile is used in the key, matching the value stored in the profile
				// column.
				var key = new CompanyHeaderKey(profile ?? "", data.Code);
				Xm8Tables.CoreTables.InstanceDataTable.AddOrUpdateAsync(null,
				 InstanceDataType.CompanyHeaderUpdate, key.ToString(), XWDateTime.ToDb(now), xmlUpdate.Bytes,
				                                    result2 =>
				                                    	{
				                                    	});
				}
			return success;
			}

		/// <summary>
		/// Add new record to the database by CompanyHeader object
		/// </summary>
		/// <param name="profile">Client profile of new CompanyHeader</param>
		/// <param name="doc">CompanyHeader object</param>
		/// <returns>True if added successfully, and false otherwise</returns> 
		public bool Add(string profile, CompanyHeaderDoc doc)
            {
            var data = new CompanyHeaderDocData();
            // A document that cannot be converted is not written, and false is returned.
            if (!data.FromDoc(doc))
                return false;
			return Add(profile, data);
			}

		#endregion
		#region Update

		/// <summary>
		/// Update CompanyHeader by its profile and code
		/// </summary>
		/// <param name="profile">Client profile of new CompanyHeader</param>
		/// <param name="code">CompanyHeader unique code</param>
		/// <param name="data">CompanyHeader data (Code, CompanyHeader, etc.)</param>
		/// <returns>True if updated successfully, and false otherwise</returns>
		public bool Update(string profile, string code, [NotNull] CompanyHeaderDocData data)
			{
			var values = new []
				{
				new ColumnValue(colCode, data.Code),
				new ColumnValue(colName, data.Name),
				new ColumnValue(colDoc, data.DocBytes), 
				};

			var xmlUpdate = new XmlUpdate();
			// Success means at least one row matched the old profile and code. The code column
			// itself may change here, but the log key uses the code as it was before the update.
			var success = Update(values, GetWhereConditions(profile, code), xmlUpdate) > 0;
			if (success && xmlUpdate.Result)
				{
				var now = new XWDateTime(true);
				var key = new CompanyHeaderKey(profile ?? "", code); // profile cannot be <null>, but ...
				Xm8Tables.CoreTables.InstanceDataTable.AddOrUpdateAsync(null,
				 InstanceDataType.CompanyHeaderUpdate, key.ToString(), XWDateTime.ToDb(now), xmlUpdate.Bytes,
				 result2 => {});
				}
			return success;
			}

		/// <summary>
		/// Update CompanyHeader by its profile and code
		/// </summary>
		/// <param name="profile">Client profile of new CompanyHeader</param>
		/// <param name="code">CompanyHeader unique code</param>
		/// <param name="doc">CompanyHeader object</param>
		/// <returns>True if updated successfully, and false otherwise</returns>
		public bool Update(string profile, string code, CompanyHeaderDoc doc)
            {
            var data = new CompanyHeaderDocData();
            if (!data.FromDoc(doc))
                return false;
			return Update(profile, code, data);
			}

		#endregion
		#region Delete

		/// <summary>
		/// Delete CompanyHeader record to the database by CompanyHeader object profile and code
		/// </summary>
		/// <param name="profile">Client profile of new CompanyHeader</param>
		/// <param name="code">CompanyHeader unique code</param>
		/// <returns>True if deleted successfully, and false otherwise</returns> 
		public bool Delete(string profile, string code)
			{
			try
				{
				var xmlUpdate = new XmlUpdate();
				// A delete that matches no row returns false. Any exception, including one from
				// queuing the log entry, also returns false.
				var success = Delete(GetWhereConditions(profile, code), xmlUpdate) > 0;
				if (success && xmlUpdate.Result)
					{
					var now = new XWDateTime(true);
					var key = new CompanyHeaderKey(profile, code);
					Xm8Tables.CoreTables.InstanceDataTable.AddOrUpdateAsync(null,
							   InstanceDataType.CompanyHeaderUpdate, key.ToString(), XWDateTime.ToDb(now), xmlUpdate.Bytes,
							   result2 =>
								   {
								   });
					}
				return success;
				}
			catch
				{
				return false;
				}
			}

		#endregion
		#region Selection items

		/// <summary>
		/// Get list of data for Selection screen
		/// </summary>
		/// <returns>List of items</returns> 
		public List<CompanyHeaderSelectionItem> GetSelectionItems(List<string> profiles, bool nullForAllProfilesMeansOnlyValidProfiles)
			{
			// A null list with the flag set is replaced by the valid profiles, so a null list is
			// not treated as all profiles.
			if (nullForAllProfilesMeansOnlyValidProfiles && profiles == null)
				profiles = new List<string>(_coreTables.GetValidProfiles());

			return GetSelectionItemsWhere(GetWhereConditions(profiles, null));
			}

		/// <summary>
		/// Get list of data for Selection screen
		/// </summary>
		/// <returns>List of items</returns> 
		[CanBeNull] public List<CompanyHeaderSelectionItem> GetSelectionItems([CanBeNull] List<string> profiles, bool nullForAllProfilesMeansOnlyValidProfiles, [CanBeNull] CompanyHeaderPagedQueryParams queryParams)
			{
			if (nullForAllProfilesMeansOnlyValidProfiles && profiles == null)
				profiles = new List<string>(_coreTables.GetValidProfiles());

			return GetSelectionItemsWhere(GetWhereConditions(profiles, null), queryParams);
			}

		private static int GetPageQueryColumn(CompanyHeaderOrderByEnum orderBy)
			{
			switch (orderBy)
				{
				// Profile (the enum's first member, its default) sorts by profile; any value not listed here sorts by code.
				case CompanyHeaderOrderByEnum.Profile:
					return colProfile;
				case CompanyHeaderOrderByEnum.Name:
					return colName;
				default:
					return colCode;
				}
			}

		/// <summary>
		/// Get column indexes which are used to build selection items
		/// </summary>
		/// <returns></returns>
		[NotNull] private static int[] GetSelectionItemColumns()
			{
			// The same three columns feed RowToItem; adding a field to the items means adding its
			// column here.
			return new[] { colProfile, colCode, colName};
			}

		/// <summary>
		/// Convert List of rows to List of items
		/// </summary>
		/// <returns></returns>
		[NotNull] private List<CompanyHeaderSelectionItem> RowsToItems([NotNull] DataRowCollection rows)
			{
			var items = new List<CompanyHeaderSelectionItem>();
			foreach (DataRow row in rows)
                    if (row != null)
					{
					items.Add(RowToItem(row));
					}
			return items;
			}

		/// <summary>
		/// Get a list of selection items from the table
		/// </summary>
		/// <returns></returns>
		[CanBeNull] private List<CompanyHeaderSelectionItem> GetSelectionItemsWhere([CanBeNull] WhereConditions where)
			{
			DataRowCollection rows;
			return GetDataRows(GetSelectionItemColumns(), where, null, out rows) && rows != null
					   ? RowsToItems(rows)
					   : null;

			}

		/// <summary>
		/// Get a list of selection1 items from the table 
		/// </summary>
		/// <returns></returns>
		[CanBeNull] private List<CompanyHeaderSelectionItem> GetSelectionItemsWhere([CanBeNull] WhereConditions where, [CanBeNull] CompanyHeaderPagedQueryParams queryParams)
			{
			try
				{
				// Without paging parameters, the unpaged query runs and TotalRows is left
				// untouched.
				if (queryParams == null)
					return GetSelectionItemsWhere(where);

				// Only one ordering column is used, so rows that tie on it have no secondary order
				// between pages.
				var orderBy = new[] { new OrderBy(GetPageQueryColumn(queryParams.OrderBy), queryParams.Descending) };

				DataRowCollection rows;
				if (!GetDataRows(GetSelectionItemColumns(), where, orderBy, queryParams.FirstRow, queryParams.MaxRows, out rows) || rows == null)
					return null;

				// The total is counted with the same conditions but without paging; the -1 limit
				// means no cap. It is set only after the page read succeeds, so callers can
				// compute page counts. For example, FirstRow 20 with MaxRows 10 and 57 matches
				// gives 10 items and a TotalRows of 57.
				queryParams.TotalRows = Count(where, -1);

				return RowsToItems(rows);
				}
			catch
				{
				// Any exception reports the result as null rather than as an empty list.
				return null;
				}
			}

		/// <summary>
		/// Get single selection item from the current row of query
		/// </summary>
		/// <param name="row">Current row of query</param>
		/// <returns></returns>
		private CompanyHeaderSelectionItem RowToItem([NotNull] DataRow row)
			{
			return new CompanyHeaderSelectionItem { 
				Profile = GetColumnAsString(colProfile, row), 
				Code = GetColumnAsString(colCode, row), 
				Name = GetColumnAsString(colName, row),
			};
			}

		/// <summary>
		/// Get a list of search Selection items from the table
		/// </summary>
		/// <param name="profiles">Client profiles to search</param>
		/// <param name="query">Search string to look for in either Code or Name</param>
		/// <returns></returns>
		public List<CompanyHeaderSelectionItem> GetSearchSelectionItems(List<string> profiles, string query)
			{
			var where = GetSearchWhereConditions(profiles, query);
			return GetSelectionItemsWhere(@where);
			}
		/// <summary>
		/// Get a list of search Selection items from the table
		/// </summary>
		/// <param name="profiles">Client profiles to search</param>
		/// <param name="queryParams">Filter params</param>
		/// <returns></returns>
		[CanBeNull] public List<CompanyHeaderSelectionItem> GetSearchSelectionItems([CanBeNull] List<string> profiles, [CanBeNull] CompanyHeaderPagedQueryParams queryParams)
			{
			var where = GetSearchWhereConditions(profiles, queryParams);
			return GetSelectionItemsWhere(@where, queryParams);
			}
		#endregion
		#region Other

		/// <summary>
		/// Get list of codes for all CompanyHeaders in a single profile
		/// </summary>
		/// <param name="keys">List of CompanyHeaderKeys</param>
		/// <param name="profiles">List of Client profiles</param>
		/// <returns>True if any row found and false otherwise</returns>
		/// <remarks>Profiles must not be null</remarks>
		public bool AllKeys(out List<CompanyHeaderKey> keys, List<string> profiles)
			{
			var key = new []{ colProfile, colCode };
			var sort = new[] { new OrderBy(colCode, false) };
			DataRowCollection rows;
			if (GetDataRows(key, GetWhereConditions(profiles, null), sort, out rows))
				{
				// Capacity is taken from the row count. Null rows are skipped, so the list may end
				// up shorter. Each key takes the row's own profile column, as several profiles may be
				// listed.
				keys = new List<CompanyHeaderKey>(rows.Count);
				foreach (DataRow row in rows)
                    if (row != null)
						keys.Add(new CompanyHeaderKey(GetColumnAsString(colProfile, row), GetColumnAsString(colCode, row)));
				return true;
				}
			keys = null;
			return false;
			}
		#endregion
		#endregion
		#endregion

		#region Xml import/export

		private Dictionary<CompanyHeaderKey, CompanyHeaderDoc> VersionedData
			{
			get
				{
				if (_versionedData == null)
					_versionedData = new Dictionary<CompanyHeaderKey, CompanyHeaderDoc>();
				return _versionedData;
				}
			}
		private Dictionary<CompanyHeaderKey, CompanyHeaderDoc> _versionedData;

		[NotNull]
        private CompanyHeaderKey GetRowKey([NotNull] DataRow row)
            {
			var code = GetColumnAsString(colCode, row);
			// The key is built from the table's Profile property together with the row's code, not
			// from the row's profile column.
			var key = new CompanyHeaderKey(Profile, code);
			return key;
            }

		private CompanyHeaderDoc GetExistingData([NotNull] DataRow row)
			{
			// The code is read with the extra false argument, and the stored document is then
			// fetched again by profile and code. Null means no stored document could be loaded.
			var code = GetColumnAsString(colCode, row, false);
			CompanyHeaderDoc data;
			return Get(Profile, code, out data) ? data : null;
			}

		/// <summary>
		/// Replace image in the data (as xml) with image from the existing data
		/// </summary>
		/// <param name="newDoc">In - new doc instance</param>
		/// <param name="oldDoc">In/out - an instance of CompanyHeaderDoc containing old data</param>
		/// <param name="row">The new document table row</param>
		private static void ReplaceImage([NotNull] CompanyHeaderDoc newDoc, [NotNull] CompanyHeaderDoc oldDoc, [NotNull] DataRow row)
			{
			// Only the image data have been provided; replace existing data with this image
			oldDoc.Image = newDoc.Image;
			byte[] bytes;
			// The merged document is saved back into the row's doc column, so the row written to
			// the table holds the old data with the new image.
			oldDoc.Save(out bytes, true);
            row[colDoc] = bytes;
			}

		/// <summary>
		/// Called before a import/export delete is applied; allows the row to be saved to an undo table before deleting
		/// </summary>
		/// <param name="row">The content of the row to be deleted</param>
		protected override void PreImportDelete([NotNull] DataRow row)
			{
			// The base handling runs first. Then the stored document is cached under the row key,
			// so a later pre-write for the same key can merge an image into it. A repeated key
			// replaces the earlier cached copy rather than throwing on a duplicate Add.
			base.PreImportDelete(row);
			var data = GetExistingData(row);
			if (data != null)
				{
				var key = GetRowKey(row);
				if (VersionedData.ContainsKey(key))
					VersionedData[key] = data;
				else
					VersionedData.Add(key, data);
				}
			}

		public override PreWriteDataRow GetPreWriteFunctionForUpdate()
			{
			return PreWriteCheckVersion;
			}

		/// <summary>
		/// Gatekeeper for imported updates. The profile check runs first, and any result other than
		/// Ok is returned at once, leaving the row as it came. A document blob that cannot be
		/// loaded aborts the write. When the incoming document is marked UpdateImageOnly, the row's
		/// doc column is rewritten to the stored document carrying the new image, so the stored
		/// fields other than the image survive the import. If no stored document is found, the row
		/// is written as supplied.
		/// </summary>
		private PreWriteResultEnum PreWriteCheckVersion([NotNull] DataRow row, out string reason)
			{
			// Check that this row can be changed to its Profile 
			var preWriteResult = PreWriteChangeProfile(row, out reason);
			if (preWriteResult != PreWriteResultEnum.Continue)
				return preWriteResult;

			// Get the blob for this row, we will need it regardless
			var blob = GetColumnAsBlob(colDoc, row);

			// Check if this blob is partial function
			var cr1 = new CompanyHeaderDoc();
			if (!cr1.Load(blob, true))
				return PreWriteResultEnum.Fail;

			if (cr1.UpdateImageOnly)
				{
				// Obtain the data that we are replacing with this image, in order to do a PreImportDelete
				CompanyHeaderDoc existingBlob;
				var rowKey = GetRowKey(row);
				// Prefer the copy cached by PreImportDelete, taken before the row was deleted
				// during import. Fall back to reading the database only when no cached copy exists
				// for this key.
				if (VersionedData.TryGetValue(rowKey, out existingBlob) && existingBlob != null)
					{
					// This data has already been saved as versioned row, so replace it with its image
					ReplaceImage(cr1, existingBlob, row);
					}
				else
					{
					// This existing data has not been saved, so retrieve it from the database, convert and save it back
					existingBlob = GetExistingData(row);
					if (existingBlob != null)
						{
						// now replace the image and save
						ReplaceImage(cr1, existingBlob, row);
						}
					}
				}
			return PreWriteResultEnum.Continue;
			}

		#endregion

		#region Async logic

		#region ICompanyHeader

		/// <summary>
		/// Get CompanyHeader from the database by profile and Code
		/// </summary>
		/// <param name="profile">Client profile of requested CompanyHeader</param>
		/// <param name="code">CompanyHeader code</param>
		/// <param name="onComplete">Callback function with requested CompanyHeader. If can not get CompanyHeader with 
		/// specified profile, code from database - <null> is returned</param>
		public void GetAsync(string profile, string code, Action<byte[]> onComplete)
			{
			if (onComplete == null)
				return;
			byte[] bytes;
			// A failed read is passed to the callback as null.
			if (!Get(profile, code, out bytes))
				bytes = null;
			onComplete(bytes);
			}

		/// <summary>
		/// Add new record to the database by CompanyHeader object
		/// </summary>
		/// <param name="profile">Client profile of new CompanyHeader</param>
		/// <param name="data">CompanyHeader</param>
		/// <param name="onComplete">Callback function with true if added successfully, and false otherwise</param>
		public void AddUpdateAsync(string profile, string code, [NotNull] CompanyHeaderDocData data, Action<bool> onComplete)
			{
			// The existence check uses the code argument, but Add stores data.Code, so the two
			// should agree for the record to be found again.
			var success = Exists(profile, code) ? Update(profile, code, data) : Add(profile, data);
			if (onComplete != null)
				onComplete(success);
			}

		/// <summary>
		/// Delete CompanyHeader record to the database by CompanyHeader object profile and code
		/// </summary>
		/// <param name="profile">Client profile of new CompanyHeader</param>
		/// <param name="code">CompanyHeader unique code</param>
		/// <param name="onComplete">Callback function with true if deleted successfully, and false otherwise</param>
		public void DeleteAsync(string profile, string code, Action<bool> onComplete)
			{
			var success = Delete(profile, code);
			if (onComplete != null)
				onComplete(success);
			}

		/// <summary>
		/// Delete list of companyHeader at a time
		/// </summary>
		/// <param name="keys">List of keys</param>
		/// <param name="onComplete">Callback function which provides an actual list of keys which have successfully
        /// deleted</param>
		public void DeleteListAsync([NotNull] List<CompanyHeaderKey> keys, Action<List<CompanyHeaderKey>> onComplete)
			{
			var actualKeys = new List<CompanyHeaderKey>();
			foreach (var key in keys)
                {
				// Each key is deleted on its own. Keys whose delete fails are simply left out of
				// the reported list.
				if (Delete(key.Profile, key.Code))
					actualKeys.Add(key);
				}
			if (onComplete != null)
				onComplete(actualKeys);
			}

		/// <summary>
		/// Make new copy with new code 
		/// from existing CompanyHeader specified by profile and code
		/// </summary>
		/// <param name="profile">Client profile of original CompanyHeader</param>
		/// <param name="code">CompanyHeader unique code in the profile</param>
		/// <returns>The new selection item if duplicate is created successfully in the same profile; null otherwise</returns> 
		public CompanyHeaderSelectionItem Duplicate(string profile, string code)
			{
			CompanyHeaderDoc doc;
			CompanyHeaderSelectionItem result = null;
			if (Get(profile, code, out doc))
				{
				// The new code is checked only against codes in the same profile. The copy is
				// added under that profile with only its code changed.
				var newCode = GetNewCode(profile, code);
				doc.Code = newCode;
				if (Add(profile, doc))
					{
					result = new CompanyHeaderSelectionItem();
					result.Profile = profile;
					result.Code = newCode;
					result.Name = doc.Name;
					}
				}
			return result;
			}

		public void DuplicateAsync(string profile, string code, Action<CompanyHeaderSelectionItem> onComplete)
			{
			onComplete(Duplicate(profile, code));
			}

		/// <summary>
		/// Finds a free code by incrementing the given code until no duplicate is found in the profile
		/// </summary>
		/// <returns>Code (a fairly free code). Null if fails.</returns>
		private string GetNewCode(string profile, string code)
			{
			var result = code;
			var allusedCodes = new HashSet<string>();

			DataRowCollection rows;
			// Passing a null code drops the code filter, so every code in the profile is read. If
			// the read fails, the method returns null.
			var success = GetDataRows(new[] { colCode }, GetWhereConditions(profile, null), null, out rows);
			if (!success)
				return null;

			foreach (DataRow row in rows)
				allusedCodes.Add(GetColumnAsString(colCode, row));
			// The set holds only codes already used in this profile. The code is incremented
			// within the 32-character column limit until it is not in the set, so a free code
			// results as of this read.
			while (allusedCodes.Contains(result))
				{
				SysString.IncrementCode(ref result, dbLengthCode);
				}

			return result;
			}

		/// <summary>
		/// Asynchronously get a list of .SelectionItems for CompanyHeader
		/// </summary>
		/// <param name="profiles">Client profiles where to look for. List of profiles IDs, or null for all.</param>
		/// <param name="onComplete">Callback function the list of .SelectionItems. 
		/// Can be <null>, just because there is no profiles to provide access</param>
		/// <param name="nullForAllProfilesMeansOnlyValidProfiles">If is true and null 
		/// passed as profiles parameter then the only items fromm valid profiles are qquering</param>
		public void GetSelectionItemsAsync(List<string> profiles, bool nullForAllProfilesMeansOnlyValidProfiles, Action<ObservableCollection<CompanyHeaderSelectionItem>> onComplete)
			{
			if (nullForAllProfilesMeansOnlyValidProfiles && profiles == null)
				profiles = new List<string>(_coreTables.GetValidProfiles());

			if (onComplete != null)
				{
				var items = GetSelectionItems(profiles, nullForAllProfilesMeansOnlyValidProfiles);
				onComplete(items == null
						   ? new ObservableCollection<CompanyHeaderSelectionItem>()
						   : new ObservableCollection<CompanyHeaderSelectionItem>(items));
				}
			}

		/// <summary>
		/// Asynchronously get a list of .SelectionItems for CompanyHeader
		/// </summary>
		/// <param name="profiles">Client profiles where to look for. List of profiles IDs, or null for all.</param>
		/// <param name="nullForAllProfilesMeansOnlyValidProfiles">If is true and null 
		/// passed as profiles parameter then the only items fromm valid profiles are qquering</param>
		/// <param name="queryParams">Pagination params</param>
		/// <param name="onComplete">Callback function the list of .SelectionItems. 
		/// Can be <null>, just because there is no profiles to provide access</param>
		public void GetSelectionItemsAsync([CanBeNull] List<string> profiles, bool nullForAllProfilesMeansOnlyValidProfiles, [CanBeNull] CompanyHeaderPagedQueryParams queryParams, [NotNull] Action<ObservableCollection<CompanyHeaderSelectionItem>, CompanyHeaderPagedQueryParams> onComplete)
			{
			// The same substitution happens again inside GetSelectionItems; here it only fixes the
			// list before that call.
			if (nullForAllProfilesMeansOnlyValidProfiles && profiles == null)
				profiles = new List<string>(_coreTables.GetValidProfiles());

			var selectionItems = GetSelectionItems(profiles, nullForAllProfilesMeansOnlyValidProfiles, queryParams);
			onComplete(selectionItems == null
					   		? new ObservableCollection<CompanyHeaderSelectionItem>()
					   		: new ObservableCollection<CompanyHeaderSelectionItem>(selectionItems), queryParams);
			}

		/// <summary>
		/// Async check if CompanyHeader is already exists by profile and code
		/// </summary>
		/// <param name="profile">Client profile. Can be null. In this case the
		/// function will check if such code already exist for any profile</param>
		/// <param name="code">CompanyHeader unique code</param>
		/// <param name="onComplete">Callback function with true if CompanyHeader already exists</param>
		public void ExistsAsync(string profile, string code, Action<bool> onComplete)
			{
			SysAction.RunAction(onComplete, Exists(profile, code));
			}

		/// <summary>
		/// Asynchronously get a list of .SelectionItems for search query
		/// </summary>
		/// <param name="profiles">Client profiles where to look for. List of profiles IDs, or null for all</param>
		/// <param name="queryParams">Pagination params</param>
		/// <param name="onComplete">Callback function with the list of .SelectionItems. 
		/// Can be <null>, just because there is no profiles to provide access</param>
		public void GetSearchSelectionItemsAsync([CanBeNull] List<string> profiles, [CanBeNull] CompanyHeaderPagedQueryParams queryParams, [NotNull] Action<ObservableCollection<CompanyHeaderSelectionItem>, CompanyHeaderPagedQueryParams> onComplete)
			{
			var selectionItems = GetSearchSelectionItems(profiles, queryParams);
			onComplete(selectionItems == null
					   		? new ObservableCollection<CompanyHeaderSelectionItem>()
					   		: new ObservableCollection<CompanyHeaderSelectionItem>(selectionItems), queryParams);
			}
		#endregion
		#endregion
		#endregion		
		}
}
