/*
 * Extension helpers that turn a DateTime's time of day into answer text and flags. Most helpers
 * first check HasTime, so a value at exactly midnight counts as having no time: it gets no hour
 * word and is neither AM nor PM.
 */
using System;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.AnswerBase
{
    public static class DateTimeExt
    {
        public static bool HasTime(this DateTime dt)
        {
            return dt.TimeOfDay != TimeSpan.Zero;
        }

        /// <summary>
        /// Returns the current culture's AM/PM designator and, unlike the other helpers, does not
        /// check HasTime.
        /// </summary>
        public static string GetAMPMTextFromDate(this DateTime time)
        {
            return time.ToString("tt");
        }

        public static string GetHourTextFromInt(this DateTime time)
        {
            if (!HasTime(time))
                return "";

            // Converts 24-hour time to 12-hour time: hour 15 becomes 3 (RS.THREE), while hours 0
            // and 12 both map to RS.TWELVE, so 00:30 yields TWELVE.
            int hour = time.Hour;
            if (hour > 12)
                hour -= 12;

            switch (hour)
            {
                case 1: return RS.ONE;
                case 2: return RS.TWO;
                case 3: return RS.THREE;
                case 4: return RS.FOUR;
                case 5: return RS.FIVE;
                case 6: return RS.SIX;
                case 7: return RS.SEVEN;
                case 8: return RS.EIGHT;
                case 9: return RS.NINE;
                case 10: return RS.TEN;
                case 11: return RS.ELEVEN;
                case 0:
                case 12: return RS.TWELVE;
                default:
                    return "";
            }
        }

        public static bool AM(this DateTime time)
        {
            return HasTime(time) && time.Hour < 12;
        }

        public static bool IsAM(this DateTime time)  //handy for method calls
        {
            return time.AM();
        }

        public static bool PM(this DateTime time)
        {
            return HasTime(time) && time.Hour >= 12;
        }

        public static bool IsPM(this DateTime time)
        {
            return time.PM();
        }
    }
}
