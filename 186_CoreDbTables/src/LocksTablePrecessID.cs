/*
 * Reports operating-system process ids as strings and shares one ILocksTableProcessID provider
 * through GlobalLockTableProcessID. GetProcessByID returns the id only if a running process has
 * it, and GetCurrentProcess returns this process's id. Online server builds keep the provider in
 * XwCache, and other builds keep it in a static field.
 */
using System;
using System.Linq;
using System.Diagnostics;
using Core.Data;

namespace Core.Db.Tables
{
    public class LocksTableProcessID : ILocksTableProcessID
    {
        public string GetProcessByID(string id)
        {
            try
            {
                int procID = Convert.ToInt32(id);
                // The using block disposes the process that was found; FirstOrDefault gives null
                // when no process has the id.
                using (var process =
                    Process.GetProcesses().FirstOrDefault(p => p != null && p.Id == procID)
                )
                    return process != null ? Convert.ToString(process.Id) : null;
            }
            catch
            {
                // Non-numeric or out-of-range ids, and any lookup error, all give null.
                return null;
            }
        }

        public string GetCurrentProcess()
        {
            return Convert.ToString(Process.GetCurrentProcess().Id);
        }
    }

    #region class GlobalLockTableProcessID
    /// <summary>
    /// Global interface
    /// </summary>
    public class GlobalLockTableProcessID
    {
        private static ILocksTableProcessID _locksTableProcessID;
        private static readonly object _syncRoot = new Object();
        public static ILocksTableProcessID Current
        {
            get
            {
                // Outside server builds the static field is created on first use, without locking.
                if (Data.BuildType.Online != Data.BuildOnlineEnum.OnlineServer)
                {
                    if (_locksTableProcessID == null)
                        _locksTableProcessID = new LocksTableProcessID();

                    return _locksTableProcessID;
                }

                lock (_syncRoot)
                {
                    // When the cache holds nothing, a new instance is returned each time and is
                    // not stored.
                    var result = (ILocksTableProcessID)(XwCache.Get("XWC28") ?? new LocksTableProcessID());
                    return result;
                }

            }
            set
            {
                if (Data.BuildType.Online != Data.BuildOnlineEnum.OnlineServer)
                {
                    _locksTableProcessID = value;
                    return;
                }

                // Server builds store the provider in the cache instead of the static field.
                XwCache.Insert("XWC28", value);
            }
        }
    }

    #endregion
}
