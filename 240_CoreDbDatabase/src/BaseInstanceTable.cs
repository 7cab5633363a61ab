/*
 * Adds a base-instance number to a Table so that filtered queries, moved rows and data-set schemas
 * carry it. The value is copied from a peer or given at construction. It is joined with Identity
 * in IdentityKey, and GetFilterConditions adds it as an equality condition when the filter level
 * includes the instance. ChangeBaseInstance moves rows from one base instance to another, one row
 * at a time. UpdateDataSetVersion adds a base_instance column, defaulting to the current value, to
 * data sets that lack it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys.NoRes;

namespace Core.Db.Database {
  [Serializable]
  public abstract class BaseInstanceTable : Table, IBaseInstanceDbTable {
    /// <summary>
    /// Set only by the constructors or through BaseInstance. It is read by the filter, by
    /// IdentityKey and by the data-set default.
    /// </summary>
    int _baseInstance;

    protected BaseInstanceTable([NotNull] BaseInstanceTable peer) : base(peer) {
      _baseInstance = peer._baseInstance;
    }

    protected BaseInstanceTable([NotNull] TableLayout layout, [CanBeNull] Database database, [CanBeNull] string owner,
      int baseInstance) : base(layout, database, owner) {
      _baseInstance = baseInstance;
    }

    /// <summary>
    /// Joined with a pipe so that tables with the same Identity but different base instances get
    /// distinct keys. For example, Identity "T" with base instance 3 gives "T|3".
    /// </summary>
    public string IdentityKey => $"{Identity}|{_baseInstance}";

    /// <summary>
    /// Index of the base-instance column in the layout. Each subclass supplies it for its own
    /// layout.
    /// </summary>
    public abstract int BaseInstanceColumn { get; }

    public int BaseInstance {
      get { return _baseInstance; }
      set { _baseInstance = value; }
    }

    #region ISqlTable Implementation

    [NotNull]
    public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel) {
      var word = base.GetFilterConditions(filterLevel);

      // When the filter level excludes the instance, the base conditions come back unchanged, so
      // the query spans all base instances.
      if (FilterIncludesInstance(filterLevel)) {
        word.And(new WhereCondition(BaseInstanceColumn, _baseInstance));
      }

      return word;
    }

    /// <summary>
    /// The column is added before the indexes are rebuilt, because indexes that refer to it can
    /// only be created once it exists. Each step stops at the first failure and passes its reason
    /// out.
    /// </summary>
    public bool AddBaseInstanceColumn(out string reason) {
      var columns = new[] { BaseInstanceColumn };

      if (!AddNewColumns(columns, out reason)) {
        return false;
      }

      if (!CreateIndexes(Layout.Indexes, true, out reason)) {
        return false;
      }

      return true;
    }

    public virtual bool ChangeBaseInstance(int oldValue, int newValue, out string reason) {
      var conditions = new WhereConditions(new WhereCondition(BaseInstanceColumn, oldValue));
      // Fetches only the primary index columns of rows holding the old value. These are enough to
      // address each row on its own.
      var dataSet = GetDataSet(Layout.PrimaryIndexColumns(), null, conditions, null, false, false, -1, -1, null);

      if (dataSet == null || dataSet.Tables.Count == 0) {
        reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.Display), "<all>");
        return false;
      }

      var dataTable = dataSet.Tables[0];
      // Maps each primary index column of the table to its position in the fetched DataTable, so
      // row values can be read below.
      var mappings = GetTableToDataTablePrimaryIndexMappings(dataTable);

      foreach (DataRow row in dataTable.Rows) {
        /* Filter conditions are like this:

					WHERE BaseInstance = ?
						AND col1 = ?
						AND col2 = ?
						...
						AND colN = ?

					where ?N is a row value
				*/
        var updCond = new WhereConditions(new WhereCondition(BaseInstanceColumn, oldValue));
        var chkCond = new WhereConditions(new WhereCondition(BaseInstanceColumn, newValue));
        var updColValList = new List<ColumnValue>();

        // Builds one update that sets the base-instance column to newValue. It also builds two
        // conditions that agree on every other key column: one matches the old base instance and
        // the other the new one.
        foreach (var mapping in mappings) {
          var column = mapping.Key;

          if (column == BaseInstanceColumn) {
            updColValList.Add(new ColumnValue(column, newValue));
            continue;
          }

          var value = row.ItemArray[mapping.Value];
          updCond.And(new WhereCondition(column, value));
          chkCond.And(new WhereCondition(column, value));
        }

        // Exactly one updated row means this row moved. Any other count means nothing was updated,
        // for example when the target key is already taken.
        if (Update(updColValList.ToArray(), updCond, true) == 1) {
          continue;
        }

        // If a row with the new value and the same key already exists, the old copy is deleted
        // instead, so the existing row wins. Otherwise the loop stops and reports the row's values
        // joined with "|"; rows already moved stay moved.
        if (Count(chkCond, 1) != 0) {
          Delete(updCond);
          continue;
        }

        reason = RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.Display), string.Join("|", row.ItemArray));
        return false;
      }

      reason = null;
      return true;
    }

    #endregion ISqlTable Implementation

    #region ITableXact Implementation

    public override bool UpdateDataSetVersion(DataSet dataSet, out string reason) {
      if (!base.UpdateDataSetVersion(dataSet, out reason)) {
        return false;
      }

      // The column name base_instance is fixed here and does not depend on BaseInstanceColumn. An
      // existing column of that name is left as it is.
      if (!dataSet.Tables[GetName(NameStyleEnum.Database)].Columns.Contains("base_instance")) {
        try {
          // DefaultValue gives rows added later the current BaseInstance. An exception from Add
          // becomes a false return carrying its message.
          var dataColumn = new DataColumn("base_instance", typeof(int)) {
            DefaultValue = BaseInstance
          };
          dataSet.Tables[GetName(NameStyleEnum.Database)].Columns.Add(dataColumn);
        } catch (Exception e) {
          reason = e.Message;
          return false;
        }
      }

      return true;
    }

    #endregion ITableXact Implementation
  }
}
