/*
 * Pass-through stream that forwards reads, writes, seeks and property access to the wrapped
 * stream, checking first that it has not been closed. Closing it only detaches the wrapper: the
 * inner stream is neither flushed nor closed. The wrapper can therefore be handed to code that
 * closes its stream, while the underlying stream stays usable by whoever holds it.
 */
using System.Runtime.CompilerServices;

namespace Xceed.Utils.Streams
{
  internal class TransientStream : System.IO.Stream
  {
    // constructors
    public TransientStream( System.IO.Stream innerStream )
    {
      if( innerStream == null )
        throw new System.ArgumentNullException( "innerStream" );

      // The wrapper does not take ownership: nothing in this class ever closes this stream.
      m_innerStream = innerStream;
    }


    private TransientStream()
    {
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
      CheckIfDisposed();
      return m_innerStream.Read( buffer, offset, count );
    }


    public override void Write( byte[] buffer, int offset, int count )
    {
      CheckIfDisposed();
      m_innerStream.Write( buffer, offset, count );
    }


    /// <summary>
    /// Single-byte calls are forwarded directly to the inner stream's own ReadByte and WriteByte.
    /// </summary>
    public override int ReadByte()
    {
      CheckIfDisposed();
      return m_innerStream.ReadByte();
    }


    public override void WriteByte( byte value )
    {
      CheckIfDisposed();
      m_innerStream.WriteByte( value );
    }


    public override void Close()
    {
      Dispose( true );
      System.GC.SuppressFinalize( this );
    }
    ~TransientStream()
    {
      Dispose( false );
    }
    /// <summary>
    /// Unlike the other wrappers here, disposal never touches the inner stream. It only drops the
    /// reference, so later reads, writes, seeks and property reads throw ObjectDisposedException.
    /// </summary>
    protected virtual void Dispose( bool disposing )
    {
      if( !m_disposed )
      {
        m_innerStream = null;
        m_disposed = true;
      }
    }

    private void CheckIfDisposed()
    {
      if( m_disposed )
      {
        throw new System.ObjectDisposedException( "TransientStream", "Cannot access a stream once it has been closed." );
      }
    }



    // fields
    private bool m_disposed = false;
    private System.IO.Stream m_innerStream = null;
  }
}
