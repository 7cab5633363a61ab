using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Db.Database;
using System.Data;
using Core.Data;

namespace Core.Db.Tables
{
	/// <summary>
	/// Contains all profile versions
	/// </summary>
	[Serializable]
	public class ProfileVersions : SharedInstanceTable, IProfileVersions
	{
		private const int colInstance = 0;
		private const int colID = 1;
		private const int colVersion = 2;
		private const int colExpires = 3;
		private const int colCRC = 4;

		private static TableLayout _layout;

		/// <summary>
		/// Gets the table layout
		/// </summary>
		/// <returns>the table layout</returns>
		[NotNull]
		public static TableLayout GetLayout()
		{
			if (_layout == null)
			{
				var columns = new Column[] // columns
				{
					new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0), // index: 0
					new Column("id", Column.DataTypeEnum.Integer, false, 0, 0), // index: 1
					new Column("version", Column.DataTypeEnum.String, false, 16, 0, false, true, null, StringCaseEnum.Unknown), // index: 2
					new Column("expiration_date", Column.DataTypeEnum.XDateTime, true, 0, 0), // index: 3
					new Column("crc", Column.DataTypeEnum.Integer, true, 0, 0), // index: 4
				};
				var indices = new Index[] // indices
				{
					new Index( "i0", new Column[] {
						columns[0],
						columns[1],
						columns[2],
					}, true, true),
				};
				_layout = new TableLayout("profile_versions", columns, indices);
			}
			return _layout;
		}

		/// <summary>
		/// Per-object cache used only in online builds; offline builds share the static
		/// _allowedInVersionCache, so its entries outlive this object. Both map the lowercased
		/// identity key to answers keyed "version|id".
		/// </summary>
		readonly Dictionary<string, Dictionary<string, bool>> _allowedInVersionCache1 = new Dictionary<string, Dictionary<string, bool>>();

		public ProfileVersions([CanBeNull] global::Core.Db.Database.Database database, [CanBeNull] string tableOwner, [NotNull] SharedTables sharedTables) : base(GetLayout(), database, tableOwner, sharedTables) { }

		/// <summary>
		/// A copy constructor.
		/// </summary>
		/// <param name="table"></param>
		public ProfileVersions(ProfileVersions table) : base(table) { }

			public override ITable ConstructCopy()
			{
				return new ProfileVersions(this);
			}

		/// <summary>
		/// Gets the allowed-in-version cache to use for the current build.
		/// </summary>
		private Dictionary<string, Dictionary<string, bool>> AllowedInVersionCache
		{
			get
			{
				// Online and offline builds must not share answers, because the static cache is
				// reached by every instance of this class.
				return BuildType.Online == BuildOnlineEnum.OnlineServer ? _allowedInVersionCache1 : _allowedInVersionCache;
			}
		}

		/// <summary>
		/// Gets the column number containing the instance value.
		/// </summary>
		public override int InstanceColumn
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Gets filter conditions for the specified arguments.
		/// </summary>
		/// <param name="id">id, can be -1 to ignore.</param>
		/// <param name="version">version, can be null to ignore.</param>
		/// <returns>filter conditions</returns>
		private WhereConditions GetWhereConditions(int id, string version)
		{
			// The base filter conditions bind the query to this table's instance and filter level;
			// id and version are added on top.
			var cond = GetFilterConditions(FilterLevel);
			if (version != null)
			{
				cond.And( new WhereCondition(2, version));
			}
			if (id != -1)
			{
				cond.And( new WhereCondition(1, id));
			}
			return cond;
		}

		/// <summary>
		/// Reads records from cache.
		/// </summary>
		/// <param name="recs">a list of records</param>
		/// <returns>true if success</returns>
		private bool GetCache(out ProfileVersionsRecord[] recs)
		{
			lock (_syncRoot)
			{
				// Rows are cached per lowercased identity key in the shared tables, so every
				// ProfileVersions object with the same identity reads one array. Entries stay
				// until ResetCache removes them.
				if (!SharedTables.ProfileVersionsCache.TryGetValue(IdentityKey.ToLower(), out recs))
				{
				var cols = new[] { 1, 2, 3, 4, }; // columns to get
				DataRowCollection rows;
				if (!GetDataRows(cols, GetWhereConditions(-1, null), null/*order by*/,
					out rows))
				{
					return false;
				}
				var recs1 = new ProfileVersionsRecord[rows.Count];
				for (int i = 0; i < rows.Count; ++i)
				{
					var rec = new ProfileVersionsRecord();
					FillRecordFromRow(rec, rows[i]);
					recs1[i] = rec;
				}
				recs = recs1;
				// Add is reached only after TryGetValue failed inside the same lock, so the key
				// cannot already be present here.
				SharedTables.ProfileVersionsCache.Add(IdentityKey.ToLower(), recs);
				}
			}
			return true;
		}

		private void FixVersionsIfNeeded(ProfileVersionsRecord[] recs)
		{
			foreach (var rec in recs)
			{
				var version = rec.Version;
				// A round trip through both formats normalises the stored string. Rows that change
				// are written back with the old version as the match key.
				var x = VersionData.JalterelVersionToXactNetVersion(version, '.');
				x = VersionData.XactNetVersionToJalterelVersion(x, '.');
				if (x != version)
				{
					rec.Version = x;
					// This runs on the cached array, so the cache is patched in place as well as
					// in the table.
					Update(rec.ID, version, rec);
				}
			}
		}

		public override void ResetCache()
		{
			var key = IdentityKey.ToLower();
			lock (_syncRoot)
			{
				SharedTables.ProfileVersionsCache.Remove(key);
				// Both caches are cleared together, since allowed answers are derived from the
				// cached rows and would go stale otherwise.
				AllowedInVersionCache.Remove(key);
			}
			// Installed profiles are reset too, as their cached data can depend on these versions.
			if (SharedTables.InstalledProfileTable != null)
			{
				SharedTables.InstalledProfileTable.ResetCache();
			}
		}

		/// <summary>
		/// Adds a new record to the table.
		/// </summary>
		/// <param name="rec">a record</param>
		/// <returns>true if success</returns>
		public bool Add(ProfileVersionsRecord rec)
		{
			var columns = // columns to set
				new[]
				{
					new ColumnValue(0, Instance),
					new ColumnValue(1, rec.ID),
					new ColumnValue(2, rec.Version),
					new ColumnValue(3, rec.ExpirationDate),
					new ColumnValue(4, rec.CRC),
				};
			return Insert(columns);
		}

		/// <summary>
		/// Updates a record in the table.
		/// </summary>
		/// <param name="id">ID</param>
		/// <param name="version">version</param>
		/// <param name="rec">a record</param>
		/// <returns>true if success</returns>
		public bool Update(int id, string version, ProfileVersionsRecord rec)
		{
			var columns = // columns to set
				new[]
				{
					new ColumnValue(1, rec.ID),
					new ColumnValue(2, rec.Version),
					new ColumnValue(3, rec.ExpirationDate),
					new ColumnValue(4, rec.CRC),
				};
			// Success requires exactly one matched row; zero or several both count as failure.
			return Update(columns, GetWhereConditions(id, version)) == 1;
		}

		/// <summary>
		/// Deletes a record in the table.
		/// </summary>
		/// <param name="id">ID</param>
		/// <param name="version">version</param>
		/// <returns>true if success</returns>
		public bool Delete(int id, string version)
		{
			// Any non-negative count is success, so deleting nothing still returns true.
			return Delete(GetWhereConditions(id, version)) >= 0;
		}

		/// <summary>
		/// Fills a records from a data row.
		/// </summary>
		/// <param name="record">the record, will be overwritten</param>
		/// <param name="row">the data row</param>
		private void FillRecordFromRow(ProfileVersionsRecord record, DataRow row)
		{
			record.ID = GetColumnAsInteger(1, row);
			record.Version = GetColumnAsString(2, row);
			record.ExpirationDate = GetColumnAsXDateTime(3, row);
			// The stored CRC is passed to TestCRC rather than assigned to the record.
			record.TestCRC(GetColumnAsInteger(4, row));
		}

		/// <summary>
		/// Gets all records in the table.
		/// </summary>
		/// <param name="recs">a list of records</param>
		/// <returns>true if success</returns>
		public bool GetRecs(out ProfileVersionsRecord[] recs)
		{
			if (GetCache(out recs))
			{
				FixVersionsIfNeeded(recs);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets all versions of a profile.
		/// </summary>
		/// <param name="id">the profile id</param>
		/// <param name="negate">search for anything but these profiles</param>
		/// <returns>a list of profile versions</returns>
		public Dictionary<string, ProfileVersionsRecord> GetVersions(int id, bool negate)
		{
			ProfileVersionsRecord[] recs;
			if (GetCache( out recs))
			{
				var versions = new Dictionary<string, ProfileVersionsRecord>();
				foreach (var rec in recs)
				{
					var version = rec.Version;
					// When several rows share a version only the first in row order is kept. Rows
					// come with no order by, so which one is kept is unspecified.
					if (!versions.ContainsKey(version))
					{
						// An id of -1 matches every row, so with negate true the result is empty.
						bool ok = (id == -1 || rec.ID == id);
						if (ok == !negate)
						{
							versions.Add(version, rec);
						}
					}
				}
				return versions;
			}
			return null;
		}

		/// <summary>
		/// Gets all profiles in a given version.
		/// </summary>
		/// <param name="version">the version</param>
		/// <param name="negate">search for anything but versions</param>
		/// <returns>a list of profile ids and their versions</returns>
		private Dictionary<int, ProfileVersionsRecord> GetProfiles(string version, bool negate)
		{
			ProfileVersionsRecord[] recs;
			if (GetCache(out recs))
			{
				var profiles = new Dictionary<int, ProfileVersionsRecord>();
				foreach (var rec in recs)
				{
					var id = rec.ID;
					if (!profiles.ContainsKey(id))
					{
						var rec_version = rec.Version;
						// A null version matches every row. The comparison is exact, so callers
						// must pass the stored lowercase form.
						var ok = (version == null || rec_version == version);
						if (ok == !negate)
						{
							profiles.Add(id, rec);
						}
					}
				}
				return profiles;
			}
			return null;
		}

		/// <summary>
		/// Gets a value indicating whether a profile is allowed in the current version or not.
		/// </summary>
		/// <param name="id">the profile id</param>
		/// <returns>true if allowed, false if not</returns>
		public bool AllowedInCurrentVersion(int id)
		{
			return AllowedInVersion( VersionData.CurrentVersionActualValue, id);
		}

		/// <summary>
		/// Gets a value indicating whether a profile is allowed in given version or not.
		/// </summary>
		/// <param name="version">the version</param>
		/// <param name="id">the profile id</param>
		/// <returns>true if allowed, false if not</returns>
		public bool AllowedInVersion(string version, int id)
		{
			var key = IdentityKey.ToLower();
			// The version is lowercased to match the column, which stores lowercase text. Example:
			// "ABC" and id 7 give the key "abc|7".
			var cacheKey = version.ToLower() + "|" + id;
			lock (_syncRoot)
			{
				if (AllowedInVersionCache.TryGetValue(key, out var cache))
				{
					if (cache.TryGetValue(cacheKey, out bool value))
					{
						return value;
					}
				}
			}

			// Computed outside the lock, so two threads may both compute the same answer; the
			// later one overwrites the earlier with an equal value.
			var allowed = GetRealAllowedInVersion(version.ToLower(), id);
			lock (_syncRoot)
			{
				if (!AllowedInVersionCache.TryGetValue(key, out var cache))
				{
					cache = new Dictionary<string, bool>();
					AllowedInVersionCache.Add(key, cache);
				}
				if (!cache.ContainsKey(cacheKey))
				{
					cache.Add(cacheKey, allowed);
				}
				else
				{
					cache[cacheKey] = allowed;
				}
			}
			return allowed;
		}

		/// <summary>
		/// Gets a value indicating whether a profile is allowed in given version or not.
		/// </summary>
		/// <param name="version">the version</param>
		/// <param name="id">the profile id</param>
		/// <returns>true if allowed, false if not</returns>
		private bool GetRealAllowedInVersion(string version, int id)
		{
			// A listing for the asked version wins, so a profile listed in several versions is
			// allowed in each of them.
			var profiles = GetProfiles(version, false);
			// GetProfiles returns null when the read fails, which throws here.
			if (profiles.ContainsKey(id))
			{
				return true;
			}
			// With negate the result holds every profile that has a row in some other version. An
			// id found there and not in the asked version is restricted elsewhere.
			profiles = GetProfiles(version, true);
			if (!profiles.ContainsKey(id))
			{
				// The profile is not restricted to any other version - return true
				return true;
			}
			// The profile is in one version, but not allowed in the asked for version - return false.
			return false;
		}

		/// <summary>
		/// Copies instance.
		/// </summary>
		/// <param name="fromInstance">from instance</param>
		/// <param name="toInstance">to instance</param>
		/// <returns>true if success</returns>
		public override bool CopyInstance(int fromInstance, int toInstance)
		{
			var columns = new[]
			{
				0, 1, 2, 3, 4, 
			};
			// The source rows are chosen by instance alone, without the filter level that
			// GetWhereConditions applies.
			var conditions = new WhereConditions( new WhereCondition(0, fromInstance));
			// get all
			DataRowCollection rows;
			if (!GetDataRows(columns, conditions, null, out rows) || rows == null)
			{
				return false;
			}
			// Insert into this table, possibly with a new instance number
			int errors = 0;
			// One record object is reused for every row, since FillRecordFromRow overwrites all of
			// its fields.
			var rec = new ProfileVersionsRecord();
			foreach (DataRow row in rows)
			{
				FillRecordFromRow(rec, row);

				var values =
					new[]
					{
						new ColumnValue(0, toInstance),
						new ColumnValue(1, rec.ID),
						new ColumnValue(2, rec.Version),
						new ColumnValue(3, rec.ExpirationDate),
						new ColumnValue(4, rec.CRC),
					};

				var local = "";
				var flag = false;
				if (!Insert(values, ref flag, ref local))
				{
					errors++;
				}
			}
			// Failed inserts do not stop the loop. The copy is partial whenever this returns
			// false.
			return errors == 0;
		}

		/// <summary>
		/// The lock object for the caches.
		/// </summary>
		readonly static object _syncRoot = new object();

		static readonly Dictionary<string, Dictionary<string, bool>> _allowedInVersionCache = new Dictionary<string, Dictionary<string, bool>>();
	}
}
