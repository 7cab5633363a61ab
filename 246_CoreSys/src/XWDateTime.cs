using System.Runtime.Serialization;

namespace Core.Sys
{
    using System;

    /// <summary>
    /// Pairs a DateTime with a SaveFormat that decides whether the time and the zone are written
    /// out.
    /// </summary>
    [DataContract]
    public class XWDateTime : IEquatable<XWDateTime>, IComparable<XWDateTime>, IComparable
    {
        const int MinutesInPacificTimeZone = 420;

        DateTime _dateTime;
        //SaveFormat controls the representation of dates in points and databases
        SaveFormat _saveFormat;

        [DataMember]
        public string Data
        {
            get
            {
                return ToDb(this);
            }
            set
            {
                XWDateTime dt2 = FromDb(value);
                _dateTime = dt2.DateTime;
                _saveFormat = dt2.SaveFormat;
            }
        }

        public XWDateTime(DateTime dateTime, SaveFormat saveFormat)
        {
            _dateTime = dateTime;
            _saveFormat = saveFormat;
        }

        public XWDateTime(XWDateTime peer) : this(peer._dateTime, peer._saveFormat) { }

        public XWDateTime() : this(DateTime.MinValue, SaveFormat.Date) { }

        /// <param name="getCurrentTime">If true, sets time to current time; otherwise, sets for the minvalue</param>
        public XWDateTime(bool getCurrentTime) : this(getCurrentTime, getCurrentTime ? SaveFormat.DateTime : SaveFormat.Date) { }

        /// <summary>
        /// When getCurrentTime is true, format will default to date-time
        /// </summary>
        public XWDateTime(bool getCurrentTime, SaveFormat saveFormat) : this(getCurrentTime ? DateTime.Now : DateTime.MinValue, saveFormat) { }

        /// <summary>Time will always be midnight; local time zone will be used</summary>
        public XWDateTime(int year, int month, int day) : this(year, month, day, SaveFormat.Date) { }
        
        /// <summary>
        /// Year, month or day at zero or below become 1. Values that are too large still throw from
        /// DateTime.
        /// </summary>
        public XWDateTime(int year, int month, int day, SaveFormat saveFormat) : this(GetValidDateTime(year, month, day, 0, 0, 0, 0), saveFormat) { }

        public XWDateTime(int year, int month, int day, int hour, int minute, int second, SaveFormat saveFormat) : this(GetValidDateTime(year, month, day, hour, minute, second, 0), saveFormat) { }
       
        /// <summary>
        /// Callers may explicitly specify broken or missing dates; a year, month or day
        /// that is zero or negative is replaced with 1.
        /// </summary>
        private static DateTime GetValidDateTime(int year, int month, int day, int hour, int minute, int second, int millisecond) {
            // Example: (0,0,0) gives 0001-01-01.
            return new DateTime(year <= 0 ? 1 : year, month <= 0 ? 1 : month, day <= 0 ? 1 : day, hour, minute, second, millisecond);
        }

        /// <summary>As of 3 Nov 2009 - date-time will be equal to minvalue</summary>
        public bool IsEmpty
        {
            get
            {
                return _dateTime == DateTime.MinValue;
            }
        }

        /// <summary>
        /// Any date in year 1 counts as empty here, which is broader than IsEmpty, since IsEmpty
        /// needs exactly MinValue.
        /// </summary>
        public static bool IsNullOrEmpty(XWDateTime dt) {
            if (dt == null || dt.Year == 1) {
                return true;
            } else {
                return false;
            }
        }
        
        /// <summary>
        /// returns the current schema format of this object.
        /// </summary>
        public SaveFormat SaveFormat
        {
            get
            {
                return _saveFormat;
            }
        }
        
        public XWDateTime WithSaveFormat(SaveFormat saveFormat) {
            return new XWDateTime(_dateTime, saveFormat);
        }


        /// <returns>true whenever the saveformat is not "date", which is the only saveformat that doesn't save a time</returns>
         public bool SavesTime {
             get { return _saveFormat != SaveFormat.Date; }
        }
        /// <returns>true whenever the saveformat is xsd-dateTime, which is the only saveformat that saves the time zone (indicated by z)</returns>
        public bool SavesTimeZone {
            get { return _saveFormat == SaveFormat.TimeZone; }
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
        public int Hour {
            get {
                return _dateTime.Hour;
            }
        }
        public int Minute {
            get {
                return _dateTime.Minute;
            }
        }
        public int Second {
            get {
                return _dateTime.Second;
            }
        }
        public long Ticks {
            get {
                return _dateTime.Ticks;
            }
        }
        public static XWDateTime MinValue
        {
            get
            {
                return new XWDateTime(1, 1, 1, 0, 0, 0, SaveFormat.Date);
            }
        }

        /// <summary>
        /// Whole seconds since 1900-01-01 local midnight. Years up to 1 give 0. Dates before 1900
        /// go negative and wrap when cast to UInt32.
        /// </summary>
        public UInt32 GetNumSeconds()
        {
            if (Year <= 1)
            {
                return 0;
            }
            XWDateTime Jan_1_1900 = new XWDateTime(1900, 1, 1, SaveFormat.Date);
            return (UInt32)((Ticks / TimeSpan.TicksPerSecond) - (Jan_1_1900.Ticks / TimeSpan.TicksPerSecond));
        }
        
        /* Operators */
        public static bool operator< (XWDateTime t1, XWDateTime t2)
        {
            // Null sorts before every value, and null is not less than null.
            bool t1err = object.Equals(t1,null);
            bool t2err = object.Equals(t2,null);

            if (t1err && t2err)
            {
                return false;
            }

            if (t2err)      //t1 < null = false
            {
                return false;
            }

            if (t1err)      //null < t2 = true
            {
                return true;
            }

            return ((t1.DateTime.CompareTo(t2.DateTime)) == -1);
        }

        public static bool operator >(XWDateTime t1, XWDateTime t2)
        {
            bool t1err = object.Equals(t1, null);
            bool t2err = object.Equals(t2, null);

            if (t1err && t2err)
            {
                return false;
            }

            if (t2err)      //t1 > null = true
            {
                return true;
            }

            if (t1err)      //null > t2 = false
            {
                return false;
            }

            return ((t1.DateTime.CompareTo(t2.DateTime)) == 1);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static bool op_GreaterThanOrEqual(XWDateTime t1, XWDateTime t2) {
            bool t1err = object.Equals(t1, null);
            bool t2err = object.Equals(t2, null);

            if (t1err && t2err) {
                return true;
            }

            if (t2err)      //t1 > null = true
            {
                return true;
            }

            if (t1err)      //null > t2 = false
            {
                return false;
            }

            return ((t1.DateTime.CompareTo(t2.DateTime)) >= 0);
        }

        public static bool operator !=(XWDateTime t1, XWDateTime t2)
        {
            bool t1err = object.Equals(t1, null);
            bool t2err = object.Equals(t2, null);

            if (t1err && t2err)
            {
                return false;
            }

            if ((t1err == true) || (t2err == true))
            {
                return true;
            }

            // Inequality also compares SaveFormat. Equals and GetHashCode compare only the
            // DateTime, so == and Equals can disagree.
            return ((t1.DateTime.CompareTo(t2.DateTime) != 0) || (t1.SaveFormat != t2.SaveFormat));
        }

        public static bool operator == (XWDateTime t1, XWDateTime t2)
        {
            bool t1err = object.Equals(t1, null);
            bool t2err = object.Equals(t2, null);

            if (t1err && t2err)
            {
                return true;
            }

            if ((t1err == true) || (t2err == true))
            {
                return false;
            }

            return ((t1.DateTime.CompareTo(t2.DateTime) == 0) && (t1.SaveFormat == t2.SaveFormat));
        }

        //------  Functions ------//

        public static implicit operator string (XWDateTime dt)
        {
            // A null dt throws here.
            return dt.ToString();
        }

        /// <summary>
        /// Overflow clamps to DateTime.MinValue or MaxValue instead of throwing. A result at
        /// MinValue then reads as IsEmpty.
        /// </summary>
        public XWDateTime AddSeconds(double value) {
            try {
                return new XWDateTime(_dateTime.AddSeconds(value), _saveFormat);
            } catch(System.ArgumentOutOfRangeException) {
                return new XWDateTime(value < 0 ? DateTime.MinValue : DateTime.MaxValue, _saveFormat);
            }
        }

        public XWDateTime AddDays(int value) {
            try {
                return new XWDateTime(_dateTime.AddDays(value), _saveFormat);
            } catch(ArgumentOutOfRangeException) {
                return new XWDateTime(value < 0 ? DateTime.MinValue : DateTime.MaxValue, _saveFormat);
            }
        }

        public int CompareTo(XWDateTime other)
        {
            return _dateTime.CompareTo(other.DateTime);
        }
        
        public int CompareTo(object obj)
        {
            XWDateTime other = obj as XWDateTime;
            if (other != null)
                return _dateTime.CompareTo(other.DateTime);
            // A non-XWDateTime, non-DateTime obj throws InvalidCastException, and null throws as
            // well.
            return _dateTime.CompareTo((DateTime)obj);
        }

        /// <summary>
        /// Compares dates only when either side keeps no time, so a Date value equals any time on
        /// the same day.
        /// </summary>
        public int CompareToIgnoreTimeIfNotEntered(XWDateTime dt2) {
            if (!this.SavesTime || !dt2.SavesTime) {
                return _dateTime.Date.CompareTo(dt2.Date);    //if one of the times doesn't exist, then don't compare times
            } else {
                return _dateTime.CompareTo(dt2.DateTime);
            }
        }
        
        /// <param name="ts">SaveFormat will be copied from this</param>
        public XWDateTime Add(TimeSpan ts) {
            try {
                return new XWDateTime(_dateTime.Add(ts), _saveFormat);
            } catch(ArgumentOutOfRangeException) {
                return new XWDateTime(ts.Ticks < 0 ? DateTime.MinValue : DateTime.MaxValue, _saveFormat);
            }
        }

        public XWDateTime Subtract(TimeSpan value)
        {
            try {
                return new XWDateTime(_dateTime.Subtract(value), _saveFormat);
            } catch(ArgumentOutOfRangeException) {
                // Subtracting a positive span underflows toward MinValue, so the clamp direction
                // is the reverse of Add.
                return new XWDateTime(value.Ticks >= 0 ? DateTime.MinValue : DateTime.MaxValue, _saveFormat);
            }
        }

        /// <summary>
        /// Date-only values print as a culture short date. Others print with the culture's default
        /// DateTime format.
        /// </summary>
        public override string ToString() {
            if (SavesTime) {
                return _dateTime.ToString();
            } else {
                return ToShortDateString();
            }
        }

        /// <summary>
        /// WARNING: ToString("d") will not return a shortdate in a non-culture-specific environment.
        /// ToString("d", Maps.Culture.English) will.  Or you can use the ToShortDateString method...
        /// </summary>
        public string ToString(string format) {
            return _dateTime.ToString(format);
        }

        public string ToShortDateString() {
            return string.Format("{0:d}", _dateTime);
        }

        public string ToShortTimeString() {
            return string.Format("{0:t}", _dateTime);
        }

        public override bool Equals(Object obj)
        {
            XWDateTime other = obj as XWDateTime;
            if (other != null)
                return _dateTime.Equals(other.DateTime);
            if (obj is DateTime)
                return _dateTime.Equals((DateTime)obj);
            return false;
        }

        public bool Equals(XWDateTime peer)
        {
            return this._dateTime.Equals(peer.DateTime);
        }

        public override int GetHashCode()
        {
            return this._dateTime.GetHashCode();
        }


        /// <summary>
        /// Empty text gives MinValue. Everything else is parsed and converted to local time when a
        /// zone was present.
        /// </summary>
        static public XWDateTime FromDb(string value) {
            if (string.IsNullOrEmpty(value)) {
                return MinValue;
            }
            return GetDateTimeFromXMLString(value, true);
        }

        static public string ToDb(XWDateTime datetime) {
            return ToDb(datetime, false);
        }
        /// <summary>
        /// Empty values are written as "". Unless alreadyUTC is set, TimeZone values that are not
        /// already of Utc kind are moved to UTC before formatting.
        /// </summary>
        static public string ToDb(XWDateTime datetime, bool alreadyUTC) {
            if (datetime == null || datetime.IsEmpty) {
                return "";
            }
            return GetStringFromXMLDateTime(datetime, alreadyUTC);
        }

        private static XWDateTime GetLocalDateTime(XWDateTime dt) {
            if (!dt.SavesTimeZone) {
                return dt;
            }
            return new XWDateTime(dt.DateTime.ToLocalTime(), dt.SaveFormat);
        }

        static private void GetGMTDateTime(ref XWDateTime dt) {
            if (!dt.SavesTimeZone) {
                return;
            }
            dt = new XWDateTime(dt._dateTime.ToUniversalTime(), dt._saveFormat);
        }

        /// <summary>
        /// Reads a +hh:mm or -hh:mm suffix and shifts the time by the offset, adjusted by the fixed
        /// 420 minutes. The result is always marked TimeZone. Text with no sign returns dateTime
        /// unchanged.
        /// </summary>
        static private XWDateTime TranslateFromXMLZoneString(string attrValue, XWDateTime dateTime) {
            int indx = attrValue.IndexOf('+');
            if (indx == -1) {
                indx = attrValue.IndexOf('-');
            }
            if (indx == -1) {
                return dateTime;
            }
            string zoneOnly = attrValue.Substring(indx, attrValue.Length - indx);
            int len = zoneOnly.Length;
            int h = 0;
            int m = 0;
            int pos = 0;
            XWDateTime retval = dateTime;
            if (zoneOnly[0] == '+' || zoneOnly[0] == '-') {
                bool moveAhead = false;
                if (zoneOnly[0] == '-') {
                    moveAhead = true;       //[S#0023]  Timezone handled in opposite direction if doing reverse lookup to account for issues loading in different place
                }
                pos++;
                // The hours end at the first non-digit or at the end of the text, so a suffix of
                // only a sign and digits is read as hours.
                while (pos < len && '0' <= zoneOnly[pos] && zoneOnly[pos] <= '9') {
                    h *= 10;
                    h += (zoneOnly[pos] - '0');
                    pos++;
                }   //h now contains the hours portion of the timezone
                while ((pos < len) && (zoneOnly[pos] != ':')) {    //skip hrs/min delimiter
                    pos++;
                }
                pos++;    //skip the delimiter itself
                while (pos < len && zoneOnly[pos] == ' ') {
                    pos++;
                }   //skip blanks
                while (pos < len) {
                    char c = zoneOnly[pos];    //get the next character
                    if ('0' > c || c > '9') {
                        break;    //quit if it's not a digit
                    }
                    m *= 10;
                    m += (c - '0');    //m contains the time portion parsed so far
                    pos++;
                }

                //Coords to UTC/Z time by adding to hours, and adding to mins
                retval = retval.WithSaveFormat(SaveFormat.TimeZone);    //so if it's 0 hours and 0 mins, then it still must be considered as though it had a time zone and is therefore "still UTC" because it's what a local Z time should be in this case
                // Example: "-07:00" gives 420 with moveAhead set, and returns unshifted. "+02:00"
                // gives a diff of 120+420=540, so it subtracts 9 hours.
                int minsToAdd = (h * 60) + m;
                if (minsToAdd == MinutesInPacificTimeZone && moveAhead) {
                    return retval;    //[S#0023]  fix: 1st earliest possible Z-time in this TimeZone becomes 1/1/1900.  Prevents underflow from .AddMins OR do the following: 1st earliest result it outside of this TimeZone (so don't try to adjust, just skip the adjustment)
                }
                int diffInMins;
                if (moveAhead) {    //[S#0023]  Date should be moved ahead whenever the XML timezone is -420, since that means that we're really In the Pacific (aka in Pacific/Local/Coords) time currently, and we want to convert to UTC/Z time
                    diffInMins = minsToAdd - MinutesInPacificTimeZone;
                } else {
                    diffInMins = minsToAdd + MinutesInPacificTimeZone;
                }
                TimeSpan diffInMinsAsTS = new TimeSpan(0, diffInMins, 0);
                if (moveAhead) {
                    retval = retval.Add(diffInMinsAsTS);
                } else {
                    retval = retval.Subtract(diffInMinsAsTS);
                }
                retval = retval.WithSaveFormat(SaveFormat.TimeZone);    //so if it's 0 hours and 0 mins, then it still must be considered as though it had a time zone and is therefore "still UTC" because it's what a local Z time should be in this case
            }

            return retval;
        }

        /// <summary>
        /// Parses the date, then the time after 'T', then the zone from whatever text the time
        /// parser left over.
        /// </summary>
        public static XWDateTime GetDateTimeFromXMLString(string attrValue, bool convertToLocal)
        {
            XWDateTime retVal = GetDateFromXMLString(attrValue);
            int ind = attrValue.IndexOf('T');
            if (ind >= 0)
            {
                string TimePart = attrValue.Substring(ind + 1);
                if (TimePart.Length > 0)
                {
                    // GetTimeFromXMLString replaces TimePart with the unconsumed tail, which the
                    // zone parse needs.
                    retVal = GetTimeFromXMLString(ref TimePart, retVal);
                    retVal = TranslateFromXMLZoneString(TimePart, retVal);
                }
            }
          
            if (convertToLocal) {
                return GetLocalDateTime(retVal);
            } else {
                return retVal;
            }
        }

        /// <summary>
        /// Reads the leading digits as year, then month and day, each after the next '-'. Text
        /// after the day is ignored. If nothing follows the second dash, it returns the empty
        /// default.
        /// </summary>
        public static XWDateTime GetDateFromXMLString(string attrValue)
        {
            int Year = 0, Month = 0, Day = 0;
            int Len = attrValue.Length;
            int i = 0;

            // skip leading blanks
            while (i < Len && attrValue[i] == ' ') i++;

            while (i < Len)
            {   // skip to possible dash-piece
                char c = attrValue[i];

                if (c >= '0' && c <= '9')
                {   // it's got some value to it
                    //  so compose it into Year
                    Year *= 10;
                    Year += (c - '0');

                    // move on to next char
                    i++;
                }
                else
                    break;  // stop when we no longer find numbers
            }

            while (i < Len && attrValue[i]!='-')
                i++;    // skip till we get to the dash

            i++;
            // LD-YYYY-MM-DDT00:00:00000[Z]
            //         ^
            //         because we skip this char

            // now find MM (2-digit)
            // skip leading blanks
            while (i < Len && attrValue[i] == ' ') i++;

            while (i < Len)
            {   // skip to possible dash-piece
                char c = attrValue[i];

                if (c >= '0' && c <= '9')
                {   // it's got some value to it
                    //  so compose it into Month
                    Month *= 10;
                    Month += (c - '0');

                    // move on to next char
                    i++;
                }
                else
                    break;  // stop when we no longer find numbers
            }

            while (i < Len && attrValue[i] != '-')
                i++;    // skip till we get to the dash

            i++;
            // LD-YYYY-MM-DDT00:00:00000[Z]
            //             ^
            //             because we skip this char

            // now find DD (2-digit)
            // skip leading blanks
            while (i < Len && attrValue[i] == ' ') i++;

            if (i >= Len)   // end of this string
                return new XWDateTime();

            while (i < Len)
            {   // skip to possible dash-piece
                char c = attrValue[i];

                if (c >= '0' && c <= '9')
                {   // it's got some value to it
                    //  so compose it into Day
                    Day *= 10;
                    Day += (c - '0');

                    // move on to next char
                    i++;
                }
                else
                    break;  // stop when we no longer find numbers
            }

            ///////////////////////// only Date part /////////
            // rest of string is ignored for this method
            //////////////////////////////////////////////////
           
            return new XWDateTime(Year, Month, Day, SaveFormat.Date);
        }

        /// <summary>
        /// Parses hh:mm:ss with an optional 'Z' and builds the result on date's day. attrValue is
        /// left holding the text after the parsed part. If no seconds are present, attrValue is
        /// cleared and an empty default is returned.
        /// </summary>
        public static XWDateTime GetTimeFromXMLString(ref string attrValue, XWDateTime date)
        {
            int Hour = 0, Minute = 0, Second = 0;
            bool IsZulu = false;
            int Len = attrValue.Length;
            int i = 0;
            int tPos = attrValue.IndexOf('T');
            if (tPos >= 0) {
                i = tPos + 1;
            }
            
            while (i < Len && attrValue[i]==' ') {
                i++;        // skip spaces leading
            }

            while (i < Len) {   //       00:00:00.0000
                char c = attrValue[i];          //^
                if ('0' <= c && c <= '9') {     //skip to possible hms-piece
                    Hour *= 10;                 //it's got value to it so compose Hour
                    Hour += (c - '0');
                    i++;                // move on to next char
                } else {
                    break;              // stop when we no longer find numbers
                }
            }
            while (i < Len && attrValue[i] != ':') {    //       00:00:00.0000
                i++;                                    //   ^      don't care about this char
            }
            i++;                                        //          skip colon
            while (i < Len && attrValue[i] == ' ') {
                i++;        
            }
            while (i < Len) {   //       00:00:00.0000
                char c = attrValue[i];          //     ^
                if ('0' <= c && c <= '9') {     //skip to possible hms-piece
                    Minute *= 10;               //it's got value to it so compose Minute
                    Minute += (c - '0');
                    i++;                        //move on to next char
                } else {
                    break;                      //stop when we no longer find numbers
                }
            }
            while (i < Len && attrValue[i] != ':') {
                i++;
            }
            i++;
            while (i < Len && attrValue[i] == ' ') {
                i++;
            }
            if (i >= Len) {
                attrValue = "";
                return new XWDateTime();
            }
            while (i < Len) {
                char c = attrValue[i];
                if ('0' <= c && c <= '9') {
                    Second *= 10;
                    Second += (c - '0');
                    i++;
                } else {
                    break;
                }
            }
            IsZulu = false;
            if (i < Len && attrValue[i] == 'Z') {
                IsZulu = true;
                i++;
            }

            // 24:00:00 is stored as 00:00 on the same day, not the next day.
            if (Hour == 24 && Minute == 0 && Second == 0) {
                Hour = 0;   //[#83172] fix: "EndOfDayIsMidnight" records shouldn't see their time wrap!  When hitting undo on a row recalc initiated via stuff in the middle of the row, the date doesn't wrap in Flooring and it SHOULD!
            }
            attrValue = attrValue.Substring(i, Len - i);
            // 'Z' gives Utc kind with the TimeZone format. Anything else gives Unspecified kind
            // with the DateTime format.
            return new XWDateTime(new DateTime(date.Year, date.Month, date.Day, Hour, Minute, Second, IsZulu ? DateTimeKind.Utc : DateTimeKind.Unspecified), IsZulu ? SaveFormat.TimeZone : SaveFormat.DateTime);
        }

        /// <summary>
        /// Works on a copy so the caller's value is not converted. Time is appended only for
        /// formats that save time.
        /// </summary>
        static string GetStringFromXMLDateTime(XWDateTime dt, bool alreadyUTC)
        {
            XWDateTime dt2 = new XWDateTime(dt);
            if (!alreadyUTC) {
                if (dt.DateTime.Kind != DateTimeKind.Utc) {   //don't fetch it in this case since we're already good to go!  It's because we've done GetCurrentDateTime and this has already been fetched and is therefore already UTC I believe
                    GetGMTDateTime(ref dt2);
                }
            }
            string s = GetStringFromXMLDate(dt2);
            
            if (dt.SavesTime) {
                 s += GetStringFromXMLTime(dt2);
            }
          
            return s;
        }

        public static string GetStringFromXMLDate(XWDateTime date)
        {
            if (date == null) {
                return "";
            }
            // Example: 2009-11-03 is written as "2009-11-03". Years below 1000 are zero-padded to
            // four digits.
            return date.Year.ToString().PadLeft(4, '0') + "-" +
                   date.Month.ToString().PadLeft(2, '0') + "-" +
                   date.Day.ToString().PadLeft(2, '0');
        }

        public static string GetStringFromXMLTime(XWDateTime date)
        {
            if (date == null || !date.SavesTime) {
                return "";
            }
            // Example: 9:05:07 gives "T09:05:07", plus "Z" for the TimeZone format.
            string s = "T" + date.Hour.ToString().PadLeft(2, '0') + ":" +
                   date.Minute.ToString().PadLeft(2, '0') + ":" +
                   date.Second.ToString().PadLeft(2, '0');
            if (date.SavesTimeZone) {
                s += "Z";
            }
            return s;
        }
    }
}
