/*
 * Profile table base that keeps its CoreTables manager, passes the manager's Instance and
 * ProfileCode to ProfileTable (0 and null when there is no manager), and exposes the manager as
 * Manager.
 */
using System;

using Core.Db.Database;
using Core.Sys.NoRes;

namespace Core.Db.Tables
  {
  /// <summary>
  /// ProfileTable that knows the CoreTables manager it belongs to.
  /// </summary>
  [Serializable]
  public abstract class CoreProfileTable : ProfileTable
    {
    protected CoreTables _coreTables;


    protected CoreProfileTable ( [NotNull] TableLayout layout,
                                 [CanBeNull] Database.Database database,
                                 [CanBeNull] string tableOwner,
                                 [CanBeNull] CoreTables coreTables )
      : base ( layout,
               database,
               tableOwner,
               coreTables == null ? 0 : coreTables.Instance,
               coreTables == null ? null : coreTables.ProfileCode )
      {
      _coreTables = coreTables;
      }


    protected CoreProfileTable ( [NotNull] CoreProfileTable peer )
      : base ( peer )
      {
      _coreTables = peer._coreTables;
      }


    /// <summary>
    /// Write-only and internal: code in this assembly can attach another manager, which is then
    /// read back only through Manager.
    /// </summary>
    [CanBeNull]
    internal CoreTables CoreTables
      {
      set { _coreTables = value; }
      }


    [CanBeNull]
    public override TableManager Manager
      {
      get { return _coreTables; }
      }
    }
  }
