/*
 * Stores macros in a "macros" table, one row per instance and name, holding the macro document in
 * a blob column next to name, description, category and type strings. Selection lists come from a
 * per-table list in Xm8Tables.MacroCache, which is filled on first use under a static lock and
 * dropped by ResetCache. Add, Update and Delete write the row, and when the write yields an XML
 * update they queue a MacroUpdate entry in the core instance-data table, keyed by macro name and
 * stamped with the current time. The Async variants call the synchronous method and then invoke
 * the callback on the same thread. Locks go to the core lock store under the "MAC" code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Core.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables {
    [Serializable]
    public class Macro : Xm8InstanceTable, IMacro {
        /// <summary>
        /// Column indices must match the array positions used in GetLayout and every ColumnValue or
        /// OrderBy below.
        /// </summary>
        private const int colInstance = 0;
        private const int colName = 1;
        private const int colDesc = 2;
        private const int colMacro = 3;
        private const int colCat = 4;
        private const int colType = 5;

        /// <summary>
        /// Maximum stored lengths of the string columns. They are internal so other code in the
        /// assembly can read the same limits.
        /// </summary>
        internal const int dbLengthName = 30;
        internal const int dbLengthDesc = 60;
        internal const int dbLengthCat = 30;
        internal const int dbLengthType = 30;

        /// <summary>
        /// 262144 bytes is 256 × 1024, the size given to the macro document column.
        /// </summary>
        private const int dbLengthMacro = 262144;

        private static TableLayout _layout;

        [NotNull]
        internal static TableLayout GetLayout() {
            // The layout is built on the first call and the same instance is returned afterwards.
            if (_layout == null) {
                Column[] cols = new Column[6];
                cols[colInstance] = new Column("instance", Column.DataTypeEnum.Integer, false, 0);
                cols[colName] = new Column("name", Column.DataTypeEnum.String, false, dbLengthName);
                cols[colDesc] = new Column("description", Column.DataTypeEnum.String, true, dbLengthDesc);
                cols[colMacro] = Column.XactDocColumn("macro", true, dbLengthMacro);
                cols[colCat] = new Column("category", Column.DataTypeEnum.String, true, dbLengthCat);
                cols[colType] = new Column("type", Column.DataTypeEnum.String, true, dbLengthType);

                // The only index covers instance then name, the same pair that
                // GetWhereConditions(name) filters on.
                Column[] c0 = new Column[] {cols[colInstance], cols[colName]};
                Index[] indexes = new Index[] {new Index("i0", c0, true, true)};
                _layout = new TableLayout("macros", cols, indexes);
            }
            return _layout;
        }

        public Macro(Database database, string tableOwner, Xm8Tables xm8Tables)
            : base(GetLayout(), database, tableOwner, xm8Tables) {
        }

        /// <summary>
        /// Copy constructor used by ConstructCopy.
        /// </summary>
        public Macro(Macro table)
            : base(table) {
        }

        public override ITable ConstructCopy() {
            return new Macro(this);
        }

        public override int InstanceColumn {
            get { return colInstance; }
        }


        /// <summary>
        /// If the document blob cannot be decompressed, or came back marked as fixed, Categories
        /// falls back to LabelFilters.All instead of the document's own categories.
        /// </summary>
        private MacroSelectionItem ItemFromRow(DataRow row) {
            MacroDoc doc = new MacroDoc();
            bool wasFixed;
            if (!GetDecompressedDocFromRow(colMacro, row, doc, out wasFixed) || wasFixed) {
                doc = null;
            }
            return new MacroSelectionItem() {
                Name = GetColumnAsString(colName, row),
                Desc = GetColumnAsString(colDesc, row),
                Category = GetColumnAsString(colCat, row),
                Type = GetColumnAsString(colType, row),
                Categories = (doc == null ? LabelFilters.All : doc.Categories),
            };
        }


        /// <summary>
        /// The cache key is the lower-cased IdentityKey, so keys differing only in case share one
        /// entry. A failed query returns null and caches nothing, so the next call queries again.
        /// </summary>
        private List<MacroSelectionItem> GetCacheItems() {
            lock (_syncRoot) {
                string key = IdentityKey.ToLower();
                if (!Xm8Tables.MacroCache.ContainsKey(key)) {
                    // colMacro is read because ItemFromRow needs the document to get its
                    // categories.
                    int[] cols = new int[] {colName, colDesc, colCat, colType, colMacro};
                    OrderBy[] order = new[] {new OrderBy(colName, false)};
                    DataRowCollection rows;
                    if (!GetDataRows(cols, GetWhereConditions(null), order, out rows)) {
                        return null;
                    }
                    List<MacroSelectionItem> list = new List<MacroSelectionItem>();
                    foreach (DataRow row in rows) {
                        list.Add(ItemFromRow(row));
                    }
                    Xm8Tables.MacroCache.Add(key, list);
                }
                return Xm8Tables.MacroCache[key];
            }
        }


        /// <summary>
        /// Removing the entry makes the next GetCacheItems reload all rows from the database.
        /// </summary>
        public override void ResetCache() {
            lock (_syncRoot) {
                string key = IdentityKey.ToLower();
                if (Xm8Tables.MacroCache.ContainsKey(key)) {
                    Xm8Tables.MacroCache.Remove(key);
                }
            }
        }

        /// <summary>
        /// Starts from the table's filter at FilterLevel; a null name adds no name condition and so
        /// matches every row that filter allows.
        /// </summary>
        private WhereConditions GetWhereConditions(string name) {
            WhereConditions wheres = GetFilterConditions(FilterLevel);
            if (name != null) {
                wheres.And(new WhereCondition(colName, name));
            }
            return wheres;
        }


        #region ISynchronizable

        /// <summary>
        /// "MAC" separates macro locks from other lock kinds in the shared lock store; code is the
        /// macro key.
        /// </summary>
        public bool Lock(string code, LockTypeEnum lockType, string owner, out string[] lockedBy) {
            return Xm8Tables.Core.Locks.Lock("MAC", code, lockType, owner, out lockedBy);
        }

        public bool IsLocked(string code, LockTypeEnum minLockType) {
            return Xm8Tables.Core.Locks.IsLocked("MAC", code, minLockType);
        }

        public bool Unlock(string code) {
            return Xm8Tables.Core.Locks.Unlock("MAC", code);
        }

        #endregion


        /// <summary>
        /// True when at least one row with this name passes the current filter.
        /// </summary>
        public bool Exists(string name) {
            return Count(GetWhereConditions(name), colName) > 0;
        }


        [NotNull]
        private ColumnValue[] GetColumnValues([NotNull] MacroDocData data) {
            // The instance comes from this table, not from data; data.Code is written to the name
            // column.
            return new[] {
                new ColumnValue(colInstance, Instance),
                new ColumnValue(colName, data.Code),
                new ColumnValue(colDesc, data.Desc),
                new ColumnValue(colCat, data.Category),
                new ColumnValue(colMacro, data.DocBytes),
                new ColumnValue(colType, data.Type),
            };
        }

        // adds a new macro.
        public bool Add([NotNull] MacroDocData data, ref bool alreadyExists, ref string reason) {
            XmlUpdate xmlUpdate = new XmlUpdate();
            // alreadyExists and reason are passed through from Insert for the caller.
            bool result = Insert(GetColumnValues(data), ref alreadyExists, ref reason, xmlUpdate);
            // The instance-data entry is written only when the insert succeeded and produced XML
            // update bytes. The empty callback means its outcome does not affect the returned
            // result.
            if (result && xmlUpdate.Result) {
                XWDateTime now = new XWDateTime(true);
                MacroKeyItem itemKey = new MacroKeyItem();
                itemKey.Name = data.Code;
                Core.Db.Tables.InstanceData idata = Xm8Tables.CoreTables.InstanceDataTable;
                idata.AddOrUpdateAsync(null, InstanceDataType.MacroUpdate, itemKey.ToString(), XWDateTime.ToDb(now),
                    xmlUpdate.Bytes, result2 => {
                    });
            }

            return result;
        }


        // see method above.


        public bool Add(MacroDoc doc, ref bool alreadyExists, ref string reason) {
            MacroDocData data = new MacroDocData();
            // When conversion fails, false is returned and alreadyExists and reason are left as
            // the caller passed them.
            if (!data.FromDoc(doc)) {
                return false;
            }
            return Add(data, ref alreadyExists, ref reason);
        }

        // gets the macro doc for the specified macro.


        public bool Get(string name, out byte[] bytes) {
            // bytes is cleared first, so callers get null on every failure path.
            bytes = null;
            if (name == null) {
                return false;
            }
            return GetBlobBytes(colMacro, GetWhereConditions(name), out bytes);
        }

        // see method above.


        public bool Get(string name, out MacroDoc doc) {
            byte[] bytes;
            if (!Get(name, out bytes)) {
                doc = null;
                return false;
            }

            doc = new MacroDoc();
            // doc is assigned even when Load fails, so callers must check the return value, not
            // doc for null.
            return doc.Load(bytes, true);
        }

        // updates an existing macro.


        public bool Update(string name, [NotNull] MacroDocData data) {
            if (name == null) {
                return false;
            }
            XmlUpdate xmlUpdate = new XmlUpdate();
            // Success means at least one row was changed.
            bool result = Update(GetColumnValues(data), GetWhereConditions(name), xmlUpdate) > 0;
            if (result && xmlUpdate.Result) {
                XWDateTime now = new XWDateTime(true);
                MacroKeyItem itemKey = new MacroKeyItem();
                // The key uses the name passed in, which is the old name when data.Code renames
                // the macro.
                itemKey.Name = name;
                Core.Db.Tables.InstanceData idata = Xm8Tables.CoreTables.InstanceDataTable;
                idata.AddOrUpdateAsync(null, InstanceDataType.MacroUpdate, itemKey.ToString(), XWDateTime.ToDb(now),
                    xmlUpdate.Bytes, result2 => {
                    });
            }
            return result;
        }

        // see method above.


        public bool Update(string name, MacroDoc doc) {
            MacroDocData data = new MacroDocData();
            if (!data.FromDoc(doc)) {
                return false;
            }
            return Update(name, data);
        }

        // deletes an existing macro.


        public bool Delete(string name) {
            if (name == null) {
                return false;
            }
            XmlUpdate xmlUpdate = new XmlUpdate();
            // Success means at least one row matched and was deleted.
            bool result = Delete(GetWhereConditions(name), xmlUpdate) > 0;
            if (result && xmlUpdate.Result) {
                XWDateTime now = new XWDateTime(true);
                MacroKeyItem itemKey = new MacroKeyItem();
                itemKey.Name = name;
                Core.Db.Tables.InstanceData idata = Xm8Tables.CoreTables.InstanceDataTable;
                idata.AddOrUpdateAsync(null, InstanceDataType.MacroUpdate, itemKey.ToString(), XWDateTime.ToDb(now),
                    xmlUpdate.Bytes, result2 => {
                    });
            }
            return result;
        }


        /// <summary>
        /// Filters the cached list into a new list on every call, so callers may change the result
        /// without touching the cache.
        /// </summary>
        public List<MacroSelectionItem> GetSelectionItems(LabelFilters categories) {
            List<MacroSelectionItem> items = new List<MacroSelectionItem>();
            foreach (MacroSelectionItem item in GetCacheItems()) {
                if (item.IsInFilter(categories)) {
                    items.Add(item);
                }
            }
            return items;
        }


        // returns a list of macros.


        public bool AllKeys(out List<MacroKeyItem> keys) {
            // keys is always non-null and stays empty when the query fails. Unlike
            // GetSelectionItems, this reads the database directly and not the cache.
            keys = new List<MacroKeyItem>();
            int[] cols = new int[] {colName};
            OrderBy[] order = {new OrderBy(colName, false)};
            DataRowCollection rows;
            if (GetDataRows(cols, GetWhereConditions(null), order, out rows)) {
                foreach (DataRow row in rows) {
                    MacroKeyItem itemKey = new MacroKeyItem();
                    itemKey.Name = GetColumnAsString(colName, row);
                    keys.Add(itemKey);
                }
                return true;
            }
            return false;
        }

        // AddAsync method.

        // onComplete: passes (bool result, bool alreadyExists, string reason)
        //             result will be true and alreadyExists will be false
        //             if the add was successful. alreadyExists will be true if the
        //             name already exists.


        public void AddAsync([NotNull] MacroDocData data, Action<bool, bool, string> onComplete) {
            // Runs synchronously; onComplete is called before this method returns.
            bool alreadyExists = false;
            string reason = String.Empty;
            bool result = Add(data, ref alreadyExists, ref reason);
            if (onComplete != null) {
                onComplete(result, alreadyExists, reason);
            }
        }

        // DeleteAsync method.

        // onComplete: passes bool result which will be true if the delete succeeded.


        public void DeleteAsync(string name, Action<bool> onComplete) {
            bool result = Delete(name);
            if (onComplete != null) {
                onComplete(result);
            }
        }

        // ExistsAsync method.

        // onComplete: passes bool result which will be true if the named macro exists.


        public void ExistsAsync(string name, Action<bool> onComplete) {
            onComplete(Exists(name));
        }

        // GetAsync method.

        // onComplete: passes macro doc bytes on success; null on failure.


        public void GetAsync(string name, Action<byte[]> onComplete) {
            // Without a callback, no query is made.
            if (onComplete == null) {
                return;
            }
            byte[] bytes;
            if (!Get(name, out bytes)) {
                bytes = null;
            }
            onComplete(bytes);
        }


        public void GetSelectionItemsAsync(LabelFilters categories, Action<List<MacroSelectionItem>> onComplete) {
            if (onComplete == null) {
                return;
            }
            onComplete(GetSelectionItems(categories));
        }

        // UpdateAsync method.

        // onComplete: passes bool result which will be true if the update succeeded.


        public void UpdateAsync(string name, [NotNull] MacroDocData data, Action<bool> onComplete) {
            bool result = Update(name, data);
            if (onComplete != null) {
                onComplete(result);
            }
        }

        /// <summary>
        /// Static, so one lock is shared by every Macro table object, matching the shared
        /// MacroCache it guards.
        /// </summary>
        private static readonly object _syncRoot = new object();
    }
}
