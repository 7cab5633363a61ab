/*
 * BaseInstanceTable variant that stores its CoreTables manager and passes the manager's
 * BaseInstance, not its Instance, to the base, or 0 when there is no manager.
 */
using System;

using Core.Db.Database;
using Core.Sys.NoRes;

namespace Core.Db.Tables
  {
  /// <summary>
  /// BaseInstanceTable that knows the CoreTables manager it belongs to.
  /// </summary>
  [Serializable]
  public abstract class DalmeNixInstanceTable : BaseInstanceTable
    {
    protected CoreTables _coreTables;


    protected DalmeNixInstanceTable ( [NotNull] TableLayout layout,
                                      [CanBeNull] Database.Database database,
                                      [CanBeNull] string tableOwner,
                                      [CanBeNull] CoreTables coreTables )
      : base ( layout,
               database,
               tableOwner,
               coreTables == null ? 0 : coreTables.BaseInstance )
      {
      _coreTables = coreTables;
      }


    protected DalmeNixInstanceTable ( [NotNull] DalmeNixInstanceTable peer )
      : base ( peer )
      {
      // Copies share the same manager.
      _coreTables = peer._coreTables;
      }


    [CanBeNull]
    public CoreTables CoreTables
      {
      get { return _coreTables; }
      // The internal setter lets code in this assembly move the table to another manager.
      internal set { _coreTables = value; }
      }


    [CanBeNull]
    public override TableManager Manager
      {
      get { return _coreTables; }
      }
    }
  }
