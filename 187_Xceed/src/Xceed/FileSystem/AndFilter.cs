/*
 * Combines several filters so that an item is tested against all of them; construction gathers
 * them through GetFiltersFromParams and rejects fewer than two, and matching defers to
 * IsItemMatchingAll with the stored array.
 */
using System.Collections;

namespace Xceed.FileSystem
{
  public class AndFilter : Filter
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
      return IsItemMatchingAll(item, m_filters);
    }

    private Filter[] m_filters = null;

    public AndFilter( params object[] filters ) : base( FilterScope.All )
    {
      m_filters = GetFiltersFromParams(filters);

      if (m_filters.Length < 2)
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException("filters", m_filters.Length, "An AndFilter requires at least two filters.");
    }
  }
}
