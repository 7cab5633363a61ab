using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace GarroNia
{
	/// <summary>
	/// Process-wide registry that gives each distinct tag name a sequential number and keeps its
	/// UTF-8 bytes; numbers are never reused or removed.
	/// </summary>
	public static class XMLTagStrings
	{
		static byte[][] _tagNameBytes = new byte[1024][]; // storage of accessible string bytes
		static string[] _tagNameStrings = new string[1024]; // someplace to store the actual string Names

		private const int MONITOR_TIMEOUT = 60000;

		static readonly Dictionary<string, XMLTag> _hashTagNames = new Dictionary<string, XMLTag>();

		static int _tagCount;

		static private XMLTag GetTag( byte[] tagBytes )
		{
			return XMLTagStrings.GetTag( tagBytes, tagBytes.Length );
		}

		static public XMLTag GetTag( byte[] tagBytes, int tagBytesLen )
		{
			// The lookup key is the decoded string, so two byte sequences that decode to the same
			// text share one tag.
			string key = Encoding.UTF8.GetString( tagBytes, 0, tagBytesLen );

			// early exit if we've already added this
			XMLTag retTag;
			// The dictionary is read under the same lock as the additions.
			bool found;
			lock ( _hashTagNames ) found = _hashTagNames.TryGetValue( key, out retTag );
			if ( !found ) {

				return AddUnknownTag( key );
			}
			return retTag;
		} // end GetTag
		static public XMLTag GetTag( string name )
		{
			return GetTag( Encoding.UTF8.GetBytes( name ) );
		}

		/// <summary>
		/// For tags we haven't come across before, add them here.
		/// </summary>
		static XMLTag AddUnknownTag( string tagName )
		{
			Monitor.TryEnter( _hashTagNames, MONITOR_TIMEOUT );

			try {
				// Looked up again under the lock, so two threads adding the same name get one tag.
				XMLTag known;
				if ( _hashTagNames.TryGetValue( tagName, out known ) )
					return known;
				// The capacity doubles when full, starting at 1024, and existing entries keep
				// their indexes so earlier tag numbers stay valid.
				if ( _tagCount >= _tagNameBytes.Length ) {
					// time to resize
					var newBytes = new byte[_tagNameBytes.Length * 2][];
					var newStrings = new string[_tagNameBytes.Length * 2];

					// store the new strings and bytes
					for ( int i = 0; i < _tagNameBytes.Length; ++i ) {
						newBytes[i] = _tagNameBytes[i];
						newStrings[i] = _tagNameStrings[i];
					}
					_tagNameBytes = newBytes;
					_tagNameStrings = newStrings;
				} // end resize

				// add the byte[] and string
				_tagNameStrings[_tagCount] = tagName;
				_tagNameBytes[_tagCount] = Encoding.UTF8.GetBytes( tagName );

				// currentcount is the new number
				var tagNum = (ushort)_tagCount;

				++_tagCount;

				// add the entry
				_hashTagNames[tagName] = (XMLTag)tagNum;

				return (XMLTag)tagNum;

			} finally {
				Monitor.Exit( _hashTagNames );
			}
		}

		static public byte[] GetTagNameBytes( XMLTag tag )
		{
			// only for unsigned types!
			return _tagNameBytes[(ushort)tag];
		}
	} // end class XMLTagStrings
} // end namespace GarroNia
