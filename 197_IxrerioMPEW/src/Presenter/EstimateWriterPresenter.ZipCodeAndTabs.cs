using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Sketch.Interface;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.EWD.Presenter.ParameterInfo;
using Ixrerio.MP.Low;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.MP.WorkOrder.Presenter;

namespace Ixrerio.MP.EW.Presenter
{
    /// <summary>
    /// The Presenter for the EstimateWriterView.
    /// </summary>
    public partial class EstimateWriterPresenter : Presenter<MP.EW.Model.EstimateWriterModel>, IDisposable
    {
        #region Methods

        #region ZipCodeMatching

        private void RegionSettingsZipCodeMatchingAsync([NotNull] Action onComplete)
        {
            var estData = _model.EstData;
            var xm8State = estData.Xm8State;

            var regionSettings = estData.RegionSettingsDoc;

            var addresses = _model.EstData.Client.Addresses;
            AddressDoc address;
            // The property address is preferred, and the home address is used when no property
            // address exists.
            if (!addresses.Get("Property", out address))
                addresses.Get("Home", out address);
            // Without a postal code there is nothing to match, so completion is signalled at once.
            if (address == null || address.PostalUnformatted.Length <= 0)
            {
                SysAction.RunAction(onComplete);
                return;
            }

            // The lookup result is used only when the call succeeded and returned a document. Any
            // failure leaves the current region untouched.
            // This tree's lookup by country and postal code answers at once; it reads the same
            // IsProfileDefinedConstructionDefaults flag to choose the profile or user regions.
            RegionSettingsDoc foundRegion;
            bool found = RegionProperties.GetRegionSettingsDoc(xm8State, address.Country, address.PostalUnformatted, out foundRegion);
            new Action<bool, RegionSettingsDoc>((success, doc) =>
            {
                RegionSettingsDoc regionSettingsDoc = null;
                if (success)
                {
                    regionSettingsDoc = doc;
                }

                if (regionSettingsDoc == null)
                {
                    SysAction.RunAction(onComplete);
                    return;
                }

                // The built-in default region is replaced silently. Any other region is replaced
                // only after the user confirms, and only when the found region's name differs.
                if (regionSettings.IsDefaultRegion) // The only default, thats part of the application is US/English in the estimate data that is loaded -- which means it is not in the database
                {
                    estData.RegionSettingsDoc = regionSettingsDoc;
                }
                else if (regionSettingsDoc.Name != estData.RegionSettingsDoc.Name) // Only prompt if found region is different than current region
                {
                    base.AskYesNoQuestion(RS.ZIP_REGION_SETTINGS, result =>
                    {
                        if (result)
                            estData.RegionSettingsDoc = regionSettingsDoc;

                        SysAction.RunAction(onComplete);
                    });
                    // Returning here leaves onComplete to the answer callback, so it runs exactly
                    // once on this path.
                    return;
                }

                SysAction.RunAction(onComplete);
            })(found, foundRegion);
        }

        private void ZipCodeMatchingAsync([CanBeNull]Action onComplete)
        {
            var estData = _model.EstData;
            var xm8State = estData.Xm8State;

            // Read-only estimates and profiles with zip matching turned off skip the price list
            // prompt entirely.
            if (estData.IsReadOnlyStatus() || !xm8State.ProjDefaults.ZipCodeMatching)
            {
                SysAction.RunAction(onComplete);
                return;
            }

            var addresses = estData.Client.Addresses;
            AddressDoc address;
            if (!addresses.Get("Property", out address))
                addresses.Get("Home", out address);
            if (address == null || string.IsNullOrWhiteSpace(address.PostalUnformatted))
            {
                SysAction.RunAction(onComplete);
                return;
            }

            // The user is asked before the price list is replaced. A "no" finishes with no change.
            SysAction.RunAction(YesNoWithDefaultResult, RS.IDS_MSG_PROMPT_UPDATE_PL, Result.Yes, (Action<bool>)(result =>
            {
                if(result)
                    SetPriceListFromZipCodeAsync(address.Country, address.PostalUnformatted, onComplete);
                else 
                    SysAction.RunAction(onComplete);
            }));
        }

        private void SetPriceListFromZipCodeAsync(CountryType country, [NotNull]string zip, [CanBeNull]Action onComplete)
        {
            var estData = _model.EstData;
            var xm8State = _model.State;
            var edPriceList = _model.EstDataPriceList;

            var isAsgn = estData.Info.ProjType == ProjectType.Assignment;

            // Assignment projects take part in zip matching even when the profile setting is off.
            if (!isAsgn && !xm8State.ProjDefaults.ZipCodeMatching)
            {
                SysAction.RunAction(onComplete);
                return;
            }

            // Postal codes shorter than five characters are not matched, except for UK codes. For
            // example, "1234" in the US finishes with no lookup.
            if (zip.Length < 5 && country != CountryType.UK)
            {
                SysAction.RunAction(onComplete);
                return;
            }

            // The lookup uses the shortened code, while the full code is still passed on for
            // messages.
            var findZip = edPriceList.ShortenZipCode(country, zip);
            edPriceList.ZIPCodeMatchAsync(country, findZip, (match, plCodeStr, jurisdictions) => SetPriceListFromZipCodeZipMatchFinished(match, plCodeStr, jurisdictions, country, zip, findZip, onComplete));
        }

        private void SetPriceListFromZipCodeZipMatchFinished(bool match, [NotNull]string plCodeStr, [NotNull]JurisdictionList jurisdictions, CountryType country, [NotNull]string zip, [NotNull]string findZip, [CanBeNull]Action onComplete)
        {
            var estData = _model.EstData;
            var xm8State = _model.State;

            var isAsgn = estData.Info.ProjType == ProjectType.Assignment;

            if (match)
            {
                SetPriceListFromZipCodeAsyncContinued(country, zip, findZip, jurisdictions, plCodeStr, onComplete);
                return;
            }

            // With no matching price list, the user is told and then offered a selection dialog.
            // For assignments, the message also names the climate code for the zip.
            var question = RS.EWD_NO_PL_FOR_ZIP(zip, estData.Info.ProjCode);
            if (isAsgn)
            {
                question += "\n" + RS.EWD_ZIP_CLIMATE_CODE(zip);
            }

            SysAction.RunAction(WarningWithWaitForComplete, question, (Action)(() =>
            {
                var viewModel = new SelectPLViewModel(xm8State, SelectPLFlags.NONE, new List<string>{plCodeStr}, _model.EstDataPriceList.PriceListProfileFilter, PLSelectionRestriction.NonProfilePricingIncluded);

                viewModel.DialogClosing += viewModel1 =>
                {
                    if(viewModel1.DialogResult)
                    {
                        // When a price list is picked by hand, the jurisdictions from the zip
                        // match are dropped. A cancelled dialog keeps the suggested code and
                        // jurisdictions.
                        jurisdictions.Clear();
                        var selectItems = viewModel1.SelectedRows;
                        if(selectItems.Count > 0)
                        {
                            // Only the first selected row is used.
                            plCodeStr= (selectItems[0] as PriceListRow).Name;
                        }
                    }

                    SetPriceListFromZipCodeAsyncContinued(country, zip, findZip, jurisdictions, plCodeStr, onComplete);
                };

                SysAction.RunAction(ShowPLSelection, viewModel);
            }));
        }

        private void SetPriceListFromZipCodeAsyncContinued(CountryType country, [NotNull]string zip, [NotNull]string findZip, [NotNull]JurisdictionList jurisdictions, [NotNull]string plCodeStr, [CanBeNull]Action onComplete)
        {
            Action nextAction = () => ParameterInformationPresenter.PricingPresenter.ChangePriceListAsync(plCodeStr, plChanged =>
            {
                if (!plChanged)
                {
                    SysAction.RunAction(onComplete);
                    return;
                }

                var projInfo = _model.EstData.Info;
                // The checkpoint price list is changed only for estimates that are neither
                // assigned nor of assignment type, and only when the new list uses that pricing.
                if (projInfo.AsgnCode.Length == 0 && projInfo.ProjType != ProjectType.Assignment)
                {
                    PriceListIsFendanexPricingAsync(plCodeStr, isFendanexPricing =>
                    {
                        if (isFendanexPricing)
                        {
                            ParameterInformationPresenter.PricingPresenter.ChangeCheckPointPriceListAsync(plCodeStr, false, success =>
                            {
                                SysAction.RunAction(onComplete);
                            });
                            return;
                        }
                        SysAction.RunAction(onComplete);
                    });
                    return;
                }
                SysAction.RunAction(onComplete);
            });

            nextAction();
        }

        private void PriceListIsFendanexPricingAsync([CanBeNull]string plCode, [NotNull]Action<bool> onComplete)
        {
            var plModel = _model.PriceList;
            // The pricing flag is read only when the loaded price list is the one just chosen.
            // Otherwise false is reported.
            if (plModel != null && plModel.PLDoc.PLInfo.Name == plCode)
            {
                SysAction.RunAction(onComplete, plModel.PLDoc.PLInfo.FendanexPricing);
                return;
            }
            SysAction.RunAction(onComplete, false);
        }

        #endregion

        /// <summary>
        /// Gets the default statement for the given state from the ProjDefaultsDoc
        /// </summary>
        /// <param name="doc">the doc with the statements defaults</param>
        /// <param name="stateCode">the state to look for statements</param>
        /// <param name="getClosingStatement">true to get statement for Closing, false for Opening</param>
        /// <returns></returns>
        private static string GetDefaultStatement([NotNull]ProjDefaultsDoc doc, string stateCode, bool getClosingStatement)
        {
            // Although marked NotNull, a null doc yields an empty statement rather than an
            // exception.
            if (doc == null)
            {
                return "";
            }
            StatementDoc tempStatementDoc;
            if (doc.StatementsDefault.Get(stateCode, out tempStatementDoc))
            {
                if (!getClosingStatement)
                {
                    return tempStatementDoc.OpeningStatement;
                }
                return tempStatementDoc.ClosingStatement;
            }
            return string.Empty;
        }

        private void SetStatementAndRunActionWhenBothStatementsReady(string statement, bool isClosing, Action<string, string> toRunWhenBothReady)
        {
            string stateChangeOpeningStatement = null;
            string stateChangeClosingStatement = null;
            // Both statement texts arrive from separate async callbacks, so the shared fields are
            // written and read under the lock. A null field means "not yet arrived", which is why
            // a null statement is stored as empty.
            lock (_statementSyncObj)
            {
                statement = statement ?? string.Empty;

                if (isClosing)
                    _stateChangeClosingStatement = statement;
                else
                    _stateChangeOpeningStatement = statement;

                // Only the second arrival sees both fields set. It copies them out and resets them
                // to null so the next state change starts a fresh pair, and the callback runs once
                // per pair.
                if (_stateChangeOpeningStatement != null && _stateChangeClosingStatement != null)
                {
                    stateChangeOpeningStatement = _stateChangeOpeningStatement;
                    stateChangeClosingStatement = _stateChangeClosingStatement;
                    _stateChangeClosingStatement = null;
                    _stateChangeOpeningStatement = null;
                }
            }
            // The callback runs outside the lock, so the question it may ask never holds
            // _statementSyncObj. The copied opening text is never null here when both were ready,
            // so it serves as the "ready" flag.
            if (stateChangeOpeningStatement != null)
                SysAction.RunAction(toRunWhenBothReady, stateChangeOpeningStatement, stateChangeClosingStatement);
        }

        /// <summary>
        /// Handles updating interface based on a state change.
        /// </summary>
        public void StateChangedHandlerAsync([CanBeNull]Action OnComplete)
        {
            var xm8State = _model.State;

            var estData = _model.EstData;
            var prm = estData.Prm;
            var profileDefaults = xm8State.ProfileProjDefaults;
            var contactAddressModel = AdminInfoPresenter.ContactNamePresenter.MultiAddressModel;


            // this case handles address being loaded but state not being changed unecessary to check it.
            if (!contactAddressModel.StateEdited)
            {
                SysAction.RunAction(OnComplete);
                return;
            }

            ChangeDepreciationOptionsOnAddressStateChangedAsync(() =>
            {
                // The flag is cleared before any further async work, so a re-entry from the
                // continuation takes the early exit instead of recursing.
                contactAddressModel.StateEdited = false;  // avoids stack overflow in async context

                string tempState;
                // Statements are offered only when the profile defines them and a state code can
                // be resolved from the address. Otherwise the handler finishes with no prompt.
                if (!profileDefaults.IsProfileDefinedStatement || !EDPL.GetModelStatementLocalCodeFromAddress(estData, out tempState))
                {
                    SysAction.RunAction(OnComplete);
                    return;
                }

                string stateDefaultOpeningStatement = "";
                string stateDefaultClosingStatement = "";
                bool useClosingStatement = xm8State.IsAvailable(AvailableEnum.TA9800);
                if (!string.IsNullOrEmpty(tempState))
                {
                    // Get the statement default
                    stateDefaultOpeningStatement = GetDefaultStatement(profileDefaults, tempState, false);
                    if (useClosingStatement)
                    {
                        stateDefaultClosingStatement = GetDefaultStatement(profileDefaults, tempState, true);
                    }
                }

                bool stateDefaultFound = false;

                // An empty state lookup falls back to the profile's generic statement.
                // stateDefaultFound records whether either text came from the state table.
                if (string.IsNullOrEmpty(stateDefaultOpeningStatement))
                {
                    stateDefaultOpeningStatement = profileDefaults.ModelOpeningStatement;  // failed to find the state default, so use the generic one
                }
                else
                {
                    stateDefaultFound = true;
                }

                if (string.IsNullOrEmpty(stateDefaultClosingStatement))
                {
                    if (useClosingStatement)
                    {
                        stateDefaultClosingStatement = profileDefaults.ClosingStatement;  // failed to find the state default, so use the generic one
                    }
                }
                else
                {
                    stateDefaultFound = true;
                }

                // this is the code that is executed when both opening and closing default statements are set
                Action<string, string> toRunWhenBothStatementsReady = ((openingText, closingText) =>
                {
                    // A culture-aware compare decides whether the new defaults differ from the
                    // report text already in the estimate. The user is asked only when something
                    // would actually change.
                    bool prmStatementsAreDifferent = string.Compare(openingText, prm.OpeningStatement, StringComparison.CurrentCulture) != 0;

                    if (!prmStatementsAreDifferent)
                    {
                        if (useClosingStatement)
                        {
                            prmStatementsAreDifferent = string.Compare(closingText, prm.ClosingStatement, StringComparison.CurrentCulture) != 0;
                        }
                    }

                    if (prmStatementsAreDifferent)
                    {
                        string question;
                        // The question names the state only when a state-specific default was
                        // found. Otherwise the generic profile statements are being offered.
                        if (stateDefaultFound)
                        {
                            question = useClosingStatement ? RS.DEFAULT_OPEN_CLOSE_STATEMENT_FOR_STATE(tempState) : RS.DEFAULT_OPEN_STATEMENT_FOR_STATE(tempState);
                        }
                        else
                        {
                            question = useClosingStatement ? RS.DEFAULT_OPEN_CLOSE_STATEMENT : RS.DEFAULT_OPEN_STATEMENT;
                        }

                        base.AskYesNoQuestion(question, delegate(bool wasAnsweredYes)
                        {
                            if (wasAnsweredYes)
                            {
                                prm.OpeningStatement = openingText ?? "";
                                if (useClosingStatement)
                                {
                                    prm.ClosingStatement = closingText ?? "";
                                }
                                estData.Changed = true;
                                ParameterInformationPresenter.ReportTextPresenter.Refresh();
                            }

                            // OnComplete runs only after the user answers, so callers chaining on
                            // this handler wait for the prompt.
                            SysAction.RunAction(OnComplete);  //Call OnComplete right before we return after asking a question
                        });
                    }
                    else
                    {
                        // we run submitted action here if we do not have anything to ask the user
                        SysAction.RunAction(OnComplete);
                    }
                });

                // The closing side is registered before the opening request is started. If the
                // opening text comes back synchronously, the pair is completed by whichever call
                // is second, in either order.
                if (useClosingStatement)
                {
                    EDPL.GetStatementTextAsync(xm8State, stateDefaultClosingStatement,
                        closingStatement => SetStatementAndRunActionWhenBothStatementsReady(closingStatement, isClosing: true, toRunWhenBothReady: toRunWhenBothStatementsReady));
                }
                else
                {
                    // When closing statements are unavailable, the closing half is filled in with
                    // empty text right away. Without it the pair would never be complete and
                    // OnComplete would never run.
                    SetStatementAndRunActionWhenBothStatementsReady(string.Empty, isClosing: true, toRunWhenBothReady: toRunWhenBothStatementsReady);
                }

                EDPL.GetStatementTextAsync(xm8State, stateDefaultOpeningStatement,
                    statement => SetStatementAndRunActionWhenBothStatementsReady(statement, isClosing: false, toRunWhenBothReady: toRunWhenBothStatementsReady));
            });
        }

        private void ChangeDepreciationOptionsOnAddressStateChangedAsync(Action onComplete)
        {
            // When there is no contact name presenter, this returns without calling onComplete, so
            // the caller's continuation never runs.
            if (AdminInfoPresenter.ContactNamePresenter == null)
            {
                return;
            }
            _model.EstData.Xm8Tables.ProfileData.GetAsync(ProfileDataTypes.SystemSettings, systemSettingBytes =>
            {
                ChangeDepreciationOptionsOnAddressStateChangedCont(systemSettingBytes, onComplete);
            });
        }

        /// <summary>
        /// Written from its caller above (no part held it): the profile's system settings hold the depreciation
        /// defaults per state; the estimate's depreciation options are set from those of its property address's state
        /// (ProjectDoc.SetDepreciateValues), and the estimate is marked changed when a value was written.
        /// </summary>
        private void ChangeDepreciationOptionsOnAddressStateChangedCont([CanBeNull] byte[] systemSettingBytes, [CanBeNull] Action onComplete)
        {
            var systemSettings = new SystemSettingsDoc();
            if (systemSettingBytes != null && systemSettingBytes.Length > 0 && systemSettings.Load(systemSettingBytes, true))
            {
                EstData estData = _model.EstData;
                if (estData.SetDepreciateValues(systemSettings.DepreciationDefaults, ae => estData.Xm8State.IsAvailable(ae)))
                {
                    estData.Changed = true;
                }
            }

            SysAction.RunAction(onComplete);
        }

        #region Sketch

#if false // GetSketchMenuGroups has no caller; this tree's RibbonBarMenu.GetMainGroups takes (isSolveLio, showRibbonButtonText, IHost), not a company type and draw flag.
        /// <summary>
        /// Returns the sketch menu groups.
        /// </summary>
        /// <returns>The sketch menu groups.</returns>
        [NotNull]
        public List<IMenuGroup> GetSketchMenuGroups()
        {
            // The flag passed on is true when the toolbar is not in draw state.
            var drawMode = SketchToolbarState != RibbonBarState.Draw;
            return RibbonBarMenu.GetMainGroups(EstData.Xm8State.CompanyType, drawMode);
        }
#endif

        /// <summary>
        /// Gets the quick access button items.
        /// </summary>
        /// <returns>The quick access buttons.</returns>
        [NotNull]
        public ReadOnlyList<IMenuItem> GetQuickAccesButtons()
        {
            return new ReadOnlyList<IMenuItem>(RibbonBarMenu.GetQuickAccesButtons());
        }

        public UserPreferences GetUserPreferences()
        {
            return (UserPreferences)EstData.SketchDocument.StateVars.SketchData;
        }

        /// <summary>
        /// Returns the template description from its display string.
        /// </summary>
        /// <param name="dispString">Display string that includes the template description (the description's translation).</param>
        /// <returns>The template description is returned if it is found; otherwise an empty string is returned.</returns>
        public string SketchTemplateDescFromDisplay([NotNull]string dispString)
        {
            return EstData.Translator.SketchTemplateDescFromDisplay(dispString);
        }

        /// <summary>
        /// Gets or sets the current ribbon bar state.
        /// </summary>
        public RibbonBarState SketchToolbarState
        {
            get
            {
                // The UI state is stored as an int and cast back to the enum, so both accessors
                // must use the same numbering.
                return (RibbonBarState) ((EstimateDoc) EstData).UI.SketchToolbarState;
            }
            set
            {
                EstData.UI.SketchToolbarState = (int)value;
            }
        }

        #endregion

        #region Tab Changing

        /// <summary>
        /// Asks the current activate tab to refresh its links.
        /// </summary>
        public void RefreshChangeStatusLinks()
        {
            // ChangesCompleteLinks (another version's launch mode) -> Required, the mode 142's ChangeStatusPresenter refreshes
            // its own links with.
            ChangeStatusPresenter.RefreshLinks(InspSettingsEnum.Required);
        }

        public void UpdateLinks(object sender, TabChangedEventArgs e)
        {
            var tabName = e.CurrentTab;
            // Links are refreshed only when the Complete tab becomes current.
            if (tabName != RS.COMPLETE_NO_ELIPSIS)
                return;
            RefreshChangeStatusLinks();
        }

        public void UpdateCurrentTab(int newTab)
        {
            //Set the new tab as the current tab.
            CurrentTab = newTab;
        }

        #endregion

        #region Backstage

        public void SetupBackstage([NotNull]ObservableCollection<TabStripBackstageItem> items, EventHandler onComplete)
        {
            items.Clear();
            // When TA4400 is available, the file menu is treated as read-only and the Save As,
            // Quick Copy and Copy From Project entries are left out.
            var isReadOnly = IsAvailable(AvailableEnum.TA4400);

            _saveBackstageItem = new TabStripBackstageItem(null){Text = RS.XC_SAVE, Command = new RelayCommand(OnSave)};
            items.Add(_saveBackstageItem);

            if (!isReadOnly)
            {
                _saveAsBackstageItem = new TabStripBackstageItem(null){Text = RS.XC_UI_MSG_D_SAVE_AS, Command = new RelayCommand(OnSaveAs)};
                items.Add(_saveAsBackstageItem);

                _quickCopyBackstageItem = new TabStripBackstageItem(null){Text = RS.QUICKCOPY, Command = new RelayCommand(OnQuickCopy)};
                items.Add(_quickCopyBackstageItem);

            }

            items.Add(new TabStripBackstageItem(null) { Text = RS.NAV_TT_PRINT, Command = new RelayCommand(OnPrint)});

            // Reprice and Copy From Project are shown but disabled when changes are not allowed.
            _repriceBackstageItem = new TabStripBackstageItem(null) { Text = RS.IXRERIO_REPRICE, Command = new RelayCommand(OnReprice), IsEnabled = AllowChanges };
            items.Add(_repriceBackstageItem);

            if (!isReadOnly)
            {
                _copyFromProjBackstageItem = new TabStripBackstageItem(null) { Text = RS.COPY_FROM_PROJ, Command = new RelayCommand(OnCopyFromProj), IsEnabled = AllowChanges };
                items.Add(_copyFromProjBackstageItem);
            }

            //if the profile defined the save iteration tool
            if (EstData.Xm8State.IsAvailable(AvailableEnum.TA4800))
            {
                _saveIterationItem = new TabStripBackstageItem(null) { Text = "Save Iteration...", Command = new RelayCommand(DoSaveIteration) };
                items.Add(_saveIterationItem);
            }

            if (DebugMode.TestingSnapShot)
            {
                _testingSnapShotItem = new TabStripBackstageItem(null) { Text = "Testing Snap Shot", Command = new RelayCommand(EstData.TestingSnapShot) };
                items.Add(_testingSnapShotItem);
            }

            var options = TabStripBackstageItem.NewGroup(RS.OPTIONS, null);
            items.Add(options);

            SetupBackStageOptions(options);

            // The language entries are added only when at least one alternate language is
            // available.
            if (_isSpanishAvailable || _isFrenchAvailable || _isGbEnglishAvail || _isNetherlandsAvail || _isFrFRAvailable || _isGermanAvailable)
            {
                SetupLanguageBackstageItems(options);
            }
            SetupBackStageView(items);

            // Request Data is offered only for assignments with a transaction ID, a non-blank
            // claim number and editable data. Every other case finishes the menu synchronously.
            if(!EstData.Info.IsAsgn || EstData.XNetInfo.TransactionID.Length <= 0
                || EstData.Adm.CoverageLossInfo.Claim.Trim().Length <= 0 || !AllowChanges)
            {
                AfterRequestData(items, onComplete);
                return;
            }
            var xm8State = EstData.Xm8State;
            string tempProfileCode = xm8State.ProfileCode;
            CompanyTypeEnum tempCompanyType = xm8State.CompanyType;
            var tempRequestItemType = RequestItemType.ClaimID;

            var globalData = xm8State.CoreTables.GlobalData;
            XnetXm8Utils.GetRequestDataAsync(tempProfileCode, tempCompanyType, tempRequestItemType, globalData,
                (requestDataSuccess, requestDataItems) =>
                {
                    // The entry is added only after the async lookup returns at least one request
                    // item. AfterRequestData runs on both outcomes, so onComplete is always
                    // reached.
                    if (requestDataSuccess && requestDataItems.Count > 0)
                    {
                        _requestDataBackstageItem = new TabStripBackstageItem(null) {Text = RS.REQUEST_DATA, Command = new RelayCommand(OnRequestData)};
                        items.Add(_requestDataBackstageItem);
                    }
                    AfterRequestData(items, onComplete);
                });
        }

        private TabStripBackstageItem GetBackStageItem(string text, RelayCommand command)
        {
            return new TabStripBackstageItem(null) { Text = text, Command = command };
        }

        private TabStripBackstageItem GetBackStageItem<T>(string text, RelayCommand<T> command, T commandParameter)
        {
            return new TabStripBackstageItem(null) { Text = text, Command = command, CommandParameter = commandParameter };
        }

        #endregion
        #endregion
    }
}
