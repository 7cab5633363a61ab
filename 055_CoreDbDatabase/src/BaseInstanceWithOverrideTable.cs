using System;
using System.Data;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using Core.Interface.IDatabase;

namespace Core.Db.Database
{
	#region BaseInstanceWithOverride Table

	/// <inheritdoc cref="IBaseInstanceWithOverrideTable"/>
	/// <remarks>
	/// <inheritdoc cref="IBaseInstanceWithOverrideTable" path="/remarks"/>
	/// </remarks>
	/// <seealso cref="IBaseInstanceWithOverrideTable"/>
	[Serializable]
	abstract public class BaseInstanceWithOverrideTable : InstanceTable, IBaseInstanceWithOverrideTable
	{
		/// <summary>
		/// Separate from the instance value inherited from InstanceTable; both are stored in the
		/// same column, since BaseInstanceColumn returns InstanceColumn.
		/// </summary>
		private int _baseInstance;
		/// <summary>
		/// Default mode reads base instance rows plus rows overridden by this instance.
		/// </summary>
		InstanceFilterStyleEnum _instanceFilterStyle = InstanceFilterStyleEnum.UseBaseInstanceWithOverride;

		#region ctor/dtor

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseInstanceWithOverrideTable"/> class as a copy of an existing similar class.
		/// </summary>
		/// <param name="peer"><inheritdoc cref="IPeerObject" path="/summary"/></param>
		protected BaseInstanceWithOverrideTable([NotNull] BaseInstanceWithOverrideTable peer)
			: base(peer)
		{
			_baseInstance = peer._baseInstance;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseInstanceWithOverrideTable"/> class.
		/// </summary>
		/// <param name="layout"><inheritdoc cref="Table.Layout" path="/summary"/></param>
		/// <param name="database"><inheritdoc cref="Table.Database" path="/summary"/></param>
		/// <param name="owner"><inheritdoc cref="Table.Where" path="/summary"/></param>
		/// <param name="tableManager"><inheritdoc cref="Table.TableManager" path="/summary"/></param>
		/// <param name="baseInstance">The base instance identifier.</param>
		/// <param name="instance">The instance identifier.</param>
		protected BaseInstanceWithOverrideTable([NotNull] TableLayout layout, [CanBeNull] Database database, [CanBeNull] string owner, [CanBeNull] TableManager tableManager, int baseInstance, int instance)
			: base(layout, database, owner, tableManager, instance)
		{
			_baseInstance = baseInstance;
		}
		#endregion ctor/dtor

		/// <summary>
		/// Gets the identifier of the base instance column, which is the instance column.
		/// </summary>
		public int BaseInstanceColumn
		{
			// Base instance and instance share one column, so a row belongs to either the base
			// instance or an instance, never both.
			get
			{
				return InstanceColumn;
			}
		}

		#region Overrides of Table

		/// <inheritdoc cref="Table.GetFilterConditions"/>
		[NotNull]
		override public WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
		{
			return GetWhereConditions(_instanceFilterStyle, filterLevel);
		}

		/// <inheritdoc cref="BaseInstanceWithOverrideTable.GetFilterConditions"/>
		[NotNull]
		protected WhereConditions GetWhereConditions(InstanceFilterStyleEnum instanceFilterStyle)
		{
			return GetWhereConditions(instanceFilterStyle, FilterLevel);
		}

		[NotNull]
		private WhereConditions GetWhereConditions(InstanceFilterStyleEnum instanceFilterStyle, FilterLevelEnum filterLevel)
		{
			// The filter level is passed to the base class without 'All', so only the instance handling here applies.
			WhereConditions conditions = base.GetFilterConditions(filterLevel & ~FilterLevelEnum.All);

			// Checks the full filter level, including All, even though the base class was given
			// it with All cleared.
			if (FilterIncludesInstance(filterLevel))
			{
				switch (_instanceFilterStyle)
				{
					case InstanceFilterStyleEnum.UseBaseInstance:
						conditions.And(new WhereConditions(new WhereCondition(BaseInstanceColumn, BaseInstance)));
						break;

					case InstanceFilterStyleEnum.UseBaseInstanceWithOverride:
						// This selects records from instance that are not in base instance (or overridden).
						// This could leave instances records that have been deleted in the base instance, but we don't care
						// if we happen to get an errant record.

						// First, we get the non-key columns of the table so the subquery can execute between instance and selected comparison conditions.
						List<int> nonKeyColumns = new();
						// The instance column is dropped from the comparison; the remaining key
						// columns match a base row against its override.
						foreach (int column in Layout.PrimaryIndexColumns())        // the PrimaryIndex columns includes the InstanceColumn and base_instance
						{
							if (column != this.InstanceColumn)
							{
								nonKeyColumns.Add(column);
							}
						}
						int[] compareColumns = nonKeyColumns.ToArray();

						// Next the subquery defines the second part of the select. 
						WhereConditions innerWhere = new(new WhereCondition(InstanceColumn, Instance));
						WhereConditions subquery = new(new WhereCondition(BaseInstanceColumn, BaseInstance));
						// A base row is kept only when no row in this instance has the same key
						// values, so an override hides its base row.
						subquery.And(
							new WhereCondition(WhereCondition.CompareTypeEnum.NotExistsSubquery, this, innerWhere, compareColumns, compareColumns)
									);

						// Lastly, require that we select anything is either in the base_instance or exists in the desired instance.
						WhereConditions both = new(new WhereCondition(InstanceColumn, Instance));
						// Result: rows of this instance, or base rows that have no override, e.g.
						// base 1 and instance 5 return every instance 5 row plus the instance 1
						// rows not also in 5.
						both.Or(subquery);

						conditions.And(both);
						break;

					case InstanceFilterStyleEnum.UseInstance:
						conditions.And(new WhereConditions(new WhereCondition(InstanceColumn, Instance)));
						break;
				}
			}

			return conditions;
		}

		/// <inheritdoc cref="Table.GetValueForColumnNotInDataSet"/>
		protected override object GetValueForColumnNotInDataSet(int column)
		{
			switch (_instanceFilterStyle)
			{
				case InstanceFilterStyleEnum.UseBaseInstance:
				case InstanceFilterStyleEnum.UseBaseInstanceWithOverride:
					if (column == BaseInstanceColumn)
					{
						// In both base modes missing values take the base instance, because rows
						// are written under the base instance.
						return FilterIncludesInstance(FilterLevel) ? (object)BaseInstance : System.DBNull.Value;
					};
					break;

				case InstanceFilterStyleEnum.UseInstance:
					// Only reached in UseInstance mode; there BaseInstanceColumn is also
					// InstanceColumn, so the base instance branch does not apply.
					if (column == InstanceColumn)
					{
						return FilterIncludesInstance(FilterLevel) ? (object)Instance : System.DBNull.Value;
					}
					break;
			}
			return base.GetValueForColumnNotInDataSet(column);
		}

		/// <inheritdoc cref="IBaseInstanceWithOverrideTable.DeleteBaseInstanceRecords"/>
		public bool DeleteBaseInstanceRecords(int baseInstance)
		{
			WhereConditions conditions = new(new WhereCondition(BaseInstanceColumn, baseInstance));
			return Delete(conditions) >= 0;
		}

		/// <inheritdoc cref="Table.GetPreWriteFunctionForUpdate"/>
		override public PreWriteDataRow GetPreWriteFunctionForUpdate()
		{
			// The delegate is chosen once from the current style; PreWriteChangeBaseInstance
			// checks the style again when called.
			switch (_instanceFilterStyle)
			{
				case InstanceFilterStyleEnum.UseInstance:
					return new(PreWriteChangeInstance);

				default:
					return new(PreWriteChangeBaseInstance);
			}
		}

		/// <inheritdoc cref="Table.PreWriteChangeBaseInstance"/>
		protected PreWriteResultEnum PreWriteChangeBaseInstance(DataRow row, out string reason)
		{
			switch (_instanceFilterStyle)
			{
				case InstanceFilterStyleEnum.UseBaseInstance:
				case InstanceFilterStyleEnum.UseBaseInstanceWithOverride:
					// In both base modes writes go to the base instance, never to the instance
					// that overrides it.
					if (FilterIncludesInstance(FilterLevel))
					{
						SetColumnValue(row, BaseInstanceColumn, BaseInstance);
					}
					break;

				case InstanceFilterStyleEnum.UseInstance:
					return PreWriteChangeInstance(row, out reason);
			}

			reason = "";
			return PreWriteResultEnum.Write;
		}

		#endregion Overrides of Table

		#region IBaseInstanceTable relationship

		#region Public methods

		/// <inheritdoc cref="IBaseInstanceWithOverrideTable.AddBaseInstanceColumn"/>
		public bool AddBaseInstanceColumn(out string reason)
		{
			// Nothing to add: the base instance lives in the instance column, which already
			// exists.
			reason = null;
			return true;
		}

		/// <inheritdoc cref="IBaseInstanceWithOverrideTable.ChangeBaseInstance"/>
		/// <remarks>
		/// In this case, the base instance is actually converted to an instance.
		/// </remarks>
		public bool ChangeBaseInstance(int oldValue, int newValue, out string reason)
		{
			// Since both share one column, changing the base instance is the same renumbering as
			// changing the instance.
			return ChangeInstance(oldValue, newValue, out reason);
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets or sets the value of the 'base_instance' column for this instance.
		/// </summary>
		public int BaseInstance
		{
			get
			{
				return _baseInstance;
			}
			set
			{
				_baseInstance = value;
			}
		}

		/// <inheritdoc cref="IBaseInstanceWithOverrideTable.InstanceFilterStyle"/>
		public InstanceFilterStyleEnum InstanceFilterStyle
		{
			get
			{
				return _instanceFilterStyle;
			}
			// Changes reads, defaults for missing columns and write stamping together, since each
			// of them checks this value.
			set
			{
				_instanceFilterStyle = value;
			}
		}

		#endregion Public properties

		#endregion IBaseInstanceTable relationship
	}
	#endregion BaseInstanceWithOverride Table
}
