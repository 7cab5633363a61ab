using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Interop;

using Core.Busi.SmartObjects;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.UI;
using Core.Sys;
using Core.Win32;
using Core.MP.Presenter;
using Core.Data;
using Core.UI.Reporting;
using Core.MP.ViewModel;
using Ixrerio.Busi;
using Ixrerio.Busi.Collaboration;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using static Ixrerio.Data.Access;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.Rpt.DataParse;
using Ixrerio.UI.Contact;
using Ixrerio.UI.DataTransfer;
using Ixrerio.UI.EWD;
using Ixrerio.UI.Global;
using Ixrerio.UI.Print;
using Ixrerio.UI.Proj;
using Ixrerio.UI.Writer;

namespace XV.UI
{
  public abstract class XVWriter : Writer
  {
    public enum ButtonClicked
    {
      Print,
      ModifyACV,
      Parameters,
      ChangeStatus
    }

    /// <summary>
    /// Page IDs of the pages every writer type reaches from its navigator. Written from 126's XVWriterAB, which
    /// creates them at its own last toolbar ID (1) and the two after it.
    /// </summary>
    public enum NavigatorTabID
    {
      Errors = 1,
      Results,
      Parameters
    }

    #region Private data
    /// <summary>
    /// Per-type page IDs of the drill-down page. That page swaps Back and Next for OK and is
    /// skipped as a return point for OK.
    /// </summary>
    private const int AgriculturalDrillDownPageID = 7;
    private const int CommercialDrillDownPageID = 7;
    private const int CondoABDrillDownPageID = 3;
    private const int ResidentialInterviewDrillDownPageID = 11;
    private const int ResidentialStandardDrillDownPageID = 19;
    private const int ManHomeDrillDownPageID = 3;

    protected bool _currentModeIsInterview = false;
    protected PagesList _xwPageArray = new PagesList();
    private string _focusControl;
    private int _focusPageID;
    protected int _prevNormalNavigationPageID;
    private bool _isAgricultural;
    private bool _isCommercial;
    private bool _isCondoAB;
    private bool _isCondoBWI;
    private bool _isManHome;
    private bool _isResidential = true;
    private bool _okayToNavigateToSamePage = false;
    private XVParamInfo _pParamForm;
    private bool _resultsPageSeen;
    protected int[] _pagesInNavigation;
    private bool _inNavigate;
    private bool _handleCreated;
    private bool _suspendSettingFocusSection;
    private bool _useHomeZipCode;
    private bool _usePropertyZipCode;
    private bool _zipCodeChanged;
    private XVWriterDelegates _wrDel;
    private Control _focusSection;
    private PageErrorInfo _errorInfoPage;
    protected XVData _xvData;
    protected XVProgressForm _xvProgressForm;
    private Core.Busi.VelmeRo.NeedToShutdownHandler _needToShutdownFunction;
    #endregion

    #region Event handlers
    private delegate void ClosedEventHandler();
    #endregion

    #region Constructors
    protected XVWriter()
    {
      _focusControl = "";

      // This call is required by the Windows Form Designer.
      InitializeComponent();
      CreateMenus();
      this.SizeChanged += XVWriter_SizeChanged;
      this.HandleCreated += XVWriter_HandleCreated;
      this.HandleDestroyed += XVWriter_HandleDestroyed;
      _btnPrint.Visible = false; // invisible by default
      _tssPrintImages.Visible = false; // invisible by default
      _rttImagePnl.Width = _tsLanguage.Width + 1;
    }

    void XVWriter_HandleDestroyed(object sender, EventArgs e)
    {
      _handleCreated = false;
    }

    void XVWriter_HandleCreated(object sender, EventArgs e)
    {
      _handleCreated = true;
    }

    void XVWriter_SizeChanged(object sender, EventArgs e)
    {
      if (_nowShowing != null) {
        CenterChildPage((XVWriterChild)_nowShowing);
      }
    }

    #endregion

    #region Startup

    public void Initialize(Core.Busi.VelmeRo.NeedToShutdownHandler needToShutdownFunction)
    {
      _needToShutdownFunction = needToShutdownFunction;
    }

    protected override bool DerivedInitNew()
    {
      SetConversionFlags();

      ClearPLFilter();

      if (!Core.Data.BuildType.IsEldaVio) {
        GetXVData().GetNewSettings(true);
      }
      if (!GetXVData().FillQuestionsFromItemHierarchy(_edpl.PL, false/*redownload*/, true/*fillMissing*/)) {
        return false;
      }
      if (GetUseDefaults()) {
        SetDefaultInterviewer();
        GetXVData().SetInitialDefaults();
      }

      SaveMasterInformation(false);

      _edpl.SaveAsync((retVal, error) =>
        {
          if (!string.IsNullOrEmpty(error)) {
            MessageBoxOld.SeriousError(this, error);
          }
        });

      return true;
    }

    /// <summary>
    /// Called when the writer is loading an existing estimate
    /// </summary>
    /// <returns></returns>
    protected override bool DerivedInit()
    {
      ClearPLFilter();

      // The worksheet start-up setting decides the mode for existing estimates.
      CurrentModeIsInterview = _edpl.ED.Xm8State.XTSettings.ResStartupModeWorksheet;
   
      // -- Old conversion code --
      XVDoc xvDoc = GetXVData().NewXVDoc;
      // The conversion notice is shown once, then cleared, and the estimate is marked changed so
      // the cleared flag is saved.
      if (xvDoc.ConvertTagValuationConvertNotify) {
        Core.UI.MessageBoxOld.InfoNoParent(Ixrerio.Data.Res.RS.VALUATION_HAS_BEEN_CONVERTED);
        xvDoc.ConvertTagValuationConvertNotify = false;
        _edpl.ED.Changed = true; 
      }
      // ---------------------------
      // set cur page
      int curPage = GetXVData().CurrentPage;
      GetXVData().CurrentPage = curPage;

      bool usingDefaults = false;
      // read from est data

      bool success = GetXVData().ReadFromEstData();
      CheckVersion(true, false);
      DoUpdate(true);
      
      if (success) {
        GetXVData().FillQuestionsFromItemHierarchy(_edpl.PL, false /*redownload*/, true /*fillMissing*/);
      }

      // If reading fails, an editable estimate falls back to defaults. A read-only one cannot
      // open.
      if (!success) {
        if (GetAccess() == AccessType.READ_WRITE) {
          usingDefaults = true;
          if (GetUseDefaults()) {
            GetXVData().SetInitialDefaults();
          }

          if(!Core.Data.BuildType.IsEldaVio) {
            GetXVData().GetNewSettings(true);
          }
          if (!GetXVData().FillQuestionsFromItemHierarchy(_edpl.PL, false/*redownload*/, true/*fillMissing*/)) {
            return false;
          }
        }
        else {
          MessageBoxOld.WarningNoParent(Ixrerio.Data.XVRes.XVRS.UNABLE_TO_OPEN_VALUATION_READ_ONLY_NOTICE);
          return false;
        }
      }

      if (GetAccess() == AccessType.READ_WRITE) {
        if (!GenerateAndFillTempXVData(usingDefaults)) {
          return false;
        }
      }

      FinishOpen(ProjectCode);

      return true;
    }

    
    /// <summary>
    /// Changes the PL in the estimate if the zip code has changed and match is requested,
    /// changes LME types and jurisdiction as needed
    /// </summary>
    /// <returns></returns>
    protected virtual bool ZipCodeMatching()
    {
      bool success = true;
      // Guards against re-entry. The Yes/No prompt and the price-list dialogs can pump messages
      // and cause another call while the first is still open.
      if (_entrySemaphore) {
        return true;
      }
      _entrySemaphore = true;
      // Matching only runs when the project defaults enable it and a zip change was flagged. The
      // three flags are then reset whatever the user answers, so the prompt is not repeated for
      // the same change.
      if (_edpl.ED.Xm8State.ProjDefaults.ZipCodeMatching) {
        if (GetZipCodeChanged()) {
          if (MessageBoxOld.YesNoQuestion(this, XVRS.IDS_MSG_PROMPT_UPDATE_PL) == DialogResult.Yes) {
            AddressesDoc addrDoc = _edpl.ED.Client.Addresses;
            AddressDoc addrToUse = new AddressDoc();
            // The property address takes precedence over the home address. If neither flag is set,
            // an empty AddressDoc is passed on.
            if (GetUsePropertyZipCode()) {
              addrDoc.Get("Property", out addrToUse);
            }
            else if (GetUseHomeZipCode()) {
              addrDoc.Get("Home", out addrToUse);
            }

            success = SetPriceListFromZipCode(this, addrToUse.Country, addrToUse.Postal, _wrDel);
          }
          
          SetZipCodeChanged(false);
          SetUsePropertyZipCode(false);
          SetUseHomeZipCode(false);
        }
      }

      _entrySemaphore = false;
      return success;
    }

    /// <summary>
    /// Called when writing the contents of a worksheet form out to an XDF file
    /// </summary>
    /// <param name="firstTime"></param>
    /// <returns></returns>
    public abstract bool GenerateAndFillTempXVData(bool firstTime);
    public abstract void SetConversionFlags();
    #endregion

    #region "Helper methods"
    protected bool CheckVersion(bool startUp, bool toCompleted)
    {
      if (!GetXVData().PromptForNewVersionCalculations) {
        return true;
      }

      bool changed = false;

      // A version change counts only when both version strings parse as integers and the created
      // version is lower than the current one. Any parse failure counts as unchanged.
      int estVer;
      int curVer;
      if (SysConvert.StringToInt(_edpl.ED.Info.GetVersionCreated(), out estVer)
        && SysConvert.StringToInt(_edpl.ED.Info.Version, out curVer)
        && estVer < curVer) {
        changed = true;
      }

      if (!changed) {
        return true;
      }

      // startup or completed decision required
      string msg;
      // At startup the message is informational and the method always returns true. Otherwise the
      // user's Yes/No decides.
      if (startUp) {
        msg = XVRS.VERSION_CHANGED_START_UP_MESSAGE;
        MessageBoxOld.InfoNoParent(msg);
        return true;
      }

      if (toCompleted) {
        msg = XVRS.VERSION_CHANGED_STATUS_COMPLETED_PROMPT;
        return (MessageBoxOld.YesNoQuestionNoParent(msg) == DialogResult.Yes);
      }

      msg = XVRS.VERSION_CHANGED_STATUS_IN_PROGRESS_PROMPT;
      return (MessageBoxOld.YesNoQuestionNoParent(msg) == DialogResult.Yes);
    }

    private void ClearPLFilter()
    {
      // needed for matching pl filter
      if (_edpl.PL == null) {
        return;
      }

      if (String.IsNullOrEmpty(_edpl.ED.Prm.PLFilterSelection)) {
        return;
      }

      _edpl.TradesModified("");
    }

    public void ScrollControl(Control ctrl)
    {
      _childPnl.ScrollControlIntoView(ctrl);
    }
    #endregion

    #region Menu
    protected override void SetupMenus()
    {
      CreateMenus();
    }

    // Abstract Methods
    protected abstract bool CurrentPageCanImportExport { get; }
    protected abstract void SetupNavAndWindowMenu();
    protected abstract void _miWalkCalcBranch_Click(object sender, EventArgs e);

    private MenuItem _miDebug;
    private MenuItem _miViewCalcResults;
    private MenuItem _miDumpIH;
    private MenuItem _miRetrieveIH;
    private MenuItem _miEditReport;
    private MenuItem _miTestAB;
    private MenuItem _miTestXML;
    private MenuItem _miCrash;
    private MenuItem _miWalkCalcBranch;
    protected MenuItem _miBack;
    protected MenuItem _miNext;
    private MenuItem _sepImportExport;
    protected MenuItem _miImportClient;
    private MenuItem _miExportClient;
    protected MenuItem _miAdmin;

    private void CreateMenus()
    {
      if (Core.Data.DebugMode.ShowDebugMenuInVal) {
        if (_miDebug == null) {
          _miDebug = new MenuItem();
        }
        else {
          _miDebug.MenuItems.Clear();
        }
      }

      _menu.MenuItems.Clear();
      if (Core.Data.DebugMode.ShowDebugMenuInVal) {
        _menu.MenuItems.AddRange(
            new MenuItem[] {this._miEstimate,
                     this._miView,
                     this._miTools,
                     this._miDebug,
                     this._miWindow,
                     this._miLanguage,
                     this._miHelp});
      }
      else {
        _menu.MenuItems.AddRange(
            new MenuItem[] {this._miEstimate,
                     this._miView,
                     this._miTools,
                     this._miWindow,
                     this._miLanguage,
                     this._miHelp});
      }

      _miEstimate.Text = "Val&uation";
      _miChangeStatus.Shortcut = Shortcut.CtrlR;
      _miChangeStatus.Text = "R&esults/Status...";

      _viewMenu.MenuItems.Clear();
      _viewMenu.MenuItems.AddRange(
          new MenuItem[] {this._miTotalBar});

      SetupToolsMenu();


      _miBack = new MenuItem();
      _miBack.Name = "_miBack";
      _miBack.Text = "Back";
      _miBack.Click += _miBack_Click;
      _miBack.Shortcut = Shortcut.AltLeftArrow;

      _miNext = new MenuItem();
      _miNext.Name = "_miNext";
      _miNext.Text = "Next";
      _miNext.Click += _miNext_Click;
      _miNext.Shortcut = Shortcut.AltRightArrow;

      // Window menu
      _miWindow.MenuItems.Clear();
      _miWindow.MenuItems.AddRange(new MenuItem[] { this._miBack, this._miNext });

      // Setup menu indices for toggle
      _miTotalBar.Index = 0;
      _miViewSep1.Index = 1;
      _miCalculator.Index = 0;

      // Debug menu
      if (Core.Data.DebugMode.ShowDebugMenuInVal) {
        _miDebug.Text = "*Debugging*";

        _miViewCalcResults = new MenuItem();
        _miViewCalcResults.Name = "_miViewCalcResults";
        _miViewCalcResults.Text = "View Calculation Results";
        _miViewCalcResults.Click += _miViewCalcResults_Click;

        _miDumpIH = new MenuItem();
        _miDumpIH.Name = "_miDumpIH";
        _miDumpIH.Text = "Dump Item Hierarchy";
        _miDumpIH.Click += _miDumpIH_Click;

        _miRetrieveIH = new MenuItem();
        _miRetrieveIH.Name = "_miRetrieveIH";
        _miRetrieveIH.Text = "Retrieve Item Hierarchy";
        _miRetrieveIH.Click += _miRetrieveIH_Click;

        _miEditReport = new MenuItem();
        _miEditReport.Name = "_miEditReport";
        _miEditReport.Text = "Edit Report";
        _miEditReport.Click += _miEditReport_Click;

        _miTestAB = new MenuItem();
        _miTestAB.Name = "_miTestAB";
        _miTestAB.Text = "Test Answer Base";
        _miTestAB.Click += _miTestAB_Click;

        _miTestXML = new MenuItem();
        _miTestXML.Name = "_miTestXML";
        _miTestXML.Text = "Test XML";
        _miTestXML.Click += _miTestXML_Click;

        _miCrash = new MenuItem();
        _miCrash.Name = "_miCrash";
        _miCrash.Text = "Crash Jalterel (to test recovery)";
        _miCrash.Click += _miCrash_Click;

        _miWalkCalcBranch = new MenuItem();
        _miWalkCalcBranch.Name = "_miWalkCalcBranch";
        _miWalkCalcBranch.Text = "Walk Calculation Branch";
        _miWalkCalcBranch.Click += _miWalkCalcBranch_Click;

        _miDebug.MenuItems.AddRange(
            new MenuItem[] {this._miViewCalcResults, this._miDumpIH,
                     this._miRetrieveIH, this._miEditReport, this._miTestAB, this._miTestXML, this._miCrash, this._miWalkCalcBranch});
      }

      // 'Lang' replacement must be done after all menus & submenus are set up
      Core.UI.FormBase.ReplaceLanguage("xv_mainmenu", _menu);
      Core.UI.FormBase.ReplaceLanguage("xv_view", _viewMenu);
      Core.UI.FormBase.ReplaceLanguage("xv_tools", _toolsMenu);

      SetupNavAndWindowMenu();
    }

    // Event handlers
    
    void _okBtn_Click(object sender, EventArgs e)
    {
      int curID = GetXVData().CurrentPage;
      Navigate(NavigateCommand.NAVIGATE_PREV, curID);
      UncheckCurrentToolBarItem();
      _scrollTimer.Start();
    }
    #endregion

    #region Language
    protected override void ChangeLanguage(string culture)
    {
      ChangingLanguage = true;

      // The data is saved before the culture is switched, and the writer is then fully reset to
      // reload under the new culture.
      XVProgressForm progForm = XVProgressForm.ShowModeless(RS.REFRESHING_LANGUAGE, RS.IXRERIO_PLEASE_WAIT + RS.THIS_MAY_TAKE_SEVERAL_MINUTES, XVRS.SAVING_VALUATION);

      SaveData();
      LoadAndSaveDates();

      _edpl.SetCulture(culture);

      progForm.SetLine2Text(RS.RESTARTING_ESTIMATE);
#if false // No part holds the writer's FullReset (056's Writer has none; its Reset is private to Init): the pages keep the old culture/symbol until the estimate is reopened.
      FullReset();
#endif
      progForm.Close();
      progForm.Dispose();
    }

    protected abstract void LoadAndSaveDates();
    #endregion

    #region Currency
    protected override void ChangeCurrency(CurrencyDoc currency)
    {
      _edpl.ED.Info.Currency = currency.ID;

      // A full reset happens only when the symbol actually changes.
      if (CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol != currency.Symbol) {
        CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol = currency.Symbol;
#if false // No part holds the writer's FullReset (056's Writer has none; its Reset is private to Init): the pages keep the old culture/symbol until the estimate is reopened.
        FullReset();
#endif
      }
    }

    #endregion
    #region ToolBar
    protected virtual void UncheckCurrentToolBarItem()
    {
      throw new Exception("UncheckCurrentToolBarItem not implemented in child");
    }

    public virtual void CheckParametersItem(int id)
    {
      throw new Exception("CheckParametersItem not implemented in child");
    }

    protected virtual void AddToolBar()
    {
      throw new Exception("AddToolBar not implemented in child");
    }

    protected abstract void ShowPrintToolbarButton(bool show);
    protected abstract void ShowModifyACVToolbarButton(bool show);
    protected abstract void ShowChangeStatusToolbarButton(bool show);
    #endregion
    #region Debug

    void _miNext_Click(object sender, EventArgs e)
    {
      int curID = GetXVData().CurrentPage;
      Navigate(NavigateCommand.NAVIGATE_NEXT, curID);
    }


    void _miBack_Click(object sender, EventArgs e)
    {
      int curID = GetXVData().CurrentPage;
      Navigate(NavigateCommand.NAVIGATE_PREV, curID);
    }

    protected void _miCrash_Click(object sender, EventArgs e)
    {
      Array _junkArray = null;
      int _junkLen = _junkArray.Length;
      _junkLen += 1;
    }

    protected virtual void _miTestXML_Click(object sender, EventArgs e)
    {
      // convert from memory
      XVDoc xvDoc = new XVDoc();
      ConvertXVToDoc(xvDoc);

      // save
      xvDoc.Save(@"c:\testXV.xml", false);
    }

    protected virtual void _miTestAB_Click(object sender, EventArgs e)
    {

    }

    protected virtual void _miEditReport_Click(object sender, EventArgs e)
    {
    }

    protected virtual void _miRetrieveIH_Click(object sender, EventArgs e)
    {
      _xvData.RetrieveItemHierarchy();
    }

    protected virtual void _miDumpIH_Click(object sender, EventArgs e)
    {
      _xvData.DumpItemHierarchy();
    }

    protected virtual void _miViewCalcResults_Click(object sender, EventArgs e)
    {
#if false // XVCalcResultsForm (the calculation-results view) is in no part.
      using (XVCalcResultsForm viewCalcs = new XVCalcResultsForm()) {
        viewCalcs.Initialize("", _xvData.FinalCalcResults);
        viewCalcs.ShowDialog(this);
      }
#endif
    }
    #endregion
    #region Import client
    private void OnImportClientClicked(object sender, EventArgs e)
    {
      ImportClient();
    }

    private void ImportClient()
    {
      AdministrativeSmartlistModel slModel = new AdministrativeSmartlistModel(Core.MP.Model.SmartListModel.SmartListIDEnum.CLIENTS);
      slModel.Initialize(Ixrerio.Interface.ITables.ContactTypeEnum.Client, _xvData.Xm8State, _xvData.EstData.Translator, new string[] { string.Empty }, Core.MP.Model.SmartListModel.SLFlags.SL_NONE);
      ContactSmartListPresenter presenter = new ContactSmartListPresenter(slModel);
      
      SmartListPresenter spres = presenter.SlPresenter;

      EventHandler okHandler;
      // The handler is kept in a local variable so the close callback can unsubscribe the same
      // delegate.
      spres.OkButtonClick += okHandler = (o, e) => { LoadImportClientInfoAsync(presenter.SelectedType); };

      ContactPresenterClosed += () =>
      {
        // to prevent a memory leak, remove the OkButtonClick handler before performing clean-up
        if (okHandler != null) {
          presenter.SlPresenter.OkButtonClick -= okHandler;
        }

        presenter.CleanUpPresenter();
      };

      ContactSmartListView lView = new ContactSmartListView();
      lView.Initialize(presenter);
      // The close callbacks run once and are then dropped, so the handlers for one dialog do not
      // build up across later imports.
      lView.Closed += (o, e) => { if (_contactPresenterClosed != null) _contactPresenterClosed(); _contactPresenterClosed = null; };
      lView.SetOwner(this);
      lView.ShowDialog();
    }

    private void LoadImportClientInfoAsync([CanBeNull]string code)
    {
      if (code != null)
        _xvData.EstData.Xm8Tables.Contact.SelectDocAsync(Ixrerio.Interface.ITables.ContactTypeEnum.Client, code, (bytes) =>
        {
          ContactDoc oldDoc = new ContactDoc();
          // If the contact cannot be loaded, an empty client is assigned. The import still
          // overwrites the client and marks the estimate changed.
          if (bytes != null && oldDoc.Load(bytes, true))
            oldDoc = oldDoc.GetDocBasedOnType();
          else
            oldDoc = new ContactDoc();
          ClientDoc tmpDoc = new ClientDoc(oldDoc);
          _xvData.EstData.Client.Assign(tmpDoc);
          SetChanged(true);
          LoadPageDataSpecial();
        });
    }
    #endregion
    #region Export client
    public bool ExportClient(System.Windows.Forms.IWin32Window parent)
    {
      ClientDoc cd = _edpl.ED.Client;
      // An empty client name blocks export.
      if (cd.Name.Length == 0) {
        MessageBoxOld.Warning(parent, RS.EW_EMPTY_CLIENT);
        return false;
      }

      IContact contact = _edpl.ED.Xm8Tables.Contact;
      // A code is derived from the client name with length 5. The document is written only when
      // AddIfNotExist returns true, but the code message is shown either way.
      string code = contact.GenerateCode(ContactTypeEnum.Client, cd.Name, 5);
      if (contact.AddIfNotExist(ContactTypeEnum.Client, code)) {
        ClientDoc tmpDoc = new ClientDoc(cd);
        tmpDoc.QuickCode = code;
        contact.UpdateDoc(ContactTypeEnum.Client, code, tmpDoc);
      }
      MessageBoxOld.Info(parent, RS.EW_CLIENT_INFO(code));
      return true;
    }

    private void OnExportClientClicked(object sender, EventArgs e)
    {
      SavePageDataSpecial();
      ExportClient(this);
    }
    #endregion
    #region Tools
    protected abstract void SavePageDataSpecial();
    protected abstract void LoadPageDataSpecial();
    protected abstract ValuationType GetDataType();
    public abstract int GetNextChildID(int fromID);
    public abstract int GetPrevChildID(int fromID);

    private void SetupToolsMenu()
    {
      _miCalculator = new MenuItem();
      _miCalculator.Name = "_miCalculator";
      _miCalculator.Text = "&Calculator";
      _miCalculator.MergeOrder = 1;
      _miCalculator.Click += OnCalculatorClick;

      _sepImportExport = new MenuItem("-");
      _sepImportExport.MergeOrder = 4;

      _miImportClient = new MenuItem();
      _miImportClient.Name = "_miImportClient";
      _miImportClient.Text = "Import Client Information";
      _miImportClient.MergeOrder = 5;
      _miImportClient.Click += OnImportClientClicked;

      _miExportClient = new MenuItem();
      _miExportClient.Name = "_miExportClient";
      _miExportClient.Text = "Export Client Information";
      _miExportClient.MergeOrder = 6;
      _miExportClient.Click += OnExportClientClicked;

      _toolsMenu.MenuItems.Clear();
      _toolsMenu.MenuItems.AddRange(new MenuItem[] {
        _miCalculator,
        _sepImportExport,
        _miImportClient,
        _miExportClient});
    }

    protected void SetImportExportVisible(bool visible)
    {
      _sepImportExport.Visible = visible;
      _miImportClient.Visible = visible;
      _miExportClient.Visible = visible;
    }

    protected void SetupForDrillDownPage(bool isDrillDown)
    {
      _miNext.Visible = !isDrillDown;
      _miBack.Visible = !isDrillDown;
      MenuItem sep = FindBackNextSeparator();
      if (sep != null) {
        sep.Visible = !(isDrillDown);
      }
      _backBtn.Visible = !isDrillDown;
      _nextBtn.Visible = !isDrillDown;
      _okBtn.Visible = isDrillDown;
    }

    protected virtual bool IsDrillDownPage(int pageID)
    {
      // The type flags are checked in this order. _isResidential starts as true, so a writer whose
      // flags are never set uses the residential drill-down IDs.
      if (_isAgricultural) {
        return (pageID == AgriculturalDrillDownPageID);
      }
      if (_isCommercial) {
        return (pageID == CommercialDrillDownPageID);
      }
      if (_isCondoAB) {
        return (pageID == CondoABDrillDownPageID);
      }
      if (_isResidential || _isCondoBWI) {
        if (_currentModeIsInterview) {
          return (pageID == ResidentialInterviewDrillDownPageID);
        }
        return (pageID == ResidentialStandardDrillDownPageID);
      }
      if (_isManHome) {
        return (pageID == ManHomeDrillDownPageID);
      }
      return false;
    }

    private MenuItem FindBackNextSeparator()
    {
      // The separator is assumed to sit directly before Back in the Window menu. If it is missing,
      // null is returned.
      int sepIndex = _miWindow.MenuItems.IndexOf(_miBack) - 1;
      if (sepIndex >= 0) {
        MenuItem sep = _miWindow.MenuItems[sepIndex];
        if (sep.Text.StartsWith(@"-")) {
          return sep;
        }
      }
      return null;
    }
    #endregion

    #region Delegates
    protected override void DerivedSetupDelegates()
    {
      XVWriterDelegates deleg = XVWritDelegates;
      deleg.Navigate = Navigate;
      deleg.SetChanges = base.SetChanges;
    }

    protected override void DerivedDestroyDelegates()
    {
      XVWriterDelegates deleg = XVWritDelegates;
      deleg.Navigate = null;
    }
    #endregion

    #region ---- Saveas ----

    /// <summary>
    /// Save As has two paths. For a non-V2 project, a copy is written under the new code and this
    /// session then switches back to the original code. For a V2 project, the open estimate itself
    /// is renamed.
    /// </summary>
    protected override void DoSaveAs()
    {
      string estimateCode = ProjectCode;

      // possibly remove the lock indicator from the code. Rather not have it duplicated.
      if (_xvData.EstData.Xm8State.IsAvailable(AvailableEnum.CODE_VALIDATION_REMOVE_LOCK_INDICATOR)) {
        // When the lock-indicator option is available, the last character of the code is dropped
        // before it is offered as the default name. For example, "ABC123L" becomes "ABC123".
        estimateCode = estimateCode.Substring(0, estimateCode.Length - 1);
      }

      string originalCode = ProjectCode;

      string saveAsCode;
      DialogResult result;
      ProjectType projType;

      using (XVSaveAsForm saveAs = new XVSaveAsForm()) {
        saveAs.Initialize(_edpl.ED.Xm8State, estimateCode, true);

        result = saveAs.ShowDialog(this);
        projType = saveAs.ProjectType;
        saveAsCode = saveAs.SaveAsCode;
      }

      if (result == DialogResult.OK) {
        IEstimate estTable = _edpl.ED.Xm8Tables.Estimate;
        string profile = estTable.Profile;
        // put a lock on the name
        string[] lockedEstimates;
        // The target code is locked before anything is written. If the lock cannot be taken, the
        // method stops without changing the estimate. The lock is released at the end of both
        // paths.
        if (!estTable.Lock(profile, saveAsCode, LockTypeEnum.EST_MGMT, null, out lockedEstimates)) {
          string msg = XVRS.VAL_SAVE_AS_CANT_LOCK_PROMPT;
          MessageBoxOld.Warning(this, msg);
          return;
        }

        if (projType != ProjectType.Valuation) {
          // The final value is recalculated before copying only when the estimate is editable and
          // marked dirty. If validation fails, the user may still go on, and the copy then keeps
          // the stale totals.
          if (base.GetAccess() == AccessType.READ_WRITE && GetXVData().FinalNeedsRefresh) {
            SavePageData(false);
            ValidateAll();
            bool foundNoErrors = (ErrorInfoAll == null);
            if (foundNoErrors)
              CalculateFinalValuation();
            else {
              // ask the user whether to go on despite the validation errors
              string calcChangedMessage = XVRS.VALUATION_TOTALS_CANNOT_BE_CALCULATED_PROMPT;
              DialogResult dialogResult = MessageBoxOld.OKCancelQuestion(this, calcChangedMessage);
              if (dialogResult == DialogResult.Cancel) {
                estTable.Unlock(profile, saveAsCode);
                return;
              }
            }
          }

          // These fields are changed only for the copy being saved. Type, code and notes are
          // restored after SaveAsync starts, while AsgnCode and Status keep their new values.
          _edpl.ED.Info.ProjType = projType;
          _edpl.ED.Info.ProjCode = saveAsCode;
          _edpl.ED.Info.AsgnCode = "";
          _edpl.ED.Info.Status = ProjectStatus.InProgress;
          _edpl.ED.Info.ValuationType = GetDataType();

          _edpl.ED.ResetExternalLinks();

          // de-reference the project notes
          string prevNote = _edpl.ED.Info.Notes;
          string modNote = XVRS.ESTIMATE_ORIGINALLY_VALUATION + " ";
          if (IsAgricultural)
            modNote += XVRS.AGRICULTURAL_ + " ";
          else if (IsCommercial)
            modNote += XVRS.COMMERCIAL_ + " ";
          else if (IsCondoAB)
            modNote += XVRS.CONDO_UNIT___AS_BUILT_ + " ";
          else if (IsCondoBWI)
            modNote += XVRS.CONDO_UNIT___BARE_WALLS_IN_ + " ";
          else if (this.IsManHome)
            modNote += XVRS.MANUFACTURED_HOMES_ + " ";
          else
            modNote += XVRS.RESIDENTIAL_ + " ";
          modNote += XVRS.VALUATIONDOT;

          // The smoothing factor is stored as a fraction. For example, 0.05 is passed as 5 to the
          // percent message.
          if (GetXVData().LastSmoothingFactor > 0) {
            modNote += XVRS.LINE_ITEM_PRICES_FACTORED_0PERCENT_FOR_OVERALL_QUALITY(GetXVData().LastSmoothingFactor * 100);
          }
          _edpl.ED.Info.Notes = modNote;
          
          SavePageData(false); 
          SaveMasterInformation();
          // Invalid phones are removed and invalid postal codes blanked on the live client data
          // before the copy is saved.
          RemoveInvalidPhoneAndZips();

          _edpl.SaveAsync((retVal, error) => {
            if (!string.IsNullOrEmpty(error)) {
              MessageBoxOld.SeriousError(this, error);
            }
          });

          // restore the project changes notes and type
          _edpl.ED.Info.ProjType = ProjectType.Valuation;
          _edpl.ED.Info.ProjCode = originalCode;
          _edpl.ED.Info.Notes = prevNote;
          // change val name watches for timed backups
          ChangeValName(_edpl.ED.Info.ProfileCode, originalCode, saveAsCode);
        }
        else {
          SavePageData(false);
          SaveMasterInformation();
          // On the V2 path the estimate is no longer treated as new. Its change flag is cleared
          // before the rename, so the title loses the asterisk.
          _edpl.ED.NewProject = false;
          SetChanged(false);

          _edpl.ED.Info.ProjCode = saveAsCode;
          _edpl.SaveAsync((retVal, error) => {
            if (!string.IsNullOrEmpty(error)) {
              MessageBoxOld.SeriousError(this, error);
            }
          });

          ChangeValName(_edpl.ED.Info.ProfileCode, originalCode, _edpl.ED.Info.ProjCode);

          CheckForEstimateOutsideSmartListFilter();
          UpdateTitle();
        }

        estTable.Unlock(profile, saveAsCode);
        // A copy that is not in a completed state becomes editable again in this session.
        if (!IsComplete(_edpl.ED.Info.Status) && _edpl.ED.IsReadOnly()) {
          SetAccess(AccessType.READ_WRITE);
        }
        _edpl.ED.Info.AsgnCode = "";
      }
    }


    private void RemoveInvalidPhoneAndZips()
    {
      RemoveInvalidPhones();
      RemoveInvalidZips();
    }

    private void RemoveInvalidPhones()
    {
      PhoneDoc phoneDoc;
      if (_edpl.ED.Client.ContactMethods.GetFirstPhone(out phoneDoc)) {
        do {
          string phone = phoneDoc.Phone;
          if (!PhoneFormatting.ValidatePhone(phoneDoc.Format, phone)) {
            _edpl.ED.Client.ContactMethods.RemovePhone(phoneDoc);
          }
        } while (_edpl.ED.Client.ContactMethods.GetNextPhone(phoneDoc, out phoneDoc));
      }
    }

    private void RemoveInvalidZips()
    {
      AddressDoc addrDoc;
      if (_edpl.ED.Client.Addresses.GetFirst(out addrDoc)) {
        do {
          string zip = addrDoc.Postal;
          if (!AddressDoc.IsPostalCodeValidForXV(zip, addrDoc.Country)) {
            addrDoc.Postal = "";
          }
        } while (_edpl.ED.Client.Addresses.GetNext(addrDoc, out addrDoc));
      }
    }

    private void ChangeValName(string profile, string oldName, string newName)
    {
      if (_emDel != null) {
        EstBackup.RemoveTimedBackup(oldName, _edpl.ED.Info.ProfileCode);
      }
    }
    #endregion

    #region ---- Status ----
    public virtual bool GetUseDefaults()
    {
      return true;
    }

    public override bool GoStatus()
    {
      return true;
    }

    private bool DoECSDownload()
    {
      EstData estMan = _edpl.ED;
      string claimNum = estMan.Adm.CoverageLossInfo.GetClaimUnformatted(estMan.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.CLAIM_NUMBER_HAS_UNLIMITED_NUMBER_OF_CHARACTER));

      if (ValidProjData.CheckValidClaimNum(claimNum, estMan.Xm8State, estMan.Info.IsAsgn) != 0) {
        MessageBoxOld.Warning(this, RS.SYSINFO_TOL_CLAIM_INCOMPLETE);
        return false;
      }

      string projCode = estMan.Info.ProjCode;
      string profile;
      if (!estMan.Xm8State.ChangeProfile("2T", out profile)) {
        return false;
      }

      // Get downloaded ADMIN_ECS_DESC info
      string err = string.Empty;

      // Real claims download the admin data from ECS. Test claims skip the network and get
      // placeholder data from CreateDummyDownloadInfo.
      if (!ImportECS.IsTestClaim(claimNum)) {
        AdminReqDoc doc = new AdminReqDoc();
        AdminReqClaimNumDoc adminReqDoc = new AdminReqClaimNumDoc();
        adminReqDoc.ClaimNumber = claimNum.ToUpper();
        doc.Add(adminReqDoc);
        using (new WaitIndicator()) {
          string url = ImportECS.GetECSUrl(estMan.Xm8State);
          ECSClient xceb = new ECSClient(url, doc);
          if (xceb.Download()) {
            XactDoc result = new XactDoc();
            if (xceb.GetResultDocument(ref result)) {
              if (ImportECS.ECSAdminDownloaded(claimNum, result, ref err)) {
                if (ImportECS.FillECSEstimate(estMan.Xm8State, result, projCode, claimNum, estMan, false, ref err)) {
                  if (estMan.Info.SystemID.Length != 0) {
                    IsForceClose = true;
                    if (_xvData.FinalNeedsRefresh) {
                      CalculateFinalValuation();
                      _xvData.WriteToEstData();
                    }

                    AdminObjParams adminParam = new AdminObjParams(estMan.Xm8State, estMan, true, false,
                                                                   _emDel != null ? _emDel.XnetConnectResults : null);

                    // The estimate lock is released before the admin smart objects are created,
                    // and the writer is set to force-close.
                    estMan.Xm8Tables.Estimate.Unlock(estMan.Info.ProfileCode, estMan.Info.ProjCode);                    
                    XfrXactNet.CreateAdminSmartObjs(adminParam);
                    return true;
                  }
                  // The download was filled but returned no system ID, so page data is marked
                  // unsaved and the method returns false.
                  PageDataSaved = false;
                }
                else {
                  MessageBoxOld.Warning(this, RS.ADMDL_DOWNLOAD_FAILED(err));
                }
              }
              else {
                MessageBoxOld.Warning(this, RS.ADMDL_DOWNLOAD_FAILED(err));
              }
            }
          }
        }
        return false;
      }

      CreateDummyDownloadInfo();
      return true;
    }

    private void CreateDummyDownloadInfo()
    {
      _edpl.ED.Info.DateTimeDownload = _edpl.ED.Info.DateTimeCreated;
      SavePageData(false); 
      PageDataSaved = true;
      _edpl.ED.Info.XactnetAddr = SmartObject.XactNetHome;

      _edpl.ED.Info.AsgnCode = "SFADASG";
      _edpl.ED.Info.SystemID = "00000000";
      _edpl.ED.Info.TestFlag = true;

      ClientDoc clientDoc = new ClientDoc(_edpl.ED.Contacts);

      AddressDoc addr;
      clientDoc.Addresses.Get("Property", out addr);

      AddressDoc tmpAddrDoc = new AddressDoc();
      tmpAddrDoc.Type = "Property";

      if (addr != null && addr.Street.Length != 0) tmpAddrDoc.Street = addr.Street;
      if (addr != null && addr.City.Length != 0) tmpAddrDoc.City = addr.City;
      // not doing this makes certain state abbreviations change into their US equivalents.
      if (addr != null && addr.State.Length != 0) {
        CountryType stateCountry = State.GuessCountryFromStateAbbrev(CountryProductType.US, CountryType.USA, addr.State);
        if (CountryType.USA != stateCountry)
          tmpAddrDoc.State = string.Empty;
        else
          tmpAddrDoc.State = addr.State;
      }
      tmpAddrDoc.PostalUnformatted = "00000";
      tmpAddrDoc.Country = CountryType.USA;

      clientDoc.Addresses.Add(tmpAddrDoc);

      _edpl.ED.Contacts.Client.Assign(clientDoc);
      _edpl.ED.Changed = true;

      XfrXactNet.QueueUpAdminSmartObjs(_edpl.ED.Xm8State, _edpl.ED, false, false, _emDel != null ? _emDel.XnetConnectResults : null);

      IsForceClose = true;
      if (_xvData.FinalNeedsRefresh) {
        CalculateFinalValuation();
        _xvData.WriteToEstData();
      }
    }

    public override bool GoAdminDownload()
    {
      string str;
      if (!ProjectUtils.ValidateRemoteServerVersion(_edpl.ED.Xm8State, _emDel != null ? _emDel.XnetConnectResults.XfrDelegates.RemoteServerIsPreviousVersionFunction : null, out str)) {
        MessageBoxOld.Info(this, str);
        return false;
      }
      ProjInfoDoc infoDoc = GetEDPL().ED.Info;
      if ((_edpl.ED.Xm8State.CompanyType == CompanyTypeEnum.HOMEOWNERS_INSURANCE) && (!infoDoc.IsAsgn) && (infoDoc.SystemID.Length == 0)) {
        string comment = RS.ADMIN_DOWNLOAD_RESTART(RS.GLOBAL_ECS_DOWNLOAD);
        // The download runs only for homeowners companies on an estimate that is not an assignment
        // and has no system ID, and only after the user agrees. All other cases return true
        // without downloading.
        return ((MessageBoxOld.YesNoQuestion(this, comment) == DialogResult.Yes) && DoECSDownload());
      }
      return true;
    }
    #endregion

    #region Work Task Server Messages
    protected override Ixrerio.UI.EWD.WriterDelegates WDelegates
    {
      get { return XVWritDelegates; }
    }

    private XVWriterDelegates XVWritDelegates
    {
      get
      {
        // Created lazily with the shutdown callback. Initialize must run before first use, or the
        // callback captured here is null.
        if (_wrDel == null) {
          _wrDel = new XVWriterDelegates(_needToShutdownFunction);
        }
        return _wrDel;
      }
    }

    #endregion

    protected override void UIExchange_EstUICommunicate(object sender, EstUICommunicateEventArgs e)
    {
      if (InvokeRequired) {
        // Messages may arrive on another thread, so the handler re-posts itself onto the UI
        // thread.
        this.Invoke(new EstUICommunicateEventHandler(this.UIExchange_EstUICommunicate), new object[] { sender, e });
        return;
      }

      switch (e.ID) {
#if false // 125's CSEstUIExchange sends no such message (another version's message set).
        case CommunicateMessage.PL_CHANGED:// controls get updated
          // due to LME changes within PL
          SetChanges(EstChangeFlags.UpdatedRefresh);
          break;
#endif

        case CommunicateMessage.ChangeMarkedGroupings: // MARKSVCHANGE of another version
          SetChanges(EstChangeFlags.GroupingMarks);
          break;

#if false // 125's CSEstUIExchange sends no such message (another version's message set).
        case CommunicateMessage.LINEITEMSTATUSCHANGED: // delete performed
          SetChanges(EstChangeFlags.LineItemWorksheets);
          break;

        case CommunicateMessage.TAXSURCHCHANGED:
          SetChanges(EstChangeFlags.TaxSurchChanged);
          break;

        case CommunicateMessage.TAXRATECHANGE:
          SetChanges(EstChangeFlags.TaxRates);
          break;
#endif

        case CommunicateMessage.PhotosModified: // IMAGESTABCHANGE of another version
          SetChanges(EstChangeFlags.Images);
          break;

        case CommunicateMessage.RefreshGrouping: // ITEMHIERTAB of another version
        case CommunicateMessage.GroupingStructureModified: // IHCHANGE of another version
          {
            SetChanges(EstChangeFlags.Grouping);
            break;
          }
#if false // 125's CSEstUIExchange sends no such message (another version's message set).
        case CommunicateMessage.IHITERATIONREQUESTED:
          {
            _edpl.ED.EstItemsGroupMarks.UnmarkAll();
            // The first element of e.Data holds the item indexes to re-mark. Marking them directly
            // is expected not to raise a further change event.
            int[] removedMarks = (int[])(((object[])e.Data)[0]); //will not raise event
            foreach (int estItemInxr in removedMarks) {
              _edpl.ED.EstItemsGroupMarks.Mark(estItemInxr);
            }
            SetChanges(EstChangeFlags.MarkedLineItemWorksheetsRefresh);
            break;
          }
        case CommunicateMessage.DTAXINFOCHANGE:
          SetChanges(EstChangeFlags.GeneratedLineItemWorksheetsRefresh);
          break;

        case CommunicateMessage.RESTYPECHANGE:
          SetChanges(EstChangeFlags.ResultsSummary);
          break;

        case CommunicateMessage.PHONECHANGE:
          SetChanges(EstChangeFlags.PhoneFormatsChanged);
          break;

        case CommunicateMessage.RESREVIEWCHANGE:
          // Possibly the full use of AllWindowsRefresh is overkill...really
          // it only needs to be the UnitPriceResults page.
          SetChanges(EstChangeFlags.AllWindowsRefresh);
          break;

        case CommunicateMessage.MASTERCHANGE:
        case CommunicateMessage.ASSIGNERCONTROLSCHANGE:
        case CommunicateMessage.PLSWITCHED:
          SetChanges(EstChangeFlags.ResultsSummary);            
          break;
#endif
        case CommunicateMessage.SavePageData: // FINALDIRTYNOTIFYCHANGE of another version
          SavePageData(false);
          GetXVData().WriteToEstData();
          break;

      }
      // The total bar is refreshed after every message, including IDs not handled above.
      DoUpdate(true);
    }

    protected override void _miCalculator_Click(object sender, EventArgs e)
    {
      throw new Exception("The method or operation is not implemented.");
    }

    protected override void _miWindow_Popup(object sender, EventArgs e)
    {
    }

    public Control FocusSection
    {
      get { return _focusSection; }
      set { _focusSection = value; }
    }

    public PageErrorInfo ErrorInfoAll { get; private set; }
    public PageErrorInfo ErrorInfoPage
    {
      get { return _errorInfoPage; }
      set { _errorInfoPage = value; }
    }
    public ErrorsPage ErrorsPageImpl { get; private set; }

    public string ProjectCode
    {
      get { return _edpl.ED.Info.ProjCode; }
    }

    public bool IsResidential
    {
      get { return _isResidential; }
      set { _isResidential = value; }
    }

    public bool IsCommercial
    {
      get { return _isCommercial; }
      set { _isCommercial = value; }

    }

    public bool IsAgricultural
    {
      get { return _isAgricultural; }
      set { _isAgricultural = value; }
    }

    public bool IsCondoBWI
    {
      get { return _isCondoBWI; }
      set { _isCondoBWI = value; }
    }

    public bool IsCondoAB
    {
      get { return _isCondoAB; }
      set { _isCondoAB = value; }
    }

    public bool IsManHome
    {
      get { return _isManHome; }
      set { _isManHome = value; }
    }

    public bool IsReadOnly
    {
      get { return _edpl.ED.IsReadOnly() || IsComplete(_edpl.ED.Info.Status); }
    }

    public bool ChangingLanguage { get; set; }
    public XVParamInfo ParamForm
    {
      get { return _pParamForm; }
      set { _pParamForm = value; }
    }

    public Ixrerio.Interface.ITables.Translator Translator
    {
      get { return GetEDPL().ED.Translator; }
    }
    #region ---- Reprice ----
    /// <summary>
    /// Reprices the estimate
    /// </summary>
    /// <param name="oldPLCode"></param>
    /// <param name="fromMIL"></param>
    /// <returns> 
    ///  0: success
    /// -1; continue
    /// -2: couldn't reopen unchaged estimate
    /// -3: couldn't reopen pl changed estimate
    /// -4: alternate pl cannot be loaded  
    /// </returns>
    public override int RepriceProcess(string oldPLCode, bool fromMIL)
    {
      return WriterPrmWin.XVRepriceProcess(this, _edpl, GetXVData());
    }
    #endregion

    #region IH Utils
    // From top level purpose tree form to disp layer
    public string GetDisplayPurposeDesc(string purposeDesc)
    {
      string dispDesc = "";
      string[] separatingStrings = { " -- " };
      string[] purposeArray = purposeDesc.Split(separatingStrings, StringSplitOptions.RemoveEmptyEntries);
      // Input such as "A -- B" is split into two parts, each translated separately and joined
      // again with " -- ". More than two parts gives an empty string.
      if (purposeArray.Length == 1) {
        dispDesc = Translator.IHEldaVioRealToDisp(purposeArray[0], ProfileCode);
      }
      else if (purposeArray.Length == 2) {
        dispDesc += Translator.IHEldaVioRealToDisp(purposeArray[0], ProfileCode);
        dispDesc += " -- ";
        dispDesc += Translator.IHEldaVioRealToDisp(purposeArray[1], ProfileCode);
      }
      return dispDesc;
    }

    // From top level purpose tree form to real layer
    public string GetRealPurposeDesc(string purposeDesc)
    {
      string realDesc = "";
      string[] separatingStrings = { " -- " };
      string[] purposeArray = purposeDesc.Split(separatingStrings, StringSplitOptions.RemoveEmptyEntries);
      if (purposeArray.Length == 1) {
        realDesc = Translator.IHEldaVioDispToReal(purposeArray[0], ProfileCode);
      }
      else if (purposeArray.Length == 2) {
        realDesc += Translator.IHEldaVioDispToReal(purposeArray[0], ProfileCode);
        realDesc += " -- ";
        realDesc += Translator.IHEldaVioDispToReal(purposeArray[1], ProfileCode);
      }
      return realDesc;
    }

    #endregion
    public override void UpdateWin(int win)
    {
      // Only the first page with a matching WinID is refreshed.
      foreach (XVWriterChild page in _childPnl.Controls) {
        if (page.WinID == win) {
          page.Changes |= EstChangeFlags.All; // UpdatedRefresh of another version
          page.RefreshData();
          break;
        }
      }
    }

    public void SetDefaultInterviewer()
    {
      string name = _edpl.ED.Xm8State.UserLastUsed.XVInterviewer;
      EstimatorDoc estDoc = _edpl.ED.Contacts.Estimator;

      // An empty or unknown last-used interviewer leaves the estimator blank.
      if (name.Length == 0) {
        estDoc.Assign(new EstimatorDoc());
        return;
      }

      IContact contacts = _edpl.ED.Xm8Tables.Contact;
      ContactDoc doc;
      if (contacts.SelectDoc(ContactTypeEnum.ADMIN_ASSIGNER_DESC, name, out doc)) {
        estDoc.Assign(doc);
      }
      else {
        estDoc.Assign(new EstimatorDoc());
      }
    }

    public void SetInitialStatus()
    {
      ProjectStatus status = _edpl.ED.Info.Status;
      // Opening an estimate in any of these states puts the UI into completed mode. An archived
      // estimate reopens as in progress.
      if ((status == ProjectStatus.Completed) ||
          (status == ProjectStatus.Downloaded) ||
          (status == ProjectStatus.Received) ||
          (status == ProjectStatus.Uploaded) ||
          (status == ProjectStatus.VOICE) ||
          (status == ProjectStatus.INOUTBOX)) {
        SetEstimateCompletedStatus(true);
      }
      else if (status == ProjectStatus.Archived) {
        // change status archived to in progress
        // because we are opening a fresh estimate again to modify
        _edpl.ED.Info.Status = ProjectStatus.InProgress;
      }

      // if the assignment initial stamp is different then update it
      if (_edpl.ED.Info.IsAsgn) {
        // Assignment stamps are refreshed only when a stamp is stored and it differs from the
        // check-point price list record.
        string cptStamp = _edpl.ED.Info.Stamp;
        if (cptStamp.Length != 0) {
          string cptLE = _edpl.ED.Prm.CheckPointPriceList;
          if (IsPriceListStampChanged(_edpl.ED, cptLE, cptStamp)) {
            if (UpdatePriceListStamp(cptLE, ref cptStamp)) {
              _edpl.ED.Info.Stamp = cptStamp;
            }
          }
        }
      }
    }

    private static bool IsPriceListStampChanged(EstData estData, string plCode, string stamp)
    {
      // An empty stamp never counts as changed. A missing price list record also returns false.
      if (stamp.Length == 0) {
        return false;
      }

      PriceListRecord record;
      if (estData.Xm8Tables.PriceList.Get(plCode, out record)) {
        string assnStamp = record.AssignmentStamp;
        if (assnStamp != stamp) {
          return true;
        }
      }
      return false;
    }


    public bool UpdatePriceListStamp(string plCode, ref string stamp)
    {
      PriceListRecord record;
      if (_edpl.ED.Xm8Tables.PriceList.Get(plCode, out record)) {
        stamp = record.AssignmentStamp;
        return true;
      }
      return false;
    }

    #region ==---- close ----==

    public override void SaveAndClose()
    {
      SaveExit();
    }

    public override bool Close(bool save)
    {
      // _isClosing is reset on each failed path so the writer can be used again. _noSave is set
      // once the save step has passed, so closing does not save a second time.
      _isClosing = true; 
      if (save && !SaveData()) {
        _isClosing = false; 
        return false;
      }

      _noSave = true;
      if (base.CloseWriter()) {
        Close();
        return true;
      }
      _isClosing = false; 
      return false;
    }

    public override void ForceDefaultCloseWithoutSave()
    {
      // delete if it's a new project
      if (_edpl.ED.NewProject) {
        using(new WaitIndicator()) {
          string profile = _edpl.ED.Info.ProfileCode;
          string projCode = _edpl.ED.Info.ProjCode;
          _edpl.ED.Xm8Tables.Estimate.Delete(profile, projCode);

          if (_emDel != null) {
            JalterelMessage.Instance().UpdateProjectSL(profile, projCode, false);
          }
        }
      }

      _forceClose = true;
      Close(false);
    }

    public override void CloseWithoutSave()
    {
      Close(false);
    }
    #endregion

    #region handlers
    public void XVWriter_Activated(object sender, EventArgs e)
    {
      if (!_focusSetAfterCreation) {
        _focusSetAfterCreation = true;
        if (_nowShowing != null) {
          ((XVWriterChild)_nowShowing).SetFocus();
        }
      }
    }
    #endregion

    #region misc
    public void RunBeforeCompleteXpert()
    {
      // if the assn is locked, the XVData.ReadFromEstData() method isn't called,
      // so WriteToEstData is called directly as long as the estimate is not read only.
      if (!_edpl.ED.IsReadOnly()) {
        GetXVData().WriteToEstData();
      }
    }
    #endregion

    #region GetXVData
    public XVData GetXVData()
    {
      if (_xvData == null) {
        _xvData = CreateXVData();
        _xvData.ShowErrorBox += _xvData_ShowErrorBox;
        _xvData.CalcProgressClose += _xvData_CalcProgressClose;
        _xvData.CalcProgressOpen += _xvData_CalcProgressOpen;
        _xvData.CalcProgressSetLine1Text += _xvData_CalcProgressSetLine1Text;
        _xvData.CalcProgressSetLine2Text += _xvData_CalcProgressSetLine2Text;
        _xvData.CalcProgressSetTitleText += _xvData_CalcProgressSetTitleText;
      }
      return _xvData;
    }

    private void _xvData_CalcProgressSetTitleText(string msg)
    {
      if (_xvProgressForm != null) {
        _xvProgressForm.SetTitleText(msg);
      }
    }

    private void _xvData_CalcProgressSetLine2Text(string msg)
    {
      if (_xvProgressForm != null) {
        _xvProgressForm.SetLine2Text(msg);
      }
    }

    private void _xvData_CalcProgressSetLine1Text(string msg)
    {
      if (_xvProgressForm != null) {
        _xvProgressForm.SetLine1Text(msg);
      }
    }

    private void _xvData_CalcProgressOpen()
    {
      // One progress form is reused while open. Closing it drops the reference, so the next open
      // creates a new one.
      if (_xvProgressForm == null) {
        _xvProgressForm = XVProgressForm.ShowModeless("", "", "");
      }
      _xvProgressForm.Show();
      _xvProgressForm.BringToFront();
    }

    private void _xvData_CalcProgressClose()
    {
      if (_xvProgressForm != null) {
        _xvProgressForm.Close();
        _xvProgressForm = null;
      }
    }

    private void _xvData_ShowErrorBox(string message)
    {
      MessageBoxOld.Warning(this, message);
    }

    public abstract XVData CreateXVData();

    private bool _focusSetAfterCreation;
    #endregion

    #region calc

    private bool _entrySemaphore;
    #endregion

    #region Calculator
    private void OnCalculatorClick(object sender, EventArgs e)
    {
      ShowCalculator();
    }
    #endregion

    #region Navigation


    public virtual bool CurrentModeIsInterview
    {
      get { return _currentModeIsInterview; }
      set { _currentModeIsInterview = value; }
    }

    public virtual void SetChanged()
    {
      SetChanged(true);
    }

    public virtual void SetChanged(bool value)
    {
      bool oldVal = _edpl.ED.Changed;
      _edpl.ED.Changed = value;
      // Any change marks the final valuation as needing a refresh and re-arms the quality prompt.
      // Clearing the flag leaves both as they are.
      if (value && !GetXVData().FinalNeedsRefresh) {
        GetXVData().PutFinalNeedsRefresh();
      }
      if (value && !GetXVData().PromptForQuality) {
        GetXVData().PromptForQuality = true;
      }

      // The title is updated only when the changed state actually flips, and only while a window
      // handle exists. Invoke needs a handle.
      if ((oldVal != value) && _handleCreated) {
        this.Invoke(new VoidDelegate(() =>
        {
          this.UpdateTitle();
        }));
      }
    }

    public void ShowCalculator()
    {
      GenericCalculator.Show(this, "");
    }

    public void DisplayImagesForm()
    {
      DisplayImagesForm(this, (GetAccess() != AccessType.READ_WRITE));
      UpdateNavigatorAndMenuState();
    }

    public void PutFocusControlName(string sender)
    {
      _focusControl = sender;
    }

    public bool GetZipCodeChanged()
    {
      return _zipCodeChanged;
    }

    public void SetZipCodeChanged(bool changed)
    {
      _zipCodeChanged = changed;
    }

    public bool GetUsePropertyZipCode()
    {
      return _usePropertyZipCode;
    }

    public void SetUsePropertyZipCode(bool use)
    {
      _usePropertyZipCode = use;
    }

    public bool GetUseHomeZipCode()
    {
      return _useHomeZipCode;
    }

    public void SetUseHomeZipCode(bool use)
    {
      _useHomeZipCode = use;
    }

    public bool GetSuspendSettingFocusSection()
    {
      return _suspendSettingFocusSection;
    }

    public void PutSuspendSettingFocusSection(bool suspend)
    {
      _suspendSettingFocusSection = suspend;
    }

    protected override void DoUpdate(bool forceRefresh)
    {
      if (forceRefresh) {
        double finalVal = 0;

        if (_xvData != null) {
          finalVal = _xvData.FinalValuation;
        }
        if (_edpl != null) {
          _edpl.ED.LastCalculatedGrandTotal = finalVal;
        }
        
        // The total is formatted as currency with two decimals in the current culture. A missing
        // _xvData shows 0.
        _total.Text = RS.EW2_TOTAL(finalVal.ToString("c2"));
      }
    }

    public bool CalculateFinalValuation()
    {
      // For residential estimates, CheckQuality runs before each calculation after a change,
      // because SetChanged(true) re-arms PromptForQuality.
      if (IsResidential && GetXVData().PromptForQuality) {
        CheckQuality();
      }

      String calcSetupErrorString = string.Empty;
      bool success = GetXVData().CalculateFinalValuation(_edpl.PL, new XwWindow(Handle), ref calcSetupErrorString);
      DoUpdate(true);
      
      if (IsResidential) {
        GetXVData().PromptForQuality = false;
      }

      // A residential final value stays dirty when the calculation fails, so it is tried again
      // later. Other types are marked clean whatever the result.
      if (IsResidential) {
        // RESIDENTIAL projects only dirty the final when a dirty value is written, either Estimate or Results Page
        if (success) {
          GetXVData().PutFinalDoesNotNeedRefresh();
        }
      }
      else {
        GetXVData().PutFinalDoesNotNeedRefresh();
      }

      return success;
    }

    public virtual void CheckQuality()
    {
      // nothing to do for commercial, agricultural
    }


    public bool CheckForDuplicateOccupancies(ref NavigateCommand cmd, ref int toID, int pageID)
    {
      XVDoc xvDoc = GetXVData().NewXVDoc;
      XVSecondaryOccupanciesDoc secondaryOccupanciesOutside = xvDoc.SecondaryOccupancies;
      XVSecondaryOccupanciesDoc secondaryOccupanciesInside = xvDoc.SecondaryOccupancies;

      return CheckForDuplicateOccupancies(secondaryOccupanciesOutside, secondaryOccupanciesInside, ref cmd, ref toID, pageID);
    }

    public bool CheckForDuplicateOccupancies(XVSecondaryOccupanciesDoc secondaryOccupanciesOutside, XVSecondaryOccupanciesDoc secondaryOccupanciesInside, ref NavigateCommand cmd, ref int toID, int pageID)
    {
      XVSecondaryOccupancyDoc secondaryOccupancyDocOutside = new XVSecondaryOccupancyDoc();
      XVSecondaryOccupancyDoc secondaryOccupancyDocInside = new XVSecondaryOccupancyDoc();

      if (secondaryOccupanciesOutside.GetFirst(secondaryOccupancyDocOutside)) {
        string primaryOccupancy = GetXVData().PurposeOrUseDesc;
        do {
          string outsideOccupancy = secondaryOccupancyDocOutside.PurposeDesc;
          int outsideCount = secondaryOccupancyDocOutside.Number;

          if (secondaryOccupanciesInside.GetFirst(secondaryOccupancyDocInside)) {
            do {
              string insideOccupancy = secondaryOccupancyDocInside.PurposeDesc;
              int insideCount = secondaryOccupancyDocInside.Number;

              if ((primaryOccupancy == insideOccupancy)
              || ((outsideOccupancy == insideOccupancy) && (outsideCount != insideCount))) {
                string msg = XVRS.DUPLICATE_OCCUPANCIES;

                if (MessageBoxOld.YesNoQuestionNoParent(msg) == DialogResult.Yes) {
                  GetXVData().CurrentPage = pageID;
                  toID = pageID;
                  cmd = NavigateCommand.NAVIGATE_TO;
                  return false;
                }
                return true;
              }
            } while (secondaryOccupanciesInside.GetNext(secondaryOccupancyDocInside, secondaryOccupancyDocInside));
          }
        } while (secondaryOccupanciesOutside.GetNext(secondaryOccupancyDocOutside, secondaryOccupancyDocOutside));
      }
      return true;
    }

    public override void Clone(string profile, string newProjectCode)
    {
      DoClone(profile, newProjectCode);
    }

    public void DoClone(string newProfile, string newProjectCode)
    {
      // must save the data before the profile and name is manipulated
      ProjInfoDoc infoDoc = _edpl.ED.Info;
      // SaveData writes under the swapped profile and code. The originals are restored right
      // after, so this session keeps the source estimate. SaveMasterInformation must run first.
      string currentProfile = infoDoc.ProfileCode;
      string currentProjCode = infoDoc.ProjCode;

      SaveMasterInformation();

      infoDoc.ProjCode = newProjectCode;
      infoDoc.ProfileCode = newProfile;

      SaveData();

      infoDoc.ProjCode = currentProjCode;
      infoDoc.ProfileCode = currentProfile;

      JalterelMessage.Instance().UpdateProjectSL(newProfile, newProjectCode, false);
      if (!IsComplete(_edpl.ED.Info.Status) && _edpl.ED.IsReadOnly()) {
        SetAccess(AccessType.READ_WRITE);
      }
    }
    #endregion
    #region Navigate
    protected bool InNavigate
    {
      get { return _inNavigate; }
      set { _inNavigate = value; }
    }
    protected bool PageDataSaved
    {
      get { return _pageDataSaved; }
      set { _pageDataSaved = value; }
    }

    public abstract bool PerformSanityChecks(ref NavigateCommand cmd, ref int toID);
    public abstract void ValidatePage(int id);
    protected abstract void NavigateToCurrentPage();
    protected abstract void UpdateNavigatorAndMenuState();
    protected abstract bool HandleSpecialCasesForCurrentPage();
    protected abstract XVWriterChild GetChildWindowCreateIfNecessary(int pageID);
    protected abstract void HandleZipCodeMatching(int activeID, ref NavigateCommand cmd, ref int toID);
    protected abstract void HandleNavigationForDefaults(ref NavigateCommand cmd, ref int toID, ref int activeID);
    protected abstract bool HandleSpecialNavigation(NavigateCommand cmd, ref int toID);
    protected abstract void LoadPageData(XVWriterChild page);
    #endregion
    #region Special navigation
    public void Navigate(NavigateCommand cmd, string navItem)
    {
      if (_inNavigate) {
        return;
      }
      if ((cmd == NavigateCommand.NAVIGATE_DO) && (_edpl.ED.Xm8State.CompanyType == CompanyTypeEnum.HOMEOWNERS_INSURANCE)) {
        if (navItem == RS.GLOBAL_ECS_DOWNLOAD) {
          GoAdminDownload();
        }
      }
    }
    #endregion
    #region Navigate
    public void Navigate(NavigateCommand cmd, int toID)
    {
      // Re-entry guard: a navigation started while another is still running is dropped, as is a
      // negative target page ID.
      if (_inNavigate || toID < 0) {
        return;
      }

      // The flag is cleared on the early return after HandleSpecialNavigation and again at the
      // end. A new early exit inside this block must also clear it, or every later Navigate call
      // is ignored.
      _inNavigate = true;
      using (new WaitIndicator()) {
        int curID = GetActiveWindowID();

        // For an explicit NAVIGATE_TO to the page already showing, nothing is saved or reloaded
        // unless PutOkayToNavigateToSamePage(true) was called first. NEXT and PREV always go
        // through.
        if ((cmd != NavigateCommand.NAVIGATE_TO)
        || (curID != toID)
        || GetOkayToNavigateToSamePage()) {
          // A false result keeps the user on the current page, so no page data is saved and no
          // page is swapped in.
          if (HandleSpecialCasesForCurrentPage()) {
            // save page data
            if (GetActiveWindow() != null) {
              _lblHint.Text = XVRS.SAVING_PAGE_DATADOTDOTDOT;
              // The current page is saved before zip matching and before the next or previous ID
              // is worked out. Those steps read the values the user just entered.
              SavePageData(true);
            }

            // possibly set current page
            HandleZipCodeMatching(curID, ref cmd, ref toID);
            if (cmd == NavigateCommand.NAVIGATE_NEXT) {
              toID = GetNextChildID(curID);
            }
            if (cmd == NavigateCommand.NAVIGATE_PREV) {
              toID = GetPrevChildID(curID);
            }

            // Only non-drill-down pages are remembered here. The drill-down OK button steps back
            // through NAVIGATE_PREV, and the stored ID gives the normal page to return to. An ID
            // of -1 means no page was showing.
            if (!IsDrillDownPage(curID) && (curID != -1)) {
              _prevNormalNavigationPageID = curID;
            }

            _lblHint.Text = XVRS.LOADING_PAGE_DATADOTDOTDOT;
            HandleNavigationForDefaults(ref cmd, ref toID, ref curID);

            // All three result-page buttons are hidden on every navigation.
            // NavigateToErrorsOrResults turns the ones that apply back on when the results page is
            // chosen.
            ShowPrintToolbarButton(false);
            ShowModifyACVToolbarButton(false);
            ShowChangeStatusToolbarButton(false);
            // A true result means the derived class handled the target itself, so no child page is
            // created or shown.
            if (HandleSpecialNavigation(cmd, ref toID)) {
              _lblHint.Text = "";
              _inNavigate = false;
              return;
            }

            XVWriterChild winChild = GetChildWindowCreateIfNecessary(toID);

            // load page data
            LoadPageData(winChild);

            // make needed adjustments
            _childPnl.SuspendLayout();
            // The old page is hidden and removed from the panel, so the panel only ever holds the
            // page in _nowShowing.
            if (_nowShowing != null) {
              _nowShowing.Hide();
              _childPnl.Controls.Remove(_nowShowing);
            }

            _nowShowing = winChild;
            // Passing true forces Top to 0 even for a tall page that already sits at Top 0, so
            // each new page starts at its top edge.
            CenterChildPage(winChild, true);
            winChild.Show();
            _childPnl.ResumeLayout(true);
            _childPnl.Controls.Add(winChild);
            winChild.SetFocus();

            // CurrentPage is set only after the page is actually shown, so a special or cancelled
            // navigation leaves the stored page unchanged.
            _xvData.CurrentPage = toID;
            UpdateNavigatorAndMenuState();
            SetupForDrillDownPage(IsDrillDownPage(toID));
            SetImportExportVisible(CurrentPageCanImportExport);
          }
          else {
            // needed even if the current page is not to be navigated away
            // from to re-add the current page to the page choices.
            UpdateNavigatorAndMenuState();
          }
        }


        // PostNavigate runs even when no page change took place, so the View and Tools menus are
        // always merged for the page showing.
        PostNavigate();
        _lblHint.Text = "";
      }
      _inNavigate = false;
    }

    protected void CenterChildPage(XVWriterChild child)
    {
      CenterChildPage(child, false);
    }

    /// <summary>
    /// Centers a child page inside _childPnl on each axis where it is smaller than the panel. Where
    /// it is larger, it is pinned to the origin.
    /// </summary>
    protected void CenterChildPage(XVWriterChild child, bool forceChildTopToTrue)
    {
      if (child == null || _childPnl == null) {
        return;
      }

      // 'visible' height/width (viewable portion)
      int hostHeight = _childPnl.Height;
      int hostWidth = _childPnl.Width;

      // center vertically if child takes less space on screen
      if (child.Height >= hostHeight) {
        // A tall page is only moved when its Top is positive, unless forced. An existing negative
        // Top from scrolling is left alone.
        if (child.Top > 0 || forceChildTopToTrue) {
          child.Top = 0;
        }
      }
      else {
        // With the 594-pixel-high panel from the designer and a 400-pixel page, top = (594 - 400)
        // / 2 - 2 = 95.
        int top = (hostHeight - child.Height) / 2 - 2;
        // if new top off screen, move to top
        if ((top) < _childPnl.VerticalScroll.Value) {
          _childPnl.VerticalScroll.Value = 0;
        }

        child.Top = top;
      }

      // center horizontally if child takes less space on screen
      if (child.Width >= hostWidth) {
        if (child.Left > 0) {
          child.Left = 0;
        }
      }
      else {
        // With the 972-pixel-wide panel from the designer and a 700-pixel page, left = (972 - 700)
        // / 2 - 2 = 134.
        int left = (hostWidth - child.Width) / 2 - 2;
        // if new left is off screen, move to left
        if ((left) < _childPnl.HorizontalScroll.Value) {
          _childPnl.HorizontalScroll.Value = 0;
        }

        child.Left = left;
      }
      _childPnl.Refresh();

    }

    public void NavigateToErrorsOrResults(NavigateCommand cmd, ref int toID, int errorPageID, int resultsPageID)
    {
      ValidateAll();

      // The errors page and the results page are mutually exclusive in navigation. Exactly one of
      // them is included, and toID is pointed at it.
      if (ErrorInfoAll != null) {
        SetIncludeInNavigation(errorPageID, true);
        SetIncludeInNavigation(resultsPageID, false);

        toID = errorPageID;
        PutResultsPageSeen(true);

        // update errors
        GetErrorsPage(errorPageID);
        ErrorsPageImpl.ResetErrors(ErrorInfoAll);
      }
      else {
        ShowPrintToolbarButton(true);
        if ((IsResidential && _xvData.Settings.ResUseACV)
        || (IsCommercial && _xvData.Settings.CmcUseACV)
        || (IsAgricultural && _xvData.Settings.AgrUseACV)
        || (IsManHome && _xvData.Settings.ManHomeUseACV)
        || (IsCondoBWI && _xvData.Settings.CndUseACV)) {
          ShowModifyACVToolbarButton(true);
        }
        ShowChangeStatusToolbarButton(false);

        SetIncludeInNavigation(errorPageID, false);
        SetIncludeInNavigation(resultsPageID, true);

        toID = resultsPageID;

        // A completed estimate is never recalculated here. If the sanity checks fail, the method
        // stops before calculating and leaves cmd and toID as the checks set them.
        if ((_xvData.FinalNeedsRefresh) &&
            (_edpl.ED.Info.Status != ProjectStatus.Completed)) {
          if (!PerformSanityChecks(ref cmd, ref toID)) {
            return;
          }
          CalculateFinalValuation();
        }

      }
    }

    protected PageErrorInfo ValidatePLAndJurisdiction(int id)
    {
      PageErrorInfo info = null;

      EstData estData = GetEDPL().ED;
      Ixrerio.Busi.PL.PriceList plData = GetEDPL().PL;

      if (estData.PLCode.Length == 0) {
        info = new PageErrorInfo(id, null, XVRS.NO_PRICE_LIST_HAS_BEEN_SELECTEDDOT);
      }
      else if (!estData.Prm.NoJurisdiction && (estData.Prm.Jurisdiction.Length == 0)) {
        info = new PageErrorInfo(id, null, XVRS.NO_TAX_JURISDICTION_HAS_BEEN_SELECTEDDOT);
      }
      else {
        // Validate if we have a valid jurisdiction based on PLProperty
        if (plData != null) {
          if ((estData.Prm.Jurisdiction != Core.Data.Strings.NoneString)) {
            JurisdictionDoc juriDoc;
            // try to look it up from the pl
            if (!plData.PLDoc.Jurisdictions.Get(estData.Prm.Jurisdiction, out juriDoc)) {
              info = new PageErrorInfo(id, null, RS.EWD2_TAX_JURIS_NOT_FOUND);
            }
          }
        }
      }
      return info;
    }

    public bool ValidateAll()
    {
      bool fValid = true;
      ErrorInfoAll = null;

      // Every page in _pagesInNavigation is validated, and each page's errors are appended to
      // ErrorInfoAll. After this call, ErrorInfoAll is null exactly when the method returns true.
      foreach (int pageID in _pagesInNavigation) {
        ValidatePage(pageID);
        if (_errorInfoPage != null) {
          if (ErrorInfoAll == null) {
            ErrorInfoAll = _errorInfoPage;
          }
          else {
            ErrorInfoAll.AddToList(_errorInfoPage);
          }
          fValid = false;
        }
      }
      return fValid;
    }

    public void GetErrorsPage(int errorPageID)
    {
      ErrorsPageImpl = (ErrorsPage)GetChildWindowCreateIfNecessary(errorPageID);
    }

    public void FinishOpen(string estCode)
    {
      UpdateTitle();
    }

    #endregion

    #region SavePageData
    private bool _pageDataSaved;
    #endregion

    #region SaveData
    public override void Save()
    {
      SaveData();
    }

    public void SavePageData(bool clearPicklists)
    {
      // After PageDataSaved is set to true, for example by CreateDummyDownloadInfo, page saves are
      // skipped.
      if (_pageDataSaved) {
        return;
      }

      XVWriterChild active = GetActiveWindow();
      if (clearPicklists) {
        active.Hide();
      }
      if (active != null) {
        active.SaveData(clearPicklists);
      }
      else {
        bool mustSave = false;
        // When no page is showing, a save is still required if the active ID is the drill-down
        // page for the current valuation type.
        if (_isResidential || _isCondoBWI) {
          if (_currentModeIsInterview) {
            if (GetActiveWindowID() == ResidentialInterviewDrillDownPageID) {
              mustSave = true;
            }
          }
          else if (GetActiveWindowID() == ResidentialStandardDrillDownPageID) {
            mustSave = true;
          }
        }
        else if ((IsAgricultural && (GetActiveWindowID() == AgriculturalDrillDownPageID)) ||
            (IsCommercial && (GetActiveWindowID() == CommercialDrillDownPageID)) ||
            (IsCondoAB && (GetActiveWindowID() == CondoABDrillDownPageID)) ||
            (IsManHome && (GetActiveWindowID() == ManHomeDrillDownPageID))) {
          mustSave = true;
        }

        if (mustSave) {
          active.Save(true);
        }
      }
    }

    public void SaveMasterInformation()
    {
      SaveMasterInformation(true);
    }

    public void SaveMasterInformation(bool saveWindowInfo)
    {
      FillMasterInfo();
      // GMT offset and last-modified time are refreshed each time, and the current estimator
      // becomes the last-used interviewer for new estimates.
      _edpl.ED.Info.DateTimeLastModified = new XWDateTime(true);

      string offset;
      bool isDst;
      _edpl.ED.GetZipGmtOffset(out offset, out isDst);
      _edpl.ED.Info.GMTOffset = offset;

      GetXVData().WriteToEstData();
      _edpl.ED.Xm8State.UserLastUsed.XVInterviewer = _edpl.ED.Contacts.Estimator.QuickCode;
    }
    #endregion

    protected abstract void SetEstimateNotCompleted();

    public bool ChangeStatus()
    {
      if (_edpl.ED.Info.Status == ProjectStatus.InProgress) {
        string error;
        return SetEstimateCompleted(false, true, out error);// changes the status
      }//else
      if (CheckVersion(false, false)) {
        SetEstimateNotCompleted();
        SaveData();
        return true;
      }
      return false;
    }

    public void SetEstimateInProgress()
    {
      SetEstimateNotCompleted();
      SaveData();
    }

    public bool SetEstimateCompleted(bool bypassCompletedCheck, bool sendImmediately, out string error)
    {
      error = String.Empty;
      SavePageData(false);
      RunBeforeCompleteXpert();
      NavigateCommand cmd = NavigateCommand.NAVIGATE_TO;
      int toID = GetActiveWindowID();
      // The sanity checks may redirect to another page. That navigation runs before returning
      // false.
      if (!PerformSanityChecks(ref cmd, ref toID)) {
        Navigate(cmd, toID);
        return false;
      }

      string strRet = string.Empty;

      // validate input
      if (!ValidateAll()) {
        // The page the user is sent to when validation fails depends on the valuation type and
        // mode. The value stays -1 for no type, and Navigate ignores negative IDs.
        int id = -1;
        if (_isResidential || _isCondoBWI) {
          if (_currentModeIsInterview) {
            id = 5;
          }
          else {
            id = 13;
          }
        }
        else if (_isAgricultural) {
          id = 5;
        }
        else if (_isCommercial) {
          id = 5;
        }
        else if (_isCondoAB) {
          id = 1;
        }
        else if (_isManHome) {
          id = 1;
        }
        Navigate(NavigateCommand.NAVIGATE_TO, id);

        String strPrompt = XVRS.THE_VALUATION_CANNOT_BE_MARKED_COMPLETED_YET_NEWLINE_MISSING_INFORMATIONDOT;
        MessageBoxOld.Warning(this, strPrompt);
        error = strPrompt;
        return false;
      }

      // Commercial and agricultural estimates use FinalValuationIsLegal. The other types use
      // ValuationIsLegalForCompletion, and they always fail this check in an EldaVio build.
      if (((IsCommercial || IsAgricultural) && !GetXVData().FinalValuationIsLegal(_edpl.PL, ref strRet)) ||
         ((IsResidential || IsCondoBWI || IsCondoAB || IsManHome) && (Core.Data.BuildType.IsEldaVio || !GetXVData().ValuationIsLegalForCompletion(_edpl.PL, ref strRet)))) {
        string msg = XVRS.VALUATION_CANNOT_BE_MARKED_COMPLETE_YET__FOLLOWING_INFO_MISSINGCOLONNEWLINE_NEWLINE;
        msg += strRet;
        MessageBoxOld.Warning(this, msg);
        error = msg;
        return false;
      }

      // check for project version changed
      if (!CheckVersion(false, true)) {
        return false;
      }

      // Passing bypassCompletedCheck skips the "not all sections seen" question.
      if ((!bypassCompletedCheck) && !GetXVData().FinalValuationSectionsCompleted()
      && (MessageBoxOld.YesNoQuestion(this, XVRS.NOT_ALL_INFO_SEEN__ACCEPT_AND_MARK_COMPLETE) != DialogResult.Yes)) {
        error = RS.NOT_ALL_INFO_SEEN;
        return false;
      }

      EstData estData = _edpl.ED;

      // save off the time at which the project was marked complete
      {
        // The completion time is stamped before any later step can cancel, so an early return
        // still leaves this date changed.
        estData.Adm.DateProjectCompleted = new XWDateTime(true);
      }

      if (GetXVData().FinalNeedsRefresh) {
        if (!CalculateFinalValuation()) {
          return false;
        }
      }

      bool printRptChecked = false;

      bool uploadAll = false;

      // Assignments always upload. Other estimates upload only when the option is available and
      // the user agrees, and uploading requires network registration.
      if (estData.Info.IsAsgn) {
        uploadAll = true;
      }
      else if (IsAvailable(AvailableEnum.UPLOAD_DELETE_COMPLETE_EST) && 
        MessageBoxOld.YesNoQuestion(this, RS.EW2_SEND_TO_XNET) == DialogResult.Yes) {
        uploadAll = true;
      }

      if(uploadAll && !Core.Busi.XactNet.XactNetUtils.IsRegistered(estData.Xm8State))
      {
        MessageBoxOld.Info(this, Ixrerio.Data.Res.RS.EW2_NO_XNET_ADDR);
        error = Ixrerio.Data.Res.RS.EW2_NO_XNET_ADDR;
        return false;
      }

      if (!uploadAll) {
#if false // XVCompleteForm (the complete-valuation dialog) is in no part.
        using (XVCompleteForm frm = new XVCompleteForm()) {
          frm.Initialize(GetXVData().FinalValuation);
          DialogResult diag = frm.ShowDialog(this);

          if (diag != DialogResult.OK) {
            return false;
          }

          printRptChecked = frm.PrintReportChecked;
        }
#endif
      }

      {
        // The previous status is kept so that a failed archive can undo the status change.
        // Completion is treated as a transaction.
        ProjectStatus prevStatus = estData.Info.Status;
        estData.Info.Status = ProjectStatus.Completed;
        SetEstimateCompletedStatus(true);
        SetChanged(true);

        bool archiveAndSend = false;
        {
          // process
          if (uploadAll) {
            // 'completed' is a transactional operation
            if (GetXVData().FinalNeedsRefresh) {
              CalculateFinalValuation();
            }
            GetXVData().WriteToEstData();

            PackageEstimate packageEstimate = new PackageEstimate(estData, _edpl.CheckPointPL);
            if (!packageEstimate.ArchiveValuation()) {
              estData.Info.Status = prevStatus;
              SetEstimateCompletedStatus(false);
              return false;
            }

            if (sendImmediately) {
              if (estData.Info.IsAsgn && estData.Xm8State.IsAvailable(AvailableEnum.XACTNET_ARCHIVE_SEND_ON_COMPLETE) && estData.Xm8State.IsAvailable(AvailableEnum.SendOnCompleteOption)) {
                InstanceSettingsDoc instanceSettings = estData.Xm8State.InstanceSettings;
                if (instanceSettings.SendOnComplete && estData.Info.SystemID.Length > 0) {
                  IsForceClose = true;
                  archiveAndSend = true;
                }
              }
            }
          }
          else if (printRptChecked) {
            GetXVData().WriteSubTotalDescriptions();
            GetXVData().WriteToEstData();
            IReportTemplate template = GetXVData().Xm8Tables.Core.ReportTemplate;
            template.Profile = estData.Info.ProfileCode;
#if false // PrintForm (the report print dialog) is in no part; 093's WPF PrintFormView prints instead (ShowPrintForm).
            using (PrintForm print = new PrintForm()) {
              print.Initialize(GetXVData().EstData, template);
              print.ShowDialog(this);
            }
#else
            ShowPrintForm(GetXVData().EstData);
#endif
          }

          // The estimate is saved and closed before the outbox is processed. Sending happens after
          // the unlock, and it is queued on the dispatcher rather than run inline.
          SaveAndClose();

          // complete is transactional, so archive and send the estimate after unlocking it.
          if (archiveAndSend) {
            estData.Xm8Tables.Estimate.Unlock(estData.Info.ProfileCode, estData.Info.ProjCode);
            AdminObjParams adminParam = new AdminObjParams(estData.Xm8State, estData, true, false,
                                                           _emDel != null ? _emDel.XnetConnectResults : null);
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action<object>(XfrXactNet.ProcessOutbox), adminParam);
          }
          return true;
        }
      }
    }

    /// <summary>
    /// The report print dialog over this writer: 093's WPF PrintFormView over the estimate (PrintFormView.InitializeForEstimate);
    /// the Windows Forms PrintForm that the writers' print buttons named is in no part.
    /// </summary>
    public void ShowPrintForm(EstData estData)
    {
      var view = new PrintFormView();
      view.SetOwner(this);
      view.InitializeForEstimate(estData);
      view.ShowDialog();
    }

    public void PutOkayToNavigateToSamePage(bool okay)
    {
      _okayToNavigateToSamePage = okay;
    }

    public bool GetOkayToNavigateToSamePage()
    {
      return _okayToNavigateToSamePage;
    }

    public int GetFocusPageID()
    {
      return _focusPageID;
    }

    public void PutFocusPageID(int id)
    {
      _focusPageID = id;
    }

    public string GetFocusControlName()
    {
      return _focusControl;
    }

    public bool GetResultsPageSeen()
    {
      return _resultsPageSeen;
    }

    public void PutResultsPageSeen(bool seen)
    {
      _resultsPageSeen = seen;
    }

    public XVWriterChild GetActiveWindow()
    {
      if (_nowShowing != null) {
        return (XVWriterChild)_nowShowing;
      }
      return null;
    }

    public int GetActiveWindowID()
    {
      if (_nowShowing != null) {
        return _nowShowing.WinID;
      }
      return -1;
    }

    public EDPL GetEDPL()
    {
      return _edpl;
    }

    public bool GetAssociatedEstimate(out EstimateDoc doc)
    {
      doc = null;
      string assoc;
      string dummy1;
      string dummy2;
      IEstimate estTable = GetEDPL().ED.Xm8Tables.Estimate;
      if (!estTable.GetAssociatedEstimates(ProfileCode, ProjectCode, out assoc, out dummy1, out dummy2)) {
        return false;
      }

      string err;
      EstData estData = new EstData(GetEDPL().ED.Xm8State);
      if (!estTable.SelectDoc(ProfileCode, assoc, estData, true, out err)) {
        return false;
      }

      doc = estData;
      return true;
    }

    protected void RemoveArchivedEstimate(bool wasUploaded)
    {
      EstData ED = _edpl.ED;

      if (wasUploaded)
        ED.Info.CorrectedCnt++;

      // The stored file names are cleared only after their deletes succeed. The corrected count
      // goes up only for uploaded estimates.
      ED.Xm8Tables.Core.SmartObject.DeleteAsync(ED.Info.SmartObjFilename, (success) =>
      {
        if (success)
          ED.Info.SmartObjFilename = "";
      });

      if (CollabUtils.IsCollabAssignment(ED)) {
        if (ED.CollabProject.LastReceiptSmartObjectName.Length > 0) {
          ED.Xm8Tables.Core.SmartObject.DeleteAsync(ED.CollabProject.LastReceiptSmartObjectName, (success) =>
          {
            if (success)
              ED.CollabProject.LastReceiptSmartObjectName = "";
          });
        }
        if (ED.CollabProject.LastReportSmartObjectName.Length > 0) {
          ED.Xm8Tables.Core.SmartObject.DeleteAsync(ED.CollabProject.LastReportSmartObjectName, (success) =>
          {
            if (success)
              ED.CollabProject.LastReportSmartObjectName = "";
          });
        }
      }
    }

    protected void ConvertXVToDoc(XVDoc xvDoc)
    {
      throw new Exception("Conversion DLL has been removed");
    }

    protected override void RestoreUISettings()
    {
      SetWindowState();
      NavigateToCurrentPage();
    }

    protected override void UpdateTitle()
    {
      this.Invoke(new VoidDelegate(() =>
      {
        this.Text = RS.EW2_VALUATION_TITLE(_edpl.ED.Info.ProjCode) +
        (_edpl.ED.Changed ? "*" : "");
      }));
    }


    #region Helper methods
    /// <summary>
    /// Retrieves a XVWriterChild from the page array that is used in saving and loading data
    /// </summary>
    /// <param name="id">The id of the page to be retrieved</param>
    /// <returns>Returns the requested child page or null if such a page does not exist</returns>
    protected XVWriterChild GetPageFromPageArray(int id)
    {
      foreach (XVWriterChild page in _xwPageArray) {
        if (page.WinID == id) {
          return page;
        }
      }
      return null;
    }

    protected void DestroyPages()
    {
      foreach (XVWriterChild page in _xwPageArray) {
        page.Dispose();
      }
      _xwPageArray.Clear();
    }


    protected void SetIncludeInNavigation(int wcwID, bool value, NAVIGATE_BUTTONS notInNavigateBtns)
    {
      XVWriterChild child = GetPageFromPageArray(wcwID);
      if (child != null) {
        if (value) {
          child.SetNavigationButtons(NAVIGATE_BUTTONS.NAVIGATE_BTNS_BACK_NEXT);
        }
        else {
          child.SetNavigationButtons(notInNavigateBtns);
        }
      }
    }

    protected void SetIncludeInNavigation(int wcwID, bool value)
    {
      SetIncludeInNavigation(wcwID, value, NAVIGATE_BUTTONS.NAVIGATE_BTNS_NONE);
    }

    private void MergeMenus()
    {
      _miView.MenuItems.Clear();
      _miView.MergeMenu(_viewMenu);
      if (_nowShowing._viewMenu != null) {
        _miView.MergeMenu(_nowShowing._viewMenu);
      }
      // The View and Tools entries are hidden when neither the writer nor the current page adds
      // items.
      _miView.Visible = (_miView.MenuItems.Count > 0);

      _miTools.MenuItems.Clear();
      _miTools.MergeMenu(_toolsMenu);
      if (_nowShowing._toolsMenu != null) {
        _miTools.MergeMenu(_nowShowing._toolsMenu);
      }
      _miTools.Visible = (_miTools.MenuItems.Count > 0);
    }
    #endregion
    #region PostNavigate

    protected virtual void PostNavigate()
    {
      MergeMenus();
    }
    #endregion
    #region Save

    protected override bool SaveData()
    {
      SavePageData(false);
      XVProgressForm.ProcessBackgound(this, XVRS.SAVING_VALUATION, "", XVRS.SAVING_CURRENT_PAGE_DATA, (progForm) =>
      {
        bool newProj = _edpl.ED.NewProject;

        progForm.SetLine1Text(XVRS.SAVING_MASTER_INFORMATION);
        SaveMasterInformation();
        _edpl.ED.NewProject = false;
        SetChanged(false);
        _edpl.SaveAsync((retVal, error) => {
          if (!string.IsNullOrEmpty(error)) {
            MessageBoxOld.SeriousError(this, error);
          }
        });

        if (_wrDel != null) {
          _wrDel.UpdateXNet();
        }

        if (newProj) {
          CheckForEstimateOutsideSmartListFilter();
        }

        JalterelMessage.Instance().RefreshProjectSL();
      });
      UpdateTitle();
      return true;
    }
    #endregion

    #region Val Completion Stuff
    protected bool PrintValidation()
    {
      if (!IsAvailable(AvailableEnum.PRINT_VALIDATION)) {
        return true;
      }

      bool retVal = true;
      string message = string.Format("{0}", RS.IDS_MSG_PRINT_REQ_MSG);
      if ((_edpl.ED.Info.Status != ProjectStatus.Completed) &&
          (_edpl.ED.Info.Status != ProjectStatus.Downloaded)) {
        PrmDoc prmDoc = _edpl.ED.Prm;
        string jurisdiction = prmDoc.Jurisdiction;
        if (!prmDoc.NoJurisdiction) {
          if (jurisdiction.Length == 0) {
            retVal = false;
            message += RS.IDS_MSG_PRINT_REQ_NO_JURIS;
          }
          else {
            PLDoc plDoc = EDPL.OpenPL(_edpl.ED.PLCode, _edpl.ED.Xm8State);
            if (plDoc != null) {
              JurisdictionDoc juris;
              if (!plDoc.Jurisdictions.Get(prmDoc.Jurisdiction, out juris)) {
                retVal = false;
                message += RS.IDS_MSG_PRINT_REQ_NO_JURIS;
              }
            }
            else {
              retVal = false;
              message += RS.IDS_MSG_PRINT_REQ_NO_JURIS;
            }
          }
        }
      }
      if (!retVal) {
        // Tell user to update PL/jurisdictions
        MessageBoxOld.Warning(this, message);
        return true;
      }
      return true;
    }

    /// <summary>
    /// INOUTBOX is not counted as complete here, although SetInitialStatus treats it as completed
    /// on open.
    /// </summary>
    protected bool IsComplete(ProjectStatus estStatus)
    {
      if (estStatus == ProjectStatus.Completed ||
          estStatus == ProjectStatus.Downloaded ||
          estStatus == ProjectStatus.Received ||
          estStatus == ProjectStatus.Uploaded ||
          estStatus == ProjectStatus.VOICE) {
        return true;
      }
      return false;
    }
    #endregion

    #region Zip Code
    private bool SetPriceListFromZipCode(System.Windows.Forms.IWin32Window parentWin, CountryType country, [NotNull] string zip, WriterDelegates wrDel)
    {
      EstData estData = _edpl.ED;

      // V2 projects always try to match. Other types return at once unless zip code matching is
      // enabled in the project defaults.
      bool isv2Type = (estData.Info.ProjType == ProjectType.Valuation);
      // If we are in v2 lets just proceed.

      if (!isv2Type && (!estData.Xm8State.ProjDefaults.ZipCodeMatching)) {
        return true;
      }

      //don't even try to do some match if the zip code isn't a correct zip code
      if (zip.Length < 5 && country != CountryType.UK) {
        return true;
      }

      string newPL = null;
      JurisdictionList jurList = null;
      string newZip = _edpl.ShortenZipCode(country, zip);

      // When no match is found, the user is warned and may pick a price list by hand. Cancelling
      // that dialog returns false.
      if (!_edpl.ZIPCodeMatch(country, newZip, out newPL, out jurList)) {
        // Zip code not found - offer the user a list of choice
        string strMsg = RS.EWD_NO_PL_FOR_ZIP(zip, estData.Info.ProjCode);
        if (isv2Type) {
          strMsg += "\n" + RS.EWD_ZIP_CLIMATE_CODE(zip);
        }

        MessageBoxOld.Warning(parentWin, strMsg);
        List<string> newPLList = new List<string>() { newPL };
        var model = new SelectPLViewModel(estData.Xm8State, estData, SelectPLFlags.NONE, newPLList, _edpl.PriceListProfileFilter, Ixrerio.Interface.ITables.PLSelectionRestriction.None, null); // 041's SelectPLViewModel has no deselect option (supportsDeselectPriceList).
        var gui = new SelectPLView();
        gui.SetOwner(parentWin);
        gui.Initialize(model);
        gui.ShowDialog();

        if (model.DialogResult) {
          jurList.Clear();
          var result = model.SelectedRows;
          if (result != null && result.Count > 0)
            newPL = (result[0] as Ixrerio.Data.SmartListRows.PriceListRow).Name;
        }
        else {
          return false;
        }
      }
      bool plChanged = false;
      ZipCodeJurisdictions zipCodeJuris = new ZipCodeJurisdictions();
      // US jurisdictions are keyed by the shortened zip. Other countries keep the zip as entered.
      zipCodeJuris.ZipCode = (country == CountryType.USA) ? newZip : zip;
      zipCodeJuris.Jurisdictions = jurList;
      if (!WriterPrmWin.ChangePriceList(_edpl, newPL, zipCodeJuris, wrDel, parentWin, false, string.Empty, out plChanged)) {
        return false;
      }

      // disallow changing price list to non fendanex pl - validate allowed fendanex pl
      if (estData.Info.AsgnCode.Length == 0 && estData.Info.ProjType != ProjectType.Valuation) {
        // If an assignment estimate and if pl is a chkpnt of a fendanex pl then this pl change is fine.
        // All other cases we need to validate we have a fendanex pl here
        if (_edpl.ED.Xm8Tables.PriceList.IsFendanexPricing(newPL)) {
          string strRet;
          if (!_edpl.ChangeChkPntPriceList(newPL, out strRet)) {
            MessageBoxOld.Warning(parentWin, strRet);
            return false;
          }
        }
      }

      return true;
    }

    public void DisplayImagesForm(System.Windows.Forms.IWin32Window parentWin, bool isReadOnly)
    {
#if false // EstImagesForm stays out: its base, Ixrerio.UI.Global's ImageViewer, is out in 002 (another version's EditFlags and UsageCounts members).
      using (EstImagesForm imagesViewer = new EstImagesForm()) {
        imagesViewer.Initialize(_edpl.ED, true, 0, isReadOnly);
        imagesViewer.ShowDialog(parentWin);
      }
#endif
      Core.Data.ApplicationData.Collect = true;
    }

    private void _scrollTimer_Tick(object sender, EventArgs e)
    {
      _childPnl.ScrollControlIntoView(this.FocusSection);
      _scrollTimer.Stop();

    }
    #endregion

    #region Dispose
    protected override void Dispose(bool disposing)
    {
      if (disposing) {
        if (_miCalculator != null) {
          _miCalculator.Click -= OnCalculatorClick;
        }
        if (_miImportClient != null) {
          _miImportClient.Click -= OnImportClientClicked;
        }
        if (_miExportClient != null) {
          _miExportClient.Click -= OnExportClientClicked;
        }
        if (components != null)
          components.Dispose();
        DestroyPages();

        if (_xvData != null) {
          _xvData.ShowErrorBox -= _xvData_ShowErrorBox;
          _xvData.CalcProgressClose -= _xvData_CalcProgressClose;
          _xvData.CalcProgressOpen -= _xvData_CalcProgressOpen;
          _xvData.CalcProgressSetLine1Text -= _xvData_CalcProgressSetLine1Text;
          _xvData.CalcProgressSetLine2Text -= _xvData_CalcProgressSetLine2Text;
          _xvData.CalcProgressSetTitleText -= _xvData_CalcProgressSetTitleText;
          _xvData = null;
        }

        this.HandleCreated -= XVWriter_HandleCreated;
        this.HandleDestroyed -= XVWriter_HandleDestroyed;
      }
      base.Dispose(disposing);
    }
    #endregion

    #region wiz gen code

    private ClosedEventHandler _contactPresenterClosed;

    /// <summary>
    /// Add and remove use a compare-and-swap loop, so concurrent subscribe and unsubscribe calls
    /// never lose a handler.
    /// </summary>
    private event ClosedEventHandler
ContactPresenterClosed
    {
      add
      {
        ClosedEventHandler old, @new;
        do
        {
          old = _contactPresenterClosed;
          @new = (ClosedEventHandler)System.Delegate.Combine(old, value);
        } while (System.Threading.Interlocked.CompareExchange(ref _contactPresenterClosed, @new, old) != old);
      }
      remove
      {
        ClosedEventHandler old, @new;
        do
        {
          old = _contactPresenterClosed;
          @new = (ClosedEventHandler)System.Delegate.Remove(old, value);
        } while (System.Threading.Interlocked.CompareExchange(ref _contactPresenterClosed, @new, old) != old);
      }
    }
    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    private Timer _scrollTimer;
    private Panel _backNextButtons;
    protected Button _backBtn;
    protected Button _nextBtn;
    protected Button _okBtn;


    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();

      _scrollTimer = new Timer(components);
      this._backNextButtons = new System.Windows.Forms.Panel();
      this._okBtn = new System.Windows.Forms.Button();
      this._nextBtn = new System.Windows.Forms.Button();
      this._backBtn = new System.Windows.Forms.Button();
      this._logoToolPnl.SuspendLayout();
      this._toolPnl.SuspendLayout();
      this._splitContainer.Panel1.SuspendLayout();
      this._splitContainer.Panel2.SuspendLayout();
      this._splitContainer.SuspendLayout();
      this._backNextButtons.SuspendLayout();
      this.SuspendLayout();
      // 
      // _logoToolPnl
      // 
      this._logoToolPnl.Size = new System.Drawing.Size(972, 39);
      //
      // _childPnl
      //
      this._childPnl.AutoScroll = true;
      this._childPnl.Size = new System.Drawing.Size(972, 594);
      // 
      // _splitContainer
      //
      this._splitContainer.Location = new System.Drawing.Point(0, 39);
      this._splitContainer.Panel1.Controls.Add(this._backNextButtons);
      this._splitContainer.Size = new System.Drawing.Size(972, 634);
      // 
      // scrollTimer
      // 
      this._scrollTimer.Tick += new EventHandler(_scrollTimer_Tick);
      // 
      // _backNextButtons
      // 
      this._backNextButtons.BackColor = System.Drawing.SystemColors.Control;
      this._backNextButtons.Controls.Add(this._okBtn);
      this._backNextButtons.Controls.Add(this._nextBtn);
      this._backNextButtons.Controls.Add(this._backBtn);
      this._backNextButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
      this._backNextButtons.Location = new System.Drawing.Point(0, 594);
      this._backNextButtons.Name = "_backNextButtons";
      this._backNextButtons.Size = new System.Drawing.Size(972, 40);
      this._backNextButtons.TabIndex = 0;
      // 
      // _okBtn
      // 
      this._okBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this._okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._okBtn.Location = new System.Drawing.Point(885, 6);
      this._okBtn.Name = "_okBtn";
      this._okBtn.Size = new System.Drawing.Size(75, 23);
      this._okBtn.TabIndex = 2;
      this._okBtn.Text = "OK";
      this._okBtn.UseVisualStyleBackColor = true;
      this._okBtn.Click += new System.EventHandler(this._okBtn_Click);
      // 
      // _nextBtn
      // 
      this._nextBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this._nextBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._nextBtn.Location = new System.Drawing.Point(885, 6);
      this._nextBtn.Name = "_nextBtn";
      this._nextBtn.Size = new System.Drawing.Size(75, 23);
      this._nextBtn.TabIndex = 1;
      this._nextBtn.Text = "Next";
      this._nextBtn.UseVisualStyleBackColor = true;
      this._nextBtn.Visible = false;
      this._nextBtn.Click += new System.EventHandler(this._miNext_Click);
      // 
      // _backBtn
      // 
      this._backBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this._backBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._backBtn.Location = new System.Drawing.Point(804, 6);
      this._backBtn.Name = "_backBtn";
      this._backBtn.Size = new System.Drawing.Size(75, 23);
      this._backBtn.TabIndex = 0;
      this._backBtn.Text = "Back";
      this._backBtn.UseVisualStyleBackColor = true;
      this._backBtn.Click += new System.EventHandler(this._miBack_Click);
      // 
      // XVWriter
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(972, 697);
      this.Location = new System.Drawing.Point(0, 0);
      this.Name = "XVWriter";
      this.Text = "";
      this.Activated += new System.EventHandler(this.XVWriter_Activated);
      this._logoToolPnl.ResumeLayout(false);
      this._toolPnl.ResumeLayout(false);
      this._splitContainer.Panel1.ResumeLayout(false);
      this._splitContainer.Panel2.ResumeLayout(false);
      this._splitContainer.ResumeLayout(false);
      this._backNextButtons.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}
