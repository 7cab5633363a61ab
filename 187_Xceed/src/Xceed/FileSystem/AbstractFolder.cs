/*
 * Gives the file system's folders their public operations: each one checks its arguments, opens a
 * FileSystemEventsSession on a FileSystemEvents, and hands the work to a protected Do method or a
 * private path resolver. The short overloads supply a fresh FileSystemEvents and null user data.
 * Exceptions leave through PrepareException, which tags file system exceptions with this folder
 * and wraps non-public ones. Relative names are resolved one segment at a time by recursion,
 * through the subclass's DoGetFolder and DoGetFile. Copy and move first queue items on the session
 * with BuildList, then run ListCopyTo or ListMoveTo inside AutoBatchUpdate scopes on the root
 * folders involved.
 */
using System;
using System.IO;
using System.Collections;

using Xceed.Utils.Exceptions;
using Xceed.Utils.Strings;

namespace Xceed.FileSystem
{
  /// <summary>
  /// Subclasses supply child listing and lookup of a child by name through the three abstract Do
  /// members; listing, path resolution, copy and move are built on top of them.
  /// </summary>
  public abstract class AbstractFolder : FileSystemItem
  {
    protected AbstractFolder()
		{
		}


		#region PROPERTIES

    /// <summary>
    /// Reads DoIsRoot, which by default returns m_isRoot; any exception is converted by
    /// PrepareException before it leaves.
    /// </summary>
    public bool IsRoot
		{
			get
			{
				try
				{
					return this.DoIsRoot;
				}
				catch( Exception except )
				{
          throw this.PrepareException( except );
				}
			}
		}

    #endregion PROPERTIES

		#region CREATE METHODS

    /// <summary>
    /// Uses a new FileSystemEvents with no handlers attached and null user data.
    /// </summary>
    public AbstractFile CreateFile( string relativeName, bool replaceIfExists )
		{
			FileSystemEvents events = new FileSystemEvents();
      return this.CreateFile( events, null, relativeName, replaceIfExists );
		}

    public AbstractFile CreateFile( FileSystemEvents events, object userData, string relativeName, bool replaceIfExists )
		{
			if( events == null )
				throw new ArgumentNullException("events");

      // Resolved before the try block, so name validation errors from GetFile are not passed
      // through PrepareException here.
      AbstractFile file = this.GetFile( relativeName );

			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );
				// The session treats this folder, not the new file, as the current item while the
				// file is being prepared.
				session.CurrentItem = this;

        // Brackets the whole operation in a batch update on this folder's root; disposal calls
        // EndUpdate even when an exception escapes.
        using( new AutoBatchUpdate( this.RootFolder, events, userData ) )
				{
					if( file.Exists )
					{
            if ( !replaceIfExists )
							throw new ItemAlreadyExistsException (file);

						Boolean continueWork;
						// The delete is retried while session.OnException returns true; when it
						// returns false the method gives up and returns null instead of throwing.
						do
						{
							try
							{
								file.DoDelete( session );
								continueWork = false;
							}
							catch( Exception except )
							{
								continueWork = session.OnException( except );
								if( !continueWork )
									return null;
							}
						}
						while( continueWork );
					}

          // Created with the session's events and user data, so handlers see the same context as
          // the delete.
          file.Create( session.Events, session.UserData );
          return file;
				}
			}
			catch( Exception except )
			{
        throw this.PrepareException( except );
			}
		}


    public AbstractFolder CreateFolder( string relativeName )
		{
			FileSystemEvents events = new FileSystemEvents();
      return this.CreateFolder( events, null, relativeName );
		}

    public AbstractFolder CreateFolder( FileSystemEvents events, object userData, string relativeName )
		{
			if( events == null )
				throw new ArgumentNullException("events");

      // Unlike CreateFile, an existing folder is not an error: it is returned unchanged and
      // nothing is recreated.
      AbstractFolder folder = this.GetFolder( relativeName );

			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );
				session.CurrentItem = this;

        using( new AutoBatchUpdate( this.RootFolder, events, userData ) )
				{
					if( folder.Exists )
						return folder;

          folder.Create( session.Events, session.UserData );
          return folder;
				}
			}
			catch( Exception except )
			{
        throw this.PrepareException( except );
			}
		}

		#endregion CREATE METHODS

		#region GET METHODS

    public AbstractFile GetFile( string relativeName )
		{
			FileSystemEvents events = new FileSystemEvents();
      return this.GetFile( events, null, relativeName );
		}

    public AbstractFile GetFile( FileSystemEvents events, object userData, string relativeName )
		{
			if( events == null )
				throw new ArgumentNullException("events");

			if( relativeName == null )
				throw new ArgumentNullException ("relativeName");

			// Surrounding whitespace is dropped before every check, so "  a.txt " is handled as
			// "a.txt".
			relativeName = relativeName.Trim();

			if( relativeName.Length == 0 )
				throw new ArgumentException ("The relative name is empty or contains only whitespace.", "relativeName");

			if( relativeName.IndexOfAny( InvalidChars ) != -1 )
        throw new ArgumentException ("The relative name contains invalid characters.", "relativeName");

      // A name ending in the primary separator, such as "sub\", names a folder and is refused for
      // a file.
      if ( relativeName.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
				throw new ArgumentException ("The relative name specifies a folder without a file name.", "relativeName");

			// Rootedness is decided by the subclass; DiskFile reports a name with a leading
			// separator as not rooted, so the resolver can map it to this folder's root.
			if( this.IsPathRooted( relativeName ) )
				throw new ArgumentException ("The relative name cannot be an absolute path.", "relativeName");

			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );
				session.CurrentItem = this;

        // The resolver walks the path and returns an item object that may not exist yet.
        return this.GetFileFromRelativeName( session, relativeName );
			}
			catch( Exception except )
			{
        throw this.PrepareException( except );
			}
		}

    public AbstractFolder GetFolder( string relativeName )
		{
			FileSystemEvents events = new FileSystemEvents();
			return this.GetFolder( events, null, relativeName );
		}

		/// <summary>
		/// Same checks as GetFile except a trailing separator is allowed, since "sub\" is a valid
		/// folder name.
		/// </summary>
		public AbstractFolder GetFolder( FileSystemEvents events, object userData, string relativeName )
		{
			if( events == null )
				throw new ArgumentNullException("events");

			if( relativeName == null )
				throw new ArgumentNullException ("relativeName");

			relativeName = relativeName.Trim();

			if( relativeName.Length == 0 )
				throw new ArgumentException ("The relative name is empty or contains only whitespace.", "relativeName");

			if( relativeName.IndexOfAny( InvalidChars ) != -1 )
				throw new ArgumentException ("The relative name contains invalid characters.", "relativeName");

			if( this.IsPathRooted( relativeName ) )
				throw new ArgumentException ("The relative name cannot be an absolute path.", "relativeName");

			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );
				session.CurrentItem = this;

        return this.GetFolderFromRelativeName( session, relativeName );
			}
			catch( Exception except )
			{
        throw this.PrepareException( except );
			}
		}

		#endregion GET METHODS

		#region OTHER METHODS

    /// <summary>
    /// Short form with a fresh FileSystemEvents and null user data.
    /// </summary>
    public AbstractFile[] GetFiles( bool recursive, params object[] filters )
		{
			FileSystemEvents events = new FileSystemEvents();
      return this.GetFiles( events, null, recursive, filters );
		}

    public AbstractFile[] GetFiles( FileSystemEvents events, object userData, bool recursive, params object[] filters )
		{
			if( events == null )
				throw new ArgumentNullException("events");

      // Existence is checked before the try block, so ItemDoesNotExistException reaches the caller
      // unwrapped.
      if( !this.Exists )
        throw new ItemDoesNotExistException( this );

			// The loose params values are turned into Filter objects once here and reused for the
			// whole walk.
			Filter[] nFilters = Filter.GetFiltersFromParams( filters );

			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );

        // No CurrentItem is set on this session, unlike in the create and get methods.
        return this.DoGetFiles( session, recursive, nFilters );
			}
			catch( Exception except )
			{
        throw this.PrepareException( except );
			}
		}


    public AbstractFolder[] GetFolders( bool recursive, params object[] filters )
		{
			FileSystemEvents events = new FileSystemEvents();
      return this.GetFolders( events, null, recursive, filters );
		}

    public AbstractFolder[] GetFolders( FileSystemEvents events, object userData, bool recursive, params object[] filters )
		{
			if( events == null )
				throw new ArgumentNullException("events");

      if( !this.Exists )
        throw new ItemDoesNotExistException( this );

			Filter[] nFilters = Filter.GetFiltersFromParams( filters );

			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );

        return this.DoGetFolders( session, recursive, nFilters );
			}
			catch( Exception except )
			{
        throw this.PrepareException( except );
			}
		}


    public FileSystemItem[] GetItems( bool recursive )
		{
			FileSystemEvents events = new FileSystemEvents();
      return this.GetItems( events, null, recursive );
		}

    /// <summary>
    /// Lists the children of this folder, and with recursive set, every descendant as well.
    /// </summary>
    public FileSystemItem[] GetItems( FileSystemEvents events, object userData, bool recursive )
		{
			if( events == null )
				throw new ArgumentNullException("events");

			try
			{
				Boolean continueWork;
				FileSystemEventsSession session = events.CreateSession( this, userData );

        // Each failure is offered to session.OnException: true retries DoGetItems from scratch,
        // false ends the loop.
        do
				{
					continueWork = false;

					try
					{
            return this.DoGetItems( session, recursive );
					}
          catch ( Exception except )
					{
						continueWork = session.OnException( except );
					}
				}
        while( continueWork );

        // Reached only when a failure was not retried, so the caller gets an empty array instead
        // of an exception.
        return new FileSystemItem[0];
      }
			catch( Exception except )
			{
        throw this.PrepareException( except );
			}
		}

		#endregion OTHER METHODS

		#region COPY METHODS

    /// <summary>
    /// Copies only files: BuildList is called with includeFolders false, so no folder item is
    /// queued by this method.
    /// </summary>
    public void CopyFilesTo( AbstractFolder destinationFolder, bool recursive, bool replaceExistingFiles, params object[] filters )
		{
			FileSystemEvents events = new FileSystemEvents();
			this.CopyFilesTo( events, null, destinationFolder, recursive, replaceExistingFiles, filters );
		}

		public void CopyFilesTo( FileSystemEvents events, object userData, AbstractFolder destinationFolder, bool recursive, bool replaceExistingFiles, params object[] filters )
		{
      if( destinationFolder == null )
        throw new ArgumentNullException( "destinationFolder" );

			if( events == null )
				throw new ArgumentNullException("events");

			Filter[] nFilters = Filter.GetFiltersFromParams( filters );

			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );

        // The list is built in forward order, with each source item paired with its same-named
        // item in the destination.
        this.BuildList( session, destinationFolder, true, recursive, false, nFilters );

        // Only the destination root is batched, because copying changes nothing on the source
        // side.
        using( new AutoBatchUpdate( destinationFolder.RootFolder, events, userData ) )
        {
          // Returning inside the using block still disposes the batch, so EndUpdate runs when
          // nothing matched.
          if( session.IsEmpty )
            return;

          this.ListCopyTo( session, replaceExistingFiles );
        }
			}
			catch( Exception except )
			{
        throw this.PrepareException( except );
			}
		}

		#endregion COPY METHODS

		#region MOVE METHODS

    public void MoveFilesTo( AbstractFolder destinationFolder, bool recursive, bool replaceExistingFiles, params object[] filters )
		{
			FileSystemEvents events = new FileSystemEvents();
			this.MoveFilesTo( events, null, destinationFolder, recursive, replaceExistingFiles, filters );
		}

		public void MoveFilesTo( FileSystemEvents events, object userData, AbstractFolder destinationFolder, bool recursive, bool replaceExistingFiles, params object[] filters )
		{
      if( destinationFolder == null )
        throw new ArgumentNullException( "destinationFolder" );

			if( events == null )
				throw new ArgumentNullException("events");

			Filter[] nFilters = Filter.GetFiltersFromParams( filters );

			try
			{
				FileSystemEventsSession session = events.CreateSession( this, userData );

        // The list is built in backward order, so a folder's contents are queued before the folder
        // itself.
        this.BuildList( session, destinationFolder, false, recursive, false, nFilters );

        // A move changes both trees, so both roots are batched; the nested scopes end in reverse
        // order, destination first.
        using( new AutoBatchUpdate( this.RootFolder, events, userData ) )
        using( new AutoBatchUpdate( destinationFolder.RootFolder, events, userData ) )
				{
          if( session.IsEmpty )
            return;

          this.ListMoveTo( session, replaceExistingFiles );
				}
			}
			catch( Exception except )
			{
        throw this.PrepareException( except );
			}
		}

		#endregion MOVE METHODS

    #region Temporary Items

    /// <summary>
    /// The name is "XFS" plus a new GUID's text plus ".tmp", so a clash with an existing file is
    /// unlikely.
    /// </summary>
    public AbstractFile CreateTempFile()
    {
      string name = "XFS";
      Guid guid = Guid.NewGuid();

      AbstractFile tempFile = GetFile( name + guid.ToString() + ".tmp" );

      try
      {
        tempFile.Create();
        return tempFile;
      }
      catch ( Exception e )
      {
        // Any failure of Create is reported with this message, whatever its actual cause.
        throw new FileSystemInternalException( "Generated temporary filename was not unique.", tempFile, e );
      }
    }

    #endregion Temporary Items

		#region DoXXXX METHODS

    /// <summary>
    /// Copying a folder only creates the destination folder and gives it this folder's properties;
    /// children are not copied here, and an existing destination is left untouched.
    /// </summary>
    protected override void DoCopyTo( FileSystemEventsSession session, FileSystemItem destination, bool replaceExistingFiles )
		{
      if( !this.Exists )
        throw new ItemDoesNotExistException( this );

			if( !destination.Exists )
			{
        FileSystemEvents events = session.Events;

        // Create and ApplyPropertiesTo each run as their own sub-operation; the finally blocks
        // make sure every Begin is matched by an End even when one throws.
        events.BeginSubOperation();

        try
        {
          destination.Create( events, session.UserData );
        }
        finally
        {
          events.EndSubOperation();
        }

        events.BeginSubOperation();

        try
        {
          this.ApplyPropertiesTo( session.Events, session.UserData, destination );
        }
        finally
        {
          events.EndSubOperation();
        }
      }
		}

		/// <summary>
		/// Subclasses can override this; the default reports m_isRoot.
		/// </summary>
		protected virtual bool DoIsRoot
		{
			get
			{
				return m_isRoot;
			}
		}

    /// <summary>
    /// Must return the direct children of this folder only; recursion is done by DoGetItems.
    /// </summary>
    protected abstract FileSystemItem[] DoGetChildItems( FileSystemEventsSession session );
    protected abstract AbstractFile DoGetFile( FileSystemEventsSession session, string fileName );
    protected abstract AbstractFolder DoGetFolder( FileSystemEventsSession session, string folderName );

    /// <summary>
    /// Resolves one leading segment per call. Example: "a\b\c.txt" gives "a", then "b\c.txt" on
    /// child a, then "c.txt" on b, where DoGetFile is finally called.
    /// </summary>
    private AbstractFile GetFileFromRelativeName( FileSystemEventsSession session, string relativeName )
		{
			// Alternate separators become the primary one, so every later check only has to test
			// one character.
			relativeName = relativeName.Replace( Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar );

      if ( relativeName.StartsWith( Path.DirectorySeparatorChar.ToString() ) )
			{
				// A leading separator means the path starts at the root folder, and the separator
				// is stripped there.
				return this.RootFolder.GetFileFromRelativeName( session, relativeName.Remove( 0, Path.DirectorySeparatorChar.ToString().Length ) );
			}
			else if( relativeName.StartsWith( "." + Path.DirectorySeparatorChar ) )
			{
        // "." followed by a separator is dropped, and resolution continues on this same folder.
        return this.GetFileFromRelativeName( session, relativeName.Remove( 0, ( ".".Length + Path.DirectorySeparatorChar.ToString().Length ) ) );
			}
      else if ( relativeName.StartsWith( ".." + Path.DirectorySeparatorChar ) )
      {
				// ".." moves to the parent; a folder without a parent cannot resolve it and
				// throws.
				if( this.ParentFolder == null )
					throw new FileSystemException("GetFile was called with a relative name refering to the folder's parent (\"..\") on a folder that has no parent.", this);

        return this.ParentFolder.GetFileFromRelativeName( session, relativeName.Remove( 0, ( "..".Length + Path.DirectorySeparatorChar.ToString().Length ) ) );
      }

			// For a bare name such as "c.txt" the directory part is empty, so the code skips to
			// the direct file lookup below.
			string folderName = StringCheck.ReplaceNull( Path.GetDirectoryName( relativeName ) );
			
			if( folderName.Length != 0 )
			{
				folderName = folderName.EndsWith( Path.DirectorySeparatorChar.ToString() ) ? folderName : folderName + Path.DirectorySeparatorChar;
				// firstFolderName is the text up to the first separator: "a" for "a\b\c.txt".
				string firstFolderName = folderName.Substring( 0, folderName.IndexOf( Path.DirectorySeparatorChar ) );
				string nextRelativeName = relativeName.Remove( 0, relativeName.IndexOf( Path.DirectorySeparatorChar ) + 1 );

        // A scan notice is raised only when the next step goes down into the child; it is skipped
        // when the rest climbs with ".." or jumps to the root.
        if ( !nextRelativeName.StartsWith( ".." + Path.DirectorySeparatorChar ) && 
             !nextRelativeName.StartsWith( Path.DirectorySeparatorChar.ToString() ) )
        {
          session.OnScanningFolder( this );
        }
        
        // The child folder object is obtained without checking that it exists, so the walk can
        // reach items that are yet to be created.
        AbstractFolder childFolder = this.DoGetFolder( session, firstFolderName );

				return childFolder.GetFileFromRelativeName( session, nextRelativeName );
			}

      session.OnScanningFolder( this );
			
			return this.DoGetFile( session, relativeName );
		}

    /// <summary>
    /// Same walk as for files, but the last segment is looked up with DoGetFolder.
    /// </summary>
    private AbstractFolder GetFolderFromRelativeName( FileSystemEventsSession session, string relativeName )
		{
			relativeName = relativeName.Replace( Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar );

      if ( relativeName.StartsWith( Path.DirectorySeparatorChar.ToString() ) )
			{
				return this.RootFolder.GetFolderFromRelativeName( session, relativeName.Remove( 0, Path.DirectorySeparatorChar.ToString().Length ) );
			}
			else if( relativeName.StartsWith( "." + Path.DirectorySeparatorChar ) )
			{
        return this.GetFolderFromRelativeName( session, relativeName.Remove( 0, ( ".".Length + Path.DirectorySeparatorChar.ToString().Length ) ) );
			}
			else if( relativeName.StartsWith( ".." + Path.DirectorySeparatorChar ) )
			{
				if( this.ParentFolder == null )
					throw new FileSystemException("GetFolder was called with a relative name refering to the folder's parent (\"..\") on a folder that has no parent.", this);

        return this.ParentFolder.GetFolderFromRelativeName( session, relativeName.Remove( 0, ( "..".Length + Path.DirectorySeparatorChar.ToString().Length ) ) );
			}
			
			// A separator is appended so IndexOf always finds one. Example: "a\b" becomes "a\b\";
			// the rest "b\" is passed to child a, where the rest becomes empty.
			relativeName = relativeName.EndsWith( Path.DirectorySeparatorChar.ToString() ) ? relativeName : relativeName + Path.DirectorySeparatorChar;

			string nextRelativeName;
			
			nextRelativeName = relativeName.Remove( 0, relativeName.IndexOf( Path.DirectorySeparatorChar ) + 1 );

			if( nextRelativeName.Length != 0 )
			{
				string folderName = relativeName.Substring( 0, relativeName.IndexOf( Path.DirectorySeparatorChar ) );

        if ( !nextRelativeName.StartsWith( ".." + Path.DirectorySeparatorChar ) && 
             !nextRelativeName.StartsWith( Path.DirectorySeparatorChar.ToString() ) )
        {
          session.OnScanningFolder( this );
        }

        AbstractFolder childFolder = this.DoGetFolder( session, folderName );
				
				return childFolder.GetFolderFromRelativeName( session, nextRelativeName );
			}

      // With no segments left, the trailing separator is removed and the plain name, such as "b",
      // is looked up.
      relativeName = relativeName.TrimEnd( Path.DirectorySeparatorChar );
			
      session.OnScanningFolder( this );
			
			return this.DoGetFolder( session, relativeName );
		}


    /// <summary>
    /// Lists through the public GetItems, so every folder level gets its own retry handling from
    /// session.OnException.
    /// </summary>
    protected virtual AbstractFile[] DoGetFiles( FileSystemEventsSession session, bool recursive, Filter[] filters )
		{
      FileSystemItem[] items = this.GetItems( session.Events, session.UserData, false );

			ArrayList GetFilesResult = new ArrayList();

			foreach( FileSystemItem item in items )
			{
        AbstractFile itemAsFile = item as AbstractFile;
				if( itemAsFile != null )
				{
          // Filters are applied to files only; subfolders are entered whether or not they match.
          if ( Filter.IsItemMatchingAll( item, filters ) )
            {
              GetFilesResult.Add( itemAsFile );
          }
				}
				else
				{
          AbstractFolder itemAsFolder = item as AbstractFolder;
					if( itemAsFolder != null )
					{
						if( recursive )
						{
							// Recursion calls DoGetFiles directly; GetItems still raises
							// ItemDoesNotExistException for a missing subfolder, but that
							// exception is offered to session.OnException first.
							GetFilesResult.AddRange( itemAsFolder.DoGetFiles( session, true, filters ) );
						}
					}
				}
			}

			return (AbstractFile[])GetFilesResult.ToArray( typeof( AbstractFile ) );
		}


    /// <summary>
    /// Each folder is added before its descendants, and recursion goes into every subfolder even
    /// when that subfolder failed the filters.
    /// </summary>
    protected virtual AbstractFolder[] DoGetFolders( FileSystemEventsSession session, bool recursive, Filter[] filters )
		{
      FileSystemItem[] items = this.GetItems( session.Events, session.UserData, false );

			ArrayList GetFoldersResult = new ArrayList();

			foreach( FileSystemItem item in items )
			{
        AbstractFolder itemAsFolder = item as AbstractFolder;
				if( itemAsFolder != null )
				{
          if ( Filter.IsItemMatchingAll( item, filters ) )
					{
						GetFoldersResult.Add( itemAsFolder );
					}

					if( recursive )
					{
						GetFoldersResult.AddRange( itemAsFolder.DoGetFolders( session, true, filters ) );
					}
				}
			}

			return (AbstractFolder[])GetFoldersResult.ToArray( typeof( AbstractFolder ) );
		}


    /// <summary>
    /// With recursive set, all direct children come first, then each subfolder's descendants in
    /// turn: children [f1, d1, d2] give f1, d1, d2, then d1's items, then d2's.
    /// </summary>
    protected virtual FileSystemItem[] DoGetItems( FileSystemEventsSession session, bool recursive )
		{
      if( !this.Exists )
        throw new ItemDoesNotExistException( this );

      // The scan notice is raised before DoGetChildItems is asked for the children.
      session.OnScanningFolder( this );

      FileSystemItem[] children = this.DoGetChildItems( session );

			if( recursive )
      {
        ArrayList items = new ArrayList();
        items.AddRange( children );

        foreach( FileSystemItem child in children )
				{
          AbstractFolder childFolder = child as AbstractFolder;
          if( childFolder != null )
            items.AddRange( childFolder.DoGetItems( session, true ) );
        }

        return (FileSystemItem[])items.ToArray( typeof( FileSystemItem ) );
      }
      else
      {
        return children;
      }
		}


    /// <summary>
    /// Queues the items to process on the session through OnNewItemToProcess, pairing each source
    /// item with the same-named item under destination, or with null when destination is null.
    /// </summary>
    protected internal override void BuildList( FileSystemEventsSession session, FileSystemItem destination, bool forward, bool recursive, bool includeFolders, Filter[] filters )
		{
      // Only direct children are fetched; deeper levels are reached by recursive BuildList calls.
      FileSystemItem[] items = this.GetItems( session.Events, session.UserData, false );

			// Forward order queues this folder, then its files, then its subfolders, so a queued
			// folder comes before its contents.
			if( forward )
			{
				if( includeFolders && Filter.IsItemMatchingAll( this, filters ) )
				{
          session.OnNewItemToProcess( this, destination );
				}

				foreach( FileSystemItem item in items )
				{
          AbstractFile itemAsFile = item as AbstractFile;
					if( itemAsFile != null )
					{
            if ( destination != null )
              itemAsFile.BuildList( session, ( (AbstractFolder)destination ).GetFile( itemAsFile.Name ), false, false, false, filters );
            else
              itemAsFile.BuildList( session, null , false, false, false, filters );
          }
				}

				foreach( FileSystemItem item in items )
				{
          AbstractFolder itemAsFolder = item as AbstractFolder;
					if( itemAsFolder != null )
					{
						if( recursive )
						{
              if ( destination != null )
                itemAsFolder.BuildList( session, ( (AbstractFolder)destination ).GetFolder( itemAsFolder.Name ), true, true, includeFolders, filters );
              else
                itemAsFolder.BuildList( session, null, true, true, includeFolders, filters );
            }
            else if( includeFolders && Filter.IsItemMatchingAll( itemAsFolder, filters ) )
            {
              if ( destination != null )
                session.OnNewItemToProcess( itemAsFolder, ( (AbstractFolder)destination ).GetFolder( itemAsFolder.Name ) );
              else
                session.OnNewItemToProcess( itemAsFolder, null );
            }
          }
				}
			}
			else //backward
			{
				foreach( FileSystemItem item in items )
				{
          AbstractFolder itemAsFolder = item as AbstractFolder;
					if( itemAsFolder != null )
					{
						if( recursive )
						{
              if ( destination != null )
                itemAsFolder.BuildList( session, ( (AbstractFolder)destination ).GetFolder( itemAsFolder.Name ), false, true, includeFolders, filters );
              else
                itemAsFolder.BuildList( session, null, false, true, includeFolders, filters );
            }
            else if( includeFolders && Filter.IsItemMatchingAll( itemAsFolder, filters ) )
            {
              if ( destination != null )
                session.OnNewItemToProcess( itemAsFolder, ( (AbstractFolder)destination ).GetFolder( itemAsFolder.Name ) );
              else
                session.OnNewItemToProcess( itemAsFolder, null );
            }
          }
				}

				foreach( FileSystemItem item in items )
				{
          AbstractFile itemAsFile = item as AbstractFile;
					if( itemAsFile != null )
					{
            if ( destination != null )
              itemAsFile.BuildList( session, ( (AbstractFolder)destination ).GetFile( itemAsFile.Name ), false, false, false, filters );
            else
              itemAsFile.BuildList( session, null, false, false, false, filters );
          }
				}

				if( includeFolders && Filter.IsItemMatchingAll( this, filters ) )
				{
          session.OnNewItemToProcess( this, destination );
				}
			}
		}

    /// <summary>
    /// Returns the exception to throw; callers write "throw PrepareException(...)".
    /// </summary>
    private Exception PrepareException( Exception except )
		{
      FileSystemException fsExcept = except as FileSystemException;

			if( fsExcept != null )
			{
				// The Item of a file system exception is set to this folder only when it has none,
				// so a more specific item set deeper down is kept.
				if( fsExcept.Item == null )
					fsExcept.Item = this;

        return fsExcept;
			}

      // Public exceptions are returned as they are.
      if ( ExceptionFilter.IsPublicException( except ) )
        return except;

      // All other exceptions are encapsulated.
      else
        return new FileSystemInternalException( this, except );
    }

    #endregion DoXXXX METHODS

    /// <summary>
    /// Starts false; a subclass sets it to mark an instance as the root.
    /// </summary>
    protected bool m_isRoot = false;
  }
}
