/*
 * Parses and writes a list of TagFilter objects combined by AND or OR, in the form
 * "AND¦filter^filter". Each filter has six '|'-separated fields,
 * TargetName|TargetType|FilterType|Negate|Criteria1|Criteria2, written by TagFilterToString and
 * read back by TagFromString. FromString replaces the whole list, while the position-based methods
 * read or remove single entries.
 */
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Collections;
using System;

namespace Jalterel.Core.Project {
    public class TagFilterCollection {
        public const char TAG_FILTER_SEPARATOR = '^';
        public const char TAG_COLLECTION_OPERATOR_SEP = '¦';
        /// <summary>
        /// FromString falls back to this separator when splitting on TAG_COLLECTION_OPERATOR_SEP
        /// does not give exactly two parts. ToString never writes it.
        /// </summary>
        private const char ALT_TAG_COLLECTION_OPERATOR_SEP = '�';


        private List<TagFilter> _filters = new List<TagFilter>();

        public TagFilterCollection() {
        }

        public TagFilterCollection(string source) {
            FromString(source);
        }

        public TagFilterCollection(IEnumerable<TagFilter> tags, bool filterAnd) {
            _filters.AddRange(tags.Cast<TagFilter>());
            this.FilterAnd = filterAnd;
        }

        public Jalterel.Core.Collections.IReadOnlyList<TagFilter> ToReadOnlyList() {
            return new ReadOnlyList<TagFilter>(_filters);
        }

        /// <summary>
        /// Setting null is allowed; the next read replaces it with an empty list.
        /// </summary>
        public List<TagFilter> Items { get => _filters ?? (_filters = new List<TagFilter>()); set => _filters = value; }

        /// <summary>
        /// An empty or null source clears the list but leaves FilterAnd unchanged. Otherwise
        /// exactly one operator separator, primary or alternate, is required, or FormatException is
        /// thrown.
        /// </summary>
        public void FromString(string source) {
            this.Items.Clear();
            if (string.IsNullOrEmpty(source)) {
                return;
            }

            string[] sections = source.Split(new char[] { TAG_COLLECTION_OPERATOR_SEP });


            if (sections == null || sections.Length != 2) {
                if (sections != null && sections.Length != 2) {
                    sections = source.Split(new char[] { ALT_TAG_COLLECTION_OPERATOR_SEP });
                    if (sections == null || sections.Length != 2) {
                        throw new FormatException("Filter collection is improperly formatted.");
                    }
                } else {
                    throw new FormatException("Filter collection is improperly formatted.");
                }
            }
            // Only the exact, case-sensitive text "AND" selects AND. Any other prefix, including
            // "and", means OR.
            if (sections[0] == "AND") {
                this.FilterAnd = true;
            } else { //assume OR
                this.FilterAnd = false;
            }
            // Every '^' piece must parse, so a trailing '^' leaves an empty piece that makes
            // TagFromString throw. It also means no field may contain '^'.
            string[] tagStrings = sections[1].Split(new char[] { '^' });
            foreach (string subString in tagStrings) {
                TagFilter tagFilter = TagFromString(subString);
                this._filters.Add(tagFilter);
            }

        }

        /// <summary>
        /// Negate is written with bool.ToString as "True" or "False", which TagFromString compares
        /// against. Enum fields are written as integers.
        /// </summary>
        public static string TagFilterToString(TagFilter filter) {
            int filterType = (int)filter.FilterType;
            int tagType = (int)filter.TargetType;
            //Format is TargetName|TargetType|FilterType|Negate|CritVal1|CritVal2
            string str = filter.TargetName + "|" + tagType + "|" +  filterType + "|" +  filter.Negate.ToString() + "|" +  filter.Criteria1 + "|" +  filter.Criteria2;
            return str;
        }

        /// <summary>
        /// Example: "Color|2|1|True|Red|" gives TargetName "Color", TargetType 2, FilterType 1,
        /// Negate true, Criteria1 "Red" and an empty Criteria2. Criteria2 takes the rest of the
        /// string, so it is the only field that may contain '|'.
        /// </summary>
        public static TagFilter TagFromString(string source) {
            TagFilter filter = new TagFilter();
            if (source == null || source.Length < 2) {
                throw new FormatException("Source cannot be null or contain less than 2 chars");
            }
            int nextPipeIndex = source.IndexOf('|');
            if (nextPipeIndex < 0) {
                throw new FormatException("No pipe delimiter found.");
            }
            filter.TargetName = source.Substring(0, nextPipeIndex);
            if (filter.TargetName.Length == 0) {
                throw new FormatException("No tag name found.");
            }

            int previousPipeIndex = nextPipeIndex;
            nextPipeIndex = source.IndexOf('|', previousPipeIndex + 1);

            if (nextPipeIndex < 0) {
                throw new FormatException("No second pipe delimiter found.");
            }
            string targetTypeStr = source.Substring(previousPipeIndex + 1, nextPipeIndex - (previousPipeIndex + 1));
            // An unparseable target type falls back to the enum default, whereas an unparseable
            // filter type below throws.
            if (int.TryParse(targetTypeStr, out int result)) {
                filter.TargetType = (TagTypeEnum)result;
            } else {
                filter.TargetType = default(TagTypeEnum);
            }
            previousPipeIndex = nextPipeIndex;

            nextPipeIndex = source.IndexOf('|', previousPipeIndex + 1);
            if (nextPipeIndex < 0) {
                throw new FormatException("No third pipe delimiter found.");
            }
            string filterTypeStr = source.Substring(previousPipeIndex + 1, nextPipeIndex - (previousPipeIndex + 1));
            if (int.TryParse(filterTypeStr, out int filterTypeValue)) {
                filter.FilterType = (ComparisonEnum)filterTypeValue;
            } else {
                throw new FormatException("Cannot find TagFilter.");
            }

            previousPipeIndex = nextPipeIndex;
            nextPipeIndex = source.IndexOf('|', previousPipeIndex + 1);

            if (nextPipeIndex < 0) {
                throw new FormatException("No fourth pipe delimiter found.");
            }

            // Only the exact text "True" sets Negate; "true" or anything else gives false.
            if (source.Substring(previousPipeIndex + 1, nextPipeIndex - (previousPipeIndex + 1)) == true.ToString())
                filter.Negate = true;
            else
                filter.Negate = false;


            previousPipeIndex = nextPipeIndex;
            nextPipeIndex = source.IndexOf('|', previousPipeIndex + 1);

            if (nextPipeIndex < 0) {
                throw new FormatException("No fourth pipe delimiter found.");
            }
            filter.Criteria1 = source.Substring(previousPipeIndex + 1, nextPipeIndex - (previousPipeIndex + 1));
            filter.Criteria2 = source.Substring(nextPipeIndex + 1);


            return filter;
        }

        /// <summary>
        /// An empty list gives an empty string with no operator prefix, which FromString reads back
        /// as an empty list. Otherwise two filters with FilterAnd set give "AND¦f1^f2".
        /// </summary>
        public override string ToString() {
            if (Items.Count == 0) {
                return "";
            }
            string result = "";
            foreach (TagFilter filter in _filters) {
                string filterString = TagFilterToString(filter);
                if (result.Length == 0) {
                    result += filterString;
                } else {
                    result += '^' + filterString;
                }
            }
            if (FilterAnd) {
                result = "AND" + TAG_COLLECTION_OPERATOR_SEP + result;
            } else {
                result = "OR" + TAG_COLLECTION_OPERATOR_SEP + result;
            }
            return result;
        }

        /// <summary>
        /// Out-of-range positions, including negatives, return false with a null filter instead of
        /// throwing.
        /// </summary>
        public bool GetTagFilterByPosition(int position, out TagFilter tagFilter) {
            tagFilter = null;
            if (position < _filters.Count && position > -1) {
                tagFilter = _filters[position];
                return true;
            } else
                return false;
        }

        /// <summary>
        /// Same bounds check as GetTagFilterByPosition; later filters shift down one position after
        /// a removal.
        /// </summary>
        public bool RemoveTagFilter(int position) {
            if (position < _filters.Count && position > -1) {
                _filters.RemoveAt(position);
                return true;
            }
            return false;
        }

        public bool FilterAnd {get; set;}
    }
}
