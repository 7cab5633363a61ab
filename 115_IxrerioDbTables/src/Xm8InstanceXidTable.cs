using System.Collections.Generic;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using Core.Sys.NoRes;
using Ixrerio.Db.Tables;

namespace Ixrerio.Db.Tables
{
    /// <summary>
    /// subclasses (can/should) implement the following:
    /// - constructors with table owner and xm8tables params
    /// - copy constructor
    /// - for singleton tables, functions to do singleton join activities
    /// - UpdateLayout
    /// - create their own columns resource type constant values
    /// - Singleton:
    ///   - GetLayout returning the layout - static
    ///   - a member of type TableLayout
    ///   - the constructor
    /// </summary>
    [System.Serializable]
    public abstract class Xm8InstanceXidTable : Xm8InstanceTable, IXidDbTable
    {
        #region Member Variables

        /// <summary>
        /// Null means no external-id filter; otherwise the ids restrict rows through the filter
        /// conditions.
        /// </summary>
        protected long[] _xids = null;
        private bool _filterToXidDuringImport;

        #endregion

        #region Construct / Join Code

        protected Xm8InstanceXidTable([NotNull] TableLayout layout, [CanBeNull] Database database, [CanBeNull] string tableOwner, [CanBeNull] Xm8Tables xm8Tables)
            : base(layout, database, tableOwner, xm8Tables)
        { }

        protected Xm8InstanceXidTable([NotNull] Xm8InstanceXidTable peer) : base(peer)
        {
            // The ids are copied to a new array so changes made through SetXid or SetXids on
            // either table do not reach the other.
            if (peer != null && peer._xids != null)
            {
                _xids = new long[peer._xids.Length];
                peer._xids.CopyTo(_xids, 0);
            }
        }
        #endregion Construct/Join Code

        #region IXidTable
        public void SetXid(long? xid)
        {
            // Null clears the filter; a value becomes a one-element filter.
            _xids = xid == null ? null : new[]{ (long) xid };
        }

        public void SetXids(List<long> xids)
        {
            // An empty list keeps an empty, non-null array, which differs from passing null.
            _xids = xids == null ? null : xids.ToArray();
        }

        public List<long> GetXids()
        {
            // Returns a copy so the caller cannot change the stored ids.
            return _xids == null ? null : new List<long>(_xids);
        }

        public abstract int XidColumn { get; }

        public abstract bool XidXorInstance { get; }

        public bool FilterToXidDuringImport
        {
            get { return _filterToXidDuringImport; }
            set { _filterToXidDuringImport = value; }
        }

        protected virtual bool AddXidToWhere(FilterLevelEnum filterLevel, WhereConditions where)
        {
            return CoreInstanceXidTable.AddXidToWhere(filterLevel, _xids, XidColumn, where);
        }

        // Adds Instance and Xid (or Instance or Xid) to the where conditions and (if not null) the specialized usercode
        // condition to handle the newer user codes pick-list and also to use specific user codes like the deleted
        // user for the deleted estimate table.
        protected void AddInstanceAndXidToWhere(int? instance, long? xid, bool instanceOrXid, WhereConditions @where, WhereCondition whereUserCode = null)
        {
            CoreInstanceXidTable.AddInstanceAndXidToWhere(instance, xid, instanceOrXid, XidXorInstance, InstanceColumn, XidColumn, where, whereUserCode);
        }

        [NotNull]
        public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
        {
            var where = base.GetFilterConditions(filterLevel);
            // Applies the id restriction on top of the base instance conditions.
            AddXidToWhere(filterLevel, where);
            return where;
        }

        public bool FixInstanceForXidXorInstanceData()
        {
            // Only tables where external id and instance exclude each other need fixing; others
            // report success at once.
            if (!XidXorInstance)
                return true;

            return FixInstanceForXidXorInstanceData(InstanceColumn, XidColumn);
        }

        #endregion
    }
}
