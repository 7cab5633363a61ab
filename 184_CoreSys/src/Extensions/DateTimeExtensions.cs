/*
 * Converts DateTime values to Unix milliseconds wrapped in a Result, and checks whether a date
 * falls within the last year.
 */
namespace Core.Sys.Extensions
{
    using System;

    public static class DateTimeExtensions
    {
        public static readonly DateTime UnixTimeBeginning = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Fails for Unspecified kind, and a Local value is converted to UTC first. Noon UTC on the
        /// epoch's second day gives 36 hours, which is 129,600,000 ms. Fractional milliseconds are
        /// truncated, and times before the epoch give negative values.
        /// </summary>
        public static Result<long> ToUnixTime(this DateTime @this)
        {
            if(@this.Kind == DateTimeKind.Unspecified)
            {
                return Result<long>.Fail("DateTime objects having kind == Unspecified are not valid");
            }

            if (@this.Kind == DateTimeKind.Local)
            {
                @this = @this.ToUniversalTime();
            }
            
            return (@this - UnixTimeBeginning)
                .Map(timespan => (long)timespan.TotalMilliseconds)
                .Map(Result<long>.OK);
        }

        public static Result<long> ToEpochTime(this DateTime @this)
        {
            return ToUnixTime(@this);
        }

        /// <summary>
        /// Compares dates only, against local today; a date exactly one year ago still counts, and
        /// future dates count too.
        /// </summary>
        public static bool LessThanAYearAgo(this DateTime @this)
        {
            return @this.Date.AddYears(1) >= DateTime.Now.Date;
        }
    }
}
