using Core.Db.Database;
using Core.Interface.ITables;
using Core.Sys;
using System;

namespace Core.Db.Tables {
  /////////////////////////////////////////////////////////////////////////////

  /// <summary>Partially Abstract class that specializes InstanceTable with options
  /// for CoreTables</summary>
  [UsedImplicitly]
  [Serializable]
  public abstract class CoreInstanceTable : InstanceTable, ICoreInstanceTable {
    #region implementation
    #region data

    /// <summary>The CoreTables object references by this instance if any</summary>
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
    protected CoreInstanceTable([NotNull] TableLayout layout, [CanBeNull] Database.Database database, [CanBeNull] string tableOwner
    , [CanBeNull] CoreTables coreTables) : base(layout, database, tableOwner, coreTables, coreTables==null ? 0 : coreTables.Instance) {
      // With no core tables the base instance is 0, and the reference stays null.
      _coreTables = coreTables;
    }

    /// <summary>Construct object as peer to given one</summary>
    /// <param name="table">Peer</param>
    /// <remarks>NOTE: the _coreTables object reference is passed from peer</remarks>
    protected CoreInstanceTable([NotNull] CoreInstanceTable table) : base(table) { _coreTables = table._coreTables; }

    #endregion
    #endregion
    #region properties

    /// <summary>The CoreTables object referenced by this instance</summary>
    [CanBeNull]
    public ICoreTables ICoreTables => _coreTables;

    /// <summary>The CoreTables object referenced by this instance</summary>
    [CanBeNull]
    public new CoreTables CoreTables {
      // The new property hides the inherited CoreTables member; code holding the base type reaches
      // the base member instead.
      get => _coreTables;
      internal set {
        // Manager is set together with the typed reference so the two never diverge.
        _coreTables = value;
        Manager = value;
      } 
    }

    #endregion
  }

  /////////////////////////////////////////////////////////////////////////////
}
