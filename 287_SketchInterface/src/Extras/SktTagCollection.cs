#region Namespaces

using System;
using System.Collections.Generic;
using System.Text;

#endregion

namespace Sketch.Interface.Extras {

    // This class is used to parse out a string (its usually sent as a command
    // argument) into a list of tags.

    internal class SktTagCollection : IList<SktTag> {

        #region Sketch 13/14 tag constants

        /// <summary>
        /// Separates one encoded tag from the next; a caret preceded by the escape character stays
        /// inside the tag.
        /// </summary>
        public const Char TAG_SEPARATOR = '^';
        /// <summary>
        /// Splits a tag into name, type and value; only the first two unescaped bars split, so
        /// later bars stay in the value.
        /// </summary>
        public const Char TAG_FIELD_SEPARATOR = '|';
        /// <summary>
        /// Splits a pick-list choice string into choices; every unescaped comma splits.
        /// </summary>
        public const Char CHOICE_FIELD_SEPARATOR = ',';
        /// <summary>
        /// Makes the next character literal in every separator scan and is removed only when a
        /// value or choice is decoded.
        /// </summary>
        public const Char ENCODING_SYMBOL = '\\';

        #endregion

        // tags being read in and then about to be assigned to an block 
        private readonly List<SktTag> _tags = new List<SktTag>();

        // ============================================
        //   Constructors
        // ============================================
        public SktTagCollection(string source) {
            FromString(source);
        }

        public void FromString(string source) {

            // Reset tag list
            _tags.Clear();

            // Null or empty input leaves the list empty rather than holding one empty tag.
            if (String.IsNullOrEmpty(source))
                return;

            int curPos = 0;

            while (curPos < source.Length) {

                // Returns -1 when no unescaped caret remains; a caret at position 0 also lands in
                // the final-tag branch, so the whole rest is read as one tag.
                int nextTagStart = FindNextTagSeperator(curPos, source);

                // A trailing caret leaves curPos at the end, ending the loop with no empty tag
                // added, so "a|0|x^" gives one tag.
                if (nextTagStart > 0) {

                    // parse out the tag
                    SktTag curTag = DeserializeTag(source.Substring(curPos, nextTagStart - curPos));
                    _tags.Add(curTag);
                    // Steps past the caret so it is not part of the next tag.
                    curPos = nextTagStart + 1;

                } else {

                    // no more tags to parse
                    SktTag curTag = DeserializeTag(source.Substring(curPos,
                        source.Length - curPos));
                    _tags.Add(curTag);
                    break;
                }
            }
        }

        // finds the next caret that is unescaped
        private static int FindNextTagSeperator(int curPos, string source) {
            while (curPos < source.Length) {

                char ch = source[curPos];

                // Skips the escaped character so an escaped caret is never treated as a separator.
                if (ch == ENCODING_SYMBOL) {
                    curPos++;
                } else if (ch == TAG_SEPARATOR) {
                    return curPos;
                }

                curPos++;
            }

            return -1;
        }

        // Decode one tag (class level to allow for deserializing one tag in test scripts)
        public static SktTag DeserializeTag(string source) {
            SktTag tag = new SktTag();

            // A limit of 3 keeps any bars after the second inside the third piece, which a pick
            // list splits again.
            var pieces = GetTagPieces(source, TAG_FIELD_SEPARATOR, 3);

            // Fewer than two unescaped bars cannot hold name, type and value, so the tag is
            // rejected.
            if (pieces.Count < 3)
                throw new FormatException("Not enough pieces");

            int index = 0;

            tag.Name = pieces[index++];

            if (tag.Name.Length == 0)
                throw new FormatException("No tag name found.");

            // Parse version 1 tag strings as well.
            // In version 1, the tagtype is encoded as a string instead of an integer.
            if (Int32.TryParse(pieces[index++], out int typeAsInt))
                tag.Type = (SktTagType)typeAsInt;
            else
                tag.Type = SktTagType.Text;

            // Pick-list third piece is "choices|value"; it is split again and index is reset to
            // read the choices first.
            if (tag.Type == SktTagType.PickList) {
                pieces = GetTagPieces(pieces[index], TAG_FIELD_SEPARATOR, 2);
                index = 0;
                tag.Choices = GetTagChoices(pieces[index++]);
            } else
                tag.Choices = new List<String>();

            // A pick list without a bar after its choices has no value piece and is rejected here.
            if (pieces.Count <= index)
                throw new FormatException("Not enough pieces");

            // The value is decoded only now, after all splitting, so escaped separators survived
            // the split.
            tag.TagStringValue = DecodeTagSpecial(pieces[index]);

            return tag;
        }

        // Splits the source at unescaped delimiters, keeping escape sequences as they are.
        private static List<string> GetTagPieces(string source, char delimiter, int maxNum) {
            var pieces = new List<string>();
            int i = 0;
            int length = source.Length;
            StringBuilder sb = new StringBuilder();

            while (i < length) {
                char c = source[i];

                if (c == delimiter) {

                    // Found delimiter
                    if (maxNum < 0 || pieces.Count < maxNum - 1) {
                        pieces.Add(sb.ToString());
                        sb = new StringBuilder();
                        i++;
                        continue;
                    }
                }

                // Escape and its next character are copied as a pair so the decoder can still see
                // them; a lone trailing escape is dropped.
                if (c == '\\') {
                    // escape character
                    // append next char raw
                    if (i + 1 < length) {
                        i++;
                        char nextC = source[i];
                        sb.Append(c);
                        sb.Append(nextC);
                    }
                } else
                    sb.Append(c);

                i++;
            }

            // in case we did not have a delimiter at the end
            pieces.Add(sb.ToString());

            return pieces;
        }


        public static List<String> GetTagChoices(string source) {
            List<String> pieces =
                GetTagPieces(source, CHOICE_FIELD_SEPARATOR, -1);

            // Decode each choice
            var choices = new List<String>();
            foreach (String s in pieces)
                choices.Add(DecodeTagSpecial(s));

            return choices;
        }

        private static String DecodeTagSpecial(String str) {

            int length = str.Length;
            // Decoding only removes characters, so the builder never needs more than the input
            // length.
            StringBuilder sb = new StringBuilder(length * 2);

            for (int i = 0; i < length; i++) {
                char c = str[i];

                if (c == ENCODING_SYMBOL) {
                    // escape character, skip it
                    i++;
                    // Escape as the last character reads past the end and throws
                    // IndexOutOfRangeException.
                    c = str[i];
                }

                sb.Append(c);
            }

            // force only if changed
            return sb.Length == length ? str : sb.ToString();
        }

        // Get the first available tag with the given name. Return true if found and copy
        // the value of tag into the given parameter
        public bool GetTagByName(string nameToFind, out SktTag tag) {

            // Linear scan; with duplicate names only the first match is returned.
            for (int i = 0; i < _tags.Count; i++) {
                if (_tags[i].Name != nameToFind) continue;

                tag = _tags[i];
                return true;
            }

            tag = null;
            return false; // not found
        }

        // ============================================
        //   IList
        // ============================================

        #region IList

        #region IList<T> Members

        public IEnumerator<SktTag> GetEnumerator() {
            return _tags.GetEnumerator();
        }

        #endregion

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        #endregion

        #region OTHER MEMBERS

        /// <summary>
        /// returns the number of tags that were found in the input string
        /// </summary>
        public int NumTags {
            get { return _tags.Count; }
        }

        // Delete the tag with the given name. Return true if successful.
        public bool RemoveTag(string tagName) {
            // Removes only the first tag with the name; duplicates added through Insert or the
            // indexer stay.
            for (int i = 0; i < _tags.Count; i++) {
                if (_tags[i].Name != tagName) continue;

                _tags.RemoveAt(i);
                return true;
            }

            return false;
        }

        // Permanently removes all tags from the collection.
        public void RemoveAll() {
            _tags.Clear();
        }

        public void Add(SktTag t) {
            // Add keeps names unique by replacing an existing tag, and the new tag goes to the end
            // of the list.
            RemoveTag(t.Name); // remove any tags of the same name
            _tags.Add(t);
        }

        #endregion

        public void Clear() {
            _tags.Clear();
        }

        public bool Contains(SktTag item) {
            return _tags.Contains(item);
        }

        public void CopyTo(SktTag[] array, int arrayIndex) {
            _tags.CopyTo(array, arrayIndex);
        }

        public bool Remove(SktTag item) {
            return _tags.Remove(item);
        }

        public int Count {
            get { return _tags.Count; }
        }

        public bool IsReadOnly {
            get { return false; }
        }

        public int IndexOf(SktTag item) {
            return _tags.IndexOf(item);
        }

        public void Insert(int index, SktTag item) {
            // Insert and the indexer setter skip the name check, so they can create duplicate
            // names.
            _tags.Insert(index, item);
        }

        public void RemoveAt(int index) {
            _tags.RemoveAt(index);
        }

        public SktTag this[int index] {
            get { return _tags[index]; }
            set { _tags[index] = value; }
        }
    }
}
