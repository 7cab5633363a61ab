/*
 * Builds on InstanceTable so that one instance column serves two roles. Rows stored under
 * BaseInstance act as defaults, and rows stored under Instance override them. GetFilterConditions
 * hands off to GetWhereConditions, which strips the instance level from the inherited filter and
 * then adds one of three conditions chosen by InstanceFilterStyle. GetValueForColumnNotInDataSet
 * supplies the matching instance value for that column. ChangeBaseInstance reuses ChangeInstance,
 * since both act on the same column.
 */
using System;
using System.Collections.Generic;
using Core.Interface.IDatabase;
using Core.Sys.NoRes;

namespace Core.Db.Database {
  [Serializable]
  public abstract class BaseInstanceWithOverrideTable : InstanceTable, IBaseInstanceDbTable {
    protected BaseInstanceWithOverrideTable([NotNull] BaseInstanceWithOverrideTable peer) : base(peer) {
      // With a null peer, BaseInstance keeps its default of 0.
      if (peer == null) {
        return;
      }

      BaseInstance = peer.BaseInstance;
    }

    protected BaseInstanceWithOverrideTable([NotNull] TableLayout layout, [CanBeNull] Database database,
      [CanBeNull] string owner, int baseInstance,
      int instance) : base(layout, database, owner, instance) {
      BaseInstance = baseInstance;
    }

    /// <summary>
    /// Same column as InstanceColumn. The base and override values differ only in what is compared
    /// against it.
    /// </summary>
    public int BaseInstanceColumn => InstanceColumn;

    public int BaseInstance { get; set; }

    /// <summary>
    /// Defaults to the override style. Changing it affects every later filter and the fallback
    /// values for missing columns.
    /// </summary>
    public InstanceFilterStyleEnum InstanceFilterStyle { get; set; } = InstanceFilterStyleEnum.BaseInstanceWithOverride;

    #region ISqlTable Implementation

    [NotNull]
    public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel) {
      return GetWhereConditions(InstanceFilterStyle, filterLevel);
    }

    [NotNull]
    protected WhereConditions GetWhereConditions(InstanceFilterStyleEnum instanceFilterStyle) {
      // Uses the table's current FilterLevel rather than a level passed in by the caller.
      return GetWhereConditions(instanceFilterStyle, FilterLevel);
    }

    [NotNull]
    private WhereConditions GetWhereConditions(InstanceFilterStyleEnum instanceFilterStyle, FilterLevelEnum filterLevel) {
      // The instance bit is cleared so the base class does not add its own instance equality,
      // which would clash with the conditions built below.
      var word = base.GetFilterConditions(filterLevel & ~FilterLevelEnum.Instance);

      if (FilterIncludesInstance(filterLevel)) {
        switch (instanceFilterStyle) {
          case InstanceFilterStyleEnum.BaseInstanceOnly: {
              var col = new WhereConditions(new WhereCondition(BaseInstanceColumn, BaseInstance));
              word.And(col);
            }
            break;

          case InstanceFilterStyleEnum.BaseInstanceWithOverride: {
              // When Instance equals BaseInstance there is nothing to override, so a plain
              // equality is enough.
              if (Instance == BaseInstance) {
                var col2 = new WhereConditions(new WhereCondition(BaseInstanceColumn, BaseInstance));
                word.And(col2);
              } else {
                // Collects the primary index columns other than the instance column. Together they
                // identify a logical row regardless of instance.
                var remainingColumns = new List<int>();

                foreach (var column in Layout.PrimaryIndexColumns()) {
                  if (column != InstanceColumn) {
                    remainingColumns.Add(column);
                  }
                }

                var remainingColumnsArray = remainingColumns.ToArray();
                var subConditions = new WhereConditions(new WhereCondition(InstanceColumn, Instance));
                var col3 = new WhereConditions(new WhereCondition(BaseInstanceColumn, BaseInstance));
                // Matches base-instance rows for which no row under Instance has the same
                // remaining key values. The result is: instance column = Instance, OR (column =
                // BaseInstance AND no override exists). Example: with BaseInstance 1 and Instance
                // 5, a key stored under both is returned only from 5, while a key stored only
                // under 1 is returned from 1.
                col3.And(new WhereCondition(WhereCondition.CompareTypeEnum.NotExistsSubquery, this, subConditions,
                  remainingColumnsArray, remainingColumnsArray));
                var col4 = new WhereConditions(new WhereCondition(InstanceColumn, Instance));
                col4.Or(col3);
                word.And(col4);
              }
            }
            break;

          case InstanceFilterStyleEnum.InstanceOnly: {
              var column5 = new WhereConditions(new WhereCondition(InstanceColumn, Instance));
              word.And(column5);
            }
            break;
        }
      }

      return word;
    }

    protected override object GetValueForColumnNotInDataSet(int column) {
      // For the two base styles, the base-instance column gets BaseInstance when filtering
      // includes the instance, and DBNull otherwise.
      switch (InstanceFilterStyle) {
        case InstanceFilterStyleEnum.BaseInstanceOnly:
        case InstanceFilterStyleEnum.BaseInstanceWithOverride: {
            if (column == BaseInstanceColumn) {
              if (FilterIncludesInstance(FilterLevel)) {
                return BaseInstance;
              }

              return DBNull.Value;
            }
          }
          break;

        case InstanceFilterStyleEnum.InstanceOnly: {
            if (column == InstanceColumn) {
              if (FilterIncludesInstance(FilterLevel)) {
                // Returns 0 instead of Instance when FilterOnXidNotInstance is true.
                return FilterOnXidNotInstance() ? 0 : Instance;
              }

              return DBNull.Value;
            }
          }
          break;
      }

      // Other columns, and styles that do not match this column, fall through to InstanceTable.
      return base.GetValueForColumnNotInDataSet(column);
    }

    public virtual bool ChangeBaseInstance(int oldValue, int newValue, out string reason) {
      // BaseInstanceColumn is InstanceColumn, so moving base-instance rows is the same operation
      // as moving instance rows.
      return ChangeInstance(oldValue, newValue, out reason);
    }

    #endregion ISqlTable Implementation
  }
}
