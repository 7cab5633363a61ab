/*
 * Holds the local header that precedes an entry's data in a zip archive and converts it to and
 * from bytes. It is built either from a CentralHeader, which copies the version, flags, method,
 * CRC, sizes, time and name, or by ReadFromStream from a reader already past the signature. Names
 * follow the same convention as in CentralHeader: names that are read gain platform separators and
 * a leading separator, and WriteToStream strips that separator, restores '/' and returns where the
 * record starts.
 */
using System.IO;
using Xceed.Utils.Strings;
using Xceed.Compression;
using Xceed.Utils;
using System;

namespace FenraTor
{
  internal sealed class LocalHeader
  {
    // Used to create a new LocalHeader from a CentralHeader during zip file creation.
    public LocalHeader( CentralHeader centralHeader )
    {
      // The flags are copied whole, descriptor bit included. The DOS date and time are rebuilt
      // from the central header's DateTime instead of being copied raw.
      if( centralHeader == null )
        throw new System.ArgumentNullException( "centralHeader" );

      // Version needed to extract the file
      m_versionNeeded = centralHeader.VersionNeeded;

      // General purpose bit flag (EFS)
      m_generalBitFlags = centralHeader.GeneralBitFlags;

      // Compression method
      m_compressionMethod = ( ZipCompressionMethod )checked( ( ushort )centralHeader.CompressionMethod );

      // Crc-32 (EFS)
      m_CRC32 = centralHeader.Crc32;
      m_compressedSize = centralHeader.CompressedSize;
      m_uncompressedSize = centralHeader.UncompressedSize;

      // Extra Field Length
      // WinZip does not store the extra fields at the local header level.
      m_extraFieldLength = 0;

      // Last mod file time/date
      Dates.ToDosDateTime( centralHeader.LastModifiedDateTime, out m_lastModFileDate, out m_lastModFileTime );

      // File Name Length
      m_filenameLength = checked( ( ushort )centralHeader.FileName.Length );
      // The name is taken as the central header holds it, leading separator included;
      // WriteToStream removes that separator again.
      m_fileName = centralHeader.FileName;
    }

    // Used to create a LocalHeader from the Zip stream.
    public LocalHeader( BinaryReader reader )
    {
      ReadFromStream( reader );
    }

    public ZipVersionField VersionNeeded
    {
      get
      {
        return m_versionNeeded;
      }
    }

    public ZipGeneralBitFlags GeneralBitFlags
    {
      get
      {
        return m_generalBitFlags;
      }
    }

    public CompressionLevel CompressionLevel
    {
      get
      {
        // The compression method 'Stored' is returned even if the
        // compression level bits are set to 'Normal' in the general
        // bit flag.
        if( m_compressionMethod == ZipCompressionMethod.Stored )
          return CompressionLevel.None;

        // The compression method is 'Deflated' or 'Deflated64'.
        switch( m_generalBitFlags & ZipGeneralBitFlags.LowestCompLevel ) // BitFlags & 0x0006
        {
          // Same mapping as in CentralHeader: both level bits give Lowest, LowCompLevel also gives
          // Lowest, MaxCompLevel gives Highest, and zero gives Normal. Stored gives None whatever
          // the bits are.
          case ZipGeneralBitFlags.LowestCompLevel:
            return CompressionLevel.Lowest;
          case ZipGeneralBitFlags.LowCompLevel:
            return CompressionLevel.Lowest;
          case ZipGeneralBitFlags.MaxCompLevel:
            return CompressionLevel.Highest;
        }

        return CompressionLevel.Normal;
      }
    }

    public CompressionMethod CompressionMethod
    {
      get
      {
        return (CompressionMethod)m_compressionMethod;
      }
    }

    /// <summary>
    /// Decodes both the DOS date and time fields. This is the value IsSameAsLocalHeader compares
    /// with the central header.
    /// </summary>
    public System.DateTime LastModifiedDate
    {
      get
      {
        return Dates.FromDosDateTime( m_lastModFileDate, m_lastModFileTime );
      }
    }

    public uint Crc32
    {
      get
      {
        return m_CRC32;
      }
    }

    public uint CompressedSize
    {
      get
      {
        return m_compressedSize;
      }
    }

    public uint UncompressedSize
    {
      get
      {
        return m_uncompressedSize;
      }
    }

    public string FileName
    {
      get
      {
        return m_fileName;
      }
    }

    /// <summary>
    /// Write-only. It changes only the descriptor bit of this header's own flags, so after
    /// construction from a CentralHeader the two copies can differ.
    /// </summary>
    public bool HasDescriptorHeader
    {
      set
      {
        if( value )
          m_generalBitFlags |= ZipGeneralBitFlags.DescriptorHeader;
        else
          m_generalBitFlags &= ~ZipGeneralBitFlags.DescriptorHeader;
      }
    }

    // Reads the LocalHeader from a Zip stream.
    public void ReadFromStream( BinaryReader reader )
    {
      if( reader == null )
        throw new System.ArgumentNullException( "stream" );

      // Reads 26 bytes of fixed fields and then the name and the extra field. A zero-length name
      // throws InvalidZipStructureException, and a short name or extra field throws
      // EndOfStreamException.
      m_versionNeeded = ( ZipVersionField )reader.ReadUInt16();
      m_generalBitFlags = ( ZipGeneralBitFlags )reader.ReadUInt16();
      m_compressionMethod = ( ZipCompressionMethod )reader.ReadUInt16();
      m_lastModFileTime = reader.ReadUInt16();
      m_lastModFileDate = reader.ReadUInt16();
      m_CRC32 = reader.ReadUInt32();
      m_compressedSize = reader.ReadUInt32();
      m_uncompressedSize = reader.ReadUInt32();
      m_filenameLength = reader.ReadUInt16();
      m_extraFieldLength = reader.ReadUInt16();

      if( m_filenameLength > 0 )
      {
        byte[] fileName = reader.ReadBytes( m_filenameLength );

        if( fileName.Length != m_filenameLength )
          throw new System.IO.EndOfStreamException( "Unexpected end of stream while reading a local header from a zip file." );

        // WinZip does not store the first path separator.
        m_fileName = Encoding.OEMEncoding.GetString( fileName, 0, fileName.Length ).Replace( '/', Path.DirectorySeparatorChar );
        // Applies the same normalization as CentralHeader, so names from both records compare
        // equal in IsSameAsLocalHeader. The length becomes the character count, including the
        // added separator.
        m_fileName = Path.DirectorySeparatorChar + m_fileName;
        m_filenameLength = checked( ( ushort )m_fileName.Length );
      }
      else
      {
        throw new InvalidZipStructureException( @"A 0-length filename was found in a local header of the zip file." );
      }

      if( m_extraFieldLength > 0 )
      {
        // Kept as raw bytes and written back unchanged whenever the length is nonzero.
        m_extraField = reader.ReadBytes( m_extraFieldLength );

        if( m_extraField.Length != m_extraFieldLength )
          throw new System.IO.EndOfStreamException( "Unexpected end of stream while reading a local header from a zip file." );
      }
    }

    /// <summary>
    /// The fixed part is 30 bytes including the signature. Example: a name that encodes to 5 bytes
    /// and no extra field make a 35-byte record; if the stream then stands at 135, 100 is returned.
    /// </summary>
    public long WriteToStream( ZipStream stream )
    {
      if( stream == null )
        throw new System.ArgumentNullException( "stream" );

      // WinZip does not store the first path separator.
      string fileName = m_fileName;
      ushort fileNameLength = m_filenameLength;

      // Strips the one leading separator added when the header was read or copied; the written
      // length is the character count of the stripped name.
      if( m_fileName.StartsWith( Path.DirectorySeparatorChar.ToString() ) )
      {
        fileName = fileName.Substring( 1 );
        fileNameLength = checked( ( ushort )fileName.Length );
      }

      MemoryStream memoryStream = new MemoryStream();
      BinaryWriter writer = new BinaryWriter( memoryStream );

      try
      {
        writer.Write( Signature );
        writer.Write( ( ushort )m_versionNeeded );
        writer.Write( ( ushort )m_generalBitFlags );
        writer.Write( ( ushort )m_compressionMethod );
        writer.Write( m_lastModFileTime );
        writer.Write( m_lastModFileDate );
        writer.Write( m_CRC32 );
        writer.Write( m_compressedSize );
        writer.Write( m_uncompressedSize );
        writer.Write( fileNameLength );
        writer.Write( m_extraFieldLength );

        if( fileNameLength > 0 )
          writer.Write( Encoding.OEMEncoding.GetBytes( fileName.Replace( Path.DirectorySeparatorChar, '/' ) ) );

        if( m_extraFieldLength > 0 )
          writer.Write( m_extraField );
      }
      finally
      {
        writer.Close();
      }

      byte[] rawdata = memoryStream.ToArray();
      stream.WriteNoBreak( rawdata, 0, rawdata.Length );
      return checked( stream.Position - unchecked( ( long )rawdata.Length ) );
    }

    // Constants

    public const uint Signature = 0x04034B50;


    // Instance data

    public ZipVersionField m_versionNeeded = ZipVersionField.VerRecent;
    /// <summary>
    /// These defaults never survive construction, because both constructors assign every field here
    /// except m_extraField.
    /// </summary>
    public ZipGeneralBitFlags m_generalBitFlags = ZipGeneralBitFlags.DescriptorHeader;
    public ZipCompressionMethod m_compressionMethod = ZipCompressionMethod.Deflated;
    public ushort m_lastModFileTime = 0;
    public ushort m_lastModFileDate = 33;
    public uint m_CRC32 = 0;
    public uint m_compressedSize = 0;
    public uint m_uncompressedSize = 0;
    public ushort m_filenameLength = 0;
    public ushort m_extraFieldLength = 0;

    private string m_fileName = string.Empty;
    /// <summary>
    /// Stays null unless ReadFromStream found a nonzero extra length; WriteToStream reads it only
    /// when that length is nonzero.
    /// </summary>
    private byte[] m_extraField = null;
  }
}
