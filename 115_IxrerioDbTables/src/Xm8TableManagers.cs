using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;


namespace Ixrerio.Db.Tables
{
  /// <summary>
  /// Pairs the core tables with the Ixrerio tables. Ixrerio is found by type among the managers.
  /// </summary>
  public class Xm8TableManagers : TableManagerCollection
  {
    private Xm8Tables _xm8Tables;

    public Xm8TableManagers(CoreTables core)
      : base(new TableManager[] { core, new Xm8Tables(core) })
    {
      AssignLocalCopies();
    }

    public Xm8TableManagers(Xm8Tables ixrerio)
      : base(new TableManager[] { ixrerio.CoreTables, ixrerio })
    {
      AssignLocalCopies();
    }

    public Xm8TableManagers(Xm8TableManagers xm8tms)
      : base(xm8tms)
    {
      AssignLocalCopies();
    }

    public CoreTables Core
    {
      // This throws if no Xm8Tables manager was found.
      get { return _xm8Tables.CoreTables; }
    }

    public Xm8Tables Ixrerio
    {
      get { return _xm8Tables; }
    }


    //  --------  misc  --------
    private void AssignLocalCopies()
    {
      //  assign local copies
      foreach (ITableManager tm in TableManagers)
      {
        // Every manager must be a TableManager or the cast throws. If several are Xm8Tables, the
        // last one wins.
        TableManager tmx = (TableManager)tm;
        if (tmx is Xm8Tables)
          _xm8Tables = (Xm8Tables)tmx;
      }
    }
  }
}
