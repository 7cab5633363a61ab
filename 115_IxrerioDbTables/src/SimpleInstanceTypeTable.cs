/*
 * Mirrors SimpleBaseInstanceTypeTable, but builds on SimpleInstanceTable instead of
 * SimpleBaseInstanceTable. It records the type column index and the full type list. Its
 * GetFilterConditions passes the inherited filter, the filter level and the optional Types list to
 * SimpleTypeTable.AddTypesToWhereConditions. InstanceDataPrevious uses it with its TYPES.AllTypes.
 */
using System;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
  /// <summary>Simple instance table with type class</summary>
  public class SimpleInstanceTypeTable : SimpleInstanceTable, ISimpleTypeTable
  {
    #region Constructor
    /// <summary>Constructor</summary>
    public SimpleInstanceTypeTable([NotNull] TableLayout layout, [CanBeNull] Core.Db.Database.Database? database, [NotNull] string[] allTypes) : base(layout, database)
    {
      // Relies on the layout having a column named type; InstanceDataPrevious defines it at
      // position 1.
      _colType = GetColumnIndex("type");
      _allTypes = allTypes;
      Types = null;
    }
    #endregion
    #region Public Properties and Methods --------------------------------------------

    /// <summary>Allowed types or null for any type</summary>
    [CanBeNull]
    public string[]? Types { get; set; }

    /// <summary>All the allowed types</summary>
    [NotNull]
    public string[] AllTypes => _allTypes;

    /// <summary>Get database WhereConditions</summary>
    [NotNull]
    public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
    {
      // Starting from the SimpleInstanceTable filter keeps its conditions; with Types null, null
      // is passed on, which the Types comment defines as any type.
      var where = base.GetFilterConditions(filterLevel);
      SimpleTypeTable.AddTypesToWhereConditions(filterLevel, Types, _colType, where);
      return where;
    }
    #endregion

    #region Private Data -------------------------------------------------------------

    /// <summary>Type column index</summary>
    private readonly int _colType;

    /// <summary>All the allowed types</summary>
    [NotNull]
    private readonly string[] _allTypes;

    #endregion
  }
}
