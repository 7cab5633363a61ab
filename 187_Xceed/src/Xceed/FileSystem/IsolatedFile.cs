/*
 * Represents one file in the user's domain-scoped isolated storage and works through the static
 * store object that IsolatedFolder shares with every isolated item. The constructor normalizes the
 * path to a rooted, separator-normalized form and caches the file size. The Do* members check that
 * the file exists before each store call and turn IsolatedStorageException into the file system's
 * own exception types. Attributes and all three timestamps are reported as unsupported, so their
 * accessors only throw. Renaming an existing file copies it to a new file, deletes the old one,
 * and only then switches the cached names.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;

namespace Xceed.FileSystem
{
  public class IsolatedFile : AbstractFile
  {
    public IsolatedFile( string fileName )
    {
      if( fileName == null )
        throw new ArgumentNullException( "fileName" );

      // Trimming happens before the empty and invalid-character checks, so a name made only of
      // spaces is rejected as empty.
      fileName = fileName.Trim();
      if( fileName.Length == 0 )
        throw new ArgumentException( "The file name is empty or contains only whitespace.", "fileName" );

      if( fileName.IndexOfAny( InvalidChars ) != -1 )
        throw new ArgumentException( "The file name contains invalid characters.", "fileName" );

      // Both separator kinds are folded into Path.DirectorySeparatorChar so later prefix, suffix
      // and parent lookups see one form; e.g. with '\' as separator, "docs/a.txt" becomes
      // "docs\a.txt" and then "\docs\a.txt" once the root prefix is added.
      fileName = fileName.Replace( Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar );

      if( fileName.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
        throw new ArgumentException( "The fileName is not a file", "fileName" );
      fileName = ( fileName.StartsWith( Path.DirectorySeparatorChar.ToString() ) ) ? fileName : Path.DirectorySeparatorChar + fileName;

      m_fullName = fileName;
      // The name is the last path segment, e.g. "a.txt" for "\docs\a.txt"; an empty segment means
      // the path names a folder rather than a file.
      m_name = Xceed.Utils.Strings.StringCheck.ReplaceNull( Path.GetFileName( fileName ) );
      if( m_name.Length == 0 )
        throw new ArgumentException( "The file name represents a folder name.", "fileName" );

      // The size is read eagerly, but failures are swallowed because the file may not exist yet;
      // in that case RefreshSize leaves m_size at -1.
      try
      {
        this.RefreshSize();
      }
      catch
      {
      }
    }

    /// <summary>
    /// Returns the size cached by RefreshSize, DoCreate or DoDelete, not a fresh read of the store,
    /// so a current value needs DoRefresh first.
    /// </summary>
    protected override long DoSize
    {
      get
      {
        if( !this.Exists )
          throw new ItemDoesNotExistException( this );
        return m_size;
      }
    }

    protected override string DoName
    {
      get
      {
        return m_name;
      }
      set
      {
        if( value == this.Name )
          return;

        // A file not yet in the store is renamed by recomputing its path only; the parent's full
        // name already ends with a separator, so "\docs\" + "b.txt" gives "\docs\b.txt".
        if(!this.Exists)
        {
          m_fullName = this.ParentFolder.FullName + value;
          m_name = value;
          return;
        }

        string parentFolderName = this.ParentFolder.FullName;
        IsolatedFile newFile = new IsolatedFile( parentFolderName + value );
        // The target is created empty before copying; DoCreate rejects a name that already exists,
        // so a rename never writes over another file.
        newFile.Create();

        bool deleted = false;
        try
        {
          using(Stream readStream = this.OpenRead())
          {
            using(Stream writeStream = newFile.OpenWrite(true))
            {
              // Contents are copied in 64 KB blocks until Read returns 0, so a file of any length
              // is moved without being held in memory whole.
              byte[] buffer = new byte[ 64 * 1024 ];
              int read = 0;
              while( (read = readStream.Read( buffer, 0, buffer.Length )) > 0 )
              {
                writeStream.Write( buffer, 0, read );
              }
            }
          }
          // The source is deleted only after both streams are closed by their using blocks; the
          // deleted flag then keeps the catch block from removing the only remaining copy.
          this.Delete();
          deleted = true;

          // If we came here, the Delete happened without error
          // Assign the new values.
          m_fullName = newFile.FullName;
          m_name = newFile.Name;
        }
        catch( Exception ex )
        {
          // If we get here, an Exception happened while copying or deleting the file.
          // Delete the target file if it wasn't after throwing.
          if( !deleted )
          {
            try
            {
              // Cleanup failures are ignored so that the original exception is the one reported.
              newFile.Delete();
            }
            catch
            {
            }
          }

          // IO failures are rewrapped as a FileSystemException naming this item; any other
          // exception is rethrown unchanged.
          if( ex is FileSystemIOException || ex is IOException )
            throw new FileSystemException( "An IO exception occurred while renaming the item.", this, ex );

          throw;
        }
      }
    }

    protected override string DoFullName
    {
      get
      { 
        return m_fullName;
      }
    }

    protected override bool DoHasAttributes
    {
      get
      {
        return false;
      }
    }

    protected override FileAttributes DoAttributes
    {
      get
      {
        throw new FileSystemInternalException("DoAttributes should never be called since DoHasAttributes returns false.");
      }
      set
      {
        throw new FileSystemInternalException("DoAttributes should never be called since DoHasAttributes returns false.");
      }
    }

    protected override bool DoHasCreationDateTime
    {
      get
      {
        return false;
      }
    }

    protected override DateTime DoCreationDateTime
    {
      get
      {
        throw new FileSystemInternalException("DoCreationDateTime should never be called since DoHasCreationDateTime returns false.");
      }
      set
      {
        throw new FileSystemInternalException("DoCreationDateTime should never be called since DoHasCreationDateTime returns false.");
      }
    }

    protected override bool DoHasLastWriteDateTime
    {
      get
      {
        return false;
      }
    }

    protected override DateTime DoLastWriteDateTime
    {
      get
      {
        throw new FileSystemInternalException("DoLastWriteDateTime should never be called since DoHasLastWriteDateTime returns false.");
      }
      set
      {
        throw new FileSystemInternalException("DoLastWriteDateTime should never be called since DoHasLastWriteDateTime returns false.");
      }
    }

    protected override bool DoHasLastAccessDateTime
    {
      get
      {
        return false;
      }
    }

    protected override DateTime DoLastAccessDateTime
    {
      get
      {
        throw new FileSystemInternalException("DoHasLastAccessDateTime should never be called since DoHasLastAccessDateTime returns false.");
      }
      set
      {
        throw new FileSystemInternalException("DoHasLastAccessDateTime should never be called since DoHasLastAccessDateTime returns false.");
      }
    }

    protected override AbstractFolder DoParentFolder
    {
      get
      {
        // The parent is the directory part of the full name, e.g. "\docs\a.txt" gives folder
        // "\docs\" and "\a.txt" gives the root "\".
        return new IsolatedFolder( Xceed.Utils.Strings.StringCheck.ReplaceNull( Path.GetDirectoryName( this.FullName ) ) );
      }
    }

    protected override AbstractFolder DoRootFolder
    {
      get
      {
        // IsolatedFolder turns an empty name into the root "\".
        return new IsolatedFolder( string.Empty );
      }
    }

    protected override bool DoExists
    {
      get
      {
        try
        {
          IsolatedStorageFile storageFile = IsolatedFolder.m_domainStore;
          // GetFileNames with the full path as pattern returns the matching names, so a non-empty
          // result means the file exists; a missing directory or a store error counts as not
          // existing.
          return storageFile.GetFileNames( this.FullName ).Length != 0;
        }
        catch( DirectoryNotFoundException )
        {
          return false;
        }
        catch( IsolatedStorageException )
        {
          return false;
        }
      }
    }

    protected internal override void DoCreate( FileSystemEventsSession session )
    {
      if( this.Exists )
        throw new ItemAlreadyExistsException( this );

      // The parent folder must already exist; no intermediate folders are created here.
      if( !ParentFolder.Exists )
        throw new FileSystemInternalException( "An unexpected attempt was made to create an item in a folder that does not exist.", this );

      try
      {
        IsolatedStorageFile storageFile = IsolatedFolder.m_domainStore;
        // FileMode.CreateNew makes an empty file and the stream is closed at once, which is why
        // the cached size becomes 0.
        IsolatedStorageFileStream storageStream = new IsolatedStorageFileStream( this.FullName, FileMode.CreateNew, storageFile );
        storageStream.Close();
        m_size = 0;
      }
      catch( IsolatedStorageException ex )
      {
        throw new FileSystemException( "The physical file represented by the item could not be created.", this, ex );
      }
    }

    protected override void DoRefresh( FileSystemEventsSession session )
    {
      if( !this.Exists )
        throw new ItemDoesNotExistException( this );

      this.RefreshSize();
    }

    protected override Stream DoOpenRead( FileSystemEventsSession session, FileShare share )
    {
      if( !this.Exists )
        throw new ItemDoesNotExistException( this );

      try
      {
        IsolatedStorageFile storageFile = IsolatedFolder.m_domainStore;
        return new IsolatedStorageFileStream( this.FullName, FileMode.Open, FileAccess.Read, share, storageFile );
      }
      catch( IsolatedStorageException ex )
      {
        throw new FileSystemIOException( "The file item could not be opened for reading.", this, ex );
      }
    }

    protected override Stream DoOpenWrite( FileSystemEventsSession session, bool overwrite, FileShare share )
    {
      if( !this.Exists )
        throw new ItemDoesNotExistException( this );

      try
      {
        IsolatedStorageFile storageFile = IsolatedFolder.m_domainStore;
        // overwrite selects FileMode.Create, which truncates existing content; otherwise
        // FileMode.Append places writes after the current end.
        return ( overwrite ) ? 
          new IsolatedStorageFileStream( this.FullName, FileMode.Create, FileAccess.Write, share, storageFile ) :
          new IsolatedStorageFileStream( this.FullName, FileMode.Append, FileAccess.Write, share, storageFile );
      }
      catch( IsolatedStorageException ex )
      {
        throw new FileSystemIOException( "The file item could not be opened for writing.", this, ex );
      }
    }

    protected override bool IsSameAs( FileSystemItem target )
    {
      if( target == null )
        return false;

      // Items match only by full path and only against other isolated files, so a folder with the
      // same path never counts as the same item.
      return ( target is IsolatedFile ) ? FullName == target.FullName : false;
    }

    protected override bool IsPathRooted( string path )
    {
      // Every path is treated as relative to the isolated store root.
      return false;
    }

    protected internal override void DoDelete( FileSystemEventsSession session )
    {
      if( !this.Exists )
        throw new ItemDoesNotExistException( this );

      try
      {
        IsolatedStorageFile storageFile = IsolatedFolder.m_domainStore;
        storageFile.DeleteFile( this.FullName );
        m_size = 0;
      }
      catch( IsolatedStorageException ex )
      {
        throw new FileSystemException( "The item could not be deleted.", this, ex );
      }
    }

    /// <summary>
    /// Opens the file just to read its Length; any failure, including a missing file, stores -1
    /// instead of throwing.
    /// </summary>
    private void RefreshSize()
    {
      try
      {
        IsolatedStorageFile storageFile = IsolatedFolder.m_domainStore;
        using( IsolatedStorageFileStream storageStream = new IsolatedStorageFileStream( this.FullName, FileMode.Open, storageFile ) )
        {
          m_size = storageStream.Length;
        }
      }
      catch
      {
        m_size = -1;
      }
    }

    private string m_name = string.Empty;
    private string m_fullName = string.Empty;
    /// <summary>
    /// -1 marks a size that could not be read.
    /// </summary>
    private long m_size = -1;
  }
}
