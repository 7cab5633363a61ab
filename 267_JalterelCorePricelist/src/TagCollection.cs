/*
 * Ordered list of Tag objects that round-trips through a single string. Tags are written with
 * Tag.ToString and joined with '^'. FromString splits that text at unescaped '^'. DeserializeTag
 * breaks each piece at '|' into name, numeric type, optional pick-list choices and value, and
 * undoes backslash escapes. Add and the copying constructors keep names unique. Equality, Contains
 * and IndexOf compare serialized text.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// A list of tags.  This is used to store custom values for an assignment or estimate.
    /// </summary>
    public class TagCollection : IEquatable<TagCollection>, IList<Tag>
    {
        #region Instance variables

        /// <summary>
        /// Backing store for every operation; its order is the serialization order.
        /// </summary>
        private readonly List<Tag> _tags = new List<Tag>();
        #endregion

        public TagCollection()
        {
        }

        /// <summary>
        /// Parsing can throw FormatException from DeserializeTag when a piece is malformed.
        /// </summary>
        public TagCollection(string source)
        {
            FromString(source);
        }

        /// <summary>
        /// Goes through Add, so a later tag with an already seen name replaces the earlier one and
        /// ends up last.
        /// </summary>
        public TagCollection(IEnumerable<Tag> tc)
        {
            foreach (var t in tc)
            {
                Add(t);
            }
        }

        public TagCollection(TagCollection tc)
        {
            // Adds the same Tag instances that tc holds, so both collections share them.
            foreach (var t in tc)
            {
                Add(t);
            }
        }

        public Jalterel.Core.Collections.IReadOnlyList<Tag> ToReadOnlyList()
        {
            return new ReadOnlyList<Tag>(_tags);
        }

        /// <summary>
        /// Clearing first means a null or empty source leaves an empty collection. Parsing appends
        /// directly and does not drop duplicate names the way Add does.
        /// </summary>
        public void FromString(string source)
        {
            _tags.Clear();
            if (string.IsNullOrEmpty(source))
                return;

            var i = 0;
            while (i < source.Length)
            {
                var pos = FindNextTagSeperator(i, source);
                // The returned index is absolute in source, so the piece runs from i up to the '^'
                // and scanning resumes after it. For example, "A|1|x^B|1|y" yields "A|1|x" and
                // "B|1|y". With no separator left, the rest of the string is the last tag.
                if (pos > 0)
                {
                    var t = DeserializeTag(source.Substring(i, pos - i));
                    _tags.Add(t);
                    i = pos + 1;
                }
                else
                {
                    var t = DeserializeTag(source.Substring(i, source.Length - i));
                    _tags.Add(t);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns -1 if the next tag seperator could not be found.
        /// </summary>
        /// <param name="curPos"></param>
        /// <param name="source"></param>
        /// <returns>The actual position of the tag seperator.</returns>
        static int FindNextTagSeperator(int curPos, string source)
        {
            while (curPos < source.Length)
            {
                var x = source[curPos];
                // A backslash skips the following character, so an escaped "\^" inside a value is
                // not taken as a separator.
                if (x == '\\')
                {
                    curPos++;
                }
                else if (x == '^')
                {
                    return curPos;
                }
                curPos++;
            }
            return -1;
        }

        public static Tag DeserializeTag(string source)
        {
            var ret = new Tag();

            // At most three pieces are cut, so later '|' characters stay in the third piece. For
            // example, "N|1|x|y" gives "N", "1" and "x|y". This keeps a pick-list's choices and
            // value together for the second split.
            var pieces = GetTagPieces(source, '|', 3);
            // Input with fewer than two unescaped '|' is rejected.
            if (pieces.Count < 3)
                throw new FormatException("Not enough pieces");

            var nPiece = 0;
            ret.Name = pieces[nPiece++];
            if (ret.Name.Length == 0)
                throw new FormatException("No tag name found.");

            int temp;
            // A non-numeric type falls back to Text. A numeric one is cast without a range check.
            if (Int32.TryParse(pieces[nPiece++], out temp))
            {
                ret.Type = (TagTypeEnum)temp;
            }
            else
            {
                ret.Type = TagTypeEnum.Text;
            }

            // For a pick list, the third piece is split again at its first unescaped '|': the
            // choices come before it and the value after it. pieces is replaced, so nPiece 1 then
            // points at the value.
            if (ret.Type == TagTypeEnum.PickList)
            {
                pieces = GetTagPieces(pieces[nPiece], '|', 2);
                nPiece = 0;
                ret.Choices = GetTagChoices(pieces[nPiece++]);
            }
            else
            {
                ret.Choices = new List<string>();
            }

            // Fires when a pick-list piece has no '|' between choices and value, because that
            // split yields one piece and nPiece is 1.
            if (pieces.Count <= nPiece)
                throw new FormatException("Not enough pieces");

            // Only the value and the choices are unescaped; the name keeps any backslash pairs
            // from GetTagPieces.
            ret.TagStringValue = DecodeTagSpecial(pieces[nPiece]);

            return ret;
        }

        /// <summary>
        /// Splits at unescaped delimiters and keeps each backslash with its following character for
        /// a later DecodeTagSpecial. Once maxNum - 1 pieces are cut, further delimiters stay as
        /// text; a negative maxNum removes the cap. A trailing lone backslash is dropped. The last
        /// piece is always added, so an empty source gives one empty piece.
        /// </summary>
        private static List<string> GetTagPieces(string source, char delimiter, int maxNum)
        {
            var ret = new List<string>();
            var nPos = 0;
            var nMax = source.Length;

            var tmp = new StringBuilder();
            while (nPos < nMax)
            {
                var ch = source[nPos];
                if ((ch == delimiter) && ((maxNum < 0) || (ret.Count < maxNum - 1)))
                {
                    ret.Add(tmp.ToString());
                    tmp = new StringBuilder();
                }
                else if (ch == '\\')
                {
                    // we need to read an extra character
                    if (nPos + 1 < nMax)
                    {
                        nPos += 1;
                        var nextCharacter = source[nPos];
                        tmp.Append(ch);
                        tmp.Append(nextCharacter);
                    }
                }
                else
                {
                    tmp.Append(ch);
                }
                nPos += 1;
            }
            ret.Add(tmp.ToString());
            return ret;
        }

        /// <summary>
        /// Splitting on unescaped commas before decoding keeps escaped commas inside a choice. For
        /// example, "a\,b,c" yields "a,b" and "c". An empty source gives a single empty choice.
        /// </summary>
        public static List<string> GetTagChoices(string source)
        {
            // We have to be careful with the escaping.  
            var piecesRaw = GetTagPieces(source, ',', -1);
            var pieces = new List<string>();
            foreach (var s in piecesRaw)
            {
                pieces.Add(DecodeTagSpecial(s));
            }
            return pieces;
        }

        #region Private Methods and Serialization methods

        /// <summary>
        /// Drops each backslash and keeps the character after it, so "a\|b" becomes "a|b". The
        /// input itself is returned when nothing was removed.
        /// </summary>
        private static string DecodeTagSpecial(string str)
        {
            int nLen = str.Length;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(nLen * 2);
            for (int i = 0; i < nLen; i++)
            {
                char ch = str[i];
                if (ch == '\\')
                    ch = str[++i];

                sb.Append(ch);
            }
            if (sb.Length != nLen)
                return sb.ToString();
            return str;
        }

        /// <summary>
        /// An empty collection gives "", which FromString reads back as empty. Tags are joined with
        /// '^', the separator FromString scans for.
        /// </summary>
        public override string ToString()
        {
            if (_tags.Count == 0)
                return "";

            if (_tags.Count == 1)
                return _tags[0].ToString();

            StringBuilder builder = new StringBuilder(_tags.Count * 100);
            // Note that 100 is just an estimate.
            foreach (var t in _tags)
            {
                if (builder.Length > 0)
                    builder.Append('^');

                builder.Append(t);
            }
            return builder.ToString();
        }

        #endregion

        /// <summary>
        /// Matching serialized strings means order matters, and separate Tag instances with
        /// identical text count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var tc = obj as TagCollection;
            return (tc != null) && ToString().Equals(tc.ToString());
        }

        /// <summary>
        /// Ordinal, case-sensitive substring test on each tag name.
        /// </summary>
        public bool ContainsSketchTags()
        {
            foreach (var tag in _tags)
            {
                if (tag.Name.Contains("SKDD"))
                    return true;
            }
            return false;
        }
        #region IEquatable<TagCollection> Members

        public bool Equals(TagCollection tagCollection)
        {
            if (tagCollection == null)
                return false;

            return (this.ToString().Equals(tagCollection.ToString()));
        }

        /// <summary>
        /// XOR of the tags' string hashes is independent of order, so collections equal under
        /// Equals always get equal hashes. Two identical tag strings cancel out to zero.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 0;

            foreach (var item in _tags)
            {
                //  do an bit wise exclusive OR of the hashcodes of the individual items
                //  
                hashCode = hashCode ^ item.ToString().GetHashCode();
            }

            return hashCode;
        }
        #endregion

        /// <summary>
        /// Linear scan for the first tag whose name matches exactly under ordinal comparison; tag
        /// is null when none does.
        /// </summary>
        public bool GetTagByName(string nameToFind, out Tag tag)
        {
            for (var i = 0; i < _tags.Count; i++)
            {
                if (_tags[i].Name == nameToFind)
                {
                    tag = _tags[i];
                    return true;
                }
            }
            tag = null;
            return false;
        }

        /// <summary>
        /// A same-named tag of the same type takes the incoming value in place and keeps its
        /// position and other fields. A type mismatch leaves the existing tag untouched. New names
        /// are appended as the incoming Tag objects themselves.
        /// </summary>
        public void MergeCollection(TagCollection tc)
        {
            foreach (var newTag in tc)
            {
                Tag curTag;
                if (GetTagByName(newTag.Name, out curTag))
                {
                    if (curTag.Type == newTag.Type)
                        curTag.TagStringValue = newTag.TagStringValue;
                    // else just ignore it
                }
                else
                {
                    _tags.Add(newTag);
                }
            }
        }

        #region IEnumerable Members

        /// <summary>
        /// Returns the enumerator of the underlying collection.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region IList Members

        public IEnumerator<Tag> GetEnumerator()
        {
            return _tags.GetEnumerator();
        }


        /// <summary>
        /// Removes only the first tag with this name and returns false when none matches.
        /// </summary>
        public bool RemoveTag(string tagName)
        {
            for (var i = 0; i < _tags.Count; i++)
            {
                if (_tags[i].Name == tagName)
                {
                    _tags.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }

        public bool ContainsTag(string name)
        {
            Tag ignoredTag;
            return GetTagByName(name, out ignoredTag);
        }

        /// <summary>
        /// Removing by name first keeps names unique and moves a replaced tag to the end. For
        /// example, with A, B, C, adding a new B gives A, C, B.
        /// </summary>
        public void Add(Tag t)
        {
            RemoveTag(t.Name);
            _tags.Add(t);
        }

        public void Clear()
        {
            _tags.Clear();
        }

        /// <summary>
        /// List lookups use Tag.Equals, which compares serialized text, so a separate Tag instance
        /// with the same content is found.
        /// </summary>
        public bool Contains(Tag item)
        {
            return _tags.Contains(item);
        }

        public void CopyTo(Tag[] array, int arrayIndex)
        {
            _tags.CopyTo(array, arrayIndex);
        }

        public bool Remove(Tag item)
        {
            return _tags.Remove(item);
        }

        public int Count
        {
            get { return _tags.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public int IndexOf(Tag item)
        {
            return _tags.IndexOf(item);
        }

        /// <summary>
        /// Insert and the indexer setter bypass Add's name check. If they create duplicates,
        /// GetTagByName and RemoveTag act on the first one.
        /// </summary>
        public void Insert(int index, Tag item)
        {
            _tags.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _tags.RemoveAt(index);
        }

        public Tag this[int index]
        {
            get { return _tags[index]; }
            set { _tags[index] = value; }
        }

        #endregion
    }
}
