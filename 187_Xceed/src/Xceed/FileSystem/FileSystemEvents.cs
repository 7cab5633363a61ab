/*
 * Keeps one private delegate per event (folder scanning, item progression, byte progression and
 * item exception), each behind add and remove accessors, and raises them through the On methods
 * after checking that neither sender nor arguments are null. The Wants properties report whether a
 * handler is attached, so callers can skip filling event arguments when nobody listens. A counter
 * of open sub operations makes both progression flags report false while any sub operation runs;
 * the scanning and exception flags ignore it. CreateSession binds this instance to a sender and
 * user data for one operation.
 */
using System;
using System.Runtime.CompilerServices;

namespace Xceed.FileSystem
{
  public class FileSystemEvents
  {
    //the number of sub operations running: no byte or item progression will
    //be raised during sub operations
    protected int m_subOperationCount = 0;

    public event ScanningFolderEventHandler ScanningFolder
    {
      // Synchronized locks this instance for the length of the accessor, so two threads
      // subscribing at once can't lose a handler in the read-and-replace that += performs on the
      // delegate field.
      [MethodImpl( MethodImplOptions.Synchronized )]
      add
      {
        m_scanningFolder += value;
      }
      [MethodImpl( MethodImplOptions.Synchronized )]
      remove
      {
        m_scanningFolder -= value;
      }
    }
    private ScanningFolderEventHandler m_scanningFolder = null;

    public event ItemProgressionEventHandler ItemProgression
    {
      [MethodImpl( MethodImplOptions.Synchronized )]
      add
      {
        m_itemProgression += value;
      }
      [MethodImpl( MethodImplOptions.Synchronized )]
      remove
      {
        m_itemProgression -= value;
      }
    }
    private ItemProgressionEventHandler m_itemProgression = null;

    public event ByteProgressionEventHandler ByteProgression
    {
      [MethodImpl( MethodImplOptions.Synchronized )]
      add
      {
        m_byteProgression += value;
      }
      [MethodImpl( MethodImplOptions.Synchronized )]
      remove
      {
        m_byteProgression -= value;
      }
    }
    private ByteProgressionEventHandler m_byteProgression = null;

    public event ItemExceptionEventHandler ItemException
    {
      [MethodImpl( MethodImplOptions.Synchronized )]
      add
      {
        m_itemException += value;
      }
      [MethodImpl( MethodImplOptions.Synchronized )]
      remove
      {
        m_itemException -= value;
      }
    }
    private ItemExceptionEventHandler m_itemException = null;

    #region Protected Methods Mechanism Implementation

    public virtual FileSystemEventsSession CreateSession( object sender, object userData )
    {
      return new FileSystemEventsSession( this, sender, userData );
    }

    /// <summary>
    /// Calls nest and must be paired: after two BeginSubOperation calls, both progression flags
    /// stay false until two EndSubOperation calls bring the count back to zero.
    /// </summary>
    public virtual void BeginSubOperation()
    {
      m_subOperationCount++;
    }

    public virtual void EndSubOperation()
    {
      m_subOperationCount--;
    }

    protected internal virtual bool WantsScanningFolder
    {
      get
      {
        return ( m_scanningFolder != null );
      }
    }

    /// <summary>
    /// With a handler attached and one sub operation open this returns false; after the matching
    /// EndSubOperation it returns true.
    /// </summary>
    protected internal virtual bool WantsItemProgression
    {
      get
      {
        // No progression will be raised during sub operations.
        if( m_subOperationCount > 0 )
        {
          return false;
        }

        return ( m_itemProgression != null );
      }
    }

    protected internal virtual bool WantsByteProgression
    {
      get
      {
        // No progression will be raised during sub operations.
        if( m_subOperationCount > 0 )
        {
          return false;
        }

        return ( m_byteProgression != null );
      }
    }

    protected internal virtual bool WantsItemException
    {
      get
      {
        return ( m_itemException != null );
      }
    }

    // Raising events.

    protected internal virtual void OnByteProgression( object sender, ByteProgressionEventArgs e )
    {
      // Validation comes before the handler check, so a null sender or null arguments throw even
      // when no handler is attached.
      ValidateParams( sender, e );

      if( m_byteProgression != null )
      {
        m_byteProgression( sender, e );
      }
    }

    protected internal virtual void OnItemProgression( object sender, ItemProgressionEventArgs e )
    {
      ValidateParams( sender, e );

      if( m_itemProgression != null )
      {
        m_itemProgression( sender, e );
      }
    }

    protected internal virtual void OnScanningFolder( object sender, ScanningFolderEventArgs e )
    {
      ValidateParams( sender, e );

      if( m_scanningFolder != null )
      {
        m_scanningFolder( sender, e );
      }
    }

    protected internal virtual void OnItemException( object sender, ItemExceptionEventArgs e )
    {
      ValidateParams( sender, e );

      if( m_itemException != null )
      {
        m_itemException( sender, e );
      }
    }

    protected void ValidateParams( object sender, FileSystemEventArgs e )
    {
      if( sender == null )
      {
        throw new ArgumentNullException( "sender", "Unable to raise an event from a null sender." );
      }

      if( e == null )
      {
        throw new ArgumentNullException( "e", "Unable to raise an event with null argument object." );
      }
    }

    #endregion
  }
}
