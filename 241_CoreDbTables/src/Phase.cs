/*
 * Describes the "phases" table, with a phase id, a description, predecessor text, a base instance
 * and a last-updated column, and reads it as selection items. The layout is built on the first
 * GetLayout call and cached. GetSelectionItems picks the columns and the sort column, reads the
 * rows, and passes each one to RowToItem.
 */
using System.Collections.Generic;
using System.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys.Extensions;
using Core.Sys.NoRes;
using Core.Db.Database;

namespace Core.Db.Tables
{
    [System.Serializable]
    public class Phase : DalmeNixInstanceTable, IPhase
    {
        #region Table Layout

        private static TableLayout _layout;

        [NotNull]
        public static TableLayout GetLayout()
        {
            if (_layout == null)
            {
                var columns = new Column[5];
                columns[0] = new Column("phase_id", Column.DataTypeEnum.Integer);
                columns[1] = new Column("description", Column.DataTypeEnum.Varchar, true, 40, 0, false, true, null, StringCaseEnum.Upper, false);
                columns[2] = new Column("preds", Column.DataTypeEnum.Varchar, true, 64);
                columns[3] = new Column("base_instance", Column.DataTypeEnum.Integer, false, 0, 0, false, false, "0");
                columns[4] = Column.LastUpdatedColumn("last_updated");
                var indexes = new Index[2];
                // The primary key is (base_instance, phase_id); i1 makes a description unique
                // within one base instance.
                indexes[0] = new Index("i0", new[] { columns[3], columns[0] }, unique: true, primary: true);
                indexes[1] = new Index("i1", new[] { columns[3], columns[1] }, unique: true, primary: false);
                _layout = new TableLayout("phases", columns, indexes);
            }
            return _layout;
        }

        #endregion

        #region Constructors

        public Phase([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables) : base(GetLayout(), database, tableOwner, coreTables)
        { }

        public Phase([NotNull] Phase table) : base(table)
        { }

        public override ITable ConstructCopy() => new Phase(this);

        #endregion

        #region Properties

        /// <summary>
        /// Column 3, base_instance, is the base-instance column for the base class.
        /// </summary>
        public override int BaseInstanceColumn => 3;

        #endregion

        #region Manipulation

        /// <summary>
        /// Column 2 is read only when includePreds is set, matching the columns that were
        /// requested; otherwise Predecessors is left unset.
        /// </summary>
        private PhaseSelectionItem RowToItem(DataRow row, bool includePreds)
        {
            var item = new PhaseSelectionItem
                {
                    Phase = GetColumnAsInteger(0, row),
                    Description = GetColumnAsString(1, row)
                };
            if (includePreds)
                item.Predecessors = GetColumnAsString(2, row);
            return item;
        }

        public List<PhaseSelectionItem> GetSelectionItems(bool includePreds, bool sortByDesc)
        {
            var cols = new List<int>
            {
                0,
                1
            };
            if (includePreds)
                cols.Add(2);
            // sortByDesc picks the description column as the sort key instead of phase_id; it does
            // not reverse the order, which is ascending either way.
            var orderBy = new [] { new OrderBy(sortByDesc? 1 : 0, false) };
            // No where-conditions are given, so every row is read; a failed read returns null.
            if (!GetDataRows(cols.ToArray(), null, orderBy, out var rows))
                return null;
            var list = new List<PhaseSelectionItem>();
            foreach (DataRow row in rows)
                list.Add(RowToItem(row, includePreds));
            return list;
        }

        #endregion
    }
}
