/*
 * Runs a step-through dialog that walks the user over the inspection violations of an estimate,
 * with one editor page for each violation. The navigation tree has three headers, filled from
 * AllViolations: profile (custom) rules, Jalterel rules and required-field rules. Selecting an
 * item, through Back, Next or the SelectedNavItem setter, does the following: it saves the page
 * being left, reuses or builds a ModifyItemCtrlPresenter that wraps the editor chosen by the
 * violation's ViolationEditor, and raises ChangePageEvent. Editors call back through
 * CheckRequiredInputAsync and update events, which rerun the inspection and recolour the nav items
 * red, orange or green. Finish saves every cached page and closes the dialog, and Cleanup detaches
 * the handlers that the presenter attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.Sys;
using Telerik.Windows.Controls;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.DataTransfer.Presenter;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.AdminInfo;
using Ixrerio.MP.EWD.Model.ParameterInfo;
using Ixrerio.MP.EWD.Model.XactContents.CatSelReview;
using Ixrerio.MP.EWD.Presenter.AdminInfo;
using Ixrerio.MP.EWD.Presenter.ParameterInfo;
using Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.BestPractices;
using Ixrerio.MP.Proj.Model.VendorInvoice;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.BestPractices;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.Contact.Model;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Contact;
using Ixrerio.MP.CovLoss.Model;
using ClaimManagerModel = Ixrerio.MP.ClaimManager.Model;
using System.ComponentModel;

namespace Ixrerio.MP.EWD.Presenter
{
  /// <summary>
  /// Presenter for the violation editors
  /// </summary>
  public class InspectionWriterPresenter : PresenterDialog<InspectionWriterModel>
  {
    /// <summary>
    /// A page ID has the form "GrpId-RuleName", for example group 12 with rule Inspect_X gives
    /// "12-Inspect_X". Splitting on the delimiter puts the group at index 0 and the rule name at
    /// index 1.
    /// </summary>
    public const int PAGE_ID_RULE_GROUP = 0;
    public const int PAGE_ID_RULE_NAME = 1;
    public const char PAGE_ID_DELIMITER = '-';

    /// <summary>
    /// Raised only after CurrentPage has been switched, with the selected nav item and the
    /// presenter that now shows it.
    /// </summary>
    public event ChangePageHandler ChangePageEvent;
    public delegate void ChangePageHandler(InspectionNavItem pageID, IInspectionPresenter pagePresenter);

    /// <summary>
    /// Raised from FinishClick after SaveAll has run and before the window is closed.
    /// </summary>
    public event VoidDelegate SaveWindow;

    public event ModifyItemCtrlModel.ShowSublimitEditorHandler ShowSublimitEditor;

    /// <summary>
    /// Collects unhook actions for events on editors built in DoPreloadingOfViolationPage; Cleanup
    /// invokes them once and then clears the list.
    /// </summary>
    private delegate void ClosePresenter();
    private event ClosePresenter PresenterClosed;

    /// <summary>
    /// True while a page load is in flight; LoadSelectedPage returns at once while it is set, so a
    /// second selection cannot start an overlapping load.
    /// </summary>
    internal bool ChangingPage;
    /// <summary>
    /// Set by FinishClick so that its save-and-close sequence runs at most once.
    /// </summary>
    private bool _windowClosed;
    /// <summary>
    /// The dispatcher of the thread that constructed this presenter; RefreshViolations and
    /// LoadNavigator marshal work onto it with a blocking Invoke.
    /// </summary>
    private readonly System.Windows.Threading.Dispatcher _dispatcher;
    /// <summary>
    /// Set by AddNavItem when a nav item's name contains Inspect_ValidTaxJurisdiction, and reset to
    /// null whenever the whole navigator is rebuilt.
    /// </summary>
    private InspViolationNavItem _taxJurisdictionNavItem;
    /// <summary>
    /// Backing field for CurrentPage; the CurrentPage setter moves event subscriptions from one
    /// page to the next.
    /// </summary>
    private IInspectionPresenter _currentPage;

    /// <summary>
    /// Enumeration for all rule types
    /// </summary>
    internal enum RuleType
    {
      /// <summary>
      /// LoadViolationHeader compares each violation's classification against this value to decide
      /// which header section it belongs in.
      /// </summary>
      JalterelRule = 0,
      CustomRule = 1,
      RequiredFieldRule = 2
    }

    /// <summary>
    /// Used to keep ViewModel dirty bit set if any violation pages say
    /// that they changed data and we need to save.
    /// </summary>
    public bool DataWasChanged
    {
      get
      {
        // Set by SaveAll from the accumulated SendClosingMessage value, so it reports whether any
        // saved page changed data.
        return _model.DataWasChanged;
      }
    }

    /// <summary>
    /// Becomes true only through ECSDownloadClicked, so after the dialog closes callers can tell
    /// whether it was finished from the ECS download page.
    /// </summary>
    public bool ShouldRunAdminDel { get; private set; }

    /// <summary>
    /// Expose all violations for this type of inspection process
    /// </summary>
    internal List<global::Ixrerio.Busi.Violation> AllViolations
    {
      // The master list behind the navigator; UpdateInitialViolations appends to it and nothing in
      // this class removes entries.
      get { return _model.AllViolations; }
      set { _model.AllViolations = value; }
    }

    /// <summary>
    /// Expose estimate handle
    /// </summary>
    [NotNull]
    public global::Ixrerio.Busi.EDPL.EDPL EdPl
    {
      get { return _model.EdPl; }
    }

    /// <summary>
    /// Gets or sets the violations that are currently invalid
    /// </summary>
    public List<global::Ixrerio.Busi.Violation> InvalidViolations
    {
      // Holds the latest inspection result; RefreshCurrentViolation clears and refills this list
      // rather than assigning a new one.
      get { return _model.InvalidViolations; }
      set { _model.InvalidViolations = value; }
    }

    public bool SendClosingMessage
    {
      // Combined with OR in SavePage and SaveAll, so once one page reports a change it stays true
      // until the constructor or FinishClick sets it false.
      get { return _model.SendClosingMessage; }
      set { _model.SendClosingMessage = value; }
    }

    public bool PrevNextBtnEnabled
    {
      get { return _model.PrevNextBtnEnabled; }
      set
      {
        _model.PrevNextBtnEnabled = value;
        // Raises change notification so bound Previous/Next buttons pick up the new enabled state.
        OnChange("PrevNextBtnEnabled");
      }
    }

    public InspSettingsEnum LaunchMode
    {
      get { return _model.LaunchMode; }
    }

    public string Title
    {
      get { return global::Ixrerio.Data.Res.RS.INSPECTION_WRITER_TITLE; }
    }

    public string LoadingLabelContent
    {
      get
      {
        // When AllViolations is empty the dialog shows the completed-ok text instead of the
        // selection prompt.
        string label = (AllViolations.Count == 0) ?
          global::Ixrerio.Data.Res.RS.INSPECTION_COMPLETED_OK :
          global::Ixrerio.Data.Res.RS.INSPECTION_SELECTION;
        return label;
      }
    }

    public string DescLbl1
    {
      get { return global::Ixrerio.Data.Res.RS.INSPECTION_VIOLATIONS_FOUND; }
    }

    public string DescLbl2
    {
      get { return global::Ixrerio.Data.Res.RS.INSPECTION_MAKE_CORRECTION; }
    }

    public string DescLbl3
    {
      get { return global::Ixrerio.Data.Res.RS.INSPECTION_VIOLATIONS_HOWTO; }
    }

    public string DescLbls2And3
    {
      get { return DescLbl2 + " " + DescLbl3; }
    }

    public InspectionNavList InspNavList
    {
      get { return _model.InspNavList; }
    }

    public IInspectionPresenter CurrentPage
    {
      // The getter returns the backing field without side effects.
      get { return _currentPage; }
      set
      {
        // Detach from the outgoing page first so that a page which is no longer shown cannot
        // change the status of the selected nav item.
        if (_currentPage != null)
        {
          _currentPage.PropertyChanged -= OnIgnoreCheckedChanged;
          var modifyItemCtrlPresenter = _currentPage as ModifyItemCtrlPresenter;
          if (modifyItemCtrlPresenter != null)
          {
            // Only a ModifyItemCtrlPresenter whose main control implements IInspectionViolation
            // exposes UpdateViolationStatus, so other pages get just the IgnoreChecked hook.
            var iInspectionViolation = modifyItemCtrlPresenter.MainCtrlPresenter as IInspectionViolation;
            if (iInspectionViolation != null)
            {
              iInspectionViolation.UpdateViolationStatus -= RefreshCurrentViolation;
            }
          }
        }

        // Assigning the page that is already current detaches and then reattaches its handlers, so
        // they are never attached twice.
        _currentPage = value;
        if (_currentPage != null)
        {
          _currentPage.PropertyChanged += OnIgnoreCheckedChanged;
          var modifyItemCtrlPresenter = _currentPage as ModifyItemCtrlPresenter;
          if (modifyItemCtrlPresenter != null)
          {
            var iInspectionViolation = modifyItemCtrlPresenter.MainCtrlPresenter as IInspectionViolation;
            if (iInspectionViolation != null)
            {
              iInspectionViolation.UpdateViolationStatus += RefreshCurrentViolation;
            }
          }
        }
      }
    }

    /// <summary>
    /// Keyed by InspectionPageEnum rather than by page ID, so two violations that map to the same
    /// editor share one slot; for example, every DefaultViolation page uses the same key and the
    /// latest build replaces the earlier one.
    /// </summary>
    internal Dictionary<InspectionPageEnum, IInspectionPresenter> InspectionPagePresenters { get; set; }

    private ProjMasterInspectDataNew InsDataNew
    {
      get { return _model.InsDataNew; }
    }

    public ButtonListModel NavButtonList
    {
      get { return _model.NavButtonList; }
    }

    public ButtonListModel FinishButtonList
    {
      get { return _model.FinishButtonList; }
    }

    public List<EditLineItem> EditLineItemList { get; set; }

    /// <summary>
    /// Each enum is recorded once, in the order first visited; PreLoadViolationPageAsync adds it
    /// even when no violation matches the page ID.
    /// </summary>
    public List<InspectionPageEnum> VisitedPages = new List<InspectionPageEnum>();

    /// <summary>
    /// Construct the presenter with the model
    /// </summary>
    public InspectionWriterPresenter(InspectionWriterModel model)
      : base(model)
    {
      // Captured before any other setup, so later marshalling targets the thread that created the
      // presenter.
      _dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
      InspectionPagePresenters = new Dictionary<InspectionPageEnum, IInspectionPresenter>();
      SendClosingMessage = false;
      // The buttons are built before the listener is attached and before the initial merge, which
      // may rebuild the navigator.
      SetupButtonLists();
      if (InsDataNew != null)
      {
        // Lets changes in the inspection data trigger RefreshCurrentViolation; Cleanup removes the
        // same handler.
        ProjMasterInspectDataNew.SetupViolationChangedListener(InsDataNew, RefreshCurrentViolation);
      }
      // Merges violations that are currently invalid into AllViolations and rebuilds the three
      // navigator sections when any were added.
      UpdateInitialViolations();
    }

    /// <summary>
    /// Fires when loaded
    /// </summary>
    public override void Initialized()
    {
      // On first load nothing is selected, so NextBtnClick picks the first page after header 0 of
      // the navigator.
      NextBtnClick();
    }

    private void SetupButtonLists()
    {
      // The Previous and Next buttons go into one horizontal list and the Finish button into
      // another; each list is filled only when the model supplied it.
      if (NavButtonList != null)
      {
        //back
        _model.BackButton = new global::Core.Sys.ButtonControllers.ButtonController(true, 
            global::Core.Data.Res.RS.PREVIOUS, BackBtnClick);
        _model.NextButton = new global::Core.Sys.ButtonControllers.ButtonController(true, 
            global::Core.Data.Res.RS.NEXT, NextBtnClick);

        NavButtonList.CreateButton(_model.BackButton);
        NavButtonList.CreateButton(_model.NextButton);
        NavButtonList.ListOrientation = System.Windows.Controls.Orientation.Horizontal;
      }
      if (FinishButtonList != null)
      {
        _model.FinishButton = new global::Core.Sys.ButtonControllers.ButtonController(true,
            global::Core.Data.Res.RS.FINISH, FinishClick);
        FinishButtonList.CreateButton(_model.FinishButton);
        FinishButtonList.ListOrientation = System.Windows.Controls.Orientation.Horizontal;
      }
    }

    /// <summary>
    /// Cleanup page presenters
    /// </summary>
    public void Cleanup()
    {
      // Removes the listener that the constructor attached to the inspection data.
      if (InsDataNew != null)
      {
        ProjMasterInspectDataNew.CleanupViolationChangedListener(InsDataNew, RefreshCurrentViolation);
      }
    
      // The delegate is copied before invoking, then cleared, so the unhook actions collected
      // during page building run only once.
      var removeMessage = this.PresenterClosed;
      if (removeMessage != null)
      {
        removeMessage();
        // Set to null after the handlers above have run
        PresenterClosed = null;
      }

      // Flood forms admin pages were hooked to TheEstimateHasChanged when built; each cached page
      // is unwrapped to reach its main control.
      if (InspectionPagePresenters != null && InspectionPagePresenters.Count > 0)
      {
        foreach (var presenter1 in InspectionPagePresenters.Values)
        {
          var presenter = presenter1 as ModifyItemCtrlPresenter;
          if (presenter == null || presenter.MainCtrlPresenter == null)
          {
            continue;
          }
          var floodAdmin = presenter.MainCtrlPresenter as FloodFormsAdminPresenter;
          if (floodAdmin != null)
          {
            floodAdmin.FloodFormsAdminChanged -= TheEstimateHasChanged;
          }
        }
      }
      {
        // Detaches the shown page the same way the CurrentPage setter does; _currentPage itself is
        // left assigned.
        if (_currentPage != null)
        {
          _currentPage.PropertyChanged -= OnIgnoreCheckedChanged;
          var modifyItemCtrlPresenter = _currentPage as ModifyItemCtrlPresenter;
          if (modifyItemCtrlPresenter != null)
          {
            var iInspectionViolation = modifyItemCtrlPresenter.MainCtrlPresenter as IInspectionViolation;
            if (iInspectionViolation != null)
            {
              iInspectionViolation.UpdateViolationStatus -= RefreshCurrentViolation;
            }
          }
        }
      }
    }

    public DialogsDoc GetDialogsDoc()
    {
      // Reads the dialogs document from the estimate's Xm8State.
      return EdPl.ED.Xm8State.DialogsDoc;
    }

    public bool IsAvailable(AvailableEnum fieldEstimate)
    {
      // Delegates the availability check for the given field to the estimate's Xm8State.
      return EdPl.ED.Xm8State.IsAvailable(fieldEstimate);
    }

    public void GetInspectionStatusLevel(bool recheckViolations, Action<ProjMasterInspectDataNew.InspStatus> oncomplete)
    {
      // The model runs the check and calls oncomplete with the resulting status; recheckViolations
      // is passed through unchanged.
      _model.GetInspectionStatusLevelAsync(recheckViolations, oncomplete);
    }

    public TreeNodeController SelectedNavItem
    {
      get { return _model.SelectedNavItem; }
      set
      {
        // Binding assignments go through the async selection path with an empty completion; the
        // value must be an InspectionNodeController or the cast throws.
        SetSelectedNavItemAsync((InspectionNodeController)value,
          () => { });
      }
    }

    private void SetSelectedNavItemAsync(InspectionNodeController val, Action oncomplete)
    {
      // A header cannot be the selection, so it is replaced by the next page item under it; any
      // other value must be a nav item, or it becomes null.
      InspectionNavItem item = null;
      //we can only set SelectedNavItem to the actual item in the inspection nav item so go grab the next page item if available
      if ((val is InspectionNavHeader))
      {
        item = InspNavList.GetNextPage((InspectionNavHeader)val);
      }
      else
      {
        item = val as InspectionNavItem;
      }
      // Loads only when the target differs from the current selection; NavItemsAreEqualAndNotNull
      // returns false when either side is null, so a null target clears the selection.
      if (!NavItemsAreEqualAndNotNull(_model.SelectedNavItem, item))
      {
        _model.SelectedNavItem = (InspectionNavItem)item;
        LoadSelectedPage(oncomplete);
      }
      // Runs whether or not a new page was loaded, so callers that select the item already
      // selected still get their callback.
      SysAction.RunAction(oncomplete);
    }

    internal void LoadSelectedPage(Action oncomplete)
    {
      // Skips loading while another load is running or when nothing is selected, but still
      // completes the caller.
      if (ChangingPage || SelectedNavItem == null)
      {
        SysAction.RunAction(oncomplete);
        return;
      }

      // Before moving on, the page of the previously selected item is saved through its cached
      // presenter, and the inspection is rerun to recolour its status.
      if ((_model.LastSelectedItem != null))
      {
        //SaveLastSelectedPages
        string pageId = GetNavPageString(_model.LastSelectedItem);
        IInspectionPresenter presenter;
        if (InspectionPagePresenters.TryGetValue(GetPageEnum(pageId), out presenter) && presenter != null)
        {
          SavePage(presenter);
        }
        RefreshCurrentViolation();
      }
      ChangingPage = true;
      // SelectedNavItem must be an InspViolationNavItem here; the flag is cleared and
      // SelectedNavItem is notified only when the preload completes.
      PreLoadViolationPageAsync(((InspViolationNavItem)_model.SelectedNavItem).UniqueItemID,
        () =>
        {
          ChangingPage = false;
          SysAction.RunAction(oncomplete);
          OnChange("SelectedNavItem");
        });
    }

    private void PreLoadViolationPageAsync(string pageId, Action oncomplete)
    {
      // A null page ID loads nothing and just completes.
      if (pageId == null)
      {
        SysAction.RunAction(oncomplete);
        return;
      }
      var pageEnum = GetPageEnum(pageId);
      // The visit is recorded before the violation lookup, so a page ID without a matching
      // violation still counts as visited.
      PageVisited(pageEnum);
      //Check if the presenter has already been loaded
      Violation thisViolation = GetCurrentViolation(pageId);
      if (thisViolation == null)
      {
        SysAction.RunAction(oncomplete);
        return;
      }
      IInspectionPresenter nextPagePresenter;
      // A presenter cached for this enum is reused instead of rebuilt, and it skips the
      // re-inspection that the build path does.
      if (InspectionPagePresenters.TryGetValue(pageEnum, out nextPagePresenter))
      {
        var modCtrlPresenter = nextPagePresenter as ModifyItemCtrlPresenter;
        if (modCtrlPresenter != null)
        {
          // The default bypass note may have been captured on another page after this presenter
          // was built, so it is offered again each time the page is shown.
          modCtrlPresenter.AddDefaultBypass(_model.DefaultBypassNote);
        }
        if (CurrentPage != null)
        {
          // The outgoing page is saved before CurrentPage is replaced, because the setter detaches
          // its handlers.
          SavePage(CurrentPage);
        }
        CurrentPage = nextPagePresenter;

        var modifyItemCtrlPresenter = CurrentPage as ModifyItemCtrlPresenter;
        // Refreshes the reused wrapper with the violation that was just looked up, since its
        // offending items may have changed since it was built.
        modifyItemCtrlPresenter?.UpdateViolationInfo(thisViolation, true);

        ChangePageEvent?.Invoke(_model.SelectedNavItem, nextPagePresenter);
        
        SysAction.RunAction(oncomplete);
      }
      else
      {
        // Extracts the rule name from the page ID, for example "12-Inspect_X" gives "Inspect_X".
        var uniqueId = pageId.Split(PAGE_ID_DELIMITER)[PAGE_ID_RULE_NAME];

        // Only this rule is re-inspected before the editor is built. The fresh result is passed
        // through so the current violation's offending items are brought up to date.
        InsDataNew.InspectAsync(EdPl, new List<string> { uniqueId }, LaunchMode, false, (List<Violation> violations) =>
        {
          // Builds and caches the editor; a null result means the enum has no editor case, so the
          // current page stays in place and the caller is completed.
          nextPagePresenter = DoPreloadingOfViolationPage(violations, thisViolation,
                pageId, pageEnum);

          if (nextPagePresenter == null)
          {
            SysAction.RunAction(oncomplete);
            return;
          }
          if (CurrentPage != null)
          {
            SavePage(CurrentPage);
          }
          CurrentPage = nextPagePresenter;


          ChangePageEvent?.Invoke(_model.SelectedNavItem, nextPagePresenter);

          SysAction.RunAction(oncomplete);
        });
      }
    }

    private void OnIgnoreCheckedChanged(object sender,PropertyChangedEventArgs e)
    {
      // Reacts only to the IgnoreChecked property of a wrapper presenter.
      if (!e.PropertyName.Equals("IgnoreChecked"))
        return;

      var thisPresenter = sender as ModifyItemCtrlPresenter;
      if (thisPresenter == null)
        return;

      // Checking Ignore turns the selected item green at once; unchecking reruns the inspection so
      // that red or orange comes back from the rule result.
      if (thisPresenter.IgnoreChecked)
        ((InspectionNodeController)SelectedNavItem).Status = ProjMasterInspectDataNew.InspStatus.Green;
      else
        RefreshCurrentViolation();
    }

    private IInspectionPresenter DoPreloadingOfViolationPage(List<Violation> violations,
      Violation currentViolation,
      string pageId, InspectionPageEnum pageEnum)
    {
      // These flags are read before anything else changes the violation; the default case uses
      // them to decide whether Ignore is shown.
      var currentWarningStatus = currentViolation.TreatAsWarning;
      var hideBypass = currentViolation.HideBypassField;
      var doNotSave = currentViolation.DoNotSaveViolationInXml;
      // Finds the fresh result for this page by comparing page IDs; violations is the single-rule
      // inspection result from PreLoadViolationPageAsync.
      var matchingViolation = violations.Where(v => v != null && pageId.Equals(GetPageIdForViolation(v))).FirstOrDefault();
      // Only a difference in count triggers the replacement; when the counts are equal the
      // existing offending items are kept as they are.
      if (matchingViolation != null && currentViolation.OffendingItems.Count != matchingViolation.OffendingItems.Count)
      {//we probably changed the violation since we last created this so reset the OffendingItems
        currentViolation.OffendingItems.Clear();
        currentViolation.OffendingItems.AddRange(matchingViolation.OffendingItems);
      }

      var ed = EdPl.ED;
      // Every page is a ModifyItemCtrlPresenter wrapper around this model; the switch below only
      // chooses the main control placed inside it.
      var modifyModel = new ModifyItemCtrlModel(EdPl, InsDataNew, LaunchMode, InvalidViolations, currentViolation);
      // Wires Apply-to-similar so that an explanation entered on one page is copied to every
      // violation with the same rule name.
      modifyModel.ApplyIgnoreToAllSimilar = AddIgnoreTextToSimilarViolations;
      var modifyItemCtrlPresenter = new ModifyItemCtrlPresenter(modifyModel, _dispatcher);
      // Seeds the new wrapper with the default bypass note captured from an earlier changed page,
      // if there is one.
      modifyItemCtrlPresenter.AddDefaultBypass(_model.DefaultBypassNote);

      switch (pageEnum)
      {
        case InspectionPageEnum.V_AdminInsuredInfo:
          {
            var model = new ContactNameModel(true);
            // Limited-address mode is always set, and the ASSIGNMENT flag is added when the
            // estimate is an assignment.
            var clientFlags = ContactFlags.ModeLimitedAddress;
            if (ed.Info.IsAsgn)
            {
              clientFlags |= ContactFlags.ASSIGNMENT;
            }
            model.Initialize(ContactTypeEnum.Client, ed.Contacts.Client, "Property", "Home", EdPl.ED.Xm8State, clientFlags, true);
            var presenter = new ContactNamePresenter(model);
            var phoneModel = model.PhoneControlModel;
            // Editors call CheckRequiredInputAsync to rerun the inspection and then check their
            // own required-field rules.
            phoneModel.CheckRequiredInputAsync += CheckRequiredInputAsync;
            // The contact editor is told to show its address, phone and field errors right away,
            // so the user sees what the violation refers to.
            presenter.MarkAddressErrors();
            phoneModel.ShowErroneousPhone();
            model.ShowErrors(true, true);
            modifyItemCtrlPresenter.ChangeMainControlPresenter(presenter);
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        // Onsite status and dates violations share the dates editor, and neither shows Ignore.
        case InspectionPageEnum.V_AdminOnsiteStatus:
        case InspectionPageEnum.V_AdminDates:
          modifyModel.IgnoreVisible = false;
          var datesModel = new AdminInfoDatesModel(EdPl, true);
          datesModel.CheckRequiredInputAsync += CheckRequiredInputAsync;
          var datesPresenter = new AdminInfoDatesPresenter(datesModel);
          modifyItemCtrlPresenter.ChangeMainControlPresenter(datesPresenter);
          AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
          return modifyItemCtrlPresenter;
        case InspectionPageEnum.V_AdminPersonnel:
          {
            modifyModel.IgnoreVisible = false;
            var model = new AdminInfoPersonnelModel(EdPl, true, _dispatcher);
            model.CheckRequiredInputAsync += CheckRequiredInputAsync;
            var presenter = new AdminInfoPersonnelPresenter(model);
            // The mortgage and loss sub-presenters raise their own required-input checks, so each
            // is wired separately.
            presenter.MortPresenter.CheckRequiredInputAsync += CheckRequiredInputAsync;
            presenter.LossPresenter.CheckRequiredInputAsync += CheckRequiredInputAsync;
            modifyItemCtrlPresenter.ChangeMainControlPresenter(presenter);
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_SF_SYSID:
          {
            modifyModel.IgnoreVisible = false;
            var ecsModel = new ECSDownloadModel();
            ecsModel.Initialize();
            var ecsPresenter = new ECSDownloadPresenter(ecsModel);
            ecsPresenter.CloseInspectionWriterEvent += ECSDownloadClicked;
            // The handler is removed through PresenterClosed when Cleanup runs, since this
            // presenter outlives the editor's reference to it.
            PresenterClosed += () => ecsPresenter.CloseInspectionWriterEvent -= ECSDownloadClicked;

            modifyItemCtrlPresenter.ChangeMainControlPresenter(ecsPresenter);
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        // Deductible and coverage violations share the coverage-loss editor built with false;
        // V_CoverageLoss builds the same editor with true.
        case InspectionPageEnum.V_DEDUCTABLES:
        case InspectionPageEnum.V_Coverage:
          {
            modifyModel.IgnoreVisible = false;
            var model = new CoverageLossModel(EdPl.ED);
            var presenter = new CoverageLossPresenter(model, false);
            modifyItemCtrlPresenter.ChangeMainControlPresenter(presenter);
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_FemaFloodCoverage:
          {
            modifyModel.IgnoreVisible = false;
            var model = new FloodCoverageModel(EdPl.ED, false);
            var presenter = new FloodCoveragePresenter(model, true);
            modifyItemCtrlPresenter.ChangeMainControlPresenter(presenter);
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_BPLabTrades:
          {
            var model = new InsStdsModel();
            model.Initialize(ed, ed.Prm.SoftEditComment);
            modifyItemCtrlPresenter.ChangeMainControlPresenter(new InsStdsPresenter(model));
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_BscPage:
          {
            EstimateBaseServiceChargeListModel model = new EstimateBaseServiceChargeListModel(false, ed, EdPl, EdPl.PL, _model.ReflectChangesInPL);
            model.RefreshData();
            modifyItemCtrlPresenter.ChangeMainControlPresenter(new EstimateBaseServiceChargeListPresenter(model));
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_ContentsSublimit:
          // No inner editor is set; the wrapper's sublimit request is relayed through
          // OnShowSublimitEditor to this presenter's ShowSublimitEditor event.
          modifyModel.ShowSublimitEditor += OnShowSublimitEditor;
          modifyModel.IgnoreVisible = true;
          AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
          return modifyItemCtrlPresenter;
        case InspectionPageEnum.V_GCOPWarning:
          {
            modifyModel.IgnoreVisible = false;
            var model = new GCOPEditorModel();
            model.Initialize(ed);
            modifyItemCtrlPresenter.ChangeMainControlPresenter(new GCOPEditorPresenter(model));

            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_WasteMaster:
          {
            var wasteMasterData = new WasteMasterData(ed);
            // Summary items are processed with the maximum from the Inspect_Master_Waste rule,
            // which is 0 when that rule is absent.
            wasteMasterData.ProcessSummaryItems(GetInspectMasterWastePercent());
            var model = new ManualWasteModel();
            model.Initialize(ed);
            // After a manual waste addition the violations are recoloured on the dispatcher and
            // the current page reloads.
            model.AddFinished += RefreshViolations;
            modifyItemCtrlPresenter.ChangeMainControlPresenter(new ManualWastePresenter(model));
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_CoverageLimits:
          {
            // The limits editor receives the coverage limit details carried on the violation
            // itself.
            var model = new CoverageLimitsModel(EdPl, currentViolation.CovLimitInfo, true);
            modifyItemCtrlPresenter.ChangeMainControlPresenter(new CoverageLimitsPresenter(model));
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_Invoice:
          {
            modifyItemCtrlPresenter.ChangeMainControlPresenter(new VendorInvoiceSLPresenter(new Ixrerio.MP.Proj.Model.VendorInvoice.VendorInvoiceSLModel(EdPl.ED, false)));
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_TOL:
          {
            var model = new EstimateTypeOfLossModel(EdPl.ED);
            modifyItemCtrlPresenter.ChangeMainControlPresenter(
              new Ixrerio.MP.CovLoss.Presenter.TOLControlPresenter(model,
                ed.Adm.CoverageLossInfo, ed.Xm8State, false));
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        // Invalid tax jurisdiction and pricing parameter violations both open the pricing editor.
        case InspectionPageEnum.V_ValidTaxJurisdiction:
        case InspectionPageEnum.V_ParamPricing:
          {
            var model = new PricingModel(EdPl);
            model.CheckRequiredInputAsync += CheckRequiredInputAsync;
            modifyItemCtrlPresenter.ChangeMainControlPresenter(new PricingPresenter(model));
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_ValidPolicyType:
          {
            // Policy type violations use the report text editor, as V_ParamCover does.
            var model = new ReportTextModel(EdPl);
            modifyItemCtrlPresenter.ChangeMainControlPresenter(new ReportTextPresenter(model));
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_LossInfo:
          {
            var edData = EdPl.ED;
            // Flags combine by OR; for example, a read-only assignment gets TOL_FLAG_READ_ONLY |
            // TOL_FLAG_ASSIGNMENT, then the result is cast to uint for the model.
            TOLFlags flags = TOLFlags.TOL_FLAG_NO_FLAGS;
            if (edData.IsReadOnlyStatus())
            {
              flags |= TOLFlags.TOL_FLAG_READ_ONLY;
            }
            if (edData.Info.IsAsgn)
            {
              flags |= TOLFlags.TOL_FLAG_ASSIGNMENT;
            }
            var lossInfoModel = new LossInfoControlModel(edData.Xm8State, edData,
              (uint)flags, true);
            lossInfoModel.CheckRequiredInputAsync += CheckRequiredInputAsync;
            // Runs the required-input check once right after wiring, so the page opens with
            // current required-field state.
            lossInfoModel.CheckReqInput();

            var presenter = new LossInfoControlPresenter(lossInfoModel, true);
            modifyItemCtrlPresenter.ChangeMainControlPresenter(presenter);
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_CoverageLoss:
          var model1 = new CoverageLossModel(EdPl.ED);
          modifyItemCtrlPresenter.ChangeMainControlPresenter(new CoverageLossPresenter(model1, true));
          AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
          return modifyItemCtrlPresenter;
        case InspectionPageEnum.V_AdminEstType:
          {
            var model = new AdminInfoTypeOfLossModel(EdPl.ED);
            modifyItemCtrlPresenter.ChangeMainControlPresenter(new AdminInfoTypeOfLossPresenter(model));
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_AdminConstruction:
          {
            var model = new AdminInfoConstructionModel(EdPl.ED.Adm);
            var presenter = new AdminInfoConstructionPresenter(model);
            // CDM availability is judged by the country of the client's first address, and the
            // parameterless check is used when there is no client or no address.
            presenter.CDMViewIsVisible =
              _model.EdPl.ED.Client != null && _model.EdPl.ED.Client.Addresses.Count > 0 ?
                EstData.IsCDMAvailable(_model.EdPl.ED.Client.Addresses[0].Country) :
                EstData.IsCDMAvailable();
            modifyItemCtrlPresenter.ChangeMainControlPresenter(presenter);
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_ParamAddOns:
          {
            var model = new AddOnsModel(EdPl);
            modifyItemCtrlPresenter.ChangeMainControlPresenter(new AddOnsPresenter(model));
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_ParamCover:
          {
            var model = new ReportTextModel(EdPl);
            modifyItemCtrlPresenter.ChangeMainControlPresenter(new ReportTextPresenter(model));
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_Checklist:
          {
            var model = new UnderwritingChecklistModel();
            model.Initialize(EdPl.ED, false);
            modifyItemCtrlPresenter.ChangeMainControlPresenter(new UnderwritingChecklistPresenter(model));
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_App:
          {
            var model = new AppraisalModel(EdPl.ED.Xm8State, EdPl.ED.AppraisalFormDoc, false);
            model.CheckRequiredInputAsync += CheckRequiredInputAsync;
            modifyItemCtrlPresenter.ChangeMainControlPresenter(new AppraisalPresenter(model));
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_ManagementInfo:
          var model2 = new CatSelReviewModel(EdPl);
          var presenter2 = new CatSelReviewPresenter(model2);
          // The category collection is filled now and refilled through PriceListRefresh whenever
          // the price list changes.
          model2.EdPl.ResetCategoryCollection(presenter2.CategoryCollection);
          // The review editor is read-only whenever the estimate is in a read-only status.
          presenter2.IsReadOnly = model2.EdPl.ED.IsReadOnlyStatus();
          presenter2.PriceListRefresh = () => model2.EdPl.ResetCategoryCollection(presenter2.CategoryCollection);
          modifyItemCtrlPresenter.ChangeMainControlPresenter(presenter2);
          AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
          return modifyItemCtrlPresenter;
        //Flood Claim Form Viewers
        case InspectionPageEnum.V_FloodFormsAdmin:
          {
            var floodModel = new FloodFormsAdminModel(EdPl.ED, true);
            var floodPresenter = new FloodFormsAdminPresenter(floodModel);
            floodPresenter.CheckRequiredInputAsync += CheckRequiredInputAsync;
            // Changes in the flood forms editor mark the estimate changed; Cleanup unhooks this
            // handler from every cached flood admin page.
            floodPresenter.FloodFormsAdminChanged += TheEstimateHasChanged;

            modifyItemCtrlPresenter.ChangeMainControlPresenter(floodPresenter);

            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_FloodFinalReport:
          {
            var finalReportModel = new ClaimManagerModel.FinalReportModel(EdPl.ED, true);
            var presenter = new FinalReportPresenter(finalReportModel);
            presenter.CheckRequiredInputAsync += CheckRequiredInputAsync;
            modifyItemCtrlPresenter.ChangeMainControlPresenter(presenter);
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_FloodPreliminaryReport:
          {
            var preliminaryReportModel = new ClaimManagerModel.PreliminaryReportModel(EdPl.ED, true);
            var presenter = new PreliminaryReportPresenter(preliminaryReportModel);
            presenter.CheckRequiredInputAsync += CheckRequiredInputAsync;
            modifyItemCtrlPresenter.ChangeMainControlPresenter(presenter);
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_FloodProofOfLossReport:
          {
            var proofOfLossReportModel = new ClaimManagerModel.ProofOfLossModel(EdPl.ED, true);
            var presenter = new ProofOfLossPresenter(proofOfLossReportModel);
            presenter.CheckRequiredInputAsync += CheckRequiredInputAsync;
            modifyItemCtrlPresenter.ChangeMainControlPresenter(presenter);
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_FloodLossRecap:
          {
            var lossRecapModel = new Ixrerio.MP.ClaimManager.Model.LossRecapModel(EdPl.ED, true);
            var presenter = new Ixrerio.MP.ClaimManager.Presenter.LossRecapPresenter(lossRecapModel);
            presenter.CheckRequiredInputAsync += CheckRequiredInputAsync;
            modifyItemCtrlPresenter.ChangeMainControlPresenter(presenter);
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.V_SignatureCapture:
          {
            var model = new SignatureCaptureModel(EdPl.ED.Xm8State, true);
            var presenter = new SignatureCapturePresenter(model);
            presenter.CheckRequiredInputAsync += CheckRequiredInputAsync;
            modifyItemCtrlPresenter.ChangeMainControlPresenter(presenter);
            AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
            return modifyItemCtrlPresenter;
          }
        case InspectionPageEnum.DefaultViolation:
          //default case
          modifyModel.IgnoreVisible = !currentWarningStatus && !hideBypass && !doNotSave;
          // Ignore is shown only for a violation that is not a warning, does not hide the bypass
          // field and is saved to XML; for example, TreatAsWarning true hides it.
          AddViolationPage(pageId, modifyItemCtrlPresenter, pageEnum);
          return modifyItemCtrlPresenter;
      }
      // Enum values without a case build nothing, and the caller treats null as no page.
      return null;
    }

    public void RefreshCurrentViolation()
    {
      // Rechecks the selected violation item if there is one, otherwise the last selected one;
      // non-violation items are never rechecked.
      InspectionNavItem itemToRecheck = null;
      if (SelectedNavItem != null && IsAViolationItem(_model.SelectedNavItem))
      {
        itemToRecheck = _model.SelectedNavItem;
      }
      else if (_model.LastSelectedItem != null && IsAViolationItem(_model.LastSelectedItem))
      {
        itemToRecheck = _model.LastSelectedItem;
      }

      if (itemToRecheck != null)
      {
        var thisViolation = GetCurrentViolation((InspViolationNavItem)itemToRecheck);
        if (thisViolation != null)
        {
          // Reruns the full inspection; everything below happens in the callback, once the result
          // is back.
          InsDataNew.InspectAsync(EdPl, LaunchMode, false, inspectionResult =>
          {
            bool isStillPresent =
            inspectionResult.Any(v => v != null && GetPageIdForViolation(thisViolation).Equals(GetPageIdForViolation(v)));

            if (isStillPresent)
            {
              //replace up to date elements in current violation
              var matchingViolation = inspectionResult.Where(v => v != null && GetPageIdForViolation(thisViolation).Equals(GetPageIdForViolation(v))).FirstOrDefault();

              //offending items have changed.
              if (matchingViolation != null && thisViolation.OffendingItems.Count != matchingViolation.OffendingItems.Count)
              {//we probably changed the violation since we last created this so reset the OffendingItems
                thisViolation.OffendingItems.Clear();
                thisViolation.OffendingItems.AddRange(matchingViolation.OffendingItems);

                IInspectionPresenter currentPresenter;
                // Reloads the cached page only when its offending items were replaced, so an
                // unchanged page keeps what the user has entered.
                if (InspectionPagePresenters.TryGetValue(GetPageEnum(GetPageIdForViolation(thisViolation)), out currentPresenter) && currentPresenter != null)
                {
                  currentPresenter.ReloadData();
                }
              }
            }
            else
            {//clear offending items
              // The rule no longer fails for this page, so its offending items are emptied.
              thisViolation.OffendingItems.Clear();
            }

            // The list is cleared and refilled in place with the new result rather than replaced.
            InvalidViolations.Clear();
            InvalidViolations.AddRange(inspectionResult);

            // Adds any newly failing violations to AllViolations before recolouring, so new nav
            // items appear.
            UpdateInitialViolations();

            //set all other violations' Nav Items
            foreach (Violation remainingViolation in AllViolations)
            {
              if (remainingViolation != null)
              {
                // Matching here is by RuleName only, so a rule still failing in any group keeps
                // every group's page for that rule out of green.
                if (InvalidViolations.Any(v => v != null && v.RuleName == remainingViolation.RuleName))
                {
                  // Precedence: an ignore explanation makes the page green, otherwise a warning
                  // makes it orange, otherwise it stays red.
                  var state = ProjMasterInspectDataNew.InspStatus.Red;
                  if (!string.IsNullOrEmpty(remainingViolation.IgnoredExplanationForViolation))
                  {
                    state = ProjMasterInspectDataNew.InspStatus.Green;
                  }
                  else if (remainingViolation.TreatAsWarning)
                  {
                    state = ProjMasterInspectDataNew.InspStatus.Orange;
                  }

                  InspNavList.SetPageState(GetPageIdForViolation(remainingViolation), state);
                }
                else
                {//this violation is no longer invalid
                  // A rule absent from the result is cleared and shown green.
                  remainingViolation.OffendingItems.Clear();
                  InspNavList.SetPageState(GetPageIdForViolation(remainingViolation),
                    ProjMasterInspectDataNew.InspStatus.Green);
                }
              }
            }
          });
        }
      }
    }

    private void RefreshTaxJurisdictionViolation()
    {
      if (_taxJurisdictionNavItem != null && IsAViolationItem(_taxJurisdictionNavItem))
      {
        var state = ((ProjectDoc)EdPl.ED).Prm.Jurisdiction.Length > 0 ?
          ProjMasterInspectDataNew.InspStatus.Green :
          ProjMasterInspectDataNew.InspStatus.Red;

        InspNavList.SetPageState(_taxJurisdictionNavItem.UniqueItemID, state);
      }
    }

    private void TheEstimateHasChanged()
    {
      // Marks the estimate changed whenever the estimate object is present; a null estimate is
      // skipped.
      if (_model.EdPl.ED != null)
      {
        _model.EdPl.ED.Changed = true;
      }
    }

    public void RefreshViolations()
    {
      // Blocks until the recolour has run on the dispatcher thread, so callers on other threads
      // see the updated state on return.
      _dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(RefreshTheViolations));
    }

    private void RefreshTheViolations()
    {
      // Applies only while a violation page is selected.
      if (!(SelectedNavItem is InspViolationNavItem))
      {
        return;
      }
      // Recolours from the existing InvalidViolations without rerunning the inspection, then
      // reloads the current page's cached presenter.
      ResetViolationPageStates();
      var currentPageId = GetPageIdForViolation(GetCurrentViolation(SelectedNavItem as InspViolationNavItem));
      IInspectionPresenter pagePresenter;
      if (InspectionPagePresenters.TryGetValue(GetPageEnum(currentPageId), out pagePresenter) && pagePresenter != null)
      {
        pagePresenter.ReloadData();
      }
    }

    public void ResetPageStates()
    {
      ResetViolationPageStates();
    }

    internal void ResetViolationPageStates()
    {
      // Recomputes each page's colour from InvalidViolations and the audit's stored explanations.
      foreach (var violation in AllViolations)
      {//loop through all violations, removing green, yellow and red dots from those pages and resetting them
        if (violation == null)
          continue;
        var violationPageID = GetPageIdForViolation(violation);
        var violationHasExplan = EdPl.ED.InspectionAudit.InspectEstimate.ViolationHasExplanation(violation.GrpId, violation.RuleName);
        // violationIsInvalid is true when no entry in InvalidViolations has this page ID; for
        // example, an empty list gives true, and any null entry makes All false.
        var violationIsInvalid = InvalidViolations.All(v => v != null && !violationPageID.Equals(GetPageIdForViolation(v)));

        // A page is green when no current failure matches its page ID or when the audit already
        // holds an explanation for its group and rule.
        var validPage = violationIsInvalid || violationHasExplan;

        var state = validPage ? ProjMasterInspectDataNew.InspStatus.Green : ProjMasterInspectDataNew.InspStatus.Red;

        // A red page for a warning rule is shown orange instead.
        if (violation.TreatAsWarning && state == ProjMasterInspectDataNew.InspStatus.Red)
          state = ProjMasterInspectDataNew.InspStatus.Orange;

        InspNavList.SetPageState(violationPageID, state);
      }
    }

    internal void UpdateInitialViolations()
    {
      // Compares by page ID, so a violation already in AllViolations is not added twice.
      var changed=false;
      foreach (var violation in InvalidViolations)
      {
        var exists = false;
        foreach (var allViolation in AllViolations)
        {
          if (ViolationsAreEqualAndNotNull(allViolation, violation))
          {
            exists = true;
            break;
          }
        }
        if (!exists)
        {
          AllViolations.Add(violation);
          changed = true;
        }
      }
      // The three sections are rebuilt only when something was actually added.
      if (changed)
      {
        LoadProfileViolationNavigator();
        LoadViolationNavigator();
        LoadRequiredFieldViolationNavigator();
      }
    }

    public void LoadNavigator()

    {
      // Cleared first so that AddNavItem records the tax jurisdiction item afresh during the
      // rebuild.
      _taxJurisdictionNavItem = null;
      LoadProfileViolationNavigator();
      LoadViolationNavigator();
      LoadRequiredFieldViolationNavigator();
      // Colours are reapplied after the rebuild because AddNavItem sets only red or orange.
      ResetPageStates();
    }

    public void LoadNavigatorAsync() 
    {
      // Clears the tracked tax item, rebuilds all three sections through the dispatcher and
      // recolours them, in the same order as LoadNavigator.
      _taxJurisdictionNavItem = null;
      LoadProfileViolationNavigator();
      LoadViolationNavigator();
      LoadRequiredFieldViolationNavigator();
      ResetPageStates();
    }

    private void LoadNavigator(int menuSection, RuleType ruleType)
    {
      // Sections are indexed by position: 0 holds profile (custom) rules, 1 Jalterel rules, 2
      // required fields. InspNavList must contain at least three headers.
      var violationHeader = InspNavList[menuSection];
      // Runs synchronously on the UI dispatcher because it replaces the header's node items.
      _dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
        new Action(() => LoadViolationHeader(ruleType, violationHeader)));
    }

    private void LoadViolationHeader(RuleType ruleType, InspectionNavHeader violationHeader)
    {
      // The header is emptied first and refilled in one SetNodeItems call at the end.
      violationHeader.NodeItems.Clear();
      Ixrerio.Busi.Violation estimateTotalViolation = null;
      var tempList = new List<TreeNodeController>();
      foreach (var violation in AllViolations)
      {
        // Custom and required-field classification comes from the rule cache. A rule missing from
        // the cache counts as an Jalterel rule. Rules whose ShouldRun is false for this launch
        // mode are never listed.
        bool isCustomRule = this.GetIsCustomRule(violation.RuleName);
        // A rule flagged both custom and required-field is listed under both of those headers.
        bool isRequiredField = this.GetIsRequiredField(violation.RuleName);
        bool isJalterelRule = !isCustomRule && !isRequiredField;

        if (this.ShouldRun(violation.RuleName))
        {
          if (isJalterelRule && ruleType == RuleType.JalterelRule)
          {//shoudl be able to move anywhere from the jalterel rules
            // Jalterel and required-field items keep the editor tab index stored on the violation,
            // while custom items use -1.
            AddNavItem(violation, tempList, false, violation.SelectedTabIndexOnEditorControl);
          }
          else if (isRequiredField && ruleType == RuleType.RequiredFieldRule)
          {//should be able to move anywhere from the required field violations
            AddNavItem(violation, tempList, false, violation.SelectedTabIndexOnEditorControl);
          }
          else if (isCustomRule && ruleType == RuleType.CustomRule)
          {//can only move among the inspect profile errors
            // The Inspect_Ecs_Download rule is held back so that it can be placed first after
            // sorting.
            if (violation.RuleName == "Inspect_Ecs_Download")
            {
              estimateTotalViolation = violation;
            }
            else
            {
              AddNavItem(violation, tempList, false, -1);
            }
          }
        }
      }

      // Sorted by each item's Header before the ECS item is added, so that item always stays
      // first.
      tempList.Sort(CompareNavItems);

      if (estimateTotalViolation != null)
      {
        AddNavItem(estimateTotalViolation, tempList, true, -1);
      }
      violationHeader.SetNodeItems(tempList);
    }

    internal void AddNavItem([NotNull] Violation v, [NotNull] List<TreeNodeController> tempList, bool insert, int? editorControlSelectedIndex)
    {
      // The group path becomes the tooltip; an empty path means no tooltip.
      string groupPath = EdPl.ED.BuildGroupPath(v.GrpId, true, false);
      // Required-field violations are labelled from their field status, and other violations use
      // the rule description.
      string navMessage = (v.RequiredFieldStatus != null) ?
        RequiredFieldStatus.GetDesc(v.RequiredFieldStatus, EdPl.ED.Xm8State) :
        v.RuleDesc;
      var newNavItem = new InspViolationNavItem(GetPageIdForViolation(v),
        navMessage)
        {
          Status = (v.TreatAsWarning) ? ProjMasterInspectDataNew.InspStatus.Orange : ProjMasterInspectDataNew.InspStatus.Red,
          MaximumWidth = 150,
          TextWrap = System.Windows.TextWrapping.Wrap,
          ToolTip = string.IsNullOrEmpty(groupPath) ? null : groupPath,
          EditorControlSelectedIndex = editorControlSelectedIndex ?? -1
        };
      if (insert)
      {
        tempList.Insert(0, newNavItem);
      }
      else
      {
        tempList.Add(newNavItem);
      }
      // Matched by substring of the item name, so any page whose name contains this rule name is
      // tracked.
      if (newNavItem.Name.Contains("Inspect_ValidTaxJurisdiction"))
      {//we keep track of this so we can validate it independantly of the other ones.
        _taxJurisdictionNavItem = newNavItem;
      }
    }

    internal void LoadProfileViolationNavigator()
    {
      // Section 0 of InspNavList holds profile (custom) rules.
      LoadNavigator(0, RuleType.CustomRule);//the Profile violations are in the first item in the rulelist collection
    }

    internal void LoadRequiredFieldViolationNavigator()
    {
      // Section 2 of InspNavList holds required-field rules.
      LoadNavigator(2, RuleType.RequiredFieldRule);//the required field violations are in the third item in the rulelist collection
    }

    private bool IsComplete
    {
      get
      {
        var status = EdPl.ED.Info.Status;
        bool complete = false;
        switch (status)
        {
          case ProjectStatus.Exported:
          case ProjectStatus.Closed:
          case ProjectStatus.AddENS:
          case ProjectStatus.AddapptoCL:
          case ProjectStatus.OtherEstStarted:
          case ProjectStatus.OtherEstComplete:
            complete = true;
            break;
        }

        return complete || EdPl.ED.Info.ProgressLock;
      }
    }



    internal void LoadViolationNavigator()
    {
      // Section 1 of InspNavList holds Jalterel rules.
      LoadNavigator(1, RuleType.JalterelRule);//the jalterel violations are in the second item in the rulelist collection
    }

    /// <summary>
    /// Saves data on all presenters.
    /// </summary>
    public void SaveAll()
    {
      // Don't reset SendClosingMessage to false here because it's not mulit-use
      var allPages = InspectionPagePresenters.Values;
      // Every cached presenter is saved, visited or not.
      foreach (var page in allPages)
      {
        // SaveData is on the left of || so it runs for every page even after SendClosingMessage is
        // already true.
        SendClosingMessage = page.SaveData() || SendClosingMessage;
      }
      _model.DataWasChanged = SendClosingMessage;
      // The estimate's existing changed flag is kept and never cleared here.
      EdPl.ED.Changed = (EdPl.ED.Changed || SendClosingMessage);
    }

    /// <summary>
    /// Saves data on shown page
    /// </summary>
    public void SavePage([NotNull] IInspectionPresenter page)
    {
      // Saved first; the note capture and the flag update below depend on whether anything
      // changed.
      bool changed = page.SaveData();
      // The first changed wrapper's text becomes the default bypass note, which later pages
      // receive through AddDefaultBypass.
      if (string.IsNullOrEmpty(_model.DefaultBypassNote) && changed && page is ModifyItemCtrlPresenter)
      {//if the default note is empty, and we've noted changes updated the default note with the last entry
        _model.DefaultBypassNote = ((ModifyItemCtrlPresenter)page).TextEditorText;
      }
      // SaveData is evaluated before the ||, so the page always saves even when SendClosingMessage
      // is already true.
      SendClosingMessage = changed || SendClosingMessage;
    }

    private void AddViolationPage([NotNull] string pageID, IInspectionPresenter newPresenter, InspectionPageEnum pageEnum)
    {
      // Empty page IDs are ignored; otherwise any existing entry for the enum is replaced, and a
      // null presenter just removes it.
      if (string.IsNullOrEmpty(pageID) || InspectionPagePresenters == null)
      {
        return;
      }
      if (InspectionPagePresenters.ContainsKey(pageEnum))
      {
        InspectionPagePresenters.Remove(pageEnum);
      }
      if (newPresenter != null)
      {
        InspectionPagePresenters.Add(pageEnum, newPresenter);
      }
    }

    public bool CheckRequiredInputAsync(List<string> rules, Action<List<Violation>> oncomplete)
    {
      // Reruns the inspection for the current violation item, then asks the model for the status
      // of the caller's required-field rules; it always returns true.
      RefreshCurrentViolation();
      _model.GetRequiredFieldTypeViolationStatusAsync(rules, oncomplete);
      return true;
    }

    private static int CompareNavItems([NotNull] TreeNodeController a, [NotNull] TreeNodeController b)
    {
      // Nav items are ordered by comparing their Header values.
      return a.Header.CompareTo(b.Header);
    }

    private int CompareReqStatuses([NotNull] RequiredFieldStatus A, [NotNull] RequiredFieldStatus B)
    {
      return RequiredFieldStatus.GetShortDesc(A, EdPl.ED.Xm8State).CompareTo(RequiredFieldStatus.GetShortDesc(B, EdPl.ED.Xm8State));
    }

    internal Violation GetCurrentViolation([NotNull] InspViolationNavItem item)
    {
      return GetCurrentViolation(item.UniqueItemID);
    }

    internal Violation GetCurrentViolation(string key)
    {
      // Linear search by page ID; the first match wins and null is returned when none matches.
      var foundViolation = from v in AllViolations
                           where (v != null && GetPageIdForViolation(v) == key)
                           select v;
      return foundViolation.FirstOrDefault();
    }

    public double GetInspectMasterWastePercent()
    {
      // Reads the maximum waste percent from the Inspect_Master_Waste rule's cache entry.
      InspectionRuleCache rule = EdPl.ED.Xm8State.InspectionSettings.GetRule("Inspect_Master_Waste");
      if (rule == null)
      {
        return 0; //if the rule doesnt exist we just use 0, in which case the wastemaster doesnt work, but this shouldn't happen.
      }
      return rule.Maximum;
    }

    private bool GetIsCustomRule(string ruleName)
    {
      // A rule missing from the cache counts as not custom.
      InspectionRuleCache cache = EdPl.ED.Xm8State.InspectionSettings.GetRule(ruleName);
      if (cache == null)
        return false;
      return cache.IsCustomRule;
    }

    private bool GetIsRequiredField(string ruleName)
    {
      // A rule missing from the cache counts as not a required field.
      InspectionRuleCache cache = EdPl.ED.Xm8State.InspectionSettings.GetRule(ruleName);
      if (cache == null)
        return false;
      return cache.IsRequiredField;
    }

    [NotNull]
    private static string GetNavPageString([NotNull] InspectionNavItem item)
    {
      // The item must be an InspViolationNavItem or the cast throws.
      var uniqueKey = ((InspViolationNavItem)item).UniqueItemID;
      return uniqueKey;
    }

    [NotNull]
    public string GetPageIdForViolation([NotNull] Violation v)
    {
      // For example, GrpId 7 and rule Inspect_Y give "7-Inspect_Y"; the rule name is appended as
      // it stands.
      string pageID = Convert.ToString(v.GrpId) + InspectionWriterPresenter.PAGE_ID_DELIMITER + v.RuleName;
      return pageID;
    }

    public InspectionPageEnum GetPageEnum([NotNull] InspectionNavItem item)
    {
      // The item must be an InspViolationNavItem or the cast throws.
      var uniqueKey = ((InspViolationNavItem)item).UniqueItemID;
      return GetPageEnum(uniqueKey);
    }

    public InspectionPageEnum GetPageEnum([NotNull] string pageId)
    {
      // A page ID without a matching violation maps to the default page, as do editor kinds that
      // are not listed.
      Violation v = GetCurrentViolation(pageId);
      if (v == null)
      {
        return InspectionPageEnum.DefaultViolation;
      }
      switch (v.ViolationEditor)
      {
        case ViolationEditor.BestPracticesEditor:
          return InspectionPageEnum.V_BPLabTrades;
        case ViolationEditor.BestPracticesServiceCharge:
          return InspectionPageEnum.V_BscPage;
        case ViolationEditor.ContentsLimitEditor:
          return InspectionPageEnum.V_ContentsSublimit;
        case ViolationEditor.GcopEditor:
          return InspectionPageEnum.V_GCOPWarning;
        case ViolationEditor.ManualWasteEditor:
          return InspectionPageEnum.V_WasteMaster;
        // Both price list selection editors open the vendor invoice page.
        case ViolationEditor.PLSelectionEditor:
        case ViolationEditor.XactnetPriceListSelectionEditor:
          return InspectionPageEnum.V_Invoice;
        case ViolationEditor.DeductibleEditor:
          return InspectionPageEnum.V_DEDUCTABLES;
        case ViolationEditor.TypeOfLoss:
          return InspectionPageEnum.V_TOL;
        case ViolationEditor.ValidTaxJurisdiction:
          return InspectionPageEnum.V_ValidTaxJurisdiction;
        case ViolationEditor.ValidPolicyType:
          return InspectionPageEnum.V_ValidPolicyType;
        case ViolationEditor.SFCallEditor:
          return InspectionPageEnum.V_SF_SYSID;
        case ViolationEditor.CoverageChecks:
          return InspectionPageEnum.V_Coverage;
        case ViolationEditor.CoverageLimit:
          return InspectionPageEnum.V_CoverageLimits;
        case ViolationEditor.FemaFloodCoverage:
          return InspectionPageEnum.V_FemaFloodCoverage;
        case ViolationEditor.AdminInsuredInfo:
          return InspectionPageEnum.V_AdminInsuredInfo;
        case ViolationEditor.AdminOnsiteStatus:
          return InspectionPageEnum.V_AdminOnsiteStatus;
        case ViolationEditor.AdminDates:
          return InspectionPageEnum.V_AdminDates;
        case ViolationEditor.AdminPersonnel:
          return InspectionPageEnum.V_AdminPersonnel;
        case ViolationEditor.AdminEstType:
          return InspectionPageEnum.V_AdminEstType;
        case ViolationEditor.AdminConstruction:
          return InspectionPageEnum.V_AdminConstruction;
        case ViolationEditor.LossInfo:
          return InspectionPageEnum.V_LossInfo;
        case ViolationEditor.CoverageLoss:
          return InspectionPageEnum.V_CoverageLoss;
        case ViolationEditor.ParamPricing:
          return InspectionPageEnum.V_ParamPricing;
        case ViolationEditor.ParamCover:
          return InspectionPageEnum.V_ParamCover;
        case ViolationEditor.ParamAddOns:
          return InspectionPageEnum.V_ParamAddOns;
        case ViolationEditor.Checklist:
          return InspectionPageEnum.V_Checklist;
        case ViolationEditor.ManagementInfo:
          return InspectionPageEnum.V_ManagementInfo;
        case ViolationEditor.Appraisal:
          return InspectionPageEnum.V_App;
        case ViolationEditor.FloodFormsAdmin:
          return InspectionPageEnum.V_FloodFormsAdmin;
        case ViolationEditor.FloodFinalReport:
          return InspectionPageEnum.V_FloodFinalReport;
        case ViolationEditor.FloodPreliminaryReport:
          return InspectionPageEnum.V_FloodPreliminaryReport;
        case ViolationEditor.FloodProofOfLossReport:
          return InspectionPageEnum.V_FloodProofOfLossReport;
        case ViolationEditor.FloodLossRecap:
          return InspectionPageEnum.V_FloodLossRecap;
        case ViolationEditor.SignatureCapture:
          return InspectionPageEnum.V_SignatureCapture;
        default:
          return InspectionPageEnum.DefaultViolation;
      }
    }

    [NotNull]
    internal static string GetReqFieldStringForEnum(InspectionPageEnum pageEnum)
    {
      // The "F" format gives the enum member name, with comma-separated names for flag
      // combinations.
      return pageEnum.ToString("F");
    }

    private static bool IsAViolationItem(InspectionNavItem item)
    {
      // Only violation items carry a page ID; header and other nav items are excluded.
      return (item is InspViolationNavItem);
    }

    private static bool NavItemsAreEqualAndNotNull([CanBeNull] InspectionNavItem a, [CanBeNull] InspectionNavItem b)
    {
      if (b == null || a == null)
      {
        return false;
      }
      // Equal only when both items are of the same runtime type and have the same UniqueItemID;
      // both are cast to InspViolationNavItem.
      return ((a.GetType()) == (b.GetType())) && ((InspViolationNavItem)a).UniqueItemID.Equals(((InspViolationNavItem)b).UniqueItemID);
    }

    private void PageVisited(InspectionPageEnum pageEnum)
    {
      // Keeps each enum at most once.
      if (!VisitedPages.Contains(pageEnum))
      {
        VisitedPages.Add(pageEnum);
      }
    }

    private bool ShouldRun(string ruleName)
    {
      // Asks the inspection settings whether the rule runs in the current launch mode; rules that
      // should not run are never listed.
      return EdPl.ED.Xm8State.InspectionSettings.GetShouldRun(ruleName, LaunchMode);
    }

    private bool ViolationsAreEqualAndNotNull([CanBeNull] Violation a, [CanBeNull] Violation b)
    {
      // Null on either side counts as different; otherwise two violations are equal when their
      // page IDs match.
      if (b == null || a == null)
      {
        return false;
      }
      return GetPageIdForViolation(a).Equals(GetPageIdForViolation(b));
    }

    //this Ignore is being added when they select the 'apply to similar checkbox'
    internal void AddIgnoreTextToSimilarViolations(string violationRuleName, string rtFtext)
    {
      // Applies the explanation to every violation with the same rule name across all groups, both
      // on the violation and in the estimate's inspection audit.
      foreach (var violation in AllViolations)
      {
        if (violation != null && violation.RuleName.Equals(violationRuleName))
        {
          violation.IgnoredExplanationForViolation = rtFtext;
          _model.EdPl.ED.InspectionAudit.InspectEstimate.SetExplanationInViolation(violation.GrpId, violationRuleName, rtFtext);
        }
      }
    }

    /// <summary>
    /// Store the currently selected navigator item, and attempt to load the previous page
    /// </summary>
    public void BackBtnClick()
    {
      // Moves to the page before the selected one; with nothing selected it goes to the first page
      // after header 0, as Next does.
      if (SelectedNavItem != null)
      {
        var p = InspNavList.GetPreviousPage((InspectionNavItem)SelectedNavItem);
        SetSelectedNavItemAsync(p, () => { });
      }
      else if (InspNavList.Count > 0)
      {
        var p = InspNavList.GetNextPage(InspNavList[0]);
        // An empty first section yields null, and then nothing is selected.
        if (p != null)
        {
          SetSelectedNavItemAsync(p, () => { });
        }
      }
    }

    private void ECSDownloadClicked()
    {
      // The flag is set before finishing so that it is already true when SaveWindow fires and the
      // window closes.
      ShouldRunAdminDel = true;
      FinishClick();
    }

    /// <summary>
    /// Save the current page and stop the presenter from firing again
    /// </summary>
    public void FinishClick()
    {
      // Sequence: save all pages, notify SaveWindow, refresh the UI exchange if present, broadcast
      // an XCRefreshMessage, reset the closing flag and close the window.
      if (!_windowClosed)
      {
        SaveAll();
        var pSW = this.SaveWindow;
        if (pSW != null)
        {
          pSW();
        }
        if (EdPl.ED.UIExchange != null)
        {
          EdPl.ED.UIExchange.Refresh(CommunicateMessage.ED_VecChangesToXactNetD);
        }
        EstimateMessenger.GetMessenger(EdPl.ED).Send(new XCRefreshMessage(true, null));
        // Cleared after saving, so a later use of the presenter starts with no pending change.
        SendClosingMessage = false;
        _windowClosed = true;
        CloseWindow();
      }
    }

    /// <summary>
    /// Store the currently selected navigator item, and attempt to load the next page
    /// </summary>
    public void NextBtnClick()
    {
      if (SelectedNavItem != null)
      {
        // Moves to the page after the selected one; the completion is discarded.
        SetSelectedNavItemAsync(InspNavList.GetNextPage((InspectionNavItem)SelectedNavItem), () => { });
      }
      else if (InspNavList.Count > 0)
      {
        // With nothing selected, starts from the first page after header 0; this is the path
        // Initialized takes.
        var p = InspNavList.GetNextPage(InspNavList[0]);
        if (p != null)
        {
          SetSelectedNavItemAsync(p, () => { });
        }
      }
    }

    internal void OnShowSublimitEditor()
    {
      // Relays the wrapper model's sublimit request to this presenter's subscribers; nothing
      // happens when there are none.
      var pSS = this.ShowSublimitEditor;
      if (pSS != null)
      {
        pSS();
      }
    }
  }
}
