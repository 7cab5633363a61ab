/*
 * Maps between positions in a fixed list of tags, the tags themselves, and display names. Display
 * names come from a DbUIList if one was given, otherwise from a DbUI list, and otherwise from a
 * plain name array that defaults to the tags. Bounds checks and lookups use the tag array's
 * length. Comma-separated tag lists convert to and from a 64-bit BitArray by index.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Core.Sys;
using Ixrerio.Data.ProjDoc;


namespace Ixrerio.Data.XV {
    public class XVValues { // not thread safe. handle with caution in threaded environments.
        //must not be null after construction
        [NotNull]
        readonly string[] _tags;

        //must not be null after construction
        [NotNull]
        readonly Dictionary<string, int> _tagNames;

        [NotNull]
        private readonly string[] _uiNames;

        //can be null
        [CanBeNull]
        private readonly DbUIList _dbUIList;

        [CanBeNull]
        private readonly List<DbUI> _uiList;

        //// you can use tags or db
        //// this one only works with tags
        public XVValues([NotNull] string[] tags, int defaultIndex)
            : this(tags, defaultIndex, -1) {
        }

        /// <summary>
        /// Builds the tag-to-index dictionary. Null or empty tags get no entry, and a repeated
        /// non-empty tag makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public XVValues([NotNull] string[] tags, int defaultIndex, int countCheck) {
            _tags = tags;
            _uiNames = tags;
            _tagNames = new Dictionary<string, int>();
            DefaultIndex = defaultIndex;
            // Count is the tag count; GetUIName and the Lookup overloads index the other name
            // sources by it, so each source must hold at least Count entries.
            Count = _tags.Length;
            for (int i = 0; i < Count; i++) {
                string s = _tags[i];
                if (!string.IsNullOrEmpty(s)) {
                    _tagNames.Add(s, i);
                }
            }
        }

        public XVValues([NotNull] string[] tags, [NotNull] string[] uiNames, int defaultIndex)
            : this(tags, uiNames, defaultIndex, -1) {
        }

        public XVValues([NotNull] string[] tags, [NotNull] string[] uiNames, int defaultIndex, int countCheck)
            : this(tags, defaultIndex, countCheck) {
            // The chained constructor has already set _uiNames to the tags; this replaces them.
            _uiNames = uiNames;
        }

        //// this one only works with DbUiList
        public XVValues([NotNull] string[] tags, [CanBeNull] DbUIList dbUIList, int defaultIndex)
            : this(tags, dbUIList, defaultIndex, -1) {
        }

        public XVValues([NotNull] string[] tags, [CanBeNull] DbUIList dbUIList, int defaultIndex, int countCheck)
            : this(tags, defaultIndex, countCheck) {
            _dbUIList = dbUIList;
        }

        public XVValues([NotNull] string[] tags, [CanBeNull] List<DbUI> list, int defaultIndex, int countCheck)
            : this(tags, defaultIndex, countCheck) {
            _uiList = list;
        }

        //// used by all constructors above: tags, dbUIList, uiList
        public  int Count {
            get; 
            private set;
        }

        public int DefaultIndex {
            get; 
            private set;
        }

        //// methods
        //// 

        public string GetTag(int index) {
            // Out-of-range indices, including -1 from a failed lookup, give an empty string.
            if (index < 0 || index >= Count) {
                return "";
            }
            return _tags[index];
        }

        public string GetUIName(int index) {
            if (index < 0 || index >= Count) {
                return "";
            }

            // The order is DbUIList, then the DbUI list, then the name array, the same order
            // LookupUIName uses.
            if (_dbUIList != null) {
                return _dbUIList.Values[index].DisplayText;
            }

            if (_uiList != null) {
                return _uiList[index].DisplayText;
            }            
            return _uiNames[index];
        }

        public int LookupTag([NotNull] string tag) {
            int idx;
            // Uses the dictionary's default comparer, so tag lookup is case-sensitive, unlike the
            // UI name lookups, which ignore case; -1 means not found.
            if (_tagNames.TryGetValue(tag, out idx)) {
                return idx;
            }
            return -1;
        }

        public int LookupUIName([NotNull] string uiName) {
            if (_dbUIList != null) {
                return Lookup(uiName, _dbUIList);
            }

            if (_uiList != null) {
                return Lookup(uiName, _uiList);
            }
            return Lookup(uiName, _uiNames);
        }

        public int Lookup([NotNull] string value, [NotNull] string[] list) {
            // Linear scan over the first Count entries that returns the first match, ignoring
            // case.
            for (int i = 0; i < Count; i++) {
                if (string.Compare(value, list[i], true) == 0) {
                    return i;
                }
            }
            return -1;
        }

        public int Lookup(string value, [NotNull] DbUIList list) {
            for (int i = 0; i < Count; i++) {
                if (string.Compare(value, list.Values[i].DisplayText, true) == 0) {
                    return i;
                }
            }
            return -1;
        }

        public int Lookup(string value, [NotNull] List<DbUI> list) {
            for (int i = 0; i < Count; i++) {
                if (string.Compare(value, list[i].DisplayText, true) == 0) {
                    return i;
                }
            }
            return -1;
        }

        public BitArray TagListToBitFlags([NotNull] string tagList) {
            // The result always has 64 bits; with more than 64 tags it comes back with every bit
            // false.
            BitArray bitFlags = new BitArray(64);
            if (Count > 64) return bitFlags;

            // Parts are not trimmed, and empty parts from ",," or a trailing comma are skipped.
            // The loop stops at the first part that is not a known tag, so for "A,X,B" with X
            // unknown only A's bit is set.
            string[] tags = tagList.Split(',');
            foreach (string tag in tags) {
                if (tag.Length > 0) {
                    int cmp = LookupTag(tag);
                    if (cmp < 0 || cmp >= bitFlags.Count) {
                        break;
                    }
                    bitFlags[cmp] = true;
                }
            }
            return bitFlags;
        }

        public string BitFlagsToTagList([NotNull] BitArray bitFlags) {
            string tagList = "";
            // Emits the tags of set bits in index order, joined by commas: bits 0 and 2 with tags
            // A, B, C give "A,C", the reverse of TagListToBitFlags.
            for (int i = 0; i < Count; i++) {
                if (i < 0 || i >= bitFlags.Count) {
                    break;
                }
                if (bitFlags[i]) {
                    if (tagList.Length > 0) {
                        tagList += ",";
                    }
                    tagList += GetTag(i);
                }
            }
            return tagList;
        }
    }
}
