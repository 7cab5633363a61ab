/*
 * Reads the .NET Framework 4.x Release value from the 32-bit view of the local machine registry
 * and turns it into a readable version name. Each known version has a set of Release numbers.
 * FrameworkVersion walks the sets from newest to oldest and returns the first one whose smallest
 * member the key reaches, so the sets act as lower thresholds. Keys above the largest known number
 * produce a resource message naming 4.7.2 or later. A key of -1, or any key below every set,
 * yields an empty string.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.Windows
{
    public static class NetFrameworkVersion
    {
        /// <summary>
        /// Subkey opened under HKEY_LOCAL_MACHINE to read the Release value.
        /// </summary>
        static string VersionSubKey = "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\";

        /// <summary>
        /// Only the smallest member of each set affects matching, because IsMatch compares the key
        /// against every member with &gt;=.
        /// </summary>
        static readonly HashSet<int> _net472 = new HashSet<int> { 461814, 461808, 461814 };
        static readonly HashSet<int> _net471 = new HashSet<int> { 461310, 461308 };
        static readonly HashSet<int> _net47 = new HashSet<int> { 460805, 460798 };
        static readonly HashSet<int> _net462 = new HashSet<int> { 394806, 394802 };
        static readonly HashSet<int> _net461 = new HashSet<int> { 394271, 394254 };
        static readonly HashSet<int> _net46 = new HashSet<int> { 393297, 393295 };
        static readonly HashSet<int> _net452 = new HashSet<int> { 379893 };
        static readonly HashSet<int> _net451 = new HashSet<int> { 378758, 378675 };
        static readonly HashSet<int> _net45 = new HashSet<int> { 378389 };

        /// <summary>
        /// Keyed by the set instances themselves; HashSet does not override equality, so lookups
        /// compare references and succeed only with these same static fields.
        /// </summary>
        static readonly Dictionary<HashSet<int>, string> _frameworkInformation = new Dictionary<HashSet<int>, string>
        {
            { _net45 , ".NET Framework 4.5" },
            { _net451, ".NET Framework 4.5.1" },
            { _net452, ".NET Framework 4.5.2" },
            { _net46 , ".NET Framework 4.6" },
            { _net461, ".NET Framework 4.6.1" },
            { _net462, ".NET Framework 4.6.2" },
            { _net47 , ".NET Framework 4.7" },
            { _net471, ".NET Framework 4.7.1" },
            { _net472, ".NET Framework 4.7.2" },
        };

        /// <summary>
        /// Text handed to RS.FRAMEWORK_OR_LATER when a key exceeds every known Release number.
        /// </summary>
        static string _latestNetFrameworkKnown = ".Net Framework 4.7.2";

        /// <summary>
        /// Gets the .NET Framework Version installed on the current system. if .Net Framework version returned is -1 .Net Framework not installed.
        /// </summary>
        public static int GetVersionNumberFromRegistry()
        {
            // The 32-bit view is requested explicitly; OpenSubKey gives null when the subkey is
            // absent, and the null-conditional below turns that into -1.
            using (var ndpKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(VersionSubKey))
            {
                if(ndpKey?.GetValue("Release") != null)
                {
                    // The cast expects the value to be stored as a 32-bit integer; any other
                    // stored type throws InvalidCastException out of this method.
                    return (int)ndpKey.GetValue("Release");
                }
                else
                {
                    return -1;
                }
            }
        }

        private static IEnumerable<int> GetAllLists()
        {
            // Every known Release number in one sequence, used only to find the maximum.
            var ints = _net45.Concat(_net451).Concat(_net452).Concat(_net46).Concat(_net461).Concat(_net462).Concat(_net47).Concat(_net471).Concat(_net472);
            return ints;
        }

        public static int GetLatestKnown()
        {
            // With the sets above this evaluates to 461814.
            return GetAllLists().Max();
        }


        /// <summary>
        /// Converts the Release key given to the .NET Framework version.
        /// </summary>
        /// <returns>The framework version.</returns>
        public static string FrameworkVersion()
        {
            return FrameworkVersion(GetVersionNumberFromRegistry());
        }

        /// <summary>
        ///  Converts the Release key given to the .NET Framework version.
        /// </summary>
        /// <param name="releaseKey">Release key.</param>
        public static string FrameworkVersion(int releaseKey)
        {
            // Checked first so that newer, unknown releases get the or-later message; otherwise
            // the >= test would match them to 4.7.2. The newest-to-oldest order of the checks
            // below matters for the same reason.
            if(releaseKey > GetLatestKnown())
            {
                return RS.FRAMEWORK_OR_LATER(_latestNetFrameworkKnown);
            }
            else if (IsMatch(releaseKey, _net472))
            {
                return _frameworkInformation[_net472];
            }
            else if (IsMatch(releaseKey, _net471))
            {
                return _frameworkInformation[_net471];
            }
            else if (IsMatch(releaseKey, _net47))
            {
                return _frameworkInformation[_net47];
            }
            else if (IsMatch(releaseKey, _net462))
            {
                // E.g. 394806 fails the 4.7.2 (461808), 4.7.1 (461308) and 4.7 (460798) checks,
                // then matches here because 394806 >= 394802.
                return _frameworkInformation[_net462];
            }
            else if (IsMatch(releaseKey, _net461))
            {
                return _frameworkInformation[_net461];
            }
            else if (IsMatch(releaseKey, _net46))
            {
                return _frameworkInformation[_net46];
            }            
            else if (IsMatch(releaseKey, _net452))
            {
                return _frameworkInformation[_net452];
            }
            else if (IsMatch(releaseKey, _net451))
            {
                return _frameworkInformation[_net451];
            }
            else if (IsMatch(releaseKey, _net45))
            {
                return _frameworkInformation[_net45];
            }
            else
            {
                // Reached for -1 (no registry value) and for any key below 378389.
                return string.Empty;
            }
        }

        private static bool IsMatch(int releaseKey, HashSet<int> versions)
        {
            // True when the key is at least any member, i.e. at least the set's minimum. For
            // _net451 that means any key >= 378675, which is why callers must test the newer sets
            // first.
            return versions.Any(frameworkItem => releaseKey >= frameworkItem);
        }
    }
}
