/*
 * Stores named sketch templates per instance, each with a system flag and an XML blob read back
 * through decompression. Name-based operations share GetWhereConditions(string), which starts from
 * the filter conditions at FilterLevel and narrows by name, while a bool overload narrows AllKeys
 * to custom rows. Locking is passed to the core lock service under the fixed category "SKT". Get
 * decodes the blob in up to two passes so that both the current XactDoc format and an older
 * plain-document format can be read. Each Async method runs its synchronous counterpart and then
 * calls the callback, if any, with the results.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Interface.ITables;
using Core.Data.Res;

namespace Ixrerio.Db.Tables
{
    [Serializable]
    public class SketchTemplate : Xm8InstanceTable, ISketchTemplate
    {
        /// <summary>
        /// Positions in the columns array built by GetLayout, used both to index that array and as
        /// column numbers in queries.
        /// </summary>
        private const int colInstance = 0;
        private const int colName = 1;
        private const int colSystem = 2;
        private const int colTemplate = 3;

        /// <summary>
        /// Maximum length of the name column, used in the layout below.
        /// </summary>
        internal const int dbLengthName = 30;

        // this member must be non-null when the database is opened and Open() called, to provide the layout for db synchronisation.
        private static TableLayout _layout;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            if (_layout == null) {
                Column[] columns = new Column[] {
                    new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),		// primary key - instance id number (int)
					new Column("name", Column.DataTypeEnum.String, false, dbLengthName, 0),		// template name
					new Column("system", Column.DataTypeEnum.Boolean, true, 0, 0),		// true for system, else false
					Column.BlobColumn("template", true, 65536, "xml", true),			// template XML blob
                };

                // Index i0 is on instance plus name, the pair every name lookup matches on.
                Column[] indexIDColumns = new Column[] { columns[colInstance], columns[colName] };
                Index[] indexes = new Index[] { new Index("i0", indexIDColumns, true, true) };

                _layout = new TableLayout("sketch_templates", columns, indexes);
            }
            return _layout;
        }

        public SketchTemplate(Database database, string tableOwner, Xm8Tables xm8Tables)
            : base(GetLayout(), database, tableOwner, xm8Tables)
        {
        }

        public SketchTemplate(SketchTemplate table)
            : base(table)
        {
        }

        public override ITable ConstructCopy()
        {
            return new SketchTemplate(this);
        }

        public override int InstanceColumn
        {
            get { return colInstance; }
        }

        private WhereConditions GetWhereConditions(string name)
        {
            WhereConditions where = GetFilterConditions(FilterLevel);
            // A null name adds no name test, leaving every row the filter allows;
            // GetSelectionItems relies on that.
            if (name != null) where.And(new WhereCondition(colName, name));
            return where;
        }

        private WhereConditions GetWhereConditions(bool customOnly)
        {
            WhereConditions where = GetFilterConditions(FilterLevel);
            // Filters by the literal "N", so it keeps only rows whose stored system value equals
            // that string.
            if (customOnly) where.And(new WhereCondition(colSystem, "N"));
            return where;
        }

        #region ISketchTemplate implementation

        public bool Lock(string code, Core.Interface.ITables.LockTypeEnum lockType, string owner, out string[] lockedBy)
        {
            // Locks are keyed by the "SKT" category and the given code, and lockedBy comes back
            // from the lock service; Xm8Tables must be non-null here because its Core is
            // dereferenced.
            return Xm8Tables.Core.Locks.Lock("SKT", code, lockType, owner, out lockedBy);
        }

        public bool IsLocked(string code, Core.Interface.ITables.LockTypeEnum minLockType)
        {
            return Xm8Tables.Core.Locks.IsLocked("SKT", code, minLockType);
        }

        public bool Unlock(string code)
        {
            return Xm8Tables.Core.Locks.Unlock("SKT", code);
        }

        // Does a sketch template exist with the specified name? Also return whether is system or custom.
        public bool Exists(string name, out bool system)
        {
            // Only the system column is read; the name test lives in the where conditions.
            int[] colNums = new int[] { colSystem };
            DataRowCollection rows;
            if (GetDataRows(colNums, GetWhereConditions(name), null, out rows)) {
                if (rows.Count > 0) {
                    system = GetColumnAsBoolean(colSystem, rows[0]);
                    return true;
                }
            }
            // system is false both when no row matches and when the read fails, so the return
            // value alone can't tell those apart.
            system = false;
            return false;
        }

        public void ExistsAsync([CanBeNull] string name, [CanBeNull] Action<bool, bool> callback)
        {
            bool system;
            bool exists = Exists(name, out system);
            // The callback is optional; when it is null the result is discarded.
            if (callback != null) callback(exists, system);
        }

        // Add a new sketch template
        public bool Add(string name, bool system, byte[] byteArray)
        {
            // The instance comes from this table rather than a parameter, and no check for an
            // existing name is made before inserting.
            ColumnValue[] values = new ColumnValue[] {
				new ColumnValue(colInstance, Instance),

                new ColumnValue(colName, name),
                new ColumnValue(colSystem, system),
                new ColumnValue(colTemplate, byteArray)
			};

            return Insert(values);
        }

        public void AddAsync([CanBeNull] string name, bool system, [CanBeNull] byte[] byteArray, [CanBeNull] Action<bool> callback)
        {
            bool ok = Add(name, system, byteArray);
            if (callback != null) callback(ok);
        }

        // Get a sketch template, returns as a document with double zippable formatting
        public bool Get(string name, out bool system, out XactDoc xdoc)
        {
            int[] colNums = new int[] { colSystem, colTemplate };
            bool docValid = false;
            // Outputs are set first so that every return path leaves them defined.
            system = false;
            xdoc = null;
            DataRowCollection rows;
            if (GetDataRows(colNums, GetWhereConditions(name), null, out rows)) {
                if (rows.Count > 0) {
                    DataRow row = rows[0];
                    system = GetColumnAsBoolean(colSystem, row);
                    xdoc = new XactDoc();
                    // DoubleZip is set before decoding, so the first attempt reads the blob in the
                    // current format.
                    xdoc.DoubleZip = true;
                    bool oldFormat;
                    docValid = GetDecompressedDocFromRow(colTemplate, row, xdoc, out oldFormat);
                    // oldFormat means the blob wasn't in the XactDoc format, so the same row is
                    // decoded again into a plain Document.
                    if (oldFormat) {
                        // try zip old format, then convert to new xactdoc format
                        Document xml = new Document();
                        docValid = GetDecompressedDocFromRow(colTemplate, row, xml, out oldFormat);
                        if (oldFormat) {
                            // Still reported as old format by the second pass, so no document can
                            // be produced and xdoc is cleared.
                            xdoc = null;
                        }
                        else {
                            // Decoded as plain XML: it is wrapped in a new XactDoc with DoubleZip,
                            // so callers always receive the current format.
                            xdoc = new XactDoc(xml);
                            xdoc.DoubleZip = true;
                        }
                    }
                }
            }
            // Ensures a false result never carries a document, for example when decoding failed
            // after xdoc was already created.
            if (!docValid) xdoc = null;
            return docValid;
        }

        public void GetAsync([CanBeNull] string name, [CanBeNull] Action<bool, bool, XactDoc> callback)
        {
            bool system;
            XactDoc xdoc;
            bool ok = Get(name, out system, out xdoc);
            if (callback != null) callback(ok, system, xdoc);
        }

        public bool Update(string name, bool system, byte[] byteArray)
        {
            // Name is not written, so Update cannot rename; it changes the flag and blob of the
            // row matched by name and is true only when exactly one row changed.
            ColumnValue[] values = new ColumnValue[] {
                new ColumnValue(colSystem, system),
                new ColumnValue(colTemplate, byteArray)
			};
            return Update(values, GetWhereConditions(name)) == 1;
        }

        public void UpdateAsync([CanBeNull] string name, bool system, [CanBeNull] byte[] byteArray, [CanBeNull] Action<bool> callback)
        {
            bool ok = Update(name, system, byteArray);
            if (callback != null) callback(ok);
        }

        // Delete a sketch template
        public bool Delete(string name)
        {
            // True only when exactly one row was deleted.
            return Delete(GetWhereConditions(name)) == 1;
        }

        public void DeleteAsync([CanBeNull] string name, [CanBeNull] Action<bool> callback)
        {
            bool ok = Delete(name);
            if (callback != null) callback(ok);
        }

        #region Selection list

        private SketchTemplateSelectionItem ItemFromRow(DataRow row)
        {
            // Selection items carry only the name and the system flag, never the blob.
            return new SketchTemplateSelectionItem {
                Name = GetColumnAsString(colName, row),
                IsSystem = GetColumnAsBoolean(colSystem, row)
            };
        }

        // Gets all items that are out for selection
        // Returns null if unable to read the list due to an error
        public List<SketchTemplateSelectionItem> GetSelectionItems()
        {
            int[] colNums = new int[] { colName, colSystem };
            OrderBy[] orderBy = new OrderBy[] { new OrderBy(colName, false) };
            DataRowCollection rows;
            // The cast selects the string overload, whose null name adds no name test.
            if (!GetDataRows(colNums, GetWhereConditions((string)null), orderBy, out rows)) {
                return null;
            }
            List<SketchTemplateSelectionItem> list = new List<SketchTemplateSelectionItem>();
            foreach (DataRow row in rows) {
                list.Add(ItemFromRow(row));
            }
            return list;
        }

        public void GetSelectionItemsAsync([CanBeNull] Action<List<SketchTemplateSelectionItem>> callback)
        {
            List<SketchTemplateSelectionItem> list = GetSelectionItems();
            if (callback != null) callback(list);
        }

        #endregion

        public bool AllKeys(out List<SketchTemplateKeyItem> keys, bool customOnly)
        {
            keys = new List<SketchTemplateKeyItem>();
            // With customOnly the system column is read as well, though each key item carries only
            // the name.
            int[] colNums = customOnly ? new int[] { colName, colSystem } : new int[] { colName };
            // Without customOnly the plain filter conditions are used, the same set the string
            // overload gives for a null name.
            WhereConditions where = customOnly ? GetWhereConditions(true) : GetFilterConditions(FilterLevel);
            OrderBy[] orderBy = new OrderBy[] { new OrderBy(colName, false), };
            DataRowCollection rows;
            if (GetDataRows(colNums, where, orderBy, out rows)) {
                foreach (DataRow row in rows) {
                    SketchTemplateKeyItem item = new SketchTemplateKeyItem {
                        Name = GetColumnAsString(colName, row)
                    };
                    keys.Add(item);
                }
                // True means the read succeeded, yet keys may still be empty; on failure keys is
                // an empty list, not null.
                return true;
            }

            return false;
        }

        #endregion
    }
}
