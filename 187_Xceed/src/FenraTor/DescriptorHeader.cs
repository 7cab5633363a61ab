/*
 * Carries an entry's CRC-32 and its compressed and uncompressed sizes as a separate record. It is
 * built either from these values directly or by ReadFromStream, which reads the three 32-bit
 * values from a reader already past the signature. WriteToStream writes the signature and the
 * three values, 16 bytes in all, in one WriteNoBreak call.
 */
using System.IO;

using Xceed.Utils;

namespace FenraTor
{
  internal sealed class DescriptorHeader
  {
    // Used to create the descriptor header at the moment of its storage.
    public DescriptorHeader( uint crc32, uint compressedSize, uint uncompressedSize )
    {
      m_CRC32 = crc32;
      m_compressedSize = compressedSize;
      m_uncompressedSize = uncompressedSize;
    }

    // Used to create a DescriptorHeader from the Zip stream.
    public DescriptorHeader( BinaryReader reader )
    {
      ReadFromStream( reader );
    }

    public uint Crc32
    {
      get
      {
        return m_CRC32;
      }
      set
      {
        m_CRC32 = value;
      }
    }

    public uint CompressedSize
    {
      get
      {
        return m_compressedSize;
      }
      set
      {
        m_compressedSize = value;
      }
    }

    public uint UncompressedSize
    {
      get
      {
        return m_uncompressedSize;
      }
      set
      {
        m_uncompressedSize = value;
      }
    }

    // Reads the DescriptorHeader from a Zip stream.
    public void ReadFromStream( BinaryReader reader )
    {
      if( reader == null )
        throw new System.ArgumentNullException( "reader" );

      // Reads exactly 12 bytes; BinaryReader throws EndOfStreamException if fewer remain.
      m_CRC32 = reader.ReadUInt32();
      m_compressedSize = reader.ReadUInt32();
      m_uncompressedSize = reader.ReadUInt32();
    }

    /// <summary>
    /// Unlike the header classes, this returns no position and reports no size.
    /// </summary>
    public void WriteToStream( ZipStream stream )
    {
      if( stream == null )
        throw new System.ArgumentNullException( "stream" );

      MemoryStream memoryStream = new MemoryStream();
      BinaryWriter writer = new BinaryWriter( memoryStream );

      try
      {
        writer.Write( Signature );
        writer.Write( m_CRC32 );
        writer.Write( m_compressedSize );
        writer.Write( m_uncompressedSize );
      }
      finally
      {
        writer.Close();
      }

      byte[] rawdata = memoryStream.ToArray();
      stream.WriteNoBreak( rawdata, 0, rawdata.Length );
    }


    // Constants

    public const uint Signature = 0x08074B50;

    // Instance data

    public uint m_CRC32 = 0;
    public uint m_compressedSize = 0;
    public uint m_uncompressedSize = 0;
  }
}
