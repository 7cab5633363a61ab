using System;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
    // IXRERIO-specific table, with additional functionality for IXRERIO data tables
    [Serializable]
    public abstract class Xm8Table : Table, IXm8Table
    {
        /// <summary>
        /// Tables set that owns this table; it can be null when the table is not tied to a set.
        /// </summary>
        protected Xm8Tables _xm8Tables;

        protected Xm8Table([NotNull] TableLayout layout, [CanBeNull] Database database, [CanBeNull] string tableOwner, [CanBeNull] Xm8Tables xm8Tables)
            : base(layout, database, tableOwner)
        {
            _xm8Tables = xm8Tables;
        }

        /// <summary>
        /// The copy constructor shares the same tables set and does not clone it.
        /// </summary>
        protected Xm8Table([NotNull] Xm8Table table)
            : base(table)
        {
            _xm8Tables = table._xm8Tables;
        }

        [CanBeNull]
        public Xm8Tables Xm8Tables
        {
            get { return _xm8Tables; }
            // Manager reports the same set (below), so the two never drift apart.
            internal set { _xm8Tables = value; }     // may be null for tables that aren't tied to a Tables set
        }

        /// <summary>
        /// The table's manager is its tables set (null when the table is not tied to one).
        /// </summary>
        [CanBeNull]
        public override TableManager Manager
        {
            get { return _xm8Tables; }
        }
    }
}
