/*
 * Base for in-memory file and folder handlers that keeps the name, parent, attributes, timestamps
 * and the existence flag that subclasses set. AddRef and Release walk the parent chain, so every
 * reference on an item is also counted on each ancestor; e.g. one reference on a file inside a
 * folder under a root adds one to the file, the folder and the root.
 */
using System;
using System.IO;

namespace Xceed.FileSystem
{
  internal abstract class MemoryHandler
  {
    public MemoryHandler( MemoryFolderHandler parent, string name )
    {
      m_parent = parent;
      m_name = name;
    }

    public MemoryFolderHandler Parent
    {
      get
      {
        return m_parent;
      }
    }

    public string Name
    {
      get
      {
        return m_name;
      }
      set
      {
        m_name = value;
      }
    }

    public abstract string FullName
    {
      get;
    }

    public virtual FileAttributes Attributes
    {
      get
      {
        return m_attributes;
      }
      set
      {
        m_attributes = value;
      }
    }

    public DateTime CreationDateTime
    {
      get
      {
        return m_creation;
      }
      set
      {
        m_creation = value;
      }
    }

    public DateTime LastWriteDateTime
    {
      get
      {
        return m_lastWrite;
      }
      set
      {
        m_lastWrite = value;
      }
    }


    public DateTime LastAccessDateTime
    {
      get
      {
        return m_lastAccess;
      }
      set
      {
        m_lastAccess = value;
      }
    }

    public bool Exists
    {
      get
      {
        return m_exists;
      }
    }

    public abstract void Create();

    public abstract void Delete();

    internal void AddRef()
    {
      ++m_refCount;
      if( m_parent != null )
        m_parent.AddRef();
    }

    /// <summary>
    /// Returns true when this handler's own count reaches zero; the parents' results are ignored.
    /// </summary>
    internal virtual bool Release()
    {
      --m_refCount;
      if( m_parent != null )
        m_parent.Release();

      return m_refCount == 0;
    }

    internal virtual void Flush()
    {
    }



    private int m_refCount = 0;
    private MemoryFolderHandler m_parent = null;
    private string m_name = string.Empty;
    private FileAttributes m_attributes = FileAttributes.Normal;
    /// <summary>
    /// All three timestamps start at the time the handler was constructed.
    /// </summary>
    private DateTime m_creation = DateTime.Now;
    private DateTime m_lastWrite = DateTime.Now;
    private DateTime m_lastAccess = DateTime.Now;
    /// <summary>
    /// Subclasses set this flag; MemoryFileHandler does so in Create and Delete.
    /// </summary>
    protected bool m_exists = false;
  }
}
