/*
 * Holds the table of shared locks and the static provider of the lock process ID.
 * GlobalSharedLockTableProcessID keeps the provider in a static field, except in online-server
 * builds, where it is read from XwCache under "XWC28". If that cache has no entry, a new provider
 * is created but not stored. SharedLocks uses the "shared_locks" layout with LocksBase. Every
 * instance shares one static process ID, lock-entry list and maximum lock time, and the class can
 * also list which products and machines a user is logged into.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Core.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Db.Tables
{
  public class GlobalSharedLockTableProcessID
  {
    private static ILocksTableProcessID _locksTableProcessID;
    private static readonly object _syncRoot = new object();
    public static ILocksTableProcessID Current
    {
      get
      {
        if (BuildType.Online != BuildOnlineEnum.OnlineServer)
        {
          if (_locksTableProcessID == null)
            _locksTableProcessID = new LocksTableProcessID();
          return _locksTableProcessID;
        }
        lock (_syncRoot)
        {
          // The fallback object is not put into the cache, so each read with no cached entry
          // creates a new provider.
          var locksTableProcessID = (ILocksTableProcessID)(XwCache.Get("XWC28") ?? new LocksTableProcessID());
          return locksTableProcessID;
        }
      }
      set
      {
        if (BuildType.Online != BuildOnlineEnum.OnlineServer)
          _locksTableProcessID = value;
        else
          XwCache.Insert("XWC28", value);
      }
    }
  }

  [Serializable]
  public class SharedLocks : LocksBase, ISharedLocks
  {
    protected SharedTables _sharedTables;

    #region Layout
    private static TableLayout _layout;

    [NotNull] public static TableLayout GetLayout()
    {
      if (_layout == null)
        _layout = GetLayout("shared_locks");
      return _layout;
    }
    #endregion
    #region Construction
    public SharedLocks([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [NotNull] SharedTables sharedTables)
      : base(GetLayout(), database, tableOwner, sharedTables, sharedTables.Instance)
    {
      _sharedTables = sharedTables;
    }

    public SharedLocks([NotNull] SharedLocks table) : base(table)
    {
      _sharedTables = table._sharedTables;
    }

    public override ITable ConstructCopy()
    {
      return new SharedLocks(this);
    }

    [CanBeNull] public ISharedTables ISharedTables
    {
      get { return _sharedTables; }
    }

    [CanBeNull] public SharedTables SharedTables
    {
      get { return _sharedTables; }
      internal set
      {
        _sharedTables = value;
      }
    }

    // The manager is the SharedTables object (Core.Db.Database's Table asks for it).
    [CanBeNull] public override TableManager Manager => _sharedTables;
    #endregion
    /// <summary>
    /// Read once, when the type is initialized; setting Current later does not change this value.
    /// </summary>
    private static readonly string _processID = GlobalSharedLockTableProcessID.Current.GetCurrentProcess();
    /// <summary>
    /// Static, so every SharedLocks object and copy in the process records its entries in this one
    /// list, which HasOrphanedLocks inspects.
    /// </summary>
    private static readonly List<LockEntry> _lockEntries = new List<LockEntry>();
    /// <summary>
    /// Defaults to six minutes; the MaxLockTime setter changes it for every instance.
    /// </summary>
    private static TimeSpan _maxLockTime = new TimeSpan(0, 6, 0);
    #region Overridable Properties
    public override string ProcessID { get { return _processID; } }
    public override List<LockEntry> LockEntries { get { return _lockEntries; } }
    public override TimeSpan MaxLockTime { get { return _maxLockTime; } set { _maxLockTime = value; } }
    #endregion
    public bool GetProductsAndMachinesUserLoggedInto(string user, out List<SharedLocksSelectionItem> items)
    {
      DataRowCollection rows;
      if (!GetProductsAndMachinesUserLoggedInto(user, out rows))
      {
        items = null;
        return false;
      }
      items = new List<SharedLocksSelectionItem>(rows.Count);
      foreach (DataRow row in rows)
      {
        SharedLocksSelectionItem item = new SharedLocksSelectionItem
                                        {
                                          Application = Convert.ToInt32(row[0]),
                                          Computer = row[1] as string
                                        };
        items.Add(item);
      }
      return true;
    }
    public bool GetProductsAndMachinesUserLoggedInto(string user, out DataRowCollection rows)
    {
      var columns = new[] { 7, 9 }; // prod[ID]=7 mach[SUBID]=9 lock[TYPE]=2 lock[SID]=3 lock[USERID]=5
      // Limits rows to this instance, fixed type and SID values, and the given user; distinct rows
      // list each product and machine pair once.
      var whereConditions = new WhereConditions(new WhereCondition(0, Instance));
      whereConditions.And(new WhereCondition(2, "STE"));
      whereConditions.And(new WhereCondition(3, "USE"));
      whereConditions.And(new WhereCondition(5, user));
      return GetDataRowsDistinct(columns, whereConditions, null, out rows);
    }

    public static bool HasOrphanedLocks(out string reason)
    {
      return HasOrphanedLocks(_lockEntries, out reason);
    }
  }
}
