/*
 * Models a named tag whose value is always stored as text, with a type that decides how that text
 * is read and written, plus optional pick-list choices and earlier entries. The typed SetValue and
 * GetValue methods convert between the text and numbers or dates, and throw when the requested
 * kind does not match Type. ToString writes name, type number, choices for pick lists, and value
 * into one line separated by '|', putting a backslash before special characters in choices and
 * value. Equals and GetHashCode compare that line, so two tags are equal exactly when they
 * serialize the same. The choice helpers split comma lists while respecting the escapes, then
 * remove them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;

namespace Sketch.Interface.Extras
{
    /// <summary>
    /// <para>SktTag class represents the internal tag objects.</para>
    /// </summary>
    class SktTag : IEquatable<SktTag>
    {
        #region Constants
        public const int TEXT_TAG_MAX_LENGTH = 50;
        public const int TAG_NAME_MAX_LENGTH = 50;
        public const int NUMBER_TAG_MAX_VALUE = 999999999;
        public const double NUMBER_TAG_MAX_VALUE_DBL = 999999999.999;
        public const double NUMBER_TAG_MIN_VALUE_DBL = -999999999.999;
        public const int NUMBER_TAG_MAX_DECIMALS = 3;
        /// <summary>
        /// These four characters mark structure: comma between choices, '|' between fields, '^'
        /// between tags, and backslash as the escape. EncodeTagSpecial puts a backslash before
        /// every occurrence of any of them.
        /// </summary>
        private const char CHOICE_FIELD_SEPARATOR = ',';
        public const char TAG_FIELD_SEPARATOR = '|';
        private const char ENCODING_SYMBOL = '\\';
        public const char TAG_SEPARATOR = '^';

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
        #endregion

        /// <summary>
        /// A subset of the tag-name constants above; the LM export, additional-info and
        /// replaced-item names are not in it.
        /// </summary>
        public static readonly List<string> PricingTags = new List<string>(
                    new string[] { DATE_TAG_NAME, VENDOR_NAME_TAG_NAME, SOURCE_NAME_TAG_NAME, BRAND_TAG_NAME, MODEL_TAG_NAME,  DISCONTINUED_ITEM });

        #region Constructor & Destructor
        public SktTag()
        {
        }

        /// <summary>
        /// Copies references: the new tag shares the source's PreviousEntries array and Choices
        /// list, so changes to their contents show in both. A null value on the source arrives as
        /// "" because the getter is what gets read.
        /// </summary>
        public SktTag(SktTag t)
        {
            Name = t.Name;
            Type = t.Type;
            TagStringValue = t.TagStringValue;
            PreviousEntries = t.PreviousEntries;
            Choices = t.Choices;
        }
        #endregion

        /// <summary>
        /// The layout is Name, type number, value, separated by '|', with a choices field inserted
        /// before the value for pick lists, so the number of fields depends on the type. A value
        /// such as a|b is written with a backslash before its pipe, but Name is written without
        /// escaping.
        /// </summary>
        public override string ToString()
        {
            string str = Name + TAG_FIELD_SEPARATOR + ((int)Type) + TAG_FIELD_SEPARATOR;

            if (Type == SktTagType.PickList)
                str += SerializeChoices(Choices) + TAG_FIELD_SEPARATOR;

            str += SerializeValue(TagStringValue);

            return (str);
        }

        /// <summary>
        /// Rejects names containing '^' or '|'. ToString writes Name unescaped, so either character
        /// would shift the field boundaries. The method uses no instance state.
        /// </summary>
        public bool IsValidName(string value)
        {
            if (value.Contains(TAG_SEPARATOR.ToString()) || value.Contains(TAG_FIELD_SEPARATOR.ToString()))
                return false;

            return true;
        }

        #region Properties
        public string Name {get; set;}
        public SktTagType Type {get; set;}
        /// <summary>
        /// A null backing value reads as "", so callers and ToString never see null.
        /// </summary>
        public string TagStringValue 
        {
            get => _tagStringValue ?? ""; 
            set => _tagStringValue = value; 
        }
        string _tagStringValue;
        #endregion

        /// <summary>
        /// Returns self unchanged for a null or empty value, DateTime.MinValue when parsing fails,
        /// and otherwise the parsed result. Parsing uses the current culture.
        /// </summary>
        static DateTime DateTimeFromDbFormat(DateTime self, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (DateTime.TryParse(value, out self) == false)
                {
                    self = DateTime.MinValue;
                }
            }

            return (self);
        }

        /// <summary>
        /// Produces text of the form yyyy-MM-dd, optionally followed by THH:mm:ss and a trailing Z.
        /// DateTime.MinValue is written as "", which DateTimeFromDbFormat reads back as a default
        /// DateTime, equal to MinValue.
        /// </summary>
        public static string DateTimeToDbFormat(DateTime self, bool alreadyUTC, bool savesTime = true, bool savesTimeZone = true)
        {
            if (self == DateTime.MinValue)
            {
                return ("");
            }
            string dbSelfValue;

            // Rebuilding the value from its parts drops fractions of a second, truncating rather
            // than rounding, while keeping Kind.
            DateTime foo = new DateTime(self.Year, self.Month, self.Day, self.Hour, self.Minute, self.Second, self.Kind);
            // Conversion to UTC happens only when a time-zone marker is being written and the
            // value is not already UTC. A Date tag therefore writes its calendar date unconverted.
            if (alreadyUTC == false && self.Kind != DateTimeKind.Utc && savesTimeZone == true)
            {
                foo = foo.ToUniversalTime();
            }
            // PadLeft keeps fixed widths: four digits for the year, two each for month and day.
            dbSelfValue = foo.Year.ToString().PadLeft(4, '0') + "-" + foo.Month.ToString().PadLeft(2, '0') + "-" + foo.Day.ToString().PadLeft(2, '0');
            if (savesTime == true)
            {
                dbSelfValue += "T" + foo.Hour.ToString().PadLeft(2, '0') + ":" + foo.Minute.ToString().PadLeft(2, '0') + ":" + foo.Second.ToString().PadLeft(2, '0');
                if (savesTimeZone == true)
                {
                    dbSelfValue += "Z";
                }
            }

            return(dbSelfValue);
        }

        public IList<string> Choices { get; set; }
        #region Accessors

        /// <summary>
        /// An empty value yields a default DateTime, which equals MinValue; Date tags also drop the
        /// time part.
        /// </summary>
        public DateTime GetValueDateTime()
        {
            DateTime d = new DateTime();

            d = DateTimeFromDbFormat(d, TagStringValue);

            if (Type == SktTagType.Date)
            {
                d = d.Date;
            }

            return d;
        }

        /// <summary>
        /// Returns a boxed double for Number and Currency, a DateTime for Date and DateTime, and
        /// the raw string for every other type. The number path throws when the text does not
        /// parse.
        /// </summary>
        public Object GetValue()
        {
            switch (Type)
            {
                case SktTagType.Currency:
                case SktTagType.Number:
                    return GetValueNumber();
                case SktTagType.DateTime:
                case SktTagType.Date:
                    return GetValueDateTime();
                case SktTagType.Text:
                case SktTagType.PickList:
                default:
                    return GetValueString();
            }
        }

        private const string NumberInvalidFormat = "Value of the tag cannot be parsed to a double though the type is Currency or Number.";
        /// <summary>
        /// Parses with a fixed en-US culture whatever the machine's culture, accepting sign,
        /// exponent and thousands commas, so "1,234.5" gives 1234.5. An empty value fails to parse
        /// and throws.
        /// </summary>
        public double GetValueNumber()
        {
            double d;
            var style = NumberStyles.Float | NumberStyles.AllowThousands;
            var provider = new CultureInfo("en-US");
            bool result = Double.TryParse(TagStringValue, style, provider, out d);

            if (!result)
                throw (new Exception(NumberInvalidFormat));

            return d;
        }

        /// <summary>
        /// Refuses number and date types, so their serialized text cannot be read as a plain
        /// string. Text, PickList and any other type pass through.
        /// </summary>
        public string GetValueString()
        {
            if (Type == SktTagType.Currency || Type == SktTagType.DateTime || Type == SktTagType.Date || Type == SktTagType.Number)
            {
                throw (new Exception("Type of the tag is not matched up with the type passed in."));
            }
            return (TagStringValue);
        }

        /// <summary>
        /// Each of the three numeric overloads requires Number or Currency and stores the number's
        /// string form.
        /// </summary>
        public void SetValue(int value)
        {
            if (Type != SktTagType.Number && Type != SktTagType.Currency)
                throw (new Exception(NumberInvalidFormat));

            TagStringValue = System.Convert.ToString(value);
        }

        public void SetValue(double value)
        {
            if (Type != SktTagType.Number && Type != SktTagType.Currency)
                throw (new Exception(NumberInvalidFormat));

            TagStringValue = System.Convert.ToString(value); 
        }

        public void SetValue(float value)
        {
            if (Type != SktTagType.Number && Type != SktTagType.Currency)
                throw (new Exception(NumberInvalidFormat));

            TagStringValue = System.Convert.ToString(value); 
        }

        private const string InvalidTagTypeDate = "Invalid type, the tag is not a Date or DateTime";
        /// <summary>
        /// Date tags are written with savesTime and savesTimeZone false, giving only the date with
        /// no UTC conversion. DateTime tags get the full time with a trailing Z, converted to UTC
        /// unless Kind is already Utc. Any exception during formatting is replaced by a generic
        /// one.
        /// </summary>
        public void SetValue(DateTime value)
        {
            if (Type != SktTagType.Date && Type != SktTagType.DateTime)
                throw (new Exception(InvalidTagTypeDate));

            try
            {
                DateTime dt = value;
                var date = Type == SktTagType.DateTime;
                TagStringValue = DateTimeToDbFormat(dt, (dt.Kind == DateTimeKind.Utc), date, date);
            }
            catch
            {
                throw (new Exception("Value of the tag cannot be parsed to a DateTime though the type is Date or DateTime"));
            }
        }

        /// <summary>
        /// Accepts any string, null included, for types other than number and date; a null value
        /// later reads back as "".
        /// </summary>
        public void SetValue(string value)
        {
            if (Type == SktTagType.Currency || Type == SktTagType.DateTime || Type == SktTagType.Date || Type == SktTagType.Number)
            {
                throw (new Exception("Type of the tag is not matched up with the type passed in."));
            }

            TagStringValue = value;
        }
        #endregion
       
        /// <summary>
        /// Splits on unescaped commas, removes the escapes, then trims each piece, so the space
        /// after each comma from ChoicesToDisplayString disappears. A choice containing a comma,
        /// written there with a backslash before it, comes back whole.
        /// </summary>
        public List<string> ChoicesFromDisplayString(string str)
        {
            List<String> ch;

            ch = GetTagChoices(str);

            List<String> ret;

            ret = new List<String>(ch.Count);

            foreach (var cho in ch)
            {
                ret.Add(cho.Trim());
            }

            return (ret);
        }

        /// <summary>
        /// Joins with a comma and a space for display, escaping each choice. A null entry adds no
        /// text, though a separator may still be written in its place.
        /// </summary>
        public static string ChoicesToDisplayString(IList<string> choices)
        {
            var ret = new StringBuilder();

            foreach (string cho in choices)
            {
                if (ret.Length > 0)
                {
                    ret.Append(CHOICE_FIELD_SEPARATOR);
                    ret.Append(' ');
                }

                if (cho != null)
                    ret.Append(EncodeTagSpecial(cho));
            }

            return (ret.ToString());
        }

        public string[] PreviousEntries
        {
            get { return _previousEntries; }
            set { _previousEntries = value; }
        }

        string[] _previousEntries = new string[0];

        /// <summary>
        /// Compares only the values, by ordinal string equality, returning 0 when they are equal
        /// and 1 otherwise. Names and types play no part.
        /// </summary>
        public int CompareTo(SktTag t)
        {
            if (TagStringValue == t.TagStringValue)
                return 0;

            return 1;
        }

        /// <summary>
        /// Overwrites dest's name, type, value and Choices reference; dest keeps its own
        /// PreviousEntries.
        /// </summary>
        public void CopyTo(SktTag dest)
        {
            dest.Name = Name;
            dest.Type = Type;
            dest.TagStringValue = TagStringValue;
            dest.Choices = Choices;
        }

        #region Private Helpers
        /// <summary>
        /// An empty source still yields one empty choice, because GetTagPieces always adds the
        /// final piece.
        /// </summary>
        private List<String> GetTagChoices(string source)
        {
            List<String> pieces;

            pieces = GetTagPieces(source, CHOICE_FIELD_SEPARATOR, -1);

            List<String> ret;

            ret = new List<String>();

            foreach (var piece in pieces)
            {
                ret.Add(DecodeTagSpecial(piece));
            }

            return (ret);
        }

        /// <summary>
        /// Puts a backslash before each special character, so a,b gains a backslash before its
        /// comma. Twice the length covers the case where every character is escaped. Escaping only
        /// adds characters, so an unchanged length means nothing was escaped, and the original
        /// instance is returned.
        /// </summary>
        static string EncodeTagSpecial(string str)
        {
            int len;
            StringBuilder enc;

            len = str.Length;

            enc = new StringBuilder(len * 2);

            for (int i = 0; i < len; ++i)
            {
                var ch = str[i];
                
                if (ch == ENCODING_SYMBOL || ch == CHOICE_FIELD_SEPARATOR || ch == TAG_FIELD_SEPARATOR || ch == TAG_SEPARATOR)
                {
                    enc.Append(ENCODING_SYMBOL);
                }

                enc.Append(ch);
            }

            if (enc.Length != len)
            {
                return (enc.ToString());
            }

            return(str);
        }

        /// <summary>
        /// Splits on delimiter but keeps each backslash pair intact, so an escaped delimiter stays
        /// inside its piece for DecodeTagSpecial to remove later. A negative maxNum means no limit;
        /// otherwise at most maxNum pieces are made, and the last one holds the rest of the text,
        /// delimiters included.
        /// </summary>
        List<String> GetTagPieces(string source, char delimiter, int maxNum)
        {
            List<String> pieces;
            pieces = new List<String>();

            int x;
            int len;

            var sb = new StringBuilder();

            len = source.Length;

            for (x = 0; x < len; ++x)
            {
                char ch;
                ch = source[x];

                if (ch == delimiter)
                {
                    // Once the limit is reached, the delimiter falls through and is copied like
                    // any other character.
                    if (maxNum < 0 || pieces.Count < maxNum - 1)
                    {
                        //	Only make a string if we have to.

                        pieces.Add(sb.ToString());

                        sb = new StringBuilder();
                        
                        continue;
                    }
                }

                if (ch == ENCODING_SYMBOL)
                {
                    // A backslash at the very end has no following character and is dropped.
                    if (x + 1 < len)
                    {
                        ++x;
                        
                        char nch = source[x];

                        //	Copy the escape chars too.

                        sb.Append(ch);
                        sb.Append(nch);
                    }
                }
                else
                {
                    sb.Append(ch);
                }
            }

            // The final piece is always added, so n split points yield n + 1 pieces.
            pieces.Add(sb.ToString());

            return (pieces);
        }

        /// <summary>
        /// Drops each backslash and keeps the character after it literally, so a doubled backslash
        /// becomes one and an escaped comma becomes a plain comma. An unchanged length means no
        /// escapes were present, and the original string is returned.
        /// </summary>
        String DecodeTagSpecial(String str)
        {
            int len;
            int x;
            StringBuilder dec;

            len = str.Length;

            dec = new StringBuilder(len * 2);

            x = 0;

            while (x < len)
            {
                char ch = str[x];

                if (ch == ENCODING_SYMBOL)
                {
                    ++x;
                    ch = str[x];
                }

                dec.Append(ch);

                ++x;
            }

            if (dec.Length != len)
            {
                return (dec.ToString());
            }

            return(str);
        }
        /// <summary>
        /// Uses a bare comma, unlike the comma and space of ChoicesToDisplayString. A null list
        /// gives an empty field, and a separator is written only after the builder already holds
        /// text.
        /// </summary>
        private string SerializeChoices(IList<string> choices)
        {
            var str = new StringBuilder();

            if (choices != null)
            {
                foreach (string c in choices)
                {
                    if (str.Length > 0)
                        str.Append(CHOICE_FIELD_SEPARATOR);

                    if (c != null)
                        str.Append(EncodeTagSpecial(c));
                }
            }

            return(str.ToString());
        }

        /// <summary>
        /// A null value gives an empty field rather than an exception; TagStringValue never passes
        /// null here, since its getter substitutes "".
        /// </summary>
        string SerializeValue(string value)
        {
            return value != null ? EncodeTagSpecial(value) : string.Empty;
        }
        #endregion

        /// <summary>
        /// Compares serialized forms, so name, type, value and, for pick lists only, choices decide
        /// equality. PreviousEntries, and choices on other types, are ignored.
        /// </summary>
        public bool Equals(SktTag tag)
        {
            if (tag == null)
                return false;

            return this.ToString().Equals(tag.ToString());
        }

        /// <summary>
        /// Hashes the same string that Equals compares, so equal tags always produce the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }
    }
}
