/*
 * Converts tag types and filter comparisons to and from localized resource text, stores tags and
 * filter collections as attributes of XactDoc documents, and parses, serializes and evaluates tag
 * filters. A TagFilterCollection is stored as one string: an AND or OR prefix, the '¦' separator,
 * then TagFilter strings joined by '^', each holding six '|'-separated fields.
 * TagFilterCollectionDoc and TagDoc rebuild their objects from the stored strings on every get, so
 * changes reach the document only when assigned back through a setter. A TagFilter needs its
 * target type set before criteria are set or read, because that type decides how criteria are
 * converted and compared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core.Sys;

namespace Core.Data
{
    /// <summary>A helper class for converting tag type enums to text.</summary>
    public class TagTypeText
    {
        /// <summary>
        /// Maps each known tag type to its resource string; any value outside the listed cases,
        /// such as a number cast from an unknown int, yields an empty string.
        /// </summary>
        public static string GetTypeText(TagTypeEnum t)
        {
            switch (t)
            {
                case TagTypeEnum.Contact:
                    return Data.Res.RS.TAG_TYPE_CONTACT;

                case TagTypeEnum.Currency:
                    return Data.Res.RS.TAG_TYPE_CURRENCY;

                case TagTypeEnum.Date:
                    return Data.Res.RS.TAG_TYPE_DATE;

                case TagTypeEnum.DateTime:
                    return Data.Res.RS.TAG_TYPE_DATETIME;

                case TagTypeEnum.Number:
                    return Data.Res.RS.TAG_TYPE_NUMBER;

                case TagTypeEnum.Text:
                    return Data.Res.RS.TAG_TYPE_TEXT;

                case TagTypeEnum.Resource:
                    return Data.Res.RS.TAG_TYPE_RESOURCE;

                case TagTypeEnum.PickList:
                    return Data.Res.RS.TAG_TYPE_PICKLIST;

                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Casts the int straight to the enum with no range check, so an undefined value falls to
        /// the empty-string default of the overload above.
        /// </summary>
        public static string GetTypeText(int i)
        {
            return GetTypeText((TagTypeEnum)i);
        }

        /// <summary>
        /// Reverses GetTypeText by exact, case-sensitive comparison with each resource string. Text
        /// has no test of its own: the Text name and any name that matches nothing, including null,
        /// both end at the Text fallback.
        /// </summary>
        public static TagTypeEnum GetTypeFromName(string name)
        {
            if (name == Data.Res.RS.TAG_TYPE_CONTACT)
                return TagTypeEnum.Contact;

            if (name == Data.Res.RS.TAG_TYPE_CURRENCY)
                return TagTypeEnum.Currency;

            if (name == Data.Res.RS.TAG_TYPE_DATE)
                return TagTypeEnum.Date;

            if (name == Data.Res.RS.TAG_TYPE_DATETIME)
                return TagTypeEnum.DateTime;

            if (name == Data.Res.RS.TAG_TYPE_NUMBER)
                return TagTypeEnum.Number;

            if (name == Data.Res.RS.TAG_TYPE_RESOURCE)
                return TagTypeEnum.Resource;

            if (name == Data.Res.RS.TAG_TYPE_PICKLIST)
                return TagTypeEnum.PickList;

            return TagTypeEnum.Text;
        }

        /// <summary>
        /// Gives the short resource text for a comparison; values outside the seven listed cases
        /// return an empty string.
        /// </summary>
        public static string GetFilterComparisonText(ComparisonEnum t)
        {
            switch (t)
            {
                case ComparisonEnum.BeginsWith:
                    return Data.Res.RS.FILTER_COMPARISON_BEGINS_WITH;

                case ComparisonEnum.Between:
                    return Data.Res.RS.FILTER_COMPARISON_BETWEEN;

                case ComparisonEnum.Contains:
                    return Data.Res.RS.FILTER_COMPARISON_CONTAINS;

                case ComparisonEnum.EndsWith:
                    return Data.Res.RS.FILTER_COMPARISON_ENDS_WITH;

                case ComparisonEnum.Equals:
                    return Data.Res.RS.FILTER_COMPARISON_EQUALS;

                case ComparisonEnum.GreaterThan:
                    return Data.Res.RS.FILTER_COMPARISON_GREATER_THAN;

                case ComparisonEnum.LessThan:
                    return Data.Res.RS.FILTER_COMPARISON_LESS_THAN;

                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Maps a raw int to the same texts with its own fixed numbering: 0 Between, 1 BeginsWith,
        /// 2 EndsWith, 3 Equals, 4 Contains, 5 GreaterThan, 6 LessThan. This table does not go
        /// through ComparisonEnum, so it stands apart from the enum's own values; any other int
        /// gives an empty string.
        /// </summary>
        public static string GetFilterComparisonText(int i)
        {
            switch (i)
            {
                case 1:
                    return Data.Res.RS.FILTER_COMPARISON_BEGINS_WITH;

                case 0:
                    return Data.Res.RS.FILTER_COMPARISON_BETWEEN;

                case 4:
                    return Data.Res.RS.FILTER_COMPARISON_CONTAINS;

                case 2:
                    return Data.Res.RS.FILTER_COMPARISON_ENDS_WITH;

                case 3:
                    return Data.Res.RS.FILTER_COMPARISON_EQUALS;

                case 5:
                    return Data.Res.RS.FILTER_COMPARISON_GREATER_THAN;

                case 6:
                    return Data.Res.RS.FILTER_COMPARISON_LESS_THAN;

                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Uses the extended resource texts, lowercased under the current culture; values outside
        /// the listed cases give an empty string.
        /// </summary>
        public static string GetExtendedFilterComparisonText(ComparisonEnum t)
        {
            switch (t)
            {
                case ComparisonEnum.BeginsWith:
                    return Data.Res.RS.FILTER_EXT_COMPARISON_BEGINS_WITH.ToLower();

                case ComparisonEnum.Between:
                    return Data.Res.RS.FILTER_EXT_COMPARISON_BETWEEN.ToLower();

                case ComparisonEnum.Contains:
                    return Data.Res.RS.FILTER_EXT_COMPARISON_CONTAINS.ToLower();

                case ComparisonEnum.EndsWith:
                    return Data.Res.RS.FILTER_EXT_COMPARISON_ENDS_WITH.ToLower();

                case ComparisonEnum.Equals:
                    return Data.Res.RS.FILTER_EXT_COMPARISON_EQUALS.ToLower();

                case ComparisonEnum.GreaterThan:
                    return Data.Res.RS.FILTER_EXT_COMPARISON_GREATER_THAN.ToLower();

                case ComparisonEnum.LessThan:
                    return Data.Res.RS.FILTER_EXT_COMPARISON_LESS_THAN.ToLower();

                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Matches the short comparison texts exactly and case-sensitively; a name that matches
        /// none, including null, falls back to Equals rather than failing.
        /// </summary>
        public static ComparisonEnum GetFilterComparisonFromName(string name)
        {
            if (name == Data.Res.RS.FILTER_COMPARISON_BEGINS_WITH)
                return ComparisonEnum.BeginsWith;
            if (name == Data.Res.RS.FILTER_COMPARISON_BETWEEN)
                return ComparisonEnum.Between;
            if (name == Data.Res.RS.FILTER_COMPARISON_CONTAINS)
                return ComparisonEnum.Contains;
            if (name == Data.Res.RS.FILTER_COMPARISON_ENDS_WITH)
                return ComparisonEnum.EndsWith;
            if (name == Data.Res.RS.FILTER_COMPARISON_EQUALS)
                return ComparisonEnum.Equals;
            if (name == Data.Res.RS.FILTER_COMPARISON_GREATER_THAN)
                return ComparisonEnum.GreaterThan;
            if (name == Data.Res.RS.FILTER_COMPARISON_LESS_THAN)
                return ComparisonEnum.LessThan;

            return ComparisonEnum.Equals;
        }
    }

    /// <summary>A class to handle a collection of tag filters.</summary>
    public class TagFilterCollectionDoc : XactDoc
    {
        /// <summary>
        /// Element name and attribute key, each resolved once through XMLTagStrings when the class
        /// is first used.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("TAG_FILTER_COLLECTION");
        private static readonly XMLTag ATTR_TAG_FILTER_TEXT = XMLTagStrings.GetTag("tagFilterTxt");
        public TagFilterCollectionDoc()
            : base(TAG_ID)
        {
        }

        public TagFilterCollectionDoc([NotNull] TagFilterCollectionDoc peer)
            : base(peer)
        {
        }

        public TagFilterCollectionDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        /// <summary>Tag has no custom limit. it's an string.</summary>
        [NotNull]
        public TagFilterCollection TagFilters
        {
            // Builds a new TagFilterCollection from the stored attribute on each read, so editing
            // the returned object changes nothing stored until it is assigned back. A stored
            // string that does not parse makes this getter throw InvalidTagFilterFormatException.
            get
            {
                string tagFilterString = ReadString(ATTR_TAG_FILTER_TEXT);
                return new TagFilterCollection(tagFilterString);
            }

            set
            {
                // Stores the collection's ToString form; a collection with no filters is written
                // as an empty string, which reads back as an empty collection with FilterAnd
                // false.
                Write(ATTR_TAG_FILTER_TEXT, value.ToString());
            }
        }
    }

    /// <summary>A helper class to prevent Tag from depending on XactDoc for the XML/attribute strings.</summary>
    public class TagDoc : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("TAG");
        private static readonly XMLTag ATTR_TAG_TEXT = XMLTagStrings.GetTag("tagTxt");
        /// <summary>
        /// Attribute holding the previous entries, most recent first, joined by ENTRY_SEP.
        /// </summary>
        private static readonly XMLTag ATTR_PREV_ENTRIES = XMLTagStrings.GetTag("entries");
        private static readonly XMLTag ATTR_SYSTEM = XMLTagStrings.GetTag("system");

        private const char ENTRY_SEP = '|';
        /// <summary>
        /// Limit PushEntry keeps when adding a new entry: once the list holds this many, the
        /// oldest, last entry is dropped.
        /// </summary>
        public const int MAX_NUM_ENTRIES = 20;

        public TagDoc()
            : base(TAG_ID)
        {
        }

        public TagDoc([NotNull] TagDoc peer)
            : base(peer)
        {
        }

        public TagDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        /// <summary>Tag has no custom limit. it's an string.</summary>
        [NotNull]
        public Tag Tag
        {
            get
            {
                // An empty or missing attribute gives a default Tag, otherwise the Tag is parsed
                // from the stored text; the previous-entry list is attached from its own attribute
                // on every read.
                string tagString = ReadString(ATTR_TAG_TEXT);
                Tag t = String.IsNullOrEmpty(tagString) ? new Tag() : new Tag(tagString);
                t.PreviousEntries = GetPreviousEntries();

                return t;
            }

            set
            {
                // Only the tag text is written; PreviousEntries on the value is not stored here,
                // and the entry list changes only through PushEntry and ClearEntries.
                Write(ATTR_TAG_TEXT, value.ToString());
            }
        }

        public bool System
        {
            get
            {
                return ReadBool(ATTR_SYSTEM);
            }

            set
            {
                Write(ATTR_SYSTEM, value);
            }
        }

        [NotNull]
        private string PreviousEntryString
        {
            get
            {
                return ReadString(ATTR_PREV_ENTRIES);
            }

            set
            {
                Write(ATTR_PREV_ENTRIES, value);
            }
        }

        /// <summary>
        /// Splitting an empty string on '|' would give one empty entry, so the empty case returns a
        /// zero-length array instead.
        /// </summary>
        private static string[] GetPreviousEntriesArray([NotNull] string previousEntryString)
        {
            string s = previousEntryString;

            // if the string is empty, return an empty collection
            if (s.Length == 0)
                return new string[0] { };

            return s.Split(ENTRY_SEP);
        }

        /// <summary>
        /// Returns a new array split from the stored attribute; changing it does not change the
        /// document.
        /// </summary>
        public string[] GetPreviousEntries()
        {
            return GetPreviousEntriesArray(PreviousEntryString);
        }

        /// <summary>
        /// Moves s to the front of the entry list and stores the result, returning true only if the
        /// stored string changed. A known entry trades places with the first one, so for "a|b|c"
        /// pushing "c" stores "c|b|a", while pushing "a" changes nothing and returns false. An
        /// unknown entry goes in front and the rest shift down one place, so pushing "d" gives
        /// "d|a|b|c".
        /// </summary>
        public bool PushEntry(string s)
        {
            string prevString = PreviousEntryString;

            // split the previous entries apart
            string[] previousEntryCollection = GetPreviousEntriesArray(prevString);

            // placeholder string
            string[] newEntryCollection;

            bool entryFound = false;

            for (int index = 0; index < previousEntryCollection.Length; index++)
            {
                string entry = previousEntryCollection[index];
                // Comparison is exact and case-sensitive, so "A" and "a" are kept as separate
                // entries.
                if (s == entry)
                {
                    // we've found the entry in the collection already

                    // switch the positions of this entry and the 0th entry
                    previousEntryCollection[index] = previousEntryCollection[0];
                    previousEntryCollection[0] = s;

                    // set the flag
                    entryFound = true;

                    // don't bother looping anymore
                    break;
                }
            }

            // With exactly MAX_NUM_ENTRIES entries the array keeps its length and the last entry
            // is not copied, so it drops off; with fewer, the array grows by one.
            if (!entryFound)
            {
                // this entry wasn't found...we have to add it to the collection

                if (previousEntryCollection.Length == MAX_NUM_ENTRIES)
                {
                    // if there are already the maximum number of entries, we don't
                    // need to resize the vector
                    newEntryCollection = new string[previousEntryCollection.Length];

                    // copy all the vararaibles down the array so that we lose the
                    // one that was previously used the longest ago
                    for (int i = 0; i < previousEntryCollection.Length - 1; i++)
                    {
                        // copy the variable to the one below it
                        newEntryCollection[i + 1] = previousEntryCollection[i];
                    }
                }
                else
                {
                    // the number of PreviousEntries is less than the limit, so we
                    // need to add an entry onto the end

                    // make a new array
                    newEntryCollection = new string[previousEntryCollection.Length + 1];

                    // copy all values down
                    for (int i = 0; i < previousEntryCollection.Length; i++)
                    {
                        // Slot 0 is left empty here for the new entry written below.
                        newEntryCollection[i + 1] = previousEntryCollection[i];
                    }
                }

                // add in the new entry
                newEntryCollection[0] = s;
            }
            else
            {
                // this entry was found...the new Collection is just the previous one
                newEntryCollection = previousEntryCollection;
            }

            // join the string collection back up
            string newString = String.Join(ENTRY_SEP.ToString(), newEntryCollection);

            // compare the new string to the old -- return false if they're the same
            if (newString == prevString)
                return false;

            // set the collection and return true
            PreviousEntryString = newString;
            return true;
        }

        /// <summary>
        /// Stores an empty string, which GetPreviousEntries reads back as a zero-length array.
        /// </summary>
        public void ClearEntries()
        {
            PreviousEntryString = String.Empty;
        }
    }

    /// <summary>An object collection to hold a collection of tagfilters....includes functionality to find a tagfilter by
    /// its name and to retrieve positional information about the tag filters in collection.</summary>
    public class TagFilterCollection : IEnumerable
    {
        /// <summary>
        /// Separates the serialized TagFilter strings after the operator prefix; each TagFilter
        /// uses '|' for its own fields.
        /// </summary>
        public const char TAG_FILTER_SEPARATOR = '^';

        // this is the hex character that look like vertical bars that
        // people will use
        public const char TAG_COLLECTION_OPERATOR_SEP = '¦';

        // alternate separator character that is also checked
        private const char ALT_TAG_COLLECTION_OPERATOR_SEP = '\uFFFD';

        /// <summary>
        /// True when all filters must match (AND), false when any may match (OR); set by FromString
        /// from the prefix and read by ToString and GetDescriptiveText.
        /// </summary>
        public bool _filterAnd;

        // the collection of tag filters
        private readonly List<TagFilter> _filters = new List<TagFilter>();

        public TagFilterCollection()
        {
        }

        /// <summary>
        /// Parses at construction, so a malformed source throws InvalidTagFilterFormatException
        /// from here.
        /// </summary>
        public TagFilterCollection(string source)
        {
            FromString(source);
        }

        /// <summary>
        /// Replaces the contents with the filters parsed from a source such as "AND¦f1^f2": the
        /// part before the operator separator picks AND or OR and the rest is split on '^' into
        /// TagFilter strings. Null or empty source leaves the collection empty and FilterAnd
        /// unchanged. "AND¦" gives one empty filter string, which TagFilter rejects.
        /// </summary>
        public void FromString(string source)
        {
            _filters.Clear();

            if (String.IsNullOrEmpty(source))
            {
                return;
            }

            // the string starts with "AND" or "OR", followed by the separator and the filters
            string[] sarr = source.Split(TAG_COLLECTION_OPERATOR_SEP);

            // if there aren't exactly 2 parts, it's badly formated
            if (sarr == null || sarr.Length != 2)
            {
                // When the main separator does not give exactly two parts, the alternate separator
                // is tried before the format is rejected.
                if (sarr != null && sarr.Length != 2)
                {
                    // try to split the string on the alt char
                    sarr = source.Split(ALT_TAG_COLLECTION_OPERATOR_SEP);

                    if (sarr == null || sarr.Length != 2)
                        throw new InvalidTagFilterFormatException("Filter collection is improperly formatted.");
                }
                else
                {
                    throw new InvalidTagFilterFormatException("Filter collection is improperly formatted.");
                }
            }

            // store off the boolean for the filtering
            if (sarr[0] == "AND")
            {
                // Only the exact upper-case text AND reaches here; any other prefix, such as "and"
                // or "OR", takes the OR branch below.
                _filterAnd = true;
            }
            else
            {
                _filterAnd = false;
            }

            // split the tags apart
            string[] tarr = sarr[1].Split(TAG_FILTER_SEPARATOR);

            // for each filter string
            foreach (string tag in tarr)
            {
                // get the tagFilter and add it to the collection
                _filters.Add(new TagFilter(tag));
            }
        }

        /// <summary>
        /// Writes the inverse of FromString: filter strings joined by '^' behind AND or OR and the
        /// main separator, so two filters under OR give "OR¦f1^f2". With no filters it returns an
        /// empty string with no operator, which FromString accepts as empty.
        /// </summary>
        public override string ToString()
        {
            if (_filters.Count == 0)
            {
                return "";
            }

            string s = "";

            foreach (TagFilter t in _filters)
            {
                // The first filter goes in without a leading separator.
                if (s.Length == 0)
                {
                    s += t.ToString();
                }
                else
                {
                    s = s + TAG_FILTER_SEPARATOR + t.ToString();
                }
            }

            if (FilterAnd)
            {
                s = "AND" + TAG_COLLECTION_OPERATOR_SEP + s;
            }
            else
            {
                s = "OR" + TAG_COLLECTION_OPERATOR_SEP + s;
            }


            return s;
        }

        #region IEnumerable Members

        /// <summary>
        /// Enumerates the underlying list, so items come back as TagFilter in insertion order, and
        /// the list must not change during enumeration.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _filters.GetEnumerator();
        }

        #endregion

        /// <summary>Get the number of tags in the collection</summary>
        public int NumTags
        {
            get
            {
                return _filters.Count;
            }
        }

        /// <summary>Get a tagfilter by its position.</summary>
        /// <param name="position">0 based</param>
        /// <param name="tagFilter">out param</param>
        /// <returns>succeeded?</returns>
        public bool GetTagFilterByPosition(int position, out TagFilter tagFilter)
        {
            // The out value is set to null first so it is defined on the false path; valid
            // positions run from 0 to NumTags - 1.
            tagFilter = null;
            if (position > -1 && position < _filters.Count)
            {
                tagFilter = (TagFilter)_filters[position];
                return true;
            }

            return false;
        }

        /// <summary>Remove a tag filter by position.</summary>
        /// <param name="position">0 based</param>
        /// <returns>success?</returns>
        public bool RemoveTagFilter(int position)
        {
            // Out-of-range positions, including negatives, return false instead of throwing;
            // removal shifts later filters down one position.
            if (position > -1 && position < _filters.Count)
            {
                _filters.RemoveAt(position);
                return true;
            }

            return false;
        }

        public void RemoveAll()
        {
            _filters.Clear();
        }

        /// <summary>
        /// Adds without checks, so null or duplicate filters are accepted as given.
        /// </summary>
        public void Add(TagFilter filter)
        {
            _filters.Add(filter);
        }        

        public bool FilterAnd
        {
            get { return _filterAnd; }
            set { _filterAnd = value; }
        }

        /// <summary>Get a string describing the filters</summary>
        public string GetDescriptiveText(ITranslator translator)
        {
            // Joins each filter's description with the localized AND or OR word between spaces,
            // giving "<A> <word> <B> <word> <C>" for three filters; an empty collection gives an
            // empty string.
            string descText = string.Empty;
            foreach (TagFilter f in this)
            {
                if (descText.Length > 0)
                {
                    if (FilterAnd)
                    {
                        descText = descText + " " + Res.RS.TAG_FILTER_AND_TEXT + " ";
                    }
                    else
                    {
                        descText = descText + " " + Res.RS.TAG_FILTER_OR_TEXT + " ";
                    }
                }
                // The translator is passed through unchanged; TagFilter uses the raw target name
                // when it is null.
                descText = descText + f.GetDescriptiveText(translator);
            }
            return descText;
        }
    }

    /// <summary>A filter object.</summary>
    public class TagFilter
    {
        private string _targetName; // the name of the filter target
        private TagTypeEnum _targetType; // the type of the filter target
        private ComparisonEnum _filterType; // the enum represnting the operator

        public const char FILTER_FIELD_SEPARATOR = '|'; // the string that separates fields

        /// <summary>
        /// Inverts the result of IsValueValidForFilter and selects the negative wording in
        /// GetDescriptiveText.
        /// </summary>
        private bool _negate;

        // two criteria in case we have a BETWEEN condition
        // we need string holders for serialization :(
        private string _criteriaOne;
        /// <summary>
        /// Both criteria stay as text and are converted by target type on every read; only Between
        /// comparisons and descriptions use the second.
        /// </summary>
        private string _criteriaTwo;

        /// <summary>
        /// Leaves the name and criteria null and the target type at the enum default, so set the
        /// target before the criteria, since SetCriteriaOne and SetCriteriaTwo convert by target
        /// type.
        /// </summary>
        public TagFilter()
        {
        }

        /// <param name="source">A string that looks like {target}|{sourceType(Tag.TagTypeEnum)}|{operator}|{negate}|{comparable1}|{comparable2}.</param>
        /// <exception cref="InvalidTagFilterFormatException">When the source format is invalid.</exception>
        public TagFilter(string source)
        {
            // Parses at construction; see FromString for the format and its failures.
            FromString(source);
        }

        /// <summary>Parse the input string for tag and filter settings.</summary>
        /// <param name="source">A string that looks like {target}|{sourceType(Tag.TagTypeEnum)}|{operator}|{negate}|{comparable1}|{comparable2}.</param>
        /// <exception cref="InvalidTagFilterFormatException">When the source format is invalid.</exception>
        public void FromString(string source)
        {
            // Reads five '|' separators in turn; everything after the fifth is the second
            // criterion, so it may itself contain '|'. For "Color|abc|3|True|red|" the name is
            // Color, the type falls back to Text because abc is not an int, the comparison is
            // ComparisonEnum value 3, negate is true, the first criterion is red and the second is
            // empty. A missing separator, an empty name or a non-integer comparison throws
            // InvalidTagFilterFormatException.
            if (source == null || source.Length < 2)
                throw new InvalidTagFilterFormatException("Source cannot be null or contain less than 2 chars");

            // first find the target name
            int firstSepIndex = source.IndexOf(FILTER_FIELD_SEPARATOR);

            // fail if we have no pipes
            if (firstSepIndex < 0)
            {
                throw new InvalidTagFilterFormatException("No pipe delimiter found.");
            }

            _targetName = source.Substring(0, firstSepIndex);

            // fail if we have bad name
            if (_targetName.Length == 0)
            {
                throw new InvalidTagFilterFormatException("No tag name found.");
            }

            // find the next pipe
            int secondSepIndex = source.IndexOf(FILTER_FIELD_SEPARATOR, firstSepIndex + 1);

            if (secondSepIndex < 0)
            {
                throw new InvalidTagFilterFormatException("No second pipe delimiter found.");
            }

            // The type field is cut from between the first two separators; an int outside the
            // enum's defined values is cast as is.
            string isOneYes = source.Substring(firstSepIndex + 1, (secondSepIndex - (firstSepIndex + 1)));
            int tagType;

            // A non-numeric type is not an error: it becomes Text.
            if (int.TryParse(isOneYes, out tagType))
                _targetType = (TagTypeEnum)tagType;
            else
                _targetType = TagTypeEnum.Text;

            // re-assign the positions
            firstSepIndex = secondSepIndex;
            secondSepIndex = source.IndexOf(FILTER_FIELD_SEPARATOR, firstSepIndex + 1);

            // fail if we have no next pipe
            if (secondSepIndex < 0)
            {
                throw new InvalidTagFilterFormatException("No third pipe delimiter found.");
            }

            string is2Yes = source.Substring(firstSepIndex + 1, (secondSepIndex - (firstSepIndex + 1)));
            int tagComparison;

            // Unlike the type, a non-numeric comparison field throws.
            if (int.TryParse(is2Yes, out tagComparison))
                _filterType = (ComparisonEnum)tagComparison;
            else
                throw new InvalidTagFilterFormatException("Cannot find TagFilter.");

            // re-assign the positions
            firstSepIndex = secondSepIndex;
            secondSepIndex = source.IndexOf(FILTER_FIELD_SEPARATOR, firstSepIndex + 1);

            // fail if we have no next pipe
            if (secondSepIndex < 0)
            {
                throw new InvalidTagFilterFormatException("No fourth pipe delimiter found.");
            }

            string negate = source.Substring(firstSepIndex + 1, (secondSepIndex - (firstSepIndex + 1)));

            // Compared with true.ToString(), which gives "True", the same text ToString writes;
            // any other text, including "true", means not negated.
            if (negate == true.ToString())
                _negate = true;
            else
                _negate = false;


            // re-assign the positions
            firstSepIndex = secondSepIndex;
            secondSepIndex = source.IndexOf(FILTER_FIELD_SEPARATOR, firstSepIndex + 1);

            // fail if we have no next pipe
            if (secondSepIndex < 0)
            {
                throw new InvalidTagFilterFormatException("No fourth pipe delimiter found.");
            }

            // The first criterion lies between the fourth and fifth separators; the second takes
            // the rest of the string.
            _criteriaOne = source.Substring(firstSepIndex + 1, (secondSepIndex - (firstSepIndex + 1)));
            _criteriaTwo = source.Substring(secondSepIndex + 1);
        }

        public override string ToString()
        {
            // Writes the same six fields FromString reads, with type and comparison as ints and
            // negate as True or False; a null name or criterion is written as empty text.
            return _targetName + FILTER_FIELD_SEPARATOR + (int)_targetType + FILTER_FIELD_SEPARATOR + (int)_filterType + FILTER_FIELD_SEPARATOR + _negate + FILTER_FIELD_SEPARATOR + _criteriaOne + FILTER_FIELD_SEPARATOR + _criteriaTwo;
        }

        /// <param name="criteria">An integer or double for Number and Currency tags, or a string.</param>
        public void SetCriteriaOne(object criteria)
        {
            _criteriaOne = SetCriteria(criteria);
        }

        /// <param name="criteria">An integer or double for Number and Currency tags, or a string.</param>
        public void SetCriteriaTwo(object criteria)
        {
            _criteriaTwo = SetCriteria(criteria);
        }

        /// <summary>Get the criteria, parsed as the appropriate type.</summary>
        public object GetCriteriaOne()
        {
            // Converted from text on each call, so a criterion that does not fit the target type
            // throws here rather than when it was stored.
            return GetCriteria(_criteriaOne);
        }

        /// <summary>Get the criteria, parsed as the appropriate type.</summary>
        public object GetCriteriaTwo()
        {
            return GetCriteria(_criteriaTwo);
        }

        /// <summary>
        /// Turns a criterion into text by _targetType: Number and Currency accept only a boxed int
        /// or double, Date and DateTime need an XWDateTime, and every other type needs a string.
        /// Any failure, including a failed cast, is rethrown as InvalidTagFilterFormatException.
        /// </summary>
        private string SetCriteria(object criteria)
        {
            try
            {
                switch (_targetType)
                {
                    case TagTypeEnum.Currency:
                    case TagTypeEnum.Number:

                        if (criteria is int)
                        {
                            return SysConvert.IntToString((int)criteria);
                        }

                        if (criteria is double)
                        {
                            return SysConvert.DoubleToString((double)criteria);
                        }

                        // Any other boxed numeric type, such as long or float, lands here and is
                        // turned into the format exception by the catch below.
                        throw new Exception();

                    case TagTypeEnum.DateTime:
                    case TagTypeEnum.Date:

                        // For Date targets the value gets the Date save format before
                        // XWDateTime.ToDb writes it.
                        XWDateTime dt = (XWDateTime)criteria;

                        if (_targetType == TagTypeEnum.Date)
                            dt = dt.WithSaveFormat(SaveFormat.Date);

                        return XWDateTime.ToDb(dt);

                    default:
                        // A null criterion casts to null without throwing and is later written as
                        // empty text.
                        return (string)criteria;
                }
            }
            catch
            {
                throw new InvalidTagFilterFormatException("Criteria value was invalid.");
            }
        }

        /// <summary>
        /// Parses the stored text back by target type: Number and Currency give a double, Date and
        /// DateTime give an XWDateTime, other types give the text itself.
        /// </summary>
        private object GetCriteria([NotNull]string criteria)
        {
            switch (_targetType)
            {
                case TagTypeEnum.Currency:
                case TagTypeEnum.Number:

                    double parsedValue;
                    // Text that SysConvert cannot parse throws rather than yielding a default
                    // value.
                    if (SysConvert.StringToDouble(criteria, out parsedValue))
                    {
                        return parsedValue;
                    }

                    throw new InvalidTagFilterFormatException("Value of the tag filter criteria cannot be parsed to a double though the target tag type is Number or Currency.");

                case TagTypeEnum.DateTime:
                case TagTypeEnum.Date:
                    XWDateTime parsedDate = XWDateTime.FromDb(criteria);

                    // A result of DateTime.MinValue counts as a parse failure only for non-empty
                    // text; empty text is returned as whatever FromDb makes of it.
                    if ((criteria.Length != 0) && (parsedDate.DateTime == DateTime.MinValue))
                    {
                        throw new InvalidTagFilterFormatException("Value of the tag filter criteria cannot be parsed to a XWDateTime though the target tag type is Date or DateTime.");
                    }

                    // Date targets get the Date save format here as in SetCriteria, so stored and
                    // read values share one format.
                    if (_targetType == TagTypeEnum.Date)
                        parsedDate = parsedDate.WithSaveFormat(SaveFormat.Date);

                    return parsedDate;
                default:
                    return criteria;
            }
        }

        /// <summary>Check to see if a value is valid for this filter.</summary>
        /// <param name="value">An int, double, DateTime, or string (value)</param>
        /// <returns></returns>
        public bool IsValueValidForFilter([NotNull] object value)
        {
            // Dispatches on target type to the string, double or XWDateTime overload. The casts
            // require value to match that type: an int passed for a Number tag throws
            // InvalidCastException, since a boxed int cannot be unboxed as double. A target type
            // outside the listed cases leaves valid false before negation.
            bool valid = false;

            switch (_targetType)
            {
                case TagTypeEnum.PickList:
                case TagTypeEnum.Text:
                case TagTypeEnum.Contact:
                case TagTypeEnum.Resource:
                    // The cast to string makes overload resolution pick the private string
                    // overload rather than calling this method again.
                    valid = IsValueValidForFilter((string)value);
                    break;

                case TagTypeEnum.Currency:
                case TagTypeEnum.Number:
                    valid = IsValueValidForFilter((double)value);
                    break;

                case TagTypeEnum.DateTime:
                case TagTypeEnum.Date:
                    XWDateTime dt = (XWDateTime)value;

                    // The value gets the Date save format like the stored criteria, so both sides
                    // are compared in the same form.
                    if (_targetType == TagTypeEnum.Date)
                        dt = dt.WithSaveFormat(SaveFormat.Date);

                    valid = IsValueValidForFilter(dt);
                    break;
            }

            // if we must negate the result
            if (_negate == true)
            {
                // Negation applies after every branch, so a comparison that does not apply to the
                // type, which yields false, matches every value when negated.
                return !valid;
            }

            return valid;
        }

        /// <param name="dateTime">The DateTime to check.</param>
        private bool IsValueValidForFilter([NotNull] XWDateTime dateTime)
        {
            // Between includes both ends: a value equal to either criterion matches. Comparisons
            // this overload does not handle, such as Contains, give false.
            bool valid;
            // what type of comparison do we have?
            switch (_filterType)
            {
                case ComparisonEnum.Equals:
                    valid = (dateTime.CompareTo(GetCriteriaOne()) == 0);
                    break;
                case ComparisonEnum.GreaterThan:
                    valid = (dateTime.CompareTo(GetCriteriaOne()) > 0);
                    break;
                case ComparisonEnum.LessThan:
                    valid = (dateTime.CompareTo(GetCriteriaOne()) < 0);
                    break;
                case ComparisonEnum.Between:
                    bool afterFirst = (dateTime.CompareTo(GetCriteriaOne()) >= 0);
                    // The second bound is compared only when the value is not before the first.
                    valid = (afterFirst ? dateTime.CompareTo(GetCriteriaTwo()) <= 0 : false);
                    break;
                default:
                    valid = false;
                    break;
            }

            return valid;
        }

        /// <param name="numberValue">The number to check.</param>
        private bool IsValueValidForFilter(double numberValue)
        {
            // Numbers are compared through SysMath.CompareDoubles. GreaterThan and LessThan here
            // include equal values, so with criterion 5 a value of 5 passes both; Between includes
            // both bounds, and text comparisons such as BeginsWith give false.
            bool filtered;

            switch (_filterType)
            {
                case ComparisonEnum.Equals:
                    filtered = (SysMath.CompareDoubles(numberValue, (double)GetCriteriaOne()) == 0);
                    break;

                case ComparisonEnum.GreaterThan:
                    filtered = (SysMath.CompareDoubles(numberValue, (double)GetCriteriaOne()) >= 0);
                    break;

                case ComparisonEnum.LessThan:
                    filtered = (SysMath.CompareDoubles(numberValue, (double)GetCriteriaOne()) <= 0);
                    break;

                case ComparisonEnum.Between:

                    filtered = (SysMath.CompareDoubles(numberValue, (double)GetCriteriaOne()) >= 0);
                    filtered = (filtered ? SysMath.CompareDoubles(numberValue, (double)GetCriteriaTwo()) <= 0 : false);
                    break;

                default:
                    filtered = false;
                    break;
            }
            return filtered;
        }

        /// <param name="textValue">The text to check.</param>
        private bool IsValueValidForFilter([NotNull] string textValue)
        {
            // Only BeginsWith, EndsWith, Equals and Contains apply to text; GreaterThan, LessThan
            // and Between give false. The first three ignore case under the current culture.
            bool filtered;

            switch (_filterType)
            {
                case ComparisonEnum.BeginsWith:
                    filtered = (textValue.StartsWith((string)GetCriteriaOne(), StringComparison.CurrentCultureIgnoreCase));
                    break;

                case ComparisonEnum.EndsWith:
                    filtered = (textValue.EndsWith((string)GetCriteriaOne(), StringComparison.CurrentCultureIgnoreCase));
                    break;

                case ComparisonEnum.Equals:
                    filtered = (String.Compare(textValue, (string)GetCriteriaOne(), StringComparison.CurrentCultureIgnoreCase) == 0);
                    break;

                case ComparisonEnum.Contains:
                    // Contains upper-cases both sides instead, so "Hello" contains "ELL".
                    filtered = (textValue.ToUpper().Contains(((string)GetCriteriaOne()).ToUpper()));
                    break;

                default:
                    filtered = false;
                    break;
            }
            return filtered;
        }

        /// <summary>Set the target name and type from a tag.</summary>
        public void SetTag(Tag t)
        {
            // Copies only the name and type; criteria already stored as text are not converted, so
            // set the tag before the criteria.
            _targetName = t.Name;
            _targetType = t.Type;
        }

        public ComparisonEnum FilterType
        {
            get { return _filterType; }
            set { _filterType = value; }
        }

        public bool Negate
        {
            get { return _negate; }
            set { _negate = value; }
        }

        public string TargetName
        {
            get { return _targetName; }
            set { _targetName = value; }
        }

        public TagTypeEnum TargetType
        {
            get { return _targetType; }
            set { _targetType = value; }
        }

        /// <summary>Get a string describing this filter</summary>
        public string GetDescriptiveText(ITranslator translator)
        {
            string tagName;
            // With no translator the raw target name is used in the text.
            if (translator == null)
            {
                tagName = TargetName;
            }
            else
            {
                tagName = translator.TagTypeDescToDisplay(TargetName);
            }
            
            string descriptiveText;
            // Criteria are parsed by target type and formatted with ToString, so a Number
            // criterion shows in double form, and a criterion that fails to parse throws here.
            string arg1 = GetCriteriaOne().ToString();
            string arg2 = string.Empty;
            // The second criterion is read only for Between, so an unparseable second field does
            // not affect other comparisons here.
            if (FilterType == ComparisonEnum.Between)
            {
              arg2 = GetCriteriaTwo().ToString();            
            }
            
            // Each comparison picks a positive or negative resource format by Negate; Between
            // fills two arguments, the others one, and an unknown comparison gives an empty
            // string.
            switch (FilterType)
            {
                case ComparisonEnum.BeginsWith:
                    if (Negate)
                    {
                        descriptiveText = Res.RS.TAG_FILTER_BEGINS_WITH_NEGATIVE(tagName, arg1);
                    }
                    else
                    {
                        descriptiveText = Res.RS.TAG_FILTER_BEGINS_WITH(tagName, arg1);
                    }
                    break;

                case ComparisonEnum.EndsWith:
                    if (Negate)
                    {
                        descriptiveText = Res.RS.TAG_FILTER_ENDS_WITH_NEGATIVE(tagName, arg1);
                    }
                    else
                    {
                        descriptiveText = Res.RS.TAG_FILTER_ENDS_WITH(tagName, arg1);
                    }
                    break;

                case ComparisonEnum.Contains:
                    if (Negate)
                    {
                        descriptiveText = Res.RS.TAG_FILTER_CONTAIN_NEGATIVE(tagName, arg1);
                    }
                    else
                    {
                        descriptiveText = Res.RS.TAG_FILTER_CONTAIN(tagName, arg1);
                    }
                    break;

                case ComparisonEnum.Between:
                    if (Negate)
                    {
                        descriptiveText = Res.RS.TAG_FILTER_BETWEEN_NEGATIVE(tagName, arg1, arg2);
                    }
                    else
                    {
                        descriptiveText = Res.RS.TAG_FILTER_BETWEEN(tagName, arg1, arg2);
                    }
                    break;

                case ComparisonEnum.Equals:
                    if (Negate)
                    {
                        descriptiveText = Res.RS.TAG_FILTER_EQUALS_NEGATIVE(tagName, arg1);
                    }
                    else
                    {
                        descriptiveText = Res.RS.TAG_FILTER_EQUALS(tagName, arg1);
                    }
                    break;

                case ComparisonEnum.GreaterThan:
                    if (Negate)
                    {
                        descriptiveText = Res.RS.TAG_FILTER_GREATER_THAN_NEGATIVE(tagName, arg1);
                    }
                    else
                    {
                        descriptiveText = Res.RS.TAG_FILTER_GREATER_THAN(tagName, arg1);
                    }
                    break;

                case ComparisonEnum.LessThan:
                    if (Negate)
                    {
                        descriptiveText = Res.RS.TAG_FILTER_LESS_THAN_NEGATIVE(tagName, arg1);
                    }
                    else
                    {
                        descriptiveText = Res.RS.TAG_FILTER_LESS_THAN(tagName, arg1);
                    }
                    break;

                default:
                    descriptiveText = string.Empty;
                    break;
            }

            return descriptiveText;
        }
    }
}
