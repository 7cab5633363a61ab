/*
 * Exposes the root of a zip file as a folder and adds archive-wide settings: comment, default
 * passwords, compression method and level, self-extractor prefix, splitting, spanning and
 * temporary folders. Almost every member forwards to the shared m_zipHandler and passes any
 * exception through PrepareException, so callers get file-system exceptions tagged with this
 * archive. BeginUpdate and EndUpdate take and release a modify reference on the handler. These are
 * the same AddRefModify and ReleaseModify calls that ZippedFolder makes around a single create or
 * delete, stretched here over a batch of changes.
 */
namespace FenraTor
{
  using System;
  using Xceed.Utils.Exceptions;
  using Xceed.Utils.Strings;
  using Xceed.FileSystem;
  using Compression = Xceed.Compression;

  public partial class ZipArchive : ZippedFolder, IBatchUpdateable
  {
    /// <summary>
    /// Builds the archive with a fresh FileSystemEvents and no user data.
    /// </summary>
    public ZipArchive( AbstractFile zipFile )
      : this( new FileSystemEvents(), null, zipFile )
    {
    }

    public override string Comment
    {
      get
      {
        try
        {
          return ( m_zipHandler.ZipComment );
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }

      set
      {
        // This check sits outside the try, so its ArgumentException reaches the caller unwrapped.
        // Length counts characters: 65535 passes, 65536 fails.
        if( value.Length > 65535 )
          throw new ArgumentException( "The zip comment can not exceed 65535 characters." );

        try
        {
          m_zipHandler.ZipComment = value;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }
    }

    /// <summary>
    /// Forwarded to the handler, which holds the password used when entries are read.
    /// </summary>
    public virtual string DefaultDecryptionPassword
    {
      get
      {
        try
        {
          return m_zipHandler.DefaultDecryptionPassword;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }

      set
      {
        try
        {
          m_zipHandler.DefaultDecryptionPassword = value;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }
    }

    /// <summary>
    /// Forwarded to the handler, which holds the password used when entries are written.
    /// </summary>
    public virtual string DefaultEncryptionPassword
    {
      get
      {
        try
        {
          return m_zipHandler.DefaultEncryptionPassword;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }

      set
      {
        try
        {
          m_zipHandler.DefaultEncryptionPassword = value;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }
    }

    /// <summary>
    /// Like the level below, this is stored on the handler and shared by every wrapper over the
    /// same zip handler.
    /// </summary>
    public virtual Compression.CompressionMethod DefaultCompressionMethod
    {
      get
      {
        try
        {
          return m_zipHandler.DefaultCompressionMethod;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }

      set
      {
        try
        {
          m_zipHandler.DefaultCompressionMethod = value;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }
    }

    public virtual Compression.CompressionLevel DefaultCompressionLevel
    {
      get
      {
        try
        {
          return m_zipHandler.DefaultCompressionLevel;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }

      set
      {
        try
        {
          m_zipHandler.DefaultCompressionLevel = value;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }
    }

    /// <summary>
    /// Read-only, and it reports the handler's LastZipFile.
    /// </summary>
    public AbstractFile ZipFile
    {
      get
      {
        try
        {
          return m_zipHandler.LastZipFile;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }
    }

    public Sfx.SfxPrefix SfxPrefix
    {
      get
      {
        try
        {
          return m_zipHandler.SfxPrefix;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }
      set
      {
        try
        {
          m_zipHandler.SfxPrefix = value;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }
    }

    /// <summary>
    /// Only forwarded here; any range checks belong to the handler and come back wrapped by
    /// PrepareException.
    /// </summary>
    public long SplitSize
    {
      get
      {
        try
        {
          return m_zipHandler.SplitSize;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }

      set
      {
        try
        {
          m_zipHandler.SplitSize = value;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }
    }

    public SplitNameFormat SplitNameFormat
    {
      get
      {
        try
        {
          return m_zipHandler.SplitNameFormat;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }          

      set
      {
        try
        {
          m_zipHandler.SplitNameFormat = value;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }          
    }

    public bool AllowSpanning
    {
      get
      {
        try
        {
          return m_zipHandler.AllowSpanning;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }

      set
      {
        try
        {
          m_zipHandler.AllowSpanning = value;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }
    }

    /// <summary>
    /// Static and shared through ZipHandler, and it has no try block, because PrepareException
    /// needs an instance to tag.
    /// </summary>
    public static AbstractFolder DefaultTempFolder
    {
      get
      {
        return ZipHandler.DefaultTempFolder;
      }

      set
      {
        ZipHandler.DefaultTempFolder = value;
      }
    }
    
    /// <summary>
    /// The per-handler temporary folder, unlike the static DefaultTempFolder above.
    /// </summary>
    public AbstractFolder TempFolder
    {
      get
      {
        try
        {
          return m_zipHandler.TempFolder;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }

      set
      {
        try
        {
          m_zipHandler.TempFolder = value;
        }
        catch( Exception except )
        {
          throw this.PrepareException( except );
        }
      }
    }

    public void BeginUpdate()
    {
      this.BeginUpdate( new FileSystemEvents(), null );
    }

    /// <summary>
    /// A new session is created on every call, and its CurrentItem is set to this archive so that
    /// events raised during the update name it.
    /// </summary>
    public void BeginUpdate( FileSystemEvents events, object userData )
    {
      if( events == null )
        throw new ArgumentNullException( "events" );
      
      try
      {
        FileSystemEventsSession session = events.CreateSession( this, userData );
        session.CurrentItem = this;

        m_zipHandler.AddRefModify( session );
      }
      catch( Exception except )
      {
        throw this.PrepareException( except );
      }
    }

    public void EndUpdate()
    {
      this.EndUpdate( new FileSystemEvents(), null );
    }

    /// <summary>
    /// Builds its own session the same way as BeginUpdate and releases the modify reference on the
    /// handler.
    /// </summary>
    public void EndUpdate( FileSystemEvents events, object userData )
    {
      if( events == null )
        throw new ArgumentNullException( "events" );
      
      try
      {
        FileSystemEventsSession session = events.CreateSession( this, userData );
        session.CurrentItem = this;

        m_zipHandler.ReleaseModify( session );
      }
      catch( Exception except )
      {
        throw this.PrepareException( except );
      }
    }

    /// <summary>
    /// Wraps an existing root item handler. ZippedFolder uses it to build parent and root folders.
    /// </summary>
    internal ZipArchive( ZipItemHandler item )
      : base( item )
    {
    }

    /// <summary>
    /// A FileSystemException is returned as is, after filling in what is missing: the last zip file
    /// for a ZipException without one, and this archive as the item. Public exceptions pass
    /// through, and anything else is wrapped as an internal error. Unlike ZippedFolder's version,
    /// there is no NotSupportedException branch, so such an exception goes through
    /// ExceptionClassifier.
    /// </summary>
    private System.Exception PrepareException( System.Exception except )
    {
      FileSystemException fileSysExcept = except as FileSystemException;
      if( fileSysExcept != null )
      {
        ZipException zipExcept = except as ZipException;
        // Only empty values are filled, so details set by a deeper layer are kept.
        if( zipExcept != null && zipExcept.ZipFile == null )
          zipExcept.ZipFile = m_zipHandler.LastZipFile;

        if( fileSysExcept.Item == null )
          fileSysExcept.Item = this;

        return fileSysExcept;
      }
      else if (ExceptionClassifier.IsPublicException(except))
        return except;

      else // Unhandled exception.
        return new FileSystemInternalException( this, except );
    }
  }
}
