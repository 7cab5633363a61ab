using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Data;
using static Ixrerio.Data.Access;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.XVRes;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.UI.Low;
using Ixrerio.UI.Print;
using Ixrerio.UI.Writer;
using XV;

namespace XV.UI.ManufacturedHome
{
    public enum SiteBuiltAdditionsID
    {
        YEAR_BUILT,
        FOUNDATION_TYPE,
        FOUNDATION_MATERIAL,
        ROOF_MATERIAL,
        EXTERIOR_WALL_MATERIAL,
        FLOOR_COVERING,
        INTERIOR_WALL_FINISH,
        VANITY_COUNTER_TOPS
    }

    public class XVWriterMH : XVWriter
    {
        #region ToolBar IDs
        private enum ToolBarIDMH
        {
            Worksheet,
            Results
        }
        #endregion


        #region Constructor
        /// <summary>
        /// The valuation flags are set so that only IsManHome is true. The page list and toolbar
        /// are built after that.
        /// </summary>
        public XVWriterMH() : base()
        {
            InitializeComponent();

            // set the local language
            LanguageReplacer.Replace(this);

            // initialize as a MH
            IsResidential = false;
            IsCommercial = false;
            IsAgricultural = false;
            IsCondoBWI = false;
            IsCondoAB = false;
            IsManHome = true;

            // tell if this is Interview / NBS / SBB
            CurrentModeIsInterview = false;

            // update usage counts
            Core.Data.UsageCounts.Current.IncrementUsage(Core.Data.UsageCounts.Xm8Features.ValuationMH);

            // initialize the page array which specifies which pages
            // are in Navigation (in order)
            SetPagesInNavigation();

            // add tool bar
            AddToolBar();
        }
        #endregion


        #region Fields
        private WriterChildToolControl _toolBarControl = null;

        // menu items

        MenuItem _miWorksheet;
        MenuItem _miResults;
        MenuItem _miParams;
        MenuItem _miImages;

        // nav tab control
        private NavigatorTabControl _toolBarTab = null;

        private int _currentIndex = -1;
        #endregion

        #region MH Specific
        // Initial Page
        private void SetPagesInNavigation()
        {
            // This is the order of pages used for navigation. The tab strip shows only the
            // Worksheet and Results pages.
            _pagesInNavigation = new int[] { 
				(int)ToolBarIDMH.Worksheet,
				(int)NavigatorTabID.Errors,
				(int)NavigatorTabID.Results,
				(int)NavigatorTabID.Parameters
			};
        }
        #endregion

        #region Tool Bar
        protected override void AddToolBar()
        {
            _toolBarControl = new WriterChildToolControl();
            _toolBarControl.Initialize(true);

            _toolBarControl.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right);
            _toolBarControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            _toolBarControl.TabStop = true;
            _toolBarControl.TabIndex = 1;

            // add our tool bar
            _logoToolPnl.Controls.Add(_toolBarControl);
            // The logo panel grows by the toolbar's height so the docked toolbar does not cover
            // the tool panel.
            _logoToolPnl.Height = _toolPnl.Height + _toolBarControl.Height;

            AddStdEventHandling();
        }

        protected override void ShowPrintToolbarButton(bool show)
        {
            _toolBarControl.DisplayPrint = show;
        }

        protected override void ShowModifyACVToolbarButton(bool show)
        {
            _toolBarControl.DisplayModifyACV = show;
        }

        protected override void ShowChangeStatusToolbarButton(bool show)
        {
            _toolBarControl.DisplayChangeStatus = show;
        }

        protected override void UpdateTitle()
        {
            // A trailing asterisk marks unsaved changes.
            Text = RS.EW2_MANUFACTURED_TITLE(((ProjectDoc)_edpl.ED).Info.ProjCode) + (_edpl.ED.Changed ? "*" : "");
        }

        private void AddStdEventHandling()
        {
            // add event handlers
            _toolBarControl.Print_Click += new EventHandler(_toolBarControl_Print_Click);
            _toolBarControl.Modify_ACV_Click += new EventHandler(_toolBarControl_ModifyACV_Click);
            _toolBarControl.Change_Status_Click += new EventHandler(_toolBarControl_ChangeStatus_Click);
            _toolBarControl.Parameters_Click += new EventHandler(_toolBarControl_Parameters_Click);
            _btnImages.Click += new EventHandler(_btnImages_Click);
        }

        private void _btnImages_Click(object sender, EventArgs e)
        {
            _toolBarControl_DigitalImages_Click(sender, e);
        }

        private void _toolBarControl_DigitalImages_Click(object sender, System.EventArgs e)
        {
            // display the form
            DisplayImagesForm();
        }

        private void _toolBarControl_Parameters_Click(object sender, System.EventArgs e)
        {
            NavigateToParams();
        }

        private void _toolBarControl_Print_Click(object sender, System.EventArgs e)
        {
            HandleToolbarButtonClicked(ButtonClicked.Print);
        }

        private void _toolBarControl_ModifyACV_Click(object sender, System.EventArgs e)
        {
            HandleToolbarButtonClicked(ButtonClicked.ModifyACV);
        }

        private void _toolBarControl_ChangeStatus_Click(object sender, System.EventArgs e)
        {
            HandleToolbarButtonClicked(ButtonClicked.ChangeStatus);
        }

        /// <summary>
        /// The policy type is set to homeowners before the base class sets up the new estimate.
        /// </summary>
        protected override bool DerivedInitNew()
        {
            ProjectDoc project = (ProjectDoc)GetEDPL().ED;

            project.Adm.CoverageLossInfo.PolicyType = CovLossInfoDoc.PolicyTypeEnum.Residential;

            return base.DerivedInitNew();
        }
        #endregion

        #region HELPERS
        protected override void SetupNavAndWindowMenu()
        {
            // configure the navigation and window menu to fit design specs - 
            // create and fit a tab control containing two pages in the toolPnl, and 
            // add items to the window menu

            if (LanguageReplacer.DiagnosisMode)
            {
                return;
            }

            _logoToolPnl.SizeChanged += new EventHandler(_logoToolPnl_SizeChanged);

            // The method can run more than once, so any previous tab control is disposed before a
            // new one replaces it.
            if (_toolBarTab != null)
            {
                _toolBarTab.Dispose();
            }
            _toolBarTab = new NavigatorTabControl();

            // toolbar tab

            // 
            // _toolBarTab
            // 
            this._toolBarTab.Location = new System.Drawing.Point(0, 6);
            this._toolBarTab.Width = _toolPnl.Width;
            this._toolBarTab.Name = "_toolBarTab";
            this._toolBarTab.ShowToolTips = false;
            this._toolBarTab.TabIndex = 1;
            this._toolBarTab.Font = new System.Drawing.Font("Arial", 9f); // this size may need to change for other languages


            // ADD IN THE PAGES
            _toolBarTab.TabPages.Add(XVRS.WORKSHEET);
            _toolBarTab.TabPages.Add(XVRS.RESULTS);

            // ADD TO TOOLPNL
            _toolPnl.Controls.Add(_toolBarTab);

            // Fixed size mode sizes each tab to ItemSize, so the width is set to the widest
            // caption as measured in bold, plus one pixel, and the height is fixed at 25.
            _toolBarTab.SizeMode = TabSizeMode.Fixed;
            Graphics g = _toolBarTab.CreateGraphics();
            Font fontBold = new Font(_toolBarTab.Font, FontStyle.Bold); // we don't support localization, currently
            int largestOfAll = 0;
            int wname;
            int wresults;
            SizeF size;
            size = g.MeasureString(XVRS.WORKSHEET, fontBold); wname = (int)size.Width;
            size = g.MeasureString(XVRS.RESULTS, fontBold); wresults = (int)size.Width;
            g.Dispose();

            if (wname > largestOfAll)
            {
                largestOfAll = wname;
            }
            if (wresults > largestOfAll)
            {
                largestOfAll = wresults;
            }
            largestOfAll = largestOfAll + 1;

            _toolBarTab.ItemSize = new System.Drawing.Size(largestOfAll, 25);
            _toolBarTab.SelectedIndexChanged +=
                new System.EventHandler(_toolBarTab_SelectedIndexChanged);
            _toolBarTab.Click +=
                new System.EventHandler(_toolBarTab_Click);

            _toolBarTab.ResumeLayout();

            // construct the new menu items with proper event handlers

            _miWorksheet = new MenuItem();
            _miWorksheet.Text = XVRS.WORKSHEET;
            _miWorksheet.Name = "_miWorksheet";
            _miWorksheet.Shortcut = Shortcut.CtrlW;
            _miWorksheet.ShowShortcut = true;
            _miWorksheet.Click += new EventHandler(OnWorksheetClicked);

            _miResults = new MenuItem();
            _miResults.Text = XVRS.RESULTS;
            _miResults.Name = "_miResults";
            _miResults.Shortcut = Shortcut.CtrlR;
            _miResults.ShowShortcut = true;
            _miResults.Click += new EventHandler(OnResultsClicked);

            _miParams = new MenuItem();
            _miParams.Text = XVRS.PARAMETERS;
            _miParams.Name = "_miParams";
            _miParams.Shortcut = Shortcut.CtrlP;
            _miParams.ShowShortcut = true;
            _miParams.Click += new EventHandler(OnParamsClicked);

            _miImages = new MenuItem();
            _miImages.Text = XVRS.DIGITAL_IMAGES;
            _miImages.Name = "_miImages";
            _miImages.Shortcut = Shortcut.CtrlShiftG;
            _miImages.ShowShortcut = true;
            _miImages.Click += new EventHandler(OnImagesClicked);

            // now insert the menu items into the 'Window' menu

            _miWindow.MenuItems.Clear();
            _miWindow.MenuItems.AddRange(new MenuItem[] { _miWorksheet, _miResults, new MenuItem("-"), _miParams, _miImages, new MenuItem("-"), _miBack, _miNext });
        }

        #region Nav Event Handlers and Methods: Tab Control

        private void _toolBarTab_Click(object sender, System.EventArgs e)
        {
            NavigateFromTabControl(sender);
        }

        private void _logoToolPnl_SizeChanged(object sender, EventArgs e)
        {
            // make room for more pages in the tab control
            if (_toolBarTab != null)
            {
                _toolBarTab.Width = _toolPnl.Width;
            }
        }

        private void _toolBarTab_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            NavigateFromTabControl(sender);
        }

        /// <summary>
        /// Click and SelectedIndexChanged both end up here, so _currentIndex filters out the second
        /// event for the same tab. Resetting it to -1 elsewhere makes the next tab selection
        /// navigate even if it is the same tab.
        /// </summary>
        private void NavigateFromTabControl(object sender)
        {
            int toIndex = ((TabControl)sender).SelectedIndex;

            if (toIndex != _currentIndex)
            {
                _currentIndex = toIndex;

                switch (toIndex)
                {
                    // Tab indices map straight onto ToolBarIDMH values, so the enum order must
                    // match the order the tab pages are added in SetupNavAndWindowMenu: Worksheet
                    // is 0, Results is 1.
                    case (int)ToolBarIDMH.Worksheet:
                        NavigateToWorksheet();
                        break;

                    case (int)ToolBarIDMH.Results:
                        NavigateToResults();
                        break;
                }
            }
        }

        #endregion

        #region Nav Event Handlers and Methods: Menu Command
        public override bool GoStatus()
        {
            NavigateToResults();
            return true;
        }

        private void OnImagesClicked(object sender, EventArgs e)
        {
            DisplayImagesForm();
        }

        private void OnParamsClicked(object sender, EventArgs e)
        {
            if (_toolBarControl.CheckParametersItem())
                NavigateToParams();
        }

        private void NavigateToParams()
        {
            // Parameters has no tab, so the tab tracking is cleared. Otherwise, picking the tab
            // that was last selected would not fire navigation on the way back.
            _currentIndex = -1;
            Navigate(NavigateCommand.NAVIGATE_TO, (int)NavigatorTabID.Parameters);
        }

        protected override void UncheckCurrentToolBarItem()
        {
            _toolBarControl.UncheckCurrentItem();
        }

        /// <summary>
        /// Only the Parameters page is handled here; any other id is ignored.
        /// </summary>
        public override void CheckParametersItem(int id)
        {
            if (id == (int)NavigatorTabID.Parameters)
            {
                _toolBarControl.CheckParametersItem();
                _currentIndex = -1;
            }
        }

        private void OnResultsClicked(object sender, EventArgs e)
        {
            NavigateToResults();
        }

        private void NavigateToResults()
        {
            Navigate(NavigateCommand.NAVIGATE_TO, (int)NavigatorTabID.Results);
            _toolBarControl.UncheckCurrentItem();
        }

        private void OnWorksheetClicked(object sender, EventArgs e)
        {
            NavigateToWorksheet();
        }

        private void NavigateToWorksheet()
        {
            Navigate(NavigateCommand.NAVIGATE_TO, (int)ToolBarIDMH.Worksheet);
            _toolBarControl.UncheckCurrentItem();
        }

        protected override void _miWalkCalcBranch_Click(object sender, System.EventArgs e)
        {
            // walk the item hierarchy to the calc branch
            // counts default matching and icc errors
            Data.WalkItemHierarchyForDebug(GetEDPL().PL);

            // The walk results log is written to this fixed path.
            string logFile = @"c:\xr_walk_ih_mh.log";

            // display the results
#if false // XVCalcResultsForm (the calculation-results view) is in no part.
            XVCalcResultsForm form = new XVCalcResultsForm();
            form.Initialize(
                Data.FinalCalcResults,
                "RESULTS FOR WALKING ITEM HIERARCHY IN THE MANUFACTUREDHOME\\CALCULATION BRANCH:\n",
                "Walk Item Hierarchy for ManufacturedHome\\Calculation Branch Results",
                logFile);
            form.ShowDialog(this);
            form.Dispose();
#endif
        }
        #endregion

        #region Public Methods
        public XVDataMH Data
        {
            get
            {
                return ((XVDataMH)_xvData);
            }
        }

        /// <summary>
        /// Only the convert-notify flag on the XV document built from the project is turned off.
        /// </summary>
        public override void SetConversionFlags()
        {
            Ixrerio.Data.ProjDoc.XVDoc XvDoc = Ixrerio.Data.ProjDoc.XVDoc.NewFromProjDoc((ProjectDoc)GetEDPL().ED);
            XvDoc.ConvertTagValuationConvertNotify = false;
        }
        #endregion

        #region Startup
        /// <summary>
        /// Only leaving the worksheet triggers the zip code check. A failed match sends the user to
        /// Parameters instead of the requested page.
        /// </summary>
        protected override void HandleZipCodeMatching(int activeID, ref NavigateCommand cmd, ref int toID)
        {
            if (activeID == (int)ToolBarIDMH.Worksheet)
            {
                if (!ZipCodeMatching())
                {
                    toID = (int)NavigatorTabID.Parameters;
                    cmd = NavigateCommand.NAVIGATE_TO;
                }
            }
        }
        #endregion

        #region Navigation
        protected override void HandleNavigationForDefaults(ref NavigateCommand cmd, ref int toID, ref int activeID)
        {
            // no-op for MH
        }

        /// <summary>
        /// Errors and Results are handed to the shared helper, which can change toID between the
        /// two. This always returns false.
        /// </summary>
        protected override bool HandleSpecialNavigation(NavigateCommand cmd, ref int toID)
        {
            if (toID == (int)NavigatorTabID.Errors || toID == (int)NavigatorTabID.Results)
            {
                base.NavigateToErrorsOrResults(cmd, ref toID, (int)NavigatorTabID.Errors, (int)NavigatorTabID.Results);
            }

            return false;
        }
        #endregion
        #endregion

        #region State
        /// <summary>
        /// Import and export are allowed only while the worksheet is shown.
        /// </summary>
        protected override bool CurrentPageCanImportExport
        {
            get { return (GetActiveWindowID() == (int)ToolBarIDMH.Worksheet); }
        }

        protected override void UpdateNavigatorAndMenuState()
        {
            // get page from XVData
            int page = Data.CurrentPage;

            bool backAllow;
            bool nextAllow;

            EDPL epl = GetEDPL();
            AccessType access = GetAccess();

            // Errors and Results share the single Results tab, and Parameters leaves the tab
            // selection unchanged. Setting SelectedIndex fires SelectedIndexChanged, but
            // _currentIndex usually suppresses navigating again.
            switch (page)
            {
                case (int)ToolBarIDMH.Worksheet:
                    _toolBarTab.SelectedIndex = page;
                    break;

                case (int)NavigatorTabID.Errors:
                case (int)NavigatorTabID.Results:
                    _toolBarTab.SelectedIndex = (int)ToolBarIDMH.Results;
                    break;
            }

            _miWorksheet.Enabled = (page != (int)ToolBarIDMH.Worksheet);
            _miResults.Enabled = ((page != (int)NavigatorTabID.Results) &&
                                  (page != (int)NavigatorTabID.Errors));
            _miParams.Enabled = (page != (int)NavigatorTabID.Parameters);

            // Back is available only on Errors or Results, which return to the worksheet. Next is
            // available only on the worksheet, which leads to Results. The Parameters page
            // disables both.
            backAllow = (page != (int)ToolBarIDMH.Worksheet) &&
                        (page != (int)NavigatorTabID.Parameters);

            nextAllow = (page != (int)NavigatorTabID.Parameters) &&
                        (page != (int)NavigatorTabID.Results) &&
                        (page != (int)NavigatorTabID.Errors);

            _miBack.Enabled = backAllow;
            _backBtn.Enabled = backAllow;

            _miNext.Enabled = nextAllow;
            _nextBtn.Enabled = nextAllow;

            _miSave.Enabled = (access == AccessType.READ_WRITE);
            _miImportClient.Enabled = (access == AccessType.READ_WRITE);
            _miChangeStatus.Enabled = (access != AccessType.READ_ONLY);

            // if legal, when the data was calculated, that means RLV info was used to fill out choice combos, and the
            // old data is probably no good at this point, so give them the option to reprice after saving
            _miReprice.Enabled = (access == AccessType.READ_WRITE) &&
                                Data.FinalValuationIsLegal(epl.PL) &&
                                (((ProjectDoc)epl.ED).PLCode != null) &&
                                (((ProjectDoc)epl.ED).PLCode.Length > 0);
        }
        #endregion

        #region Sanity Checks
        public override bool PerformSanityChecks(ref NavigateCommand cmd, ref int toID)
        {
            bool ret = false;

            string emsg = XVRS.REDUNDANT_UPGRADES_START;

            // Both checks run even if the first one fails, so one dialog lists every conflicting
            // pair. The message starts with the intro text, and each failing pair appends its own
            // line.
            if (!CheckForMutuallyExclusiveUpgrades(6, "HC", "PGHC", ref emsg))
            {
                ret = true;
            }

            if (!CheckForMutuallyExclusiveUpgrades(7, "VAS", "CPS", ref emsg))
            {
                ret = true;
            }

            // The closing question is appended only if at least one pair conflicted. Answering No
            // falls through to the deck check rather than returning.
            if (ret)
            {
                //add final question
                emsg += XVRS.REDUNDANT_UPGRADES_END;

                DialogResult dr = MessageBoxOld.YesNoQuestion(this, emsg);
                if (dr == DialogResult.Yes)
                {
                    // Setting CurrentPage and toID both keeps the stored page and the pending
                    // navigation pointing at the worksheet.
                    Data.CurrentPage = (int)ToolBarIDMH.Worksheet;
                    toID = (int)ToolBarIDMH.Worksheet;
                    cmd = NavigateCommand.NAVIGATE_TO;
                    return (false);
                }
            }

            //check for 100% covered vs 100% enclosed
            bool bEncl = false;
            XVRoomsDoc elDoc = new XVRoomsDoc(Data.XVRooms);
            XVRoomDoc rm = new XVRoomDoc();

            // Walks every room entry and stops at the first group or element that is exactly 100
            // percent enclosed and 0 percent covered. Partial values such as 100 enclosed with 50
            // covered do not trigger the prompt, and other room types are skipped.
            if (elDoc.GetFirst(rm))
            {
                do
                {
                    if (GroupingType.Deck == rm.Type || GroupingType.Porch == rm.Type)
                    {
                        int coverage = rm.Covered;
                        int enclosed = rm.Enclosed;

                        if (100 == enclosed)
                        {
                            if (0 == coverage)
                            {
                                bEncl = true;
                                break;
                            }
                        }
                    }
                }
                while (elDoc.GetNext(rm, rm));
            }

            if (bEncl)
            {
                emsg = XVRS.DECK_PATIO_ENCLOSED_NOT_COVERED;
                DialogResult dr = MessageBoxOld.YesNoQuestion(this, emsg);
                if (dr == DialogResult.Yes)
                {
                    Data.CurrentPage = (int)ToolBarIDMH.Worksheet;
                    toID = (int)ToolBarIDMH.Worksheet;
                    cmd = NavigateCommand.NAVIGATE_TO;
                    return (false);
                }
                else
                {
                    // No means keep the enclosed but uncovered entry and let navigation go ahead.
                    return (true);
                }
            }

            return (true);
        }

        /// <summary>
        /// Returns false and appends one line to msg when both tags have a positive answer in
        /// question section qsID; otherwise msg is left unchanged. A missing answer defaults to 0,
        /// so an unanswered tag never counts as checked.
        /// </summary>
        private bool CheckForMutuallyExclusiveUpgrades(int qsID, string tag1, string tag2, ref string msg)
        {
            Questions questions = Data.GetQuestions(qsID);
            ABSymbolTree3Doc vars = ((ProjectDoc)GetEDPL().ED).Info.XpertVars;
            ABPairSet section = new ABPairSet();
            int nQuestions = questions.Count;

            Data.CreateSectionFilter(section, qsID);

            ABPair nc = new ABPair(tag1, (object)0);
            vars.GetAnswer(section, nc);
            int n1 = nc.Answer.GetInt();
            ABPair np = new ABPair(tag2, (object)0);
            vars.GetAnswer(section, np);
            int n2 = np.Answer.GetInt();

            if (n1 > 0 && n2 > 0)
            { // both are checked
                string desc1 = "";
                string desc2 = "";
                // The descriptions are looked up only for the message. If a tag has no matching
                // question, its description stays empty and the line still gets added, for example
                // "-  and X".
                for (int i = 0; i < nQuestions; i++)
                {
                    string ctag = questions[i].Tag;
                    string desc = questions[i].Desc;
                    if (ctag == tag1) { desc1 = desc; }
                    else if (ctag == tag2) { desc2 = desc; }
                }
                // Each conflict adds one line shaped like "- desc1 and desc2" followed by a
                // newline, with both descriptions converted to display text for the current
                // profile.
                msg += "- ";
                msg += Translator.IHEldaVioRealToDisp(desc1, ProfileCode);
                msg += " " + XVRS._AND_ + " ";
                msg += Translator.IHEldaVioRealToDisp(desc2, ProfileCode);
                msg += "\n";

                return (false);
            }
            else
            {
                return (true);
            }
        }
        #endregion

        #region Page I/O
        /// <summary>
        /// Layout is suspended while the page loads and validates, and focus is set only after
        /// layout resumes so the focused control has its final position.
        /// </summary>
        protected override void LoadPageData(XVWriterChild page)
        {
            if (page != null)
            {
                IPage ipage = (IPage)page;
                XVWriterChild child = (XVWriterChild)page;
                if (child != null)
                {
                    child.SuspendLayout();
                }

                if (ipage != null)
                {
                    ipage.LoadData();
                    ipage.ValidatePage();
                }

                if (child != null)
                {
                    child.ResumeLayout(true);
                }

                if (ipage != null)
                {
                    ipage.SetFocus();
                }
            }
        }

        /// <summary>
        /// The active page is compared by exact runtime type with a throwaway WorksheetMH. Special
        /// loading only applies when the worksheet is the active page.
        /// </summary>
        protected override void LoadPageDataSpecial()
        {
            XVWriterChild response = GetActiveWindow();

            WorksheetMH idealWorksheet = new WorksheetMH(Data, this);

            if (response.GetType() == idealWorksheet.GetType())
            {
                WorksheetMH worksheet = response as WorksheetMH;

                if (worksheet != null)
                {
                    worksheet.LoadDataSpecial();
                }
            }
        }

        protected override void LoadAndSaveDates()
        {
            XVWriterChild response = GetChildWindowCreateIfNecessary((int)ToolBarIDMH.Worksheet);

            if (response != null)
            {
                WorksheetMH worksheet = response as WorksheetMH;
                if (worksheet != null)
                {
                    worksheet.LoadAndSaveDates(false);
                }
            }
        }

        /// <summary>
        /// The toolbar buttons only act when the Results page is active; on any other page a click
        /// does nothing.
        /// </summary>
        private void HandleToolbarButtonClicked(ButtonClicked button)
        {
            int toID = GetActiveWindowID();

            if (toID == (int)NavigatorTabID.Results)
            {
                XVWriterChild response = GetActiveWindow();

                if (response != null)
                {
                    ResultsMH resultsMH = response as ResultsMH;

                    if (resultsMH != null)
                    {
                        switch (button)
                        {
                            case ButtonClicked.Print:
                                resultsMH.HandlePrintButtonClicked();
                                break;

                            case ButtonClicked.ModifyACV:
                                resultsMH.HandleModifyACVButtonClicked();
                                break;

                            case ButtonClicked.ChangeStatus:
                                this.GoStatus();
                                break;
                        }
                    }
                }
            }
        }

        protected override bool HandleSpecialCasesForCurrentPage()
        {
            int activeID = GetActiveWindowID();

            if (activeID == (int)ToolBarIDMH.Worksheet)
            {
                XVWriterChild response = GetActiveWindow();

                if (response != null)
                {
                    WorksheetMH worksheet = response as WorksheetMH;
                    return (worksheet.HandleSpecialCases());
                }
            }

            return true;
        }

        protected override void SavePageDataSpecial()
        {
            XVWriterChild response = GetActiveWindow();

            WorksheetMH idealWorksheet = new WorksheetMH(Data, this);

            if (response.GetType() == idealWorksheet.GetType())
            {
                WorksheetMH worksheet = response as WorksheetMH;

                if (worksheet != null)
                {
                    worksheet.SaveDataSpecial();
                }
            }
        }
        #endregion

        #region Page Instantiation
        /// <summary>
        /// Returns -1 when there is no next page. From Parameters it goes back to whichever page
        /// the user came from.
        /// </summary>
        public override int GetNextChildID(int currentPageID)
        {
            int childID = -1;

            if (currentPageID == (int)ToolBarIDMH.Worksheet)
            {
                childID = (int)NavigatorTabID.Results;
            }
            else if (currentPageID == (int)NavigatorTabID.Parameters)
            {
                childID = _prevNormalNavigationPageID;
            }

            return (childID);
        }
        public override int GetPrevChildID(int currentPageID)
        {
            int childID = -1;

            if ((currentPageID == (int)NavigatorTabID.Results) ||
                (currentPageID == (int)NavigatorTabID.Errors))
            {
                childID = (int)ToolBarIDMH.Worksheet;
            }
            else if (currentPageID == (int)NavigatorTabID.Parameters)
            {
                childID = _prevNormalNavigationPageID;
            }

            return (childID);
        }

        /// <summary>
        /// Pages are created once and cached in the page array. Any id other than the four known
        /// pages returns null without being added.
        /// </summary>
        protected override XVWriterChild GetChildWindowCreateIfNecessary(int pageID)
        {
            XVWriterChild child = GetPageFromPageArray(pageID);

            if (child == null)
            {
                switch (pageID)
                {
                    case (int)ToolBarIDMH.Worksheet:
                        child = new WorksheetMH(Data, this);
                        break;

                    case (int)NavigatorTabID.Errors:
                        ErrorsPage errorsPage = new ErrorsPage();
                        errorsPage.Initialize(Data, this, (int)NavigatorTabID.Errors, false);
                        child = errorsPage;
                        break;

                    case (int)NavigatorTabID.Results:
                        ResultsMH results = new ResultsMH();
                        results.Initialize(Data, this);
                        child = results;
                        break;

                    case (int)NavigatorTabID.Parameters:
                        // create it
                        XVParamInfo xvPI = new XVParamInfo();
                        // The parameters page is also kept in ParamForm and opens read-only when
                        // the writer is read-only.
                        xvPI.Initialize(this, IsReadOnly, (int)NavigatorTabID.Parameters, (XVWriterDelegates)WDelegates);
                        xvPI.PageID = (int)NavigatorTabID.Parameters;
                        child = xvPI;
                        ParamForm = xvPI;
                        break;

                    default:
                        child = null;
                        return (null);
                }
            }

            if (!_xwPageArray.Contains(child))
            {
                _xwPageArray.Add(child);
            }

            child.SizeChanged += new EventHandler(child_SizeChanged);
            return (child);
        }

        protected void child_SizeChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                CenterChildPage((XVWriterChild)sender);
            }
        }
        #endregion

        #region Print / Finish / Save / Load
        protected override void _miPrint_Click(object sender, EventArgs e)
        {
            if (GetAccess() == AccessType.READ_WRITE && Data.FinalNeedsRefresh)
            {
                // Page edits are saved first so the legality check and the recalculation both see
                // what is currently on screen. This block only runs when the data can be edited
                // and the final value is stale; read-only estimates print whatever is stored.
                SavePageData(false);

                string msg = string.Empty;
                if (Data.FinalValuationIsLegal(GetEDPL().PL, ref msg))
                {
                    // if the section calcs are not completed and the final valuation
                    // is still zero, needs to do a calc now
                    if (!Data.FinalValuationSectionsCompleted() && Data.FinalValuation == 0.0D)
                    {
                        string info = XVRS.FINAL_VALUATION_NOT_YET_CALCULATED_AND_SECTIONS_NOT_COMPLETEDDOT_CALCULATE_AND_PRINT;
                        if (MessageBoxOld.YesNoQuestion(this, info) != DialogResult.Yes)
                        {
                            return;
                        }
                    }

                    Recalculate();
                }
                else
                {
                    string info = XVRS.VALUATION_CANNOT_BE_PRINTEDDOT_FOLLOWING_INFORMATION_MISSINGCOLONNEWLINE_NEWLINE;
                    info += msg;
                    MessageBoxOld.Warning(this, info);
                    return;
                }
            }

            // Results are written into the estimate data before validation and printing, because
            // the print form reads from Data.EstData rather than from the pages.
            Data.WriteToEstData();

            if (PrintValidation())
            {
                Data.WriteSubTotalDescriptions();

                IReportTemplate repTemplate = Data.Xm8Tables.Core.ReportTemplate;
                repTemplate.Profile = Data.ProfileCode;

#if false // PrintForm (the report print dialog) is out in 093 (Compile Remove there); 093's WPF PrintFormView prints instead (074's XVWriter.ShowPrintForm).
                PrintForm form = new PrintForm();
                form.Initialize(Data.EstData, repTemplate);
                form.ShowDialog(this);
                form.Dispose();
#else
                ShowPrintForm(Data.EstData);
#endif
            }
        }
        #endregion

        #region Data
        // override CreateXVData for MH
        public override XVData CreateXVData()
        {
            return (new XVDataMH(GetEDPL().ED));
        }
        #endregion

        #region REFACTOR  REFACTOR  REFACTOR  REFACTOR  REFACTOR  REFACTOR  REFACTOR  
        /// <summary>
        /// Errors and Results clear ErrorInfoPage, Parameters checks the PL and jurisdiction, and
        /// every other page validates itself, creating it if needed.
        /// </summary>
        public override void ValidatePage(int id)
        {
            switch (id)
            {
                case (int)NavigatorTabID.Errors:
                case (int)NavigatorTabID.Results:

                    this.ErrorInfoPage = null;
                    break;

                case (int)NavigatorTabID.Parameters:

                    this.ErrorInfoPage = ValidatePLAndJurisdiction(id);
                    break;

                default:
                    // get the child
                    XVWriterChild child = GetChildWindowCreateIfNecessary(id);

                    IPage ipage = null;

                    if (child != null)
                    {
                        ipage = (IPage)child;
                    }

                    if (ipage != null)
                    {
                        ErrorInfoPage = ipage.ValidatePage();
                    }
                    else
                    {
                        this.ErrorInfoPage = null;
                    }
                    break;
            }
        }
        public override void SaveAndClose()
        {
            bool refilterQuestions = false;

            SavePageData(refilterQuestions);
            base.SaveAndClose();
        }

        /// <summary>
        /// Reopens a completed estimate. The questions are rebuilt from the item hierarchy first,
        /// and if that fails the method returns before any status, date or archive change is made.
        /// </summary>
        protected override void SetEstimateNotCompleted()
        {
            EDPL edpl = GetEDPL();
            EstData estData = edpl.ED;

            XVDataMH mhData = new XVDataMH(estData, true);
            if (!mhData.FillQuestionsFromItemHierarchy(_edpl.PL, false, true))
            {
                MessageBoxOld.WarningNoParent(XVRS.UNABLE_TO_OBTAIN_QUESTIONS_FROM_IH_NO_STATUS_CHANGE_NOTICE);
                return;
            }

            // set Date
            estData.Adm.DateProjectCompleted = new XWDateTime();

            // The argument must be read before Status is overwritten on the next line. Once Status
            // is InProgress, the Correction test would always be false.
            RemoveArchivedEstimate(estData.Info.Status == ProjectStatus.PROJECT_CORRECTIONS);

            estData.Info.Status = ProjectStatus.InProgress;
            // The assignment code is cleared only for field assignments, and the status goes back
            // to in progress.
            if (estData.Info.IsFieldAsgn)
            {
                estData.Info.AsgnCode = "";
            }
            SetEstimateCompletedStatus(false);

            // trigger saving
            SetChanged();

            // ensure data is refreshed
            Data.PutFinalDoesNotNeedRefresh();

            // Navigating to the page that is already active is normally ignored. The flag is
            // raised only around this call so the current page reloads with the reopened data,
            // then it is lowered again.
            PutOkayToNavigateToSamePage(true);
            Navigate(NavigateCommand.NAVIGATE_TO, GetActiveWindowID());
            PutOkayToNavigateToSamePage(false);
        }
        /// <summary>
        /// Parameters is never restored as the opening page, so the worksheet opens instead. A
        /// stored page of -1 also means the worksheet.
        /// </summary>
        protected override void NavigateToCurrentPage()
        {
            int currentPage = Data.CurrentPage;

            if (currentPage == (int)NavigatorTabID.Parameters)
            {
                currentPage = (int)ToolBarIDMH.Worksheet;
            }

            // show navigation loaded page or navigate to first page if none loaded.
            if (currentPage == -1)
            {
                Navigate(NavigateCommand.NAVIGATE_TO, (int)ToolBarIDMH.Worksheet);
            }
            else
            {
                Navigate(NavigateCommand.NAVIGATE_TO, currentPage);
            }
        }

        /// <summary>
        /// Generate and Fill XVDataMH
        /// </summary>
        public override bool GenerateAndFillTempXVData(bool firstTime)
        {
            // generate
            XVDataMH data = new XVDataMH(GetEDPL().ED, true);

            if (!data.FillQuestionsFromItemHierarchy(GetEDPL().PL, false, true))
            {
                MessageBoxOld.WarningNoParent(XVRS.UNABLE_TO_OBTAIN_QUESTIONS_FROM_IH_NOTICE);
                SetAccess(AccessType.READ_ONLY);
            }

            return (true);
        }

        protected override ValuationType GetDataType()
        {
            return (ValuationType.ManufacturedHome);
        }

        /// <summary>
        /// This does nothing unless the final valuation is marked stale. When it runs, the order is
        /// calculate, write into the estimate data, then reload the visible page so it shows the
        /// new numbers.
        /// </summary>
        internal void Recalculate()
        {
            // calculate and refresh
            if (Data.FinalNeedsRefresh)
            {
                CalculateFinalValuation();
                Data.WriteToEstData();
                ClearAndReloadPageData();
            }
        }

        private void ClearAndReloadPageData()
        {
            XVWriterChild response = GetActiveWindow();
            if (response != null)
            {
                IPage page = (IPage)response;
                if (page != null)
                {
                    // The page is hidden while it reloads so its cleared state is never drawn.
                    page.ClearData();
                    response.Hide();
                    page.LoadData();
                    response.Show();
                }
            }
        }
        #endregion

        #region Clean Up
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    if (_toolBarTab != null)
                    {
                        _toolBarTab.Dispose();
                        _toolBarTab = null;
                    }

                    // remove our event subscriptions from tool bar
                    if (_toolBarControl != null)
                    {
                        _toolBarControl.Print_Click -= new EventHandler(_toolBarControl_Print_Click);
                        _toolBarControl.Modify_ACV_Click -= new EventHandler(_toolBarControl_ModifyACV_Click);
                        _toolBarControl.Parameters_Click -= new EventHandler(_toolBarControl_Parameters_Click);
                        _toolBarControl.Change_Status_Click -= new EventHandler(_toolBarControl_ChangeStatus_Click);
                    }

                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        private System.ComponentModel.IContainer components;

        #region Component Designer generated code
        private void InitializeComponent()
        {
            // 
            // XVWriterMH
            // 
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

    }
}
