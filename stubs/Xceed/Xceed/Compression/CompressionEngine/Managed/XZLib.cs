// Stand-in written for this project: the managed deflate engine of the zip library's compression
// component (XZLib and its stream state z_stream_s), which the tree lacks; the tree holds only its
// enumerations (FlushValue, ReturnCode, ...). It keeps the zlib-style calling convention that
// ManagedDeflateCompressor and ManagedDeflateDecompressor use, and hands the deflate work on to
// System.IO.Compression.DeflateStream. DeflateStream writes raw deflate data only (method 8, no
// zlib header); Deflate64 (method 9) and zlib headers are refused with Z_STREAM_ERROR.
using System;
using System.IO;
using System.IO.Compression;

namespace Xceed.Compression.CompressionEngine.Managed
{
  /// <summary>
  /// The state of one compression or decompression stream: the caller's input and output
  /// windows, and the totals so far.
  /// </summary>
  internal class z_stream_s
  {
    public byte[] next_in;
    public UInt32 next_in_index;
    public UInt32 avail_in;
    public UInt32 total_in;

    public byte[] next_out;
    public UInt32 next_out_index;
    public UInt32 avail_out;
    public UInt32 total_out;

    internal DeflateState state;
  }

  /// <summary>
  /// The engine behind a z_stream_s: a DeflateStream writing into a queue of bytes (compressing),
  /// or reading from the caller's input window (decompressing).
  /// </summary>
  internal sealed class DeflateState
  {
    public DeflateState( System.IO.Compression.CompressionLevel level )
    {
      m_mode = CompressionMode.Compress;
      m_queue = new ByteQueue();
      m_deflate = new DeflateStream( m_queue, level, true );
    }

    public DeflateState()
    {
      m_mode = CompressionMode.Decompress;
      m_input = new InputWindow();
      m_deflate = new DeflateStream( m_input, CompressionMode.Decompress, true );
    }

    public CompressionMode Mode
    {
      get
      {
        return m_mode;
      }
    }

    public DeflateStream Deflate
    {
      get
      {
        return m_deflate;
      }
    }

    /// <summary>
    /// Compressed output waiting for the caller's output window (compressing).
    /// </summary>
    public ByteQueue Queue
    {
      get
      {
        return m_queue;
      }
    }

    /// <summary>
    /// The caller's input, as the inflater reads it (decompressing).
    /// </summary>
    public InputWindow Input
    {
      get
      {
        return m_input;
      }
    }

    /// <summary>
    /// Set once the deflater has written its last block, or the inflater has reached the end of
    /// the deflate stream.
    /// </summary>
    public bool Finished;

    /// <summary>
    /// An inflated byte read ahead to learn whether the stream goes on; it comes first in the next
    /// output.
    /// </summary>
    public int PendingByte = -1;

    private CompressionMode m_mode;
    private ByteQueue m_queue;
    private InputWindow m_input;
    private DeflateStream m_deflate;
  }

  /// <summary>
  /// Reads the input window of the z_stream_s being inflated (next_in, next_in_index, avail_in),
  /// taking from it what it gives; with no call under way, or the window empty, it gives 0 bytes.
  /// </summary>
  internal sealed class InputWindow : Stream
  {
    public z_stream_s Source;

    public override int Read( byte[] buffer, int offset, int count )
    {
      if( this.Source == null )
        return 0;

      int read = ( int )Math.Min( ( uint )count, this.Source.avail_in );

      Buffer.BlockCopy( this.Source.next_in, ( int )this.Source.next_in_index, buffer, offset, read );
      this.Source.next_in_index += ( UInt32 )read;
      this.Source.avail_in -= ( UInt32 )read;
      this.Source.total_in += ( UInt32 )read;

      return read;
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      throw new NotSupportedException();
    }

    public override bool CanRead
    {
      get
      {
        return true;
      }
    }

    public override bool CanSeek
    {
      get
      {
        return false;
      }
    }

    public override bool CanWrite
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

    public override void Flush()
    {
    }

    public override long Seek( long offset, SeekOrigin origin )
    {
      throw new NotSupportedException();
    }

    public override void SetLength( long value )
    {
      throw new NotSupportedException();
    }
  }

  /// <summary>
  /// A first-in first-out stream of bytes: writes append, reads take from the front and return 0
  /// when it is empty.
  /// </summary>
  internal sealed class ByteQueue : Stream
  {
    public int Available
    {
      get
      {
        return m_count;
      }
    }

    public override int Read( byte[] buffer, int offset, int count )
    {
      int read = Math.Min( count, m_count );

      Buffer.BlockCopy( m_buffer, m_start, buffer, offset, read );
      m_start += read;
      m_count -= read;

      if( m_count == 0 )
        m_start = 0;

      return read;
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      if( m_start + m_count + count > m_buffer.Length )
      {
        byte[] larger = m_buffer;

        if( m_count + count > m_buffer.Length )
          larger = new byte[ Math.Max( m_buffer.Length * 2, m_count + count ) ];

        Buffer.BlockCopy( m_buffer, m_start, larger, 0, m_count );
        m_buffer = larger;
        m_start = 0;
      }

      Buffer.BlockCopy( buffer, offset, m_buffer, m_start + m_count, count );
      m_count += count;
    }

    public override bool CanRead
    {
      get
      {
        return true;
      }
    }

    public override bool CanSeek
    {
      get
      {
        return false;
      }
    }

    public override bool CanWrite
    {
      get
      {
        return true;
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

    public override void Flush()
    {
    }

    public override long Seek( long offset, SeekOrigin origin )
    {
      throw new NotSupportedException();
    }

    public override void SetLength( long value )
    {
      throw new NotSupportedException();
    }

    private byte[] m_buffer = new byte[ 8192 ];
    private int m_start = 0;
    private int m_count = 0;
  }

  /// <summary>
  /// zlib-style entry points. Deflate takes its input whole (avail_in drops to 0) and gives the
  /// compressed output as far as avail_out allows, the rest waiting for the next call. Inflate
  /// takes input as the inflater reads it and fills the output window: avail_in left above 0 with
  /// avail_out at 0 asks for more output room, as with zlib. After the end of the deflate stream,
  /// avail_in counts the input the inflater had not read (it reads ahead, so input just after the
  /// end may already be taken).
  /// </summary>
  internal static class XZLib
  {
    public static ReturnCode DeflateInit2( z_stream_s strm, int level, int method, int windowBits, int memLevel, CompressionStrategy strategy )
    {
      if( strm == null || method != Deflated || windowBits >= 0 || level < -1 || level > 9 )
        return ReturnCode.Z_STREAM_ERROR;

      System.IO.Compression.CompressionLevel deflateLevel;

      if( level == 0 )
        deflateLevel = System.IO.Compression.CompressionLevel.NoCompression;
      else if( level >= 1 && level <= 5 )
        deflateLevel = System.IO.Compression.CompressionLevel.Fastest;
      else
        deflateLevel = System.IO.Compression.CompressionLevel.Optimal;

      strm.total_in = 0;
      strm.total_out = 0;
      strm.state = new DeflateState( deflateLevel );

      return ReturnCode.Z_OK;
    }

    public static ReturnCode Deflate( z_stream_s strm, FlushValue flush )
    {
      DeflateState state = ( strm == null ) ? null : strm.state;

      if( state == null || state.Mode != CompressionMode.Compress )
        return ReturnCode.Z_STREAM_ERROR;

      if( strm.avail_in > 0 )
      {
        if( state.Finished )
          return ReturnCode.Z_STREAM_ERROR;

        state.Deflate.Write( strm.next_in, ( int )strm.next_in_index, ( int )strm.avail_in );
        TakeInput( strm );
      }

      if( flush == FlushValue.Z_FINISH && !state.Finished )
      {
        // Closing the deflater writes its last block to the queue.
        state.Deflate.Dispose();
        state.Finished = true;
      }
      else if( flush == FlushValue.Z_SYNC_FLUSH || flush == FlushValue.Z_FULL_FLUSH )
      {
        state.Deflate.Flush();
      }

      int count = state.Queue.Read( strm.next_out, ( int )strm.next_out_index, ( int )strm.avail_out );
      GiveOutput( strm, count );

      if( state.Finished && state.Queue.Available == 0 )
        return ReturnCode.Z_STREAM_END;

      return ReturnCode.Z_OK;
    }

    public static ReturnCode InflateInit2( ref z_stream_s strm, int method, int windowBits )
    {
      if( strm == null || method != Deflated || windowBits >= 0 )
        return ReturnCode.Z_STREAM_ERROR;

      strm.total_in = 0;
      strm.total_out = 0;
      strm.state = new DeflateState();

      return ReturnCode.Z_OK;
    }

    public static ReturnCode Inflate( ref z_stream_s strm, FlushValue flush )
    {
      DeflateState state = ( strm == null ) ? null : strm.state;

      if( state == null || state.Mode != CompressionMode.Decompress )
        return ReturnCode.Z_STREAM_ERROR;

      state.Input.Source = strm;

      try
      {
        if( state.PendingByte != -1 && strm.avail_out > 0 )
        {
          strm.next_out[ strm.next_out_index ] = ( byte )state.PendingByte;
          state.PendingByte = -1;
          GiveOutput( strm, 1 );
        }

        bool starved = false;

        while( strm.avail_out > 0 && !state.Finished )
        {
          int read = state.Deflate.Read( strm.next_out, ( int )strm.next_out_index, ( int )strm.avail_out );

          if( read == 0 )
          {
            starved = true;
            break;
          }

          GiveOutput( strm, read );
        }

        // With all the input given, an output window filled to the brim is followed by one byte
        // read ahead, so the end of the stream is told at once, as zlib does.
        if( flush == FlushValue.Z_FINISH && !state.Finished && strm.avail_out == 0 && state.PendingByte == -1 )
        {
          int next = state.Deflate.ReadByte();

          if( next == -1 )
            starved = true;
          else
            state.PendingByte = next;
        }

        // The inflater gave nothing more: the deflate stream ended if input was left unread, or
        // once all the input was given (Z_FINISH); otherwise it waits for more input.
        if( starved && ( strm.avail_in > 0 || flush == FlushValue.Z_FINISH ) )
          state.Finished = true;
      }
      catch( InvalidDataException )
      {
        return ReturnCode.Z_DATA_ERROR;
      }
      catch( IOException )
      {
        return ReturnCode.Z_DATA_ERROR;
      }
      finally
      {
        state.Input.Source = null;
      }

      if( state.Finished && state.PendingByte == -1 )
        return ReturnCode.Z_STREAM_END;

      return ReturnCode.Z_OK;
    }

    private static void TakeInput( z_stream_s strm )
    {
      strm.next_in_index += strm.avail_in;
      strm.total_in += strm.avail_in;
      strm.avail_in = 0;
    }

    private static void GiveOutput( z_stream_s strm, int count )
    {
      strm.next_out_index += ( UInt32 )count;
      strm.avail_out -= ( UInt32 )count;
      strm.total_out += ( UInt32 )count;
    }

    private const int Deflated = 8;
  }
}
