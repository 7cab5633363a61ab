using Core.Sys;
using System.Globalization;

namespace Core.MP.Model
{
    /// <summary>
    /// Holds a time of day as 24-hour hours and minutes plus a date part. The date is MinValue
    /// until the first edit and today's date after it.
    /// </summary>
    public class TimeOnlyModel : IModel
    {
        #region Fields

        /// <summary>
        /// These are read once, when the type is first used, so a later change of UI culture does
        /// not change the AM/PM designators.
        /// </summary>
        private static readonly DateTimeFormatInfo _dateTimeFormat = CultureInfo.CurrentUICulture.DateTimeFormat;
        private static readonly string amText = _dateTimeFormat.AMDesignator;
        private string _amPm = amText;
        private static readonly string pmText = _dateTimeFormat.PMDesignator;

        private int _year;
        private int _month;
        private int _day;
        private int _hours;    // always military time
        private int _minutes;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Getter: Gets combined Time from three fields.
        /// Setter: splits time into the three fields. Setting this to a value now() or higher will never break binding.
        /// </summary>
        [NotNull]
        public XWDateTime Time
        {
            get
            {
                return GetTimeFromField();
            }
            set
            {
                Hours = value.Hour;
                Minutes = value.Minute;
                // Hours of 12 or more give the PM designator. For example 13:05 gives PM and 00:30
                // gives AM.
                AmPm = Hours >= 12 ? pmText : amText;
                // Already done by the Hours and Minutes setters; calling it again only refreshes
                // the date to today.
                RemoveTimeMinValue();
            }
        }

        /// <summary>
        /// Gets/sets hours, ALWAYS military time.
        /// setting this to a value now() or higher will never break binding.
        /// </summary>
        public int Hours
        {
            get
            {
                return _hours;
            }
            set
            {
                _hours = value;
                // Any edit moves the date part off MinValue. That keeps the MinValue state from
                // locking the fields and breaking two-way binding.
                RemoveTimeMinValue();
            }
        }

        /// <summary>
        /// Gets/sets minutes. Setting this to a value now() or higher will never break binding.
        /// </summary>
        public int Minutes
        {
            get
            {
                return _minutes;
            }
            set
            {
                _minutes = value;
                RemoveTimeMinValue();
            }
        }

        /// <summary>
        /// Gets/sets the AmPm value of the DateTime
        /// </summary>
        public string AmPm
        {
            get
            {
                return _amPm;
            }
            set
            {
                // This is only stored. It is never used to change Hours, so setting PM does not
                // add 12.
                _amPm = value;
            }
        }

        #endregion Properties

        #region .ctor

        public TimeOnlyModel()
        {
            // The date part starts from MinValue, so an unedited model returns the MinValue date
            // with hour 0 and minute 0.
            var time = new XWDateTime(System.DateTime.MinValue, SaveFormat.DateTime);

            // Locks Hour, Minute and AM/PM to Min time. Breaks 2-way binding in views
            _year = time.Year;
            _month = time.Month;
            _day = time.Day;
        }

        #endregion .ctor

        #region Methods

        /// <summary>
        /// All time is stored as military time
        /// </summary>
        [NotNull]
        private XWDateTime GetTimeFromField()
        {
            // Seconds are always 0. Hours or minutes outside the valid ranges are passed on
            // unchanged to the XWDateTime constructor.
            var time = new XWDateTime(_year, _month, _day, Hours, Minutes, 0, SaveFormat.DateTime);
            return time;
        }

        private void RemoveTimeMinValue()
        {
            var time = new XWDateTime(true);

            // Unlocks year month and day to allow UI to edit them.
            _year = time.Year;
            _month = time.Month;
            _day = time.Day;
        }

        #endregion Methods
    }
}
