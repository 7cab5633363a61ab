using System;

namespace Xceed.FileSystem
{

	/// <summary>
	/// This class automatically calls BeginUpdate on the passed object
	/// upon its creation. When the instance is disposed, EndUpdate
	/// will automatically be called.
	/// </summary>
	public class AutoBatchUpdate : MarshalByRefObject, IDisposable
	{
    private IBatchUpdateable m_batchUpdateable = null;
    private FileSystemEvents m_events = null;
    private Object m_userData = null;

    public AutoBatchUpdate( Object batchUpdateable )
    {
      // An object that does not implement IBatchUpdateable, or a null object, gives a scope that
      // does nothing.
      m_batchUpdateable = batchUpdateable as IBatchUpdateable;

      if( m_batchUpdateable != null )
      {
        m_batchUpdateable.BeginUpdate();
      }
    }

	/// <summary>
	/// Constructor that accepts an object implementing IBatchUpdateable.
	/// </summary>
	/// <param name="batchUpdateable">An object implementing IBatchUpdateable</param>
		public AutoBatchUpdate(object batchUpdateable, FileSystemEvents events, object userData )
		{
      if( events == null )
        throw new ArgumentNullException( "events" );

			m_batchUpdateable = batchUpdateable as IBatchUpdateable;
      m_events = events;
      m_userData = userData;

			if( m_batchUpdateable != null )
			{
        m_batchUpdateable.BeginUpdate( events, userData );
			}
		}

    /// <summary>
    /// EndUpdate is called through the same overload BeginUpdate used, chosen by whether events
    /// were supplied.
    /// </summary>
    void IDisposable.Dispose()
    {
      if( m_batchUpdateable != null )
      {
        if( m_events == null )
        {
          m_batchUpdateable.EndUpdate();
        }
        else
        {
          m_batchUpdateable.EndUpdate( m_events, m_userData );
        }
      }
    }
  }
}
