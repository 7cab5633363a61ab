/*
 * Wraps another stream, decrypting bytes as they are read or encrypting them as they are written,
 * using a ZCrypt built from the password and user seed. In encrypt mode the constructor gets a
 * header from ZCrypt, and Write emits it once, ahead of the first payload bytes. In decrypt mode
 * ZCrypt is given the inner stream instead, and no header is written here. Length, Position, Seek
 * and SetLength pass straight to the inner stream, so they count raw bytes, header included.
 * Closing flushes and, unless Transient is set, closes the inner stream as well.
 */
namespace FenraTor 
{
  using System;
  using System.IO;
  using Utils = Xceed.Utils;

  internal class ZCryptStream : Stream
  {
    private bool m_disposed = false;
    private Stream m_innerStream = null;
    private ZCrypt m_zcrypt = null;
    /// <summary>
    /// When true, disposing leaves the inner stream open, so the caller can keep using it after
    /// this wrapper is closed.
    /// </summary>
    private bool m_transient = false;
    /// <summary>
    /// Starts as an empty array, so the length test in Write is safe in decrypt mode, where no
    /// header is produced.
    /// </summary>
    private byte[] m_header = new byte[ 0 ];
    private bool m_headerWritten = false;

    /// <summary>
    /// A null or empty password is rejected before the inner stream is stored. The encrypt flag
    /// picks which ZCrypt constructor runs and whether a header exists.
    /// </summary>
    public ZCryptStream( Stream inner, string password, long userSeed, bool encrypt )
    {
      if( inner == null )
        throw new ArgumentNullException( "inner" );
      if( password == null )
        throw new ArgumentNullException( "password" );
      if( password.Length == 0 )
        throw new ArgumentException( "The password is an empty string.", "password" );

      m_innerStream = inner;

      if( encrypt )
      {
        m_zcrypt = new ZCrypt( password, userSeed, out m_header );
      }
      else
      {
        // m_header keeps its empty array here, so Write never emits a header in decrypt mode.
        m_zcrypt = new ZCrypt( inner, password, userSeed );
      }
    }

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
        this.CheckIfDisposed();
        return m_innerStream.CanWrite;
      }
    }

    public override long Length
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream.Length;
      }
    }

    public override long Position
    {
      get
      {
        this.CheckIfDisposed();
        return m_innerStream.Position;
      }
      set
      {
        this.CheckIfDisposed();
        m_innerStream.Position = value;
      }
    }

    public bool Transient
    {
      get
      {
        this.CheckIfDisposed();
        return m_transient;
      }
      set
      {
        this.CheckIfDisposed();
        m_transient = value;
      }
    }

    public override void Flush()
    {
      this.CheckIfDisposed();
      m_innerStream.Flush();
    }

    public override long Seek(long offset, System.IO.SeekOrigin origin)
    {
      this.CheckIfDisposed();
      return m_innerStream.Seek(offset, origin);
    }

    public override void SetLength(long value)
    {
      this.CheckIfDisposed();
      m_innerStream.SetLength(value);
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
      this.CheckIfDisposed();

      if( !this.CanRead )
        throw new NotSupportedException( "The stream does not support reading." );
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );
      if( offset < 0 )
        Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException( "offset", offset, "The offset cannot be less than zero." );
      if( count < 0 )
        Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException( "count", count, "The count cannot be less than zero." );
      if( count > ( buffer.Length - offset ) )
        Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException( "count", count, "The count exceeds the buffer's remaining length after offset." );

      // A result of 0 means end of stream, so there is nothing to decrypt. Only the bytes actually
      // read are decrypted: asking for 100 and getting 40 passes 40 to Decrypt.
      int bytesRead = m_innerStream.Read( buffer, offset, count );
      if( bytesRead != 0 )
      {
        m_zcrypt.Decrypt( buffer, offset, bytesRead );
      }

      return bytesRead;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
      this.CheckIfDisposed();

      if( !this.CanWrite )
        throw new NotSupportedException( "The stream does not support writing." );
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );
      if( offset < 0 )
        Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException( "offset", offset, "The offset cannot be less than zero." );
      if( count < 0 )
        Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException( "count", count, "The count cannot be less than zero." );
      if( count > ( buffer.Length - offset ) )
        Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException( "count", count, "The count exceeds the buffer's remaining length after offset." );

      // The header goes out once, before the first payload. On a new encrypt stream, a first Write
      // of 10 bytes sends the header length plus 10 bytes, and later writes send only their own
      // counts. Even a zero-count first Write emits the header.
      if( !m_headerWritten && ( m_header.Length > 0 ) )
      {
        m_innerStream.Write( m_header, 0, m_header.Length );
        m_headerWritten = true;
      }

      // Crypt is handed the caller's buffer, and that same range is written next, so what reaches
      // the inner stream is whatever Crypt leaves in the caller's bytes.
      m_zcrypt.Crypt( buffer, offset, count );
      m_innerStream.Write( buffer, offset, count );
    }

    /// <summary>
    /// Private, so every instance has to come through the public constructor with an inner stream
    /// and a password.
    /// </summary>
    private ZCryptStream()
    {
    }

    #region Dispose handling
    
    /// <summary>
    /// Disposes with disposing set to true and then suppresses the finalizer, which would otherwise
    /// run Dispose(false) later.
    /// </summary>
    public override void Close()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Passes false so the finalizer never closes the inner stream, which may already have been
    /// finalized itself.
    /// </summary>
    ~ZCryptStream()
    {
      this.Dispose(false);
    }

    /// <summary>
    /// The m_disposed flag makes repeated calls do nothing. Flush runs while the flag is still
    /// false, because Flush checks it and would otherwise throw. Flush errors are swallowed so that
    /// disposal always completes.
    /// </summary>
    protected virtual void Dispose( bool disposing )
    {
      if( !m_disposed )
      {
        try
        {
          this.Flush();
        }
        catch
        {
        }
        
        // The inner stream is closed only on an explicit close and only when it is not transient.
        if( disposing && !m_transient )
          m_innerStream.Close();

        m_innerStream = null;
        m_disposed    = true;
      }
    }

    /// <summary>
    /// Guards every public member after Dispose, since m_innerStream is null by then.
    /// </summary>
    private void CheckIfDisposed()
    {
      if( m_disposed )
        throw new ObjectDisposedException( "ZCryptStream", "Cannot access a stream once it has been closed." );
    }

    #endregion
  }
}
