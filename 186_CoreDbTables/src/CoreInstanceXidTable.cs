using System;
using System.Collections.Generic;

using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys.NoRes;

namespace Core.Db.Tables
{
	[Serializable]
	public abstract class CoreInstanceXidTable : CoreInstanceTable, IXidDbTable
	{
		protected long[] _xids = null;






		// Exactly mimics behavior of TableLayout constructor
		protected CoreInstanceXidTable([NotNull]TableLayout layout, [CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
			: base(layout, database, tableOwner, coreTables)
		{
			// Intentionally blank
		}

		// Exactly mimics behavior of TableLayout(TableLayout) constructor
		protected CoreInstanceXidTable([NotNull]CoreInstanceXidTable peer)
			: base(peer)
		{
			// Copies the ids so that changing the peer's filter later does not change this table.
			if (peer?._xids != null)
			{
				_xids = new long[peer._xids.Length];
				peer._xids.CopyTo(_xids, 0);
			}
		}





		public void SetXid(long? xid)
		{
			// A null xid removes XID filtering; it does not filter on a null column.
			_xids = !xid.HasValue ? null : new[] { xid.Value };
		}
		public void SetXids(List<long> xids)
		{
			_xids = xids?.ToArray();
		}
		public List<long> GetXids()
		{
			// Returns a copy, so editing the list does not change the filter.
			return _xids != null ? new List<long>(_xids) : null;
		}
		public bool FilterToXidDuringImport { get; set; }






		// If you have lots off logic (for example, see TransactionTable), it can be easer to call this method to
		// perform just the XID logic.
		// Normally, you simply call GetFilterConditions and let it do its magic.
		public static bool AddXidToWhere(FilterLevelEnum filterLevel, long[] xids, int colXid, [NotNull]WhereConditions where)
		{
			// XIDs are applied only at levels that include the user; a null list means no XID
			// filter at all.
			if (Table.FilterIncludesUser(filterLevel) && xids != null)
			{
				// One id gives an equality test and several give IN; an empty array still takes
				// the IN branch.
				if (xids.Length == 1)
				{
					where.And(new WhereCondition(colXid, xids[0]));
					return true;
				}
				else
				{
					where.And(new WhereCondition(colXid, WhereCondition.CompareTypeEnum.InList, xids));
					return true;
				}
			}
			return false;
		}





		// If you have lots off logic (for example, see TransactionTable), it can be easer to call these methods to
		// perform just the Instance + XID/XidXorInstance logic.
		// Normally, you simply call GetFilterConditions and let it do its magic.

		public new static void AddInstanceAndXidToWhere(int? instance, long? xid, bool instanceOrXid, bool xidXorInstance, int colInstance, int colXid, [NotNull]WhereConditions where, [CanBeNull]WhereCondition whereUserCode = null)
		{
			// Builds (instance [and user] [and xid = 0]) OR (xid [and instance = 0]) when both ids
			// are known, so rows owned by either one match.
			if(instanceOrXid && instance.HasValue && xid.HasValue)
			{
				var instanceCondition = new WhereConditions(new WhereCondition(colInstance, instance.Value));
				if (whereUserCode != null)
					instanceCondition.And(whereUserCode);
				// With xidXorInstance a row belongs to the instance or to the xid, never both, so
				// each side requires the other column to be 0.
				if (xidXorInstance)
					instanceCondition.And(new WhereCondition(colXid, 0));
				// An xid of 0 means no xid side; only the instance half is added.
				if(xid.Value == 0)
				{
					where.And(instanceCondition);
					return;
				}
				var xidCondition = new WhereConditions(new WhereCondition(colXid, xid.Value));
				if (xidXorInstance)
					xidCondition.And(new WhereCondition(colInstance, 0));
				var instanceOrXidCondition = new WhereConditions(instanceCondition);
				instanceOrXidCondition.Or(xidCondition);
				where.And(instanceOrXidCondition);
				return;
			}

			// Even though we query by both of these, the 'xidXorInstance' option would normally only
			// be used from the server side code (to perform correct XA-DML logic).
			// We are still agnostic to the fact and prepared to be called from other methods.
			if (instance.HasValue)
				where.And(new WhereCondition(colInstance, instance.Value));
			if (whereUserCode != null)
				where.And(whereUserCode);
			if (xid.HasValue)
				where.And(new WhereCondition(colXid, xid.Value));
		}
		protected void AddInstanceAndXidToWhere(int? instance, long? xid, bool instanceOrXid, [NotNull]WhereConditions where, [CanBeNull]WhereCondition whereUserCode = null)
		{
			AddInstanceAndXidToWhere(instance, xid, instanceOrXid, XidXorInstance, InstanceColumn, XidColumn, where, whereUserCode);
		}






		// We need to merge in the (simpler) connectivity logic.
		// Besides having XID, we are also called from TransactionTables.
		[NotNull]
		public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
		{
			var where = base.GetFilterConditions(filterLevel);
			// The XID filter is added after the base filter, narrowing the base conditions rather
			// than replacing them.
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
		public abstract bool XidXorInstance { get; }


		protected virtual bool AddXidToWhere(FilterLevelEnum filterLevel, [NotNull]WhereConditions where)
		{
			return AddXidToWhere(filterLevel, _xids, XidColumn, where);
		}
	}
}
