/*
 * Holds one in-memory file's contents in a MemoryStream and hands out wrapping streams under a
 * single-user rule: one reader or one writer at a time, never both. The read and write counters
 * rise when a stream is opened and fall through the ClosingStream event of the returned stream.
 * Create gives an empty stream, while Delete, Flush and the finalizer empty and close it.
 */
using System;
using System.IO;
using Xceed.Utils.Streams;

namespace Xceed.FileSystem
{
  internal class MemoryFileHandler : MemoryHandler
  {
    public MemoryFileHandler( MemoryFolderHandler parent, string name )
      : base( parent, name )
    {
    }

    public MemoryFileHandler( MemoryFolderHandler parent )
      : base( parent, string.Empty )
    {
      // The base gets an empty name first and then a generated one, e.g. "MF12345.dat" for hash
      // code 12345.
      this.Name = "MF" + this.GetHashCode() + ".dat";
    }

    ~MemoryFileHandler()
    {
      if( m_stream != null )
      {
        m_stream.SetLength( 0 );
        m_stream.Close();
        m_stream = null;
      }
    }

    public override string FullName
    {
      get
      {
        return this.Parent.FullName + this.Name;
      }
    }

    public override FileAttributes Attributes
    {
      get
      {
        return base.Attributes;
      }
      set
      {
        // Setting read-only is refused while a write stream is open.
        if( ( ( value & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
          && m_writeRef > 0 )
        {
          throw new FileSystemException( "A MemoryFile cannot be set read-only while it is opened for writing" );
        }

        base.Attributes = value;
      }
    }

    public long Size
    {
      get
      {
        // With no stream, as before Create or after Delete, the size reads as 0.
        if( m_stream == null )
          return 0;
        else
          return m_stream.Length;
      }
    }

    public override void Create()
    {
      m_exists = true;
      m_stream = new MemoryStream();
    }

    public override void Delete()
    {
      m_exists = false;

      if( m_stream != null )
      {
        m_stream.SetLength( 0 );
        m_stream.Close();
        m_stream = null;
      }
    }

    public Stream OpenRead( FileShare share )
    {
      if( m_writeRef > 0 )
        throw new NotSupportedException( "Cannot read and write from a MemoryFile." );
      if( m_readRef > 0 )
        throw new NotSupportedException( "Cannot open a MemoryFile for reading more than once at a time." );

      // The stream is shared, so its position is reset to the start for each reader.
      m_stream.Seek( 0, SeekOrigin.Begin );

      MemoryHandlerStream memoryStream = new MemoryHandlerStream( m_stream, true, false );
      ++m_readRef;
      memoryStream.ClosingStream += new ClosingStreamEventHandler( OnClosingStream );
      return memoryStream;
    }

    public Stream OpenWrite( bool overwrite, FileShare share )
    {
      if( m_readRef > 0 )
        throw new NotSupportedException( "Cannot read and write from a MemoryFile." );
      if( m_writeRef > 0 )
        throw new NotSupportedException( "Cannot open a MemoryFile for writing more than once at a time." );

      // Overwrite discards the old stream and starts an empty one, while append moves to the end
      // of the existing data.
      if( overwrite )
      {
        m_stream.Close();
        m_stream = new MemoryStream();
      }
      else
      {
        m_stream.Seek( 0, SeekOrigin.End );
      }

      MemoryHandlerStream memoryStream = new MemoryHandlerStream( m_stream, false, true );
      ++m_writeRef;
      memoryStream.ClosingStream += new ClosingStreamEventHandler( OnClosingStream );
      return memoryStream;
    }

    private void OnClosingStream( object sender, EventArgs args )
    {
      // Readers and writers are never open together, so whichever counter is non-zero belongs to
      // the closing stream.
      if( m_readRef > 0 )
        --m_readRef;
      else
        --m_writeRef;
    }

    internal override void Flush()
    {
      base.Flush();

      if( m_stream != null )
      {
        m_stream.SetLength( 0 );
        m_stream.Close();
        m_stream = null;
      }
    }

    private MemoryStream m_stream = null;
    private int m_readRef = 0;
    private int m_writeRef = 0;
  }
}
