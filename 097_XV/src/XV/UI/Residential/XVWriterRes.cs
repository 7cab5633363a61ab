using Core.Busi.XactNet;
using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using static Ixrerio.Data.Access;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.XVRes;
using Ixrerio.UI.Low;
using Ixrerio.UI.Print;
using Ixrerio.UI.Writer;
using XV;

namespace XV.UI.Residential
{
	//*********************************************************************************************************
	//*********** PARENT FORM OF THE RESIDENTIAL AND CONDO BARE WALLS-IN WRITER ***********
	//*********************************************************************************************************
	public class XVWriterRes : XVWriter
	{
		/// <summary>
		/// Residential tab and page order. These values are both interview page IDs 0 to 5 and tab
		/// indexes. Results (5) is used only as a tab index.
		/// </summary>
		internal enum ToolBarIDResInt { OwnerInfo, Foundation, Exterior, Interior, Systems, Results };
		/// <summary>
		/// Condo tab order, with no foundation tab.
		/// </summary>
		private enum ToolBarIDCndBwiInt { OwnerInfo, Exterior, Interior, Systems, Results };

		/// <summary>
		/// -1 means no tab is current, so any tab selection navigates.
		/// </summary>
		private int _currentIndex = -1;
		private bool _isCondoBareWallsIn = false;
		private bool _canNavigateToFinishAndFeatures = false;
		private bool _navigateToQuality = false;
		private string[] _sumGrps;
		private WriterChildToolControl _toolBarControl;
		private MenuItem _miPropertyOverview;
		private MenuItem _miFoundation;
		private MenuItem _miExterior;
		private MenuItem _miInterior;
		private MenuItem _miSystems;
		private MenuItem _miResults;
		private MenuItem _miFinishAndFeatures;
		private MenuItem _miExteriorFeatures;
		private MenuItem _miInteriorFeatures;
		private MenuItem _miAdditionalFeatures;
		private MenuItem _miWorksheet;
		private MenuItem _miParams;
		private MenuItem _miImages;
		private FinishGridPage _finishGridPage;
		private NavigatorTabControl _toolBarTab;

		public XVWriterRes()							: base()
		{
			_isCondoBareWallsIn = false;
			InitializeComponent();
			ReplaceLanguage();
			// Interview mode is the assumed starting mode until SetStartupMode reads the settings.
			_currentModeIsInterview = true;
			SetPagesInNavigation();
			AddToolBar();
		}

		public void Initialize(
			bool isCondoBareWallsIn, 
			Core.Busi.VelmeRo.NeedToShutdownHandler needToShutdownFunction)
		{
			base.Initialize(needToShutdownFunction);

			_isCondoBareWallsIn = isCondoBareWallsIn;

			if (_isCondoBareWallsIn)
				UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.CndBareWallsWriterOpened);
			else
				UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.ResWriterOpened);
		}

		private void _btnImages_Click(object sender, EventArgs e)
		{
			_toolBarControl_DigitalImages_Click(sender, e);
		}

		protected override void AddToolBar()
		{
			_toolBarControl = new WriterChildToolControl();
			_toolBarControl.Initialize(true);

			// The logo panel grows by the toolbar height so the docked toolbar fits below the
			// existing tools.
			_logoToolPnl.Height = _toolPnl.Height + _toolBarControl.Height;
			_toolBarControl.Dock			= DockStyle.Bottom;
			_toolBarControl.TabStop			= true;
			_toolBarControl.TabIndex		= 1;

			_logoToolPnl.Controls.Add(_toolBarControl);

			AddStdEventHandling();
		}

		protected override void ShowPrintToolbarButton(bool show)
		{
			_toolBarControl.DisplayPrint			= show;
		}

		protected override void ShowModifyACVToolbarButton(bool show)
		{
			_toolBarControl.DisplayModifyACV		= show;
		}

		protected override void ShowChangeStatusToolbarButton(bool show)
		{
			_toolBarControl.DisplayChangeStatus		= show;
		}

		protected override void UpdateTitle()
		{
			EstData est = _edpl.ED;
			if (_isCondoBareWallsIn)
				Text = RS.EW2_CONDOBWI_TITLE(est.Info.ProjCode)+((est.Changed)?"*":"");
			else
				Text = RS.EW2_RESIDENTIAL_TITLE(est.Info.ProjCode)+((est.Changed)?"*":"");
		}

		private void AddStdEventHandling()
		{
			_toolBarControl.Print_Click += new EventHandler(_toolBarControl_Print_Click);
			_toolBarControl.Modify_ACV_Click += new EventHandler(_toolBarControl_ModifyACV_Click);
			_toolBarControl.Change_Status_Click += new EventHandler(_toolBarControl_ChangeStatus_Click);
			_toolBarControl.Parameters_Click += new EventHandler(_toolBarControl_Parameters_Click);
			_btnImages.Click += new EventHandler(_btnImages_Click);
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

		private void _toolBarControl_ModifyACV_Click(object sender, System.EventArgs e)
		{
			HandleToolbarButtonClicked(ButtonClicked.ModifyACV);
		}

		private void _toolBarControl_ChangeStatus_Click(object sender, System.EventArgs e)
		{
			HandleToolbarButtonClicked(ButtonClicked.ChangeStatus);
		}

		private void SetPagesInNavigation()
		{
			// Interview and worksheet modes use separate page ID sets, and only IDs in the current
			// set take part in navigation.
			if (_currentModeIsInterview)
				_pagesInNavigation = 
					new int[]
					{
						(int)ToolBarIDResInt.OwnerInfo,
						(int)ToolBarIDResInt.Foundation,
						(int)ToolBarIDResInt.Exterior,
						(int)ToolBarIDResInt.Interior,
						(int)ToolBarIDResInt.Systems,
						(int)XVData.ToolBarIDInt.Errors_Start,
						(int)XVData.ToolBarIDInt.Results_Start,
						(int)XVData.ToolBarIDInt.Features_Start,
						(int)XVData.ToolBarIDInt.Features_End,
						(int)XVData.ToolBarIDInt.AdditionalFeatures,
						(int)XVData.ToolBarIDInt.FinishAndFeatures,
						(int)XVData.ToolBarIDInt.Parameters};
			else
				_pagesInNavigation = 
					new int[]
					{
						(int)XVData.ToolBarIDInt.Worksheet,
						(int)XVData.ToolBarIDInt.Errors_End,
						(int)XVData.ToolBarIDInt.Results_End,
                        (int)XVData.ToolBarIDInt.FeaturesFS_Start,
						(int)XVData.ToolBarIDInt.FeaturesFS_End,
						(int)XVData.ToolBarIDInt.AdditionalFeaturesFS,
						(int)XVData.ToolBarIDInt.FinishAndFeaturesFS,
						(int)XVData.ToolBarIDInt.ParametersFS};
		}

		protected override void SetupNavAndWindowMenu()
		{
			// In language diagnosis mode no navigation tabs or window menu items are built.
			if (LanguageReplacer.DiagnosisMode)
				return;

			_logoToolPnl.SizeChanged += new EventHandler(_logoToolPnl_SizeChanged);

			// This method can run again, so an old tab control is disposed before a new one
			// replaces it.
			if (_toolBarTab != null)
				((Component)_toolBarTab).Dispose();

			_toolBarTab = new NavigatorTabControl();
			((Control)_toolBarTab).Location = new Point(0, 6);
			((Control)_toolBarTab).Width = _toolPnl.Width;
			((Control)_toolBarTab).Name = "_toolBarTab";
			((TabControl)_toolBarTab).ShowToolTips=false;
			_toolBarTab.TabIndex = 1;
			_toolBarTab.Font = new System.Drawing.Font("Arial", 9f);
			_toolBarTab.TabPages.Add(Ixrerio.Data.XVRes.XVRS.OVERVIEW);
			if (!_isCondoBareWallsIn)
                _toolBarTab.TabPages.Add(Ixrerio.Data.XVRes.XVRS.FOUNDATION);
			_toolBarTab.TabPages.Add(Ixrerio.Data.XVRes.XVRS.EXTERIOR);
			_toolBarTab.TabPages.Add(Ixrerio.Data.XVRes.XVRS.INTERIOR);
			_toolBarTab.TabPages.Add(Ixrerio.Data.XVRes.XVRS.SYSTEMS);
			_toolBarTab.TabPages.Add(Ixrerio.Data.XVRes.XVRS.RESULTS);

			_toolPnl.Controls.Add(_toolBarTab);

			_toolBarTab.SizeMode = TabSizeMode.Fixed;
			
			//Calculate dimensions for toolbars dynamically
			System.Drawing.Graphics g = _toolBarTab.CreateGraphics();
			Font fontDefault = new Font(_toolBarTab.Font,FontStyle.Bold);
			int maxStringWidth = 0;
	
			SizeF sOverview =  g.MeasureString(Ixrerio.Data.XVRes.XVRS.OVERVIEW, fontDefault);
			int overviewWidth = (int)sOverview.Width;
			SizeF sFoundation =  g.MeasureString(Ixrerio.Data.XVRes.XVRS.FOUNDATION, fontDefault);
			int foundationWidth = (int)sFoundation.Width;
			SizeF sExterior =  g.MeasureString(Ixrerio.Data.XVRes.XVRS.EXTERIOR, fontDefault);
			int exteriorWidth = (int)sExterior.Width;
			SizeF sInterior =  g.MeasureString(Ixrerio.Data.XVRes.XVRS.INTERIOR, fontDefault);
			int interiorWidth = (int)sInterior.Width;
			SizeF sSystems =  g.MeasureString(Ixrerio.Data.XVRes.XVRS.SYSTEMS, fontDefault);
			int systemsWidth =(int)sSystems.Width;
            int resultsWidth = (int)g.MeasureString(Ixrerio.Data.XVRes.XVRS.RESULTS, fontDefault).Width;
			g.Dispose();
			//Get the maximum width
			if (overviewWidth > maxStringWidth)
				maxStringWidth = overviewWidth;
			// The foundation label counts only when the foundation tab exists, which is
			// residential estimates.
			if (!_isCondoBareWallsIn && foundationWidth > maxStringWidth)
				maxStringWidth = foundationWidth;
			if (exteriorWidth > maxStringWidth)
				maxStringWidth = exteriorWidth;
			if (interiorWidth > maxStringWidth)
				maxStringWidth = interiorWidth;
			if (systemsWidth > maxStringWidth)
				maxStringWidth = systemsWidth;
			if (resultsWidth > maxStringWidth)
				maxStringWidth = resultsWidth;

			maxStringWidth = maxStringWidth + 1;

			_toolBarTab.ItemSize = new System.Drawing.Size(maxStringWidth, 25);

			_toolBarTab.SelectedIndexChanged += new EventHandler(_toolBarTab_SelectedIndexChanged);
			_toolBarTab.Click += new System.EventHandler(_toolBarTab_Click);
			_toolBarTab.ResumeLayout();

			_miPropertyOverview = new MenuItem();
			_miPropertyOverview.Text = Ixrerio.Data.XVRes.XVRS.OVERVIEW;
			_miPropertyOverview.Name = "_miPropertyOverview";
			_miPropertyOverview.Shortcut = Shortcut.CtrlO;
			_miPropertyOverview.ShowShortcut = true;
			_miPropertyOverview.Click += new System.EventHandler(OnOverviewClicked);

			_miFoundation = new MenuItem();
			_miFoundation.Text = Ixrerio.Data.XVRes.XVRS.FOUNDATION;
			_miFoundation.Name = "_miFoundation";
			_miFoundation.ShowShortcut = true;
			_miFoundation.Shortcut = Shortcut.CtrlF;
			_miFoundation.Click += new System.EventHandler(OnFoundationClicked);

			_miExterior = new MenuItem();
			_miExterior.Text = Ixrerio.Data.XVRes.XVRS.EXTERIOR;
			_miExterior.Name = "_miExterior";
			_miExterior.ShowShortcut = true;
			_miExterior.Shortcut = Shortcut.CtrlE;
			_miExterior.Click += new System.EventHandler(OnExteriorClicked);

			_miInterior = new MenuItem();
			_miInterior.Text = Ixrerio.Data.XVRes.XVRS.INTERIOR;
			_miInterior.Name = "_miInterior";
			_miInterior.ShowShortcut = true;
			_miInterior.Shortcut = Shortcut.CtrlI;
			_miInterior.Click += new System.EventHandler(OnInteriorClicked);

			_miSystems = new MenuItem();
			_miSystems.Text = Ixrerio.Data.XVRes.XVRS.SYSTEMS;
			_miSystems.Name = "_miSystems";
			_miSystems.ShowShortcut = true;
			_miSystems.Shortcut = Shortcut.CtrlY;
			_miSystems.Click += new System.EventHandler(OnSystemsClicked);

			_miResults = new MenuItem();
			_miResults.Text = Ixrerio.Data.XVRes.XVRS.RESULTS;
			_miResults.Name = "_miResults";
			_miResults.ShowShortcut = true;
			_miResults.Shortcut = Shortcut.CtrlR;
			_miResults.Click += new System.EventHandler(OnResultsClicked);

			_miFinishAndFeatures = new MenuItem();
			_miFinishAndFeatures.Text = Ixrerio.Data.XVRes.XVRS.FINISH_AND_FEATURES;
			_miFinishAndFeatures.Name = "_miFinishAndFeatures";
			_miFinishAndFeatures.ShowShortcut = true;
			_miFinishAndFeatures.Shortcut = Shortcut.CtrlN;
			_miFinishAndFeatures.Click += new System.EventHandler(OnFinishAndFeaturesClicked);

			_miExteriorFeatures = new MenuItem();
			_miExteriorFeatures.Text = Ixrerio.Data.XVRes.XVRS.EXTERIOR_FEATURES;
			_miExteriorFeatures.Name = "_miExteriorFeatures";
			_miExteriorFeatures.ShowShortcut = true;
			_miExteriorFeatures.Shortcut = Shortcut.CtrlT;
			_miExteriorFeatures.Click += new System.EventHandler(OnExteriorFeaturesClicked);

			_miInteriorFeatures = new MenuItem();
			_miInteriorFeatures.Text = Ixrerio.Data.XVRes.XVRS.INTERIOR_FEATURES;
			_miInteriorFeatures.Name = "_miInteriorFeatures";
			_miInteriorFeatures.ShowShortcut = true;
			_miInteriorFeatures.Shortcut = Shortcut.CtrlU;
			_miInteriorFeatures.Click += new System.EventHandler(OnInteriorFeaturesClicked);

			_miAdditionalFeatures = new MenuItem();
			_miAdditionalFeatures.Text = Ixrerio.Data.XVRes.XVRS.ADDITIONAL_FEATURES;
			_miAdditionalFeatures.Name = "_miAdditionalFeatures";
			_miAdditionalFeatures.ShowShortcut = true;
			_miAdditionalFeatures.Shortcut = Shortcut.CtrlShiftA;
			_miAdditionalFeatures.Click += new System.EventHandler(OnAdditionalFeaturesClicked);

			_miWorksheet = new MenuItem();
			_miWorksheet.Text = Ixrerio.Data.XVRes.XVRS.WORKSHEET;
			_miWorksheet.Name = "_miWorksheet";
			_miWorksheet.ShowShortcut = true;
			_miWorksheet.Shortcut = Shortcut.CtrlW;
			_miWorksheet.Click += new System.EventHandler(OnWorksheetClicked);

			_miParams = new MenuItem();
			_miParams.Text = Ixrerio.Data.XVRes.XVRS.PARAMETERS;
			_miParams.Name = "_miParams";
			_miParams.ShowShortcut = true;
			_miParams.Shortcut = Shortcut.CtrlP;
			_miParams.Click += new System.EventHandler(OnParamsClicked);

			_miImages = new MenuItem();
			_miImages.Text = Ixrerio.Data.XVRes.XVRS.DIGITAL_IMAGES;
			_miImages.Name = "_miImages";
			_miImages.ShowShortcut = true;
			_miImages.Shortcut = Shortcut.CtrlShiftG;
			_miImages.Click += new System.EventHandler(OnImagesClicked);

			UpdateNavAndWindowMenuForMode();
		}

		private void _toolBarTab_Click(object sender, System.EventArgs e)
		{
			NavigateFromTabControl(sender);
		}

		private void _logoToolPnl_SizeChanged(object sender, EventArgs e)
		{
			if (_toolBarTab != null)
				_toolBarTab.Width = _toolPnl.Width;
		}

		private void _toolBarTab_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			NavigateFromTabControl(sender);
		}

		private void NavigateFromTabControl(object sender)
		{
			// Tab indexes are not page IDs. A condo has no foundation tab, so its tabs 1 to 4 map
			// to exterior, interior, systems and results, while the residential tabs 0 to 5 line
			// up with the page enum.
			int selectedIndex = ((TabControl)sender).SelectedIndex;
			// Selecting the tab already recorded as current does nothing. NavigateToParams and
			// CheckParametersItem reset _currentIndex to -1 so the next tab click always
			// navigates.
			if (selectedIndex == _currentIndex)
				return;

			_currentIndex = selectedIndex;

			if (IsResidential)
			{
				// In residential worksheet mode the tabs do not drive navigation, because the
				// worksheet replaces the interview pages.
				if (!CurrentModeIsInterview)
					return;

				switch (selectedIndex)
				{
					case 0:
						NavigateToOverview();
						break;
					case 1:
						NavigateToFoundation();
						break;
					case 2:
						NavigateToExterior();
						break;
					case 3:
						NavigateToInterior();
						break;
					case 4:
						NavigateToSystems();
						break;
					case 5:
						NavigateToResults();
						break;
				}
			}
			else // for condo bwi
			{
				switch (selectedIndex)
				{
					case 0:
						NavigateToOverview();
						break;
					case 1:
						NavigateToExterior();
						break;
					case 2:
						NavigateToInterior();
						break;
					case 3:
						NavigateToSystems();
						break;
					case 4:
						NavigateToResults();
						break;
				}
			}

		}


		private void UpdateNavAndWindowMenuForMode()
		{
			//if residential worksheet mode, remove foundation from navigation
			if (!_isCondoBareWallsIn && !CurrentModeIsInterview)
				_toolBarTab.TabPages.Remove(_toolBarTab.TabPages[1]);
			
			UpdateWindowsMenu();
		}

		private void UpdateWindowsMenu()
		{
			// The same menu item objects are reused on each rebuild, as the comment below
			// explains. Only separators are created fresh.
			_miWindow.MenuItems.Clear();
		
			//We need to use previously created MenuItem,(Residential form)
			//instead of creating new one, because we have references on this objects, that is not updated in new memory address
			//The same with updating MenuItem.Enabled property all the time
			if (CurrentModeIsInterview)
			{
				if (_isCondoBareWallsIn)
					_miWindow.MenuItems.AddRange(new MenuItem[]
					{
						_miPropertyOverview, 
						_miExterior,
						_miInterior, 
						_miSystems, 
						_miResults,
						CreateMenuSeparator(),
						_miFinishAndFeatures,
						_miExteriorFeatures,
						_miInteriorFeatures,
						_miAdditionalFeatures,
						CreateMenuSeparator(),
						_miParams,
						_miImages,
						CreateMenuSeparator(),
						_miBack,
						_miNext
					});
				else
					_miWindow.MenuItems.AddRange(new MenuItem[]
					{
						_miPropertyOverview, 
						_miFoundation,
						_miExterior,
						_miInterior, 
						_miSystems, 
						_miResults,
						CreateMenuSeparator(),
						_miFinishAndFeatures,
						_miExteriorFeatures,
						_miInteriorFeatures,
						_miAdditionalFeatures,
						CreateMenuSeparator(),
						_miParams,
						_miImages,
						CreateMenuSeparator(),
						_miBack,
						_miNext
					});
			}
			else
				_miWindow.MenuItems.AddRange(new MenuItem[]
					{
						_miWorksheet,
						_miResults,
						CreateMenuSeparator(),
						_miFinishAndFeatures,
						_miExteriorFeatures,
						_miInteriorFeatures,
						_miAdditionalFeatures,
						CreateMenuSeparator(),
						_miParams	,
						_miImages,
						CreateMenuSeparator(),
						_miBack,
						_miNext
					});
		}

		private MenuItem CreateMenuSeparator()
		{
			return new MenuItem("-");
		}

		protected override void _miPrint_Click(object sender, System.EventArgs e)
		{
			// Before printing, a modifiable estimate with a stale final valuation gets its
			// defaults reapplied and is recalculated. If required data is missing, printing stops
			// and the missing items are listed.
			if (GetAccess() == AccessType.READ_WRITE && Data.FinalNeedsRefresh)
			{
				ReapplyDefaults();

				string unfilledData = string.Empty;

				if (Data.FinalValuationIsLegal(GetEDPL().PL, ref unfilledData))
                {
                    // If the sections are incomplete and no valuation exists yet, the user must
                    // confirm before calculating. Declining cancels the print.
                    if (!Data.FinalValuationSectionsCompleted() && Data.FinalValuation == 0)
                    {
                        string strQuestion = Ixrerio.Data.XVRes.XVRS.FINAL_VALUATION_NOT_YET_CALCULATED_AND_SECTIONS_NOT_COMPLETEDDOT_CALCULATE_AND_PRINT;

                        if (MessageBoxOld.YesNoQuestion(this, strQuestion) != DialogResult.Yes)
                            return;
                    }
                   	Recalculate();
                }
				else
				{
					string msg = Ixrerio.Data.XVRes.XVRS.VALUATION_CANNOT_BE_PRINTEDDOT_FOLLOWING_INFORMATION_MISSINGCOLONNEWLINE_NEWLINE;
					msg += unfilledData;

					MessageBoxOld.Warning(this, msg);

					return;
				}	
			}

			// Screen data is written to the estimate before validation and printing, so the report
			// reflects current edits.
			Data.WriteToEstData();
			
			//if IH validation failed, we should not allow for printing
            if (PrintValidation() == false)
                return;

			// Subtotal descriptions must be written before the report reads the estimate.
			Data.WriteSubTotalDescriptions();

			Ixrerio.Interface.ITables.IXm8Tables tables = Data.Xm8Tables;
			IReportTemplate template = tables.Core.ReportTemplate;
			// The report template uses the estimate's profile.
			template.Profile = Data.ProfileCode; 

#if false // PrintForm (the report print dialog) is in no part; 093's WPF PrintFormView prints instead (074's XVWriter.ShowPrintForm).
            using (PrintForm print = new PrintForm())
			{
				print.Initialize(Data.EstData, template);
				print.ShowDialog(this);
			}
#else
			ShowPrintForm(Data.EstData);
#endif
		}
		
		//*************************************************************************
		// Toolbar navigation
		//*************************************************************************		
		private void OnOverviewClicked(object sender, System.EventArgs e)
		{
			NavigateToOverview();
		}

		private void NavigateToOverview()
		{
			if (CurrentModeIsInterview)
			{
				Navigate(NavigateCommand.NAVIGATE_TO, (int)ToolBarIDResInt.OwnerInfo);
				_toolBarControl.UncheckCurrentItem();
			}
		}

		private void OnFoundationClicked(object sender, System.EventArgs e)
		{
			NavigateToFoundation();
		}

		private void NavigateToFoundation()
		{
			if (CurrentModeIsInterview)
			{
				Navigate(NavigateCommand.NAVIGATE_TO, (int)ToolBarIDResInt.Foundation);
				_toolBarControl.UncheckCurrentItem();
			}
		}

		private void OnExteriorClicked(object sender, System.EventArgs e)
		{
			NavigateToExterior();
		}

		private void NavigateToExterior()
		{
			if (CurrentModeIsInterview)
			{
                Navigate(NavigateCommand.NAVIGATE_TO, (int)ToolBarIDResInt.Exterior);
                _toolBarControl.UncheckCurrentItem();
			}
		}

		private void OnInteriorClicked(object sender, System.EventArgs e)
		{
			NavigateToInterior();
		}

		private void NavigateToInterior()
		{
			if (CurrentModeIsInterview)
			{
                Navigate(NavigateCommand.NAVIGATE_TO, (int)ToolBarIDResInt.Interior);
                _toolBarControl.UncheckCurrentItem();
			}
		}

		private void OnSystemsClicked(object sender, System.EventArgs e)
		{
			NavigateToSystems();
		}

		private void NavigateToSystems()
		{
			if (CurrentModeIsInterview)
			{
                Navigate(NavigateCommand.NAVIGATE_TO, (int)ToolBarIDResInt.Systems);
                _toolBarControl.UncheckCurrentItem();
			}
		}

        private void OnResultsClicked(object sender, EventArgs e)
        {
            NavigateToResults();
        }

        private void NavigateToResults()
        {
            if (CurrentModeIsInterview)
            {
                Navigate(NavigateCommand.NAVIGATE_TO, (int)XVData.ToolBarIDInt.Results_Start);
                _toolBarControl.UncheckCurrentItem();
            }
            else
            {
                Navigate(NavigateCommand.NAVIGATE_TO, (int)XVData.ToolBarIDInt.Results_End);
                _toolBarControl.UncheckCurrentItem();
            }
		}

		private void OnAdditionalFeaturesClicked(object sender, System.EventArgs e)
		{
			NavigateToAdditionalFeatures();
		}

		private void NavigateToAdditionalFeatures()
		{
			if (CurrentModeIsInterview)
			{
				Navigate(NavigateCommand.NAVIGATE_TO, (int)XVData.ToolBarIDInt.AdditionalFeatures);
				_toolBarControl.UncheckCurrentItem();
			}
			else
			{
				Navigate(NavigateCommand.NAVIGATE_TO, (int)XVData.ToolBarIDInt.AdditionalFeaturesFS);
				_toolBarControl.UncheckCurrentItem();
			}
		}

		private void OnInteriorFeaturesClicked(object sender, System.EventArgs e)
		{
			NavigateToInteriorFeatures();
		}

		private void NavigateToInteriorFeatures()
		{
			if (CurrentModeIsInterview)
			{
				Navigate(NavigateCommand.NAVIGATE_TO, (int)XVData.ToolBarIDInt.Features_End);
				_toolBarControl.UncheckCurrentItem();
			}
			else
			{
                Navigate(NavigateCommand.NAVIGATE_TO, (int)XVData.ToolBarIDInt.FeaturesFS_End);
                _toolBarControl.UncheckCurrentItem();
			}
		}

		private void OnFinishAndFeaturesClicked(object sender, System.EventArgs e)
		{
			NavigateToFinishAndFeatures();
		}

		private void NavigateToFinishAndFeatures()
		{
			// The finish grid opens when a finished room exists or the active page has marked the
			// grid as allowed through CanNavigateToFinishAndFeatures.
			if (HasOneFinishedRoom() || CanNavigateToFinishAndFeatures)
			{
				if (CurrentModeIsInterview)
				{
					Navigate(NavigateCommand.NAVIGATE_TO, (int)XVData.ToolBarIDInt.FinishAndFeatures);
					_toolBarControl.UncheckCurrentItem();
				}
				else
				{
					Navigate(NavigateCommand.NAVIGATE_TO, (int)XVData.ToolBarIDInt.FinishAndFeaturesFS);
					_toolBarControl.UncheckCurrentItem();
				}
			}
		}

		private void OnExteriorFeaturesClicked(object sender, System.EventArgs e)
		{
			NavigateToExteriorFeatures();
		}

		private void NavigateToExteriorFeatures()
		{
			if (CurrentModeIsInterview)
			{
				Navigate(NavigateCommand.NAVIGATE_TO, (int)XVData.ToolBarIDInt.Features_Start);
				_toolBarControl.UncheckCurrentItem();
			}
			else
			{
                Navigate(NavigateCommand.NAVIGATE_TO, (int)XVData.ToolBarIDInt.FeaturesFS_Start);
                _toolBarControl.UncheckCurrentItem();
			}
		}

		private void OnWorksheetClicked(object sender, System.EventArgs e)
		{
			NavigateToWorksheet();
		}

		private void NavigateToWorksheet()
		{
			if (!CurrentModeIsInterview)
			{
				Navigate(NavigateCommand.NAVIGATE_TO, (int)XVData.ToolBarIDInt.Worksheet);
				_toolBarControl.UncheckCurrentItem();
			}
		}

		private void OnParamsClicked(object sender, System.EventArgs e)
		{
			if (_toolBarControl.CheckParametersItem())	
				NavigateToParams();
		}

		private void NavigateToParams()
		{
			// Parameters has no tab, so the remembered tab index is cleared. Clicking the tab the
			// user came from then navigates back instead of being ignored as a repeat.
			_currentIndex = -1;
			if (CurrentModeIsInterview)
			{
				Navigate(NavigateCommand.NAVIGATE_TO, (int)XVData.ToolBarIDInt.Parameters);
				ParamForm.SetFocusToFirstField();
			}
			else
			{
				Navigate(NavigateCommand.NAVIGATE_TO, (int)XVData.ToolBarIDInt.ParametersFS);
				ParamForm.SetFocusToFirstField();
			}
		}

		private void OnImagesClicked(object sender, EventArgs e)
		{
			DisplayImagesForm();
		}

		protected override void _miWalkCalcBranch_Click(object sender, System.EventArgs e)
		{
			Data.WalkItemHierarchyForDebug(GetEDPL().PL);
			string path = @"c:\xr_walk_ih_res.log";
			if (IsCondoBWI) path = @"c:\xr_walk_ih_bwi.log";
			
#if false // XVCalcResultsForm (the calculation-results view) is in no part.
			using (XVCalcResultsForm form = new XVCalcResultsForm())
			{
				form.Initialize(Data.FinalCalcResults, "RESULTS FOR WALKING ITEM HIERARCHY IN THE RESIDENTIAL\\CALCULATION BRANCH:\n",
					"Walk Item Hierarchy for Residential\\Calculation Branch Results", path);
				form.ShowDialog(this);
			}
#endif
		}

		private void SetStartupMode(bool isCondoBareWallsIn)
		{
			// Residential and condo estimates read separate settings for whether to start in
			// worksheet mode.
			if (!isCondoBareWallsIn)
			{
				if (GetEDPL().ED.Xm8State.XTSettings.ResStartupModeWorksheet)
					CurrentModeIsInterview = false;
				else
					CurrentModeIsInterview = true;
			}
			else
			{
				if(GetEDPL().ED.Xm8State.XTSettings.CndWorksheet)
					CurrentModeIsInterview = false;
				else
					CurrentModeIsInterview = true;
			}
		}

		//
		// Upon opening writer, the navigate command, GoStatus, will be called,
		// the goal is to stop the navigation to project status page.
		//
		public override bool GoStatus()
		{
			// Opening the writer issues GoStatus. Sending it to results keeps it off the project
			// status page, and returning true reports it as handled.
			NavigateToResults();
			return true;
		}

		private void SetCondoDefaults(bool isCondoBareWallsIn)
		{
			Data.IsResidential = !isCondoBareWallsIn;
			Data.IsCondoBWI = isCondoBareWallsIn;
			Data.IsCondoAB = false;

			if (isCondoBareWallsIn)
			{
				XTSettingsDoc xtSet = GetEDPL().ED.Xm8State.XTSettings;
				// When condo defaults are enabled in settings, each include flag comes from
				// settings. Otherwise the fixed set below is used.
				if (xtSet.CndUseDefaults)
				{
					Data.CondoIncludesAppliances = xtSet.CndIncludeAppliances;
					Data.CondoIncludesCabinetsAndCountertops = xtSet.CndIncludeCabinetsAndCountertops;
					Data.CondoIncludesExteriorDoors = xtSet.CndIncludeExteriorDoors;
					Data.CondoIncludesElectricalRoughIn = xtSet.CndIncludeElectricalRough;
					Data.CondoIncludesGarageFinishes = xtSet.CndIncludeIFForGarages;
					Data.CondoIncludesHeatingRoughIn = xtSet.CndIncludeHeatingAndCoolingRough;
					Data.CondoIncludesInteriorDoorsAndMolding = xtSet.CndIncludeDoorsAndMolding;
					Data.CondoIncludesInteriorWallMaterials = xtSet.CndIncludeIWM;
					Data.CondoIncludesLightFixtures = xtSet.CndIncludeLightFixtures;
					Data.CondoIncludesOtherAttachedStructures = xtSet.CndIncludeIFForPatiosAndDecks;
					Data.CondoIncludesPlumbingFixtures = xtSet.CndIncludePlumbingFixtures;
					Data.CondoIncludesPlumbingRoughIn = xtSet.CndIncludePlumbingRough;
					Data.CondoIncludesWindows = xtSet.CndIncludeWindows;
				}
				else // create defaults
				{
					Data.CondoIncludesAppliances = true;
					Data.CondoIncludesCabinetsAndCountertops = true;
					Data.CondoIncludesExteriorDoors = false;
					Data.CondoIncludesElectricalRoughIn = false;
					Data.CondoIncludesGarageFinishes = true;
					Data.CondoIncludesHeatingRoughIn = false;
					Data.CondoIncludesInteriorDoorsAndMolding = true;
					Data.CondoIncludesInteriorWallMaterials = true;
					Data.CondoIncludesLightFixtures = true;
					Data.CondoIncludesOtherAttachedStructures = false;
					Data.CondoIncludesPlumbingFixtures = true;
					Data.CondoIncludesPlumbingRoughIn = false;
					Data.CondoIncludesWindows = true;
				}
			}
		}

		protected override bool DerivedInitNew()
		{
			// need to initialize policy type information before calling DerivedInitNew because
			// inside DerivedInitNew, access to coverage is negotiated and in this method
			// we need the coverage to be taken into account.  we use 127028 as our test case
			// we are trying to create a 2008 cond memb esimate and want the page to be usable
			GetEDPL().ED.Adm.CoverageLossInfo.PolicyType = CovLossInfoDoc.PolicyTypeEnum.Residential;

			base.DerivedInitNew();

			// Type flags are set after base initialization so base defaults cannot overwrite them.
			// SetStartupMode must follow, because switching mode rebuilds the page list.
			IsResidential = !_isCondoBareWallsIn;
			IsCommercial = false;
			IsAgricultural = false;
			IsCondoBWI = _isCondoBareWallsIn;
			IsCondoAB = false;
			IsManHome = false;

			SetStartupMode(_isCondoBareWallsIn);
			Data.IsCondoBWI = _isCondoBareWallsIn;
			SetCondoDefaults(_isCondoBareWallsIn);

			// A new estimate is saved immediately so the type, mode and condo include defaults
			// persist.
			SaveData();

			return true;
		}

		protected override bool DerivedInit()
		{
		
			if (!base.DerivedInit())
				return false;

			IsResidential = !_isCondoBareWallsIn;
			IsCommercial = false;
			IsAgricultural = false;
			IsCondoBWI = _isCondoBareWallsIn;
			IsCondoAB = false;
			IsManHome = false;

			SetStartupMode(_isCondoBareWallsIn);
			Data.IsCondoBWI = _isCondoBareWallsIn;

			return true;
		}
		
		//this function is called when from OnFirstShown
		//if IsCondoBareWalls, converts it
		public override bool GenerateAndFillTempXVData(bool firstTime)
		{
			XVDataRes tempXVData = new XVDataRes(GetEDPL().ED, IsCondoBWI, true);
			// If the questions cannot be read from the item hierarchy, the writer falls back to
			// view-only access so nothing is edited without them.
			if (!tempXVData.FillQuestionsFromItemHierarchy(GetEDPL().PL, false, true))
			{
				MessageBoxOld.WarningNoParent(Ixrerio.Data.XVRes.XVRS.UNABLE_TO_OBTAIN_QUESTIONS_FROM_IH_NOTICE);
				SetAccess(AccessType.READ_ONLY);
			}

			if (!firstTime)
			{
				bool wasResidential = false;  //always convert from residential
				bool interviewMode = false;	  //can only convert to worksheet
				if (wasResidential)
				{
					ConvertCurrentPage(interviewMode);
				}
			}
			
			return true;
		}

		//This function is only supported by CondoBWI
		public override void SetConversionFlags()
		{}

		/// <summary>
		/// Page IDs relied on here: interview pages are 0 to 11 (0–4 interview sections, 5 errors,
		/// 6 results, 7 exterior features, 8 interior features, 9 additional features, 10 finish
		/// grid, 11 parameters). Worksheet pages are 12 to 19 in the same order starting with the
		/// worksheet. An ID from the other mode's range returns null.
		/// </summary>
		private XVWriterChild CreateChildWindow(int id)
		{
			XVWriterChild pChildWin;
			if (CurrentModeIsInterview)
			{
				switch (id)
				{
					case 0:
						pChildWin = new OwnerInformation(Data, this);
						break;
					case 1:
						pChildWin = new Foundation(Data, this);
						break;
					case 3:
                        pChildWin = new InteriorPage(Data, this);
						break;
					case 2:
                        pChildWin = new ExteriorPage(Data, this);
						break;
					case 4:
						pChildWin = new Systems(Data, this);
						break;
					case 5:
					{
						ErrorsPage page = new ErrorsPage();
						page.Initialize((XVData)Data, this, 5, false);
						pChildWin = page;
						break;
					}
					case 6:
						pChildWin = new ResultsPage(Data, this, 6);
						break;
					case 7:
						pChildWin = new ExteriorFeatures(Data, this, 7);
						break;
					case 8:
						pChildWin = new InteriorFeatures(Data, this, 8);
						break;
					case 9:
						pChildWin = new AdditionalFeatures(Data, this, 9);
						break;
					case 10:
						FinishGridPage = new FinishGridPage(Data, this, 10);
						pChildWin = FinishGridPage;
						break;
					case 11: 
                        // The parameter page reads Data.CurrentPage while initializing, so the
                        // page ID must be set before Initialize.
                        Data.CurrentPage = (int)XVData.ToolBarIDInt.Parameters;
                        int paramPageRes = (int)XVData.ToolBarIDInt.Parameters;
						XVParamInfo paramWindow = new XVParamInfo();
						paramWindow.Initialize(this, (IsReadOnly), paramPageRes, (XVWriterDelegates)WDelegates);
						pChildWin = paramWindow;
						ParamForm = paramWindow;
						break;
					default:
						pChildWin = null;
						return null;
				}
			}
			else
			{
				switch (id)
				{
					case 12:
						pChildWin = new Worksheet(Data, this);
						break;
					case 13:
					{
						ErrorsPage page = new ErrorsPage();
						page.Initialize((XVData)Data, this, 13, false);
						pChildWin = page;
						break;
					}
					case 14:
						pChildWin = new ResultsPage(Data, this, 14);
						break;
					case 15:
						pChildWin = new ExteriorFeatures(Data, this, 15);
						break;
					case 16:
						pChildWin = new InteriorFeatures(Data, this, 16);
						break;
					case 17:
						pChildWin = new AdditionalFeatures(Data, this, 17);
						break;
					case 18:
						FinishGridPage = new FinishGridPage(Data, this, 18);
						pChildWin = FinishGridPage;
						break;
					case 19: 
                        Data.CurrentPage = (int)XVData.ToolBarIDInt.ParametersFS;
                        int paramPageWs = (int)XVData.ToolBarIDInt.ParametersFS;
						XVParamInfo paramWindow = new XVParamInfo();
						paramWindow.Initialize(this, (IsReadOnly), paramPageWs, (XVWriterDelegates)WDelegates);
						paramWindow.PageID = (int)XVData.ToolBarIDInt.ParametersFS;
						pChildWin = paramWindow;
						ParamForm = paramWindow;
						break;
					default:
						pChildWin = null;
						return null;
				}
			}

			// Each new page is registered once in _xwPageArray, so GetPageFromPageArray finds it
			// on later calls. Its SizeChanged handler keeps it centred in the writer.
			if (!_xwPageArray.Contains(pChildWin))
				_xwPageArray.Add(pChildWin);
			pChildWin.SizeChanged += new EventHandler(pChildWin_SizeChanged);
			return pChildWin;
		}

		protected void pChildWin_SizeChanged(object sender, System.EventArgs e)
		{
			// Pages are re-centred whenever their size changes.
			if (sender != null)
				CenterChildPage((XVWriterChild)sender);
		}
		
		protected override bool IsDrillDownPage(int pageID)
		{
			if (CurrentModeIsInterview)
			{
				switch (pageID)
				{
					case (int)XVData.ToolBarIDInt.Features_Start:
					case (int)XVData.ToolBarIDInt.Features_End:
					case (int)XVData.ToolBarIDInt.AdditionalFeatures:
					case (int)XVData.ToolBarIDInt.FinishAndFeatures:
						return true;
					default:
						return base.IsDrillDownPage(pageID);			
				}
			}
			else
			{
				switch (pageID)
				{
					case (int)XVData.ToolBarIDInt.FeaturesFS_Start:
					case (int)XVData.ToolBarIDInt.FeaturesFS_End:
					case (int)XVData.ToolBarIDInt.AdditionalFeaturesFS:
					case (int)XVData.ToolBarIDInt.FinishAndFeaturesFS:
						return true;
					default:
						return base.IsDrillDownPage(pageID);			
				}
			}
		}

		public override int GetNextChildID(int currentPageID)
		{
			const int INVALID_ID = -1;
			int toID = INVALID_ID;

			if (CurrentModeIsInterview)
			{
				switch (currentPageID)
				{
					case 0:
						toID = 1;
						break;
					case 1:
						toID = 2;
						break;
					case 2:
						toID = 3;
						break;
					case 3:
						toID = 4;
						break;
					case 4:
						// Next from systems (4) skips the errors page (5) and targets results (6).
						// HandleSpecialNavigation then decides between errors and results.
						toID = 6;
						break;
					// Drill-down pages return to the next main interview step after the section
					// they belong to. For example, the finish grid (under interior) goes to
					// systems (4).
					case (int)XVData.ToolBarIDInt.FinishAndFeatures:
						toID = 4;
						break;
					case (int)XVData.ToolBarIDInt.Features_Start:
						toID = 3;
						break;
					case (int)XVData.ToolBarIDInt.Features_End:
						toID = 4;
						break;
					case (int)XVData.ToolBarIDInt.AdditionalFeatures:
						toID = 6;
						break;
				}
			}
			else // worksheet mode
			{
				switch (currentPageID)
				{
					case (int)XVData.ToolBarIDInt.Worksheet:
                    case (int)XVData.ToolBarIDInt.FeaturesFS_End:
                    case (int)XVData.ToolBarIDInt.FinishAndFeaturesFS:
					case (int)XVData.ToolBarIDInt.FeaturesFS_Start:
					case (int)XVData.ToolBarIDInt.AdditionalFeaturesFS:
						toID = (int)XVData.ToolBarIDInt.Results_End;
						break;
				}
			}
			// -1 means there is no next page, as on results or parameters.
			return toID;
		}				


		public override int GetPrevChildID(int currentPageID)
		{
			const int INVALID_ID = -1;
			int toID = INVALID_ID;

			if (CurrentModeIsInterview)
			{
				switch (currentPageID)
				{
					case 1:
						toID = 0;
						break;
					case 2:
						toID = 1;
						break;
					case 3:
						toID = 2;
						break;
					case 4:
						toID = 3;
						break;
					// Back from either errors (5) or results (6) returns to systems (4).
					case 5:
					case 6:
						toID = 4;
						break;
					case (int)XVData.ToolBarIDInt.FinishAndFeatures:
						toID = 3;
						break;
					case (int)XVData.ToolBarIDInt.Features_Start:
						toID = 2;
						break;
					case (int)XVData.ToolBarIDInt.Features_End:
						toID = 3;
						break;
					case (int)XVData.ToolBarIDInt.AdditionalFeatures:
						toID = 4;
						break;
					case (int)XVData.ToolBarIDInt.Parameters:
						// Parameters is reached from anywhere, so Back returns to the page
						// recorded before it was opened.
						toID = _prevNormalNavigationPageID;
						break;
				}
			}
			else // worksheet mode
			{
				if (currentPageID == (int)XVData.ToolBarIDInt.Results_End || 
					currentPageID == (int)XVData.ToolBarIDInt.Errors_End ||
					currentPageID == (int)XVData.ToolBarIDInt.FinishAndFeaturesFS ||
					currentPageID == (int)XVData.ToolBarIDInt.FeaturesFS_Start ||
					currentPageID == (int)XVData.ToolBarIDInt.FeaturesFS_End ||
					currentPageID == (int)XVData.ToolBarIDInt.AdditionalFeaturesFS)
				{
					// In worksheet mode every page other than parameters steps back to the single
					// worksheet page.
					toID = (int)XVData.ToolBarIDInt.Worksheet;
				
				}
				else if (currentPageID == (int)XVData.ToolBarIDInt.ParametersFS)
				{
					toID = _prevNormalNavigationPageID;
				}
			}

			return toID;
		}

		protected override void HandleZipCodeMatching(int activeID, ref NavigateCommand cmd, ref int toID)
		{
			// Zip code matching is checked only when leaving owner info or the worksheet, the
			// pages where the zip code is entered.
			if ((CurrentModeIsInterview && activeID == (int)ToolBarIDResInt.OwnerInfo)
				||
				(!CurrentModeIsInterview && activeID == (int)XVData.ToolBarIDInt.Worksheet))
			{
				if (!ZipCodeMatching())
				{
					if (CurrentModeIsInterview)
					{
						// 11 is the interview Parameters page ID. When the zip code does not
						// match, the user is sent to parameters instead of the requested page.
						toID = 11;
						cmd = NavigateCommand.NAVIGATE_TO;
					}
					else
					{
						toID = (int)XVData.ToolBarIDInt.ParametersFS;
						cmd = NavigateCommand.NAVIGATE_TO;
					}
				}
			}
		}

		protected override bool HandleSpecialNavigation(NavigateCommand cmd, ref int toID)
		{
			if (CurrentModeIsInterview)
			{
				// Errors and results share one slot in navigation. NavigateToErrorsOrResults picks
				// which one is shown for a request to either.
				if (toID == (int)XVData.ToolBarIDInt.Errors_Start || toID == (int)XVData.ToolBarIDInt.Results_Start)
				{
					NavigateToErrorsOrResults(cmd, ref toID, (int)XVData.ToolBarIDInt.Errors_Start, (int)XVData.ToolBarIDInt.Results_Start);
				}
				else if (IsCondoBWI && toID == (int)ToolBarIDResInt.Foundation)
				{
					// This nested Navigate must run as a new navigation, so InNavigate is cleared
					// for the call and then restored. Returning true tells the caller this request
					// was fully handled, which keeps condo estimates off the foundation page (1).
					bool saveInNav = InNavigate;
					InNavigate = false;
					// Condo estimates have no foundation page, so a request for page 1 is
					// redirected. Next goes on to the next page (2, exterior) and any other
					// command falls back to the previous one (0, owner info).
					if (cmd == NavigateCommand.NAVIGATE_NEXT)
						Navigate(NavigateCommand.NAVIGATE_TO, GetNextChildID(toID));
					else
						Navigate(NavigateCommand.NAVIGATE_TO, GetPrevChildID(toID));
					InNavigate = saveInNav;
		
					return true;
				}
			}
			else
			{
				if (toID == (int)XVData.ToolBarIDInt.Errors_End || toID == (int)XVData.ToolBarIDInt.Results_End)
				{
					NavigateToErrorsOrResults(cmd, ref toID, (int)XVData.ToolBarIDInt.Errors_End, (int)XVData.ToolBarIDInt.Results_End);
				}
			
			}
			return false;
		}

		protected override bool CurrentPageCanImportExport
		{
			get
			{
				if (CurrentModeIsInterview)
					return GetActiveWindowID() == (int)ToolBarIDResInt.OwnerInfo;
				else
					return GetActiveWindowID() == (int)XVData.ToolBarIDInt.Worksheet;
			}
		}

        public void ReapplyDefaults()
        {
            // Current page edits are saved first so the defaults are built from what is on screen,
            // not from stale data.
            SavePageData(false);

            bool resetFocusStyle = false;
            bool resetFocusFound = false;
            bool resetFocusNonFound = false;
            bool resetFocus;

            if (Data.ReapplyStyleDefaults)
                resetFocusStyle = HandleStyleDefaults(out resetFocus);

            if (Data.ReapplyFoundationDefaults)
            {
                int toID = (int)XVData.ToolBarIDInt.Results_End;
                if (CurrentModeIsInterview)
                    toID = (int)XVData.ToolBarIDInt.Results_Start;

                resetFocusFound = HandleNavigationForFoundationDefaults(toID, out resetFocus);
            }

            if (Data.ReapplyNonFoundationDefaults)
                resetFocusNonFound = HandleNavigationForNonFoundationDefaults(out resetFocus);

            // If any defaults changed the data, the active page is rebuilt from the estimate and
            // saved again, so its controls and the stored data agree.
            if (resetFocusStyle || resetFocusFound || resetFocusNonFound)
            {
                ClearAndReloadPageData();
                SavePageData(false);
            }
        }

        public void Recalculate()
        {				
            // Calculation is skipped unless the final valuation is flagged stale. The result is
            // written back before the page reloads, so the page shows the new totals.
            if (Data.FinalNeedsRefresh)
            {
                CalculateFinalValuation();
                Data.WriteToEstData();

                ClearAndReloadPageData();
            }
        }
        protected override void HandleNavigationForDefaults(ref NavigateCommand cmd, ref int toID, ref int activeID)
        {
            // Defaults are never applied in view-only access.
            if (GetAccess() == AccessType.READ_WRITE)
            {
                if (CurrentModeIsInterview)
                {
                    HandleNavigationForInterviewDefaults(ref cmd, ref toID, ref activeID);
                }
                else if (!CurrentModeIsInterview)
                {
                    HandleNavigationForWorksheetDefaults(ref cmd, ref toID, ref activeID);
                }
            }
        }

        private void HandleNavigationForInterviewDefaults(ref NavigateCommand cmd, ref int toID, ref int activeID)
        {
            bool styleDefMsg  = false;
            bool foundDefMsg  = false;
            bool nonFoundMsg  = false;
                      							
            bool resetFocus;			
            // Style and foundation defaults are applied only when leaving owner info (or the
            // parameter page) forward to a page past owner info, and never when heading to
            // parameters.
            if ((activeID <= (int) ToolBarIDResInt.OwnerInfo &&
                     toID > (int) ToolBarIDResInt.OwnerInfo &&
                     toID != (int)XVData.ToolBarIDInt.Parameters) //navigate forward
                ||
                (activeID == (int)XVData.ToolBarIDInt.Parameters &&	//param page
                     toID > (int) ToolBarIDResInt.OwnerInfo &&
                     toID != (int)XVData.ToolBarIDInt.Parameters))
                     {
                        styleDefMsg  = HandleStyleDefaults(out resetFocus);
                        foundDefMsg = HandleNavigationForFoundationDefaults(toID, out resetFocus);
                    }

            // Room-count and structure defaults wait until the user moves past foundation, so
            // foundation answers are in place before they are built.
            if ((activeID <= (int)ToolBarIDResInt.Foundation && 
                     toID > (int) ToolBarIDResInt.Foundation &&
                     toID != (int)XVData.ToolBarIDInt.Parameters) //navigate forward
                ||
                (activeID == (int)XVData.ToolBarIDInt.Parameters &&	//param page
                     toID > (int) ToolBarIDResInt.Foundation &&
                     toID != (int)XVData.ToolBarIDInt.Parameters))
                     {
                        nonFoundMsg = HandleNavigationForNonFoundationDefaults (out resetFocus);
                    }

            // After any set of defaults is applied, the finish and room-count question groups are
            // pushed into every room so the rooms match the new answers.
            if (styleDefMsg || foundDefMsg || nonFoundMsg)
            {
#if false // IH.ItemCodes is in no part and which question groups it names is written nowhere: the rooms keep their own answers.
                Data.PutQuestionSectionValuesAllInRooms((int)IH.ItemCodes.FinishInQuestionGroup);								
                Data.PutQuestionSectionValuesAllInRooms((int)IH.ItemCodes.RoomCountInQuestionGroup);
#endif
            }
        }
        private void HandleNavigationForWorksheetDefaults(ref NavigateCommand cmd, ref int toID, ref int activeID)
        {
            bool foundDefMsg = false;

            bool resetFocus;

            // In worksheet mode all the interview sections share one page, so both default passes
            // run on leaving the worksheet forward.
            if ((activeID <= (int)XVData.ToolBarIDInt.Worksheet && 
                     toID > (int) XVData.ToolBarIDInt.Worksheet &&
                     toID != (int) XVData.ToolBarIDInt.ParametersFS) //navigate forward
                ||
                (activeID == (int) XVData.ToolBarIDInt.ParametersFS &&	//param page
                     toID > (int) XVData.ToolBarIDInt.Worksheet &&
                     toID != (int) XVData.ToolBarIDInt.ParametersFS))
                     {
                        // && binds tighter than ||, so ReapplyFoundationDefaults alone enters
                        // here. Otherwise it takes residential-with-defaults or condo, plus
                        // foundation defaults not yet applied.
                        // HandleNavigationForFoundationDefaults then repeats its own residential
                        // check.
                        if (((IsResidential && Data.Settings.ResUseDefaults) || IsCondoBWI) && !Data.FoundationDefaultsApplied || Data.ReapplyFoundationDefaults)
                        {                        
                            foundDefMsg = HandleNavigationForFoundationDefaults(toID, out resetFocus);
                        }			
                    }

            bool nonFoundDefMsg = false;
            if ((activeID <= (int)XVData.ToolBarIDInt.Worksheet && 
                     toID > (int) XVData.ToolBarIDInt.Worksheet &&
                     toID != (int) XVData.ToolBarIDInt.ParametersFS) //navigate forward
                ||
                (activeID == (int) XVData.ToolBarIDInt.ParametersFS &&	//param page
                     toID > (int) XVData.ToolBarIDInt.Worksheet &&
                     toID != (int) XVData.ToolBarIDInt.ParametersFS))
                     {
                        nonFoundDefMsg = HandleNavigationForNonFoundationDefaults(out resetFocus);
                    }

            if (foundDefMsg || nonFoundDefMsg)
            {
#if false // IH.ItemCodes is in no part and which question groups it names is written nowhere: the rooms keep their own answers.
                Data.PutQuestionSectionValuesAllInRooms((int)IH.ItemCodes.FinishInQuestionGroup);								
                Data.PutQuestionSectionValuesAllInRooms((int)IH.ItemCodes.RoomCountInQuestionGroup);
#endif
            }
        }

        public bool HandleStyleDefaults(out bool resetFocus)
        {
            resetFocus = false;
            if (!Data.ZipCodeProcessed)
                Data.ProcessZipCode();

            if ((IsResidential && Data.Settings.ResUseDefaults))
            {
                // Style defaults run once, the first time, and again only when a reapply is
                // pending.
                if (Data.StyleDefaultsApplied == false  || Data.ReapplyStyleDefaults)
                {
                    string strBody;
                    if (Data.ReapplyStyleDefaults)
                    {  
                        //Need to set this so when the Old screens are loaded, it will not make a duplicate message
                        Data.GetUserHasBeenPromptedToReapplyStyleDefaults = true;
                        
                        resetFocus = true;

                        // if they are already editing the page the prompt will be asking if they want to start over
                        strBody = Ixrerio.Data.XVRes.XVRS.VALUES_CHANGED_AFFECTING_DEFAULT_STYLE_VALUES_PROMPT;
                        // Condo estimates never see this prompt and are treated as a No. Answering
                        // No drops the reapply but still flags foundation defaults for reapply, if
                        // they were applied, so the later steps stay consistent with the unchanged
                        // style.
                        if (Data.IsCondoBWI || 
                            MessageBoxOld.YesNoQuestion(this, strBody) == DialogResult.No)
                        {
                            Data.ReapplyStyleDefaults = false;
                            Data.GetUserHasBeenPromptedToReapplyStyleDefaults = false;
                            if (Data.FoundationDefaultsApplied)
                            {
                                // Style, foundation and non-foundation defaults cascade:
                                // reapplying one flags the next stage for reapply only if that
                                // stage had already been applied.
                                Data.ReapplyFoundationDefaults = true;
                            }
                            return false;
                        }

                            //Need to set this so when the Old screens are loaded, it will not make a duplicate message
                        Data.GetUserHasBeenPromptedToReapplyStyleDefaults = true;
                    
                    }

                    XVProgressForm defProg = null;

                    // Only residential data is filled. The applied flags below are still set for
                    // any other type, so a later pass does not retry.
                    if (Data.IsResidential)
                    {
                        defProg = XVProgressForm.ShowModeless(Ixrerio.Data.XVRes.XVRS.APPLYING_STYLE_DEFAULTS, Ixrerio.Data.XVRes.XVRS.APPLYING_STYLE_DEFAULTSDOTDOTDOT, "");
                        if (Data.ReapplyStyleDefaults)
                        {
                            defProg.SetTitleText(Ixrerio.Data.XVRes.XVRS.REAPPLYING_STYLE_DEFAULTS);
                            defProg.SetLine1Text(Ixrerio.Data.XVRes.XVRS.REAPPLYING_STYLE_DEFAULTSDOTDOTDOT);
                        }
                        defProg.SetLine2Text(Ixrerio.Data.XVRes.XVRS.PLEASE_WAIT);

                        Data.FillStyleDefaultInputData(true);
                    }

                    // A true return means the page data changed and callers must reload and save
                    // the active page.
                    resetFocus = true;
                    Data.StyleDefaultsApplied = true;
                    if (Data.ReapplyStyleDefaults)
                    {
                        Data.ReapplyStyleDefaults = false;
                        if (Data.FoundationDefaultsApplied)
                        {
                            Data.ReapplyFoundationDefaults = true;
                        }
                    }

                    SetChanged(true);

                    if (defProg != null)
                        defProg.Close();	

                    return (true);
                }
            }
            return (false);
        }

        public bool HandleNavigationForFoundationDefaults(int toID, out bool resetFocus)
        {
            return HandleNavigationForFoundationDefaults(toID, out resetFocus, false);
        }

        public bool HandleNavigationForFoundationDefaults(int toID, out bool resetFocus, bool getNeedToSaveData)
        {
            resetFocus = false;
            if (!Data.ZipCodeProcessed)
                Data.ProcessZipCode();

            if ((IsResidential && Data.Settings.ResUseDefaults))
            {
                if (Data.FoundationDefaultsApplied == false || Data.ReapplyFoundationDefaults)
                {
                    string strBody;
                    if (Data.ReapplyFoundationDefaults)
                    {
                        //Need to set this so when the Old screens are loaded, it will not make a duplicate message
                        Data.GetUserHasBeenPromptedToReapplyFoundationDefaults = true;

                        resetFocus = true;

                        // if they are already editing the page the prompt will be asking if they want to start over
                        strBody = Ixrerio.Data.XVRes.XVRS.VALUES_CHANGED_AFFECTING_DEFAULT_FOUNDATION_VALUES_PROMPT;
                        // Condo estimates never see this prompt and are treated as a No. No clears
                        // the reapply and, if room-count defaults were applied, flags them for
                        // reapply instead.
                        if (Data.IsCondoBWI ||
                            MessageBoxOld.YesNoQuestion(this, strBody) == DialogResult.No)
                        {
                            Data.ReapplyFoundationDefaults = false;
                            Data.GetUsersLastSelectionToReapplyFoundationDefaults = false;
                            if (Data.NonFoundationDefaultsApplied)
                            {
                                Data.ReapplyNonFoundationDefaults = true;
                            }
                            return false;
                        }

                            //Need to set this so when the Old screens are loaded, it will not make a duplicate message
                        Data.GetUsersLastSelectionToReapplyFoundationDefaults = true;								

                    }

                    XVProgressForm defProg = null;

                    if (Data.IsResidential)
                    {
                        defProg = XVProgressForm.ShowModeless(Ixrerio.Data.XVRes.XVRS.APPLYING_FOUNDATION_DEFAULTS, Ixrerio.Data.XVRes.XVRS.APPLYING_FOUNDATION_DEFAULTSDOTDOTDOT, "");
                        if (Data.ReapplyFoundationDefaults)
                        {
                            // In worksheet mode, unsaved worksheet edits are written first so the
                            // reapply does not overwrite them with stale values.
                            if (getNeedToSaveData)
                            {
                                SaveWorksheetData(defProg);
                            }
							
                            defProg.SetTitleText(Ixrerio.Data.XVRes.XVRS.REAPPLYING_FOUNDATION_DEFAULTS);
                            defProg.SetLine1Text(Ixrerio.Data.XVRes.XVRS.REAPPLYING_FOUNDATION_DEFAULTSDOTDOTDOT);
                        }
                        defProg.SetLine2Text(Ixrerio.Data.XVRes.XVRS.PLEASE_WAIT);

                        Data.FillFoundationDefaultInputData(true);
                    }

                    resetFocus = true;
                    Data.FoundationDefaultsApplied = true;
                    if (Data.ReapplyFoundationDefaults)
                    {
                        Data.ReapplyFoundationDefaults = false;
                        if (Data.NonFoundationDefaultsApplied)
                        {
                            Data.ReapplyNonFoundationDefaults = true;
                        }
                    }

                    SetChanged(true);	

                    if (defProg != null)
                        defProg.Close();

                    return (true);
                }
            }
            return (false);
        }

        public bool HandleNavigationForNonFoundationDefaults(out bool resetFocus)
        {
            return HandleNavigationForNonFoundationDefaults(out resetFocus, false);
        }

        public bool HandleNavigationForNonFoundationDefaults(out bool resetFocus, bool getNeedToSaveData)
        {
            resetFocus = false;
            if (!Data.ZipCodeProcessed)
                Data.ProcessZipCode();

            // && binds tighter than ||, so a pending ReapplyNonFoundationDefaults enters this
            // block on its own, whatever the valuation type or the ResUseDefaults setting. The
            // first-time path needs residential-with-defaults or condo, and
            // NonFoundationDefaultsApplied still false.
            if (((IsResidential && Data.Settings.ResUseDefaults) || IsCondoBWI) && Data.NonFoundationDefaultsApplied == false || Data.ReapplyNonFoundationDefaults)
            {
                string strBody;
                if (Data.ReapplyNonFoundationDefaults)
                {
                    //Need to set this so when the Old screens are loaded, it will not make a duplicate message
                    Data.GetUserHasBeenPromptedToReapplyNonFoundationDefaults = true;

                    resetFocus = true;
                    // if they are already editing the page the prompt will be asking if they want to start over
                    strBody = Ixrerio.Data.XVRes.XVRS.VALUES_CHANGED_AFFECTING_DEFAULT_ROOM_COUNT_STRUCTURE_VALUES_PROMPT;
                    // No keeps the user's rooms but still adjusts below-grade rooms to the current
                    // answers. Yes deletes below-grade rooms so the defaults can rebuild them.
                    if (MessageBoxOld.YesNoQuestion(this, strBody) == DialogResult.No)
                    {
                        Data.ModifyBelowGradeRooms();
                        Data.ReapplyNonFoundationDefaults = false;
                        Data.GetUsersLastSelectionToReapplyNonFoundationDefaults = false;
                        return false;
                    }

					//Need to set this so when the Old screens are loaded, it will not make a duplicate message
                    Data.GetUsersLastSelectionToReapplyNonFoundationDefaults = true;
                    Data.DeleteBelowGradeRooms();
                }

                XVProgressForm defProg = XVProgressForm.ShowModeless(Ixrerio.Data.XVRes.XVRS.APPLYING_ROOM_COUNT_DEFAULTS, Ixrerio.Data.XVRes.XVRS.APPLYING_ROOM_COUNT_DEFAULTSDOTDOTDOT, "");
                if (Data.ReapplyNonFoundationDefaults)
                {
                    if (getNeedToSaveData)
                    {
                        SaveWorksheetData(defProg);
                    }
					
                    defProg.SetTitleText(Ixrerio.Data.XVRes.XVRS.REAPPLYING_ROOM_COUNT_DEFAULTS);
                    defProg.SetLine1Text(Ixrerio.Data.XVRes.XVRS.REAPPLYING_ROOM_COUNT_DEFAULTSDOTDOTDOT);
                }
                defProg.SetLine2Text(Ixrerio.Data.XVRes.XVRS.PLEASE_WAIT);
					
                resetFocus = true;

                // Room-count and window defaults are skipped for the EldaVio build. Structure
                // defaults below are applied either way.
                if (!BuildType.IsEldaVio)
                {
                    Data.PutRoomCountDefaults();
                    Data.PutWindowsDefaults();
                }

                defProg.SetTitleText(Ixrerio.Data.XVRes.XVRS.APPLYING_STRUCTURE_DEFAULTS);
                defProg.SetLine1Text(Ixrerio.Data.XVRes.XVRS.APPLYING_STRUCTURE_DEFAULTSDOTDOTDOT);
                if (Data.ReapplyNonFoundationDefaults)
                {
                    defProg.SetTitleText(Ixrerio.Data.XVRes.XVRS.REAPPLYING_STRUCTURE_DEFAULTS);
                    defProg.SetLine1Text(Ixrerio.Data.XVRes.XVRS.REAPPLYING_STRUCTURE_DEFAULTSDOTDOTDOT);
                }
                defProg.SetLine2Text(Ixrerio.Data.XVRes.XVRS.PLEASE_WAIT);
    
                Data.FillNonFoundationDefaultInputData(true);
                // Fireplace documents are taken from the freshly filled defaults. This must follow
                // FillNonFoundationDefaultInputData.
                Data.ExtractFireplaceDocsFromDefaults();
                Data.NonFoundationDefaultsApplied = true;
                if (Data.ReapplyNonFoundationDefaults)
                {
                    Data.ReapplyNonFoundationDefaults = false;
                }

                SetChanged(true);

                defProg.Close();			

                return (true);
            }

            return (false);
        }

        
        private void SaveWorksheetData(XVProgressForm pSaveProg)
        {
            // Only the worksheet holds edits that need saving here. In interview mode the pages
            // are saved through the normal navigation path.
            if (!CurrentModeIsInterview)
            {
                pSaveProg.SetTitleText(Ixrerio.Data.XVRes.XVRS.SAVING_CURRENT_DATA);
                pSaveProg.SetLine1Text(Ixrerio.Data.XVRes.XVRS.SAVING_CURRENT_DATADOTDOTDOT);
                pSaveProg.SetLine2Text(Ixrerio.Data.XVRes.XVRS.PLEASE_WAIT);

                XVWriterChild activeWindow = GetActiveWindow();

                //code to save
                if (activeWindow != null)
                {
                    Worksheet pWorkSheet = activeWindow as Worksheet;
                    if (pWorkSheet != null)
                    {
                        // The save runs only when the worksheet reports pending edits. The flag is
                        // then cleared so a second reapply does not save again.
                        if (pWorkSheet.GetNeedToSaveData())
                        {
                            bool bForCompletionStatus = false;
                            pWorkSheet.SaveData(bForCompletionStatus);
                            pWorkSheet.PutNeedToSaveData(false);
                        }
                    }
                }
            }
        }

        public override bool PerformSanityChecks(ref NavigateCommand cmd, ref int toID)
        {
            // Quality prompts and full validation apply to residential estimates. The room-quality
            // checks below run for every type.
            if (Data.IsResidential)
            {
                if (Data.PromptForQuality)
                    CheckQuality();

                ValidateAll();

                // Validation errors send the user to the errors page instead of results. Errors is
                // put into navigation and results taken out, so Next and Back pass through errors.
                if (ErrorInfoAll != null)
                {
                    if (CurrentModeIsInterview)
                    {
                        SetIncludeInNavigation((int)XVData.ToolBarIDInt.Errors_Start, true);
                        SetIncludeInNavigation((int)XVData.ToolBarIDInt.Results_Start, false);
                        toID = (int)XVData.ToolBarIDInt.Errors_Start;

                        // The results page is marked as seen and the errors page is created if
                        // needed, so it can be filled with the current error list before it is
                        // shown.
                        PutResultsPageSeen(true);
                        GetErrorsPage((int)XVData.ToolBarIDInt.Errors_Start);
                        ErrorsPageImpl.ResetErrors(ErrorInfoAll);
                    }
                    else
                    {
                        SetIncludeInNavigation((int)XVData.ToolBarIDInt.Errors_End, true);
                        SetIncludeInNavigation((int)XVData.ToolBarIDInt.Results_End, false);
                        toID = (int)XVData.ToolBarIDInt.Errors_End;

                        PutResultsPageSeen(true);
                        GetErrorsPage((int)XVData.ToolBarIDInt.Errors_End);
                        ErrorsPageImpl.ResetErrors(ErrorInfoAll);
                    }

                    return false;
                }
            }

            // If any room-quality prompt is answered Yes, navigation goes to the finish grid of
            // the current mode so the user can fix room qualities. Returning false stops the
            // original target.
            if (!KeyRoomQualitiesOkay() || !BasementRoomQualitiesOkay() || NoBasementRooms())
                {
                    cmd = NavigateCommand.NAVIGATE_TO;
                    if (CurrentModeIsInterview)
                    {
                        Data.CurrentPage = (int)XVData.ToolBarIDInt.FinishAndFeatures;
                        toID = (int)XVData.ToolBarIDInt.FinishAndFeatures;
                    }
                    else
                    {
                        Data.CurrentPage = (int)XVData.ToolBarIDInt.FinishAndFeaturesFS;
                        toID = (int)XVData.ToolBarIDInt.FinishAndFeaturesFS;
                    }

                    return false;
                }
            return true;
        }

        private bool KeyRoomQualitiesOkay()
		{
			string strucQuality = Data.StructQuality;
			XVRoomsDoc rooms = new XVRoomsDoc(Data.XVRooms);
			bool roomQualityGreater = false;
			XVRoomDoc room = new XVRoomDoc();
			if (rooms.GetFirst(room))
			{
				do
				{
					// Only above-grade key rooms are checked. CompareQualities(room, structure) <
					// 0 is taken to mean the room quality is lesser than the structure quality,
					// which the prompt then asks about.
					if (GroupingRoutines.IsKeyRoomType(room.Type) && !room.BelowGrade)
					{
						string roomQuality = room.RoomQuality;
						if (Data.CompareQualities(roomQuality,strucQuality) < 0)
						{
							roomQualityGreater = true;
							break;
						}
					}
				}
				while (rooms.GetNext(room, room));
			}

			if (roomQualityGreater)
			{
                string strQuestion = Ixrerio.Data.XVRes.XVRS.LESSER_KEY_ROOM_QUALITY_PROMPT;
                // The prompt asks whether to fix the room. No means keep it and continue, so it
                // returns true. Yes returns false, which sends the user to the finish grid.
                if (MessageBoxOld.YesNoQuestion(this, strQuestion) == DialogResult.No)
					return true;
				else
					return false;
			}

			return true;
		}

       private bool BasementRoomQualitiesOkay()
		{
			string strucQuality = Data.StructQuality;
			XVRoomsDoc rooms = new XVRoomsDoc(Data.XVRooms);
			bool roomQualityGreater = false;
			XVRoomDoc room = new XVRoomDoc();
			if (rooms.GetFirst(room))
			{
				do
				{
					// Below-grade rooms are checked the other way round: a quality greater than
					// the structure quality triggers the prompt.
					if (room.BelowGrade)
					{
						string roomQuality = room.RoomQuality;
						if (Data.CompareQualities(roomQuality,strucQuality) > 0)
						{
							roomQualityGreater = true;
							break;
						}
					}
				}
				while (rooms.GetNext(room, room));
			}

			if (roomQualityGreater)
			{
                string strQuestion = Ixrerio.Data.XVRes.XVRS.GREATER_BASEMENT_ROOM_QUALITY_PROMPT;
                if (MessageBoxOld.YesNoQuestion(this, strQuestion) == DialogResult.No)
					return true;
				else
					return false;
			}

			return true;
		}
		
        /// <summary>
        /// True only when all of these hold: below-grade rooms apply, the basement quality differs
        /// from the structure quality, there is no below-grade room yet, and the user answers Yes.
        /// True sends the user to the finish grid to add one.
        /// </summary>
        private bool NoBasementRooms()
		{
            // It has already been determined by the IH that there needs to be a basement
			if (Data.BelowGradeRoomsApply())
			{
				string strucQuality = Data.StructQuality;
				string basementQuality = Data.BasementQuality;
				if (strucQuality != basementQuality)
				{
					bool noBasementRooms = true;
					XVRoomsDoc rooms = new XVRoomsDoc(Data.XVRooms);
					XVRoomDoc room = new XVRoomDoc();
					if (rooms.GetFirst(room))
					{
						do
						{
							if (room.BelowGrade)
							{
								noBasementRooms = false;
								break;
							}
						}
						while (rooms.GetNext(room, room));
					}

					if (noBasementRooms)
					{
                        string strQuestion = Ixrerio.Data.XVRes.XVRS.NO_BASEMENT_ROOMS_PROMPT;
                        if (MessageBoxOld.YesNoQuestion(this, strQuestion) == DialogResult.No)
							return false;
						else
							return true;
					}
				}

				return (false);
			}
			return (false);
		}

        public XVWriterChild GetFinishGridPage()
        {
            FinishGridPage finishGridPage;
            if (CurrentModeIsInterview)
            {
                XVWriterChild pageFGrid = GetChildWindowCreateIfNecessary((int)XVData.ToolBarIDInt.FinishAndFeatures);
                finishGridPage = pageFGrid as FinishGridPage;
            }
            else
            {
                XVWriterChild pageFGridFS = GetChildWindowCreateIfNecessary((int)XVData.ToolBarIDInt.FinishAndFeaturesFS);
                finishGridPage = pageFGridFS as FinishGridPage;
            }
            return finishGridPage;
        }

        protected override XVWriterChild GetChildWindowCreateIfNecessary(int pageID)
        {
            XVWriterChild pChildWin = base.GetPageFromPageArray(pageID);

            if (pChildWin == null)
                pChildWin = CreateChildWindow(pageID);

            return pChildWin;
        }

        /// <summary>
        /// LoadData must come before ValidatePage so validation sees the loaded values. Layout is
        /// suspended meanwhile to avoid repeated redraws.
        /// </summary>
        protected override void LoadPageData(XVWriterChild page)
        {
            if (page != null)
            {
                IPage pIPage = (IPage)page;
                XVWriterChild pWindow = (XVWriterChild) page;
                if (pWindow != null)
                    pWindow.SuspendLayout();
                if (pIPage != null)
                {
                    pIPage.LoadData();	// must load data now
                    pIPage.ValidatePage();
                }
                if (pWindow != null)
                    pWindow.ResumeLayout(true);
            }
        }

        protected override void LoadPageDataSpecial()
        {
            XVWriterChild activeWindow = GetActiveWindow();

            Control pOwners = new OwnerInformation(Data, this);
            Control pWS = new Worksheet(Data, this);

            // The active page is matched by exact runtime type. Only owner info and the worksheet
            // have special load handling.
            if (activeWindow.GetType() == pOwners.GetType())
            {
                OwnerInformation pOwnerInfo = activeWindow as OwnerInformation;
                if (pOwnerInfo != null)
                    pOwnerInfo.LoadDataSpecial();
            }
            else if (activeWindow.GetType() == pWS.GetType())
            {
                Worksheet pWorkSheet = activeWindow as Worksheet;
                if (pWorkSheet != null)
                    pWorkSheet.LoadDataSpecial();
            }
        }

        protected override void LoadAndSaveDates()
        {
            if (CurrentModeIsInterview)
            {
                XVWriterChild pageOI = GetChildWindowCreateIfNecessary((int)ToolBarIDResInt.OwnerInfo);
                if (pageOI != null)
                {
                    OwnerInformation pOwnerInformation = pageOI as OwnerInformation;
                    if (pOwnerInformation != null)
                        pOwnerInformation.LoadAndSaveDates(false);
                }
            }
            else
            {
                XVWriterChild pageWS = GetChildWindowCreateIfNecessary((int)XVData.ToolBarIDInt.Worksheet);
                if (pageWS != null)
                {
                    Worksheet pOwnerInformation = pageWS as Worksheet;
                    if (pOwnerInformation != null)
                        pOwnerInformation.LoadAndSaveDates(false);
                }
            }
        }

        private void ReloadQualityForPage()
        {
            XVWriterChild activeWindow = GetActiveWindow();

            if (activeWindow != null)
            {
                Control pOwners = new OwnerInformation(Data, this);
                Control pWS = new Worksheet(Data, this);
                Control pFound = new Foundation(Data, this);

                if (activeWindow.GetType() == pOwners.GetType())
                {
                    OwnerInformation pOwnerInformation = activeWindow as OwnerInformation;
                    if (pOwnerInformation != null)
                        pOwnerInformation.ReloadQuality();
                }
                else if (activeWindow.GetType() == pWS.GetType())
                {
                    Worksheet pWorkSheet = activeWindow as Worksheet;
                    if (pWorkSheet != null)
                        pWorkSheet.ReloadQuality();
                }
                else if (activeWindow.GetType() == pFound.GetType())
                {
                    Foundation pWorkSheet = activeWindow as Foundation;
                    if (pWorkSheet != null)
                        pWorkSheet.ReloadQuality();
                }
            }
        }

        private void HandleToolbarButtonClicked(XVWriter.ButtonClicked button)
        {
            int activeID;

            activeID = GetActiveWindowID();

            // Toolbar Print, Modify ACV and Change Status act only on the interview results page.
            // Elsewhere the click is ignored.
            if ((CurrentModeIsInterview && activeID == (int)XVData.ToolBarIDInt.Results_Start))
            {
                XVWriterChild activeWindow = GetActiveWindow();
                if (activeWindow != null)
                {
                    ResultsPage pResultsWindow = activeWindow as ResultsPage;
                    if (pResultsWindow != null)
                    {
                        switch (button)
                        {
                            case XVWriter.ButtonClicked.Print:
                                pResultsWindow.PrintButtonClicked();
                                break;
                            case XVWriter.ButtonClicked.ModifyACV:
                                pResultsWindow.ModifyACVButtonClicked();
                                break;
                            case XVWriter.ButtonClicked.ChangeStatus:
                                GoStatus();
                                break;
                        }
                    }
                }
            }
        }

        protected override bool HandleSpecialCasesForCurrentPage()
        {
            //If you are on Owner Info or Worksheet, you should be able to do the following
            //if the dialog asking if you want the defaults to be reapplied comes up:
            //1 - By pressing alt + F4, you should be able to cancel the process and not allow the navigation or function to
            //continue on.
            //2 - By pressing Y (for Yes), the defaults should be able to be created.
            //3 - By pressing N (for No), allow the process to continue on.

            int activeID = GetActiveWindowID();
            if ((CurrentModeIsInterview && activeID == 0) || (!CurrentModeIsInterview && activeID == (int)XVData.ToolBarIDInt.Worksheet))
            {
                XVWriterChild activeWindow = GetActiveWindow();
                if (activeWindow != null)
                {
                    if (activeID == 0 && CurrentModeIsInterview)
                    {
                        OwnerInformation pOwnerInfo = activeWindow as OwnerInformation;
                        if (pOwnerInfo != null)
                        {
                            return pOwnerInfo.HandleSpecialCases();
                        }
                    }
                    else if (activeID == (int)XVData.ToolBarIDInt.Worksheet && !CurrentModeIsInterview)
                    {
                        Worksheet pWorkSheet = activeWindow as Worksheet;
                        if (pWorkSheet != null)
                        {
                            return pWorkSheet.HandleSpecialCases();
                        }
                    }
                }
            }
            return true;
        }

        #region private void ClearAndReloadPageData()
        //*************************************************************************
        //! Clears page and sets it to use from currently loaded estimate data
        //*************************************************************************
        private void ClearAndReloadPageData()
        {
            XVWriterChild pPage = GetActiveWindow();
            if (pPage != null)
            {
                IPage pIPage = pPage;
                pIPage.ClearData();
                // The page is hidden while it reloads so partially filled controls are not shown.
                base.GetPageFromPageArray(GetActiveWindowID()).Hide();
                pIPage.LoadData();
                base.GetPageFromPageArray(GetActiveWindowID()).Show();
            }
        }
        #endregion

        protected override void SavePageDataSpecial()
        {
            XVWriterChild activeWindow = GetActiveWindow();

            Control pOwners = new OwnerInformation(Data, this);
            Control pWS = new Worksheet(Data, this);

            if (activeWindow.GetType() == pOwners.GetType())
            {
                OwnerInformation pOwnerInfo = activeWindow as OwnerInformation;
                if (pOwnerInfo != null)
                    pOwnerInfo.SaveDataSpecial();
            }
            else if (activeWindow.GetType() == pWS.GetType())
            {
                Worksheet pWorkSheet = activeWindow as Worksheet;
                if (pWorkSheet != null)
                    pWorkSheet.SaveDataSpecial();
            }
        }

        protected override void UpdateNavigatorAndMenuState()
        {
            int activeID = Data.CurrentPage;

            if (IsResidential)
            {
                if (CurrentModeIsInterview)
                {
                    switch (activeID)
                    {
                        case (int)ToolBarIDResInt.OwnerInfo:
                        case (int)ToolBarIDResInt.Foundation:
                        case (int)ToolBarIDResInt.Exterior:
                        case (int)ToolBarIDResInt.Interior:
                        case (int)ToolBarIDResInt.Systems:
                            // For residential interview pages 0 to 4 the page ID equals the tab
                            // index. Drill-down pages highlight the tab of their parent section,
                            // and errors or results highlight the Results tab.
                            _toolBarTab.SelectedIndex = activeID;
                            break;
                        case (int)XVData.ToolBarIDInt.Errors_Start:
                        case (int)XVData.ToolBarIDInt.Results_Start:
                            _toolBarTab.SelectedIndex = (int)ToolBarIDResInt.Results;
                            break;
                        case (int)XVData.ToolBarIDInt.AdditionalFeatures:
                            _toolBarTab.SelectedIndex = (int)ToolBarIDResInt.Systems;
                            break;
                        case (int)XVData.ToolBarIDInt.Features_Start:
                            _toolBarTab.SelectedIndex = (int)ToolBarIDResInt.Exterior;
                            break;
                        case (int)XVData.ToolBarIDInt.Features_End:
                        case (int)XVData.ToolBarIDInt.FinishAndFeatures:
                            _toolBarTab.SelectedIndex = (int)ToolBarIDResInt.Interior;
                            break;
                    }
                }
            }
            else // for condo bwi
            {
                // Condo tabs have no foundation tab, so each page ID maps to a tab index one lower
                // from exterior onward. For example, systems (4) selects tab 3.
                switch (activeID)
                {
                    case (int)ToolBarIDResInt.OwnerInfo:
                        _toolBarTab.SelectedIndex = 0;
                        break;
                    case (int)ToolBarIDResInt.Exterior:
                        _toolBarTab.SelectedIndex = 1;
                        break;
                    case (int)ToolBarIDResInt.Interior:
                        _toolBarTab.SelectedIndex = 2;
                        break;
                    case (int)ToolBarIDResInt.Systems:
                        _toolBarTab.SelectedIndex = 3;
                        break;
                    case (int)XVData.ToolBarIDInt.Errors_Start:
                    case (int)XVData.ToolBarIDInt.Results_Start:
                        _toolBarTab.SelectedIndex = 4;
                        break;
                }
            }

            // update the ParamInfo menu state  - SAVE these controls
            if (CurrentModeIsInterview)
            {
                _miPropertyOverview.Enabled = activeID != 0;
                _miFoundation.Enabled = activeID != 1;
                _miExterior.Enabled = activeID != 2;
                _miInterior.Enabled = activeID != 3;
                _miSystems.Enabled = activeID != 4;
                _miResults.Enabled = activeID != 6 && activeID != 5;
                _miExteriorFeatures.Enabled = activeID != 7;
                _miInteriorFeatures.Enabled = activeID != 8;
                _miAdditionalFeatures.Enabled = activeID != 9;
                _miParams.Enabled = activeID != 11;
            }
            else // worksheet mode
            {
                _miWorksheet.Enabled = activeID != 12;
                _miResults.Enabled = activeID != 14 && activeID != 13;
                _miExteriorFeatures.Enabled = activeID != 15;
                _miInteriorFeatures.Enabled = activeID != 16;
                _miAdditionalFeatures.Enabled = activeID != 17;
                _miParams.Enabled = activeID != 19;
            }

            // We need this bool because we don't have enough room in the
            // statement below for all conditions de to the readability factor
            // this was implemented this way
            bool pageNotFinishAndFeaturesNeedingToHaveOneRoomFinished = true;

            if ((CurrentModeIsInterview && activeID == 3) || (!CurrentModeIsInterview && activeID == 12))
            {
                // On interior (3) or the worksheet (12) the page itself sets
                // CanNavigateToFinishAndFeatures, because rooms may still be under edit there. On
                // other pages the stored rooms decide.
                pageNotFinishAndFeaturesNeedingToHaveOneRoomFinished = CanNavigateToFinishAndFeatures;
            }
            else
            {
                pageNotFinishAndFeaturesNeedingToHaveOneRoomFinished = HasOneFinishedRoom();
            }

            if (CurrentModeIsInterview)
                _miFinishAndFeatures.Enabled = activeID == (int)XVData.ToolBarIDInt.FinishAndFeatures ? false : pageNotFinishAndFeaturesNeedingToHaveOneRoomFinished;
            else
                _miFinishAndFeatures.Enabled = activeID == (int)XVData.ToolBarIDInt.FinishAndFeaturesFS ? false : pageNotFinishAndFeaturesNeedingToHaveOneRoomFinished;

            // A condo that excludes both interior doors and molding and light fixtures has nothing
            // on the interior features page, so the menu item stays disabled.
            if (IsCondoBWI && !Data.CondoIncludesInteriorDoorsAndMolding && !Data.CondoIncludesLightFixtures)
            {
                _miInteriorFeatures.Enabled = false;
            }

            // update the Navigation menu state  - SAVE these controls
            bool navEnable = activeID != 0 && activeID != 11;
            bool advEnable = activeID != 11 && activeID != 6 && activeID != 5;

            if (!CurrentModeIsInterview)
            {
                navEnable = activeID != 12 && activeID != 19;
                advEnable = activeID != 19 && activeID != 14 && activeID != 13;
            }

            _miBack.Enabled = navEnable;
            _backBtn.Enabled = navEnable;

            _miNext.Enabled = advEnable;
            _nextBtn.Enabled = advEnable;

            // update the File menu and toolbar state  - SAVE these controls
            Ixrerio.Busi.EDPL.EDPL pEDPL = GetEDPL();
            AccessType editFlag = GetAccess();

            _miSave.Enabled = editFlag == AccessType.READ_WRITE;
            _miImportClient.Enabled = editFlag == AccessType.READ_WRITE;
            _miChangeStatus.Enabled = editFlag != AccessType.READ_ONLY;
            // Reprice needs modify access, a legal final valuation and a non-empty price-list
            // code.
            _miReprice.Enabled = (editFlag == AccessType.READ_WRITE && Data.FinalValuationIsLegal(pEDPL.PL)
                && pEDPL.ED.PLCode != null && pEDPL.ED.PLCode.Length > 0);
        }

        public override void ValidatePage(int id)
        {
            if (CurrentModeIsInterview)
            {
                switch (id)
                {
                    // Results, errors and feature pages have no page validation, so their page
                    // errors are cleared. Parameters validates the price list and jurisdiction.
                    case (int)XVData.ToolBarIDInt.Results_Start:
                    case (int)XVData.ToolBarIDInt.Errors_Start:
                    case (int)XVData.ToolBarIDInt.Features_Start:
                    case (int)XVData.ToolBarIDInt.Features_End:
                    case (int)XVData.ToolBarIDInt.AdditionalFeatures:
                        ErrorInfoPage = null;
                        break;
                    case (int)XVData.ToolBarIDInt.Parameters:
                        ErrorInfoPage = ValidatePLAndJurisdiction(id);
                        break;
                    default:
                    {
                        // Other pages are created if needed so they can validate, even before they
                        // are shown.
                        XVWriterChild activeWindow = GetChildWindowCreateIfNecessary(id);

                        IPage pIWin = null;
                        if (activeWindow != null)
                            pIWin = activeWindow;

                        if (pIWin != null)
                            ErrorInfoPage = pIWin.ValidatePage();
                        else
                            ErrorInfoPage = null;

                        break;
                    }
                }
            }
            else // worksheet mode
            {
                switch (id)
                {
                    case (int)XVData.ToolBarIDInt.Results_End:
                    case (int)XVData.ToolBarIDInt.Errors_End:
                    case (int)XVData.ToolBarIDInt.FeaturesFS_Start:
                    case (int)XVData.ToolBarIDInt.FeaturesFS_End:
                    case (int)XVData.ToolBarIDInt.AdditionalFeaturesFS:
                        ErrorInfoPage = null;	
                        break;
                    case (int)XVData.ToolBarIDInt.ParametersFS:
                        ErrorInfoPage = ValidatePLAndJurisdiction(id);
                        break;
                    default:
                    {
                        XVWriterChild activeWindow = GetChildWindowCreateIfNecessary(id);

                        IPage pIWin = null;
                        if (activeWindow != null)
                            pIWin = activeWindow;

                        if (pIWin != null)
                            ErrorInfoPage = pIWin.ValidatePage();
                        else
                            ErrorInfoPage = null;

                        break;
                    }
                }
            }
        }

        public override void SaveAndClose()
        {
            // this will reapply the defaults if needed
            ReapplyDefaults();
            Recalculate();

            base.SaveAndClose();
        }

        protected override void SetEstimateNotCompleted()
        {
            Ixrerio.Busi.EDPL.EDPL pEDPL = GetEDPL();
            EstData pEstData = pEDPL.ED;
            ProjInfoDoc info = pEstData.Info;

            XVDataRes tempXVData = new XVDataRes(pEstData, IsCondoBWI, true);
            if (!tempXVData.FillQuestionsFromItemHierarchy(pEDPL.PL, false, true))
            {
                MessageBoxOld.WarningNoParent(Ixrerio.Data.XVRes.XVRS.UNABLE_TO_OBTAIN_QUESTIONS_FROM_IH_NO_STATUS_CHANGE_NOTICE);
                return;
            }

            bool wasResidential = false;  //always convert from residential
            bool interviewMode = false;
            if (wasResidential)
                ConvertCurrentPage(interviewMode);			

            // The completion date is reset to an empty date.
            pEstData.Adm.DateProjectCompleted = new XWDateTime();

            // remove the record from the temp/archived index file
            RemoveArchivedEstimate(info.Status == ProjectStatus.Finalized);

            info.Status = ProjectStatus.InProgress;
            // Field assignments lose their assignment code when reopened.
            if (info.IsFieldAsgn)
            {
                info.AsgnCode = "";
            }
            SetEstimateCompletedStatus(false);

            SetChanged(true);

            // Final valuation is marked up to date so reopening does not force a recalculation.
            Data.PutFinalDoesNotNeedRefresh();

            if (GetActiveWindowID() != -1)
            {
                // Navigating to the same page is normally blocked. It is allowed briefly so the
                // active page reloads with the new access level.
                PutOkayToNavigateToSamePage(true);
                Navigate(NavigateCommand.NAVIGATE_TO, GetActiveWindowID());

                // if on the parameters page, its access level needs to be updated
                if (CurrentModeIsInterview && GetActiveWindowID() == (int)XVData.ToolBarIDInt.Parameters ||
                    !CurrentModeIsInterview && GetActiveWindowID() == (int)XVData.ToolBarIDInt.ParametersFS)
                {
                    XVParamInfo param = ParamForm;
                    param.SetAccessLevel(GetAccess());
                }
                PutOkayToNavigateToSamePage(false);
            }

        }

        protected override void _miWindow_Popup(object sender, System.EventArgs e)
        {
            if (CurrentModeIsInterview)
            {
                // The popup reads Data.CurrentPage again so the menu reflects the page at the
                // moment the menu opens.
                int activeID = Data.CurrentPage;

                _miBack.Enabled = activeID != 0 && activeID != (int)XVData.ToolBarIDInt.Parameters;
                _miNext.Enabled = activeID != (int)XVData.ToolBarIDInt.Results_Start && activeID != (int)XVData.ToolBarIDInt.Errors_Start && activeID != (int)XVData.ToolBarIDInt.Parameters;

                _miPropertyOverview.Enabled = activeID != 0;
                _miFoundation.Enabled = activeID != 1;
                _miExterior.Enabled = activeID != 2;
                _miInterior.Enabled = activeID != 3;
                _miSystems.Enabled = activeID != 4;
                _miResults.Enabled = activeID != 6 && activeID != 5;
                _miExteriorFeatures.Enabled = activeID != 7;
                _miInteriorFeatures.Enabled = activeID != 8;
                _miAdditionalFeatures.Enabled = activeID != 9;

                bool finNavEnabled = true;

                if (activeID == 3)
                    finNavEnabled = CanNavigateToFinishAndFeatures;
                else
                    finNavEnabled = HasOneFinishedRoom();

                _miFinishAndFeatures.Enabled = activeID == 10 ? false : finNavEnabled;

                _miParams.Enabled = activeID != 11;
            }
            else //worksheet mode
            {
                int activeID = Data.CurrentPage;

                _miBack.Enabled = activeID != (int)XVData.ToolBarIDInt.Worksheet && activeID != (int)XVData.ToolBarIDInt.ParametersFS;
                _miNext.Enabled = activeID != (int)XVData.ToolBarIDInt.Results_End && activeID != (int)XVData.ToolBarIDInt.Errors_End && activeID != (int)XVData.ToolBarIDInt.ParametersFS;

                _miWorksheet.Enabled = activeID != 12;
                _miResults.Enabled = activeID != 14 && activeID != 13;
                _miExteriorFeatures.Enabled = activeID != 15;
                _miInteriorFeatures.Enabled = activeID != 16;
                _miAdditionalFeatures.Enabled = activeID != 17;

                bool finNavEnabled = true;

                if (activeID == (int)XVData.ToolBarIDInt.Worksheet)
                    finNavEnabled = CanNavigateToFinishAndFeatures;
                else
                    finNavEnabled = HasOneFinishedRoom();

                _miFinishAndFeatures.Enabled = activeID == (int)XVData.ToolBarIDInt.FinishAndFeaturesFS ? false : finNavEnabled;

                _miParams.Enabled = activeID != 19;
            }

            // This limit is applied whatever the valuation type, using the condo include flags on
            // Data.
            _miInteriorFeatures.Enabled = _miInteriorFeatures.Enabled && (Data.CondoIncludesInteriorDoorsAndMolding || Data.CondoIncludesLightFixtures);
        }

        #region private bool HasOneFinishedRoom()
        /// <summary>
        /// Returns true if at least one finished room exists in XVRooms
        /// </summary>
        private bool HasOneFinishedRoom()
        {
            // Any room whose type is not an attached type counts as finished, so one such room is
            // enough to enable the finish grid.
            XVRoomsDoc rms = new XVRoomsDoc(Data.XVRooms);
            XVRoomDoc rm = new XVRoomDoc();
            if (rms.GetFirst(rm))
            {
                do
                {
                    if (!GroupingRoutines.IsAttachedType(rm.Type))
                    {
                        return true;
                    }
                } while (rms.GetNext(rm, rm));
            }

            return false;
        }
        #endregion

        public override void CheckQuality()
        {
            // Quality is recalculated only for residential estimates flagged for it.
            // Data.PromptForQuality is cleared afterwards so it runs once per request.
            if (Data.IsResidential && Data.ShouldCalculateQualityPoints)
            {
                string qualityTag;
                float qualityPoints = Data.CalculateQualityPoints();
                string calculatedQuality = Data.GetHomeQualityLevel(qualityPoints, out qualityTag);

                // Points are kept within the selected range before the calculated quality is used.
                Data.AdjustQualityPointsWithinSelectedRange();

                // With user-defined overall quality the user confirms or overrides the calculated
                // level. Otherwise it is pushed to the structure, basement and every room.
                if (Data.Settings.ResAllowUserDefinedOverallQuality)
                {
                    PromptForQuality(calculatedQuality);
                }
                else
                {
                    DistributeCalculatedQuality(calculatedQuality, qualityPoints);
                }

                // A quality change reloads the active page's quality fields, then reapplies
                // defaults built from the old quality.
                if (Data.RecalculateForNewQuality)
                {
                    ReloadQualityForPage();
                    ReapplyDefaultsForNewQuality();
                }

                Data.PromptForQuality = false;
            }
        }


        public override int RepriceProcess(string oldPLCode, bool fromMIL)
        {
            // override used for residential to reapply defaults after reprice
            ReapplyDefaults();
            return base.RepriceProcess(oldPLCode, fromMIL);
        }

        private void PromptForQuality(string calculatedQuality)
        {
            if (Data.IsResidential)
            {
                string oldQuality = Data.StructQuality;
                // The prompt appears only when the calculated quality differs from the current one
                // and more than auxiliary structures are being calculated.
                if (string.Compare(calculatedQuality, oldQuality) != 0 && !Data.CalculateAuxiliaryStructuresOnly)
                {
                    using (OQWPrompt oqwPrompt = new OQWPrompt())
                    {
                        oqwPrompt.Initialize(Data, this, oldQuality, calculatedQuality);
                        oqwPrompt.ShowDialog(this);
                    }                                      
                }

                //transfer the basement quality
                string strStructQuality = Data.StructQuality;

                string currentBasementQuality = Data.BasementQuality;

                // Basement quality follows the structure quality unless the user edited it and it
                // is a known quality.
                if (Data.IsUnknownQualityTag(currentBasementQuality) || (!Data.GetStructVarEdited((int)XVDataRes.ResStructVar.BasementQuality)))
                {
                    Data.PutBasementQuality(strStructQuality);
                }

                //the quality has been changed and needs reloading
                string newBasementQuality = Data.BasementQuality;
                // Any change to structure or basement quality flags a recalculation.
                if (oldQuality != strStructQuality || currentBasementQuality != newBasementQuality)
                {
                    //set the flag telling script that we need to recalculate
                    Data.RecalculateForNewQuality = true;
                }

                XVRoomsDoc roomsDoc = new XVRoomsDoc(Data.XVRooms);
                XVRoomDoc roomDoc = new XVRoomDoc();

                string newStructQuality = Data.StructQuality;
                string newBasementQuality2 = Data.BasementQuality;
                double newPoints = Data.QualityPoints;
                if (roomsDoc.GetFirst(roomDoc))
                {
                    do
                    {
                        // Rooms whose quality the user never edited follow the new basement or
                        // structure quality, according to whether they are below grade.
                        if (!roomDoc.GetVarEdited((int)XVData.RoomVariables.Quality))
                        {
                            if (roomDoc.BelowGrade)
                            {
                                roomDoc.RoomQuality = newBasementQuality2;
                                roomDoc.RoomQualityPoints = roomDoc.GetRoomQualityPointsFromTag(newBasementQuality2);
                            }
                            else
                            {
                                roomDoc.RoomQuality = newStructQuality;
                                roomDoc.RoomQualityPoints = roomDoc.GetRoomQualityPointsFromTag(newStructQuality);
                            }
                        }

                        //for rooms with the structure quality, make sure the quality points are correct
                        if (roomDoc.RoomQuality == newStructQuality)
                        {
                            roomDoc.RoomQualityPoints = newPoints;
                        }
                    }
                    while (roomsDoc.GetNext(roomDoc, roomDoc));
                }
            }
        }


        private void DistributeCalculatedQuality(string calculatedQuality, float qualityPoints)
        {
            Data.StructQuality = calculatedQuality;
            Data.PutBasementQuality(calculatedQuality);

            XVRoomsDoc rooms = new XVRoomsDoc(Data.XVRooms);
            XVRoomDoc room = new XVRoomDoc();

            if (rooms.GetFirst(room))
            {
                do
                {
                    // Without user-defined quality every room takes the calculated quality and
                    // points, including rooms the user edited.
                    room.RoomQuality = calculatedQuality;
                    room.RoomQualityPoints = qualityPoints;
                }
                while (rooms.GetNext(room, room));
            }

            Data.RecalculateForNewQuality = true;
        }

        private void ReapplyDefaultsForNewQuality()
        {
            int toID;

            if ((IsResidential && Data.Settings.ResUseDefaults) || IsCondoBWI)
            {
                // With user-defined quality every applied stage is flagged for reapply and run.
                // Each Handle method may still prompt.
                if (Data.Settings.ResAllowUserDefinedOverallQuality)
                {
                    toID = (int)XVData.ToolBarIDInt.Results_Start;
                    if (!CurrentModeIsInterview)
                    {
                        toID = (int)XVData.ToolBarIDInt.Results_End;
                    }
                    
                    if (Data.StyleDefaultsApplied)
                        Data.ReapplyStyleDefaults = true;
                    bool bRetFocus;
                    HandleStyleDefaults(out bRetFocus);

                    if (Data.FoundationDefaultsApplied)
                        Data.ReapplyFoundationDefaults = true;
                    HandleNavigationForFoundationDefaults(toID, out bRetFocus);

                    if (Data.NonFoundationDefaultsApplied)
                        Data.ReapplyNonFoundationDefaults = true;
                    HandleNavigationForNonFoundationDefaults(out bRetFocus);
                }
                else
                {
                    // Without user-defined quality, a stage the user was already asked about
                    // reuses that answer. The fill runs only if the last answer was Yes, with no
                    // new prompt.
                    if (Data.GetUserHasBeenPromptedToReapplyStyleDefaults)
                    {
                        if (Data.GetUsersLastSelectionToReapplyStyleDefaults)
                        {
                            XVProgressForm.ProcessBackgound(this,
                                Ixrerio.Data.XVRes.XVRS.CALCULATING_RESULTS,
                                Ixrerio.Data.XVRes.XVRS.CALCULATING_RESULTSDOTDOTDOT,
                                Ixrerio.Data.XVRes.XVRS.PLEASE_WAIT,
                                (form) => Data.FillStyleDefaultInputData(true));
                            SetChanged(true);
                        }
                    }
                    else
                    {
                        if (Data.StyleDefaultsApplied)
                            Data.ReapplyStyleDefaults = true;

                        bool bRetFocus;
                        HandleStyleDefaults(out bRetFocus);
                    }

                    if (Data.GetUserHasBeenPromptedToReapplyFoundationDefaults)
                    {
                        if (Data.GetUsersLastSelectionToReapplyFoundationDefaults)
                        {
                            XVProgressForm.ProcessBackgound(this,
                                Ixrerio.Data.XVRes.XVRS.CALCULATING_RESULTS,
                                Ixrerio.Data.XVRes.XVRS.CALCULATING_RESULTSDOTDOTDOT,
                                Ixrerio.Data.XVRes.XVRS.PLEASE_WAIT,
                                (form) => Data.FillFoundationDefaultInputData(true));
                            SetChanged(true);
                        }
                    }
                    else
                    {
                        toID = (int)XVData.ToolBarIDInt.Results_Start;
                        if (!CurrentModeIsInterview)
                        {
                            toID = (int)XVData.ToolBarIDInt.Results_End;
                        }

                        if (Data.FoundationDefaultsApplied)
                            Data.ReapplyFoundationDefaults = true;

                        bool bRetFocus;
                        HandleNavigationForFoundationDefaults(toID, out bRetFocus);
                    }

                    if (Data.GetUserHasBeenPromptedToReapplyNonFoundationDefaults)
                    {
                        if (Data.GetUsersLastSelectionToReapplyNonFoundationDefaults)
                        {
                            XVProgressForm.ProcessBackgound(this,
                                Ixrerio.Data.XVRes.XVRS.CALCULATING_RESULTS,
                                Ixrerio.Data.XVRes.XVRS.CALCULATING_RESULTSDOTDOTDOT,
                                Ixrerio.Data.XVRes.XVRS.PLEASE_WAIT, 
                                (form) =>
                                    {
                                        // Mirrors HandleNavigationForNonFoundationDefaults:
                                        // room-count defaults are skipped for EldaVio.
                                        if (!BuildType.IsEldaVio)
                                            Data.PutRoomCountDefaults();
                                        Data.FillNonFoundationDefaultInputData(true);
                                    });
                            
                            SetChanged(true);
                        }
                    }
                    else
                    {
                        if (Data.NonFoundationDefaultsApplied)
                            Data.ReapplyNonFoundationDefaults = true;

                        bool bRetFocus;
                        HandleNavigationForNonFoundationDefaults(out bRetFocus);
                    }
                }
            }
        }// ReapplyDefaultsForNewQuality


        public override XVData CreateXVData()
        {
            return new XVDataRes(GetEDPL().ED, _isCondoBareWallsIn);
        }

        public new XVDataRes Data
        {
            get { return (XVDataRes)_xvData; }
        }

        #region private void ConvertCurrentPage(bool interviewMode)
        private void ConvertCurrentPage(bool interviewMode)
        {
            int pageID = Data.CurrentPage;
            int convertedID = 0;

            // Worksheet IDs map to the matching interview IDs. For example, Results_End maps to 6.
            // Unknown IDs map to 0, owner info.
            if (interviewMode) // from worksheet to interview
            {
                switch (pageID)
                {
                    case (int)XVData.ToolBarIDInt.Worksheet:
                        convertedID = 0;
                        break;
                    case (int)XVData.ToolBarIDInt.Errors_End:
                        convertedID = 5;
                        break;
                    case (int)XVData.ToolBarIDInt.Results_End:
                        convertedID = 6;
                        break;
                    case (int)XVData.ToolBarIDInt.FeaturesFS_Start:
                        convertedID = 7;
                        break;
                    case (int)XVData.ToolBarIDInt.FeaturesFS_End:
                        convertedID = 8;
                        break;
                    case (int)XVData.ToolBarIDInt.AdditionalFeaturesFS:
                        convertedID = 9;
                        break;
                    case (int)XVData.ToolBarIDInt.FinishAndFeaturesFS:
                        convertedID = 10;
                        break;
                    case (int)XVData.ToolBarIDInt.ParametersFS:
                        convertedID = (int)XVData.ToolBarIDInt.Parameters;
                        break;
                    default:
                        convertedID = 0;
                        break;
                }
            }
            else // interview to worksheet
            {
                switch (pageID)
                {
                    // All interview section pages collapse into the single worksheet page.
                    case (int)ToolBarIDResInt.OwnerInfo:
                    case (int)ToolBarIDResInt.Foundation:
                    case (int)ToolBarIDResInt.Exterior:
                    case (int)ToolBarIDResInt.Interior:
                    case (int)ToolBarIDResInt.Systems:
                        convertedID = (int)XVData.ToolBarIDInt.Worksheet;
                        break;
                    case (int)XVData.ToolBarIDInt.Errors_Start:
                        convertedID = (int)XVData.ToolBarIDInt.Errors_End;
                        break;
                    case (int)XVData.ToolBarIDInt.Results_Start:
                        convertedID = (int)XVData.ToolBarIDInt.Results_End;
                        break;
                    case (int)XVData.ToolBarIDInt.Features_Start:
                        convertedID = (int)XVData.ToolBarIDInt.FeaturesFS_Start;
                        break;
                    case (int)XVData.ToolBarIDInt.Features_End:
                        convertedID = (int)XVData.ToolBarIDInt.FeaturesFS_End;
                        break;
                    case (int)XVData.ToolBarIDInt.AdditionalFeatures:
                        convertedID = (int)XVData.ToolBarIDInt.AdditionalFeaturesFS;
                        break;
                    case (int)XVData.ToolBarIDInt.FinishAndFeatures:
                        convertedID = (int)XVData.ToolBarIDInt.FinishAndFeaturesFS;
                        break;
                    case (int)XVData.ToolBarIDInt.Parameters:
                        convertedID = (int)XVData.ToolBarIDInt.ParametersFS;
                        break;
                    default:
                        convertedID = 0;
                        break;
                }
            }

            Data.CurrentPage = convertedID;
        }
        #endregion

        public bool CanNavigateToFinishAndFeatures
        {
            get { return _canNavigateToFinishAndFeatures; }
            set { _canNavigateToFinishAndFeatures = value; }
        }

        public bool NavigateToQuality
        {
            get { return _navigateToQuality; }
            set { _navigateToQuality = value; }
        }

        #region protected override void NavigateToCurrentPage()
        protected override void NavigateToCurrentPage()
        {
            int activeID = Data.CurrentPage;

            if (CurrentModeIsInterview)
            {
                // Drill-down pages and parameters are not reopened directly. The writer opens on
                // their parent section, or owner info for parameters.
                switch (activeID)
                {
                    case (int)XVData.ToolBarIDInt.Features_Start:
                        activeID = (int)ToolBarIDResInt.Exterior;
                        break;
                    case (int)XVData.ToolBarIDInt.Features_End:
                        activeID = (int)ToolBarIDResInt.Interior;
                        break;
                    case (int)XVData.ToolBarIDInt.FinishAndFeatures:
                        activeID = (int)ToolBarIDResInt.Interior;
                        break;
                    case (int)XVData.ToolBarIDInt.AdditionalFeatures:
                        activeID = (int)ToolBarIDResInt.Systems;
                        break;
                    case (int)XVData.ToolBarIDInt.Parameters:
                        activeID = (int)ToolBarIDResInt.OwnerInfo;
                        break;
                }
            }
            else // worksheet mode
            {
                switch (activeID)
                {
                    case (int)XVData.ToolBarIDInt.FeaturesFS_Start:
                    case (int)XVData.ToolBarIDInt.FeaturesFS_End:
                    case (int)XVData.ToolBarIDInt.FinishAndFeaturesFS:
                    case (int)XVData.ToolBarIDInt.AdditionalFeaturesFS:
                    case (int)XVData.ToolBarIDInt.ParametersFS:
                        activeID = (int)XVData.ToolBarIDInt.Worksheet;
                        break;
                }
            }

            // -1 means no page was recorded, so the first page of the current mode is used.
            if (activeID == -1)
            {
                if (CurrentModeIsInterview)
                    Navigate(NavigateCommand.NAVIGATE_TO, (int)ToolBarIDResInt.OwnerInfo);
                else
                    Navigate(NavigateCommand.NAVIGATE_TO, (int)XVData.ToolBarIDInt.Worksheet);
            }
            else
                Navigate(NavigateCommand.NAVIGATE_TO, activeID);
        }
        #endregion

        protected override ValuationType GetDataType()
        {
            if (Data.IsCondoBWI)
                return ValuationType.CondoBareWallsIn;
            return ValuationType.Residential;
        }

        internal FinishGridPage FinishGridPage
        {
            get { return _finishGridPage; }
            set { _finishGridPage = value; }
        }

        #region public override bool CurrentModeIsInterview
        public override bool CurrentModeIsInterview
        {
            get { return _currentModeIsInterview; }
            set
            {
                _currentModeIsInterview = value;

                // set the pages in navigation for the new mode
                SetPagesInNavigation();
            }
        }
        #endregion

        public string[] SumGrps
        {
            get { return _sumGrps; }
            set { this._sumGrps = value; }
        }

        protected override void UncheckCurrentToolBarItem()
        {
            _toolBarControl.UncheckCurrentItem();
        }

        public override void CheckParametersItem(int id)
        {
            if ((CurrentModeIsInterview && id == (int)XVData.ToolBarIDInt.Parameters)
                || (!CurrentModeIsInterview && id == (int)XVData.ToolBarIDInt.ParametersFS))
            {
                // The tab index is cleared while parameters is shown, so the next tab click always
                // navigates.
                _toolBarControl.CheckParametersItem();
                _currentIndex = -1;
            }
        }

        protected override void Dispose( bool disposing )
		{
			// Toolbar handlers are detached so the toolbar control no longer holds references to
			// this form.
			if (disposing)
			{
				if (_toolBarTab != null)
				{
					((Component)_toolBarTab).Dispose();
 					_toolBarTab = null;
				}
				if (_toolBarControl != null)
				{
					_toolBarControl.Print_Click -= new EventHandler(_toolBarControl_Print_Click);
					_toolBarControl.Modify_ACV_Click -= new EventHandler(_toolBarControl_ModifyACV_Click);
					_toolBarControl.Parameters_Click -= new EventHandler(_toolBarControl_Parameters_Click);
					_toolBarControl.Change_Status_Click -= new EventHandler(_toolBarControl_ChangeStatus_Click);
				}

				// The finish grid page is kept in a field for later lookup, so it is disposed here
				// explicitly.
				if (_finishGridPage != null)
				{
					((Component)_finishGridPage).Dispose();
 					_finishGridPage = null;
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
	}
}
