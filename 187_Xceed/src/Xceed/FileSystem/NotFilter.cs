/*
 * Inverts a single wrapped filter, so an item matches exactly when the inner filter rejects it.
 */
using System;

namespace Xceed.FileSystem
{
	public class NotFilter : Filter
	{
		private Filter m_filter;
		public Filter Filter
		{
			get
			{
				return m_filter;
			}
		}

		public override bool IsItemMatching( FileSystemItem item  )
		{
			if( item == null )
				throw new ArgumentNullException( "item" );

			return !m_filter.IsItemMatching( item );
		}

		public NotFilter( object filter ) : base( FilterScope.All )
		{
			if( filter == null )
				throw new ArgumentNullException( "filter" );

			// An array argument must hold exactly one element; only the first filter returned is
			// kept.
			if( filter is Array && ((Array)filter).Length != 1 )
				throw new ArgumentException( "A NotFilter must be created with only one filter.", "filter" );

			Filter[] filters = GetFiltersFromParams( filter );

			m_filter = filters[ 0 ];
		}

		/// <summary>
		/// The cast routes the call to the object overload, so both constructors share its checks.
		/// </summary>
		public NotFilter( Filter filter ) : this( ( object )filter )
		{
		}
	}
}
