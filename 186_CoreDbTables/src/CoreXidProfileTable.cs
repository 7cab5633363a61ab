using System;
using System.Collections.Generic;

using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys.NoRes;

namespace Core.Db.Tables
{
	[Serializable]
	public abstract class CoreXidProfileTable : CoreProfileTable, IXidDbTable
	{
		protected long[] _xids = null;




		// Exactly mimics behavior of TableLayout constructor
		protected CoreXidProfileTable([NotNull]TableLayout layout, [CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull]CoreTables xm8Tables)
			: base(layout, database, tableOwner, xm8Tables)
		{
			// Intentionally blank
		}

		// Exactly mimics behavior of TableLayout(TableLayout) constructor
		protected CoreXidProfileTable([NotNull] CoreXidProfileTable peer)
			: base(peer)
		{
			// Copies the ids so that changing the peer's filter later does not change this table.
			if(peer?._xids != null)
			{
				_xids = new long[peer._xids.Length];
				peer._xids.CopyTo(_xids, 0);
			}
		}





		public void SetXid(long? xid)
		{
			// A null xid removes XID filtering.
			_xids = !xid.HasValue ? null : new[]{ xid.Value };
		}
		public void SetXids(List<long> xids)
		{
			_xids = xids?.ToArray();
		}
		public List<long> GetXids()
		{
			return _xids != null ? new List<long>(_xids) : null;
		}

		public bool FilterToXidDuringImport { get; set; }





		/// <summary>
		/// Reuses the static logic in CoreInstanceXidTable so both XID table types build the same
		/// conditions.
		/// </summary>
		protected virtual bool AddXidToWhere(FilterLevelEnum filterLevel, [NotNull]WhereConditions where)
		{
			return CoreInstanceXidTable.AddXidToWhere(filterLevel, _xids, XidColumn, where);
		}





		// If you have lots off logic (for example, see TransactionTable), it can be easer to call this method to
		// perform just the Instance + XID/XidXorInstance logic.
		// Normally, you simply call GetFilterConditions and let it do its magic.
		protected void AddInstanceAndXidToWhere(int? instance, long? xid, bool instanceOrXid, [NotNull]WhereConditions where, [CanBeNull]WhereCondition whereUserCode = null)
		{
			// Uses this table's own columns and XidXorInstance setting, so callers give only the
			// values.
			CoreInstanceXidTable.AddInstanceAndXidToWhere(instance, xid, instanceOrXid, XidXorInstance, InstanceColumn, XidColumn, where, whereUserCode);
		}





		// We need to merge in the (simpler) connectivity logic.
		[NotNull]
		public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
		{
			var where = base.GetFilterConditions(filterLevel);
			{
				AddXidToWhere(filterLevel, where);
			}
			return where;
		}

		/// <summary>
		/// The profile overload needs the XID filter too, or queries for a given profile would
		/// ignore the XID list.
		/// </summary>
		[NotNull]
		protected override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel, [CanBeNull]string profile)
		{
			var where = base.GetFilterConditions(filterLevel, profile);
			AddXidToWhere(filterLevel, where);
			return where;
		}



		public bool FixInstanceForXidXorInstanceData()
		{
			// Only tables that store the instance or the xid exclusively need fixing; the others
			// report success without touching data.
			if (!XidXorInstance)
				return true;

			return FixInstanceForXidXorInstanceData(InstanceColumn, XidColumn);
		}



		public abstract int XidColumn { get; }

		// When this table has possiblity to match on both the instance and the xid.
		public abstract bool XidXorInstance { get; }
	}
}
