/*
 * Presents one AbstractFile as the only child of a synthetic root folder. The folder is named
 * "SFF" plus its hash code, its full name adds ":\", it always exists, has no parent and is its
 * own root. Its dates are fixed at construction and every setter, Create and Delete throws, so
 * nothing about the folder can change. Lookups return the wrapped file only when asked for by its
 * exact full name, and Refresh is passed on to that file.
 */
using System;
using System.IO;

namespace Xceed.FileSystem
{
  internal class SingleFileFolder
    : AbstractFolder
  {
    public SingleFileFolder( AbstractFile file )
    {
      m_file = file;
      // Field initializers run before the constructor body, so m_creationDateTime already holds
      // the construction time and all three dates start equal.
      m_lastAccessDateTime = m_creationDateTime;
      m_lastWriteDateTime = m_creationDateTime;
    }

    #region DoName Property (AbstractFolder Member)

    protected override string DoName
    {
      get
      {
        return "SFF" + this.GetHashCode( ).ToString( );
      }

      set
      {
        throw new FileSystemInternalException( "Should have been caught since we are a root folder.", this );
      }
    }

    #endregion

    #region DoFullName Property (AbstractFolder Member)

    protected override string DoFullName
    {
      get
      {
        // The result is "SFF", the hash code digits, then ":\"; the wrapped file's full name is
        // built on it.
        return Name + ":\\";
      }
    }

    #endregion

    #region DoAttributes Property (AbstractFolder Member)

    protected override FileAttributes DoAttributes
    {
      get
      {
        // Fixed value; the setter below always throws.
        return( FileAttributes.Directory | FileAttributes.Normal );
      }

      set
      {
        throw new FileSystemInternalException( "Should have been caught since we are a root folder.", this );
      }
    }

    #endregion

    #region DoCreationDateTime Property (AbstractFolder Member)

    protected override DateTime DoCreationDateTime
    {
      get
      {
        return m_creationDateTime;
      }

      set
      {
        throw new FileSystemInternalException( "Should have been caught since we are a root folder.", this );
      }
    }

    #endregion

    #region DoLastWriteDateTime Property (AbstractFolder Member)

    protected override DateTime DoLastWriteDateTime
    {
      get
      {
        return m_lastWriteDateTime;
      }

      set
      {
        throw new FileSystemInternalException( "Should have been caught since we are a root folder.", this );
      }
    }

    #endregion

    #region DoLastAccessDateTime Property (AbstractFolder Member)

    protected override DateTime DoLastAccessDateTime
    {
      get
      {
        return m_lastAccessDateTime;
      }

      set
      {
        throw new FileSystemInternalException( "Should have been caught since we are a root folder.", this );
      }
    }

    #endregion

    #region DoParentFolder Property (AbstractFolder Member)

    protected override AbstractFolder DoParentFolder
    {
      get
      {
        return null;
      }
    }

    #endregion

    #region DoRootFolder Property (AbstractFolder Member)

    protected override AbstractFolder DoRootFolder
    {
      get
      {
        return this;
      }
    }

    #endregion

    #region DoExists Property (AbstractFolder Member)

    protected override bool DoExists
    {
      get
      {
        return true;
      }
    }

    #endregion

    #region DoDelete Method (AbstractFolder Member)

    protected internal override void DoDelete( FileSystemEventsSession session )
    {
      throw new FileSystemInternalException( "Should have been caught since we are a root folder.", this );
    }

    #endregion

    #region DoCreate Method (AbstractFolder Member)

    protected internal override void DoCreate( FileSystemEventsSession session )
    {
      throw new FileSystemInternalException( "Should have been caught since we are a root folder.", this );
    }

    #endregion

    #region DoRefresh Method (AbstractFolder Member)

    protected override void DoRefresh( FileSystemEventsSession session )
    {
      // The folder has no state of its own to reload, so refreshing it refreshes the file.
      if( m_file != null )
        m_file.Refresh( );
    }

    #endregion

    #region IsSameAs Method (FileSystemItem Member)

    protected override bool IsSameAs( FileSystemItem target )
    {
      // Reference equality: only this very instance counts as the same folder.
      return( target == this );
    }

    #endregion

    #region IsPathRooted Method (AbstractFolder Member)

    protected override bool IsPathRooted( string path )
    {
      // Every path is treated as rooted.
      return true;
    }

    #endregion

    #region GetChildItems Method (AbstractFolder Member)

    protected override FileSystemItem[] DoGetChildItems( FileSystemEventsSession session )
    {
      // Empty when there is no file or it no longer exists, as with a StreamFile whose stream was
      // dropped by Delete.
      if( m_file == null || !( m_file ).Exists )
        return new FileSystemItem[ 0 ];

      FileSystemItem[] files = new FileSystemItem[ 1 ];
      files[ 0 ] = m_file;

      return files;
    }

    #endregion

    #region DoGetFile Method (AbstractFolder Member)

    protected override AbstractFile DoGetFile( FileSystemEventsSession session, string fileName )
    {
      // fileName must equal the file's full name exactly, compared ordinally and case-sensitively:
      // "SFF" plus hash, ":\", then the file's name; a bare name such as "data.zip" is refused.
      if( m_file == null || m_file.FullName != fileName )
        throw new FileSystemNotSupportedException( "You can only get the original file from this root folder.", this );

      return m_file;
    }

    #endregion

    #region DoGetFolder Method (AbstractFolder Member)

    protected override AbstractFolder DoGetFolder( FileSystemEventsSession session, string folderName )
    {
      // There are no subfolders, so every folder lookup fails.
      throw new FileSystemNotSupportedException( "You can only get the original file from this root folder.", this );
    }

    protected override bool DoIsRoot
    {
      get
      {
        return true;
      }
    }

    #endregion

    private DateTime m_lastWriteDateTime;
    private DateTime m_lastAccessDateTime;
    /// <summary>
    /// Null is allowed; Refresh, child listing and file lookup all check for it.
    /// </summary>
    private AbstractFile m_file = null;
    private DateTime m_creationDateTime = System.DateTime.Now;
  }
}
