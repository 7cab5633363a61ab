/*
 * Holds the end record of the central directory: disk numbers, the count, size and offset of the
 * central entries, and the archive comment. ReadFromStream fills the fields from a reader already
 * past the signature and records in Offset where those fields started. WriteToStream writes the
 * signature, the fields and the comment in one WriteNoBreak call.
 */
using System.IO;
using System.Text;

namespace FenraTor
{
  internal sealed class EndHeader
  {
    // Used to create a EndHeader at the moment of its storage.
    public EndHeader()
    {
    }

    /// <summary>
    /// Only the comment is copied, so the disk number keeps 0xFFFF and every other field keeps
    /// zero; a null original throws NullReferenceException.
    /// </summary>
    public EndHeader( EndHeader original )
    {
      this.ZipComment        = original.ZipComment;
    }

    // Used to create a EndHeader from the Zip stream.
    public EndHeader( BinaryReader reader )
    {
      ReadFromStream( reader );
    }

    public ushort DiskNumber
    {
      get
      {
        return m_currentDiskNumber;
      }
      set
      {
        m_currentDiskNumber = value;
      }
    }

    /// <summary>
    /// Offset is filled only by ReadFromStream or this setter and is never written to the archive.
    /// </summary>
    public long Offset
    {
      get
      {
        return m_currentOffset;
      }
      set
      {
        m_currentOffset = value;
      }
    }

    public ushort CentralDiskNumber
    {
      get
      {
        return m_centralDiskNumber;
      }
      set
      {
        m_centralDiskNumber = value;
      }
    }

    public ushort CentralHeadersCurrentDisk
    {
      get
      {
        return m_nbCentralOnCurrDisk;
      }
      set
      {
        m_nbCentralOnCurrDisk = value;
      }
    }

    public ushort CentralHeadersTotal
    {
      get
      {
        return m_nbCentralHeaders;
      }
      set
      {
        m_nbCentralHeaders = value;
      }
    }

    public uint CentralDirectorySize
    {
      get
      {
        return m_centralDirSize;
      }
      set
      {
        m_centralDirSize = value;
      }
    }

    public uint CentralDirectoryOffset
    {
      get
      {
        return m_centralDirOffset;
      }
      set
      {
        m_centralDirOffset = value;
      }
    }

    public string ZipComment
    {
      get
      {
        return m_zipComment;
      }
      set
      {
        // The limit is on characters, and m_zipCommentLength stores that count, but WriteToStream
        // computes the written length again from the encoded bytes.
        if( value.Length > ushort.MaxValue )
          throw new System.ArgumentException( "The zip comment can not exceed 65535 characters." );

        m_zipCommentLength = checked( ( ushort )value.Length );
        m_zipComment = value;
      }
    }
    // Reads the EndHeader from the Zip stream.
    public void ReadFromStream( BinaryReader reader )
    {
      if( reader == null )
        throw new System.ArgumentNullException( "reader" );

      // We need to save the position before we read anything
      m_currentOffset = reader.BaseStream.Position;

      // Reads 18 bytes of fixed fields. A zero comment length leaves m_zipComment unchanged, which
      // is string.Empty on a new instance.
      m_currentDiskNumber = reader.ReadUInt16();
      m_centralDiskNumber = reader.ReadUInt16();
      m_nbCentralOnCurrDisk = reader.ReadUInt16();
      m_nbCentralHeaders = reader.ReadUInt16();
      m_centralDirSize = reader.ReadUInt32();
      m_centralDirOffset = reader.ReadUInt32();
      m_zipCommentLength = reader.ReadUInt16();

      if( m_zipCommentLength > 0 )
      {
        byte[] zipComment = reader.ReadBytes( m_zipCommentLength );

        if( zipComment.Length != m_zipCommentLength )
          throw new System.IO.EndOfStreamException( "Unexpected end of stream while reading an ending header from a zip file." );

        m_zipComment = System.Text.Encoding.Default.GetString( zipComment, 0, zipComment.Length );
      }
    }


    /// <summary>
    /// Writes 22 fixed bytes including the signature, then the comment encoded with
    /// Encoding.Default; for example, a 3-byte comment gives a 25-byte record.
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
        writer.Write( m_currentDiskNumber );
        writer.Write( m_centralDiskNumber );
        writer.Write( m_nbCentralOnCurrDisk );
        writer.Write( m_nbCentralHeaders );
        writer.Write( m_centralDirSize );
        writer.Write( m_centralDirOffset );
        byte[] zipComment = System.Text.Encoding.Default.GetBytes( m_zipComment );
        // The checked cast throws OverflowException if the encoded comment exceeds 65535 bytes,
        // even when its character count passed the setter's check.
        writer.Write( checked( ( ushort )zipComment.Length ) );

				if( zipComment.Length > 0 )
					writer.Write( zipComment );
      }
      finally
      {
        writer.Close();
      }

      byte[] rawdata = memoryStream.ToArray();
      stream.WriteNoBreak( rawdata, 0, rawdata.Length );
    }


    // Constants

    public const uint Signature = 0x06054B50;


    // Instance data

    public ushort m_currentDiskNumber = 0xFFFF;
    private long m_currentOffset = 0;
    public ushort m_centralDiskNumber = 0;
    public ushort m_nbCentralOnCurrDisk = 0;
    public ushort m_nbCentralHeaders = 0;
    public uint m_centralDirSize = 0;
    public uint m_centralDirOffset = 0;
    public ushort m_zipCommentLength = 0;
    /// <summary>
    /// Starting from string.Empty lets WriteToStream encode a header whose comment was never set,
    /// writing length 0 and no comment bytes.
    /// </summary>
    private string m_zipComment = string.Empty;
  }
}
