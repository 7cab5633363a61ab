/*
 * Sorts dates into relative buckets (future, today, this week, this month, this year, older) and
 * filters item sequences by those buckets. CategorizeDate picks the bucket for a single date. The
 * FilterX methods build half-open date ranges from a DateCalculator and hand them to FilterRange.
 * Both paths read "today" through the shared TodayGetter delegate and use the current culture's
 * calendar. Items whose selected date is null never pass any filter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Shared.Res;

namespace Shared.Models
{
    public static class DateGrouping
    {
        #region Constants
        /// <summary>
        /// Replaceable source of the current date, shared by categorization and filtering;
        /// assigning another delegate changes "today" for every caller in the process.
        /// </summary>
        public static Func<DateTime> TodayGetter = () => DateTime.Today;

        public enum Category
        {
            Future,
            Today,
            ThisWeek,
            ThisMonth,
            ThisYear,
            Older,
        }
        #endregion
        #region Values
        /// <summary>
        /// Counts the enum's names, which is 6 with the members above.
        /// </summary>
        public static int CategoryCount => Enum.GetNames(typeof (Category)).Length;
        #endregion

        /// <summary>
        /// Future has no case, so it and any undefined value fall through to the empty string.
        /// </summary>
        public static string CategoryName(Category category)
        {
            switch (category)
            {
                case Category.Today:
                    return RS.TODAY;
                case Category.ThisWeek:
                    return RS.THIS_WEEK;
                case Category.ThisMonth:
                    return RS.THIS_MONTH;
                case Category.ThisYear:
                    return RS.THIS_YEAR;
                case Category.Older:
                    return RS.OLDER;
                default:
                    return string.Empty;
            }
        }

        #region categorization methods
        /// <summary>
        /// Week numbers start on Sunday, and week 1 is the week that holds the first day of the
        /// year.
        /// </summary>
        private static int GetWeek(Calendar calendar, DateTime date)
        {
            return calendar.GetWeekOfYear(date, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
        }

        public static Category CategorizeDate(DateTime date)
        {
            var today = TodayGetter();
            if (date.Date > today)
            {
                return Category.Future;
            }
            if (date.Date == today)
            {
                return Category.Today;
            }

            // Checks run from narrowest to widest, so the first match wins; the year test beside
            // the week test stops an equal week number from another year from matching.
            var calendar = CultureInfo.CurrentCulture.Calendar;
            if (calendar.GetYear(today) == calendar.GetYear(date) && GetWeek(calendar, today) == GetWeek(calendar, date))
            {
                return Category.ThisWeek;
            }
            if (calendar.GetMonth(today) == calendar.GetMonth(date))
            {
                return Category.ThisMonth;
            }
            if (calendar.GetYear(today) == calendar.GetYear(date))
            {
                return Category.ThisYear;
            }

            return Category.Older;
        }
        #endregion

        #region filtering methods
        /// <summary>
        /// Keeps items whose date part lies in [firstDate, lastDate), so ranges that share a bound
        /// never overlap. Where defers the filtering until enumeration, but the bounds are fixed
        /// when this is called.
        /// </summary>
        private static IEnumerable<T> FilterRange<T>(IEnumerable<T> list, Func<T, DateTime?> dateGetter, DateTime firstDate, DateTime lastDate)
        {
            return list.Where(item =>
            {
                var date = dateGetter(item);
                if (date == null)
                    return false;
                var dateOnly = date.Value.Date;
                return dateOnly >= firstDate && dateOnly < lastDate;
            });
        }

        /// <summary>
        /// An undefined category yields null rather than an empty sequence.
        /// </summary>
        public static IEnumerable<T> FilterByCategory<T>(IEnumerable<T> list, Func<T, DateTime?> dateGetter, Category category)
        {
            switch (category)
            {
                case Category.Future:
                    return FilterFuture(list, dateGetter);
                case Category.Today:
                    return FilterToday(list, dateGetter);
                case Category.ThisWeek:
                    return FilterThisWeek(list, dateGetter);
                case Category.ThisMonth:
                    return FilterThisMonth(list, dateGetter);
                case Category.ThisYear:
                    return FilterThisYear(list, dateGetter);
                case Category.Older:
                    return FilterOlder(list, dateGetter);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Captures today once, so every bound read from one instance refers to the same day.
        /// </summary>
        private class DateCalculator
        {
            private readonly Calendar _calendar;

            public DateTime Today { get; private set; }
            public DateTime Tomorrow => _calendar.AddDays(Today, 1);
            /// <summary>
            /// Steps back by the day-of-week number, with Sunday as 0: if today is Wednesday (3),
            /// the start is three days earlier, on Sunday.
            /// </summary>
            public DateTime WeekStart => _calendar.AddDays(Today.Date, -(int)_calendar.GetDayOfWeek(Today));
            public DateTime MonthStart => _calendar.ToDateTime(_calendar.GetYear(Today), _calendar.GetMonth(Today), 1, 0, 0, 0, 0);
            public DateTime YearStart => _calendar.ToDateTime(_calendar.GetYear(Today), 1, 1, 0, 0, 0, 0);
            public DateCalculator()
            {
                _calendar = CultureInfo.CurrentCulture.Calendar;
                Today = TodayGetter();
            }
        }
        public static IEnumerable<T> FilterFuture<T>(IEnumerable<T> list, Func<T, DateTime?> dateGetter)
        {
            var calc = new DateCalculator();
            return FilterRange(list, dateGetter, calc.Tomorrow, DateTime.MaxValue);
        }
        public static IEnumerable<T> FilterToday<T>(IEnumerable<T> list, Func<T, DateTime?> dateGetter)
        {
            var calc = new DateCalculator();
            return FilterRange(list, dateGetter, calc.Today, calc.Tomorrow);
        }
        public static IEnumerable<T> FilterThisWeek<T>(IEnumerable<T> list, Func<T, DateTime?> dateGetter)
        {
            var calc = new DateCalculator();
            var Yesterday = calc.WeekStart;
            // The range ends before today, so today's items pass only FilterToday.
            return FilterRange(list, dateGetter, Yesterday, calc.Today);
        }
        public static IEnumerable<T> FilterThisMonth<T>(IEnumerable<T> list, Func<T, DateTime?> dateGetter)
        {
            var calc = new DateCalculator();
            // When the week began in an earlier month, the lower bound is after the upper one and
            // nothing passes.
            return FilterRange(list, dateGetter, calc.MonthStart, calc.WeekStart);
        }
        public static IEnumerable<T> FilterThisYear<T>(IEnumerable<T> list, Func<T, DateTime?> dateGetter)
        {
            var calc = new DateCalculator();
            return FilterRange(list, dateGetter, calc.YearStart, calc.MonthStart);
        }
        public static IEnumerable<T> FilterOlder<T>(IEnumerable<T> list, Func<T, DateTime?> dateGetter)
        {
            var calc = new DateCalculator();
            return FilterRange(list, dateGetter, DateTime.MinValue, calc.YearStart);
        }
        #endregion
    }
}
