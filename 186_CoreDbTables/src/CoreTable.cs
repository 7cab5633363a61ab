using Core.Db.Database;
using Core.Interface.ITables;
using Core.Sys;
using System;

namespace Core.Db.Tables {
  /////////////////////////////////////////////////////////////////////////////

  /// <summary>Partially Abstract class that specializes Table with options for
  /// CoreTables</summary>
  [UsedImplicitly]
  [Serializable]
  public abstract class CoreTable : Table, ICoreTable {
    #region implementation
    #region data

    /// <summary>The CoreTables object referenced by this instance if any</summary>
    [UsedImplicitly]
    [CanBeNull]
    protected CoreTables _coreTables;

    #endregion
    #region constructors

    /// <summary>Store args in corresponding data members</summary>
    /// <param name="layout">Layout of this</param>
    /// <param name="database">Database context</param>
    /// <param name="tableOwner">Sql table owner of this table</param>
    /// <param name="coreTables">Referenced core tables object</param>
    protected CoreTable([NotNull] TableLayout layout, [CanBeNull] Database.Database database, [CanBeNull] string tableOwner
    , [CanBeNull] CoreTables coreTables) : base(layout, database, tableOwner, coreTables) {
      // The same object is passed to the base as manager and kept here typed, so both references
      // start out equal.
      _coreTables = coreTables;
    }

    /// <summary>Construct object as peer to given one</summary>
    /// <param name="table">Peer</param>
    /// <remarks>The _coreTables object reference is passed from peer</remarks>
    protected CoreTable([NotNull] CoreTable table) : base(table) { _coreTables = table._coreTables; }

    #endregion
    #endregion
    #region properties
    
    /// <summary>The CoreTables object referenced by this instance</summary>
    [CanBeNull]
    public CoreTables CoreTables { 
      get => _coreTables; 
      // The setter keeps the base Manager and the typed reference in step; assigning only one
      // would let them point at different objects.
      internal set { 
        _coreTables = value; 
        Manager = value;
      } 
    }

    #endregion
  }

  /////////////////////////////////////////////////////////////////////////////
}
