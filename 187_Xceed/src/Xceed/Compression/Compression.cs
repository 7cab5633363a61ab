/*
 * Defines the streaming compression contract and its managed deflate implementations. Compressor
 * and Decompressor are abstract bases whose constructors run the license check. The managed
 * classes wrap a z_stream_s engine that keeps its state across calls. Each Compress or Decompress
 * call points the engine's input at the caller's bytes and its output at a reusable internal
 * buffer, then runs XZLib.Deflate or Inflate, growing that buffer while the engine still needs
 * room. The result array is that internal buffer, and the return value counts only the leading
 * bytes this call produced, so callers must use them before the next call. The 64 variants change
 * only the Method and MaxWindowBits values handed to the engine and add a second license check.
 */
using System;

namespace Xceed.Compression
{
  public abstract class Compressor
  {
    /// <summary>
    /// Licenser.CheckLicense runs before any derived constructor body, so building any compressor
    /// depends on a key having been set through Licenser.LicenseKey.
    /// </summary>
    public Compressor()
    {
      Xceed.Compression.Licenser.CheckLicense();
    }

    /// <summary>
    /// Implementations read count bytes of buffer starting at offset, and endOfData marks the final
    /// call. The managed implementation returns how many leading bytes of compressed are valid, and
    /// that array can be longer than the returned count.
    /// </summary>
    public abstract int Compress(
      byte[] buffer,
      int offset,
      int count,
      bool endOfData,
      out byte[] compressed
    );
  }

  public abstract class Decompressor
  {
    /// <summary>
    /// Same license check as Compressor, run before any derived decompressor constructor body.
    /// </summary>
    public Decompressor()
    {
      Xceed.Compression.Licenser.CheckLicense();
    }

    /// <summary>
    /// endOfData is passed by ref because the managed implementation sets it to true when the
    /// engine reports the end of the stream. remaining reports input bytes the engine did not
    /// consume.
    /// </summary>
    public abstract int Decompress(
      byte[] buffer,
      int offset,
      int count,
      ref bool endOfData,
      out byte[] decompressed,
      out int remaining
    );
  }

  internal class ManagedDeflateCompressor : Compressor
  {
    /// <summary>
    /// Engine state shared by every Compress call on this instance. Its total_out keeps growing
    /// across calls and is used to measure each call's own output.
    /// </summary>
    private Xceed.Compression.CompressionEngine.Managed.z_stream_s
      m_zstream = null;

    /// <summary>
    /// Reused across calls and handed back to callers as compressed. It only ever grows, so a later
    /// call overwrites bytes a caller may still hold.
    /// </summary>
    private byte[] m_compressionBuffer = null;

    /// <summary>
    /// Set by a zero-count, non-final call that issued a sync flush, so that an immediately
    /// repeated flush returns nothing instead of calling the engine again.
    /// </summary>
    private bool m_flushCalled = false;

    public ManagedDeflateCompressor(
      int compressionLevel
    )
      : this( compressionLevel, false )
    {
    }

    public ManagedDeflateCompressor(
      int compressionLevel,
      bool useZlibHeaders
    )
    {
      try
      {
        m_zstream = new Xceed.Compression.CompressionEngine.Managed.z_stream_s();

        // The sign of the window bits carries the header choice: with the default 15, the engine
        // gets 15 with zlib headers and -15 without. Method and MaxWindowBits are virtual, so a
        // derived class's overrides are the values passed, even though this runs in the base
        // constructor.
        int wrap = useZlibHeaders ? this.MaxWindowBits : -this.MaxWindowBits;

        // Any nonzero return from DeflateInit2 is treated as failure to set up the engine.
        if( Xceed.Compression.CompressionEngine.Managed.XZLib.DeflateInit2(
          m_zstream,
          compressionLevel,
          this.Method,
          wrap,
          8,
          Xceed.Compression.CompressionEngine.Managed.CompressionStrategy.Z_DEFAULT_STRATEGY
          ) != 0 )
        {
          throw new CompressionException(
            "Unable to initialize the managed deflate compression engine.");
        }
      }
      catch( CompressionException )
      {
        throw;
      }
      catch( Exception e )
      {
        // Other exceptions pass through unchanged when ExceptionFilter.IsPublicException accepts
        // them; everything else is wrapped in CompressionInternalException.
        if( Xceed.Utils.Exceptions.ExceptionFilter.IsPublicException( e ) )
          throw;

        throw new CompressionInternalException( e );
      }
    }


    public virtual int Method
    {
      get
      {
        return 8;
      }
    }


    public virtual int MaxWindowBits
    {
      get
      {
        return 15;
      }
    }

    public override int Compress(
      byte[] buffer,
      int offset,
      int count,
      bool endOfData,
      out byte[] compressed
    )
    {
      if( buffer == null )
      {
        throw new ArgumentNullException(
          "buffer",
          "The buffer parameter cannot be null." );
      }

      if( offset < 0 )
      {
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException(
          "offset",
          offset,
          "The offset parameter must be zero." );
      }

      if( count < 0 )
      {
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException(
          "count",
          count,
          "The count parameter cannot be less than zero." );
      }

      if( count > buffer.Length - offset )
      {
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException(
          "count",
          count,
          "The count parameter exceeds the buffer's remaining length after offset." );
      }

      int compressedLength;
      try
      {
        compressedLength = 0;

        // A zero-count, non-final call made right after a flush has nothing new to emit. It
        // returns an empty array and 0 without touching the engine or m_flushCalled.
        if( count == 0 && m_flushCalled && endOfData == false )
        {
          compressed = new byte[0];
          return 0;
        }

        if( count > 0 )
        {
          // Starting output room for real input: count 900 gives 900 + 100 + 12 = 1012 bytes.
          compressedLength = count + ( count / 9 ) + 12; // spec says so

          m_zstream.next_in = buffer;
          m_zstream.next_in_index = ( UInt32 )offset;
          m_zstream.avail_in = ( UInt32 )count;
        }
        else
        {
          // initial compression buffer size:
          compressedLength = 65536;

          // With no input, the engine only flushes or finishes data it already holds, and 64 KB of
          // output room is requested for that.
          m_zstream.next_in = null;
          m_zstream.next_in_index = 0;
          m_zstream.avail_in = 0;
        }

        // The buffer is replaced only when it is too small. Otherwise the whole existing buffer
        // becomes output room, so compressedLength can end up larger than the estimate.
        if( m_compressionBuffer == null ||
            m_compressionBuffer.Length < compressedLength )
        {
          m_compressionBuffer = new byte[
            checked( ( uint )compressedLength ) ];
        }
        else
        {
          compressedLength = m_compressionBuffer.Length;
        }

        m_zstream.next_out = m_compressionBuffer;
        m_zstream.next_out_index = 0;
        m_zstream.avail_out = ( UInt32 )compressedLength;

        // total output before this call
        UInt32 total_out = m_zstream.total_out;
        // The total_out snapshot taken just above is the baseline for this call. The engine's
        // running total minus that snapshot gives both this call's output length and the write
        // position after a grow. On the final call, Z_FINISH is repeated until the engine stops
        // answering Z_OK.
        if( endOfData )
        {
          // end of stream is reached: this is the end of the last block if
          // more than one block is written
          Xceed.Compression.CompressionEngine.Managed.ReturnCode returnCode =
            Xceed.Compression.CompressionEngine.Managed.XZLib.Deflate(
            m_zstream,
            Xceed.Compression.CompressionEngine.Managed.FlushValue.Z_FINISH );

          // return is not Z_STREAM_END and there is no more room is buffer:
          // increase buffer size and continue
          while( returnCode == Xceed.Compression.CompressionEngine.Managed.ReturnCode.Z_OK )
          {
            // increase buffer size (64k at a time)
            compressedLength += 65536;

            // Growth adds 64 KB per round, so a 1012-byte buffer becomes 66548 and then 132084.
            // The old contents are copied so bytes already written by this call are kept.
            byte[] newBuffer = new byte[ checked( ( uint )compressedLength ) ];
            m_compressionBuffer.CopyTo( newBuffer, 0 );
            m_compressionBuffer = newBuffer;

            m_zstream.next_out = m_compressionBuffer;
            // Output resumes right after what this call has already written, and the room left is
            // the new size minus that amount.
            m_zstream.next_out_index = m_zstream.total_out - total_out; // total_out = before compression total out
            m_zstream.avail_out = ( UInt32 )compressedLength
              - ( m_zstream.total_out - total_out );

            returnCode =
              Xceed.Compression.CompressionEngine.Managed.XZLib.Deflate(
              m_zstream,
              Xceed.Compression.CompressionEngine.Managed.FlushValue.Z_FINISH );
          }

          // Once the loop ends, only Z_STREAM_END is accepted; any other code ends the call with a
          // CompressionException.
          if( returnCode ==
            Xceed.Compression.CompressionEngine.Managed.ReturnCode.Z_STREAM_END )
          {
            // compressedLength contains "the number of bytes compressed to
            // either a full block or the end of stream"
            compressedLength =
              ( int )( m_zstream.total_out - total_out );
          }
          else
          {
            throw new CompressionException(
              "Expected end of stream not found" );
          }
        }
        else
        {
          Xceed.Compression.CompressionEngine.Managed.FlushValue flushValue =
            Xceed.Compression.CompressionEngine.Managed.FlushValue.Z_NO_FLUSH;

          // if the 'count' provided is zero, we force a sync flush to take
          // place. This allows us to continue to write data to the
          // OutputStream without ending the entire Z-Stream. Without it,
          // when the entire stream had been flushed, another block could not
          // be appended to this OutputStream.
          m_flushCalled = false;
          if( count == 0 )
          {
            // m_flushCalled was cleared just above, so it stays true only when the most recent
            // non-final call was this zero-count sync flush.
            m_flushCalled = true;
            flushValue =
              Xceed.Compression.CompressionEngine.Managed.FlushValue.Z_SYNC_FLUSH;
          }

          Xceed.Compression.CompressionEngine.Managed.ReturnCode returnCode =
            Xceed.Compression.CompressionEngine.Managed.XZLib.Deflate(
              m_zstream,
              flushValue );

          // output buffer is full while input remains: increase
          // buffer size and continue
          while( m_zstream.avail_out == 0 && m_zstream.avail_in != 0 )
          {
            // increase buffer size (64k at a time)
            compressedLength += 65536;

            // Uses the same 64 KB growth as the final path. This loop runs only while the output
            // is full and input is still unread.
            byte[] newBuffer = new byte[ checked( ( uint )compressedLength ) ];
            m_compressionBuffer.CopyTo( newBuffer, 0 );
            m_compressionBuffer = newBuffer;

            m_zstream.next_out = m_compressionBuffer;
            m_zstream.next_out_index = m_zstream.total_out - total_out; // total_out = before compression total out
            m_zstream.avail_out = ( UInt32 )compressedLength
              - ( m_zstream.total_out - total_out );

            returnCode =
              Xceed.Compression.CompressionEngine.Managed.XZLib.Deflate(
              m_zstream,
              flushValue );
          }

          // Without Z_FINISH the engine is expected to answer Z_OK; any other code raises a
          // CompressionException.
          if( returnCode == Xceed.Compression.CompressionEngine.Managed.ReturnCode.Z_OK )
          {
            // compressedLength contains "the number of bytes compressed to
            // either a full block or the end of stream"
            compressedLength =
              ( int )( m_zstream.total_out - total_out );
          }
          else
          {
            throw new CompressionException(
              "Expected end of stream not found" );
          }
        }
        // The caller receives the internal buffer itself, not a copy, together with the count of
        // its valid leading bytes.
        compressed = m_compressionBuffer;

        return compressedLength;
      }
      catch( CompressionException )
      {
        throw;
      }
      catch( Exception e )
      {
        if( Xceed.Utils.Exceptions.ExceptionFilter.IsPublicException( e ) )
          throw;

        throw new CompressionInternalException( e );
      }
    }
  }

  /// <summary>
  /// The base constructor initializes the engine with this class's overridden Method and
  /// MaxWindowBits before CheckDeflate64License runs in these constructors.
  /// </summary>
  internal class ManagedDeflate64Compressor : ManagedDeflateCompressor
  {
    public ManagedDeflate64Compressor(
      int compressionLevel
    )
      : base( compressionLevel )
    {
      Xceed.Compression.Licenser.CheckDeflate64License();
    }

    public ManagedDeflate64Compressor(
      int compressionLevel,
      bool useZlibHeaders
    )
      : base( compressionLevel, useZlibHeaders )
    {
      Xceed.Compression.Licenser.CheckDeflate64License();
    }

    /// <summary>
    /// This override and MaxWindowBits are read by the base constructor when it initializes the
    /// engine. They are the only behavioural difference from the plain deflate compressor.
    /// </summary>
    public override int Method
    {
      get
      {
        return 9;
      }
    }

    public override int MaxWindowBits
    {
      get
      {
        return 16;
      }
    }
  }

  internal class ManagedDeflateDecompressor : Decompressor
  {
    /// <summary>
    /// Inflate state kept across calls. Its total_in tells Decompress whether any input has ever
    /// been fed.
    /// </summary>
    private Xceed.Compression.CompressionEngine.Managed.z_stream_s
      m_zstream = null;

    /// <summary>
    /// Output buffer reused across calls and returned to callers, as in the compressor. It only
    /// ever grows.
    /// </summary>
    private byte[] m_decompressionBuffer = null;

    public ManagedDeflateDecompressor()
      : this( false )
    {
    }

    public ManagedDeflateDecompressor(
      bool useZlibHeaders
    )
    {
      try
      {
        m_zstream = new Xceed.Compression.CompressionEngine.Managed.z_stream_s();

        // Same sign convention as the compressor: positive window bits for zlib headers, negated
        // for none, taken from the possibly overridden properties.
        int wrap = ( useZlibHeaders ? this.MaxWindowBits : -this.MaxWindowBits );

        // m_zstream is passed by ref here and to Inflate, so the engine may replace the instance
        // stored in the field.
        if( Xceed.Compression.CompressionEngine.Managed.XZLib.InflateInit2(
          ref m_zstream,
          this.Method,
          wrap
          ) != 0 )
        {
          throw new CompressionException(
            "Unable to initialize the managed deflate decompression engine.");
        }
      }
      catch( CompressionException )
      {
        throw;
      }
      catch( Exception e )
      {
        if( Xceed.Utils.Exceptions.ExceptionFilter.IsPublicException( e ) )
          throw;

        throw new CompressionInternalException( e );
      }
    }


    public virtual int Method
    {
      get
      {
        return 8;
      }
    }


    public virtual int MaxWindowBits
    {
      get
      {
        return 15;
      }
    }

    public override int Decompress(
      byte[] buffer,
      int offset,
      int count,
      ref bool endOfData,
      out byte[] decompressed,
      out int remaining
    )
    {
      if( buffer == null )
      {
        throw new ArgumentNullException(
          "buffer",
          "The buffer parameter cannot be null." );
      }

      if( offset < 0 )
      {
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException(
          "offset",
          offset,
          "The offset parameter must be zero." );
      }

      if( count < 0 )
      {
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException(
          "count",
          count,
          "The count parameter cannot be less than zero." );
      }

      if( count > buffer.Length - offset )
      {
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException(
          "count",
          count,
          "The count parameter exceeds the buffer's remaining length after offset." );
      }

      // Empty input before any data has ever been fed is reported as an empty, finished stream
      // without calling the engine, whatever endOfData was on entry.
      if( count == 0 && m_zstream.total_in == 0 )
      {
        endOfData = true;
        decompressed = new byte[0];
        remaining = 0;

        return 0;
      }

      try
      {
        // Output room starts at twice the input, so 500 bytes in gives 1000 bytes. An empty input
        // gets 64 KB instead.
        int decompressedLength = count * 2;

        m_zstream.next_in = buffer;
        m_zstream.next_in_index = ( UInt32 )offset;
        m_zstream.avail_in = ( UInt32 )count;

        if( count == 0 )
          decompressedLength = 65536;

        // The buffer is replaced only when too small; otherwise its whole length is offered to the
        // engine.
        if( m_decompressionBuffer == null ||
            m_decompressionBuffer.Length < decompressedLength )
          m_decompressionBuffer =
            new byte[ checked( ( uint )decompressedLength ) ];
        else
          decompressedLength = m_decompressionBuffer.Length;

        m_zstream.next_out = m_decompressionBuffer;
        m_zstream.next_out_index = 0;
        m_zstream.avail_out = ( UInt32 )decompressedLength;

        UInt32 total_out = m_zstream.total_out;

        // allocate an aditional byte, prepared to hold a 0 if
        // end of stream is reached 
        if( endOfData )
        {
          // The caller's bytes are copied ahead of that extra slot, and from here on the engine
          // reads only this copy rather than buffer.
          byte[] dataWithEndMarker =
            new byte[ checked( ( uint )( count + 1 ) ) ];

          if( count > 0 )
            System.Array.Copy( buffer, offset, dataWithEndMarker, 0, count );

          m_zstream.next_in = dataWithEndMarker;
          m_zstream.next_in_index = 0;
          m_zstream.avail_in = ( UInt32 )( count + 1 );

          Xceed.Compression.CompressionEngine.Managed.ReturnCode returnCode =
            Xceed.Compression.CompressionEngine.Managed.XZLib.Inflate(
            ref m_zstream,
            Xceed.Compression.CompressionEngine.Managed.FlushValue.Z_FINISH );

          // Z_FINISH is retried while the engine answers Z_OK or Z_BUF_ERROR, each time after
          // enlarging the output.
          while( returnCode == Xceed.Compression.CompressionEngine.Managed.ReturnCode.Z_OK ||
            returnCode == Xceed.Compression.CompressionEngine.Managed.ReturnCode.Z_BUF_ERROR )
          {
            // increase buffer size (doubled, by at most 64k at a time)
            decompressedLength += ( decompressedLength > 65536 ? 65536 : decompressedLength );

            // Growth doubles the size while it is at most 64 KB and then adds 64 KB per round. For
            // example, 1000 becomes 2000 and then 4000, while 70000 becomes 135536 and then
            // 201072.
            byte[] newBuffer =
              new byte[ checked( ( uint )decompressedLength ) ];

            m_decompressionBuffer.CopyTo( newBuffer, 0 );
            m_decompressionBuffer = newBuffer;

            m_zstream.next_out = m_decompressionBuffer;
            m_zstream.next_out_index = m_zstream.total_out - total_out;
            m_zstream.avail_out = ( UInt32 )decompressedLength
              - ( m_zstream.total_out - total_out );

            // If the engine writes nothing on a retry, the return code is forced to Z_DATA_ERROR.
            // That ends the loop and leads to the end-of-stream exception below.
            UInt32 total_outX = m_zstream.total_out;

            returnCode =
              Xceed.Compression.CompressionEngine.Managed.XZLib.Inflate(
              ref m_zstream,
              Xceed.Compression.CompressionEngine.Managed.FlushValue.Z_FINISH );

            // no progress was made: treat the data as corrupted
            if( total_outX == m_zstream.total_out )
              returnCode = Xceed.Compression.CompressionEngine.Managed.ReturnCode.Z_DATA_ERROR;
          }

          // Takes the appended byte back out of the unread count, so remaining refers only to
          // bytes the caller supplied.
          m_zstream.avail_in -= 1;

          // On the final call, only a complete stream is accepted.
          if( returnCode ==
            Xceed.Compression.CompressionEngine.Managed.ReturnCode.Z_STREAM_END )
          {
            decompressedLength =
              ( int )( m_zstream.total_out - total_out );
          }
          else
          {
            throw new CompressionException(
              "Expected end of stream not found" );
          }
        }
        else
        {
          Xceed.Compression.CompressionEngine.Managed.FlushValue flushValue =
            Xceed.Compression.CompressionEngine.Managed.FlushValue.Z_NO_FLUSH;

          // A zero-count call on a decompressor that has already been fed data asks for a sync
          // flush; calls with input use Z_NO_FLUSH.
          if( count == 0 )
            flushValue =
              Xceed.Compression.CompressionEngine.Managed.FlushValue.Z_SYNC_FLUSH;

          Xceed.Compression.CompressionEngine.Managed.ReturnCode returnCode =
            Xceed.Compression.CompressionEngine.Managed.XZLib.Inflate(
            ref m_zstream,
            flushValue );

          // Grows the output only while it is full and input is still unread, using the same
          // doubling rule as the final path.
          while( m_zstream.avail_out == 0 && m_zstream.avail_in != 0 )
          {
            // increase buffer size (doubled, by at most 64k at a time)
            decompressedLength += ( decompressedLength > 65536 ? 65536 : decompressedLength );

            byte[] newBuffer =
              new byte[ checked( ( uint )decompressedLength ) ];

            m_decompressionBuffer.CopyTo( newBuffer, 0 );
            m_decompressionBuffer = newBuffer;

            m_zstream.next_out = m_decompressionBuffer;
            m_zstream.next_out_index = m_zstream.total_out - total_out;
            m_zstream.avail_out = ( UInt32 )decompressedLength
              - ( m_zstream.total_out - total_out );

            returnCode =
              Xceed.Compression.CompressionEngine.Managed.XZLib.Inflate(
              ref m_zstream,
              flushValue );
          }

          // Z_OK means more of the stream is expected. Z_STREAM_END, when reached without the
          // caller marking the end, sets endOfData to true so the caller learns the stream is
          // complete.
          if( returnCode == Xceed.Compression.CompressionEngine.Managed.ReturnCode.Z_OK )
          {
            decompressedLength =
              ( int )( m_zstream.total_out - total_out );
          }
          else if( returnCode ==
            Xceed.Compression.CompressionEngine.Managed.ReturnCode.Z_STREAM_END )
          {
            decompressedLength =
              ( int )( m_zstream.total_out - total_out );

            endOfData = true;
          }
          else
          {
            throw new CompressionException(
              "Expected end of stream not found" );
          }
        }

        decompressed = m_decompressionBuffer;

        // Counts bytes of this call's input the engine did not consume, such as data following the
        // end of the stream.
        remaining = ( int )m_zstream.avail_in;

        return decompressedLength;
      }
      catch( CompressionException )
      {
        throw;
      }
      catch( Exception e )
      {
        if( Xceed.Utils.Exceptions.ExceptionFilter.IsPublicException( e ) )
          throw;

        throw new CompressionInternalException( e );
      }
    }

  }

  internal class ManagedDeflate64Decompressor : ManagedDeflateDecompressor
  {
    /// <summary>
    /// Implicitly chains to the base parameterless constructor, so it uses no zlib headers. The
    /// base constructor has already read the overridden Method and MaxWindowBits before this
    /// license check runs.
    /// </summary>
    public ManagedDeflate64Decompressor()
    {
      Xceed.Compression.Licenser.CheckDeflate64License();
    }

    public ManagedDeflate64Decompressor(
      bool useZlibHeaders
    )
      : base( useZlibHeaders )
    {
      Xceed.Compression.Licenser.CheckDeflate64License();
    }

    /// <summary>
    /// This override and MaxWindowBits are read by the base constructor when it initializes the
    /// inflate engine.
    /// </summary>
    public override int Method
    {
      get
      {
        return 9;
      }
    }

    public override int MaxWindowBits
    {
      get
      {
        return 16;
      }
    }
  }
}
