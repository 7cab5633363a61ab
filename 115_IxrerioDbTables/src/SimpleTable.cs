/*
 * Three-level base for the previous-layout tables. SimpleTable adds column lookup by name and an
 * all-columns read, SimpleInstanceTable adds an instance filter, and SimpleProfileTable adds a
 * profile filter. Each GetFilterConditions override calls its base first and then ANDs its own
 * condition, so a profile table filters on both instance and profile. The constructors find the
 * instance and profile positions by name, so both columns must exist under those names.
 */
using Core.Db.Database;
using Core.Sys;

namespace Ixrerio.Db.Tables
{
    /// <summary>
    /// Base for the previous-layout tables: passes only a layout and a database to Table, leaving
    /// the owner null; such a table has no manager.
    /// </summary>
    public class SimpleTable : Table   // Simplified version of the Table class used in pre-2.0 code
    {
        public SimpleTable([NotNull] TableLayout layout, [CanBeNull] Database database) : base(layout, database, null)
        {
        }

        public override TableManager Manager
        {
            get { return null; }
        }

        [CanBeNull]  // Sub-classes may override this method, e.g. for testing purposes
        public override Core.Interface.IDatabase.ITable ConstructCopy()
        {
            return null;
        }

        /// <summary>
        /// Compares names case-insensitively in their database style, so "Instance" finds
        /// "instance". Returns -1 when no column matches.
        /// </summary>
        protected int GetColumnIndex([NotNull] string columnName)
        {
            var columns = Layout.Columns;
            for (var i = 0; i < columns.Length; i++)
            {
                if (string.Compare(columns[i].GetName(Core.Interface.IDatabase.NameStyleEnum.Database), columnName, true) == 0)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Reads every column under the current filter, in no set order.
        /// </summary>
        public bool GetDataRows([CanBeNull] out System.Data.DataRowCollection rows)
        {
            return base.GetDataRows(GetAllColumns(), GetFilterConditions(), null, out rows);
        }
    }


    // -----------------------------------------------------------------------------------------------------


    public class SimpleInstanceTable : SimpleTable, ISimpleInstanceTable
    {
        /// <summary>
        /// Holds -1 when the layout has no "instance" column.
        /// </summary>
        protected readonly int _colInstance;

        public SimpleInstanceTable([NotNull] TableLayout layout, [CanBeNull] Database database) : base(layout, database)
        {
            _colInstance = GetColumnIndex("instance");
            // Starts at 0, so the instance filter applies from the start; -1 turns it off.
            Instance = 0;
        }

        public int Instance { get; set; }

        [NotNull]
        public override WhereConditions GetFilterConditions(Core.Interface.IDatabase.FilterLevelEnum filterLevel)
        {
            var whereConditions = base.GetFilterConditions(filterLevel);
            if (FilterIncludesInstance(filterLevel) && Instance != -1)
                whereConditions.And(new WhereCondition(_colInstance, Instance));
            return whereConditions;
        }
    }


    // -----------------------------------------------------------------------------------------------------


    public class SimpleProfileTable : SimpleInstanceTable, ISimpleProfileTable
    {
        protected readonly int _colProfile;

        public SimpleProfileTable([NotNull] TableLayout layout, [CanBeNull] Database database) : base(layout, database)
        {
            _colProfile = GetColumnIndex("profile");
            // Starts non-null, so a profile condition is added until a caller sets ProfileCode to
            // null.
            ProfileCode = string.Empty;
        }

        [CanBeNull]
        public string ProfileCode { get; set; }

        [NotNull]
        public override WhereConditions GetFilterConditions(Core.Interface.IDatabase.FilterLevelEnum filterLevel)
        {
            var whereConditions = base.GetFilterConditions(filterLevel);
            if (FilterIncludesProfile(filterLevel) && ProfileCode != null)
                whereConditions.And(new WhereCondition(_colProfile, ProfileCode));
            return whereConditions;
        }
    }
}
