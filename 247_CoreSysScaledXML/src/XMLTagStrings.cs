/*
 * Interns XML tag names as small numeric XMLTag values shared across the process. Each new name
 * gets the next index, which is both its XMLTag value and its slot in two parallel arrays holding
 * the name as a string and as UTF-8 bytes, so reverse lookups are plain array reads. The
 * dictionary maps names to tags and also serves as the lock object for lookups and registration.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Core.Sys.NoRes;

namespace Core.Sys.ScaledXML
{
    public class XMLTagStrings
    {
        [NotNull]
        internal static byte[][] _tagNameBytes = new byte[1024][];
        [NotNull]
        internal static string[] _tagNameStrings = new string[1024];
        [NotNull]
        internal static Dictionary<string, XMLTag> _hashTagNames = new Dictionary<string, XMLTag>();
        internal static int _tagCount;



        public static XMLTag GetTag( [NotNull] byte[] tagBytes )
        {
            return GetTag( tagBytes, tagBytes.Length );
        }

        public static XMLTag GetTag( [NotNull] byte[] tagBytes, int tagBytesLen )
        {
            // Byte input is turned into a string first, since the dictionary is keyed by name.
            var str = Document.ByteArrayToString( tagBytes, 0, tagBytesLen );
            XMLTag tag;

            // This lookup runs under the lock that AddUnknownTag takes. Unknown names go to
            // AddUnknownTag, which checks again under the lock.
            bool found;
            lock( _hashTagNames ) found = _hashTagNames.TryGetValue( str, out tag );
            return !found
                 ? AddUnknownTag( str )
                 : tag;
        }

        public static XMLTag GetTag( [NotNull] string name )
        {
            return GetTag( Encoding.UTF8.GetBytes( name ) );
        }

        public static XMLTag GetExternalFileTag( [NotNull] string name )
        {
            var tag = "extFile_" + name;
            return GetTag( Encoding.UTF8.GetBytes( tag ) );
        }

        private static XMLTag AddUnknownTag( [NotNull] string tagName )
        {
            Monitor.TryEnter( _hashTagNames, 60000 );
            try
            {
                XMLTag tag;
                // Another thread may have added the name between the caller's lookup and this
                // lock, so it is looked up again before a new ID is assigned.
                if ( _hashTagNames.TryGetValue( tagName, out tag ) )
                    return tag;

                ushort newTagID;

                // When full, both arrays are doubled and copied together, e.g. 1024 slots become
                // 2048, so each tag keeps the same index in both.
                if ( _tagCount >= _tagNameBytes.Length )
                {
                    var tmpBytes   = new byte[_tagNameBytes.Length * 2][];
                    var tmpStrings = new string[_tagNameBytes.Length * 2];

                    for ( int n = 0; n < _tagNameBytes.Length; n++ )
                    {
                        tmpBytes[n]   = _tagNameBytes[n];
                        tmpStrings[n] = _tagNameStrings[n];
                    }

                    _tagNameBytes   = tmpBytes;
                    _tagNameStrings = tmpStrings;
                }

                _tagNameStrings[_tagCount] = tagName;
                _tagNameBytes[_tagCount]   = Encoding.UTF8.GetBytes( tagName );

                // The ID equals the slot just filled: with 5 tags registered, the new name gets ID
                // 5 and the count becomes 6.
                newTagID                   = (ushort)_tagCount;
                _tagCount++;

                _hashTagNames[tagName] = (XMLTag)newTagID;

                return (XMLTag)newTagID;
            }
            finally
            {
                Monitor.Exit( _hashTagNames );
            }
        }

        [NotNull]
        public static byte[] GetTagNameBytes( XMLTag tag )
        {
            // The tag's numeric value indexes the array directly, matching the slot filled when
            // the name was registered.
            return _tagNameBytes[(ushort)tag];
        }

        [NotNull]
        public static string GetTagName( XMLTag tag )
        {
            return _tagNameStrings[(ushort)tag];
        }
    }
}
