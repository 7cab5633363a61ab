using System;
using System.Collections.Generic;
using System.Data;
using Core.Sys;
using Core.Data;
using Core.Data.Res;
using Core.Sys.NoRes;
using Core.Interface.IDatabase;

namespace Core.Db.Database
{
	/// <summary>
	/// Table whose rows are partitioned by an instance number held in InstanceColumn. Filtering and
	/// copies carry the current Instance.
	/// </summary>
	[Serializable]
	public abstract partial class InstanceTable : Table, Core.Interface.IDatabase.IInstanceDbTable
	{
		#region Private data members

		private int _instance;

		#endregion Private data members

		#region Public properties

		public abstract int InstanceColumn { get; }

		public int Instance
		{
			get { return _instance; }
			set { _instance = value; }
		}
		#endregion Public properties

		#region *** Functions ***

		#region Constructors

		protected InstanceTable([NotNull] InstanceTable t) : base(t)
		{
			Instance = t.Instance;
		}

		protected InstanceTable([NotNull] TableLayout layout, [CanBeNull] Database database, [CanBeNull] string owner, int instance)
			: base(layout, database, owner)
		{
			Instance = instance;
		}
		#endregion Constructors

		#region Public functions

		public Core.Interface.IDatabase.IInstanceTable ConstructICopy(int instance)
		{
			// The copy takes every setting of this table and only the instance is replaced.
			InstanceTable copy = (InstanceTable)ConstructCopy();
			copy.Instance = instance;
			return copy;
		}

		/// <summary>
		/// This value uniquely identifies a span (all instances of the same item).
		/// </summary>
		public string IdentityKey
		{
			// For example, Identity "T" with Instance 4 gives "T|4".
			get { return string.Format("{0}|{1}",Identity, Instance); }
		}

		/// <summary>
		/// Combine filtering on instance (by default) with the inherited filtering.
		/// </summary>
		/// <param name="filterLevel"></param>
		/// <returns></returns>
		[NotNull]
		public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
		{
			WhereConditions where = base.GetFilterConditions(filterLevel);
			// Only filter levels that include the instance add the instance column = Instance
			// condition.
			if (FilterIncludesInstance(filterLevel))
				where.And(new WhereCondition(InstanceColumn, Instance));
			return where;
		}

		/// <summary>
		/// Change an instance value to another value.  This method is used when original file types and versions are editted.
		/// </summary>
		/// <param name="oldValue"></param>
		/// <param name="newValue"></param>
		/// <param name="reason"></param>
		/// <returns></returns>
		public virtual bool ChangeInstance(int oldValue, int newValue, out string reason)
		{
			// Selects every row that holds the old instance value.
			WhereConditions where = new WhereConditions(new WhereCondition(InstanceColumn, oldValue));
			return ChangeInstance(oldValue, newValue, where, out reason);
		}

		/// <summary>
		/// Change an instance value to another value.  This method is used when original file types and versions are editted.
		/// </summary>
		/// <param name="oldValue"></param>
		/// <param name="newValue"></param>
		/// <param name="where"></param>
		/// <param name="reason"></param>
		/// <returns></returns>
		protected bool ChangeInstance(int oldValue, int newValue, WhereConditions where, out string reason)
		{
			// Only the primary index columns are read, because they are enough to address each row
			// on its own.
			DataSet ds = GetDataSet(Layout.PrimaryIndexColumns(), null, where, null, false, false, -1, -1, null);
			if (ds == null || ds.Tables.Count == 0)
			{
				reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.Database), "<all>");
				return false;
			}
			DataTable rows = ds.Tables[0];
			// Maps each primary-index column number in the table to its position in the DataTable.
			Dictionary<int,int> tableToDataTableMappings = GetTableToDataTablePrimaryIndexMappings(rows);

			foreach (DataRow row in rows.Rows)
			{
				// Just delete the row if it already exists with the new type and code combination, otherwise update the type and code in place	
				WhereConditions wherePrimaryIndexFromRow = new WhereConditions(new WhereCondition(InstanceColumn, oldValue));
				WhereConditions whereNew = new WhereConditions(new WhereCondition(InstanceColumn, newValue));
				List<ColumnValue> columnValues = new List<ColumnValue>();
				foreach (var mapping in tableToDataTableMappings)
				{
					int columnInTable = mapping.Key;
					// The instance column is the only value that changes, so it is set and never
					// used as a match condition.
					if (columnInTable == InstanceColumn)   // a change was requested
					{
						columnValues.Add(new ColumnValue(columnInTable, newValue));
						continue;
					}
					object columnValue = row.ItemArray[mapping.Value];
					wherePrimaryIndexFromRow.And(new WhereCondition(columnInTable, columnValue));
					whereNew.And(new WhereCondition(columnInTable, columnValue));
				}

				// Any result other than one updated row, including -1 on error, is taken as a
				// possible key clash with an existing row at newValue.
				if (Update(columnValues.ToArray(), wherePrimaryIndexFromRow) != 1)    // returns -1 on error
				{
					// If no row with the new key exists, the failure is real and the method stops.
					if (Count(whereNew, 1) == 0)
					{
						reason = RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.Database), string.Join("|", row.ItemArray));
						return false;
					}
					else
					{
						// Delete the row in its place
						Delete(wherePrimaryIndexFromRow);
					}
				}
			}

			reason = null;
			return true;
		}

		/// <summary>
		/// Clears the instance to 0 on rows where both the instance and the xid are non-zero. Rows
		/// that would clash with an existing instance-0 row are resolved one by one.
		/// </summary>
		protected bool FixInstanceForXidXorInstanceData(int instanceColumn, int xidColumn)
		{
			WhereConditions where = new WhereConditions(new WhereCondition(instanceColumn, WhereCondition.CompareTypeEnum.NotEqual, 0));
			where.And(new WhereCondition(xidColumn, WhereCondition.CompareTypeEnum.NotEqual, 0));
			ColumnValue[] columnsToSet = new[] { new ColumnValue(instanceColumn, 0) };
			// A negative result is taken as a unique-key clash from the bulk update. The per-row
			// pass below handles it.
			if (Update(columnsToSet, where) < 0)      // error
			{
				// Error will be thrown if there are multiple rows found (one with xact ID, one without)
				// Must delete any row that has both a row with an xact ID and a row without an xact ID.
				int[] indexColumns = Layout.PrimaryIndexColumns();
				DataRowCollection rows;
				if (!GetDataRows(indexColumns, where, null, out rows))
					return false;

				int errors = 0;
				foreach (DataRow row in rows)
				{
					// First determine if the same row also exists without the xact ID
					WhereConditions whereId = new WhereConditions();
					WhereConditions whereNoId = new WhereConditions();
					foreach (int columnInTable in indexColumns)
					{
						if (columnInTable == instanceColumn)
						{
							whereId.And(new WhereCondition(columnInTable, GetColumnValue(row, columnInTable)));
							// The counterpart row uses instance 0 and keeps every other key column
							// the same.
							whereNoId.And(new WhereCondition(columnInTable, 0));
						}
						else
						{
							whereId.And(new WhereCondition(columnInTable, GetColumnValue(row, columnInTable)));
							whereNoId.And(new WhereCondition(columnInTable, GetColumnValue(row, columnInTable)));
						}
					}

					// When the instance-0 counterpart exists, the non-zero row is removed rather
					// than updated, so no duplicate key is created.
					if (Count(whereNoId, 1) > 0)
					{
						// Delete the xact ID row; leave the row without the xact ID
						if (Delete(whereId) != 1)
							errors++;
					}
					else
					{
						// Change the row to not have the xact ID
						if (Update(columnsToSet, whereId) != 1)
							errors++;
					}
				}
				// Every row is attempted before reporting, so one failed row does not stop the
				// others.
				if (errors != 0)
					return false;
			}
			return true;
		}
		#endregion Public functions
		#endregion *** Functions ***

	}
}
