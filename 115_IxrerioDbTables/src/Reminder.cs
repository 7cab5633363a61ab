/*
 * Stores reminders for one instance, each keyed by a date-time, with an optional description and a
 * start date-time. GetLayout creates the table layout with two indexes on first use and caches it.
 * Exists, Get and Delete match on the instance plus key directly, without the table's filter
 * conditions, while GetSelectionItems starts from the filter conditions at FilterLevel and adds a
 * lower bound on start. The Async methods run the synchronous call first and then hand its result
 * to SysAction.RunAction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Core.Data.Res;

namespace Ixrerio.Db.Tables
{
    [Serializable]
    public class Reminder : Xm8InstanceTable, IReminder
    {
        /// <summary>
        /// Positions in the columns array built by GetLayout; they index that array and are the
        /// column numbers passed to ColumnValue, WhereCondition and OrderBy.
        /// </summary>
        private const int colInstance = 0;
        private const int colKey = 1;
        private const int colDescription = 2;
        private const int colStart = 3;

        /// <summary>
        /// Maximum length of the description column, used in the layout below.
        /// </summary>
        internal const int dbLengthDescription = 100;

        // this member must be non-null when the database is opened and Open() called, to provide the layout for db synchronisation.
        private static TableLayout _layout;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            if (_layout == null) {
                Column[] columns = new Column[] {
                    new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),		    // primary key - instance id number (int)
					new Column("key", Column.DataTypeEnum.XDateTime, false, 0, 0),		// reminder key-the DateTime value
					new Column("description", Column.DataTypeEnum.String, true, dbLengthDescription, 0),	// reminder description
					new Column("start_", Column.DataTypeEnum.XDateTime, false, 0, 0),		// start date+time
                };

                Column[] indexIDColumns = new Column[] { columns[colInstance], columns[colKey] };
                // Index i1 leads with instance and start, the columns GetSelectionItems filters
                // on, and ends with key.
                Column[] indexStartColumns = new Column[] { columns[colInstance], columns[colStart], columns[colKey] };

                Index[] indexes = new Index[] { new Index("i0", indexIDColumns, true, true),
                                                    new Index("i1", indexStartColumns, false, false) 
                                                    };

                _layout = new TableLayout("reminders", columns, indexes);
            }
            return _layout;
        }

        public Reminder(Database database, string tableOwner, Xm8Tables xm8Tables)
            : base(GetLayout(), database, tableOwner, xm8Tables)
        {
        }

        public Reminder(Reminder table)
            : base(table)
        {
        }

        public override ITable ConstructCopy()
        {
            return new Reminder(this);
        }

        public override int InstanceColumn
        {
            get { return colInstance; }
        }

        public bool Exists(XWDateTime key)
        {
            // Built from the instance alone rather than GetFilterConditions, so a key is found
            // regardless of the current filter level.
            WhereConditions where = new WhereConditions(new WhereCondition(colInstance, Instance));
            where.And(new WhereCondition(colKey, key));
            return Count(where, 1) > 0;
        }

        public bool Add(ReminderRecord record)
        {
            // No existence check is made before inserting; whether a duplicate key is refused is
            // left to Insert and the database.
            ColumnValue[] values = new ColumnValue[] {
				new ColumnValue(colInstance, Instance),
                new ColumnValue(colKey, record.Key),
                new ColumnValue(colDescription, record.Description),
                new ColumnValue(colStart, record.Start)
			};
            return Insert(values);
        }

        public bool Get(XWDateTime key, out ReminderRecord record)
        {
            // On an XDbException or no match the method returns false and record stays a new,
            // empty ReminderRecord.
            record = new ReminderRecord();
            int[] colNums = new int[] { colKey, colDescription, colStart };
            try {
                WhereConditions where = new WhereConditions(new WhereCondition(colInstance, Instance));
                where.And(new WhereCondition(colKey, key));
                DataRowCollection rows;
                if (GetDataRows(colNums, where, null, out rows)) {
                    if (rows.Count > 0) {
                        DataRow row = rows[0];
                        // ReminderRecord is passed as a ReminderSelectionItem, so it must derive
                        // from it; key, start and description are copied.
                        FillItemFromRow(record, row);
                        return true;
                    }
                }
                return false;
            }
            catch (XDbException) {
                return false;
            }
        }

        public bool Delete(XWDateTime key)
        {
            WhereConditions where = new WhereConditions(new WhereCondition(colInstance, Instance));
            where.And(new WhereCondition(colKey, key));
            // True only when exactly one row was removed, so a missing key gives false.
            return Delete(where) == 1;
        }

        // Gets all items from the specified date up to FilterLevel, ordered by Key
        public List<ReminderSelectionItem> GetSelectionItems(XWDateTime date)
        {
            int[] colNums = new int[] { colKey, colDescription, colStart };
            WhereConditions where = GetFilterConditions(FilterLevel);
            where.And(new WhereCondition(colStart, WhereCondition.CompareTypeEnum.GreaterThanOrEqual, date));
            // Results are ordered by key, not by the start column the filter uses.
            OrderBy[] orderBy = new OrderBy[] { new OrderBy(colKey, false) };
            DataRowCollection rows;
            // Null signals a read failure; an empty list means the read worked but nothing
            // matched.
            if (!GetDataRows(colNums, where, orderBy, out rows)) return null;

            List<ReminderSelectionItem> list = new List<ReminderSelectionItem>(rows.Count);
            foreach (DataRow row in rows) {
                list.Add(RowToItem(row));
            }
            return list;
        }

        private ReminderSelectionItem RowToItem(DataRow row)
        {
            ReminderSelectionItem item = new ReminderSelectionItem();
            FillItemFromRow(item, row);
            return item;
        }

        private void FillItemFromRow(ReminderSelectionItem item, DataRow row)
        {
            item.Key = GetColumnAsXDateTime(colKey, row);
            item.Start = GetColumnAsXDateTime(colStart, row);
            item.Description = GetColumnAsString(colDescription, row);
        }

        #region Async database accessors - using callback delegates

        public void ExistsAsync(XWDateTime key, Action<bool> onComplete)
        {
            // The result is computed synchronously on the calling thread before RunAction receives
            // it; only the delivery to onComplete goes through SysAction.
            SysAction.RunAction(onComplete, Exists(key));
        }

        public void AddAsync(ReminderRecord record, Action<bool> onComplete)
        {
            SysAction.RunAction(onComplete, Add(record));
        }

        public void DeleteAsync(XWDateTime key, Action<bool> onComplete)
        {
            SysAction.RunAction(onComplete, Delete(key));
        }

        #endregion
    }
}
