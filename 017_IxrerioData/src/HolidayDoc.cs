using System;

namespace Ixrerio.Data
{
	using Core.Sys;

    /// <summary>
    /// Holiday doc
    /// </summary>
    public class HolidayDoc : XactDocContained
    {
		/// <summary>
		/// Creates default HolidayDoc
		/// </summary>
		public HolidayDoc() 
            : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
        /// <param name="peer"></param>
        public HolidayDoc([NotNull] HolidayDoc peer)
            : base(peer)
		{
		}

        // Properties

        /// <summary>
        /// Gets the XML string representation of the holiday's ID.
        /// </summary>
        string IDString
        {
            get { return ReadString(ATTR_ID); }
            set { Write(ATTR_ID, value); }
        }

        /// <summary>
        /// Gets the holidays ID (its XML string representation is prefixed with HOL).
        /// </summary>
        public int ID
        {
            get
            {
                // The stored form is the prefix plus a number, such as "HOL3". A missing attribute
                // reads as 0. A value without a numeric tail throws from Convert.ToInt32.
                string idString = IDString;
                if (idString.Length == 0)
                    return 0;
                else
                    return Convert.ToInt32(idString.Substring(ID_PREFIX.Length));
            }
            set { IDString = ID_PREFIX + value; }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }

        /// <summary>
        /// True if holiday defined by day and month, false if holiday
        /// is defined on the nth day of the week, or last day of month
        /// </summary>
        public bool IsMonthAndDay
        {
            // The XML keeps the inverse flag (isPattern), so a missing attribute reads as a fixed
            // day-and-month holiday.
            get { return !ReadBool(ATTR_IS_PATTERN); }
            set { Write(ATTR_IS_PATTERN, !value); }
        }

        /// <summary>
        /// Month
        /// </summary>
        public int Month
        {
            get { return ReadInt(ATTR_MONTH); }
            set { Write(ATTR_MONTH, value); }
        }

        /// <summary>
        /// Day
        /// </summary>
        public int Day
        {
            get { return ReadInt(ATTR_DAY); }
            set { Write(ATTR_DAY, value); }
        }

        /// <summary>
        /// Day type
        /// </summary>
        public DayType DayType
        {
            get { return (DayType) ReadInt(ATTR_DAY_TYPE); }
            set { Write(ATTR_DAY_TYPE, (int) value); }
        }

        /// <summary>
        /// Day position
        /// </summary>
        public DayPosition DayPosition
        {
            get { return (DayPosition) ReadInt(ATTR_DAY_POSITION); }
            set { Write(ATTR_DAY_POSITION, (int) value); }
        }

        /// <summary>
        ///  True if the system (i.e. non-removable) holiday
        /// </summary>
        public bool IsSystem
        {
            get { return ReadBool(ATTR_IS_SYSTEM); }
            set { Write(ATTR_IS_SYSTEM, value); }
        }

        /// <summary>
        /// Indicates if the specified date falls on this holiday
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public bool IsHoliday(DateTime date)
        {
            if (IsMonthAndDay)
                return MonthsAreEqual(date.Month) && date.Day == this.Day;
            else
                return MonthsAreEqual(date.Month) && DaysAreEqual(date);
        }

        /// <summary>
        /// Indicates if the specified day and month matches this holiday's pattern
        /// </summary>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <returns></returns>
        public bool IsHoliday(int month, int day)
        {
            if (IsMonthAndDay)
                return this.Month == month && this.Day == day;
            else
                return false;
        }

        /// <summary>
        /// Indicates if the specified day and month matches this holiday's pattern
        /// </summary>
        /// <param name="dayPos"></param>
        /// <param name="dayType"></param>
        /// <param name="month"></param>
        /// <returns></returns>
        public bool IsHoliday(DayPosition dayPos, DayType dayType, int month)
        {
            if (IsMonthAndDay)
            {
                return false;
            }
            else
            {
                return this.DayPosition == dayPos && 
                       this.DayType == dayType && 
                       this.Month == month;
            }
        }

        // Tests if the dates month matches this holidays month or
        // will work even if this holiday month is set to -1 
        // (ie. any month)
        private bool MonthsAreEqual(int month)
        {
            int holidayMonth = this.Month;
            return holidayMonth == -1 || month == holidayMonth;
        }

        // This function tells us if the day can fall into this holiday.
        // Holidays are of the typical pattern (ie. 4th Thursday of Nov) as
        // opposed to a true day of the month.
        private bool DaysAreEqual(DateTime date)
        {
            DayPosition pos = this.DayPosition;
            switch (this.DayType)
            {
                case DayType.Day:
                    // For DayType.Day, Last means the final calendar day of the month. Any other
                    // position is read as a day number, so Third means the 3rd.
                    if (pos == DayPosition.Last)
                    {
                        return date.Day == DateTime.DaysInMonth(date.Year, date.Month);
                    }
                    else
                    {
                        return date.Day == (int) pos;
                    }
                case DayType.WeekDay:
                    int day;
                    return IsWeekDay(date.DayOfWeek) &&
                        GetNthDay(date.Year, date.Month, out day) &&
                        date.Day == day;
                case DayType.WeekEndDay:
                    int dayWE;
                    return !IsWeekDay(date.DayOfWeek) &&
                        GetNthDay(date.Year, date.Month, out dayWE) &&
                        date.Day == dayWE;
                case DayType.Sunday:
                case DayType.Monday:
                case DayType.Tuesday:
                case DayType.Wednesday:
                case DayType.Thursday:
                case DayType.Friday:
                case DayType.Saturday:
                default:
                    int dayPos;
                    // This relies on the Sunday through Saturday DayType values having the same
                    // integers as System.DayOfWeek.
                    return (int) date.DayOfWeek == (int)this.DayType &&
                        GetNthDay(date.Year, date.Month, out dayPos) &&
                        date.Day == dayPos;
            }
        }

        private static bool IsWeekDay(DayOfWeek day)
        {
            return (day != DayOfWeek.Saturday &&
                    day != DayOfWeek.Sunday);
        }

        private bool GetNthDay(int year, int month, out int day)
        {
            DayPosition pos = this.DayPosition;
            switch (pos)
            {
                default:
                    day = 1;
                    DateTime currentDate = new DateTime(year, month, day);
                    int ordinal = (int) pos;
                    int currentOrdinal = 0;

                    int maxDays = DateTime.DaysInMonth(year, month);
                    // The test is day <= maxDays, so the month's final day is checked as well.
                    while (day <= maxDays)
                    {
                        if (DayOfWeekMatches(currentDate.DayOfWeek))
                        {
                            // The ordinal is the integer value of the DayPosition. For example,
                            // Fourth with Thursday counts Thursdays until the count reaches the
                            // ordinal, giving 22–28 November.
                            if (++currentOrdinal == ordinal)
                            {
                                return true;
                            }
                        }
                        ++day;
                        currentDate = currentDate.AddDays(1);
                    }
                    return false;
                case DayPosition.Last:
                    day = DateTime.DaysInMonth(year, month);
                    currentDate = new DateTime(year, month, day);
                    // The walk goes back from month end to the closest matching weekday. Every
                    // weekday type occurs in the last seven days, so the loop always ends.
                    while (!DayOfWeekMatches(currentDate.DayOfWeek))
                    {
                        --day;
                        currentDate = currentDate.AddDays(-1);
                    }
                    return true;
            }
        }

        private bool DayOfWeekMatches(DayOfWeek dayOfWeek)
        {
            switch (this.DayType)
            {
                case DayType.Day:
                    return true;
                case DayType.WeekDay:
                    return IsWeekDay(dayOfWeek);
                case DayType.WeekEndDay:
                    return !IsWeekDay(dayOfWeek);
                case DayType.Sunday:
                case DayType.Monday:
                case DayType.Tuesday:
                case DayType.Wednesday:
                case DayType.Thursday:
                case DayType.Friday:
                case DayType.Saturday:
                default:
                    // This depends on the named DayType values matching the integers of
                    // System.DayOfWeek.
                    return (dayOfWeek == (DayOfWeek)this.DayType);
            }
        }

        // FIELDS

        // Private class-local attrs and values
        static readonly XMLTag TAG_NAME        = XMLTagStrings.GetTag("HOLIDAY");
        static readonly XMLTag ATTR_ID         = XMLTagStrings.GetTag("id");
        static readonly XMLTag ATTR_DESC       = XMLTagStrings.GetTag("desc");
        static readonly XMLTag ATTR_IS_PATTERN = XMLTagStrings.GetTag("isPattern");
        static readonly XMLTag ATTR_MONTH      = XMLTagStrings.GetTag("month");
        static readonly XMLTag ATTR_DAY        = XMLTagStrings.GetTag("day");
        static readonly XMLTag ATTR_DAY_TYPE   = XMLTagStrings.GetTag("dayType");
        static readonly XMLTag ATTR_DAY_POSITION = XMLTagStrings.GetTag("dayPosition");
        static readonly XMLTag ATTR_IS_SYSTEM  = XMLTagStrings.GetTag("isSystem");

        const string ID_PREFIX = "HOL";
    } // HolidayDoc class
} // namespace
