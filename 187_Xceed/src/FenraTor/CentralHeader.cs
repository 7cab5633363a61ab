/*
 * Holds one central directory entry of a zip archive in public fields and converts it to and from
 * its binary form. ReadFromStream fills the fields from a reader placed just after the record
 * signature, since it never reads the signature itself. It turns the stored name into a path with
 * platform separators and one leading separator. WriteToStream reverses that conversion, writes
 * the signature first and emits the whole record in one write, returning where the record starts.
 * The properties translate the raw bit flags, DOS date and time and DOS attributes into library
 * types. IsSameAsLocalHeader checks the entry against the LocalHeader read for the same file.
 */
using System.IO;
using Xceed.Utils.Strings;
using Xceed.Compression;
using Xceed.Utils;

namespace FenraTor
{
  internal sealed partial class CentralHeader
  {
    /// <summary>
    /// Leaves every field at its default, so m_fileName is null until FileName is set;
    /// WriteToStream calls StartsWith on it and needs it set first.
    /// </summary>
    public CentralHeader()
    {
    }

    // Used to load the CentralHeader from a Zip stream.
    public CentralHeader( BinaryReader reader )
    {
      // ReadFromStream starts with the version field and not the signature, so the reader must
      // already be positioned just after the signature.
      this.ReadFromStream( reader );
    }

    public ZipVersionField VersionNeeded
    {
      get
      {
        return m_versionNeeded;
      }
    }

    public ZipVersionField VersionMadeBy
    {
      get
      {
        return m_versionMadeBy;
      }
    }

    public ZipGeneralBitFlags GeneralBitFlags
    {
      get
      {
        return m_generalBitFlags;
      }
    }

    /// <summary>
    /// Sets or clears only the Encrypted bit and leaves the other general purpose flags as they
    /// are.
    /// </summary>
    public bool Encrypted
    {
      get
      {
        return ( m_generalBitFlags & ZipGeneralBitFlags.Encrypted ) != 0;
      }
      set
      {
        if( value )
          m_generalBitFlags |= ZipGeneralBitFlags.Encrypted;
        else
          m_generalBitFlags &= ~ZipGeneralBitFlags.Encrypted;
      }
    }

    public bool HasDescriptorHeader
    {
      get
      {
        return ( m_generalBitFlags & ZipGeneralBitFlags.DescriptorHeader ) != 0;
      }
      set
      {
        if (value)
          m_generalBitFlags |= ZipGeneralBitFlags.DescriptorHeader;
        else
          m_generalBitFlags &= ~ZipGeneralBitFlags.DescriptorHeader;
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
          // Masking with LowestCompLevel keeps both level bits, so this case means both bits are
          // set; a masked value of zero matches no case and falls through to Normal.
          case ZipGeneralBitFlags.LowestCompLevel:
            return CompressionLevel.Lowest;
          // A header written through the setter with LowCompLevel also reads back as Lowest, so
          // after a round trip it cannot be told apart from Lowest.
          case ZipGeneralBitFlags.LowCompLevel:
            return CompressionLevel.Lowest;
          case ZipGeneralBitFlags.MaxCompLevel:
            return CompressionLevel.Highest;
        }

        return CompressionLevel.Normal;
      }

      // Both level bits are cleared first, so each branch starts from zero, and the tests run from
      // Highest downward. Normal leaves the bits at zero, a value at or above Lowest but below
      // Normal sets LowCompLevel, and None or anything below it switches the method to Stored
      // instead of touching the bits.
      set
      {
        // DEFLATE Compression Level (EFS)
        m_generalBitFlags &= ~ZipGeneralBitFlags.LowestCompLevel; // Clear bits (0x0006)

        if( value == CompressionLevel.Highest )
        {
          // maximum (9)
          m_generalBitFlags |= ZipGeneralBitFlags.MaxCompLevel;
        }
        else if( value < CompressionLevel.Highest && value >= CompressionLevel.Normal )
        {
          // super fast (6-8)
          // Nothing to do, since 0 is the default setting.
        }
        else if( value < CompressionLevel.Normal && value >= CompressionLevel.Lowest )
        {
          // fast (1-5)
          m_generalBitFlags |= ZipGeneralBitFlags.LowCompLevel;
        }
        else if( value > CompressionLevel.None )
        {
          // Reached for any value above None that missed every earlier range, which includes
          // values below Lowest and any value above Highest.
          m_generalBitFlags |= ZipGeneralBitFlags.LowestCompLevel;
        }
        else
        {
          // no compression (stored) (after 0)
          this.CompressionMethod = CompressionMethod.Stored;
        }
      }
    }

    public CompressionMethod CompressionMethod
    {
      get
      {
        return (CompressionMethod)m_compressionMethod;
      }
      // Every assignment also rewrites m_versionNeeded: VerAny for Stored and VerRecent for every
      // other method.
      set
      {
        if( value == CompressionMethod.Stored )
          m_versionNeeded = ZipVersionField.VerAny;
        else
          m_versionNeeded = ZipVersionField.VerRecent;

        // The checked cast throws OverflowException for an enum value outside 0..65535 instead of
        // truncating it.
        m_compressionMethod = (ZipCompressionMethod)checked( ( ushort )value );
      }
    }

    /// <summary>
    /// Every get and set goes through the two 16-bit DOS date and time fields, so a read returns
    /// what those fields hold and not necessarily the exact DateTime that was assigned.
    /// </summary>
    public System.DateTime LastModifiedDateTime
    {
      get
      {
        return Dates.FromDosDateTime( m_lastModFileDate, m_lastModFileTime );
      }
      set
      {
        Dates.ToDosDateTime( value, out m_lastModFileDate, out m_lastModFileTime );
      }
    }

    /// <summary>
    /// The record has no field for creation or last-access time, so both of these properties throw
    /// NotSupportedException in either direction.
    /// </summary>
    public System.DateTime CreationDateTime
    {
      get
      {
        throw new System.NotSupportedException();
      }
      set
      {
        throw new System.NotSupportedException();
      }
    }

    public System.DateTime LastAccessDateTime
    {
      get
      {
        throw new System.NotSupportedException();
      }
      set
      {
        throw new System.NotSupportedException();
      }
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

    /// <summary>
    /// Write-only. It sets or clears just the TextFile bit of the internal attributes.
    /// </summary>
    public bool IsTextFile
    {
      set
      {
        if( value )
          m_internalFileAttribs |= ZipInternalFlags.TextFile;
        else
          m_internalFileAttribs &= ~ZipInternalFlags.TextFile;
      }
    }

    public bool IsFolder
    {
      get
      {
        return ( m_externalFileAttribs & ZipDOSAttributes.Directory ) != 0;
      }

      set
      {
        if( value )
          m_externalFileAttribs |= ZipDOSAttributes.Directory;
        else
          m_externalFileAttribs &= ~ZipDOSAttributes.Directory;
      }
    }

    public FileAttributes FileAttributes
    {
      get
      {
        // Starts from FileAttributes.Normal and adds one library flag for each of the six DOS bits
        // found; any other external attribute bits are not reported.
        FileAttributes fileAttributes = FileAttributes.Normal;

        if( ( m_externalFileAttribs & ZipDOSAttributes.ReadOnly ) != 0 )
          fileAttributes |= FileAttributes.ReadOnly;

        if( ( m_externalFileAttribs & ZipDOSAttributes.Hidden ) != 0 )
          fileAttributes |= FileAttributes.Hidden;

        if( ( m_externalFileAttribs & ZipDOSAttributes.System ) != 0 )
          fileAttributes |= FileAttributes.System;

        if( ( m_externalFileAttribs & ZipDOSAttributes.Directory ) != 0 )
          fileAttributes |= FileAttributes.Directory;

        if( ( m_externalFileAttribs & ZipDOSAttributes.Archive ) != 0 )
          fileAttributes |= FileAttributes.Archive;

        if( ( m_externalFileAttribs & ZipDOSAttributes.Compressed ) != 0 )
          fileAttributes |= FileAttributes.Compressed;

        return fileAttributes;
      }

      set
      {
        ZipDOSAttributes zipAttributes = ZipDOSAttributes.Normal;

        if( ( value & FileAttributes.ReadOnly ) != 0 )
          zipAttributes |= ZipDOSAttributes.ReadOnly;

        if( ( value & FileAttributes.Hidden ) != 0 )
          zipAttributes |= ZipDOSAttributes.Hidden;

        if( ( value & FileAttributes.System ) != 0 )
          zipAttributes |= ZipDOSAttributes.System;

        if( ( value & FileAttributes.Directory ) != 0 )
          zipAttributes |= ZipDOSAttributes.Directory;

        if( ( value & FileAttributes.Archive ) != 0 )
          zipAttributes |= ZipDOSAttributes.Archive;

        if( ( value & FileAttributes.Compressed ) != 0 )
          zipAttributes |= ZipDOSAttributes.Compressed;

        // Only the low 16 bits are cleared before the merge, so the upper half of the 32-bit value
        // survives: 0xABCD1234 becomes 0xABCD0000, and then the new DOS bits are ORed in.
        m_externalFileAttribs &= ~( ZipDOSAttributes )0xFFFF;
        m_externalFileAttribs |=  zipAttributes;
      }
    }

    public string FileName
    {
      get
      {
        return m_fileName;
      }
      set
      {
        // The limit and the stored length both count characters, not encoded bytes.
        if( value.Length > ushort.MaxValue )
          throw new System.ArgumentException( "The file name can not exceed 65535 characters." );

        m_filenameLength = checked( ( ushort )value.Length );
        m_fileName = value;
      }
    }

    public string FileComment
    {
      get
      {
        return m_fileComment;
      }
      set
      {
        // The limit is checked on characters, but the stored length is the Encoding.Default byte
        // count, which is the same encoding WriteToStream uses for the comment bytes. A comment
        // under 65536 characters whose bytes exceed 65535 makes the checked cast throw
        // OverflowException.
        if( value.Length > ushort.MaxValue )
          throw new System.ArgumentException( "The file comment can not exceed 65535 characters." );

        m_fileCommentLength = checked( ( ushort )System.Text.Encoding.Default.GetByteCount( value ) );
        m_fileComment = value;
      }
    }

    public ushort LocalHeaderDisk
    {
      get
      {
        return m_diskNumberStart;
      }
      set
      {
        m_diskNumberStart = value;
      }
    }

    public uint LocalHeaderOffset
    {
      get
      {
        return m_localHeaderOffset;
      }
      set
      {
        m_localHeaderOffset = value;
      }
    }

    public ushort LastModifiedTime
    {
      get { return m_lastModFileTime; }
    }

    /// <summary>
    /// Returns the DOS time as ReadFromStream first saw it; it is zero for a header built with the
    /// empty constructor.
    /// </summary>
    public ushort OriginalLastModifiedTime
    {
      get { return m_originalLastModFileTime; }
    }

    // Reads the CentralHeader from a Zip stream.
    public void ReadFromStream( BinaryReader reader )
    {
      if( reader == null )
        throw new System.ArgumentNullException( "reader" );

      // Reads 42 bytes of fixed fields in file order, little-endian as BinaryReader always reads.
      // It then reads the name, the extra field and the comment, using the lengths just read. A
      // short read of any variable part throws EndOfStreamException.
      m_versionMadeBy = ( ZipVersionField )reader.ReadUInt16();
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
      m_fileCommentLength = reader.ReadUInt16();
      m_diskNumberStart = reader.ReadUInt16();
      m_internalFileAttribs = ( ZipInternalFlags )reader.ReadUInt16();
      m_externalFileAttribs = ( ZipDOSAttributes )reader.ReadUInt32();
      m_localHeaderOffset = reader.ReadUInt32();

      if( m_filenameLength > 0 )
      {
        byte[] fileName = reader.ReadBytes( m_filenameLength );

        if( fileName.Length != m_filenameLength )
          throw new System.IO.EndOfStreamException( "Unexpected end of stream while reading a central header from a zip file." );

        // WinZip does not store the first path separator.
        m_fileName = Encoding.OEMEncoding.GetString( fileName, 0, fileName.Length ).Replace( '/', Path.DirectorySeparatorChar );
        // Example: stored bytes "dir/a.txt" become "\dir\a.txt" on a platform whose separator is a
        // backslash. The length field is reset to that string's 10 characters and no longer holds
        // the byte count read from the archive.
        m_fileName = Path.DirectorySeparatorChar + m_fileName;
        m_filenameLength = checked( ( ushort )m_fileName.Length );
      }
      else
      {
        //"0-length filename in Central Header"
        throw new InvalidZipStructureException( @"A 0-length filename was found in a central header of the zip file." );
      }

      if( m_extraFieldLength > 0 )
      {
        // The extra field is kept as raw bytes; WriteToStream sets its length to zero and does not
        // emit it.
        m_extraField = reader.ReadBytes( m_extraFieldLength );

        if( m_extraField.Length != m_extraFieldLength )
          throw new System.IO.EndOfStreamException( "Unexpected end of stream while reading a central header from a zip file." );
      }

      // A zero comment length leaves m_fileComment unassigned, so it stays null on a fresh
      // instance.
      if( m_fileCommentLength > 0 )
      {
        byte[] fileComment = reader.ReadBytes( m_fileCommentLength );

        if( fileComment.Length != m_fileCommentLength )
          throw new System.IO.EndOfStreamException( "Unexpected end of stream while reading a central header from a zip file." );

        m_fileComment = System.Text.Encoding.Default.GetString( fileComment, 0, fileComment.Length );
      }

      // Store the last modified file time stamp because this information
      // becomes obsolete when the Zip64 header is processed.
      m_originalLastModFileTime = m_lastModFileTime;
    }


    /// <summary>
    /// Builds the whole record in a MemoryStream and passes it to WriteNoBreak in one call. size
    /// receives the byte count, and the return value is the stream position where the signature
    /// begins.
    /// </summary>
    public long WriteToStream( ZipStream stream, out int size )
    {
      if( stream == null )
        throw new System.ArgumentNullException( "stream" );

      // WinZip does not store the first path separator.
      string fileName = m_fileName;
      ushort fileNameLength = m_filenameLength;

      // Strips the single leading separator that ReadFromStream adds; a name without one is
      // written as it is.
      if( m_fileName.StartsWith( Path.DirectorySeparatorChar.ToString() ) )
      {
        fileName = fileName.Substring( 1 );
        fileNameLength = checked( ( ushort )fileName.Length );
      }

      // WinZip does not seem to store the extra fields at the central header level.
      m_extraFieldLength = 0;

      MemoryStream memoryStream = new MemoryStream();
      BinaryWriter writer = new BinaryWriter( memoryStream );

      try
      {
        // The fixed part is 46 bytes: the 4-byte signature plus the 42 bytes ReadFromStream reads.
        // The name length written is the character count of the stripped name.
        writer.Write( Signature );
        writer.Write( ( ushort )m_versionMadeBy );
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
        writer.Write( m_fileCommentLength );
        writer.Write( m_diskNumberStart );
        writer.Write( ( ushort )m_internalFileAttribs );
        writer.Write( ( uint )m_externalFileAttribs );
        writer.Write( m_localHeaderOffset );

        // Separators are turned back into '/' before encoding, which undoes the conversion in
        // ReadFromStream.
        if( fileNameLength > 0 )
          writer.Write( Encoding.OEMEncoding.GetBytes( fileName.Replace( Path.DirectorySeparatorChar, '/' ) ) );

        if( m_extraFieldLength > 0 )
          writer.Write( m_extraField );

        if( m_fileCommentLength > 0 )
          writer.Write( System.Text.Encoding.Default.GetBytes( m_fileComment ) );
      }
      finally
      {
        writer.Close();
      }

      // ToArray still works after the writer has closed the MemoryStream.
      byte[] rawdata = memoryStream.ToArray();
      size = rawdata.Length;
      stream.WriteNoBreak( rawdata, 0, size );
      // Example: 46 fixed bytes plus a name that encodes to 5 bytes and no comment give size 51;
      // if the stream then stands at 1051, the method returns 1000.
      return checked( stream.Position - size );
    }

    public bool IsSameAsLocalHeader( LocalHeader localHeader )
    {
      if( localHeader == null )
        throw new System.ArgumentNullException( "localHeader" );

      // Compares five properties. Flags are masked to their low 13 bits, so values that differ
      // only in the top three bits count as equal, for example 0x2008 and 0x0008. CRC and sizes
      // are not compared.
      if( this.VersionNeeded != localHeader.VersionNeeded
        || ( ( ZipGeneralBitFlags )( ( ushort )this.GeneralBitFlags & 0x1FFF ) ) != ( ( ZipGeneralBitFlags )( ( ushort )localHeader.GeneralBitFlags & 0x1FFF ) )
        || this.CompressionMethod != localHeader.CompressionMethod
        || this.LastModifiedDateTime != localHeader.LastModifiedDate
        || this.FileName != localHeader.FileName )
      {
        return false;
      }

      return true;
    }

    // Constants

    public const uint Signature = 0x02014B50;


    // Instance data

    public ZipVersionField m_versionMadeBy;
    public ZipVersionField m_versionNeeded;
    public ZipGeneralBitFlags m_generalBitFlags;
    public ZipCompressionMethod m_compressionMethod;
    public ushort m_lastModFileTime;
    public ushort m_lastModFileDate;
    public uint m_CRC32;
    public uint m_compressedSize;
    public uint m_uncompressedSize;
    /// <summary>
    /// After ReadFromStream this counts the characters of m_fileName, including the added leading
    /// separator.
    /// </summary>
    public ushort m_filenameLength;
    /// <summary>
    /// WriteToStream resets this to zero before writing it.
    /// </summary>
    public ushort m_extraFieldLength;
    public ushort m_fileCommentLength;
    public ushort m_diskNumberStart;
    public ZipInternalFlags m_internalFileAttribs;
    public ZipDOSAttributes m_externalFileAttribs;
    public uint m_localHeaderOffset;

    /// <summary>
    /// Once read, the name holds platform separators and a leading separator; WriteToStream
    /// converts it back to the stored form.
    /// </summary>
    private string m_fileName;
    private byte[] m_extraField;
    private string m_fileComment;

    private ushort m_originalLastModFileTime;
  }
}
