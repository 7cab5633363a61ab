/*
 * Matches item names against one or more wildcard masks: the constructor parses one string into
 * alternatives, and an in-scope item passes when any alternative matches through
 * FileMatching.MatchName.
 */
using System;
using System.IO;

using Xceed.Utils.Files;

namespace Xceed.FileSystem
{
	public class NameFilter : Filter
	{
		private string[] m_masks = null;
		public System.Collections.IEnumerable Masks
		{
			get { return m_masks; }
		}

		private bool m_caseSensitive = false;
		public bool CaseSensitive
		{
			get { return m_caseSensitive; }
		}

		public override bool IsItemMatching( FileSystemItem item  )
		{
			if( item == null )
				throw new ArgumentNullException( "item" );

			if( !IsItemInScope( item ) )
				return true;

			foreach( string mask in Masks )
			{
				if( FileMatching.MatchName( item.Name, mask, this.CaseSensitive ) )
					return true;
			}

			return false;
		}

		#region Constructors
		public NameFilter( string mask ) : this( mask, FilterScope.File )
		{
		}

		public NameFilter( string mask, FilterScope scope ) : base( scope )
		{
			if( mask == null )
				throw new ArgumentNullException( "mask" );

			mask = mask.Trim();

			if( mask.Length == 0 )
				throw new ArgumentException( "The mask is an empty string, or contains only whitespace.", "mask" );

			if( mask.IndexOf( Path.DirectorySeparatorChar ) != -1 )
				throw new ArgumentException( "The mask contains a path.", "mask" );

			// A leading '>' makes every alternative case-sensitive and is stripped, so
			// ">*.TXT|*.LOG" yields the masks "*.TXT" and "*.LOG", compared exactly.
			if( mask.StartsWith( ">" ) )
			{
				m_caseSensitive = true;

				mask = mask.Remove( 0, 1 );
			}

			// Only the whole string was trimmed, so spaces around a '|' stay part of the
			// neighbouring masks.
			m_masks = mask.Split( '|' );
		}
		#endregion
	}
}
