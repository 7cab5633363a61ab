/*
 * Carries the details of a request for another disk or zip segment: why it is needed, the segment
 * file, the one-based disk number, the split size and the action to take. Reason and DiskNumber
 * are fixed at construction, while ZipFile, SplitSize and Action can be changed by a handler
 * through validated setters.
 */
namespace FenraTor
{
  using System;
  using Xceed.Utils.Exceptions;
  using Xceed.FileSystem;
  using Utils = Xceed.Utils;

  public class DiskRequiredEventArgs : FileSystemEventArgs
  {
    private DiskRequiredReason m_reason            = DiskRequiredReason.Reading;
    private AbstractFile       m_zipFile           = null;
    private int                m_number            = 0;
    private long               m_splitSize         = 0;
    /// <summary>
    /// This default is always replaced by the constructor's defaultAction argument.
    /// </summary>
    private DiskRequiredAction m_action            = DiskRequiredAction.Fail;

    /// <summary>
    /// Each argument is checked before any field is set, so a failed check leaves no partly built
    /// object.
    /// </summary>
    internal DiskRequiredEventArgs
    ( DiskRequiredReason reason, AbstractFile zipFile, int diskNumber, long splitSize, 
      DiskRequiredAction defaultAction )
    {
      // Enum.IsDefined rejects values that are only numeric casts, such as a reason cast from 99,
      // not named members.
      if( !Enum.IsDefined( typeof( DiskRequiredReason ), reason ) )
        throw new ArgumentException( "Unknown reason.", "reason" );
      if( zipFile == null )
        throw new ArgumentNullException( "zipFile" );
      // Disk numbers are one-based, so 1 is the first disk and 0 is rejected.
      if( diskNumber < 1 )
        ExceptionThrower.ThrowArgumentOutOfRangeException( "diskNumber", diskNumber, "The disk number cannot be less than 1." );
      // Zero is accepted, and only negative sizes are rejected.
      if( splitSize < 0 )
        Utils.Exceptions.ExceptionThrower.ThrowArgumentOutOfRangeException( "splitSize", splitSize, "The split size cannot be less than zero." );
      if( !Enum.IsDefined( typeof( DiskRequiredAction ), defaultAction ) )
        throw new ArgumentException( "Unknown default action.", "defaultAction" );
      
      m_reason    = reason;
      m_zipFile   = zipFile;
      m_number    = diskNumber;
      m_splitSize = splitSize;
      m_action    = defaultAction;
    }

    public DiskRequiredReason Reason
    {
      get
      {
        return m_reason;
      }
    }
    
    public AbstractFile ZipFile
    {
      get
      {
        return m_zipFile;
      }

      // Together with the constructor's null check, this keeps ZipFile non-null for the object's
      // whole life.
      set
      {
        if( value == null )
          throw new ArgumentNullException( "value", "The next zip file segment cannot be null." );

        m_zipFile = value;
      }
    }

    public int DiskNumber
    {
      get
      {
        return m_number;
      }
    }

    public long SplitSize
    {
      get
      {
        return m_splitSize;
      }

      // The same rule as the constructor, so a handler cannot set a negative size.
      set
      {
        if( value < 0 )
          ExceptionThrower.ThrowArgumentOutOfRangeException( "value", value, "The split size cannot be less than zero." );

        m_splitSize = value;
      }
    }

    public DiskRequiredAction Action
    {
      get
      {
        return m_action;
      }

      set
      {
        if( !Enum.IsDefined( typeof( DiskRequiredAction ), value ) )
          throw new ArgumentException ( "Unknown action.", "value" );

        m_action = value;
      }
    }
  }
}
