/*
 * Holds a self-extractor module as a private in-memory copy and writes it out ahead of archive
 * data. Public setters and the static factories all go through CreatePrefixStorage, which copies a
 * source stream into a fresh MemoryFile. SetInternalSourceModule then stores that file and raises
 * Changed for INotifyChanges subscribers. CreateSfxPrefix first tries the XceedSfxPrefix subclass
 * and falls back to a plain SfxPrefix when that module is rejected. WriteSfxPrefix later copies
 * the stored bytes to the output stream.
 */
using System;
using System.ComponentModel;
using System.IO;

using Xceed.FileSystem;
using Xceed.Utils.Exceptions;
using Xceed.Utils.Streams;
using FenraTor;

namespace FenraTor.Sfx
{
  public class SfxPrefix : INotifyChanges
  {
#region Public Constructors
    public SfxPrefix()
    {
      // The MemoryFile is not created here, so SourceModuleSize reports 0 until a module is set.
      m_sourceModule = new MemoryFile();
    }

    public SfxPrefix( AbstractFile sfxModule )
    {
      SetSourceModule( sfxModule );
    }

    internal SfxPrefix( MemoryFile storageFile, int dummy )
    {
      SetInternalSourceModule( storageFile );
    }
#endregion

#region Public Properties
    public long SourceModuleSize
    {
      get
      {
        if ( !m_sourceModule.Exists )
        {
          return 0;
        }

        return m_sourceModule.Size;
      }
    }
#endregion

#region Public Methods

    public void SetSourceModule( AbstractFile sfxModule )
    {
      if( sfxModule == null )
      {
        throw new ArgumentNullException( "sfxModule",  "The SFX module cannot be null. To remove any ZIP file SFX, set the ZipArchive's SfxPrefix property to null." );
      }

      // The whole module is read to end of file (size -1) into a new MemoryFile, so the source
      // file is held open only for the duration of this copy.
      using( Stream stream = sfxModule.OpenRead( FileShare.Read ) )
      {
        SetInternalSourceModule( CreatePrefixStorage( stream, -1 ) );
      }
    }

    protected virtual void SetInternalSourceModule( MemoryFile storageFile )
    {
      if( storageFile == null )
      {
        throw new ArgumentNullException( "storageFile", "The storage file cannot be null." );
      }

      m_sourceModule = storageFile;

      // Raised after the field changes, so listeners see the new module.
      this.OnChanged();
    }

    protected internal virtual void WriteSfxPrefix( Stream stream )
    {
      if( stream == null )
      {
        throw new ArgumentNullException( "stream", "You must provide the stream to write the prefix to." );
      }

      if( !stream.CanWrite )
      {
        throw new ArgumentException( "The stream must be writable.", "stream" );
      }

      // Wrapping the caller's stream as a file lets the stored module be written with the same
      // CopyTo used between file-system files.
      StreamFile streamFile = new StreamFile( stream, "stream" );
      m_sourceModule.CopyTo( streamFile, true );
    }
#endregion

#region Internal Methods

    internal static MemoryFile CreatePrefixStorage( Stream prefixSource, long prefixSize )
    {
      // This method creates a Storage file which contains
      // the SFX header and copies the input stream into this
      // temporary file.

      if( prefixSource == null )
      {
        throw new ArgumentNullException( "prefixSource" );
      }

      // Valid sizes are -1, meaning copy until end of stream, or a positive byte count; for
      // example, 0 or -2 are rejected.
      if( ( prefixSize < -1 ) || ( prefixSize == 0 ) )
      {
        ExceptionThrower.ThrowArgumentOutOfRangeException( "prefixSize", prefixSize,
          "The module size can be -1 for up to end-of-file, or a value greater than 0." );
      }

      MemoryFile resultFile = new MemoryFile();
      // Ensures the storage exists before OpenWrite is called on it.
      if( !resultFile.Exists )
      {
        resultFile.Create();
      }

      using( Stream outStream = resultFile.OpenWrite( true ) )
      {
        StreamCopy.Copy( prefixSource, outStream, prefixSize );
      }

      return resultFile;
    }

    internal static SfxPrefix CreateSfxPrefix( Stream prefixSource, long prefixSize )
    {
      // The constructor of the XceedSfxPrefix throws if the 
      // module is not an official Sfx module, but we don't want
      // CreateSfxPrefix to throw for those reasons, but return
      // a base SfxPrefix instead.
      MemoryFile tempFile = CreatePrefixStorage( prefixSource, prefixSize );

      try
      {
        // Handles the changing of the source module
        // and the OnChanged event.
        XceedSfxPrefix sfx = new XceedSfxPrefix( tempFile, 0 );
        return sfx;
      }
      catch( InvalidSfxModuleException )
      {
        // do nothing
        // it will get handled below
      }
      catch( LicenseException )
      {
        // do nothing
        // it will get handled below
      }

      // Reached when the module was rejected as invalid or unlicensed; the same copied storage is
      // reused as a generic prefix.
      return new SfxPrefix( tempFile, 0 );
    }
#endregion

#region INotifyChanges Members
    event ChangedEventHandler INotifyChanges.Changed
    {
      add
      {
        this.ChangedStorage += value;
      }
      remove
      {
        this.ChangedStorage -= value;
      }
    }

    protected virtual void OnChanged()
    {
      if( this.ChangedStorage != null )
      {
        this.ChangedStorage( this, new EventArgs() );
      }
    }

    /// <summary>
    /// Backing delegate for the explicitly implemented Changed event; it is null while no one
    /// subscribes, which OnChanged checks.
    /// </summary>
    private ChangedEventHandler ChangedStorage;
#endregion

    internal MemoryFile m_sourceModule = null;
  }
}
