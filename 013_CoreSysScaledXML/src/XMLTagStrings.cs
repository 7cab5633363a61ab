/*
 * A process-wide registry that numbers XML tag names. The first time a name is seen, AddUnknownTag
 * gives it the next consecutive number and stores the name and its UTF-8 bytes in parallel arrays
 * at that index. The dictionary maps names back to numbers, so GetTag works from a name and
 * GetTagName and GetTagNameBytes work from a number. Both the dictionary and the arrays are shared
 * static state guarded by a lock on the dictionary.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Core.Sys.NoRes;
using Core.Sys.PCL;

namespace Core.Sys.ScaledXML
{
    public class XMLTagStrings
    {                               
        public const string EXT_FILE_PREFIX = "extFile_";
 
        [NotNull]
        internal static byte[][] _tagNameBytes = new byte[1024][];
        [NotNull]
        internal static string[] _tagNameStrings = new string[1024];
        internal static int _tagCount;
        [NotNull]
        internal static Dictionary<string, XMLTag> _hashTagNames = new Dictionary<string, XMLTag>();
        public static XMLTag GetTag([NotNull]byte[] tagBytes)
        {
            return GetTag(tagBytes, tagBytes.Length);
        }
        public static XMLTag GetTag([NotNull]byte[] tagBytes, int tagBytesLen)
        {
            // Only the first tagBytesLen bytes form the name.
            var tagName = Document.ByteArrayToString(tagBytes, 0, tagBytesLen);
            XMLTag tag;
            // Reads the dictionary under the same lock as AddUnknownTag; only unknown names go to
            // AddUnknownTag.
            bool found;
            lock (_hashTagNames) found = _hashTagNames.TryGetValue(tagName, out tag);
            if (!found)
            {
                // See if the tag is really just some unknown tag.
                return AddUnknownTag(tagName);
            }
            return tag;
        }

        public static XMLTag GetTag([NotNull] string name)
        {
            // The name is encoded to UTF-8 here and decoded again inside the byte overload.
            return GetTag(Encoding.UTF8.GetBytes(name));
        }
        private const int MONITOR_TIMEOUT = 60000;

        public static XMLTag GetExternalFileTag([NotNull] string name)
        {
            // External-file tags are ordinary tags whose name carries the prefix, e.g. "a.png"
            // becomes "extFile_a.png".
            var tagstring = EXT_FILE_PREFIX + name;
            return GetTag(Encoding.UTF8.GetBytes(tagstring));
        }

        private static XMLTag AddUnknownTag([NotNull]string tagName)
        {
            // Waits up to MONITOR_TIMEOUT milliseconds (60 seconds) for the dictionary lock.
            Monitor.TryEnter(_hashTagNames, MONITOR_TIMEOUT);
            try
            {
                XMLTag tag;
                // Another thread may have registered the name between GetTag's lookup and this
                // lock, so that number is reused rather than adding a second one.
                if (_hashTagNames.TryGetValue(tagName, out tag))
                {
                    return tag;
                }

                // The arrays double when full, e.g. from 1024 to 2048 slots when the 1025th name
                // arrives.
                if (_tagCount >= _tagNameBytes.Length)
                {
                    //double our array size..
                    var newTagNameBytes = new byte[_tagNameBytes.Length * 2][];
                    var newTagNameStrings = new string[_tagNameBytes.Length * 2];

                    // copy the old items to new..
                    for (int i = 0; i < _tagNameBytes.Length; i++)
                    {
                        newTagNameBytes[i] = _tagNameBytes[i];
                        newTagNameStrings[i] = _tagNameStrings[i];
                    }
                    _tagNameBytes = newTagNameBytes;
                    _tagNameStrings = newTagNameStrings;
                }
                _tagNameStrings[_tagCount] = tagName;
                _tagNameBytes[_tagCount] = Encoding.UTF8.GetBytes(tagName);
                // The tag number is the array index, which is what lets GetTagName and
                // GetTagNameBytes look a tag up directly.
                tag = (XMLTag)_tagCount;
                _tagCount++;

                _hashTagNames[tagName] = tag;
                return tag;
            }
            finally
            {
                Monitor.Exit(_hashTagNames);
            }
        }

        [NotNull]
        public static byte[] GetTagNameBytes(XMLTag tag)
        {
            // A number not yet assigned but within the array gives null; one beyond the array
            // length throws.
            return _tagNameBytes[(ushort)tag];
        }

        [NotNull]
        public static string GetTagName(XMLTag tag)
        {
            return _tagNameStrings[(ushort)tag];
        }
    }
}
