/*
 * Instance table base that also holds the CoreTables manager it belongs to, passes that manager's
 * Instance number to InstanceTable, and exposes the manager as Manager.
 */
using System;

using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys.NoRes;

namespace Core.Db.Tables
  {
  /// <summary>
  /// Expanded InstanceTable that incorporates the concept of CoreTables.
  /// </summary>
  [Serializable]
  public abstract class CoreInstanceTable : InstanceTable
    {
    /// <summary>
    /// Manager reference; copies share it rather than duplicating it.
    /// </summary>
    protected CoreTables _coreTables;


    /// <summary>
    /// Without a manager, the instance number passed to the base is 0.
    /// </summary>
    protected CoreInstanceTable ( [NotNull] TableLayout layout,
                                  [CanBeNull] Database.Database database,
                                  [CanBeNull] string tableOwner,
                                  [CanBeNull] CoreTables coreTables )
      : base ( layout,
               database,
               tableOwner,
               coreTables == null ? 0 : coreTables.Instance )
      {
      _coreTables = coreTables;
      }


    protected CoreInstanceTable ( [NotNull] CoreInstanceTable table )
      : base ( table )
      {
      _coreTables = table._coreTables;
      }


    [CanBeNull]
    public CoreTables CoreTables
      {
      // The setter is internal, so only code in this assembly can attach the table to another
      // manager.
      internal set { _coreTables = value; }
      get { return _coreTables; }
      }


    [CanBeNull]
    public override TableManager Manager
      {
      get { return _coreTables; }
      }
    }
  }
