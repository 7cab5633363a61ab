/*
 * Base class for tables that belong to a SharedTables manager but are not instance-scoped. It
 * stores the manager and exposes it as Manager. The setter lets the manager be replaced after
 * construction, and the copy constructor keeps the same reference.
 */
namespace Core.Db.Tables
{
  using Core.Db.Database;
  using Core.Sys.NoRes;
  using System;

  [Serializable]
  public abstract class SharedTable : Table
  {
    protected SharedTable([NotNull] TableLayout layout, [CanBeNull] Database database, [CanBeNull] string tableOwner, [NotNull] SharedTables sharedTables) : base(layout, database, tableOwner)
    {
      this._sharedTables = sharedTables;
    }

    protected SharedTable([NotNull] SharedTable table) : base(table)
    {
      this._sharedTables = table._sharedTables;
    }

    [CanBeNull]
    internal SharedTables SharedTables
    {
      set
      {
        this._sharedTables = value;
      }
    }

    [CanBeNull]
    public override TableManager Manager
    {
      get
      {
        return this._sharedTables;
      }
    }

    /// <summary>
    /// May be null after the internal setter runs, in which case Manager returns null.
    /// </summary>
    protected SharedTables _sharedTables;
  }
}
