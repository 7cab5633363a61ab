using System;

namespace Xceed.FileSystem
{
  /// <summary>
  /// Base for event arguments. UserData is copied back into the session after each handler, so a
  /// handler can pass state to the next event.
  /// </summary>
  public class FileSystemEventArgs : System.EventArgs
  {
    public object UserData
    {
      set
      {
        m_userData = value;
      }
      get
      {
        return m_userData;
      }
    }

    public FileSystemItem CurrentItem
    {
      set
      {
        m_currentItem = value;
      }
      get
      {
        return m_currentItem;
      }
    }

    public FileSystemItem TargetItem
    {
      set
      {
        m_targetItem = value;
      }
      get
      {
        return m_targetItem;
      }
    }

    //user defined data - freely modifiable
    protected object m_userData = null;
    //The item that is currently being processed
    protected FileSystemItem m_currentItem = null;
    //The destination item for the current operation.
    protected FileSystemItem m_targetItem = null;

    #region Constructors
    public FileSystemEventArgs()
    {
    }
    #endregion
  }

  public class ProgressionInfo
  {
    //processed bytes for the current file or the current group of file
    protected long m_processed = 0;
    //number of bytes to process for the current file or the current group of files
    protected long m_total = 0;

    /// <summary>
    /// Total has to be set before Processed; a value above Total is rejected.
    /// </summary>
    public long Processed
    {
      set
      {
        if( value > m_total )
          throw new ArgumentException( "The processed count is greater than the total count.", "increment" );

        m_processed = value;
      }
      get
      {
        return m_processed;
      }
    }
    public long Total
    {
      set
      {
        m_total = value;
      }
      get
      {
        return m_total;
      }
    }
    /// <summary>
    /// A zero Total reports 100 so an empty file shows as finished, e.g. 0 of 0 gives 100 and 50 of
    /// 200 gives 25.
    /// </summary>
    public byte Percent
    {
      get
      {
        if( m_total == 0 || m_processed >= m_total )
          return 100;

        // checked makes an overflow of m_processed * 100 throw instead of wrapping.
        return checked( (byte)( ( m_processed * 100 ) / m_total ) );
      }
    }

    #region Constructors
    public ProgressionInfo()
    {
    }
    #endregion
  }

  public class ByteProgressionEventArgs : FileSystemEventArgs
  {
    //current bytes progresion information
    protected ProgressionInfo m_currentFileBytes = null;
    //all bytes progresion information
    protected ProgressionInfo m_allFilesBytes = null;

    public ProgressionInfo CurrentFileBytes
    {
      get
      {
        return m_currentFileBytes;
      }
    }
    public ProgressionInfo AllFilesBytes
    {
      get
      {
        return m_allFilesBytes;
      }
    }

    #region Constructors
    /// <summary>
    /// The same ProgressionInfo instances stay shared with the session, so its updates show through
    /// these args.
    /// </summary>
    public ByteProgressionEventArgs( ProgressionInfo currentFileBytes, ProgressionInfo allFilesBytes )
    {
      if( currentFileBytes == null )
        throw new ArgumentNullException( "currentFileBytes" );
      if( allFilesBytes == null )
        throw new ArgumentNullException( "allFilesBytes" );

      m_currentFileBytes = currentFileBytes;
      m_allFilesBytes = allFilesBytes;
    }
    #endregion
  }

  public class ItemProgressionEventArgs : FileSystemEventArgs
  {
    //all items progresion information
    protected ProgressionInfo m_allItems = null;

    public ProgressionInfo AllItems
    {
      get
      {
        return m_allItems;
      }
    }

    #region Constructors
    public ItemProgressionEventArgs( ProgressionInfo allItems )
    {
      if( allItems == null )
        throw new ArgumentNullException( "allItems" );

      m_allItems = allItems;
    }
    #endregion
  }

  public class ScanningFolderEventArgs : FileSystemEventArgs
  {
    #region Constructors
    public ScanningFolderEventArgs()
    {
    }
    #endregion
  }

  public class ItemExceptionEventArgs : FileSystemEventArgs
  {
    //Contains the value of the exception catches durring processing of the
    //current item or a new item
    protected Exception m_exception = null;
    //Contains the action to perform: Abort, Retry or Ignore
    protected ItemExceptionAction m_action = ItemExceptionAction.Abort;

    public Exception Exception
    {
      set
      {
        if( value == null )
        {
          // An exception set here cannot be cleared back to null.
          throw new ArgumentNullException();
        }
        m_exception = value;
      }
      get
      {
        return m_exception;
      }
    }
    public ItemExceptionAction Action
    {
      set
      {
        // Values outside the ItemExceptionAction enum are rejected, so casting an arbitrary
        // integer throws.
        if( !Enum.IsDefined( typeof( ItemExceptionAction ), value ) )
        {
          throw new ArgumentException( "Unknown ItemExceptionAction value provided.", "Action" );
        }

        m_action = value;
      }
      get
      {
        return m_action;
      }
    }

    #region Constructors
    public ItemExceptionEventArgs()
    {
    }
    #endregion
  }
}
