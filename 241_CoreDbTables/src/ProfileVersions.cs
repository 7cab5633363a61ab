/*
 * Records which versions each id may appear in, per instance. GetCache reads all id, version,
 * expiration and crc rows for this table once and stores them in SharedTables.ProfileVersionsCache
 * under the lowercased IdentityKey. GetIDVersions then groups them into id-to-versions sets in
 * IDVersionsCache, which AllowedInVersion queries. ResetCache drops both cached entries for the
 * key so the next query reloads from the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Core.Data;
using Core.DBA;
using Core.Db;
using Core.Db.Database;
using Core.Interface.ITables;
using Core.Strings;
using Core.Sys;
using Core.Sys.NoRes;
using Jalterel.Core.Project;

using SharedTablesDS = Core.Busi.Sources.SharedTablesDataSource;

namespace Core.Db.Tables {

/*
	We prepare IDVersions caches for doing the AllowedInVersion() method.
	In the newer path, when profiles are kept separate by instances, we can use simple 
	Dictionary caches that match the instances.
	But in the case of non-online, database profiles we store as shared tables, so we need to 
	be able to separately clear those caches when a shared table is being reloaded.
 
 */
	[Serializable]
	public class ProfileVersions:SharedInstanceTable,IProfileVersions {

		/// <summary>
		/// These column indexes follow the order of the layout's columns: instance 0, id 1, version
		/// 2, expiration_date 3, crc 4.
		/// </summary>
		private const int _columnId = 1;
		private const int _columnVersion = 2;
		private const int _columnExpirationDate = 3;
		private const int _columnCRC = 4;
		/// <summary>
		/// Passed as the id to GetWhereConditions to mean "no id condition".
		/// </summary>
		private const int BLANK_ID = -1;

		/// <summary>
		/// Built on the first call to GetLayout and reused after that.
		/// </summary>
		private static TableLayout _layout = null;

		[NotNull]
		public static TableLayout GetLayout() {
			if (_layout == null) {
				Column[] c1 = {
					new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0, false, true, null, "", false, false, false,
							   StringCaseEnum.Unspecified, false, false),
					new Column("id", Column.DataTypeEnum.Integer, false, 0, 0, false, true, null, "", false, false, false,
							   StringCaseEnum.Unspecified, false, false),
					new Column("version", Column.DataTypeEnum.String, false, 16, 0, false, true, null, StringCaseEnum.Uppercase, false),
					new Column("expiration_date", Column.DataTypeEnum.DateTime, true, 0, 0, false, true, null, "", false, false, false,
							   StringCaseEnum.Unspecified, false, false),
					new Column("crc", Column.DataTypeEnum.Integer, true, 0, 0, false, true, null, "", false, false, false,
							   StringCaseEnum.Unspecified, false, false),
					Column.LastUpdatedColumn("last_updated"),
				};
				// A unique index on instance, id and version, so a version is listed at most once
				// per id in an instance.
				Index[] i = {
					new Index("i0", new[] {c1[0], c1[1], c1[2]}, true, true), //Unique
				};
				_layout = new TableLayout("profile_versions", c1, i);
			}//if
			return _layout;
		}//GetLayout


		/// <summary>
		/// Static and shared by every ProfileVersions object. IDVersionsCache uses it when the
		/// build is not online.
		/// </summary>
		[NonSerialized] private static readonly Dictionary<string, Dictionary<int, SysDictionary<string>>> _idVersionsCache = new Dictionary<string, Dictionary<int, SysDictionary<string>>>();
		/// <summary>
		/// Per-object cache. IDVersionsCache uses it for online builds.
		/// </summary>
		private readonly Dictionary<string, Dictionary<int, SysDictionary<string>>> _idVersionsCache1 = new Dictionary<string, Dictionary<int, SysDictionary<string>>>();

		public ProfileVersions([CanBeNull] Core.Db.Database.Database database, [CanBeNull] string tableOwner, [NotNull] SharedTables sharedTables)
		: base( GetLayout(), database, tableOwner, sharedTables) {}//Constructor

		//copy
		public ProfileVersions( ProfileVersions table)
		: base( table) {}//Constructor


		public override Interface.IDatabase.ITable ConstructCopy() {
			return new ProfileVersions(this);
		}//ConstructCopy



		private Dictionary<string, Dictionary<int, SysDictionary<string>>> IDVersionsCache {
			get {
				if (BuildType.Online != BuildOnlineEnum.Online) {
					return _idVersionsCache;
				} else {
					return _idVersionsCache1;
				}//if
			}//get
		}//IDVersionsCache



		public override int InstanceColumn { get { return 0; } }


		/// <summary>
		/// A null version or BLANK_ID leaves that condition out. GetCache passes both, so it gets
		/// every row within the base filter.
		/// </summary>
		private WhereConditions GetWhereConditions ( int id, string version ) {
			WhereConditions c = base.GetFilterConditions(base.FilterLevel);
			if (version != null)
				c.And(new WhereCondition(_columnVersion, version));
			if (id != BLANK_ID)
				c.And( new WhereCondition(_columnId, id));
			return c;
		}//GetWhereConditions


		/// <summary>
		/// Runs under the shared cache's lock so concurrent callers load the rows only once. If
		/// GetDataRows fails, it returns false and caches nothing, so a later call tries the load
		/// again.
		/// </summary>
		private bool GetCache (out ProfileVersionsRecord[] recs) {
			lock (SharedTables.ProfileVersionsCache){
				if (!SharedTables.ProfileVersionsCache.TryGetValue(IdentityKey.ToLower(), out recs)) {
					var ar = new int[] {_columnId, _columnVersion, _columnExpirationDate, _columnCRC};
					if ( GetDataRows(ar, GetWhereConditions(BLANK_ID, null), null, out var dr) == false)
						return false;
					recs = new ProfileVersionsRecord[dr.Count];
					for (int r = 0; r < dr.Count; r++) {
						ProfileVersionsRecord rec = new ProfileVersionsRecord();
						FillRecordFromRow(rec, dr[r]);
						recs[r] = rec;
					}//for
					SharedTables.ProfileVersionsCache.Add(IdentityKey.ToLower(), recs);
				}//if
				return true;
			}//lock
		}//GetCache


		/// <summary>
		/// Clears both cache levels for this table's key and then resets the installed profile
		/// table's cache as well.
		/// </summary>
		public override void ResetCache() {
			var key = IdentityKey.ToLower();
			lock (SharedTables.ProfileVersionsCache) {
				SharedTables.ProfileVersionsCache.Remove(key);
			}//lock
			lock (IDVersionsCache) {
				IDVersionsCache.Remove(key);
			}//lock
			if (SharedTables.InstalledProfileTable != null)
				SharedTables.InstalledProfileTable.ResetCache();

		}//ResetCache



		private void FillRecordFromRow ( ProfileVersionsRecord record, DataRow row ) {
			record.ID = GetColumnAsInteger(_columnId, row);
			record.Version = GetColumnAsString(_columnVersion, row);
			record.ExpirationDate = GetColumnAsXDateTime(_columnExpirationDate, row);
			record.TestCRC(GetColumnAsInteger(_columnCRC, row));
		}//FillRecordFromRow







		#region AllowedInCurrentVersion ( )
		/// <summary>
		/// Use this method to determine whether an item is allowed in the current database version.
		/// </summary>
		public bool AllowedInCurrentVersion(int id ) { return AllowedInVersion(Core.Data.VersionData.CurrentDbVersionActualValue, id);}//AllowedInCurrentVersion
		#endregion



    /// <summary>
    /// Returns null when GetCache fails. In that case nothing is added to IDVersionsCache, so the
    /// next call retries. Example: rows (5,"A") and (5,"B") give the entry 5 -&gt; {"A","B"}.
    /// </summary>
    private Dictionary<int, SysDictionary<string>> GetIDVersions( ) {
			Dictionary<int, SysDictionary<string>> c;
			lock (IDVersionsCache) {
				if (!IDVersionsCache.TryGetValue(IdentityKey.ToLower(), out c)) {
					if ( GetCache(out ProfileVersionsRecord[] recs)) {
						c = new Dictionary<int, SysDictionary<string>>();
						foreach (var rec in recs ) {
							if (!c.TryGetValue(rec.ID, out SysDictionary<string> vers)) {
								vers = new SysDictionary<string>();
								c.Add(rec.ID, vers);
							}//if
							vers.Add(rec.Version);
						}//foreach
						IDVersionsCache.Add(IdentityKey.ToLower(), c);
					}//if
				}//if
			}//lock
			return c;
		}//GetIDVersions


		/// <summary>
		/// A null cache means the rows could not be loaded, and the answer is false. An id with no
		/// rows is allowed in every version. With 5 -&gt; {"A","B"}, version "B" for id 5 returns
		/// true, "C" returns false, and any version for id 7 returns true.
		/// </summary>
		public bool AllowedInVersion( string version, int id) {
			var cache = GetIDVersions();
			if (cache == null)
				return false;
			SysDictionary<string> c;
			if (!cache.TryGetValue(id, out c))
				return true;
			return c != null && c.Contains(version);
		}//AllowedInVersion





	}//ProfileVersions



}//Core.Db.Tables
