/*
 * Exposes a caller's Stream as an AbstractFile whose parent is a SingleFileFolder made for it.
 * Name, attributes and dates are held in fields, the file exists while a stream reference is held,
 * and Delete drops that reference for good. Reading and writing hand out MemoryHandlerStream
 * wrappers around the same stream. The m_readRef and m_writeRef counts allow at most one open
 * wrapper at a time, reading or writing, and drop again when a wrapper raises ClosingStream.
 */
using System;
using System.IO;

using Xceed.Utils;
using Xceed.Utils.Streams;
using Xceed.FileSystem;

namespace Xceed.FileSystem
{
  /// <summary>
  /// Reprensts a wrapper to any <see cref="System.IO.Stream"/> object.
  /// </summary>
  /// <remarks>
  /// You can use a <see cref="StreamFile"/> object to get a container when you only have a stream object.
  /// </remarks>
  public class StreamFile
    : AbstractFile
  {
    /// <summary>
    /// Initializes a new <see cref="StreamFile"/> with the specified <see cref="Stream"/> object.
    /// </summary>
    /// <param name="stream">The <see cref="Stream"/> you need a file system interface for.</param>
    public StreamFile( Stream stream )
    {
      if( stream == null )
        throw new System.ArgumentNullException( "stream", "The stream parameter cannot be null. You must provide a valid stream." );

      m_stream = stream;
      // Without a name the file is called "SF" followed by its hash code.
      m_name = "SF" + this.GetHashCode( ).ToString( );
      // The folder keeps a reference back to this file and lists it as its only child.
      m_parentFolder = new SingleFileFolder( this );
    }

    /// <summary>
    /// Initializes a new <see cref="StreamFile"/> with the specified <see cref="Stream"/> object and name.
    /// </summary>
    /// <param name="stream">The <see cref="Stream"/> you need a file system interface for.</param>
    /// <param name="name">The file name that represents the stream. This name will appear as the StreamFile's name.</param>
    public StreamFile( Stream stream, string name )
    {
      if( stream == null )
        throw new System.ArgumentNullException( "stream", "The stream parameter cannot be null. You must provide a valid stream." );
      if( name == null || name.Length == 0 )
        throw new System.ArgumentNullException( "name", "The name parameter cannot be empty or null. You must provide a valid name." );

      m_stream = stream;
      m_name = name;
      m_parentFolder = new SingleFileFolder( this );
    }

    #region DoName Property (AbstractFile Member)
    protected override string DoName
    {
      get
      {
        return m_name;
      }

      set
      {
        if( value == null || value.Length == 0 )
          throw new System.ArgumentNullException( "name", "The name parameter cannot be empty or null. You must provide a valid name." );

        m_name = value;
      }
    }
    #endregion

    #region DoFullName Property (AbstractFile Member)
    protected override string DoFullName
    {
      get
      {
        // Joins the folder's "SFF<hash>:\" with this name, e.g. a stream named "data.zip" gets
        // "SFF<hash>:\data.zip", the exact string the folder's DoGetFile expects.
        return ParentFolder.FullName + Name;
      }
    }
    #endregion

    #region DoAttributes Property (AbstractFile Member)
    protected override FileAttributes DoAttributes
    {
      get
      {
        return m_attributes;
      }

      set
      {
        // Refused only while a writer is open; an already read-only file still rejects new writers
        // in DoOpenWrite and deletion in DoDelete.
        if( ( value & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly && m_writeRef > 0 )
          throw new FileSystemException( "A StreamFile cannot be set read-only while it is opened for writing" );

        m_attributes = value;
      }
    }
    #endregion

    #region DoCreationDateTime Property (AbstractFile Member)
    protected override DateTime DoCreationDateTime
    {
      get
      {
        return m_creationDateTime;
      }

      set
      {
        m_creationDateTime = value;
      }
    }
    #endregion

    #region DoLastWriteDateTime Property (AbstractFile Member)
    protected override DateTime DoLastWriteDateTime
    {
      get
      {
        return m_lastWriteDateTime;
      }

      set
      {
        m_lastWriteDateTime = value;
      }
    }
    #endregion

    #region DoLastAccessDateTime Property (AbstractFile Member)
    protected override DateTime DoLastAccessDateTime
    {
      get
      {
        return m_lastAccessDateTime;
      }

      set
      {
        m_lastAccessDateTime = value;
      }
    }
    #endregion

    #region DoParentFolder Property (AbstractFile Member)
    protected override AbstractFolder DoParentFolder
    {
      get
      {
        return m_parentFolder;
      }
    }
    #endregion

    #region DoRootFolder Property (AbstractFile Member)
    protected override AbstractFolder DoRootFolder
    {
      get
      {
        return ParentFolder.RootFolder;
      }
    }
    #endregion

    #region DoExists Property (AbstractFile Member)
    protected override bool DoExists
    {
      get
      {
        // True until DoDelete clears the stream reference.
        return ( m_stream != null );
      }
    }
    #endregion

    #region Size Property (AbstractFile Member)

    protected override long DoSize
    {
      get
      {
        if( !Exists )
          throw new ItemDoesNotExistException( this );

        // A non-seekable stream has no known length, so -1 is returned instead.
        if( m_stream.CanSeek )
          return m_stream.Length;

        return -1;
      }
    }

    #endregion

    #region DoRefresh Method (AbstractFile Member)
    protected override void DoRefresh( FileSystemEventsSession session )
    {
      // There is nothing to reload; only existence is checked.
      if( !Exists )
        throw new ItemDoesNotExistException( this );
    }
    #endregion

    #region DoDelete Method (AbstractFile Member)
    protected internal override void DoDelete( FileSystemEventsSession session )
    {
      if( !Exists )
        throw new ItemDoesNotExistException( this );

      // Encapsulated stream cannot be deleted if
      // the file is readonly. By definition, a
      // StreamFile cannot be readonly if we're
      // writing in it.
      if( ( Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
        throw new ItemIsReadOnlyException( this );

      // Only the reference is dropped; the stream is not closed or flushed here.
      m_stream = null;
    }
    #endregion

    #region DoCreate Method (AbstractFile Member)
    protected internal override void DoCreate( FileSystemEventsSession session )
    {
      if( Exists )
        throw new ItemAlreadyExistsException( this );

      // Reached only after Delete: a StreamFile cannot get a stream back, so it cannot be created
      // again.
      throw new FileSystemNotSupportedException( "You cannot recreate a StreamFile once it is destroyed.", this );
    }
    #endregion

    #region IsSameAs Method (FileSystemItem Member)
    protected override bool IsSameAs( FileSystemItem target )
    {
      return( target == this );
    }
    #endregion

    #region IsPathRooted Method (AbstractFile Member)
    protected override bool IsPathRooted( string path )
    {
      return true;
    }
    #endregion

    #region DoOpenRead Method
    protected override System.IO.Stream DoOpenRead( FileSystemEventsSession session, System.IO.FileShare share )
    {
      if( !Exists )
        throw new ItemDoesNotExistException( this );

      if( !m_stream.CanRead )
        throw new FileSystemNotSupportedException( "The attached stream does not support reading.", this );

      // Together with the checks in DoOpenWrite, these keep m_readRef plus m_writeRef at most one,
      // which OnClosingStream relies on.
      if( m_writeRef > 0 )
        throw new FileSystemNotSupportedException( "Cannot read and write at the same time from a StreamFile.", this );

      if( m_readRef > 0 )
        throw new FileSystemNotSupportedException( "Cannot open a StreamFile for reading more than once at a time.", this );

      // Each reader starts at the beginning when the stream can seek; otherwise reading continues
      // from wherever the stream now is.
      if( m_stream.CanSeek )
        m_stream.Seek( 0, System.IO.SeekOrigin.Begin );

      MemoryHandlerStream retVal = new MemoryHandlerStream( m_stream, true, false );

      // Counted before the handler is attached; closing the wrapper raises ClosingStream, which
      // undoes this.
      m_readRef++;
      retVal.ClosingStream += new Xceed.Utils.Streams.ClosingStreamEventHandler( OnClosingStream );

      return retVal;
    }
    #endregion

    #region DoOpenWrite Method
    protected override System.IO.Stream DoOpenWrite( FileSystemEventsSession session, bool overwrite, System.IO.FileShare share )
    {
      if( !Exists )
        throw new ItemDoesNotExistException( this );

      // Read-only blocks writing, which is why DoAttributes can refuse read-only only while a
      // writer is open.
      if( ( Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
        throw new ItemIsReadOnlyException( this );

      if( !m_stream.CanWrite )
        throw new FileSystemNotSupportedException( "The attached stream does not support writing.", this );

      if( m_readRef > 0 )
        throw new FileSystemNotSupportedException( "Cannot read and write at the same time from a StreamFile.", this );

      if( m_writeRef > 0 )
        throw new FileSystemNotSupportedException( "Cannot open a StreamFile for writing more than once at a time.", this );

      if( m_stream.CanSeek )
      {
        // Overwrite truncates a seekable stream to zero length; otherwise writing appends at the
        // end. A non-seekable stream keeps its current position either way.
        if( overwrite )
        {
          m_stream.SetLength( 0 );
          m_stream.Flush( );
        }
        else
          m_stream.Seek( 0, System.IO.SeekOrigin.End );
      }

      MemoryHandlerStream retVal = new MemoryHandlerStream( m_stream, false, true );
      m_writeRef++;
      retVal.ClosingStream += new Xceed.Utils.Streams.ClosingStreamEventHandler( OnClosingStream );

      return retVal;
    }
    #endregion

    #region OnClosingStream Method
    /// <summary>
    /// Since at most one wrapper is open, a non-zero read count means the reader is closing;
    /// otherwise it is the writer.
    /// </summary>
    private void OnClosingStream( object sender, EventArgs args )
    {
      if( m_readRef > 0 )
        m_readRef--;
      else
        m_writeRef--;
    }
    #endregion

    private Stream m_stream = null;
    /// <summary>
    /// Number of open read wrappers, zero or one; m_writeRef below follows the same rule for
    /// writers.
    /// </summary>
    private int m_readRef = 0;
    private int m_writeRef = 0;
    private SingleFileFolder m_parentFolder = null;
    private string m_name = string.Empty;
    private FileAttributes m_attributes = FileAttributes.Normal;
    private DateTime m_creationDateTime = System.DateTime.Now;
    private DateTime m_lastWriteDateTime = System.DateTime.Now;
    private DateTime m_lastAccessDateTime = System.DateTime.Now;
  }
}
