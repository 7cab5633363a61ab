/*
 * Represents one folder inside a zip archive as an AbstractFolder. Each instance holds an item
 * handler for its path and the zip handler for the archive. GetUpdatedItemHandler fetches the item
 * again by path whenever the held one has become invalid. Paths are normalized to start and end
 * with the directory separator, and the root is the lone separator, which is what the root checks
 * compare with. Create and delete are bracketed by AddRefModify and ReleaseModify on the zip
 * handler, and every failure passes through PrepareException. Children, parents and the root come
 * back as new ZippedFolder, ZippedFile or ZipArchive wrappers over handler items.
 */
namespace FenraTor
{
  using System;
  using System.Collections;
  using System.IO;
  using Xceed.Utils.Exceptions;
  using Xceed.Utils.Strings;
  using Xceed.FileSystem;

  public class ZippedFolder : AbstractFolder
  {
    /// <summary>
    /// May be replaced by GetUpdatedItemHandler once it becomes invalid.
    /// </summary>
    internal ZipItemHandler m_itemHandler = null;
    /// <summary>
    /// Internal, so the ZipArchive subclass forwards its settings through this same handler.
    /// </summary>
    internal ZipHandler     m_zipHandler  = null;

    public ZippedFolder( AbstractFile zipFile, string folderName )
      : this( new FileSystemEvents(), null, zipFile, folderName )
    {
    }

    public ZippedFolder( FileSystemEvents events, object userData, AbstractFile zipFile, string folderName )
    {
      Licenser.CheckLicense();

      if( events == null )
        throw new ArgumentNullException( "events" );
      if( zipFile == null )
        throw new ArgumentNullException( "zipFile" );
      if( folderName == null )
        throw new ArgumentNullException( "folderName" );

      // Trimming comes before the empty and invalid-character checks, so a name of only spaces is
      // reported as empty.
      folderName = folderName.Trim();
      if( folderName.Length == 0 )
        throw new ArgumentException( "The folder name is empty or contains only whitespace.", "folderName" );
      if( folderName.IndexOfAny( InvalidChars ) != -1 )
        throw new ArgumentException( "The folder name contains invalid characters.", "folderName" );

      // Convert all alternate directory seperator characters to the normal one.
      folderName = folderName.Replace( System.IO.Path.AltDirectorySeparatorChar, System.IO.Path.DirectorySeparatorChar );

      // Make sure that the folder name starts with a directory seperator character.
      if( !folderName.StartsWith( System.IO.Path.DirectorySeparatorChar.ToString() ) )
        folderName = System.IO.Path.DirectorySeparatorChar.ToString() + folderName;

      // Make sure that the folder name ends with a directory seperator character.
      if( !folderName.EndsWith( System.IO.Path.DirectorySeparatorChar.ToString() ) )
        folderName += System.IO.Path.DirectorySeparatorChar.ToString();

      // The session exists only to obtain the zip handler and is not kept.
      FileSystemEventsSession session = events.CreateSession( this, userData );

      // Each constructor gets its zip handler through ZipHandler.GetZipHandler, and the finalizer
      // gives it back with RemoveZipHandler.
      m_zipHandler  = ZipHandler.GetZipHandler( session, zipFile );
      m_itemHandler = m_zipHandler.GetItem( folderName );

      // FullName reads the handler's path, so a folder name that normalizes to the lone separator
      // marks the root.
      if( this.FullName == System.IO.Path.DirectorySeparatorChar.ToString() )
        m_isRoot = true;
    }

    /// <summary>
    /// The root maps to the archive comment, and any other folder maps to its own entry comment.
    /// </summary>
    public virtual string Comment
    {
      get
      {
        try
        {
          if( this.FullName == System.IO.Path.DirectorySeparatorChar.ToString() )
            return m_zipHandler.ZipComment;
          else
          {
            ZipItemHandler itemHandler = this.GetUpdatedItemHandler();

            return itemHandler.FileComment;
          }
        }
        catch( Exception ex )
        {
          throw this.PrepareException( ex );
        }
      }

      set
      {
        try
        {
          if( this.FullName == System.IO.Path.DirectorySeparatorChar.ToString() )
            m_zipHandler.ZipComment = value;
          else
          {
            ZipItemHandler itemHandler = this.GetUpdatedItemHandler();

            itemHandler.FileComment = value;
          }
        }
        catch( Exception ex )
        {
          throw this.PrepareException( ex );
        }
      }
    }

    /// <summary>
    /// The handler's number is shifted up by one, so 0 is reported as disk 1, matching the
    /// one-based numbers in DiskRequiredEventArgs. The root uses the archive's last disk.
    /// </summary>
    public virtual int DiskNumber
    {
      get
      {
        try
        {
          if( m_isRoot )
            return ( m_zipHandler.LastDiskNumber + 1 );
          else
          {
            return ( this.GetUpdatedItemHandler().DiskNumber + 1 );
          }
        }
        catch( Exception ex )
        {
          throw this.PrepareException( ex );
        }
      }
    }

    /// <summary>
    /// Wraps a handler that already exists, without path normalization, and marks the root in the
    /// same way as the public constructor.
    /// </summary>
    internal ZippedFolder( ZipItemHandler item )
    {
      if( item == null )
        throw new ArgumentNullException( "item" );

      m_itemHandler = item;
      m_zipHandler  = ZipHandler.GetZipHandler( m_itemHandler.ZipHandler );

      if( m_itemHandler.FullName == System.IO.Path.DirectorySeparatorChar.ToString() )
        m_isRoot = true;
    }

    ~ZippedFolder()
    {
      ZipHandler.RemoveZipHandler( m_zipHandler );
    }

    /// <summary>
    /// For "\docs\img\", GetDirectoryName gives "\docs\img" and GetFileName then gives "img". For
    /// the root "\", GetDirectoryName yields null, which ReplaceNull handles.
    /// </summary>
    protected override string DoName
    {
      get
      {
        try
        {
          return StringHelper.ReplaceNull( System.IO.Path.GetFileName( System.IO.Path.GetDirectoryName( this.GetUpdatedItemHandler().FullName ) ) );
        }
        catch( Exception ex )
        {
          throw this.PrepareException( ex );
        }
      }

      set
      {
        try
        {
          ZipItemHandler item = this.GetUpdatedItemHandler();

          // The new path is the parent's path plus the name plus a separator: parent "\docs\" and
          // "pics" give "\docs\pics\".
          item.FullName = this.ParentFolder.FullName + value + System.IO.Path.DirectorySeparatorChar.ToString();
        }
        catch( Exception ex )
        {
          throw this.PrepareException( ex );
        }
      }
    }

    protected override string DoFullName
    {
      get
      {
        try
        {
          return this.GetUpdatedItemHandler().FullName;
        }
        catch( Exception ex )
        {
          throw this.PrepareException( ex );
        }
      }
    }

    protected override FileAttributes DoAttributes
    {
      get
      {
        try
        {
          return this.GetUpdatedItemHandler().FileAttributes;
        }
        catch( Exception ex )
        {
          throw this.PrepareException( ex );
        }
      }

      set
      {
        try
        {
          this.GetUpdatedItemHandler().FileAttributes = value;
        }
        catch( Exception ex )
        {
          throw this.PrepareException( ex );
        }
      }
    }

    /// <summary>
    /// Returning false tells the base class not to use DoCreationDateTime, which throws.
    /// </summary>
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
        throw new FileSystemInternalException( "DoCreationDateTime should never be called since DoHasCreationDateTime returns false." );
      }

      set
      {
        throw new FileSystemInternalException( "DoCreationDateTime should never be called since DoHasCreationDateTime returns false." );
      }
    }

    protected override DateTime DoLastWriteDateTime
    {
      get
      {
        try
        {
          return this.GetUpdatedItemHandler().LastModifiedDateTime;
        }
        catch( Exception ex )
        {
          throw this.PrepareException( ex );
        }
      }

      set
      {
        try
        {
          // DateTime.MinValue is skipped, leaving the stored time unchanged.
          if ( value != DateTime.MinValue )
            this.GetUpdatedItemHandler().LastModifiedDateTime = value;
        }
        catch( Exception ex )
        {
          throw this.PrepareException( ex );
        }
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
        throw new FileSystemInternalException( "DoLastAccessDateTime should never be called since DoHasLastAccessDateTime returns false." );
      }

      set
      {
        throw new FileSystemInternalException( "DoLastAccessDateTime should never be called since DoHasLastAccessDateTime returns false." );
      }
    }

    protected override AbstractFolder DoParentFolder
    {
      get
      {
        try
        {
          // A parent that is the root comes back as a ZipArchive, so archive-level members work on
          // it. Null means this folder has no parent.
          ZipItemHandler parentItem = m_zipHandler.GetParent( this.FullName );
          if( parentItem != null )
          {
            if( parentItem.FullName == System.IO.Path.DirectorySeparatorChar.ToString() )
              return new ZipArchive( parentItem );
            else
              return new ZippedFolder( parentItem );
          }

          return null;
        }
        catch( Exception ex )
        {
          throw this.PrepareException( ex );
        }
      }
    }

    protected override AbstractFolder DoRootFolder
    {
      get
      {
        try
        {
          // Always wraps the handler's root item as a ZipArchive.
          return new ZipArchive( this.GetUpdatedItemHandler().Root );
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }
    }

    protected override bool DoExists
    {
      get
      {
        try
        {
          // A throwaway session is used so that Refresh can reload the archive before the check,
          // which makes the answer reflect the zip file's current state.
          FileSystemEvents events  = new FileSystemEvents();
          FileSystemEventsSession session = events.CreateSession( this, null );

          m_zipHandler.Refresh( session );

          return this.GetUpdatedItemHandler().Exists;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }
    }

    protected override FileSystemItem[] DoGetChildItems
    ( FileSystemEventsSession session )
    {
      try
      {
        // Each handler child becomes a ZippedFolder or a ZippedFile, keeping the handler's order.
        ZipItemHandler[] childItems = this.GetUpdatedItemHandler().ChildItems;
        ArrayList resultItems       = new ArrayList( childItems.Length );

        foreach( ZipItemHandler item in childItems )
        {
          if( item.IsFolder )
            resultItems.Add( new ZippedFolder( item ) );
          else
            resultItems.Add( new ZippedFile( item ) );
        }

        return ( FileSystemItem[] )
          resultItems.ToArray( typeof( FileSystemItem ) );
      }
      catch( Exception except )
      {
        throw this.PrepareException( except );
      }
    }

    protected override AbstractFile DoGetFile
    ( FileSystemEventsSession session, string fileName )
    {
      try
      {
        // Missing file will be take care of by a call to Exists
        // when outside.
        return new ZippedFile( m_zipHandler.GetItem( this.FullName + fileName ) );
      }
      catch( Exception except )
      {
        throw this.PrepareException( except );
      }
    }

    protected override AbstractFolder DoGetFolder
    ( FileSystemEventsSession session, string folderName )
    {
      try
      {
        string fullName;
        // An empty name resolves to this folder's own path. Otherwise a trailing separator is
        // added to match the folder path form.
        if( folderName.Length == 0 )
          fullName = this.FullName;
        else
          fullName = this.FullName + folderName + System.IO.Path.DirectorySeparatorChar.ToString();

        // Missing folder will be take care of by a call to Exists
        // when outside.

        return new ZippedFolder( m_zipHandler.GetItem( fullName ) );
      }
      catch( Exception except )
      {
        throw this.PrepareException( except );
      }
    }

    protected internal override void DoCreate( FileSystemEventsSession session )
    {
      try
      {
        // Both Exists checks refresh the archive first, through DoExists.
        if( this.Exists )
          throw new ItemAlreadyExistsException( this );

        if ( ( this.ParentFolder != null ) && ( !this.ParentFolder.Exists ) )
          throw new FileSystemInternalException ( "An unexpected attempt was made to create an item in a folder that does not exist.", this );

        // Both existence checks come before the modify reference is taken. The finally block
        // releases that reference even if Create throws.
        m_zipHandler.AddRefModify( session );

        try
        {
          this.GetUpdatedItemHandler().Create();
        }
        finally
        {
          m_zipHandler.ReleaseModify( session );
        }
      }
      catch( Exception except )
      {
        throw this.PrepareException( except );
      }
    }

    protected internal override void DoDelete( FileSystemEventsSession session )
    {
      try
      {
        if( !this.Exists )
          throw new ItemDoesNotExistException( this );

        // A read-only folder is refused before the archive is opened for modification.
        if( ( this.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
          throw new ItemIsReadOnlyException( this, null );

        m_zipHandler.AddRefModify( session );

        try
        {
          this.GetUpdatedItemHandler().Delete();
        }
        finally
        {
          m_zipHandler.ReleaseModify( session );
        }
      }
      catch( Exception except )
      {
        throw this.PrepareException( except );
      }
    }

    protected override void DoRefresh
    ( FileSystemEventsSession session )
    {
      try
      {
        m_zipHandler.Refresh( session );

        // After a refresh, a folder whose path is gone is reported as missing rather than returned
        // silently.
        if( !m_zipHandler.ItemExists( this.FullName ) )
          throw new ItemDoesNotExistException( this );
      }
      catch( Exception except )
      {
        throw this.PrepareException( except );
      }
    }

    protected override void EnsureDateIsValid( DateTime value )
    {
      // Not wrapped by PrepareException, so the handler's exception reaches the caller unchanged.
      this.GetUpdatedItemHandler().EnsureDateIsValid ( value );
    } 

    protected override bool IsSameAs( FileSystemItem target )
    {
      if( target == null )
        return false;

      if( target is ZippedFolder )
      {
        ZippedFolder targetFolder = ( ZippedFolder )target;
        // Compares handler references, so two wrappers match only when they hold the same handler
        // object. Any ZippedFile target gives false.
        return ( this.m_itemHandler == targetFolder.m_itemHandler );
      }

      return false;
    }
    
    protected override bool IsPathRooted(string path)
    {
      // If this folder is the target of the DoTransferFrom method,
      // it means that we are paste items in an existing archive,
      // not extract items from it to the path.
      return false;
    }

    protected override void DoApplyPropertiesTo
    ( FileSystemEventsSession session, FileSystemItem targetItem )
    {
      try
      {
        // Only the comment is copied here, and only a FileSystemException is ignored. Any other
        // error goes through PrepareException and skips the base call.
        if( targetItem is ZippedFolder )
        {
          ZippedFolder targetZippedFolder = ( ZippedFolder )targetItem;

          try
          {
            targetZippedFolder.Comment = this.Comment;
          }
          catch( FileSystemException )
          {
            // Ignore failures when a property cannot be applied.
          }
        }
        else if( targetItem is ZippedFile )
        {
          // Allows to keep the comment of a zipped folder when 
          // it is pasted or dragged&dropped in an existing archive.
          ZippedFile targetZippedFile = ( ZippedFile )targetItem;

          try
          {
            targetZippedFile.Comment = this.Comment;
          }
          catch( FileSystemException )
          {
            // Ignore failures when a property cannot be applied.
          }
        }
      }
      catch( Exception except )
      {
        throw this.PrepareException( except );
      }

      // The base class applies the remaining properties after the comment.
      base.DoApplyPropertiesTo( session, targetItem );
    }

    internal ZipItemHandler GetUpdatedItemHandler()
    {
      // An invalid handler is looked up again by its old FullName, and the field is replaced with
      // the result.
      if( !m_itemHandler.Valid )
	      m_itemHandler = m_zipHandler.GetItem( m_itemHandler.FullName );

      return m_itemHandler;
    }

    /// <summary>
    /// Same steps as ZipArchive's version, except that a NotSupportedException is wrapped as
    /// FileSystemNotSupportedException tagged with this folder.
    /// </summary>
    private System.Exception PrepareException( System.Exception except )
    {
      FileSystemException fileSysExcept = except as FileSystemException;
      if( fileSysExcept != null )
      {
        ZipException zipExcept = except as ZipException;
        if( zipExcept != null && zipExcept.ZipFile == null )
          zipExcept.ZipFile = m_zipHandler.LastZipFile;

        if( fileSysExcept.Item == null )
          fileSysExcept.Item = this;

        return fileSysExcept;
      }
      else if( except is NotSupportedException )
      {
        return new FileSystemNotSupportedException( this, except );
      }
      else if( ExceptionClassifier.IsPublicException( except ) )
        return except;

      else  // Unhandled exception.
        return new FileSystemInternalException( this, except );
    }
  }
}
