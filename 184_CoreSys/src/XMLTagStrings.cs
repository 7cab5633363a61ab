/*
 * Maps XML tag names to small XMLTag numbers and back, in tables shared by the whole process. A
 * name is looked up in a dictionary first. An unknown name gets the next free number, is stored in
 * two parallel arrays indexed by that number, and the arrays double when they are full. Lookups by
 * number then read the arrays directly.
 */
namespace Core.Sys
{
    using System.Collections.Generic;
    using System.Text;

    using Core.Sys.ScaledXML;
    using JetBrains.Annotations;

    public class XMLTagStrings
    {
        public const string EXT_FILE_PREFIX = @"extFile_";

        /// <summary>
        /// Indexed by tag value; slots at or above _tagCount are null.
        /// </summary>
        [NotNull]
        internal static byte[][] _tagNameBytes = new byte[1024][];
        [NotNull]
        internal static string[] _tagNameStrings = new string[1024];
        [NotNull]
        internal static Dictionary<string, XMLTag> _hashTagNames = new Dictionary<string, XMLTag>();

        /// <summary>
        /// Next free tag value, which is also the count of tags stored; it only grows.
        /// </summary>
        internal static int _tagCount;

        /// <summary>
        /// Milliseconds AddUnknownTag waits for the table lock.
        /// </summary>
        private const int MONITOR_TIMEOUT = 60000;

        public static XMLTag GetTag([NotNull] byte[] tagBytes)
        {
            return GetTag(tagBytes, tagBytes.Length);
        }

        public static XMLTag GetTag([NotNull] byte[] tagBytes, int tagBytesLen)
        {
            // Bytes are turned into a string because the dictionary is keyed by string, so the
            // byte and string overloads share entries.
            string temp = Document.ByteArrayToString(tagBytes, 0, tagBytesLen);
            XMLTag result;
            // Read under the same lock as AddUnknownTag, so a lookup never overlaps a write.
            bool found;
            lock (_hashTagNames) found = _hashTagNames.TryGetValue(temp, out result);
            if (!found)
            {
                return AddUnknownTag(temp);
            }
            return result;
        }

        public static XMLTag GetTag([NotNull] string name)
        {
            return GetTag(Encoding.UTF8.GetBytes(name));
        }

        /// <summary>
        /// Prefixed names share the same table, so "a.xml" becomes the separate tag
        /// "extFile_a.xml".
        /// </summary>
        public static XMLTag GetExternalFileTag([NotNull] string name)
        {
            string fileTag = EXT_FILE_PREFIX + name;
            return GetTag(Encoding.UTF8.GetBytes(fileTag));
        }

        private static XMLTag AddUnknownTag([NotNull] string tagName)
        {
            System.Threading.Monitor.TryEnter(_hashTagNames, MONITOR_TIMEOUT);
            try
            {
                // Looked up again under the lock, so two threads adding the same name get one tag.
                XMLTag known;
                if (_hashTagNames.TryGetValue(tagName, out known))
                    return known;
                // Example: with 1024 tags stored, both arrays become 2048 long, slots 0 to 1023
                // are copied, and the new tag gets 1024.
                if (_tagCount >= _tagNameBytes.Length)
                {
                    byte[][] tempTagNameBytes = new byte[_tagNameBytes.Length * 2][];
                    string[] tempTagNameStrings = new string[_tagNameBytes.Length * 2];
                    for (int i = 0; i < _tagNameBytes.Length; ++i)
                    {
                        tempTagNameBytes[i] = _tagNameBytes[i];
                        tempTagNameStrings[i] = _tagNameStrings[i];
                    }
                    _tagNameBytes = tempTagNameBytes;
                    _tagNameStrings = tempTagNameStrings;
                }
                // Both arrays are filled before the dictionary entry, so any tag found in the
                // dictionary already has its names stored.
                _tagNameStrings[_tagCount] = tagName;
                _tagNameBytes[_tagCount] = Encoding.UTF8.GetBytes(tagName);
                ushort newTagValue = (ushort)_tagCount;
                ++_tagCount;
                _hashTagNames[tagName] = (XMLTag)newTagValue;
                return (XMLTag)newTagValue;
            }
            finally
            {
                System.Threading.Monitor.Exit(_hashTagNames);
            }
        }

        [NotNull]
        public static byte[] GetTagNameBytes(XMLTag tag)
        {
            // Reads the array without the lock; the tag must come from GetTag, or the index may be
            // past the stored tags.
            return _tagNameBytes[(ushort)tag];
        }

        [NotNull]
        public static string GetTagName(XMLTag tag)
        {
            return _tagNameStrings[(ushort)tag];
        }
    }
}
