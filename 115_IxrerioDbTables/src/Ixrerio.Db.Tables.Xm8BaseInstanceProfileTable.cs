using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using Core.Sys;
using Ixrerio.Interface.ITables;
using System;


namespace Ixrerio.Db.Tables {

/// <summary>
/// Base class for any table that stores a value for instance properties 
/// on a per-user basis.
/// </summary>
[Serializable]
public abstract class Xm8BaseInstanceProfileTable : BaseInstanceProfileTable, IXm8Table, ITable {
  
  protected Xm8Tables _xm8Tables;

  /*------------------------------------------------------------------------------------------------------------------------
   * CONSTRUCTORS
   *----------------------------------------------------------------------------------------------------------------------*/
  
  protected Xm8BaseInstanceProfileTable([NotNull] TableLayout layout, 
      [CanBeNull] Database database, [CanBeNull] string tableOwner, 
      [CanBeNull] Xm8Tables xm8Tables)
      : base(layout, database, tableOwner, xm8Tables == null ? null : xm8Tables.CoreTables) {
    // A null collection is allowed; the base then also receives null core tables.
    _xm8Tables = xm8Tables;
  }
  
  protected Xm8BaseInstanceProfileTable([NotNull] Xm8BaseInstanceProfileTable peer)
      : base(peer as BaseInstanceProfileTable) {
    // The copy shares the peer's collection rather than holding its own.
    _xm8Tables = peer._xm8Tables;
  }

  /*------------------------------------------------------------------------------------------------------------------------
   * PROPERTIES: ALL LOCAL TO THIS CLASS ... NOT IMPLEMENTED BY THE INTERFACE
   *----------------------------------------------------------------------------------------------------------------------*/
  [CanBeNull] public Xm8Tables Xm8Tables {
    get {
      return _xm8Tables;
    }
    internal set {
      // The base's core tables follow the new collection so both stay in step; Manager
      // reports the collection as well.
      if(value != null) _coreTables = value.CoreTables;
      _xm8Tables = value;
    }
  }

  /// <summary>
  /// The collection; until one is set, the core tables the table was made with.
  /// </summary>
  [CanBeNull] public override TableManager Manager {
    get { return _xm8Tables != null ? (TableManager)_xm8Tables : base.Manager; }
  }
}

}
