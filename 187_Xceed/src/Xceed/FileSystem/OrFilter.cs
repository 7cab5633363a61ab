/*
 * Combines several filters, testing an item against them through IsItemMatchingOne; construction
 * gathers them with GetFiltersFromParams and refuses fewer than two, and a null item is rejected
 * before matching.
 */
using System;
using System.Collections;

namespace Xceed.FileSystem
{
  public class OrFilter : Filter
  {
    public IEnumerable Filters
    {
      get
      {
        return m_filters;
      }
    }

    public override bool IsItemMatching( FileSystemItem item  )
    {
      if( item == null )
        throw new ArgumentNullException( "item" );

      return OrFilter.IsItemMatchingOne(item, m_filters);
    }

    private Filter[] m_filters = null;

    public OrFilter( params object[] filters ) : base( FilterScope.All )
    {
      m_filters = GetFiltersFromParams(filters);

      if (m_filters.Length < 2)
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException("filters", m_filters.Length, "An OrFilter requires at least two filters.");
    }
  }
}
