namespace Ixrerio.Interface.ITables
{
  using System;
  using System.Collections.Generic;
  using Core.Sys;

  /// <summary>
  /// Process-wide registry of Xm8Cache objects, one per identity, instance, user and profile,
  /// shared by every caller that asks with the same four values.
  /// </summary>
  public class GlobalXm8Caches
  {
    /// <summary>
    /// When false, Get hands out a fresh unregistered cache on every call and TryGetValue always
    /// reports a miss, so nothing is shared or saved by SaveAll.
    /// </summary>
    public static bool UseCache = true;
    private static readonly Dictionary<string, Xm8Cache> _cacheList = new Dictionary<string, Xm8Cache>();

    internal static readonly object _syncRoot = new object();

    /// <summary>Returns the global cache key for an Ixrerio.</summary>
    /// <param name="identity">The global identity of the Ixrerio (e.g. instance #0).</param>
    /// <param name="instance">The instance number of the Ixrerio (e.g. 1).</param>
    /// <param name="userCode">The global user code.</param>
    /// <param name="profileCode">The global profile code (e.g. XDefault).</param>
    /// <returns>A string containing the global cache key.</returns>
    [NotNull]
    public static string GetCacheKey(string identity, int instance, string userCode, string profileCode)
    {
      // Lower-casing makes the key case-insensitive, so "Inst0", 1, "Bob", "XDefault" and "INST0",
      // 1, "bob", "xdefault" both give "inst0|1|bob|xdefault". A null part becomes "<null>", which
      // makes a null code and the literal text "<null>" map to the same cache.
      return
        string.Format("{0}|{1}|{2}|{3}",
          identity ?? "<null>",
          instance,
          userCode ?? "<null>",
          profileCode ?? "<null>").ToLower();
    }

    /// <summary>Returns the global cache for an Ixrerio, creating and adding it if it doesn't exist yet.</summary>
    /// <param name="identity">The global identity of the Ixrerio (e.g. instance #0).</param>
    /// <param name="instance">The instance number of the Ixrerio (e.g. 1).</param>
    /// <param name="userCode">The global user code.</param>
    /// <param name="profileCode">The global profile code (e.g. XDefault).</param>
    /// <returns>A reference to the global Ixrerio cache.</returns>
    [NotNull]
    public static Xm8Cache Get(string identity, int instance, string userCode, string profileCode)
    {
      // If this cache is disabled, create an internal cache to use so we don't pass back null and cause exceptions (and
      // don't ever add this cache to the global list).
      if (UseCache == false || _cacheList == null)
      {
        return new Xm8Cache(identity, instance, userCode, profileCode);
      }

      // Get takes _syncRoot, so two threads missing on the same key at once cannot both reach
      // Add, and the lookup cannot overlap the snapshot taken by SaveAll.
      string key = GetCacheKey(identity, instance, userCode, profileCode);
      Xm8Cache xm8Cache;
      lock (_syncRoot)
      {
        if (_cacheList.TryGetValue(key, out xm8Cache))
        {
          return xm8Cache;
        }

        xm8Cache = new Xm8Cache(identity, instance, userCode, profileCode);
        _cacheList.Add(key, xm8Cache);
      }
      return xm8Cache;
    }

    /// <summary>
    /// Looks up an existing cache without creating one; cache is null whenever the result is false.
    /// </summary>
    public static bool TryGetValue(string identity, int instance, string userCode, string profileCode,
      out Xm8Cache cache)
    {
      // Return false if the cache being asked for doesn't exist.
      if (UseCache == false || _cacheList == null)
      {
        cache = null;
        return false;
      }

      return _cacheList.TryGetValue(GetCacheKey(identity, instance, userCode, profileCode), out cache);
    }

    /// <summary>
    /// Drops every registered cache without saving it; later Get calls start with empty caches.
    /// </summary>
    public static void Clear()
    {
      _cacheList.Clear();
    }

    /// <summary>
    /// Saves every registered cache whose Identity matches one of the two table sets, local first,
    /// then remote. Caches matching neither are skipped and do not affect the result. Each failure
    /// appends its reason plus a newline, and saving goes on with the remaining caches.
    /// </summary>
    public static bool SaveAll(IXm8Tables xm8Tables, IXm8Tables remoteXm8Tables, bool clearAfterSave, out string reason)
    {
      reason = string.Empty;
      bool result = true;

      List<Xm8Cache> cacheList;
      lock (_syncRoot)
      {
        // Snapshot of the values taken under the lock. Clear does not lock, so a call to it from
        // another thread during the loop is not excluded.
        cacheList = new List<Xm8Cache>();
        foreach (var kvp in _cacheList)
        {
          cacheList.Add(kvp.Value);
        }

        foreach (var xm8Cache in cacheList)
        {
          IXm8Tables tables = null;
          if (xm8Tables is IXm8Tables && xm8Cache.Identity == xm8Tables.Identity)
          {
            tables = xm8Tables;
          }
          else if (remoteXm8Tables is IXm8Tables && xm8Cache.Identity == remoteXm8Tables.Identity)
          {
            tables = remoteXm8Tables;
          }

          if (tables is IXm8Tables)
          {
            Xm8StateBase state = new Xm8StateBase(tables);
            string tempReason;
            // The state must be switched to this cache's user and profile before Save, otherwise
            // the documents would be written under whatever user and profile the state starts
            // with.
            if (state.SetUserAndProfile(xm8Cache.UserCode, xm8Cache.ProfileCode, out tempReason) == false)
            {
              result = false;
              reason += tempReason + "\n";
            }
            else if (state.Save(true, true, clearAfterSave, out tempReason) == false)
            {
              result = false;
              reason += tempReason + "\n";
            }
          }
        }
      }

      return result;
    }
  }
}
