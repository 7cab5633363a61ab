/*
 * Provides one-shot helpers that compress or decompress a whole byte range in a single call. The
 * shorter overloads fill in offset 0 and the full length, then call the range overloads. Those
 * validate their arguments, build a fresh managed compressor or decompressor, make one final call
 * with endOfData true, and copy the result into an array of exactly the produced length. Stored
 * simply copies the range in both directions.
 */
using System;

namespace Xceed.Compression
{
  public class QuickCompression
  {
    public static byte[] Compress(
      byte[] buffer
    )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      // Defaults to Deflated at Normal level.
      return QuickCompression.Compress(
        buffer,
        0,
        buffer.Length,
        CompressionMethod.Deflated,
        CompressionLevel.Normal );
    }

    public static byte[] Compress(
      byte[] buffer,
      CompressionMethod method,
      CompressionLevel level
    )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      return QuickCompression.Compress(
        buffer,
        0,
        buffer.Length,
        method,
        level );
    }

    public static byte[] Compress(
      byte[] buffer,
      int offset,
      int count,
      CompressionMethod method,
      CompressionLevel level
    )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( offset < 0 )
      {
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException(
          "offset",
          offset,
          "The offset parameter cannot be less than zero." );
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

      // Undefined values, such as an arbitrary integer cast to the enum, are rejected before the
      // switch.
      if( !Enum.IsDefined( typeof( CompressionMethod ), method ) )
      {
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException(
          "method",
          method,
          "The compression method is not a valid CompressionMethod member." );
      }

      byte[] compressed;
      int compressedLength;

      switch( method )
      {
        case CompressionMethod.Deflated:
          // The numeric value of the level enum is passed straight to the engine as the
          // compression level.
          Compressor compressor =
            new ManagedDeflateCompressor( (int)level );

          // A single call with endOfData true finishes the whole stream at once.
          compressedLength =
            compressor.Compress( buffer, offset, count, true, out compressed );

          // The compressor returns its internal buffer, which can be larger than the output. For
          // example, 1000 input bytes start with a 1123-byte buffer, and if 400 bytes come out,
          // only those 400 are copied.
          if( compressedLength < compressed.Length )
          {
            byte[] closeFit =
              new byte[ checked( ( uint )compressedLength ) ];

            Buffer.BlockCopy( compressed, 0, closeFit, 0, compressedLength );
            compressed = closeFit;
          }
          return compressed;

        case CompressionMethod.Deflated64:
          Compressor compressor64 =
            new ManagedDeflate64Compressor( (int)level );

          compressedLength =
            compressor64.Compress( buffer, offset, count, true, out compressed );

          if( compressedLength < compressed.Length )
          {
            byte[] closeFit =
              new byte[ checked( ( uint )compressedLength ) ];

            Buffer.BlockCopy( compressed, 0, closeFit, 0, compressedLength );
            compressed = closeFit;
          }
          return compressed;

        case CompressionMethod.Stored:
          // Stored applies no encoding; the result is a plain copy of the range.
          compressed = new byte[ checked( ( uint )count ) ];
          Array.Copy( buffer, offset, compressed, 0, count );
          return compressed;

        default:
          // Reached only by a defined CompressionMethod member that has no case here.
          throw new CompressionInternalException();
      }
    }

    public static byte[] Decompress(
      byte[] buffer
    )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      return QuickCompression.Decompress(
        buffer,
        0,
        buffer.Length,
        CompressionMethod.Deflated );
    }

    public static byte[] Decompress(
      byte[] buffer,
      CompressionMethod method
    )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      return QuickCompression.Decompress(
        buffer,
        0,
        buffer.Length,
        method );
    }

    public static byte[] Decompress(
      byte[] buffer,
      int offset,
      int count,
      CompressionMethod method
    )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( offset < 0 )
      {
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException(
          "offset",
          offset,
          "The offset parameter cannot be less than zero." );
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

      if( !Enum.IsDefined( typeof( CompressionMethod ), method ) )
      {
        Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException(
          "method",
          method,
          "The compression method is not a valid DecompressionMethod member." );
      }

      byte[] decompressed;
      int decompressedLength, remaining;

      switch( method )
      {
        case CompressionMethod.Deflated:
          Decompressor decompressor =
            new ManagedDeflateDecompressor();

          // With endOfData true the decompressor must reach Z_STREAM_END or it raises a
          // CompressionException. remaining is not used, so input after the stream's end is
          // dropped.
          bool endOfData = true;
          decompressedLength = 0;

          // Empty input on this fresh decompressor returns an empty array and 0 without calling
          // the engine.
          decompressedLength = decompressor.Decompress(
            buffer,
            offset,
            count,
            ref endOfData,
            out decompressed,
            out remaining );

          // Trims the decompressor's reused buffer down to the bytes actually produced.
          if( decompressedLength < decompressed.Length )
          {
            byte[] closeFit =
              new byte[ checked( ( uint )decompressedLength ) ];

            Buffer.BlockCopy( decompressed, 0, closeFit, 0, decompressedLength );
            decompressed = closeFit;
          }

          return decompressed;

        case CompressionMethod.Deflated64:
          // The parameterless constructor means no zlib headers, and construction also runs the
          // Deflate64 license check.
          Decompressor decompressor64 =
            new ManagedDeflate64Decompressor();

          bool endOfData64 = true;
          decompressedLength = 0;

          decompressedLength = decompressor64.Decompress(
            buffer,
            offset,
            count,
            ref endOfData64,
            out decompressed,
            out remaining );

          if( decompressedLength < decompressed.Length )
          {
            byte[] closeFit =
              new byte[ checked( ( uint )decompressedLength ) ];

            Buffer.BlockCopy( decompressed, 0, closeFit, 0, decompressedLength );
            decompressed = closeFit;
          }

          return decompressed;

        case CompressionMethod.Stored:
          decompressed = new byte[ checked( ( uint )count ) ];
          Array.Copy( buffer, offset, decompressed, 0, count );
          return decompressed;

        default:
          // Reached only by a defined CompressionMethod member that has no case here.
          throw new CompressionInternalException();
      }
    }

    private QuickCompression()
    {
      // no instances
    }
  }
}
