/*
 * Defines the sketch_symbols table, whose primary key is instance plus id and in which a name must
 * be unique within an instance. The layout is built once and kept in a static field. The read
 * methods fetch rows by column position and fill key, selection-item and record objects in layers,
 * each Fill method calling the smaller one first. The Async variants run the synchronous query,
 * then pass the result to SysAction.RunAction.
 */
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Db.Database;
using Core.Sys;
using Core.Sys.NoRes;
using System;
using System.Collections.Generic;
using System.Data;

namespace Core.Db.Tables
{
    [Serializable]
    public class SketchSymbols : DalmeNixInstanceWithOverrideTable, ISketchSymbols
    {
        /// <summary>
        /// Table Layout
        /// </summary>
        private static TableLayout _layout;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            return _layout ?? (_layout = CreateTableLayout());
        }

        private static TableLayout CreateTableLayout()
        {
            // The column order here fixes the positions the rest of the class uses: instance 0, id
            // 1, name 2, categories 3, thumbnail 4, symbol 5 and last_updated 6. Thumbnail is
            // capped at 524288 bytes (1024 * 512) and symbol at 1048576 bytes.
            Column instance = new Column("instance", Column.DataTypeEnum.Integer, searchable: true),
                   id = new Column("id", Column.DataTypeEnum.Integer, searchable: true),
                   name = new Column("name", Column.DataTypeEnum.String, charLength: 32, searchable: true),
                   categories = new Column("categories", Column.DataTypeEnum.String, allowNull: true, charLength: 1024, searchable: true),
                   thumbnail = Column.BlobColumn("thumbnail", allowNull: true, maxByteLength: 1024 * 512, blobFileExtension: "png"),
                   symbol = Column.BlobColumn("symbol", allowNull: true, maxByteLength: 1024 * 1024, blobFileExtension: "xml"),
                   lastUpdated = Column.LastUpdatedColumn("last_updated");
            Column[] i01 = {instance, id},
                     i10 = {instance, name};
            // i0 is the unique primary key on instance and id. i1 makes name unique per instance,
            // so two symbols with the same name can exist only in different instances.
            Index[] ixs = { new Index("i0", i01, unique:true, isPk: true)
                          , new Index("i1", i10, unique: true)};

            var tableLayout = new TableLayout("sketch_symbols", new[]{instance, id, name, categories, thumbnail, symbol, lastUpdated}, ixs);
            return tableLayout;
        }

        #region Construction

        public SketchSymbols(Database.Database database, string tableOwner, CoreTables coreTables)
                : base(GetLayout(), database, tableOwner, coreTables)
        { }

        public SketchSymbols(SketchSymbols table) : base(table)
        { }

        #endregion

        public override ITable ConstructCopy()
        {
            return new SketchSymbols(this);
        }

        /// <summary>
        /// Points at position 0, the instance column in the layout.
        /// </summary>
        public override int InstanceColumn => 0;

        /// <summary>
        /// A null key gives null conditions; otherwise a row must match both instance (column 0)
        /// and id (column 1).
        /// </summary>
        private static WhereConditions GetWhereConditions(SketchSymbolKey key)
        {
            if (key == null) return null;
            var whereConditions = new WhereConditions(new WhereCondition(0, key.Instance));
            whereConditions.And(new WhereCondition(1, key.ID));
            return whereConditions;
        }

        private void FillKeyFromRow(SketchSymbolKey key, DataRow row)
        {
            key.Instance = GetColumnAsInteger(0, row);
            key.ID = GetColumnAsInteger(1, row);
        }
        private void FillItemFromRow(SketchSymbolSelectionItem item, DataRow row)
        {
            FillKeyFromRow(item, row);
            item.Name = GetColumnAsString(2, row);
            item.Categories = GetColumnAsString(3, row);
        }

        private void FillRecordFromRow(SketchSymbolRecord rec, DataRow row)
        {
            FillItemFromRow(rec, row);
            rec.Thumbnail = GetColumnAsBlob(4, row);
            rec.Symbol = GetColumnAsBlob(5, row);
        }
        public bool Get(SketchSymbolKey key, out SketchSymbolRecord rec)
        {
            // Columns 0 to 5 are read, leaving last_updated out. Only the first row is used, and
            // the unique primary key allows at most one match.
            int[] cols = { 0, 1, 2, 3, 4, 5 };
            // A failed query and a missing row both return false with rec set to null.
            if (!GetDataRows(cols, GetWhereConditions(key), null, out DataRowCollection rows) || rows.Count == 0)
            {
                rec = null;
                return false;
            }

            rec = new SketchSymbolRecord();
            FillRecordFromRow(rec, rows[0]);
            return true;
        }

        /// <summary>
        /// If onComplete is null, nothing runs, not even the query. Otherwise the lookup finishes
        /// synchronously before the callback is handed to SysAction.RunAction.
        /// </summary>
        public void GetAsync(SketchSymbolKey key, Action<bool, SketchSymbolRecord> onComplete)
        {
            if (onComplete == null) return;
            bool success = Get(key, out var rec);
            SysAction.RunAction(onComplete, success, rec);
        }

        /// <summary>
        /// Reads only key, name and categories. It returns null when the query fails and an empty
        /// list when no row matches.
        /// </summary>
        public List<SketchSymbolSelectionItem> GetSelectionItems(InstanceFilterStyleEnum instanceFilterStyle)
        {
            int[] cols = { 0, 1, 2, 3 };
            if (!GetDataRows(cols, GetWhereConditions(instanceFilterStyle), null, out DataRowCollection rows) || rows == null)
            {
                return null;
            }

            var list = new List<SketchSymbolSelectionItem>();
            foreach (DataRow row in rows)
            {
                var item = new SketchSymbolSelectionItem();
                FillItemFromRow(item, row);
                list.Add(item);
            }
            return list;
        }

        public void GetSelectionItemsAsync(InstanceFilterStyleEnum instanceFilterStyle, Action<List<SketchSymbolSelectionItem>> onComplete)
        {
            if (onComplete == null) return;
            List<SketchSymbolSelectionItem> list = GetSelectionItems(instanceFilterStyle);
            SysAction.RunAction(onComplete, list);
        }

        /// <summary>
        /// Case 31 creates the table, or with descriptionsOnly set only adds its create
        /// description. Every other version, and any call with updateLayout false, returns true
        /// with reason null.
        /// </summary>
        public override bool UpdateLayout(int layoutVersion, bool updateLayout, List<string> descriptionsOnly, out string reason)
        {
            reason = null;

            switch (layoutVersion)
            {
                case 31: // create this table
                    if (updateLayout)
                    {
                        if (descriptionsOnly != null)
                        {
                            descriptionsOnly.Add(CreateTableDescription());
                        }
                        else
                        {
                            if (!Create())
                            {
                                reason = RS.COULD_NOT_CREATE_TABLE;
                                return false;
                            }
                        }
                    }
                    break;
                default: //rest should be okay
                    break;
            }

            return true;
        }

    }
}
