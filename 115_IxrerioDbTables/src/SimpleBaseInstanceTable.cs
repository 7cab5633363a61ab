/*
 * Adds a base_instance filter on top of SimpleTable. The constructor finds the base_instance
 * column in the layout, and GetFilterConditions appends an equality on it to the base filter.
 * AddBaseInstanceColumn adds that column to an existing table and then recreates each index in the
 * layout.
 */
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
  /// <summary>Simple base instance table class</summary>
  public class SimpleBaseInstanceTable : SimpleTable, ISimpleBaseInstanceTable
  {
    #region Constructor
    /// <summary>Constructor</summary>
    public SimpleBaseInstanceTable([NotNull] TableLayout? layout, [CanBeNull] Core.Db.Database.Database? database) : base(layout, database)
    {
      _colBaseInstance = GetColumnIndex("base_instance");
      // BaseInstance starts at 0, matching the column default "0" in the graphics and global_data
      // layouts; setting it to -1 turns the base_instance condition off.
      BaseInstance = 0;
    }
    #endregion
    #region Public Properties and Methods --------------------------------------------

    /// <summary>Base instance</summary>
    public int BaseInstance { get; set; }

    /// <summary>Get database WhereConditions</summary>
    [NotNull]
    public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
    {
      var where = base.GetFilterConditions(filterLevel);

      // The condition is added only when the filter level includes instance and BaseInstance is
      // not -1; e.g. BaseInstance 0 adds base_instance = 0, while -1 leaves the base filter
      // unchanged.
      if (FilterIncludesInstance(filterLevel) && BaseInstance != -1)
        where.And(new WhereCondition(_colBaseInstance, BaseInstance));

      return where;
    }

    /// <summary>Adds new columns to database table</summary>
    public bool AddBaseInstanceColumn([CanBeNull] out string reason)
    {
      var list = new[]
        {
          _colBaseInstance,
        };

      // Indexes are recreated only after the column exists, since layouts such as graphics put
      // base_instance first in their index; the first failure returns false with reason set.
      if (!AddNewColumns(list, out reason))
        return false;

      // recreate all indexes
      foreach (var index in Layout.Indexes)
        if (!RecreateIndex(index, out reason))
          return false;
      return true;
    }
    #endregion
    #region Private Properties -------------------------------------------------------

    /// <summary>Base instance column index</summary>
    private readonly int _colBaseInstance;

    #endregion
  }
}
