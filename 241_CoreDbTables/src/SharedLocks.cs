/*
 * Lock table named shared_locks, built on the LocksBase layout and owned by a SharedTables
 * manager. All SharedLocks objects share one static lock-entry dictionary and a six-minute maximum
 * lock time, so locks recorded through one object are seen by every other in the process.
 * UpdateLayout applies the layout steps for versions 2 and 5 only.
 */
namespace Core.Db.Tables
{
  using Core.Db.Database;
  using Core.Interface.IDatabase;
  using Core.Interface.ITables;
  using Core.Sys;
  using Core.Sys.NoRes;
  using System;
  using System.Collections.Concurrent;
  using System.Collections.Generic;

  [Serializable]
  public class SharedLocks : LocksBase, ISharedLocks
  {
    /// <summary>
    /// Cached after the first call, so every instance uses the same layout object.
    /// </summary>
    [NotNull]
    public static TableLayout GetLayout()
    {
      if (_layout == null)
      {
        _layout = LocksBase.GetLayout("shared_locks");
      }
      return _layout;
    }

    public SharedLocks([CanBeNull] Database database, [CanBeNull] string tableOwner, [NotNull] SharedTables sharedTables) : base(GetLayout(), database, tableOwner, sharedTables.Instance)
    {
      this._sharedTables = sharedTables;
    }

    public SharedLocks([NotNull] SharedLocks table) : base(table)
    {
      this._sharedTables = table._sharedTables;
    }

    public override ITable ConstructCopy()
    {
      return new SharedLocks(this);
    }

    [CanBeNull]
    internal SharedTables SharedTables
    {
      set
      {
        this._sharedTables = value;
      }
    }

    [CanBeNull]
    public override TableManager Manager
    {
      get
      {
        return this._sharedTables;
      }
    }

    public override ConcurrentDictionary<string, LockEntry> LockEntries
    {
      get
      {
        return _lockEntries;
      }
    }

    public override TimeSpan MaxLockTime
    {
      get
      {
        return _maxLockTime;
      }
    }

    /// <summary>
    /// Version 2 adds an index and version 5 adds a duration column, and any failure returns false
    /// with its reason. Other versions succeed without changes.
    /// </summary>
    [CanBeNull]
    public override bool UpdateLayout(int layoutVersion, bool updateLayout, [CanBeNull] List<string> descriptionsOnly, out string reason)
    {
      reason = null;
      switch (layoutVersion)
      {
        case 2:
        {
          if (!this.AddIndex4(updateLayout, descriptionsOnly, out reason))
          {
            return false;
          }
          break;
        }
        case 5:
        {
          if (!this.AddDurationColumn(updateLayout, descriptionsOnly, out reason))
          {
            return false;
          }
          break;
        }
      }
      return true;
    }

    protected SharedTables _sharedTables;
    private static TableLayout _layout;
    /// <summary>
    /// Static, so lock entries are shared across every SharedLocks instance rather than held per
    /// table.
    /// </summary>
    private static readonly ConcurrentDictionary<string, LockEntry> _lockEntries = new ConcurrentDictionary<string, LockEntry>();
    /// <summary>
    /// Zero days, zero hours, six minutes.
    /// </summary>
    private static TimeSpan _maxLockTime = new TimeSpan(0, 0, 6, 0, 0);
  }
}
