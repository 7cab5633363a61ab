// Stand-in for the TimeZoneNames library's TZNames and TimeZoneValues (the members Core.Busi calls).
// The names come from the system's time zone database (TimeZoneInfo): the library's localized name
// tables are not here, so the language is not used and the names are the ones the system gives
// (under Mono on Linux the zone abbreviations, e.g. CST and CDT).
using System;

namespace TimeZoneNames
{
    /// <summary>The names of one time zone.</summary>
    public class TimeZoneValues
    {
        public string Generic { get; set; }
        public string Standard { get; set; }
        public string Daylight { get; set; }
    }

    public static class TZNames
    {
        /// <summary>
        /// The names of the zone with the given id (an IANA id such as America/Chicago, or a
        /// Windows id where the system knows it); null when the system does not know the zone.
        /// </summary>
        public static TimeZoneValues GetNamesForTimeZone(string timeZoneId, string languageCode)
        {
            if (string.IsNullOrEmpty(timeZoneId))
                return null;
            TimeZoneInfo zone;
            try
            {
                zone = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
            }
            catch (TimeZoneNotFoundException)
            {
                return null;
            }
            catch (InvalidTimeZoneException)
            {
                return null;
            }
            return new TimeZoneValues
            {
                Generic = zone.DisplayName,
                Standard = zone.StandardName,
                Daylight = zone.SupportsDaylightSavingTime ? zone.DaylightName : zone.StandardName,
            };
        }
    }
}
