/*
 * BaseInstanceWithOverrideTable variant that stores its CoreTables manager and passes both the
 * manager's BaseInstance and its Instance to the base, each falling back to 0 without a manager.
 * The manager is then exposed as Manager.
 */
using System;

using Core.Db.Database;
using Core.Sys.NoRes;

namespace Core.Db.Tables
  {
  /// <summary>
  /// BaseInstanceWithOverrideTable that knows the CoreTables manager it belongs to.
  /// </summary>
  [Serializable]
  public abstract class DalmeNixInstanceWithOverrideTable : BaseInstanceWithOverrideTable
    {
    protected CoreTables _coreTables;


    /// <summary>
    /// Argument order is BaseInstance, then Instance; swapping them would give the base the wrong
    /// numbers.
    /// </summary>
    protected DalmeNixInstanceWithOverrideTable ( [NotNull] TableLayout layout,
                                                  [CanBeNull] Database.Database database,
                                                  [CanBeNull] string tableOwner,
                                                  [CanBeNull] CoreTables coreTables )
      : base ( layout,
               database,
               tableOwner,
               coreTables == null ? 0 : coreTables.BaseInstance,
               coreTables == null ? 0 : coreTables.Instance )
      {
      _coreTables = coreTables;
      }


    protected DalmeNixInstanceWithOverrideTable ( [NotNull] DalmeNixInstanceWithOverrideTable table )
      : base ( table )
      {
      // The copy shares the source table's manager.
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
