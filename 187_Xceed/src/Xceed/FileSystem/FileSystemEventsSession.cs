using System;
using System.Collections;
using System.Reflection;

using Xceed.Utils.Exceptions;

namespace Xceed.FileSystem
{
  /// <summary>
  /// State for one operation: a queue of items to process plus reused event args whose UserData is
  /// carried from event to event.
  /// </summary>
  public class FileSystemEventsSession
  {
    //current bytes progresion information
    protected ProgressionInfo m_currentFileBytes = null;
    //all bytes progresion information
    protected ProgressionInfo m_allFilesBytes = null;
    //all items progresion information
    protected ProgressionInfo m_allItems = null;
    //Description of an event
    protected ScanningFolderEventArgs m_scanningFolderArgs = null;
    protected ByteProgressionEventArgs m_byteProgressionArgs = null;
    protected ItemProgressionEventArgs m_itemProgressionArgs = null;
    protected ItemExceptionEventArgs m_itemExceptionArgs = null;
    //The item that is currently being processed
    protected FileSystemItem m_currentItem = null;
    //The destination item for the current operation. 
    protected FileSystemItem m_targetItem = null;
    //The FileSystemEvents instance through which the events are raised
    protected FileSystemEvents m_events = null;
    //The origin of the events
    protected object m_sender = null;
    //User data
    protected object m_userData = null;
    //Queue of current items and target items waiting to be processed
    protected Queue m_itemPairQueue = new Queue();

    #region Public Methods

    #region Protected Methods Mechanism Implementation

    protected internal FileSystemEventsSession( FileSystemEvents events, object sender, object userData )
    {
      m_events = events;
      m_sender = sender;
      m_userData = userData;

      m_currentFileBytes = new ProgressionInfo();
      m_allFilesBytes = new ProgressionInfo();
      m_allItems = new ProgressionInfo();

      m_scanningFolderArgs = new ScanningFolderEventArgs();
      m_byteProgressionArgs = new ByteProgressionEventArgs( m_currentFileBytes, m_allFilesBytes );
      m_itemProgressionArgs = new ItemProgressionEventArgs( m_allItems );
      m_itemExceptionArgs = new ItemExceptionEventArgs();
    }

    public FileSystemEvents Events
    {
      get
      {
	      return m_events;
      }
    }

    public object UserData
    {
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

    public bool IsEmpty
    {
      get
      {
        return ( m_itemPairQueue.Count == 0 );
      }
    }

    /// <summary>
    /// Every exception from a handler is wrapped in TargetInvocationException; UserData is read
    /// back only when the handler returns.
    /// </summary>
    public void OnScanningFolder( AbstractFolder currentFolder )
    {
      //scanning events are raised even during sub operations

      if( m_events.WantsScanningFolder )
      {
        m_scanningFolderArgs.CurrentItem = currentFolder;
        m_scanningFolderArgs.UserData = m_userData;
        try
        {
          m_events.OnScanningFolder( m_sender, m_scanningFolderArgs );
        }
        catch( Exception e )
        {
          throw new TargetInvocationException( e );
        }

        m_userData = m_scanningFolderArgs.UserData;
      }        
    }

    public void OnNewItemToProcess( FileSystemItem currentItem, FileSystemItem targetItem )
    {
      ItemPair pair = new ItemPair( currentItem, targetItem );

      m_itemPairQueue.Enqueue( pair );

      //update progress stats

      if( currentItem is AbstractFile && currentItem.Exists )
      {
        long size = ( (AbstractFile)currentItem ).Size;
        
        if( size > 0 )
        {
          m_allFilesBytes.Total += size;
        }
      }

      m_allItems.Total++;
    }

    public void OnProcessingNewItem( FileSystemItem current, FileSystemItem target, bool raiseBytesProgression )
    {
      CurrentItem = current;
      TargetItem = target;

      // Raise the event that should be raised when the items are processed.
      if( m_events.WantsItemProgression )
      {
        //update EventsArgs
        m_itemProgressionArgs.CurrentItem = CurrentItem;
        m_itemProgressionArgs.TargetItem  = TargetItem;
        m_itemProgressionArgs.UserData    = m_userData;

        try
        {
          m_events.OnItemProgression( m_sender, m_itemProgressionArgs );
        }
        catch( Exception e )
        {
          throw new TargetInvocationException( e );
        }

        m_userData = m_itemProgressionArgs.UserData;

        // Incremented only when item progression is wanted, so Processed stays zero otherwise and
        // OnCompletion raises nothing.
        m_allItems.Processed++;

      }
      
      //Raise the event that should be raised when the the bytes are count
      if( m_events.WantsByteProgression )
      {
        //user can pass raiseBytesProgression = false on a specific must be streamed
        //operation to force only item progression to be raised:
        //When a subfile is added to a tempolary zip stream, the next bytes processed
        //event was raised as 0% because it was referring to the outer file item instead

        //e.g.: UpdatingDiskFile states: WantsBytesToRead = true and 
        // WantsBytesToWrite = false but content of the current item

        if( raiseBytesProgression )
        {
          //set current operation:
          m_byteProgressionArgs.CurrentItem = CurrentItem;
          m_byteProgressionArgs.TargetItem = TargetItem;

          //reset current file bytes if necessary
          m_currentFileBytes.Total = 0;
          m_currentFileBytes.Processed = 0;

          //update total for current file
          if( current is AbstractFile && current.Exists )
          {
            long size = ( (AbstractFile)current ).Size;

            if( size > 0 )
            {
              m_currentFileBytes.Total += size;
            }
          }

          m_byteProgressionArgs.UserData = m_userData;

          try
          {
            m_events.OnByteProgression( m_sender, m_byteProgressionArgs );
          }
          catch( Exception e )
          {
            throw new TargetInvocationException( e );
          }
  
          m_userData = m_byteProgressionArgs.UserData;
        }
      }
    }

    //Don't get empty-check into account in case of empty operation: caller should
    //check GetIsEmpty against a pair only once before the loop...
    public ItemPair GetNextItemPair( bool raiseBytesProgression )
    {
      // When the queue runs out the completion event is raised and null returned; a caller that
      // keeps calling raises it again.
      if( IsEmpty )
      {
        OnCompletion();

        //no item left to process
        return null;
      }

      ItemPair pair = (ItemPair)m_itemPairQueue.Dequeue();

      if( pair.current is AbstractFile )
      {
        OnProcessingNewItem( pair.current, pair.target, raiseBytesProgression );
      }
      else
      {
        // Folders never raise byte progression because they have no byte content.
        OnProcessingNewItem( pair.current, pair.target, false );
      }

      return pair;
    }

    public void OnBytesProcessed( long increment )
    {
      // No bytes will be raised when the operation is starting:
      // the only value acceptable for these properties is 0
      // and no operation should be performed.

      if( m_events.WantsByteProgression )
      {
        // Ensure notification does not occur too frequently (at most once every 64 KB).
        int previousDelayCounter = checked( (int)( m_currentFileBytes.Processed / 65536 ) );

        // Catch up with the number of processed bytes.
        m_currentFileBytes.Processed += increment;
        m_allFilesBytes.Processed += increment;

        // User might have changed this when handling the event.
        m_byteProgressionArgs.UserData = m_userData;

        // Notify client of progress.
        if(( m_currentFileBytes.Processed / 65536 > previousDelayCounter )
        || ( m_currentFileBytes.Percent == 100 ) ) //this ensures event is raised when processing 0 bytes
        {
          try
          {
            m_events.OnByteProgression( m_sender, m_byteProgressionArgs );
          }
          catch( Exception e )
          {
            throw new TargetInvocationException( e );
          }
        }

        m_userData = m_byteProgressionArgs.UserData;
      }
    }

    public void OnBytesCompleted()
    {
      // Usual behaviour when no user exception is trapped.
      long remaining = m_currentFileBytes.Total - m_currentFileBytes.Processed;

      if( remaining > 0 )
      {
        // Brings Processed up to Total so the last event reports 100%.
        this.OnBytesProcessed( remaining );
      }
    }

    public void OnUndoBytesProcessed()
    {
      if( m_events.WantsByteProgression )
      {
        //use to update AllFilesBytes if ItemExceptionAction.Ignore was 
        //pass after bytes were processed

        //remove processed bytes from all byte count
        m_allFilesBytes.Processed -= m_currentFileBytes.Processed;
      }
    }

    //if no exception handler has been declared in user code, then we have the responsibility to
    //throw the original exception that is given
    //returns true if Retry was clicked, false if Ignore was selected, error if Abort was selected.
    //support exceptions with public demand on members ONLY
    public bool OnException( Exception except )
    {
      // Exceptions that are not FileSystemException and not public are wrapped as internal before
      // the handler sees them.
      if( !( except is FileSystemException ) && !ExceptionFilter.IsPublicException( except ) )
      {
        except = new FileSystemInternalException( except );
      }
        
      if( m_events.WantsItemException )
      {
        //update EventsArgs
        m_itemExceptionArgs.CurrentItem = CurrentItem;
        m_itemExceptionArgs.TargetItem = TargetItem;
        //default parameters
        m_itemExceptionArgs.Action = ItemExceptionAction.Abort;
        m_itemExceptionArgs.Exception = except;
        m_itemExceptionArgs.UserData = m_userData;

        try
        {
          m_events.OnItemException( m_sender, m_itemExceptionArgs );
        }
        catch( Exception e )
        {
          throw new TargetInvocationException( e );
        }
        
        m_userData = m_itemExceptionArgs.UserData;

        if( m_itemExceptionArgs.Action == ItemExceptionAction.Abort )
        {
          // The handler may have swapped the exception; the swapped one is what gets thrown.
          throw m_itemExceptionArgs.Exception;
        }

        // True means retry the item, false means skip it.
        return ( m_itemExceptionArgs.Action == ItemExceptionAction.Retry );
      }

      //no event specified to handle the exception, so throw it again
      throw except;
    }

    //Don't raise completed if no item was processed
    public void OnCompletion()
    {
      // Update AllItem to ensure Processed = Total when terminating operation.
      if( m_events.WantsItemProgression && m_itemProgressionArgs.AllItems.Processed > 0 )
      {
        m_itemProgressionArgs.UserData = m_userData;

        try
        {
          // A last item event is raised with the current counts; then the current and target items
          // are cleared.
          m_events.OnItemProgression( m_sender, m_itemProgressionArgs );
        }
        catch( Exception e )
        {
          throw new TargetInvocationException( e );
        }
        m_itemProgressionArgs.CurrentItem = null;
        m_itemProgressionArgs.TargetItem = null;
        m_userData = m_itemProgressionArgs.UserData;
      }
    }
    #endregion
    #endregion
  }

  public class ItemPair
  {
    public FileSystemItem current = null;
    public FileSystemItem target = null;
    
    public ItemPair( FileSystemItem currentItem, FileSystemItem targetItem )
    {
      current = currentItem;
      target = targetItem;
    }
  }
}
