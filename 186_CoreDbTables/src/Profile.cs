/*
 * Stores profile rows in the "profiles" table and answers lookups, reads and writes against them.
 * Code and name lookups go through two lowercase-keyed dictionaries, which are built on first use
 * and cached per table identity in the shared CoreTables.ProfileCache. When several rows share a
 * key, nested priority lists pick one by the kind of application, then by installed version, then
 * by lowest ID. Row reads and writes pass through the base table's filter conditions and
 * compressed document column, and updates recompute the CRC just before writing. ResetCache drops
 * the cached dictionaries so the next lookup rebuilds them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using Core.Busi;
using Core.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.ScaledXML;
using DatabaseTable = Core.Db.Database.Table;

namespace Core.Db.Tables
{
	/// <summary>
	/// Table of profiles.
	/// </summary>
	[Serializable]
	public class Profile : DalmeNixInstanceTable, IProfile
	{
		/// <summary>
		/// Column positions follow the order of the array in CreateTableLayout; every row read,
		/// condition and ColumnValue uses these numbers, so reordering either side mismatches the
		/// columns.
		/// </summary>
		private const int colID = 0;
		private const int colApp = 1;
		private const int colCode = 2;
		private const int colName = 3;
		private const int colFolder = 4;
		private const int colCRC = 5;
		private const int colDoc = 6;
		private const int colBaseInstance = 7;

		/// <summary>
		/// Maximum stored lengths of the code, name and folder string columns, passed to their
		/// Column definitions.
		/// </summary>
		internal const int dbLengthCode = 10;
		internal const int dbLengthName = 40;
		internal const int dbLengthFolder = 24;

		/// <summary>
		/// Static lock shared by every Profile instance, guarding only the add and remove
		/// operations on CoreTables.ProfileCache; the per-identity cache items are locked
		/// separately.
		/// </summary>
		private static readonly object _syncRoot = new object();

		/// <summary>
		/// Lookup tree per key: application priority, then version priority, then ID, then item.
		/// GetItemFromKey relies on each level walking its keys in sorted order.
		/// </summary>
		private class IDPriorityList : SysSortedList<int, ProfileLookupItem> {}
		private class VersionPriorityList : SysSortedList<VersionPriorityEnum,IDPriorityList> {}
		private class AppPriorityList : SysSortedList<AppPriorityEnum,VersionPriorityList> {}
		private class ProfilePriorityList : Dictionary<string,AppPriorityList> {}
		/// <summary>
		/// Used as a set of installed version values for one profile ID; the dictionary values are
		/// always null.
		/// </summary>
		private class IDVersionList : Dictionary<string, object> {}
		/// <summary>
		/// Maps a profile ID to the set of versions recorded for it in the installed profile table.
		/// </summary>
		private class InstalledIDList : Dictionary<int, IDVersionList> {}

		[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
		private enum AppPriorityEnum { Current, Jalterel, NonXactCentral, XactCentral }
		[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
		private enum VersionPriorityEnum { Current, Other, None }

		#region "GetLayout"
		/// <summary>
		/// Built on the first call to GetLayout and reused by every Profile constructed afterwards.
		/// </summary>
		private static TableLayout _layout;

		/// <summary>
		/// Gets the layout for this <see cref="Table"/>.
		/// </summary>
		/// <returns>The created layout for this <see cref="Table"/>.</returns>
		[NotNull]
		public static TableLayout GetLayout()
		{
			return _layout ?? (_layout = CreateTableLayout());
		}

		[NotNull]
		private static TableLayout CreateTableLayout()
		{
			// base_instance is the only column that is not nullable, and it defaults to "0"; the
			// doc column is created through XactDocColumn rather than a plain Column.
			var tableCols = new[] 
			{
				new Column("id", Column.DataTypeEnum.Integer, false, 0, 0),
				new Column("app", Column.DataTypeEnum.Integer, true, 0, 0),
				new Column("code", Column.DataTypeEnum.String, true, dbLengthCode, 0),
				new Column("name", Column.DataTypeEnum.String, true, dbLengthName, 0),
				new Column("folder", Column.DataTypeEnum.String, true, dbLengthFolder, 0),
				new Column("crc", Column.DataTypeEnum.Integer, true, 0, 0),
				Column.XactDocColumn("doc", true, 4096), 
				new Column("base_instance", Column.DataTypeEnum.Integer, false, 0, 0, false, false, "0")
			};

			// indexes defined for regular tables
			var indexes = new[] 
			{
				new Index("i0", new[] { tableCols[colBaseInstance], tableCols[colID] }, true, true),
			};

			// construct this TableLayout
			return new TableLayout("profiles", tableCols, indexes);
		}

		/// <summary>
		/// Constructs a new instance of the <see cref="Profile"/> class.
		/// </summary>
		/// <param name="database">The database that contains this <see cref="Table"/>.</param>
		/// <param name="tableOwner">The owner of this <see cref="Table"/> in the event more than one datasource has the same table name.</param>
		/// <param name="coreTables">The set of tables this <see cref="Table"/> belongs to.</param>
		public Profile([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
			: base(GetLayout(), database, tableOwner, coreTables) { }

		/// <summary>
		/// Constructs a new instance of the <see cref="Profile"/> as a copy of an already instantiated <see cref="Table"/>.
		/// </summary>
		/// <param name="table">The <see cref="Table"/> that is to be copied.</param>
		public Profile([NotNull] Profile table)
			: base((DalmeNixInstanceTable)table) { }

		/// <inheritdoc />
		public override ITable ConstructCopy()
		{
			return new Profile(this);
		}
		#endregion

		#region "Overrides"
		/// <inheritdoc />
		public override int BaseInstanceColumn { get { return colBaseInstance; } }
		#endregion

		#region "Helper routines"
		/// <summary>
		/// Both dictionaries are filled together by InitializeCaches, so the first access to either
		/// code or name lookup builds both while holding the cache item's lock.
		/// </summary>
		private Dictionary<string,ProfileLookupItem> CodeCache
		{
			get
			{
				var cache = IdentityCache;
				lock (cache)
				{
					if (cache.ByCode == null)
						InitializeCaches(cache);
					return cache.ByCode;
				}
			}
		}

		private Dictionary<string,ProfileLookupItem> NameCache
		{
			get
			{
				var cache = IdentityCache;
				lock (cache)
				{
					if (cache.ByName == null)
						InitializeCaches(cache);
					return cache.ByName;
				}
			}
		}

		/// <summary>
		/// Keyed by the lowercased Identity, so identities that differ only in case share one cache
		/// item; a new item starts with null dictionaries and is filled lazily.
		/// </summary>
		private ProfileCacheItem IdentityCache
		{
			get
			{
				var identity = Identity.ToLower();
				lock (_syncRoot)
				{
					ProfileCacheItem item;
					if (!CoreTables.ProfileCache.TryGetValue(identity, out item))
					{
						item = new ProfileCacheItem();
						CoreTables.ProfileCache.Add(identity, item);
					}
					return item;
				}
			}
		}

		/// <summary>
		/// An id of -1 means no ID filter, leaving only the filter-level conditions; any other
		/// value also matches that ID.
		/// </summary>
		internal WhereConditions GetWhereConditions(int id)
		{
			var conditions = GetFilterConditions(FilterLevel);

			// add specific key
			if (id != -1)
				conditions.And(new WhereCondition(colID, id));

			return conditions;
		}
		#endregion

		#region "IProfile Members"
		/// <inheritdoc />
		public override void ResetCache()
		{
			// Removing the entry makes the next CodeCache or NameCache access rebuild from the
			// database; the installed profile cache is reset too, because version priority is read
			// from it.
			lock (_syncRoot)
			{
				CoreTables.ProfileCache.Remove(Identity.ToLower());
			}

			if (CoreTables.InstalledProfileTable != null)
				((DatabaseTable)CoreTables.InstalledProfileTable).ResetCache();

			SyncWithShared();
			ProfileMethods.ResetCache(Identity);
		}

		/// <inheritdoc />
		public void SyncWithShared()
		{
			// Copies only local profiles whose ID is absent from the shared table; shared entries
			// that already exist are not compared or changed, and nothing is removed.
			if (CoreTables.SharedProfileTable == null)
				return;
			if (!Exists())
				return;

			// get shared profiles
			SharedRecs sharedRecs;
			if (!CoreTables.SharedProfileTable.GetRecs(out sharedRecs))
				return;

			// get local profiles
			List<ProfileRecord> localRecs;
			// Unknown skips the application filter and false keeps system-code rows, so every
			// local profile at this filter level is considered.
			if (!GetRecs(ApplicationEnum.Unknown, false, out localRecs))
				return;

			// compare local against shared
			foreach (var locRec in localRecs)
				if (!sharedRecs.ContainsKey(locRec.ID))
				{
					var sharedProfile = new SharedProfileRecord
					{
						ID = locRec.ID,
						Application = locRec.Application,
						Code = locRec.Code,
						Folder = locRec.Folder,
					};
					CoreTables.SharedProfileTable.AddOrUpdate(false, sharedProfile);
				}
		}

		/// <inheritdoc />
		public int LookupID([NotNull] string name, out string code)
		{
			// Keys are lowercased here and in InitializeCaches, making lookups case-insensitive; a
			// miss returns -1 with a null code.
			var key = name.ToLower();
			ProfileLookupItem item;
			if (NameCache.TryGetValue(key, out item))
			{
				code = item.Code;
				return item.ID;
			}
			code = null;
			return -1;
		}

		/// <inheritdoc />
		public int LookupIDFromCode([NotNull] string profileCode)
		{
			// Returns the ID of the highest-ranked profile for the code, or -1 when no row has it.
			var key = profileCode.ToLower();
			ProfileLookupItem item;
			return CodeCache.TryGetValue(key, out item) ? item.ID : -1;
		}

		/// <inheritdoc />
		public int LookupName(string code, out string name)
		{
			// A null code is looked up under an empty-string key instead of throwing.
			var key = code != null ? code.ToLower() : string.Empty;
			ProfileLookupItem item;
			if (CodeCache.TryGetValue(key, out item))
			{
				name = item.Name;
				return item.ID;
			}
			name = null;
			return -1;
		}
		#endregion
		
		/// <summary>
		/// Helper method to fill the code and name lookup caches with the most applicable profile for each key.
		/// </summary>
		/// <param name="item">The cache item to fill.</param>
		private void InitializeCaches([NotNull] ProfileCacheItem item)
		{
			// The dictionaries are assigned before the query, so if GetDataRows fails they stay
			// empty but non-null and are not rebuilt until ResetCache.
			item.ByCode = new Dictionary<string, ProfileLookupItem>();
			item.ByName = new Dictionary<string, ProfileLookupItem>();

			// get rows (filtered if level requires it)
			var cols = new[] { colID, colApp, colCode, colName };
			DataRowCollection rows;
			if (!GetDataRows(cols, GetFilterConditions(FilterLevel), null, out rows))
				return;

			// Example: code "ab" on row 5 from XactCentral and on row 9 from the current
			// application with the current version installed; row 9 sits under Current/Current, so
			// "ab" resolves to 9.
			var installedList = GetInstalledVersions();

			var codeList = new ProfilePriorityList();
			var nameList = new ProfilePriorityList();
			foreach (DataRow row in rows)
			{
				var lookupItem = new ProfileLookupItem
				{
					ID = GetColumnAsInteger(colID, row),
					Code = GetColumnAsString(colCode, row, false),
					Name = GetColumnAsString(colName, row, false)
				};
				var app = (ApplicationEnum)GetColumnAsInteger(colApp, row);

				// The same item is ranked separately under its code key and under its name key, so
				// a code and a name lookup can resolve to different rows.
				AddLookupItem(lookupItem, app, lookupItem.Code.ToLower(), codeList, installedList);
				AddLookupItem(lookupItem, app, lookupItem.Name.ToLower(), nameList, installedList);
			}

			foreach (var codeKey in codeList.Keys)
				item.ByCode.Add(codeKey, GetItemFromKey(codeKey, codeList));
			foreach (var nameKey in nameList.Keys)
				item.ByName.Add(nameKey, GetItemFromKey(nameKey, nameList));
		}

		/// <summary>
		/// An ID with no installed versions gets an empty version set and therefore ranks as
		/// VersionPriorityEnum.None.
		/// </summary>
		private static void AddLookupItem([NotNull] ProfileLookupItem item, ApplicationEnum app, [NotNull] string key, ProfilePriorityList priorityList, [NotNull] InstalledIDList installedList)
		{
			IDVersionList idVersionList;
			if (!installedList.TryGetValue(item.ID, out idVersionList))
				idVersionList = new IDVersionList();

			var list = GetIDPriorityList(idVersionList, GetVersionPriorityList(app, GetAppPriorityList(key, priorityList)));
			if (list != null)
				list.Add(item.ID, item);
		}

		/// <summary>
		/// Returns the application level for the key, creating and storing it the first time the
		/// key is seen.
		/// </summary>
		private static AppPriorityList GetAppPriorityList([NotNull] string key, ProfilePriorityList list)
		{
			if (list == null)
				return null;

			AppPriorityList newList;
			if (!list.TryGetValue(key, out newList))
			{
				newList = new AppPriorityList();
				list.Add(key, newList);
			}
			return newList;
		}

		private static VersionPriorityList GetVersionPriorityList(ApplicationEnum app, AppPriorityList list)
		{
			if (list == null)
				return null;

			// XactCentral is tested before the current application, so an XactCentral row always
			// ranks last even when XactCentral is the running application. Any other application
			// that is neither current nor Jalterel ranks as NonXactCentral.
			var appPriority = app == ApplicationEnum.XactCentral 
				? AppPriorityEnum.XactCentral
				: app == ApplicationData.Application 
					? AppPriorityEnum.Current
					: app == ApplicationEnum.Jalterel
						? AppPriorityEnum.Jalterel
						: AppPriorityEnum.NonXactCentral;

			VersionPriorityList newList;
			if (!list.TryGetValue(appPriority, out newList))
			{
				newList = new VersionPriorityList();
				list.Add(appPriority, newList);
			}
			return newList;
		}

		/// <summary>
		/// Example: two current-application rows, ID 3 not installed and ID 7 installed only in
		/// another version; 7 ranks Other and 3 ranks None, so 7 wins despite the higher ID.
		/// </summary>
		private static IDPriorityList GetIDPriorityList(IDVersionList idVersionList, VersionPriorityList list)
		{
			if (list == null)
				return null;

			// lookup version priority (cur, other, none)
			var priority = VersionPriorityEnum.None;
			// Current only when the stored value of the running version is among the ID's
			// installed versions; any other installed version ranks as Other.
			if (idVersionList != null && idVersionList.Count > 0)
				priority = idVersionList.ContainsKey(VersionData.CurrentVersionStoredValue) ? VersionPriorityEnum.Current : VersionPriorityEnum.Other;

			// lookup version priority list
			IDPriorityList newList;
			if (!list.TryGetValue(priority, out newList))
			{
				newList = new IDPriorityList();
				list.Add(priority, newList);
			}
			return newList;
		}

		/// <summary>
		/// When there is no installed profile table or its Get returns null, the map is empty and
		/// every profile ranks as None.
		/// </summary>
		private InstalledIDList GetInstalledVersions()
		{
			var list = new InstalledIDList();

			var installedArray = _coreTables.InstalledProfileTable != null ? _coreTables.InstalledProfileTable.Get(null, -1) : null;
			if (installedArray != null)
			{
				foreach (var installed in installedArray)
				{
					IDVersionList versionList;
					if (!list.TryGetValue(installed.ID, out versionList))
					{
						versionList = new IDVersionList();
						list.Add(installed.ID, versionList);
					}
					versionList.Add(installed.Version, null);
				}
			}

			return list;
		}

		// Helper to find most applicable profile by application priority, then installed version.
		private static ProfileLookupItem GetItemFromKey([NotNull] string key, [NotNull] ProfilePriorityList profileList)
		{
			// Walks the nested sorted lists in key order, so the first non-empty ID list wins:
			// application priority first (Current, Jalterel, NonXactCentral, XactCentral), then
			// version priority (Current, Other, None), then lowest ID. Returns null only when no
			// list under the key holds an item.
			AppPriorityList appList;
			if (profileList.TryGetValue(key, out appList) && appList != null)
				foreach (var versoinList in appList.Values)
					if (versoinList != null)
						foreach (var idList in versoinList.Values)
							if (idList != null && idList.Count > 0)
								return idList.Values[0];

			return null;
		}

		#region "GetByID"
		/// <inheritdoc />
		public bool Exists(int id)
		{
			// Asks the count for at most one match, since only existence matters.
			return Count(GetWhereConditions(id), 1) > 0;
		}

		/// <inheritdoc />
		public int Count(int id, int atMost)
		{
			return Count(GetWhereConditions(id), atMost);
		}

		/// <inheritdoc />
		public bool Get(int id, out ProfileRecord record)
		{
			// The out record is always a new non-null object, even when false is returned.
			record = new ProfileRecord();
			var gotRecord = false;

			DataRowCollection rows;
			if (GetDataRows(GetRecColumns(), GetWhereConditions(id), null, out rows) && rows.Count > 0)
			{
				FillRecordFromRow(record, rows[0]);
				gotRecord = true;
			}
			return gotRecord;
		}

		/// <inheritdoc />
		public bool GetFirst(ApplicationEnum app, string profile, bool isName, out ProfileRecord record)
		{
			record = new ProfileRecord();
			var gotRecord = false;

			// Only rows matching both the application and either the name or the code column
			// qualify; the first row in ID order is returned.
			var conditions = GetWhereConditions(-1);
			conditions.And(new WhereCondition(colApp, app));
			conditions.And(new WhereCondition(isName ? colName : colCode, profile));

			// sort by id
			var order = new OrderBy[] { new OrderBy(colID, false) };

			DataRowCollection rows;
			if (GetDataRows(GetRecColumns(), conditions, order, out rows) && rows.Count > 0)
			{
				FillRecordFromRow(record, rows[0]);
				gotRecord = true;
			}
			return gotRecord;
		}

		[NotNull]
		private static int[] GetRecColumns()
		{
			// Base instance is not read back; writes set it from this table's BaseInstance.
			return new[] { colID, colApp, colCode, colName, colFolder, colCRC, colDoc };
		}

		/// <summary>
		/// The doc is assigned only when decompression succeeds, and a reset-CRC signal stores null
		/// instead; TestCRC then compares the record with the CRC column value.
		/// </summary>
		private void FillRecordFromRow([NotNull] ProfileRecord record, [NotNull] DataRow row)
		{
			FillItemFromRow(record, row);

			bool resetCRC;
			var newProfileDoc = new ProfileDoc();
			if (GetDecompressedDocFromRow(colDoc, row, newProfileDoc, out resetCRC))
				record.ProfileDoc = resetCRC ? null : newProfileDoc;

			record.TestCRC(GetColumnAsInteger(colCRC, row));
		}

		/// <summary>
		/// Shared by selection items and full records; ProfileRecord reuses it through
		/// FillRecordFromRow, so the five basic columns are read the same way everywhere.
		/// </summary>
		private void FillItemFromRow([NotNull] ProfilesSelectionItem item, DataRow row)
		{
			item.ID = GetColumnAsInteger(colID, row);
			item.Application = (ApplicationEnum)GetColumnAsInteger(colApp, row);
			item.Code = GetColumnAsString(colCode, row);
			item.Name = GetColumnAsString(colName, row);
			item.Folder = GetColumnAsString(colFolder, row);
		}
		#endregion
		#region "GetSelectionItems"
		/// <inheritdoc />
		public List<ProfilesSelectionItem> GetSelectionItems(ApplicationEnum[] apps)
		{
			var cols = new[] { colID, colApp, colCode, colName, colFolder };
			var conditions = GetFilterConditions(FilterLevel);
			// A null apps array applies no application filter; otherwise the app values are
			// converted to ints for an InList condition.
			if (apps != null)
			{
				var appInts = new List<int>();
				foreach (var app in apps)
					appInts.Add((int)app);
				conditions.And(new WhereCondition(colApp, WhereCondition.CompareTypeEnum.InList, appInts.ToArray()));
			}

			DataRowCollection rows;
			if (!GetDataRows(cols, conditions, null, out rows))
				return null;

			var list = new List<ProfilesSelectionItem>();
			foreach (DataRow row in rows)
			{
				var item = new ProfilesSelectionItem();
				FillItemFromRow(item, row);
				list.Add(item);
			}
			return list;
		}
		#endregion

		#region "GetRecs"
		/// <summary>
		/// Returns false with null recs only when the query fails; null rows are skipped, so recs
		/// may be shorter than rows.Count.
		/// </summary>
		private bool GetRecs([CanBeNull] WhereConditions where, out List<ProfileRecord> recs)
		{
			DataRowCollection rows;
			if (!GetDataRows(GetRecColumns(), where, null, out rows))
			{
				recs = null;
				return false;
			}

			recs = new List<ProfileRecord>(rows.Count);
			foreach (DataRow row in rows)
				if (row != null)
				{
					var newProfile = new ProfileRecord();
					FillRecordFromRow(newProfile, row);
					recs.Add(newProfile);
				}
			return true;
		}

		/// <inheritdoc />
		public bool GetRecs([NotNull] List<int> ids, out List<ProfileRecord> recs)
		{
			// setup where conditions
			var conditions = GetWhereConditions(-1);
			conditions.And(new WhereCondition(colID, WhereCondition.CompareTypeEnum.InList, ids.ToArray()));

			return GetRecs(conditions, out recs);
		}

		/// <inheritdoc />
		public bool GetRecs(ApplicationEnum app, bool excludeSystem, out List<ProfileRecord> recs)
		{
			// setup where conditions
			var conditions = GetWhereConditions(-1);
			// When excludeSystem is set, rows whose code equals "00" are dropped.
			if (excludeSystem)
				conditions.And(new WhereCondition(colCode, WhereCondition.CompareTypeEnum.NotEqual, "00"));
			if (app != ApplicationEnum.Unknown)
				conditions.And(new WhereCondition(colApp, app));

			return GetRecs(conditions, out recs);
		}
		#endregion
		#region "AddUpdateDelete"
		/// <summary>
		/// Compression failure aborts before any column values exist, so Add and Update write
		/// nothing and return false.
		/// </summary>
		private bool GetColumnValuesFromRec([NotNull] ProfileRecord record, [CanBeNull] out ColumnValue[] columnValues)
		{
			byte[] profileDocBytes;
			if (!CompressDoc(record.ProfileDoc, colDoc, out profileDocBytes))
			{
				columnValues = null;
				return false;
			}

			columnValues = new[]
			{
				new ColumnValue(colBaseInstance, BaseInstance),
				new ColumnValue(colID, record.ID),
				new ColumnValue(colApp, record.Application),
				new ColumnValue(colCode, record.Code),
				new ColumnValue(colName, record.Name),
				new ColumnValue(colFolder, record.Folder),
				new ColumnValue(colCRC, record.CRC),
				new ColumnValue(colDoc, profileDocBytes),
			};
			return true;
		}

		/// <inheritdoc />
		public bool Add([NotNull] ProfileRecord record)
		{
			ColumnValue[] columnValues;
			if (!GetColumnValuesFromRec(record, out columnValues))
				return false;

			// add row
			return Insert(columnValues);
		}

		/// <inheritdoc />
		public bool Update(int id, [NotNull] ProfileRecord record)
		{
			ColumnValue[] columnValues;
			if (!GetColumnValuesFromRec(record, out columnValues))
				return false;

			// update row and return result
			return Update(columnValues, GetWhereConditions(id)) > 0;
		}

		/// <inheritdoc />
		public bool Delete(int id)
		{
			// delete row and return result
			return Delete(GetWhereConditions(id)) > 0;
		}
		#endregion

		#region "Async Methods"
		/// <inheritdoc />
		public void LookupNameAsync(string code, Action<string> onComplete)
		{
			// Each of these methods runs synchronously on the calling thread and then calls the
			// callback once; a lookup miss passes null.
			string name;
			LookupName(code, out name);
			if (onComplete != null)
				onComplete(name);
		}

		/// <inheritdoc />
		public void LookupIdAsync([NotNull] string name, [CanBeNull] Action<string> onComplete)
		{
			// The callback receives the found code, not the ID.
			string code;
			LookupID(name, out code);
			if (onComplete != null)
				onComplete(code);
		}

		/// <inheritdoc />
		public void GetAsync(int id, Action<ProfileRecord> onComplete)
		{
			ProfileRecord record;
			Get(id, out record);
			if (onComplete != null)
				onComplete(record);
		}
		
		/// <inheritdoc />
		public void GetRecsAsync(ApplicationEnum app, bool excludeSystem, Action<ObservableCollection<ProfileRecord>> onComplete)
		{
			List<ProfileRecord> list;
			GetRecs(app, excludeSystem, out list);
			if (onComplete != null)
				onComplete(new ObservableCollection<ProfileRecord>(list));
		}

		/// <inheritdoc />
		public void GetSelectionItemsAsync(ApplicationEnum[] apps, Action<ObservableCollection<ProfilesSelectionItem>> onComplete)
		{
			var list = GetSelectionItems(apps);
			if (onComplete != null)
				onComplete(new ObservableCollection<ProfilesSelectionItem>(list));
		}
		#endregion

		#region "PreWrite"
		// PreWriteFunction for Update (not Adds or Deletes)
		/// <inheritdoc />
		public override PreWriteDataRow GetPreWriteFunctionForUpdate()
		{
			// Only updates recompute the CRC; inserts write the record's CRC as supplied through
			// GetColumnValuesFromRec.
			return PreWriteChangeCRC;
		}

		/// <summary>
		/// Helper routine to update the CRC whenever an update is performed.
		/// </summary>
		/// <param name="row">The <see cref="DataRow"/> whose values might be updated.</param>
		/// <param name="reason">The reason for not updating this <see cref="DataRow"/> (if possible).</param>
		/// <returns>The result telling whether the values should be written.</returns>
		private PreWriteResultEnum PreWriteChangeCRC(DataRow row, out string reason)
		{
			// call base.  If anything but Write is returned, return it
			var preWriteResultEnum = PreWriteChangeFilterColumns(row, out reason);
			if (preWriteResultEnum != PreWriteResultEnum.Continue)
				return preWriteResultEnum;

			// update crc.
			var record = new ProfileRecord();
			FillRecordFromRow(record, row);
			SetColumnValue(row, colCRC, record.CRC);

			return PreWriteResultEnum.Continue;
		}
		#endregion
	}

	#region "Nested Classes"
	internal class ProfileLookupItem
	{
		internal int ID;
		internal string Code;
		internal string Name;
	}

	[Serializable]
	internal class ProfileCacheItem
	{
		/// <summary>
		/// Null means not yet built; CodeCache and NameCache test this to decide when to call
		/// InitializeCaches.
		/// </summary>
		internal Dictionary<string, ProfileLookupItem> ByName;
		internal Dictionary<string,ProfileLookupItem> ByCode;
	}

	/// <summary>
	/// Maps lowercased table identities to their cache items; the protected constructor lets this
	/// Dictionary subclass be deserialized.
	/// </summary>
	[Serializable]
	internal class IdentityProfileItemCache : Dictionary<string, ProfileCacheItem>
	{
		public IdentityProfileItemCache() {}

		protected IdentityProfileItemCache(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {}
	}
	#endregion
}
