/*
 * Keeps files whose size lies in an inclusive range; the scope is fixed to files, and out-of-scope
 * items pass.
 */
using System;

namespace Xceed.FileSystem
{
	public class SizeFilter : Filter
	{
		public long MinSize
		{
			get { return m_minSize; }
		}

		public long MaxSize
		{
			get { return m_maxSize; }
		}
		
		public override bool IsItemMatching( FileSystemItem item  )
		{
			if( item == null )
				throw new ArgumentNullException( "item" );

			if( !IsItemInScope( item ) )
				return true;

			// Both ends count: with MinSize 0 and MaxSize 1024, a 1024-byte file matches and a
			// 1025-byte file does not.
			return ( this.MinSize <= ( ( AbstractFile )item ).Size ) && ( ( ( AbstractFile )item ).Size <= this.MaxSize );
		}

		private long	m_minSize = 0;
		private long	m_maxSize = 0;

		public SizeFilter( long minSize, long maxSize ) : base( FilterScope.File )
		{
			m_minSize = minSize;
			m_maxSize = maxSize;
		}
	}
}
