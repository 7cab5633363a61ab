/*
 * Accepts file system items carrying at least one of a set of attributes, applied to files unless
 * another scope is given; items outside the scope pass untouched.
 */
using System;
using System.IO;

namespace Xceed.FileSystem
{
	public class AttributeFilter : Filter
	{
		private FileAttributes m_attributes;

		public FileAttributes Attributes
		{
			get { return m_attributes; }
		}

		public override bool IsItemMatching( FileSystemItem item  )
		{
			if( item == null )
				throw new ArgumentNullException( "item" );

			if( !IsItemInScope( item ) )
				return true;

			// Any shared bit suffices: with ReadOnly|Hidden, a Hidden-only item matches, while an
			// empty attribute set matches no in-scope item.
			return ( ( item.Attributes & this.Attributes ) != 0 );
		}

		public AttributeFilter( FileAttributes attributes ) : this( attributes, FilterScope.File )
		{
		}

		public AttributeFilter( FileAttributes attributes, FilterScope scope ) : base( scope )
		{
			m_attributes = attributes;
		}
	}
}
