using Claims.Services.FormBuilder.Data.Enums;
using System;

namespace VALDANOR.Forms.Busi
{
    /// <summary>
    /// Static helpers for moving DateField values between the display time zone and UTC, and for
    /// dropping date parts a format does not show.
    /// </summary>
    public static class DateHelpers
    {
        /// <summary>
        /// Converts a displayed date to UTC using the given time zone;
        /// without a time zone the local time zone is used
        /// </summary>
        /// <param name="input">The displayed date</param>
        /// <param name="timezone">The time zone id</param>
        /// <returns>The UTC date, or null if no date was given</returns>
        public static DateTime? ConvertDisplayToUTC(DateTime? input, string timezone)
        {
            if (!input.HasValue)
            {
                return null;
            }

            if (!string.IsNullOrEmpty(timezone))
            {
                // FindSystemTimeZoneById throws for an id the host does not know, so an unknown
                // time zone fails the conversion instead of falling back to local time.
                var timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(timezone);
                return TimeZoneInfo.ConvertTime(input.Value, timeZoneInfo, TimeZoneInfo.Utc);
            }

            // With no time zone the result depends on Kind: a Local or Unspecified value is
            // shifted from the machine zone, and a Utc value comes back unchanged.
            return input.Value.ToUniversalTime();
        }

        /// <summary>
        /// Converts a UTC date to a date for display in the given time zone;
        /// without a time zone the local time zone is used
        /// </summary>
        /// <param name="input">The UTC date</param>
        /// <param name="timezone">The time zone id</param>
        /// <returns>The display date, or null if no date was given</returns>
        public static DateTime? ConvertUTCToDisplay(DateTime? input, string timezone)
        {
            if (!input.HasValue)
            {
                return null;
            }

            if (!string.IsNullOrEmpty(timezone))
            {
                var timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(timezone);
                var converted = TimeZoneInfo.ConvertTime(input.Value, TimeZoneInfo.Utc, timeZoneInfo);
                // The result is rebuilt as Unspecified so it is not read as Local or Utc later;
                // this also drops milliseconds, so 10:15:30.750 becomes 10:15:30.
                return new DateTime(converted.Year, converted.Month, converted.Day, converted.Hour, converted.Minute, converted.Second, DateTimeKind.Unspecified);
            }

            return input.Value.ToLocalTime();
        }

        /// <summary>
        /// Strips the parts of a date that the format does not display
        /// </summary>
        /// <param name="dateTime">The date</param>
        /// <param name="format">The date format</param>
        /// <returns>The date without time and without the parts not shown by the format</returns>
        public static DateTime GetFormattedDateOnlyValue(DateTime dateTime, FormatType format)
        {
            // MonthYear keeps year and month and Year keeps only the year, so 2021-07-19 with Year
            // becomes 2021-01-01 and with MonthYear becomes 2021-07-01; other formats keep the
            // full date.
            bool ignoreDay = format == FormatType.MonthYear || format == FormatType.Year;
            bool ignoreMonth = format == FormatType.Year;

            return new DateTime(dateTime.Year, ignoreMonth ? 1 : dateTime.Month, ignoreDay ? 1 : dateTime.Day, 0, 0, 0, DateTimeKind.Unspecified);
        }
    }
}
