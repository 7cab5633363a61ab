/*
 * Wraps the stream of an archive's current disk file and forwards the standard stream calls to it.
 * When a read comes back empty, a write reaches the split size, or a spanning write fails with an
 * IOException, it moves to another disk file through ChangeDisk. The handler's CurrentDiskNumber
 * and CurrentZipFile are the shared state that ChangeDisk moves forward. The constructor used
 * decides whether disk files are opened for reading or for writing. Lock caps how many more bytes
 * Read may return, and every member throws once the stream is disposed.
 */
using System;
using System.IO;

using Xceed.FileSystem;
using Xceed.Compression;
using Xceed.Utils.Exceptions;

namespace FenraTor
{
  internal class ZipStream : Stream
  {
    #region Fields
    private bool m_disposed = false;
    /// <summary>
    /// Its Events and UserData are passed on when ChangeDisk reopens a disk file, and the session
    /// is handed to the handler on disk changes and on release.
    /// </summary>
    private FileSystemEventsSession m_session = null;
    private ZipHandler m_handler = null;
    private Stream m_innerStream = null;
    /// <summary>
    /// True only for streams built by the three-argument constructor; it decides how ChangeDisk
    /// reopens files and whether Dispose releases the handler.
    /// </summary>
    private bool m_writing = false;
    /// <summary>
    /// When false, Write moves a block that would cross the split size to the next disk whole
    /// instead of splitting it.
    /// </summary>
    private bool m_allowBreak = true;
    /// <summary>
    /// Set by Lock; while true, m_lockCount holds the bytes Read may still return and shrinks with
    /// each read.
    /// </summary>
    private bool m_locked = false;
    private Int64 m_lockCount = 0;
    #endregion Fields

    #region Constructors

    public ZipStream( FileSystemEventsSession session, ZipHandler handler )
    {
      if( handler == null )
      {
        throw new ArgumentNullException( "handler" );
      }

      m_innerStream = handler.CurrentZipFile.OpenRead();
      m_session = session;
      m_handler = handler;
    }

    /// <summary>
    /// The int argument is never read; it only tells this write-mode overload apart.
    /// </summary>
    public ZipStream( FileSystemEventsSession session, ZipHandler handler, int dummy )
    {
      if( handler == null )
      {
        throw new ArgumentNullException( "handler" );
      }

      AbstractFile currentFile = handler.CurrentZipFile;

      if( currentFile.Exists == false )
      {
        currentFile.Create();
      }

      m_innerStream = currentFile.OpenWrite( true );

      m_session = session;
      m_handler = handler;

      m_writing = true;
    }
    #endregion

    #region Properties

    public override bool CanRead
    {
      get
      {
        CheckIfDisposed();
        return m_innerStream.CanRead;
      }
    }
    public override bool CanSeek
    {
      get
      {
        CheckIfDisposed();
        return m_innerStream.CanSeek;
      }
    }
    public override bool CanWrite
    {
      get
      {
        CheckIfDisposed();
        return m_innerStream.CanWrite;
      }
    }

    public override Int64 Length
    {
      get
      {
        CheckIfDisposed();
        return m_innerStream.Length;
      }
    }
    public override Int64 Position
    {
      get
      {
        CheckIfDisposed();
        return m_innerStream.Position;
      }
      set
      {
        CheckIfDisposed();
        m_innerStream.Position = value;
      }
    }

    /// <summary>
    /// The setter only swaps the reference, so the old stream stays open; null is rejected.
    /// </summary>
    public Stream InnerStream
    {
      get
      {
        CheckIfDisposed();
        return m_innerStream;
      }
      set
      {
        CheckIfDisposed();
        if( value == null )
        {
          throw new ArgumentNullException( "InnerStream", "The new inner stream cannot be null." );
        }

        m_innerStream = value;
      }
    }

    public bool AllowBreak
    {
      get
      {
        CheckIfDisposed();
        return m_allowBreak;
      }
      set
      {
        CheckIfDisposed();
        m_allowBreak = value;
      }
    }

    #endregion Properties

    #region Methods

    public override void Flush()
    {
      CheckIfDisposed();
      m_innerStream.Flush();
    }

    public override Int64 Seek( Int64 offset, SeekOrigin origin )
    {
      CheckIfDisposed();
      return m_innerStream.Seek( offset, origin );
    }

    public override void SetLength( Int64 value )
    {
      CheckIfDisposed();
      m_innerStream.SetLength( value );
    }

    /// <summary>
    /// Under a lock, the request is clipped to what is left: with 100 bytes left and count 4096,
    /// count becomes 100, and with 0 left Read returns 0 without touching the inner stream.
    /// </summary>
    public override int Read( byte[] buffer, int offset, int count )
    {
      CheckIfDisposed();

      if( m_locked == true )
      {
        if( m_lockCount == 0 )
        {
          return 0;
        }

        if( count > m_lockCount )
        {
          count = ( int )m_lockCount;
        }
      }

      int read = m_innerStream.Read( buffer, offset, count );

      // An empty read on a multi-disk archive, before its last disk, moves on to the next disk
      // and repeats the read there.
      if( read == 0 && count > 0 && m_handler.LastDiskNumber > 0 && this.DiskNumber < m_handler.LastDiskNumber )
      {
        this.ChangeDisk( this.DiskNumber + 1, DiskRequiredReason.Reading );

        return Read( buffer, offset, count );
      }

      if( m_locked == true )
      {
        m_lockCount -= read;
      }

      return read;
    }

    /// <summary>
    /// With SplitSize 1000, Position 900 and count 300, 100 bytes finish this disk, then the
    /// recursive call sees Position equal to 1000, changes disk and writes the remaining 200.
    /// </summary>
    public override void Write( byte[] buffer, int offset, int count )
    {
      CheckIfDisposed();

      if( m_handler.SplitSize > 0 )
      {
        if( ( m_innerStream.Position == m_handler.SplitSize ) ||
             ( m_allowBreak == false && ( m_innerStream.Position + count ) > m_handler.SplitSize ) )
        {
          this.ChangeDisk( this.DiskNumber + 1, DiskRequiredReason.SplitSizeReached );
        }

        if( ( m_innerStream.Position + count ) > m_handler.SplitSize )
        {
          // Without breaks the disk was already changed above, so a block that still overflows is
          // larger than a whole disk.
          if( m_allowBreak == false )
          {
            throw new ZipIOException( "The split size is too small." );
          }

          int chunk = ( int )( m_handler.SplitSize - m_innerStream.Position );

          this.InternalWrite( buffer, offset, chunk );

          this.Write( buffer, offset + chunk, count - chunk );

          return;
        }
      }

      this.InternalWrite( buffer, offset, count );
    }

    /// <summary>
    /// The finally restores breaking even if Write throws.
    /// </summary>
    public void WriteNoBreak( byte[] buffer, int offset, int count )
    {
      m_allowBreak = false;
      try
      {
        this.Write( buffer, offset, count );
      }
      finally
      {
        m_allowBreak = true;
      }
    }

    /// <summary>
    /// With spanning on, each write is flushed so that a full disk fails here. The IOException then
    /// moves to the next disk and the same block is written again, looping until it succeeds.
    /// Without spanning the exception is rethrown.
    /// </summary>
    private void InternalWrite( byte[] buffer, int offset, int count )
    {
      bool retry = false;
      do
      {
        retry = false;

        try
        {
          m_innerStream.Write( buffer, offset, count );
          if( m_handler.AllowSpanning )
          {
              m_innerStream.Flush();
          }
        }
        catch( IOException )
        {
          if( m_handler.AllowSpanning == false )
          {
            throw;
          }

          this.ChangeDisk( this.DiskNumber + 1, DiskRequiredReason.DiskFull );

          retry = true;
        }
      } while( retry );
    }

    internal int DiskNumber
    {
      get
      {
        CheckIfDisposed();
        return m_handler.CurrentDiskNumber;
      }
    }

    /// <summary>
    /// A negative count is rejected, and a disk number of -1 stops the lock.
    /// </summary>
    internal void Lock( long lockCount )
    {
      if( lockCount < 0 )
      {
        ExceptionThrower.ThrowArgumentOutOfRangeException( "lockCount", lockCount, "The lock count cannot be less than zero." );
      }

      if( this.DiskNumber == -1 )
      {
        throw new InvalidOperationException( "Cannot lock while current disk number is unknown." );
      }

      m_locked = true;
      m_lockCount = lockCount;
    }

    /// <summary>
    /// When writing and nothing has reached the current file yet, that file is deleted and the
    /// target lowered by one, so from disk 3 a request for 4 becomes 3. The new file is then opened
    /// in the same mode as before.
    /// </summary>
    internal void ChangeDisk( int diskNumber, DiskRequiredReason reason )
    {
      bool truncate = false;

      if( m_writing == true && m_innerStream.Position == 0 )
      {
        truncate = true;
      }

      this.m_innerStream.Close();

      if( truncate == true )
      {
        m_handler.CurrentZipFile.Delete();
        diskNumber--;
      }

      m_handler.ChangeDisk( m_session as ZipEventsSession, diskNumber, reason );

      AbstractFile newFile = m_handler.CurrentZipFile;
      
      if( m_writing == true )
      {
        if( newFile.Exists == false )
        {
          newFile.Create();
        }

        m_innerStream = newFile.OpenWrite( m_session.Events, m_session.UserData, true );
      }
      else
      {
        m_innerStream = newFile.OpenRead( m_session.Events, m_session.UserData );
      }
    }

    public override void Close()
    {
      Dispose( true );
      GC.SuppressFinalize( this );
    }

    /// <summary>
    /// Runs only once. Reading streams also release the session from the handler, and any later
    /// member access throws through CheckIfDisposed.
    /// </summary>
    protected virtual void Dispose( bool disposing )
    {
      if( !m_disposed )
      {
        if( disposing )
        {
          m_innerStream.Close();

          if( !m_writing )
          {
            m_handler.ReleaseStream( m_session );
          }
        }

        m_innerStream = null;
        m_disposed = true;
      }

    }

    private void CheckIfDisposed()
    {
      if( m_disposed )
      {
        throw new ObjectDisposedException( "TransientStream", "Cannot access a stream once it has been closed." );
      }
    }
    #endregion Methods
  }
}
