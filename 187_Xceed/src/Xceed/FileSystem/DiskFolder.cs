using System;
using System.IO;

using Xceed.Utils.Strings;

namespace Xceed.FileSystem
{
  /// <summary>
  /// Folder on the local disk. m_fullName always ends with the directory separator while
  /// m_fullNameForIO drops it (except for a root), so joining a child name onto FullName needs no
  /// extra separator.
  /// </summary>
  public class DiskFolder : AbstractFolder
  {
    public DiskFolder( string folderName )
    {
      if( folderName == null )
      {
        throw new ArgumentNullException( "folderName" );
      }

      // Trimming happens before the empty check, so a name of only spaces is rejected as empty.
      folderName = folderName.Trim();

      if( folderName.Length == 0 )
      {
        throw new ArgumentException( "The folder name is empty or contains only whitespace.", "folderName" );
      }

      // InvalidChars is checked before any Path call so a bad name fails with this message rather
      // than one from Path.GetFullPath.
      if( folderName.IndexOfAny( InvalidChars ) != -1 )
      {
        throw new ArgumentException( "The folder name contains invalid characters.", "folderName" );
      }

      // Make the path consistent.
      folderName = folderName.Replace( Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar );

      // Store these values since they might be overwritten by the derivated class.
      m_fullName = Path.GetFullPath( folderName );

      // Make sure the full name, maybe the root, always ends with the DirectorySeparatorChar ('\').

      if( !m_fullName.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
      {
        // A relative name is resolved against the current directory, e.g. "docs" becomes
        // "C:\work\docs\" when the current directory is C:\work.
        m_fullName += Path.DirectorySeparatorChar;
      }

      // Determine the root part of the path/
      string root = Path.GetPathRoot( m_fullName );

      // Make sure the root always ends with the DirectorySeparatorChar ('\').
      if( !root.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
      {
        // GetPathRoot can return "C:" without a separator; adding it lets the length comparison
        // below match "C:\".
        root += Path.DirectorySeparatorChar;
      }

      // Determine if the path represent a root folder. m_isRoot, has been 
      // initialised to false, by FileSystemItem.
      if( m_fullName.Length == root.Length )
      {
        // A root keeps its trailing separator for I/O and has an empty name; the file-exists check
        // is skipped for it.
        m_fullNameForIO  = m_fullName;
        m_name           = String.Empty;
        m_isRoot         = true;
        return;
      }
      else
      {
        // Full name for I/O must be the same as the full name, minus the end \, 
        // to avoid an IOException to be thrown.
        m_fullNameForIO = m_fullName.TrimEnd( Path.DirectorySeparatorChar );
      }

      // GetFileName of the trimmed path gives the last segment, e.g. "docs" from "C:\work\docs"; a
      // null result becomes an empty string.
      m_name = StringCheck.ReplaceNull( Path.GetFileName( m_fullNameForIO ) );

      // Don't allow to use a file name as a folder name.
      if( File.Exists( m_fullNameForIO ) )
      {
        // A path naming an existing file is refused; a path that does not exist yet is accepted so
        // the folder can be created later.
        throw new ArgumentException( "The folder name represents the name of a file.", "folderName" );
      }
    }

    #region Public Methods

    #region Protected Methods Mechanism Implementation

    protected override string DoName
    {
      set
      {
        // Same name: nothing is moved and no exception is raised.
        if( value == this.Name )
          return;

        // Derivated class calls RegisterOperation().
        if( this.Exists )
        {
          try
          {
            // GetParent may or may not return a trailing separator, so one is added only when
            // missing.
            string parentFolderFullName = Directory.GetParent( m_fullNameForIO ).FullName;

            if( !parentFolderFullName.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
              parentFolderFullName += Path.DirectorySeparatorChar;

            // The disk move happens first; the cached names change only after it succeeds, so a
            // failed move leaves this object pointing at the old path.
            Directory.Move( m_fullNameForIO, parentFolderFullName + value );

            // When setting the new Name.
            m_fullName      = parentFolderFullName + value + Path.DirectorySeparatorChar;
            m_fullNameForIO = parentFolderFullName + value;
            m_name = value;
          }
          // Catching IOException instead of checking File.Exists() outside the try/catch
          // block, to avoid race conditions.
          catch( System.IO.IOException )
          {
            // Every IOException from the move is reported as the target already existing,
            // including other causes.
            throw new ItemAlreadyExistsException( this );
          }
        }
        else
        {
          // For a folder not on disk only the cached names change; nothing is checked for a clash.
          string parentFolderFullName = Directory.GetParent( m_fullNameForIO ).FullName;

          // Both branches build "parent\value\", with one separator between parent and name.
          m_fullName = ( parentFolderFullName.EndsWith( Path.DirectorySeparatorChar.ToString() ) ) ?
            parentFolderFullName + value + Path.DirectorySeparatorChar :
            parentFolderFullName + Path.DirectorySeparatorChar + value + Path.DirectorySeparatorChar;

          // When setting the new Name.
          m_fullNameForIO = m_fullName.TrimEnd( Path.DirectorySeparatorChar );

          m_name = value;
        }
      }
      get
      {
        return m_name;
      }
    }

    protected override string DoFullName
    {
      get
      {
        return m_fullName;
      }
    }

    protected override FileAttributes DoAttributes
    {
      get
      {
        // When the folder exists the cache is refreshed from disk; otherwise the last set or
        // refreshed value is returned.
        if( this.Exists )
        {
          m_attributes = new DirectoryInfo( m_fullNameForIO ).Attributes;
        }

        return m_attributes;
      }
      set
      {
        // Derivated class calls RegisterOperation().
        if( this.Exists )
        {
          // Attributes set on a folder that does not exist yet are kept and applied by DoCreate.
          new DirectoryInfo( m_fullNameForIO ).Attributes = value;
        }

        m_attributes = value;
      }
    }

    protected override DateTime DoCreationDateTime
    {
      get
      {
        if( this.Exists )
        {
          m_creationTime = Directory.GetCreationTime( m_fullNameForIO );
        }

        return m_creationTime;
      }
      set
      {
        // Derivated class calls RegisterOperation().
        if( this.Exists )
        {
          // File-not-found and path-too-long pass through unchanged; any other IOException is
          // reported as the folder being in use.
          try
          {
            Directory.SetCreationTime( m_fullNameForIO, value );
          }
          catch( System.IO.FileNotFoundException )
          {
            throw;
          }
          catch( System.IO.PathTooLongException )
          {
            throw;
          }
          catch( System.IO.IOException ex )
          {
            throw new FileSystemIOException( "The folder's CreationDateTime could not be changed because it is currently in use.", this, ex );
          }
        }

        // The value is cached even when the folder does not exist, so DoCreate can apply it later.
        m_creationTime = value;
      }
    }

    protected override DateTime DoLastWriteDateTime
    {
      get
      {
        if( this.Exists )
        {
          m_lastWriteTime = Directory.GetLastWriteTime( m_fullNameForIO );
        }

        return m_lastWriteTime;
      }
      set
      {
        // Derivated class calls RegisterOperation().
        if( this.Exists )
        {
          try
          {
            Directory.SetLastWriteTime( m_fullNameForIO, value );
          }
          catch( System.IO.FileNotFoundException )
          {
            throw;
          }
          catch( System.IO.PathTooLongException )
          {
            throw;
          }
          catch( System.IO.IOException ex )
          {
            throw new FileSystemIOException( "The folder's LastWriteDateTime could not be changed because it is currently in use.", this, ex );
          }
        }

        m_lastWriteTime = value;
      }
    }

    protected override DateTime DoLastAccessDateTime
    {
      get
      {
        if( this.Exists )
        {
          m_lastAccessTime = Directory.GetLastAccessTime( m_fullNameForIO );
        }

        return m_lastAccessTime;
      }
      set
      {
        if( this.Exists )
        {
          // Derivated class calls RegisterOperation().
          try
          {
            Directory.SetLastAccessTime( m_fullNameForIO, value );
          }
          catch( System.IO.FileNotFoundException )
          {
            throw;
          }
          catch( System.IO.PathTooLongException )
          {
            throw;
          }
          catch( System.IO.IOException ex )
          {
            throw new FileSystemIOException( "The folder's LastAccessDateTime could not be changed because it is currently in use.", this, ex );
          }
        }

        m_lastAccessTime = value;
      }
    }

    protected override AbstractFolder DoParentFolder
    {
      get
      {
        // A new DiskFolder is built each time; the constructor throws if the parent path is an
        // existing file.
        return new DiskFolder( Directory.GetParent( m_fullNameForIO ).FullName );
      }
    }

    protected override AbstractFolder DoRootFolder
    {
      get
      {
        // Climbs one level per call until a root folder answers.
        return this.ParentFolder.RootFolder;
      }
    }

    protected override bool DoExists
    {
      get
      {
        return Directory.Exists( m_fullNameForIO );
      }
    }

    protected override FileSystemItem[] DoGetChildItems( FileSystemEventsSession session )
    {
      // Files and subfolders come back in one array; each entry is classified by checking the disk
      // at that moment.
      String[] childNames = Directory.GetFileSystemEntries( m_fullNameForIO );
      FileSystemItem[] items = new FileSystemItem[ childNames.Length ];

      for( int i = 0; i < childNames.Length; i++ )
      {
        if( Directory.Exists( childNames[ i ] ) )
        {
          items[ i ] = new DiskFolder( childNames[ i ] );
        }
        else
        {
          items[ i ] = new DiskFile( childNames[ i ] );
        }
      }

      return items;
    }

    protected internal override void DoDelete( FileSystemEventsSession session )
    {
      if( !this.Exists )
      {
        throw new ItemDoesNotExistException( this );
      }

      // Attributes read from disk, since the folder exists at this point.
      if( ( this.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
      {
        throw new ItemIsReadOnlyException( this );
      }

      // All items have to be deleted.
      if( Directory.GetFileSystemEntries( m_fullNameForIO ).Length > 0 )
      {
        throw new FileSystemInternalException( "An unexpected attempt was made to delete a folder while it is not empty.", this );
      }

      // Catching all exceptions, since the documentation for Directory.Delete
      // does not specify with exceptions can be thrown.
      try
      {
        Directory.Delete( m_fullNameForIO );
      }
      catch( Exception ex )
      {
        throw new FileSystemException( "The file could not be deleted because it is currently in use.", this, ex );
      }

      // Clear the property cache
      m_creationTime   = DateTime.MinValue;
      m_lastAccessTime = DateTime.MinValue;
      m_lastWriteTime  = DateTime.MinValue;
      m_attributes     = FileAttributes.Normal;
    }

    protected internal override void DoCreate( FileSystemEventsSession session )
    {
      if( this.Exists )
      {
        throw new ItemAlreadyExistsException( this );
      }

      if( this.ParentFolder != null && !this.ParentFolder.Exists )
      {
        throw new FileSystemInternalException( "An unexpected attempt was made to create an item in a folder that does not exist.", this );
      }

      DirectoryInfo di = new DirectoryInfo( m_fullNameForIO );
      // Set right after Create so the rollback deletes only a folder made by this call.
      bool createFolderOk = false;

      try
      {
        di.Create();
        createFolderOk = true;

        // DateTime.MinValue means never set, so that time is left at whatever the system assigned.
        if( m_creationTime != DateTime.MinValue )
          di.CreationTime = m_creationTime;

        if( m_lastWriteTime != DateTime.MinValue )
          di.LastWriteTime = m_lastWriteTime;

        if( m_lastAccessTime != DateTime.MinValue )
          di.LastAccessTime = m_lastAccessTime;

        try
        {
          // An attribute refused by the folder leaves the folder in place; the cache takes
          // whatever the disk holds.
          di.Attributes = m_attributes;
        }
        catch
        {
          //one of the attribute are invalid for a folder
          m_attributes = di.Attributes;
        }
      }
      catch( Exception ex )
      {
        // Catching all exceptions, since the documentation for Directory.
        // Delete does not specify with exceptions can be thrown.
        try
        {
          // Clean-up failure is ignored so the original error is the one reported.
          if( createFolderOk )
            di.Delete();
        }
        catch
        {
        }

        throw new FileSystemException( "The physical folder represented by the item could not be created.", this, ex );
      }
    }

    protected override void DoRefresh( FileSystemEventsSession session )
    {
      if( !this.Exists )
      {
        throw new ItemDoesNotExistException( this );
      }

      DirectoryInfo di = new DirectoryInfo( m_fullNameForIO );

      m_attributes     = di.Attributes;
      m_creationTime   = di.CreationTime;
      m_lastWriteTime  = di.LastWriteTime;
      m_lastAccessTime = di.LastAccessTime;
    }

    protected override AbstractFile DoGetFile( FileSystemEventsSession session, string fileName )
    {
      // FullName ends with the separator, so "C:\a\" + "b.txt" gives "C:\a\b.txt".
      return new DiskFile( this.FullName + fileName );
    }

    protected override AbstractFolder DoGetFolder( FileSystemEventsSession session, string folderName )
    {
      return new DiskFolder( this.FullName + folderName );
    }

    #endregion

    protected override bool IsSameAs( FileSystemItem target )
    {
      if( target == null )
      {
        return false;
      }

      if(
      ( target is DiskFolder )
      && ( this.FullName == target.FullName )
      )
        return true;
      else
        return false;
    }

    protected override bool IsPathRooted( string path )
    {
      path = path.Replace( Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar );

      // Explicitly ignore "\" in front of the path (like "\test.txt").
      if( path.StartsWith( Path.DirectorySeparatorChar.ToString() ) )
        return false;

      // Determine if the path has a root part.
      return ( StringCheck.ReplaceNull( Path.GetPathRoot( path ) ).Length != 0 );
    }

    #endregion

    //the name of the folder, empty for a root folder
    private string m_name;
    //the full name of the folder, always ending with the DirectorySeparatorChar
    private string m_fullName;
    //the full name of the folder used for I/O operations
    private string m_fullNameForIO;
    //cached properties
    private FileAttributes m_attributes = FileAttributes.Directory;
    /// <summary>
    /// MinValue marks the time as unset; DoCreate and DoRefresh rely on that.
    /// </summary>
    private DateTime m_creationTime = DateTime.MinValue;
    private DateTime m_lastWriteTime = DateTime.MinValue;
    private DateTime m_lastAccessTime = DateTime.MinValue;
  }
}
