// Stand-in written for this project: the compressing stream of the zip library's compression
// component, which the tree lacks. Only the members its callers use (the zip entries of FenraTor,
// and Core.Sys's XactZipCompression). It runs the component's own compressors and decompressors
// (Compression.cs), so it is licensed like them: building one for Deflated or Deflated64 data
// checks the Xceed.Compression licence.
using System;
using System.IO;

namespace Xceed.Compression
{
  /// <summary>
  /// Writing compresses into the inner stream; reading decompresses from it. Stored data passes
  /// through unchanged. Closing ends the compressed data and closes the inner stream, unless
  /// Transient is set.
  /// </summary>
  public class CompressedStream : Stream
  {
    public CompressedStream( Stream inner )
      : this( inner, CompressionMethod.Deflated, CompressionLevel.Normal )
    {
    }

    public CompressedStream( Stream inner, CompressionMethod method, CompressionLevel level )
    {
      if( inner == null )
        throw new ArgumentNullException( "inner" );

      if( !Enum.IsDefined( typeof( CompressionMethod ), method ) )
        throw new ArgumentException( "Unknown compression method.", "method" );

      if( method != CompressionMethod.Stored )
        Licenser.CheckLicense();

      m_innerStream = inner;
      m_method = method;
      m_level = level;
    }

    /// <summary>
    /// When true, closing this stream leaves the inner stream open.
    /// </summary>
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

    public override bool CanRead
    {
      get
      {
        this.CheckIfDisposed();
        return m_compressor == null && m_innerStream.CanRead;
      }
    }

    public override bool CanWrite
    {
      get
      {
        this.CheckIfDisposed();
        return m_decompressor == null && !m_readStarted && m_innerStream.CanWrite;
      }
    }

    public override bool CanSeek
    {
      get
      {
        return false;
      }
    }

    public override long Length
    {
      get
      {
        throw new NotSupportedException();
      }
    }

    public override long Position
    {
      get
      {
        throw new NotSupportedException();
      }
      set
      {
        throw new NotSupportedException();
      }
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();

      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( m_readStarted )
        throw new NotSupportedException( "The stream is being read." );

      m_writeStarted = true;

      if( count == 0 )
        return;

      if( m_method == CompressionMethod.Stored )
      {
        m_innerStream.Write( buffer, offset, count );
        return;
      }

      if( m_compressor == null )
        m_compressor = this.CreateCompressor();

      byte[] compressed;
      int length = m_compressor.Compress( buffer, offset, count, false, out compressed );

      if( length > 0 )
        m_innerStream.Write( compressed, 0, length );
    }

    public override int Read( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();

      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( offset < 0 || count < 0 || count > buffer.Length - offset )
        throw new ArgumentOutOfRangeException( "count", count, "The range exceeds the buffer." );

      if( m_writeStarted )
        throw new NotSupportedException( "The stream is being written." );

      m_readStarted = true;

      if( count == 0 )
        return 0;

      if( m_method == CompressionMethod.Stored )
        return m_innerStream.Read( buffer, offset, count );

      if( m_decompressor == null )
        m_decompressor = this.CreateDecompressor();

      while( m_outputCount == 0 && !m_endOfData )
      {
        byte[] input = new byte[ BufferSize ];
        int read = m_innerStream.Read( input, 0, input.Length );

        bool endOfData = ( read == 0 );
        int remaining;

        m_outputCount = m_decompressor.Decompress( input, 0, read, ref endOfData, out m_output, out remaining );
        m_outputOffset = 0;
        m_endOfData = endOfData;
      }

      int copied = Math.Min( count, m_outputCount );
      Buffer.BlockCopy( m_output, m_outputOffset, buffer, offset, copied );
      m_outputOffset += copied;
      m_outputCount -= copied;

      return copied;
    }

    public override void Flush()
    {
      this.CheckIfDisposed();
      m_innerStream.Flush();
    }

    public override long Seek( long offset, SeekOrigin origin )
    {
      throw new NotSupportedException();
    }

    public override void SetLength( long value )
    {
      throw new NotSupportedException();
    }

    protected override void Dispose( bool disposing )
    {
      if( m_innerStream == null )
        return;

      try
      {
        if( disposing )
        {
          // The end of the compressed data is written only when something was compressed; no
          // data at all stays 0 bytes.
          if( m_compressor != null )
          {
            byte[] compressed;
            int length = m_compressor.Compress( new byte[ 0 ], 0, 0, true, out compressed );

            if( length > 0 )
              m_innerStream.Write( compressed, 0, length );
          }

          if( m_transient )
            m_innerStream.Flush();
          else
            m_innerStream.Close();
        }
      }
      finally
      {
        m_innerStream = null;
        base.Dispose( disposing );
      }
    }

    private Compressor CreateCompressor()
    {
      if( m_method == CompressionMethod.Deflated64 )
        return new ManagedDeflate64Compressor( ( int )m_level );

      return new ManagedDeflateCompressor( ( int )m_level );
    }

    private Decompressor CreateDecompressor()
    {
      if( m_method == CompressionMethod.Deflated64 )
        return new ManagedDeflate64Decompressor();

      return new ManagedDeflateDecompressor();
    }

    private void CheckIfDisposed()
    {
      if( m_innerStream == null )
        throw new ObjectDisposedException( "CompressedStream", "Cannot access a stream once it has been closed." );
    }

    private const int BufferSize = 32768;

    private Stream m_innerStream;
    private CompressionMethod m_method;
    private CompressionLevel m_level;
    private bool m_transient = false;

    private Compressor m_compressor = null;
    private Decompressor m_decompressor = null;
    private bool m_writeStarted = false;
    private bool m_readStarted = false;

    private byte[] m_output = null;
    private int m_outputOffset = 0;
    private int m_outputCount = 0;
    private bool m_endOfData = false;
  }
}
