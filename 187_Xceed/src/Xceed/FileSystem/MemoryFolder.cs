/*
 * Provides an in-memory folder tree split into a public wrapper and internal handler nodes.
 * MemoryFolder is a thin AbstractFolder that forwards each property and operation to one
 * MemoryFolderHandler. It takes a reference on that handler with AddRef in each constructor and
 * releases it in the finalizer. Each folder handler keeps hash tables of child file and folder
 * handlers and creates missing ones on lookup, while MemoryRootHandler nodes are the drives,
 * registered by name in a static, locked table. A path such as "Temp:\docs" is resolved by
 * splitting off the drive name, getting or creating that root, then walking or creating one
 * handler per path segment; when a root's base Release reports true, the root flushes its subtree
 * and unregisters itself.
 */
using System;
using System.IO;
using System.Collections;

using Xceed.Utils;
using Xceed.Utils.Exceptions;
using Xceed.FileSystem;

namespace Xceed.FileSystem
{
  public class MemoryFolder
    : AbstractFolder
  {
    /// <summary>
    /// Creates a new private drive: the MemoryRootHandler constructor names it "RAM" followed by
    /// its hash code and registers it, and this folder is its root.
    /// </summary>
    public MemoryFolder()
    {
      MemoryRootHandler aHandler = new MemoryRootHandler( );
      m_handler = aHandler;

      m_isRoot = true;

      // Increase the memory handler reference count...
      m_handler.AddRef( );
    }

    public MemoryFolder( string fullName )
    {
      if( fullName == null )
        throw new System.ArgumentNullException( "fullName" );

      if( fullName.Length == 0 )
        throw new System.ArgumentException( "The memory folder name cannot be empty.", "fullName" );

      // Make sure any forward slashes are converted to backward slashes.
      fullName = fullName.Replace( System.IO.Path.AltDirectorySeparatorChar,
                                   System.IO.Path.DirectorySeparatorChar );

      // Splits at the first colon only, so "Temp:\docs\a:b" gives drive "Temp" and path
      // "\docs\a:b"; a name without a colon, or with nothing before or after it such as "Temp:",
      // is rejected below.
      string[] splittedName = fullName.Split( new char[] { ':' }, 2 );

      if( splittedName.Length != 2 || splittedName[ 0 ].Length == 0 || splittedName[ 1 ].Length == 0 )
        throw new System.ArgumentException( "The memory folder name must contain a root part and a path name.", "fullName" );

      // Gets the drive of that name or creates and registers a new one; GetFolder then returns the
      // existing handler or builds the missing nodes, so the folder need not exist yet.
      MemoryFolderHandler aRootHandler = MemoryRootHandler.GetRoot( splittedName[ 0 ] );
      m_handler = aRootHandler.GetFolder( splittedName[ 1 ] );
      m_isRoot = ( m_handler is MemoryRootHandler );

      // Increase the memory handler reference count...
      m_handler.AddRef( );
    }

    /// <summary>
    /// Same as the single-string form but with drive and path given apart; an empty path is allowed
    /// and yields the drive's root handler itself.
    /// </summary>
    public MemoryFolder( string rootName, string fullPath )
    {
      if( rootName == null )
        throw new System.ArgumentNullException( "rootName" );
      if( fullPath == null )
        throw new System.ArgumentNullException( "fullPath" );

      if( rootName.Length == 0 )
        throw new System.ArgumentException( "The virtual memory drive name cannot be empty.", "rootName" );

      // Make sure any forward slashes are converted to backward slashes.
      fullPath = fullPath.Replace( System.IO.Path.AltDirectorySeparatorChar,
                                   System.IO.Path.DirectorySeparatorChar );

      MemoryFolderHandler aRootHandler = MemoryRootHandler.GetRoot( rootName );
      m_handler = aRootHandler.GetFolder( fullPath );

      m_isRoot = ( m_handler is MemoryRootHandler );

      // Increase the memory handler reference count...
      m_handler.AddRef( );
    }

    internal MemoryFolder( MemoryFolderHandler handler )
    {
      m_handler = handler;
      m_isRoot = ( m_handler is MemoryRootHandler );

      // Increase the memory handler reference count...
      m_handler.AddRef( );
    }

    /// <summary>
    /// Gives up this wrapper's reference; for a root handler, a Release that reports true flushes
    /// the whole drive and removes its name from the registry.
    /// </summary>
    ~MemoryFolder()
    {
      if( m_handler != null )
      {
        m_handler.Release( );
        m_handler = null;
      }
    }

    #region Protected Members

    #region DoName Property (AbstractFolder Member)

    protected override string DoName
    {
      get
      {
        return m_handler.Name;
      }

      set
      {
        m_handler.Name = value;
      }
    }

    #endregion

    #region DoFullName Property (AbstractFolder Member)

    protected override string DoFullName
    {
      get
      {
        return m_handler.FullName;
      }
    }

    #endregion

    #region DoAttributes Property (AbstractFolder Member)

    protected override FileAttributes DoAttributes
    {
      get
      {
        return m_handler.Attributes;
      }

      set
      {
        m_handler.Attributes = value;
      }
    }

    #endregion

    #region DoCreationDateTime Property (AbstractFolder Member)

    protected override DateTime DoCreationDateTime
    {
      get
      {
        return m_handler.CreationDateTime;
      }

      set
      {
        m_handler.CreationDateTime = value;
      }
    }

    #endregion

    #region DoLastWriteDateTime Property (AbstractFolder Member)

    protected override DateTime DoLastWriteDateTime
    {
      get
      {
        return m_handler.LastWriteDateTime;
      }

      set
      {
        m_handler.LastWriteDateTime = value;
      }
    }

    #endregion

    #region DoLastAccessDateTime Property (AbstractFolder Member)

    protected override DateTime DoLastAccessDateTime
    {
      get
      {
        return m_handler.LastAccessDateTime;
      }

      set
      {
        m_handler.LastAccessDateTime = value;
      }
    }

    #endregion

    #region DoParentFolder Property (AbstractFolder Member)

    protected override AbstractFolder DoParentFolder
    {
      get
      {
        if( m_handler.Parent == null )
          return null;

        // A fresh wrapper is built on each call; it shares the parent handler and adds its own
        // reference to it.
        return new MemoryFolder( m_handler.Parent );
      }
    }

    #endregion

    #region DoRootFolder Property (AbstractFolder Member)

    protected override AbstractFolder DoRootFolder
    {
      get
      {
        if( m_handler.Parent == null )
          return this;

        // Walks up one parent at a time until a handler with no parent, which is the drive's root
        // handler.
        return ParentFolder.RootFolder;
      }
    }

    #endregion

    #region DoExists Property (AbstractFolder Member)

    protected override bool DoExists
    {
      get
      {
        return m_handler.Exists;
      }
    }

    #endregion

    #region DoCreate Method (AbstractFolder Member)

    protected internal override void DoCreate( FileSystemEventsSession session )
    {
      if( Exists )
        throw new ItemAlreadyExistsException( this );

      // Parents are not created implicitly: creating "Temp:\a\b" when "a" has not been created
      // fails here.
      if( ParentFolder != null && ( !ParentFolder.Exists ) )
        throw new FileSystemInternalException( "An unexpected attempt was made to create an item in a folder that does not exist.", this );

      try
      {
        // For a folder handler this only marks the node as existing.
        m_handler.Create( );
      }
      catch( Exception ex )
      {
        throw PrepareException( ex );
      }
    }

    #endregion

    #region DoDelete Method (AbstractFolder Member)

    protected internal override void DoDelete( FileSystemEventsSession session )
    {
      if( !Exists )
        throw new ItemDoesNotExistException( this );

      // The handler's Delete only clears its exists flag; child handlers stay in its tables.
      if( ( Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
        throw new ItemIsReadOnlyException( this );

      try
      {
        m_handler.Delete( );
      }
      catch( Exception ex )
      {
        throw PrepareException( ex );
      }
    }

    #endregion

    #region DoRefresh Method (AbstractFolder Member)

    protected override void DoRefresh( FileSystemEventsSession session )
    {
      // Handlers live in memory, so there is nothing to reload; only existence is checked.
      if( !Exists )
        throw new ItemDoesNotExistException( this );
    }

    #endregion

    #region IsSameAs Method (FileSystemItem Member)

    protected override bool IsSameAs( FileSystemItem target )
    {
      if( target == null || !( target is MemoryFolder ) )
        return false;

      // Compares full names with ordinal, case-sensitive string equality, so two wrappers over the
      // same path, e.g. "Temp:\docs\", are the same item.
      return this.FullName == target.FullName;
    }

    #endregion

    #region IsPathRooted Method (AbstractFolder Member)

    protected override bool IsPathRooted( string path )
    {
      path = path.Replace( System.IO.Path.AltDirectorySeparatorChar, System.IO.Path.DirectorySeparatorChar ); ;

      // Memory folders have a root than denotes their drive
      // in the form of CAPTION+HASHCODE+":". They use the 
      // Path.GetPathRoot method to obtain the root. However,
      // this method will also return a root if the path
      // starts with a "\". In the context of a MemoryFolder,
      // with all its virtual drives, this is not considered
      // a valid root. This is the same as Windows logic.  

      if( path.StartsWith( System.IO.Path.DirectorySeparatorChar.ToString( ) ) )
        return false;

      // A "DRIVE:" prefix of any length, before any separator, names a memory drive.
      int colonOffset = path.IndexOf( ':' );
      // For "Temp:docs" the colon is at 4 and no separator precedes it, so the path is rooted; for
      // "docs\a:b" a separator comes before the colon and the check falls through.
      if( colonOffset > 0 && path.IndexOf( System.IO.Path.DirectorySeparatorChar, 0, colonOffset ) == -1 )
        return true;

      // Anything else GetPathRoot recognises, such as "C:", counts as rooted.
      string root = System.IO.Path.GetPathRoot( path );

      if( root == null || root.Length == 0 )
        return false;

      return true;
    }

    #endregion

    #region DoGetChildItems Method (AbstractFolder Member)

    protected override FileSystemItem[] DoGetChildItems( FileSystemEventsSession session )
    {
      // The handler lists only existing children, folders before files; each is wrapped in a new
      // MemoryFile or MemoryFolder according to its handler type.
      MemoryHandler[] handlers = m_handler.GetChildItems( );

      FileSystemItem[] retVal = new FileSystemItem[ handlers.Length ];
      for( int i = 0; i < handlers.Length; i++ )
      {
        if( handlers[ i ] is MemoryFileHandler )
          retVal[ i ] = new MemoryFile( (MemoryFileHandler)handlers[ i ] );

        else
          retVal[ i ] = new MemoryFolder( (MemoryFolderHandler)handlers[ i ] );
      }

      return retVal;
    }

    #endregion

    #region DoGetFile Method (AbstractFolder Member)

    protected override AbstractFile DoGetFile( FileSystemEventsSession session, string name )
    {
      // Gets or creates the file handler, nested names such as "a\b.txt" included, so the returned
      // file may not exist until it is created; DoGetFolder below works the same way.
      MemoryFileHandler handler = m_handler.GetFile( name );
      return new MemoryFile( handler );
    }

    #endregion

    #region DoGetFolder Method (AbstractFolder Member)

    protected override AbstractFolder DoGetFolder( FileSystemEventsSession session, string name )
    {
      MemoryFolderHandler handler = m_handler.GetFolder( name );
      return new MemoryFolder( handler );
    }

    #endregion

    #endregion

    #region Private Methods

    /// <summary>
    /// A FileSystemException is returned as is after filling in this folder as its item when it has
    /// none; NotSupportedException is wrapped as FileSystemNotSupportedException; others pass
    /// through only if ExceptionFilter reports them public, else they are wrapped in
    /// FileSystemInternalException.
    /// </summary>
    private Exception PrepareException( Exception except )
    {
      FileSystemException fsEx = except as FileSystemException;

      if( fsEx != null )
      {
        if( fsEx.Item == null )
          fsEx.Item = this;

        return except; ;
      }

      if( except is System.NotSupportedException )
        return new FileSystemNotSupportedException( this, except );
      else if (ExceptionFilter.IsPublicException(except))
        return except;
      else
        return new FileSystemInternalException( this, except );
    }

    #endregion

    #region Data members

    /// <summary>
    /// Shared with other wrappers of the same node; this wrapper owns one reference to it, taken in
    /// its constructor.
    /// </summary>
    private MemoryFolderHandler m_handler = null;

    #endregion
  }

  #region Memory Implementation Classes

  internal class MemoryFolderHandler
    : MemoryHandler
  {
    public MemoryFolderHandler( MemoryFolderHandler parent, string name )
      : base( parent, name )
    {
    }

    /// <summary>
    /// Built recursively up to the root, whose override supplies "drive:\"; a folder "docs" under
    /// drive "Temp" gives "Temp:\docs\", always with a trailing separator.
    /// </summary>
    public override string FullName
    {
      get
      {
        return ( Parent.FullName + Name + System.IO.Path.DirectorySeparatorChar );
      }
    }

    public override void Create()
    {
      m_exists = true;
    }

    public override void Delete()
    {
      m_exists = false;
    }

    /// <summary>
    /// Only handlers whose Exists is true are listed, so nodes made by lookups but never created,
    /// or deleted ones, stay hidden; order inside each group follows the hash tables and is not
    /// sorted.
    /// </summary>
    public MemoryHandler[] GetChildItems()
    {
      ArrayList retVal = new ArrayList( m_files.Count + m_folders.Count );

      IDictionaryEnumerator folders = m_folders.GetEnumerator( );
      while( folders.MoveNext( ) )
      {
        DictionaryEntry pair = (DictionaryEntry)folders.Current;
        MemoryHandler folder = (MemoryHandler)pair.Value;
        if( folder.Exists )
          retVal.Add( folder );
      }

      folders = m_files.GetEnumerator( );
      while( folders.MoveNext( ) )
      {
        DictionaryEntry pair = (DictionaryEntry)folders.Current;
        MemoryHandler file = (MemoryHandler)pair.Value;
        if( file.Exists )
          retVal.Add( file );
      }

      return (MemoryHandler[])retVal.ToArray( typeof( MemoryHandler ) );
    }

    /// <summary>
    /// Adds a file under the name the new handler carries and throws if a file of that name is
    /// already in the table.
    /// </summary>
    public MemoryFileHandler GetFile()
    {
      MemoryFileHandler newFile = new MemoryFileHandler( this );

      if( m_files.Contains( newFile.Name ) )
        throw new FileSystemInternalException( "Failed to create a unique MemoryFile." );

      m_files.Add( newFile.Name, newFile );
      return newFile;
    }

    public MemoryFileHandler GetFile( string name )
    {
      if( name == null )
        throw new System.ArgumentNullException( "name" );

      // Only one leading separator is removed; "\a.txt" becomes "a.txt".
      if( name.StartsWith( System.IO.Path.DirectorySeparatorChar.ToString( ) ) )
        name = name.Substring( 1, name.Length - 1 );

      if( name.Length == 0 )
        throw new System.ArgumentException( "The filename is empty.", "name" );

      // We support nested names: foe example, name "test\test2.txt"
      // is valid (name = "test" and subName = "test2.txt"

      int splitOffset = name.IndexOf( System.IO.Path.DirectorySeparatorChar );

      // Splits at the first separator: "a\b\c.txt" gives "a" and "b\c.txt", so folder "a" is found
      // or made and the rest is resolved inside it; "a\" gives an empty subname and is treated as
      // file "a".
      string name_s = (splitOffset == -1) ? name : name.Substring( 0, splitOffset );
      string subname = (splitOffset == -1) ? String.Empty : name.Substring( splitOffset + 1, name.Length - splitOffset - 1 );

      // Reached for a name that is a lone separator after stripping, such as two separators in a
      // row.
      if( name_s.Length == 0 && subname.Length == 0 )
        throw new System.ArgumentException( "The filename is empty." );

      if( subname.Length == 0 )
      {
        // Hashtable's indexer returns null for a missing key, which is what triggers creation
        // here.
        MemoryFileHandler file = (MemoryFileHandler)m_files[ name_s ];

        if( file == null )
        {
          file = new MemoryFileHandler( this, name_s );
          m_files.Add( name_s, file );
        }

        return file;
      }


      MemoryFolderHandler folder = (MemoryFolderHandler)m_folders[ name_s ];

      if( folder == null )
      {
        folder = new MemoryFolderHandler( this, name_s );
        m_folders.Add( name_s, folder );
      }

      return folder.GetFile( subname );
    }

    public MemoryFolderHandler GetFolder( string name )
    {
      if( name == null )
        throw new System.ArgumentNullException( "name" );

      // One trailing and then one leading separator are removed, so "\docs\sub\" becomes
      // "docs\sub" and "\" becomes empty, which means this folder.
      if( name.EndsWith( System.IO.Path.DirectorySeparatorChar.ToString( ) ) )
        name = name.Substring( 0, name.Length - 1 );

      if( name.StartsWith( System.IO.Path.DirectorySeparatorChar.ToString( ) ) )
        name = name.Substring( 1, name.Length - 1 );

      // Now we are safe even when we have nested names.
      if( name.Length == 0 )
        return this;


      // We support nested names: foe example, name "test\test2"
      // is valid (name = "test" and subName = "test2"

      int splitOffset = name.IndexOf( System.IO.Path.DirectorySeparatorChar );

      string name_s = (splitOffset == -1) ? name : name.Substring( 0, splitOffset );
      string subname = (splitOffset == -1) ? String.Empty : name.Substring( splitOffset + 1, name.Length - splitOffset - 1 );

      // Three separators in a row reduce to one here, giving two empty parts; that also means this
      // folder.
      if( name_s.Length == 0 && subname.Length == 0 )
        return this;

      MemoryFolderHandler folder = (MemoryFolderHandler)m_folders[ name_s ];

      if( folder == null )
      {
        folder = new MemoryFolderHandler( this, name_s );
        m_folders.Add( name_s, folder );
      }

      if( subname.Length == 0 )
        return folder;

      // Recurses one segment at a time, creating each missing folder handler on the way.
      return folder.GetFolder( subname );
    }

    /// <summary>
    /// Flushes depth-first over every child handler, whether it exists or not, then empties both
    /// tables so the subtree is detached from this node.
    /// </summary>
    internal override void Flush()
    {
      base.Flush( );

      IDictionaryEnumerator folders = m_folders.GetEnumerator( );
      while( folders.MoveNext( ) )
      {
        DictionaryEntry pair = (DictionaryEntry)folders.Current;
        MemoryHandler handler = (MemoryHandler)pair.Value;

        handler.Flush( );
      }

      folders = m_files.GetEnumerator( );
      while( folders.MoveNext( ) )
      {
        DictionaryEntry pair = (DictionaryEntry)folders.Current;
        MemoryHandler handler = (MemoryHandler)pair.Value;

        handler.Flush( );
      }

      m_folders.Clear( );
      m_files.Clear( );
    }

    #region Data members

    /// <summary>
    /// Keyed by child name with ordinal, case-sensitive string keys, so "A.txt" and "a.txt" are two
    /// files.
    /// </summary>
    private Hashtable m_files = new Hashtable( );
    private Hashtable m_folders = new Hashtable( );

    #endregion
  }


  internal class MemoryRootHandler
    : MemoryFolderHandler
  {
    /// <summary>
    /// Used only by GetRoot, which registers the new root itself under its lock; roots exist from
    /// the start.
    /// </summary>
    private MemoryRootHandler( string worldName )
      : base( null, "" )
    {
      if( worldName == null || worldName.Length == 0 )
        throw new FileSystemInternalException( "Invalid virtual memory drive name." );

      m_worldName = worldName;
      m_exists = true;
    }

    public MemoryRootHandler()
      : base( null, "" )
    {
      // If another registered root already has this name, construction fails instead of sharing
      // that drive.
      m_worldName = "RAM" + this.GetHashCode( );

      lock( m_worlds )
      {
        if( m_worlds.Contains( m_worldName ) )
          throw new FileSystemInternalException( "Failed to create a unique MemoryFolder root." );

        m_worlds.Add( m_worldName, this );
      }
      m_exists = true;
    }

    public override string FullName
    {
      get
      {
        return ( m_worldName + ":" + System.IO.Path.DirectorySeparatorChar );
      }
    }

    public string WorldName
    {
      get
      {
        return m_worldName;
      }
    }

    public override void Create()
    {
      // A root folder cannot be created.
    }

    public override void Delete()
    {
      // A root folder cannot be deleted.
    }

    internal override bool Release()
    {
      // Always flush a root folder if nobody is interested anymore.
      if( base.Release( ) )
      {
        Flush( );
        return true;
      }

      return false;
    }

    internal override void Flush()
    {
      // After flushing the tree the drive name is freed, so a later GetRoot with the same name
      // starts an empty drive.
      base.Flush( );
      lock( m_worlds )
      {
        m_worlds.Remove( m_worldName );
      }
    }

    public static MemoryRootHandler GetRoot( string worldName )
    {
      // The registry is a static Hashtable; the lookup and add are done under its lock.
      lock( m_worlds )
      {
        // Names are matched case-sensitively, so "Temp" and "temp" are two drives.
        MemoryRootHandler root = (MemoryRootHandler)m_worlds[ worldName ];

        if( root == null )
        {
          root = new MemoryRootHandler( worldName );
          m_worlds.Add( worldName, root );
        }

        return root;
      }
    }

    #region Data members

    /// <summary>
    /// Static, so drive names are shared by all MemoryFolder instances; each access takes the lock
    /// on this table.
    /// </summary>
    static private Hashtable m_worlds = new Hashtable( );
    private string m_worldName = string.Empty;

    #endregion
  }

  #endregion
}
