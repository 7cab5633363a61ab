using System;
using System.Linq;
using Sketch.Data.Res.Extras;

namespace Sketch.Busi.Data
{
	/// <summary>
	/// This class represents multilanguage strings used in the content of the standard library.
	/// Languages and their strings are packed into one string by escaping '|' with '||' and appending '|' 
	/// to the end of old string followed by the language code terminated by ',' and the string in that language. 
	/// </summary>
	public class SktMultiLangString : IEquatable<SktMultiLangString>
	{
		/// <summary>
		/// Packed layout example: "Door|de-DE,Tür|fr-FR,Porte". The English text comes first with
		/// no code; each other language follows as "|code,text". A literal '|' in any text is
		/// stored as "||".
		/// </summary>
		const char SEPARATOR = '|';
		const string SINGLE_SEPARATOR = "|";
		const string DOUBLE_SEPARATOR = "||";
		string _data;

		public SktMultiLangString()
		{
			_data = "";
		}

		public SktMultiLangString( SktMultiLangString mls )
		{
			_data = mls._data;
		}

		public SktMultiLangString( string str )
		{
			_data = str;
		}

		public string GetString( string cultureName )
		{
			return GetString( _data, cultureName );
		}

		public void RemoveString( string cultureName )
		{
			RemoveString( ref _data, cultureName );
		}

		public void SetString( string cultureName, string text )
		{
			SetString( ref _data, cultureName, text );
		}

		public override string ToString()
		{
			return _data;
		}

		public override bool Equals( object obj )
		{
			try
			{
				if( obj == null )
					return false;
				// A non-SktMultiLangString argument throws on the cast and is caught, giving
				// false.
				return ( (SktMultiLangString)obj )._data == _data;
			}
			catch
			{
				return false;
			}
		}

		// Helper method to support IEquatable
		public bool Equals( SktMultiLangString peer )
		{
			if( peer == (SktMultiLangString)null )
				return false;
			return peer._data == _data;
		}

		public override int GetHashCode()
		{
			// If you think equality based on reference, do not override GetHashCode method.
			return base.GetHashCode();
		}

		public static string GetString( string multLangStr, string cultureName )
		{
			if( multLangStr.Length == 0 )
				return "";

			// find the default language text
			bool containsDoubleSep;
			int markerPos = FindNextSeparator( multLangStr, 0, out containsDoubleSep );
			// Null, empty or "en-US" culture names select the leading untagged text.
			if( IsEnglish( cultureName ) )
			{
				if( markerPos < 0 )
				{
					if( containsDoubleSep )
						return multLangStr.Replace( DOUBLE_SEPARATOR, SINGLE_SEPARATOR );
					return multLangStr;
				}
				else
				{
					var result = multLangStr.Substring( 0, markerPos );
					if( containsDoubleSep )
						return result.Replace( DOUBLE_SEPARATOR, SINGLE_SEPARATOR );
					return result;
				}
			}
			else
			{
				// A string with no separator has only English text, so it is returned for any
				// culture.
				if( markerPos < 0 )
					return multLangStr;
				int separatorPos = 0;
				while( separatorPos >= 0 )
				{
					separatorPos = FindNextSeparator( multLangStr, markerPos + 1, out containsDoubleSep );
					// The comma is looked for only before the next separator, so a comma inside
					// the text of a later entry cannot be taken as this entry's code end.
					int commaPos = separatorPos < 0 ? multLangStr.IndexOf( ',', markerPos + 1 ) : multLangStr.IndexOf( ',', markerPos + 1, separatorPos - markerPos - 1 );
					if( commaPos < 0 )
						throw new Exception( "Langauge string is incorrectly formed." );

					// check if the language matches
					if( string.Compare( multLangStr.Substring( markerPos + 1, commaPos - markerPos - 1 ), cultureName, StringComparison.OrdinalIgnoreCase ) == 0 )
					{
						// return the string without doing any conversion, because it is not default language
						var result = separatorPos < 0 ? multLangStr.Substring( commaPos + 1 ) : multLangStr.Substring( commaPos + 1, separatorPos - commaPos - 1 );
						if( containsDoubleSep )
							result = result.Replace( DOUBLE_SEPARATOR, SINGLE_SEPARATOR );
						return result;
					}
					// current separator was not the right one, next step: search for next separator
					markerPos = separatorPos;
				}
				// An unmatched culture gives an empty string and does not fall back to English.
				return "";
			}
		}

		/// <summary>
		/// Sets the text in specified language. This method should be used if you want to be sure that
		/// this language code is not used already somewhere within the string.
		/// Otherwise several translations may apply for one language code, thus generating malformed string.
		/// </summary>
		/// <param name="multLangStr">input string</param>
		/// <param name="cultureName">language of the text</param>
		/// <param name="text">text in that language to be added instead</param>
		public static void SetString( ref string multLangStr, string cultureName, string text )
		{
			// Escaping must happen before packing so a '|' in the text is not read as an entry
			// start.
			text = text.Replace( SINGLE_SEPARATOR, DOUBLE_SEPARATOR );
			// remove the language first
			RemoveString( ref multLangStr, cultureName );
			// append language string
			if( IsEnglish( cultureName ) )
			{
				// RemoveString sets the string to null when it held only English text, so this
				// covers that case.
				if( multLangStr == null )
					multLangStr = text;
				else
					multLangStr = text + multLangStr;
			}
			else
				multLangStr = multLangStr + SINGLE_SEPARATOR + cultureName + "," + text;
		}

		/// <summary>
		/// Removes language with <paramref name="cultureName"/> and all its text from the input string
		/// </summary>
		/// <param name="multLangStr">input string</param>
		/// <param name="cultureName">language to be removed</param>
		public static void RemoveString( ref string multLangStr, string cultureName )
		{
			bool containsDoubleSep;
			int markerPos = FindNextSeparator( multLangStr, 0, out containsDoubleSep );
			if( IsEnglish( cultureName ) )
			{
				// check the first part of string
				multLangStr = markerPos < 0 ? null : multLangStr.Substring( markerPos );
			}
			else
			{
				// search for the position of language marker
				// first moves to the marker position, then finds the commaPos 
				// and checks if it is the wanted language code, then checks the separatorPos 
				if( markerPos < 0 )
					return; // language not found, nothing to remove
				int separatorPos = 0;
				while( separatorPos >= 0 )
				{
					separatorPos = FindNextSeparator( multLangStr, markerPos + 1, out containsDoubleSep );
					int commaPos = separatorPos < 0 ? multLangStr.IndexOf( ',', markerPos + 1 ) : multLangStr.IndexOf( ',', markerPos + 1, separatorPos - markerPos - 1 );
					if( commaPos < 0 )
						throw new Exception( "Langauge string is incorrectly formed" );

					// check if the language matches
					if( string.Compare( multLangStr.Substring( markerPos + 1, commaPos - markerPos - 1 ), cultureName, StringComparison.OrdinalIgnoreCase ) == 0 )
					{
						// A separator never sits at position 0 of a non-English search, so > 0
						// means another entry follows and is kept.
						if( separatorPos > 0 )
							multLangStr = multLangStr.Substring( 0, markerPos ) + multLangStr.Substring( separatorPos );
						else
							multLangStr = multLangStr.Substring( 0, markerPos );
						return;
					}
					// current separator was not the right one, next step: search for next separator
					markerPos = separatorPos;
				}
			}
		}

		static bool IsEnglish( string cultureName )
		{
			return string.IsNullOrEmpty( cultureName ) ||
				   string.Compare( cultureName, "en-US", StringComparison.OrdinalIgnoreCase ) == 0;
		}

		/// <summary>
		/// Searching for the language separator '|', by escaping '||'
		/// </summary>
		/// <param name="multLangStr">input string</param>
		/// <param name="pos">start at position</param>
		/// <returns>position of the found separator, -1 if not found</returns>
		static int FindNextSeparator( string multLangStr, int pos, out bool containsDoubleSep )
		{
			containsDoubleSep = false;
			int strLen = multLangStr.Length;
			while( pos < strLen )
			{
				// Sets containsDoubleSep if any "||" was passed over, so callers unescape only
				// when needed.
				if( multLangStr[pos] == SEPARATOR && pos + 1 < strLen )
				{
					if( multLangStr[pos + 1] == SEPARATOR )
					{
						// '||' found, skip following '|' and return the first marker
						pos++;
						containsDoubleSep = true;
					}
					else
					{
						return pos;
					}
				}
				pos++;
			}
			return -1;
		}

		public static bool operator ==( SktMultiLangString mlStr1, SktMultiLangString mlStr2 )
		{
			//handles null on the right
			if( object.Equals( mlStr1, null ) || object.Equals( mlStr2, null ) )
				return ( object.Equals( mlStr1, null ) && object.Equals( mlStr2, null ) );
			return mlStr1._data == mlStr2._data;
		}

		public static bool operator !=( SktMultiLangString mlStr1, SktMultiLangString mlStr2 )
		{
			return !( mlStr1 == mlStr2 );
		}
	}
}
