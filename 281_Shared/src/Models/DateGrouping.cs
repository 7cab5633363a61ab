/*
 * Sorts dates into relative buckets around today, from DistantFuture to DistantPast plus NoDate,
 * and supplies each bucket's localized label. CategorizeDate tests the narrowest ranges first
 * (today, then a week, a month and a year on each side), so a date lands in the tightest bucket
 * that holds it. FilterByCategory applies that test to a sequence. The reference day comes from
 * the assignable TodayGetter, and replacing it shifts every comparison.
 */
using Shared.Res;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Shared.Models
{
    public static class DateGrouping
    {
        /// <summary>
        /// Both values derive from the enum, so adding a member changes them; CategoryName returns
        /// an empty string for any member without a case.
        /// </summary>
        public static int CategoryCount { get { return Enum.GetNames(typeof(Category)).Length; } }
        public static Category[] Categories { get { return (Category[])Enum.GetValues(typeof(Category)); } }

        public static string CategoryName(Category category)
        {
            switch (category)
            {
                case Category.DistantFuture:
                    return RS.DISTANT_FUTURE;
                case Category.NextYear:
                    return RS.NEXT_YEAR;
                case Category.NextMonth:
                    return RS.NEXT_MONTH;
                case Category.NextWeek:
                    return RS.NEXT_WEEK;
                case Category.Today:
                    return RS.TODAY;
                case Category.PastWeek:
                    return RS.PAST_WEEK;
                case Category.PastMonth:
                    return RS.PAST_MONTH;
                case Category.PastYear:
                    return RS.PAST_YEAR;
                case Category.DistantPast:
                    return RS.DISTANT_PAST;
                case Category.NoDate:
                    return RS.NO_DATE;
                default:
                    return string.Empty;
            }
        }
        public enum Category
        {
            DistantFuture,
            NextYear,
            NextMonth,
            NextWeek,
            Today,
            PastWeek,
            PastMonth,
            PastYear,
            DistantPast,
            NoDate,
        }

        /// <summary>
        /// Every range check reads this. Its result is compared against full date-times and against
        /// date.Date, so it must return a midnight value for "today" to match.
        /// </summary>
        public static Func<DateTime> TodayGetter = () => { return DateTime.Today; };

        private static bool IsDateToday(DateTime date)
        {
            return date.Date == TodayGetter();
        }
        private static bool IsDateWithinNextWeek(DateTime date)
        {
            var today = TodayGetter();
            // Compares full timestamps: day 7 at 00:00 counts as next week, but day 7 at 09:00
            // exceeds today plus seven days and falls through to NextMonth.
            return date > today && date <= today.AddDays(7);
        }
        private static bool IsDateWithinPastWeek(DateTime date)
        {
            var today = TodayGetter();
            return date >= today.AddDays(-7) && date < today;
        }
        private static bool IsDateWithinNextMonth(DateTime date)
        {
            var today = TodayGetter();
            return date > today && date <= today.AddMonths(1);
        }
        private static bool IsDateWithinPastMonth(DateTime date)
        {
            var today = TodayGetter();
            return date >= today.AddMonths(-1) && date < today;
        }
        private static bool IsDateWithinNextYear(DateTime date)
        {
            var today = TodayGetter();
            return date > today && date <= TodayGetter().AddYears(1);
        }
        private static bool IsDateWithinPastYear(DateTime date)
        {
            var today = TodayGetter();
            return date >= TodayGetter().AddYears(-1) && date < today;
        }
        private static bool IsDateInDistantFuture(DateTime date)
        {
            return date > TodayGetter().AddYears(1);
        }

        /// <summary>
        /// Null and DateTime.MinValue both mean NoDate. The order matters because each wider range
        /// also contains the narrower ones: today minus 20 days fails both week tests and lands in
        /// PastMonth. Anything earlier than one year back falls to DistantPast.
        /// </summary>
        public static Category CategorizeDate(DateTime? nullableDateTime)
        {
            var dateTime = nullableDateTime ?? DateTime.MinValue;
            if (dateTime == DateTime.MinValue) return Category.NoDate;
            if (IsDateToday(dateTime)) return Category.Today;
            if (IsDateWithinPastWeek(dateTime)) return Category.PastWeek;
            if (IsDateWithinNextWeek(dateTime)) return Category.NextWeek;
            if (IsDateWithinPastMonth(dateTime)) return Category.PastMonth;
            if (IsDateWithinNextMonth(dateTime)) return Category.NextMonth;
            if (IsDateWithinPastYear(dateTime)) return Category.PastYear;
            if (IsDateWithinNextYear(dateTime)) return Category.NextYear;
            if (IsDateInDistantFuture(dateTime)) return Category.DistantFuture;
            return Category.DistantPast;
        }

        public static IEnumerable<T> FilterByCategory<T>(IEnumerable<T> list, Func<T, DateTime?> dateGetter, Category category)
        {
            // Evaluated lazily, so TodayGetter is read when the result is enumerated, not when
            // this is called.
            return list.Where(elem => CategorizeDate(dateGetter(elem)) == category);
        }

        /// <summary>
        /// Captures today once at construction, so its derived boundaries stay fixed even if
        /// TodayGetter changes later.
        /// </summary>
        private class DateCalculator
        {
            public DateTime Today { get; private set; }
            public DateTime Tomorrow { get { return _calendar.AddDays(Today, 1); } }
            /// <summary>
            /// Subtracts the day-of-week number: a Wednesday (3) steps back three days to the
            /// preceding Sunday.
            /// </summary>
            public DateTime WeekStart { get { return _calendar.AddDays(Today.Date, -(int)_calendar.GetDayOfWeek(Today)); } }
            public DateTime MonthStart { get { return _calendar.ToDateTime(_calendar.GetYear(Today), _calendar.GetMonth(Today), 1, 0, 0, 0, 0); } } 
            public DateTime YearStart { get { return _calendar.ToDateTime(_calendar.GetYear(Today), 1, 1, 0, 0, 0, 0); } }
            
            private readonly Calendar _calendar;
            public DateCalculator()
            {
                _calendar = CultureInfo.CurrentCulture.Calendar;
                Today = TodayGetter();
            }
        }

    }
}
