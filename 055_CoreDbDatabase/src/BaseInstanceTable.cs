using System;
using System.Data;
using Core.Data;
using Core.Sys;
using Core.Interface.IDatabase;

namespace Core.Db.Database
{
	#region BaseInstanceTable

	/// <summary>
	/// A table that has a base instance column.
	/// </summary>
	/// <remarks>
	/// For a description of instance column and instance tables, see the overview in the topic <see cref="Instances"/>.
	/// </remarks>
	/// <seealso cref="InstanceTable"/>
	[Serializable]
	abstract public class BaseInstanceTable : Table, IBaseInstanceTable
	{
		/// <summary>
		/// Base instance value this table reads and writes under; also part of IdentityKey.
		/// </summary>
		private int _baseInstance;
		abstract public int BaseInstanceColumn { get;}

		#region ctor/dtor

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseInstanceTable"/> class.
		/// </summary>
		/// <param name="peer"><inheritdoc cref="IPeerObject" path="/summary"/></param>
		protected BaseInstanceTable([NotNull]BaseInstanceTable peer)
			: base(peer)
		{
			_baseInstance = peer._baseInstance;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseInstanceTable"/> class.
		/// </summary>
		/// <param name="layout"><inheritdoc cref="Table.Layout" path="/summary"/></param>
		/// <param name="database"><inheritdoc cref="Table.Database" path="/summary"/></param>
		/// <param name="owner"><inheritdoc cref="Table.Where" path="/summary"/></param>
		/// <param name="tableManager"><inheritdoc cref="Table.TableManager" path="/summary"/></param>
		/// <param name="baseInstance">The base instance identifier.</param>
		protected BaseInstanceTable([NotNull] TableLayout layout, [CanBeNull] Database database, [CanBeNull] string owner, [CanBeNull] TableManager tableManager, int baseInstance)
			: base(layout, database, owner, tableManager)
		{
			_baseInstance = baseInstance;
		}

		#endregion ctor/dtor

		#region Public properties

		/// <summary>
		/// Keyed by base instance, e.g. identity "T" with base instance 2 gives "T|2".
		/// </summary>
		public string IdentityKey { get { return String.Format("{0}|{1}", Identity, _baseInstance); } }

		#endregion Public properties

		#region Overrides of Table

		/// <inheritdoc cref="Table.GetFilterConditions"/>
		[NotNull]
		override public WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
		{
			WhereConditions conditions = base.GetFilterConditions(filterLevel);

			// Only filter levels that include the instance restrict reads to this base instance.
			if (FilterIncludesInstance(filterLevel))
			{
				conditions.And(new WhereCondition(BaseInstanceColumn, _baseInstance));
			}

			return conditions;
		}

		/// <summary>
		/// Determines the value of the 'base_instance' column in a DataSet as a function of the filter level.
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
		/// This routine is only called when the column is not found in the incoming dataset.
		/// </remarks>
		override protected object GetValueForColumnNotInDataSet(int column)
		{
			if (column == BaseInstanceColumn)
			{
				// Outside an instance filter level the column is DBNull rather than this table's
				// base instance.
				return FilterIncludesInstance(FilterLevel) ? (object)BaseInstance : System.DBNull.Value;
			}
			return base.GetValueForColumnNotInDataSet(column);
		}

		/// <inheritdoc cref="Table.DeleteBaseInstanceRecords"/>
		public bool DeleteBaseInstanceRecords(int baseInstance)
		{
			WhereConditions conditions = new(new WhereCondition(BaseInstanceColumn, baseInstance));
			// A negative count from Delete is the only failure; zero deleted rows still counts as
			// success.
			return Delete(conditions) >= 0;
		}

		/// <inheritdoc cref="Table.GetPreWriteFunctionForUpdate"/>
		override public PreWriteDataRow GetPreWriteFunctionForUpdate()
		{
			return new(PreWriteChangeBaseInstance);
		}

		/// <inheritdoc cref="Table.PreWriteChangeBaseInstance"/>
		protected PreWriteResultEnum PreWriteChangeBaseInstance(DataRow row, out string reason)
		{
			reason = "";

			// Stamps rows with this table's base instance only when reads are filtered by it too,
			// so written rows stay visible.
			if (FilterIncludesInstance(FilterLevel))
			{
				SetColumnValue(row, BaseInstanceColumn, BaseInstance);
			}

			return PreWriteResultEnum.Write;
		}
		#endregion Overrides of Table

		#region IBaseInstanceTable relationship

		#region Public methods

		/// <inheritdoc cref="IBaseInstanceTable.AddBaseInstanceColumn"/>
		public bool AddBaseInstanceColumn(out string reason)
		{
			// The column must exist before the indexes are rebuilt, as the indexes may include it.
			if (!AddNewColumns(new int[] { BaseInstanceColumn }, out reason))
			{
				return false;
			}

			// Every index is rebuilt, and the first failure stops the loop with its reason;
			// earlier rebuilds are not undone.
			foreach (Core.Db.Database.Index index in Layout.Indexes)
			{
				if (!RecreateIndex(index, out reason))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// <inheritdoc cref="IBaseInstanceTable.ChangeBaseInstance"/>
		/// </summary>
		/// <remarks>
		/// Reads the entire set of records that have 'oldValue' in the base_instance field.  These records are the complete key,
		/// not just the primary index.  So in the case that there are instance tables with non-single field indexes 
		/// (for example type_code and instance, where base_instance is non-null), the instance must be checked
		/// and updated in the context of the base_instance or other other non-instance reference columns.
		/// <para>
		/// If the qualified update of a record fails and a matching record with 'newValue' already exists in the base_instance column,
		/// the old record is just deleted.  Otherwise the change fails.
		/// </para>
		/// </remarks>
		public bool ChangeBaseInstance(int oldValue, int newValue, out string reason)
		{
			WhereConditions filterConditions = new(new WhereCondition(BaseInstanceColumn, oldValue));
			// Only primary index columns are read, enough to address each record individually.
			DataSet dataSetAll = GetDataSet(Layout.PrimaryIndexColumns(), null, filterConditions, null, false, false, -1, -1, null);

			// A missing result set fails; an empty one means no rows hold oldValue and the method
			// succeeds.
			if (dataSetAll == null || dataSetAll.Tables.Count == 0)
			{
				reason = Res.RS.COULD_NOT_GET_TYPE_CODE(
						GetName(NameStyleEnum.Qualified),
						"<all>");
				return false;
			}

			DataTable dtOld = dataSetAll.Tables[0];
			System.Collections.Generic.Dictionary<int, int> primaryIndexMapping = GetTableToDataTablePrimaryIndexMappings(dtOld);

			// Attempt to adjust each item read.
			// The number of records should be relatively small. 
			foreach (DataRow row in dtOld.Rows)
			{
				WhereConditions possibleConflictConditions = new(new WhereCondition(BaseInstanceColumn, newValue));
				WhereConditions runConditions = new(new WhereCondition(BaseInstanceColumn, oldValue));
				System.Collections.Generic.List<ColumnValue> cols = new();

				foreach (System.Collections.Generic.KeyValuePair<int, int> pair in primaryIndexMapping)
				{
					int column = pair.Key;
					if (column == BaseInstanceColumn)
					{
						cols.Add(new ColumnValue(column, newValue));
					}
					else
					{
						// pair.Value is the DataTable position of the column, not its table
						// identifier.
						object value = row.ItemArray[pair.Value];
						runConditions.And(new WhereCondition(column, value));
						possibleConflictConditions.And(new WhereCondition(column, value));
					}
				}

				// Anything but exactly one updated row is taken as a possible key clash with an
				// existing newValue row.
				if (Update(cols.ToArray(), runConditions) != 1)
				{
					// Fails only if no row with newValue and the same key exists; rows already
					// changed are not rolled back.
					if (Count(possibleConflictConditions, 1) == 0)
					{
						reason = Res.RS.COULD_NOT_MODIFY_TYPE_CODE(
								this.GetName(NameStyleEnum.Qualified),
								String.Join("|", row.ItemArray));
						return false;
					}
					else
					{
						// Even though the full qualified string didn't work, the record exists with the new base_instance, so just delete the old one.
						Delete(runConditions);
					}
				}
			}

			reason = null;
			return true;
		}

		/// <summary>
		/// This method updates the data set version of a table to a newer version.
		/// </summary>
		/// <param name="dataSet">The data set containing the data to be updated.  The updated data will be read from the database and pushed into this data set.</param>
		/// <param name="reason">If the method fails, the string will contain the reason for the failure.</param>
		/// <returns>True if the dataSet was correctly updated, false otherwise.</returns>
		override public bool UpdateDataSetVersion(DataSet dataSet, ref string reason)
		{
			if (!base.UpdateDataSetVersion(dataSet, ref reason))
			{
				return false;
			}

			// Data sets from before the base_instance column get it added, with existing rows
			// defaulting to this table's BaseInstance.
			if (!dataSet.Tables[GetName(NameStyleEnum.DataTable)].Columns.Contains("base_instance"))
			{
				try
				{
					DataColumn colBase_Instance = new("base_instance", typeof(int));
					colBase_Instance.DefaultValue = BaseInstance;
					dataSet.Tables[GetName(NameStyleEnum.DataTable)].Columns.Add(colBase_Instance);
				}
				catch (Exception e)
				{
					// Failures while adding the column are returned as the reason instead of being
					// thrown.
					reason = e.Message;
					return false;
				}
			}

			return true;
		}

		#endregion Public methods

		#region Public properties

		/// <summary>
		/// Gets or sets the value of the 'base_instance' column for this instance.
		/// </summary>
		/// <value>The base instance.</value>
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

		#endregion Public properties

		#endregion IBaseInstanceTable relationship
	}

	#endregion BaseInstanceTable
}
