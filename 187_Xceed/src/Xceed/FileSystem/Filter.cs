/*
 * Base for item filters: each filter answers IsItemMatching for one FileSystemItem and carries a
 * FilterScope saying which kinds of items it applies to. GetFiltersFromParams turns loosely typed
 * arguments into a Filter[], which IsItemMatchingOne and IsItemMatchingAll then evaluate. Derived
 * filters can use IsItemInScope to test an item against Scope.
 */
using System;
using System.Collections;
using System.IO;

using Xceed.Utils.Exceptions;

namespace Xceed.FileSystem
{
  public abstract class Filter
  {
    /// <summary>
    /// Defaults to files only. File and Folder are tested as separate flag bits.
    /// </summary>
    private FilterScope m_scope = FilterScope.File;

    protected Filter()
    {
    }

    protected Filter( FilterScope scope )
    {
      m_scope = scope;
    }

    public static Filter[] GetFiltersFromParams( params object[] filters )
    {
      if( filters == null || filters.Length == 0 )
      {
        return new Filter[0];
      }
      else if( filters.GetType() == typeof( Filter[] ) )
      {
        // An argument that already is a Filter[] is returned as that same array, not a copy.
        return ( Filter[] )filters;
      }

      ArrayList retval = new ArrayList();

      // For example, ("*.txt", new object[] { " ", FileAttributes.Hidden }) yields a NameFilter
      // and an AttributeFilter, and the blank string is dropped. A null element matches no branch
      // and raises ArgumentException.
      foreach( object filter in filters )
      {
        if( filter is Array )
        {
          Array currentArray = ( Array )filter;

          if( currentArray.GetType() == typeof( Filter[] ) )
          {
            retval.AddRange( ( Filter[] )currentArray );
          }
          else
          {
            foreach( object arrayElement in currentArray )
            {
              // Each element of a non-Filter array is passed back in on its own, so nested arrays
              // of any depth are flattened.
              retval.AddRange( GetFiltersFromParams( arrayElement ) );
            }
          }
        }
        else if( filter is String )
        {
          string wildcard = ( ( string )filter ).Trim();

          if( wildcard.Length != 0 )
            retval.Add( new NameFilter( wildcard ) );
        }
        else if( filter is FileAttributes )
        {
          retval.Add( new AttributeFilter( ( System.IO.FileAttributes )filter ) );
        }
        else if( filter is Filter )
        {
          retval.Add( filter );
        }
        else
        {
          throw new ArgumentException( "The filter parameter array contains an unrecognized type.", "filters" );
        }
      }

      return ( Filter[] )( retval.ToArray( typeof( Filter ) ) );
    }

    public static bool IsItemMatchingOne( FileSystemItem item, Filter[] filters )
    {
      if( item == null )
      {
        throw new ArgumentNullException( "item" );
      }

      if( filters == null )
      {
        throw new ArgumentNullException( "filters" );
      }

      // An empty filter array matches nothing here, while IsItemMatchingAll returns true for it.
      foreach( Filter filter in filters )
      {
        if( filter.IsItemMatching( item ) )
          return true;
      }

      return false;
    }

    public static bool IsItemMatchingAll( FileSystemItem item, Filter[] filters )
    {
      if( item == null )
      {
        throw new ArgumentNullException( "item" );
      }

      if( filters == null )
      {
        throw new ArgumentNullException( "filters" );
      }

      foreach( Filter filter in filters )
      {
        if( !filter.IsItemMatching( item ) )
          return false;
      }

      return true;
    }

    public abstract bool IsItemMatching( FileSystemItem item );

    public virtual FilterScope Scope
    {
      get
      {
        return m_scope;
      }
      set
      {
        m_scope = value;
      }
    }

    protected bool IsItemInScope( FileSystemItem item )
    {
      if( item == null )
      {
        throw new ArgumentNullException( "item" );
      }

      // Files are checked before folders. An item that is neither is out of scope whatever Scope
      // holds.
      if( item is AbstractFile )
      {
        return ( Scope & FilterScope.File ) == FilterScope.File;
      }

      if( item is AbstractFolder )
      {
        return ( Scope & FilterScope.Folder ) == FilterScope.Folder;
      }

      return false;
    }
  }
}
