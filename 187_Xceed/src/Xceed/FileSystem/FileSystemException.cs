/*
 * Defines the exception family for file system operations. FileSystemException can carry the
 * FileSystemItem involved and adds that item's runtime type and FullName to Message. Each subclass
 * adds only constructors that choose between a caller message and its own default text, with or
 * without an item and an inner exception.
 */
using System;

using Xceed.Utils.Environment;

namespace Xceed.FileSystem
{
  public class FileSystemException : ApplicationException
  {
    /// <summary>
    /// Optional; when null, Message returns the base text unchanged. Because Item has a setter,
    /// Message reflects whatever item is stored at the time it is read.
    /// </summary>
    private FileSystemItem m_item = null;

    public FileSystemException( string message )
      : base( message )
    {
    }

    public FileSystemException( string message, Exception inner )
      : base( message, inner )
    {
    }

    /// <summary>
    /// The item is not checked, so null is accepted and Message then falls back to the base text.
    /// </summary>
    public FileSystemException( string message, FileSystemItem item )
      : base( message )
    {
      m_item = item;
    }

    public FileSystemException( string message, FileSystemItem item, Exception inner )
      : base( message, inner )
    {
      m_item = item;
    }

    public FileSystemItem Item
    {
      get
      {
        return m_item;
      }
      set
      {
        m_item = value;
      }
    }

    /// <summary>
    /// Built on every read. With an item, the base text is followed by a "Type: " line holding the
    /// item's class name and a "FullName: " line, each preceded by the configured new-line string.
    /// </summary>
    public override string Message
    {
      get
      {
        string baseMessage = base.Message;

        if( m_item == null )
          return baseMessage;

        try
        {
          // Reading the item's type or FullName can itself fail. Any exception here is swallowed,
          // so reading Message does not throw and returns the plain base text instead.
          return baseMessage + XceedEnvironment.NewLine + "Type: " + m_item.GetType().ToString() + XceedEnvironment.NewLine + "FullName: " + m_item.FullName;
        }
        catch
        {
        }

        return baseMessage;
      }
    }
  }

  /// <summary>
  /// The only subclass with constructors that take no item; its default text is used whenever no
  /// message is given.
  /// </summary>
  public class FileSystemInternalException : FileSystemException
  {
    private const string m_defaultMessage = "An unexpected internal failure occurred in the FileSystem component, or one of its descendants.";

    public FileSystemInternalException()
      : base( m_defaultMessage )
    {
    }

    public FileSystemInternalException( FileSystemItem item )
      : base( m_defaultMessage, item )
    {
    }

    public FileSystemInternalException( string message )
      : base( message )
    {
    }

    public FileSystemInternalException( string message, FileSystemItem item )
      : base( message, item )
    {
    }

    public FileSystemInternalException( Exception inner )
      : base( m_defaultMessage, inner )
    {
    }

    public FileSystemInternalException( FileSystemItem item, Exception inner )
      : base( m_defaultMessage, item, inner )
    {
    }

    public FileSystemInternalException( string message, Exception inner )
      : base( message, inner )
    {
    }

    public FileSystemInternalException( string message, FileSystemItem item, Exception inner )
      : base( message, item, inner )
    {
    }
  }

  /// <summary>
  /// Both constructors require an item and an inner exception; only the message is optional.
  /// </summary>
  public class FileSystemIOException : FileSystemException
  {
    private const string m_defaultMessage = "An IO exception occurred while reading from or writing to a file item.";

    public FileSystemIOException( FileSystemItem item, Exception inner )
      : base( m_defaultMessage, item, inner )
    {
    }

    public FileSystemIOException( string message, FileSystemItem item, Exception inner )
      : base( message, item, inner )
    {
    }
  }

  /// <summary>
  /// Every constructor takes an item, and the default text is used when no message is passed; the
  /// four classes below follow the same pattern with their own defaults.
  /// </summary>
  public class FileSystemNotSupportedException : FileSystemException
  {
    private const string m_defaultMessage = "The requested operation is not supported by the item.";

    public FileSystemNotSupportedException( FileSystemItem item )
      : base( m_defaultMessage, item )
    {
    }

    public FileSystemNotSupportedException( string message, FileSystemItem item )
      : base( message, item )
    {
    }

    public FileSystemNotSupportedException( FileSystemItem item, Exception inner )
      : base( m_defaultMessage, item, inner )
    {
    }

    public FileSystemNotSupportedException( string message, FileSystemItem item, Exception inner )
      : base( message, item, inner )
    {
    }
  }

  /// <summary>
  /// Same four constructor shapes as FileSystemNotSupportedException, differing only in its default
  /// text.
  /// </summary>
  public class ItemAlreadyExistsException : FileSystemException
  {
    private const string m_defaultMessage = "Cannot perform the requested operation on an item that exists.";

    public ItemAlreadyExistsException( FileSystemItem item )
      : base( m_defaultMessage, item )
    {
    }

    public ItemAlreadyExistsException( string message, FileSystemItem item )
      : base( message, item )
    {
    }

    public ItemAlreadyExistsException( FileSystemItem item, Exception inner )
      : base( m_defaultMessage, item, inner )
    {
    }

    public ItemAlreadyExistsException( string message, FileSystemItem item, Exception inner )
      : base( message, item, inner )
    {
    }
  }

  /// <summary>
  /// Same constructor shapes as the classes above, with its own default text.
  /// </summary>
  public class ItemDoesNotExistException : FileSystemException
  {
    private const string m_defaultMessage = "Cannot perform the requested operation on an item that does not exist.";

    public ItemDoesNotExistException( FileSystemItem item )
      : base( m_defaultMessage, item )
    {
    }

    public ItemDoesNotExistException( string message, FileSystemItem item )
      : base( message, item )
    {
    }

    public ItemDoesNotExistException( FileSystemItem item, Exception inner )
      : base( m_defaultMessage, item, inner )
    {
    }

    public ItemDoesNotExistException( string message, FileSystemItem item, Exception inner )
      : base( message, item, inner )
    {
    }
  }

  /// <summary>
  /// Same constructor shapes as the classes above, with its own default text.
  /// </summary>
  public class ItemIsReadOnlyException : FileSystemException
  {
    private const string m_defaultMessage = "Cannot perform the requested operation on an item that has the read-only attribute.";

    public ItemIsReadOnlyException( FileSystemItem item )
      : base( m_defaultMessage, item )
    {
    }

    public ItemIsReadOnlyException( string message, FileSystemItem item )
      : base( message, item )
    {
    }

    public ItemIsReadOnlyException( FileSystemItem item, Exception inner )
      : base( m_defaultMessage, item, inner )
    {
    }

    public ItemIsReadOnlyException( string message, FileSystemItem item, Exception inner )
      : base( message, item, inner )
    {
    }
  }

  /// <summary>
  /// Same constructor shapes as the classes above, with its own default text.
  /// </summary>
  public class ItemIsRootFolderException : FileSystemException
  {
    private const string m_defaultMessage = "Cannot perform the requested operation on an item that is a root folder.";

    public ItemIsRootFolderException( FileSystemItem item )
      : base( m_defaultMessage, item )
    {

    }

    public ItemIsRootFolderException( string message, FileSystemItem item )
      : base( message, item )
    {
    }

    public ItemIsRootFolderException( FileSystemItem item, Exception inner )
      : base( m_defaultMessage, item, inner )
    {
    }

    public ItemIsRootFolderException( string message, FileSystemItem item, Exception inner )
      : base( message, item, inner )
    {
    }
  }
}
