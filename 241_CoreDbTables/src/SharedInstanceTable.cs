/*
 * Base class for instance-scoped tables owned by a SharedTables manager. It passes the manager's
 * Instance to InstanceTable and reports the manager as Manager. The copy constructor keeps the
 * same manager reference.
 */
namespace Core.Db.Tables
{
  using Core.Db.Database;
  using Core.Sys.NoRes;
  using System;

  [Serializable]
  public abstract class SharedInstanceTable : InstanceTable
  {
    /// <summary>
    /// sharedTables is dereferenced for Instance, so it must not be null here, although the
    /// property may later be set to null.
    /// </summary>
    protected SharedInstanceTable([NotNull] TableLayout layout, [CanBeNull] Database database, [CanBeNull] string tableOwner, [NotNull] SharedTables sharedTables) : base(layout, database, tableOwner, sharedTables.Instance)
    {
      this._sharedTables = sharedTables;
    }

    protected SharedInstanceTable([NotNull] SharedInstanceTable table) : base(table)
    {
      this._sharedTables = table._sharedTables;
    }

    [CanBeNull]
    public SharedTables SharedTables
    {
      get
      {
        return this._sharedTables;
      }
      internal set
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

    protected SharedTables _sharedTables;
  }
}
