using System;

namespace Ixrerio.Data
{
	using Core.Sys;

    /// <summary>
    /// SchedulableDays doc
    /// </summary>
    public class SchedulableDaysDoc : XactDoc
    {
        // Constructor

        /// <summary>
        /// Creates default SchedulableDaysDoc
        /// </summary>
        public SchedulableDaysDoc()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="peer"></param>
        public SchedulableDaysDoc([NotNull] SchedulableDaysDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Creates appropriate XML structure underneath of parent
        /// </summary>
        /// <param name="parent"></param>
		public SchedulableDaysDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
		{
		}

        // Properties

        /// <summary>
        /// Number of prior days
        /// </summary>
        public int NumPriorDays
        {
            // Read and written straight to the XML attribute with no range check; the getter
            // returns whatever the document holds.
            get { return ReadInt(ATTR_NUM_PRIOR_DAYS); }
            set { Write(ATTR_NUM_PRIOR_DAYS, value); }
        }

        /// <summary>
        /// Automatic percent complete
        /// </summary>
        public bool AutoPercentComplete
        {
            get { return ReadBool(ATTR_AUTO_PERCENT_COMPLETE); }
            set { Write(ATTR_AUTO_PERCENT_COMPLETE, value); }
        }

        /// <summary>
        /// Hours on Sunday
        /// </summary>
        public int SundayHours
        {
            get { return ReadInt(ATTR_SUN_HRS); }
            set { Write(ATTR_SUN_HRS, value); }
        }

        /// <summary>
        /// Hours on Monday
        /// </summary>
        public int MondayHours
        {
            get { return ReadInt(ATTR_MON_HRS); }
            set { Write(ATTR_MON_HRS, value); }
        }

        /// <summary>
        /// Hours on Tuesday
        /// </summary>
        public int TuesdayHours
        {
            get { return ReadInt(ATTR_TUE_HRS); }
            set { Write(ATTR_TUE_HRS, value); }
        }

        /// <summary>
        /// Hours on Wednesday
        /// </summary>
        public int WednesdayHours
        {
            get { return ReadInt(ATTR_WED_HRS); }
            set { Write(ATTR_WED_HRS, value); }
        }

        /// <summary>
        /// Hours on Thursday
        /// </summary>
        public int ThursdayHours
        {
            get { return ReadInt(ATTR_THU_HRS); }
            set { Write(ATTR_THU_HRS, value); }
        }

        /// <summary>
        /// Hours on Friday
        /// </summary>
        public int FridayHours
        {
            get { return ReadInt(ATTR_FRI_HRS); }
            set { Write(ATTR_FRI_HRS, value); }
        }

        /// <summary>
        /// Hours on Saturday
        /// </summary>
        public int SaturdayHours
        {
            get { return ReadInt(ATTR_SAT_HRS); }
            set { Write(ATTR_SAT_HRS, value); }
        }

        /// <summary>
        /// Computer work start time on Sundays
        /// </summary>
        public XWDateTime SundayStartTime
        {
            get { return ReadDateTime(ATTR_SUN_START); }
            set { Write(ATTR_SUN_START, value); }
        }

        /// <summary>
        /// Computer work start time on Mondays
        /// </summary>
        public XWDateTime MondayStartTime
        {
            get { return ReadDateTime(ATTR_MON_START); }
            set { Write(ATTR_MON_START, value); }
        }

        /// <summary>
        /// Computer work start time on Tuesdays
        /// </summary>
        public XWDateTime TuesdayStartTime
        {
            get { return ReadDateTime(ATTR_TUE_START); }
            set { Write(ATTR_TUE_START, value); }
        }

        /// <summary>
        /// Computer work start time on Wednesdays
        /// </summary>
        public XWDateTime WednesdayStartTime
        {
            get { return ReadDateTime(ATTR_WED_START); }
            set { Write(ATTR_WED_START, value); }
        }

        /// <summary>
        /// Computer work start time on Thursdays
        /// </summary>
        public XWDateTime ThursdayStartTime
        {
            get { return ReadDateTime(ATTR_THU_START); }
            set { Write(ATTR_THU_START, value); }
        }

        /// <summary>
        /// Computer work start time on Fridays
        /// </summary>
        public XWDateTime FridayStartTime
        {
            get { return ReadDateTime(ATTR_FRI_START); }
            set { Write(ATTR_FRI_START, value); }
        }

        /// <summary>
        /// Computer work start time on Saturdays
        /// </summary>
        public XWDateTime SaturdayStartTime
        {
            get { return ReadDateTime(ATTR_SAT_START); }
            set { Write(ATTR_SAT_START, value); }
        }

        /// <summary>
        /// Color of work time
        /// </summary>
        public int WorkTimeColorARGB
        {
            get 
            { 
                // A stored value of zero counts as unset and the default colour is returned
                // instead. The side effect is that fully transparent black (0x00000000) can never
                // be kept, since it reads back as the default.
                int n = ReadInt(ATTR_WORK_TIME_COLOR);
                if (n == 0)
                    n = _workTimeDefaultColorARGB;
                return n;
            }
            set { Write(ATTR_WORK_TIME_COLOR, value); }
        }

        /// <summary>
        /// Color of non-work time
        /// </summary>
        public int NonWorkTimeColorARGB
        {
            get
            {
                // Zero is taken as unset here too, so the non-work default comes back for an
                // absent attribute or for 0x00000000.
                int n = ReadInt(ATTR_NONWORK_TIME_COLOR);
                if (n == 0)
                    n = _nonWorkTimeDefaultColorARGB;
                return n;
            }
            set { Write(ATTR_NONWORK_TIME_COLOR, value); }
        }

        /// <summary>
        /// Color of time off
        /// </summary>
        public int TimeOffColorARGB
        {
            get
            {
                // As with the other colours, zero is replaced by the time-off default when read.
                int n = ReadInt(ATTR_TIME_OFF_COLOR);
                if (n == 0)
                    n = _timeOffDefaultColorARGB;
                return n;
            }
            set { Write(ATTR_TIME_OFF_COLOR, value); }
        }

        /// <summary>
        /// Color of percent complete in activity or task
        /// </summary>
        public int PercentCompleteColorARGB
        {
            get
            {
                // Zero is replaced by the percent-complete default when read.
                int n = ReadInt(ATTR_PERCENT_COMPLETE_COLOR);
                if (n == 0)
                    n = _percentCompleteDefaultColorARGB;
                return n;
            }
            set { Write(ATTR_PERCENT_COMPLETE_COLOR, value); }
        }

        /// <summary>
        /// Color of base line in activity or task
        /// </summary>
        public int BaseLineColorARGB
        {
            get
            {
                // Zero is replaced by the base-line default when read.
                int n = ReadInt(ATTR_BASE_LINE_COLOR);
                if (n == 0)
                    n = _baseLineDefaultColorARGB;
                return n;
            }
            set { Write(ATTR_BASE_LINE_COLOR, value); }
        }

        /// <summary>
        /// ARGB literals above 0x7FFFFFFF need unchecked to fit in a signed int. For example,
        /// 0xFF00008B is stored as a negative number because its alpha byte sets the sign bit.
        /// </summary>
        const int _workTimeDefaultColorARGB       = unchecked((int) 0xFF00008B); // Dark blue
        const int _nonWorkTimeDefaultColorARGB    = unchecked((int) 0xFF87CEEB); // Sky blue
        const int _timeOffDefaultColorARGB        = unchecked((int) 0xFFA9A9A9); // Dark gray
        const int _percentCompleteDefaultColorARGB= unchecked((int) 0xFF8B0000); // Dark red
        /// <summary>
        /// The alpha byte 0x7F makes this colour about half opaque, and because that byte is below
        /// 0x80 the int stays positive.
        /// </summary>
        const int _baseLineDefaultColorARGB       = unchecked((int) 0x7FC50C00); // Transparent red

        /// <summary>
        /// Default color for work time
        /// </summary>
        public int WorkTimeDefaultColorARGB
        {
            get { return _workTimeDefaultColorARGB; }
        }

        /// <summary>
        /// Default color for non-work time
        /// </summary>
        public int NonWorkTimeDefaultColorARGB
        {
            get { return _nonWorkTimeDefaultColorARGB; }
        }

        /// <summary>
        /// Default color for time off
        /// </summary>
        public int TimeOffDefaultColorARGB
        {
            get { return _timeOffDefaultColorARGB; }
        }

        /// <summary>
        /// Default color for percent complete in activity or task
        /// </summary>
        public int PercentCompleteDefaultColorARGB
        {
            get { return _percentCompleteDefaultColorARGB; }
        }

        /// <summary>
        /// Default color for base line in activity or task
        /// </summary>
        public int BaseLineDefaultColorARGB
        {
            get { return _baseLineDefaultColorARGB; }
        }

        /// <summary>
        /// Defined holidays
        /// </summary>
        [NotNull]
        public HolidaysDoc Holidays
        {
            get
            {
                // The sub-doc is created on first access under this element and cached.
                // DestroySubElements clears the cache so it can be created again.
                if (this._holidays == null)
                {
                    this._holidays = new HolidaysDoc(this);
                }
                return this._holidays;
            }
            set
            {
                // The setter copies the content of value into the owned sub-doc through Assign and
                // keeps the existing instance; it does not replace the reference.
                Holidays.Assign(value);
            }
        }

        /// <summary>
		/// Company Header Doc
		/// </summary>
        [NotNull]
		public CompanyHeaderDoc CompanyHeader
		{
			get
			{
                // This is created lazily and cached like Holidays. Assigning to the property
                // copies into the cached doc.
                if (this._compHeader == null)
				{
                    this._compHeader = new CompanyHeaderDoc(this);
				}
                return this._compHeader;
			}
			set
			{
				CompanyHeader.Assign(value);
			}
		}

        /// <summary>
        /// String representing the current import phase
        /// </summary>
        public string ImportPhase
        {
            get { return ReadString(ATTR_IMPORT_PHASE); }
            set { Write(ATTR_IMPORT_PHASE, value); }
        }

        /// <summary>
        /// Indicates if we should be auto-suggesting resources in the Task window.
        /// </summary>
        public bool SuggestResources
        {
            get { return ReadBool(ATTR_SUGGEST_RESOURCES); }
            set { Write(ATTR_SUGGEST_RESOURCES, value); }
        }

		/// <summary>
		/// Destroy owned sub-docs
		/// </summary>
		protected override void DestroySubElements()
		{
            // Enable lazy creation
            this._holidays = null;
            // Both sub-doc references must be cleared. A stale reference would point at XML that
            // has been destroyed, and nulling it makes the next getter call build a fresh one.
            this._compHeader = null;
		}

        /// <summary>
        /// Return the mount of hours scheduled for the day of week contained in the specified date
        /// </summary>
        /// <param name="day">The computer datetime value to get the hours for.</param>
        /// <returns>The mount of hours scheduled for the day of week contained in the specified date</returns>
        public int GetDayOfWeekHours([NotNull] XWDateTime day)
        {
            // This stays 0 only if DayOfWeek holds a value outside the seven named days.
            int ret = 0;
            // Only the weekday of day is used; its date and time-of-day are ignored.
            switch (day.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    ret = this.MondayHours;
                    break;

                case DayOfWeek.Tuesday:
                    ret = this.TuesdayHours;
                    break;

                case DayOfWeek.Wednesday:
                    ret = this.WednesdayHours;
                    break;

                case DayOfWeek.Thursday:
                    ret = this.ThursdayHours;
                    break;

                case DayOfWeek.Friday:
                    ret = this.FridayHours;
                    break;

                case DayOfWeek.Saturday:
                    ret = this.SaturdayHours;
                    break;

                case DayOfWeek.Sunday:
                    ret = this.SundayHours;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Return this schedule's start time of the specified day of week
        /// </summary>
        /// <param name="dayOfWeek">The ixrerio day of week value to get the hours for.</param>
        /// <returns>The computer work start time on the specified day of week</returns>
        public XWDateTime GetDayOfWeekStartTime(DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Sunday:
                    return this.SundayStartTime;

                case DayOfWeek.Monday:
                    return this.MondayStartTime;

                case DayOfWeek.Tuesday:
                    return this.TuesdayStartTime;

                case DayOfWeek.Wednesday:
                    return this.WednesdayStartTime;

                case DayOfWeek.Thursday:
                    return this.ThursdayStartTime;

                case DayOfWeek.Friday:
                    return this.FridayStartTime;

                case DayOfWeek.Saturday:
                    return this.SaturdayStartTime;

                // Values outside the seven named days fall back to Monday's start time.
                default:
                    return this.MondayStartTime;
            }
        }

        /// <summary>
        /// Return this schedule's finish time of the specified day of week
        /// </summary>
        /// <param name="dayOfWeek">The ixrerio day of week value to get the hours for.</param>
        /// <returns>The computer work finish time on the specified day of week</returns>
        public XWDateTime GetDayOfWeekFinishTime(DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Sunday:
                    // The finish time is the start time plus that day's whole hours. For example,
                    // a start of 08:00 with 9 hours gives 17:00. The result is wrapped in a new
                    // XWDateTime.
                    return new XWDateTime(this.SundayStartTime.AddHours(this.SundayHours));

                case DayOfWeek.Monday:
                    return new XWDateTime(this.MondayStartTime.AddHours(this.MondayHours));

                case DayOfWeek.Tuesday:
                    return new XWDateTime(this.TuesdayStartTime.AddHours(this.TuesdayHours));

                case DayOfWeek.Wednesday:
                    return new XWDateTime(this.WednesdayStartTime.AddHours(this.WednesdayHours));

                case DayOfWeek.Thursday:
                    return new XWDateTime(this.ThursdayStartTime.AddHours(this.ThursdayHours));

                case DayOfWeek.Friday:
                    return new XWDateTime(this.FridayStartTime.AddHours(this.FridayHours));

                case DayOfWeek.Saturday:
                    return new XWDateTime(this.SaturdayStartTime.AddHours(this.SaturdayHours));

                // An unnamed day value falls back to Monday's start and hours, matching
                // GetDayOfWeekStartTime.
                default:
                    return new XWDateTime(this.MondayStartTime.AddHours(this.MondayHours));
            }
        }

        // FIELDS

        // Private class-local attrs and values
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SCHEDULABLE_DAYS");

        // Number of prior days
        static readonly XMLTag ATTR_NUM_PRIOR_DAYS = XMLTagStrings.GetTag("numPriorDays");

        // Here is a weekly schedule
        static readonly XMLTag ATTR_SUN_HRS = XMLTagStrings.GetTag("sunHrs");
        static readonly XMLTag ATTR_MON_HRS = XMLTagStrings.GetTag("monHrs");
        static readonly XMLTag ATTR_TUE_HRS = XMLTagStrings.GetTag("tueHrs");
        static readonly XMLTag ATTR_WED_HRS = XMLTagStrings.GetTag("wedHrs");
        static readonly XMLTag ATTR_THU_HRS = XMLTagStrings.GetTag("thuHrs");
        static readonly XMLTag ATTR_FRI_HRS = XMLTagStrings.GetTag("friHrs");
        static readonly XMLTag ATTR_SAT_HRS = XMLTagStrings.GetTag("satHrs");

        // Here are the computer work start times for the weekly schedule
        static readonly XMLTag ATTR_SUN_START = XMLTagStrings.GetTag("sunStartTime");
        static readonly XMLTag ATTR_MON_START = XMLTagStrings.GetTag("monStartTime");
        static readonly XMLTag ATTR_TUE_START = XMLTagStrings.GetTag("tueStartTime");
        static readonly XMLTag ATTR_WED_START = XMLTagStrings.GetTag("wedStartTime");
        static readonly XMLTag ATTR_THU_START = XMLTagStrings.GetTag("thuStartTime");
        static readonly XMLTag ATTR_FRI_START = XMLTagStrings.GetTag("friStartTime");
        static readonly XMLTag ATTR_SAT_START = XMLTagStrings.GetTag("satStartTime");

        // Representing the current import phase
        static readonly XMLTag ATTR_IMPORT_PHASE = XMLTagStrings.GetTag("importPhase");

        // Indicates if we should be auto-suggesting resources in the Task window.
        static readonly XMLTag ATTR_SUGGEST_RESOURCES = XMLTagStrings.GetTag("suggestResources");

        // Indicates if we should be auto-calculate percent complete of the Project.
        static readonly XMLTag ATTR_AUTO_PERCENT_COMPLETE = XMLTagStrings.GetTag("autoPercentComplete");

        // Preferred colors
        static readonly XMLTag ATTR_WORK_TIME_COLOR       = XMLTagStrings.GetTag("workTimeColor");
        static readonly XMLTag ATTR_NONWORK_TIME_COLOR    = XMLTagStrings.GetTag("nonWorkTimeColor");
        static readonly XMLTag ATTR_TIME_OFF_COLOR        = XMLTagStrings.GetTag("timeOffColor");
        static readonly XMLTag ATTR_PERCENT_COMPLETE_COLOR= XMLTagStrings.GetTag("percentCompleteColor");
        static readonly XMLTag ATTR_BASE_LINE_COLOR       = XMLTagStrings.GetTag("baseLineColor");

        // Owned sub-docs
        private HolidaysDoc _holidays;
        private CompanyHeaderDoc _compHeader;
    }
} // namespace
