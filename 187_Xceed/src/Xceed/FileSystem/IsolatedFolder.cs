/*
 * Represents a folder in the user's domain-scoped isolated storage and owns the static store
 * object that every isolated file and folder uses. Full names start and end with the directory
 * separator, with the root being the lone separator with an empty name, while store calls get the
 * name with its trailing separator trimmed. Listing children builds new IsolatedFolder and
 * IsolatedFile objects from the bare names the store returns. Renaming an existing folder creates
 * the new folder, moves each child into it, then deletes the old folder.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;

namespace Xceed.FileSystem
{
  public class IsolatedFolder : AbstractFolder
  {
    /// <summary>
    /// Created once when the class is first used and shared by both isolated item classes, so all
    /// of them read and write the same user store.
    /// </summary>
    internal static IsolatedStorageFile m_domainStore = IsolatedStorageFile.GetUserStoreForDomain();

    public IsolatedFolder( string folderName )
    {
      if( folderName == null )
        throw new ArgumentNullException( "folderName" );

      // Unlike a file name, an empty or whitespace-only folder name is allowed and becomes the
      // root.
      folderName = folderName.Trim();
      if( folderName.IndexOfAny( InvalidChars ) != -1 )
        throw new ArgumentException( "The folder name contains invalid characters.", "folderName" );

      // For example, with '\' as separator, "docs/sub" becomes "\docs\sub\" and an empty string
      // becomes "\", the root.
      folderName = folderName.Replace( Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar );
      folderName = ( folderName.StartsWith( Path.DirectorySeparatorChar.ToString() ) ) ? folderName : Path.DirectorySeparatorChar + folderName;
      folderName = ( folderName.EndsWith( Path.DirectorySeparatorChar.ToString() ) ) ? folderName : folderName + Path.DirectorySeparatorChar;

      m_fullName = folderName;

      if( m_fullName == Path.DirectorySeparatorChar.ToString() )
      {
        m_name = string.Empty;
        m_isRoot = true;
      }
      else
      {
        // The name is the last segment once the trailing separator is trimmed, e.g. "sub" for
        // "\docs\sub\".
        m_name = Xceed.Utils.Strings.StringCheck.ReplaceNull( Path.GetFileName( m_fullName.TrimEnd( Path.DirectorySeparatorChar ) ) );
      }
    }

    protected override FileSystemItem[] DoGetChildItems( FileSystemEventsSession session )
    {
      try
      {
        IsolatedStorageFile storageFile = IsolatedFolder.m_domainStore;
        // The store returns bare names rather than paths, so each one is prefixed with this
        // folder's full name to build the child item.
        string[] storageFileNames = storageFile.GetFileNames( this.FullName + "*" );
        string[] storageFolderNames = storageFile.GetDirectoryNames( this.FullName + "*" );

        // Folders fill the start of the array and files follow them.
        FileSystemItem[] items = new FileSystemItem[ storageFolderNames.Length + storageFileNames.Length ];

        for( int index = 0; index < storageFolderNames.Length; index++ )
        {
          items[ index ] = new IsolatedFolder( this.FullName + storageFolderNames[ index ] );
        }

        for( int index = 0; index < storageFileNames.Length; index++ )
        {
          items[ storageFolderNames.Length + index ] = new IsolatedFile( this.FullName + storageFileNames[ index ] );
        }

        return items;
      }
      catch( IsolatedStorageException ex )
      {
        throw new FileSystemException( "The list of child items could not be retrieved from the folder.", this, ex );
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

        if( !this.Exists )
        {
          // A folder not in the store only changes its path; the separator is appended to keep the
          // trailing-separator rule.
          m_fullName = this.ParentFolder.FullName + value + Path.DirectorySeparatorChar;
          m_name = value;
          return;
        }

        string parentFolderName = this.ParentFolder.FullName;
        IsolatedFolder newFolder = new IsolatedFolder( parentFolderName + value );
        newFolder.Create();

        // Each child is moved into the new folder before the old one is deleted; if a move or the
        // delete throws, the exception propagates and the cached names keep the old path.
        foreach( FileSystemItem item in this.GetItems( false ) )
        {
          item.MoveTo( newFolder, true );
        }
        this.Delete();

        // If we came here, the Delete happened without error
        // Assign the new values.
        m_fullName = newFolder.FullName;
        m_name = newFolder.Name;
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
        throw new FileSystemInternalException("DoLastAccessDateTime should never be called since DoHasLastAccessDateTime returns false.");
      }
      set
      {
        throw new FileSystemInternalException("DoLastAccessDateTime should never be called since DoHasLastAccessDateTime returns false.");
      }
    }

    protected override AbstractFolder DoParentFolder
    {
      get
      {
        // For example, "\docs\sub\" trims to "\docs\sub", whose directory "\docs" becomes
        // "\docs\"; "\docs\" yields the root, and the root itself trims to empty and has no
        // parent.
        string parentFolderName = this.FullName.TrimEnd( Path.DirectorySeparatorChar );
        
        if( parentFolderName.Length == 0 )
          return null;

        parentFolderName = Xceed.Utils.Strings.StringCheck.ReplaceNull( Path.GetDirectoryName( parentFolderName ) );
        if( ( parentFolderName == null ) || ( parentFolderName.Length == 0 ) )
          return null;

        return new IsolatedFolder( parentFolderName );
      }
    }

    protected override AbstractFolder DoRootFolder
    {
      get
      {
        return new IsolatedFolder( string.Empty );
      }
    }

    protected override bool DoExists
    {
      get
      {
        // The root always exists, so the store is not asked.
        if( this.IsRoot )
          return true;

        try
        {
          string folderName = this.FullName.TrimEnd( Path.DirectorySeparatorChar );
          IsolatedStorageFile storageFile = IsolatedFolder.m_domainStore;
          // The trailing separator is trimmed before the lookup; a non-empty match list means the
          // folder exists, and a missing path or store error means it does not.
          return storageFile.GetDirectoryNames( folderName ).Length != 0;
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

      // The null check lets an item whose parent is null, such as the root, pass.
      if( ParentFolder != null && !ParentFolder.Exists )
        throw new FileSystemInternalException( "An unexpected attempt was made to create an item in a folder that does not exist.", this );

      try
      {
        // The store gets the trimmed name, e.g. "\docs\sub\" is created as "\docs\sub".
        string folderName = this.FullName.TrimEnd( Path.DirectorySeparatorChar );
        IsolatedStorageFile storageFile = IsolatedFolder.m_domainStore;
        storageFile.CreateDirectory( folderName );
      }
      catch( IsolatedStorageException ex )
      {
        throw new FileSystemException( "The physical folder represented by the item could not be created.", this, ex );
      }
    }

    protected override void DoRefresh( FileSystemEventsSession session )
    {
      // Only existence is checked, since a folder caches nothing else.
      if( !this.Exists )
        throw new ItemDoesNotExistException( this );
    }

    protected override AbstractFile DoGetFile( FileSystemEventsSession session, string fileName )
    {
      // FullName already ends with a separator, so the child name is appended directly.
      return new IsolatedFile( this.FullName + fileName );
    }

    protected override AbstractFolder DoGetFolder( FileSystemEventsSession session, string folderName )
    {
      return new IsolatedFolder( this.FullName + folderName );
    }

    protected override bool IsSameAs( FileSystemItem target )
    {
      if( target == null )
        return false;

      // Items match only by full path and only against other isolated folders.
      return ( target is IsolatedFolder ) ? this.FullName == target.FullName : false;
    }

    protected override bool IsPathRooted( string path )
    {
      return false;
    }

    protected internal override void DoDelete( FileSystemEventsSession session )
    {
      if( !this.Exists )
        throw new ItemDoesNotExistException( this );

      try
      {
        string folderName = this.FullName.TrimEnd( Path.DirectorySeparatorChar );
        IsolatedStorageFile storageFile = IsolatedFolder.m_domainStore;
        storageFile.DeleteDirectory( folderName );
      }
      catch( IsolatedStorageException ex )
      {
        throw new FileSystemException( "The physical folder represented by the item could not be deleted.", this, ex );
      }
    }

    private string m_name = string.Empty;
    private string m_fullName = string.Empty;
  }
}
