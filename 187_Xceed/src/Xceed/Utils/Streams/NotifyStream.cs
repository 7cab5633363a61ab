/*
 * Wraps a stream and raises events around its traffic. Each Write first validates its arguments,
 * then raises WritingToStream with the caller's data, then passes the data on. Each Read raises
 * ReadingFromStream with the bytes the inner stream returned. Closing raises ClosingStream after
 * the inner stream is closed. All events share one DataNotifyStreamArgs instance, created with the
 * user data given to the constructor. Its buffer fields are set just before a read or write
 * handler runs and cleared right after. Other members forward to the inner stream after a disposed
 * check.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xceed.Utils.Exceptions;

namespace Xceed.Utils.Streams
{
  internal class NotifyStream : System.IO.Stream
  {
    // constructors
    public NotifyStream( System.IO.Stream inner, object userData )
    {
      if( inner == null )
        throw new ArgumentNullException( "inner" );

      m_innerStream = inner;
      // A single args object is reused for every event, so a handler that keeps it past its call
      // sees the buffer already reset to null, 0 and 0.
      m_notifyStreamArgs = new DataNotifyStreamArgs( userData );
    }

    // properties
    public override bool CanRead
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream.CanRead;
      }
    }
    public override bool CanSeek
    {
      get
      {
        this.CheckIfDisposed();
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


    public override long Length
    {
      get
      {
        CheckIfDisposed();
        return m_innerStream.Length;
      }
    }


    public override long Position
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



    // methods
    public override void Flush()
    {
      CheckIfDisposed();
      m_innerStream.Flush();
    }


    public override long Seek( long offset, System.IO.SeekOrigin origin )
    {
      CheckIfDisposed();
      return m_innerStream.Seek( offset, origin );
    }


    public override void SetLength( long value )
    {
      CheckIfDisposed();
      m_innerStream.SetLength( value );
    }


    public override int Read( byte[] buffer, int offset, int count )
    {
      int read = m_innerStream.Read( buffer, offset, count );
      // The event gets the count actually read, not the count asked for, so at end of stream the
      // handlers are still called, with a count of zero.
      OnReadingFromStream( buffer, offset, read );

      return read;
    }


    public override void Write( byte[] buffer, int offset, int count )
    {
      CheckIfDisposed();

      if( !CanWrite )
      {
        throw new NotSupportedException( "The NotifyStream object does not support writing." );
      }

      if( buffer == null )
        throw new ArgumentNullException( "buffer" );
      if( offset < 0 )
        Xceed.Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException( "offset", offset, "The offset cannot be less than zero." );
      if( count < 0 )
        Xceed.Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException( "count", count, "The count cannot be less than zero." );
      if( count > ( ( buffer.Length ) - ( offset ) ) )
        Xceed.Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException( "count", count, "The count exceeds the buffer's remaining length after offset." );

      // Handlers run before the data reaches the inner stream and receive the caller's own array.
      // Any bytes they change in that slice are the bytes that get written.
      OnWritingToStream( buffer, offset, count );
      m_innerStream.Write( buffer, offset, count );
    }


    public event ReadingFromStreamEventHandler ReadingFromStream;
    public event WritingToStreamEventHandler WritingToStream;
    public event ClosingStreamEventHandler2 ClosingStream;


    public override void Close()
    {
      Dispose( true );
      System.GC.SuppressFinalize( this );
    }
    ~NotifyStream()
    {
      Dispose( false );
    }
    protected virtual void Dispose( bool disposing )
    {
      if( !m_disposed )
      {
        try
        {
          // Flush errors are swallowed so that a failing flush does not stop the close.
          Flush();
        }
        catch
        {
        }

        // The inner stream is closed and the closing event raised only on an explicit Close, never
        // from the finalizer.
        if( disposing )
        {
          m_innerStream.Close();

          OnClosingStream();
        }

        // Dropping the reference and setting the flag makes later calls that check for disposal
        // throw ObjectDisposedException, and makes a repeated close do nothing.
        m_innerStream = null;
        m_disposed = true;
      }
    }

    private void CheckIfDisposed()
    {
      if( m_disposed )
      {
        throw new ObjectDisposedException( "NotifyStream", "Cannot access a stream once it has been closed." );
      }
    }

    protected virtual void OnReadingFromStream( byte[] buffer, int offset, int count )
    {
      if( this.ReadingFromStream != null )
      {
        m_notifyStreamArgs.SetBuffer( buffer, offset, count );

        this.ReadingFromStream( this, m_notifyStreamArgs );

        m_notifyStreamArgs.ResetBuffer();
      }
    }
    protected virtual void OnWritingToStream( byte[] buffer, int offset, int count )
    {
      if( this.WritingToStream != null )
      {
        m_notifyStreamArgs.SetBuffer( buffer, offset, count );

        this.WritingToStream( this, m_notifyStreamArgs );

        m_notifyStreamArgs.ResetBuffer();
      }
    }
    protected virtual void OnClosingStream()
    {
      if( this.ClosingStream != null )
        this.ClosingStream( this, m_notifyStreamArgs );
    }



    // fields
    private bool m_disposed = false;
    private System.IO.Stream m_innerStream = null;
    private DataNotifyStreamArgs m_notifyStreamArgs = null;
  }
}
