/*
 * Event arguments for NotifyStream: the base type carries a settable user data object, and the
 * derived type adds a view of the buffer slice involved in a read or write.
 */
using System;

namespace Xceed.Utils.Streams
{
  internal class NotifyStreamArgs : EventArgs
  {
    public NotifyStreamArgs( object userData )
    {
      m_userData = userData;
    }


    public object UserData
    {
      get
      {
        return m_userData;
      }
      set
      {
        m_userData = value;
      }
    }


    private object m_userData = null;
  }




  internal class DataNotifyStreamArgs : NotifyStreamArgs
  {
    public DataNotifyStreamArgs( object userData )
      : base( userData )
    {
    }

    // properties
    public byte[] Buffer
    {
      get
      {
        return m_buffer;
      }
    }

    public int Offset
    {
      get
      {
        return m_offset;
      }
    }

    public int Count
    {
      get
      {
        return m_count;
      }
    }


    // methods
    internal void SetBuffer( byte[] buffer, int offset, int count )
    {
      m_buffer = buffer;
      m_offset = offset;
      m_count = count;
    }

    /// <summary>
    /// Called after each read or write handler returns, so the buffer is exposed only while that
    /// handler runs.
    /// </summary>
    internal void ResetBuffer()
    {
      m_buffer = null;
      m_offset = 0;
      m_count = 0;
    }


    // fields
    private byte[] m_buffer = null;
    private int m_offset = 0;
    private int m_count = 0;
  }
}
