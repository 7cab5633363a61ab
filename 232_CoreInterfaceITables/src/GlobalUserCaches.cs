using System;
using System.Collections.Generic;

namespace Core.Interface.ITables
{
    /// <summary>
    /// Manages the global user cache object for those wanting to instantiate it.
    /// </summary>
    public class GlobalUserCaches
    {
        /// <summary>
        /// Controls whether caching is turned on or off.
        /// </summary>
        public static bool UseCache = true;

        /// <summary>
        /// A plain static Dictionary with no locking, so access from more than one thread needs
        /// outside synchronization.
        /// </summary>
        private static readonly Dictionary<string, UserCache> _cacheList = new Dictionary<string, UserCache>();

        /// <summary>
        /// Embeds all keys into 1.
        /// </summary>
        public static string GetCacheKey(string identity, int instance, string userCode)
        {
            // Null parts become "<null>" and the whole key is lowered, so keys differ only by case
            // match. For example, ("A", 2, null) gives "a|2|<null>".
            return string.Format("{0}|{1}|{2}", identity ?? "<null>", instance, userCode ?? "<null>").ToLower();
        }

        /// <summary>
        /// Returns a cache if one exists; returns a temp one if caching not in effect.
        /// </summary>
        [NotNull]
        public static UserCache Get(string identity, int instance, string userCode)
        {
            if (!UseCache || _cacheList == null)
            {
                // A fresh cache is built on each call and never kept when caching is off.
                return new UserCache(identity, instance, userCode);
            }

            var key = GetCacheKey(identity, instance, userCode);
            UserCache cache;
            if (_cacheList.TryGetValue(key, out cache))
            {
                return cache;
            }

            cache = new UserCache(identity, instance, userCode);
            _cacheList.Add(key, cache);

            return cache;
        }

        /// <summary>
        /// Gets a cache if one exists, otherwise returns false.
        /// </summary>
        public static bool TryGetValue(string identity, int instance, string userCode, out UserCache cache)
        {
            if (!UseCache || _cacheList == null)
            {
                cache = null;
                return false;
            }

            return _cacheList.TryGetValue(GetCacheKey(identity, instance, userCode), out cache);
        }

        /// <summary>
        /// Clears the global list without saving anything.
        /// </summary>
        public static void Clear()
        {
            _cacheList.Clear();
        }

        /// <summary>
        /// Saves all items to one or both of the servers.
        /// <para>Returns true if all were saved successfully.</para>
        /// <para>If false, the reason contains the reasons of the failed saves, one per line.</para>
        /// </summary>
        public static bool SaveAll(ICoreTables coreTables, ICoreTables remoteCoreTables, bool clearAfterSave, out string reason)
        {
            reason = string.Empty;
            var ret = true;
            // Copies the values first so saving can change the dictionary without breaking the
            // loop.
            var cacheCopy = new List<UserCache>();
            foreach (var uc in _cacheList.Values)
            {
                cacheCopy.Add(uc);
            }

            foreach (var uc in cacheCopy)
            {
                ICoreTables timeTables = null;
                // Picks the tables by matching identity; caches matching neither are skipped and
                // count as success.
                if (uc.Identity == (coreTables == null ? "<null>" : coreTables.Identity))
                {
                    timeTables = coreTables;
                }
                else if (uc.Identity == (remoteCoreTables == null ? "<null>" : remoteCoreTables.Identity))
                {
                    timeTables = remoteCoreTables;
                }

                if (timeTables != null)
                {
                    var us = new UserStateBase(timeTables);
                    us.SetUser(uc.UserCode);
                    string ri;
                    if (!us.Save(true, clearAfterSave, out ri))
                    {
                        ret = false;
                        // Each failure adds its reason on a new line, and the text keeps a
                        // trailing newline.
                        reason = reason + ri + "\n";
                    }
                }
            }

            return ret;
        }

        internal static void ResetAllPrivileges()
        {
            foreach (var uc in _cacheList.Values)
            {
                uc.ResetPrivileges();
            }
        }
    }
}
