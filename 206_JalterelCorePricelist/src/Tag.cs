/*
 * Represents a named, typed tag whose value is always held as text. It serializes to
 * "Name|Type|[Choices|]Value", where Type is the enum's integer and the choices field appears only
 * for PickList tags. Backslash, comma, pipe and caret inside choices and values are escaped with a
 * backslash; GetTagPieces and DecodeTagSpecial reverse that escaping. Typed getters and setters
 * convert between the stored text and numbers (en-US culture) or dates (through
 * DateTimeFromDbFormat and DateTimeToDbFormat), and throw InvalidTagFormatException when the tag's
 * Type does not fit the call. Equality and hashing compare the serialized text, so PreviousEntries
 * plays no part in them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Jalterel.Core.Pricelist
{
    public class Tag : IEquatable<Tag>
    {
        public const int TEXT_TAG_MAX_LENGTH = 50;
        public const int TAG_NAME_MAX_LENGTH = 50;
        public const int NUMBER_TAG_MAX_VALUE = 999999999;
        /// <summary>
        /// The largest value with NUMBER_TAG_MAX_DECIMALS (3) decimal places whose integer part is
        /// at most NUMBER_TAG_MAX_VALUE.
        /// </summary>
        public const double NUMBER_TAG_MAX_VALUE_DBL = 999999999.999;
        public const double NUMBER_TAG_MIN_VALUE_DBL = -999999999.999;
        public const int NUMBER_TAG_MAX_DECIMALS = 3;

        private const char CHOICE_FIELD_SEPARATOR = ',';
        public const char TAG_FIELD_SEPARATOR = '|';
        public const char TAG_SEPARATOR = '^';
        /// <summary>
        /// Prefixed to any of the four special characters so they are not taken as separators:
        /// "a,b" is stored as "a\,b" and "a\b" as "a\\b".
        /// </summary>
        private const char ENCODING_SYMBOL = '\\';
        /// <summary>
        /// May hold null, but TagStringValue reads it back as "".
        /// </summary>
        private string _tagStringValue = null;
        /// <summary>
        /// Starts as an empty array rather than null.
        /// </summary>
        private string[] _previousEntries = new string[] { };

        public const string DATE_TAG_NAME = "Date";
        public const string VENDOR_NAME_TAG_NAME = "Vendor Name";
        public const string EXPORTED_TO_LM_TAG = "Exported to LM";
        public const string SOURCE_NAME_TAG_NAME = "Source Name";
        public const string BRAND_TAG_NAME = "Brand";
        public const string MODEL_TAG_NAME = "Model";
        public const string ADDL_INFO_DATE_REQUESTED = "Additional Info Date Requested";
        public const string ADDL_INFO_DATE_RECEIVED = "Additional Info Date Received";
        public const string DISCONTINUED_ITEM = "Discontinued Item";
        public const string REPLACED_WITH_DISCONTINUED_ITEM = "Replaced with Discontinued Item";

        private const string NumberInvalidFormat = "Value of the tag cannot be parsed to a double though the type is Currency or Number.";
        private const string InvalidTagTypeDate = "Invalid type, the tag is not a Date or DateTime";

        public static readonly List<string> PricingTags = new List<string>() { DATE_TAG_NAME, VENDOR_NAME_TAG_NAME, SOURCE_NAME_TAG_NAME, BRAND_TAG_NAME, MODEL_TAG_NAME, DISCONTINUED_ITEM };

        public Tag()
        { }

        /// <summary>
        /// Choices and PreviousEntries are reference assignments, so the copy shares the same list
        /// and array as t. A null value in t arrives here as "" through the getter.
        /// </summary>
        public Tag(Tag t)
        {
            Name = t.Name;
            Type = t.Type;
            TagStringValue = t.TagStringValue;
            PreviousEntries = t.PreviousEntries;
            Choices = t.Choices;
        }

        //format of this string should be the same as the value field from the database
        public override string ToString()
        {
            // For example, a PickList tag "Color" with choices ["Red", "Blue"] and value "Red"
            // gives "Color|<type number>|Red,Blue|Red". The Name is written without escaping.
            string result = Name + TAG_FIELD_SEPARATOR + (int)Type + TAG_FIELD_SEPARATOR;
            if (Type == TagTypeEnum.PickList)
            {
                result = result + SerializeChoices(Choices) + TAG_FIELD_SEPARATOR;
            }
            result += SerializeValue(this.TagStringValue);

            return result;
        }

        public bool IsValidName(string value)
        {
            // Only the caret and pipe are rejected; a comma or backslash in a name is allowed. A
            // null value throws on Contains.
            return (!(value.Contains(Tag.TAG_SEPARATOR.ToString()) ||
                value.Contains(Tag.TAG_FIELD_SEPARATOR.ToString())));
        }

        public string Name { get; set; } //[XA_Tags_cols]Tag_name

        public TagTypeEnum Type { get; set; } //[XA_Tags_cols]Tag_type

        public string TagStringValue
        {
            // Callers never see null: an unset or null value reads as "".
            get { return _tagStringValue ?? ""; }
            set { _tagStringValue = value; }
        }
        

        public IList<String> Choices { get; set; } //[XA_Tags_cols]Choices

        /**
         * based on the string value of this tag and the tag type, returns a datetime value for this tag.
         */
        public DateTime GetValueDateTime()
        {
            DateTime result = new DateTime();
            // The stored text is parsed by the DateTimeFromDbFormat extension; the initial
            // DateTime value only serves as the receiver.
            result = result.DateTimeFromDbFormat(TagStringValue);
            // Date tags drop the time of day, so only DateTime tags return the stored time.
            if (Type == TagTypeEnum.Date)
            {
                result = result.Date;
            }
            return result;
        }

        public object GetValue()
        {
            object obj;
            // Currency and Number give a boxed double, Date and DateTime a DateTime, and every
            // other type the raw string.
            switch (Type)
            {
                case TagTypeEnum.Currency:
                case TagTypeEnum.Number:
                    obj = GetValueNumber();
                    break;
                case TagTypeEnum.Date:
                case TagTypeEnum.DateTime:
                    obj = GetValueDateTime();
                    break;
                default:
                    obj = GetValueString();
                    break;
            }
            return obj;
        }

        //returns the value as a double, throws an exception if it cannot be parsed
        public double GetValueNumber()
        {
            double value;
            // The en-US culture means "." is the decimal point and "," groups thousands, so
            // "1,234.5" parses as 1234.5 regardless of the machine's culture. The tag's Type is
            // not checked here.
            if (!double.TryParse(TagStringValue,
                NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite |
                NumberStyles.AllowThousands | NumberStyles.AllowTrailingWhite | NumberStyles.AllowExponent, new CultureInfo("en-US"), out value))
            {
                // Unparsable text, including an empty value, throws instead of returning a
                // default.
                throw new InvalidTagFormatException(NumberInvalidFormat);
            }
            return value;
        }

        /**
         * returns the tag value as a string.
         * throws an exception if the tag is a currency, number, date or datetime tag.
         */
        public String GetValueString()
        {
            // Only non-numeric, non-date types may be read as a string through this method;
            // GetValue chooses the matching getter by itself.
            if (Type == TagTypeEnum.Currency || Type == TagTypeEnum.DateTime ||
                Type == TagTypeEnum.Date || Type == TagTypeEnum.Number)
            {
                throw new InvalidTagFormatException("Type of the tag is not matched up with the type passed in.");
            }

            return TagStringValue;
        }

        public void SetValue(int value)
        {
            if (Type != TagTypeEnum.Number && Type != TagTypeEnum.Currency)
            {
                throw new InvalidTagFormatException(NumberInvalidFormat);
            }
            TagStringValue = Convert.ToString(value);
        }

        public void SetValue(double value)
        {
            if (Type != TagTypeEnum.Number && Type != TagTypeEnum.Currency)
            {
                throw new InvalidTagFormatException(NumberInvalidFormat);
            }
            // Formatting with en-US writes "." as the decimal point, matching what GetValueNumber
            // parses; 1.5 is stored as "1.5".
            TagStringValue = Convert.ToString(value, new CultureInfo("en-US"));
        }

        public void SetValue(float value)
        {
            if (Type != TagTypeEnum.Number && Type != TagTypeEnum.Currency)
            {
                throw new InvalidTagFormatException(NumberInvalidFormat);
            }
            TagStringValue = Convert.ToString(value, new CultureInfo("en-US"));
        }

        public void SetValue(DateTime value)
        {
            if (Type != TagTypeEnum.Date && Type != TagTypeEnum.DateTime)
            {
                throw new InvalidTagFormatException(InvalidTagTypeDate);
            }
            try
            {
                DateTime date = value;
                // DateTime tags keep the time and Date tags omit it; a UTC Kind is passed on as a
                // flag to the formatter.
                bool showTime = Type == TagTypeEnum.DateTime;
                TagStringValue = date.DateTimeToDbFormat(date.Kind == DateTimeKind.Utc, showTime, showTime);                   
            }
            catch
            {
                // Any failure while formatting is rethrown as InvalidTagFormatException, and the
                // original exception is not kept.
                throw new InvalidTagFormatException("Value of the tag cannot be parsed to a DateTime though the type is Date or DateTime");
            }
        }

        public void SetValue(string value)
        {
            if (Type == TagTypeEnum.Currency || Type == TagTypeEnum.DateTime ||
                Type == TagTypeEnum.Date || Type == TagTypeEnum.Number)
            {
                throw new InvalidTagFormatException("Type of the tag is not matched up with the type passed in.");
            }
            TagStringValue = value;
        }

        //splits a string into individual choices, unencodes, and trims whitespace from front and end of each.
        public List<string> ChoicesFromDisplayString(string str)
        {
            // An escaped comma does not split, and each choice is trimmed after decoding, so "Red,
            // Blue\, Green" gives ["Red", "Blue, Green"].
            List<string> tempList = this.GetTagChoices(str);
            List<string> trimmedTags = new List<string>(tempList.Count);
            foreach (string item in tempList)
            {
                trimmedTags.Add(item.Trim());
            }
            return trimmedTags;
        }

        public static String ChoicesToDisplayString(IList<String> choices)
        {
            StringBuilder result = new StringBuilder();
            foreach (String choice in choices)
            {

                // The separator depends on what has already been written, so a leading null choice
                // vanishes while a later one leaves an empty slot: ["a", null, "b"] gives "a, ,
                // b".
                if (result.Length > 0)
                {
                    result.Append(CHOICE_FIELD_SEPARATOR);
                    result.Append(' ');
                }
                if (choice != null)
                {
                    result.Append(Tag.EncodeTagSpecial(choice));
                }
            }
            return result.ToString();
        }

        public String[] PreviousEntries
        {
            get
            {
                return this._previousEntries;
            }
            set
            {
                this._previousEntries = value;
            }
        }

        public int CompareTo(Tag t)
        {
            // Only the values are compared, and the result is 0 or 1, never negative, so it gives
            // no ordering.
            if (TagStringValue == t.TagStringValue)
                return 0;

            return 1;
        }

        public void CopyTo(Tag dest)
        {
            // PreviousEntries is not copied, and dest ends up sharing this tag's Choices list.
            dest.Name = Name;
            dest.Type = Type;
            dest.TagStringValue = TagStringValue;
            dest.Choices = Choices;
        }

        // given a tag value string (all the choices comma separated) splits the string into choices and 
        // handles choices with encoded special characters.
        private List<string> GetTagChoices(string source)
        {
            // A maxNum of -1 means the string is split at every unescaped comma.
            List<string> tagChoices = GetTagPieces(source, CHOICE_FIELD_SEPARATOR, -1);
            List<string> result = new List<string>();
            foreach (string choice in tagChoices)
            {
                result.Add(DecodeTagSpecial(choice));
            }
            return result;
        }

        private static string EncodeTagSpecial(string str)
        {
            int lenStr = str.Length;
            StringBuilder sBuilder = new StringBuilder((lenStr * 2));
            for (int i = 0; i < lenStr; i++)
            {
                char chStr = str[i];
                // The escape character is escaped too, so decoding is unambiguous: "a|b" becomes
                // "a\|b" and "a\b" becomes "a\\b".
                if ((((chStr == ENCODING_SYMBOL) || (chStr == CHOICE_FIELD_SEPARATOR)) || ((chStr == TAG_FIELD_SEPARATOR) || (chStr == TAG_SEPARATOR))))
                {
                    sBuilder.Append(ENCODING_SYMBOL);
                }
                sBuilder.Append(chStr);
            }
            // When nothing needed escaping, the original string instance is returned.
            if ((sBuilder.Length != lenStr))
            {
                return sBuilder.ToString();
            }
            else
            {
                return str;
            }
        }

        private List<String> GetTagPieces(string source, char delimiter, int maxNum)
        {
            int i = 0;
            int lenSource;
            List<String> arra = new List<String>();
            StringBuilder sb = new StringBuilder();
            for (lenSource = source.Length; (i < lenSource); i++)
            {
                char chSource = source[i];
                if ((chSource == delimiter))
                {
                    // Once maxNum-1 pieces are collected, later delimiters stay in the last piece;
                    // with maxNum 2, "a,b,c" gives ["a", "b,c"].
                    if (((maxNum < 0) || (arra.Count < (maxNum - 1))))
                    {
                        arra.Add(sb.ToString());
                        sb = new StringBuilder();
                        continue;
                    }
                }
                // An escape pair is copied intact, for DecodeTagSpecial to handle later, so an
                // escaped delimiter never splits. A backslash at the very end is dropped.
                if ((chSource == ENCODING_SYMBOL))
                {
                    if ((i < (lenSource - 1)))
                    {
                        i++;
                        char chSource2 = source[i];
                        sb.Append(chSource);
                        sb.Append(chSource2);
                    }
                    continue;
                }
                sb.Append(chSource);
            }
            // The final piece is always added, so "" gives [""] and "a," gives ["a", ""].
            arra.Add(sb.ToString());
            return arra;
        }

        private string DecodeTagSpecial(string str)
        {
            int lenStr = str.Length;
            StringBuilder sBuilder = new StringBuilder((lenStr * 2));
            for (int i = 0; i < lenStr; i++)
            {
                char chStr = str[i];
                // The backslash is dropped and the next character is kept literally, whatever it
                // is.
                if ((chStr == ENCODING_SYMBOL))
                {
                    i++;
                    chStr = str[i];
                }
                sBuilder.Append(chStr);
            }
            if ((sBuilder.Length != lenStr))
            {
                return sBuilder.ToString();
            }
            return str;
        }

        private string SerializeChoices(IList<String> choices)
        {
            StringBuilder sBuilder = new StringBuilder();
            if ((choices != null))
            {
                foreach (String chStr in choices)
                {
                    // Serialized choices use a bare comma, unlike the ", " of
                    // ChoicesToDisplayString. As there, a leading null choice disappears and a
                    // later one leaves an empty slot: ["a", null] gives "a,".
                    if ((sBuilder.Length > 0))
                    {
                        sBuilder.Append(CHOICE_FIELD_SEPARATOR);
                    }
                    if ((chStr != null))
                    {
                        sBuilder.Append(EncodeTagSpecial(chStr));
                    }
                }
            }
            return sBuilder.ToString();
        }

        private string SerializeValue(String value)
        {
            if ((value == null))
            {
                // A null value serializes as an empty field.
                return "";
            }
            return EncodeTagSpecial(value);
        }

        public bool Equals(Tag tag)
        {
            if (tag == null) return false;
            // Two tags are equal when name, type, choices and value produce the same serialized
            // text.
            return this.ToString().Equals(tag.ToString());
        }

        //I found that not overriding GetHashCode was causing problems with the Equals function.
        public override int GetHashCode()
        {
            // Hashes the same text that Equals compares, so equal tags get equal hash codes.
            return this.ToString().GetHashCode();
        }
    }
}
