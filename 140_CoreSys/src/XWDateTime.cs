/*
 * Wraps a DateTime together with a SaveFormat that says whether only the date, the date and time,
 * or a time with a zone is kept, and turns it to and from a text form of year-month-day, an
 * optional "T" time and an optional "Z". Writing goes through ToDb or Serialize, which convert a
 * TimeZone value to UTC before formatting. Reading goes through FromDb or Deserialize, which parse
 * the date, then the time, then any offset, and turn a TimeZone value back into local time. The
 * Data property ties this pair to data-contract serialization, so a round trip keeps both the
 * moment and the format. Arithmetic returns new instances and clamps to the DateTime range instead
 * of throwing, and the comparison operators sort null before every value.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace Core.Sys
{
    [DataContract]
    public class XWDateTime : IEquatable<XWDateTime>, IComparable<XWDateTime>, IComparable
    {
        /// <summary>
        /// Seven hours, the same amount that TranslateFromXMLZoneString works with as the literal
        /// 420 minutes.
        /// </summary>
        internal const int HRS_DIFF_ON_MOUNTAIN_TIME = 7;
        /// <summary>
        /// Empty means exactly DateTime.MinValue; IsEmpty tests for it and ToDb writes such a value
        /// as an empty string.
        /// </summary>
        private DateTime _dateTime = DateTime.MinValue;
        /// <summary>
        /// Date means no time part: SavesTime is false, ToString prints only the short date, and
        /// ToDb leaves out the time.
        /// </summary>
        private SaveFormat _saveFormat = SaveFormat.Date;

        /// <summary>
        /// The getter formats through ToDb, so an empty value serializes as "" and a TimeZone value
        /// is written in UTC; the setter parses through FromDb with conversion to local time, so ""
        /// or null comes back as MinValue with SaveFormat.Date. This setter is the only member that
        /// changes an existing instance.
        /// </summary>
        [DataMember]
        public string Data
        {
            get
            {
                return ToDb(this);
            }
            set
            {
                XWDateTime val = FromDb(value);
                _dateTime = val.DateTime;
                _saveFormat = val.SaveFormat;
            }
        }

        /// <summary>
        /// Every other constructor chains here; the DateTime keeps its Kind, which
        /// GetStringFromXMLDateTime checks before converting to UTC.
        /// </summary>
        public XWDateTime(DateTime dateTime, SaveFormat saveFormat)
        {
            _dateTime = dateTime;
            _saveFormat = saveFormat;
        }

        /// <summary>
        /// A bare DateTime defaults to SaveFormat.DateTime, so its time is kept, unlike the
        /// year-month-day constructors, which default to Date.
        /// </summary>
        public XWDateTime(DateTime dateTime)
            : this(dateTime, SaveFormat.DateTime)
        {
        }

        public XWDateTime(XWDateTime peer)
            : this(peer._dateTime, peer._saveFormat)
        {
        }

        public XWDateTime()
            : this(DateTime.MinValue, SaveFormat.Date)
        {
        }

        /// <summary>
        /// True takes DateTime.Now with SaveFormat.DateTime; false gives the empty value with
        /// SaveFormat.Date.
        /// </summary>
        public XWDateTime(bool getCurrentTime)
            : this(getCurrentTime, getCurrentTime ? SaveFormat.DateTime : SaveFormat.Date)
        {
        }

        /// <summary>
        /// DateTime.Now has Kind Local, so a TimeZone value made here is converted from local time
        /// to UTC when written.
        /// </summary>
        public XWDateTime(bool getCurrentTime, SaveFormat saveFormat)
            : this(getCurrentTime ? DateTime.Now : DateTime.MinValue, saveFormat)
        {
        }

        public XWDateTime(int year, int month, int day)
            : this(year, month, day, SaveFormat.Date)
        {
        }

        public XWDateTime(int year, int month, int day, SaveFormat saveFormat)
            : this(GetValidDateTime(year, month, day, 0, 0, 0, 0), saveFormat)
        {
        }

        public XWDateTime(int year, int month, int day, int hour, int minute, int second)
            : this(year, month, day, hour, minute, second, SaveFormat.DateTime)
        {
        }

        public XWDateTime(int year, int month, int day, int hour, int minute, int second, SaveFormat saveFormat)
            : this(GetValidDateTime(year, month, day, hour, minute, second, 0), saveFormat)
        {
        }

        /// <summary>
        /// A year, month or day of zero or less becomes 1, so (0, 0, 0) gives DateTime.MinValue and
        /// reads as empty. Values above their range, and any out-of-range hour, minute, second or
        /// millisecond, are passed on unchanged, and the DateTime constructor throws
        /// ArgumentOutOfRangeException for them.
        /// </summary>
        private static DateTime GetValidDateTime(int year, int month, int day, int hour, int minute, int second, int millisecond)
        {
            int year2 = (year > 0) ? year : 1;
            int month2 = (month > 0) ? month : 1;
            int num = (day > 0) ? day : 1;
            return new DateTime(year2, month2, num, hour, minute, second, millisecond);
        }

        /// <summary>
        /// Counts seconds from midnight at the 1900-01-01 base that GetNumSeconds also uses, so
        /// 86400 gives midnight on the second day of 1900; the result keeps a time.
        /// </summary>
        public static XWDateTime CreateFromNumSeconds(uint numSeconds)
        {
            return new XWDateTime(new DateTime(1900, 1, 1, 0, 0, 0).AddSeconds(numSeconds), SaveFormat.DateTime);
        }

        /// <summary>
        /// Only the exact minimum tick counts as empty here, whereas IsNullOrEmpty treats any
        /// moment in year 1 as empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return _dateTime == DateTime.MinValue;
            }
        }

        public static bool IsNullOrEmpty(XWDateTime dt)
        {
            if (dt == null || dt.Year == 1)
            {
                return true;
            }
            return false;
        }

        public SaveFormat SaveFormat
        {
            get
            {
                return _saveFormat;
            }
        }

        /// <summary>
        /// Keeps the moment and changes only the format; switching to Date does not drop the time
        /// from DateTime, it only stops the time from being written or printed.
        /// </summary>
        public XWDateTime WithSaveFormat(SaveFormat saveFormat)
        {
            return new XWDateTime(_dateTime, saveFormat);
        }

        /// <summary>
        /// True for every format other than Date, so both DateTime and TimeZone values write a time
        /// in ToDb.
        /// </summary>
        public bool SavesTime
        {
            get
            {
                return _saveFormat != SaveFormat.Date;
            }
        }

        /// <summary>
        /// Only TimeZone values are converted to UTC when written and back to local time when read,
        /// and only they get a trailing "Z".
        /// </summary>
        public bool SavesTimeZone
        {
            get
            {
                return _saveFormat == SaveFormat.TimeZone;
            }
        }

        public DateTime DateTime
        {
            get
            {
                return _dateTime;
            }
        }

        public DateTime Date
        {
            get
            {
                return _dateTime.Date;
            }
        }

        public int Year
        {
            get
            {
                return _dateTime.Year;
            }
        }

        public int Month
        {
            get
            {
                return _dateTime.Month;
            }
        }

        public int Day
        {
            get
            {
                return _dateTime.Day;
            }
        }

        public int Hour
        {
            get
            {
                return _dateTime.Hour;
            }
        }

        public int Minute
        {
            get
            {
                return _dateTime.Minute;
            }
        }

        public int Second
        {
            get
            {
                return _dateTime.Second;
            }
        }

        public int Millisecond
        {
            get
            {
                return _dateTime.Millisecond;
            }
        }

        public long Ticks
        {
            get
            {
                return _dateTime.Ticks;
            }
        }

        public DayOfWeek DayOfWeek
        {
            get
            {
                return _dateTime.DayOfWeek;
            }
        }

        /// <summary>
        /// Builds a new instance on each call; it equals DateTime.MinValue with SaveFormat.Date, so
        /// IsEmpty is true for it.
        /// </summary>
        public static XWDateTime MinValue
        {
            get
            {
                return new XWDateTime(1, 1, 1, 0, 0, 0, SaveFormat.Date);
            }
        }

        /// <summary>
        /// Both tick counts are divided by 10,000,000 ticks per second before subtracting, so
        /// fractions of a second are dropped. The checked cast throws OverflowException for a
        /// moment before the 1900 base or more than uint.MaxValue seconds after it, while year 1
        /// and earlier return 0, so an empty value maps to 0. Example: noon on the second day of
        /// 1900 gives 86400 + 43200 = 129600.
        /// </summary>
        public uint GetNumSeconds()
        {
            if (Year <= 1) return 0;
            XWDateTime xWDateTime = new XWDateTime(1900, 1, 1, SaveFormat.Date);
            return checked((uint)(Ticks / 10000000L - xWDateTime.Ticks / 10000000L));
        }

        /// <summary>
        /// Equals(t1, null) resolves to the static object.Equals, so the null checks do not call
        /// the overloaded == again. Null sorts first: null &lt; x is true, x &lt; null is false,
        /// and two nulls are not less than each other.
        /// </summary>
        public static bool operator <(XWDateTime t1, XWDateTime t2)
        {
            bool t1IsNull = Equals(t1, null);
            bool t2IsNull = Equals(t2, null);
            if (t1IsNull && t2IsNull)
            {
                return false;
            }
            if (t2IsNull)
            {
                return false;
            }
            if (t1IsNull)
            {
                return true;
            }
            return t1.DateTime < t2.DateTime;
        }

        public static bool operator >(XWDateTime t1, XWDateTime t2)
        {
            bool t1IsNull = Equals(t1, null);
            bool t2IsNull = Equals(t2, null);
            if (t1IsNull && t2IsNull)
            {
                return false;
            }
            if (t2IsNull)
            {
                return true;
            }
            if (t1IsNull)
            {
                return false;
            }
            return t1.DateTime > t2.DateTime;
        }

        /// <summary>
        /// Two nulls count as equal, so &lt;= and &gt;= both return true for them.
        /// </summary>
        public static bool operator <=(XWDateTime t1, XWDateTime t2)
        {
            bool t1IsNull = Equals(t1, null);
            bool t2IsNull = Equals(t2, null);
            if (t1IsNull && t2IsNull)
            {
                return true;
            }
            if (t2IsNull)
            {
                return false;
            }
            if (t1IsNull)
            {
                return true;
            }
            return t1.DateTime <= t2.DateTime;
        }

        public static bool operator >=(XWDateTime t1, XWDateTime t2)
        {
            bool t1IsNull = Equals(t1, null);
            bool t2IsNull = Equals(t2, null);
            if (t1IsNull && t2IsNull)
            {
                return true;
            }
            if (t2IsNull)
            {
                return true;
            }
            if (t1IsNull)
            {
                return false;
            }
            return t1.DateTime >= t2.DateTime;
        }

        /// <summary>
        /// Gives the exact negation of ==, including the SaveFormat comparison.
        /// </summary>
        public static bool operator !=(XWDateTime t1, XWDateTime t2)
        {
            bool t1IsNull = Equals(t1, null);
            bool t2IsNull = Equals(t2, null);
            if (t1IsNull && t2IsNull)
            {
                return false;
            }
            if (t1IsNull || t2IsNull)
            {
                return true;
            }
            return t1.DateTime != t2.DateTime || t1.SaveFormat != t2.SaveFormat;
        }

        /// <summary>
        /// Unlike Equals and GetHashCode, which look only at the DateTime, == also requires the
        /// same SaveFormat, so a Date and a DateTime value at the same midnight are Equals-equal
        /// but not ==.
        /// </summary>
        public static bool operator ==(XWDateTime t1, XWDateTime t2)
        {
            bool t1IsNull = Equals(t1, null);
            bool t2IsNull = Equals(t2, null);
            if (t1IsNull && t2IsNull)
            {
                return true;
            }
            if (t1IsNull || t2IsNull)
            {
                return false;
            }
            return t1.DateTime == t2.DateTime && t1.SaveFormat == t2.SaveFormat;
        }

        /// <summary>
        /// Goes through ToString, so a Date value becomes a short date and any other format becomes
        /// the full current-culture date and time.
        /// </summary>
        public static implicit operator string(XWDateTime dt)
        {
            return dt.ToString();
        }

        /// <summary>
        /// If the result would leave the DateTime range, the ArgumentOutOfRangeException is caught
        /// and the value clamps to MinValue for a negative amount or to MaxValue otherwise, keeping
        /// the SaveFormat. Example: AddSeconds(1) on MaxValue gives MaxValue, and a clamp to
        /// MinValue makes the result read as empty.
        /// </summary>
        public XWDateTime AddSeconds(double value)
        {
            try
            {
                return new XWDateTime(_dateTime.AddSeconds(value), _saveFormat);
            }
            catch (ArgumentOutOfRangeException)
            {
                return new XWDateTime((value < 0.0) ? DateTime.MinValue : DateTime.MaxValue, _saveFormat);
            }
        }

        public XWDateTime AddDays(int value)
        {
            try
            {
                return new XWDateTime(_dateTime.AddDays(value), _saveFormat);
            }
            catch (ArgumentOutOfRangeException)
            {
                return new XWDateTime((value < 0) ? DateTime.MinValue : DateTime.MaxValue, _saveFormat);
            }
        }

        /// <summary>
        /// Compares only the moments; SaveFormat plays no part.
        /// </summary>
        public int CompareTo(XWDateTime other)
        {
            return _dateTime.CompareTo(other.DateTime);
        }

        /// <summary>
        /// Accepts another XWDateTime or a boxed DateTime; any other argument, null included, fails
        /// in the cast to DateTime.
        /// </summary>
        public int CompareTo(object obj)
        {
            XWDateTime xWDateTime = obj as XWDateTime;
            if (xWDateTime != null)
            {
                return _dateTime.CompareTo(xWDateTime.DateTime);
            }
            return _dateTime.CompareTo((DateTime)obj);
        }

        /// <summary>
        /// If either side keeps only a date, both are compared by calendar day alone, so 3 PM and a
        /// Date value on the same day compare as 0; the full moment is compared only when both keep
        /// a time.
        /// </summary>
        public int CompareToIgnoreTimeIfNotEntered(XWDateTime dt2)
        {
            if (!SavesTime || !dt2.SavesTime)
            {
                return _dateTime.Date.CompareTo(dt2.Date);
            }
            return _dateTime.CompareTo(dt2.DateTime);
        }

        public XWDateTime Add(TimeSpan ts)
        {
            try
            {
                return new XWDateTime(_dateTime.Add(ts), _saveFormat);
            }
            catch (ArgumentOutOfRangeException)
            {
                return new XWDateTime((ts.Ticks < 0) ? DateTime.MinValue : DateTime.MaxValue, _saveFormat);
            }
        }

        /// <summary>
        /// Plain DateTime difference; neither the Kind nor the SaveFormat of either side is taken
        /// into account.
        /// </summary>
        public TimeSpan Subtract(XWDateTime value)
        {
            return _dateTime.Subtract(value.DateTime);
        }

        /// <summary>
        /// The clamp direction is reversed from the Add methods: subtracting a non-negative span
        /// clamps to MinValue, and subtracting a negative span clamps to MaxValue.
        /// </summary>
        public XWDateTime Subtract(TimeSpan value)
        {
            try
            {
                return new XWDateTime(_dateTime.Subtract(value), _saveFormat);
            }
            catch (ArgumentOutOfRangeException)
            {
                return new XWDateTime((value.Ticks >= 0L) ? DateTime.MinValue : DateTime.MaxValue, _saveFormat);
            }
        }

        public XWDateTime AddHours(double hours)
        {
            try
            {
                return new XWDateTime(_dateTime.AddHours(hours), _saveFormat);
            }
            catch (ArgumentOutOfRangeException)
            {
                return new XWDateTime((hours < 0.0) ? DateTime.MinValue : DateTime.MaxValue, _saveFormat);
            }
        }

        public XWDateTime AddMinutes(double minutes)
        {
            try
            {
                return new XWDateTime(_dateTime.AddMinutes(minutes), _saveFormat);
            }
            catch (ArgumentOutOfRangeException)
            {
                return new XWDateTime((minutes < 0.0) ? DateTime.MinValue : DateTime.MaxValue, _saveFormat);
            }
        }

        /// <summary>
        /// Both branches use the current culture, so the text differs between machines and is not
        /// the form that FromDb reads.
        /// </summary>
        public override string ToString()
        {
            if (SavesTime)
            {
                return _dateTime.ToString();
            }
            return ToShortDateString();
        }

        public string ToString(string format)
        {
            return _dateTime.ToString(format);
        }

        public string ToShortDateString()
        {
            return string.Format("{0:d}", _dateTime);
        }

        /// <summary>
        /// Writes the stored moment with zero padding and without the UTC conversion that ToDb
        /// applies to TimeZone values.
        /// </summary>
        public string ToYearMonthDayStringHyphenDelimited()
        {
            return GetStringFromXMLDate(this);
        }

        public string ToShortTimeString()
        {
            return string.Format("{0:t}", _dateTime);
        }

        public string ToLongDateWithoutDOWString()
        {
            return ToLongDateWithoutDOWString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Drops the weekday by removing the literal "dddd, " from the culture's long date pattern,
        /// so "dddd, MMMM d, yyyy" becomes "MMMM d, yyyy"; a pattern that places the weekday any
        /// other way keeps it.
        /// </summary>
        public string ToLongDateWithoutDOWString(CultureInfo cultrue)
        {
            string longDatePattern = cultrue.DateTimeFormat.LongDatePattern;
            longDatePattern = longDatePattern.Replace("dddd, ", "");
            return ToString(longDatePattern);
        }

        /// <summary>
        /// A boxed DateTime with the same moment also counts as equal; SaveFormat is ignored, which
        /// matches GetHashCode.
        /// </summary>
        public override bool Equals(object obj)
        {
            XWDateTime xWDateTime = obj as XWDateTime;
            if (xWDateTime != null)
            {
                return _dateTime.Equals(xWDateTime.DateTime);
            }
            return obj is DateTime && _dateTime.Equals((DateTime)obj);
        }

        public bool Equals(XWDateTime peer)
        {
            return _dateTime.Equals(peer.DateTime);
        }

        public override int GetHashCode()
        {
            return _dateTime.GetHashCode();
        }

        public long ToFileTime()
        {
            return _dateTime.ToFileTime();
        }

        /// <summary>
        /// Reads the stamp from its end: after reversing, the first nine characters hold month,
        /// day, four year characters, hour, minute and second, and each value is 127 minus the
        /// character code, so code 124 gives 3. Characters before the last nine are ignored, and a
        /// stamp shorter than nine characters gives the empty value.
        /// </summary>
        public static XWDateTime GetStampDateTime(string stamp)
        {
            char[] array = stamp.ToCharArray();
            int charCount = array.Length;
            if (charCount < 9)
            {
                return new XWDateTime();
            }
            Array.Reverse(array, 0, charCount);
            int position = 0;
            char c = array[position++];
            int month = 127 - c;
            c = array[position++];
            int day = 127 - c;
            string yearText = string.Empty;
            for (int i = 0; i < 4; i = checked(i + 1))
            {
                c = array[position++];
                // Each year character must map to a digit character for Convert.ToInt32; the
                // checked cast to char throws OverflowException when 127 minus the code is
                // negative.
                yearText += checked((char)(127 - c)).ToString();
            }
            int year = Convert.ToInt32(yearText);
            c = array[position++];
            // The checked ushort cast throws OverflowException for a code above 127, while a
            // negative month or day is not checked here and is raised to 1 by GetValidDateTime.
            int hour = checked((ushort)(127 - c));
            c = array[position++];
            int minute = checked((ushort)(127 - c));
            c = array[position];
            int second = checked((ushort)(127 - c));
            return new XWDateTime(year, month, day, hour, minute, second, SaveFormat.DateTime);
        }

        /// <summary>
        /// Null or "" gives MinValue rather than null, whereas Deserialize gives null; both parse
        /// with conversion to local time.
        /// </summary>
        public static XWDateTime FromDb(string value)
        {
            if (string.IsNullOrEmpty(value)) return MinValue;
            return GetDateTimeFromXMLString(value, true);
        }

        public static string ToDb(XWDateTime datetime)
        {
            return ToDb(datetime, false);
        }

        /// <summary>
        /// Passing true for alreadyUTC skips the UTC conversion for a value whose DateTime already
        /// holds UTC; an empty value gives "" either way.
        /// </summary>
        public static string ToDb(XWDateTime datetime, bool alreadyUTC)
        {
            if (datetime == null || datetime.IsEmpty)
                return "";
            return GetStringFromXMLDateTime(datetime, alreadyUTC);
        }

        /// <summary>
        /// Unlike ToDb, an empty value is still written out, as "0001-01-01".
        /// </summary>
        public static string Serialize(XWDateTime datetime)
        {
            if (datetime == null) return "";
            return GetStringFromXMLDateTime(datetime, false);
        }

        public static XWDateTime Deserialize(string serialized)
        {
            if (string.IsNullOrEmpty(serialized)) return null;
            return GetDateTimeFromXMLString(serialized, true);
        }

        /// <summary>
        /// Values parsed from text have Kind Unspecified, which ToLocalTime treats as UTC, so a
        /// TimeZone value is moved from UTC into local time; other formats are returned as they
        /// are.
        /// </summary>
        private static XWDateTime GetLocalDateTime(XWDateTime dt)
        {
            if (!dt.SavesTimeZone)
            {
                return dt;
            }
            return new XWDateTime(dt.DateTime.ToLocalTime(), dt.SaveFormat);
        }

        /// <summary>
        /// ToUniversalTime treats Unspecified and Local values as local time; Date and DateTime
        /// values are left as written.
        /// </summary>
        private static void GetGMTDateTime(ref XWDateTime dt)
        {
            if (dt.SavesTimeZone)
            {
                dt = new XWDateTime(dt._dateTime.ToUniversalTime(), dt._saveFormat);
            }
        }

        /// <summary>
        /// The offset starts at the first '+' or, if there is none, at the first '-', and without
        /// either the value comes back unchanged. Hours are the digits after the sign and minutes
        /// the digits after the next ':', so "-0500" with no colon reads as 500 hours. Any signed
        /// offset marks the result TimeZone.
        /// </summary>
        private static XWDateTime TranslateFromXMLZoneString(string attrValue, XWDateTime dateTime)
        {
            int signIndex = attrValue.IndexOf('+');
            if (signIndex == -1)
            {
                signIndex = attrValue.IndexOf('-');
            }
            if (signIndex == -1)
            {
                return dateTime;
            }
            string text = attrValue.Substring(signIndex, checked(attrValue.Length - signIndex));
            int length = text.Length;
            int offsetHours = 0;
            int offsetMinutes = 0;
            int position = 0;
            XWDateTime xWDateTime = dateTime;
            if (text[0] == '+' || text[0] == '-')
            {
                bool flag = false;
                if (text[0] == '-')
                {
                    flag = true;
                }
                position = checked(position + 1);
                // The hours end at the first non-digit or at the end of the text, so an offset of
                // only a sign and digits, such as "-05", is read as hours.
                while (position < length && text[position] >= '0' && text[position] <= '9')
                {
                    offsetHours = checked(offsetHours * 10);
                    offsetHours = checked(offsetHours + (text[position] - 48));
                    position = checked(position + 1);
                }
                while (position < length && text[position] != ':')
                {
                    position = checked(position + 1);
                }
                position = checked(position + 1);
                while (position < length && text[position] == ' ')
                {
                    position = checked(position + 1);
                }
                while (position < length)
                {
                    char c = text[position];
                    if (c < '0' || c > '9')
                    {
                        break;
                    }
                    offsetMinutes = checked(offsetMinutes * 10);
                    offsetMinutes = checked(offsetMinutes + (c - 48));
                    position = checked(position + 1);
                }
                xWDateTime = xWDateTime.WithSaveFormat(SaveFormat.TimeZone);
                int totalMinutes = checked(offsetHours * 60 + offsetMinutes);
                // An offset of exactly -07:00, 420 minutes behind, returns with no shift and is
                // only marked TimeZone.
                if (totalMinutes == 420 && flag)
                {
                    return xWDateTime;
                }
                int shiftMinutes;
                if (flag)
                {
                    // For example, -05:00 gives 300 - 420 = -120 minutes; that is negative, so
                    // the time moves back by two hours.
                    shiftMinutes = checked(totalMinutes - 420);
                }
                else
                {
                    // A positive offset adds 420 to the offset and subtracts the sum, so +02:00
                    // moves the time back 120 + 420 = 540 minutes, nine hours.
                    shiftMinutes = checked(totalMinutes + 420);
                }
                TimeSpan value = new TimeSpan(0, shiftMinutes, 0);
                // A negative offset adds its shift, so -08:00 gives 480 - 420 = 60 and moves the
                // time forward one hour.
                if (flag)
                {
                    xWDateTime = xWDateTime.Add(value);
                }
                else
                {
                    xWDateTime = xWDateTime.Subtract(value);
                }
                xWDateTime = xWDateTime.WithSaveFormat(SaveFormat.TimeZone);
            }
            return xWDateTime;
        }

        /// <summary>
        /// The date is parsed first; then, if a 'T' with text after it is present, the time.
        /// GetTimeFromXMLString returns through ref only what follows the seconds and any 'Z', and
        /// only that remainder is searched for an offset, so the hyphens of the date are never read
        /// as a negative offset. Without a 'T' the result keeps SaveFormat.Date.
        /// </summary>
        public static XWDateTime GetDateTimeFromXMLString(string attrValue, bool convertToLocal)
        {
            XWDateTime dt = GetDateFromXMLString(attrValue);
            int num = attrValue.IndexOf('T');
            if (num >= 0)
            {
                string text = attrValue.Substring(checked(num + 1));
                if (text.Length > 0)
                {
                    dt = GetTimeFromXMLString(ref text, dt);
                    dt = TranslateFromXMLZoneString(text, dt);
                }
            }
            if (!convertToLocal) return dt;
            return GetLocalDateTime(dt);
        }

        /// <summary>
        /// Reads year, month and day as digit runs separated by '-', skipping spaces after each
        /// separator and any other characters before a '-'; the day stops at its first non-digit,
        /// such as 'T'. Example: " 5-3-7T10" gives year 5, month 3, day 7 with SaveFormat.Date, and
        /// a missing or zero part becomes 1 through GetValidDateTime.
        /// </summary>
        public static XWDateTime GetDateFromXMLString(string attrValue)
        {
            int year = 0;
            int month = 0;
            int day = 0;
            int position = 0;
            int length = attrValue.Length;
            while (position < length && attrValue[position] == ' ')
            {
                position = checked(position + 1);
            }
            while (position < length)
            {
                char c = attrValue[position];
                if (c < '0' || c > '9')
                {
                    break;
                }
                year = checked(year * 10);
                year = checked(year + (c - 48));
                position = checked(position + 1);
            }
            while (position < length && attrValue[position] != '-')
            {
                position = checked(position + 1);
            }
            position = checked(position + 1);
            while (position < length && attrValue[position] == ' ')
            {
                position = checked(position + 1);
            }
            while (position < length)
            {
                char c = attrValue[position];
                if (c < '0' || c > '9')
                {
                    break;
                }
                month = checked(month * 10);
                month = checked(month + (c - 48));
                position = checked(position + 1);
            }
            while (position < length && attrValue[position] != '-')
            {
                position = checked(position + 1);
            }
            position = checked(position + 1);
            while (position < length && attrValue[position] == ' ')
            {
                position = checked(position + 1);
            }
            // Nothing after the second '-', or no second '-' at all, gives the empty value, as
            // "abc-" does.
            if (position >= length)
            {
                return new XWDateTime();
            }
            while (position < length)
            {
                char c = attrValue[position];
                if (c < '0' || c > '9')
                {
                    break;
                }
                day = checked(day * 10);
                day = checked(day + (c - 48));
                position = checked(position + 1);
            }
            return new XWDateTime(year, month, day, SaveFormat.Date);
        }

        /// <summary>
        /// Starts after a 'T' if the text has one, then reads hour, minute and second as digit runs
        /// split at ':', taking year, month and day from the date argument. On return attrValue
        /// holds only what follows the seconds and any 'Z', so "10:20:30-05:00" leaves "-05:00".
        /// </summary>
        public static XWDateTime GetTimeFromXMLString(ref string attrValue, XWDateTime date)
        {
            int hour = 0;
            int minute = 0;
            int second = 0;
            int position = 0;
            int length = attrValue.Length;
            int timeSeparatorIndex = attrValue.IndexOf('T');
            if (timeSeparatorIndex >= 0)
            {
                position = checked(timeSeparatorIndex + 1);
            }
            while (position < length && attrValue[position] == ' ')
            {
                position = checked(position + 1);
            }
            while (position < length)
            {
                char c = attrValue[position];
                if (c < '0' || c > '9')
                {
                    break;
                }
                hour = checked(hour * 10);
                hour = checked(hour + (c - 48));
                position = checked(position + 1);
            }
            while (position < length && attrValue[position] != ':')
            {
                position = checked(position + 1);
            }
            position = checked(position + 1);
            while (position < length && attrValue[position] == ' ')
            {
                position = checked(position + 1);
            }
            while (position < length)
            {
                char c = attrValue[position];
                if (c < '0' || c > '9')
                {
                    break;
                }
                minute = checked(minute * 10);
                minute = checked(minute + (c - 48));
                position = checked(position + 1);
            }
            while (position < length && attrValue[position] != ':')
            {
                position = checked(position + 1);
            }
            position = checked(position + 1);
            while (position < length && attrValue[position] == ' ')
            {
                position = checked(position + 1);
            }
            // A time with no seconds, such as "10:20", reaches this point: attrValue is cleared
            // and the empty value is returned, which replaces the date already parsed by the
            // caller.
            if (position >= length)
            {
                attrValue = "";
                return new XWDateTime();
            }
            while (position < length)
            {
                char c = attrValue[position];
                if (c < '0' || c > '9')
                {
                    break;
                }
                second = checked(second * 10);
                second = checked(second + (c - 48));
                position = checked(position + 1);
            }
            // A 'Z' right after the seconds marks the value TimeZone; a fraction such as ".5Z"
            // stops the seconds scan at the dot, so the 'Z' stays in the remainder and the format
            // stays DateTime.
            bool gMT = false;
            if (position < length && attrValue[position] == 'Z')
            {
                gMT = true;
                position = checked(position + 1);
            }
            // 24:00:00 is read as midnight at the start of the same day, because the date is not
            // moved forward.
            if (hour == 24 && minute == 0 && second == 0)
            {
                hour = 0;
            }
            attrValue = attrValue.Substring(position, checked(length - position));
            return new XWDateTime(date.Year, date.Month, date.Day, hour, minute, second, gMT ? SaveFormat.TimeZone : SaveFormat.DateTime);
        }

        /// <summary>
        /// Works on a copy, converting a TimeZone value to UTC unless the caller says it already is
        /// UTC or its Kind is Utc. The time is appended only when the value keeps a time, and only
        /// a TimeZone value gets the "Z".
        /// </summary>
        private static string GetStringFromXMLDateTime(XWDateTime dt, bool alreadyUTC)
        {
            XWDateTime xWDateTime = new XWDateTime(dt);
            if (!alreadyUTC && dt.DateTime.Kind != DateTimeKind.Utc)
            {
                GetGMTDateTime(ref xWDateTime);
            }
            string text = GetStringFromXMLDate(xWDateTime);
            if (dt.SavesTime)
            {
                text += GetStringFromXMLTime(xWDateTime);
            }
            return text;
        }

        public static string GetStringFromXMLDate(XWDateTime date)
        {
            if (date == null)
            {
                return "";
            }
            // Each part is zero padded, so year 5, month 3, day 7 gives "0005-03-07".
            return date.Year.ToString().PadLeft(4, '0') + "-" + date.Month.ToString().PadLeft(2, '0') + "-" + date.Day.ToString().PadLeft(2, '0');
        }

        public static string GetStringFromXMLTime(XWDateTime date)
        {
            if (date == null || !date.SavesTime)
            {
                return "";
            }
            // Example: 9:05:07 gives "T09:05:07", plus "Z" for a TimeZone value; no fraction of a
            // second or numeric offset is ever written.
            string text = "T" + date.Hour.ToString().PadLeft(2, '0') + ":" + date.Minute.ToString().PadLeft(2, '0') + ":" + date.Second.ToString().PadLeft(2, '0');
            if (date.SavesTimeZone)
            {
                text += "Z";
            }
            return text;
        }

        /// <summary>
        /// Example: 1.5 hours gives 90 minutes; the minute count is turned into a whole number by
        /// DoubleExtensions.RoundToInt before the TimeSpan is built.
        /// </summary>
        public static TimeSpan RoundToMinutes(double hours)
        {
            return TimeSpan.FromMinutes(DoubleExtensions.RoundToInt(hours * 60.0));
        }

        /// <summary>
        /// Removes the year from the culture's short date pattern along with one separator.
        /// "M/d/yyyy" loses its y's to give "M/d/", does not start with "/", and so loses its last
        /// character to give "M/d"; "yyyy-MM-dd" becomes "-MM-dd", which starts with "-" and so
        /// loses it to give "MM-dd".
        /// </summary>
        public static string GetShortMonthDayPattern()
        {
            string shortDatePattern = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            // Stripping every letter leaves only separators, and the first of them is taken as the
            // separator to remove.
            string text = Regex.Replace(shortDatePattern, "[a-zA-Z]", string.Empty).Substring(0, 1);
            shortDatePattern = shortDatePattern.Replace("y", "");
            shortDatePattern = (shortDatePattern.StartsWith(text) ? shortDatePattern.Remove(0, 1) : shortDatePattern.Remove(checked(shortDatePattern.Length - 1)));
            return shortDatePattern;
        }

        /// <summary>
        /// Parses with the current culture and rejects the exact MinValue and MaxValue. A
        /// successful parse is written in the round-trip "o" format in UTC, where an Unspecified
        /// result counts as local time; on failure xmlUTC is "".
        /// </summary>
        public static bool TryXMLUniversalFormat(string dateTimeString, out string xmlUTC)
        {
            string text = dateTimeString.Trim();
            DateTime result;
            if (!string.IsNullOrEmpty(text) && DateTime.TryParse(text, out result) && result > DateTime.MinValue && result < DateTime.MaxValue)
            {
                xmlUTC = result.ToUniversalTime().ToString("o");
                return true;
            }
            xmlUTC = "";
            return false;
        }
    }
}
