using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Core.Data.Res;

namespace Ixrerio.Db.Tables
{
    // A simple table with a single index plus a single type column
    public class SimpleTypeTable : SimpleTable, ISimpleTypeTable
    {
        // index of the type column
        private readonly int _colType;
        [NotNull]
        private readonly string[] _allTypes;

        // Construct a table which, if filtered, will filter on both a type column and a standard filter column
        public SimpleTypeTable([NotNull] TableLayout layout, [CanBeNull] Database database, [NotNull] string[] allTypes)
            : base(layout, database)
        {
            // The layout must contain a column named type for this lookup to work.
            _colType = GetColumnIndex("type");
            _allTypes = allTypes;
            Types = null;
        }

        // Get or sets the collection of types to which we are currently filtering.
        // Null implies all types.
        [CanBeNull]
        public string[] Types { get; set;}

        // Gets the collection of all types, which never change
        [NotNull]
        public string[] AllTypes
        {
            get { return _allTypes; }
        }

        // Add the type references to a where condition set, if types filtering included.
        internal static void AddTypesToWhereConditions(FilterLevelEnum filterLevel, [CanBeNull] string[] types, 
            int colType, [NotNull] WhereConditions where)
        {
            // Type filtering applies only at filter levels that include type; at other levels no
            // type clause is added.
            if (!Table.FilterIncludesType(filterLevel)) return;

            if (types == null) return;          // all types

            // A single type uses a plain equality test and several use an In test; an empty array
            // would still produce an In clause over no values.
            if (types.Length == 1) {
                where.And(new WhereCondition(colType, types[0]));
            }
            else {  
                where.And(new WhereCondition(colType, WhereCondition.CompareTypeEnum.InList, types));
            }
        }

        [NotNull]
        public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
        {
            WhereConditions where = base.GetFilterConditions(filterLevel);
            AddTypesToWhereConditions(filterLevel, Types, _colType, where);
            return where;
        }
    }
}
