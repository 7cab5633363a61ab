using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;

using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using static Ixrerio.Data.Access;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.UI;
using Ixrerio.UI.EWD;
using Ixrerio.UI.Low;
using Ixrerio.UI.Print;
using Ixrerio.UI.Writer;

using XV.UI.Residential;

namespace XV.UI.AsBuilt
{
	/// <summary>
	/// Writer window for an as-built condominium valuation. Only Worksheet and Results get tabs;
	/// Errors, Results and Parameters pages are reached through the base navigator IDs.
	/// </summary>
	public class XVWriterAB : XVWriter
	{
		#region Data Members

		#region private

		/// <summary>
		/// Tab indexes double as page IDs: Worksheet is 0 and is passed straight to Navigate, so
		/// the order here must match the tab order added in SetupNavAndWindowMenu.
		/// </summary>
		private enum ToolBarIDCndAB
		{
			Worksheet,
			Results
		};

		private WriterChildToolControl _toolBarControl;
		private MenuItem _miWorksheet;
		private MenuItem _miResults;
		private MenuItem _miParams;
		private MenuItem _miImages;
		private NavigatorTabControl _toolBarTab;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Last tab index acted on; -1 means none, so the next tab click always navigates.
		/// </summary>
		private int _currentIndex = -1;

		#endregion private

		#region protected

		protected override bool CurrentPageCanImportExport
		{
			get { return GetActiveWindowID() == (int)ToolBarIDCndAB.Worksheet; }
		}

		#endregion protected

		#region public

		public XV.XVDataAB Data
		{
			get { return (XV.XVDataAB)_xvData; }
		}

		#endregion public

		#endregion Data Members

		#region Constructor and Initialization

		public XVWriterAB()
			: base()
		{
			InitializeComponent();
			LanguageReplacer.Replace(this);
			this.IsResidential = false;
			this.IsCommercial = false;
			this.IsAgricultural = false;
			this.IsCondoBWI = false;
			this.IsCondoAB = true;
			this.IsManHome = false;

			UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.XVAsBuilt);

			CurrentModeIsInterview = false;

			SetPagesInNavigation();

			AddToolBar();
		}

		private void SetPagesInNavigation()
		{
			// Pages reachable from the navigator, in display order.
			_pagesInNavigation = new int[4] { (int)ToolBarIDCndAB.Worksheet, (int)XVWriter.NavigatorTabID.Errors, (int)XVWriter.NavigatorTabID.Results, (int)XVWriter.NavigatorTabID.Parameters };
		}

		protected override void AddToolBar()
		{
			_toolBarControl = new WriterChildToolControl();
			_toolBarControl.Initialize(true);
			_toolBarControl.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
							| System.Windows.Forms.AnchorStyles.Left)
							| System.Windows.Forms.AnchorStyles.Right;
			_toolBarControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			_toolBarControl.TabStop = true;
			_toolBarControl.TabIndex = 1;
			_logoToolPnl.Controls.Add(_toolBarControl);
			// Grows the panel so the added toolbar sits below the existing tool panel rather than
			// overlapping it.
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

		private void AddStdEventHandling()
		{
			//Toolbar ImageEvt
			_toolBarControl.Print_Click += new System.EventHandler(_toolBarControl_Print_Click);
			_toolBarControl.Parameters_Click += new System.EventHandler(_toolBarControl_Parameters_Click);
			_toolBarControl.Change_Status_Click += new System.EventHandler(_toolBarControl_ChangeStatus_Click);
			_btnImages.Click += new System.EventHandler(_btnImages_Click);
		}

		private void _btnImages_Click(object sender, System.EventArgs e)
		{
			_toolBarControl_DigitalImages_Click(sender, e);
		}

		private void _toolBarControl_DigitalImages_Click(object sender, System.EventArgs e)
		{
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

		private void _toolBarControl_ChangeStatus_Click(object sender, System.EventArgs e)
		{
			HandleToolbarButtonClicked(ButtonClicked.ChangeStatus);
		}

		protected override bool DerivedInitNew()
		{
			//Set Initial Values
			_edpl.ED.Adm.CoverageLossInfo.PolicyType = CovLossInfoDoc.PolicyTypeEnum.Condominium;
			return base.DerivedInitNew();
		}

		#endregion Constructor and Initialization

		#region Navigator & Menu Support

		protected override void UpdateTitle()
		{
			Text = RS.EW2_CONDOAB_TITLE(_edpl.ED.Info.ProjCode) + (_edpl.ED.Changed ? "*" : "");
		}

		protected override void SetupNavAndWindowMenu()
		{
			if (LanguageReplacer.DiagnosisMode)
				return;

			_logoToolPnl.SizeChanged += new EventHandler(_logoToolPnl_SizeChanged);

			// Tab Control
			if (_toolBarTab != null) _toolBarTab.Dispose();
			_toolBarTab = new NavigatorTabControl();
			_toolBarTab.Location = new Point(0, 6);
			_toolBarTab.Width = _toolPnl.Width;
			_toolBarTab.Name = "_toolBarTab";
			_toolBarTab.ShowToolTips = false;
			_toolBarTab.TabIndex = 1;
			_toolBarTab.Font = new Font("Arial", 9.0F);

			///////////// PAGE PANE Buttons Order //////////////
			_toolBarTab.TabPages.Add(XVRS.WORKSHEET);
			_toolBarTab.TabPages.Add(XVRS.RESULTS);

			_toolPnl.Controls.Add(_toolBarTab);

			_toolBarTab.SizeMode = TabSizeMode.Fixed;
			// Fixed-size tabs take one width for all, so the widest bold caption decides it. For
			// example, captions measuring 62 and 48 pixels give tabs 63 pixels wide.
			int totalWidth = 0;

			// Determining ideal tab sizes so tabs are just the right size
			Graphics g = _toolBarTab.CreateGraphics();
			Font aFont = new Font(_toolBarTab.Font, FontStyle.Bold);

			int currentWidth1;
			currentWidth1 = (int)(g.MeasureString(XVRS.WORKSHEET, aFont).Width);

			int currentWidth2;
			currentWidth2 = (int)(g.MeasureString(XVRS.RESULTS, aFont).Width);

			g.Dispose();

			if (currentWidth1 > totalWidth)
				totalWidth = currentWidth1;

			if (currentWidth2 > totalWidth)
				totalWidth = currentWidth2;

			totalWidth = totalWidth + 1;

			///////////// PAGE PANE Buttons Width //////////////
			_toolBarTab.ItemSize = new Size(totalWidth, 25);

			_toolBarTab.SelectedIndexChanged += new EventHandler(_toolBarTab_SelectedIndexChanged);
			_toolBarTab.Click += new EventHandler(_toolBarTab_Click);
			_toolBarTab.ResumeLayout();

			_miWorksheet = new MenuItem();
			_miWorksheet.Text = XVRS.WORKSHEET;
			_miWorksheet.Name = "_miWorksheet";
			_miWorksheet.Shortcut = System.Windows.Forms.Shortcut.CtrlW;
			_miWorksheet.ShowShortcut = true;
			_miWorksheet.Click += new System.EventHandler(OnWorksheetClicked);

			_miResults = new MenuItem();
			_miResults.Text = XVRS.RESULTS;
			_miResults.Name = "_miResults";
			_miResults.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			_miResults.ShowShortcut = true;
			_miResults.Click += new System.EventHandler(OnResultsClicked);

			_miParams = new MenuItem();
			_miParams.Text = XVRS.PARAMETERS;
			_miParams.Name = "_miParams";
			_miParams.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			_miParams.ShowShortcut = true;
			_miParams.Click += new System.EventHandler(OnParamsClicked);

			_miImages = new MenuItem();
			_miImages.Text = XVRS.DIGITAL_IMAGES;
			_miImages.Name = "_miImages";
			_miImages.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftG;
			_miImages.ShowShortcut = true;
			_miImages.Click += new System.EventHandler(OnImagesClicked);

			// Cleared first so repeated setup does not duplicate entries in the Window menu.
			_miWindow.MenuItems.Clear();
			_miWindow.MenuItems.AddRange(new MenuItem[] {
				_miWorksheet,
				_miResults,
				new MenuItem("-"),
				_miParams,
				_miImages,
				new MenuItem("-"),
				_miBack,
				_miNext
				});
		}

		void _toolBarTab_Click(object sender, EventArgs e)
		{
			NavigateFromTabControl(sender);
		}

		private void _logoToolPnl_SizeChanged(object sender, EventArgs e)
		{
			// Tab Control
			if (_toolBarTab != null)
				_toolBarTab.Width = _toolPnl.Width;
		}

		private void _toolBarTab_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			NavigateFromTabControl(sender);
		}

		private void NavigateFromTabControl(object sender)
		{
			// Both Click and SelectedIndexChanged land here, so the index check stops one user
			// action from navigating twice.
			int index = ((TabControl)sender).SelectedIndex;

			if (index != _currentIndex)
			{
				_currentIndex = index;
				// Relies on tab index equal to enum value; an index outside the enum matches no
				// case and does nothing.
				ToolBarIDCndAB id = ((ToolBarIDCndAB)index);
				switch (id)
				{
					case ToolBarIDCndAB.Worksheet:
						NavigateToWorksheet();
						break;
					case ToolBarIDCndAB.Results:
						NavigateToResults();
						break;
				}
			}
		}

		/// <summary>
		/// TAKES YOU TO THE RESULTS PAGE
		/// </summary>
		public override bool GoStatus()
		{
			NavigateToResults();
			return true;
		}

		private void OnImagesClicked(object sender, System.EventArgs e)
		{
			DisplayImagesForm();
		}

		private void OnParamsClicked(object sender, System.EventArgs e)
		{
			if (_toolBarControl.CheckParametersItem())
				NavigateToParams();
		}

		private void NavigateToParams()
		{
			// Reset so that clicking the previously selected tab after leaving Parameters still
			// triggers navigation.
			_currentIndex = -1;
			Navigate(NavigateCommand.NAVIGATE_TO, (int)NavigatorTabID.Parameters);
		}

		protected override void UncheckCurrentToolBarItem()
		{
			_toolBarControl.UncheckCurrentItem();
		}

		public override void CheckParametersItem(int id)
		{
			if (id == (int)XVWriter.NavigatorTabID.Parameters)
			{
				_toolBarControl.CheckParametersItem();
				_currentIndex = -1;
			}
		}

		private void OnResultsClicked(object sender, System.EventArgs e)
		{
			NavigateToResults();
		}

		private void NavigateToResults()
		{
			Navigate(NavigateCommand.NAVIGATE_TO, (int)NavigatorTabID.Results);
			_toolBarControl.UncheckCurrentItem();
		}

		private void OnWorksheetClicked(object sender, System.EventArgs e)
		{
			NavigateToWorksheet();
		}

		private void NavigateToWorksheet()
		{
			Navigate(NavigateCommand.NAVIGATE_TO, (int)ToolBarIDCndAB.Worksheet);
			_toolBarControl.UncheckCurrentItem();
		}

		#endregion Navigator & Menu Support

		protected override void _miWalkCalcBranch_Click(object sender, EventArgs e)
		{
			// Debug menu action: walks the item hierarchy and shows the results, naming a fixed
			// log file path for the form.
			Data.WalkItemHierarchyForDebug(_edpl.PL);

			string fileName = "c:\\xr_walk_ih_ab.log";

#if false // XVCalcResultsForm (the calculation-results view) is in no part.
			using (XVCalcResultsForm form = new XVCalcResultsForm())
			{
				form.Initialize(Data.FinalCalcResults, "RESULTS FOR WALKING ITEM HIERARCHY IN THE CONDO\\CALCULATION BRANCH:\n",
					"Walk Item Hierarchy for Condo\\Calculation Branch Results", fileName);
				form.ShowDialog(this);
			}
#endif
		}

		public override void SetConversionFlags()
		{
			XVDoc xvdoc = XVDoc.NewFromProjDoc(_edpl.ED);
			xvdoc.ConvertTagValuationConvertNotify = false;
		}

		protected override void HandleZipCodeMatching(int activeID, ref NavigateCommand cmd, ref int toID)
		{
			// if already on the Worksheet, display missing zip code message
			if ((ToolBarIDCndAB)activeID == ToolBarIDCndAB.Worksheet)
			{
				if (ZipCodeMatching() == false)
				{
					toID = (int)NavigatorTabID.Parameters;
					cmd = NavigateCommand.NAVIGATE_TO;
				}
			}
		}

		protected override void HandleNavigationForDefaults(ref NavigateCommand cmd, ref int toID, ref int activeID)
		{ }

		protected override bool HandleSpecialNavigation(NavigateCommand cmd, ref int toID)
		{
			// get whether worksheet matches results/errors
			if (toID == (int)NavigatorTabID.Errors || toID == (int)NavigatorTabID.Results)
			{
				// Forces validation so Errors or Results reflect the current worksheet contents
				// before they are chosen between.
				Data.ForceValidation = true;
				NavigateToErrorsOrResults(cmd, ref toID, (int)NavigatorTabID.Errors, (int)NavigatorTabID.Results);
			}

			return false;
		}

		protected override void UpdateNavigatorAndMenuState()
		{
			int page = Data.CurrentPage;

			//*******SET SELECT INDEX*******//
			switch (page)
			{
				case (int)ToolBarIDCndAB.Worksheet:
					// Errors and Results share the second tab, so either page selects it.
					_toolBarTab.SelectedIndex = page;
					break;
				case (int)NavigatorTabID.Errors:
				case (int)NavigatorTabID.Results:
					_toolBarTab.SelectedIndex = (int)ToolBarIDCndAB.Results;
					break;
			}

			//*******MENU ITEM SET TO DISABLED IF CURRENTLY ON THIS ITEM*******//
			_miWorksheet.Enabled = (page != (int)ToolBarIDCndAB.Worksheet);
			_miResults.Enabled = (page != (int)NavigatorTabID.Results && page != (int)XVWriter.NavigatorTabID.Errors);
			_miParams.Enabled = (page != (int)NavigatorTabID.Parameters);

			//*******BACK BUTTON STATE*******//
			bool enableBackButton = (page != (int)ToolBarIDCndAB.Worksheet &&
									page != (int)NavigatorTabID.Parameters);
			_miBack.Enabled = enableBackButton;
			_backBtn.Enabled = enableBackButton;

			//*******NEXT BUTTON STATE*******//
			bool enableNextBtn = (page != (int)NavigatorTabID.Parameters &&
								page != (int)NavigatorTabID.Results &&
								page != (int)XVWriter.NavigatorTabID.Errors);
			_miNext.Enabled = enableNextBtn;
			_nextBtn.Enabled = enableNextBtn;

			AccessType access = GetAccess();
			_miSave.Enabled = (access == AccessType.READ_WRITE);
			_miImportClient.Enabled = (access == AccessType.READ_WRITE);
			_miChangeStatus.Enabled = access != AccessType.READ_ONLY;
			// Reprice also needs a legal final valuation and a non-empty PL code.
			_miReprice.Enabled = access == AccessType.READ_WRITE && Data.FinalValuationIsLegal(_edpl.PL) &&
				_edpl.ED.PLCode != null && _edpl.ED.PLCode.Length > 0;
		}

		public override bool PerformSanityChecks(ref NavigateCommand cmd, ref int toID)
		{
			return true;
		}

		protected override void LoadPageData(XVWriterChild page)
		{
			if (page != null)
			{
				IPage tmpPage = page;
				Control tmpChildWin = page;
				if (tmpChildWin != null)
					tmpChildWin.SuspendLayout();

				if (tmpPage != null)
				{
					tmpPage.LoadData();
					tmpPage.ValidatePage();
				}
				if (tmpChildWin != null)
					tmpChildWin.ResumeLayout(true);
			}
		}

		protected override void LoadPageDataSpecial()
		{
			XVWriterChild page = GetActiveWindow();
			// Builds a throwaway WorksheetAB only to compare types, so the special load runs only
			// on the worksheet page.
			Control testControl = new WorksheetAB(Data, this);
			if (page.GetType() == testControl.GetType())
			{
				WorksheetAB wsPage = page as WorksheetAB;
				if (wsPage != null)
					wsPage.LoadDataSpecial();
			}
		}

		protected override void LoadAndSaveDates()
		{
			XVWriterChild worksheetChild = GetChildWindowCreateIfNecessary((int)ToolBarIDCndAB.Worksheet);
			if (worksheetChild != null)
			{
				WorksheetAB wsPage = worksheetChild as WorksheetAB;

				if (wsPage != null)
					wsPage.LoadAndSaveDates(false);
			}
		}

		private void HandleToolbarButtonClicked(XVWriter.ButtonClicked button)
		{
			int activeID = this.GetActiveWindowID();
			if (activeID == (int)NavigatorTabID.Results)
			{
				XVWriterChild activeWin = this.GetActiveWindow();
				if (activeWin != null)
				{
					Results page = activeWin as Results;
					if (page != null)
					{
						switch (button)
						{
							case XVWriter.ButtonClicked.Print:
								page.HandlePrintButtonClicked();
								break;
							case XVWriter.ButtonClicked.ChangeStatus:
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
			if (activeID == (int)ToolBarIDCndAB.Worksheet)
			{
				XVWriterChild activeWin = GetActiveWindow();
				if (activeWin != null)
				{
					WorksheetAB page = activeWin as WorksheetAB;
					// Any non-WorksheetAB here gives a null page and throws; callers rely on the
					// Worksheet ID always mapping to a WorksheetAB.
					return page.HandleSpecialCases();
				}
				return true;
			}
			return true;
		}

		protected override void SavePageDataSpecial()
		{
			XVWriterChild page = GetActiveWindow();
			Control testControl = new WorksheetAB(Data, this);
			if (page.GetType() == testControl.GetType())
			{
				WorksheetAB wsPage = page as WorksheetAB;
				if (wsPage != null)
					wsPage.SaveDataSpecial();
			}
		}

		public override int GetNextChildID(int currentPageID)
		{
			int next = -1;

			switch (currentPageID)
			{
				case (int)ToolBarIDCndAB.Worksheet:
					next = (int)XVWriter.NavigatorTabID.Results;
					break;
				case (int)XVWriter.NavigatorTabID.Parameters:
					// From Parameters, Next and Back both return to the page the user came from.
					next = _prevNormalNavigationPageID;
					break;
			}
			return next;
		}

		public override int GetPrevChildID(int currentPageID)
		{
			int prev = -1;

			switch (currentPageID)
			{
				case (int)XVWriter.NavigatorTabID.Results:
				case (int)XVWriter.NavigatorTabID.Errors:
					prev = (int)ToolBarIDCndAB.Worksheet;
					break;
				case (int)XVWriter.NavigatorTabID.Parameters:
					prev = _prevNormalNavigationPageID;
					break;
			}
			return prev;
		}

		protected override XVWriterChild GetChildWindowCreateIfNecessary(int pageID)
		{
			XVWriterChild page = GetPageFromPageArray(pageID);
			if (page == null)
			{
				// Page IDs are mapped via the enum with offsets: Results (1) creates the Errors
				// page, Results+1 creates Results and Results+2 creates Parameters. This assumes
				// the base NavigatorTabID values follow that layout.
				switch ((ToolBarIDCndAB)pageID)
				{
					case (ToolBarIDCndAB.Worksheet):
						page = new WorksheetAB(Data, this);
						break;
					case (ToolBarIDCndAB.Results):
						ErrorsPage errPage = new ErrorsPage();
						errPage.Initialize(_xvData, this, (int)NavigatorTabID.Errors, false);
						page = errPage;
						break;
					case (ToolBarIDCndAB.Results + 1):
						Results tmpPage = new Results();
						tmpPage.Initialize(Data, this);
						page = tmpPage;
						break;
					case (ToolBarIDCndAB.Results + 2):
						XVParamInfo paramPage = new XVParamInfo();
						paramPage.Initialize(this, IsReadOnly, (int)NavigatorTabID.Parameters, (XVWriterDelegates)this.WDelegates);
						paramPage.PageID = (int)NavigatorTabID.Parameters;
						page = paramPage;
						ParamForm = paramPage;
						break;
					default:
						page = null;
						return null; // must return because no new item and we can't add to list
				}
			}

			if (!(_xwPageArray.Contains(page)))
				_xwPageArray.Add(page);

			// Runs on every call, including for cached pages, so repeated lookups add duplicate
			// SizeChanged handlers and centre repeatedly.
			page.SizeChanged += new System.EventHandler(child_SizeChanged);

			return page;
		}

		protected void child_SizeChanged(Object sender, EventArgs e)
		{
			if (sender != null)
				CenterChildPage((XVWriterChild)sender);
		}

		protected override void _miPrint_Click(object sender, System.EventArgs e)
		{
			// save first if needed.  Any prompting should happen there
			if (GetAccess() == AccessType.READ_WRITE && Data.FinalNeedsRefresh)
			{
				SavePageData(false);

				// if no valuation and sections hasn't been calculated yet, prompt
				// otherwise just do it without prompting

				string errors = String.Empty;
				if (Data.FinalValuationIsLegal(_edpl.PL, ref errors))
				{
					if (!Data.FinalValuationSectionsCompleted())
					{
						// Asks for confirmation only when no valuation exists yet and sections are
						// incomplete; otherwise it recalculates silently.
						if (Data.FinalValuation == (double)0)
						{
							string msg = XVRS.FINAL_VALUATION_NOT_YET_CALCULATED_AND_SECTIONS_NOT_COMPLETEDDOT_CALCULATE_AND_PRINT;

							if (MessageBoxOld.YesNoQuestion(this, msg) != DialogResult.Yes)
								return;
						}
					}

					Recalculate();
				}
				else
				{
					string msg = XVRS.VALUATION_CANNOT_BE_PRINTEDDOT_FOLLOWING_INFORMATION_MISSINGCOLONNEWLINE_NEWLINE;
					msg += errors;
					MessageBoxOld.Warning(this, msg);
					return;
				}
			}

			// Pushes the in-memory valuation to the estimate data so the report prints the current
			// figures.
			Data.WriteToEstData();
			if (!PrintValidation())
				return;

			IReportTemplate newReportTemplate = Data.Xm8Tables.Core.ReportTemplate;
			// The report is printed with this writer's profile.
			newReportTemplate.Profile = ProfileCode;

#if false // PrintForm (the report print dialog) is in no part; 093's WPF PrintFormView prints instead (074's XVWriter.ShowPrintForm).
			using (PrintForm form = new PrintForm())
			{
				form.Initialize(Data.EstData, newReportTemplate);
				form.ShowDialog(this);
			}
#else
			ShowPrintForm(Data.EstData);
#endif
		}

		public override XVData CreateXVData()
		{
			return new XVDataAB(_edpl.ED);
		}

		public override void ValidatePage(int id)
		{
			switch ((NavigatorTabID)id)
			{
				// Errors and Results clear the page error; Parameters checks the PL and
				// jurisdiction; all other pages validate themselves.
				case NavigatorTabID.Errors:
				case NavigatorTabID.Results:
					ErrorInfoPage = null;
					return;
				case NavigatorTabID.Parameters:
					ErrorInfoPage = ValidatePLAndJurisdiction(id);
					return;
			}
			XVWriterChild child = GetChildWindowCreateIfNecessary(id);

			IPage page = null;

			if (child != null)
			{
				page = child;
			}

			if (page != null)
				ErrorInfoPage = page.ValidatePage();
			else
				ErrorInfoPage = null;
		}

		#region Save and Status Changes

		public override void SaveAndClose()
		{
			bool conditionsChanged = false;
			SavePageData(conditionsChanged);

			base.SaveAndClose();
		}

		protected override void SetEstimateNotCompleted()
		{
			EstData ed = _edpl.ED;

			// Regenerate the XVData
			XVDataAB newXVData = new XVDataAB(ed, true);  //  Completed doesn't matter
			if (!newXVData.FillQuestionsFromItemHierarchy(_edpl.PL, false, true))
			{
				MessageBoxOld.WarningNoParent(XVRS.UNABLE_TO_OBTAIN_QUESTIONS_FROM_IH_NO_STATUS_CHANGE_NOTICE);
				return;
			}

			// Clears the completion date, and removes the archive before the status is
			// overwritten, because removal depends on whether the estimate was FINALIZED.
			ed.Adm.DateProjectCompleted = new XWDateTime();
			//Remove Last Archived EST
			RemoveArchivedEstimate(ed.Info.Status == ProjectStatus.Finalized);
			ed.Info.Status = ProjectStatus.InProgress;
			if (ed.Info.IsFieldAsgn)
				ed.Info.AsgnCode = "";

			SetEstimateCompletedStatus(false);

			this.SetChanged();

			Data.PutFinalDoesNotNeedRefresh();

			// now navigate to current page to update the UI: since same page ID, need to tell navigate to
			// do it anyway use a helper function
			PutOkayToNavigateToSamePage(true);
			Navigate(NavigateCommand.NAVIGATE_TO, GetActiveWindowID());

			//And tell it not to do it again
			PutOkayToNavigateToSamePage(false);
		}

		protected override void NavigateToCurrentPage()
		{
			int page = Data.CurrentPage;

			// Parameters is never restored as the start page, and with no stored page (-1) the
			// user also lands on the Worksheet.
			if (page == (int)NavigatorTabID.Parameters)
				page = (int)ToolBarIDCndAB.Worksheet;

			if (page == -1)
				Navigate(NavigateCommand.NAVIGATE_TO, (int)ToolBarIDCndAB.Worksheet);
			else
				Navigate(NavigateCommand.NAVIGATE_TO, page);
		}

		public override bool GetUseDefaults()
		{
			return (_edpl.ED.Xm8State.XTSettings.CndUseDefaults);
		}

		public override bool GenerateAndFillTempXVData(bool firstTime)
		{
			XVDataAB tempXVData = new XVDataAB(GetEDPL().ED, true);
			if (!tempXVData.FillQuestionsFromItemHierarchy(GetEDPL().PL, false, true))
			{
				MessageBoxOld.WarningNoParent(XVRS.UNABLE_TO_OBTAIN_QUESTIONS_FROM_IH_NOTICE);
				// Returns true even on failure; the estimate still opens, but read-only.
				SetAccess(AccessType.READ_ONLY);
			}
			return true;
		}

		#endregion Save and Status Changes

		#region Final Valuation

		protected override Ixrerio.Data.ProjDoc.ValuationType GetDataType()
		{
			return Ixrerio.Data.ProjDoc.ValuationType.CondoAsBuilt;
		}

		internal void Recalculate()
		{
			// Skips the expensive recalculation when the valuation is current. The active page is
			// then cleared and reloaded, hidden during the reload to avoid visible redraw.
			if (Data.FinalNeedsRefresh)
			{
				// do the work: recalc, rewrite, and replace data
				CalculateFinalValuation();
				Data.WriteToEstData();
				ClearAndReloadPageData();
			}
		}

		private void ClearAndReloadPageData()
		{
			XVWriterChild page = GetActiveWindow();

			if (page != null)
			{
				IPage tmpPage = page;
				if (tmpPage != null)
				{
					tmpPage.ClearData();
					page.Hide();
					tmpPage.LoadData();
					page.Show();
				}
			}
		}

		#endregion Final Valuation

		#region Basic Form Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Toolbar cleanup depends on components existing, which InitializeComponent always
				// creates.
				if (components != null)
				{
					if (_toolBarTab != null)
					{
						_toolBarTab.Dispose();
						_toolBarTab = null;
					}
					if (_toolBarControl != null)
					{
						// Removing with new delegate instances works, because delegates compare by
						// target and method.
						_toolBarControl.Print_Click -= new System.EventHandler(_toolBarControl_Print_Click);
						_toolBarControl.Parameters_Click -= new System.EventHandler(_toolBarControl_Parameters_Click);
						_toolBarControl.Change_Status_Click -= new System.EventHandler(_toolBarControl_ChangeStatus_Click);
					}
				components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			// 
			// XVWriterAB
			// 
			AutoScaleMode = AutoScaleMode.Font;
		}

		#endregion Windows Form Designer generated code

		#endregion Basic Form Methods
	}
}
