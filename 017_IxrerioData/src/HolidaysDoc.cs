using System;
using System.Collections.Generic;

namespace Ixrerio.Data
{
	using Core.Sys;
    using Ixrerio.Data.Res;

    /// <summary>
    /// Holidays doc
    /// </summary>
    public class HolidaysDoc : XactDocContainer<HolidayDoc>
    {
        public static List<HolidayDoc> AvailableSystemHolidays
        {
            get
            {
                // A new list with new docs is built on every access, so callers may change it
                // without touching any stored holidays. The docs are not attached to any
                // container.
                List<HolidayDoc> holidays = new List<HolidayDoc>() // Ids must start at 1
				{
					CreateHoliday(1, RS.PROJMAN_NEW_YEARS_DAY,  1,1),
					CreateHoliday(2, RS.PROJMAN_MEMORIAL_DAY,   DayPosition.Last,DayType.Monday,   5),
					CreateHoliday(3, RS.PROJMAN_INDEPENDENCE_DAY,  4,7),
					CreateHoliday(4, RS.PROJMAN_LABOR_DAY,      DayPosition.First,DayType.Monday, 9),
					CreateHoliday(5, RS.PROJMAN_THANKSGIVING_DAY,DayPosition.Fourth,DayType.Thursday, 11),
					CreateHoliday(6, RS.PROJMAN_CHRISTMAS_DAY,  25,12),
				};
                return holidays;
            }
        }

        /// <summary>
        /// Note the argument order is day, then month. For example, (4, 7) means 4 July.
        /// </summary>
        private static HolidayDoc CreateHoliday(int id, string description, int day, int month)
        {
            HolidayDoc doc = new HolidayDoc();
            doc.ID = id;
            doc.Description = description;
            doc.Day = day;
            doc.Month = month;
            doc.IsMonthAndDay = true;
            doc.IsSystem = true;
            return doc;
        }

        private static HolidayDoc CreateHoliday(int id, string description, DayPosition dayPosition, DayType dayType, int month)
        {
            HolidayDoc doc = new HolidayDoc();
            doc.ID = id;
            doc.Description = description;
            doc.DayPosition = dayPosition;
            doc.DayType = dayType;
            doc.Month = month;
            doc.IsMonthAndDay = false;
            doc.IsSystem = true;
            return doc;
        }

		/// <summary>
		/// Creates default HolidaysDoc
		/// </summary>
		public HolidaysDoc() 
            : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
        /// <param name="peer"></param>
        public HolidaysDoc([NotNull] HolidaysDoc peer)
            : base(peer)
		{
		}

        /// <summary>
		/// Creates appropriate XML structure underneath of parent
		/// </summary>
        /// <param name="parent"></param>
        public HolidaysDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Gets the next available ID.
        /// </summary>
        public int NextAvailableID
        {
            get
            {
                // The result is one more than the largest existing ID. An empty container gives 1,
                // and gaps left by removals are not reused.
                int id = 0;
                HolidayDoc holidayDoc;
                if (GetFirst(out holidayDoc))
                {
                    do
                    {
                        int holidayID = holidayDoc.ID;
                        if (holidayID > id)
                            id = holidayID;
                    }
                    while (GetNext(ref holidayDoc));
                }

                return ++id;
            }
        }

        /// <summary>
        /// Gets the Holiday by its ID.
        /// </summary>
        /// <param name="holidayID"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public bool GetByID(int holidayID, out HolidayDoc doc)
        {
            // This is a linear scan that returns the first match. When it returns false, doc holds
            // whatever GetFirst/GetNext left in it.
            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.ID == holidayID)
                    {
                        return true;
                    }
                }
                while (GetNext(ref doc));
            }
            return false;
        }

        /// <summary>
        /// Removes the holiday by its ID.
        /// </summary>
        /// <param name="holidayID"></param>
        public void Remove(int holidayID)
        {
            // Nothing happens when no holiday has this ID.
            HolidayDoc doc;
            if (GetByID(holidayID, out doc))
                Remove(doc);
        }

        /// <summary>
        /// Determines whether the specified holiday date is a defined holiday
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public string GetHolidayDescription(DateTime date)
        {
            HolidayDoc doc;
            // The first holiday in document order that matches wins. An empty string means none
            // matched.
            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.IsHoliday(date))
                    {
                        return doc.Description;
                    }
                }
                while (GetNext(ref doc));
            }
            return "";
        }


        /// <summary>
        /// Determines whether the specified holiday day and month is a defined holiday
        /// </summary>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <returns></returns>
        public string GetHolidayDescription(int month, int day)
        {
            // Only fixed day-and-month holidays can match here; pattern holidays always return
            // false.
            foreach (HolidayDoc doc in this)
            {
                if (doc.IsHoliday(month, day))
                    return doc.Description;
            }
            return "";
        }

        /// <summary>
        /// Determines whether the specified holiday day and month is a defined holiday
        /// </summary>
        /// <param name="dayPos"></param>
        /// <param name="dayType"></param>
        /// <param name="month"></param>
        /// <returns></returns>
        public string GetHolidayDescription(DayPosition dayPos, DayType dayType, int month)
        {
            // Only pattern holidays can match, and the month must be equal exactly. A month of -1
            // does not act as a wildcard here.
            foreach (HolidayDoc doc in this)
            {
                if (doc.IsHoliday(dayPos, dayType, month))
                    return doc.Description;
            }
            return "";
        }

        // FIELDS

        // Private class-local attrs and values
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("HOLIDAYS");
    } // HolidaysDoc class
} // namespace
