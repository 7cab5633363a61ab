using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Core.Busi;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.MP.EW.Model;
using Ixrerio.MP.EW.ViewModel;
using Ixrerio.MP.EWD;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Global.Model.Low;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.MP.Proj;
using Ixrerio.MP.Proj.Model.VendorInvoice;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;
using Ixrerio.MP.WorkOrder.Model;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Rpt.DataReports;

namespace Ixrerio.MP.EW.Presenter
{
	public partial class EstimateWriterPresenter : Presenter<EstimateWriterModel>, IDisposable
	{
        private void SetupBackStageView( ObservableCollection<TabStripBackstageItem> items )
        {
            TabStripBackstageItem viewParent = TabStripBackstageItem.NewGroup( RS.VIEW_MENU, null );
            items.Add( viewParent );

            RelayCommand<EWDestination> navDelegate = new RelayCommand<EWDestination>( OnNavigateToViewCommand );

            TabStripBackstageItem claimInfoParent = TabStripBackstageItem.NewGroup( RS.CLAIM_INFO, null );
            viewParent.Children.Add( claimInfoParent );

            claimInfoParent.Children.Add( GetBackStageItem( RS.INSURED_INFO, navDelegate, EWDestination.InsuredInformation ) );
            if( _model.State.IsAvailable( AvailableEnum.UPDATE126550_InsuredInformationSenttoNgage ) )
                claimInfoParent.Children.Add( GetBackStageItem( RS.ASSIGNMENT_REFERRAL, navDelegate, EWDestination.NgageSchedule ) );
            claimInfoParent.Children.Add( GetBackStageItem( Shared.Res.RS.COVERAGE_LOSS, navDelegate, EWDestination.CoverageLoss ) );
            claimInfoParent.Children.Add( GetBackStageItem( RS.PROJ_UI_NAVIGATOR_PARAM, navDelegate, EWDestination.ProjectParameterInformation ) );
            // The loss recap and the standard activity report are offered only offline; online
            // builds get the contents activity report instead, so at most one activity report
            // entry appears.
            if( !this.IsXactContentsOnline )
            {
                if( _model.State.IsAvailable( AvailableEnum.CR154_LossRecap ) )
                    claimInfoParent.Children.Add( GetBackStageItem( RS.LOSS_RECAP, navDelegate, EWDestination.LossRecap ) );

                if( _model.State.IsAvailable( AvailableEnum.CR11_ActivityReport ) )
                    claimInfoParent.Children.Add( GetBackStageItem( RS.ACTIVITY_REPORT, navDelegate, EWDestination.Activity ) );
            }

            if( this.IsXactContentsOnline )
            {
                claimInfoParent.Children.Add( GetBackStageItem( RS.ACTIVITY_REPORT, navDelegate, EWDestination.XactContentsActivityReport ) );
            }

            if( !this.IsXactContentsOnline )
            {
                TabStripBackstageItem sketchParent = TabStripBackstageItem.NewGroup( RS.SKETCH, null );
                viewParent.Children.Add( sketchParent );

                sketchParent.Children.Add( GetBackStageItem( RS.SKETCH, navDelegate, EWDestination.SketchGrid ) );

                TabStripBackstageItem estimateItemsParent = TabStripBackstageItem.NewGroup( RS.PROJ_UI_NAVIGATOR_EST_ITEMS, null );
                viewParent.Children.Add( estimateItemsParent );

                estimateItemsParent.Children.Add( GetBackStageItem( RS.PROJ_UI_NAVIGATOR_EST_ITEMS, navDelegate, EWDestination.EstItems ) );
                estimateItemsParent.Children.Add( GetBackStageItem( RS.PROJ_UI_NAVIGATOR_SUM, navDelegate, EWDestination.Summary ) );
                estimateItemsParent.Children.Add( GetBackStageItem( RS.PL_COMP_MERGE_COMPONENTS, navDelegate, EWDestination.MergeComponents ) );

                // Only two labor cost models get an extra worksheet: BSC (materials plus labor) adds the
                // labor cost list and LaborMinimums adds the minimums worksheet;
                // None (LCM = 2, materials plus factors) and unknown values add nothing.
                switch( _model.EstData.Prm.LaborCostModel )
                {
                    case LCMChoice.BSC: // LCM = 1
                        estimateItemsParent.Children.Add( GetBackStageItem( RS.EWD2_GRID_LIST_BSC, navDelegate, EWDestination.LaborCostsMaterials ) );
                        break;
                    case LCMChoice.LaborMinimums: // LCM = 0
                        estimateItemsParent.Children.Add( GetBackStageItem( RS.EWD2_GRID_LABOR_MINIMUMS, navDelegate, EWDestination.LaborMinimums ) );
                        break;
                    case LCMChoice.None: // LCM = 2 (materials plus factors)
                        break;
                    default:
                        break;
                }
                estimateItemsParent.Children.Add( GetBackStageItem( RS.EWD2_GRID_LIST_SUPP_EVENTS, navDelegate, EWDestination.SupportingEvents ) );

                if( _model.State.IsAvailable( AvailableEnum.UPDATE117419_LaborSummaryTapTextUpdate ) )
                    estimateItemsParent.Children.Add( GetBackStageItem( RS.EWD2_GRID_LIST_LAB_SUM, navDelegate, EWDestination.LaborSummary ) );

                if( _model.State.IsAvailable( AvailableEnum.CR130_MarkupWorksheet ) )
                    estimateItemsParent.Children.Add( GetBackStageItem( RS.EWD2_GRID_LIST_MARKUP, navDelegate, EWDestination.MarginAndMarkup ) );
            }

            if( this.PurchasedXactContents )
            {
                TabStripBackstageItem xactcontentsParent = TabStripBackstageItem.NewGroup( RS.XACTCONTENTS, null );
                viewParent.Children.Add( xactcontentsParent );

                xactcontentsParent.Children.Add( GetBackStageItem( RS.INVENTORY, navDelegate, EWDestination.Inventory ) );
                xactcontentsParent.Children.Add( GetBackStageItem( RS.PRICING, navDelegate, EWDestination.Pricing ) );
                xactcontentsParent.Children.Add( GetBackStageItem( RS.INTERVIEW, navDelegate, EWDestination.Interview ) );
                xactcontentsParent.Children.Add( GetBackStageItem( RS.CAT_SEL_REVIEW, navDelegate, EWDestination.CatSelReview ) );
            }
            //Close out group
            TabStripBackstageItem closeOutParent = TabStripBackstageItem.NewGroup( RS.COMPLETE_NO_ELIPSIS, null );
            viewParent.Children.Add( closeOutParent );
            closeOutParent.Children.Add( GetBackStageItem( RS.COMPLETE_NO_ELIPSIS, navDelegate, EWDestination.Complete ) );
            // The payment tracker link is kept in a field so its enabled state can be changed
            // after the menu is built; it starts enabled only when the change status presenter
            // reports it visible.
            _pmntTrackerLink = GetBackStageItem( RS.EWD2_STATWIN_PMT_TRKR, navDelegate, EWDestination.PaymentTracker );
            _pmntTrackerLink.IsEnabled = ChangeStatusPresenter.PaymentTrackerIsVisible;
            closeOutParent.Children.Add( _pmntTrackerLink );
            if( _isAvailable( AvailableEnum.BR121274_UnderwritingChecklist ) )
            {
                closeOutParent.Children.Add( GetBackStageItem( RS.EWD2_STATWIN_UND_CHK, navDelegate, EWDestination.UWChecklist ) );
            }
            if( !this.IsXactContentsOnline )
            {
                closeOutParent.Children.Add( GetBackStageItem( RS.EWD2_STATWIN_WORK_ORDER, navDelegate, EWDestination.WorkOrder ) );
            }
        }

        [NotNull]
        private Action GetHelpPathCommand()
        {
            return () =>
            {
                Action openHelp = () =>
                {
                    string helpPath = Path.Combine( _helpPath, "webhelp_allsf/english/help/cultureeng/html/mod/mod_SolveLio_Helps.htm" );

                    // The combined file path is converted to URL form before it is handed to the
                    // help viewer.
                    helpPath = RealTTrainBusi.MakeURLCompatible( helpPath );
                    OnCustomHelpMenuClicked( helpPath);
                };

                // The help path is resolved once and cached; the first click loads it
                // asynchronously and opens help afterwards, later clicks open it directly.
                if( _helpPath == null )
                {
                    // Once the help path has been gotten from the registry
                    // there is no need to ever look it up again.
                    SetHelpPathAsync( openHelp );
                }
                else
                {
                    openHelp();
                }
            };
        }

        /// <summary>
        /// For requesting required data to setup back stage view.
        /// </summary>
        /// <param name="items">items to populate.</param>
        private void AfterRequestData( ObservableCollection<TabStripBackstageItem> items, EventHandler onComplete )
        {
            // With no collection to fill nothing is requested, and the completion handler is never
            // raised.
            if (items == null) return;

            //Request roof providers
            _model.EstData.Xm8State.GetRoofProviderCodesAsync(false, ( roofCodes, defaultProvider ) =>
            {
                _roofProviders = roofCodes;
                _selectedRoofProvider = defaultProvider;

                //Set backstage
                SetupBackStageTools( items );
                items.Add( new TabStripBackstageItem(null)
                {
                    Text = String.Format( RC.GetStr( "APPLICATION_HELP", ApplicationData.GetProductBuildName( this._model.EstData.Xm8State.InstanceProduct, this._model.EstData.Xm8State.InstanceType ) )),
					Command = new RelayCommand(OnApplicationHelp)
                } );

                if( _isAvailable( AvailableEnum.CR133_SolvelioHelpMenu ) )
                {
                    TabStripBackstageItem GotoSFHelpButton = new TabStripBackstageItem(null)
                    {
                        Text = RS.SOLVELIO_HELPS,
                        Command = new RelayCommand( GetHelpPathCommand() )
                    };
                    items.Add( GotoSFHelpButton );
                }
                items.Add( new TabStripBackstageItem(null)
                {
                    Text = RS.EXIT,
                    Command = new RelayCommand( OnExit )
                } );
                // The init flag is raised and the completion handler run last, after every item
                // has been added, so listeners see a complete menu.
                _backstageInit = true;
                SysEventHandler.RunEvent<EventArgs>( onComplete, this, EventArgs.Empty );
            } );
        }

        #region Third Party Integration

        private void SetupThirdPartyBackstage( [NotNull] TabStripBackstageItem parent )
        {
            _thirdPartyIntegrationBackstageItem = TabStripBackstageItem.NewGroup( RS.THIRD_PARTY_INTEGRATION, null );

            // One availability flag gates both the QuickBooks and Microsoft Project entries, and
            // each also requires the application to be detected locally.
            bool includeXmlAndXactNet = _isAvailable( AvailableEnum.UPDATE128105_UnusedClean );

            if( _isAvailable( AvailableEnum.CR21_PSAExportMenu ) )
            {
                _thirdPartyIntegrationBackstageItem.Children.Add( new TabStripBackstageItem(null)
                {
                    Text = RS.THIRD_PARTY_SEND_TO_PSA,
                    Command = new RelayCommand( SendToPSA ),
                    Type = TabStripBackstageItemType.Link
                } );
            }
            if( _isAvailable( AvailableEnum.UPDATE_UWReferral_to_JobView ) )
            {
                _thirdPartyIntegrationBackstageItem.Children.Add( new TabStripBackstageItem(null)
                {
                    Text = RS.THIRD_PARTY_JOBVIEW_COMMUNICATE,
                    Command = new RelayCommand( JobViewCommunicate ),
                    Type = TabStripBackstageItemType.Link
                } );
            }

            if( includeXmlAndXactNet)
            {
                if( DoesAppExist.QuickBooks() )
                {
                    _thirdPartyIntegrationBackstageItem.Children.Add( new TabStripBackstageItem(null)
                    {
                        Text = RS.THIRD_PARTY_QUICKBOOKS_COMMUNICATE,
                        Command = new RelayCommand( QuickBooksCommunicate ),
                        Type = TabStripBackstageItemType.Link
                    } );
                }

                if( DoesAppExist.MSProject() )
                {
                    _thirdPartyIntegrationBackstageItem.Children.Add( new TabStripBackstageItem(null)
                    {
                        Text = RS.THIRD_PARTY_MS_PROJECT_COMMUNICATE,
                        Command = new RelayCommand( MicrosoftProjectCommunicate ),
                        Type = TabStripBackstageItemType.Link
                    } );
                }
            }

            // The group is attached only when at least one entry passed its checks, so an empty
            // third-party heading never appears.
            if( _thirdPartyIntegrationBackstageItem.Children.Count > 0 )
            {
                parent.Children.Add( _thirdPartyIntegrationBackstageItem );
            }
        }

        #endregion

        #region Set up threaded backstage items

        /// <summary>
        /// Creates TabStripBackstageItems for each of the available language options
        /// for the current EstData.
        /// </summary>
        private void SetupLanguageBackstageItems( [NotNull] TabStripBackstageItem parent )
        {
            Dictionary<String, CultureItem> allowedLanguages;

            bool isGlobalVersion = this._model.EstData.Xm8State.IsGlobalVersion;
            if( isGlobalVersion )
            {
                allowedLanguages = new Dictionary<String, CultureItem>()
                {
                    { "en-GB", SysLang.CULTURE_ITEM_ENGLISH_UK},
                };

                if( _model.EstData.Xm8State.IsAvailable( AvailableEnum.UPDATE163068_SupportForDutch ) )
                {
                    allowedLanguages.Add( "nl-NL", SysLang.CULTURE_ITEM_DUTCH_NL );
                }
            }
            else
            {
                allowedLanguages = Language.GetFilteredSpecificCulturesAllowedInProduct( false, GetAllowedCultureCodes() );
            }

            TabStripBackstageItem bsi = TabStripBackstageItem.NewGroup( RS.LANGUAGE_MENU, null );
            
            parent.Children.Add( bsi );

            List<String> displayNames = new List<String>( allowedLanguages.Count );
            Dictionary<String, CultureItem> displayToCultureMap = new Dictionary<string, CultureItem>( allowedLanguages.Count );
            foreach( KeyValuePair<String, CultureItem> pair in allowedLanguages )
            {
                System.Globalization.CultureInfo ci = pair.Value.CultureInfo;

                // Skip the culture that is already current.
                if( ci.Name.ToUpper() != Cultures.Current.ToUpper() )
                {
                    // Reduce the culture to its neutral culture. (i.e. en-US would become en)
                    if( !isGlobalVersion )
                    {
                        // Non-global builds collapse each specific culture to its neutral parent
                        // before naming it, so en-US and en-GB would both show as the neutral
                        // English native name; global builds keep the specific culture so the two
                        // entries stay distinct.
                        while( !ci.IsNeutralCulture )
                        {
                            ci = ci.Parent;
                        }
                    }

                    // Create the menu items.
                    String o = ci.NativeName;
                    // Display names are used as dictionary keys, so a culture whose neutral native
                    // name is already taken keeps its specific native name instead.
                    if( displayToCultureMap.ContainsKey( o ) ) o = pair.Value.CultureInfo.NativeName;
                    displayNames.Add( o );
                    displayToCultureMap.Add( o, pair.Value );
                }
            }
            // Sorting by the native display name orders the menu as users read it, not by culture
            // code; the map built above lets each sorted name find its CultureItem again.
            displayNames.Sort();

            List<TabStripBackstageItem> tsbiChildren = bsi.Children;
            tsbiChildren.AddRange( displayNames.Select( cultureDisplayName => new TabStripBackstageItem(null)
            {
                Text = cultureDisplayName,
                Command = new RelayCommand<CultureItem>( OnChangeLanguage ),
                CommandParameter = displayToCultureMap[cultureDisplayName]
            } ) );
        }

        private HashSet<String> GetAllowedCultureCodes()
        {
            // Exactly one English variant is always included, chosen by the GB flag; every other
            // culture is added only when its own availability flag is set.
            HashSet<String> loc = new HashSet<string> { _isGbEnglishAvail ? "en-GB" : "en-US" };
            if( _isNetherlandsAvail ) loc.Add( "nl-NL" );
            if( _isFrenchAvailable ) loc.Add( "fr-CA" );
            if( _isFrFRAvailable ) loc.Add( "fr-FR" );
            if( _isSpanishAvailable ) loc.Add( "es-MX" );
            if( _isGermanAvailable ) loc.Add( "de-DE" );
            return loc;
        }

        private void OnChangeLanguage( [NotNull]Object language )
        {
            OnChangeLanguage( language, false );
        }

        /// <summary>
        /// Change culture and event triggered by menu language selection.
        /// </summary>
        /// <param name="language">the CultureItem to switch to</param>
        private void OnChangeLanguage( [NotNull]Object language, Boolean forceChange )
        {
            CultureItem ci = language as CultureItem;
            // Anything that is not a CultureItem, including null, is ignored without switching.
            if( ci == null ) return;

            LanguageSwitcher.Instance.SwitchLanguage( ci, ( changed ) =>
            {
                // The follow-up action runs when the switcher reports an actual change, or when
                // the caller forces it, so a forced call still refreshes even if the culture was
                // already active.
                if( changed || forceChange ) SysAction.RunAction( ChangeLanguage, ci );
            } );
        }

        #endregion

        private void SetupBackStageOptions( [NotNull] TabStripBackstageItem parent )
        {
            TabStripBackstageItem _tsbiParent = TabStripBackstageItem.NewGroup( RS.EWD2_VIEW, null );
            parent.Children.Add( _tsbiParent );

            _statusBarBackstageItem = new TabStripBackstageItem(null)
                                  {
                                      Text = RS.MENU_ITEM_STATUS_BAR,
                                      IsChecked = IsStatusBarVisible,
                                      Command = new RelayCommand( OnViewStatusBar ),
                                      Type = TabStripBackstageItemType.CheckBox
                                  };
            _tsbiParent.Children.Add( _statusBarBackstageItem );

            if( !this.IsXactContentsOnline )
            {
                _tsbiParent.Children.Add( new TabStripBackstageItem(null)
                    {
                        Text = RS.EW2_SHOW_EXCLUDED_ITEMS,
                        IsChecked = ShowExcludedItems,
                        Command = new RelayCommand( OnShowExcludedItems ),
                        Type = TabStripBackstageItemType.CheckBox
                    } );
            }

            // This setting applies to both Online and Offline
            _tsbiParent.Children.Add( new TabStripBackstageItem(null)
            {
                Text = RS.EW2_SHOW_STATUS_INDICATOR,
                IsChecked = ShowStatusIndicator,
                Command = new RelayCommand( OnShowStatusIndicator ),
                Type = TabStripBackstageItemType.CheckBox
            } );

            // This setting applies to both Online and Offline
            _tsbiParent.Children.Add( new TabStripBackstageItem(null)
            {
                Text = RS.EW2_HIDE_PREDICTIVE_TEXT,
                IsChecked = IsPredictiveSuggestTextDisabled,
                Command = new RelayCommand( OnHidePredictive ),
                Type = TabStripBackstageItemType.CheckBox
            } );

            _tsbiParent.Children.Add(
                new TabStripBackstageItem(null)
                {
                    Text = RS.RESET_VIEW_TO_DEFAULTS,
                    Command = new RelayCommand( OnResetView ),
                    Type = TabStripBackstageItemType.Link
                }
            );

            if( !this.IsXactContentsOnline )
            {
                _tsbiParent.Children.Add(
                new TabStripBackstageItem(null)
                {
                    Text = RS.RESET_SUMMARY_VIEW_STANDARD,
                    Command = new RelayCommand( OnResetEstItemsLayout ),
                    Type = TabStripBackstageItemType.Link
                }
                );

                _tsbiParent.Children.Add(
                new TabStripBackstageItem(null)
                {
                    Text = RS.RESET_SUMMARY_VIEW_LOW_RES,
                    Command = new RelayCommand( OnSetEstItemsLowResLayout ),
                    Type = TabStripBackstageItemType.Link
                }
                );
            }
        }

        #region Scenarios

        private void OnMakeScenarioPermanent()
        {
            ScenarioSLModel scenarioSLModel = new ScenarioSLModel( this._model.EstData );
            ScenarioSLPresenter scenarioSLPresenter = new ScenarioSLPresenter( scenarioSLModel );

            scenarioSLPresenter.WindowClosedEvent += ( ScenarioSLModel returnedModel ) =>
                {
                    if( returnedModel.DialogResult == Result.OK )
                    {
                        //Check the selected rows
                        List<SmartListRow> selectedRows = returnedModel.GetSelectedRows();
                        // A scenario is made permanent only when the dialog closed with OK and
                        // exactly one row is selected; zero or several selections change nothing.
                        if( selectedRows.Count == 1 )
                        {
                            String scenarioCode = (selectedRows[0] as ScenarioSLRow).Code;
                            _model.EstData.MakeScenarioPermanent( scenarioCode );
                            // The estimate is marked changed so the promoted scenario is treated
                            // as unsaved work.
                            _model.EstData.Changed = true;
                        }
                    }
                };

            ShowScenarioSL( scenarioSLPresenter );
        }
        #endregion


        /// <summary>
        /// Event triggered by menu selection to send a snap shot of current estimate
        /// to the excel template.
        /// </summary>
        private void OnExcelItemExport()
        {
            EstimateViewPresenter.SendToExcel();
        }

        /// <summary>
        /// Event triggered by menu selection to open roof evaluation and match.
        /// </summary>
        private void OnRoofEvaluation()
        {
            DamageEvalAndDeprModel damageEvalAndDeprModel =
                  new DamageEvalAndDeprModel( _model.EstData.RoofsDoc, _model.EstData.Adm.CoverageLossInfo.Claim );

            DamageEvalAndDeprPresenter damageEvalAndDeprPresenter = new DamageEvalAndDeprPresenter( damageEvalAndDeprModel );
            SysAction.RunAction( ShowDamageEvalAndDepr, damageEvalAndDeprPresenter );
        }

        /// <summary>
        /// Event triggered by menu selection to open vendor invoice.
        /// </summary>
        private void OnVendorInvoice()
        {
            // An empty tax jurisdiction blocks the vendor invoice dialog and shows a warning
            // instead.
            if( _model.EstData.Prm.Jurisdiction.Length > 0 )
            {
                VendorInvoiceSLDialogModel vendorInvoiceSLDialogModel = new VendorInvoiceSLDialogModel( _model.EstData, _model.EstData.IsReadOnly() );
                VendorInvoiceSLDialogPresenter vendorInvoiceSLDialogPresenter = new VendorInvoiceSLDialogPresenter( vendorInvoiceSLDialogModel );
                SysAction.RunAction( ShowVendorInvoice, vendorInvoiceSLDialogPresenter );
            }
            else
            {
                this.SendWarning( RS.EW2_TAX_JURISDICTION_EMPTY );
            }
        }

        /// <summary>
        /// Creates the Xactcontents excel tempate and copies it to the users
        /// user selected folder.
        /// </summary>
        private void OnXactContentsTemplate()
        {
            SaveAsArgs args = new SaveAsArgs()
            {
                FileName = "XactContents Import Template.xls",
                DefaultExt = ".xls",
                Filter = "Excel Worksheets|*.xls;*.xlsx",
            };

            this.ShowSaveAsDialog( args, ( SaveAsArgs returnArgs ) =>
            {
                FileInfo templateFile = new FileInfo(Path.Combine(Paths.SoftwareXm8Path, "XactContents Import Template.xls"));
                // The copy happens only when the bundled template exists and the dialog returned
                // arguments; an existing file at the chosen path is overwritten.
                if( templateFile.Exists && returnArgs != null )
                {
                    // Copy the tempate into the proper place as specified in the dialog
                    templateFile.CopyTo( returnArgs.FileName, true );
                }
            } );
        }

        /// <summary>
        /// Creates a cost comparison excel sheet and copies it to a user selected folder.
        /// </summary>
        private void OnTotalCostComparisonExport()
        {
            CostComparisonToExcel comparisonToExcel = new CostComparisonToExcel(this._model.EstData);

            // When there is no data to compare, a no-data message is shown instead of running the
            // export.
            if( comparisonToExcel.CanRun)
            {
                comparisonToExcel.Run( this._model.EstData.Info.ProjCode);
            }
            else
            {
                SysAction.RunAction<String, String>( _showTextWithCaption, RS.EXCEL_EXPORT_NO_DATA, "" );
            }
        }

        private void OnXactContentsOnlineLaborMinimums()
        {
            SysAction.RunAction( ShowXactContentsOnlineLaborMinimums );
        }

        protected void ShowOpenFileDialog( [NotNull]FileDialogArgs args, [NotNull]Action<FileDialogArgs> onComplete )
        {
            SysAction.RunAction( _openFileDialog, args, onComplete );
        }

        public void SendToPSA()
        {
            // The export runs only when the PSA menu is available; the result is shown through the
            // dispatcher because the export completes asynchronously.
            if( _isAvailable( AvailableEnum.CR21_PSAExportMenu ) )
            {
                EstData estData = this._model.EstData;
                PSAExport.DoPSAExportAsync( estData, resultContainer => this.RunOnDispatcher( () =>
                {
                    if( resultContainer.Result == PSAExportResult.Success )
                    {
                        ShowInfoWithNoParent( RS.PSA_EXPORT_SUCCESS );
                    }
                    else
                    {
                        this.SendWarning( resultContainer.ErrorMessage );
                    }
                } ) );
            }
        }

        public void JobViewCommunicate()
        {
            if( _isAvailable( AvailableEnum.UPDATE_UWReferral_to_JobView ) )
            {
                SysAction.RunAction( DoJobViewCommunicate, _model.EstData );
            }
        }

        public void QuickBooksCommunicate()
        {
            // The same availability and installation checks as the menu are repeated here, so
            // calling this method directly does nothing when the entry would not have been shown.
            if( _isAvailable( AvailableEnum.UPDATE128105_UnusedClean ) && DoesAppExist.QuickBooks() )
            {
                SysAction.RunAction( DoQuickBooksCommunicate, _model.EstData, _model.EstData.Xm8State.ThirdParty.QBDontShowMappingWarning );
            }
        }

        public void MicrosoftProjectCommunicate()
        {
            if( _isAvailable( AvailableEnum.UPDATE128105_UnusedClean ) && DoesAppExist.MSProject() )
            {
                SysAction.RunAction( DoMicrosoftProjectCommunicate, _model.EstData );
            }
        }

        private void OnExportPackOut()
        {
            InventoryExportViewModel vm = new InventoryExportViewModel(EDPL);
            SysAction.RunAction( OpenInventoryExportView, vm );
        }

        /// <summary>
        /// Sets all Payment Tracker payment data to null.
        /// </summary>
        private void OnResetPayments()
        {
            String dialogText = RS.PT_WIPE_PAY_WARN;

            this.AskYesNoQuestion( dialogText, result =>
            {
                // Nothing is reset unless the user answered yes and the model and estimate are
                // still present.
                if( result && _model != null && _model.EstData != null )
                {
                    // Remove all payments.
                    var ptInfo = new PTInfo( _model.EstData );
                    ptInfo.ResetPayments();
                    // Remove all the benefits within coverage
                    ptInfo.ResetPTBenefitsWithinCoverage();
                    // Make the totals update themselfs
                    ptInfo.Amounts.AccumulateAll( true );

                    // The save happens before the menu item is disabled, so the reset entry is
                    // turned off only after the cleared data has been saved.
                    DoSave(false, false, true);

                    // Disable the reset comand.
                    Boolean menuItemEnabled = false;
                    this._resetPaymentsBackstageItem.IsEnabled = menuItemEnabled;
                    var newMenuItemText = RS.PT_MENU_RESET_PAYMENTS;
                    this._resetPaymentsBackstageItem.UpdateUI(newMenuItemText, menuItemEnabled);
                }
            } );
        }

#if false // OnImportXML has no caller (no menu item runs it); its dialog's completion validates through EDPL.ValidateMappingXmlAsync, which no version of EDPL holds.
        private void OnImportXML()
        {
            // XML import needs the price list; without it the user is warned and no file dialog
            // opens.
            if( !EDPL.PLExists() )
            {
                this.SendWarning( RS.EWD2_PL_NOT_FOUND );
                return;
            }

            FileDialogArgs args = new FileDialogArgs()
            {
                DialogTitle = RS.EWD2_XML_NAME_OF_FILE,
                Filter = RS.EWD2_XML_FILTER,
                CheckPathExists = true

            };

            ShowOpenFileDialog( args, OnImportXMLFileOpenDialogComplete );
        }
#endif
    }
}
