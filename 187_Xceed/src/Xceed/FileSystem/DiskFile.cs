/*
 * Represents a file on the local disk, addressed by a full path computed in the constructor.
 * Property getters read live values from the file when it exists and otherwise return cached
 * fields. Setters write through when the file exists and always update the cache, so a file that
 * does not exist yet can carry a name, times and attributes that DoCreate applies when it creates
 * the file. The parent is a new DiskFolder built from the path's directory part, and the root is
 * taken from that parent.
 */
using System;
using System.IO;

using Xceed.Utils.Strings;
using Xceed.Utils.Exceptions;

namespace Xceed.FileSystem
{
  public class DiskFile : AbstractFile
  {
    #region Constructors

    /// <summary>
    /// Checks the name, then makes it absolute. With the current directory C:\work, "data/a.txt"
    /// becomes "C:\work\data\a.txt".
    /// </summary>
    public DiskFile( string fileName )
    {
      if ( fileName == null )
        throw new ArgumentNullException( "fileName" );

      fileName = fileName.Trim();
      if ( fileName.Length == 0 )
        throw new ArgumentException( "The file name is empty or contains only whitespace.", "fileName" );

      if ( fileName.IndexOfAny( InvalidChars ) != -1 )
        throw new ArgumentException( "The file name contains invalid characters.", "fileName" );

      fileName = fileName.Replace( Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar );
      fileName = Path.GetFullPath( fileName );

      m_fullName = fileName;
      m_name = StringCheck.ReplaceNull( Path.GetFileName( fileName ) );

      // An existing directory is refused, and so is a path ending in a separator, whose file name
      // part is empty.
      if ( Directory.Exists( fileName ) || m_name.Length == 0 )
        throw new ArgumentException( "The file name represents a folder name.", "fileName" );
    }

    #endregion Constructors

    #region Properties

    protected override string DoName
    {
      get
      {
        return m_name;
      }
      set
      {
        // Setting the same name does nothing.
        if ( value != Name )
        {
          if ( Exists )
          {
            try
            {
              string parentFolderFullName = StringCheck.ReplaceNull( Path.GetDirectoryName( FullName ) );
              // A separator is added unless the directory already ends with one, as a drive root
              // such as "C:\" does.
              parentFolderFullName = parentFolderFullName.EndsWith( Path.DirectorySeparatorChar.ToString() ) ? parentFolderFullName : parentFolderFullName + Path.DirectorySeparatorChar;

              // An existing file is renamed within its own folder; an IOException, such as when
              // the target name is taken, is reported as ItemAlreadyExistsException.
              File.Move( FullName, parentFolderFullName + value );
              m_fullName = parentFolderFullName + value;
              m_name = value;
            }
            catch ( IOException )
            {
              throw new ItemAlreadyExistsException( this );
            }
          }
          else
          {
            // For a file that does not exist yet, only the stored path and name change; nothing on
            // disk is touched.
            m_fullName = StringCheck.ReplaceNull( Path.GetDirectoryName( FullName ) );
            m_fullName = m_fullName + ( m_fullName.EndsWith( Path.DirectorySeparatorChar.ToString() ) ? value : Path.DirectorySeparatorChar + value );
            m_name = value;
          }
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


    /// <summary>
    /// When the file is missing, the last cached value is returned, which starts as Normal.
    /// </summary>
    protected override FileAttributes DoAttributes
    {
      get
      {
        if ( Exists )
          m_attributes = File.GetAttributes( this.FullName );

        return m_attributes;
      }
      set
      {
        if ( Exists )
          File.SetAttributes( this.FullName, value );
        m_attributes = value;
      }
    }

    /// <summary>
    /// A missing file reports DateTime.MinValue unless a time was set earlier; DoCreate treats
    /// MinValue as "not set".
    /// </summary>
    protected override DateTime DoCreationDateTime
    {
      get
      {
        if ( Exists )
          m_creationTime = File.GetCreationTime( this.FullName );

        return m_creationTime;
      }
      set
      {
        if ( Exists )
          File.SetCreationTime( this.FullName, value );

        m_creationTime = value;
      }
    }

    protected override DateTime DoLastWriteDateTime
    {
      get
      {
        if ( Exists )
          m_lastWriteTime = File.GetLastWriteTime( this.FullName );

        return m_lastWriteTime;
      }
      set
      {
        if ( Exists )
          File.SetLastWriteTime( this.FullName, value );

        m_lastWriteTime = value;
      }
    }

    protected override DateTime DoLastAccessDateTime
    {
      get
      {
        if ( Exists )
          m_lastAccessTime = File.GetLastAccessTime( this.FullName );

        return m_lastAccessTime;
      }
      set
      {
        if ( Exists )
          File.SetLastAccessTime( this.FullName, value );

        m_lastAccessTime = value;
      }
    }


    protected override AbstractFolder DoParentFolder
    {
      get
      {
        return new DiskFolder( StringCheck.ReplaceNull( Path.GetDirectoryName( FullName ) ) );
      }
    }

    protected override AbstractFolder DoRootFolder
    {
      get
      {
        return this.ParentFolder.RootFolder;
      }
    }

    protected override bool DoExists
    {
      get
      {
        return File.Exists( this.FullName );
      }
    }


    /// <summary>
    /// Unlike the other properties, size has no cached fallback and throws when the file is
    /// missing.
    /// </summary>
    protected override long DoSize
    {
      get
      {
        if ( !Exists )
          throw new ItemDoesNotExistException( this );

        m_size = new FileInfo( this.FullName ).Length;
        return m_size;
      }
    }


    /// <summary>
    /// Reloads all cached values at once from one FileInfo.
    /// </summary>
    protected override void DoRefresh( Xceed.FileSystem.FileSystemEventsSession session )
    {
      if ( !Exists )
        throw new ItemDoesNotExistException( this );

      FileInfo info = new FileInfo( this.FullName );

      m_attributes = info.Attributes;
      m_creationTime = info.CreationTime;
      m_lastWriteTime = info.LastWriteTime;
      m_lastAccessTime = info.LastAccessTime;
      m_size = info.Length;
    }


    protected internal override void DoDelete( FileSystemEventsSession session )
    {
      if ( !Exists )
        throw new ItemDoesNotExistException( this );

      // Read-only files are refused before any delete is attempted.
      if ( ( Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
        throw new ItemIsReadOnlyException( this );

      try
      {
        File.Delete( this.FullName );
      }
      catch ( Exception except )
      {
        // Any failure of File.Delete is reported with the "in use" message, whatever its actual
        // cause.
        throw new FileSystemException( "The file could not be deleted because it is currently in use.", this, except );
      }

      // The cache is reset so that a later DoCreate does not reapply the deleted file's times and
      // attributes.
      m_creationTime = DateTime.MinValue;
      m_lastAccessTime = DateTime.MinValue;
      m_lastWriteTime = DateTime.MinValue;

      m_attributes = FileAttributes.Normal;
      m_size = 0;
    }

    protected override Stream DoOpenRead( FileSystemEventsSession session, FileShare share )
    {
      if ( !Exists )
        throw new ItemDoesNotExistException( this );

      // Only IOException is wrapped; other exceptions, such as a denied access, propagate
      // unchanged.
      try
      {
        return new FileStream( this.FullName, FileMode.Open, FileAccess.Read, share );
      }
      catch ( IOException except )
      {
        throw new FileSystemIOException( "The file item could not be opened for reading.", this, except );
      }
    }

    protected override Stream DoOpenWrite( FileSystemEventsSession session, bool overwrite, FileShare share )
    {
      if ( !this.Exists )
        throw new ItemDoesNotExistException( this );

      if ( ( Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
        throw new ItemIsReadOnlyException( this );

      try
      {
        // overwrite uses FileMode.Create, which truncates the file to zero length; otherwise
        // Append writes at the current end.
        if ( overwrite )
          return new FileStream( this.FullName, FileMode.Create, FileAccess.Write, share );
        else
          return new FileStream( this.FullName, FileMode.Append, FileAccess.Write, share );
      }
      catch ( IOException except )
      {
        throw new FileSystemIOException( "The file item could not be opened for writing.", this, except );
      }
    }

    /// <summary>
    /// Requires that the file is missing and that its parent folder exists.
    /// </summary>
    protected internal override void DoCreate( FileSystemEventsSession session )
    {
      if ( Exists )
        throw new ItemAlreadyExistsException( this );

      if ( !ParentFolder.Exists )
        throw new FileSystemInternalException( "An unexpected attempt was made to create an item in a folder that does not exist.", this );

      bool result = false;

      FileInfo info = new FileInfo( this.FullName );

      try
      {
        // The stream is closed at once so the handle is released before the times and attributes
        // are set.
        info.Create().Close();
        // result records that the file now exists, so the rollback below deletes it only in that
        // case.
        result = true;

        if ( m_creationTime != DateTime.MinValue )
          info.CreationTime = m_creationTime;

        if ( m_lastWriteTime != DateTime.MinValue )
          info.LastWriteTime = m_lastWriteTime;

        if ( m_lastAccessTime != DateTime.MinValue )
          info.LastAccessTime = m_lastAccessTime;

        try
        {
          info.Attributes = m_attributes;
        }
        catch ( ArgumentException )
        {
          // When the cached attributes are refused with ArgumentException, the cache takes the
          // attributes the new file actually has, and creation still succeeds.
          m_attributes = info.Attributes;
        }

        m_size = 0;
      }
      catch ( Exception except )
      {
        try
        {
          if ( result )
            info.Delete();
        }
        catch { }; // Exception on a rollback should not be propagated.

        throw new FileSystemException( "The physical file represented by the item could not be created.", this, except );
      }
    }

    #endregion Methods

    /// <summary>
    /// The == string comparison is ordinal and case-sensitive, so "C:\A.txt" and "c:\a.txt" count
    /// as different files.
    /// </summary>
    protected override bool IsSameAs( FileSystemItem target )
    {
      if ( target == null )
        return false;

      return ( ( target is DiskFile ) && ( this.FullName == target.FullName ) );
    }

    /// <summary>
    /// A leading separator is reported as not rooted so that AbstractFolder can resolve it against
    /// the folder's root; otherwise any root part counts, such as "C:\x" or "C:x".
    /// </summary>
    protected override bool IsPathRooted( string path )
    {
      path = path.Replace( Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar );

      if ( path.StartsWith( Path.DirectorySeparatorChar.ToString() ) )
        return false;

      return ( StringCheck.ReplaceNull( Path.GetPathRoot( path ) ).Length != 0 );
    }

    #region Members

    private string m_name;
    private string m_fullName;

    /// <summary>
    /// Cached values used while the file is missing and applied by DoCreate; MinValue marks a time
    /// as unset.
    /// </summary>
    private FileAttributes m_attributes = FileAttributes.Normal;
    private DateTime m_creationTime = DateTime.MinValue;
    private DateTime m_lastWriteTime = DateTime.MinValue;
    private DateTime m_lastAccessTime = DateTime.MinValue;

    private long m_size = 0;

    #endregion Members
  }
}
