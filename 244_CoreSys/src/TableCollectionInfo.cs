using System;
using Jalterel.Core.Pricelist;


namespace Core.Sys {
  [Serializable]
  public class TableCollectionInfo {

    #region Enumerations/Constants
    public enum LoadStatusEnum {
      Unknown,
      InProgress,
      Complete
    }
    #endregion

    #region Member Variables
    /// <summary>
    /// The name of the collection (ex: commonsetup, carrier001, etc).
    /// </summary>
    private string _name = string.Empty;

    /// <summary>
    /// The status of the collection.  Is the collection being modified, or loaded and unavailable.
    /// </summary>
    private LoadStatusEnum _status;
    /// <summary>
    /// The user name of the user that is in the collection.
    /// </summary>
    private string _who = string.Empty;

    /// <summary>
    /// The operating system's process ID of the process that has the collection open.
    /// </summary>
    private int _processID;

    /// <summary>
    /// The process name of the process (ex: Jalterel, Registry Server) that has the table open.
    /// </summary>
    private string _processName = string.Empty;

    /// <summary>
    /// The time the collection was checked out.
    /// </summary>
    private DateTime _when;

    /// <summary>
    /// The layout version of the table determines columns and other layout details.  
    /// When this version is changed objects will be rebuilt from the table's xml.
    /// </summary>
    private int _layoutVersion;

    /// <summary>
    /// Used by the server to keep track table versions being validated in the database.
    /// </summary>
    private int _approvedLayoutVersion;

    /// <summary>
    /// The data version is revved any time the table's data is changed.  
    /// When this version is changed the objects will be refreshed from the database.
    /// </summary>
    private int _dataVersion;

    /// <summary>
    /// Used by the server to keep track table versions being validated in the database.
    /// </summary>
    private int _approvedDataVersion;
    #endregion

    #region Construction and Destruction
    public TableCollectionInfo() {
    }

    public TableCollectionInfo(TableCollectionInfo info) {
      _status = info._status;
      _name = info._name;
      _who = info._who;
      _processID = info._processID;
      _processName = info._processName;
      _when = info._when;
      _layoutVersion = info._layoutVersion;
      _approvedLayoutVersion = info._approvedLayoutVersion;
      _dataVersion = info._dataVersion;
      _approvedDataVersion = info._approvedDataVersion;
    }
    #endregion

    #region Accessors
    public string Name {
      get { return _name; }
      set { _name = value; }
    }

    public string Who {
      get { return _who; }
      set { _who = value; }
    }

    public int ProcessID {
      get { return _processID; }
      set { _processID = value; }
    }

    public string ProcessName {
      get { return _processName; }
      set { _processName = value; }
    }

    public string LoadStatusText {
      get {
        string txt = "";
        switch (_status) {
          case LoadStatusEnum.InProgress: {
              txt = "InProgress";
              break;
            }

          case LoadStatusEnum.Complete: {
              txt = "Complete";
              break;
            }
        }
        return txt;
      }
      set {
        _status = LoadStatusEnum.Unknown;
        if (value != null) {
          if (value == "InProgress") {
            _status = LoadStatusEnum.InProgress;
          } else if (value == "Complete") {
            _status = LoadStatusEnum.Complete;
          }
        }
      }
    }

    /// <summary>
    /// The current status (complete or in progress).
    /// </summary>
    public LoadStatusEnum LoadStatus {
      get { return _status; }
      set {
        _status = value;
        _when = DateTime.Now;
      }
    }

    public string WhenText {
      get { return _when.ToString(Settings.DataCultureInfo); }
      set { _when = Convert.ToDateTime(value, Settings.DataCultureInfo); }
    }

    public int LayoutVersion {
      get { return _layoutVersion; }
      set { _layoutVersion = value; }
    }

    public int ApprovedLayoutVersion {
      get { return _approvedLayoutVersion; }
      set { _approvedLayoutVersion = value; }
    }

    public int DataVersion {
      get { return _dataVersion; }
      set { _dataVersion = value; }
    }

    public int ApprovedDataVersion {
      get { return _approvedDataVersion; }
      set { _approvedDataVersion = value; }
    }


    #endregion

    #region Unsorted Methods
    /// <summary>
    /// Reset the status to unknown and clear the user and process details.
    /// </summary>
    public void Reset() {
      _status = LoadStatusEnum.Unknown;
      _who = string.Empty;
      _processID = 0;
      _processName = string.Empty;
    }
    #endregion
  }
}
