// Stand-in written for this project: the checksum stream of the zip library's stream utilities,
// which the tree lacks. Only what the FenraTor code calls: the CRC-32 of the zip format (the
// reflected polynomial 0xEDB88320) and a reading stream that checks the CRC-32 of what it read.
using System;
using System.IO;

namespace Xceed.Utils.Streams
{
  internal enum ChecksumType
  {
    CRC32
  }

  /// <summary>
  /// Passes reads through from the inner stream while computing their checksum; once the inner
  /// stream is read to its end, a checksum other than the expected one throws IOException.
  /// </summary>
  internal class ChecksumStream : Stream
  {
    public ChecksumStream( Stream inner, ChecksumType type, int expectedChecksum )
    {
      if( inner == null )
        throw new ArgumentNullException( "inner" );

      if( !Enum.IsDefined( typeof( ChecksumType ), type ) )
        throw new ArgumentException( "Unknown checksum type.", "type" );

      m_innerStream = inner;
      m_expected = unchecked( ( uint )expectedChecksum );
    }

    /// <summary>
    /// Continues the CRC-32 crc (0 to start) over count bytes of buffer.
    /// </summary>
    public static uint CalculateCrc32( byte[] buffer, int offset, int count, uint crc )
    {
      if( buffer == null )
        throw new ArgumentNullException( "buffer" );

      if( offset < 0 || count < 0 || count > buffer.Length - offset )
        throw new ArgumentOutOfRangeException( "count", count, "The range exceeds the buffer." );

      crc = ~crc;

      for( int i = offset; i < offset + count; i++ )
        crc = UniqueCrc32( crc, buffer[ i ] );

      return ~crc;
    }

    /// <summary>
    /// One step of the CRC-32 register with the low byte of value, without the initial and final
    /// inversions (the key update of zip encryption uses it this way).
    /// </summary>
    public static uint UniqueCrc32( uint crc, uint value )
    {
      return mg_table[ ( crc ^ value ) & 0xFF ] ^ ( crc >> 8 );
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

    public override int Read( byte[] buffer, int offset, int count )
    {
      this.CheckIfDisposed();

      int read = m_innerStream.Read( buffer, offset, count );

      if( read > 0 )
      {
        m_crc = CalculateCrc32( buffer, offset, read, m_crc );
      }
      else if( count > 0 && !m_checked )
      {
        m_checked = true;

        if( m_crc != m_expected )
          throw new IOException( string.Format( "The CRC-32 of the data read (0x{0:X8}) does not match the expected CRC-32 (0x{1:X8}).", m_crc, m_expected ) );
      }

      return read;
    }

    public override void Write( byte[] buffer, int offset, int count )
    {
      throw new NotSupportedException();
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
      try
      {
        if( disposing && m_innerStream != null )
          m_innerStream.Close();
      }
      finally
      {
        m_innerStream = null;
        base.Dispose( disposing );
      }
    }

    private void CheckIfDisposed()
    {
      if( m_innerStream == null )
        throw new ObjectDisposedException( "ChecksumStream", "Cannot access a stream once it has been closed." );
    }

    private static uint[] BuildTable()
    {
      uint[] table = new uint[ 256 ];

      for( uint n = 0; n < 256; n++ )
      {
        uint c = n;

        for( int k = 0; k < 8; k++ )
          c = ( ( c & 1 ) != 0 ) ? ( 0xEDB88320 ^ ( c >> 1 ) ) : ( c >> 1 );

        table[ n ] = c;
      }

      return table;
    }

    private static readonly uint[] mg_table = BuildTable();

    private Stream m_innerStream;
    private uint m_expected;
    private uint m_crc = 0;
    private bool m_checked = false;
  }
}
