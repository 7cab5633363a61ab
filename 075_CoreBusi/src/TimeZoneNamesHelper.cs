/*
 * Gives the zone's localized daylight or standard name for the current culture, depending on
 * whether daylight saving applies now; it falls back to the local zone's display name.
 */
using NodaTime;
using TimeZoneNames;
using Jalterel.Core.Project.Busi;

namespace Core.Busi
{
    public static class TimeZoneNamesHelper
    {
        public static string GetTimeZoneName(DateTimeZone dateTimeZone)
        {
            TimeZoneValues values = TZNames.GetNamesForTimeZone(dateTimeZone.Id, Core.Sys.Cultures.CurrentInfo.Name);
            if (values != null)
            {
                return NodaTimeHelper.IsCurrentlyObservingDaylightSavings(dateTimeZone, SystemClock.Instance) ? values.Daylight : values.Standard;
            }

            return System.TimeZoneInfo.Local.DisplayName;
        }
    }
}
