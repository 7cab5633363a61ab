/*
 * Defines the exceptions raised for zip archive errors. ZipException extends FileSystemException
 * with an optional zip file, and its Message appends that file's full name to the base text. The
 * decryption-password, invalid-structure and IO exceptions each carry a default message. Each of
 * their constructors routes through ZipException's five-argument constructor, which hands the
 * message, item and inner exception to FileSystemException. QuickZipException stands apart: it
 * derives from ApplicationException and carries no zip file.
 */
using System;

using Xceed.FileSystem;
using Xceed.Utils;

namespace FenraTor
{
  /// <summary>
  /// This exception is the base exception for all Zip exceptions.
  /// </summary>
  public class ZipException
    : FileSystemException
  {
    #region ZipFile Property

    // This property needs to be read/write because some old Exception classes
    // do not supply the Zip file in their constructor.
    public AbstractFile ZipFile
    {
      get
      {
        return m_zipFile;
      }

      set
      {
        m_zipFile = value;
      }
    }
    #endregion

    /// <summary>
    /// Null unless a constructor received a zip file or the ZipFile setter was used; Message checks
    /// it before adding the file line.
    /// </summary>
    private AbstractFile m_zipFile = null;

    #region Constructors

    public ZipException( string message ):
    this( message, null, null, null )
    {
    }

    public ZipException( string message, AbstractFile zipFile ):
    this( message, zipFile, null, null )
    {
    }

    public ZipException( string message, AbstractFile zipFile, System.Exception inner ):
    this( message, zipFile, null, inner )
    {
    }

    public ZipException( string message, AbstractFile zipFile, FileSystemItem item ):
    this( message, zipFile, item, null )
    {
    }

    /// <summary>
    /// Every other ZipException constructor, and through them every derived constructor, lands
    /// here; item and inner may be null, and only the zip file is kept in this class.
    /// </summary>
    public ZipException( string message, AbstractFile zipFile, FileSystemItem item, System.Exception inner ):
    base( message, item, inner )
    {
      m_zipFile = zipFile;
    }

    #endregion

    public override string Message
    {
      get
      {
        string message = base.Message;

        // With a zip file, Message becomes the base text, a line break, then "Zip file: " followed
        // by the archive's FullName on its own line.
        if( this.ZipFile != null )
        {
          // Reading FullName may throw; the empty catch swallows that so building the message
          // never fails, and the plain base text is returned instead.
          try
          {
            return message + Xceed.Utils.Environment.XceedEnvironment.NewLine + "Zip file: " + this.ZipFile.FullName;
          }
          catch
          {
          }
        }

        return message;
      }
    }
  }

  /// <summary>
  /// This exception indicates that the decryption password supplied
  /// was invalid.
  /// </summary>
  public class InvalidDecryptionPasswordException
    : ZipException
  {
    #region Constructors

    /// <summary>
    /// Used by the constructors that take no message, so a password failure still has text even
    /// when only the zip file is known.
    /// </summary>
    private const string m_defaultMessage =
    "The data could not be decrypted with the supplied decryption password.";

    public InvalidDecryptionPasswordException():
    base( m_defaultMessage )
    {
    }

    public InvalidDecryptionPasswordException( string message ):
    base( message )
    {
    }

    public InvalidDecryptionPasswordException( AbstractFile zipFile ):
    base( m_defaultMessage, zipFile )
    {
    }

    public InvalidDecryptionPasswordException( string message, AbstractFile zipFile ):
    base( message, zipFile )
    {
    }

    public InvalidDecryptionPasswordException( AbstractFile zipFile, Exception inner ):
    base( m_defaultMessage, zipFile, inner )
    {
    }

    public InvalidDecryptionPasswordException( string message, AbstractFile zipFile, Exception inner ):
    base( message, zipFile, inner )
    {
    }

    #endregion
  }

  /// <summary>
  /// This exception is thrown when the structure of the zip file is invalid.
  /// </summary>
  public class InvalidZipStructureException
    : ZipException
  {
    #region Constructors

    private const string m_defaultMessage =
    "The internal structure of the zip file is invalid. The file may be corrupted, or it "
    + "may not be a zip file.";

    public InvalidZipStructureException():
    base( m_defaultMessage )
    {
    }

    public InvalidZipStructureException( string message ):
    base( message )
    {
    }

    public InvalidZipStructureException( AbstractFile zipFile ):
    base( m_defaultMessage, zipFile )
    {
    }

    public InvalidZipStructureException( string message, AbstractFile zipFile ):
    base( message, zipFile )
    {
    }

    public InvalidZipStructureException( AbstractFile zipFile, Exception inner ):
    base( m_defaultMessage, zipFile, inner )
    {
    }

    public InvalidZipStructureException( string message, AbstractFile zipFile, Exception inner ):
    base( message, zipFile, inner )
    {
    }

    #endregion
  }

  /// <summary>
  /// Not a ZipException or FileSystemException, so catch blocks for those types will not catch it;
  /// it has neither a zip file nor an item.
  /// </summary>
  public class QuickZipException
    : System.ApplicationException
  {
    public QuickZipException( string message )
      : base( message )
    {
    }

    public QuickZipException( string message, System.Exception inner )
      : base( message, inner )
    {
    }
  }

  /// <summary>
  /// This exception indicates that an IO exception occured while reading
  /// from, or writing to the zip file.
  /// </summary>
  public class ZipIOException
    : ZipException
  {
    #region Constructors

    private const string m_defaultMessage = "An IO exception occurred while reading from or writing to the zip file.";

    public ZipIOException():
    base( m_defaultMessage )
    {
    }

    public ZipIOException( string message ):
    base( message )
    {
    }

    public ZipIOException( AbstractFile zipFile ):
    base( m_defaultMessage, zipFile )
    {
    }

    public ZipIOException( string message, AbstractFile zipFile ):
    base( message, zipFile )
    {
    }

    public ZipIOException( AbstractFile zipFile, Exception inner ):
    base( m_defaultMessage, zipFile, inner )
    {
    }

    public ZipIOException( string message, AbstractFile zipFile, Exception inner ):
    base( message, zipFile, inner )
    {
    }

    #endregion
  }
}
