/*
 * Builds a process-wide cache of the time zones listed under the registry's Time Zones key, each
 * wrapped as XTimeZoneInfo, and tracks two of them: the machine's current zone and a target zone
 * chosen later. Each locked public method reaches GetTimeZonesInfo before using these fields, so
 * the list is filled once and then read or switched under the shared _obj lock. Some offset
 * strings of the "GMT±h.f" form that GetOffsetFromTimeSpan produces can be mapped to a Windows
 * zone ID by GetTimeZoneID and used to switch the target. IsDayLightSaving checks the target zone
 * if one was chosen and the current zone otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xaml;
using Core.Win32;

namespace Core.Sys
{
    public static class TimeZonesInfo
    {
        /// <summary>
        /// Null until GetTimeZonesInfo first runs; it is assigned only there and only while null,
        /// so once built it is never rebuilt.
        /// </summary>
        static List<XTimeZoneInfo> _xtimeZonesInfo;
        /// <summary>
        /// The cached zone whose standard name matches the machine's, or a wrapper around
        /// TimeZoneInfo.Local when none matched; non-null once the cache is built.
        /// </summary>
        static XTimeZoneInfo _currentXtzi;
        /// <summary>
        /// Set by SwitchTarget on a matching ID or by SwitchTargetToCurrentTimeZone; while it is
        /// null, IsDayLightSaving uses the current zone instead.
        /// </summary>
        static XTimeZoneInfo _targetXtzi;

        /// <summary>
        /// Reads the cached current zone without building the cache or taking the lock, so it
        /// returns false until one of the locked methods has run.
        /// </summary>
        public static bool CurrentTimeZoneSupportDaylightSaving
        {
            get
            {
                return _currentXtzi != null && _currentXtzi.Tzi.SupportsDaylightSavingTime;
            }
        }

        /// <summary>
        /// Linear search by TimeZoneInfo.StandardName that returns the first match; it neither
        /// builds the cache nor locks, so it returns null before the cache exists.
        /// </summary>
        public static XTimeZoneInfo GetCurrentXtzi(string standardName)
        {
            if (_xtimeZonesInfo != null)
            {
                foreach (XTimeZoneInfo xtzi in _xtimeZonesInfo)
                {
                    if (xtzi.Tzi.StandardName == standardName)
                    {
                        return xtzi;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Every caller holds _obj; the early return makes each call after the first a no-op, so
        /// the list and _currentXtzi are filled once.
        /// </summary>
        private static void GetTimeZonesInfo()
        {
            if (_xtimeZonesInfo != null)
                return;
            _xtimeZonesInfo = new List<XTimeZoneInfo>();
            _currentXtzi = null;

            // Each subkey name is tried as a system zone ID; a name FindSystemTimeZoneById cannot
            // resolve throws and is skipped by the catch.
            string[] subNames = Registry.GetSubKeyNames(RegistryRootEnum.LocalMachine, "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Time Zones");
            TimeZoneInfo tzi;
            foreach (string subName in subNames)
            {
                try
                {
                    tzi = TimeZoneInfo.FindSystemTimeZoneById(subName);
                }
                catch
                {
                    continue;
                }
                if (tzi != null)
                {
                    _xtimeZonesInfo.Add(new XTimeZoneInfo(tzi, subName));
                }
            }

            if (Registry.DoesPathExist(RegistryRootEnum.LocalMachine, "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Time Zones"))
            {
                // Matches by standard name against the list just built, not by ID.
                _currentXtzi = GetCurrentXtzi(System.TimeZone.CurrentTimeZone.StandardName);
            }

            // The fallback keeps _currentXtzi non-null, which CurrentUtcOffset and
            // IsDayLightSaving dereference without a check; its ZoneName is then the standard name
            // rather than a registry key name.
            if (_currentXtzi == null)
            {
                _currentXtzi = new XTimeZoneInfo(TimeZoneInfo.Local, TimeZoneInfo.Local.StandardName);
            }
        }

        /// <summary>
        /// Compares against ZoneName, the registry key name, so zoneName must be a zone ID like
        /// those GetTimeZoneID returns; when nothing matches, the previous target stays in place.
        /// </summary>
        private static void SwitchTarget(string zoneName)
        {
            GetTimeZonesInfo();
            if (_xtimeZonesInfo != null)
            {
                foreach (XTimeZoneInfo xtzi in _xtimeZonesInfo)
                {
                    if (xtzi.ZoneName == zoneName)
                    {
                        _targetXtzi = xtzi;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Guards the cache and both zone fields; each public method that builds the cache or
        /// changes the target takes it.
        /// </summary>
        static object _obj = new object();
        public static void SwitchTargetToCurrentTimeZone()
        {
            lock (_obj)
            {
                GetTimeZonesInfo();
                _targetXtzi = _currentXtzi;
            }
        }

        public static string CurrentUtcOffset()
        {
            // Builds the cache first, so _currentXtzi is set before it is read.
            lock (_obj)
            {
                GetTimeZonesInfo();
                // BaseUtcOffset ignores daylight saving, so a zone at UTC-5 reports "GMT-5" all
                // year.
                return UtcOffsetString(_currentXtzi.Tzi);
            }
        }

        /// <summary>
        /// Uses the value's own offset rather than a zone's base offset, so a daylight-saving
        /// instant yields its shifted offset.
        /// </summary>
        public static string UtcOffsetStringFromDateTimeOffset(DateTimeOffset dtOffset)
        {
            string utcOffsetString = GetOffsetFromTimeSpan(dtOffset.Offset);
            return utcOffsetString;
        }

        /// <summary>
        /// A null zone yields plain "GMT", the same text as a zero offset.
        /// </summary>
        internal static string UtcOffsetString(TimeZoneInfo tzi)
        {
            string utcOffsetString = "GMT";
            if (tzi != null)
            {
                TimeSpan ts = tzi.BaseUtcOffset;
                utcOffsetString = GetOffsetFromTimeSpan(ts);
            }
            return utcOffsetString;
        }

        /// <summary>
        /// Whole hours get a sign and 30 or 45 minutes become a decimal: 5:30 gives "GMT+5.5", 5:45
        /// gives "GMT+5.75", -3:30 gives "GMT-3.5" (Hours -3, Minutes -30), and zero gives "GMT".
        /// </summary>
        private static string GetOffsetFromTimeSpan(TimeSpan ts)
        {
            string utcOffsetString = "GMT";
            if (ts.TotalMinutes != 0)
            {
                // Negative hours already carry a minus from ToString, so only positive hours need
                // a plus added.
                if (ts.Hours >= 1)
                {
                    utcOffsetString += "+" + ts.Hours.ToString();
                }
                else
                {
                    utcOffsetString += ts.Hours.ToString();
                }
                // Minutes are negative for negative offsets, hence Math.Abs before matching;
                // minute values other than 30 or 45 add nothing.
                int iMinute = Math.Abs(ts.Minutes);
                switch (iMinute)
                {
                    case 30:
                        utcOffsetString += ".5";
                        break;
                    case 45:
                        utcOffsetString += ".75";
                        break;
                }
            }
            return utcOffsetString;
        }

        /// <summary>
        /// Maps an offset string to a Windows zone ID; tzApply picks between two IDs only for
        /// GMT-5, GMT-6, GMT-7 and unlisted strings, which fall to the Mountain pair. Example:
        /// "GMT-5" gives "Eastern Standard Time" with tzApply true and "US Eastern Standard Time"
        /// with false; "GMT+5.5" gives the default.
        /// </summary>
        [NotNull]
        public static string GetTimeZoneID(string gmtOffset, bool tzApply)
        {
            string tz = tzApply ? "Mountain Standard Time" : "US Mountain Standard Time";
            switch (gmtOffset)
            {
                case "GMT":
                    tz = "GMT Standard Time";
                    break;
                case "GMT-3.5":
                    tz = "Newfoundland Standard Time";
                    break;
                case "GMT-4":
                    tz = "Atlantic Standard Time";
                    break;
                case "GMT-5":
                    tz = tzApply ? "Eastern Standard Time" : "US Eastern Standard Time";
                    break;
                case "GMT-6":
                    tz = tzApply ? "Central Standard Time" : "Canada Central Standard Time";
                    break;
                case "GMT-7":
                    tz = tzApply ? "Mountain Standard Time" : "US Mountain Standard Time";
                    break;
                case "GMT-8":
                    tz = "Pacific Standard Time";
                    break;
                case "GMT-9":
                    tz = "Alaskan Standard Time";
                    break;
                case "GMT-10":
                    tz = "Hawaiian Standard Time";
                    break;
                case "GMT+1":
                    tz = "Central European Standard Time";
                    break;
                case "GMT+8":
                    tz = "W. Australia Standard Time";
                    break;
                case "GMT+12":
                    tz = "New Zealand Standard Time";
                    break;
                case "GMT-3":
                    tz = "E. South America Standard Time";
                    break;
                default: //US_MOUNTAIN
                    break;
            }
            return tz;
        }

        /// <summary>
        /// An unlisted offset still switches to a Mountain ID, and an ID absent from the cache
        /// leaves the target unchanged.
        /// </summary>
        public static void SwitchTargetTimeZone(string gmtOffset, bool tzApply)
        {
            lock (_obj)
            {
                SwitchTarget(GetTimeZoneID(gmtOffset, tzApply));
            }
        }

        public static bool IsDayLightSaving(System.DateTime dt)
        {
            lock (_obj)
            {
                GetTimeZonesInfo();
                // After GetTimeZonesInfo _currentXtzi is non-null, so the fallback always has a
                // zone to check.
                System.TimeZoneInfo tzi = _targetXtzi != null ? _targetXtzi.Tzi : _currentXtzi.Tzi;
                return tzi.IsDaylightSavingTime(dt);
            }
        }
    }
}
