using System;
using System.Collections.Generic;
using System.Data;
using Core.Data;
using Core.Sys;
using Core.Interface.ITables;
using Core.Db.Database;
using Core.Interface.IDatabase;
using System.Linq;
using Core.Sys.ScaledXML;

namespace Core.Db.Tables
{
    /// <summary>
    /// Contains all of the reports defined in the system, including the view data.
    /// This is an instance table given that the same report can have different definitions in different instances.
    /// </summary>
    [Serializable()]
    public class ReportDefinition : DalmeNixInstanceTable, IReportDefinition
    {
        #region Columns, layout

        private const int colName = 0;
        private const int colDesc = 1;
        private const int colDoc = 2;
        private const int colBaseInstance = 3;



        private static TableLayout _layout;

        /// <summary>
        /// Gets the table layout.  ColumnIndex fields correspond to the column index in the table.
        /// </summary>
        [NotNull]
        public static TableLayout GetLayout()
        {
            if (_layout == null)
            {
                var columns = new[]
					{
						new Column("name", Column.DataTypeEnum.String, false, dbLengthName, 0, false, true, null, StringCaseEnum.Unknown),
						new Column("description", Column.DataTypeEnum.String, true, dbLengthDesc-1, 0),
						Column.BlobColumn("doc", true, 1<<21, "xml", true),  // 2MB
                        new Column("base_instance", Column.DataTypeEnum.Integer, false, 0, 0, false, false, "0"),
					};

                var indexes = new[]
					{
                        new Index("i0", new[] {columns[colBaseInstance], columns[colName]}, true, true), // unique
					};

                _layout = new TableLayout("rptdefs", columns, indexes);
            }
            return _layout;
        }

        // these maximum lengths are enforced when making the database for any client
        private const int dbLengthName = 31;
        private const int dbLengthDesc = 81;
        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the table.
        /// </summary>
        public ReportDefinition([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
            : base(GetLayout(), database, tableOwner, coreTables)
        {
        }

        /// <summary>
        /// Initializes a new instance of the table from another table.
        /// </summary>
        public ReportDefinition([NotNull] ReportDefinition table) : base(table) 
        {
            // The copy keeps the refresh flag but not the cached list, so the first
            // GetSelectionItems on the copy reloads from the database.
            _needRefresh = table._needRefresh;
            _items = null;  // will get refreshed when needed
        }

        /// <summary>
        /// Construct a copy of the current table object.
        /// </summary>
        public override ITable ConstructCopy()
        {
            return new ReportDefinition(this);
        }
        #endregion

        public override int BaseInstanceColumn
        {
            get { return colBaseInstance; }
        }

        /// <summary>
        /// Gets or sets whether the cached selection items must be reloaded.
        /// </summary>
        public bool NeedsRefresh
        {
            get { return _needRefresh; }
            set { _needRefresh = value; }
        }

        #region Where Conditions

        private WhereConditions GetWhereConditions(string name)
        {
            var conditions = GetFilterConditions(FilterLevel);
            // Name matching also carries the base-instance filter, so the unique key
            // (base_instance, name) picks at most one row.
            conditions.And(new WhereCondition(colName, name));
            return conditions;
        }

        #endregion

        #region Locking

        public bool Lock(string code, LockTypeEnum lockType, string owner, out string[] lockedBy)
        {
            // "RD" is the lock namespace for report definitions; Lock, IsLocked and Unlock must
            // all pass the same value to refer to the same lock.
            return CoreTables.Locks.Lock("RD", code, lockType, owner, out lockedBy);
        }

        /// <summary>
        /// Gets whether the code is locked with a certain type of lock.
        /// </summary>
        public bool IsLocked(string code, LockTypeEnum minLockType)
        {
            return CoreTables.Locks.IsLocked("RD", code, minLockType);
        }

        /// <summary>
        /// Unlocks a code.
        /// </summary>
        public bool Unlock(string code)
        {
            return CoreTables.Locks.Unlock("RD", code);
        }
        #endregion


        #region Check/Get/Add

        #region Delete, Add, Exists, Update

        /// <summary>
        /// Deletes a report definition.
        /// </summary>
        public bool Delete(string name, ref string reason)
        {
            int count;
            try
            {
                count = Delete(GetWhereConditions(name));
            }
            catch (XDbException ex)
            {
                reason = ex.Message;
                return false;
            }
            return count > 0;
        }


        /// <summary>
        /// The base instance always comes from the table, never from rec, so a record is written
        /// into the current base instance.
        /// </summary>
        private bool ColumnValuesFromRec(ReportDefinitionRec rec, out ColumnValue[] columnValues)
        {
            columnValues = null;
            byte[] docText;
            if (!CompressDoc(rec.Doc, colDoc, out docText))
            {
                return false;
            }
            columnValues = new[]
				{
                    new ColumnValue(colBaseInstance, BaseInstance),
					new ColumnValue(colName, rec.Name),
					new ColumnValue(colDesc, rec.Desc),
                    new ColumnValue(colDoc, docText),
				};
            return true;
        }

        /// <summary>
        /// Adds a record to the table.
        /// </summary>
        public bool Add(ReportDefinitionRec rec, ref bool alreadyExists, ref string reason)
        {
            bool success = false;
            try
            {
                ColumnValue[] values;
                if (!ColumnValuesFromRec(rec, out values)) return false;
                success = base.Insert(values, ref alreadyExists, ref reason);
            }
            catch (XDbException)
            {
            }
            return success;
        }

        /// <summary>
        /// Updates a record in the table.
        /// </summary>
        public bool Update(string name, ReportDefinitionRec rec)
        {
            ColumnValue[] columnValues;
            if (!ColumnValuesFromRec(rec, out columnValues)) return false;
            // Succeeds only when exactly one row changes.
            var success = (Update(columnValues, GetWhereConditions(name)) == 1);
            if (!success) return false;
            return true;
        }

        /// <summary>
        /// Gets whether a record exists with the given name.
        /// </summary>
        public bool Exists(string name)
        {
            return Count(GetWhereConditions(name), -1) > 0;
        }


        #endregion

        #region Get Items

        List<ReportDefinitionSelectionItem> _items = null; // cached
        bool _needRefresh = false;

        /// <summary>
        /// Converts a row to a selection item.
        /// </summary>
        private ReportDefinitionSelectionItem RowToItem(DataRow row)
        {
            return new ReportDefinitionSelectionItem
            {
                Desc = GetColumnAsString(colDesc, row),
                Name = GetColumnAsString(colName, row),
            };
        }

        /// <summary>
        /// Gets the selection items as a list of records.
        /// </summary>
        public List<ReportDefinitionSelectionItem> GetSelectionItems()
        {
            // Once loaded, the list is reused until NeedsRefresh is set; _needRefresh is never
            // cleared here, so while it stays true every call reloads.
            if (_items == null || _needRefresh)
            {
                int[] columns = new []{ colName, colDesc };

                DataRowCollection rows;
                // Rows are narrowed by the same base-instance filter used elsewhere in this class.
                if (!GetDataRows(columns, GetFilterConditions(FilterLevel), null, out rows))
                {
                    // On a failed load, null is returned and any earlier cached list is kept.
                    return null;
                }

                _items = new List<ReportDefinitionSelectionItem>();

                foreach (DataRow row in rows)
                {
                    _items.Add(RowToItem(row));
                }
            }
            return _items;
        }

        /// <summary>
        /// Builds a fresh list on every call with names only; descriptions stay unset.
        /// </summary>
        public List<ReportDefinitionSelectionItem> GetKeyItems()
        {
            DataSet dataSet = GetAllKeys();
            DataRowCollection rows = dataSet.Tables[0].Rows;

            List<ReportDefinitionSelectionItem> items = new List<ReportDefinitionSelectionItem>(rows.Count);
            foreach (DataRow row in rows)
            {
                ReportDefinitionSelectionItem item = new ReportDefinitionSelectionItem();
                item.Name = GetColumnAsString(colName, row, false);
                items.Add(item);
            }
            return items;
        }


        /// <summary>
        /// Gets the report doc.
        /// </summary>
        public ReportDoc GetReportDoc(string name, ref string reason)
        {
            ReportDoc doc = new ReportDoc();
            try
            {
                bool existed;
                bool success = GetDecompressedDoc(colDoc, GetWhereConditions(name), doc, out existed);
                // As in ProgramUpdate.Get, the doc is nulled when existed is true or on failure;
                // database errors null it too and set reason.
                if (existed || !success) doc = null;
            }
            catch (XDbException ex)
            {
                reason = ex.Message;
            }
            return doc;
        }


        #endregion
        #endregion
    }
}
