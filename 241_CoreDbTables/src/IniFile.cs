/*
 * Reads and maintains ini-style settings stored as table rows keyed by instance, file, section and
 * key, with a value and a last-updated column. GetLayout builds the table schema once, and the
 * constructors hand it to the shared-instance base table. Lookups by one file/section/key go
 * through a two-level cache: an outer dictionary in SharedTables, keyed by the lowercased
 * IdentityKey, holds a per-identity row cache, and ResetCache drops that per-identity entry. The
 * list-based GetRecords queries the database directly. UpdateToMajorVersion28 moves the
 * versions.ini rows to the new version key with direct update and insert calls.
 */
namespace Core.Db.Tables {
    using Core.Data;
    using Core.Data.Res;
    using Core.Db.Database;
    using Core.Interface.IDatabase;
    using Core.Interface.ITables;
    using Core.Sys;
    using Core.Sys.NoRes;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Index = Core.Db.Database.Index;
    /// <summary>IniFiles Table.</summary>
    [Serializable]
    public class IniFile
        : SharedInstanceTable,
        IIniFile
    {
        // [[ COLUMN INDEXES ]] -----------------------------------------------------------------------------------------

        private enum C
        {
            /// <summary>
            /// Each value equals the column's position in the array built by GetLayout. The cast
            /// ints therefore serve both as array indexes there and as column ordinals in
            /// conditions, column values and row reads.
            /// </summary>
            instance = 0,
            file = 1,
            section = 2,
            key = 3,
            value = 4,
            last_updated = 5
        }

        // [[ INSTANCES ]] ----------------------------------------------------------------------------------------------

        #region [[ INSTANCES ]]

        /// <summary></summary>
        private static TableLayout _layout = null;
        /// <summary></summary>
        [NotNull]
        public static TableLayout GetLayout()
        {
            // The layout is built on the first call and the same instance is returned afterwards,
            // so every table object shares one layout.
            if (_layout == null) {
                // The array order must follow enum C, because the index definitions below pick
                // columns by columns[(int)C.x]. The file, section and key columns are declared
                // with StringCaseEnum.ForceLower.
                var columns = new Column[] {
                    new Column(nameof(C.instance), Column.DataTypeEnum.Integer, false, 0, 0, false, true, null, "", false, false, false, StringCaseEnum.Any, false, false),
                    new Column(nameof(C.file), Column.DataTypeEnum.String, false, 32, 0, false, true, null, StringCaseEnum.ForceLower, false),
                    new Column(nameof(C.section), Column.DataTypeEnum.String, false, 32, 0, false, true, null, StringCaseEnum.ForceLower, false),
                    new Column(nameof(C.key), Column.DataTypeEnum.String, false, 32, 0, false, true, null, StringCaseEnum.ForceLower, false),
                    new Column(nameof(C.value), Column.DataTypeEnum.String, true, 1024, 0, false, true, null, "", false, false, false, StringCaseEnum.Any, false, false),
                    Column.LastUpdatedColumn(nameof(C.last_updated))
                };
                // i0 spans all four identifying columns including instance. i1 spans the same
                // columns without instance.
                var indexes = new Index[] {
                    new Index("i0", new Column[] { columns[(int)C.instance], columns[(int)C.file], columns[(int)C.section], columns[(int)C.key] }, true, true),
                    new Index("i1", new Column[] { columns[(int)C.file], columns[(int)C.section], columns[(int)C.key] }, false, false)
                };
                // The physical table name is ini_files, matching the SQL sketches in
                // UpdateToMajorVersion28.
                _layout = new TableLayout("ini_files", columns, indexes);
            }
            return _layout;
        }

        #endregion

        // [[ CTOR ]] ---------------------------------------------------------------------------------------------------

        /// <param name="database">May be null if caller does not need database.</param>
        /// <param name="tableOwner">May be null if caller does not need database.</param>
        /// <param name="sharedTables"></param>
        public IniFile([CanBeNull] Database database, [CanBeNull] string tableOwner, [NotNull] SharedTables sharedTables)
            : base(GetLayout(), database, tableOwner, sharedTables) { }

        /// <param name="table"></param>
        public IniFile(IniFile table)
            : base(table) { }

        // [[ CONSTRUCT-COPY ]] -----------------------------------------------------------------------------------------

        /// <summary></summary>
        public override ITable ConstructCopy()
        {
            // The copy goes through the IniFile(IniFile) constructor, which passes the source
            // table to the base copy constructor.
            return new IniFile(this);
        }

        // [[ METADATA ]] -----------------------------------------------------------------------------------------------

        /// <summary></summary>
        public override int InstanceColumn { get { return (int)C.instance; } }

        // [[ IDENTITY CACHE ]] -----------------------------------------------------------------------------------------

        // maps an identity key to cached rows
        private DataRowsCache IdentityCache
        {
            // Creates the per-identity cache on first use. Later reads return the same
            // DataRowsCache object until ResetCache removes it.
            get
            {
                // Identity keys that differ only in letter case share one cache entry.
                var key = IdentityKey.ToLower();
                var allCached = SharedTables.IniFilesCache;
                // The outer dictionary is shared through SharedTables, so the lookup-or-add runs
                // under its lock to keep two threads from both adding the same key.
                lock (allCached)
                {
                    DataRowsCache cache;
                    if (!allCached.TryGetValue(key, out cache))
                    {
                        cache = new DataRowsCache();
                        allCached.Add(key, cache);
                    }
                    return cache;
                }
            }
        }
        /// <summary>
        /// Builds the per-identity cache key. Null parts become the text &lt;null&gt;, and the
        /// result is lowercased. For example, ("Main.INI", null, "Port") gives
        /// "main.ini|&lt;null&gt;|port", the same key as ("main.ini", null, "PORT").
        /// </summary>
        private static string GetCacheKey(string file, string section, string key)
        {
            return string.Format("{0}|{1}|{2}", file ?? "<null>", section ?? "<null>", key ?? "<null>").ToLower();
        }
        // gets rows for one file/section/key from cache, possibly loading from db..
        private Boolean GetCacheDataRows(string file, string section, string key, out DataRowCollection rows)
        {
            // The query itself does not lowercase section and key, but this key does, so lookups
            // differing only in the case of those parts share a cache entry.
            var cKey = GetCacheKey(file, section, key);
            var cache = IdentityCache;
            // Locking the per-identity cache makes the check, load and add one step, so concurrent
            // callers with the same key run one database query between them.
            lock (cache)
            {
                if (!cache.TryGetValue(cKey, out rows))
                {
                    // On a failed query nothing is cached, so the next call for the same key
                    // queries again.
                    if (!GetDataRows(
                        GetRecordColumns(),
                        GetWhereConditions(file, section, key),
                        null,
                        out rows))
                        return false;
                    // Any successful result is stored, including an empty row collection. A
                    // setting found missing stays missing from the cache's view until ResetCache
                    // runs.
                    cache.Add(cKey, rows);
                }
                return true;
            }
        }

        // [[ IMPLEMENTS TABLE ]] ---------------------------------------------------------------------------------------

        /// <summary></summary>
        public override void ResetCache()
        {
            // Uses the same lowercased identity key as IdentityCache. The next cached lookup for
            // this identity therefore starts from a new empty cache and reloads from the database.
            var key = IdentityKey.ToLower();
            var allCached = SharedTables.IniFilesCache;
            lock (allCached)
            {
                allCached.Remove(key);
            }
        }

        // [[ QUERY HELPERS ]] ------------------------------------------------------------------------------------------

        private static void AddWhereConditions([CanBeNull] ref WhereConditions where, [CanBeNull] string file, [CanBeNull] string section, [CanBeNull] string key, [CanBeNull] string value)
        {
            // Each non-null argument adds one AND equality condition, and a null argument leaves
            // that column unfiltered. The WhereConditions object is created only once a condition
            // is needed, so with all four arguments null and a null input, where stays null.
            if (file != null) {
                if (where == null)
                {
                    where = new WhereConditions();
                }

                where.And(new WhereCondition((int)C.file, file.ToLower()));
            }

            if (section != null) {
                if (where == null)
                {
                    where = new WhereConditions();
                }

                where.And(new WhereCondition((int)C.section, section));
            }

            if (key != null) {
                if (where == null)
                {
                    where = new WhereConditions();
                }

                where.And(new WhereCondition((int)C.key, key));
            }

            if (value != null) {
                if (where == null)
                {
                    where = new WhereConditions();
                }

                where.And(new WhereCondition((int)C.value, value));
            }
        }
        /// <summary>
        /// Starts from the conditions for the table's current FilterLevel and then narrows them by
        /// file, section and key. Value is never used as a filter on this path.
        /// </summary>
        private WhereConditions GetWhereConditions(string file, string section, string key)
        {
            var where = GetFilterConditions(FilterLevel);
            AddWhereConditions(ref where, file, section, key, null);
            return where;
        }

        // [[ COLUMNS ]] ------------------------------------------------------------------------------------------------

        [NotNull]
        private static int[] GetRecordColumns()
        {
            // The selected columns exclude last_updated. Instance is always included, so
            // FillRecordFromRow can read it for records that carry an instance.
            return new[] {
                (int)C.instance,
                (int)C.file,
                (int)C.section,
                (int)C.key,
                (int)C.value
            };
        }

        /// <summary>
        /// Copies the four text columns into any record. The instance is set only when the record
        /// is an IniFileRecordWithInstance, so the same method serves both record types.
        /// </summary>
        private void FillRecordFromRow([NotNull] IniFileRecord rec, [NotNull] DataRow row)
        {
            rec.File = GetColumnAsString((int)C.file, row);
            rec.Section = GetColumnAsString((int)C.section, row);
            rec.Key = GetColumnAsString((int)C.key, row);
            rec.Value = GetColumnAsString((int)C.value, row);
            var recInst = rec as IniFileRecordWithInstance;
            if (recInst != null) {
                recInst.Instance = GetColumnAsInteger((int)C.instance, row);
            }
        }

        /// <summary>
        /// The new() constraint lets one method build either record type. Null rows are skipped, so
        /// the list can be shorter than rows.Count.
        /// </summary>
        [NotNull]
        private List<T> RowsToRecList<T>([NotNull] DataRowCollection rows)
            where T : IniFileRecord, new()
        {
            var r = new List<T>();
            foreach (DataRow row in rows) {
                if (row != null) {
                    T rec = new T();
                    FillRecordFromRow(rec, row);
                    r.Add(rec);
                }
            }
            return r;
        }

        // [[ PUBLIC GET ]] ---------------------------------------------------------------------------------------------

        /// <summary>
        /// Gets an ini file setting value for the current instance.
        /// </summary>
        /// <param name="file"></param>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns>True if a setting value was obtained.</returns>
        public Boolean Get(string file, string section, string key, out string value)
        {
            // value is assigned before any lookup, so a caller that gets false still receives an
            // empty string rather than an unassigned value.
            value = string.Empty;
            DataRowCollection rows;
            // Goes through the cache, so repeated reads of one setting query the database at most
            // once per identity between resets.
            if (GetCacheDataRows(file, section, key, out rows) && rows.Count > 0)
            {
                // Only the first row is read. If several rows match, for example with no instance
                // filter in effect, the others are ignored.
                value = GetColumnAsString((int)C.value, rows[0]);
                return true;
            }
            else {
                // False covers both a failed query and a query that matched no rows.
                return false;
            }
        }

        // [[ IMPLEMENTS IINIFILE ]] ------------------------------------------------------------------------------------

        /// <summary>Gets the records from the table.</summary>
        /// <param name="file">May be null for both caller and inner queries.</param>
        /// <param name="section">May be null for both caller and inner queries.</param>
        /// <param name="key">May be null for both caller and inner queries.</param>
        /// <returns>The records or null if not obtained.</returns>
        public IniFileRecord[] GetRecords(string file, string section, string key)
        {
            // Null arguments widen the match, and results are cached under the <null> parts of the
            // cache key. An empty match returns an empty array, and only a failed query or null
            // rows return null.
            DataRowCollection rows;
            if (!GetCacheDataRows(file, section, key, out rows) || (rows == null)) { return null; }
            return RowsToRecList<IniFileRecord>(rows).ToArray();
        }

        /// <summary>
        /// Gets the records from the table.
        /// </summary>
        /// <param name="instances">List to match for inclusion in query, or null to ignore.</param>
        /// <param name="files">List to match for inclusion in query, or null to ignore.</param>
        /// <param name="sections">List to match for inclusion in query, or null to ignore.</param>
        /// <param name="keys">List to match for inclusion in query, or null to ignore.</param>
        /// <returns>The records or null if not obtained.</returns>
        [CanBeNull]
        public List<IniFileRecordWithInstance> GetRecords(
            List<int> instances,
            List<string> files,
            List<string> sections,
            List<string> keys
        ) {
            // This overload does not use the cache or the FilterLevel conditions. It builds its
            // conditions only from the lists passed in.
            var where = new WhereConditions();
            // Each non-null list adds an InList condition combined with AND. An empty but non-null
            // list still adds a condition, which differs from passing null.
            if (instances != null) {
                where.And(new WhereCondition((int)C.instance, WhereCondition.CompareTypeEnum.InList, instances.ToArray()));
            }
            if (files != null) {
                where.And(new WhereCondition((int)C.file, WhereCondition.CompareTypeEnum.InList, files.ToArray()));
            }
            if (sections != null) {
                where.And(new WhereCondition((int)C.section, WhereCondition.CompareTypeEnum.InList, sections.ToArray()));
            }
            if (keys != null) {
                where.And(new WhereCondition((int)C.key, WhereCondition.CompareTypeEnum.InList, keys.ToArray()));
            }
            DataRowCollection rows;
            if (!GetDataRows(
                GetRecordColumns(),
                where,
                null,
                out rows
            ) || (rows == null)) {
                return null;
            }
            // Returns records that include the instance column. A successful query with no matches
            // gives an empty list rather than null.
            return RowsToRecList<IniFileRecordWithInstance>(rows);
        }

        // [[ IMPLEMENTS ISHAREDTABLE ]] --------------------------------------------------------------------------------

        /// <summary>
        /// Updates version numbers stored in versions.ini file via direct database operations.
        /// </summary>
        /// <param name="instances">Instances to update.</param>
        /// <param name="reason"></param>
        /// <returns>True if row updated successfully.</returns>
        internal Boolean UpdateToMajorVersion28(
            [NotNull] SysDictionary<int> instances,
            [CanBeNull] out string reason
        ) {
            // Nothing is changed unless the stored database version is 28.300. In every other case
            // the method falls through and returns true with a null reason.
            var dbValue = VersionData.CurrentDbVersionStoredValue;

            // Hack to update 28.300 from 27.300 without requiring full VersionData constructor
            //      which may cause problems during validation time before Database is available.
            if (dbValue == "28.300") {
                //====== updates existing version ======
                // UPDATE ini_files SET key = '28.300', value = <actual version> WHERE file = 'versions.ini' AND
                //          section = 'Actual Versions' AND key = '27.300';
                var where = new WhereConditions(new WhereCondition((int)C.file, "versions.ini"));
                where.And(new WhereCondition((int)C.section, "Actual Versions"));
                where.And(new WhereCondition((int)C.key, "27.300"));
                // Renames the key from 27.300 to 28.300 and stores the current actual version in
                // the same update. This must run before the select below, so instances that
                // already had a 27.300 row are found there and not inserted again.
                var values = new ColumnValue[] {
                    new ColumnValue((int)C.key, dbValue),
                    new ColumnValue((int)C.value, VersionData.CurrentDbVersionActualValue),
                };
                // Only a negative result counts as failure. An update that matches no rows still
                // continues to the insert step.
                if (Update(
                    values,
                    where
                ) < 0) {
                    reason = RS.COULD_NOT_UPDATE_TABLE;
                    return false;
                }

                //===== inserts new versions ========
                // SELECT instance FROM ini_files WHERE file = 'versions.ini' AND section = 'Actual Versions' AND key = '28.300'
                where = new WhereConditions(new WhereCondition((int)C.file, "versions.ini"));
                where.And(new WhereCondition((int)C.section, "Actual Versions"));
                where.And(new WhereCondition((int)C.key, dbValue));
                // Collects the instances that now hold a 28.300 key in versions.ini. Together with
                // the requested instances, this decides which rows still need inserting.
                DataRowCollection rows;
                if (!GetDataRows(
                    new[] { (int)C.instance },
                    where,
                    null,
                    out rows
                )) {
                    reason = Jalterel.Core.ResourceStrings.Data.RS.COULD_NOT_GET_FROM_TABLE;
                    return false;
                }
                // A set of instance numbers that already have the key. AddIfNotExists keeps
                // duplicate rows from adding the same instance twice.
                var hasVersion = new SysDictionary<int>();
                foreach (DataRow row in rows) {
                    hasVersion.AddIfNotExists(GetColumnAsInteger((int)C.instance, row));
                }
                // For example, with requested instances 1, 2 and 3 and an existing 28.300 row only
                // for 2, rows are inserted for 1 and 3.
                foreach (var inst in instances) {
                    if (!hasVersion.Contains(inst)) {
                        values = new ColumnValue[] {
                            new ColumnValue((int)C.instance, inst),
                            new ColumnValue((int)C.file, "versions.ini"),
                            new ColumnValue((int)C.section, "Actual Versions"),
                            new ColumnValue((int)C.key, dbValue),
                            new ColumnValue((int)C.value, VersionData.CurrentDbVersionActualValue)
                        };
                        // The method returns on the first failed insert. The earlier rename and
                        // any rows inserted before it stay in place.
                        if (!Insert(values)) {
                            reason = RS.COULD_NOT_ADD_TO_TABLE;
                            return false;
                        }
                    }
                }
            }
            // reason is null on success, both after a completed migration and when no migration
            // was needed.
            reason = null;
            return true;
        }
    }
}
