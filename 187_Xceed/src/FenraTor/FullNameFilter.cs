/*
 * Accepts file system items whose full path equals one absolute path. The match ignores case
 * unless the path was given with a leading '>'. Items outside the filter's scope always match.
 */
using System.IO;

using Xceed.FileSystem;

namespace FenraTor
{
  internal class FullNameFilter : Filter
  {
    public FullNameFilter( string fullName )
      : this( fullName, FilterScope.File )
    {
    }

    public FullNameFilter( string fullName, FilterScope scope )
      : base( scope )
    {
      if( fullName == null )
        throw new System.ArgumentNullException( "fullName" );

      // The path is trimmed before the '>' check, so leading whitespace before the prefix is
      // allowed.
      fullName = fullName.Trim();

      if( fullName.Length == 0 )
        throw new System.ArgumentException( "The full name is an empty string, or contains only whitespace.", "fullName" );

      // This prefix is used to set case-sensitivity.
      if( fullName.StartsWith( ">" ) )
      {
        m_caseSensitive = true;
        fullName = fullName.Remove( 0, 1 );
      }

      // Any path that GetFullPath would change is rejected, such as a relative one or "C:\a\..\b";
      // a bare ">" leaves an empty string, which GetFullPath itself rejects.
      if( System.IO.Path.GetFullPath( fullName ) != fullName )
        throw new System.ArgumentException( "The full name cannot be a relative path.", "fullName" );

      m_fullName = fullName;
    }

    public string FullName
    {
      get
      {
        return m_fullName;
      }
    }

    public bool CaseSensitive
    {
      get
      {
        return m_caseSensitive;
      }
    }


    // Method override

    public override bool IsItemMatching( FileSystemItem item )
    {
      if( item == null )
        throw new System.ArgumentNullException( "item" );

      // Out-of-scope items pass, so this filter never excludes them.
      if( !this.IsItemInScope( item ) )
        return true;

      // Example: the item "c:\data\a.txt" matches the filter path "C:\Data\A.txt" unless the
      // filter was built with '>'.
      if( string.Compare( item.FullName, FullName, !CaseSensitive ) == 0 )
        return true;

      return false;
    }


    // Private members

    private string m_fullName;
    private bool m_caseSensitive = false;
  }
}
