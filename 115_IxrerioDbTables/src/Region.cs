/*
 * Stores region rows (code, name, optional server) for one instance on top of Xm8InstanceTable.
 * GetLayout builds the column and index definition on first use and caches it in a static field,
 * and the constructors and database synchronisation share that one object. Every lookup goes
 * through GetWhereConditions, which starts from the table's filter conditions and narrows by code
 * when one is given, so Exists, Get, Update and Delete all see the same row set. Reads map rows
 * onto items through FillItemFromRow, which Get also uses to fill full records.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Core.Data.Res;

namespace Ixrerio.Db.Tables
{
    [Serializable]
    public class Region : Xm8InstanceTable, IRegion
    {
        /// <summary>
        /// Positions in the columns array built by GetLayout; the same numbers index that array and
        /// are passed to ColumnValue, WhereCondition and OrderBy, so their order must match the
        /// array.
        /// </summary>
        private const int colInstance = 0;
        private const int colCode = 1;
        private const int colName = 2;
        private const int colServer = 3;

        // ths member must be non-null when the database is opened and Open() called, to provide the layout for db synchronisation.
        private static TableLayout _layout;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            // Built only on the first call; later calls return the cached layout unchanged.
            if (_layout == null) {
                Column[] columns = new Column[] {
                    new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),		// primary key - id number (int)
					new Column("code", Column.DataTypeEnum.String, false, 2, 0, true),	// usercode text
					new Column("name", Column.DataTypeEnum.String, false, 31, 0),	// name
					new Column("server", Column.DataTypeEnum.String, true, 18, 0)	// server
                };

                // Index i0 covers instance, code and name in that order, picked out of the array
                // by the column constants.
                Column[] indexIDColumns = new Column[] { columns[colInstance], columns[colCode], columns[colName] };
                Index[] indexes = new Index[] { new Index("i0", indexIDColumns, true, true)
                                                    };

                _layout = new TableLayout("regions", columns, indexes);
            }
            return _layout;
        }

        public Region(Database database, string tableOwner, Xm8Tables xm8Tables)
            : base(GetLayout(), database, tableOwner, xm8Tables)
        {
        }

        public Region(Region table)
            : base(table)
        {
        }

        public override ITable ConstructCopy()
        {
            return new Region(this);
        }

        public override int InstanceColumn
        {
            get { return colInstance; }
        }

        private WhereConditions GetWhereConditions(string code)
        {
            WhereConditions where = GetFilterConditions();
            // A null code adds no code test, so the conditions then match every row the filter
            // allows.
            if (code != null) where.And(new WhereCondition(colCode, code));
            return where;
        }

        private ColumnValue[] GetColumnValuesFromRecord(RegionRecord record)
        {
            // The instance column always takes this table's Instance, whatever the record holds.
            return new ColumnValue[] {
				new ColumnValue(colInstance, Instance),
                new ColumnValue(colCode, record.Code),
				new ColumnValue(colName, record.Name),
                new ColumnValue(colServer, record.Server)
			};
        }

        public bool Exists(string code)
        {
            return Count(GetWhereConditions(code), 1) > 0;
        }

        public bool Add(RegionRecord record)
        {
            // The existence check is skipped for a null code, because Exists(null) would match any
            // filtered row and so refuse every insert once one row exists.
            if (record.Code != null && Exists(record.Code)) return false;
            ColumnValue[] values = GetColumnValuesFromRecord(record);
            return Insert(values);
        }

        public bool Get(string code, out RegionRecord record)
        {
            record = new RegionRecord();
            int[] colNums = new int[] { colCode, colName, colServer };
            // An XDbException during the read is reported as false; record is then a fresh, empty
            // RegionRecord rather than null.
            try {
                DataRowCollection rows;
                if (GetDataRows(colNums, GetWhereConditions(code), null, out rows)) {
                    if (rows.Count > 0) {
                        DataRow row = rows[0];
                        // RegionRecord is passed where a RegionSelectionItem is expected, so it
                        // must derive from it; only code, name and server are copied.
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

        public bool Update(string code, RegionRecord record)
        {
            // All four columns are written, code included, so a record with a different Code
            // renames the row; success means exactly one row changed, so zero or two matches both
            // give false.
            ColumnValue[] values = GetColumnValuesFromRecord(record);
            return Update(values, GetWhereConditions(code)) == 1;
        }

        public bool Delete(string code)
        {
            // Any count of zero or more is success, so deleting an absent code still returns true,
            // and a null code matches every row the filter allows.
            return Delete(GetWhereConditions(code)) >= 0;
        }

        // Gets all items that are out for selection
        // Returns null if unable to read the list due to an error
        public List<RegionSelectionItem> GetSelectionItems()
        {
            int[] colNums = new int[] { colCode, colName, colServer };
            // Rows come back ordered on code, and the list keeps that order.
            OrderBy[] orderBy = new OrderBy[] { new OrderBy(colCode, false) };
            DataRowCollection rows;
            if (!GetDataRows(colNums, GetWhereConditions(null), orderBy, out rows)) {
                return null;
            }
            List<RegionSelectionItem> list = new List<RegionSelectionItem>();
            foreach (DataRow row in rows) {
                list.Add(RowToItem(row));
            }
            return list;
        }

        private RegionSelectionItem RowToItem(DataRow row)
        {
            RegionSelectionItem item = new RegionSelectionItem();
            FillItemFromRow(item, row);
            return item;
        }

        private void FillItemFromRow(RegionSelectionItem item, DataRow row)
        {
            item.Code = GetColumnAsString(colCode, row);
            item.Name = GetColumnAsString(colName, row);
            item.Server = GetColumnAsString(colServer, row);
        }
    }
}
