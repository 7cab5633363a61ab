/*
 * Keeps installed-profile rows (instance, version, id, current flag, expiration date, CRC) in the
 * installed_profiles table and answers reads through two caches held in SharedTables, both guarded
 * by one static lock. Get and its overloads read a per-version list cache that is filled from the
 * database on a miss. The join methods read a join cache for the current stored version, built by
 * pairing these rows with records fetched from an IProfile table, then filter it per call by
 * application, system code, expiry and license. Writes go to the database, and updates recompute
 * the CRC column in a pre-write hook. ResetCache empties both caches so the next read reloads
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Runtime.Serialization;
using System.Threading;
using Core.Busi;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Data;
using Core.Data.Res;
using Core.Sys;

namespace Core.Db.Tables
{
   [Serializable]
   public class InstalledProfile : SharedInstanceTable, IInstalledProfile
   {
      // - - private variables - -
      private const int colInstance = 0;
      /// <summary>
      /// Each value is a position in the columns array built in GetLayout, and GetLayout indexes
      /// that array with them, so the two must stay in step. colInstance is 0, which matches
      /// InstanceColumn.
      /// </summary>
      private const int colVersion = 1;
      private const int colID = 2;
      private const int colCurrent = 3;
      private const int colExpires = 4;
      private const int colCRC = 5;

      /// <summary>
      /// Length given to the version column in the layout.
      /// </summary>
      internal const int dbLengthVersion = 16;

      private static TableLayout _layout;

      // - - static methods - -

      /// <summary>
      /// Returns the static layout structure.  For passing into the tables constructor.
      /// </summary>
      /// <returns></returns>
      [NotNull]
      public static TableLayout GetLayout()
      {
         // The layout is built on the first call and then shared by every InstalledProfile.
         if (_layout == null)
         {
            // Build database layout
            Column[] columns = new[] {new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
                                      new Column("version",  Column.DataTypeEnum.String,  false, dbLengthVersion, 0, false, true, null, StringCaseEnum.Unknown),
                                      new Column("id",       Column.DataTypeEnum.Integer, false, 0, 0),
                                      new Column("current",  Column.DataTypeEnum.Boolean,     true, 0, 0),
                                      new Column("expiration_date", Column.DataTypeEnum.XDateTime,    true, 0, 0),
                                      new Column("crc",      Column.DataTypeEnum.Integer, true, 0, 0)};
            // The single index lists instance, version and id, in the same order that
            // GetWhereConditions adds its conditions after the base filter.
            _layout = new TableLayout("installed_profiles",
                                      columns,
                                      new[] {new Index("i0", new[] {columns[colInstance], columns[colVersion], columns[colID]}, true, true)}); // instance, version, id
         }
         return _layout;
      }

      // - - properties - -

      public override int InstanceColumn
      {
         // Same position as colInstance.
         get { return 0; }
      }

      // - - public constructor and destructor - -
      public InstalledProfile([CanBeNull] Database.Database database, [CanBeNull] string tableOwner,
                              [NotNull] SharedTables sharedTables)
         : base(GetLayout(), database, tableOwner, sharedTables)
      {
      }

      /// <summary>
      /// Copy-constructor does deep-copy; for passing into new threads.
      /// </summary>
      /// <param name="table"></param>
      public InstalledProfile([NotNull] InstalledProfile table)
         : base(table)
      {
      }

      public override ITable ConstructCopy()
      {
         // Copies through the copy constructor, which hands the work to the base copy constructor.
         return new InstalledProfile(this);
      }

      // - - public settable variables - -
      // - - public methods - -
      /// <summary>
      /// Returns the ProfileInstalled version this is filtered to.
      /// </summary>
      private string _version = VersionData.CurrentVersionStoredValue;
      /// <summary>
      /// Version filter used by the id-only overloads (Exists, Count, Get, Update, AddOrUpdate,
      /// Delete). It starts as VersionData.CurrentVersionStoredValue, and the join caches ignore
      /// it.
      /// </summary>
      public string Version { get { return _version; } set { _version = value; } }

      /// <summary>
      /// Starts from the base filter for FilterLevel, then narrows it. A null version or an id of
      /// -1 adds no condition, so (null, -1) gives only the base filter: every version and every
      /// id.
      /// </summary>
      private WhereConditions GetWhereConditions(string version, int id)
      {
         WhereConditions wc = GetFilterConditions(FilterLevel);

         // use index, first:
         if (version != null)
            wc.And(new WhereCondition(colVersion, version));
         if (id != -1)
            wc.And(new WhereCondition(colID, id));

         return wc;
      }
      private string GetCacheKey(string version)
      {
         // Lower-cases both parts, so versions that differ only in case share one entry. For
         // example, an IdentityKey of "Main" and version "28.300" give "main|28.300", and a null
         // version gives "main|<null>".
         return IdentityKey.ToLower() + "|" + (version == null ? "<null>" : version.ToLower());
      }
      /// <summary>
      /// Under the static lock, returns the cached list for the version and loads it on a miss. A
      /// failed load returns null and caches nothing, so the next call tries again. The database
      /// read happens while the lock is held, so concurrent loads run one after another.
      /// </summary>
      private IEnumerable<InstalledProfileRecord> GetCache(string version)
      {
         bool lockIsHeld = false;
         try
         {
            // The ref overload sets lockIsHeld only once the lock is taken, so the finally block
            // exits only a lock this call actually holds.
            Monitor.Enter(_syncRoot, ref lockIsHeld);

            InstallProfileRecordList list;

            string key = GetCacheKey(version);

            if(!SharedTables.InstalledProfileCache.TryGetValue(key, out list))
            {
               list = new InstallProfileRecordList();
               // Loads with id -1, so the cached list holds every id of the version and Get can
               // filter any id from it.
               if(!GetRecs(version, -1, list))
                  return null;

               SharedTables.InstalledProfileCache.Add(key, list);
            }

            return list;
         }
         finally
         {
            if(lockIsHeld)
              Monitor.Exit(_syncRoot);
         }
      }
      /// <summary>
      /// Creates and stores an empty item when the key is missing. Callers fill its Recs and
      /// ValidProfiles after the lock is released.
      /// </summary>
      private InstalledProfileCacheItem GetJoinCache(string version)
      {
         // get version from cache:
         string key = GetCacheKey(version);

         bool lockIsHeld = false;
         try
         {
            Monitor.Enter(_syncRoot, ref lockIsHeld);

            InstalledProfileCacheItem jcache;
            if(!SharedTables.InstalledProfileJoinCache.TryGetValue(key, out jcache))
            {
               jcache = new InstalledProfileCacheItem();
               SharedTables.InstalledProfileJoinCache.Add(key, jcache);
            }
            return jcache;
         }
         finally
         {
            if (lockIsHeld)
               Monitor.Exit(_syncRoot);
         }
      }
      /// <summary>
      /// Clears both dictionaries under the same lock the readers use. Every key is dropped,
      /// whatever its identity key or version.
      /// </summary>
      public override void ResetCache()
      {
         bool lockIsHeld = false;
         try
         {
            Monitor.Enter(_syncRoot, ref lockIsHeld);

            SharedTables.InstalledProfileJoinCache.Clear();
            SharedTables.InstalledProfileCache.Clear();
         }
         finally
         {
            if (lockIsHeld)
               Monitor.Exit(_syncRoot);
         }
      }
      /// <summary>
      /// Reads each value by its column index, so the row must contain every column in
      /// GetRecColumns. The stored CRC is handed to TestCRC only after the other fields are set.
      /// </summary>
      private void FillRecordFromRow(InstalledProfileRecord record, [NotNull] DataRow row)
      {
         record.Version = base.GetColumnAsString(colVersion, row);
         record.ID = base.GetColumnAsInteger(colID, row);
         record.IsCurrent = base.GetColumnAsBoolean(colCurrent, row);
         record.ExpirationDate = base.GetColumnAsXDateTime(colExpires, row);

         record.TestCRC(base.GetColumnAsInteger(colCRC, row));
      }
      /// <summary>
      /// Null version and id -1 act as wildcards, and versions are compared ignoring case. For
      /// example, a record with "28.300" and id 5 matches ("28.300", -1) and ("28.300", 5), but not
      /// (null, 6).
      /// </summary>
      private static bool RecordMatchesCriteria(InstalledProfileRecord rec, string version, int id)
      {
         bool idMatches = (id == -1 ? true : rec.ID == id);
         bool versionMatches = (version == null ? true : string.Compare(rec.Version, version, true) == 0);

         if(idMatches)
            return versionMatches;
         return false;
      }

      /// <summary>
      /// Writes the row under this table's Instance and stores rec.CRC exactly as the record holds
      /// it.
      /// </summary>
      public bool Add(InstalledProfileRecord rec)
      {
         var cvs= new[] {new ColumnValue(colInstance,    Instance),
                         new ColumnValue(colVersion, rec.Version),
                         new ColumnValue(colID,      rec.ID),
                         new ColumnValue(colCurrent, rec.IsCurrent),
                         new ColumnValue(colExpires, rec.ExpirationDate),
                         new ColumnValue(colCRC,     rec.CRC)};

         return base.Insert(cvs);
      }
      public bool Exists(int id)
      {
         return Exists(_version, id);
      }
      public int Count(int id, int atMost)
      {
         return Count(_version, id, atMost);
      }
      public InstalledProfileRecord[] Get(int id)
      {
         return Get(_version, id);
      }
      public bool Update(int id, InstalledProfileRecord rec)
      {
         return this.Update(_version, id, rec);
      }
      public bool AddOrUpdate(bool? exists, InstalledProfileRecord rec)
      {
         return this.AddOrUpdate(exists, _version, rec);
      }
      public bool Delete(int id)
      {
         return Delete(_version, id);
      }
      public bool Exists(string version, int id)
      {
         // Counting stops at one row, which is enough to answer yes or no.
         return base.Count(GetWhereConditions(version, id), 1) > 0;
      }
      public int Count(string version, int id, int atMost)
      {
         // atMost caps how many matching rows are counted.
         return base.Count(GetWhereConditions(version, id), atMost);
      }
      public InstalledProfileRecord[] Get(string version, int id)
      {
         // Reads from the version's cache, not from the database. If the cache cannot be loaded,
         // the result is an empty array rather than null. The elements are the cached record
         // objects themselves, not copies.
         InstallProfileRecordList recs = new InstallProfileRecordList();
         IEnumerable<InstalledProfileRecord> cachedRecs = this.GetCache(version);
         if (cachedRecs != null)
         {
            // --- fill up local collection with matching records ---
            foreach (InstalledProfileRecord rec in cachedRecs)
            {
               if (RecordMatchesCriteria(rec, version, id))
                  recs.Add(rec);
            }
         }

         return recs.ToArray();
      }
      /// <summary>
      /// Columns that FillRecordFromRow reads. The instance column is left out, so rows fetched
      /// with this list carry no instance.
      /// </summary>
      [NotNull]
      private static int[] GetRecColumns()
      {
         // must be in same order as the record values:
         return new[] {colVersion, colID, colCurrent, colExpires, colCRC};
      }
      /// <summary>
      /// Returns false only when GetDataRows fails. A query that matches nothing gives true and
      /// leaves recs empty.
      /// </summary>
      private bool GetRecs(string version, int id, [NotNull] InstallProfileRecordList recs)
      {
         DataRowCollection rows;
         if(this.GetDataRows(GetRecColumns(), GetWhereConditions(version, id), null, out rows))
         {
            InstalledProfileRecord rec;
            foreach(DataRow row in rows)
            {
               rec = new InstalledProfileRecord();
               FillRecordFromRow(rec, row);
               recs.Add(rec);
            }
            return true;
         }
         return false;
      }
      /// <summary>
      /// The instance column is left out, so an Update keeps each row's instance. Callers that must
      /// set the instance append it themselves, as UpdateToMajorVersion28 and CopyInstance do.
      /// </summary>
      [NotNull]
      private static ColumnValue[] GetColumnValues([NotNull] InstalledProfileRecord rec)
      {
         return new[] {new ColumnValue(colVersion, rec.Version),
                       new ColumnValue(colID, rec.ID),
                       new ColumnValue(colCurrent, rec.IsCurrent),
                       new ColumnValue(colExpires, rec.ExpirationDate),
                       new ColumnValue(colCRC, rec.CRC)};
      }
      public bool Update(string version, int id, [NotNull] InstalledProfileRecord rec)
      {
         // True only when at least one row changed, so an update that matches no row returns
         // false.
         return this.Update(GetColumnValues(rec), GetWhereConditions(version, id)) > 0 ? true : false;
      }
      /// <summary>
      /// A null exists means the database is asked whether the row is there. Add stores the row
      /// under rec.Version, while Update matches rows by the version argument.
      /// </summary>
      public bool AddOrUpdate(bool? exists, string version, InstalledProfileRecord rec)
      {
         if(exists == null)
            exists = Exists(version, rec.ID);

         if(exists.Value == false)
            return Add(rec);
         return Update(version, rec.ID, rec);
      }
      public bool Delete(string version, int id)
      {
         // Any result of zero or more counts as success, so deleting nothing returns true. Only a
         // negative result from the base gives false.
         return base.Delete(GetWhereConditions(version, id)) >= 0 ? true : false;
      }
      /// <summary>
      /// Replaces the contents of newVersion with a copy of oldVersion for this instance, deleting
      /// first so no old rows are left behind. The records come from Get, so setting rec.Version
      /// also changes the objects held in oldVersion's cache. If an Add fails, it stops and returns
      /// false, leaving the rows added so far in place.
      /// </summary>
      public bool CopyVersion(string oldVersion, string newVersion)
      {
         InstalledProfileRecord[] recs = Get(oldVersion, -1);
         if (recs == null)
            return false;

         // Delete records in new version, first:
         if (!this.Delete(newVersion, -1))
            return false;

         // add new records in new version:
         foreach (InstalledProfileRecord rec in recs)
         {
            rec.Version = newVersion;
            if (!Add(rec))
               return false;
         }

         return true;
      }
      public string[] GetDistinctStoredVersions()
      {
         // The query has no where conditions, so versions from every instance are returned, each
         // only once. The method returns null when the read fails.
         int[] cols = {colVersion};
         DataRowCollection rows;
         if (base.GetDataRowsDistinct(cols, null, null, out rows))
         {
            List<string> list = new List<string>();
            foreach (DataRow row in rows)
               list.Add(this.GetColumnAsString(colVersion, row, false));

            return list.ToArray();
         }
         return null;
      }

      /// <summary>
      /// Gets the value from cache or fills it with joined Installed & Profile data if it is null.
      /// If it does not return null, the underlying records are guaranteeded to be valid.
      /// Read-only.
      /// </summary>
      /// <param name="profileTbl"></param>
      /// <returns></returns>
      private IEnumerable<JoinedProfileRecord> GetRecordCache(IProfile profileTbl)
      {
         // Always keyed by the current stored version, not by _version.
         InstalledProfileCacheItem jcache = GetJoinCache(VersionData.CurrentVersionStoredValue);
         // A failed join leaves Recs null, so the next call tries again. A successful join is kept
         // until ResetCache runs.
         if (jcache.Recs == null)
         {
            // cache is null, so fetch & fill the records, first:
            List<JoinedProfileRecord> recs;
            // Fetched with no application, system or expiry filter, so the cache holds every
            // joined record and the public GetJoin filters per call.
            if (!GetJoin(profileTbl, VersionData.CurrentVersionStoredValue, ApplicationEnum.None,
                         false, false, out recs))
               return null;

            jcache.Recs = new ObservableCollection<JoinedProfileRecord>(recs);
         }
         return jcache.Recs;
      }
      /// <summary>
      /// Joins the installed rows for a version with the profile records for their ids.
      /// excludeExpired keeps rows whose expiration_date is greater than or equal to the date value
      /// built on this line. It returns false if either read fails, and recs is always assigned,
      /// even on failure.
      /// </summary>
      public bool GetJoin([NotNull] IProfile profileTbl, string version, ApplicationEnum app, bool excludeSystem,
                          bool excludeExpired,
                          [NotNull] out List<JoinedProfileRecord> recs)
      {
         recs = new List<JoinedProfileRecord>();
         // get general records (from InstalledProfiles):
         WhereConditions iWC = GetWhereConditions(version, -1);
         if (excludeExpired)
            iWC.And(new WhereCondition(colExpires, WhereCondition.CompareTypeEnum.GreaterThanOrEqual, new XWDateTime(true, SaveFormat.Date)));

         DataRowCollection iRows;
         if (!this.GetDataRows(GetRecColumns(), iWC, null, out iRows))
            return false;
         // get profile keys, map info (from InstalledProfile records):
         // - give to IProfile to fetch detail
         // - return joined records
         Dictionary<int, InstalledProfileRecord> ipRecs = new Dictionary<int, InstalledProfileRecord>();
         InstalledProfileRecord rec;
         foreach (DataRow row in iRows)
         {
            rec = new InstalledProfileRecord();
            FillRecordFromRow(rec, row);
            // Dictionary.Add throws if two rows share an id, for example when version is null and
            // the same id is stored under two versions.
            ipRecs.Add(rec.ID, rec);
         }

         List<ProfileRecord> pRecs;
         // Only profile records whose id is in ipRecs are joined. An installed row with no
         // returned profile record is left out of recs.
         if(!profileTbl.GetRecs(new List<int>(ipRecs.Keys), out pRecs))
            return false;
         // match ids in the ProfileRecords to the Profile's int keys:
         InstalledProfileRecord iRec;
         foreach (ProfileRecord pRec in pRecs)
         {
            if (ipRecs.TryGetValue(pRec.ID, out iRec))
               recs.Add(new JoinedProfileRecord() {Profile = pRec, InstalledProfile = iRec});
         }

         return true;
      }

      /// <summary>
      /// Gets the underlying joind records, filtered by an application type.  None-type returns all records.
      /// Read-only.
      /// </summary>
      /// <param name="profileTbl"></param>
      /// <param name="app"></param>
      /// <param name="excludeSystem"></param>
      /// <param name="excludeExpired"></param>
      /// <returns></returns>
      public IEnumerable<JoinedProfileRecord> GetJoin(IProfile profileTbl, ApplicationEnum app,
                                                      bool excludeSystem, bool excludeExpired,
                                                      bool excludeDisallowedVersions)
      {
         // get recs from cache or fill it if it is null:
         IEnumerable<JoinedProfileRecord> cachedRecs = GetRecordCache(profileTbl);
         // A failed cache fill gives an empty array, not null. The list returned is new, but its
         // elements are the shared cached join records.
         if (cachedRecs == null)
            return new JoinedProfileRecord[0];

         List<JoinedProfileRecord> recs = new List<JoinedProfileRecord>();
         foreach (JoinedProfileRecord jRec in cachedRecs)
         {
            // ApplicationEnum.None lets every application through. Any other value keeps only
            // exact matches, and profiles with code "00" are dropped when excludeSystem is set.
            if (app != ApplicationEnum.None && app != jRec.Profile.Application)
               continue;
            if (excludeSystem && jRec.Profile.Code == "00")
               continue;
            if (excludeExpired && jRec.InstalledProfile.IsExpired)
               continue;
            if (excludeDisallowedVersions && !IsAllowedVersion(jRec.InstalledProfile))
               continue;

            recs.Add(jRec);
         }
         return recs;
      }
      /// <summary>
      /// Returns true if the installed profile's version value is allowed within license, or if its
      /// version is empty.  Dependent on the ProfileVersions table.
      /// </summary>
      /// <param name="rec"></param>
      /// <returns></returns>
      public bool IsAllowedVersion(InstalledProfileRecord rec)
      {
         // An empty version is always allowed, without asking ProfileVersions. Otherwise the
         // record must be current, have a version exactly equal to the current stored version (the
         // comparison is case-sensitive, unlike RecordMatchesCriteria), and have an id that
         // ProfileVersions allows.
         if(rec.Version.Length > 0)
         {
            if (!rec.IsCurrent)
               return false; // not current (this also filters deleted versions)
            if (rec.Version != VersionData.CurrentVersionStoredValue)
               return false; // not current version

            // does profilesInstalled version value belong to the license?
            if (!this.SharedTables.ProfileVersions.AllowedInCurrentVersion(rec.ID))
               return false;
         }
         return true;
      }
      /// <summary>
      /// An array of profile code key-strings for profile keys in this container.
      /// </summary>
      /// <returns></returns>
      [NotNull]
      public string[] GetValidProfiles(IProfile profileTbl)
      {
         // The first call computes the codes and stores them on the join cache item. Every call
         // returns a fresh array, so callers cannot alter the cached collection.
         InstalledProfileCacheItem jcache = GetJoinCache(VersionData.CurrentVersionStoredValue);
         if (jcache.ValidProfiles == null)
         {
            // Passes true, so profiles whose versions are not allowed are left out of the codes.
            IEnumerable<JoinedProfileRecord> recs = GetValidProfileRecs(profileTbl, true);
            List<string> codes = new List<string>();
            foreach(JoinedProfileRecord rec in recs)
               codes.Add(rec.Profile.Code);

            jcache.ValidProfiles = new ObservableCollection<string>(codes);
            return codes.ToArray();
         }
         else
         {
            string[] codes = new string[jcache.ValidProfiles.Count];
            jcache.ValidProfiles.CopyTo(codes, 0);
            return codes;
         }
      }

      public void GetValidProfilesAsync(IProfile profileTable, Action<ObservableCollection<string>> onComplete)
      {
         // Runs synchronously and calls onComplete on the caller's thread.
         onComplete(new ObservableCollection<string>(GetValidProfiles(profileTable)));
      }
      /// <summary>
      /// Returns validated and structured (filtered) joined records.
      /// </summary>
      /// <param name="profileTbl"></param>
      /// <param name="excludeDisallowedVersions"></param>
      /// <returns></returns>
      public IEnumerable<JoinedProfileRecord> GetValidProfileRecs(IProfile profileTbl, bool excludeDisallowedVersions)
      {
         // Keeps joined records that pass IsValid(true), belong to the Normal or System
         // application and are not system profiles. It builds on the cached join, so changes made
         // since the last ResetCache do not show.
         List<JoinedProfileRecord> recs = new List<JoinedProfileRecord>();

         // only valid records that are Normal or System and are not system profiles:
         var c = GetJoin(profileTbl, ApplicationEnum.None, false, false, excludeDisallowedVersions);
         if (c == null)
            return null;
         foreach (JoinedProfileRecord rec in c)
         {
            if (!rec.IsValid(true))
               continue;
            if (rec.Profile.Application != ApplicationEnum.Normal && rec.Profile.Application != ApplicationEnum.System)
               continue;
            if (rec.Profile.IsSystemProfile)
               continue;
            recs.Add(rec);
         }
         return recs.ToArray();
      }
      /// <summary>
      /// Collects the distinct names of valid profiles whose application is none of Normal,
      /// SystemDemo, CalendarEditor or Bridge, sorted with the default string comparer. The
      /// duplicate check is a linear Contains on the list.
      /// </summary>
      public string[] GetCDKeyFeatures(IProfile profileTbl)
      {
         List<string> names = new List<string>();

         var c = GetJoin(profileTbl, ApplicationEnum.None, false, false, false);
         if (c == null)
            return null;
         ApplicationEnum app;
         foreach (JoinedProfileRecord rec in c)
         {
            app = rec.Profile.Application;
            if (rec.IsValid(true) &&
                app != ApplicationEnum.Normal &&
                app != ApplicationEnum.SystemDemo &&
                app != ApplicationEnum.CalendarEditor &&
                app != ApplicationEnum.Bridge &&
                !names.Contains(rec.Profile.Name))
               names.Add(rec.Profile.Name);
         }

         names.Sort();
         return names.ToArray();
      }
      public void GetAsync(int id, Action<ObservableCollection<InstalledProfileRecord>> onComplete)
      {
         // Uses the id-only Get, so results are limited to _version, and the array is never null.
         InstalledProfileRecord[] recs = Get(id);
         SysAction.RunAction(onComplete, (recs == null ? null : new ObservableCollection<InstalledProfileRecord>(recs)));
      }
      public void PreCacheInstalledProfilesAsync([NotNull] IProfile profileTable, [CanBeNull] string version, ApplicationEnum app, bool excludeSystem, bool excludeExpired, bool excludeDisallowedVersions,
                                                 [NotNull] Action onComplete)
      {
         SysAction.RunAction(onComplete);
      }
      public void GetCDKeyFeaturesAsync(IProfile profileTbl, Action<IList<string>> OnComplete)
      {
         // Runs synchronously, and a null callback means nothing is computed.
         if (OnComplete != null)
            OnComplete(GetCDKeyFeatures(profileTbl));
      }
      public void GetJoinAsync(IProfile profileTable,
                               ApplicationEnum app, bool excludeSystem, bool excludeExpired, bool excludeDisallowedVersions,
                               Action<ObservableCollection<JoinedProfileRecord>> OnComplete)
      {
         // The callback receives a new collection, but its elements are still the cached join
         // records.
         var c = GetJoin(profileTable, app, excludeSystem, excludeExpired, excludeDisallowedVersions);
         if (OnComplete != null)
            OnComplete(new ObservableCollection<JoinedProfileRecord>(c));
      }
      public void GetValidProfileRecsAsync(IProfile profileTable, bool excludeSystem,
                                           Action<ObservableCollection<JoinedProfileRecord>> OnComplete)
      {
         // Always drops versions that are not allowed.
         var c = GetValidProfileRecs(profileTable, true); // don't ExcludeSystem, here!
         if (OnComplete != null)
            OnComplete(new ObservableCollection<JoinedProfileRecord>(c));
      }

      /// <summary>
      /// Each update runs through PreWriteChangeCRC before the row is written.
      /// </summary>
      public override PreWriteDataRow GetPreWriteFunctionForUpdate()
      {
         return PreWriteChangeCRC;
      }
      /// <summary>
      /// Runs the base filter-column check first and stops with its result unless it says Continue.
      /// It then rebuilds a record from the row about to be written and stores that record's CRC in
      /// the crc column, so the CRC matches the new field values.
      /// </summary>
      private PreWriteResultEnum PreWriteChangeCRC(DataRow row, out string reason)
      {
         PreWriteResultEnum ans = base.PreWriteChangeFilterColumns(row, out reason);
         if (ans != PreWriteResultEnum.Continue)
            return ans;

         InstalledProfileRecord rec = new InstalledProfileRecord();
         FillRecordFromRow(rec, row);
         SetColumnValue(row, colCRC, rec.CRC);
         return PreWriteResultEnum.Continue;
      }
      /// <summary>
      /// Only layout version 1 does any work, and only when updateData is set. Any other version
      /// returns true with a null reason.
      /// </summary>
      public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason)
      {
         reason = null;

         switch (layoutVersion)
         {
            case 1:
               if (updateData && !this.UpdateToMajorVersion28(out reason))
                  return false;
               break;
         }

         return true;
      }
      /// <summary>
      /// Does anything only when the current stored version is exactly "28.300"; otherwise it
      /// succeeds without changes. It moves rows whose version is "27.3" plus two characters to the
      /// new version. With LIKE, "__" matches exactly two characters, so "27.3.7" matches and
      /// "27.3.10" does not.
      /// </summary>
      private bool UpdateToMajorVersion28([CanBeNull] out string reason)
      {
         const string cSixBugPerfStart    = "27.3";
         const string cSixBugPerfFinish   = "28.300";

         string  cNewVersion = VersionData.CurrentVersionStoredValue;

         if (cNewVersion == cSixBugPerfFinish)
         {
            // switch 27.3.* versions to 28.300:
            WhereConditions wc = new WhereConditions(new WhereCondition(colVersion, WhereCondition.CompareTypeEnum.Like, SQLLikePhrase(cSixBugPerfStart) + "__"));

            // Adds the instance column because the per-row filter and the new values both need
            // each row's instance.
            var cols = new List<int>(GetRecColumns());
            cols.Add(colInstance);

            DataRowCollection rows;
            if (!this.GetDataRows(cols.ToArray(), wc, null, out rows))
            {
               reason = RS.COULD_NOT_GET_FROM_TABLE;
               return false;
            }

            int numNotUpdated = 0;

            SysDictionary<int> installedKeys = new SysDictionary<int>(); // instances
            InstalledProfileRecord rec;
            int ins;
            WhereConditions wcFilt;
            List<ColumnValue> cvs;
            WhereConditions wc2;
            foreach (DataRow row in rows)
            {
               rec = new InstalledProfileRecord();
               FillRecordFromRow(rec, row);
               ins = GetColumnAsInteger(colInstance, row);

               // Gathers each instance touched, which is passed on to the ini-file step below.
               installedKeys.AddIfNotExists(ins);

               // Built before rec.Version is overwritten, so this filter still targets the old
               // row.
               wcFilt = new WhereConditions();
               wcFilt.And(new WhereCondition(colInstance, ins));
               wcFilt.And(new WhereCondition(colVersion, rec.Version));
               wcFilt.And(new WhereCondition(colID,      rec.ID));

               rec.Version = cNewVersion;
               cvs = new List<ColumnValue>(GetColumnValues(rec));
               cvs.Add(new ColumnValue(colInstance, ins));

               // update, first
               if (this.Update(cvs.ToArray(), wcFilt) < 0)
               {
                  // then, try delete of only non-duplicated versions
                  wc2 = new WhereConditions();
                  // rec.Version now holds the new version, so wc2 looks for a row that already
                  // exists under the target key.
                  wc2.And(new WhereCondition(colInstance, ins));
                  wc2.And(new WhereCondition(colVersion,  rec.Version));
                  wc2.And(new WhereCondition(colID,       rec.ID));

                  // If no such row exists, the failure counts against the result. If one does, the
                  // old row is deleted, merging it into the existing one.
                  if (this.Count(wc2, 1) == 0)
                     ++numNotUpdated;
                  else // if new one already exists, delete old one:
                     this.Delete(wcFilt);
               }
            }
            // Runs even when some rows failed. If it fails, its reason is returned, and the
            // numNotUpdated check is skipped.
            if (!SharedTables.IniFileTable.UpdateToMajorVersion28(installedKeys, out reason))
               return false;
            
            if(numNotUpdated > 0)
            {
               reason = RS.COULD_NOT_UPDATE_TABLE;
               return false;
            }
         }
         

         reason = null;
         return true;
      }

      public override bool CopyInstance(int fromInstance, int toInstance)
      {
         // Unlike GetRecColumns, this list includes the instance column.
         int[] colNames = {colInstance, colVersion, colID, colCurrent, colExpires, colCRC};

         // Get all rows from database
         WhereConditions where = new WhereConditions(new WhereCondition(colInstance, fromInstance));

         DataRowCollection rows;
         if (!GetDataRows(colNames, where, null, out rows))
            return false;
         // Returns false when the read fails or gives null. A non-null result with zero rows
         // copies nothing and returns true.
         if (rows == null) // because no match was found
            return false;

         int numNotCopied = 0;

         // A single record is reused for every row. This works because each pass builds a new
         // ColumnValue array from it before moving on.
         InstalledProfileRecord rec = new InstalledProfileRecord();

         foreach (DataRow row in rows)
         {
            FillRecordFromRow(rec, row);
            List<ColumnValue> cvs = new List<ColumnValue>(GetColumnValues(rec));
            cvs.Add(new ColumnValue(colInstance, toInstance));

            // The locking flag and reason are discarded, and a failed insert only raises
            // numNotCopied.
            string reason = "";
            bool lockingError = false;
            if (!Insert(cvs.ToArray(), ref lockingError, ref reason))
               ++numNotCopied;
         }

         // Keeps copying after a failure and returns true only if every row was inserted.
         return (numNotCopied == 0);
      }

      /// <summary>
      /// Static, so one lock is shared by every InstalledProfile instance and covers the caches of
      /// every SharedTables it reaches.
      /// </summary>
      private static readonly Object _syncRoot = new Object();
   }

   [Serializable]
   internal class InstallProfileRecordList : List<InstalledProfileRecord>
   {
      public InstallProfileRecordList()
      {
      }
   }
   [Serializable]
   internal class InstalledProfileCacheItemCache : Dictionary<string, InstalledProfileCacheItem> // <code, cache>
   {
      public InstalledProfileCacheItemCache()
      {
      }
      /// <summary>
      /// The protected serialization constructor lets the [Serializable] dictionary subclass be
      /// rebuilt through Dictionary's ISerializable support.
      /// </summary>
      protected InstalledProfileCacheItemCache(SerializationInfo info, StreamingContext context)
         : base(info, context)
      {
      }
   }
   [Serializable]
   internal class InstallProfileRecordListCache : Dictionary<string, InstallProfileRecordList> // <code, cache>
   {
      public InstallProfileRecordListCache() { }
      /// <summary>
      /// Serialization constructor, needed for the same reason as in
      /// InstalledProfileCacheItemCache.
      /// </summary>
      protected InstallProfileRecordListCache(SerializationInfo info, StreamingContext context)
         : base(info, context) { }
   }
}
