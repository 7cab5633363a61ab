/*
 * Holds the state of a connection screen: the client, a download status line, an error log, and
 * the grid of XnPlItem rows. It also holds options for installing new profiles, including
 * inventory, a serialized selection and which users to request. The client is fixed at
 * construction through a private setter, and ErrorLog can be set only inside its assembly. Any
 * caller can change the other values.
 */
namespace Core.MP.XactNet.Model
{
  using System.Collections.ObjectModel;
  using Busi.XactNet;
  using Sys;

  public class XAConnectModel : IModel
  {
    #region -- Data Members --
    [NotNull]
    private string downloadStatus;

    [NotNull]
    private string errorLog;

    [NotNull]
    private ObservableCollection<XnPlItem> gridItems;

    [NotNull]
    private IVelmeroClient xactNetClient; 
    #endregion -- Data Members --

    #region -- Construction --
    /// <summary>
    /// RequestForUsers defaults to CurrentAndEmpty. The status, error log and grid fields stay null until a
    /// caller assigns them, even though they are marked NotNull.
    /// </summary>
    public XAConnectModel([NotNull] IVelmeroClient xactNetClient)
    {
      this.XactNetClient = xactNetClient;
      this.RequestForUsers = RequestForUsersEnum.CurrentAndEmpty;
    } 
    #endregion -- Construction --

    #region -- Properties --
    [NotNull]
    public string DownloadStatus
    {
      get
      {
        return this.downloadStatus;
      }

      [NotNull]
      set
      {
        this.downloadStatus = value;
      }
    }

    [NotNull]
    public string ErrorLog
    {
      get
      {
        return this.errorLog;
      }

      [NotNull]
      internal set
      {
        this.errorLog = value;
      }
    }

    [NotNull]
    public ObservableCollection<XnPlItem> GridItems
    {
      get
      {
        return this.gridItems;
      }

      [NotNull]
      set
      {
        this.gridItems = value;
      }
    }

    /// <summary>
    /// IsBusy, InstallNewProfiles and IncludeInventory start false and SerializedSelectionList
    /// starts null; none of these setters raises change notifications.
    /// </summary>
    public bool IsBusy { get; set; }

    public bool InstallNewProfiles { get; set; }

    public string SerializedSelectionList { get; set; }

    public bool IncludeInventory { get; set; }

    public RequestForUsersEnum RequestForUsers { get; set; }

    /// <summary>
    /// The private setter means the client cannot be swapped after construction; only the
    /// constructor assigns it.
    /// </summary>
    [NotNull]
    public IVelmeroClient XactNetClient
    {
      get
      {
        return this.xactNetClient;
      }

      [NotNull]
      private set
      {
        this.xactNetClient = value;
      }
    }
    #endregion -- Properties --
  }
}
