/*
 * Holds an ordered list of Tag objects and converts it to and from a text form in which tags are
 * separated by '^', a tag's fields by '|' and pick-list choices by ','. A backslash makes the next
 * character plain data, so separators inside values or choices survive; EncodeTagSpecial adds
 * these escapes and DecodeTagSpecial removes them. Parsing runs FromString, which splits tags with
 * FindNextTagSeperator, then DeserializeTag, which splits fields with GetTagPieces. Equality
 * compares the collections' ToString text. Add replaces a tag with the same name, while
 * FromString, Insert and the indexer do not check names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Jalterel.Core.Collections;

namespace Jalterel.Core.Pricelist
{
	public class TagCollection : IEquatable<TagCollection>, IList<Tag>
	{
		public const char TAG_SEPARATOR = '^';
		public const char TAG_FIELD_SEPARATOR = '|';
		public const char CHOICE_FIELD_SEPARATOR = ',';

		public const char ENCODING_SYMBOL = '\\';

		/// <summary>
		/// Insertion order here is also the order of ToString output and of CompareTo.
		/// </summary>
		readonly List<Tag> _tags = new List<Tag>();

		#region Constructors

		public TagCollection()
		{
		}

		/// <summary>
		/// Parses at once, so a malformed tag in source throws FormatException from DeserializeTag.
		/// </summary>
		public TagCollection( string source )
		{
			FromString( source );
		}

		/// <summary>
		/// Goes through Add, so a repeated name keeps only its last tag, moved to the end; e.g. A,
		/// B, A gives B, A.
		/// </summary>
		public TagCollection( IEnumerable<Tag> tc )
		{
			foreach (var t in tc)
				Add( t );
		}

		/// <summary>
		/// Same as the constructor above: duplicate names collapse to the last one, placed at the
		/// end.
		/// </summary>
		public TagCollection( TagCollection tc )
		{
			foreach (var t in tc)
				Add( t );
		}

		#endregion

		public Jalterel.Core.Collections.IReadOnlyList<Tag> ToReadOnlyList()
		{
			return new ReadOnlyList<Tag>( _tags );
		}

		#region FromString and ToString

		/// <summary>
		/// Clears existing tags first, so parsing replaces rather than merges; a null or empty
		/// source leaves the collection empty. Parsed tags are appended directly, without Add's
		/// removal of same-named tags.
		/// </summary>
		public void FromString( string source )
		{
			_tags.Clear();
			if (string.IsNullOrEmpty( source ))
				return;

			int curPos = 0;
			while (curPos < source.Length)
			{
				int seperatorPos = FindNextTagSeperator( curPos, source );
				// With no further separator the rest of the string is the last tag. E.g. "a^b"
				// yields a, then b; a trailing '^' as in "a^" ends the loop with no empty tag.
				if (seperatorPos > 0)
				{
					var t = DeserializeTag( source.Substring( curPos, seperatorPos - curPos ) );
					_tags.Add( t );
					curPos = seperatorPos + 1;
				}
				else
				{
					var t = DeserializeTag( source.Substring( curPos, (source.Length - curPos) ) );
					_tags.Add( t );
					break;
				}
			}
		}

		/// <summary>
		/// Returns the index of the next unescaped '^' at or after curPos, or -1. E.g. in a\^b^c
		/// the escaped '^' at index 2 is passed over and 4 is returned.
		/// </summary>
		static int FindNextTagSeperator( int curPos, string source )
		{
			while (curPos < source.Length)
			{
				char c = source[curPos];
				if (c == ENCODING_SYMBOL)
					curPos++;										// if the encoding symbol, then skip the char that follows it too
				else if (c == TAG_SEPARATOR)
					return curPos;

				curPos++;
			}

			return -1;
		}

		/// <summary>
		/// Splits into at most three fields: name, numeric type and the rest, which for a pick list
		/// holds the choices and then the value, and otherwise is the value itself. E.g. Size|x|10
		/// has a non-numeric type, so it becomes a Text tag with value 10.
		/// </summary>
		public static Tag DeserializeTag( string source )
		{
			Tag t = new Tag();

			List<string> pieces = GetTagPieces( source, TAG_FIELD_SEPARATOR, 3 );
			// Fewer than two unescaped '|' leave fewer than three pieces; e.g. Size|10 throws
			// here.
			if (pieces.Count < 3)
				throw new FormatException( "Not enough pieces" );

			int index = 0;

			t.Name = pieces[index++];
			if (t.Name.Length == 0)
				throw new FormatException( "No tag name found." );

			// A non-integer type falls back to Text; an integer is cast to the enum as is.
			if (int.TryParse( pieces[index++], out int num ))
				t.Type = (TagTypeEnum)num;
			else
				t.Type = TagTypeEnum.Text;

			if (t.Type == TagTypeEnum.PickList)
			{
				// The third field is split again into the choice list and the value. With no
				// unescaped '|' in it only one piece exists, and the count check below throws.
				pieces = GetTagPieces( pieces[index], TAG_FIELD_SEPARATOR, 2 );
				index = 0;
				t.Choices = GetTagChoices( pieces[index++] );
			}
			else
				t.Choices = new List<string>();

			if (pieces.Count <= index)
				throw new FormatException( "Not enough pieces" );

			// Only the value is decoded here; the name keeps any escape pairs that GetTagPieces
			// left in it.
			t.TagStringValue = DecodeTagSpecial( pieces[index] );

			return t;
		}

		/// <summary>
		/// Splits on unescaped delimiters and keeps escape pairs in the pieces for later decoding.
		/// After maxNum - 1 splits further delimiters stay as text, so a,b,c with maxNum 2 gives a
		/// and b,c; a negative maxNum splits at every delimiter. A trailing lone escape symbol is
		/// dropped, and an empty source yields one empty piece.
		/// </summary>
		static List<string> GetTagPieces( string source, char delimiter, int maxNum )
		{
			List<string> pieces = new List<string>();

			int curPos = 0;
			StringBuilder sb = new StringBuilder();
			int len = source.Length;
			while (curPos < len)
			{
				char c = source[curPos];
				if ((c == delimiter) && ((maxNum < 0) || (pieces.Count < (maxNum - 1))))
				{
					pieces.Add( sb.ToString() );
					sb = new StringBuilder();
				}
				else if (c == ENCODING_SYMBOL)
				{
					if ((curPos + 1) < len)
					{
						curPos++;
						char c2 = source[curPos];
						sb.Append( c );
						sb.Append( c2 );
					}
				}
				else
					sb.Append( c );

				curPos++;
			}

			pieces.Add( sb.ToString() );

			return pieces;
		}

		/// <summary>
		/// Splits at every unescaped comma and decodes each choice; e.g. red,a\,b gives red and
		/// a,b.
		/// </summary>
		public static List<string> GetTagChoices( string source )
		{
			var rawChoices = GetTagPieces( source, CHOICE_FIELD_SEPARATOR, -1 );
			var choices = new List<string>();
			foreach (var choice in rawChoices)
				choices.Add( DecodeTagSpecial( choice ) );

			return choices;
		}

		/// <summary>
		/// Drops each escape symbol and keeps the character after it, so a doubled backslash
		/// becomes one. Decoding only removes characters, so an unchanged length means there was
		/// nothing to decode.
		/// </summary>
		static string DecodeTagSpecial( string str )
		{
			int len = str.Length;
			StringBuilder result = new StringBuilder( len * 2 );

			for (int j = 0; j < len; j++)
			{
				char c = str[j];
				if (c == ENCODING_SYMBOL)
				{
					j++;
					c = str[j];
				}

				result.Append( c );
			}

			// if string is still the same string after decoding then just return the original
			if (result.Length != len)
				return result.ToString();

			return str;
		}

		/// <summary>
		/// Inverse of DecodeTagSpecial: prefixes each backslash, comma, '|' and '^' with a
		/// backslash, so a|b becomes a\|b. Encoding only adds characters, so an unchanged length
		/// means nothing needed escaping.
		/// </summary>
		public static string EncodeTagSpecial( string str )
		{
			int len = str.Length;
			StringBuilder result = new StringBuilder( len * 2 );
			for (int j = 0; j < len; j++)
			{
				char c = str[j];
				if (c == ENCODING_SYMBOL || c == CHOICE_FIELD_SEPARATOR || c == TAG_FIELD_SEPARATOR || c == TAG_SEPARATOR)
					result.Append( ENCODING_SYMBOL );

				result.Append( c );
			}

			// if string is still the same string after encoding then just return the original
			if (result.Length != len)
				return result.ToString();

			return str;
		}

		public static string SerializeTag( Tag tag )
		{
			return tag.ToString();
		}

		/// <summary>
		/// Joins each tag's own text with '^' in list order; a single tag's text is returned as is.
		/// </summary>
		public override string ToString()
		{
			if (_tags.Count == 0)
				return "";

			if (_tags.Count == 1)
				return _tags[0].ToString();

			StringBuilder itemPriceBuilder = new StringBuilder( _tags.Count * 100 );
			foreach (var t in _tags)
			{
				if (itemPriceBuilder.Length > 0)
					itemPriceBuilder.Append( TAG_SEPARATOR );

				itemPriceBuilder.Append( t );
			}

			return itemPriceBuilder.ToString();
		}

		/// <summary>
		/// Equal only when the joined texts match, so the same tags in another order are not equal.
		/// </summary>
		public override bool Equals( object obj )
		{
			TagCollection tc = obj as TagCollection;

			if (tc == null)
				return false;

			return ToString().Equals( tc.ToString() );
		}

		/// <summary>
		/// True when any tag name contains SKDD anywhere in it, a case-sensitive substring test.
		/// </summary>
		public bool ContainsSketchTags()
		{
			foreach (var t in _tags)
			{
				if( t.Name.Contains( "SKDD" ) )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Only the exact names SKIT, SKIM or SKIMOD count here, not substrings.
		/// </summary>
		public bool ContainsInSightItemTags()
		{
			foreach (var t in _tags)
			{
				string name = t.Name;
				if (name == "SKIT" || name == "SKIM" || name == "SKIMOD")
					return true;
			}

			return false;
		}

		public bool Equals( TagCollection tagCollection )
		{
			if( tagCollection == null )
				return false;

			return ToString().Equals( tagCollection.ToString() );
		}
		
		/// <summary>
		/// XOR of each tag's text hash, which does not depend on order, so collections differing
		/// only in tag order share a hash.
		/// </summary>
		public override int GetHashCode()
		{
			int hashCode = 0;
			
			foreach( Tag tag in _tags )
				hashCode ^= tag.ToString().GetHashCode();
			
			return hashCode;
		}
		
		#endregion

		#region Get Tags
		/// <summary>
		/// Exact, case-sensitive match returning the first tag with that name; when parsing has
		/// left duplicates, later ones are not found.
		/// </summary>
		public bool GetTagByName( string nameToFind, out Tag tag )
		{
			int numTags = _tags.Count;
			for (int index = 0; index < numTags; index++)
			{
				if (_tags[index].Name == nameToFind)
				{
					tag = _tags[index];
					return true;
				}
			}

			tag = null;
			return false;
		}

		public Tag GetTagByName( string nameToFind )
		{
			int numTags = _tags.Count;
			for( int index = 0; index < numTags; index++ )
			{
				if (_tags[index].Name == nameToFind)
					return _tags[index];
			}

			return null;
		}

		/// <summary>
		/// Compares names ignoring case under the current culture, so a match can depend on the
		/// thread's culture.
		/// </summary>
		public bool GetTagByNameIgnoreCase( string nameToFind, out Tag tag )
		{
			int numTags = _tags.Count;
			for( int index = 0; index < numTags; index++ )
			{
				if( string.Compare( _tags[index].Name, nameToFind, StringComparison.CurrentCultureIgnoreCase ) == 0 )
				{
					tag = _tags[index];
					return true;
				}
			}

			tag = null;
			return false;
		}

		#endregion

		#region Tag handling

		/// <summary>
		/// An existing tag with the same name takes the incoming value only when both types agree,
		/// and is otherwise left unchanged. Existing Tag objects are updated in place, and unknown
		/// incoming tags are appended as the same objects, not copies.
		/// </summary>
		public void MergeCollection( TagCollection tc )
		{
			foreach (var t in tc)
			{
				if (GetTagByName( t.Name, out Tag existingTag ))
				{
					if (existingTag.Type == t.Type)
						existingTag.TagStringValue = t.TagStringValue;
				}
				else
					_tags.Add( t );
			}
		}

		#endregion

		#region Container Methods

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public IEnumerator<Tag> GetEnumerator()
		{
			return _tags.GetEnumerator();
		}

		public int NumTags
		{
			get { return _tags.Count; }
		}

		/// <summary>
		/// Removes only the first tag with that name; any later duplicates remain.
		/// </summary>
		public bool RemoveTag( string tagName )
		{
			for (int i = 0; i < _tags.Count; i++)
				if (_tags[i].Name == tagName)
				{
					_tags.RemoveAt( i );
					return true;
				}

			return false;
		}

		/// <summary>
		/// Both the name and the string value must match exactly.
		/// </summary>
		public bool RemoveTag( string tagName, string tagValue )
		{
			for (int i = 0; i < _tags.Count; i++)
			{
				Tag t = _tags[i];
				if ((t.Name == tagName) && (t.TagStringValue == tagValue))
				{
					_tags.RemoveAt( i );
					return true;
				}
			}

			return false;
		}

		public void RemoveAll()
		{
			_tags.Clear();
		}

		public bool ContainsTag( string name )
		{
			return (GetTagByName( name, out Tag tag ));
		}

		#endregion

		#region ICollection<Tag> Members

		/// <summary>
		/// Removing the same-named tag first keeps names unique for tags added this way; the new
		/// tag goes to the end, not to the old position. E.g. A, B then Add(A) gives B, A.
		/// </summary>
		public void Add( Tag t )
		{
			RemoveTag( t.Name );
			_tags.Add( t );
		}

		public void Clear()
		{
			_tags.Clear();
		}

		/// <summary>
		/// Uses List.Contains, so a match depends on Tag's own equality, not on the name.
		/// </summary>
		public bool Contains( Tag item )
		{
			return _tags.Contains( item );
		}

		public void CopyTo( Tag[] array, int arrayIndex )
		{
			_tags.CopyTo( array, arrayIndex );
		}

		public bool Remove( Tag item )
		{
			return _tags.Remove( item );
		}

		public int Count
		{
			get { return _tags.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		#endregion

		#region IComparable<TagCollection> Members

		/// <summary>
		/// Orders by tag count first, so a collection with fewer tags sorts earlier, then by the
		/// first pair of tags in list order that Tag.CompareTo finds different. tc must not be
		/// null.
		/// </summary>
		public int CompareTo( TagCollection tc )
		{
			int result = NumTags - tc.NumTags;
			if( result != 0 )
				return result;

			var myEnumerator = _tags.GetEnumerator();
			var theirEnumerator = tc.GetEnumerator();
			while (myEnumerator.MoveNext())
			{
				// Equal counts were checked above, so the other enumerator always has an element
				// here.
				theirEnumerator.MoveNext();
				result = myEnumerator.Current.CompareTo( theirEnumerator.Current );
				if (result != 0)
					return result;
			}

			return 0;
		}

		#endregion

		#region IList<Tag> Members

		public int IndexOf( Tag item )
		{
			return _tags.IndexOf( item );
		}

		public void Insert( int index, Tag item )
		{
			_tags.Insert( index, item );
		}

		public void RemoveAt( int index )
		{
			_tags.RemoveAt( index );
		}

		public Tag this[int index]
		{
			get
			{
				return _tags[index];
			}
			set
			{
				_tags[index] = value;
			}
		}

		#endregion	
	}
}
