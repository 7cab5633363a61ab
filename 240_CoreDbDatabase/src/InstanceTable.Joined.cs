using Core.Interface.IDatabase;

namespace Core.Db.Database
{
	/// <summary>
	/// Deleting and copying the rows of one instance, which this version's InstanceTable lacks,
	/// joined from 055_CoreDbDatabase/src/InstanceTable.cs. TableManager.CopyInstance and
	/// DeleteInstanceRecordsFromTables (TableManager.Joined.cs) call them for every table, and
	/// Core.Db.Tables' tables override CopyInstance.
	/// </summary>
	public abstract partial class InstanceTable
	{
		// Joined from 055's InstanceTable.cs (Ixrerio.Db.Tables' PriceList builds its update
		// pre-write on it): stamps the row with this table's instance under an instance filter level,
		// matching what GetFilterConditions reads back.
		protected PreWriteResultEnum PreWriteChangeInstance(System.Data.DataRow row, out string reason)
		{
			reason = "";

			if (FilterIncludesInstance(FilterLevel))
			{
				SetColumnValue(row, InstanceColumn, Instance);
			}

			return PreWriteResultEnum.Continue;
		}

		public bool DeleteInstanceRecords(int instance)
		{
			// Deletes rows of the given instance regardless of this table's own Instance, so one
			// table can clear any instance.
			WhereConditions conditions = new(new WhereCondition(InstanceColumn, instance));
			// A negative count from Delete is the only failure; deleting zero rows still returns
			// true.
			return Delete(conditions) >= 0;
		}

		virtual public bool CopyInstance(int fromInstance, int toInstance)
		{
			// The copy writes toInstance into the instance column of every row selected by
			// fromInstance; other columns are copied as they are.
			if (CopyFromSelf(
				new ColumnValue[] {new(InstanceColumn, toInstance)},
				new ColumnValue[] {new(InstanceColumn, fromInstance)},
				null) >= 0)
			{
				return true;
			}
			return false;
		}
	}
}
