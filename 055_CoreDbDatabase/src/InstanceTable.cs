using System;
using System.Collections.Generic;
using System.Data;
using Core.Data;
using Core.Sys;
using Core.Interface.IDatabase;

namespace Core.Db.Database
{
	#region InstanceTable

	/// <summary>
	/// A table that has an instance column identifying whether or not the record is part of the instance.
	/// </summary>
	/// <remarks>
	/// For a description of instance column and instance tables, see the overview in the topic <see cref="Instances"/>.
	/// </remarks>
	/// <seealso cref="Instances"/>
	[Serializable]
	public abstract class InstanceTable : Table, IInstanceTable
	{
		/// <summary>
		/// Instance value this table reads and writes under; also part of IdentityKey, so tables
		/// for different instances get different keys.
		/// </summary>
		private int _instance;

		/// <summary>
		/// Gets the identifier of the instance column.
		/// </summary>
		/// <value>The identifier of the instance column.</value>
		public abstract int InstanceColumn {get;}

		#region ctor/dtor

		/// <summary>
		/// Initializes a new instance of the <see cref="InstanceTable"/> class as a copy or clone of another instance table.
		/// </summary>
		/// <param name="t">The instance table to be used as a template.</param>
		protected InstanceTable([NotNull]InstanceTable t)
			: base(t)
		{
			_instance = t._instance;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InstanceTable"/> class.
		/// </summary>
		/// <param name="layout"><inheritdoc cref="Table.Layout" path="/summary"/></param>
		/// <param name="database"><inheritdoc cref="Table.Database" path="/summary"/></param>
		/// <param name="owner"><inheritdoc cref="Table.Where" path="/summary"/></param>
		/// <param name="tableManager"><inheritdoc cref="Table.TableManager" path="/summary"/></param>
		/// <param name="instance">The identifier of the instance.</param>
		protected InstanceTable([NotNull]TableLayout layout, [CanBeNull]Database database, [CanBeNull]string owner, [CanBeNull]TableManager tableManager, int instance)
			: base(layout, database, owner, tableManager)
		{
			_instance = instance;
		}

		#endregion ctor/dtor

		#region Constructors

		/// <summary>
		/// This method constructs a new copy of the classes derived from <see cref="InstanceTable"/> and initializes them with the specified instance identifier.
		/// </summary>
		/// <returns>A new copy of the derived instance table.</returns>
		public IInstanceTable ConstructICopy(int instance)
		{
			// ConstructCopy builds the derived type, so the cast holds for any subclass; only the
			// instance is replaced afterwards.
			InstanceTable var = (InstanceTable)this.ConstructCopy();
			var._instance = instance;
			return var;
		}

		#endregion Constructors

		#region Public properties

		/// <summary>
		/// Two tables with the same Identity but different instances must not share a key, e.g.
		/// identity "T" with instance 6 gives "T|6".
		/// </summary>
		public string IdentityKey { get { return String.Format("{0}|{1}", Identity, _instance); } }

		#endregion Public properties

		#region Overrides of Table

		/// <inheritdoc cref="Table.GetFilterConditions"/>
		[NotNull]
		override public WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
		{
			WhereConditions conditions = base.GetFilterConditions(filterLevel);

			// Only filter levels that include the instance add the condition; other levels read
			// rows of every instance.
			if (FilterIncludesInstance(filterLevel))
			{
				conditions.And(new WhereCondition(InstanceColumn, _instance));
			}

			return conditions;
		}

		/// <summary>
		/// Determines the value of the 'instance' column in a DataSet as a function of the filter level.
		/// </summary>
		/// <param name="column">Index of the column to get.</param>
		/// <returns>
		///		instance       column  returned value
		///		--------       ------  --------------
		///		standard       any     instance
		///		all            instance instance
		///		all            else     dbNull.value
		/// </returns>
		/// <remarks>
		/// The default column for instances is TableLayout.InstanceColumn. Must override if using a different column.
		/// This routine is only called when the column is not found in the incoming dataset.
		/// </remarks>
		override protected object GetValueForColumnNotInDataSet(int column)
		{
			if (column == InstanceColumn)
			{
				// Outside an instance filter level the column is left as DBNull instead of being
				// stamped with this table's instance.
				return FilterIncludesInstance(FilterLevel) ? (object)Instance : System.DBNull.Value;
			}
			return base.GetValueForColumnNotInDataSet(column);
		}

		/// <inheritdoc cref="Table.DeleteInstanceRecords"/>
		public bool DeleteInstanceRecords(int instance)
		{
			// Deletes rows of the given instance regardless of this table's own Instance, so one
			// table can clear any instance.
			WhereConditions conditions = new(new WhereCondition(InstanceColumn, instance));
			// A negative count from Delete is the only failure; deleting zero rows still returns
			// true.
			return Delete(conditions) >= 0;
		}

		/// <inheritdoc cref="Table.GetPreWriteFunctionForUpdate"/>
		override public PreWriteDataRow GetPreWriteFunctionForUpdate()
		{
			return new(PreWriteChangeInstance);
		}

		/// <inheritdoc cref="Table.PreWriteChangeInstance"/>
		protected PreWriteResultEnum PreWriteChangeInstance(DataRow row, out string reason)
		{
			reason = "";

			// Rows are stamped with this table's instance only under an instance filter level,
			// matching what GetFilterConditions reads back.
			if (FilterIncludesInstance(FilterLevel))
			{
				SetColumnValue(row, InstanceColumn, Instance);
			}

			return PreWriteResultEnum.Write;
		}

		#endregion Overrides of Table

		#region IInstanceTable relationship

		#region Public methods

		/// <inheritdoc cref="IInstanceTable.ChangeInstance"/>
		/// <remarks>
		/// <para>
		///		Reads the entire set of records that have 'oldValue' in the instance field.  These records are the complete key,
		///		not just the primary index.  So in the case that there are instance tables with non-single field indexes
		///		(for example type_code and base_instance, where base_instance is non-null), the instance must be checked
		///		and updated in the context of the base_instance or other other non-instance reference columns.
		/// </para>
		/// <para>
		///		If the qualified update of a record fails and a matching record with 'newValue' already exists in the instance column,
		///		the old record is just deleted.  Otherwise the change fails.
		/// </para>
		/// </remarks>
		public bool ChangeInstance(int oldValue, int newValue, out string reason)
		{
			WhereConditions filterConditions = new(new WhereCondition(InstanceColumn, oldValue));
			// Only primary index columns are read; each row's key values are enough to address
			// that single record for the update below.
			DataSet dataSetAll = GetDataSet(Layout.PrimaryIndexColumns(), null, filterConditions, null, false, false, -1, -1, null);

			// A missing result set is a failure, but an empty table is not: no rows means nothing
			// to move and the method returns true.
			if (dataSetAll == null || dataSetAll.Tables.Count == 0)
			{
				reason = Res.RS.COULD_NOT_GET_TYPE_CODE(
						GetName(NameStyleEnum.Qualified),
						"<all>");
				return false;
			}

			DataTable dtOld = dataSetAll.Tables[0];
			Dictionary<int, int> primaryIndexMapping = GetTableToDataTablePrimaryIndexMappings(dtOld);

			// Attempt to adjust each item read.
			// The number of records should be relatively small. 
			foreach (DataRow row in dtOld.Rows)
			{
				// Built fresh per row because the key conditions added below differ from row to
				// row.
				WhereConditions possibleConflictConditions = new(new WhereCondition(InstanceColumn, newValue));
				WhereConditions runConditions = new(new WhereCondition(InstanceColumn, oldValue));
				List<ColumnValue> cols = new();

				foreach (KeyValuePair<int, int> pair in primaryIndexMapping)
				{
					int column = pair.Key;
					if (column == InstanceColumn)
					{
                        // The other instance may already exist (i.e., we're replacing instance 6 with instance 7 
                        // but the record already has instance 7).  But we don't want to overwrite that record;
                        // we want to use the existing record and delete the 6 record.
						// So in that case instance 7 fails to update because the predicate already exists; we delete instance 6
                        // rather than failing the entire operation and rolling back.
						cols.Add(new ColumnValue(column, newValue));
					}
					else
					{
						// pair.Value is the position of the column in the DataTable, which can
						// differ from the table column identifier in pair.Key.
						object value = row.ItemArray[pair.Value];
						runConditions.And(new WhereCondition(column, value));
						possibleConflictConditions.And(new WhereCondition(column, value));
					}
				}

				// Anything but exactly one updated row is treated as a conflict, usually because a
				// row with the same key already carries newValue.
				if (Update(cols.ToArray(), runConditions) != 1)
				{
					// Only when no row with newValue and the same key exists is the change a real
					// failure; rows already moved stay moved.
					if (Count(possibleConflictConditions, 1) == 0)
					{
						reason = Res.RS.COULD_NOT_MODIFY_TYPE_CODE(
								this.GetName(NameStyleEnum.Qualified),
								String.Join("|", row.ItemArray));
						return false;
					}
					else
					{
						// Even though the full qualified string didn't work, the record exists with the new instance,
						// so just delete the old one.
						Delete(runConditions);
					}
				}
			}

			// Null, not empty, signals success to callers that read reason.
			reason = null;
			return true;
		}

		#endregion Public methods

		#region Public properties

		/// <summary>
		/// Gets or sets the value of the 'instance' column for this instance.
		/// </summary>
		public int Instance
		{
			get
			{
				return _instance;
			}
			set
			{
				_instance = value;
			}
		}

		#endregion Public properties

		#region Public methods

		/// <inheritdoc cref="IInstanceTable.CopyInstance"/>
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

		#endregion Public methods

		#endregion IInstanceTable relationship
	}
	#endregion InstanceTable
}
