/*
 * Plain table base that stores the CoreTables manager it belongs to and returns it as Manager;
 * unlike the instance variants, it passes no instance number to Table.
 */
using System;

using Core.Db.Database;
using Core.Sys.NoRes;

namespace Core.Db.Tables
  {
  /// <summary>
  /// Table that knows the CoreTables manager it belongs to.
  /// </summary>
  [Serializable]
  public abstract class CoreTable : Table
    {
    protected CoreTables _coreTables;


    protected CoreTable ( [NotNull] TableLayout layout,
                          [CanBeNull] Database.Database database,
                          [CanBeNull] string tableOwner,
                          [CanBeNull] CoreTables coreTables )
      : base ( layout,
               database,
               tableOwner )
      {
      _coreTables = coreTables;
      }


    protected CoreTable ( [NotNull] CoreTable table )
      : base ( table )
      {
      // The copy keeps the same manager reference.
      _coreTables = table._coreTables;
      }


    [CanBeNull]
    public CoreTables CoreTables
      {
      get { return _coreTables; }
      internal set { _coreTables = value; }
      }


    [CanBeNull]
    public override TableManager Manager
      {
      get { return _coreTables; }
      }
    }
  }
