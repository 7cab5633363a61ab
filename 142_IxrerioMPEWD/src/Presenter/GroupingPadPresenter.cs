/*
 * Presenter for a grouping-name entry pad with a name field, a coverage/company combo and three
 * buttons. Most bindable properties read and write straight through to GroupingPadModel; a few
 * keep local state and raise change notifications. The model's UI requests (message box, grouping
 * smart list, form show, autocomplete, EstUICommunicate exchange) reach the presenter through
 * Initialized and are passed on to whoever subscribes to the presenter's matching events. Button
 * clicks and Enter become AddGroupingRequested or GroupGroupingsRequested events carrying an
 * AddGroupingRequestedEventArgs built from the current name, coverage and default dimension. The
 * call order is: constructor, then Initialized, and ClearAllEvents to detach.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Core.Interface.ITables;
using Core.MP.XactNet;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.MP.EWD.Presenter
{
  /// <summary>
  /// Runs in one of two modes fixed at construction: group-command mode (OK and Cancel) or add mode
  /// (Append, Insert and Attach on the left, middle and right buttons).
  /// </summary>
  public class GroupingPadPresenter : Presenter<GroupingPadModel>
  {
    /// <summary>
    /// Delegate to show message box
    /// </summary>
    public delegate void ShowMessageDelegate(string message, bool returnYesNoResult, Core.MP.Model.MessageBoxModel.MessageBoxDialogClosed closed);

    /// <summary>
    /// Backing delegate for ShowMessage, kept as a field so ClearAllEvents can drop every
    /// subscriber at once by setting it to null.
    /// </summary>
    private ShowMessageDelegate _showMessage;
    public event ShowMessageDelegate ShowMessage
    {
      add { _showMessage += value; }
      remove { _showMessage -= value; }
    }
    public delegate bool EventShowGroupingSmartList(EstGroupSLPresenter presenter);



    /// <summary>
    /// Backing delegate for ShowGroupingSmartListEvent; with no subscriber, ShowGroupingSmartList
    /// reports false to the model.
    /// </summary>
    private EventShowGroupingSmartList _showGroupingSmartListEvent;

    public event EventShowGroupingSmartList ShowGroupingSmartListEvent
    {
      add { _showGroupingSmartListEvent += value; }
      remove { _showGroupingSmartListEvent -= value; }
    }
    /// <summary>
    /// Delegate to exchange EstUICommunicate
    /// </summary>
    public delegate void UIExchangeEstUICommDelegate(Busi.EstimateData.EstUICommunicateEventArgs e, EstData _estData);
    /// <summary>
    /// Backing delegate for UIExchangeEstUICommunicateEvent, cleared by ClearAllEvents like the
    /// other backing fields.
    /// </summary>
    private UIExchangeEstUICommDelegate _exchangeEstUICommunicate;
    public event UIExchangeEstUICommDelegate UIExchangeEstUICommunicateEvent
    {
      add { _exchangeEstUICommunicate += value; }
      remove { _exchangeEstUICommunicate -= value; }
    }

    #region FormShow Part
    /// <summary>
    /// Backing delegates for the form-show and autocomplete events, forwarded from the model by
    /// ShowForm and SetAutoComplete.
    /// </summary>
    private System.Action _showForm;
    public event System.Action ShowFormEvent
    {
      add
      {
        _showForm += value;
      }
      remove
      {
        _showForm -= value;
      }
    }
    private System.Action<bool> _setAutoComplete;
    public event System.Action<bool> SetAutoCompleteEvent
    {
      add
      {
        _setAutoComplete += value;
      }
      remove
      {
        _setAutoComplete -= value;
      }
    }

    #endregion

    /// <summary>
    /// Set by the view. Initialized copies this delegate into the model's ReFocus, so it must be
    /// assigned before Initialized runs; assigning it later does not reach the model.
    /// </summary>
    public System.Action Focus { get; set; }

    /// <summary>
    /// All three commands are created in the constructor; in group-command mode RightBtnClick is
    /// never assigned and stays null.
    /// </summary>
    public RelayCommand LeftBtnClick { get; private set; }
    public RelayCommand MiddleBtnClick { get; private set; }
    public RelayCommand RightBtnClick { get; private set; }

    /// <summary>
    /// The coverage list must be non-empty because the first entry is used as the default
    /// selection. groupingDoc may be null, which leaves the name empty.
    /// </summary>
    public GroupingPadPresenter(
      GroupingPadModel model,
      List<CoverageDataRow> coverages,
    GroupingDoc groupingDoc,
      bool groupCommandMode
    ) : base(model)
    {
      // Guards the CompanyList[0] read below.
      if (coverages == null || coverages.Count == 0)
        throw new ArgumentException("You can't pass a null or empty list of coverages to the GroupingPadPresenter constructor.");

      CompanyList = new ObservableCollection<CoverageDataRow>(coverages);
      // The combo is shown only when the feature is available and there is more than one coverage
      // to choose from.
      CompanyComboVisible = Xm8State.IsAvailable(AvailableEnum.ShowCoverageCompanyMenu) && coverages.Count > 1;
      _model.GroupingSmartListClosed += OnGroupingSmartListClosed;

      // Stored before the button setup below, which branches on it.
      _groupCommandMode = groupCommandMode;
      CompanyItem = CompanyList[0];
      if (groupingDoc != null)
      {
        // A CoverageID of -1 selects the second coverage when PriAndFinLossPayee is available.
        // That needs at least two coverages, or the indexer throws ArgumentOutOfRangeException.
        if (groupingDoc.CoverageID == -1)
        {
          CompanyItem = model._estData.Xm8State.IsAvailable(AvailableEnum.PriAndFinLossPayee)
                          ? CompanyList[1]
                          : CompanyList[0];
        }
        // The first coverage with a matching ID wins; if none matches, the first entry chosen
        // above stays selected.
        if (groupingDoc.CoverageID > -1)
        {
          foreach (var coverageDataRow in CompanyList.Where(
             coverageDataRow => coverageDataRow.CoverageID == groupingDoc.CoverageID))
          {
            CompanyItem = coverageDataRow;
            break;
          }
        }
        // Shows the raw code when code and description are equal or when this is the estimate's
        // root grouping; otherwise shows the translated description. Going through the NameText
        // setter also sets the button enablement.
        NameText = (groupingDoc.Code == groupingDoc.Desc || model._estData.RootGrpID == groupingDoc.ID
          ? groupingDoc.Code
          : Xm8State.Translator.GrpDescToDisplay(groupingDoc.Desc));
      }
      else
      {
        NameText = string.Empty;
      }

      ShowNameSmfSmartList = new RelayCommand(NameSmfSmartListButtonClick);
      // Group-command mode sets its own button texts and hides the right button. Add mode leaves
      // the texts to the model and shows the right button.
      if (_groupCommandMode)
      {
        LeftBtnClick = new RelayCommand(RequestGroupGroupings);
        LeftBtnText = RS.GRP_PAD_OK;
        LeftBtnEnabled = true;
        MiddleBtnClick = new RelayCommand(RequestCancel);
        MiddleBtnText = RS.PL_CONTROLS_CANCEL;
        MiddleBtnEnabled = true;
        IsRightButtonVisible = false;
      }
      else
      {
        LeftBtnClick = new RelayCommand(RequestAppend);
        MiddleBtnClick = new RelayCommand(RequestInsert);
        RightBtnClick = new RelayCommand(RequestAttach);
        IsRightButtonVisible = true;
        RightBtnEnabled = true;
      }
      NameEnabled = true;

      // These handlers drive IsLoading from the model's loading cycle.
      model.StartedLoading += OnModelStartedLoading;
      model.FinishedLoading += OnModelFinishedLoading;
    }

    /// <summary>
    /// Wires the model's requests to this presenter's forwarding methods and hands the view's Focus
    /// callback to the model. It then disables all three buttons, even if the constructor enabled
    /// them through NameText; they stay off until NameText is set again.
    /// </summary>
    public override void Initialized()
    {
      _model.ShowMessage += ShowMessageBox;
      _model.ShowGroupingSmartListEvent += ShowGroupingSmartList;
      _model.UIExchangeEstUICommunicateEvent += UIExchangeEstUICommunicate;
      _model.ShowFormEvent += ShowForm;
      _model.SetAutoCompleteEvent += SetAutoComplete;

      _model.ReFocus = Focus;
      EnableButtons(false);
    }

    #region Roadmap default dimension

    /* These properties are sort of a hack to bind to them, 
     * b/c the format of the bindable dropdown is different (we need to show a name, but for the value we need to pass the id).
     * Because the bindings for the dropdown would have needed to bind to a property of the entity that is named Id 
     * */
    public DimensionDefaultOption SelectedDefaultOption
    {
      get { return _model.SelectedDefaultOption; }
      set { _model.SelectedDefaultOption = value; }
    }
    public ObservableCollection<DimensionDefaultOption> DimensionOptions
    {
      get { return _model.DimensionOptions; }
    }
    #endregion

    #region Loading Part
    /// <summary>
    /// Loading flag for the view, switched on and off by the model's start and finish events.
    /// </summary>
    void OnModelStartedLoading(object sender, EventArgs e)
    {
      IsLoading = true;
    }

    void OnModelFinishedLoading(object sender, EventArgs e)
    {
      IsLoading = false;
    }
    private bool _isLoading;
    /// <summary>
    /// Raises a change notification only when the value actually flips.
    /// </summary>
    public bool IsLoading
    {
      get
      {
        return _isLoading;
      }
      set
      {
        if (value != _isLoading)
        {
          _isLoading = value;
          OnChange(() => this.IsLoading);
        }
      }
    }
    /// <summary>
    /// Read from the model on every get; no change notification is raised here.
    /// </summary>
    public bool ReadOnly
    {
      get
      {
        return _model.GetReadOnly();
      }
    }
    #endregion

    /// <summary>
    /// Plain holder; nothing in this class reads it.
    /// </summary>
    public GroupingPadState State { get; set; }

    public IXm8State Xm8State
    {
      get
      {
        return _model.Xm8State;
      }
    }

    public string CodeText
    {
      get { return _model.CodeText; }
      set { _model.CodeText = value; }
    }

    public string CoverageLabel
    {
      get { return _model.CoverageLabel; }
      set { _model.CoverageLabel = value; }
    }

    private string _nameText;

    /// <summary>
    /// The change notification fires only when the text differs, but button enablement is
    /// recalculated on every set. Example: a non-empty name with a root target gives left and
    /// middle off and right (Attach) on; a non-empty name otherwise enables all three; an empty
    /// name disables all three. A null value throws at the Length check.
    /// </summary>
    public string NameText
    {
      get
      {
        return _nameText;
      }
      set
      {
        if (value != _nameText)
        {
          _nameText = value;
          OnChange("NameText");
        }
        if (value.Length > 0)
        {
          if (IsTargetGroupingRoot)
          {
            LeftBtnEnabled = false;
            MiddleBtnEnabled = false;
            RightBtnEnabled = true;
          }
          else
          {
            EnableButtons(true);
          }
        }
        else
        {
          EnableButtons(false);
        }
      }
    }
    public ObservableCollection<string> NameList
    {
      get { return _model.NameList; }
      set { _model.NameList = value; }
    }

    /// <summary>
    /// Unlike most pass-through properties, this one raises its own change notification after
    /// writing to the model.
    /// </summary>
    public ObservableCollection<CoverageDataRow> CompanyList
    {
      get { return _model.CompanyList; }
      set
      {
        _model.CompanyList = value;
        OnChange(() => this.CompanyList);
      }
    }

    public bool ButtonsVisible
    {
      get { return _model.ButtonsVisible; }
      set { _model.ButtonsVisible = value; }
    }

    public int MaxTextBoxLength
    {
      get
      {
        return _model.MaxTextBoxLength;
      }
    }

    #region Visual Part
    private bool _companyComboVisible;

    public bool CompanyComboVisible
    {
      get
      {
        return _companyComboVisible;
      }
      set
      {
        if (value != _companyComboVisible)
        {
          _companyComboVisible = value;
          OnChange(() => this.CompanyComboVisible);
        }
      }
    }
    /// <summary>
    /// The left, middle and right button texts are stored in the model's NewBtnText, EditBtnText
    /// and DeleteBtnText respectively.
    /// </summary>
    public string LeftBtnText
    {
      get { return _model.NewBtnText; }
      set { _model.NewBtnText = value; }
    }
    public string MiddleBtnText
    {
      get { return _model.EditBtnText; }
      set { _model.EditBtnText = value; }
    }
    public string RightBtnText
    {
      get { return _model.DeleteBtnText; }
      set { _model.DeleteBtnText = value; }
    }
    public bool CompanyReadOnly
    {
      get { return _model.CompanyReadOnly; }
      set { _model.CompanyReadOnly = value; }
    }
    public bool CodeReadOnly
    {
      get { return _model.CodeReadOnly; }
      set { _model.CodeReadOnly = value; }
    }
    public bool NameEnabled
    {
      get { return _model.NameEnabled; }
      set { _model.NameEnabled = value; }
    }

    /// <summary>
    /// Starts visible; changes notify only on a real change.
    /// </summary>
    private bool _isNameFieldVisible = true;
    public bool IsNameFieldVisible
    {
      get
      {
        return _isNameFieldVisible;
      }
      set
      {
        if (value != _isNameFieldVisible)
        {
          _isNameFieldVisible = value;
          OnChange(() => this.IsNameFieldVisible);
        }
      }
    }

    private bool _leftBtnEnabled;
    public bool LeftBtnEnabled
    {
      get
      {
        return _leftBtnEnabled;
      }
      set
      {
        if (value != _leftBtnEnabled)
        {
          _leftBtnEnabled = value;
          OnChange(() => this.LeftBtnEnabled);
        }
      }
    }
    private bool _middleBtnEnabled;
    public bool MiddleBtnEnabled
    {
      get
      {
        return _middleBtnEnabled;
      }
      set
      {
        if (value != _middleBtnEnabled)
        {
          _middleBtnEnabled = value;
          OnChange(() => this.MiddleBtnEnabled);
        }
      }
    }

    private bool _rightBtnEnabled;
    public bool RightBtnEnabled
    {
      get
      {
        return _rightBtnEnabled;
      }
      set
      {
        if (value != _rightBtnEnabled)
        {
          _rightBtnEnabled = value;
          OnChange(() => this.RightBtnEnabled);
        }
      }
    }
    /// <summary>
    /// Typed as object for combo binding, but MakeAddGroupingEventArgs casts any non-null value to
    /// CoverageDataRow, so the cast fails on any other type.
    /// </summary>
    private object _companyItem;

    public object CompanyItem
    {
      get
      {
        return _companyItem;
      }
      set
      {
        // Reference comparison, because the field is typed object.
        if (value != _companyItem)
        {
          _companyItem = value;
          OnChange(() => this.CompanyItem);
        }
      }
    }

    public bool ShowDefaultDimensions
    {
      get { return _model.ShowDefaultDimensions; }
    }
    #endregion

    public ICommand ShowNameSmfSmartList { get; private set; }

    #region Miscellaneous Business
    public bool IsDefaultDimensionEnabled
    {
      get { return _model.IsDefaultDimensionEnabled; }
    }
    /// <summary>
    /// Show the Message Box
    /// </summary>
    public void ShowMessageBox(string message, bool returnYesNoResult, Core.MP.Model.MessageBoxModel.MessageBoxDialogClosed closed)
    {
      // Copies the delegate into a local first, so a subscriber removed between the null check and
      // the call cannot cause a null invocation; the other forwarders use the same pattern.
      var method = _showMessage;
      if (method != null)
        method(message, returnYesNoResult, closed);
    }

    private bool ShowGroupingSmartList([NotNull] EstGroupSLPresenter presenter)
    {
      // Returns false when nobody listens; otherwise the result of the invocation list (the last
      // subscriber's return value).
      var method = _showGroupingSmartListEvent;
      return method != null && method(presenter);
    }
    /// <summary>
    /// Exchange EstUICommunicate
    /// </summary>
    private void UIExchangeEstUICommunicate(EstUICommunicateEventArgs e, EstData _estData)
    {
      var method = _exchangeEstUICommunicate;
      if (method != null)
        method(e, _estData);
    }
    /// <summary>
    /// Show Form
    /// </summary>
    private void ShowForm()
    {
      var method = _showForm;
      if (method != null)
        method();
    }
    /// <summary>
    /// Set Autocomplete
    /// </summary>
    private void SetAutoComplete(bool autoComplete)
    {
      var method = _setAutoComplete;
      if (method != null)
        method(autoComplete);
    }

    /// <summary>
    /// Undoes Initialized's subscriptions and the constructor's GroupingSmartListClosed
    /// subscription, then drops every subscriber to the presenter's own forwarding events.
    /// </summary>
    public void ClearAllEvents()
    {
      _model.ShowMessage -= ShowMessageBox;
      _model.ShowGroupingSmartListEvent -= ShowGroupingSmartList;
      _model.UIExchangeEstUICommunicateEvent -= UIExchangeEstUICommunicate;
      _model.ShowFormEvent -= ShowForm;
      _model.SetAutoCompleteEvent -= SetAutoComplete;
      _model.GroupingSmartListClosed -= OnGroupingSmartListClosed;

      _showMessage = null;
      _showGroupingSmartListEvent = null;
      _exchangeEstUICommunicate = null;
      _showForm = null;
      _setAutoComplete = null;
    }

    private bool _isTargetGroupingRoot;

    /// <summary>
    /// Read by the NameText setter and DoEnterKey. Changing it does not recompute the buttons; that
    /// happens on the next NameText set.
    /// </summary>
    public bool IsTargetGroupingRoot
    {
      get
      {
        return _isTargetGroupingRoot;
      }
      set
      {
        if (_isTargetGroupingRoot != value)
        {
          _isTargetGroupingRoot = value;
          OnChange(() => this.IsTargetGroupingRoot);
        }
      }
    }

    private bool _isRightButtonVisible;
    public bool IsRightButtonVisible
    {
      get { return _isRightButtonVisible; }
      set
      {
        if (value != _isRightButtonVisible)
        {
          _isRightButtonVisible = value;
          OnChange(() => IsRightButtonVisible);
        }
      }
    }

    private bool _isTheTargetGroupingASketchGrouping;
    /// <summary>
    /// Has no change check and no notification. Setting it true hides the right button; setting it
    /// false does not show the button again.
    /// </summary>
    public bool IsTheTargetGroupingASketchGrouping
    {
      get { return _isTheTargetGroupingASketchGrouping; }
      set
      {
        _isTheTargetGroupingASketchGrouping = value;
        if (_isTheTargetGroupingASketchGrouping)
        {
          IsRightButtonVisible = false;
        }
      }
    }

    /// <summary>
    /// Public field; when set, it replaces the default Enter handling entirely.
    /// </summary>
    public Action CustomEnterAction;
    /// <summary>
    /// Precedence: the custom action, then group-command mode (group request), then a root target
    /// (Attach), otherwise Append.
    /// </summary>
    public void DoEnterKey()
    {
      if (CustomEnterAction != null)
      {
        CustomEnterAction.RunAction();
        return;
      }
   
      if (_groupCommandMode)
      {
        RequestGroupGroupings();
      }
      else if (IsTargetGroupingRoot)
      {
        RequestAttach();
      }
      else
      {
        this.RequestAppend();
      }
    }

    public event EventHandler<AddGroupingRequestedEventArgs> AddGroupingRequested;
    public event EventHandler<AddGroupingRequestedEventArgs> GroupGroupingsRequested;

    /// <summary>
    /// Without a selected company both IDs become -1, and without a default option the dimension
    /// name is "None". Example: coverage 12 with sub-coverage 3, name "Kitchen" and no option gives
    /// CoverageID 12, SubCoverageID 3 and DefaultDimensionName "None".
    /// </summary>
    private AddGroupingRequestedEventArgs MakeAddGroupingEventArgs(GroupingAddMethod addMethod)
    {
      int coverageId;
      int subCoverageId;
      if (CompanyItem == null)
      {
        coverageId = -1;
        subCoverageId = -1;
      }
      else
      {
        coverageId = ((CoverageDataRow)CompanyItem).CoverageID;
        subCoverageId = ((CoverageDataRow)CompanyItem).SubCoverageID;
      }

      return new AddGroupingRequestedEventArgs
      {
        GroupingName = NameText,
        CoverageID = coverageId,
        SubCoverageID = subCoverageId,
        GroupingAddMethod = addMethod,
        DefaultDimensionName = SelectedDefaultOption == null ? "None" : SelectedDefaultOption.Name
      };
    }
    /// <summary>
    /// Fires the add request and then clears the name, which through the setter disables all three
    /// buttons. Insert and Attach below follow the same steps.
    /// </summary>
    public void RequestAppend()
    {
      AddGroupingRequestedEventArgs eventArgs = MakeAddGroupingEventArgs(GroupingAddMethod.Append);
      var handler = AddGroupingRequested;
      if (handler != null) handler(this, eventArgs);
      NameText = string.Empty;
    }

    public void RequestInsert()
    {
      AddGroupingRequestedEventArgs eventArgs = MakeAddGroupingEventArgs(GroupingAddMethod.Insert);
      var handler = AddGroupingRequested;
      if (handler != null) handler(this, eventArgs);
      NameText = string.Empty;
    }

    public void RequestAttach()
    {
      AddGroupingRequestedEventArgs eventArgs = MakeAddGroupingEventArgs(GroupingAddMethod.Attach);
      var handler = AddGroupingRequested;
      if (handler != null) handler(this, eventArgs);
      NameText = string.Empty;
    }

    /// <summary>
    /// Sends the Insert method on the separate GroupGroupingsRequested event and, unlike the add
    /// requests, keeps the name text.
    /// </summary>
    public void RequestGroupGroupings()
    {
      AddGroupingRequestedEventArgs eventArgs = MakeAddGroupingEventArgs(GroupingAddMethod.Insert);
      var handler = GroupGroupingsRequested;
      if (handler != null) handler(this, eventArgs);
    }

    /// <summary>
    /// Public delegate field invoked by the Cancel button in group-command mode.
    /// </summary>
    public VoidDelegate CancelRequested;
    public void RequestCancel()
    {
      var method = CancelRequested;
      if (method != null)
        method();
    }

    public event Action MoveFocusToNameFieldRequested;
    /// <summary>
    /// Raises the focus request only when there is a subscriber.
    /// </summary>
    public void RequestMoveFocusToNameField()
    {
      var method = MoveFocusToNameFieldRequested;
      if (method != null)
        method();
    }

    /// <summary>
    /// Fixed by the constructor; selects the button layout and the Enter behaviour.
    /// </summary>
    private readonly bool _groupCommandMode;
    #endregion

    #region Grouping SmartFloat business part

    public void NameSmfSmartListButtonClick()
    {
      _model.NameSmfSmartListButtonClick();
    }
    /// <summary>
    /// Handle the TextChanged event of the 
    /// grouping name SmartFloat control.
    /// </summary>
    public void NameSmfTextChanged(object sender)
    {
      // Disables the middle button before the model processes the change.
      this.MiddleBtnEnabled = false;
      _model.NameSmfTextChanged(sender);
    }
    /// <summary>
    /// Handle when text has been typed into the 
    /// grouping name SmartFloat control.
    /// </summary>
    public void NameSmfFreeFormTextChanged([NotNull] string nameText)
    {
      _model.NameSmfFreeFormTextChanged(nameText);
    }
    /// <summary>
    /// Handle the the esc key has been typed
    /// </summary>
    public void ProcessGeneralKey(bool esc, bool alt)
    {
      _model.ProcessGeneralKey(esc, alt);
    }


    /// <summary>
    /// It handles TextChanged event for name, code and coverage/category combo boxes
    /// </summary>
    public void NameCodeCovTextChanged(bool isCov)
    {
      _model.NameCodeCovTextChanged(isCov);
    }

    /// <summary>
    /// Handle the selection changed event for the
    /// grouping name smartfloat's related grouping smartlist.
    /// </summary>
    /// <param name="itemName">The item that was selected or deselected</param>
    /// <param name="added">bool value to determine what side of the smart list did the item go</param>
    public void GroupingSmartListItemsChanged([NotNull] string itemName, bool added)
    {
      _model.GroupingSmartListItemsChanged(itemName, added);
    }

    /// <summary>
    /// Subscribed in the constructor. A null model throws; if the dialog was accepted, the first
    /// selection's description becomes the name, which also recomputes button enablement.
    /// </summary>
    public void OnGroupingSmartListClosed(EstGroupSLModel model)
    {
      if (model == null)
        throw new ArgumentException("You can't pass a null model to GroupingPadPresenter.OnGroupingSmartListClosed.");
      if (model.DialogAccepted)
      {
        this.NameText = model.Selections[0].Description;
      }
    }

    /// <summary>
    /// Sets all three buttons to the same state; each setter notifies only if its value changes.
    /// </summary>
    public void EnableButtons(bool enabledOrDisabled)
    {
      LeftBtnEnabled = enabledOrDisabled;
      MiddleBtnEnabled = enabledOrDisabled;
      RightBtnEnabled = enabledOrDisabled;
    }
    #endregion
  }
  /// <summary>
  /// Payload for AddGroupingRequested and GroupGroupingsRequested, filled by
  /// MakeAddGroupingEventArgs; -1 coverage IDs mean no company was selected.
  /// </summary>
  public class AddGroupingRequestedEventArgs : EventArgs
  {
    public int CoverageID { get; set; }
    public int SubCoverageID { get; set; }
    public string GroupingName { get; set; }
    public GroupingAddMethod GroupingAddMethod { get; set; }
    public string DefaultDimensionName { get; set; }
  }
}
