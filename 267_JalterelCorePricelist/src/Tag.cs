using System;
using System.Globalization;
using System.Collections.Generic;

namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// A single name/value pair.  This is used to hold information about Assignments and 
    /// estimates.
    /// </summary>
    public class Tag : IEquatable<Tag>
    {
        private string _tagStringValue;

        /// <summary>
        /// Starts as an empty array rather than null. The setter can still store null.
        /// </summary>
        private string[] _previousEntries = new string[0];

        public Tag()
        {
        }

        /// <summary>
        /// Copy constructor. PreviousEntries and Choices are shared with t, not cloned, so changing
        /// one list affects both tags.
        /// </summary>
        public Tag(Tag t)
        {
            Name = t.Name;
            Type = t.Type;
            TagStringValue = t.TagStringValue;
            PreviousEntries = t.PreviousEntries;
            Choices = t.Choices;
        }

        /// <summary>
        /// Wire format is "name|type|value", or "name|type|choices|value" for a pick list. Example:
        /// "Color|5|Red,Blue|Red" if 5 is PickList. The name is written without escaping, so a name
        /// that holds '|' or '^' will not read back intact.
        /// </summary>
        public override string ToString()
        {
            string ret = Name + "|" + ((int)Type).ToString() + "|";
            if (Type == TagTypeEnum.PickList)
            {
                ret += this.SerializeChoices(Choices) + "|";
            }
            ret += this.SerializeValue(TagStringValue);
            return ret;
        }

        /// <summary>
        /// The name of the tag.
        /// </summary>
        public string Name { get; set; }


        public TagTypeEnum Type { get; set; }

        public string TagStringValue
        {
            // Never returns null; an unset value reads as "".
            get { return _tagStringValue ?? ""; }
            set { _tagStringValue = value; }
        }
        public IList<string> Choices { get; set; }

        /// <summary>
        /// Gets the tag value as a DateTime.  For Date tags the time is truncated to the day.
        /// </summary>
        public DateTime GetValueDateTime()
        {
            // The value is parsed from the stored db-format string. For Date, the time part is
            // dropped.
            DateTime ret = new DateTime();
            ret = ret.DateTimeFromDbFormat(this.TagStringValue);
            if (this.Type == TagTypeEnum.Date)
            {
                ret = ret.Date;
            }
            return ret;
        }

        /// <summary>
        /// Gets the value as a Number, Date, or String depending on the tag type.
        ///
        /// Date tags are truncated to days.
        /// </summary>
        public object GetValue()
        {
            // Currency and Number give a double, Date and DateTime give a DateTime, and every
            // other type gives the raw string.
            switch (Type)
            {
                case TagTypeEnum.Currency:
                case TagTypeEnum.Number:
                    return GetValueNumber();
                case TagTypeEnum.Date:
                case TagTypeEnum.DateTime:
                    return GetValueDateTime();
                default:
                    return GetValueString();
            }
        }

        /// <summary>
        ///		Returns the value as a number.
        ///		
        ///		Throws an InvalidTagFormatException if the current tag value cannot be parsed into a double.
        /// </summary>
        public double GetValueNumber()
        {
            double ret;
            // Always parsed as en-US, so "1,234.5" is read as 1234.5 whatever the current culture.
            if (!double.TryParse(this.TagStringValue, NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent | NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowThousands | NumberStyles.AllowTrailingWhite, new CultureInfo("en-US"), out ret))
                throw new InvalidTagFormatException("Value of the tag cannot be parsed to a double though the type is Currency or Number.");

            return ret;
        }

        /// <summary>
        ///		Returns the value as a string.
        ///		
        ///		Throws an InvalidTagFormatException if the type is currency, number, date or date/time.
        /// </summary>
        public string GetValueString()
        {
            if (this.Type == TagTypeEnum.Currency || this.Type == TagTypeEnum.DateTime || this.Type == TagTypeEnum.Date || this.Type == TagTypeEnum.Number)
                throw new InvalidTagFormatException("Type of the tag is not matched up with the type passed in.");

            return this.TagStringValue;
        }

        /// <summary>
        ///		Sets the value of this tag to the passed in DateTime.  The tag type needs to be
        ///		DateTime or Date else an InvalidTagFormatException is thrown.
        /// </summary>
        /// <param name="value"></param>
        public void SetValue(DateTime value)
        {
            if (this.Type != TagTypeEnum.Date && this.Type != TagTypeEnum.DateTime)
                throw new InvalidTagFormatException("Invalid type, the tag is not a Date or DateTime");

            // Any failure while formatting is rethrown as InvalidTagFormatException. Date values
            // are stored without a time, DateTime values with one.
            try
            {
                DateTime dt = value;
                bool includeTime = this.Type == TagTypeEnum.DateTime;
                TagStringValue = dt.DateTimeToDbFormat(dt.Kind == DateTimeKind.Utc, includeTime, includeTime);
            }
            catch
            {
                throw new InvalidTagFormatException("Value of the tag cannot be parsed to a DateTime though the type is Date or DateTime");
            }
        }

        /// <summary>
        ///		Sets the tag's value with the passed in string.  A type check is done and an 
        ///		InvalidTagFormatException is thrown if the type is currency, number, date or date/time. 
        ///		
        ///		One possible use for this is to restore the tag's value to what it was before
        ///		you called GetValueString and then modified what it returned.
        /// </summary>
        public void SetValue(string value)
        {
            if (this.Type == TagTypeEnum.Currency || this.Type == TagTypeEnum.DateTime || this.Type == TagTypeEnum.Date || this.Type == TagTypeEnum.Number)
                throw new InvalidTagFormatException("Type of the tag is not matched up with the type passed in.");

            TagStringValue = value;
        }

        /// <summary>
        /// Gets or sets the list of previous entries.
        /// </summary>
        public string[] PreviousEntries
        {
            get { return _previousEntries; }
            set { _previousEntries = value; }
        }

        /// <summary>
        /// Tags will be pricing tags if their name matches any of the PricingTags items below.
        /// The below tags are common initial default values.
        /// </summary>
        public static readonly List<string> PricingTags = new List<string>(new[] { "Date", "Vendor Name", "Source Name", "Brand", "Model", "Discontinued Item" });

        #region Private Methods and Serialization methods


        /// <summary>
        /// A backslash is put before \ , | ^ so the text can sit inside the delimited format.
        /// Example: a|b becomes a\|b. The original string instance is returned when nothing needed
        /// escaping.
        /// </summary>
        private static string EncodeTagSpecial(string str)
        {
            int nLen = str.Length;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(nLen * 2);
            for (int i = 0; i < nLen; i++)
            {
                char ch = str[i];
                if (ch == '\\' || ch == ',' || ch == '|' || ch == '^')
                    sb.Append('\\');
                sb.Append(ch);
            }
            if (sb.Length != nLen)
                return sb.ToString();
            return str;
        }

        private string SerializeChoices(IList<string> choices)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (choices != null)
            {
                foreach (string s in choices)
                {
                    // first one?
                    if (sb.Length > 0)
                        sb.Append(',');

                    if (s != null)
                        sb.Append(EncodeTagSpecial(s));
                }
            }
            return sb.ToString();
        }

        private string SerializeValue(string value)
        {
            if (value == null)
                return string.Empty;

            return EncodeTagSpecial(value);
        }

        #endregion


        #region IEquatable<Tag> Members

        #region IEquatable contract

        /// <summary>
        /// Two tags are equal when their serialized forms match, so Name, Type, Choices and value
        /// all take part.
        /// </summary>
        public bool Equals(Tag tag)
        {
            if (tag == null)
                return false;

            return ToString().Equals(tag.ToString());
        }

        public override int GetHashCode()
        {
            // NOTE: must never change a Tag's contents after it has been added to a hash-based collection
            return ToString().GetHashCode();
        }
        #endregion

        #endregion
    }
}
