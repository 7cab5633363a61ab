using System.Collections.Generic;

namespace Core.Db.Tables
{
    using Database;
    using Sys.NoRes;
    using Interface.IDatabase;

    [System.Serializable]
	public abstract class CoreXidProfileTable: CoreProfileTable, IXidDbTable
	{
		/// <summary>
		/// Optional xid list used to narrow filters; null means no xid restriction is added by this
		/// class.
		/// </summary>
		protected long[] _xids;

        /// <summary>
        /// Every IXidTable has to decide which column number is to be taken as xid
        /// (For example the INSTANCE_DATA table uses its column number 0 for xid)
        /// </summary>
        public abstract int XidColumn { get; }

        public abstract bool XidXorInstance { get; }

		protected CoreXidProfileTable([NotNull]Database.TableLayout layout, [CanBeNull]Database.Database database,
                                      [CanBeNull]string tableOwner, [CanBeNull]CoreTables xm8Tables)
            : base(layout, database, tableOwner, xm8Tables)
                  { }
		/// <summary>
		/// The peer's xid array is copied element by element so the copy and the peer never share
		/// one array.
		/// </summary>
		protected CoreXidProfileTable([NotNull]CoreXidProfileTable peer): base(peer)
        {
			if (peer != null && peer._xids != null) {
				_xids = new long[peer._xids.Length];
				peer._xids.CopyTo(_xids, 0);
			}
		}

		/// <summary>
		/// Stores a snapshot of the list, so later changes to the caller's list do not affect the
		/// filter; null clears it.
		/// </summary>
		public void SetXids(List<long> xids) {
            _xids = xids == null ? null : xids.ToArray();
        }

		/// <summary>
		/// Returns a fresh list each call, so callers cannot alter the stored xids; null when none
		/// are set.
		/// </summary>
		public List<long> GetXids() {
			return _xids != null ? new List<long>(_xids) : null;
		}

        /// <summary>
        /// Filter the receiving CoreInstanceLayoutTable to instance conditions
        /// (set condition to all rows of the table)
        /// </summary>
        public bool FilterToXidDuringImport { get; set; }

        /// <summary>
        /// Convert the xids array into a WHERE conditions clause.
        /// </summary>
        protected virtual bool AddXidToWhere(FilterLevelEnum filterLevel, WhereConditions where)
        {
            return CoreInstanceXidTable.AddXidToWhere(filterLevel, _xids, XidColumn, where);
        }

        protected void AddInstanceAndXidToWhere(int? instance, long? xid, bool instanceOrXid,
                                                WhereConditions where, WhereCondition whereUserCode = null)
        {
            CoreInstanceXidTable.AddInstanceAndXidToWhere(instance, xid, instanceOrXid, XidXorInstance,
                                                          InstanceColumn, XidColumn, where, whereUserCode);
        }

        //------------------------------------------------------------------------

        /// <summary>
        /// Convert the xid to a WhereConditions clause.
        /// </summary>
        [NotNull]
        public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
        {
            // The profile conditions come from the base class first; the xid condition is then
            // appended to the same clause.
            WhereConditions where = base.GetFilterConditions(filterLevel);
            AddXidToWhere(filterLevel, where);
            return where;
        }

        /// <summary>
        /// Same layering as the public overload, but for an explicit profile.
        /// </summary>
        [NotNull]
        protected override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel, [CanBeNull]string profile)
        {
            WhereConditions where = base.GetFilterConditions(filterLevel, profile);
            AddXidToWhere(filterLevel, where);
            return where;
        }
    }

}
