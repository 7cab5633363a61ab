/*
 * Reads and writes the encoded configuration block that follows a self-extractor module, and
 * exposes its settings as properties. Assigning a source module checks for a signature and a
 * supported version, then copies any trailing bytes into a memory file and parses them into the
 * fields. The module stream is then cut back to where the configuration starts. Writing emits the
 * module through the base class, with an optional replacement icon patched into a temporary copy,
 * and then appends either the cached raw configuration or a freshly encoded one. Any setting or
 * collection change clears that cache. Reader and writer must handle the fields in the same order,
 * because each field advances a shared rolling key.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;

using Xceed.Compression;
using Xceed.FileSystem;
using FenraTor;
using Xceed.Utils.Streams;


namespace FenraTor.Sfx
{
/// <summary>
/// Adds self-extractor settings on top of SfxPrefix and keeps them in step with the encoded block
/// stored after the module.
/// </summary>
public class XceedSfxPrefix : SfxPrefix
  {
    #region Constants

    /// <summary>
    /// Minimum and maximum are equal, so only one masked version is accepted.
    /// </summary>
    private const int MinimumVersion = 0x00010300;
    private const int MaximumVersion = 0x00010300;
    /// <summary>
    /// Keeps the middle two bytes of the version. The top byte is checked on its own and the low
    /// byte is ignored. For example, 0x10010305 masks to 0x00010300, which is accepted.
    /// </summary>
    private const int VersionMask    = 0x00FFFF00;
    /// <summary>
    /// These limits are the largest decoded lengths ReadEncodedString accepts for each kind of
    /// field. A longer stored length makes parsing throw InvalidSfxModuleException.
    /// </summary>
    private const int MaximumPasswordSize    = 80;
    private const int MaximumFileNameSize    = 255;
    private const int MaximumCaptionSize     = 30;
    private const int MaximumStringSize      = 256;
    private const int MaximumMessageSize     = 2000;
    private const int MaximumLicenseSize     = 8000;
    private const int MaximumTitleSize       = 100;
    /// <summary>
    /// Written into fixed slots of every freshly encoded configuration. The reader skips these
    /// slots.
    /// </summary>
    private const string ShareNameDialogString = @"%s on '%c'";
    private const string NetworkDialogString   = @"Entire Network";
    /// <summary>
    /// The trial title and message are written only when Licenser.IsTrial is set. Otherwise empty
    /// strings fill their slots.
    /// </summary>
    private const string TrialTitle = "FenraTor Self-Extractor - Trial Version";
    private const string TrialMessage = "This self-extracting zip file was created with the free trial version of FenraTor for .NET.  You cannot distribute files created with the free trial version of FenraTor for .NET.  Registering your copy of FenraTor for .NET will remove this screen.\n\nwww.sfxvendor.example";
    private const string InvalidSfxConfigMessage = "Invalid SFX configuration.";

    #endregion
    #region Private Members

    /// <summary>
    /// Raw configuration bytes copied out of the loaded module. While this is non-null,
    /// WriteSfxPrefix copies it verbatim instead of re-encoding, which keeps fields this class
    /// discards when reading. OnChanged resets it to null.
    /// </summary>
    private MemoryFile           m_configuration     = null;
    /// <summary>
    /// True only while SetInternalSourceModule parses a configuration. Collection edits made during
    /// parsing then reach OnChanged without discarding the just-cached bytes.
    /// </summary>
    private bool                 m_keepConfig        = false;

    private string               m_defaultPassword       = string.Empty;
    private string               m_defaultDestinationFolder = string.Empty;
    private StringList           m_executeAfter          = new StringList();
    private ExistingFileBehavior m_existingFileBehavior  = ExistingFileBehavior.Prompt;
    private ExtensionAssociationList m_extensionsToAssociate = new ExtensionAssociationList();
    private FileCopyList         m_filesToCopy           = new FileCopyList();
    private StringList           m_dllsToRegister        = new StringList();
    private Icon                 m_icon                  = null;
    private bool                 m_deleteUnzippedFiles   = false;
    private ProgramGroup         m_programGroup          = new ProgramGroup("");
    private RegistryKeyList      m_registryKeys          = new RegistryKeyList();

    private ButtonCaptionList    m_buttonCaptions        = new ButtonCaptionList();
    private DialogMessageList    m_dialogMessages        = new DialogMessageList();
    private DialogStringList     m_dialogStrings         = new DialogStringList();
      
    /// <summary>
    /// Searched for inside the module to recognise it. The version bytes follow it.
    /// </summary>
    private static readonly byte[] SfxSignature    = { 0x14, 0xC9, 0x2B, 0x70, 0x5C, 0x45 };
    /// <summary>
    /// Must open every configuration block. It is written as-is, and read back byte by byte before
    /// any encoded field.
    /// </summary>
    private static readonly byte[] ConfigSignature = { 0x9A, 0xAF, 0xB1, 0x8A, 0xAF, 0xAE };

    // these strings are used when the restricted (trial) version of FenraTor for .NET is used
    private string m_trialTitle = string.Empty;
    private string m_trialMessage = string.Empty;

    #endregion

    #region Constructors

    /// <summary>
    /// Both constructors pass through to the base class and then run Init, so the license check and
    /// change wiring happen on either path.
    /// </summary>
    public XceedSfxPrefix( AbstractFile sourceModule ) : base( sourceModule )
    {
      this.Init();
    }

    internal XceedSfxPrefix( MemoryFile storageFile, int dummy ) : base( storageFile, dummy )
    {
      this.Init();
    }

    /// <summary>
    /// Detaches the same nine MemberChanged handlers that Init attaches.
    /// </summary>
    ~XceedSfxPrefix()
    {
      ( ( INotifyChanges )m_executeAfter ).Changed         -= new ChangedEventHandler( this.MemberChanged );
      ( ( INotifyChanges )m_extensionsToAssociate ).Changed -= new ChangedEventHandler( this.MemberChanged );
      ( ( INotifyChanges )m_filesToCopy ).Changed           -= new ChangedEventHandler( this.MemberChanged );
      ( ( INotifyChanges )m_dllsToRegister ).Changed        -= new ChangedEventHandler( this.MemberChanged );
      ( ( INotifyChanges )m_registryKeys ).Changed          -= new ChangedEventHandler( this.MemberChanged );
      ( ( INotifyChanges )m_buttonCaptions ).Changed        -= new ChangedEventHandler( this.MemberChanged );
      ( ( INotifyChanges )m_dialogMessages ).Changed        -= new ChangedEventHandler( this.MemberChanged );
      ( ( INotifyChanges )m_dialogStrings ).Changed         -= new ChangedEventHandler( this.MemberChanged );
      ( ( INotifyChanges )m_programGroup ).Changed          -= new ChangedEventHandler( this.MemberChanged );
    }

    /// <summary>
    /// The collection properties have only getters, so callers edit those objects in place.
    /// Subscribing to each one's Changed event turns such edits into OnChanged calls, which
    /// invalidate the cached configuration.
    /// </summary>
    private void Init()
    {
      // Check license restrictions
      Licenser.CheckSFXLicense();

      ( ( INotifyChanges )m_executeAfter ).Changed         += new ChangedEventHandler( this.MemberChanged );
      ( ( INotifyChanges )m_extensionsToAssociate ).Changed += new ChangedEventHandler( this.MemberChanged );
      ( ( INotifyChanges )m_filesToCopy ).Changed           += new ChangedEventHandler( this.MemberChanged );
      ( ( INotifyChanges )m_dllsToRegister ).Changed        += new ChangedEventHandler( this.MemberChanged );
      ( ( INotifyChanges )m_registryKeys ).Changed          += new ChangedEventHandler( this.MemberChanged );
      ( ( INotifyChanges )m_buttonCaptions ).Changed        += new ChangedEventHandler( this.MemberChanged );
      ( ( INotifyChanges )m_dialogMessages ).Changed        += new ChangedEventHandler( this.MemberChanged );
      ( ( INotifyChanges )m_dialogStrings ).Changed         += new ChangedEventHandler( this.MemberChanged );
      ( ( INotifyChanges )m_programGroup ).Changed          += new ChangedEventHandler( this.MemberChanged );
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Every setter here calls OnChanged after storing the value, so the next write encodes the new
    /// setting rather than the cached bytes.
    /// </summary>
    public string DefaultPassword
    {
      get
      {
        return m_defaultPassword;
      }
      set
      {
        m_defaultPassword = value;
        this.OnChanged();
      }
    }

    public string DefaultDestinationFolder
    {
      get
      {
        return m_defaultDestinationFolder;
      }
      set
      {
        m_defaultDestinationFolder = value;
        this.OnChanged();
      }
    }
    
    /// <summary>
    /// Returns the live list. Additions and removals reach OnChanged through the handler attached
    /// in Init.
    /// </summary>
    public StringList ExecuteAfter
    {
      get
      {
        return m_executeAfter;
      }
    }

    public ExistingFileBehavior ExistingFileBehavior
    {
      get
      {
        return m_existingFileBehavior;
      }
      set
      {
        // Rejects integers cast to the enum that match no defined member. Reading accepts only
        // stored modes 0 to 3.
        if( !Enum.IsDefined( typeof( ExistingFileBehavior ), value ) )
          throw new ArgumentException("Unknown enumeration value.", "value");

        m_existingFileBehavior = value;
        this.OnChanged();
      }
    }

    public ExtensionAssociationList ExtensionsToAssociate
    {
      get
      {
        return m_extensionsToAssociate;
      }
    }

    public FileCopyList FilesToCopy
    {
      get
      {
        return m_filesToCopy;
      }
    }

    public StringList DllsToRegister
    {
      get
      {
        return m_dllsToRegister;
      }
    }

    /// <summary>
    /// A null value drops the custom icon, so WriteSfxPrefix leaves the module's own icon bytes
    /// untouched.
    /// </summary>
    public Icon Icon
    {
      get
      {
        return m_icon;
      }
      set
      {
        if( value == null )
        {
          m_icon = null;
        }
        else
        {
          // Only 32 by 32 icons are taken, since the write path patches the module only when the
          // saved icon has one exact byte length.
          if( value.Width != 32 || value.Height != 32 )
            throw new ArgumentException("The icon size must be 32 by 32.", "Icon");
            
          // convert the icon to a bitmap and create an icon from that bitmap
          // this will convert any non-standard (type != 1) icon to a type 1 icon 
          Bitmap bitmapIcon = new Bitmap( ( Image )value.ToBitmap(), 32, 32 );
          // The stored icon is rebuilt from the resized bitmap, not the caller's instance.
          m_icon = Icon.FromHandle( bitmapIcon.GetHicon() );
        }

        this.OnChanged();
      }
    }
    
    public bool DeleteUnzippedFiles
    {
      get
      {
        return m_deleteUnzippedFiles;
      }
      set
      {
        m_deleteUnzippedFiles = value;
        this.OnChanged();
      }
    }

    public ProgramGroup ProgramGroup
    {
      get
      {
        return m_programGroup;
      }
    }

    public RegistryKeyList RegistryKeys
    {
      get
      {
        return m_registryKeys;
      }
    }

    public ButtonCaptionList ButtonCaptions
    {
      get
      {
        return m_buttonCaptions;
      }
    }

    public DialogMessageList DialogMessages
    {
      get
      {
        return m_dialogMessages;
      }
    }

    public DialogStringList DialogStrings
    {
      get
      {
        return m_dialogStrings;
      }
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Validates the module and parses any trailing configuration before handing the module to the
    /// base class. A failed check throws before the base class sees the module.
    /// </summary>
    protected override void SetInternalSourceModule(MemoryFile sourceModule)
    {
      try
      {
        using( Stream moduleStream = sourceModule.OpenRead() )
        {
          // The search covers the whole module. The version is then read from the stream's current
          // position, so it comes from the four bytes where the search stopped.
          if( !( IsXceedSfx( moduleStream, sourceModule.Size ) ) )
            throw new InvalidSfxModuleException( "This module is not recognized as an Xceed Sfx Module." );

          int version = GetXceedSfxVersion( moduleStream );

          // The top byte of the raw version must be 0x10 or 0x20. Any other value means the module
          // is not accepted.
          if( ( ( version & unchecked( ( int )0xFF000000 ) ) != 0x10000000 ) &&
              ( ( version & unchecked( ( int )0xFF000000 ) ) != 0x20000000 ) )
              throw new InvalidSfxModuleException( "This module is not recognized as an Xceed Sfx Module." );

          version = version & VersionMask;
          if( version < MinimumVersion || version > MaximumVersion )
            throw new InvalidSfxModuleException( "The version of this Xceed Sfx Module is not supported." );
          
          // After the version read, the position marks where the executable part ends and any
          // configuration begins.
          long configStart = moduleStream.Position;

          // Bytes remain past the version only when a configuration was appended. m_keepConfig is
          // raised so that edits made during parsing keep the cached copy. The checked subtraction
          // throws on overflow instead of passing a wrapped size.
          if( configStart < sourceModule.Size )
          {
            m_keepConfig = true;
            this.ReadConfiguration( moduleStream, checked( sourceModule.Size - configStart ) );
          }

          // The module stream's length is set to the configuration start, dropping the
          // configuration bytes from the module itself.
          moduleStream.SetLength( configStart );
        }

        base.SetInternalSourceModule( sourceModule );
      }
      finally
      {
        // Cleared in finally, so that even after a parsing failure later edits again invalidate
        // the cache.
        m_keepConfig = false;
      }
    }

    /// <summary>
    /// Emits the module, patching a custom icon into a temporary copy when one is set, then appends
    /// the configuration. The encoded fields must stay in exactly the order ReadConfiguration
    /// expects.
    /// </summary>
    protected internal override void WriteSfxPrefix( Stream stream )
    {
      MemoryFile originalSourceModule = null;
      
      // process the icon
      if( m_icon != null )
      {
        // overwrite the signature in the icon
        originalSourceModule = m_sourceModule;
        // The patch goes into a copy so the instance's own module stays unmodified. The original
        // is put back after the base write.
        m_sourceModule = new MemoryFile();
        originalSourceModule.CopyTo( m_sourceModule, true );

        // convert the Icon to a bitmap and write it to the memory stream
        MemoryStream iconStream = new MemoryStream();
        try
        {
          // Save writes the icon in icon file format into the memory stream.
          m_icon.Save( iconStream );
        }
        finally
        {
          // Closing the MemoryStream still allows ToArray, which returns the bytes written before
          // the close.
          iconStream.Close();
        }

        // Patching happens only when this array is exactly 766 bytes. Otherwise the module is
        // written with its built-in icon.
        byte[] iconImage = iconStream.ToArray();

        // make sure the bitmap is 32 by 32, i.e. it uses the same amout of memory as the
        // built-in icon resource
        if( iconImage.Length == 766 )
        {
          // change from CF_BITMAP to CF_ICON
          iconImage[42] = 0x80;

          // The 24 bytes at offset 22 of the saved icon form the pattern to locate in the module.
          // The search leaves the stream just past the match, and that position is recorded.
          byte[] searchBuffer = new byte[24];
          Array.Copy( iconImage, 22, searchBuffer, 0, searchBuffer.Length );

          // Stays -1 when the pattern is absent, in which case the copy is written unpatched.
          long position = -1;

          using( Stream moduleStream = m_sourceModule.OpenRead() )
          {
            StreamSearcher searcher = new StreamSearcher( moduleStream );
            if( searcher.Find( searchBuffer ) == true )
              position = moduleStream.Position;
          }

          // if the icon image was found in the SFX module, overwrite it
          if( position != -1 )
          {
            using( Stream outputStream = m_sourceModule.OpenWrite( false ) )
            {
              outputStream.Seek( position, SeekOrigin.Begin );
              // Writes the icon bytes after the matched pattern over the module bytes after the
              // match. For 766 bytes that is from offset 46 for 766 - 22 - 24 = 720 bytes.
              outputStream.Write( iconImage, searchBuffer.Length + 22, iconImage.Length - 22 - searchBuffer.Length );
            }
          }
        }
      }

      // write out the sfx image
      base.WriteSfxPrefix( stream );

      // Deletes the patched temporary copy and restores the original module reference.
      if( originalSourceModule != null )
      {
        m_sourceModule.Delete();
        m_sourceModule = originalSourceModule;
      }

      // write out the configuration
      if( m_configuration == null )
      {
        BinaryWriter writer = new BinaryWriter( new TransientStream( stream ) );
        try
        {
          this.WriteConfigSignature(writer);
          // Starting key shared with ReadConfiguration. Each encoded call advances it, so
          // inserting, removing or reordering a field here needs the same change in the reader.
          ushort key = 15510;
          // Eight flags record whether each message is non-empty. The reader reads them and
          // discards them.
          this.WriteEncodedBoolean(writer, (m_dialogMessages[DialogMessages.DestinationFolder].Length > 0), ref key);
          this.WriteEncodedBoolean(writer, (m_dialogMessages[DialogMessages.Progress].Length > 0), ref key);
          this.WriteEncodedBoolean(writer, (m_dialogMessages[DialogMessages.Password].Length > 0), ref key);
          this.WriteEncodedBoolean(writer, (m_dialogMessages[DialogMessages.CreateFolder].Length > 0), ref key);
          this.WriteEncodedBoolean(writer, (m_dialogMessages[DialogMessages.Success].Length > 0), ref key);
          this.WriteEncodedBoolean(writer, (m_dialogMessages[DialogMessages.Error].Length > 0), ref key);
          this.WriteEncodedBoolean(writer, ( m_dialogMessages[ DialogMessages.ErrorCreatingFolder ].Length > 0 ), ref key );
          this.WriteEncodedBoolean(writer, ( m_dialogMessages[ DialogMessages.Introduction ].Length > 0 ), ref key );

          // Writes eleven captions, Buttons values 0 through 10, matching the reader's loop.
          for(int i = 0; i <= 10; i ++)
          {
            this.WriteEncodedString(writer, m_buttonCaptions[(Buttons) i], ref key);
          }


          this.WriteEncodedString(writer, m_defaultPassword, ref key);
          this.WriteEncodedWord(writer, (ushort) m_existingFileBehavior, ref key);
          this.WriteEncodedString(writer, ReplaceNewVariables(m_defaultDestinationFolder), ref key);
          // An empty string fills the slot the reader treats as a single command. All commands are
          // written later in the combined list.
          this.WriteEncodedString(writer, string.Empty, ref key);

          // Builds one list of lines joined by "\r\n". File copies are written as
          // "#Csource|destination", DLLs as "#Rname", registry keys as "#Kkey|value name|value",
          // and plain lines as commands. For example, copying a.txt to b.txt plus registering
          // x.dll gives "#Ca.txt|b.txt\r\n#Rx.dll".
          string stringToWrite = string.Empty;
          foreach( FileCopy fileCopy in m_filesToCopy )
          {
            if( stringToWrite.Length > 0 )
              stringToWrite += "\r\n";

            stringToWrite += "#C" + fileCopy.SourceFileName + "|" + fileCopy.DestinationFileName;
          }
          foreach( string dll in m_dllsToRegister )
          {
            if( stringToWrite.Length > 0 )
              stringToWrite += "\r\n";

            stringToWrite += "#R" + dll;
          }
          foreach( RegistryKey key4 in m_registryKeys )
          {
            if( stringToWrite.Length > 0 )
              stringToWrite += "\r\n";

            string valueString = "#K" + key4.KeyName + "|" + key4.ValueName + "|";
            // An int is written as decimal digits, a byte array as X"..." with a \x and three hex
            // digits per byte, and any other value in double quotes. For example, byte 10 becomes
            // \x00A.
            if( key4.Value is int )
            {
              valueString += key4.Value.ToString();
            }
            else if( key4.Value is byte[] )
            {
              valueString += "X\"";

              foreach( byte value in ( byte[] )key4.Value )
              {
                valueString += @"\x" + value.ToString( "X3" );
              }
              valueString += "\"";
            }
            else
            {
              valueString += "\"" + key4.Value.ToString() + "\"";
            }
            stringToWrite += valueString;
          }
          foreach( string execute in m_executeAfter )
          {
            if( stringToWrite.Length > 0 )
              stringToWrite += "\r\n";

            stringToWrite += execute;
          }
          // ReplaceNewVariables turns angle-bracket tokens back into the percent codes stored in
          // the block.
          this.WriteEncodedString(writer, ReplaceNewVariables(stringToWrite), ref key);
          this.WriteEncodedString(writer, ReplaceNewVariables(m_dialogMessages[DialogMessages.DestinationFolder]), ref key);
          this.WriteEncodedString(writer, ReplaceNewVariables(m_dialogMessages[DialogMessages.Password]), ref key);
          this.WriteEncodedString(writer, ReplaceNewVariables(m_dialogMessages[DialogMessages.InsertLastDisk]), ref key);
          this.WriteEncodedString(writer, ReplaceNewVariables(m_dialogMessages[DialogMessages.InsertDisk]), ref key);
          this.WriteEncodedString(writer, ReplaceNewVariables(m_dialogMessages[DialogMessages.AbortUnzip]), ref key);
          this.WriteEncodedString(writer, ReplaceNewVariables(m_dialogMessages[DialogMessages.CreateFolder]), ref key);
          this.WriteEncodedString(writer, ReplaceNewVariables(m_dialogMessages[DialogMessages.Overwrite]), ref key);
          this.WriteEncodedString(writer, ReplaceNewVariables(m_dialogMessages[DialogMessages.Progress]), ref key);
          this.WriteEncodedString(writer, ReplaceNewVariables(m_dialogStrings[DialogStrings.ProgressBar]), ref key);
          this.WriteEncodedString(writer, ReplaceNewVariables(m_dialogStrings[DialogStrings.Title]), ref key);
          this.WriteEncodedString(writer, ReplaceNewVariables(m_dialogStrings[DialogStrings.CurrentFolder]), ref key);
          this.WriteEncodedString(writer, ShareNameDialogString, ref key);
          this.WriteEncodedString(writer, NetworkDialogString, ref key);
          if( Licenser.IsTrial )
          {
            this.WriteEncodedString( writer, TrialTitle, ref key );
          }
          else
          {
            this.WriteEncodedString( writer, "", ref key );
          }
          this.WriteEncodedString(writer, ReplaceNewVariables(m_dialogMessages[DialogMessages.Success]), ref key);
          this.WriteEncodedString(writer, ReplaceNewVariables(m_dialogMessages[DialogMessages.Error]), ref key);
          this.WriteEncodedString(writer, ReplaceNewVariables(m_dialogMessages[DialogMessages.ErrorCreatingFolder]), ref key);
          this.WriteEncodedString(writer, ReplaceNewVariables(m_dialogMessages[DialogMessages.Introduction]), ref key);

          if( Licenser.IsTrial )
          {
            this.WriteEncodedString(writer, TrialMessage, ref key);
          }
          else
          {
            this.WriteEncodedString(writer, "", ref key);
          }
          this.WriteEncodedString(writer, ReplaceNewVariables(m_programGroup.Title), ref key);
          stringToWrite = string.Empty;
          // Each program group line is "FileToOpen|Description".
          foreach( ProgramGroupItem item in m_programGroup.Items )
          {
            if( stringToWrite.Length > 0 )
              stringToWrite += "\r\n";

            stringToWrite += item.FileToOpen + "|" + item.Description;
          }
          this.WriteEncodedString(writer, ReplaceNewVariables(stringToWrite), ref key);
          stringToWrite = string.Empty;
          // Each association line holds extension, application and description separated by '|'.
          // The reader requires exactly three parts.
          foreach( ExtensionAssociation association in m_extensionsToAssociate )
          {
            if( stringToWrite.Length > 0 )
              stringToWrite += "\r\n";

            stringToWrite += association.Extension + "|" + association.Application + "|" + association.Description;
          }
          this.WriteEncodedString(writer, ReplaceNewVariables(stringToWrite), ref key);
          this.WriteEncodedBoolean(writer, m_deleteUnzippedFiles, ref key);
          // The license text is followed by a flag recording whether that text is non-empty.
          this.WriteEncodedString(writer, ReplaceNewVariables(m_dialogMessages[DialogMessages.License]), ref key);
          this.WriteEncodedBoolean(writer, (m_dialogMessages[DialogMessages.License].Length > 0), ref key);
          this.WriteEncodedString(writer, m_buttonCaptions[Buttons.Agree], ref key);
          this.WriteEncodedString(writer, m_buttonCaptions[Buttons.Refuse], ref key);
          this.WriteEncodedWord(writer, 0, ref key); // sizeWidth
          this.WriteEncodedWord(writer, 0, ref key); // sizeHeight
          this.WriteEncodedWord(writer, 0, ref key); // minX
          this.WriteEncodedWord(writer, 0, ref key); // minY
          this.WriteEncodedBoolean(writer, false, ref key); // Step 2 disabled
        }
        finally
        {
          writer.Close();
        }
      }
      else
      {
        // An unchanged loaded configuration is copied byte for byte. This keeps the values the
        // reader discarded, such as the flags and trailing words.
        using( Stream moduleStream = m_configuration.OpenRead() )
        {
          StreamCopy.Copy( moduleStream, stream, m_configuration.Size );
        }
      }
    }


    #endregion

    #region Private Methods

    /// <summary>
    /// Drops the cached configuration unless a parse is in progress. The base notification is
    /// always raised.
    /// </summary>
    protected override void OnChanged()
    {
      if( !m_keepConfig )
        m_configuration = null;

      base.OnChanged();
    }

    /// <summary>
    /// The WindowStream limits the search to the first maxSize bytes from offset zero. The result
    /// is whether the signature occurs there.
    /// </summary>
    internal static bool IsXceedSfx(Stream prefix, long maxSize)
    {
      StreamSearcher searcher = new StreamSearcher( new WindowStream(prefix, 0, maxSize) );
      return searcher.Find( SfxSignature );
    }

    /// <summary>
    /// Loops because Read may return fewer bytes than requested. A zero-byte read before four bytes
    /// arrive throws. The bytes are combined most significant first, so 10 01 03 00 yields
    /// 0x10010300.
    /// </summary>
    internal static int GetXceedSfxVersion(Stream prefix)
    {
      byte[] infos = new byte[4];
      
      int totalRead = 0;
      
      while( totalRead < 4 )
      {
        int read = prefix.Read( infos, totalRead, infos.Length - totalRead );
        if( read == 0 )
          throw new EndOfStreamException( "Premature end of stream reached." );

        totalRead += read;
      }
      
      return infos[3] + ( infos[2] << 8 ) + ( infos[1] << 16 ) + ( infos[0] << 24 );
    }


    /// <summary>
    /// Copies the trailing bytes into a memory file, caches it, then decodes it field by field. The
    /// lists are refilled and the remaining settings overwritten from the decoded values.
    /// </summary>
    private void ReadConfiguration( Stream moduleStream, long size )
    {
      // The size must fit in an int. Anything larger throws OverflowException.
      if( size > int.MaxValue )
        throw new OverflowException( "Cannot handle configurations bigger than 2 gigs." );

      MemoryFile storageFile = new MemoryFile();
      if( !storageFile.Exists )
        storageFile.Create();

      using( Stream configuration = storageFile.OpenWrite( true ) )
      {
        StreamCopy.Copy( moduleStream, configuration, size );
      }

      // Assigned before parsing, so the raw bytes are cached even if a later field throws.
      m_configuration = storageFile;

      BinaryReader reader = new BinaryReader( m_configuration.OpenRead() );
      try
      {
        this.ReadConfigSignature(reader);
        // Must equal the writer's starting key. Discarded values are still read, because each read
        // advances both the stream and the key.
        ushort key = 15510;
        this.ReadEncodedBoolean(reader, ref key); //ShowDestination;
        this.ReadEncodedBoolean(reader, ref key); //progress.Visible
        this.ReadEncodedBoolean(reader, ref key); //ShowPassword
        this.ReadEncodedBoolean(reader, ref key); //ShowCreateFolder
        this.ReadEncodedBoolean(reader, ref key); //ShowSuccess
        this.ReadEncodedBoolean(reader, ref key); //ShowError
        this.ReadEncodedBoolean(reader, ref key); //ShowErrorCreatingFolder
        this.ReadEncodedBoolean(reader, ref key); //ShowIntroduction

        for(int i = 0; i <= 10; i ++)
        {
          m_buttonCaptions[(Buttons) i] = this.ReadEncodedString(reader, MaximumCaptionSize, ref key);
        }

        // The password slot is read to keep the key in step. Its value is not stored.
        this.ReadEncodedString(reader, MaximumPasswordSize, ref key);


        // Stored modes above 3 are rejected before the cast to ExistingFileBehavior.
        ushort mode = this.ReadEncodedWord(reader, ref key);
        if( mode < 0 || mode > 3)
          throw new InvalidSfxModuleException( InvalidSfxConfigMessage );
        
        m_existingFileBehavior = (ExistingFileBehavior) mode;
        
        string str = this.ReadEncodedString(reader, MaximumFileNameSize, ref key);
        m_defaultDestinationFolder = ReplaceOldVariables(str, false);

        // The lists are emptied first so parsed entries replace rather than add to earlier ones.
        m_executeAfter.Clear();
        m_filesToCopy.Clear();
        m_dllsToRegister.Clear();
        m_registryKeys.Clear();

        // A non-empty single-command slot becomes the first ExecuteAfter entry.
        str = this.ReadEncodedString(reader, MaximumFileNameSize, ref key);
        if( str.Length > 0 )
          m_executeAfter.Add(ReplaceOldVariables(str, false));
          

        str = this.ReadEncodedString(reader, MaximumMessageSize, ref key);
        StringList atStrings = new StringList(ReplaceOldVariables(str, false));
        foreach( string atString in atStrings )
        {
          if( atString.Length > 0 )
          {
            bool addString = true;
            // An entry starting with '#' and at least one more character is checked for a C, R or
            // K marker, in either case. Empty content, an unknown marker or a lone "#" leaves the
            // entry to fall through to ExecuteAfter.
            if( (atString[0] == '#') && (atString.Length > 1) )
            {
              string content = atString.Substring(2, atString.Length - 2);
              if( content.Length > 0 )
              {
                switch(atString[1])
                {
                  case 'C':
                  case 'c':
                    // A copy entry must split into exactly two parts, or parsing throws.
                    string[] copy = content.Split('|');
                    if( copy.Length != 2 )
                      throw new InvalidSfxModuleException( InvalidSfxConfigMessage );

                    m_filesToCopy.Add(copy[0], copy[1]);
                    addString = false;
                    break;

                  case 'R':
                  case 'r':
                    m_dllsToRegister.Add(content);
                    addString = false;
                    break;

                  case 'K':
                  case 'k':
                    string[] keyValue = content.Split('|');
                    object value = null;
                    if( keyValue.Length != 3 )
                      throw new InvalidSfxModuleException( InvalidSfxConfigMessage );

                    // A value starting with a double quote must also end with one, and the quotes
                    // are stripped, so "abc" in quotes becomes abc. An empty value fails the
                    // closing-quote check and throws. Anything else must parse as an int.
                    if( keyValue[2].Length == 0 || keyValue[2].StartsWith("\"") )
                    {
                      if( !keyValue[2].EndsWith("\"") )
                        throw new InvalidSfxModuleException( InvalidSfxConfigMessage );

                      value = keyValue[2].Substring(1, keyValue[2].Length - 2);
                    }
                    else
                    {
                      try
                      {
                        value = Int32.Parse(keyValue[2]);
                      }
                      catch
                      {
                        // Parse failures are rethrown as the configuration exception, so callers
                        // see a single exception type.
                        throw new InvalidSfxModuleException( InvalidSfxConfigMessage );
                      }
                    }
                    m_registryKeys.Add(keyValue[0], keyValue[1], value);
                    addString = false;
                    break;
                }
              }
            }
            // Any entry not consumed as a copy, DLL or registry key is kept as a command.
            if( addString )
              m_executeAfter.Add(atString);
          }
        }  

        str = this.ReadEncodedString(reader, MaximumStringSize, ref key);
        m_dialogMessages[DialogMessages.DestinationFolder] = ReplaceOldVariables(str, false);

        str = this.ReadEncodedString(reader, MaximumStringSize, ref key);
        m_dialogMessages[DialogMessages.Password] = ReplaceOldVariables(str, false);

        str = this.ReadEncodedString(reader, MaximumStringSize, ref key);
        m_dialogMessages[DialogMessages.InsertLastDisk] = ReplaceOldVariables(str, false);

        str = this.ReadEncodedString(reader, MaximumStringSize, ref key);
        // Only this message and the Error message are converted with allowNumbers true. There, %e
        // and %n become number tokens rather than %e becoming the SfxFolder token.
        m_dialogMessages[DialogMessages.InsertDisk] = ReplaceOldVariables(str, true);

        str = this.ReadEncodedString(reader, MaximumStringSize, ref key);
        m_dialogMessages[DialogMessages.AbortUnzip] = ReplaceOldVariables(str, false);

        str = this.ReadEncodedString(reader, MaximumStringSize, ref key);
        m_dialogMessages[DialogMessages.CreateFolder] = ReplaceOldVariables(str, false);

        str = this.ReadEncodedString(reader, MaximumStringSize, ref key);
        m_dialogMessages[DialogMessages.Overwrite] = ReplaceOldVariables(str, false);

        str = this.ReadEncodedString(reader, MaximumStringSize, ref key);
        m_dialogMessages[DialogMessages.Progress] = ReplaceOldVariables(str, false);

        str = this.ReadEncodedString(reader, MaximumStringSize, ref key);
        m_dialogStrings[DialogStrings.ProgressBar] = ReplaceOldVariables(str, false);

        str = this.ReadEncodedString(reader, MaximumTitleSize, ref key);
        m_dialogStrings[DialogStrings.Title] = ReplaceOldVariables(str, false);
   
        str = this.ReadEncodedString(reader, MaximumStringSize, ref key);
        m_dialogStrings[DialogStrings.CurrentFolder] = ReplaceOldVariables(str, false);

        // These two slots hold the fixed share-name and network strings. They are read only to
        // advance the key.
        this.ReadEncodedString(reader, MaximumStringSize, ref key);
        this.ReadEncodedString(reader, MaximumStringSize, ref key);
        m_trialTitle = this.ReadEncodedString(reader, MaximumTitleSize, ref key);

        str = this.ReadEncodedString(reader, MaximumMessageSize, ref key);
        m_dialogMessages[DialogMessages.Success] = ReplaceOldVariables(str, false);

        str = this.ReadEncodedString(reader, MaximumMessageSize, ref key);
        m_dialogMessages[DialogMessages.Error] = ReplaceOldVariables(str, true);

        str = this.ReadEncodedString(reader, MaximumMessageSize, ref key);
        m_dialogMessages[DialogMessages.ErrorCreatingFolder] = ReplaceOldVariables(str, false);

        str = this.ReadEncodedString(reader, MaximumMessageSize, ref key);
        m_dialogMessages[DialogMessages.Introduction] = ReplaceOldVariables(str, false);
        m_trialMessage = this.ReadEncodedString(reader, MaximumMessageSize, ref key);


        // Program group items are cleared before refilling. Each stored line must split into
        // exactly two parts, and the parts are passed to Add in reverse order.
        m_programGroup.Items.Clear();
        
        str = this.ReadEncodedString(reader, MaximumTitleSize, ref key);
        m_programGroup.Title = ReplaceOldVariables(str, false);

        str = this.ReadEncodedString(reader, MaximumMessageSize, ref key);
        atStrings = new StringList(ReplaceOldVariables(str, false));
        foreach( string atString in atStrings )
        {
          string[] result = atString.Split('|');
          if( (result == null) || (result.Length != 2) )
            throw new InvalidSfxModuleException( InvalidSfxConfigMessage );
          m_programGroup.Items.Add(result[1], result[0]);
        }
        // Associations are cleared and refilled. Each line must have exactly three '|'-separated
        // parts.
        m_extensionsToAssociate.Clear();
        
        str = this.ReadEncodedString(reader, MaximumMessageSize, ref key);
        atStrings = new StringList(ReplaceOldVariables(str, false));
        foreach( string atString in atStrings )
        {
          string[] result = atString.Split('|');
          if( (result == null) || (result.Length != 3) )
            throw new InvalidSfxModuleException( InvalidSfxConfigMessage );
          
          m_extensionsToAssociate.Add(result[0], result[1], result[2]);
        }


        m_deleteUnzippedFiles = this.ReadEncodedBoolean(reader, ref key);
        str = this.ReadEncodedString(reader, MaximumLicenseSize, ref key);
        m_dialogMessages[DialogMessages.License] = ReplaceOldVariables(str, false);
        // The license flag and the four words and boolean that follow are read and discarded,
        // keeping the key aligned to the end of the block.
        this.ReadEncodedBoolean(reader, ref key); // ShowLicense;
        m_buttonCaptions[Buttons.Agree] = this.ReadEncodedString(reader, MaximumCaptionSize, ref key); 
        m_buttonCaptions[Buttons.Refuse] = this.ReadEncodedString(reader, MaximumCaptionSize, ref key); 
        this.ReadEncodedWord(reader, ref key);
        this.ReadEncodedWord(reader, ref key);
        this.ReadEncodedWord(reader, ref key);
        this.ReadEncodedWord(reader, ref key);
        this.ReadEncodedBoolean(reader, ref key);
      }
      finally
      {
        reader.Close();
      }
    }

    /// <summary>
    /// Handler attached in Init. It forwards any collection change to OnChanged.
    /// </summary>
    private void MemberChanged(object sender, EventArgs e)
    {
      this.OnChanged();
    }

    /// <summary>
    /// Compares each leading byte with ConfigSignature. The first mismatch throws.
    /// </summary>
    private void ReadConfigSignature(BinaryReader reader)
    {
      for( int i = 0; i < ConfigSignature.Length; ++i )
        if( reader.ReadByte() != ConfigSignature[i] )
          throw new InvalidSfxModuleException( InvalidSfxConfigMessage );
    }

    private void WriteConfigSignature(BinaryWriter writer)
    {
      writer.Write(ConfigSignature, 0, ConfigSignature.Length);
    }

    /// <summary>
    /// The length word is decoded by rotating left 11 and XORing with the key. This undoes the
    /// writer's XOR followed by a left rotation of 5, since 5 + 11 = 16. The key is then rotated by
    /// 1, and by 2 after each data word.
    /// </summary>
    private string ReadEncodedString(BinaryReader reader, int maxLength, ref ushort key)
    {
      ushort length = reader.ReadUInt16();
      length = ShiftAndEncode(length, 11, key);
      key = ShiftAndEncode(key, 1, 0);
      
      if( length > maxLength )
        throw new InvalidSfxModuleException( InvalidSfxConfigMessage );

      // The length is rounded up to whole words, since data is stored two bytes per word. For
      // example, length 5 reads 6 bytes, of which only the first 5 are decoded into text.
      int adjustedLength = ( (length + 1) / 2 ) * 2;

      byte[] buffer = new byte[adjustedLength];
      
      for( int i = 0; i < adjustedLength; i += 2 )
      {
        ushort word = reader.ReadUInt16();
        word = ShiftAndEncode(word, 9, key);
        buffer[i] = (byte) (word & 0xFF);
        buffer[i + 1] = (byte) (word >> 8);
        key = ShiftAndEncode(key, 2, 0);
      }
      // Encoding.Default is the system code page, so the text round-trips only through the same
      // code page used when writing.
      return ASCIIEncoding.Default.GetString(buffer, 0, length);
    }

    /// <summary>
    /// Writes the character count, then the Encoding.Default bytes packed two per word with the low
    /// byte first. An odd last byte leaves the high half zero. Rotating by 7 here pairs with the
    /// reader's rotation of 9.
    /// </summary>
    private void WriteEncodedString(BinaryWriter writer, string value, ref ushort key)
    {
      ushort length = (ushort) value.Length;
      writer.Write(EncodeAndShift(length, 5, key));
      key = ShiftAndEncode(key, 1, 0);

      byte[] atString = ASCIIEncoding.Default.GetBytes(value);

      for( int i = 0; i < length; i += 2)
      {
        // For multi-byte encodings the byte count can exceed the character count. Only the first
        // length bytes are written.
        ushort word = atString[i];
        if( (i + 1) < length )
          word |= (ushort) (atString[i + 1] << 8);

        writer.Write(EncodeAndShift(word, 7, key));
        key = ShiftAndEncode(key, 2, 0);
      }
    }

    /// <summary>
    /// Decodes one word with the same rotate-then-XOR as string lengths, then advances the key by a
    /// rotation of 3.
    /// </summary>
    private ushort ReadEncodedWord(BinaryReader reader, ref ushort key)
    {
      ushort word;

      word = reader.ReadUInt16();
      word = ShiftAndEncode(word, 11, key);
      key = ShiftAndEncode(key, 3, 0);

      return word;
    }

    /// <summary>
    /// XORs with the key, rotates left 5, then advances the key by a rotation of 3, matching
    /// ReadEncodedWord.
    /// </summary>
    private void WriteEncodedWord(BinaryWriter writer, ushort value, ref ushort key)
    {
      writer.Write(EncodeAndShift(value, 5, key));
      key = ShiftAndEncode(key, 3, 0);
    }

    /// <summary>
    /// Any non-zero decoded word counts as true. The writer stores 1 or 0.
    /// </summary>
    private bool ReadEncodedBoolean(BinaryReader reader, ref ushort key)
    {
      ushort word = ReadEncodedWord(reader, ref key);
      return ( word != 0 );
    }

    private void WriteEncodedBoolean(BinaryWriter writer, bool value, ref ushort key)
    {
      WriteEncodedWord(writer, ( ushort )( value ? 1 : 0 ), ref key);
    }

    /// <summary>
    /// Rotates the 16-bit value left, then XORs with the key. With key 0 this is a plain rotation,
    /// which is how the key advances. For example, rotating 0x8001 by 1 gives 0x0003.
    /// </summary>
    private static ushort ShiftAndEncode(ushort value, int leftShift, ushort key)
    {
      uint result = value;
      result  = (uint)( result << leftShift | ( result >> ( 16 - leftShift ) ) ) & 65535;
      result ^= key;

      return (ushort)result;
    }

    /// <summary>
    /// XORs first, then rotates. ShiftAndEncode with shift 16 - n and the same key inverts this,
    /// since rotating left by 16 - n undoes a left rotation by n and the second XOR cancels the
    /// first.
    /// </summary>
    private static ushort EncodeAndShift(ushort value, int leftShift, ushort key)
    {
      uint result = value;

      result ^= key;
      result = ( uint )( result << leftShift | ( result >> ( 16 - leftShift ) ) ) & 65535;

      return (ushort)result;
    }

    /// <summary>
    /// Converts stored percent codes to angle-bracket tokens. The number codes are replaced first,
    /// and only when allowNumbers is set. Otherwise %e falls through to the SfxFolder token and %n
    /// is left unchanged.
    /// </summary>
    private static string ReplaceOldVariables(string oldString, bool allowNumbers)
    {
      if( allowNumbers )
      {
        oldString = oldString.Replace("%e", @"<ErrorNumber>");
        oldString = oldString.Replace("%n", @"<DiskNumber>");
      }

      oldString = oldString.Replace("%f", @"<DestinationFile>");
      oldString = oldString.Replace("%d", @"<DestinationFolder>");
      oldString = oldString.Replace("%p", @"<ProgramFilesFolder>");
      oldString = oldString.Replace("%r", @"<RandomFolder>");
      oldString = oldString.Replace("%e", @"<SfxFolder>");
      oldString = oldString.Replace("%v", @"<SystemDrive>");
      oldString = oldString.Replace("%s", @"<SystemFolder>");
      oldString = oldString.Replace("%t", @"<TempFolder>");
      oldString = oldString.Replace("%w", @"<WindowsFolder>");

      return oldString;
    }
    
    /// <summary>
    /// Converts tokens back to percent codes for writing. ErrorNumber and SfxFolder both map to %e,
    /// and ReplaceOldVariables chooses between them by the allowNumbers flag.
    /// </summary>
    private static string ReplaceNewVariables(string oldString)
    {
      oldString = oldString.Replace("<ErrorNumber>", @"%e");
      oldString = oldString.Replace("<DiskNumber>", @"%n");
      oldString = oldString.Replace("<DestinationFile>", @"%f");
      oldString = oldString.Replace("<DestinationFolder>", @"%d");
      oldString = oldString.Replace("<ProgramFilesFolder>", @"%p");
      oldString = oldString.Replace("<RandomFolder>", @"%r");
      oldString = oldString.Replace("<SfxFolder>", @"%e");
      oldString = oldString.Replace("<SystemDrive>", @"%v");
      oldString = oldString.Replace("<SystemFolder>", @"%s");
      oldString = oldString.Replace("<TempFolder>", @"%t");
      oldString = oldString.Replace("<WindowsFolder>", @"%w");

      return oldString;
    }

    #endregion
  }
} 
