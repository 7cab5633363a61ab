using System;
using Core.Sys;
using Core.Db.Database;
using Core.Interface.ITables;
using Core.Interface.IDatabase;

//Sets up an instance table which clones changes made to the regular instance table, except
//that it ignores any BaseInstanceTable flag (clones the BaseInstanceTable instead of the user instances).

namespace Core.Db.Tables {
  [Serializable]
  public abstract class DalmeNixInstanceTable : BaseInstanceTable, IDalmeNixInstanceTable {
    protected CoreTables _coreTables;
    
    protected DalmeNixInstanceTable([NotNull]  TableLayout layout, [CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
      : base(layout, database, tableOwner, coreTables, coreTables == null ? 0 : coreTables.BaseInstance) {
      _coreTables = coreTables;
    }
    protected DalmeNixInstanceTable([NotNull] DalmeNixInstanceTable peer)
     : base(peer) => _coreTables = peer._coreTables;

    [CanBeNull] public ICoreTables ICoreTables => _coreTables;
    [CanBeNull] public CoreTables CoreTables {
      get => _coreTables;
      // Also rebinds the base Manager so both references stay in step.
      internal set {
        _coreTables = value;
        Manager = value;
      }
    }
  }
}
