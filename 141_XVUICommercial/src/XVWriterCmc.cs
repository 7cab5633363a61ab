using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Ixrerio.UI.Low;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.EDPL;
using Ixrerio.UI.Writer;
using Ixrerio.Data.XV;
using Ixrerio.Data;
using static Ixrerio.Data.Access;
using Ixrerio.Data.Res;
using Ixrerio.Data.XVRes;
using Ixrerio.Busi;
using Ixrerio.Interface.ITables;
using Core.UI;
using Core.Interface.ITables;
using Core.Sys;
using Core.Data;

namespace XV.UI.Commercial
{
	public class XVWriterCmc : XVWriter
	{
		private WriterChildToolControl		_toolBarControl;

        private MenuItem                    _miOverview;
        private MenuItem                    _miUse;
        private MenuItem                    _miStructure;
        private MenuItem                    _miStructuralOptions;
        private MenuItem                    _miCommonFixtures;
        private MenuItem                    _miResults;

        private MenuItem                    _miParams;
        private MenuItem                    _miImages;


        private NavigatorTabControl	        _toolBarTab;

        private System.ComponentModel.IContainer components;
		private int                         _currentIndex = -1;


        #region Construction and Initialization

        public XVWriterCmc() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            LanguageReplacer.Replace( this );

            IsResidential = false;
            IsCommercial = true;
            IsAgricultural = false;
            IsCondoBWI = false;
            IsCondoAB = false;
            IsManHome = false;
            UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.ValuationCMC);

            this.SetPagesInNavigation();

            this.AddToolBar();
        }

        private void SetPagesInNavigation()
        {
            _pagesInNavigation = new int[] { (int)XVDestinationCmc.PGID_CMC_PROPERTY
                                             , (int)XVDestinationCmc.PGID_CMC_USE
                                             , (int)XVDestinationCmc.PGID_CMC_STRUCTURE
                                             , (int)XVDestinationCmc.PGID_CMC_STRUCTURAL_OPTIONS
                                             , (int)XVDestinationCmc.PGID_CMC_COMMON_FIXTURES
                                             , (int)XVDestinationCmc.PGID_CMC_ERRORS
                                             , (int)XVDestinationCmc.PGID_CMC_RESULTS
                                             , (int)XVDestinationCmc.PGID_CMC_PARAMS
                                            };
        }

        #endregion Construction and Initialization


        #region Child Windows Utilities

        protected override void AddToolBar()
        {
            _toolBarControl = new WriterChildToolControl();
            // There are no Survey, IRC or Jobsite options for Commercial, so just pass true to indicate Commercial
            _toolBarControl.Initialize( true );
            _toolBarControl.Anchor = ( (AnchorStyles)( AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right ) );
            _toolBarControl.Dock = DockStyle.Bottom;
            _toolBarControl.TabStop = true;
            _toolBarControl.TabIndex = 1;
            _logoToolPnl.Controls.Add( _toolBarControl );
            // Make logo tool panel big enough to hold both logo and toolbar
            _logoToolPnl.Height = _toolPnl.Height + _toolBarControl.Height;
            this.AddStdEventHandling();
        }

        protected override void ShowPrintToolbarButton( bool show )
        {
            _toolBarControl.DisplayPrint = show;
        }

        protected override void ShowModifyACVToolbarButton( bool show )
        {
            _toolBarControl.DisplayModifyACV = show;
        }

        protected override void ShowChangeStatusToolbarButton( bool show )
        {
            _toolBarControl.DisplayChangeStatus = show;
        }

        protected override void UpdateTitle()
        {
            Text = RS.EW2_COMMERCIAL_TITLE( _edpl.ED.Info.ProjCode );
            if (_edpl.ED.Changed)
            {
                Text += "*";
            }
        }

        #region Event Handling

        private void AddStdEventHandling()
        {
            _toolBarControl.Print_Click += new EventHandler( _toolBarControl_Print_Click );
            _toolBarControl.Modify_ACV_Click += new EventHandler( _toolBarControl_ModifyACV_Click );
            _toolBarControl.Change_Status_Click += new EventHandler( _toolBarControl_ChangeStatus_Click );
            _toolBarControl.Parameters_Click += new EventHandler( _toolBarControl_Parameters_Click );
            _btnImages.Click += new EventHandler( _btnImages_Click );

        }

        void _btnImages_Click( object sender, EventArgs e )
        {
            this._toolBarControl_DigitalImages_Click( sender, e );
        }

        private void _toolBarControl_DigitalImages_Click(object sender, EventArgs e)
        {
            this.DisplayImagesForm();
        }

        void _toolBarControl_Parameters_Click( object sender, System.EventArgs e )
        {
            NavigateToParams();
        }

        private void _toolBarControl_Print_Click( object sender, System.EventArgs e )
        {
            this.HandleToolbarButtonClicked( ButtonClicked.Print );
        }

        private void _toolBarControl_ModifyACV_Click( object sender, System.EventArgs e )
        {
            this.HandleToolbarButtonClicked( ButtonClicked.ModifyACV );
        }

        private void _toolBarControl_ChangeStatus_Click( object sender, System.EventArgs e )
        {
            this.HandleToolbarButtonClicked( ButtonClicked.ChangeStatus );
        }

        public override bool GoStatus()
        {
            this.NavigateToResults();
            return true;
        }

        protected override bool DerivedInitNew()
        {
            // Set to Commercial Policy
            _edpl.ED.Adm.CoverageLossInfo.PolicyType = CovLossInfoDoc.PolicyTypeEnum.Commercial;
            return base.DerivedInitNew();
        }
        #endregion Event Handling

        protected override void SetupNavAndWindowMenu()
		{
			if (LanguageReplacer.DiagnosisMode) return;

            _logoToolPnl.SizeChanged += new EventHandler(_logoToolPnl_SizeChanged);
 
            if (_toolBarTab != null) _toolBarTab.Dispose();

            _toolBarTab = new NavigatorTabControl();
            _toolBarTab.Location = new System.Drawing.Point(0, 6);
            _toolBarTab.Width = _toolPnl.Width;
            _toolBarTab.Name = "_toolBarTab";
            _toolBarTab.ShowToolTips = false;
            _toolBarTab.TabIndex = 1;
            _toolBarTab.Font = new System.Drawing.Font("Arial", 9);

            _toolBarTab.TabPages.Add( XVRS.PROPERTY );
            _toolBarTab.TabPages.Add( XVRS.USE );
            _toolBarTab.TabPages.Add( XVRS.STRUCTURE );
            _toolBarTab.TabPages.Add( XVRS.STRUCTURAL_OPTIONS);
            _toolBarTab.TabPages.Add( XVRS.FIXTURES );
            _toolBarTab.TabPages.Add( XVRS.RESULTS );
            
            _toolPnl.Controls.Add(_toolBarTab);

            _toolBarTab.SizeMode = TabSizeMode.Fixed;
            Graphics g = _toolBarTab.CreateGraphics();
            Font tempFont = new Font(_toolBarTab.Font, FontStyle.Bold);
            int maxSize = 0;
            Int32 tabWidth;
            tabWidth = (Int32)(g.MeasureString(XVRS.PROPERTY, tempFont).Width);
            Int32 usewidth = (Int32)(g.MeasureString(XVRS.USE, tempFont).Width);
            Int32 structurewidth = (Int32)(g.MeasureString(XVRS.STRUCTURE, tempFont).Width);
            Int32 structopwidth = (Int32)(g.MeasureString(XVRS.STRUCTURAL_OPTIONS, tempFont).Width);
            Int32 fixtureswidth = (Int32)(g.MeasureString(XVRS.FIXTURES, tempFont).Width);
            Int32 resultsWidth = (Int32)(g.MeasureString(XVRS.RESULTS, tempFont).Width);
            g.Dispose();

            if (tabWidth > maxSize)
            {
                maxSize = tabWidth;
            }
            if (usewidth > maxSize)
            {
                maxSize = usewidth;
            }
            if (structurewidth > maxSize)
            {
                maxSize = structurewidth;
            }
            if (structopwidth > maxSize)
            {
                maxSize = structopwidth;
            }
            if (fixtureswidth > maxSize)
            {
                maxSize = fixtureswidth;
            }
            if (resultsWidth > maxSize)
            {
                maxSize = resultsWidth;
            }
            maxSize = maxSize + 1;
            _toolBarTab.ItemSize = new System.Drawing.Size(maxSize, 25);

            _toolBarTab.SelectedIndexChanged += new System.EventHandler(_toolBarTab_SelectedIndexChanged);
            _toolBarTab.Click += new EventHandler(_toolBarTab_Click);
            _toolBarTab.ResumeLayout();

			// Windows menu items
            _miOverview = new MenuItem();
            _miOverview.Text = XVRS.PROPERTY;
            _miOverview.Name = "_miOverview";
            _miOverview.Shortcut = Shortcut.CtrlO;
            _miOverview.ShowShortcut = true;
            _miOverview.Click += new EventHandler(this.OnOverviewClicked);

            _miUse = new MenuItem();
            _miUse.Text = XVRS.USE;
            _miUse.Name = "_miUse";
            _miUse.Shortcut = Shortcut.CtrlW;
            _miUse.ShowShortcut = true;
            _miUse.Click += new EventHandler(this.OnUseClicked);

            _miStructure = new MenuItem();
            _miStructure.Text = XVRS.STRUCTURE;
            _miStructure.Name = "_miStructure";
            _miStructure.Shortcut = Shortcut.CtrlU;
            _miStructure.ShowShortcut = true;
            _miStructure.Click += new EventHandler(this.OnStructureClicked);

            _miStructuralOptions = new MenuItem();
            _miStructuralOptions.Text = XVRS.STRUCTURAL_OPTIONS;
            _miStructuralOptions.Name = "_miStructuralOptions";
            _miStructuralOptions.Shortcut = Shortcut.CtrlT;
            _miStructuralOptions.ShowShortcut = true;
            _miStructuralOptions.Click += new EventHandler(this.OnStructuralOptsClicked);

            _miCommonFixtures = new MenuItem();
            _miCommonFixtures.Text = XVRS.FIXTURES;
            _miCommonFixtures.Name = "_miCommonFixtures";
            _miCommonFixtures.Shortcut = Shortcut.CtrlF;
            _miCommonFixtures.ShowShortcut = true;
            _miCommonFixtures.Click += new EventHandler(this.OnFixturesClicked);

            _miResults = new MenuItem();
            _miResults.Text = XVRS.RESULTS;
            _miResults.Name = "_miResults";
            _miResults.Shortcut = Shortcut.CtrlR;
            _miResults.ShowShortcut = true;
            _miResults.Click += new EventHandler(this.OnResultsClicked);

            _miParams = new MenuItem();
            _miParams.Text = XVRS.PARAMETERS;
            _miParams.Name = "_miParams";
            _miParams.Shortcut = Shortcut.CtrlP;
            _miParams.ShowShortcut = true;
            _miParams.Click += new EventHandler(this.OnParamsClicked);

            _miImages = new MenuItem();
            _miImages.Text = XVRS.DIGITAL_IMAGES;
            _miImages.Name = "_miImages";
            _miImages.Shortcut = Shortcut.CtrlShiftG;
            _miImages.ShowShortcut = true;
            _miImages.Click += new EventHandler( this.OnImagesClicked );

		    _miWindow.MenuItems.Clear();
            _miWindow.MenuItems.AddRange(new MenuItem[] { _miOverview
                                                          , _miUse
                                                          , _miStructure
                                                          , _miStructuralOptions
                                                          , _miCommonFixtures
                                                          , _miResults
                                                          , new MenuItem( "-" )
                                                          , _miParams
                                                          , _miImages
                                                          , new MenuItem( "-" )
                                                          , _miBack
                                                          , _miNext 
                                                         });
		}
        #endregion // Child Windows Utilities

        #region Event Handling

        void _toolBarTab_Click(object sender, EventArgs e)
        {
            NavigateFromTabControl(sender);
        }

        void _logoToolPnl_SizeChanged(object sender, EventArgs e)
        {
            if (_toolBarTab != null)
                _toolBarTab.Width = _toolPnl.Width;
        }

        void _toolBarTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            NavigateFromTabControl(sender);
        }

        private void NavigateFromTabControl(Object sender)
        {
            int newIndex = ((NavigatorTabControl)sender).SelectedIndex;
            if (newIndex != _currentIndex)
            {
                _currentIndex = newIndex;
                switch (newIndex)
                {
                    case (int)ToolBarIDCmc.Overview:
                        NavigateToOverview();
                        break;
                    case (int)ToolBarIDCmc.Use:
                        NavigateToUse();
                        break;
                    case (int)ToolBarIDCmc.Structure:
                        NavigateToStructure();
                        break;
                    case (int)ToolBarIDCmc.StructuralOptions:
                        NavigateToStructuralOptions();
                        break;
                    case (int)ToolBarIDCmc.CommonFixtures:
                        NavigateToCommonFixtures();
                        break;
                    case (int)ToolBarIDCmc.Results:
                        NavigateToResults();
                        break;
                }
            }
        }

        private void OnImagesClicked(object sender, EventArgs e)
        {
            this.DisplayImagesForm();
        }

        private void OnParamsClicked(object sender, EventArgs e)
        {
            if (_toolBarControl.CheckParametersItem() == true)
            {
                NavigateToParams();
            }
        }

        private void NavigateToParams()
        {
            _currentIndex = -1;
            Navigate( NavigateCommand.NAVIGATE_TO, (int)XVDestinationCmc.PGID_CMC_PARAMS );
        }

        protected override void UncheckCurrentToolBarItem()
        {
            _toolBarControl.UncheckCurrentItem();
        }

        // Called from parameter panel to keep tool button in synch
        public override void CheckParametersItem( int id )
        {
            if (id == (int)XVDestinationCmc.PGID_CMC_PARAMS)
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
            this.Navigate( NavigateCommand.NAVIGATE_TO, (int)XVDestinationCmc.PGID_CMC_RESULTS );
            _toolBarControl.UncheckCurrentItem();
        }

        private void OnFixturesClicked(object sender, EventArgs e)
        {
            NavigateToCommonFixtures();
        }

        private void NavigateToCommonFixtures()
        {
            Navigate( NavigateCommand.NAVIGATE_TO, (int) XVDestinationCmc.PGID_CMC_COMMON_FIXTURES );
            _toolBarControl.UncheckCurrentItem();
        }

        private void OnStructuralOptsClicked(object sender, EventArgs e)
        {
            NavigateToStructuralOptions();
        }

        private void NavigateToStructuralOptions()
        {
            Navigate( NavigateCommand.NAVIGATE_TO, (int)XVDestinationCmc.PGID_CMC_STRUCTURAL_OPTIONS );
            _toolBarControl.UncheckCurrentItem();
        }

        private void OnStructureClicked(object sender, EventArgs e)
        {
            NavigateToStructure();
        }

        private void NavigateToStructure()
        {
            Navigate( NavigateCommand.NAVIGATE_TO, (int)XVDestinationCmc.PGID_CMC_STRUCTURE );
            _toolBarControl.UncheckCurrentItem();
        }

        private void OnUseClicked(object sender, EventArgs e)
        {
            NavigateToUse();
        }

        private void NavigateToUse()
        {
            Navigate( NavigateCommand.NAVIGATE_TO, (int)XVDestinationCmc.PGID_CMC_USE );
            _toolBarControl.UncheckCurrentItem();
        }

        private void OnOverviewClicked(object sender, EventArgs e)
        {
            NavigateToOverview();
        }

        private void NavigateToOverview()
        {
            Navigate( NavigateCommand.NAVIGATE_TO, (int)XVDestinationCmc.PGID_CMC_PROPERTY );
            _toolBarControl.UncheckCurrentItem();
        }

        #endregion // Event Handling

        #region Implementation

        protected override void _miWalkCalcBranch_Click( object sender, EventArgs e )
        {
            Data.WalkItemHierarchyForDebug( _edpl.PL );

#if false // XVCalcResultsForm (the calculation-results view) is in no part.
            using( XVCalcResultsForm calcResults = new XVCalcResultsForm() )
            {
                calcResults.Initialize( Data.FinalCalcResults,
                                        "RESULTS FOR WALKING ITEM HIERARCHY IN THE COMMERCIAL\\CALCULATION BRANCH:\n",
                                        "Walk Item Hierarchy for Commercial\\Calculation Branch Results",
                                        "c:\\xr_walk_ih_cmc.log" );
                calcResults.ShowDialog( this );
            }
#endif
        }

        public XVDataCmc Data
        {
            get { return (XVDataCmc)_xvData; }
        }

        public override void SetConversionFlags()
        {
            XVDoc doc = XVDoc.NewFromProjDoc( _edpl.ED );
            doc.ConvertTagValuationConvertNotify = false;
        }

        protected override void HandleZipCodeMatching( int activeID, ref NavigateCommand cmd, ref int toID )
        {
            if( activeID == (int)XVDestinationCmc.PGID_CMC_PROPERTY )
            {
                if( !ZipCodeMatching() )
                {
                    toID = (int)XVDestinationCmc.PGID_CMC_PARAMS;
                    cmd = NavigateCommand.NAVIGATE_TO;
                }
            }
        }

        protected override void HandleNavigationForDefaults( ref NavigateCommand cmd, ref int toID, ref int activeID )
        {
            this.HandleNavigationPastUsePage( toID, activeID );
            this.HandleNavigationPastStructurePage( toID, activeID );
            this.HandleNavigationPastStructuralOptionsPage( toID, activeID );
        }

        protected override bool HandleSpecialNavigation( NavigateCommand cmd, ref int toID )
        {
            if( toID == (int)XVDestinationCmc.PGID_CMC_ERRORS || toID == (int)XVDestinationCmc.PGID_CMC_RESULTS )
            {
                // This logic sets the toID to next page, and navigates when errors are fixed.
                NavigateToErrorsOrResults( cmd, ref toID, (int)XVDestinationCmc.PGID_CMC_ERRORS, (int)XVDestinationCmc.PGID_CMC_RESULTS );
            }
            return false;
        }

        protected override bool CurrentPageCanImportExport
        {
            get 
            {
                // The property overview is the first tab on the commercial tab page.
                return ( GetActiveWindowID() == (int)XVDestinationCmc.PGID_CMC_PROPERTY );
            }
        }

        protected override void UpdateNavigatorAndMenuState()
        {
            int currentPage = Data.CurrentPage;
            switch( currentPage )
            {
                case (int)XVDestinationCmc.PGID_CMC_PROPERTY:
                case (int)XVDestinationCmc.PGID_CMC_USE:
                case (int)XVDestinationCmc.PGID_CMC_STRUCTURE:
                case (int)XVDestinationCmc.PGID_CMC_STRUCTURAL_OPTIONS:
                case (int)XVDestinationCmc.PGID_CMC_COMMON_FIXTURES:
                    _toolBarTab.SelectedIndex = currentPage;
                    break;
                case (int)XVDestinationCmc.PGID_CMC_ERRORS:
                case (int)XVDestinationCmc.PGID_CMC_RESULTS:
                     _toolBarTab.SelectedIndex = (int)ToolBarIDCmc.Results;
                    break;
            }


            _miOverview.Enabled = (currentPage != (int)XVDestinationCmc.PGID_CMC_PROPERTY);
            _miUse.Enabled = (currentPage != (int)XVDestinationCmc.PGID_CMC_USE);
            _miStructure.Enabled = (currentPage != (int)XVDestinationCmc.PGID_CMC_STRUCTURE);
            _miStructuralOptions.Enabled = ( currentPage != ( int )XVDestinationCmc.PGID_CMC_STRUCTURAL_OPTIONS );
            _miCommonFixtures.Enabled = (currentPage != (int)XVDestinationCmc.PGID_CMC_COMMON_FIXTURES);
            _miResults.Enabled = ((currentPage != (int)XVDestinationCmc.PGID_CMC_RESULTS) && (currentPage != (int) XVDestinationCmc.PGID_CMC_ERRORS));
            _miParams.Enabled = (currentPage != (int)XVDestinationCmc.PGID_CMC_PARAMS);

            bool enableBack = ( ( currentPage != (int)XVDestinationCmc.PGID_CMC_PROPERTY ) && ( currentPage != (int)XVDestinationCmc.PGID_CMC_PARAMS ) );
            bool enableNext = ( ( currentPage != (int)XVDestinationCmc.PGID_CMC_PARAMS ) && ( currentPage != (int)XVDestinationCmc.PGID_CMC_RESULTS ) && ( currentPage != (int)XVDestinationCmc.PGID_CMC_ERRORS ) );
            _miBack.Enabled = enableBack;
            this._backBtn.Enabled = enableBack;
            _miNext.Enabled = enableNext;
            this._nextBtn.Enabled = enableNext;

            AccessType atype = GetAccess();
            _miSave.Enabled = ( atype == AccessType.READ_WRITE );
            _miImportClient.Enabled = ( atype == AccessType.READ_WRITE );
            _miChangeStatus.Enabled = ( atype != AccessType.READ_ONLY );
            _miReprice.Enabled = ( atype == AccessType.READ_WRITE
                                    && Data.FinalValuationIsLegal( _edpl.PL )
                                    && ( !String.IsNullOrEmpty( _edpl.ED.PLCode ) ) );
        }

        private void HandleNavigationPastUsePage( int toID, int activeID )
        {
            if( ( ( ( activeID <= (int)XVDestinationCmc.PGID_CMC_USE ) && ( toID > (int)XVDestinationCmc.PGID_CMC_USE ) )
                    && ( toID != (int)XVDestinationCmc.PGID_CMC_PARAMS ) )
                || ( ( activeID == (int)XVDestinationCmc.PGID_CMC_PARAMS )
                    && ( toID > (int)XVDestinationCmc.PGID_CMC_USE ) && ( toID != (int)XVDestinationCmc.PGID_CMC_PARAMS ) ) )
            {
                if( GetAccess() == AccessType.READ_WRITE )
                {
                    if( Data.Settings.CmcUseDefaults 
                        && !Data.StructureDefaultsApplied )
                    {
                        XVProgressForm.ProcessBackgound( this,
                            XVRS.APPLYING_DEFAULTS,
                            XVRS.APPLYING_STRUCTURE_DEFAULTSDOTDOTDOT,
                            XVRS.PLEASE_WAIT,
                            formNotImportant =>
                            {
                                Data.FillStructureDefaultInputData( true, true );
                                Data.PutStructureDefaultsApplied( true );
                            } );
                        this.SetChanged();
                    }

                    Data.FillStructureInputsAndDefaultsForSecondaryOcc( true, true, true, true );
                }
            }
        }

        private void HandleNavigationPastStructurePage( int toID, int activeID )
        {
            if( ( ( ( activeID <= (int)XVDestinationCmc.PGID_CMC_STRUCTURE ) && ( toID > (int)XVDestinationCmc.PGID_CMC_STRUCTURE ) )
                    && ( toID != (int)XVDestinationCmc.PGID_CMC_PARAMS ) )
                || ( ( activeID == (int)XVDestinationCmc.PGID_CMC_PARAMS ) && ( toID > (int)XVDestinationCmc.PGID_CMC_STRUCTURE ) 
                    && ( toID != (int)XVDestinationCmc.PGID_CMC_PARAMS ) ) )
            {
                if( GetAccess() == AccessType.READ_WRITE )
                {
                    if( Data.Settings.CmcUseDefaults 
                        && !Data.StructuralOptionsDefaultsApplied )
                    {
                        XVProgressForm.ProcessBackgound( this,
                            XVRS.APPLYING_DEFAULTS,
                            XVRS.APPLYING_STRUCTURAL_OPTIONS_DEFAULTSDOTDOTDOT,
                            XVRS.PLEASE_WAIT,
                            formNotImportant =>
                            {
                                Data.FillStructuralOptionsDefaultInputData( true );
                                Data.PutStructuralOptionsDefaultsApplied( true );
                            } );
                        this.SetChanged();
                    }

                    Data.FillStructuralOptionsInputsAndDefaultsForSecondaryOcc();
                }
            }
        }

        private void HandleNavigationPastStructuralOptionsPage( int toID, int activeID )
        {
            if( ( ( ( activeID <= (int)XVDestinationCmc.PGID_CMC_STRUCTURAL_OPTIONS ) && ( toID > (int)XVDestinationCmc.PGID_CMC_STRUCTURAL_OPTIONS ) )
                    && ( toID != (int)XVDestinationCmc.PGID_CMC_PARAMS ) )
                || ( ( activeID == (int)XVDestinationCmc.PGID_CMC_PARAMS ) && ( toID > (int)XVDestinationCmc.PGID_CMC_STRUCTURAL_OPTIONS ) 
                    && ( toID != (int)XVDestinationCmc.PGID_CMC_PARAMS ) ) )
            {
                if( GetAccess() == AccessType.READ_WRITE )
                {
                    if( Data.Settings.CmcUseDefaults 
                        && !Data.CommonFixturesDefaultsApplied )
                    {
                        XVProgressForm.ProcessBackgound( this,
                            XVRS.APPLYING_DEFAULTS,
                            XVRS.APPLYING_COMMON_FIXTURES_DEFAULTSDOTDOTDOT,
                            XVRS.PLEASE_WAIT,
                            formNotImportant =>
                            {
                                Data.FillCommonFixturesDefaultInputData( true );
                                Data.PutCommonFixturesDefaultsApplied( true );
                            } );
                        this.SetChanged();
                    }

                    Data.FillCommonFixturesInputsAndDefaultsForSecondaryOcc();
                }
            }
        }

        public override bool PerformSanityChecks( ref NavigateCommand cmd, ref int toID )
        {
            if( !CheckForDuplicateOccupancies( ref cmd, ref toID, (int)XVDestinationCmc.PGID_CMC_USE ) )
            {
                return false;
            }
            return true;
        }

        protected override void LoadPageData( XVWriterChild page )
        {
            if( page != null )
            {
                IPage iPage = ( IPage )page;
                page.SuspendLayout();
                iPage.LoadData();
                iPage.ValidatePage();
                page.ResumeLayout( true );
            }
        }

        protected override void LoadPageDataSpecial()
        {
            XVWriterChild _activeWindow = GetActiveWindow();
            PropertyOverview pov = new PropertyOverview( Data, ( XVWriter )this, (int)XVDestinationCmc.PGID_CMC_PROPERTY, 1 );
            if( _activeWindow.GetType() == pov.GetType() )
            {
                PropertyOverview ovr = _activeWindow as PropertyOverview;
                if( ovr != null )
                    ovr.LoadDataSpecial();
            }
        }

        protected override void LoadAndSaveDates()
        {
            XVWriterChild child = GetChildWindowCreateIfNecessary( (int)XVDestinationCmc.PGID_CMC_PROPERTY );
            if( child != null )
            {
                PropertyOverview poVer = child as PropertyOverview;
                if( poVer != null )
                    poVer.LoadAndSaveDates( false );
            }
        }


        private void HandleToolbarButtonClicked( ButtonClicked button )
        {
            int activeID = GetActiveWindowID();
            if( activeID == (int)XVDestinationCmc.PGID_CMC_RESULTS )
            {
                XVWriterChild activeWindow = GetActiveWindow();
                if( activeWindow != null )
                {
                    ResultsCmc results = activeWindow as ResultsCmc;
                    if( results != null )
                    {
                        switch( button )
                        {
                            case ButtonClicked.Print:
                                results.HandlePrintButtonClicked();
                                break;
                            case ButtonClicked.ModifyACV:
                                results.HandleModifyACVButtonClicked();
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
            if( activeID == (int)XVDestinationCmc.PGID_CMC_PROPERTY )
            {
                XVWriterChild activeWindow = GetActiveWindow();
                if( activeWindow != null )
                {
                    PropertyOverview overview = activeWindow as PropertyOverview;
                    if( overview != null )
                    {
                        return overview.HandleSpecialCases();
                    }
                }
            }
            else if( activeID == (int)XVDestinationCmc.PGID_CMC_USE )
            {
                XVWriterChild activeWindow = GetActiveWindow();
                if( activeWindow != null )
                {
                    UseCmc use = activeWindow as UseCmc;
                    if( use != null )
                    {
                        return use.HandleSpecialCases();
                    }
                }
            }
            else if( activeID == (int)XVDestinationCmc.PGID_CMC_STRUCTURE )
            {
                XVWriterChild activeWindow = GetActiveWindow();
                if( activeWindow != null )
                {
                    StructureCmc structure = activeWindow as StructureCmc;
                    if( structure != null )
                    {
                        return structure.HandleSpecialCases();
                    }
                }
            }
            else if( activeID == (int)XVDestinationCmc.PGID_CMC_STRUCTURAL_OPTIONS )
            {
                XVWriterChild activeWindow = GetActiveWindow();
                if( activeWindow != null )
                {
                    StructuralOptions so = activeWindow as StructuralOptions;
                    if( so != null )
                    {
                        return so.HandleSpecialCases();
                    }
                }
            }
            return true;
        }

        protected override void SavePageDataSpecial()
        {
            XVWriterChild _activeWindow = GetActiveWindow();
            PropertyOverview pov = new PropertyOverview( Data, ( XVWriter )this, (int)XVDestinationCmc.PGID_CMC_PROPERTY, 1 );
            // The ZCM page does not contain a property summary, so no need to save.
            if( _activeWindow.GetType() == pov.GetType() )
            {
                PropertyOverview ovr = _activeWindow as PropertyOverview;
                if( ovr != null )
                    ovr.SaveDataSpecial();
            }
        }

        public override int GetNextChildID( int currentPageID )
        {
            int retVal = -1;
            if( currentPageID == (int)XVDestinationCmc.PGID_CMC_PROPERTY )
            {
                retVal = (int)XVDestinationCmc.PGID_CMC_USE;
            }
            else if( currentPageID == (int)XVDestinationCmc.PGID_CMC_USE )
            {
                retVal = (int)XVDestinationCmc.PGID_CMC_STRUCTURE;
            }
            else if( currentPageID == (int)XVDestinationCmc.PGID_CMC_STRUCTURE )
            {
                retVal = (int)XVDestinationCmc.PGID_CMC_STRUCTURAL_OPTIONS;
            }
            else if( currentPageID == ( int )XVDestinationCmc.PGID_CMC_STRUCTURAL_OPTIONS )
            {
                retVal = ( int )XVDestinationCmc.PGID_CMC_COMMON_FIXTURES;
            }
            else if( currentPageID == (int)XVDestinationCmc.PGID_CMC_COMMON_FIXTURES )
            {
                retVal = (int)XVDestinationCmc.PGID_CMC_RESULTS;
            }
            else if( currentPageID == (int)XVDestinationCmc.PGID_CMC_PARAMS )
            {
                retVal = _prevNormalNavigationPageID;
            }
			
            return retVal;
        }

        public override int GetPrevChildID( int currentPageID )
        {
            int retVal = -1;
            if( currentPageID == (int)XVDestinationCmc.PGID_CMC_USE )
            {
                retVal = (int)XVDestinationCmc.PGID_CMC_PROPERTY;
            }
            if( currentPageID == (int)XVDestinationCmc.PGID_CMC_STRUCTURE )
            {
                retVal = (int)XVDestinationCmc.PGID_CMC_USE;
            }
            else if( currentPageID == (int)XVDestinationCmc.PGID_CMC_STRUCTURAL_OPTIONS )
            {
                retVal = (int)XVDestinationCmc.PGID_CMC_STRUCTURE;
            }
            else if( currentPageID == (int)XVDestinationCmc.PGID_CMC_COMMON_FIXTURES )
            {
                retVal = (int)XVDestinationCmc.PGID_CMC_STRUCTURAL_OPTIONS;
            }
            else if( ( currentPageID == (int)XVDestinationCmc.PGID_CMC_RESULTS )
                     || ( currentPageID == (int)XVDestinationCmc.PGID_CMC_ERRORS ) )
            {
                retVal = (int)XVDestinationCmc.PGID_CMC_COMMON_FIXTURES;
            }
            else if( currentPageID == (int)XVDestinationCmc.PGID_CMC_PARAMS )
            {
                retVal = _prevNormalNavigationPageID;
            }
			
            return retVal;
        }
        #endregion // Implementation

        #region Child Window Utilities

        protected override XVWriterChild GetChildWindowCreateIfNecessary( int pageID )
        {
            XVWriterChild child = GetPageFromPageArray( pageID );
            if( child == null )
            {
                switch( pageID )
                {
                    case (int)XVDestinationCmc.PGID_CMC_PROPERTY:
                        child = new PropertyOverview( Data, ( XVWriter )this, (int)XVDestinationCmc.PGID_CMC_PROPERTY, 1 );
                        break;
                    case (int)XVDestinationCmc.PGID_CMC_USE:
                        child = new UseCmc( Data, this, (int)XVDestinationCmc.PGID_CMC_USE, 8 );
                        break;
                    case (int)XVDestinationCmc.PGID_CMC_STRUCTURE:
                        child = new StructureCmc( Data, this, (int)XVDestinationCmc.PGID_CMC_STRUCTURE, (int)XVDestinationCmc.PGID_CMC_STRUCTURAL_OPTIONS );
                        break;
                    case ( int )XVDestinationCmc.PGID_CMC_STRUCTURAL_OPTIONS:
                        child = new StructuralOptions( Data, ( XVWriter )this, (int)XVDestinationCmc.PGID_CMC_STRUCTURAL_OPTIONS, (int)XVDestinationCmc.PGID_CMC_COMMON_FIXTURES, true );
                        break;
                    case (int)XVDestinationCmc.PGID_CMC_COMMON_FIXTURES:
                        child = new CommonFixtures( Data, ( XVWriter )this, true, (int)XVDestinationCmc.PGID_CMC_COMMON_FIXTURES, (int)XVDestinationCmc.PGID_CMC_ERRORS, Data.Settings.CmcAllowNegativeUserDefinedFeatures );
                        break;
                    case (int)XVDestinationCmc.PGID_CMC_ERRORS:
                        ErrorsPage errorsPage = new ErrorsPage();
                        errorsPage.Initialize( Data, this, (int)XVDestinationCmc.PGID_CMC_ERRORS, false );
                        child = errorsPage;
                        break;
                    case (int)XVDestinationCmc.PGID_CMC_RESULTS:
                        ResultsCmc resultsCmc = new ResultsCmc();
                        resultsCmc.Initialize( Data, this, (int)XVDestinationCmc.PGID_CMC_RESULTS );
                        child = resultsCmc;
                        break;
                    case (int)XVDestinationCmc.PGID_CMC_PARAMS:
                        XVParamInfo paramForm = new XVParamInfo();
                        paramForm.Initialize( this, this.IsReadOnly, (int)XVDestinationCmc.PGID_CMC_PARAMS, (XVWriterDelegates)this.WDelegates );
                        child = paramForm;
                        this.ParamForm = paramForm;
                        break;
                    default:
                        return null;
                }
            }
            
            if( !_xwPageArray.Contains( child ) ) 
            {
                _xwPageArray.Add( child );
            }

            child.SizeChanged += new System.EventHandler( this.child_SizeChanged );

            return child;
        }

        protected void child_SizeChanged( object sender, System.EventArgs e )
        {
            if( sender != null )
            {
                CenterChildPage( (XVWriterChild)sender );
            }
        }
        #endregion // Child Window Utilities

        #region Custom Menu Handlers
        protected override void _miPrint_Click( object sender, EventArgs e )
        {
            if( GetAccess() == AccessType.READ_WRITE
                && Data.FinalNeedsRefresh )
            {
                this.SavePageData( false );

                string s = string.Empty;
                if( Data.FinalValuationIsLegal( GetEDPL().PL, ref s ) )
                {
                    if( !Data.FinalValuationSectionsCompleted()
                        && Data.FinalValuation == 0 )
                    {
                        string msg = XVRS.FINAL_VALUATION_NOT_YET_CALCULATED_AND_SECTIONS_NOT_COMPLETEDDOT_CALCULATE_AND_PRINT;
                        if( MessageBoxOld.YesNoQuestion( this, msg ) != DialogResult.Yes )
                        {
                            return;
                        }
                    }

                    this.CalculateFinalValuation();
                }
                else
                {
                    string msg = XVRS.VALUATION_CANNOT_BE_PRINTEDDOT_FOLLOWING_INFORMATION_MISSINGCOLONNEWLINE_NEWLINE;
                    msg += s;
                    MessageBoxOld.Warning( this, msg );
                    return;
                }
            }

            Data.WriteToEstData();
            if( this.PrintValidation() )
            {
                Data.WriteSubTotalDescriptions();
                IReportTemplate template = Data.Xm8Tables.Core.ReportTemplate;
                template.Profile = Data.ProfileCode;

#if false // PrintForm (the report print dialog) is out in 093 (Compile Remove there); 093's WPF PrintFormView prints instead (074's XVWriter.ShowPrintForm).
                using( Ixrerio.UI.Print.PrintForm dl = new Ixrerio.UI.Print.PrintForm() )
                {
                    dl.Initialize( Data.EstData, template );
                    dl.ShowDialog( this );
                }
#else
                ShowPrintForm( Data.EstData );
#endif
            }
        }
        #endregion

        #region - IXVWriter Members -

        public override XVData CreateXVData()
        {
            return ( XVData )new XVDataCmc( GetEDPL().ED );
        }

        public override void ValidatePage( int id )
        {
            switch( id )
            {
                case (int)XVDestinationCmc.PGID_CMC_ERRORS:
                case (int)XVDestinationCmc.PGID_CMC_RESULTS:
                    ErrorInfoPage = null;
                    break;
                case (int)XVDestinationCmc.PGID_CMC_PARAMS:
                    ErrorInfoPage = ValidatePLAndJurisdiction( id );
                    break;
                default:
                    XVWriterChild child = GetChildWindowCreateIfNecessary( id );
                    IPage page = null;
                    if( child != null ) page = child;
                    if( page != null ) ErrorInfoPage = page.ValidatePage();
                    else ErrorInfoPage = null;
                    break;
            }
        }

        public override void SaveAndClose()
        {
            SavePageData( false );
            base.SaveAndClose();
        }

        protected override void SetEstimateNotCompleted()
        {
            EDPL edpl = GetEDPL();
            EstData estData = edpl.ED;

            // Put all data back into the estimate document
            XVDataCmc xvDataCmc = new XVDataCmc( estData, true );

            if( !xvDataCmc.FillQuestionsFromItemHierarchy( edpl.PL, false, true ) )
            {
                MessageBoxOld.WarningNoParent( XVRS.UNABLE_TO_OBTAIN_QUESTIONS_FROM_IH_NO_STATUS_CHANGE_NOTICE );
                return;
            }

            estData.Adm.DateProjectCompleted = new XWDateTime();
            RemoveArchivedEstimate( estData.Info.Status == ProjectStatus.Archived );
            estData.Info.Status = ProjectStatus.InProgress;

            if( estData.Info.IsFieldAsgn )
            {
                estData.Info.AsgnCode = "";
            }

            SetEstimateCompletedStatus( false );
            SetChanged();
            Data.PutFinalDoesNotNeedRefresh();

            PutOkayToNavigateToSamePage( true );
            Navigate( NavigateCommand.NAVIGATE_TO, GetActiveWindowID() );

            if( GetActiveWindowID() == (int)XVDestinationCmc.PGID_CMC_PARAMS )
            {
                XVParamInfo winXVParamInfo = ParamForm;
                winXVParamInfo.SetAccessLevel( GetAccess() );
            }
            PutOkayToNavigateToSamePage( false );
        }

        protected override void NavigateToCurrentPage()
        {
            int currentPage = Data.CurrentPage;
            // There is no page (need a none) to navigate to,
            // PLUS if in parameter mode, navigate to Use
            if( ( int )XVDestinationCmc.PGID_CMC_PARAMS == currentPage )
            {
                currentPage = ( int )XVDestinationCmc.PGID_CMC_USE;
            }
            
            if( currentPage == -1 )
            {
                Navigate( NavigateCommand.NAVIGATE_TO, ( int )XVDestinationCmc.PGID_CMC_PROPERTY );
            }
            else
            {
                Navigate( NavigateCommand.NAVIGATE_TO, currentPage );
            }
        }

        public override bool GetUseDefaults()
        {
            bool temp = GetEDPL().ED.Xm8State.XTSettings.CmcUseDefaults;
            return temp;
        }

        public override bool GenerateAndFillTempXVData( bool firstTime )
        {
            XVDataCmc xvDataCmc = new XVDataCmc( GetEDPL().ED, true );

            if( !xvDataCmc.FillQuestionsFromItemHierarchy( GetEDPL().PL, false, true ) )
            {
                MessageBoxOld.WarningNoParent( XVRS.UNABLE_TO_OBTAIN_QUESTIONS_FROM_IH_NOTICE );
                SetAccess( AccessType.READ_ONLY );
            }
            return true;
        }

        public override void SetChanged()
        {
            this.ResetShowNumberOfUnitsError();
            base.SetChanged();
        }

        public override void SetChanged( bool value )
        {
            this.ResetShowNumberOfUnitsError();
            base.SetChanged( value );
        }

        private void ResetShowNumberOfUnitsError()
        {
            XVDataCmc xvData = GetXVData() as XVDataCmc;
            if( xvData != null )
            {
                xvData.HideNumberOfUnitsError = false;
            }
        }

        protected override ValuationType GetDataType()
        {
            return ValuationType.Commercial;
        }

        #endregion // - IXVWriter Members -

        #region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
                if( _toolBarTab != null )
                {
                    _toolBarTab.Dispose();
                    _toolBarTab = null;
                }
                if( _toolBarControl != null )
                {
                    _toolBarControl.Print_Click -= new System.EventHandler( _toolBarControl_Print_Click );
                    _toolBarControl.Modify_ACV_Click -= new System.EventHandler( _toolBarControl_ModifyACV_Click );
                    _toolBarControl.Parameters_Click -= new System.EventHandler( _toolBarControl_Parameters_Click );
                    _toolBarControl.Change_Status_Click -= new System.EventHandler( _toolBarControl_ChangeStatus_Click );
                }
			}
			base.Dispose( disposing );
		}

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

        #region Enums

        private enum ToolBarIDCmc
		{
            Overview = 0
		  , Use = 1
		  , Structure = 2
          , StructuralOptions = 3
		  , CommonFixtures = 4 
		  , Results = 5
		}

        #endregion Enums
    }
}
