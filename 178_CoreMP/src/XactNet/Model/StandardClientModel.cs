/*
 * Extends ClientModel with the state shown by a send/receive client window: status and progress
 * text, a percentage, the detail rows, buttons and display options. The constructor records the
 * style, creates an empty button list and hands the connection parameters, core state and results
 * to the base Init. Only after that does it create the empty detail collection. None of the
 * setters raises change notifications.
 */
namespace Core.MP.XactNet.Model
{
  using System.Collections.ObjectModel;

  using Busi.XactNet;

  using Core.Interface.ITables;
  using Core.Sys;

  using ViewModel;

  public class StandardClientModel : ClientModel
  {
    #region -- Data Members --
    /// <summary>
    /// curStatus and curProgress are null until a caller assigns them.
    /// </summary>
    private string curStatus;
    private string curProgress;
    private ObservableCollection<SendRecieveListItem> curDetails;
    private ButtonListModel buttons;
    #endregion -- Data Members --

    #region -- Properties --
    [ NotNull ]
    public string CurStatus
    {
      get { return this.curStatus; } 
      
      [ NotNull ]
      set { this.curStatus = value; }
    }

    [ NotNull ]
    public string CurProgress
    {
      get { return this.curProgress; }
      [ NotNull ]
      set { this.curProgress = value; }
    }

    [ NotNull ]
    public ObservableCollection<SendRecieveListItem> CurDetails
    {
      get { return this.curDetails; }
      [ NotNull ]
      set { this.curDetails = value; }
    }

    /// <summary>
    /// A plain int with no range check; it starts at 0.
    /// </summary>
    public int ProgressPercentage { get; set; }

    public bool CloseOnComplete { get; set; }

    [ NotNull ]
    public ButtonListModel Buttons
    {
      get { return this.buttons; }
      [ NotNull ]
      set { this.buttons = value; }
    }

    public ClientStyleEnum Style { get; set; }

    public bool SideWin { get; set; }
    #endregion -- Properties --

    #region -- Construction --
    public StandardClientModel(ClientStyleEnum style, [ NotNull ] ConnectionParams connectionParams, [ NotNull ] ICoreState coreState, [ NotNull ] ConnectionResults connectionResults)
    {
      this.Style = style;
      this.Buttons = new ButtonListModel();

      // CurDetails is still null while Init runs, because the collection is created afterwards.
      this.Init(connectionParams, coreState, connectionResults);

      // list items
      this.CurDetails = new ObservableCollection<SendRecieveListItem>();
    } 
    #endregion -- Construction --
  }
}
