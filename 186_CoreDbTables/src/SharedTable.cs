using System;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Db.Tables
{
  /// <summary>
  /// Abstract base class for the Shared tables collection.
  /// These are logged or kept in the Shared database.
  /// They are typically instance-aware and performance timed.
  /// </summary>
  [Serializable]
  public abstract class SharedTable : Table, ISharedTable
  {
    /// <summary>
    /// Set by both constructors. The SharedTables setter also updates Manager so the two stay in
    /// step.
    /// </summary>
    protected SharedTables _sharedTables;

    #region Construction
    /// <summary>
    /// Generic constructor for an empty data container object.
    /// Object can then be initialized from here or from an instance being copied.
    /// </summary>
    /// <param name="layout">Physical layout of the table and how it appears in the DB.</param>
    /// <param name="database">The host database object</param>
    /// <param name="tableOwner">To override default database owner for the table's user. May be null.</param>
    /// <param name="sharedTables">Managed collection of shared tables which the table may access.</param>
    protected SharedTable([NotNull] TableLayout layout, [CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [NotNull] SharedTables sharedTables)
      : base(layout, database, tableOwner, sharedTables)
    {
      _sharedTables = sharedTables;
    }

    protected SharedTable([NotNull] SharedTable table)
      : base(table)
    {
      _sharedTables = table._sharedTables;
    }
    #endregion

    [CanBeNull]
    public SharedTables SharedTables
    {
      get { return _sharedTables; }
      internal set
      {
        // Manager is reassigned together with the field so the base Table and this class point at
        // the same collection.
        _sharedTables = value;
        Manager = value;
      }
    }
  }
}
