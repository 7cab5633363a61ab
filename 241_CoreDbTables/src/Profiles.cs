/*
 * Defines the "profiles" table layout, reads its rows into ProfileRecord and ProfilesSelectionItem
 * objects, and recomputes the crc column before each update. It also builds a lookup cache per
 * table identity that maps each lowercased code and name to one ProfileLookupItem. When several
 * rows share a key, the winner is chosen through nested sorted lists ranked by application, then
 * by installed version, then by ID. The cache lives in CoreTables.ProfileCache and is shared by
 * every Profile instance with the same identity; ResetCache drops it so that the next lookup
 * rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Core.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys.NoRes;
using Core.Sys.PCL;
using Core.Sys.Zip;
using Jalterel.Core.Collections;

namespace Core.Db.Tables
{
	[Serializable]
	public class Profile : DalmeNixInstanceTable, IProfile
	{
		#region Layout

		/// <summary>
		/// Built on first call to GetLayout and then reused by every Profile instance, since the
		/// field is static.
		/// </summary>
		private static TableLayout _layout;

		[NotNull]
		public static TableLayout GetLayout()
		{
			return _layout = _layout ?? CreateTableLayout();
		}

		[NotNull]
		private static TableLayout CreateTableLayout()
		{
			// Array position is the column index used throughout the class: 0 id, 1 app, 2 code, 3
			// name, 4 folder, 5 crc, 6 doc, 7 base_instance, 8 last_updated.
			var columns = new[]
			{
				new Column("id", Column.DataTypeEnum.Integer, false, 0, 0, false, true, null, string.Empty, false),
				new Column("app", Column.DataTypeEnum.Integer, true, 0, 0, false, true, null, string.Empty, false),
				new Column("code", Column.DataTypeEnum.String, true, 10, 0, false, true, null, StringCaseEnum.Upper, false),
				new Column("name", Column.DataTypeEnum.String, true, 40, 0, false, true, null, string.Empty, false),
				new Column("folder", Column.DataTypeEnum.String, true, 24, 0, false, true, null, string.Empty, false),
				new Column("crc", Column.DataTypeEnum.Integer, true, 0, 0, false, true, null, string.Empty, false),
				Column.XactDocColumn("doc", true, 4096),
				new Column("base_instance", Column.DataTypeEnum.Integer, false, 0, 0, false, false, "0"),
				Column.LastUpdatedColumn("last_updated"),
			};
			// The index covers base_instance followed by id, so base_instance is the leading
			// column.
			var indexColumns = new[] { columns[7], columns[0] };
			var indexes = new[] { new Index("i0", indexColumns, true, true) };
			return new TableLayout("profiles", columns, indexes);
		}

		public Profile([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
			: base(GetLayout(), database, tableOwner, coreTables) {}

		public Profile([NotNull] Profile table)
			: base(table) {}

		public override ITable ConstructCopy()
			=> new Profile(this);

		#endregion

		/// <summary>
		/// Must match the position of base_instance in the column array built by CreateTableLayout.
		/// </summary>
		public override int BaseInstanceColumn => 7;

		public override PreWriteDataRow GetPreWriteFunctionForUpdate() => PreWriteChangeCRC;

		/// <summary>
		/// Runs the filter-column check first and stops on any non-Valid result. Otherwise it fills
		/// a ProfileRecord from the row, including the decompressed doc, and writes the CRC that
		/// record reports into column 5.
		/// </summary>
		private PreWriteResultEnum PreWriteChangeCRC(DataRow row, out string reason)
		{
			var result = PreWriteChangeFilterColumns(row, out reason);
			if (result != PreWriteResultEnum.Valid)
				return result;

			var profile = new ProfileRecord();
			FillRecordFromRow(profile, row);

			SetColumnValue(row, 5, profile.CRC);
			return PreWriteResultEnum.Valid;
		}

		#region Caching

		/// <summary>
		/// Declaration order matters because these values are the keys of a sorted list, and
		/// GetItemFromKey takes the first non-empty bucket.
		/// </summary>
		private enum AppPriorityEnum
		{
			Current,
			Jalterel,
			NonXactCentral,
			XactCentral,
		}

		private enum VersionPriorityEnum
		{
			Current,
			Other,
			None
		}

		/// <summary>
		/// Each cache key is resolved through four levels: key to AppPriorityList, app bucket to
		/// VersionPriorityList, version bucket to IDPriorityList, and ID to item.
		/// </summary>
		private class IDPriorityList : SysSortedList<int, ProfileLookupItem> {}

		private class VersionPriorityList : SysSortedList<VersionPriorityEnum, IDPriorityList> {}

		private class AppPriorityList : SysSortedList<AppPriorityEnum, VersionPriorityList> {}

		private class ProfilePriorityList : Dictionary<string, AppPriorityList> {}

		/// <summary>
		/// Used as a set of installed versions for one profile ID; the values are always null.
		/// </summary>
		private class IDVersionList : Dictionary<string, object> {}

		private class InstalledIDList : Dictionary<int, IDVersionList> {}

		/// <summary>
		/// Both ByCode and ByName are built together on first access, under a lock on the shared
		/// cache item, so concurrent callers build them only once.
		/// </summary>
		private Dictionary<string, ProfileLookupItem> CodeCache
		{
			get
			{
				var cacheItem = IdentityCache;
				lock(cacheItem)
				{
					if (cacheItem.ByCode == null)
						InitializeCaches(cacheItem);
					return cacheItem.ByCode;
				}
			}
		}

		/// <summary>
		/// Gets or creates the cache entry for this table's identity. The key is lowercased, so
		/// identities that differ only in case share one entry.
		/// </summary>
		private ProfileCacheItem IdentityCache
		{
			get
			{
				var key = Identity.ToLower();
				var cache = CoreTables.ProfileCache;
				lock(cache)
				{
					ProfileCacheItem item;
					if (!cache.TryGetValue(key, out item))
					{
						item = new ProfileCacheItem();
						cache.Add(key, item);
					}
					return item;
				}
			}
		}

		#endregion

		#region Get

		/// <summary>
		/// Passing -1 adds no ID condition and leaves only the filter conditions for the current
		/// FilterLevel.
		/// </summary>
		internal WhereConditions GetWhereConditions(int id)
		{
			var where = GetFilterConditions(FilterLevel);
			if (id != -1)
				where.And(new WhereCondition(0, id));
			return where;
		}

		#endregion

		/// <summary>
		/// Removing the entry makes the next CodeCache access rebuild from the database. The
		/// installed-profile cache is cleared as well because InitializeCaches reads installed
		/// versions from it.
		/// </summary>
		public override void ResetCache()
		{
			var key = Identity.ToLower();
			var cache = CoreTables.ProfileCache;
			lock(cache)
				cache.Remove(key);
			if (CoreTables.InstalledProfileTable != null)
				CoreTables.InstalledProfileTable.ResetCache();
			SyncWithShared();
			ProfileMethods.ResetCache(Identity);
		}

		/// <summary>
		/// Adds to the shared profile table every profile ID it does not already hold. IDs already
		/// present are left untouched. It quietly does nothing if there is no shared table, this
		/// table does not exist, or either read fails.
		/// </summary>
		public void SyncWithShared()
		{
			if (CoreTables.SharedProfileTable == null)
				return;

			if (!Exists())
				return;

			SharedRecs sharedRecs;
			if (!CoreTables.SharedProfileTable.GetRecs(out sharedRecs))
				return;

			List<ProfileRecord> recs;
			if (!GetRecs(ApplicationEnum.None, false, out recs))
				return;

			foreach (var rec in recs)
			{
				if (!sharedRecs.ContainsKey(rec.ID))
				{
					var sharedRec = new SharedProfileRecord {ID = rec.ID, Application = rec.Application, Code = rec.Code, Folder = rec.Folder};
					CoreTables.SharedProfileTable.AddOrUpdate(false, sharedRec);
				}
			}
		}

		public int LookupName(string code, out string name)
		{
			// A null code becomes an empty key, which is then looked up like any other key.
			var key = code != null ? code.ToLower() : string.Empty;
			ProfileLookupItem item;
			if (CodeCache.TryGetValue(key, out item))
			{
				name = item.Name;
				return item.ID;
			}
			// A miss returns -1 with a null name.
			name = null;
			return -1;
		}

		/// <summary>
		/// The dictionaries are assigned before the query runs, so a failed read leaves them empty
		/// rather than null. Lookups then miss until ResetCache is called, with no retry in
		/// between.
		/// </summary>
		private void InitializeCaches([NotNull] ProfileCacheItem item)
		{
			item.ByCode = new Dictionary<string, ProfileLookupItem>();
			item.ByName = new Dictionary<string, ProfileLookupItem>();

			// Only id, app, code and name are read; folder, crc and doc are not needed for lookup.
			var selectCols = new []{ 0, 1, 2, 3 };
			DataRowCollection rows;
			if (GetDataRows(selectCols, GetFilterConditions(FilterLevel), null, out rows))
			{
				var installedList = GetInstalledVersions();
				var byCode = new ProfilePriorityList();
				var byName = new ProfilePriorityList();
				foreach (DataRow row in rows)
				{
					var lookupItem = new ProfileLookupItem
						{
							ID = GetColumnAsInteger(0, row),
							Code = GetColumnAsString(2, row, false),
							Name = GetColumnAsString(3, row, false),
						};
					var app = (ApplicationEnum)GetColumnAsInteger(1, row);

					// The same item is registered under both its code and its name, each placed by
					// its own priority chain.
					AddLookupItem(lookupItem, app, lookupItem.Code.ToLower(), byCode, installedList);
					AddLookupItem(lookupItem, app, lookupItem.Name.ToLower(), byName, installedList);
				}

				foreach (var key in byCode.Keys)
					item.ByCode.Add(key, GetItemFromKey(key, byCode));
				foreach (var key in byName.Keys)
					item.ByName.Add(key, GetItemFromKey(key, byName));
			}
		}

		private static void AddLookupItem([NotNull] ProfileLookupItem item, ApplicationEnum app, [NotNull] string key, ProfilePriorityList priorityList, [NotNull] InstalledIDList installedList)
		{
			IDVersionList idVersionList;
			// A profile with no installed record gets an empty version set, which places it in the
			// None version bucket.
			if (!installedList.TryGetValue(item.ID, out idVersionList))
				idVersionList = new IDVersionList();

			var idList = GetIDPriorityList(idVersionList, GetVersionPriorityList(app, GetAppPriorityList(key, priorityList)));
			if (idList != null)
				idList.Add(item.ID, item);
		}

		private static AppPriorityList GetAppPriorityList([NotNull] string key, ProfilePriorityList list)
		{
			if (list == null)
				return null;

			AppPriorityList reference;
			if (!list.TryGetValue(key, out reference))
			{
				reference = new AppPriorityList();
				list.Add(key, reference);
			}
			return reference;
		}

		private static VersionPriorityList GetVersionPriorityList(ApplicationEnum app, AppPriorityList list)
		{
			if (list == null)
				return null;

			AppPriorityEnum appPriority;
			// XactCentral is tested before the current application. When the current application
			// is XactCentral, its rows therefore go into the XactCentral bucket, not Current.
			if (app == ApplicationEnum.XactCentral)
				appPriority = AppPriorityEnum.XactCentral;
			else if (app == ApplicationData.Application)
				appPriority = AppPriorityEnum.Current;
			else if (app == ApplicationEnum.Jalterel)
				appPriority = AppPriorityEnum.Jalterel;
			else
				appPriority = AppPriorityEnum.NonXactCentral;

			VersionPriorityList reference;
			if (!list.TryGetValue(appPriority, out reference))
			{
				reference = new VersionPriorityList();
				list.Add(appPriority, reference);
			}
			return reference;
		}

		private static IDPriorityList GetIDPriorityList(IDVersionList idVersionList, VersionPriorityList list)
		{
			if (list == null)
				return null;

			// For example, installed versions containing the current stored DB version give
			// Current, only other versions give Other, and no installed versions give None.
			var versionPriority = VersionPriorityEnum.None;
			if (idVersionList != null && idVersionList.Count > 0)
				versionPriority = idVersionList.ContainsKey(VersionData.CurrentDbVersionStoredValue) ? VersionPriorityEnum.Current : VersionPriorityEnum.Other;

			IDPriorityList reference;
			if (!list.TryGetValue(versionPriority, out reference))
			{
				reference = new IDPriorityList();
				list.Add(versionPriority, reference);
			}
			return reference;
		}

		private InstalledIDList GetInstalledVersions()
		{
			var installedList = new InstalledIDList();
			// Builds a map from profile ID to its set of installed versions. If there is no
			// installed-profile table, the map stays empty and every profile ranks as None.
			var installedRecs = _coreTables.InstalledProfileTable != null ? _coreTables.InstalledProfileTable.Get(null, -1) : null;
			if (installedRecs != null)
			{
				foreach(var installed in installedRecs)
				{
					IDVersionList hashSet;
					if (!installedList.TryGetValue(installed.ID, out hashSet))
					{
						hashSet = new IDVersionList();
						installedList.Add(installed.ID, hashSet);
					}
					hashSet.Add(installed.Version, null);
				}
			}
			return installedList;
		}

		/// <summary>
		/// Walks the app buckets, then the version buckets, then the ID list, each in its list's
		/// order, and returns the first item found. The application rank therefore outranks the
		/// version rank, which outranks the ID.
		/// </summary>
		private static ProfileLookupItem GetItemFromKey([NotNull] string key, [NotNull] ProfilePriorityList profileList)
		{
			AppPriorityList appList;
			if ((profileList.TryGetValue(key, out appList)) && (appList != null))
			{
				foreach(var versionList in appList.Values)
				{
					if (versionList != null)
					{
						foreach(var idList in versionList.Values)
						{
							if (idList != null && idList.Count > 0)
							{
								return idList.Values[0];
							}
						}
					}
				}
			}
			return null;
		}

		[NotNull]
		private static int[] GetRecColumns()
		{
			// Selects every column except base_instance and last_updated, matching what
			// FillRecordFromRow reads.
			return new[] { 0, 1, 2, 3, 4, 5, 6 };
		}

		private void FillRecordFromRow([NotNull] ProfileRecord record, [NotNull] DataRow row)
		{
			FillItemFromRow(record, row);

			bool nullDoc;
			var doc = new ProfileDoc();
			// If decompression fails, ProfileDoc keeps whatever value ProfileRecord gives it; a
			// stored null doc sets it to null.
			if (GetDecompressedDocFromRow(6, row, doc, out nullDoc))
				record.ProfileDoc = nullDoc ? null : doc;

			record.TestCRC(GetColumnAsInteger(5, row));
		}

		/// <summary>
		/// The record returned is never null, even when the result is false. Only the first
		/// returned row is used.
		/// </summary>
		public bool Get(int id, out ProfileRecord record)
		{
			record = new ProfileRecord();
			var result = false;
			DataRowCollection rows;
			if (GetDataRows(GetRecColumns(), GetWhereConditions(id), null, out rows) && rows.Count > 0)
			{
				FillRecordFromRow(record, rows[0]);
				result = true;
			}
			return result;
		}

		private void FillItemFromRow([NotNull] ProfilesSelectionItem item, DataRow row)
		{
			item.ID = GetColumnAsInteger(0, row);
			item.Application = (ApplicationEnum)GetColumnAsInteger(1, row);
			item.Code = GetColumnAsString(2, row);
			item.Name = GetColumnAsString(3, row);
			item.Folder = GetColumnAsString(4, row);
		}

		/// <summary>
		/// Returns false with null items when the read fails; null rows are skipped.
		/// </summary>
		private bool GetItems([CanBeNull] WhereConditions where, out List<ProfilesSelectionItem> items)
		{
			var selectCols = new[] {0, 1, 2, 3, 4};
			DataRowCollection rows;
			if (!GetDataRows(selectCols, where, null, out rows))
			{
				items = null;
				return false;
			}

			items = new List<ProfilesSelectionItem>(rows.Count);
			foreach (DataRow row in rows)
			{
				if (row != null)
				{
					var item = new ProfilesSelectionItem();
					FillItemFromRow(item, row);
					items.Add(item);
				}
			}
			return true;
		}

		/// <summary>
		/// A null apps array adds no application filter. A failed read yields an empty list, so
		/// this overload never returns null.
		/// </summary>
		public List<ProfilesSelectionItem> GetSelectionItems(ApplicationEnum[] apps)
		{
			var where = GetFilterConditions(FilterLevel);
			if (apps != null)
			{
				var list = new List<int>();
				foreach(var app in apps)
					list.Add((int)app);
				where.And(new WhereCondition(1, WhereCondition.CompareTypeEnum.In, list.ToArray()));
			}
			List<ProfilesSelectionItem> items;
			if (!GetItems(where, out items))
				items = new List<ProfilesSelectionItem>();
			return items;
		}

		/// <summary>
		/// ids must not be null, because ToArray is called on it directly.
		/// </summary>
		public bool GetSelectionItems(List<int> ids, out List<ProfilesSelectionItem> items)
		{
			var where = GetWhereConditions(-1);
			where.And(new WhereCondition(0, WhereCondition.CompareTypeEnum.In, ids.ToArray()));
			return GetItems(where, out items);
		}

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
			{
				if (row != null)
				{
					var rec = new ProfileRecord();
					FillRecordFromRow(rec, row);
					recs.Add(rec);
				}
			}
			return true;
		}

		public bool GetRecs([NotNull] List<int> ids, out List<ProfileRecord> recs)
		{
			var where = GetWhereConditions(-1);
			where.And(new WhereCondition(0, WhereCondition.CompareTypeEnum.In, ids.ToArray()));
			return GetRecs(where, out recs);
		}

		/// <summary>
		/// ApplicationEnum.None adds no application filter. excludeSystem keeps only rows whose
		/// code compares less than "00".
		/// </summary>
		public bool GetRecs(ApplicationEnum app, bool excludeSystem, out List<ProfileRecord> recs)
		{
			var where = GetWhereConditions(-1);
			if (excludeSystem)
				where.And(new WhereCondition(2, WhereCondition.CompareTypeEnum.LessThan, "00"));
			if (app != ApplicationEnum.None)
				where.And(new WhereCondition(1, app));
			return GetRecs(where, out recs);
		}
	}

	/// <summary>
	/// One instance exists per lowercased table identity. Both dictionaries stay null until the
	/// first CodeCache access, and that access locks this object.
	/// </summary>
	[Serializable]
	internal class ProfileCacheItem
	{
		internal Dictionary<string, ProfileLookupItem> ByName;
		internal Dictionary<string, ProfileLookupItem> ByCode;
	}
}
