/*
 * Holds one process-wide MILSearchRouter that callers reach through MILSearch. One of the
 * Initialize overloads, or the setter, must run before the first read. Initialize takes a lock and
 * builds the router only if none exists yet, so later Initialize calls are ignored.
 */
#region

using System;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;

#endregion

namespace Core.Busi.XCMil
{
    public static class GlobalXCMILSearch
    {
        private static readonly object _initLock = new object();

        private static MILSearchRouter _milSearch;

        public static MILSearchRouter MILSearch
        {
            get
            {
                // Reading before initialization logs the problem and then throws
                // InvalidOperationException.
                if (_milSearch != null) return _milSearch;

                Log.WriteLog(
                    "GlobalXCMILSearch not initialized, call GlobalXCMILSearch.Initialize(...) Throwing InvalidOperationException");
                throw new InvalidOperationException("GlobalXCMILSearch not initialized, call GlobalXCMILSearch.Initialize(...)");
            }
            // The setter skips the lock and the null check, so it can replace the router or clear
            // it; assigning null makes IsInitialized false again.
            set { _milSearch = value; }
        }

        /// <summary>
        ///     Is the MIL initialized?
        /// </summary>
        public static bool IsInitialized { get { return !(_milSearch == null); } }

        public static void Initialize([NotNull] ICoreState coreState)
        {
            lock (_initLock)
            {
                if (_milSearch == null)
                    _milSearch = new MILSearchRouter(new MILSearchProperties(coreState, (XCMilPaths)null));
            }
        }

        public static void Initialize(MILSearchProperties milSearchProperties)
        {
            lock (_initLock)
            {
                if (_milSearch == null)
                    _milSearch = new MILSearchRouter(milSearchProperties);
            }
        }
    }
}
