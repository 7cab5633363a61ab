/*
 * Describes one department in an update run: where its file comes from and goes, its turn in the
 * run, its progress through download and extraction, and byte offsets for resuming. State moves
 * one step per NextState call, from Uninitialized through Queued, Updating and Extracting to
 * Complete, and IsQueued and IsAvailable read that state back for the containing list. CompareTo
 * sorts either by UpdateOrder or by the base comparison, depending on the selected sort field.
 * Synchronize copies a matching department's base data plus its URL and FilePath while keeping
 * local progress.
 */
using System;
using Core.Sys;

namespace Core.Data
  {
  //-------------------------------------------------------------------------
  //-------------------------------------------------------------------------
  // Class Structure  
  //-------------------------------------------------------------------------
  //-------------------------------------------------------------------------

  public class XCMILUpdateDepartmentDoc : XCMILDepartmentDoc, IComparable
  {
    /// <summary>
    /// The state is stored by name as a string attribute, and the order of members is the order
    /// NextState walks through.
    /// </summary>
    public enum DepartmentUpdateState
    {
      Uninitialized,
      Queued,
      Updating,
      Extracting,
      Complete
    }

    //---------------------------------------------------------------------------
    //  "XCMIL_UPDATE_DEPARTMENT"
    //---------------------------------------------------------------------------
    private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XCMIL_UPDATE_DEPARTMENT");

    //---------------------------------------------------------------------------
    //   Attribute Tags
    //---------------------------------------------------------------------------
    private static readonly XMLTag ATTR_DEPARTMENT_URL            = XMLTagStrings.GetTag("URL");
    private static readonly XMLTag ATTR_DEPARTMENT_UPDATE_ORDER   = XMLTagStrings.GetTag("UpdateOrder");
    private static readonly XMLTag ATTR_DEPARTMENT_FILE_PATH      = XMLTagStrings.GetTag("FilePath");
    private static readonly XMLTag ATTR_STATE                     = XMLTagStrings.GetTag("State");
    private static readonly XMLTag ATTR_DEPARTMENT_FILE_POSITION  = XMLTagStrings.GetTag("FilePos");
    private static readonly XMLTag ATTR_DEPARTMENT_UNZIP_POSITION = XMLTagStrings.GetTag("UnzipPos");
    private static readonly XMLTag ATTR_DEPARTMENT_UNZIP_LENGTH   = XMLTagStrings.GetTag("UnzipLength");

    //---------------------------------------------------------------------------
    // Constructors
    //---------------------------------------------------------------------------

    public XCMILUpdateDepartmentDoc() : base(TAG_ID)
    {
    // An empty URL and path with zero length mark an entry that has no download source yet.
    CommonConstructor();
    URL        = "";
    FileLength = 0;
    FilePath   = "";
    } //ctor
    public XCMILUpdateDepartmentDoc(XCMILUpdateDepartmentDoc peer) : base(peer)
    {
    } //copy ctor
    public XCMILUpdateDepartmentDoc(string id, string name, bool isXCDefault, bool doAction, bool isHierarchy,
                                    long fileLength, string url, string path)
      : base(TAG_ID, id, name,isXCDefault, doAction, isHierarchy, fileLength)
      {
      // fileLength is passed to the base constructor and written again below through FileLength.
      CommonConstructor();
      URL        = url;
      FileLength = fileLength;
      FilePath   = path;
      }

    private void CommonConstructor()
      {
      // -1 means the department is not part of the current run. Positive values give its turn, and
      // 0 marks the entry being worked on, as used by the containing list's PrepareDownload and
      // MoveToNextDepartment.
      UpdateOrder  = -1;
      State        = DepartmentUpdateState.Uninitialized;    // default
      FilePosition = 0;                                 // progress tracker, not relevant for hierarchy
      }

    //---------------------------------------------------------------------------
    // XactDocContainer override
    //---------------------------------------------------------------------------
    protected override XMLTag EleTag { get { return (TAG_ID); } }

    /// <summary>
    /// Returns -1 for null, which places this instance first. obj must be an
    /// XCMILUpdateDepartmentDoc, or the cast throws InvalidCastException. _sortField picks the key:
    /// UpdateOrder compares ascending, so -1 sorts before 0 and 0 before 2. Every other field
    /// defers to the base comparison.
    /// </summary>
    public int CompareTo(object obj)
      {
      var retVal = -1;
      if (obj != null)
        {
        var doc1 = (XCMILUpdateDepartmentDoc)obj;
        var sort = _sortField;

        switch (sort)
          {
            case SortableFields.UpdateOrder:
              retVal = UpdateOrder.CompareTo(doc1.UpdateOrder);
              break;
            default:
              retVal = base.CompareTo(obj);
              break;
          }
        }
      return (retVal);
      }

    //---------------------------------------------------------------------------
    // URL - Does not get synchronized, as it is transitory
    //---------------------------------------------------------------------------
    public string URL
      {
      get
        {
        return ReadString(ATTR_DEPARTMENT_URL);
        }
      set
        {
        Write(ATTR_DEPARTMENT_URL, value);
        }
      }

    //---------------------------------------------------------------------------
    // FilePath - Does not get synchronized, as it is transitory
    //---------------------------------------------------------------------------
    public string FilePath
      {
      get
        {
        return ReadString(ATTR_DEPARTMENT_FILE_PATH);
        }
      set
        {
        Write(ATTR_DEPARTMENT_FILE_PATH, value);
        }
      }

    //---------------------------------------------------------------------------
    // UpdateOrder - Does not get synchronized, as it is transitory
    //---------------------------------------------------------------------------
    public int UpdateOrder
      {
      get
        {
        return ReadInt(ATTR_DEPARTMENT_UPDATE_ORDER);
        }
      set
        {
        Write(ATTR_DEPARTMENT_UPDATE_ORDER, value);
        }
      }


    //---------------------------------------------------------------------------
    // State
    //---------------------------------------------------------------------------
    public DepartmentUpdateState State 
      {
      get
        {
        var state = ReadString(ATTR_STATE);
        DepartmentUpdateState retState;
        // Parsing ignores case, and a missing or unknown name reads as Uninitialized, so a
        // document without the attribute starts at the beginning of the cycle. Enum.TryParse also
        // accepts numeric strings.
        if (Enum.TryParse(state, true,out retState))
          return (retState);
        return DepartmentUpdateState.Uninitialized;
        }
      set
        {
        // The state is written as the member name, such as "Queued", which the getter parses back.
        Write(ATTR_STATE, value.ToString());
        }
      }

    //---------------------------------------------------------------------------
    // FilePosition - Does not get synchronized, as it is transitory
    //---------------------------------------------------------------------------
    public long FilePosition
      {
      get
        {
        return ReadLong(ATTR_DEPARTMENT_FILE_POSITION);
        }
      set
        {
        Write(ATTR_DEPARTMENT_FILE_POSITION, value);
        }
      }

    //---------------------------------------------------------------------------
    // UnzipPosition - Does not get synchronized, as it is transitory
    //---------------------------------------------------------------------------
    public long UnzipPosition
      {
      get
        {
        return ReadLong(ATTR_DEPARTMENT_UNZIP_POSITION);
        }
      set
        {
        Write(ATTR_DEPARTMENT_UNZIP_POSITION, value);
        }
      }

    //---------------------------------------------------------------------------
    // UnzipLength - Does not get synchronized, as it is transitory
    //---------------------------------------------------------------------------
    public long UnzipLength
      {
      get
        {
        return ReadLong(ATTR_DEPARTMENT_UNZIP_LENGTH);
        }
      set
        {
        Write(ATTR_DEPARTMENT_UNZIP_LENGTH, value);
        }
      }

    //---------------------------------------------------------------------------
    // Synchronize
    //---------------------------------------------------------------------------
    internal bool Synchronize(XCMILUpdateDepartmentDoc updatedDepartment)
      {
      // IDs are compared exactly, including case; a mismatch copies nothing and returns false.
      if (ID == updatedDepartment.ID)
        {
        // The base result is returned after URL and FilePath are copied. UpdateOrder, State and
        // the file and unzip positions keep their local values.
        var retVal = base.Synchronize(updatedDepartment);
        URL = updatedDepartment.URL;
            FilePath = updatedDepartment.FilePath;
        return (retVal);
        }

      return (false);
      }

    //---------------------------------------------------------------------------
    // NextState
    //---------------------------------------------------------------------------
    public DepartmentUpdateState NextState()
      {
      // Each call moves one step forward: Uninitialized to Queued, Queued to Updating, Updating to
      // Extracting, and Extracting to Complete. Complete stays Complete, so extra calls change
      // nothing, and a value outside the enum drops back to Uninitialized.
      switch (State)
        {
        default:
          State = DepartmentUpdateState.Uninitialized;
          break;
        case DepartmentUpdateState.Uninitialized:
          State = DepartmentUpdateState.Queued;
          break;
        case DepartmentUpdateState.Queued:
          State = DepartmentUpdateState.Updating;
          break;
        case DepartmentUpdateState.Updating:
          State = DepartmentUpdateState.Extracting;
          break;
        case DepartmentUpdateState.Extracting:
          State = DepartmentUpdateState.Complete;
          break;
        case DepartmentUpdateState.Complete:
          break;
        }

      return (State);
      }

    //---------------------------------------------------------------------------
    // ResetState
    //---------------------------------------------------------------------------
    internal void ResetState()
    {
    // Only the state is cleared; UpdateOrder and the file and unzip positions keep their values.
    State = DepartmentUpdateState.Uninitialized;
    }

    //---------------------------------------------------------------------------
    // IsAvailable
    //---------------------------------------------------------------------------
    public bool IsAvailable
    {
    // Only a finished department counts as available.
    get { return (State == DepartmentUpdateState.Complete); }
    }

    //---------------------------------------------------------------------------
    // IsQueued
    //---------------------------------------------------------------------------
    internal bool IsQueued
      {
      get
        {
        // Queued, Updating and Extracting count as queued, meaning the department is waiting or in
        // progress. Entries that have not started or are finished do not count.
        switch (State)
          {
          case DepartmentUpdateState.Uninitialized:
            return false;
          case DepartmentUpdateState.Complete:
            return false;
          default:
            return true;
          }
        }
      }
    }
  } //Core.Data
