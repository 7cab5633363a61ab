/*
 * Abstract base for instance tables owned by a SharedTables manager. The constructor takes the
 * instance number from sharedTables.Instance, so sharedTables must not be null there. The
 * SharedTables setter also assigns Manager, so the two references stay the same object; the copy
 * constructor shares the peer's SharedTables.
 */
using System;
using Core.Sys;
using Core.Db.Database;
using Core.Interface.ITables;
using Core.Interface.IDatabase;

// This is an abstract class--- see the derived classes for details.

namespace Core.Db.Tables {
  // ===================================================================================
  // CLASS: (Abstract) SharedInstanceTable
  // ===================================================================================
  [Serializable]
  public abstract class SharedInstanceTable: InstanceTable, ISharedInstanceTable {
    protected SharedTables _sharedTables;
    protected SharedInstanceTable([NotNull] TableLayout layout, [CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [NotNull] SharedTables sharedTables)
     :base(layout, database, tableOwner, sharedTables, sharedTables.Instance) => _sharedTables = sharedTables;

    protected SharedInstanceTable([NotNull] SharedInstanceTable table)
     : base(table) => _sharedTables = table._sharedTables;

    [CanBeNull] public ISharedTables ISharedTables => _sharedTables;
    [CanBeNull] public SharedTables SharedTables {
      get => _sharedTables;
      internal set {
        _sharedTables = value;
        Manager = value;
      }
    }
  }
}
