/*
 * Keeps the shared_profiles rows (id, app, code, folder, crc) and serves them to callers from an
 * in-memory SharedRecs keyed by id. GetRecs goes through GetCache, which under a static lock loads
 * every row once via GetCacheObject. The result is kept either in a static field shared by all
 * table objects or, on an online server build, in a per-object field; ResetCache drops whichever
 * one applies. Add, Update and Delete write to the database by id. GetPreWriteFunctionForUpdate
 * supplies PreWriteChangeCRC, which puts the record's CRC into the crc column of a row before it
 * is saved.
 */
using System;
using System.Data;

using Core.Data;
using Core.Interface.ITables;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Db.Tables
{
    /// <summary>
    /// Table of shared profiles, held in a cache.
    /// </summary>
    [Serializable()]
    public class SharedProfile : SharedTable, ISharedProfile
    {
        /// <summary>
        /// A single lock object for all SharedProfile objects guards both cache fields in GetCache
        /// and ResetCache.
        /// </summary>
        private static readonly object _syncRoot = new object();
        /// <summary>
        /// Static, so outside an online server build every SharedProfile object reads the same
        /// loaded records.
        /// </summary>
        private static SharedRecs _cache = null; // the cached data
        /// <summary>
        /// Per-object cache used instead of _cache when BuildType.Online is OnlineServer, so each
        /// table object loads its own copy.
        /// </summary>
        private SharedRecs _cache1 = null; // the cached data - when online

        #region Columns, layout

        /// <summary>
        /// These ordinals follow the columns array order in GetLayout and are used by
        /// FillRecordFromRow, Add, Update and the CRC pre-write step.
        /// </summary>
        private const int colID = 0;
        private const int colApp = 1;
        private const int colCode = 2;
        private const int colFolder = 3;
        private const int colCRC = 4;


        private static TableLayout _layout;

        /// <summary>
        /// Gets the table layout.
        /// </summary>
        [NotNull]
        public static TableLayout GetLayout()
        {
            if (_layout == null)
            {
                var columns = new[]
					{
						new Column("id", Column.DataTypeEnum.Integer, false, 0, 0),
						new Column("app", Column.DataTypeEnum.Integer, true, 0, 0),
						new Column("code", Column.DataTypeEnum.String, true, 10, 0),
						new Column("folder", Column.DataTypeEnum.String, true, 24, 0),
                        new Column("crc", Column.DataTypeEnum.Integer, true, 0, 0),
					};

                // The unique index keeps ids distinct, so the cache keyed by id gets exactly one
                // record per row.
                var indexes = new[]
					{
						new Index("i0", new[] {columns[0]}, true, true), // unique
					};

                _layout = new TableLayout("shared_profiles", columns, indexes);
            }
            return _layout;
        }

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the table.
        /// </summary>
        public SharedProfile([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [NotNull] SharedTables sharedTables)
            : base(GetLayout(), database, tableOwner, sharedTables)
        {
        }

        /// <summary>
        /// Initializes a new instance of the table from another table.
        /// </summary>
        public SharedProfile(SharedProfile table) : base(table) { }

        /// <summary>
        /// Construct a copy of the current table object.
        /// </summary>
        public override ITable ConstructCopy()
        {
            return new SharedProfile(this);
            }

        #endregion

        #region Where Conditions

        /// <summary>
        /// No base filter conditions are added here: -1 gives empty conditions that match every
        /// row, and any other value matches only that id.
        /// </summary>
        internal static WhereConditions GetWhereConditions(int id)
            {
            var conditions = new WhereConditions();
            if ((id != -1))
            {
                conditions.And(new WhereCondition(colID, id));
            }
            return conditions;
        }

        #endregion

        #region Cache
        private SharedRecs GetCache()
            {
            SharedRecs cache = null;

            // Checking and loading both happen inside the lock, so concurrent callers do not load
            // the same field twice. A null result from a failed read is not stored, so the next
            // call tries again.
            lock (_syncRoot)
            {
                // The build type picks the field: the static _cache normally, and the per-object
                // _cache1 on an online server.
                if (BuildType.Online != BuildOnlineEnum.OnlineServer)
                {
                    cache = _cache;
                    if (cache == null)
                    {
                        cache = GetCacheObject();
                        if (cache != null)
                        {
                            _cache = cache;
                        }
                    }
                }
                else
                {
                    cache = _cache1;
                    if (cache == null)
                    {
                        cache = GetCacheObject();
                        if (cache != null)
                        {
                            _cache1 = cache;
                        }
                    }
                }

            }
            return cache;
        }

        /// <summary>
        /// Resets the cache.
        /// </summary>
        public override void ResetCache()
        {
            // Clears only the field that GetCache would use in this build, so the next GetRecs
            // reloads from the database.
            lock (_syncRoot)
            {
                if (BuildType.Online != BuildOnlineEnum.OnlineServer)
                {
                    _cache = null;
                }
                else
                {
                    _cache1 = null;
                }
            }
        }
        #endregion
        #region Check/Get/Add

        /// <summary>
        /// Determines whether a record exists in the table.
        /// </summary>
        public bool Exists(int id)
        {
            // Passing -1 turns this into "does the table have any rows at all".
            return Count(GetWhereConditions(id), -1) > 0;
        }

        #region Helpers
        /// <summary>
        /// Updates the items of a record from a data row.
        /// </summary>
        private void FillRecordFromRow(SharedProfileRecord record, DataRow row)
        {
            record.ID = GetColumnAsInteger(colID, row);
            record.Application = (ApplicationEnum)GetColumnAsInteger(colApp, row);
            record.Code = GetColumnAsString(colCode, row);
            record.Folder = GetColumnAsString(colFolder, row);
            record.TestCRC(GetColumnAsInteger(colCRC, row));
        }

        #endregion

        /// <summary>
        /// Gets all records.
        /// </summary>
        public bool GetRecs(out SharedRecs recs)
        {
            // False when the cache could not be loaded; recs is then null.
            recs = GetCache();
            return (recs != null);
        }

        /// <summary>
        /// Gets the cache object.
        /// </summary>
        private SharedRecs GetCacheObject()
            {
            var columns = new int[]
				{
					colID, colApp, colCode, colFolder, colCRC,
				};

            SharedRecs cache = null;
            DataRowCollection rows;
            // A failed read returns null; an empty table instead yields an empty SharedRecs, which
            // GetCache keeps.
            if ((GetDataRows(columns, GetWhereConditions(-1), null, out rows)))
            {
                cache = new SharedRecs();
                foreach (DataRow row in rows)
                {
                    SharedProfileRecord record = new SharedProfileRecord();
                    FillRecordFromRow(record, row);
                    // Records are keyed by their ID column value.
                    cache.Add(record.ID, record);
                }
            }

            return cache;
        }


        /// <summary>
        /// Adds a record to the table.
        /// </summary>
        private bool Add(SharedProfileRecord record)
            {
            var values = new[]
				{
					new ColumnValue(colID, record.ID),
					new ColumnValue(colApp, record.Application),
					new ColumnValue(colCode, record.Code),
					new ColumnValue(colFolder, record.Folder),
                    new ColumnValue(colCRC, record.CRC),
				};
            return Insert(values);
        }

        /// <summary>
        /// Adds the record if it does not exist, otherwise updates it.
        /// </summary>
        public bool AddOrUpdate(bool? exists, SharedProfileRecord record)
        {
            // Null means the caller does not know, so one Count query decides; passing true or
            // false skips that query.
            if (exists == null)
            {
                exists = Exists(record.ID);
            }
            // For example, exists false inserts a new row, while exists true updates the row whose
            // id equals record.ID.
            return (exists == false) ?
                Add(record) : // add if it doesn't exist
                Update(record.ID, record); // update existing record
        }
        #endregion

        
        #region Update, Delete

        /// <summary>
        /// Updates a record in the table.
        /// </summary>
        public bool Update(int id, SharedProfileRecord record)
            {
            // All five columns are written, including id from record.ID, so a row matched by the
            // id argument takes the record's id if the two differ.
            var values = new[]
				{
					new ColumnValue(colID, record.ID),
					new ColumnValue(colApp, record.Application),
					new ColumnValue(colCode, record.Code),
					new ColumnValue(colFolder, record.Folder),
                    new ColumnValue(colCRC, record.CRC),
				};
            // True when at least one row changed; false when no row has that id.
            return (Update(values, GetWhereConditions(id)) > 0);
            }

        /// <summary>
        /// Deletes a record from the table.
        /// </summary>
        public bool Delete(int id)
        {
            // Passing -1 gives empty conditions, which match and remove every row.
            return Delete(GetWhereConditions(id)) > 0;
        }

 
        #endregion

        #region Misc

        /// <summary>
        /// Hands PreWriteChangeCRC out as the pre-write delegate for updates.
        /// </summary>
        public override PreWriteDataRow GetPreWriteFunctionForUpdate()
        {
            return PreWriteChangeCRC;
        }

        private PreWriteResultEnum PreWriteChangeCRC(DataRow row, out string reason)
        {
            // The reason stays empty because this step never stops the write.
            reason = "";
            SharedProfileRecord rec = new SharedProfileRecord();
            // A record is rebuilt from the row being written, and its CRC is copied into the crc
            // column, so the stored crc is the value SharedProfileRecord gives for that row's
            // fields.
            FillRecordFromRow(rec, row);
            SetColumnValue(row, colCRC, rec.CRC);
            return PreWriteResultEnum.Continue; // update row with CRC before save;
        }
        #endregion
    }
}
