using System;
using System.IO;

using Xceed.FileSystem;
using Xceed.Compression;
using Xceed.Utils.Strings;
using Xceed.Utils.Exceptions;

namespace FenraTor
{
  ///<summary>
  /// <para>Represents a file stored in a ZIP archive as a single <see cref="Xceed.FileSystem.FileSystemItem"/> object.</para>
  ///</summary>
  ///<example>
  /// <para>The following example illustrates how to access <b>ZippedFile</b> properties:</para>
  ///<code>
  /// using System;
  /// using System.IO;
  /// using Xceed.FileSystem;
  /// using FenraTor;
  ///
  /// // Creating a folder on which the ZipArchive will work with
  /// DiskFolder diskFolder = new DiskFolder( "c:\\MyFolder" );
  ///
  /// // Creating a ZipArchive can be used to manage the contents of the Zip file
  /// ZipArchive archive = new ZipArchive( diskFolder.GetFile( "MyArchive.zip" ) );
  ///
  /// // Create a ZippedFile object to demonstrate how some ZippedFile properties work
  /// ZippedFile zippedFile = new ZippedFile( diskFolder.GetFile( "MyArchive.zip" ), "MyFile.txt" );
  ///
  /// // Change the attributes of the file as an example
  /// zippedFile.Attributes = FileAttributes.ReadOnly | FileAttributes.Archive;
  /// zippedFile.Comment = "MyFile.txt is a read-only file";
  ///
  /// // This is a read-only operation
  /// Console.WriteLine( "Filename: {0}", zippedFile.Name );
  /// Console.WriteLine( "Full path: {0}", zippedFile.FullName );
  /// Console.WriteLine( "Comment: {0}", zippedFile.Comment );
  /// Console.WriteLine( "Uncompressed size: {0}", zippedFile.Size );
  /// Console.WriteLine( "Compressed size: {0}", zippedFile.CompressedSize );
  /// Console.WriteLine( "Compression method: {0}", zippedFile.CompressionMethod );
  /// Console.WriteLine( "Compression level: {0}", zippedFile.CompressionLevel );
  /// Console.WriteLine( "Crc32: {0}", zippedFile.Crc32 );
  /// Console.WriteLine( "Disk number: {0}", zippedFile.DiskNumber );
  /// </code>
  ///</example>
  ///<seealso cref="Xceed.FileSystem.AbstractFile"/>
  public class ZippedFile : AbstractFile
  {
    #region Fields

    /// <summary>
    /// Do not read this field directly. GetUpdatedItemHandler may replace it with a fresh lookup
    /// once it stops being valid.
    /// </summary>
    internal ZipItemHandler m_itemHandler = null;
    /// <summary>
    /// Every constructor obtains this through ZipHandler.GetZipHandler, and the finalizer hands it
    /// back through ZipHandler.RemoveZipHandler.
    /// </summary>
    internal ZipHandler m_zipHandler = null;

    #endregion

    #region Constructors

    ///<example>
    /// <para>The following example illustrates how to access a physical <see cref="ZippedFile"/>.</para>
    ///<code>
    ///using System;
    ///using Xceed.FileSystem;
    ///using FenraTor;
    ///
    /// // Create a folder on which the ZippedFile object will work with
    /// DiskFolder diskFolder = new DiskFolder( "c:\\MyFolder" );
    /// 
    ///// Create the ZippedFile object that does the extraction
    /// ZippedFile zipFile = new ZippedFile(
    ///		diskFolder.GetFile( "MyArchive.zip" ),
    ///		"MyFile.txt" );
    /// 
    /// Console.WriteLine( "{0} has a size of {1}!" ,
    ///		zipFile.Name,
    ///		zipFile.Size.ToString() );
    ///</code>
    ///</example>
    public ZippedFile( AbstractFile zipFile, string fileName )
      : this( new FileSystemEvents(), null, zipFile, fileName ) 
    {
    }

    //not public
    internal ZippedFile( ZipItemHandler handler )
    {
      if( handler == null )
      {
        throw new ArgumentNullException( "handler" );
      }

      m_itemHandler = handler;
      // This goes through GetZipHandler even though the item already carries a handler. That way
      // every instance, whichever constructor built it, holds a handler for the finalizer to
      // return.
      m_zipHandler = ZipHandler.GetZipHandler( m_itemHandler.ZipHandler );
    }

    /// <summary>
    /// Initializes a new <b>ZippedFile</b> instance.
    /// </summary>
    /// <param name="events">The <see cref="FileSystemEvents"/> object used to communicate with the calling application when the object's members are accessed.</param>
    /// <param name="userData">User data that will be transmitted to the calling application with the <see cref="FileSystemEventsSession"/> object.</param>
    /// <param name="zipFile">The file that defines this archive</param>
    /// <param name="fileName">The filename to extract</param>
    public ZippedFile( FileSystemEvents events, object userData, AbstractFile zipFile, string fileName )
    {
      // The licence check runs before any argument is examined.
      Licenser.CheckLicense();

      if( events == null )
      {
        throw new ArgumentNullException( "events" );
      }

      if( zipFile == null )
      {
        throw new ArgumentNullException( "zipFile" );
      }

      if( fileName == null )
      {
        throw new ArgumentNullException( "fileName" );
      }

      // Surrounding whitespace is dropped before the checks. So " a.txt " names "a.txt", and a
      // name of only spaces is rejected as empty.
      fileName = fileName.Trim();
      if( fileName.Length == 0 )
      {
        throw new ArgumentException( "The file name is empty or contains only whitespace.", "fileName" );
      }

      if( fileName.IndexOfAny(InvalidChars) != -1 )
      {
        throw new ArgumentException( "The file name contains invalid characters.", "fileName" );
      }

      // Alternate separators are mapped to the primary one before the checks below, so the lookup
      // matches stored names. On Windows, "docs/a.txt" becomes "docs\a.txt".
      fileName = fileName.Replace( Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar );

      // A name ending in the separator denotes a folder and cannot be opened as a ZippedFile.
      if( fileName.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
      {
        throw new ArgumentException( "The file name represents a folder.", "fileName" );
      }

      // Entry names are rooted at the archive root. With a backslash separator, "MyFile.txt"
      // becomes "\MyFile.txt".
      if( !fileName.StartsWith( Path.DirectorySeparatorChar.ToString() ) )
      {
        fileName = Path.DirectorySeparatorChar.ToString() + fileName;
      }

      // The session must exist before the handler lookup because GetZipHandler takes it.
      FileSystemEventsSession session = events.CreateSession( this, userData );

      m_zipHandler = ZipHandler.GetZipHandler( session, zipFile );
      
      // An item handler is obtained even for a name not yet in the archive. Exists reports whether
      // the entry is really there, and DoCreate relies on this.
      m_itemHandler = m_zipHandler.GetItem( fileName );
    }

    ///<summary>
    /// Gets the <see cref="Xceed.Compression.CompressionLevel"/> for the item.
    ///</summary>
    ///<value>
    /// One of the <see cref="Xceed.Compression.CompressionLevel"/> values.
    ///</value>
    public virtual CompressionLevel CompressionLevel
    {
      get
      {
        try
        {
          // Every accessor reads through GetUpdatedItemHandler, so a handler that is no longer
          // valid is looked up again by name first.
          return this.GetUpdatedItemHandler().CompressionLevel;
        }
        catch( Exception exc )
        {
          // PrepareException ties the failure to this item before rethrowing. The other accessors
          // follow the same pattern.
          throw PrepareException( exc );
        }
      }
    }

    ///<summary>
    /// Gets the <see cref="Xceed.Compression.CompressionMethod"/> for the item.
    ///</summary>
    ///<value>
    /// One of the <see cref="Xceed.Compression.CompressionMethod"/> values.
    ///</value>
    public virtual CompressionMethod CompressionMethod
    {
      get
      {
        try
        {
          return this.GetUpdatedItemHandler().CompressionMethod;
        }
        catch( Exception exc )
        {
          throw PrepareException( exc );
        }
      }
    }

    ///<summary>
    /// Gets the CRC32 checksum stored for this item.
    ///</summary>
    ///<value>
    /// An integer representing a CRC32 checksum.
    ///</value>
    public virtual int Crc32
    {
      get
      {
        try
        {
          // A checksum with its top bit set comes out negative after this cast to int.
          return (int)this.GetUpdatedItemHandler().Crc32;
        }
        catch( Exception exc )
        {
          throw PrepareException( exc );
        }
      }
    }

    ///<summary>
    /// Gets the compressed size of the item.
    ///</summary>
    ///<value>
    /// The size of the item in compressed format.
    ///</value>
    public virtual long CompressedSize
    {
      get
      {
        try
        {
          return this.GetUpdatedItemHandler().CompressedSize;
        }
        catch( Exception exc )
        {
          throw PrepareException( exc );
        }
      }
    }

    /// <summary>
    /// Gets or sets the file comment stored in this item.
    /// </summary>
    /// <value>
    /// A string representing a file comment.
    /// </value>
    public virtual string Comment
    {
      get
      {
        try
        {
          return this.GetUpdatedItemHandler().FileComment;
        }
        catch( Exception exc )
        {
          throw PrepareException( exc );
        }
      }
      set
      {
        try
        {
          this.GetUpdatedItemHandler().FileComment = value;
        }
        catch( Exception exc )
        {
          throw PrepareException( exc );
        }
      }
    }

    /// <summary>
    /// Returns a value that indicates whether or not the file has been encrypted.
    /// </summary>
    /// <value>
    /// <b>True</b> if the file is encrypted, otherwise <b>false</b>.
    /// </value>
    public virtual bool Encrypted
    {
      get
      {
        try
        {
          return this.GetUpdatedItemHandler().Encrypted;
        }
        catch( Exception exc )
        {
          throw PrepareException( exc );
        }
      }
    }

    ///<summary>
    /// Gets a <see cref="System.Int32"/> value indicating the disk number where this item is stored.
    ///</summary>
    ///<value>The disk number where this item is stored.</value>
    ///<exception cref="ItemDoesNotExistException"></exception>
    ///<exception cref="Xceed.FileSystem.FileSystemException"></exception>
    public virtual int DiskNumber
    {
      get
      {
        try
        {
          // The value is reported one higher than the handler's, so a handler disk number of 0 is
          // returned as 1.
          return this.GetUpdatedItemHandler().DiskNumber + 1;
        }
        catch( Exception exc )
        {
          throw PrepareException( exc );
        }
      }
    }

    /// <summary>
    /// Opens a file stream for reading.
    /// </summary>
    /// <returns>The <b>Stream</b>.</returns>
    public Stream OpenRead( string decryptionPassword )
    {
      // Reading defaults to FileShare.Read.
      return this.OpenRead( FileShare.Read, decryptionPassword );
    }

    /// <summary>
    /// Opens a file stream for reading.
    /// </summary>
    /// <param name="share">The <see cref="System.IO.FileShare"/> with which to open the file.</param>
    /// <returns>The <b>Stream</b>.</returns>
    public Stream OpenRead( FileShare share, string decryptionPassword )
    {
      // A fresh FileSystemEvents object means no caller handlers are attached to the returned
      // stream.
      return this.OpenRead( new FileSystemEvents(), null, share, decryptionPassword );
    }

    /// <summary>
    /// Opens a file stream for reading.
    /// </summary>
    /// <remarks>
    /// <p>
    /// The <see cref="Xceed.FileSystem.FileSystemEvents"/> object is used to define event handlers for the returned object.
    /// A <a href="Xceed.FileSystem.FileSystemEventsSession.html"><b>FileSystemEventsSession</b></a> is created from the <b>FileSystemEvents</b> object.
    /// </p>
    /// </remarks>
    /// <param name="events">The <see cref="Xceed.FileSystem.FileSystemEvents"/> object used to communicate with the calling application when the Stream's members are accessed.</param>
    /// <param name="userData">User data that will be transmitted to the calling application with the <see cref="Xceed.FileSystem.FileSystemEventsSession"/> object.</param>
    /// <returns>The <b>Stream</b>.</returns>
    public Stream OpenRead(
      FileSystemEvents events,
      object userData,
      string decryptionPassword )
    {
      return this.OpenRead( events, userData, FileShare.Read, decryptionPassword );
    }

    /// <summary>
    /// Opens a file stream for reading.
    /// </summary>
    /// <remarks>
    /// <p>
    /// The <see cref="Xceed.FileSystem.FileSystemEvents"/> object is used to define event handlers for the returned object.
    /// A <a href="Xceed.FileSystem.FileSystemEventsSession.html"><b>FileSystemEventsSession</b></a> is created from the <b>FileSystemEvents</b> object.
    /// </p>
    /// </remarks>
    /// <param name="events">The <see cref="Xceed.FileSystem.FileSystemEvents"/> object used to communicate with the calling application when the Stream's members are accessed.</param>
    /// <param name="userData">User data that will be transmitted to the calling application with the <see cref="Xceed.FileSystem.FileSystemEventsSession"/> object.</param>
    /// <param name="share">The <see cref="System.IO.FileShare"/> with which to open the file.</param>
    /// <returns>The <b>Stream</b>.</returns>
    public Stream OpenRead(
      FileSystemEvents events,
      object userData,
      FileShare share,
      string decryptionPassword )
    {
      if( events == null )
      {
        throw new ArgumentNullException( "events" );
      }

      // Only None and Read are accepted for reading. The check runs before any session is created.
      if( share != FileShare.None && share != FileShare.Read )
      {
        throw new FileSystemNotSupportedException( "ZippedFile objects can only be opened with FileShare.None or FileShare.Read for reading.", this );
      }

      try
      {
        FileSystemEventsSession session = events.CreateSession( this, userData );
        // Marks this file as the item the session reports on.
        session.CurrentItem = this;

        return this.DoOpenRead( session, share, decryptionPassword );
      }
      catch( Exception exc )
      {
        throw PrepareException( exc );
      }
    }

    /// <summary>
    /// Opens a file stream for writing.
    /// </summary>
    /// <remarks>
    /// <p>The component has to modify many aspects of the archive container for each files and folders addition or modification. 
    /// To improve overall performance, it is strongly recommended to use a <a href="Xceed.FileSystem.FolderUpdateBatch.html"><b>FolderUpdateBatch</b></a> 
    /// when you want to modify or add more than one item(s).</p>
    /// <p>Opened Stream cannot extend outside the Zip file so it must be closed to commit its modifications to the zip file.</p>
    /// </remarks>
    /// <param name="overwrite">Must be true. If false, a FileSystemNotSupportedException is thrown.</param>
    /// <param name="compressionMethod">
    ///  <para>Specifies the method used while compressing data. can only be Store or Deflate.</para>
    ///  <para>If the <see cref="CompressionLevel"/> specified is <b>CompresionLevel.None</b>, <see cref="CompressionMethod"/> is <b>CompressionMethod.Stored</b>.</para>
    /// </param>
    /// <param name="compressionLevel">
    /// <para>Determines the level of compression of the data.</para>
    /// <para>If the <b>CompressionLevel</b> specified is <b>CompresionLevel.None</b>, <b>CompressionMethod</b> is <b>CompressionMethod.Stored</b>.</para>
    /// </param>
    /// <param name="encryptionPassword">The password to use when encrypting data. If null, encryption is not used.</param>
    /// <returns>A <see cref="Stream"/> object.</returns>
    public Stream OpenWrite(
      bool overwrite,
      CompressionMethod compressionMethod,
      CompressionLevel compressionLevel,
      string encryptionPassword )
    {
      // Writing defaults to FileShare.None, the only share mode accepted for writing.
      return this.OpenWrite( overwrite, FileShare.None, compressionMethod, compressionLevel, encryptionPassword );
    }

    /// <summary>
    /// Opens a file stream for writing.
    /// </summary>
    /// <remarks>
    /// <p>The component has to modify many aspects of the archive container for each files and folders addition or modification. 
    /// To improve overall performance, it is strongly recommended to use a <a href="Xceed.FileSystem.FolderUpdateBatch.html"><b>FolderUpdateBatch</b></a> 
    /// when you want to modify or add more than one item(s).</p>
    /// <p>Opened Stream cannot extend outside the Zip file so it must be closed to commit its modifications to the zip file.</p>
    /// </remarks>
    /// <param name="overwrite">Must be true. If false, a FileSystemNotSupportedException is thrown.</param>
    /// <param name="share">The <see cref="FileShare"/> with which to open the file.</param>
    /// <param name="compressionMethod">
    ///  <para>Specifies the method used while compressing data. can only be Store or Deflate.</para>
    ///  <para>If the <see cref="CompressionLevel"/> specified is <b>CompresionLevel.None</b>, <see cref="CompressionMethod"/> is <b>CompressionMethod.Stored</b>.</para>
    /// </param>
    /// <param name="compressionLevel">
    /// <para>Determines the level of compression of the data.</para>
    /// <para>If the <b>CompressionLevel</b> specified is <b>CompresionLevel.None</b>, <b>CompressionMethod</b> is <b>CompressionMethod.Stored</b>.</para>
    /// </param>
    /// <param name="encryptionPassword">The password to use when encrypting data. If null, encryption is not used.</param>
    /// <returns>A <see cref="Stream"/> object.</returns>
    public Stream OpenWrite(
      bool overwrite,
      FileShare share,
      Xceed.Compression.CompressionMethod compressionMethod,
      Xceed.Compression.CompressionLevel compressionLevel,
      string encryptionPassword )
    {
      FileSystemEvents events = new FileSystemEvents();

      return this.OpenWrite(
        events, null, overwrite, share,
        compressionMethod, compressionLevel, encryptionPassword );
    }

    /// <summary>
    /// Opens a file stream for writing.
    /// </summary>
    /// <remarks>
    /// The component has to modify many aspects of the archive container for each files and folders addition or modification. 
    /// To improve overall performance, it is strongly recommended to use a <a href="FolderUpdateBatch.html"><b>FolderUpdateBatch</b></a> 
    /// when you want to modify or add more than one item(s).
    /// </remarks>
    /// <param name="events">The <see cref="Xceed.FileSystem.FileSystemEvents"/> object used to communicate with the calling application when the Stream's members are accessed.</param>
    /// <param name="userData">User data that will be transmitted to the calling application with the <see cref="Xceed.FileSystem.FileSystemEventsSession"/> object.</param>
    /// <param name="overwrite">Must be true. If false, a FileSystemNotSupportedException is thrown.</param>
    /// <param name="compressionMethod">
    ///  <para>Specifies the method used while compressing data. can only be Store or Deflate.</para>
    ///  <para>If the <see cref="CompressionLevel"/> specified is <b>CompresionLevel.None</b>, <see cref="CompressionMethod"/> is <b>CompressionMethod.Stored</b>.</para>
    /// </param>
    /// <param name="compressionLevel">
    /// <para>Determines the level of compression of the data.</para>
    /// <para>If the <b>CompressionLevel</b> specified is <b>CompresionLevel.None</b>, <b>CompressionMethod</b> is <b>CompressionMethod.Stored</b>.</para>
    /// </param>
    /// <param name="encryptionPassword">The password to use when encrypting data. If null, encryption is not used.</param>
    /// <returns>A <see cref="Stream"/> object.</returns>
    public Stream OpenWrite(
      FileSystemEvents events,
      object userData,
      bool overwrite,
      CompressionMethod compressionMethod,
      CompressionLevel compressionLevel,
      string encryptionPassword )
    {
      return this.OpenWrite( events, userData, overwrite, FileShare.None, compressionMethod, compressionLevel, encryptionPassword );
    }

    /// <summary>
    /// Opens a file stream for writing.
    /// </summary>
    /// <remarks>
    /// <p>The component has to modify many aspects of the archive container for each files and folders addition or modification. 
    /// To improve overall performance, it is strongly recommended to use a <a href="Xceed.FileSystem.FolderUpdateBatch.html"><b>FolderUpdateBatch</b></a> 
    /// when you want to modify or add more than one item(s).</p>
    /// <p>Opened Stream cannot extend outside the Zip file so it must be closed to commit its modifications to the zip file.</p>
    /// </remarks>
    /// <param name="events">The <see cref="Xceed.FileSystem.FileSystemEvents"/> object used to communicate with the calling application when the Stream's members are accessed.</param>
    /// <param name="userData">User data that will be transmitted to the calling application with the <see cref="Xceed.FileSystem.FileSystemEventsSession"/> object.</param>
    /// <param name="overwrite">Must be true. If false, a FileSystemNotSupportedException is thrown.</param>
    /// <param name="share">The <see cref="System.IO.FileShare"/> with which to open the file.</param>
    /// <param name="compressionMethod">
    /// Specifies the method used while compressing data. Can be <b>CompressionMethod.Store</b> or <b>CompressionMethod.Deflate</b>.
    /// If the <see cref="CompressionLevel"/> specified is <b>CompresionLevel.None</b>, <see cref="CompressionMethod"/> is <b>CompressionMethod.Stored</b>.
    /// </param>
    /// <param name="compressionLevel">
    /// Determines the level of compression of the data.
    /// If the <b>CompressionLevel</b> specified is <b>CompresionLevel.None</b>, <b>CompressionMethod</b> is <b>CompressionMethod.Stored</b>.
    /// </param>
    /// <param name="encryptionPassword">The password to use when encrypting data. If null, encryption is not used.</param>
    /// <returns>A <see cref="Stream"/> object.</returns>
    public Stream OpenWrite(
      FileSystemEvents events,
      object userData,
      bool overwrite,
      FileShare share,
      CompressionMethod compressionMethod,
      CompressionLevel compressionLevel,
      string encryptionPassword )
    {
      if( events == null )
      {
        throw new ArgumentNullException( "events" );
      }

      // Overwrite must be true. Anything else is rejected before the attributes are read.
      if( overwrite == false )
      {
        throw new FileSystemNotSupportedException( this );
      }

      // Reading Attributes goes through the item handler. The read-only flag blocks writing before
      // any stream is opened.
      if( ( this.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
      {
        throw new ItemIsReadOnlyException( this );
      }

      // Writers always get exclusive access.
      if( share != FileShare.None )
      {
        throw new FileSystemNotSupportedException( "ZippedFile objects can only be opened with FileShare.None for writing.", this );
      }

      try
      {
        FileSystemEventsSession session = events.CreateSession( this, userData );
        session.CurrentItem = this;

        // This path does not require the entry to exist, unlike the DoOpenWrite override taking
        // only session, overwrite and share.
        return this.DoOpenWrite( session, overwrite, share, compressionMethod, compressionLevel, encryptionPassword );
      }
      catch( Exception exc )
      {
        throw PrepareException( exc );
      }
    }

    #endregion

    #region Destructors

    ~ZippedFile()
    {
      // Returns the handler obtained in the constructor.
      ZipHandler.RemoveZipHandler( m_zipHandler );
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the name of the zipped file.
    /// </summary>
    /// <value>
    /// A <see cref="System.String"/> that contains the name of the <b>ZipFile</b>.
    /// </value>
    protected override string DoName
    {
      get
      {
        try
        {
          // Only the last path segment is the name, so "\docs\a.txt" gives "a.txt".
          return StringHelper.ReplaceNull( Path.GetFileName( this.GetUpdatedItemHandler().FullName ) );
        }
        catch( Exception exc )
        {
          throw PrepareException( exc );
        }
      }
      set
      {
        try
        {
          // Renaming rebuilds the full name from the parent's full name. With the root "\" as
          // parent, "b.txt" becomes "\b.txt".
          this.GetUpdatedItemHandler().FullName = this.ParentFolder.FullName + value;
        }
        catch( Exception exc )
        {
          throw PrepareException( exc );
        }
      }
    }

    /// <summary>
    /// Gets the fully qualified name of this file.
    /// </summary>
    /// <value>
    /// The absolute path for this <b>ZipFile</b>.
    /// </value>
    protected override string DoFullName
    {
      get
      {
        try
        {
          return this.GetUpdatedItemHandler().FullName;
        }
        catch( Exception exc )
        {
          throw PrepareException( exc );
        }
      }
    }

    /// <summary>Gets or sets the <see cref="System.IO.FileAttributes"/> value of the <see cref="Xceed.FileSystem.FileSystemItem"/>.</summary>
    /// <value>
    /// A <see cref="System.IO.FileAttributes"/> object containing the attributes associated with the <b>ZipFile</b>.
    /// </value>
    protected override FileAttributes DoAttributes
    {
      get
      {
        try
        {
          return this.GetUpdatedItemHandler().FileAttributes;
        }
        catch( Exception exc )
        {
          throw PrepareException( exc );
        }
      }
      set
      {
        try
        {
          this.GetUpdatedItemHandler().FileAttributes = value;
        }
        catch( Exception exc )
        {
          throw PrepareException( exc );
        }
      }
    }

    /// <summary>
    /// Gets a value indicating whether the zipped file has a creation date and time.
    /// </summary>
    /// <value>
    /// <b>true</b> if the zipped file has a creation date and time, otherwise <b>false</b>.
    /// This value is always <b>false</b> for ZippedFile objects.
    /// </value>
    protected override bool DoHasCreationDateTime
    {
      get
      {
        // ZIP entries here keep no creation time, so DoCreationDateTime must never be reached.
        return false;
      }
    }

    /// <summary>
    /// Gets or sets the date and time the zipped file was created.
    /// </summary>
    /// <remarks>
    /// Always throws an exception if this method is called.
    /// </remarks>
    protected override DateTime DoCreationDateTime
    {
      get
      {
        // Getting here means a caller ignored DoHasCreationDateTime.
        throw new FileSystemInternalException( "DoCreationDateTime should never be called since DoHasCreationDateTime returns false." );
      }

      set
      {
        throw new FileSystemInternalException( "DoCreationDateTime should never be called since DoHasCreationDateTime returns false." );
      }
    }

    /// <summary>
    /// Gets or sets the date and time the zipped file was last written to.
    /// </summary>
    /// <value>
    /// A <see cref="System.DateTime"/> value representing the date and time that <b>ZipFile</b> was written to.
    /// </value>
    protected override DateTime DoLastWriteDateTime
    {
      get
      {
        try
        {
          return this.GetUpdatedItemHandler().LastModifiedDateTime;
        }
        catch( Exception exc )
        {
          throw PrepareException( exc );
        }
      }
      set
      {
        try
        {
          // DateTime.MinValue is taken as "no value" and leaves the stored time unchanged.
          if( value != DateTime.MinValue )
          {
            this.GetUpdatedItemHandler().LastModifiedDateTime = value;
          }
        }
        catch( Exception exc )
        {
          throw PrepareException( exc );
        }
      }
    }

    /// <summary>
    /// Gets a value indicating whether the zipped file has a last access date and time.
    /// </summary>
    /// <value>
    /// <b>true</b> if the zipped file has a last access date and time, otherwise <b>false</b>.
    /// This value is always <b>false</b> for ZippedFile objects.
    /// </value>
    protected override bool DoHasLastAccessDateTime
    {
      get
      {
        // ZIP entries here keep no last access time, so DoLastAccessDateTime must never be
        // reached.
        return false;
      }
    }

    /// <summary>
    /// Gets or sets the date and time the zipped file was last accessed.
    /// </summary>
    /// <remarks>
    /// Always throws an exception if this method is called.
    /// </remarks>
    protected override DateTime DoLastAccessDateTime
    {
      get
      {
        throw new FileSystemInternalException( "DoLastAccessDateTime should never be called since DoHasLastAccessDateTime returns false." );
      }
      set
      {
        throw new FileSystemInternalException( "DoLastAccessDateTime should never be called since DoHasLastAccessDateTime returns false." );
      }
    }

    /// <summary>
    /// Gets the folder containing the zipped file.
    /// </summary>
    /// <value>
    /// A <see cref="Xceed.FileSystem.AbstractFolder"/> object representing the folder containing the zipped file.
    /// </value>
    protected override AbstractFolder DoParentFolder
    {
      get
      {
        try
        {
          // The parent is found by full name through the zip handler. A missing parent yields
          // null.
          ZipItemHandler parentItemHandler = m_zipHandler.GetParent( FullName );

          if( parentItemHandler != null )
          {
            // The parent whose full name is the lone separator is the archive root, exposed as a
            // ZipArchive. Any deeper parent is a ZippedFolder.
            if( parentItemHandler.FullName == Path.DirectorySeparatorChar.ToString() )
            {
              return new FenraTor.ZipArchive( parentItemHandler );
            }

            return new ZippedFolder( parentItemHandler );
          }
          else
          {
            return null;
          }
        }
        catch( Exception exc )
        {
          throw PrepareException( exc );
        }
      }
    }

    /// <summary>
    /// Gets the root folder containing the zipped file.
    /// </summary>
    /// <value>
    /// A <see cref="FenraTor.ZipArchive"/> object representing the root folder containing the zipped file.
    /// </value>
    protected override AbstractFolder DoRootFolder
    {
      get
      {
        try
        {
          // Each call wraps the root handler in a new ZipArchive object.
          return new ZipArchive( this.GetUpdatedItemHandler().Root );
        }
        catch( Exception exc )
        {
          throw PrepareException( exc );
        }
      }
    }

    /// <summary>
    /// Gets a boolean value indicating whether this zipped file exists.
    /// </summary>
    /// <value>
    /// <b>true</b> if this <b>ZippedFile</b> exists, otherwise <b>false</b>.
    /// </value>
    protected override bool DoExists
    {
      get
      {
        try
        {
          // A private events object is used, so no caller handlers are notified by this check.
          FileSystemEvents events = new FileSystemEvents();
          FileSystemEventsSession session = events.CreateSession( this, null );
          // The handler is refreshed first, so the answer reflects the archive as currently
          // stored. Each Exists call therefore costs a refresh.
          m_zipHandler.Refresh( session );
          return this.GetUpdatedItemHandler().Exists;
        }
        catch( Exception exc )
        {
          throw PrepareException( exc );
        }
      }
    }

    /// <summary>
    /// Gets the uncompressed size of the ZipFile.
    /// </summary>
    /// <value>
    /// The uncompressed size in bytes.
    /// </value>
    protected override long DoSize
    {
      get
      {
        // Exists refreshes the archive, so a missing entry is reported before any size is read.
        if( this.Exists == false )
        {
          throw new ItemDoesNotExistException( this );
        }

        try
        {
          return this.GetUpdatedItemHandler().UncompressedSize;
        }
        catch( Exception exc )
        {
          throw PrepareException( exc );
        }
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Core call that actually opens a stream for reading the zipped file.
    /// </summary>
    /// <param name="session">The <see cref="Xceed.FileSystem.FileSystemEventsSession"/> object that stores event handlers and user data.</param>
    /// <param name="share">The <see cref="System.IO.FileShare"/> object that determines how the file will be shared.</param>
    /// <returns>A <see cref="System.IO.Stream"/> object providing access to the zipped file.</returns>
    protected override Stream DoOpenRead( FileSystemEventsSession session, FileShare share )
    {
      try
      {
        if( this.Exists == false )
        {
          throw new ItemDoesNotExistException( this );
        }

        if( share != FileShare.None && share != FileShare.Read )
        {
          throw new FileSystemNotSupportedException( "ZippedFile objects can only be opened with FileShare.None or FileShare.Read for reading.", this );
        }

        // The base-class entry point has no password argument, so the handler's default decryption
        // password is used.
        return this.DoOpenRead( session, share, m_zipHandler.DefaultDecryptionPassword );
      }
      catch( Exception exc )
      {
        throw PrepareException( exc );
      }
    }

    /// <summary>
    /// All public OpenRead overloads end here with an explicit password, possibly null.
    /// </summary>
    protected virtual Stream DoOpenRead( FileSystemEventsSession session, FileShare share,
      string decryptionPassword )
    {
      try
      {
        return this.GetUpdatedItemHandler().OpenRead( session, share, decryptionPassword );
      }
      catch( Exception exc )
      {
        throw PrepareException( exc );
      }
    }

    /// <summary>
    /// Core call that actually opens a stream for writing to the zipped file.
    /// </summary>
    /// <remarks>
    /// <p>The component has to modify many aspects of the archive container for each files and folders addition or modification. 
    /// To improve overall performance, it is strongly recommended to use a <a href="Xceed.FileSystem.FolderUpdateBatch.html"><b>FolderUpdateBatch</b></a> 
    /// when you want to modify or add more than one item(s).</p>
    /// <p>Opened Stream cannot extend outside the Zip file so it must be closed to commit its modifications to the zip file.</p>
    /// </remarks>
    /// <param name="session">The <see cref="Xceed.FileSystem.FileSystemEventsSession"/> object that stores event handlers and user data.</param>
    /// <param name="overwrite">Must be <b>true</b>. If <b>false</b>, the call will throw a FileSystemNotSupportedException exception.</param>
    /// <param name="share">The <see cref="System.IO.FileShare"/> object that determines how the zipped file will be shared.</param>
    /// <returns>A <see cref="System.IO.Stream"/> object providing access to the zipped file on the disk.</returns>
    protected override Stream DoOpenWrite( FileSystemEventsSession session, bool overwrite, FileShare share )
    {
      try
      {
        // Unlike the public OpenWrite path, this override requires the entry to exist already.
        if( this.Exists == false )
        {
          throw new ItemDoesNotExistException( this );
        }

        if( overwrite == false )
        {
          throw new FileSystemNotSupportedException( this );
        }

        if( ( this.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
        {
          throw new ItemIsReadOnlyException( this );
        }

        if( share != FileShare.None )
        {
          throw new FileSystemNotSupportedException( "ZippedFile objects can only be opened with FileShare.None for writing.", this );
        }

        // The handler's defaults supply the compression method, level and encryption password.
        return this.DoOpenWrite( session, overwrite, share,
          m_zipHandler.DefaultCompressionMethod,
          m_zipHandler.DefaultCompressionLevel,
          m_zipHandler.DefaultEncryptionPassword );
      }
      catch( Exception exc )
      {
        throw PrepareException( exc );
      }
    }

    protected virtual Stream DoOpenWrite(
      FileSystemEventsSession session,
      bool overwrite,
      FileShare share,
      CompressionMethod compressionMethod,
      CompressionLevel compressionLevel,
      string encryptionPassword )
    {
      try
      {
        return this.GetUpdatedItemHandler().OpenWrite(
          share, compressionMethod, compressionLevel, encryptionPassword );
      }
      catch( Exception exc )
      {
        throw PrepareException( exc );
      }
    }

    /// <summary>
    /// Core call that creates a new <b>ZippedFile</b>.
    /// </summary> 
    /// <remarks>
    /// Avoid creating a <b>ZippedFile</b> when its <b>ParentFolder</b> has not already been created because this will cause an exception to be thrown.
    /// </remarks>
    /// <param name="session">The <see cref="Xceed.FileSystem.FileSystemEventsSession"/> object that stores event handlers and user data.</param>
    protected internal override void DoCreate( FileSystemEventsSession session )
    {
      try
      {
        if( this.Exists )
        {
          throw new ItemAlreadyExistsException( this );
        }

        // A missing parent is reported as an internal error, so callers must create the folder
        // chain first.
        if( this.ParentFolder.Exists == false )
        {
          throw new FileSystemInternalException( "An unexpected attempt was made to create an item in a folder that does not exist.", this );
        }

        // The finally block matches every AddRefModify with a ReleaseModify, even when Create
        // throws.
        m_zipHandler.AddRefModify( session );
        try
        {
          this.GetUpdatedItemHandler().Create();
        }
        finally
        {
          m_zipHandler.ReleaseModify( session );
        }
      }
      catch( Exception exc )
      {
        throw PrepareException( exc );
      }
    }

    /// <summary>
    /// Core call that actually deletes a <b>ZippedFile</b> from the archive.
    /// </summary>
    /// <param name="session">The <see cref="Xceed.FileSystem.FileSystemEventsSession"/> object that stores event handlers and user data.</param>
    /// <exception cref="ItemIsReadOnlyException"></exception>
    /// <exception cref="Xceed.FileSystem.FileSystemException"></exception>
    protected internal override void DoDelete( FileSystemEventsSession session )
    {
      try
      {
        // Missing and read-only entries are refused before the archive is marked for modification.
        if( this.Exists == false )
        {
          throw new ItemDoesNotExistException( this );
        }

        if( ( this.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
        {
          throw new ItemIsReadOnlyException( this );
        }

        // This is the same AddRefModify and ReleaseModify pairing as DoCreate, released even when
        // Delete throws.
        m_zipHandler.AddRefModify( session );
        try
        {
          this.GetUpdatedItemHandler().Delete();
        }
        finally
        {
          m_zipHandler.ReleaseModify( session );
        }
      }
      catch( Exception exc )
      {
        throw PrepareException( exc );
      }
    }

    /// <summary>
    /// Core call that actually refreshes any cached information.
    /// </summary>
    /// <param name="session">The <see cref="Xceed.FileSystem.FileSystemEventsSession"/> object that stores event handlers and user data.</param>
    protected override void DoRefresh( FileSystemEventsSession session )
    {
      try
      {
        // After the refresh, an entry no longer in the archive raises ItemDoesNotExistException
        // instead of keeping stale data.
        m_zipHandler.Refresh( session );

        if( m_zipHandler.ItemExists( this.FullName ) == false )
        {
          throw new ItemDoesNotExistException( this );
        }
      }
      catch( Exception exc )
      {
        throw PrepareException( exc );
      }
    }

    protected override void EnsureDateIsValid( DateTime value )
    {
      m_itemHandler.EnsureDateIsValid( value );
    }

    protected override bool IsSameAs( FileSystemItem target )
    {
      if( target == null )
      {
        return false;
      }

      if( target is ZippedFile )
      {
        ZippedFile zippedFile = ( ZippedFile )target;
        // Sameness is decided by comparing item handlers with ==, not by comparing names.
        return ( ( m_itemHandler == zippedFile.m_itemHandler ) );
      }

      return false;
    }

    protected override bool IsPathRooted( string path )
    {
      // ZippedFile paths are never rooted.
      return false;
    }

    protected override void DoApplyPropertiesTo( FileSystemEventsSession session, FileSystemItem targetItem )
    {
      // Try to apply zip properties.
      // ZippedFile items have Comment as an item property.

      try
      {
        // The comment is copied only to zipped targets. Any other target gets just the base
        // properties.
        if( targetItem is ZippedFolder )
        {
          ZippedFolder targetFolder = ( ZippedFolder )targetItem;

          try
          {
            targetFolder.Comment = this.Comment;
          }
          catch( FileSystemException )
          {
            // Ignore - will happen if archive is opened read-only
          }
        }
        else if( targetItem is ZippedFile )
        {
          ZippedFile targetFile = ( ZippedFile )targetItem;

          try
          {
            targetFile.Comment = this.Comment;
          }
          catch( FileSystemException )
          {
            // Ignore - will happen if archive is opened read-only
          }
        }
      }
      catch( Exception exc )
      {
        throw PrepareException( exc );
      }

      // Base properties are applied after the comment, even when the comment copy was skipped.
      base.DoApplyPropertiesTo( session, targetItem );
    }

    #endregion

    #region Private Members

    private ZipItemHandler GetUpdatedItemHandler()
    {
      // An invalid handler is replaced by a lookup of its last known full name.
      if( m_itemHandler.Valid == false )
      {
        m_itemHandler = m_zipHandler.GetItem( m_itemHandler.FullName );
      }

      return m_itemHandler;
    }

    private Exception PrepareException( Exception except )
    {
      FileSystemException fsException = except as FileSystemException;
      if( fsException != null )
      {
        // A ZIP exception with no archive file gets the one the handler used last.
        ZipException itemCompressException = except as ZipException;
        if( itemCompressException != null && itemCompressException.ZipFile == null )
        {
          itemCompressException.ZipFile = m_zipHandler.LastZipFile;
        }

        // Item information already on the exception is kept. Only a missing item is filled in.
        if( fsException.Item == null )
        {
          fsException.Item = this;
        }

        return fsException;
      }

      // The original exception is kept as the inner exception of the wrapper.
      if( except is NotSupportedException )
      {
        return new FileSystemNotSupportedException( this, except );
      }

      // Exceptions the classifier marks as public pass through unchanged. All others are wrapped
      // as internal errors tied to this item.
      if( ExceptionClassifier.IsPublicException( except ) == true )
      {
        return except;
      }

      return new FileSystemInternalException( this, except );
    }

    #endregion
  }
}
