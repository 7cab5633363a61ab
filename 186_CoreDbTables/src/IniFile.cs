/*
 * Stores INI-style settings as instance, file, section, key and value rows in the ini_files table,
 * and serves reads through a shared row cache. GetCacheDataRows caches row sets by lowercased
 * file|section|key in a DataRowsCache stored in SharedTables.IniFilesCache under the lowercased
 * IdentityKey. Add, Update, Delete and AddOrUpdate write to the table without calling ResetCache,
 * so cached reads may return earlier rows until ResetCache drops that identity's cache. The
 * address methods compare two keys of the xcentral.ini User section to decide whether the address
 * is temporary. The Async methods run synchronously and then call back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;
using Core.Sys;
using Core.Data;
using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Core.Db.Database;
using Core.Data.Res;


namespace Core.Db.Tables
{
    /// <summary>
    ///   Used to retrieve data in the following structure:
    /// <para><see cref="IniFile.GetLayout">IniFile.GetLayout</see></para>
    /// </summary>
    [Serializable]
    public class IniFile : SharedInstanceTable, IIniFile
    {
        #region Constants and Constructors
        // Class constants
        public const int colInstance = 0;
        /// <summary>
        /// These are column positions, both in fetched rows and in the cols array built by
        /// GetLayout; colInstance at 0 is also what InstanceColumn reports.
        /// </summary>
        public const int colFile = 1;
        public const int colSection = 2;
        public const int colKey = 3;
        public const int colValue = 4;

        // INDEXES: I0=<table>~UniquePrimary,  I1=<table>~FileSectionKey

        private const string KEY_TEMPORARY_ADDRESS = "Temporary Address";

        // Table layout
        internal const int dbLengthFile = 32;
        /// <summary>
        /// Maximum string lengths passed to the column definitions in GetLayout; value is the only
        /// column created as nullable.
        /// </summary>
        internal const int dbLengthSection = 32;
        internal const int dbLengthKey = 32;
        internal const int dbLengthValue = 1024;
        /// <summary>
        /// Built lazily by GetLayout on first call and then reused by every IniFile constructed
        /// afterwards.
        /// </summary>
        private static TableLayout _layout;
        [NotNull]
        public static TableLayout GetLayout()
        {
            if (_layout == null)
            {

                Column[] cols = new Column[] {
                                                new Column("instance",Column.DataTypeEnum.Integer,false, 0, 0),
                                                new Column("file",Column.DataTypeEnum.String,false,dbLengthFile, 0),
                                                new Column("section",Column.DataTypeEnum.String,false,dbLengthSection, 0),
                                                new Column("key",Column.DataTypeEnum.String,false,dbLengthKey, 0),
                                                new Column("value",Column.DataTypeEnum.String,true,dbLengthValue, 0)};
                // i0 spans instance, file, section and key, the UniquePrimary index named above;
                // i1 covers the same three text columns without the instance.
                Column[] i0 = new Column[] { cols[colInstance], cols[colFile], cols[colSection], cols[colKey] };
                Column[] i1 = new Column[] { cols[colFile], cols[colSection], cols[colKey] };

                Index[] ix = new Index[] { new Index("i0", i0, true, true),
                                                     new Index("i1", i1, false, false) };
                _layout = new TableLayout("ini_files", cols, ix);

            }
            return _layout;
        }

        public IniFile([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [NotNull] SharedTables sharedTables)
            : base(GetLayout(), database, tableOwner, sharedTables)
        {
        }

        public IniFile(IniFile table)
            : base(table)
        {
        }

        public override ITable ConstructCopy()
        {
            return new IniFile(this);
        }

        public override int InstanceColumn
        {
            get { return IniFile.colInstance; }
        }
        #endregion



        /// <summary>
        /// Returns the row cache for this table's identity, creating and registering an empty one
        /// on first use. The lookup and the Add run together under _syncRoot, so two callers cannot
        /// both add the same key.
        /// </summary>
        private DataRowsCache IdentityCache
        {
            get
            {
                string key = IdentityKey.ToLower();
                DataRowsCache rows;
                lock (_syncRoot)
                {
                    if (!SharedTables.IniFilesCache.TryGetValue(key, out rows))
                    {
                        rows = new DataRowsCache();
                        SharedTables.IniFilesCache.Add(key, rows);
                    }
                    return rows;
                }
            }
        }

        static readonly object _syncRoot = new object();
        /// <summary>
        /// _syncRoot guards the shared IniFilesCache map and _syncRootIdentity guards reads and
        /// fills of the per-identity row cache; both are static, so the locks span every IniFile
        /// object.
        /// </summary>
        static readonly object _syncRootIdentity = new object();

        /// <summary>
        /// Nulls become the text &lt;null&gt;, so a null section differs from an empty one, and
        /// lowercasing makes ("XCentral.ini", "User", null) and ("xcentral.ini", "user", null)
        /// share the key xcentral.ini|user|&lt;null&gt;.
        /// </summary>
        static string GetCacheKey(string file, string section, string key)
        {
            return string.Format("{0}|{1}|{2}", file ?? "<null>", section ?? "<null>", key ?? "<null>").ToLower();
        }

        private bool GetCacheDataRows(string file, string section, string key, out DataRowCollection rows)
        {
            string cachekey = GetCacheKey(file, section, key);
            lock (_syncRootIdentity)
            {
                // Don't cache nulls
                if (!IdentityCache.TryGetValue(cachekey, out rows))
                {
                    // On a miss the rows are read with the FilterLevel-filtered conditions; a
                    // failed read returns false and stores nothing, so the next call queries the
                    // table again.
                    if (!GetDataRows(GetRecordColumns(), GetWhereConditions(file, section, key), null, out rows))
                    {
                        return false;
                    }
                    // An empty result is cached like any other, so a key added later stays
                    // invisible to Get and GetRecords until ResetCache.
                    IdentityCache.Add(cachekey, rows);
                }
                return true;
            }
        }


        /// <summary>
        /// Drops the entire cache for this identity, not a single file|section|key entry; the next
        /// read of any key refetches from the table.
        /// </summary>
        public override void ResetCache()
        {
            string key = IdentityKey.ToLower();
            lock (_syncRoot)
            {
                SharedTables.IniFilesCache.Remove(key);
            }
        }

        /// <summary>
        /// Reads Address, Temporary Address and CD Key from xcentral.ini User through the cache; a
        /// key that is absent leaves its variable empty.
        /// </summary>
        public XactNetItem GetXactNetItem()
        {
            // Only one place that the entity values can be found
            IniFileRecord[] iniRecs = GetRecords("xcentral.ini", "User", null);
            var xnItem = new XactNetItem();
            string normal = string.Empty;
            string temp = string.Empty;
            foreach (IniFileRecord rec in iniRecs)
            {
                switch (rec.Key)
                {
                    case "Address":
                        normal = rec.Value;
                        break;
                    case KEY_TEMPORARY_ADDRESS:
                        temp = rec.Value;
                        break;
                    case "CD Key":
                        xnItem.KeyCode = rec.Value;
                        break;
                }
            }

            // Temporary means both address keys hold the same text: Address "A" with Temporary
            // Address "A" gives true, and neither key present also gives true because both stay
            // empty.
            xnItem.XactNetAddressTemporary = normal == temp;
            // When temporary, temp equals normal, so either branch yields the Address text.
            xnItem.XactNetAddress = xnItem.XactNetAddressTemporary ? temp : normal;

            return xnItem;
        }


        /// <summary>
        /// On a workstation, a temporary or empty address triggers ResetCache and one fresh read,
        /// and that second result is returned even if it is still temporary or empty. On other
        /// machines the first read is returned as is.
        /// </summary>
        public string GetXactNetAddress(out bool isTemporary)
        {
            string xnAddress = GetXNAddress(out isTemporary);

            if (isTemporary || xnAddress.Length == 0)
            {
                if (ApplicationData.IsWorkStation)
                {
                    return GetResetXactNetAddress(out isTemporary);
                }
            }

            return xnAddress;
        }

        /// <summary>
        /// Uses the same comparison as GetXactNetItem, without the CD Key; it always returns the
        /// Address value, with isTemporary telling whether Temporary Address matches it.
        /// </summary>
        private string GetXNAddress(out bool isTemporary)
        {
            // Only one place that the entity values can be found
            IniFileRecord[] iniRecs = GetRecords("xcentral.ini", "User", null);
            string normal = string.Empty;
            string temp = string.Empty;
            foreach (IniFileRecord rec in iniRecs)
            {
                switch (rec.Key)
                {
                    case "Address":
                        normal = rec.Value;
                        break;
                    case KEY_TEMPORARY_ADDRESS:
                        temp = rec.Value;
                        break;
                }
            }
            isTemporary = normal == temp;
            return normal;
        }

        private string GetResetXactNetAddress(out bool isTemporary)
        {
            ResetCache();
            return GetXNAddress(out isTemporary);
        }

        /// <summary>
        /// Reads through the cache; no matching row gives an empty string.
        /// </summary>
        public string GetTemporaryXactNetAddress()
        {
            string address;
            if (!Get("xcentral.ini", "User", KEY_TEMPORARY_ADDRESS, out address))
                return string.Empty;
            return address;
        }

        /// <summary>
        /// Writes Address first and, when temporary, copies the same text into Temporary Address so
        /// GetXNAddress then sees them equal. A non-temporary call leaves Temporary Address
        /// untouched: saving A as temporary and then B as normal leaves B and A, so the address
        /// reads as not temporary. If the first write fails, the second is skipped.
        /// </summary>
        public bool SetXactNetAddress(string address, bool isTemporary)
        {
            if (!AddOrUpdate(null, "xcentral.ini", "User", "Address", address))
                return false;
            if (isTemporary)
            {
                if (!AddOrUpdate(null, "xcentral.ini", "User", KEY_TEMPORARY_ADDRESS, address))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Appends an equality test for each non-null argument and creates where only when one is
        /// needed, so all-null arguments leave it unchanged, possibly null. Only file is
        /// lowercased, matching how Add stores it.
        /// </summary>
        private static void AddWhereConditions([CanBeNull] ref WhereConditions where, [CanBeNull] string file, [CanBeNull] string section, [CanBeNull] string key, [CanBeNull] string value)
        {
            if (file != null)
            {
                if (where == null)
                    where = new WhereConditions();
                where.And(new WhereCondition(colFile, file.ToLower()));
            }
            if (section != null)
            {
                if (where == null)
                    where = new WhereConditions();
                where.And(new WhereCondition(colSection, section));
            }
            if (key != null)
            {
                if (where == null)
                    where = new WhereConditions();
                where.And(new WhereCondition(colKey, key));
            }
            if (value != null)
            {
                if (where == null)
                    where = new WhereConditions();
                where.And(new WhereCondition(colValue, value));
            }
        }
        /// <summary>
        /// Works like AddWhereConditions, but every argument is required and value is matched
        /// through a LIKE pattern, so value "abc" builds %abc% and matches any value containing it.
        /// </summary>
        private static void AddWhereConditionsSearchValue([NotNull] ref WhereConditions where, [NotNull] string file, [NotNull] string section, [NotNull] string key, [NotNull] string value)
        {
            if (where == null)
                where = new WhereConditions();
            where.And(new WhereCondition(colFile, file.ToLower()));
            if (where == null)
                where = new WhereConditions();
            where.And(new WhereCondition(colSection, section));
            if (where == null)
                where = new WhereConditions();
            where.And(new WhereCondition(colKey, key));
            if (where == null)
                where = new WhereConditions();
            where.And(new WhereCondition(colValue, WhereCondition.CompareTypeEnum.Like, "%" + value + "%"));
        }

        /// <summary>
        /// Starts from the conditions for the current FilterLevel and narrows them by each non-null
        /// part; a null part leaves that column unfiltered.
        /// </summary>
        private WhereConditions GetWhereConditions(string file, string section, string key)
        {
            WhereConditions where = GetFilterConditions(FilterLevel);
            AddWhereConditions(ref where, file, section, key, null);
            return where;
        }


        /// <summary>
        /// These are the columns fetched for record reads; FillRecordFromRow picks them out by the
        /// same col constants.
        /// </summary>
        [NotNull]
        private static int[] GetRecordColumns()
        {
            return new[] { colInstance, colFile, colSection, colKey, colValue };
        }

        private void FillRecordFromRow([NotNull] IniFileRecord rec, [NotNull] DataRow row)
        {
            rec.File = GetColumnAsString(colFile, row);
            rec.Section = GetColumnAsString(colSection, row);
            rec.Key = GetColumnAsString(colKey, row);
            rec.Value = GetColumnAsString(colValue, row);
            // Only IniFileRecordWithInstance receives the instance column; plain records skip it.
            var recWithInst = rec as IniFileRecordWithInstance;
            if (recWithInst != null)
                recWithInst.Instance = GetColumnAsInteger(colInstance, row);
        }

        [NotNull]
        private List<T> RowsToRecList<T>([NotNull] DataRowCollection rows) 
            where T : IniFileRecord, new()
        {
            var recs = new List<T>();
            foreach (DataRow row in rows)
            {
                // Null rows are skipped, so the list can be shorter than the row count.
                if (row != null)
                {
                    var rec = new T();
                    FillRecordFromRow(rec, row);
                    recs.Add(rec);
                }
            }
            return recs;
        }

        /// <summary>
        /// Counts from the cached rows, capped at atMost, so 5 cached rows with atMost 1 gives 1.
        /// Only when the cached read fails does it count in the table with the same conditions.
        /// </summary>
        public int Count(string file, string section, string key, int atMost)
        {
            DataRowCollection rows;
            if (GetCacheDataRows(file, section, key, out rows))
                return Math.Min(rows.Count, atMost);
            return Count(GetWhereConditions(file, section, key), atMost);
        }

        /// <summary>
        /// Takes the value of the first cached row, so when several rows match, the order of the
        /// fetched rows decides. No row or a failed read gives false with value empty.
        /// </summary>
        public bool Get(string file, string section, string key, out string value)
        {
            value = string.Empty;
            DataRowCollection rows;
            if (GetCacheDataRows(file, section, key, out rows))
            {
                if (rows.Count > 0)
                {
                    value = GetColumnAsString(colValue, rows[0]);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Cached lookup where null parts act as wildcards; a failed read returns null rather than
        /// an empty array.
        /// </summary>
        public IniFileRecord[] GetRecords(string file, string section, string key)
        {
            DataRowCollection rows;
            if (!GetCacheDataRows(file, section, key, out rows) || (rows == null))
                return null;

            return RowsToRecList<IniFileRecord>(rows).ToArray();
        }


        #region GetRecords
        /// <summary>
        /// Bypasses both the cache and the FilterLevel conditions. Each non-null list becomes an
        /// InList test on its column, and with every list null the query gets an empty condition
        /// set. A failed read returns null.
        /// </summary>
        [CanBeNull]
        public List<IniFileRecordWithInstance> GetRecords(List<int> instances, List<string> files, List<string> sections, List<string> keys)
        {
            WhereConditions where = new WhereConditions();
            if (instances != null)
                where.And(new WhereCondition(colInstance, WhereCondition.CompareTypeEnum.InList, instances.ToArray()));
            if (files != null)
                where.And(new WhereCondition(colFile, WhereCondition.CompareTypeEnum.InList, files.ToArray()));
            if (sections != null)
                where.And(new WhereCondition(colSection, WhereCondition.CompareTypeEnum.InList, sections.ToArray()));
            if (keys != null)
                where.And(new WhereCondition(colKey, WhereCondition.CompareTypeEnum.InList, keys.ToArray()));

            DataRowCollection rows;
            if (!GetDataRows(GetRecordColumns(), where, null, out rows) || (rows == null))
                return null;

            return RowsToRecList<IniFileRecordWithInstance>(rows);
        }

        /// <summary>
        /// Returns each distinct instance having a row that matches every non-null argument
        /// exactly, with file lowercased. The result is neither FilterLevel-filtered nor cached,
        /// and a failed read gives an empty array.
        /// </summary>
        [NotNull]
        public int[] GetDistinctInstances([CanBeNull]string file, [CanBeNull]string section, [CanBeNull]string key, [CanBeNull]string value)
        {
            var cols = new[] { colInstance };
            WhereConditions where = null;
            AddWhereConditions(ref where, file, section, key, value);
            DataRowCollection rows;
            if (!GetDataRowsDistinct(cols, where, null, out rows))
                return new int[0];
            var res = new List<int>();
            foreach (DataRow row in rows)
                res.Add(GetColumnAsInteger(colInstance, row));
            return res.ToArray(); ;
        }

        /// <summary>
        /// Same as GetDistinctInstances, except that value is a substring match, so "abc" also
        /// finds instances whose value is xabcx.
        /// </summary>
        [NotNull]
        public int[] GetDistinctInstancesSearchValue([NotNull]string file, [NotNull]string section, [NotNull]string key, [NotNull]string value)
        {
            var cols = new[] { colInstance };
            WhereConditions where = null;
            AddWhereConditionsSearchValue(ref where, file, section, key, value);
            DataRowCollection rows;
            if (!GetDataRowsDistinct(cols, where, null, out rows))
                return new int[0];
            var res = new List<int>();
            foreach (DataRow row in rows)
                res.Add(GetColumnAsInteger(colInstance, row));
            return res.ToArray(); ;
        }

        /// <summary>
        /// Replaces the old communication server IP addresses with their host names.
        /// </summary>
        /// <returns></returns>
        public bool ConvertIPs()
        {
            // Counts records whose rewrite failed; the result is true only when every update
            // succeeded, which includes the case where no IP Address records are found.
            int count = 0;
            // Searches every file and section, through the cache, for the key IP Address.
            var irs = GetRecords(null, null, "IP Address");
            foreach (IniFileRecord rec in irs)
            {
                var val = rec.Value
                    .Replace("203.0.113.11", "comm1.relay.example")
                    .Replace("203.0.113.12", "comm2.relay.example")
                    .Replace("203.0.113.13", "comm3.relay.example")
                    .Replace("203.0.113.14", "comm4.relay.example")
                    .Replace("203.0.113.15", "comm5.relay.example")
                    .Replace("203.0.113.16", "comm6.relay.example");
                // exists true forces Update, which succeeds only when exactly one row changes;
                // every record is written back, including those where no address was replaced.
                if (!AddOrUpdate(true, rec.File, rec.Section, rec.Key, val))
                    count++;
            }

            return count == 0;
        }
        #endregion GetRecords

        #region AddOrUpdate

        private bool Exists(string file, string section, string key)
        {
            // Queries the table directly, so a row added since the last ResetCache is still found.
            return Count(GetWhereConditions(file, section, key), 1) > 0;
        }

        /// <summary>
        /// Sets the value of rows matching file, section and key under FilterLevel; success
        /// requires exactly one changed row, so zero or several matches count as failure.
        /// </summary>
        private bool Update(string file, string section, string key, string value)
        {
            var updates = new[] { new ColumnValue(colValue, value) };

            return this.Update(updates, GetWhereConditions(file, section, key)) == 1;
        }

        /// <summary>
        /// Inserts a row for this table's own Instance, with file lowercased to match the
        /// lowercased file filters that lookups build.
        /// </summary>
        private bool Add(string file, string section, string key, string value)
        {
            var cols = new[] { new ColumnValue(colInstance, Instance),
                                     new ColumnValue(colFile, file.ToLower()),
                                     new ColumnValue(colSection, section),
                                     new ColumnValue(colKey, key),
                                     new ColumnValue(colValue, value) };
            return Insert(cols);
        }

        /// <summary>
        /// With exists null, the row is looked up first in the table itself, bypassing the cache.
        /// </summary>
        public bool AddOrUpdate(bool? exists, string file, string section, string key, string value)
        {
            // Any null identifying part fails before the table is touched; value may be null.
            if (file == null || section == null || key == null)
                return false;
            if (exists == null)
                exists = Exists(file, section, key);

            // Passing exists true for a missing row yields false from Update, while false for an
            // existing row makes Add attempt a second insert of the same file, section and key for
            // this instance.
            return exists.Value ? Update(file, section, key, value) : Add(file, section, key, value);
        }

        public bool AddOrUpdate(bool? exists, IniFileRecord record)
        {
            return AddOrUpdate(exists, record.File, record.Section, record.Key, record.Value);
        }
#endregion AddOrUpdate

        /// <summary>
        /// Deletes every row matching under FilterLevel, treating null parts as wildcards; returns
        /// true when at least one row was removed.
        /// </summary>
        public bool Delete(string file, string section, string key)
        {
            return Delete(GetWhereConditions(file, section, key)) > 0;
        }

        #region Asynchronous functions

        /// <summary>
        /// These methods do their work on the calling thread before invoking the callback.
        /// CountAsync and GetAsync skip the work when onComplete is null, while the write variants
        /// below perform the write regardless.
        /// </summary>
        public void CountAsync(string file, string section, string key, int atMost, Action<int> onComplete)
        {
            if (onComplete == null)
                return;
            int result = Count(file, section, key, atMost);
            onComplete(result);
        }

        public void GetAsync(string file, string section, string key, Action<bool, string> onComplete)
        {
            if (onComplete == null)
                return;
            string result;
            bool success = Get(file, section, key, out result);
            onComplete(success, result);
        }

        public void GetRecordsAsync(string file, string section, string key, Action<IniFileRecord[]> onComplete)
        {
            if (onComplete != null)
            {
                onComplete(GetRecords(file, section, key));
            }
        }

        [CanBeNull]
        public void GetRecordsAsync(List<int> instances, List<string> files, List<string> sections, List<string> keys, Action<List<IniFileRecordWithInstance>> onComplete)
        {
            SysAction.RunAction(onComplete, GetRecords(instances, files, sections, keys));
        }
        public void AddOrUpdateAsync(bool? exists, string file, string section, string key, string value, Action<bool> onComplete)
        {
            bool saved = AddOrUpdate(exists, file, section, key, value);
            if (onComplete != null)
                onComplete(saved);
        }

        public void AddOrUpdateAsync(bool? exists, IniFileRecord record, Action<bool> onComplete)
        {
            bool saved = AddOrUpdate(exists, record);
            if (onComplete != null)
                onComplete(saved);
        }
        public void DeleteAsync(string file, string section, string key, Action<bool> onComplete)
        {
            bool deleted = Delete(file, section, key);
            if (onComplete != null)
                onComplete(deleted);
        }

        public void ConvertIPsAsync(Action<bool> onComplete)
        {
            bool converted = ConvertIPs();
            if (onComplete != null)
                onComplete(converted);
        }
        #endregion Asynchronous functions

        #region Asynchronous getters
        public void GetXactNetItemAsync(Action<XactNetItem> onComplete)
        {
            if (onComplete != null)
                onComplete(GetXactNetItem());
        }
        
        /// <summary>
        /// The lookup is skipped entirely when onComplete is null.
        /// </summary>
        public void GetXactNetEnvironmentAsync([NotNull] ICoreTables coreTables, [NotNull]Action<bool,string> onComplete)
        {
            if (onComplete != null)
            {
                string xn_env;
                bool success = IniFileRecord.GetXactNetEnvironment(coreTables, out xn_env);
                onComplete(success, xn_env);
            }
        }

        /// <summary>
        /// GetXactNetAddress runs even when onComplete is null, so on a workstation the cache can
        /// still be reset.
        /// </summary>
        public void GetXactnetAddressAsync(Action<string> onComplete)
        {
            bool isTemporary;
            string xactnetAddress = GetXactNetAddress(out isTemporary);
            if (onComplete != null)
                onComplete(xactnetAddress);
        }

        #endregion

       #region Update

        /// <summary>
        /// Acts only when the stored version is 28.300; for any other value it returns true with
        /// reason null and leaves the table unchanged.
        /// </summary>
        internal bool UpdateToMajorVersion28([NotNull]SysDictionary<int> instances, [CanBeNull]out string reason)
        {
            var prevActual = VersionData.CurrentVersionStoredValue;
            if (prevActual == "28.300")
            {
                // Fix that didn't update the version ini files due to mistake in the upgrade condition code
                WhereConditions where = new WhereConditions(new WhereCondition(colFile, "versions.ini"));
                where.And(new WhereCondition(colSection, "Actual Versions"));
                where.And(new WhereCondition(colKey, "27.300"));

                var updates = new []{ new ColumnValue(colKey, prevActual),
                                      new ColumnValue(colValue, VersionData.CurrentVersionActualValue) };
                // Renames the 27.300 key in versions.ini Actual Versions to the stored version and
                // sets its value to the current actual version; only a negative count is failure,
                // so renaming zero rows carries on.
                if (Update(updates, where) < 0)
                {
                    reason = RS.COULD_NOT_UPDATE_TABLE;
                    return false;
                }
                where = new WhereConditions(new WhereCondition(colFile, "versions.ini"));
                where.And(new WhereCondition(colSection, "Actual Versions"));
                where.And(new WhereCondition(colKey, prevActual));

                DataRowCollection rows;
                // Collects the instances that now hold the renamed key, so the loop below inserts
                // only for instances in the given set that still lack it; AddIfNotExists keeps one
                // entry when several rows share an instance.
                if (!GetDataRows(new[] { colInstance }, where, null, out rows))
                {
                    reason = RS.COULD_NOT_GET_FROM_TABLE;
                    return false;
                }
                var existingInsts = new SysDictionary<int>();
                foreach(DataRow row in rows)
                {
                    existingInsts.AddIfNotExists(GetColumnAsInteger(colInstance, row));
                }
                foreach (var inst in instances)
                {
                    if (!existingInsts.Contains(inst))
                    {
                        // Inserted directly with the loop's instance rather than through Add,
                        // which would always use this table's own Instance.
                        var cols = new[] { new ColumnValue(colInstance, inst),
                                           new ColumnValue(colFile, "versions.ini"),
                                           new ColumnValue(colSection, "Actual Versions"),
                                           new ColumnValue(colKey, prevActual),
                                           new ColumnValue(colValue, VersionData.CurrentVersionActualValue) };
                        if (!Insert(cols))
                        {
                            reason = RS.COULD_NOT_ADD_TO_TABLE;
                            return false;
                        }
                    }
                }
            }

            reason = null;
            return true;
        }

       #endregion
    
    }
}
