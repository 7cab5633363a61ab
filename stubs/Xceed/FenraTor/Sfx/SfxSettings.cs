// Stand-in written for this project: the settings types of the zip library's self-extractor
// (XceedSfxPrefix) that the tree lacks. Only the members XceedSfxPrefix uses; each raises Changed
// (INotifyChanges) when one of its values changes, which drops the stored configuration.
using System;
using System.Collections;

namespace FenraTor.Sfx
{
  /// <summary>
  /// What the extractor does with a file that already exists. The configuration stores it as a
  /// word from 0 to 3; only the default is named by the code.
  /// </summary>
  public enum ExistingFileBehavior
  {
    Prompt = 0
  }

  /// <summary>
  /// The extractor's button captions: slots 0 to 10 in the configuration.
  /// </summary>
  public enum Buttons
  {
    Agree = 9,
    Refuse = 10
  }

  /// <summary>
  /// Texts indexed by number; every text starts empty.
  /// </summary>
  public abstract class IndexedTextList : INotifyChanges
  {
    protected IndexedTextList( int count )
    {
      m_texts = new string[ count ];

      for( int i = 0; i < count; i++ )
        m_texts[ i ] = string.Empty;
    }

    protected string GetText( int index )
    {
      return m_texts[ index ];
    }

    protected void SetText( int index, string value )
    {
      if( value == null )
        throw new ArgumentNullException( "value" );

      if( m_texts[ index ] == value )
        return;

      m_texts[ index ] = value;

      if( m_changed != null )
        m_changed( this, EventArgs.Empty );
    }

    event ChangedEventHandler INotifyChanges.Changed
    {
      add
      {
        m_changed += value;
      }
      remove
      {
        m_changed -= value;
      }
    }

    private string[] m_texts;
    private ChangedEventHandler m_changed;
  }

  public class ButtonCaptionList : IndexedTextList
  {
    internal ButtonCaptionList()
      : base( 11 )
    {
    }

    public string this[ Buttons button ]
    {
      get
      {
        return this.GetText( ( int )button );
      }
      set
      {
        this.SetText( ( int )button, value );
      }
    }
  }

  /// <summary>
  /// The extractor's dialog messages. XceedSfxPrefix reaches the list through a property of the same
  /// name as these index members (e.g. m_dialogMessages[ DialogMessages.DestinationFolder ]), so each index is a member of the list.
  /// </summary>
  public class DialogMessageList : IndexedTextList
  {
    internal DialogMessageList()
      : base( 13 )
    {
    }

    public string this[ int index ]
    {
      get
      {
        return this.GetText( index );
      }
      set
      {
        this.SetText( index, value );
      }
    }

    public int DestinationFolder
    {
      get
      {
        return 0;
      }
    }

    public int Progress
    {
      get
      {
        return 1;
      }
    }

    public int Password
    {
      get
      {
        return 2;
      }
    }

    public int CreateFolder
    {
      get
      {
        return 3;
      }
    }

    public int Success
    {
      get
      {
        return 4;
      }
    }

    public int Error
    {
      get
      {
        return 5;
      }
    }

    public int ErrorCreatingFolder
    {
      get
      {
        return 6;
      }
    }

    public int Introduction
    {
      get
      {
        return 7;
      }
    }

    public int InsertLastDisk
    {
      get
      {
        return 8;
      }
    }

    public int InsertDisk
    {
      get
      {
        return 9;
      }
    }

    public int AbortUnzip
    {
      get
      {
        return 10;
      }
    }

    public int Overwrite
    {
      get
      {
        return 11;
      }
    }

    public int License
    {
      get
      {
        return 12;
      }
    }
  }

  /// <summary>
  /// The extractor's dialog texts. XceedSfxPrefix reaches the list through a property of the same
  /// name as these index members (e.g. m_dialogStrings[ DialogStrings.ProgressBar ]), so each index is a member of the list.
  /// </summary>
  public class DialogStringList : IndexedTextList
  {
    internal DialogStringList()
      : base( 3 )
    {
    }

    public string this[ int index ]
    {
      get
      {
        return this.GetText( index );
      }
      set
      {
        this.SetText( index, value );
      }
    }

    public int ProgressBar
    {
      get
      {
        return 0;
      }
    }

    public int Title
    {
      get
      {
        return 1;
      }
    }

    public int CurrentFolder
    {
      get
      {
        return 2;
      }
    }
  }

  /// <summary>
  /// A file the extractor copies after unzipping.
  /// </summary>
  public class FileCopy
  {
    internal FileCopy( string sourceFileName, string destinationFileName )
    {
      m_sourceFileName = sourceFileName;
      m_destinationFileName = destinationFileName;
    }

    public string SourceFileName
    {
      get
      {
        return m_sourceFileName;
      }
    }

    public string DestinationFileName
    {
      get
      {
        return m_destinationFileName;
      }
    }

    private string m_sourceFileName;
    private string m_destinationFileName;
  }

  public class FileCopyList : NotifyListBase
  {
    internal FileCopyList()
    {
    }

    public int Add( string sourceFileName, string destinationFileName )
    {
      return this.ListAdd( new FileCopy( sourceFileName, destinationFileName ) );
    }

    public void Clear()
    {
      this.ListClear();
    }

    protected override void OnValidate( object value )
    {
      base.OnValidate( value );

      if( !( value is FileCopy ) )
        throw new ArgumentException( "Only FileCopy items can be added to a FileCopyList.", "value" );
    }
  }

  /// <summary>
  /// A registry value the extractor writes: an int, a byte array or a string.
  /// </summary>
  public class RegistryKey
  {
    internal RegistryKey( string keyName, string valueName, object value )
    {
      m_keyName = keyName;
      m_valueName = valueName;
      m_value = value;
    }

    public string KeyName
    {
      get
      {
        return m_keyName;
      }
    }

    public string ValueName
    {
      get
      {
        return m_valueName;
      }
    }

    public object Value
    {
      get
      {
        return m_value;
      }
    }

    private string m_keyName;
    private string m_valueName;
    private object m_value;
  }

  public class RegistryKeyList : NotifyListBase
  {
    internal RegistryKeyList()
    {
    }

    public int Add( string keyName, string valueName, object value )
    {
      if( value == null )
        throw new ArgumentNullException( "value" );

      return this.ListAdd( new RegistryKey( keyName, valueName, value ) );
    }

    public void Clear()
    {
      this.ListClear();
    }

    protected override void OnValidate( object value )
    {
      base.OnValidate( value );

      if( !( value is RegistryKey ) )
        throw new ArgumentException( "Only RegistryKey items can be added to a RegistryKeyList.", "value" );
    }
  }

  /// <summary>
  /// A file extension the extractor associates with an application.
  /// </summary>
  public class ExtensionAssociation
  {
    internal ExtensionAssociation( string extension, string application, string description )
    {
      m_extension = extension;
      m_application = application;
      m_description = description;
    }

    public string Extension
    {
      get
      {
        return m_extension;
      }
    }

    public string Application
    {
      get
      {
        return m_application;
      }
    }

    public string Description
    {
      get
      {
        return m_description;
      }
    }

    private string m_extension;
    private string m_application;
    private string m_description;
  }

  public class ExtensionAssociationList : NotifyListBase
  {
    internal ExtensionAssociationList()
    {
    }

    public int Add( string extension, string application, string description )
    {
      return this.ListAdd( new ExtensionAssociation( extension, application, description ) );
    }

    public void Clear()
    {
      this.ListClear();
    }

    protected override void OnValidate( object value )
    {
      base.OnValidate( value );

      if( !( value is ExtensionAssociation ) )
        throw new ArgumentException( "Only ExtensionAssociation items can be added to an ExtensionAssociationList.", "value" );
    }
  }

  /// <summary>
  /// A shortcut the extractor puts in the program group.
  /// </summary>
  public class ProgramGroupItem
  {
    internal ProgramGroupItem( string description, string fileToOpen )
    {
      m_description = description;
      m_fileToOpen = fileToOpen;
    }

    public string Description
    {
      get
      {
        return m_description;
      }
    }

    public string FileToOpen
    {
      get
      {
        return m_fileToOpen;
      }
    }

    private string m_description;
    private string m_fileToOpen;
  }

  public class ProgramGroupItemList : NotifyListBase
  {
    internal ProgramGroupItemList()
    {
    }

    public int Add( string description, string fileToOpen )
    {
      return this.ListAdd( new ProgramGroupItem( description, fileToOpen ) );
    }

    public void Clear()
    {
      this.ListClear();
    }

    protected override void OnValidate( object value )
    {
      base.OnValidate( value );

      if( !( value is ProgramGroupItem ) )
        throw new ArgumentException( "Only ProgramGroupItem items can be added to a ProgramGroupItemList.", "value" );
    }
  }

  /// <summary>
  /// The program group the extractor creates: a title and its shortcuts.
  /// </summary>
  public class ProgramGroup : INotifyChanges
  {
    internal ProgramGroup( string title )
    {
      if( title == null )
        throw new ArgumentNullException( "title" );

      m_title = title;
      ( ( INotifyChanges )m_items ).Changed += new ChangedEventHandler( this.ItemsChanged );
    }

    public string Title
    {
      get
      {
        return m_title;
      }
      set
      {
        if( value == null )
          throw new ArgumentNullException( "value" );

        if( m_title == value )
          return;

        m_title = value;
        this.OnChanged();
      }
    }

    public ProgramGroupItemList Items
    {
      get
      {
        return m_items;
      }
    }

    event ChangedEventHandler INotifyChanges.Changed
    {
      add
      {
        m_changed += value;
      }
      remove
      {
        m_changed -= value;
      }
    }

    private void ItemsChanged( object sender, EventArgs e )
    {
      this.OnChanged();
    }

    private void OnChanged()
    {
      if( m_changed != null )
        m_changed( this, EventArgs.Empty );
    }

    private string m_title;
    private ProgramGroupItemList m_items = new ProgramGroupItemList();
    private ChangedEventHandler m_changed;
  }
}
