/*
 * Wraps a shared MemoryFileHandler that holds a file's in-memory contents, attributes and
 * timestamps under a named virtual drive. Each constructor takes a reference on its handler, which
 * also counts up the chain of parent folder handlers, and the finalizer gives that reference back.
 * The Do* members check existence or the read-only attribute first, forward to the handler, and
 * convert handler errors through PrepareException.
 */
using System;
using System.IO;

namespace Xceed.FileSystem
{
  public class MemoryFile : AbstractFile
  {
    public MemoryFile()
    {
      // The root handler is created here rather than looked up by name with GetRoot.
      MemoryRootHandler rootHandler = new MemoryRootHandler();
      m_handler = rootHandler.GetFile();
      // AddRef also raises the counts of all parent handlers; Release in the finalizer undoes it.
      m_handler.AddRef();
    }

    public MemoryFile( string fullName )
    {
      if( fullName == null )
        throw new ArgumentNullException( "fullName" );

      if( fullName.Length == 0 )
        throw new ArgumentException( "The memory file name cannot be empty.", "fullName" );

      fullName = fullName.Replace( Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar );

      // Only the first ':' splits the name, so "RAM:\a.txt" gives drive "RAM" and path "\a.txt"; a
      // name without a colon or with an empty side is rejected.
      string[] names = fullName.Split( new Char[] { ':' }, 2 );
      if( names.Length != 2 || names[ 0 ].Length == 0 || names[ 1 ].Length == 0 )
        throw new ArgumentException( "The memory file name must contain a root part and a file name.", "fullName" );

      MemoryFolderHandler rootHandler = MemoryRootHandler.GetRoot( names[ 0 ] );
      m_handler = rootHandler.GetFile( names[ 1 ] );
      m_handler.AddRef();
    }

    public MemoryFile( string rootName, string fullName )
    {
      if( rootName == null )
        throw new ArgumentNullException( "rootName" );
      if( fullName == null )
        throw new ArgumentNullException( "fullName" );

      if( rootName.Length == 0 )
        throw new ArgumentException( "The virtual memory drive name cannot be empty.", "rootName" );
      if( fullName.Length == 0 )
        throw new ArgumentException( "The memory file name cannot be empty.", "fullName" );

      fullName = fullName.Replace( Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar );

      MemoryFolderHandler rootHandler = MemoryRootHandler.GetRoot( rootName );
      m_handler = rootHandler.GetFile( fullName );
      m_handler.AddRef();
    }

    /// <summary>
    /// Used when the handler already exists; the new wrapper still takes its own reference.
    /// </summary>
    internal MemoryFile( MemoryFileHandler handler )
    {
      m_handler = handler;
      m_handler.AddRef();
    }

    ~MemoryFile()
    {
      // Gives back the reference taken in the constructor and clears the field so it is not
      // released twice.
      if( m_handler != null )
      {
        m_handler.Release();
        m_handler = null;
      }
    }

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

    protected override string DoFullName
    {
      get
      {
        return m_handler.FullName;
      }
    }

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

    protected override AbstractFolder DoParentFolder
    {
      get
      {
        return new MemoryFolder( m_handler.Parent );
      }
    }

    protected override AbstractFolder DoRootFolder
    {
      get
      {
        // The root is reached through the parent folder rather than stored here.
        return this.ParentFolder.RootFolder;
      }
    }

    protected override bool DoExists
    {
      get
      {
        return m_handler.Exists;
      }
    }

    protected internal override void DoCreate( FileSystemEventsSession session )
    {
      if( this.Exists )
      {
        throw new ItemAlreadyExistsException( this );
      }
      if( !this.ParentFolder.Exists )
      {
        throw new FileSystemInternalException( "An unexpected attempt was made to create an item in a folder that does not exist.", this );
      }

      try
      {
        m_handler.Create();
      }
      catch( Exception ex )
      {
        throw this.PrepareException( ex );
      }
    }

    protected internal override void DoDelete( FileSystemEventsSession session )
    {
      if( this.Exists == false )
        throw new ItemDoesNotExistException( this );

      // Read-only files cannot be deleted; DoOpenWrite applies the same check.
      if( ( this.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
        throw new ItemIsReadOnlyException( this );

      try
      {
        m_handler.Delete();
      }
      catch( Exception ex )
      {
        throw this.PrepareException( ex );
      }
    }

    protected override void DoRefresh( FileSystemEventsSession session )
    {
      if( !this.Exists )
        throw new ItemDoesNotExistException( this );
    }

    protected override bool IsSameAs( FileSystemItem target )
    {
      if( target == null || ( target is MemoryFile ) == false )
        return false;

      return this.FullName == target.FullName;
    }

    protected override bool IsPathRooted( string path )
    {
      // A leading separator marks a path inside the memory drive, so it is not rooted; otherwise a
      // path such as "C:\x" has root "C:\" and counts as rooted.
      path = path.Replace( Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar );

      if( path.StartsWith( Path.DirectorySeparatorChar.ToString() ) )
        return false;

      string pathRoot = Path.GetPathRoot( path );

      return pathRoot != null && pathRoot.Length > 0;
    }

    protected override long DoSize
    {
      get
      {
        if( this.Exists == false )
          throw new ItemDoesNotExistException( this );

        return m_handler.Size;
      }
    }

    protected override Stream DoOpenRead( FileSystemEventsSession session, FileShare share )
    {
      if( this.Exists == false )
        throw new ItemDoesNotExistException( this );

      try
      {
        return m_handler.OpenRead( share );
      }
      catch( Exception ex )
      {
        throw this.PrepareException( ex );
      }
    }

    protected override Stream DoOpenWrite( FileSystemEventsSession session, bool overwrite, FileShare share )
    {
      if( this.Exists == false )
        throw new ItemDoesNotExistException( this );

      if( ( this.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
        throw new ItemIsReadOnlyException( this );

      try
      {
        return m_handler.OpenWrite( overwrite, share );
      }
      catch( Exception ex )
      {
        throw this.PrepareException( ex );
      }
    }

    /// <summary>
    /// File system exceptions get this item attached if they have none, NotSupportedException (as
    /// thrown for conflicting opens) becomes FileSystemNotSupportedException, exceptions the filter
    /// marks public pass through, and all others become FileSystemInternalException; the caller
    /// throws the result.
    /// </summary>
    private Exception PrepareException( Exception except )
    {
      FileSystemException fsex = except as FileSystemException;
      if( fsex != null )
      {
        if( fsex.Item == null )
          fsex.Item = this;

        return fsex;
      }

      if( except is NotSupportedException )
        return new FileSystemNotSupportedException( this, except );

      if( Xceed.Utils.Exceptions.ExceptionFilter.IsPublicException( except ) )
        return except;
      else
        return new FileSystemInternalException( this, except );
    }

    private MemoryFileHandler m_handler = null;
  }
}
