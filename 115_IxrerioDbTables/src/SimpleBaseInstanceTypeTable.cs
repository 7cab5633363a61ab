/*
 * Extends the base_instance filtering of SimpleBaseInstanceTable with a type filter. The
 * constructor looks up the type column and keeps the full type list passed in; GlobalDataPrevious
 * passes its TYPES.AllTypes. Types, null by default, is handed with the filter to
 * SimpleTypeTable.AddTypesToWhereConditions.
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
  /// <summary>Simple base instance table with type class</summary>
  public class SimpleBaseInstanceTypeTable : SimpleBaseInstanceTable, ISimpleTypeTable
  {
    #region Constructor
    /// <summary>Constructor</summary>
    public SimpleBaseInstanceTypeTable([NotNull] TableLayout layout, [CanBeNull] Core.Db.Database.Database? database, [NotNull] string[] allTypes) : base(layout, database)
    {
      _colType = GetColumnIndex("type");
      _allTypes = allTypes;
      // Types starts null, meaning any type; AllTypes stays fixed to the constructor's array.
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
      var where = base.GetFilterConditions(filterLevel);
      // Receives the conditions already holding the base filter and base_instance check, plus
      // filterLevel, Types and the type column index.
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
