/*
 * Tags are stored as delimited text and turned back into objects, and template types are mapped
 * and classified. A Tag holds a name, a numeric type, optional pick-list choices and a string
 * value, and serializes them as '|'-separated fields in which special characters are escaped with
 * a backslash. TagCollection joins serialized tags with '^' and splits them again, breaking only
 * on unescaped carets, so each tag string goes through Tag.FromString and Tag.ToString. Equality
 * and hashing for both classes compare serialized text, and GetValue and SetValue convert between
 * that text and typed numbers or XWDateTime values. TemplateType lazily builds one list that pairs
 * each template enum value with a storage code and a resource string, and offers static checks
 * that group the enum values.
 */
using System.Collections.Generic;
using System;
using System.Globalization;
using System.Text;
using Core.Sys;

namespace Core.Data
{
    // -----------------------------------------------------

    #region TagCollection Class

    public class TagCollection : IEnumerable<Tag>, IEquatable<TagCollection>
    {
        /// <summary>
        /// Separates whole serialized tags. Tag.EncodeSpecial escapes this character inside values
        /// and choices, and FindNextTagSeperator skips escaped characters, so a caret inside a
        /// value never splits a tag.
        /// </summary>
        public const char TAG_SEPARATOR = '^';
        /// <summary>
        /// Insertion order is significant: ToString, Equals and CompareTo all walk this list in
        /// order, and Add removes a same-named tag before appending, which moves a replaced tag to
        /// the end.
        /// </summary>
        List<Tag> _tags = new List<Tag>();

        // -----------------------------------------------------

        public TagCollection() { }

        // -----------------------------------------------------

        public TagCollection(string source)
            : this()
        {
            // Parsing goes through FromString, so a malformed tag string raises
            // InvalidTagFormatException from the Tag constructor.
            FromString(source);
        }

        // -----------------------------------------------------

        public TagCollection([NotNull] TagCollection tc)
            : this()
        {
            // Each tag is copied with Tag(Tag), so names, types and values are independent. Assign
            // shares the Choices list and PreviousEntries array references with the source tags.
            foreach (Tag tag in tc)
            { _tags.Add(new Tag(tag)); }
        }

        // -----------------------------------------------------

        public void FromString([NotNull] string source)
        {
            // The list is cleared before parsing. If a later tag fails to parse, the exception
            // leaves the tags parsed before it in the collection.
            _tags.Clear();
            // A null or empty source gives an empty collection rather than one empty tag.
            if (string.IsNullOrEmpty(source))
            { return; }

            // Go through the string looking for tag separators.
            int ix = 0;
            while (ix < source.Length)
            {
                // Example: for "A|t|x^B|t|y" the first search returns 5, so "A|t|x" is added and
                // ix becomes 6. The next search returns -1, so "B|t|y" is taken as the rest. A
                // trailing caret ends the loop with ix equal to Length, so no empty tag is added.
                int f = FindNextTagSeperator(ix, source);
                if (f > 0)
                {
                    // The substring keeps its escape sequences; Tag.FromString splits and decodes
                    // them itself.
                    Tag t = new Tag(source.Substring(ix, f - ix));
                    _tags.Add(t);
                    // Skip beyond the separator.
                    ix = f + 1;
                }
                else
                {
                    // Grab the rest of the string.
                    Tag t = new Tag(source.Substring(ix, source.Length - ix));
                    _tags.Add(t);
                    break;
                }
            }
        }

        // -----------------------------------------------------

        private static int FindNextTagSeperator(int curPos,
            [NotNull] string source)
        {
            // Scans from curPos to the first caret that is not preceded by an escape backslash.
            while (curPos < source.Length)
            {
                char c = source[curPos];
                // The extra increment here, plus the one below, steps over the escaped character.
                // For "a\^b^c" the caret at index 2 is skipped and the caret at index 4 is
                // returned.
                if (c == '\\')
                {
                    curPos++;
                }
                else if (c == TAG_SEPARATOR)
                {
                    return curPos;
                }
                curPos++;
            }
            // A result of -1 means no unescaped separator remains, and the caller takes the rest
            // of the string as the last tag.
            return -1;
        }

        // -----------------------------------------------------

        public override string ToString()
        {
            // Produces the text that FromString reads back. Equals and GetHashCode are built on
            // this same text.
            int numTags = _tags.Count;

            if (numTags == 0)
            { return ""; }

            // A single tag needs no separator, so its own string is returned without a builder.
            if (numTags == 1)
            { return _tags[0].ToString(); }

            // Do a string builder for speed.
            StringBuilder sb = new StringBuilder(numTags * 100);
            foreach (Tag t in _tags)
            {
                // Every Tag.ToString contains at least two '|' characters, so the builder is
                // non-empty after the first tag. This check therefore puts '^' only between tags,
                // never at the start or end.
                if (sb.Length > 0)
                { sb.Append(TAG_SEPARATOR); }
                sb.Append(t.ToString());
            }
            return sb.ToString();
        }

        // -----------------------------------------------------
        public override bool Equals(object obj)
        {
            TagCollection tagCol = obj as TagCollection;
            if (tagCol == null)
                return false;

            // The serialized strings are compared ordinally, so tag order, names, types, values
            // and pick-list choices all count. Collections holding the same tags in a different
            // order are unequal. PreviousEntries is not serialized and is ignored.
            return (this.ToString().Equals(tagCol.ToString()));
        }
        // -----------------------------------------------------
        public bool ContainsSketchTags()
        {
            foreach (Tag tag in _tags)
            {
                // string.Contains does an ordinal, case-sensitive substring test, so a name such
                // as "XSKDD1" also matches.
                if (tag.Name.Contains("SKDD"))
                    return true;                    
            }

            return false;
        }
        // -----------------------------------------------------
        public bool ContainsInSightItemTags()
        {
            foreach (Tag tag in _tags)
            {
                string name = tag.Name;
                // Only whole-name, case-sensitive equality with one of these three names counts.
                if (name == "SKIT" || name == "SKIM" || name == "SKIMOD")
                    return true;
            }

            return false;
        }
        // -----------------------------------------------------
        public bool Equals(TagCollection tagCollection)
        {
            if (tagCollection == null)
                return false;

            // Uses the same serialized-text comparison as Equals(object), so both overloads always
            // agree.
            return (this.ToString().Equals(tagCollection.ToString()));
        }
        // -----------------------------------------------------
        public override int GetHashCode()
        {
            int hash = 0;

            foreach (Tag tag in _tags)
            {
                // XOR makes the hash independent of tag order. Equal collections have identical
                // serialized tag lists, so their hashes match. Two tags with identical text cancel
                // each other out.
                hash ^= tag.ToString().GetHashCode();
            }

            return hash;
        }
        // -----------------------------------------------------
        public bool GetDateTagValue(out XWDateTime dateTagValue)
        {
            // The out value is null on every path that returns false.
            dateTagValue = null;

            Tag t;
            // The lookup uses the literal "Date", which matches Tag.DATE_TAG_NAME. Only the first
            // tag with that name is considered.
            if (GetTagByName("Date", out t))
            {
                if (t.Type == TagTypeEnum.Date ||
                    t.Type == TagTypeEnum.DateTime)
                {
                    // For a Date or DateTime tag GetValue parses the stored text into an
                    // XWDateTime. The 'as' cast turns any other result into null, which leads to a
                    // false return.
                    dateTagValue = t.GetValue() as XWDateTime;
                    if (dateTagValue != null)
                        return true;
                }
            }

            return false;
        }

        // -----------------------------------------------------
        public bool GetTagByName([NotNull] string nameToFind, out Tag tag)
        {
            int i;
            // Returns the first tag whose name is equal under ordinal, case-sensitive comparison.
            // Later duplicates are never reached.
            for (i = 0; i < _tags.Count; ++i)
            {
                if (_tags[i].Name == nameToFind)
                {
                    tag = _tags[i];
                    return true;
                }
            }

            // Didn't find it.
            tag = null;
            return false;
        }

        // -----------------------------------------------------
        public Tag GetTagByName([NotNull] string nameToFind)
        {
            // This is the same first-match search as the out overload, but it signals a missing
            // name by returning null.
            int i;
            for (i = 0; i < _tags.Count; ++i)
            {
                if (_tags[i].Name == nameToFind)
                {
                    return _tags[i];
                }
            }

            // Didn't find it.
            return null;
        }
        // -----------------------------------------------------
        public bool GetTagByNameIgnoreCase([NotNull] string nameToFind, out Tag tag)
        {
            int i;
            for (i = 0; i < _tags.Count; ++i)
            {
                // The comparison ignores case under the current culture, so the result can differ
                // between cultures. The first matching tag wins.
                if (string.Compare(_tags[i].Name, nameToFind,
                    StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    tag = _tags[i];
                    return true;
                }
            }

            // Didn't find it.
            tag = null;
            return false;
        }

        // -----------------------------------------------------
        public void MergeCollection([NotNull] TagCollection tc)
        {
            foreach (Tag t in tc)
            {
                Tag t2;
                // Incoming tags are matched to existing ones by exact name.
                if (GetTagByName(t.Name, out t2))
                {
                    // When the types match, only the raw string value is copied; Choices and
                    // PreviousEntries of the existing tag stay as they were. When the types
                    // differ, the existing tag is left untouched.
                    if (t2.Type == t.Type)
                    {
                        t2.TagStringValue = t.TagStringValue;
                    }
                }
                else
                {
                    // The incoming Tag object itself is appended, not a copy, so it is shared with
                    // tc, and later changes made through either collection show in both.
                    _tags.Add(t);
                }
            }
        }

        // -----------------------------------------------------
        public void ReplaceInCollection([NotNull] Tag t)
        {
            Tag t2;
            if (GetTagByName(t.Name, out t2))
            {
                // The value makes a round trip: the incoming tag's Type parses it, and the
                // existing tag's Type formats it again. For example, a Number value "1,234.5"
                // becomes 1234.5 and is then written through SysConvert.DoubleToString. A Text
                // value merged into a Number tag makes SetValue throw InvalidTagFormatException.
                // If the name is absent, nothing is added.
                t2.SetValue(t.GetValue());
            }
        }

        // -----------------------------------------------------
        // Satisfy IEnumerable methods.

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic interface forwards to the typed enumerator.
            return this.GetEnumerator();
        }

        // -----------------------------------------------------
        [NotNull]
        public IEnumerator<Tag> GetEnumerator()
        {
            // This is the List enumerator, so adding or removing tags during enumeration makes the
            // next MoveNext throw InvalidOperationException.
            return _tags.GetEnumerator();
        }

        // -----------------------------------------------------

        public int NumTags
        {
            // Every tag is counted, including any duplicates added through MergeCollection.
            get { return _tags.Count; }
        }

        // -----------------------------------------------------
        public bool RemoveTag(string tagName)
        {
            int i;
            for (i = 0; i < _tags.Count; ++i)
            {
                if (_tags[i].Name == tagName)
                {
                    // Only the first tag with this name is removed; later duplicates remain.
                    _tags.RemoveAt(i);
                    return true;
                }
            }

            // Didn't find it.
            return false;
        }

        // -----------------------------------------------------
        public bool RemoveTag([NotNull] string tagName, string tagValue)
        {
            int i;
            for (i = 0; i < _tags.Count; ++i)
            {
                Tag t = _tags[i];
                // Both name and value must match exactly under ordinal comparison. A null tagValue
                // matches only a tag whose value is null.
                if (t.Name == tagName && t.TagStringValue == tagValue)
                {
                    _tags.RemoveAt(i);
                    return true;
                }
            }

            // Didn't find it.
            return false;
        }

        // -----------------------------------------------------

        public void RemoveAll()
        {
            // Clears the list in place; enumerators already taken from GetEnumerator are
            // invalidated.
            _tags.Clear();
        }

        // -----------------------------------------------------

        public bool ContainsTag([NotNull] string name)
        {
            Tag t;
            return GetTagByName(name, out t);
        }

        // -----------------------------------------------------
        public void Add([NotNull] Tag t)
        {
            // If tag already exists, remove it.
            RemoveTag(t.Name);

            // Add it
            _tags.Add(t);
        }

        // -----------------------------------------------------
        public int CompareTo([NotNull] TagCollection tc)
        {
            // Collections of different sizes are ordered by count first. For example, 3 tags
            // against 5 gives -2.
            int numDiff = NumTags - tc.NumTags;
            if (numDiff != 0)
            { return numDiff; }

            IEnumerator<Tag> e1 = _tags.GetEnumerator();
            IEnumerator<Tag> e2 = tc.GetEnumerator();
            while (e1.MoveNext())
            {
                // The counts are equal at this point, so e2 always has an element to match e1.
                e2.MoveNext();
                // Tag.CompareTo compares only values and returns 1 for any difference, so a
                // non-zero result marks the first differing position, not an ordering.
                int diff = e1.Current.CompareTo(e2.Current);
                if (diff != 0)
                { return diff; }
            }
            // The result is 0 when every pair of values matches; names and types are not compared.
            return 0;
        }
    }

    #endregion

    // -----------------------------------------------------

    #region Tag Class

    public class Tag : IEquatable<Tag>
    {
        // These shouldn't be changed.
        internal const char ENCODING_SYMBOL = '\\';
        /// <summary>
        /// Separates the choices inside a pick-list field. It is escaped wherever values or choices
        /// are encoded.
        /// </summary>
        internal const char CHOICE_FIELD_SEPARATOR = ',';
        /// <summary>
        /// Separates the name, type, optional choices and value fields of one serialized tag.
        /// </summary>
        internal const char TAG_FIELD_SEPARATOR = '|';

        // Shouldn't be checked by input fields.
        public const int TEXT_TAG_MAX_LENGTH = 50;
        public const int TAG_NAME_MAX_LENGTH = 50;
        public const int NUMBER_TAG_MAX_VALUE = 999999999;
        public const double NUMBER_TAG_MAX_VALUE_DBL = 999999999.999;
        public const double NUMBER_TAG_MIN_VALUE_DBL = -999999999.999;
        public const int NUMBER_TAG_MAX_DECIMALS = 3;

        /// <summary>
        /// GetDateTagValue searches for this same text as a literal.
        /// </summary>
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

        // -----------------------------------------------------
        [NotNull]
        private string _name;
        /// <summary>
        /// The field starts as an empty array, so the getter returns an empty array unless null is
        /// assigned.
        /// </summary>
        private string[] _previousEntries = new string[] {};
        // -----------------------------------------------------

        public static readonly List<string> PricingTags = new List<string> { 
                                                                                                    "Date", 
                                                                                                    "Vendor Name", 
                                                                                                    "Source Name", 
                                                                                                    "Brand", 
                                                                                                    "Model",
                                                                                                    "Discontinued Item"
                                                                                                };
        // -----------------------------------------------------
        public Tag()
        { }
        // -----------------------------------------------------
        public Tag([NotNull] string source)
            : this()
        {
            // Parses the serialized form and throws InvalidTagFormatException when pieces or the
            // name are missing.
            FromString(source);
        }
        // -----------------------------------------------------
        public Tag([NotNull] Tag t)
            : this()
        {
            // Copies every property through Assign.
            Assign(t);
        }
        // -----------------------------------------------------
        public void Assign([NotNull] Tag t)
        {
            // Name, Type and TagStringValue are strings or enum values. Choices and
            // PreviousEntries are reference types, so the copy shares the same list and array with
            // t.
            this.Name = t.Name;
            this.Type = t.Type;
            this.TagStringValue = t.TagStringValue;
            this.PreviousEntries = t.PreviousEntries;
            this.Choices = t.Choices;
        }

        // -----------------------------------------------------
        [NotNull]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        // -----------------------------------------------------
        public TagTypeEnum Type { get; set; }

        // -----------------------------------------------------
        public string TagStringValue { get; set; }
        // -----------------------------------------------------
        public List<string> Choices { get; set; }

        // -----------------------------------------------------
        public static bool IsValidName([NotNull] string name)
        {
            // ToString writes the name without escaping, so a '|' or '^' in a name would shift
            // fields or split the tag on parsing. These two characters are the ones rejected here.
            return !name.Contains(TAG_FIELD_SEPARATOR.ToString())
                   && !name.Contains(TagCollection.TAG_SEPARATOR.ToString());
        }

        // -----------------------------------------------------
        [NotNull]
        private static string EncodeSpecial([NotNull] string str)
        {
            // Prefixes each special character with a backslash so that GetPieces and
            // FindNextTagSeperator never split on it.
            int originalLength = str.Length;

            // Get enough room for a bunch of escape chars.
            StringBuilder sb = new StringBuilder(originalLength * 2);

            int i;
            for (i = 0; i < originalLength; ++i)
            {
                char c = str[i];
                // All four delimiter characters are escaped, the backslash included. For example,
                // "a,b^c" becomes "a\,b\^c" and "x\y" becomes "x\\y".
                if (c == ENCODING_SYMBOL
                    || c == CHOICE_FIELD_SEPARATOR
                    || c == TAG_FIELD_SEPARATOR
                    || c == TagCollection.TAG_SEPARATOR)
                {
                    sb.Append(ENCODING_SYMBOL);
                }
                sb.Append(c);
            }

            // An unchanged length means nothing was escaped, so the input instance is returned and
            // no new string is built.
            if (sb.Length != originalLength)
            {
                return sb.ToString();
            }
            return str;
        }

        // -----------------------------------------------------
        [NotNull]
        private static string DecodeSpecial([NotNull] string str)
        {
            int originalLength = str.Length;

            // Get enough room for a bunch of escape chars.
            StringBuilder sb = new StringBuilder(originalLength * 2);

            int i;
            for (i = 0; i < originalLength; ++i)
            {
                char c = str[i];
                // A backslash is dropped and the character after it is kept literally. For
                // example, "a\,b" decodes to "a,b" and a doubled backslash decodes to one.
                if (c == ENCODING_SYMBOL)
                {
                    i++;
                    c = str[i];
                }
                sb.Append(c);
            }

            // The length shrinks only when at least one escape was removed; otherwise the original
            // string is returned.
            if (sb.Length != originalLength)
            {
                return sb.ToString();
            }
            return str;
        }

        // -----------------------------------------------------
        private string TypeStorageString()
        {
            // The enum is stored as its integer value, which FromString reads back with
            // int.TryParse.
            return ((int)Type).ToString();
        }

        // -----------------------------------------------------
        private string ChoicesStorageString()
        {
            StringBuilder sb = new StringBuilder();

            // A null Choices list serializes as an empty field.
            if (Choices != null)
            {
                foreach (string choice in Choices)
                {
                    // A comma goes before each choice after the first, so the text has no leading
                    // or trailing separator.
                    if (sb.Length > 0)
                    { sb.Append(CHOICE_FIELD_SEPARATOR); }
                    if (choice != null)
                    {
                        sb.Append(EncodeSpecial(choice));
                    }
                }
            }

            return sb.ToString();
        }

        // -----------------------------------------------------
        [NotNull]
        public static string ChoicesToDisplayString(List<string> choices)
        {
            // Joins choices with a comma and a space for display. Commas inside a choice stay
            // escaped, so ChoicesFromDisplayString can still split the text correctly.
            StringBuilder sb = new StringBuilder();

            foreach (string choice in choices)
            {
                if (sb.Length > 0)
                {
                    sb.Append(CHOICE_FIELD_SEPARATOR);
                    sb.Append(' ');
                }
                if (choice != null)
                {
                    sb.Append(EncodeSpecial(choice));
                }
            }

            return sb.ToString();
        }

        // -----------------------------------------------------
        public static List<string> ChoicesFromDisplayString([NotNull] string str)
        {
            // GetChoices splits on unescaped commas and decodes each piece. The trim then removes
            // the space added after each comma, along with any outer spaces the user typed. For
            // example, "a, b\,c" yields "a" and "b,c".
            List<string> unpaddedChoices = GetChoices(str);
            List<string> choices = new List<string>(unpaddedChoices.Count);

            foreach (string unpaddedChoice in unpaddedChoices)
            {
                choices.Add(unpaddedChoice.Trim());
            }

            return choices;
        }

        // -----------------------------------------------------
        private string ValueStorageString()
        {
            // A null value is written as an empty field, so it parses back as "" rather than null.
            if (TagStringValue == null)
            { return string.Empty; }

            return EncodeSpecial(TagStringValue);
        }

        // -----------------------------------------------------
        [NotNull]
        public override string ToString()
        {
            // The layout is "name|type|value", or "name|type|choices|value" for PickList. For
            // example, a Text tag named Note with value "x|y" gives "Note|<type>|x\|y".
            string str = _name + TAG_FIELD_SEPARATOR + TypeStorageString() + TAG_FIELD_SEPARATOR;
            if (Type == TagTypeEnum.PickList)
            {
                str += ChoicesStorageString() + TAG_FIELD_SEPARATOR;
            }
            str += ValueStorageString();
            return str;
        }
        // -----------------------------------------------------
        public override bool Equals(object obj)
        {
            Tag tag = obj as Tag;
            if (tag == null)
                return false;

            // Equality is ordinal comparison of the serialized text. PreviousEntries is excluded,
            // and Choices count only for PickList tags.
            return (this.ToString().Equals(tag.ToString()));
        }
        // -----------------------------------------------------
        public bool Equals(Tag tag)
        {
            if (tag == null)
                return false;

            return (this.ToString().Equals(tag.ToString()));
        }
        // -----------------------------------------------------
        public override int GetHashCode()
        {

            // The hash is built from the same text that Equals compares, so the two stay
            // consistent.
            return this.ToString().GetHashCode();
        }
        // -----------------------------------------------------

        public object GetValue()
        {
            switch (Type)
            {
                case TagTypeEnum.Number:
                case TagTypeEnum.Currency:
                    double val;
                    // Parsing uses US English with Float and AllowThousands. For example,
                    // "1,234.5" gives 1234.5 and "-2e3" gives -2000. A null or non-numeric value
                    // throws.
                    if (!double.TryParse(TagStringValue,
                                        NumberStyles.Float | NumberStyles.AllowThousands,
                                        SysLang.CULTURE_INFO_ENGLISH_US,
                                        out val))
                    {
                        throw new InvalidTagFormatException(
                            "Value of the tag cannot be parsed to a double "
                            + "though the type is Currency or Number.");
                    }
                    return val;
                case TagTypeEnum.Date:
                case TagTypeEnum.DateTime:
                    // Date and DateTime are both read from the database form. A Date tag is then
                    // narrowed to the date-only save format.
                    XWDateTime dt = XWDateTime.FromDb(TagStringValue);
                    
                    if (Type == TagTypeEnum.Date)
                        dt = dt.WithSaveFormat(SaveFormat.Date);
                    
                    return dt;
                default:
                    // Text, PickList and any other type return the raw stored string.
                    return TagStringValue;
            }
        }

        // -----------------------------------------------------
        public void SetValue(object sourceValue)
        {
            switch (Type)
            {
                case TagTypeEnum.Number:
                case TagTypeEnum.Currency:
                    // Only boxed int, double and float are accepted. For example, a long or
                    // decimal value reaches the throw below.
                    if (sourceValue is int)
                    {
                        TagStringValue = SysConvert.IntToString((int)sourceValue);
                        return;
                    }
                    if (sourceValue is double)
                    {
                        TagStringValue = SysConvert.DoubleToString((double)sourceValue);
                        return;
                    }
                    if (sourceValue is float)
                    {
                        // The float is widened to double and formatted the same way as a double.
                        TagStringValue = SysConvert.DoubleToString((float)sourceValue);
                        return;
                    }

                    throw new InvalidTagFormatException(
                        "Value of the tag cannot be parsed to a double "
                        + "though the type is Currency or Number.");

                case TagTypeEnum.Date:
                case TagTypeEnum.DateTime:
                    try
                    {
                        // An unboxing cast of the wrong type throws InvalidCastException. The bare
                        // catch turns that, and any exception from WithSaveFormat or ToDb, into
                        // InvalidTagFormatException.
                        XWDateTime dt = (XWDateTime)sourceValue;
                        if (Type == TagTypeEnum.Date)
                            dt = dt.WithSaveFormat(SaveFormat.Date);

                        TagStringValue = XWDateTime.ToDb(dt);
                    }
                    catch
                    {
                        throw new InvalidTagFormatException(
                            "Value of the tag cannot be parsed to a XWDateTime "
                            + "though the type is Date or DateTime");
                    }
                    break;
                default:
                    try
                    {
                        // Casting null to string succeeds and stores null. A non-string object
                        // throws InvalidCastException, which is rethrown as
                        // InvalidTagFormatException.
                        TagStringValue = (string)sourceValue;
                    }
                    catch
                    {
                        throw new InvalidTagFormatException(
                            "Value of the tag cannot be parsed to a string "
                            + "though the type is Text");
                    }
                    break;

            }
        }

        // -----------------------------------------------------
        [NotNull]
        private static List<string> GetPieces([NotNull] string source,
            char delimiter, int maxNum)
        {
            // Splits source at unescaped delimiters and leaves escape sequences in the pieces for
            // DecodeSpecial to remove later.
            List<string> strs = new List<string>();
            int i = 0;
            int length = source.Length;
            StringBuilder curStr = new StringBuilder();
            while (i < length)
            {
                char c = source[i];

                if (c == delimiter)
                {
                    // A negative maxNum splits at every delimiter. Otherwise the source splits
                    // into at most maxNum pieces: with 3, "a|b|c|d" gives "a", "b" and "c|d",
                    // because later delimiters stay in the last piece as text.
                    if (maxNum < 0 || strs.Count < maxNum - 1)
                    {
                        strs.Add(curStr.ToString());
                        curStr = new StringBuilder();
                        ++i;
                        continue;
                    }
                }

                // See if we came across an escape character.
                if (c == ENCODING_SYMBOL)
                {
                    // The backslash and the character after it are kept as a pair, so an escaped
                    // delimiter never splits a piece. For example, "a\,b,c" split on ',' gives
                    // "a\,b" and "c".
                    if (i + 1 < length)
                    {
                        // Skip to the next character.
                        i++;
                        char nextChar = source[i];

                        // Add both chars to the output, let
                        // DecodeSpecial clean it to a single char.
                        curStr.Append(c);
                        curStr.Append(nextChar);
                    }
                    else
                    {
                        // The last character in the string is an escape char.
                        // Ignore it.
                    }
                    // A lone backslash at the very end is dropped and never reaches DecodeSpecial.
                    ++i;
                    continue;
                }

                // We are in a string, so add this character.
                curStr.Append(c);

                ++i;
            }

            // Add the last item.
            strs.Add(curStr.ToString());

            // At least one piece is always returned; an empty source gives a single empty string.
            return strs;
        }

        // -----------------------------------------------------
        [NotNull]
        public static List<string> GetChoices([NotNull] string source)
        {
            // Splits at every unescaped comma, so an empty source yields one empty choice, not an
            // empty list.
            List<string> unpaddedChoices =
                GetPieces(source, CHOICE_FIELD_SEPARATOR, -1);
            List<string> choices = new List<string>();

            foreach (string unpaddedChoice in unpaddedChoices)
            {
                // Each choice is decoded only after splitting, so escaped commas stay inside their
                // choice.
                choices.Add(DecodeSpecial(unpaddedChoice));
            }

            return choices;
        }

        // -----------------------------------------------------
        [NotNull]
        private static string GetValue([NotNull] string str)
        {
            // Decodes a value field that GetPieces has already isolated.
            return DecodeSpecial(str);
        }

        // -----------------------------------------------------
        public void FromString([NotNull] string source)
        {
            // The first three pieces are name, type, and the rest. The rest keeps any further '|'
            // characters, for example the choices/value boundary of a pick list.
            List<string> strs = GetPieces(source, TAG_FIELD_SEPARATOR, 3);
            // Fewer than two unescaped separators gives fewer than three pieces. For example,
            // "Name|5" fails here.
            if (strs.Count < 3)
            {
                throw new InvalidTagFormatException("Not enough pieces");
            }

            int i = 0;

            Name = strs[i++];
            // An empty first field, as in "|5|x", is rejected.
            if (Name.Length == 0)
            {
                throw new InvalidTagFormatException("No tag name found.");
            }

            // Set default - in case PL file could not set this as int.
            int type;
            // A non-numeric type field falls back to Text. A numeric value is cast directly, even
            // if it names no defined enum member.
            if (int.TryParse(strs[i++], out type))
            {
                Type = (TagTypeEnum)type;
            }
            else
            {
                Type = TagTypeEnum.Text;
            }

            if (Type == TagTypeEnum.PickList)
            {
                // The third piece is still escaped and holds "choices|value", so it is split once
                // more into two. For example, "red,blue|red" gives "red,blue" and "red".
                strs = GetPieces(strs[i], TAG_FIELD_SEPARATOR, 2);
                // Resetting the index makes the next read after the choices land on the value
                // piece.
                i = 0;

                Choices = GetChoices(strs[i++]);
            }
            else
            {
                // Tags that are not pick lists get an empty list, so Choices is never null after
                // parsing.
                Choices = new List<string>();
            }

            // A pick-list third piece without a separator leaves only one piece, which is rejected
            // here. Non-PickList tags always have index 2 available after the earlier check.
            if (strs.Count <= i)
            {
                throw new InvalidTagFormatException("Not enough pieces");
            }

            // The value is decoded from its escaped form here and stored as text.
            TagStringValue = GetValue(strs[i]);
        }

        // -----------------------------------------------------
        public string[] PreviousEntries
        {
            // PreviousEntries is not written by ToString, so it does not survive serialization and
            // plays no part in Equals or GetHashCode.
            get { return _previousEntries; }
            set
            {
                _previousEntries = value;
            }
        }
        // -----------------------------------------------------
        public int CompareTo([NotNull] Tag t)
        {
            // Only values are compared, ordinally. The result is 0 when they are equal and 1
            // otherwise, whatever the names, types or order.
            if (TagStringValue == t.TagStringValue)
            { return 0; }
            return 1;
        }
    }

    public class InvalidTagFilterFormatException : Exception
    {
        /// <summary>
        /// Carries only the message text passed to it.
        /// </summary>
        public InvalidTagFilterFormatException(string message)
            : base(message)
        { }
    }

    public class InvalidTagFormatException : Exception
    {
        /// <summary>
        /// Thrown when tag text has too few pieces or no name, and when a value cannot be converted
        /// to or from the tag's Type.
        /// </summary>
        public InvalidTagFormatException(string message)
            : base(message)
        { }
    }

    public class TemplateType
    {

        #region Member Declarations ------------------------------------------------------------------------------------

        #region Regular Members ----------------------------------------------------------------------------------------------

        /// <summary>
        /// Starts null and is filled on the first read of TemplateTypeList.
        /// </summary>
        private EnumDbUIList<TemplateTypeEnum> _templateTypeList;

        #endregion Regular Members Members -----------------------------------------------------------------------------------

        #region Properties Declarations --------------------------------------------------------------------------------------

        /// <summary>
        /// All TemplateTypes that users can see with 
        /// their corresponding "normal" and "indexed" strings
        /// </summary>
        public EnumDbUIList<TemplateTypeEnum> TemplateTypeList
        {
            get
            {
                // The list is built on first access and cached for this instance. Each entry pairs
                // an enum value with a storage code and a resource string, and
                // TemplateTypeEnum.Unknown is passed as the first argument.
                if (_templateTypeList == null)
                {
                    _templateTypeList = new EnumDbUIList<TemplateTypeEnum>(
                                            TemplateTypeEnum.Unknown, new[] {
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.AerialSketch, "1RAS", Res.RS.TMPLT_TYPE_AERIAL_SKETCH),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.Administrative, "1FA0", Res.RS.TMPLT_TYPE_ADMIN),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.AdministrativeSubDoc, "1FA0S", Res.RS.TMPLT_TYPE_ADMIN_SD),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.ClaimManager, "1FA1", Res.RS.TMPLT_TYPE_CM),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.ClaimManagerSubDoc, "1FA1S", Res.RS.TMPLT_TYPE_CM_SD),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.Contents, "1RC0", Res.RS.TMPLT_TYPE_CONTENTS),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.ContentsDepreciation, "1RCD", Res.RS.TMPLT_TYPE_CONTENTS_DEPR),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.CustomForms, "1RCF", Res.RS.TMPLT_TYPE_CUSTOM_FORMS),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.Estimate, "1R00", Res.RS.TMPLT_TYPE_EST),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.EstimateSubDoc, "1R00S", Res.RS.TMPLT_TYPE_EST_SD),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.EstimateComparison, "1RCP", Res.RS.TMPLT_TYPE_EST_COMPARISON),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.EstimateComparisonRev, "1RCPR", Res.RS.TMPLT_TYPE_EST_COMPARISON_REV),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.EstimateComparisonSubDoc, "1RCPS", Res.RS.TMPLT_TYPE_EST_COMPARISON_SD),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.EstimateDepreciation, "1RDPR", Res.RS.TMPLT_TYPE_EST_DEPR),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.EstimateNonXactContentsOnline, "1RNXCO", Res.RS.TMPLT_TYPE_EST_NON_XCO),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.EstimateXactContentsOnline, "1RXCO", Res.RS.TMPLT_TYPE_EST_XCO),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.EstimatePayTrack, "1RPT0", Res.RS.TMPLT_TYPE_EST_PT),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.EstimatePayTrackNoUpdate, "1RPT1", Res.RS.TMPLT_TYPE_EST_PT_NO_UPDATE),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.FemaFlood, "1RFF", Res.RS.TMPLT_TYPE_FEMA_FLOOD),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.Image, "1RI0", Res.RS.TMPLT_TYPE_IMG),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.ImageSubDoc, "1RI0S", Res.RS.TMPLT_TYPE_IMG_SD),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.MergedEstClaimManager, "1MA1", Res.RS.TMPLT_TYPE_MERGED),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.MergedEstClaimManagerSubDoc, "1MA1S", Res.RS.TMPLT_TYPE_MERGED_SD),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.Nested, "N", Res.RS.TMPLT_TYPE_NESTED),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.NestedSubDoc, "NS", Res.RS.TMPLT_TYPE_NESTED_SD),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.NonFemaFloodEstimate, "1RNFF", Res.RS.TMPLT_TYPE_NON_FEMA_FLOOD),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.NonFemaFloodEstimateDepreciation, "1RNFFDPR", Res.RS.TMPLT_TYPE_NON_FEMA_FLOOD_ESTIMATE_DEPRECIATION),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.Pricelist, "1RP0", Res.RS.TMPLT_TYPE_PL),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.PricelistSubDoc, "1RP0S", Res.RS.TMPLT_TYPE_PL_SD),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.QualityReview, "1QR0", Res.RS.TMPLT_TYPE_QR),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.QualityReviewSubdoc, "1QR0S", Res.RS.TMPLT_TYPE_QR_SD),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.Sketch, "1RS0", Res.RS.TMPLT_TYPE_SKETCH),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.SketchSubDoc, "1RS0S", Res.RS.TMPLT_TYPE_SKETCH_SD),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.TandM, "1RT0", Res.RS.TMPLT_TYPE_T_AND_M),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.Valuation, "1R60", Res.RS.TMPLT_TYPE_VAL),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.ValuationSubDoc, "1R60S", Res.RS.TMPLT_TYPE_VAL_SD),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.ValuationCom, "1RCOMM60", Res.RS.TMPLT_TYPE_VAL_COM),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.ValuationComSubDoc, "1RCOMM60S", Res.RS.TMPLT_TYPE_VAL_COM_SD),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.ValuationAgr, "1RAGR60", Res.RS.TMPLT_TYPE_VAL_AGR),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.ValuationAgrSubDoc, "1RAGR60S", Res.RS.TMPLT_TYPE_VAL_AGR_SD),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.ValuationCondoBwi, "1RCBWI60", Res.RS.TMPLT_TYPE_VAL_CONDO_BWI),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.ValuationCondoBwiSubDoc, "1RCBWI60S", Res.RS.TMPLT_TYPE_VAL_CONDO_BWI_SD),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.ValuationCondoAb, "1RCAB60", Res.RS.TMPLT_TYPE_VAL_CONDO_AB),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.ValuationCondoAbSubDoc, "1RCAB60S", Res.RS.TMPLT_TYPE_VAL_CONDO_AB_SD),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.ValuationMan, "1RMAN60", Res.RS.TMPLT_TYPE_VAL_MAN),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.ValuationManSubDoc, "1RMAN60S", Res.RS.TMPLT_TYPE_VAL_MAN_SD),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.Workorder, "1RW0", Res.RS.TMPLT_TYPE_WO),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.WorkorderSubDoc, "1RW0S", Res.RS.TMPLT_TYPE_WO_SD),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.WorkorderBc, "1RWBC0", Res.RS.TMPLT_TYPE_WO_BC),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.WorkorderBcSubDoc, "1RWBC0S", Res.RS.TMPLT_TYPE_WO_BC_SD),
                                            new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.WorkorderBlank, "1RW0B", Res.RS.TMPLT_TYPE_WO_BLANK)
                                            });
                }

                // Every later read returns the same cached instance.
                return _templateTypeList;
            }
        }

        #endregion Properties Declarations -----------------------------------------------------------------------------------

        #endregion Member Declarations ---------------------------------------------------------------------------------------

        #region Global Methods -------------------------------------------------------------------------

        /// <summary>
        /// This checks if the passed type is ValuationType
        /// or not. If includeSubdocs equals true then this checks
        /// the SubDoc as well
        /// </summary>
        /// <param name="type">The TemplateTypeEnum than can be verify in this method</param>
        /// <param name="includeSubdocs">If true the type will be checked as well or not</param>
        /// <returns>Returns true or false depanding on the TemplateTypeEnum type</returns>
        public static bool IsValuationType(TemplateTypeEnum type, bool includeSubdocs)
        {
            // With includeSubdocs the twelve valuation values, base and SubDoc, match; otherwise
            // only the six base valuation types match.
            if (includeSubdocs)
            {
                switch (type)
                {
                    case TemplateTypeEnum.Valuation:
                    case TemplateTypeEnum.ValuationSubDoc:
                    case TemplateTypeEnum.ValuationCom:
                    case TemplateTypeEnum.ValuationComSubDoc:
                    case TemplateTypeEnum.ValuationAgr:
                    case TemplateTypeEnum.ValuationAgrSubDoc:
                    case TemplateTypeEnum.ValuationCondoBwi:
                    case TemplateTypeEnum.ValuationCondoBwiSubDoc:
                    case TemplateTypeEnum.ValuationCondoAb:
                    case TemplateTypeEnum.ValuationCondoAbSubDoc:
                    case TemplateTypeEnum.ValuationMan:
                    case TemplateTypeEnum.ValuationManSubDoc:
                        return true;
                    default:
                        return false;
                }
            }
            else
            {
                switch (type)
                {
                    case TemplateTypeEnum.Valuation:
                    case TemplateTypeEnum.ValuationCom:
                    case TemplateTypeEnum.ValuationAgr:
                    case TemplateTypeEnum.ValuationCondoBwi:
                    case TemplateTypeEnum.ValuationCondoAb:
                    case TemplateTypeEnum.ValuationMan:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Verify if the type is PaymentTrackerReport
        /// </summary>
        /// <param name="type">The TemplateTypeEnum that can be verify in this method</param>
        /// <returns>Returns true or false depanding on the
        /// TemplateTypeEnum type</returns>
        public static bool IsPaymentTrackerReport(TemplateTypeEnum type)
        {
            // Exactly the two pay-tracker estimate types match.
            if (type == TemplateTypeEnum.EstimatePayTrack ||
                type == TemplateTypeEnum.EstimatePayTrackNoUpdate)
                return true;

            return false;
        }

        /// <summary>
        /// Verify if the type is EstimateComparisonReport
        /// </summary>
        /// <param name="type">The TemplateTypeEnum that can be verify in this method</param>
        /// <returns>Returns true or false depanding on the
        /// TemplateTypeEnum type</returns>
        public static bool IsEstimateComparisonReport(TemplateTypeEnum type)
        {
            // The comparison SubDoc variant is included here, whereas IsValuationType includes
            // SubDoc variants only when asked.
            switch (type)
            {
                case TemplateTypeEnum.EstimateComparison:
                case TemplateTypeEnum.EstimateComparisonRev:
                case TemplateTypeEnum.EstimateComparisonSubDoc:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Verify if the type is ContentType
        /// </summary>
        /// <param name="type">The TemplateTypeEnum that can be verify in this method</param>
        /// <returns>Returns true or false depanding on the
        /// TemplateTypeEnum type</returns>
        public static bool IsContentsReport(TemplateTypeEnum type)
        {
            // Only the two contents types match; no SubDoc variant is checked.
            if (type == TemplateTypeEnum.Contents ||
                type == TemplateTypeEnum.ContentsDepreciation)
                return true;

            return false;
        }

        #endregion Global Methods --------------------------------------------------------------------
    }

    #endregion
}
