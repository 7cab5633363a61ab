/*
 * Stores manufacturers in a "manufacturers" table with instance, name, address and website
 * columns. Add inserts a row for the current instance. Get, Delete and Update target a single row
 * by instance and name. GetSelectionItems lists every row passing the table's filter, ordered by
 * name. Get and the selection list fill their objects through FillItemFromRow, so the record type
 * passed by Get must be usable as a ManufacturerSelectionItem.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables {
    [Serializable]
    public class Manufacturer : Xm8InstanceTable, IManufacturer {
        private const int colInstance = 0;
        private const int colName = 1;
        private const int colAddress = 2;
        private const int colWebsite = 3;

        internal const int dbLengthName = 60;
        internal const int dbLengthAddress = 110;
        internal const int dbLengthWebsite = 60;

        private static TableLayout _layout;

        [NotNull]
        internal static TableLayout GetLayout() {
            if (_layout == null) {
                Column[] cols = new Column[4];
                // The literal indices 0 to 3 match colInstance, colName, colAddress and
                // colWebsite.
                cols[0] = new Column("instance", Column.DataTypeEnum.Integer, false, 0);
                cols[1] = new Column("name", Column.DataTypeEnum.String, false, dbLengthName);
                cols[2] = new Column("address", Column.DataTypeEnum.String, true, dbLengthAddress);
                cols[3] = new Column("website", Column.DataTypeEnum.String, true, dbLengthWebsite);

                // The index covers instance then name, the pair every single-row lookup below
                // filters on.
                Column[] c0 = new Column[] {cols[0], cols[1]};
                Index[] indices = new Index[] {
                    new Index("i0", c0, true, true),
                };
                _layout = new TableLayout("manufacturers", cols, indices);
            }
            return _layout;
        }


        public Manufacturer(Database database, string tableOwner, Xm8Tables xm8Tables)
            : base(GetLayout(), database, tableOwner, xm8Tables) {
        }

        public Manufacturer(Manufacturer table)
            : base(table) {
        }

        public override ITable ConstructCopy() {
            return new Manufacturer(this);
        }

        public override int InstanceColumn {
            get { return colInstance; }
        }


        /// <summary>
        /// The row is tagged with this table's Instance; the result is whatever the base Insert
        /// returns.
        /// </summary>
        public bool Add(ManufacturerRecord record) {
            ColumnValue[] values = {
                new ColumnValue(colInstance, Instance),
                new ColumnValue(colName, record.Name),
                new ColumnValue(colAddress, record.Address),
                new ColumnValue(colWebsite, record.Website),
            };
            return base.Insert(values);
        }

        public bool Get(string name, out ManufacturerRecord record) {
            // record is always non-null, even when false is returned.
            record = new ManufacturerRecord();
            // setup arrays to receive what's requested
            int[] cols = new int[] {colName, colAddress, colWebsite};
            try {
                // Same conditions as GetWhereConditions(name), built inline.
                WhereConditions wheres = new WhereConditions(new WhereCondition(colInstance, Instance));
                wheres.And(new WhereCondition(colName, name));
                DataRowCollection rows;
                if (GetDataRows(cols, wheres, null, out rows)) {
                    // Only the first matching row is used; zero rows gives false.
                    if (rows.Count > 0) {
                        // get the requested values
                        DataRow row = rows[0];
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


        public bool Delete(string name) {
            WhereConditions wheres = new WhereConditions(new WhereCondition(colInstance, Instance));
            wheres.And(new WhereCondition(colName, name));
            // True only when exactly one row was deleted; zero or several rows gives false.
            return 1 == Delete(wheres);
        }


        public bool Update(string name, ManufacturerRecord record) {
            // The instance column is not written, while the name may change; the row is still
            // found by its old name.
            ColumnValue[] values = {
                new ColumnValue(colName, record.Name),
                new ColumnValue(colAddress, record.Address),
                new ColumnValue(colWebsite, record.Website),
            };
            // True only when exactly one row was updated.
            return 1 == Update(values, GetWhereConditions(name));
        }


        public List<ManufacturerSelectionItem> GetSelectionItems() {
            int[] cols = new int[] {colName, colAddress, colWebsite};
            OrderBy[] order = {new OrderBy(colName, false)};
            DataRowCollection rows;
            // Unlike the single-row methods, this uses the base filter with no explicit instance
            // condition, and returns null when the query fails.
            if (!GetDataRows(cols, GetFilterConditions(), order, out rows)) {
                return null;
            }
            List<ManufacturerSelectionItem> items = new List<ManufacturerSelectionItem>();
            foreach (DataRow row in rows) {
                items.Add(RowToItem(row));
            }
            return items;
        }


        private ManufacturerSelectionItem RowToItem(DataRow row) {
            ManufacturerSelectionItem item = new ManufacturerSelectionItem();
            FillItemFromRow(item, row);
            return item;
        }


        private void
            FillItemFromRow(ManufacturerSelectionItem item, DataRow row) {
            item.Name = GetColumnAsString(colName, row);
            item.Address = GetColumnAsString(colAddress, row);
            item.Website = GetColumnAsString(colWebsite, row);
        }


        /// <summary>
        /// Always adds the name condition, even when name is null.
        /// </summary>
        private WhereConditions GetWhereConditions(string name) {
            // Begin setting up the WHERE conditions
            WhereConditions wheres = new WhereConditions(new WhereCondition(colInstance, Instance));
            // Add the WHERE condition for the name.
            wheres.And(new WhereCondition(colName, name));
            return wheres;
        }
    }
}
