/*
 * Builds and keeps the print-options tab of an estimate's report dialog. When a report is chosen,
 * ReportChanged turns the report's XML into a section tree. SetupPrintTab and
 * SetupPrintTabAfterLanguage then decide which option groups show and load their values from the
 * estimate's print settings. Those groups are the activity, category and coverage pickers, the tag
 * filter, orientation, paper type, language, additional options, payments and the
 * baseline/comparison choices. Check box controllers in PrintSelectionItems and
 * AdditionalOptionsItems stand for report sections and option flags, and most edits are written
 * straight back into _model.EstData.EstimateDoc.Setting, the state shared with the printing side.
 * SetSelection turns the checked sections into node paths, SaveSettings stores the unchecked ones
 * as no-print entries, and the smart-list dialogs open through the Show* delegates and update the
 * model when they close.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Input;
using Core.Analytics.Windows;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Rpt.Print;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.Windows.ButtonControllers;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.PaymentTracker;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Report;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Model.Low;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.MP.Print.Model;
using Ixrerio.Rpt.DataParse;
using RS = Ixrerio.Data.Res.RS;
using Result = Core.MP.Model.Result;

#endregion

namespace Ixrerio.MP.Print.Presenter
{
    /// <summary>
    /// The presenter works on the estimate's print settings through _model, which it gets from its
    /// base class. Many setters below write into _model.EstData.EstimateDoc.Setting at once, so
    /// changing a property often changes stored settings with no separate save step.
    /// </summary>
    public class PrintOptionsPresenter : EstimateTabPresenter<PrintOptionsModel>
    {
        #region Fields and Private Properties

        /// <summary>
        /// Names matched against ReportDoc2Section.Name. The first two mark sections that
        /// IsSDCPSection always prints, and the third marks the closing statement section that
        /// SetupPrintSelections lists only under a feature check.
        /// </summary>
        private const string SDCP_CUST_COPY_SECTION_NAME = "SD_SDCP_2T";
        private const string SDCP_CLAIM_REP_SECTION_NAME = "SD_SDCP_CLAIM_REP_2T";
        private const string CLOSING_STMT_NAME = "SD_CLOSING_STATEMENT";

        /// <summary>
        /// Label texts read once from RS in the constructor. They serve both as the check box
        /// labels and as the keys CheckAdditionalOptionSet looks up by label, so a box and its
        /// lookup must use the same field.
        /// </summary>
        internal readonly string EXCLUDE_LINE_ITEM_NOTE_DESC;
        internal readonly string EXCLUDE_LINE_NUMBERS;
        internal readonly string EXCLUDE_INTERNAL_NOTES;
        internal readonly string EXCLUDE_REC_DEPREC;
        internal readonly string INCLUDE_TOC;
        internal readonly string SPLIT_RR_ITEMS;

        /// <summary>
        /// The model's state, kept for feature checks (IsAvailable), the profile code, the company
        /// type, language methods and the table access used for comparison estimates.
        /// </summary>
        private readonly IXm8State _state;
        /// <summary>
        /// True when the current report's UIShowActivityFilter is off. SetupPrintTabAfterLanguage
        /// uses it to hide the activity picker and clear the activity selection, and
        /// OnEditFilterFinish passes it to the filter dialog.
        /// </summary>
        private bool _hideActivityFilter;
        /// <summary>
        /// Set when categories are hidden for the current report, and handed to the filter dialog
        /// so it hides them too.
        /// </summary>
        private bool _hideCategories;
        private bool _filterVisible;
        private bool _activitiesVisible;
        private bool _coveragesVisible;
        private bool _categoriesVisible;
        private bool _paperTypesVisible;
        private bool _additionalOptionsVisible;
        private bool _orientationVisible;
        private bool _paymentsVisible;
        private bool _pTPrintOptionsVisible;
        private bool _baselineVisible;
        private bool _comparisonVisible;
        private bool _comparisonEstimateEnabled;

        /// <summary>
        /// Report names for the current profile, loaded once in the constructor. SetupPrintTab
        /// sorts a report into its PT kind by checking which of these lists holds its name.
        /// </summary>
        private readonly List<string> _ptAdditionalOptions;
        private readonly List<string> _ptFilterOptions;
        private readonly List<string> _ptNoOptions;

        /// <summary>
        /// Backing fields of the PT check boxes. Their setters also write the matching PT fields of
        /// the print settings.
        /// </summary>
        private bool _includeLineNumbers;
        private bool _includeLineItemNotes;
        private bool _includeSytemNotes;
        private bool _includeInternalNotes;
        private bool _lineNumberOptionVisible;

        /// <summary>
        /// Both start true and are reset by SetupPrintTab on every report change: false for PT
        /// reports, true otherwise. They make the coverage picker single-select and without
        /// sublimits.
        /// </summary>
        private bool _multiSelectCovs;
        private bool _allowSelectSublimits;

        /// <summary>
        /// Check box of the listed section that is or contains an EBRCB section. It is reset to
        /// null at the start of each SetupPrintSelections and stays null when no such section is
        /// listed.
        /// </summary>
        private CheckBoxController _ebrcbController;

        /// <summary>
        /// Descriptions of sections flagged ExcludeFromParentSelectionList. They never get a check
        /// box, but SetSelection always adds them to the print selection.
        /// </summary>
        [NotNull]
        private readonly List<string> _printSelectionsNotShown;
        /// <summary>
        /// Node paths of the sections to print. SetSelection rebuilds it, and PrintSelections
        /// exposes it.
        /// </summary>
        [NotNull]
        private readonly List<string> _printSelections;
        /// <summary>
        /// Presenter of the open filter dialog. It is set in OnEditFilterFinish and nulled when
        /// that dialog closes, so the picker close handlers send their new texts to it only while
        /// it is open.
        /// </summary>
        private FilterDlgPresenter _filterPres;
        private bool _filtered;
        private bool _isEBRCBPrintable;
        private bool _isCCFD;

        private bool _isBusy;
        #endregion

        #region Events

        /// <summary>
        /// Receivers of this need to call the membver "PrintSelectionItems".
        /// </summary>
        public event EventHandler PrintSelectionCountChanged;
        /// <summary>
        /// The handlers get the PrintSelectionItems collection as their sender, not this presenter.
        /// After them the button state is worked out again from the current check boxes.
        /// </summary>
        private void OnPrintSelectionCountChanged()
        {
            var handlers = PrintSelectionCountChanged;
            if (handlers != null)
                handlers(PrintSelectionItems, EventArgs.Empty);
            SetButtonsEnabled();
        }

        /// <summary>
        /// Both methods only raise PrintSelectionCountChanged. A click or key release in the
        /// selection list therefore re-runs SetButtonsEnabled, so the buttons follow check box
        /// toggles.
        /// </summary>
        public void PrintSelectionMouseUp()
        {
            OnPrintSelectionCountChanged();
        }

        public void PrintSelectionKeyUp()
        {
            OnPrintSelectionCountChanged();
        }

        /// <summary>
        /// Subscribing methods should show the edit filter dialos, wire up its events, then
        /// call Show for the filter dialog.
        /// </summary>
        public Action<FilterDlgPresenter> ShowEditFilter;

        /// <summary>
        /// Subscribing methods should wire up the CoverageSLs's events, then call Show for the presenter.
        /// </summary>
        public Action<CoverageSLPresenter> ShowCoverageSL;

        /// <summary>
        /// Subscribing methods should wire up the Categorys SL's events, then call Show for the presenter.
        /// </summary>
        public Action<CatSLPresenter> ShowCategoriesSL;

        /// <summary>
        /// Subscribing methods should wire up the Activitys SL's events, then call Show for the presenter.
        /// </summary>
        public Action<ActivitySLPresenter> ShowActivitySL;

        /// <summary>
        /// Subscribing methods should wire up the Scenario SL's events, then call Show for the presenter.
        /// </summary>
        public Action<ScenarioSLPresenter> ShowScenarioSL;

        /// <summary>
        /// Subscribing methods should wire up the estimate/profile SL's events
        /// such that if their SL closes with an OK result (0) they should call FillComparisonEstimateAsync.
        /// </summary>
        public Action<EstimateProfileSLPresenter> ShowEstimateProfileSL;
        #endregion

        #region Public Properties

        /// <summary>
        /// Tab caption, a localized resource string.
        /// </summary>
        public override object Header
        {
            get
            {
                return RS.PRINT_UI_PRINT_OPTIONS;
            }
        }

        public override EstimateReportTab Tab
        {
            get { return EstimateReportTab.PrintOptions; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Order matters here. InitializeCommands runs before anything that may enable or disable a
        /// command, and _state must be set before the PrintLib calls that read its profile code.
        /// All three collections are created before any visibility setter raises a change. For
        /// valuation estimates the filter groups are hidden and UseFullFilter and IncludeTOC are
        /// switched off in the stored options.
        /// </summary>
        public PrintOptionsPresenter(PrintOptionsModel model)
            : base(model)
        {
            EXCLUDE_LINE_ITEM_NOTE_DESC = RS.EXCLUDE_LINE_ITEM_NOTE_DESC;
            EXCLUDE_LINE_NUMBERS = RS.EXCLUDE_LINE_NUMBERS;
            EXCLUDE_INTERNAL_NOTES = RS.EXCLUDE_INTERNAL_NOTES;
            EXCLUDE_REC_DEPREC = RS.EXCLUDE_REC_DEPREC;
            INCLUDE_TOC = RS.INCLUDE_TOC;
            SPLIT_RR_ITEMS = RS.SPLIT_RR_ITEMS;
            _multiSelectCovs = true;
            _allowSelectSublimits = true;
            _printSelectionsNotShown = new List<string>();
            _printSelections = new List<string>();
            InitializeCommands();
            _state = model.State;
            _ptAdditionalOptions = PrintLib.GetPTReportsWithAdditionalOpts(_state.ProfileCode);
            _ptFilterOptions = PrintLib.GetPTReportsWithFilterOpts(_state.ProfileCode);
            _ptNoOptions = PrintLib.GetPTReportsWithNoOpts(_state.ProfileCode);
            AdditionalOptionsItems = new ObservableCollection<CheckBoxController>();
            PrintSelectionItems = new ObservableCollection<CheckBoxController>();
            LanguageOptions = new ObservableCollection<LanguageRecord>();

            if (_model.IsValuation)
            {
                AdditionalOptionsGroupVisible = false;
                ActivitiesVisible = false;
                CategoriesVisible = false;
                CoveragesVisible = false;
                FilterVisible = false;
                _model.EstData.EstimateDoc.Setting.PrintOpts.UseFullFilter = false;
                _model.EstData.EstimateDoc.Setting.PrintOpts.IncludeTOC = false;
            }

            FilterVisible = true;
            PTPrintOptionsVisible = false;
            // The PaperType setter ignores null. A non-null value is copied into both the model
            // and the stored PaperTypeSetting, so this line writes the stored value back
            // unchanged.
            PaperType = _model.EstData.EstimateDoc.Setting.PrintOpts.PaperTypeSetting;
        }
        #endregion

        #region Post Constructor
        /// <summary>
        /// Raised with a null sender after the line numbers have been resequenced.
        /// </summary>
        public event EventHandler LineItemsResequenced;
        /// <summary>
        /// EditFilterCommand starts disabled. It is enabled only when Filtered turns true or a
        /// saved filter is restored in SetupPrintTabAfterLanguage.
        /// </summary>
        private void InitializeCommands()
        {
            ResequenceLineNumbersCommand = new RelayCommand(OnResequenceLineNumbers);
            SelectDeselectCommand = new Core.Sys.Windows.RelayCommand<bool>(SelectDeselectAll);
            EditFilterCommand = new RelayCommand(OnEditFilter){IsEnabled = false};
            CoveragesCommand = new RelayCommand(OnCoverageSLClick);
            CategoriesCommand = new RelayCommand(OnCategoriesClick);
            ActivityCommand = new RelayCommand(OnActivityClick);
            ScenarioCommand = new RelayCommand(OnScenarioSLClick);
            ComparisonEstimateSLCommand = new RelayCommand(OnComparisonEstimateSLClick);
        }
        #endregion

        #region Terminaters

        /// <summary>
        /// Detaches this presenter from every additional-option check box and empties the list, so
        /// old controllers stop saving settings.
        /// </summary>
        public void CleanUp()
        {
            ClearAdditionalOptions();
        }
        #endregion

        #region Implementation of the Presenter abstract methods

        public override void Initialized() { }

        /// <summary>
        /// Converts the chosen report into the section tree, keeps it on the model and rebuilds the
        /// whole tab for it. LanguagesVisible is raised last because its getter reads
        /// _model.ReportDoc.Name, which is only current after the assignment.
        /// </summary>
        public override void ReportChanged(ReportDocExt newReport)
        {
            _model.ReportDoc = newReport == null ? null : GetSectionTree(newReport.Doc);
            SetupPrintTab(_model.ReportDoc, _model.TemplateType);
            OnChange(() => LanguagesVisible);
        }

        public override void Refresh() { }
        #endregion

        #region Print Tab methods

        /// <summary>
        /// Sets up the print tab for the given report and template type.
        /// </summary>
        internal void SetupPrintTab(ReportDoc2 rptDoc, TemplateTypeEnum templateType)
        {
            // IsBusy is cleared only in the completion callback that SetupPrintTabAfterLanguage
            // passes to GetComparisonReportSettingsAsync, which may run after asynchronous
            // estimate loads.
            IsBusy = true;
            var rptName = rptDoc.Name;
            var isPTAdditionalOptReport = _ptAdditionalOptions.Contains(rptName);
            var isPTFilterReport = _ptFilterOptions.Contains(rptName);
            var isPTNoOptionReport = _ptNoOptions.Contains(rptName);
            // A report named PT_PAYMENT_REPORT counts as a PT report even when none of the three
            // lists holds it. Such a report also hides paper types and languages and shows the
            // payments list.
            var isPTPaymentReport = "PT_PAYMENT_REPORT" == rptName;
            var isPTReport = isPTAdditionalOptReport || isPTNoOptionReport || isPTPaymentReport || isPTFilterReport;
            // PT reports hide the activity and tag filters, show categories and coverages, turn
            // off UseFullFilter, and limit the coverage picker to one coverage with no sublimits.
            if (isPTReport)
            {
                ActivitiesVisible = false;
                FilterVisible = false;
                CategoriesVisible = true;
                CoveragesVisible = true;
                _model.EstData.EstimateDoc.Setting.PrintOpts.UseFullFilter = false;
                _multiSelectCovs = false;
                _allowSelectSublimits = false;
            }
            else
            {
                _multiSelectCovs = true;
                _allowSelectSublimits = true;
            }

            // Stored for SetupPrintTabAfterLanguage and the filter dialog.
            _hideActivityFilter = !rptDoc.UIShowActivityFilter;
            // Regular reports and PT filter reports load the activity, category and coverage
            // settings. A selection switched on while its text is empty is switched off, so no
            // selection flag stays on with nothing chosen. For activities the model's marked list
            // is also written back into the settings.
            if (!isPTReport || isPTFilterReport)
            {
                GetActivitySettings();
                if (SelectActivities && (ActivitiesText.Length == 0))
                {
                    SelectActivities = false;
                    _model.EstData.EstimateDoc.Setting.PrintActivities.PutSelectedActivities(
                        new KeyList(_model.MarkedActivities));
                }

                GetCategorySettings();
                if (SelectCategories && (CategoriesText.Length == 0))
                {
                    SelectCategories = false;
                    _model.SaveCategorySettings();
                }

                if (!_model.IsValuation)
                {
                    CoveragesVisible = true;
                    GetCoverageSettings();
                    // Coverage filtering is offered only with more than one coverage and the
                    // multiple-insurance feature. For example, with one coverage the selection is
                    // turned off and the picker hidden; with three coverages but no feature the
                    // same happens. With three coverages and the feature, an on selection with
                    // empty text is only switched off.
                    if ((_model.Coverages.Count <= 1) || (!_state.IsAvailable(AvailableEnum.Allow_Multiple_Insurance_Filtering)))
                    {
                        SelectCoverages = false;
                        CoveragesVisible = false;
                    }
                    else if (SelectCoverages && (CoveragesText.Length == 0))
                        SelectCoverages = false;
                    // Runs for every non-valuation estimate, so any selection change above is
                    // stored.
                    _model.SaveCoverageSettings();
                }
            }
            else
            {
                // PT reports without filter options get no filter groups at all.
                CoveragesVisible = false;
                ActivitiesVisible = false;
                CategoriesVisible = false;
                FilterVisible = false;
                _model.EstData.EstimateDoc.Setting.PrintOpts.UseFullFilter = false;
            }

            // Paper types are hidden only for the payment report.
            PaperTypesVisible = !isPTPaymentReport;

            // Builds the section check boxes. It also sets PrintEBRCB, PrintImages and
            // PrintSketchAtTheEnd to their first values.
            SetupPrintSelections(rptDoc);

            // Orientation visibility
            if (!isPTReport)
            {
                // ReportOrientation true means landscape, because IsPortrait is its inverse. A
                // report that cannot print landscape forces portrait, stores ReportOrientation
                // false and hides the choice. PT reports hide the choice but leave the stored
                // value alone.
                if (!rptDoc.IncludeLandscape)
                {
                    IsPortrait = true;
                    _model.EstData.EstimateDoc.Setting.PrintOpts.ReportOrientation = false;
                    OrientationVisible = false;
                }
                else
                {
                    OrientationVisible = true;
                    IsPortrait = !_model.EstData.EstimateDoc.Setting.PrintOpts.ReportOrientation;
                }
            }
            else
            {
                OrientationVisible = false;
            }

            // The language list is built only once. Later report changes keep both the list and
            // the selected language.
            if(LanguageOptions.Count <= 0)
                SetupLanguageOptions();
            
            SetupPrintTabAfterLanguage(isPTPaymentReport, isPTReport, rptDoc, templateType, isPTAdditionalOptReport);
            SetButtonsEnabled();
        }

        /// <summary>
        /// Every property change of the box, not only IsChecked, saves all additional options again
        /// through OnAdditionalOptionChanged.
        /// </summary>
        private void AddAdditionalOptionsItem(string label, bool isChecked, string automationID)
        {
            var controller = new CheckBoxController(label, isChecked, automationID);
            controller.PropertyChanged += OnAdditionalOptionChanged;
            AdditionalOptionsItems.Add(controller);
        }

        private void OnAdditionalOptionChanged(object sender, PropertyChangedEventArgs args)
        {
            SaveAdditionalOptions();
        }

        /// <summary>
        /// Handlers are removed before the list is cleared, so old boxes cannot write settings
        /// after the list is rebuilt.
        /// </summary>
        private void ClearAdditionalOptions()
        {
            foreach (var optionController in AdditionalOptionsItems.Where(cb => cb != null))
            {
                optionController.PropertyChanged -= OnAdditionalOptionChanged;
            }

            AdditionalOptionsItems?.Clear();
        }

        /// <summary>
        /// Continues the setup in a fixed order in which later steps override earlier ones. The
        /// tag-filter block can hide the pickers shown above it, SubmittedAmount templates then
        /// hide the filter and the options group, and the comparison step can hide them again for
        /// comparison templates. Keep this order when adding visibility rules.
        /// </summary>
        private void SetupPrintTabAfterLanguage(bool isPTPaymentReport, bool isPTReport, ReportDoc2 rptDoc,
            TemplateTypeEnum templateType, bool isPTReportWithAddlOptions)
        {
            PaymentsVisible = isPTPaymentReport;

            if (isPTPaymentReport)
            {
                InitializePaymentsList();
            }

            // The option boxes are rebuilt for each report, so only options the current report
            // supports are listed.
            ClearAdditionalOptions();

            var printOpts = _model.EstData.EstimateDoc.Setting.PrintOpts;
            if (!isPTReport)
            {
                PTPrintOptionsVisible = false;
                AdditionalOptionsVisible = true;
                // Each box starts from the stored print option. The recoverable-depreciation box
                // always starts unchecked.
                AddAdditionalOptionsItem(EXCLUDE_LINE_ITEM_NOTE_DESC, printOpts.ExcludeLineItemNote, "_cb_excludeLineItemNoteDesc");
                AddAdditionalOptionsItem(EXCLUDE_LINE_NUMBERS, printOpts.ExcludeLineNumbers, "_cb_excludeLineNumbers");

                if (_state.IsAvailable(AvailableEnum.InternalNote))
                    AddAdditionalOptionsItem(EXCLUDE_INTERNAL_NOTES, printOpts.ExcludeInternalNotes, "_cb_excludeInternalNotes");

                if (_state.IsAvailable(AvailableEnum.Allow_Use_of_Recoverable_Depreciation))
                    AddAdditionalOptionsItem(EXCLUDE_REC_DEPREC, false, "_cb_excludeRecDepr");

                // The table-of-contents box is listed only when the report has a TOC entry.
                // Otherwise the stored IncludeTOC is forced false, so an earlier choice cannot
                // carry over.
                if (rptDoc.HasTableOfContentsEntry())
                    AddAdditionalOptionsItem(INCLUDE_TOC, printOpts.IncludeTOC, "_cb_includeTOC");
                else
                    printOpts.IncludeTOC = false;
                if (rptDoc.IncludeSplitRR)
                    AddAdditionalOptionsItem(SPLIT_RR_ITEMS, printOpts.SplitRemoveAndReplaceItems, "_cb_spitRRItems");

                // For payment tracker templates the boxes just built are saved at once, which also
                // sets the PT fields derived from the exclusion boxes.
                if (TemplateType.IsPaymentTrackerReport(templateType))
                    SaveAdditionalOptions();

                // Large loss estimates skip the activity, category and options-group visibility
                // rules below.
                if (_model.EstData.EstimateDoc.Info.ProjType != ProjectType.LARGE_LOSS)
                {
                    ActivitiesVisible = !_hideActivityFilter;
                    if (_hideActivityFilter)
                        _model.EstData.EstimateDoc.Setting.PrintActivities.Select = false;
                    // Categories are hidden and their selection cleared when the report hides them
                    // or the template is PartialAmounts. The one exception is the report named
                    // FINAL_DRAFT_BRAVEBEX_FILTERED, which keeps them. The inner else pairs with
                    // the name test; the outer else pairs with the first test.
                    if (rptDoc.UICategoryNoShow || TemplateTypeEnum.PartialAmounts == templateType)
                        if (rptDoc.Name != "FINAL_DRAFT_BRAVEBEX_FILTERED")
                        {
                            CategoriesVisible = false;
                            _model.EstData.EstimateDoc.Setting.PrintCategories.CategorySelect = false;
                            _hideCategories = true;
                        }
                        else
                        {
                            CategoriesVisible = true;
                            _hideCategories = false;
                        }
                    else
                    {
                        CategoriesVisible = true;
                        _hideCategories = false;
                    }

                    // A report that hides the additional options also has IncludeTOC turned off,
                    // so no unseen option stays in effect.
                    if (rptDoc.UIAdditionOptNoShow)
                    {
                        AdditionalOptionsGroupVisible = false;
                        printOpts.IncludeTOC = false;
                    }
                    else
                    {
                        AdditionalOptionsGroupVisible = true;
                    }
                }
            }
            else //It is a PT report
            {
                // PT reports with additional options show the PT include boxes instead of the
                // standard exclusion boxes. Their values come from the PT fields, and the setters
                // write the same values back.
                if (isPTReportWithAddlOptions)
                {
                    AdditionalOptionsVisible = false;
                    PTPrintOptionsVisible = true;
                    AdditionalOptionsGroupVisible = true;

                    IncludeLineNumbers = printOpts.PTIncludeLineNumbers;
                    IncludeLineItemNotes = printOpts.PTIncludeLINotes;
                    IncludeSystemNotes = printOpts.PTIncludeSystemNotes;
                    IncludeInternalNotes = printOpts.PTIncludeInternalNotes;
                }
                else
                {
                    AdditionalOptionsVisible = false;
                    PTPrintOptionsVisible = false;
                }
            }

            // Notifies listeners and updates the buttons now that the selection list has been
            // rebuilt.
            OnPrintSelectionCountChanged();
            // If Filter Report methods is available the set values
            if (_state.IsAvailable(AvailableEnum.FilterReportMethods) && !isPTReport &&
                !TemplateType.IsPaymentTrackerReport(templateType) &&
                (_model.EstData.EstimateDoc.Info.ProjType != ProjectType.LARGE_LOSS))
            {
                FilterVisible = true;
                ActivitiesVisible = false;
                CategoriesVisible = false;
                CoveragesVisible = false;
                printOpts.UseFullFilter = true;
                // A saved filter is restored: Filtered turns on, which enables the edit command,
                // and the description is built from the stored tag filters.
                if (_model.EstData.EstimateDoc.Setting.PrintFilters.FilterSelected)
                {
                    Filtered = true;
                    EditFilterCommand.IsEnabled = true;
                    SetFilterDescription();
                    FilterDescription = _model.EstData.EstimateDoc.Setting.PrintFilters.TagFilters.GetDescriptiveText(_model.EstData.Translator);
                }
                else
                {
                    // If Filtered was true, its setter calls ClearFilter. That wipes the tag
                    // filters and turns off the activity, category and coverage selections.
                    Filtered = false;
                }
            }
            else
            {
                FilterVisible = false;
                printOpts.UseFullFilter = false;
            }

            if (templateType == TemplateTypeEnum.SubmittedAmount)
            {
                FilterVisible = false;
                AdditionalOptionsGroupVisible = false;
            }

            // Last step. The busy state ends only when the comparison setup calls back.
            GetComparisonReportSettingsAsync(templateType, () =>
            {
                IsBusy = false;
            });
        }

        /// <summary>
        /// Global versions list every culture allowed in the product; others ask the state's
        /// language methods. Records are sorted by native name. The stored PrintCulture is
        /// preferred, then the state's culture code, and the code match ignores case. For example,
        /// a stored PrintCulture of fr-ca selects a record coded FR-CA.
        /// </summary>
        private void SetupLanguageOptions()
        {
            LanguageOptions.Clear();

            Func<IEnumerable<LanguageRecord>> getLanguages;
            if (_state.IsGlobalVersion)
                getLanguages = () => Language.GetSpecificCulturesAllowedInProduct(true).Select(item => new LanguageRecord(item.Key));
            else
                getLanguages = () => _state.LanguageMethods.GetAvailableLanguages(false);

            getLanguages()
                .OrderBy(lr => lr.CultureInfo.NativeName)
                .ForEach(LanguageOptions.Add);

            var selectCulture = _model.EstData.EstimateDoc.Setting.PrintOpts.PrintCulture.Length > 0 ? 
                _model.EstData.EstimateDoc.Setting.PrintOpts.PrintCulture : 
                _model.EstData.Xm8State.CultureCode ?? "";

            SelectedLanguageOption = LanguageOptions.FirstOrDefault(option => string.Equals(option.Code, selectCulture, StringComparison.InvariantCultureIgnoreCase)).Map(LanguageOptions.IndexOf);
        }

        /// <summary>
        /// Voided payments are skipped. Each row gets flags computed by PTInfo and a coverage
        /// label: the coverage's name when the distributions reference exactly one coverage ID,
        /// otherwise the MULT text. For example, a payment split over two coverages shows MULT, and
        /// so does one with no coverage IDs. When any rows exist, the first is selected.
        /// </summary>
        private void InitializePaymentsList()
        {
            EstData estData = _model.EstData;
            PaymentsList = new ObservableCollection<PaymentListRow>();
            string flags = null;
            // Ixrerio.Data.ProjDoc's payments, as Ixrerio.Busi.PaymentTracker's PTInfo takes them.
            foreach (PTPaymentDoc curPayment in _model.EstData.EstimateDoc.PaymentTracker.Payments.Items)
            {
                if (!curPayment.Voided)
                {
                    var idz = curPayment.PTPaymentDists.GetCoverageIDList();
                    PTInfo ptinfo = new PTInfo(estData);
                    PTInfo.GetPaymentFlags(ptinfo, idz, curPayment, out flags);
                    string whichCov = idz.Count == 1
                        ? estData.GetCovNameFromID(idz[0])
                        : Jalterel.Core.ResourceStrings.Data.RS.MULT;
                    var paymentListRow = new PaymentListRow(curPayment, flags, whichCov);
                    PaymentsList.Add(paymentListRow);
                }
            }
            OnChange("PaymentsList");
            if (PaymentsList.Count > 0)
            {
                SelectedPaymentIndex = 0;
                OnChange("SelectedPaymentIndex");
            }
        }

        /// <summary>
        /// For non-large-loss estimates, the exclusion flags are read from the boxes, and an option
        /// with no box counts as unchecked. The PT fields are set to the inverse of those flags,
        /// with line item notes always included. For example, checking the line-number exclusion
        /// stores ExcludeLineNumbers true and PTIncludeLineNumbers false. When the PT boxes are
        /// visible, their values then replace the PT fields.
        /// </summary>
        private void SaveAdditionalOptions()
        {
            if (_model.EstData.EstimateDoc.Info.ProjType != ProjectType.LARGE_LOSS)
            {
                _model.EstData.EstimateDoc.Setting.PrintOpts.ExcludeLineItemNote = CheckAdditionalOptionSet(EXCLUDE_LINE_ITEM_NOTE_DESC);
                _model.EstData.EstimateDoc.Setting.PrintOpts.ExcludeLineNumbers = CheckAdditionalOptionSet(EXCLUDE_LINE_NUMBERS);
                _model.EstData.EstimateDoc.Setting.PrintOpts.ExcludeInternalNotes = CheckAdditionalOptionSet(EXCLUDE_INTERNAL_NOTES);
                _model.EstData.EstimateDoc.Setting.PrintOpts.IncludeTOC = CheckAdditionalOptionSet(INCLUDE_TOC);
                _model.EstData.EstimateDoc.Setting.PrintOpts.SplitRemoveAndReplaceItems = CheckAdditionalOptionSet(SPLIT_RR_ITEMS);

                _model.EstData.EstimateDoc.Setting.PrintOpts.PTIncludeLINotes = true;
                _model.EstData.EstimateDoc.Setting.PrintOpts.PTIncludeSystemNotes = !CheckAdditionalOptionSet(EXCLUDE_LINE_ITEM_NOTE_DESC);
                _model.EstData.EstimateDoc.Setting.PrintOpts.PTIncludeLineNumbers = !CheckAdditionalOptionSet(EXCLUDE_LINE_NUMBERS);
                _model.EstData.EstimateDoc.Setting.PrintOpts.PTIncludeInternalNotes = !CheckAdditionalOptionSet(EXCLUDE_INTERNAL_NOTES); 
            }
            if (PTPrintOptionsVisible)
            {
                _model.EstData.EstimateDoc.Setting.PrintOpts.PTIncludeLineNumbers = IncludeLineNumbers;
                _model.EstData.EstimateDoc.Setting.PrintOpts.PTIncludeLINotes = IncludeLineItemNotes;
                _model.EstData.EstimateDoc.Setting.PrintOpts.PTIncludeSystemNotes = IncludeSystemNotes;
                _model.EstData.EstimateDoc.Setting.PrintOpts.PTIncludeInternalNotes = IncludeInternalNotes;
            }
        }

        /// <summary>
        /// Finds boxes by their label text. Only the first match counts, and no match gives false.
        /// </summary>
        internal bool CheckAdditionalOptionSet (string key)
        {
            var optItemsFound = AdditionalOptionsItems.Where(item => item.CheckBoxLabel == key);
            var optItems = optItemsFound as CheckBoxController[] ?? optItemsFound.ToArray();
            return optItems.Count() > 0 && optItems.FirstOrDefault().IsChecked;
        }

        /// <summary>
        /// Sets up the print selection list.
        /// </summary>
        private void SetupPrintSelections(ReportDoc2 rptDoc)
        {
            _ebrcbController = null;
            List<string> noPrintSet = MakeNoPrintSet(rptDoc);
            PrintEBRCB = false;
            PrintSelectionItems.Clear();
            _printSelectionsNotShown.Clear();

            if (rptDoc == null)
                return;

            ReportDoc2Section section;
            if (!rptDoc.GetReportDocBody(out section) || section == null || !section.Children.Any()) 
                return;

            foreach (ReportDoc2TokenBase cNode in section.Children)
            {
                var sectionDescription = cNode.Description;
                if (!(cNode.IsSection() &&
                    (!string.IsNullOrEmpty(sectionDescription)) &&
                    ShouldPrintSectionBasedOnFeatureFlag(cNode)))
                    continue;

                // Jalterel.Core.Report's node path of the section tree: the same XPath-like steps as Core.Rpt.Data's
                // ReportDocExt.GetNodePath gives for the template's element.
                var path = Jalterel.Core.Report.ReportDocExt.GetNodePath(cNode);
                // The description holds text per culture. Display uses the translator's culture
                // and falls back to the text under culture "", which is also the text compared
                // against the no-print set.
                var multiLangStr = new MultiLangString(sectionDescription);
                // The automation ID is the description with ^ removed, prefixed by _cb_. For
                // example, a description ^Summary^ gives _cb_Summary.
                var noQuotesDescription = string.IsNullOrEmpty(sectionDescription) ? "" : sectionDescription.Replace("^", "");
                var id = "_cb_" + noQuotesDescription;
                var descDisplayStr = multiLangStr.GetString(_model.EstData.Translator.Culture);
                var englishUsDesc = multiLangStr.GetString("");
                if (descDisplayStr.Length == 0)
                {
                    descDisplayStr = englishUsDesc;
                }
                // The check is recursive, so a top-level section also counts when any section
                // below it is EBRCB.
                var isEBRCBSection = IsEBRCBSection((ReportDoc2Section) cNode);
                if (isEBRCBSection && !IsEBRCBPrintable)
                    continue;

                // Only SDCP company types have such sections, and their boxes cannot be unchecked.
                if(IsSDCPSection((ReportDoc2Section)cNode))
                {
                    PrintSelectionItems.Add(
                        new CheckBoxController(descDisplayStr, true, id)
                        {
                            Tag = new PrintData
                            {
                                FullDataStr = sectionDescription,
                                Path = path,
                                IsSDCP = true
                            },
                            IsEnabled = false
                        }); // these are required, so they are always printed

                    continue; // this will never be added to the hidden by default selection list variable (_printSelectionsNotShown) so no need for the !ele.ExcludeFromParentSelectionList check below
                }

                if (IsClosingStatementSection((ReportDoc2Section)cNode) && 
                    (!_state.IsAvailable(AvailableEnum.ClosingStatement) || _model.EstData.EstimateDoc.Prm.ClosingStatement.Length <= 0))
                    continue;

                if (ExcludeFromSelectionList((ReportDoc2Section)cNode))
                {
                    _printSelectionsNotShown.Add(sectionDescription);
                    continue;
                }

                // The match ignores case. For example, a no-print entry of summary leaves a
                // section described as Summary unchecked.
                var wasInList = false;
                if (noPrintSet.Count != 0)
                {
                    if (noPrintSet.Any(estSetting => string.Compare(estSetting, englishUsDesc, StringComparison.CurrentCultureIgnoreCase) == 0))
                        wasInList = true;

                    // EBRCB boxes are disabled and visible only while checked. PrintEBRCB records
                    // whether the section starts selected.
                    var cb = new CheckBoxController(descDisplayStr, !wasInList, id) { Tag = new PrintData { FullDataStr = sectionDescription, Path = path }, IsEnabled = !isEBRCBSection};
                    PrintSelectionItems.Add(cb);
                    if (isEBRCBSection)
                    {
                        PrintEBRCB = (!wasInList);
                        _ebrcbController = cb;
                        _ebrcbController.IsVisible = PrintEBRCB;
                    }
                }
                else
                {
                    // With no stored no-print entries, every section starts checked.
                    var cb = new CheckBoxController(descDisplayStr, true, id) { Tag = new PrintData { FullDataStr = sectionDescription, Path = path }, IsEnabled = !isEBRCBSection };
                    PrintSelectionItems.Add(cb);
                    if (isEBRCBSection)
                    {
                        PrintEBRCB = true;
                        _ebrcbController = cb;
                        _ebrcbController.IsVisible = PrintEBRCB;
                    }
                }
            }

            // Its PrintOptionList supplies the translated texts for the Images and Sketch boxes.
            var imgOpts = new PrintOptionSelection();

            var printOptionList = imgOpts.PrintOptionList;

            // The images box appears only when the report offers images and the estimate has any.
            // It starts unchecked when the no-print set holds the literal Images.
            if (ReportProvidesImageOptions(rptDoc) && EstimateHasImages(_model.EstData.EstimateDoc))
            {
                PrintImages = !noPrintSet.Contains("Images");
                AddImagesCheckbox(rptDoc, printOptionList);
            }
            else
            {
                PrintImages = false;
            }

            // The sketch box keeps Sketch under culture "" and the translated text under the
            // current culture. SetSelection recognises the box by that "" text, so a translated
            // label still works.
            if (rptDoc.IncludbrimeRel && _model.EstData.SketchesExist)
            {
                var fullDataStr = new MultiLangString();
                var str = "Sketch";
                fullDataStr.SetString("", str);

                if (!SysLang.IsEnglishUS(_model.EstData.Translator.Culture))
                {
                    str = printOptionList.GetDisplayText(str);
                    fullDataStr.SetString(_model.EstData.Translator.Culture, str);
                }

                PrintSketchAtTheEnd = !noPrintSet.Contains("Sketch");
                PrintSelectionItems.Add(new CheckBoxController(str, PrintSketchAtTheEnd, "_cb_inclSketch"){Tag = new PrintData {FullDataStr = fullDataStr.ToString()}});
            }
            else
                PrintSketchAtTheEnd = false;
        }

        /// <summary>
        /// True when any of three sources holds images: estimate images, aerial images or line item
        /// images.
        /// </summary>
        private bool EstimateHasImages(EstimateDoc estimateDoc)
        {
            return estimateDoc.Images.Items.Count > 0
                   || estimateDoc.Info.AerialImages.Items.Count > 0
                   || estimateDoc.ItemImagesExist();
        }

        private bool ReportProvidesImageOptions(ReportDoc2 report)
        {
            return report.IncludeImages();
        }

        /// <summary>
        /// The stored print-option selections list sections not to print. GENERAL_REPORT ignores
        /// them and starts with everything checked. With no stored entries and profile code 6F,
        /// Recap By Category is added, so that section starts unchecked.
        /// </summary>
        private List<string> MakeNoPrintSet(ReportDoc2 report)
        {
            if (report.Name == "GENERAL_REPORT")
                return new List<string>();

            List<string> retVal = new List<string>();
            PrintOptionSettings printOptionsDoc = _model.EstData.EstimateDoc.Setting.PrintOpts;

            PrintOptionSelection curSelection;
            if (printOptionsDoc.GetFirst(out curSelection))
                do
                {
                    retVal.Add(curSelection.Desc);
                } while (printOptionsDoc.GetNext(ref curSelection));
            else if (_model.EstData.EstimateDoc.Info.ProfileCode == "6F")
                retVal.Add("Recap By Category");

            return retVal;
        }

        /// <summary>
        /// Same scheme as the sketch box: the English text under culture "", plus the translated
        /// text when the culture is not English US.
        /// </summary>
        private void AddImagesCheckbox(ReportDoc2 report, DbUIList printOptionList)
        {
            var fullDataStr = new MultiLangString();
            var str = "Images";
            fullDataStr.SetString("", str);

            if (!SysLang.IsEnglishUS(_model.EstData.Translator.Culture))
            {
                str = printOptionList.GetDisplayText(str);
                fullDataStr.SetString(_model.EstData.Translator.Culture, str);
            }

            PrintSelectionItems.Add(new CheckBoxController(str, PrintImages, "_cb_printImages"){Tag = new PrintData {FullDataStr = fullDataStr.ToString()}});
        }

        /// <summary>
        /// Run before printing. The three flags are reset, then rebuilt from the checked boxes:
        /// Images sets PrintImages, Sketch goes to HandlbrimeRel, and any other box adds its
        /// top-level section's node path. Hidden sections are always appended after the checked
        /// ones.
        /// </summary>
        internal void SetSelection(ReportDoc2 rptDoc, string reportName)
        {
            PrintSketchAtTheEnd = PrintEBRCB = PrintImages = false;
            _printSelections.Clear();

            foreach (CheckBoxController item in PrintSelectionItems.Where(item => item.IsChecked))
            {
                var printData = (PrintData) item.Tag;
                if (printData == null)
                    continue;

                var descStr = new MultiLangString(printData.FullDataStr).GetString("");
                if (descStr == "Images")
                    PrintImages = true;
                else if (descStr == "Sketch")
                    HandlbrimeRel(rptDoc, reportName, printData.FullDataStr);
                else
                    AddSectionToPrintSelectionList(rptDoc, reportName, printData.FullDataStr);
            }

            foreach (var section in _printSelectionsNotShown)
                AddSectionToPrintSelectionList(rptDoc, reportName, section);
        }

        /// <summary>
        /// If the ReportBody section has a child sketch section, the sketch prints as a normal
        /// section. Otherwise, or when there is no ReportBody, it prints at the end.
        /// </summary>
        private void HandlbrimeRel(ReportDoc2 rptDoc, string reportName, string sectionFullDesc)
        {
            // if there is no ReportBody section, we can't see if the sketch has its own child section
            var reportBodySection = rptDoc.Children.FirstOrDefault(child => child.Description == "ReportBody")?.Children;
            if (reportBodySection?.Select(child => child as ReportDoc2Section)?.Any(child => child != null && child.IsSketchSection) == true)
            {
                AddSectionToPrintSelectionList(rptDoc, reportName, sectionFullDesc);
                return;
            }

            PrintSketchAtTheEnd = true;
        }

        /// <summary>
        /// Sections found neither by report name nor by description are skipped. A selected section
        /// that is or contains an EBRCB section sets PrintEBRCB.
        /// </summary>
        private void AddSectionToPrintSelectionList(ReportDoc2 rptDoc, string reportName, string sectionFullDesc)
        {
            if (rptDoc == null)
                return;

            var topLevelSection = rptDoc.GetTopLevelSection(reportName, sectionFullDesc);
            if (topLevelSection != null)
            {
                if (IsEBRCBSection(topLevelSection))
                    PrintEBRCB = true;

                _printSelections.Add(Jalterel.Core.Report.ReportDocExt.GetNodePath(topLevelSection));
            }
        }

        /// <summary>
        /// The stored list holds sections not to print. A checked box removes its matching entry,
        /// and an unchecked box with no entry adds one. For example, unchecking Summary adds an
        /// entry with Desc Summary, and checking it later removes it. For profile 6F a checked
        /// Recap By Category keeps its entry. The additional options are saved last.
        /// </summary>
        public override void SaveSettings()
        {
            var printOpts = _model.EstData.EstimateDoc.Setting.PrintOpts;
            foreach (CheckBoxController item in PrintSelectionItems)
            {
                var found = false;
                var printData = (PrintData) item.Tag;
                if (printData == null)
                    continue;

                var descStr = new MultiLangString(printData.FullDataStr).GetString("");
                PrintOptionSelection curSelection;
                if (printOpts.GetFirst(out curSelection))
                {
                    do
                    {
                        if (string.Compare(curSelection.Desc, descStr, StringComparison.CurrentCultureIgnoreCase) == 0)
                        {
                            found = true;
                            if (item.IsChecked)
                            {
                                if (_model.EstData.EstimateDoc.Info.ProfileCode == "6F" &&
                                    string.Compare(descStr, "Recap By Category", StringComparison.CurrentCultureIgnoreCase) == 0)
                                    break;

                                printOpts.Remove(curSelection);
                                break;
                            }
                        }
                    } while (printOpts.GetNext(ref curSelection));
                }

                if (!found && !item.IsChecked)
                    printOpts.Add(new PrintOptionSelection { Desc = descStr });
            }

            SaveAdditionalOptions();
        }
        #endregion

        #region Print Selection Tree
        /// <summary>
        /// Depth-first search of the section and all its descendants. Null nodes, and children that
        /// are not sections, give false.
        /// </summary>
        [NoRes]
        public static bool IsEBRCBSection(ReportDoc2Section cNode)
        {
            if (cNode == null)
                return false;

            if (cNode.IsEBRCB)
                return true;

            foreach (var child in cNode.Children)
                if (IsEBRCBSection(child as ReportDoc2Section))
                    return true;

            return false;
        }

        /// <summary>
        /// Only SDCP company types have required sections. Those are matched by the two fixed
        /// names.
        /// </summary>
        private bool IsSDCPSection([NotNull]ReportDoc2Section cNode)
        {
            if (_state.CompanyType != CompanyTypeEnum.SDCP) 
                return false;

            var name = cNode.Name;
            return name == SDCP_CUST_COPY_SECTION_NAME || name == SDCP_CLAIM_REP_SECTION_NAME;
        }

        [NoRes]
        private static bool IsClosingStatementSection([NotNull] ReportDoc2Section ele)
        {
            var sectionName = ele.Name;
            return (sectionName == CLOSING_STMT_NAME);
        }

        [NoRes]
        private static bool ExcludeFromSelectionList([NotNull]ReportDoc2Section ele)
        {
            return ele.ExcludeFromParentSelectionList;
        }

        /// <summary>
        /// A section with no feature flag prints; one with a flag prints when the user's state has the feature and the
        /// section shows if it is available, or lacks it and the section shows if it is not. A flag with no direction, or
        /// one that names no AvailableEnum member, hides the section.
        /// </summary>
        private bool ShouldPrintSectionBasedOnFeatureFlag(ReportDoc2TokenBase node)
        {
            if (string.IsNullOrEmpty(node.FeatureFlag))
                return true;
            // The flag name is parsed into AvailableEnum ignoring case. For example, flag
            // closingstatement with ShowIfFeatureFlagIsAvailable false hides the section when that
            // feature is available.
            if (node.ShowIfFeatureFlagIsAvailable == null || !Enum.TryParse(node.FeatureFlag, true, out AvailableEnum feature))
                return false;
            bool showIfAvailable = (bool)node.ShowIfFeatureFlagIsAvailable;
            return _model.EstData.Xm8State.IsAvailable(feature) ? showIfAvailable : !showIfAvailable;
        }

        /// <summary>
        /// The print tab lists the report's sections from Jalterel.Core.Project's section tree of the template
        /// (the same TEMPLATE/S/T XML Core.Data's ReportDoc holds). Null for no report or XML it cannot read.
        /// </summary>
        internal static ReportDoc2 GetSectionTree(Core.Data.ReportDoc doc)
        {
            if (doc == null)
                return null;
            // The buffer is read as UTF-8 with byte-order-mark detection before parsing.
            using (var reader = new System.IO.StreamReader(new System.IO.MemoryStream(doc.SaveDocToBuffer()), System.Text.Encoding.UTF8, true))
            {
                return ReportDoc2.FromXmlString(reader.ReadToEnd());
            }
        }
        #endregion
        
        #region Private methods
        /// <summary>
        /// The model loads the settings first; the presenter then copies the flag and text. The
        /// Select setters act only on a real change and then enable or disable the matching picker
        /// command.
        /// </summary>
        private void GetCoverageSettings()
        {
            _model.GetCoverageSettings();
            SelectCoverages = _model.CoverageTypesSelect;
            CoveragesText = _model.CoveragesText;
        }

        /// <summary>
        /// Stores the model's current coverage selection in the estimate settings.
        /// </summary>
        public void SaveCoverageSettings()
        {
            _model.SaveCoverageSettings();
        }

        private void GetActivitySettings()
        {
            _model.GetActivitySettings();
            SelectActivities = _model.PrintActivitiesSelect;
            ActivitiesText = _model.ActivitiesText;
        }

        private void GetCategorySettings()
        {
            _model.GetCategorySettings();
            SelectCategories = _model.PrintCategoriesSelect;
            CategoriesText = _model.CategoriesText;
        }
        #endregion

        #region public methods

        /// <summary>
        /// Picks the snapshot from the baseline or the comparison list. The current estimate's data
        /// is used for a baseline or when the comparison estimate is the open one; otherwise the
        /// comparison estimate is loaded by name, and a failure returns false. Key -1, the
        /// none/current entry, returns that data as is. Otherwise the snapshot's XSS attachment is
        /// loaded into new data, and the result of that load is returned.
        /// </summary>
        public bool GetSnapshotEstData(bool baseline, [CanBeNull] out EstData estData)
        {
            var snapshot = baseline ? BaselineItems[SelectedBaseline] : ComparisonSnapshotItems[ComparisonSnapshotSelectedIndex];
            EstData estData1 = new EstData(_model.State);
            var estimate = ComparisonItems[ComparisonSelectedIndex];
            if (estimate.Equals(_model.EstData.EstimateDoc.Info.ProjCode) | baseline)
                estData1 = _model.EstData;
            else
            {
                string outMsg;
                if (_model.EstData.Xm8State.Xm8Tables.Estimate.SelectDoc(_model.EstData.EstimateDoc.Info.ProfileCode,
                    estimate, estData1.EstimateDoc, true, out outMsg) == false)
                {
                    {
                        estData = null;
                        return false;
                    }
                }
            }
            if (snapshot.Key == -1)
            {
                estData = estData1;
                return true;
            }
            ProjectSnapshotDoc doc;
            if (estData1.EstimateDoc.Get(snapshot.Key, out doc))
            {
                // An absent attachment cache is created before the snapshot attachment is read.
                bool clearCache = (estData1.AttachmentCache == null);
                if (clearCache) //must first create attachment cache
                    estData1.InitXSSCache(true);
                var x = estData1.GetAttachmentSync(doc.ProjectFile.XssFileName);
                if (clearCache)
                    estData1.InitXSSCache(true);
                if (x != null)
                {
                    estData = new EstData(estData1.Xm8State);
                    return estData.EstimateDoc.Load(x, true);
                }
            }
            // Reached when the snapshot ID is not found or its attachment could not be read.
            estData = null;
            return false;
        }
        /// <summary>
        /// When the orientation choice is hidden, the caller's default is kept.
        /// </summary>
        public PaperOrientation GetOrientation(PaperOrientation defaultOrient)
        {
            var retVal = defaultOrient;
            if (OrientationVisible)
                retVal = IsPortrait ? PaperOrientation.Portrait : PaperOrientation.Landscape;
            return retVal;
        }

        /// <summary>
        /// Buttons are enabled when at least one checked box carries PrintData and is not an SDCP
        /// section. For example, a list where only the locked SDCP boxes are checked disables them.
        /// An empty list enables them unless the overlay is shown.
        /// </summary>
        public void SetButtonsEnabled()
        {
            bool any =  
                PrintSelectionItems
                .Where(printSelectionItem => printSelectionItem != null)
                .Select(printSelectionItem => new {printSelectionItem, tag = printSelectionItem.Tag as PrintData})
                .Where(a => a.tag != null)
                .Where(a => !a.tag.IsSDCP)
                .Where(a => a.printSelectionItem.IsChecked)
                .Select(a => a.printSelectionItem)
                .Any();
            if (!any && PrintSelectionItems.Count == 0 && !IsOverlayVisible)
                any = true;
            SetButtonsEnabled(any);
        }

        /// <summary>
        /// A button the owner has not assigned is skipped.
        /// </summary>
        public void SetButtonsEnabled(bool any)
        {
            if (ViewButton != null)
                ViewButton.IsEnabled = any;
            if (PrintButton != null)
                PrintButton.IsEnabled = any;
            if (ExportButton !=null)
                ExportButton.IsEnabled = any;
            if (ExportButtonList != null)
                ExportButtonList.IsEnabled = any;
            if (UploadButton != null)
                UploadButton.IsEnabled = any;
        }

        /// <summary>
        /// Dialog buttons
        /// </summary>
        internal ButtonController ViewButton { get; set; }
        internal ButtonController PrintButton { get; set; }
        internal ButtonController ExportButton { get; set; }
        internal ButtonController ExportButtonList { get; set; }
        internal ButtonController UploadButton { get; set; }
        #endregion

        #region Commands
        /// <summary>
        /// Resequence line numbers.
        /// </summary>
        public RelayCommandBase ResequenceLineNumbersCommand { get; private set; }
        public RelayCommandBase SelectDeselectCommand { get; private set; }
        public RelayCommandBase EditFilterCommand { get; private set; }
        public RelayCommandBase CoveragesCommand { get; private set; }
        public RelayCommandBase CategoriesCommand { get; private set; }
        public RelayCommandBase ActivityCommand { get; private set; }
        public RelayCommandBase ScenarioCommand { get; private set; }
        public RelayCommandBase ComparisonEstimateSLCommand { get; private set; }
        #endregion

        #region Command Implementation

        /// <summary>
        /// Renumbers the line items, then refreshes line item views through the UI exchange and the
        /// estimate messenger when an exchange exists. LIResequenced stays true for the rest of the
        /// presenter's life.
        /// </summary>
        private void OnResequenceLineNumbers()
        {
            IsBusy = true;
            _model.EstData.ResequenceLineNumbers();

            if (_model.EstData.UIExchange != null)
            {
                _model.EstData.UIExchange.EDCommRefreshLineItems();
                EstimateMessenger.GetMessenger(_model.EstData).Send(new XCRefreshLineItemsMessage());
            }
            IsBusy = false;
            ShowMessageBox(MessageType.Info, RS.RESEQUENCE_DONE, new MessageBoxInfo
            {
                Title = RS.RESEQUENCE_DONE,
                DefButton = DefaultButton.Button1,
            });

            LIResequenced = true;
            EventHandler handlers = LineItemsResequenced;
            if (handlers != null)
                handlers(null, EventArgs.Empty);
        }

        public bool LIResequenced { get; private set; }

        /// <summary>
        /// Asks the user data table for this user's saved tag filter entries. The result only tells
        /// the dialog model whether any exist.
        /// </summary>
        private void OnEditFilter()
        {
            var state = _model.State;
            var tb = state.CoreTables.UserData;

            var key = new UserDataFilter(state.Instance, state.UserXid, true, state.UserCode, UserDataType.TagFilterData, (string)null);
            ((IBasicTableAsync<UserDataFilter, UserDataKey, UserData2SelectionItem, UserDataData>) tb).GetSelectionItemsAsync(
                key, OnEditFilterFinish);
        }

        /// <summary>
        /// The three texts and the marked categories are copied before the dialog opens, so Cancel
        /// can restore them. The picker events of the filter dialog are routed to this presenter's
        /// pickers, and all are detached when the dialog closes.
        /// </summary>
        private void OnEditFilterFinish(List<UserData2SelectionItem> result)
        {
            var m = new FilterDlgModel(_model.State, result != null && result.Count > 0);

            _filterPres = new FilterDlgPresenter(m)
            {
                ActivitiesFiltered = _model.EstData.EstimateDoc.Setting.PrintActivities.Select,
                CategoriesFiltered = _model.EstData.EstimateDoc.Setting.PrintCategories.CategorySelect,
                CoveragesFiltered = _model.EstData.EstimateDoc.Setting.CoverageTypes.CoverageSelect,
                ListAvailableTags = _model.EstData.GetListAllTags(),
                SortByTag = _model.EstData.EstimateDoc.Setting.PrintFilters.SortByTagName,
                SortTags = _model.EstData.GetUniqueTagNames(),
                ActsText = ActivitiesText,
                CatsText = CategoriesText,
                CovsText = CoveragesText,
            };

            _filterPres.CoverageFilterChanged += OnCoverageFilterChanged;
            _filterPres.CoverageSLClicked += OnCoverageSLClick;
            _filterPres.CategorySLClicked += OnCategoriesClick;
            _filterPres.CategoryFilterChanged += OnCategoryFilterChanged;
            _filterPres.ActivitySLClicked += OnActivityClick;
            _filterPres.HideActivityFilter(_hideActivityFilter);
            _filterPres.HideCats(_hideCategories);
            var sfActsSave = ActivitiesText;
            var sfCatsSave = CategoriesText;
            var sfCovsSave = CoveragesText;
            // A copy is taken because the category picker may replace the model's list while the
            // dialog is open.
            var markedCatsSave = _model.MarkedCats.ToList();

            _filterPres.WindowClosedEvent += returnedModel =>
            {
                // OK stores the dialog's tag filters and sort tag, then rebuilds the description.
                if (_filterPres != null && _filterPres.DialogResult == true)
                {
                    _model.EstData.EstimateDoc.Setting.PrintFilters.TagFilters = _filterPres.TagFilters;
                    _model.EstData.EstimateDoc.Setting.PrintFilters.SortByTagName = returnedModel.SortByTagSelectedItem;
                    SetFilterDescription();
                }
                else
                {
                    // On cancel the texts and marked categories are put back, and the restored
                    // categories are saved again.
                    CategoriesText = sfCatsSave;
                    CoveragesText = sfCovsSave;
                    ActivitiesText = sfActsSave;
                    _model.MarkedCats.Clear();
                    foreach (var s in markedCatsSave)
                        _model.MarkedCats.Add(s);
                    _model.SaveCategorySettings();
                }

                _filterPres.CoverageFilterChanged -= OnCoverageFilterChanged;
                _filterPres.CoverageSLClicked -= OnCoverageSLClick;
                _filterPres.CategorySLClicked -= OnCategoriesClick;
                _filterPres.CategoryFilterChanged -= OnCategoryFilterChanged;
                _filterPres.ActivitySLClicked -= OnActivityClick;
                _filterPres = null;
            };

            // Invoked directly, so the owner must assign ShowEditFilter before the command can
            // run.
            ShowEditFilter(_filterPres);
        }

        public TagFilterCollection GetTagFilters()
        {
            return _model.EstData.EstimateDoc.Setting.PrintFilters.TagFilters;
        }

        /// <summary>
        /// Only enabled boxes with PrintData change, so the locked SDCP and EBRCB boxes keep their
        /// state. The buttons follow the chosen value directly: deselect all disables them, which
        /// agrees with SetButtonsEnabled since no unlocked box stays checked.
        /// </summary>
        private void SelectDeselectAll(bool select)
        {
            foreach (var printSelectionItem in PrintSelectionItems
                .Select(printSelectionItem => new { printSelectionItem, printData = (PrintData)printSelectionItem.Tag })
                .Where(a => a.printData != null && a.printSelectionItem.IsEnabled)
                .Select(a => a.printSelectionItem))
            {
                printSelectionItem.IsChecked = select;
            }
            SetButtonsEnabled(select);
        }
        #endregion
        #region Coverage Filter
        private void OnCoverageSLClick()
        {
            // MUST get variable ref not value ref because we touch the contents below which will save the
            // contents, but they must be visible to the PrintReportFunc who is looking at the variable 
            // not the contents of the variable..., yeah.
            CoveragePrintFilters covs = _allowSelectSublimits
                                     ? _model.Coverages
                                     : _model.CoveragesWithoutSublimits;
            // Only base coverages, those with no additional coverage type, are offered and
            // pre-marked.
            var coveragesToShow = new List<CoverageData>();
            foreach (CoveragePrintFilter tCov in covs)
                if (tCov.AdditionalCoverageType == AdditionalCovType.None)
                    coveragesToShow.Add(new CoverageData(tCov.CovName, tCov.CovType));

             var markedCovs = new List<string>();
             if (_model.MarkedCoverages != null)
                foreach (CoveragePrintFilter t in _model.MarkedCoverages)
                    if (t.AdditionalCoverageType == AdditionalCovType.None)
                        markedCovs.Add(t.CovName);
            FinishOnCoverageSLClick(coveragesToShow, markedCovs);
        }

        /// <summary>
        /// Keeps the coverage selection flag in step with the filter dialog's check box.
        /// </summary>
        private void OnCoverageFilterChanged()
        {
            if (_filterPres != null)
                SelectCoverages = _filterPres.CovsSelChecked;
        }

        /// <summary>
        /// The picker hides inactive entries and is single- or multi-select according to
        /// _multiSelectCovs. OK stores the chosen coverages, reloads the flag and text, and passes
        /// the text to an open filter dialog.
        /// </summary>
        private void FinishOnCoverageSLClick(List<CoverageData> covs, List<string> markedCovs)
        {
            var cslp = new CoverageSLPresenter(new CoverageSLModel(covs, _model.EstData, markedCovs, _multiSelectCovs, _model.State, SmartListModel.SLFlags.HIDE_INACTIVES));
            cslp.WindowClosedEvent += returnedModel => {if (returnedModel.DialogResult == Result.OK) {
                            _model.SetCoverages(returnedModel.GetSelectedCoverageData().ToArray());
                            GetCoverageSettings();
                            if (_filterPres != null)
                                _filterPres.CovsText = CoveragesText;
                        }
                        };
            ShowCoverageSL(cslp);
        }
        #endregion
        #region Categories Filter

        /// <summary>
        /// The model's category settings are reloaded first so the picker starts from the current
        /// marks. An accepted picker stores the selection and refreshes the text.
        /// </summary>
        private void OnCategoriesClick()
        {
            _model.GetCategorySettings();
            CatSLPresenter csp = new CatSLPresenter(
                new CatSLModel(_model.Cats, _model.MarkedCats, _model.State));
            csp.WindowClosedEvent += returnedModel =>
            {
                if (returnedModel.DialogAccepted)
                {
                    var selected = returnedModel.GetSelectedRows().Select(row => row as CatSLModelRow).ToList(); // Is maybe null.
                    _model.SetCategories(selected);
                    GetCategorySettings();
                    if (_filterPres != null)
                        _filterPres.CatsText = CategoriesText;
                }
                
            };
            ShowCategoriesSL(csp);
        }

        /// <summary>
        /// Keeps the category selection flag in step with the filter dialog's check box.
        /// </summary>
        private void OnCategoryFilterChanged()
        {
            if (_filterPres != null)
                SelectCategories = _filterPres.CatsSelChecked;
        }
        #endregion

        #region Activity Filter
        /// <summary>
        /// An accepted picker replaces the marked activities, writes them into the settings, and
        /// refreshes the flag and text.
        /// </summary>
        private void OnActivityClick()
        {
            ActivitySLPresenter asp = new ActivitySLPresenter(new ActivitySLModel(_model.LegalActivities, _model.MarkedActivities, _model.State ));
            asp.WindowClosedEvent += (returnedModel) =>
                               {
                                    if (returnedModel.DialogAccepted)
                                    {
                                        _model.MarkedActivities = returnedModel.GetSelectedActivites();
                                        UpdateActivities();
                                        GetActivitySettings();
                                        if (_filterPres != null)
                                            _filterPres.ActsText = ActivitiesText;
                                    }
                                };
            ShowActivitySL(asp);
        }

        /// <summary>
        /// Select is on only when at least one activity is marked. For example, an empty pick turns
        /// it off and stores an empty list.
        /// </summary>
        private void UpdateActivities()
        {
            _model.EstData.EstimateDoc.Setting.PrintActivities.Select = (_model.MarkedActivities.Count > 0);
            _model.EstData.EstimateDoc.Setting.PrintActivities.PutSelectedActivities(new KeyList(_model.MarkedActivities));
        }
        #endregion
        #region Scenario Filter
        /// <summary>
        /// OK with at least one code takes the first code, and No clears the scenario. Any other
        /// result leaves it unchanged.
        /// </summary>
        private void OnScenarioSLClick()
        {
            ScenarioSLPresenter ssp = new ScenarioSLPresenter(new ScenarioSLModel(_model.EstData, true));

            ssp.WindowClosedEvent += (returnedModel) =>
                                {
                                    if (returnedModel.DialogResult == Result.OK &&
                                        returnedModel.SelectedCodes.Length > 0)
                                    {
                                        SelectedScenario = returnedModel.SelectedCodes[0];
                                    }
                                    if (returnedModel.DialogResult == Result.No)
                                    {
                                        SelectedScenario = null;
                                    }
                                };

            ShowScenarioSL(ssp);
        }
        #endregion

        #region Comparison Estimate SL
        /// <summary>
        /// The picker lists estimates of the current profile only. IsBusy is cleared whatever the
        /// load result.
        /// </summary>
        private void OnComparisonEstimateSLClick()
        {
            var presenter = new EstimateProfileSLPresenter(new EstimateProfileSLModel(_state, new[]{_model.EstData.EstimateDoc.Info.ProfileCode}));
            presenter.WindowClosedEvent += returnedModel =>
                               {
                                   if (returnedModel.DialogResult == Result.OK && returnedModel.GetSelectedRows().Count > 0)
                                   {
                                       IsBusy = true;
                                       FillComparisonEstimateAsync(returnedModel.SelectedEstimateName, returnedModel.SelectedProfileCode, false, b =>
                                       {
                                           IsBusy = false;
                                       });
                                   }
                               };

            ShowEstimateProfileSL(presenter);
        }

        /// <summary>
        /// The open estimate is used from memory and succeeds at once. Any other estimate is
        /// checked for a lock first, because it may be open by another user; locked gives false,
        /// with an error box only when defaultSetting is false. The state then switches to the
        /// estimate's profile, the estimate is loaded, and the comparison lists are filled. The
        /// original profile code is captured so the finally block switches the state back.
        /// </summary>
        private void FillComparisonEstimateAsync(string estimateName, string estimateProfile, bool defaultSetting, Action<bool> onComplete)
        {
            if (estimateName == _model.EstData.EstimateDoc.Info.ProjCode)
            {
                FillComparisonItems(_model.EstData.EstimateDoc);
                SetComparisonEstimate(estimateName);
                onComplete(true);
                return;
            }
            //because we are preloading these w/o open estimate, must check if from other user
            _state.Xm8Tables.Estimate.IsLockedAsync(estimateProfile, estimateName, LockTypeEnum.None, islocked =>
            {
                if(islocked)
                {
                    if (!defaultSetting)
                        ShowMessageBox(MessageType.Error, RS.EM_PROJ_IN_USE);
                    onComplete(false);
                    return;
                }
                var origProfileCode = _state.ProfileCode;                
                _state.ChangeProfileAsync(estimateProfile, result =>
                {
                    try
                    {
                        if (string.IsNullOrEmpty(result))
                        {
                            EstData estimateData = new EstData(_state);
                            _state.Xm8Tables.Estimate.SelectEstimateDocAsync(estimateData.EstimateDoc, estimateName,
                                estimateProfile, true,
                                (success, estimateDoc, reason) =>
                                {
                                    if (!success)
                                    {
                                        if (!defaultSetting)
                                        {
                                            ShowMessageBox(MessageType.Error,
                                                RS.EM_CANT_LOAD_PROJ_REASON(reason));
                                            onComplete(false);
                                        }
                                        return;
                                    }
                                    FillComparisonItems(estimateDoc);
                                    SetComparisonEstimate(estimateName);
                                    onComplete(true);
                                });
                        }
                    }
                    finally
                    {
                        _state.ChangeProfileAsync(origProfileCode, _ => { });
                    }
                });
            });
        }

        /// <summary>
        /// Takes items from the front of the list, so the caller's list shrinks, and skips the open
        /// estimate. It stops at the first estimate that loads. For example, with [open, A locked,
        /// B] it skips the open one, fails on A and loads B, then reports true. An exhausted list
        /// reports false.
        /// </summary>
        private void FillComparisonEstimatesAsync(bool defaultSetting, List<EstimateSelectionItem> items, Action<bool> onComplete)
        {
            if (items.Count > 0)
            {
                EstimateSelectionItem item = items[0];
                items.Remove(items[0]);
                if (item.Name != _model.EstData.EstimateDoc.Info.ProjCode)
                {
                    FillComparisonEstimateAsync(item.Name, _state.CoreTables.ProfileMethods.GetProfileCode(Language.ProfileNameFromDisplay(item.Profile)), defaultSetting, defaultSet =>
                    {
                        if (defaultSet)
                        {
                            onComplete(true);
                            return;
                        }
                        FillComparisonEstimatesAsync(defaultSetting, items, onComplete);
                    });
                }
               else
                    FillComparisonEstimatesAsync(defaultSetting, items, onComplete);
            }
            else
                onComplete(false);  //didn't find it
        }
        /// <summary>
        /// With addNoneOption a key -1 entry sits at index 0 and is selected. The snapshots follow
        /// in stored order, so without that entry a list index equals the snapshot index.
        /// </summary>
        private void FillBaselineItems(bool addNoneOption)
        {
            if (BaselineItems == null)
                BaselineItems = new ObservableCollection<KeyValuePair<int, string>>();
            BaselineItems.Clear();
            if (addNoneOption)
            {
                BaselineItems.Add(new KeyValuePair<int, string>(-1, RS.NONE_CURRENT)); //pretends we have -1 value for no baseline at first
                SelectedBaseline = 0;
            }
            for (int i = 0; i < _model.EstData.EstimateDoc.ProjectSnapshots.Count; i++)
            {
                BaselineItems.Add(new KeyValuePair<int, string>(_model.EstData.EstimateDoc.ProjectSnapshots[i].ID, 
                    _model.EstData.EstimateDoc.ProjectSnapshots[i].Name));
            }
        }

        /// <summary>
        /// The none entry is always first and selected, followed by the estimate's snapshots.
        /// </summary>
        private void FillComparisonItems(EstimateDoc estimateDoc)
        {
            if (ComparisonSnapshotItems == null)
                ComparisonSnapshotItems = new ObservableCollection<KeyValuePair<int, string>>();
            ComparisonSnapshotItems.Clear();
            ComparisonSnapshotItems.Add(new KeyValuePair<int, string>(-1, RS.NONE_CURRENT)); //pretends we have -1 value for no baseline at first
            ComparisonSnapshotSelectedIndex = 0;

            for (int i = 0; i < estimateDoc.ProjectSnapshots.Count; i++)
            {
                ComparisonSnapshotItems.Add(new KeyValuePair<int, string>(estimateDoc.ProjectSnapshots[i].ID,
                    estimateDoc.ProjectSnapshots[i].Name));
            }
        }

        /// <summary>
        /// The comparison list always holds just the one chosen estimate, selected.
        /// </summary>
        private void SetComparisonEstimate(string estimateName)
        {
            if (ComparisonItems == null)
                ComparisonItems = new ObservableCollection<string>();
            ComparisonItems.Clear();
            ComparisonItems.Add(estimateName);
            ComparisonSelectedIndex = 0;
        }

        /// <summary>
        /// Both comparison templates show the baseline and comparison choices and hide the filter
        /// and options group. YearToYear starts with baseline none, looks for another estimate of
        /// the same profile that loads, and falls back to the open estimate.
        /// StandardBaselineComparison uses the default baseline snapshot and compares with the open
        /// estimate. Other templates hide both choices and complete at once.
        /// </summary>
        private void GetComparisonReportSettingsAsync(TemplateTypeEnum templateType, Action onComplete)
        {
            if (templateType == TemplateTypeEnum.YearToYear || templateType == TemplateTypeEnum.StandardBaselineComparison)
            {
                ComparisonVisible = true;
                BaselineVisible = true;
                FilterVisible = false;
                AdditionalOptionsGroupVisible = false;    
                BaseLineEstimate = _model.EstData.EstimateDoc.Info.ProjCode;
                if (templateType == TemplateTypeEnum.YearToYear)
                {
                    ComparisonEstimateEnabled = true;
                    FillBaselineItems(true);
                    SelectedBaseline = 0;
                    var estimateProfiles = new[] { _model.EstData.EstimateDoc.Info.ProfileCode };
                    EstData.GetEstimatesAsync(_state, estimateProfiles, items => FillComparisonEstimatesAsync(false, items, defaultSet =>
                    {
                        if (!defaultSet)
                        {
                            FillComparisonEstimateAsync(_model.EstData.EstimateDoc.Info.ProjCode, _model.EstData.EstimateDoc.Info.ProfileCode, true, b => onComplete());
                            return;
                        }
                        onComplete();
                    }));
                }
                else if (templateType == TemplateTypeEnum.StandardBaselineComparison)
                {
                    ComparisonEstimateEnabled = false;
                    FillBaselineItems(false);
                    // With no none entry, a snapshot index is also its index in BaselineItems. A
                    // result of -1 keeps the current selection.
                    var index = _model.EstData.EstimateDoc.ProjectSnapshots.GetDefaultBaselineSnapshotIndex();
                    if (index != -1)
                        SelectedBaseline = index;
                    FillComparisonEstimateAsync(_model.EstData.EstimateDoc.Info.ProjCode, _model.EstData.EstimateDoc.Info.ProfileCode, true, b => onComplete());
                }
            }
            else
            {
                BaselineVisible = false;
                ComparisonVisible = false;
                onComplete();
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Filled only by SetSelection, so it reflects the boxes as of the last call.
        /// </summary>
        public List<string> PrintSelections
        {
            get { return _printSelections; }
        }

        /// <summary>
        /// Setting it shows and enables the current EBRCB box, if one exists. SetupPrintSelections
        /// reads the flag to decide whether EBRCB sections are listed at all.
        /// </summary>
        internal bool IsEBRCBPrintable
        {
            get { return _isEBRCBPrintable; }
            set 
            { 
                _isEBRCBPrintable = value; 
                if (_ebrcbController != null)
                {
                    _ebrcbController.IsVisible = true;
                    _ebrcbController.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// SetupPrintSelections gives these their first values, and SetSelection works them out
        /// again from the checked boxes.
        /// </summary>
        internal bool PrintImages { get; private set; }
        internal bool PrintSketchAtTheEnd { get; private set; }

        public bool PrintEBRCB { get; private set; }

        /// <summary>
        /// Returns TemplateType, which is what Print Options knows about.
        /// Sets the TemplateType, which is what Print Options knows about.
        /// </summary>
        public TemplateTypeEnum ReportTemplateType
        {
            get { return _model.TemplateType; }
            set { _model.TemplateType = value; }
        }

        /// <summary>
        /// CCFDChanged is raised only when the value actually changes.
        /// </summary>
        public bool IsCCFD
        {
            get { return _isCCFD; }
            set
            {
                if (_isCCFD != value)
                {
                    _isCCFD = value;
                    var handlers = CCFDChanged;
                    if (handlers != null)
                        handlers(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler CCFDChanged;

        internal bool IsOverlayVisible { get; set; }

        /// <summary>
        /// Notifies on every set, even when the value is unchanged.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnChange(() => IsBusy);
            }
        }
        #region Payments

        public bool PaymentsVisible
        {
            get { return _paymentsVisible; }
            set
            {
                _paymentsVisible = value;
                OnChange(() => PaymentsVisible);
            }
        }

        public ObservableCollection<PaymentListRow> PaymentsList { get; private set; }
        public int SelectedPaymentIndex { get; set; }
        /// <summary>
        /// Reads the row at SelectedPaymentIndex, which InitializePaymentsList sets to 0 when rows
        /// exist.
        /// </summary>
        public IPTPaymentDoc SelectedPayment
        {
            get { return PaymentsList[SelectedPaymentIndex].Payment; }
        }
        #endregion

        #region Activity Properties
        /// <summary>
        /// The text lives on the model, so the model's Get*Settings calls and this property share
        /// one value.
        /// </summary>
        public string ActivitiesText
        {
            get { return _model.ActivitiesText; }
            set
            {
                _model.ActivitiesText = value;
                OnChange(() => ActivitiesText);
            }
        }
        
        /// <summary>
        /// Backed by the estimate settings themselves. A real change also enables or disables
        /// ActivityCommand; the coverage and category properties below work the same way.
        /// </summary>
        public bool SelectActivities
        {
            get { return _model.EstData.EstimateDoc.Setting.PrintActivities.Select; }
            set
            {
                if (value != _model.EstData.EstimateDoc.Setting.PrintActivities.Select)
                {
                    _model.EstData.EstimateDoc.Setting.PrintActivities.Select = value;
                    OnChange(() => SelectActivities);
                    ActivityCommand.IsEnabled = value;
                }
            }
        }

        /// <summary>
        /// Only this presenter changes visibility; the view binds to the notification.
        /// </summary>
        public bool ActivitiesVisible
        {
            get { return _activitiesVisible; }
            private set
            {
                _activitiesVisible = value;
                OnChange(() => ActivitiesVisible);
            }
        }
        #endregion

        #region Coverage Properties
        /// <summary>
        /// Text shown for the coverage selection, kept on the model.
        /// </summary>
        public string CoveragesText
        {
            get { return _model.CoveragesText; }
            set
            {
                _model.CoveragesText = value;
                OnChange(() => CoveragesText);
            }
        }

        public bool SelectCoverages
        {
            get { return _model.EstData.EstimateDoc.Setting.CoverageTypes.CoverageSelect; }
            set
            {
                if (value != _model.EstData.EstimateDoc.Setting.CoverageTypes.CoverageSelect)
                {
                    _model.EstData.EstimateDoc.Setting.CoverageTypes.CoverageSelect = value;
                    OnChange(() => SelectCoverages);
                    CoveragesCommand.IsEnabled = value;
                }
            }
        }

        public bool CoveragesVisible
        {
            get { return _coveragesVisible; }
            private set
            {
                _coveragesVisible = value;
                OnChange(() => CoveragesVisible);
            }
        }

        #endregion

        #region Category properties
        /// <summary>
        /// Text shown for the category selection, kept on the model.
        /// </summary>
        public string CategoriesText
        {
            get { return _model.CategoriesText; }
            set
            {
                _model.CategoriesText = value;
                OnChange(() => CategoriesText);
            }
        }

        public bool SelectCategories
        {
            get { return _model.EstData.EstimateDoc.Setting.PrintCategories.CategorySelect; }
            set
            {
                if (value != _model.EstData.EstimateDoc.Setting.PrintCategories.CategorySelect)
                {
                    _model.EstData.EstimateDoc.Setting.PrintCategories.CategorySelect = value;
                    OnChange(() => SelectCategories);
                    CategoriesCommand.IsEnabled = value;
                }
            }
        }

        public bool CategoriesVisible
        {
            get { return _categoriesVisible; }
            private set
            {
                _categoriesVisible = value;
                OnChange(() => CategoriesVisible);
            }
        }
        #endregion

        /// <summary>
        /// Index into ComparisonSnapshotItems used by GetSnapshotEstData. 0 is the none entry.
        /// </summary>
        public int ComparisonSnapshotSelectedIndex
        {
            get { return _comparisonSnapshotSelectedIndex; }
            set
            {
                _comparisonSnapshotSelectedIndex = value;
                OnChange(() => ComparisonSnapshotSelectedIndex);
            }
        }

        /// <summary>
        /// Index into ComparisonItems. SetComparisonEstimate always sets it to 0.
        /// </summary>
        public int ComparisonSelectedIndex
        {
            get { return _comparisonSelectedIndex; }
            set
            {
                _comparisonSelectedIndex = value;
                OnChange(() => ComparisonSelectedIndex);
            }
        }
        #region Filter properties
        /// <summary>
        /// A real change enables or disables the edit command, stores FilterSelected and notifies
        /// both Filtered and NotFiltered. Turning it off also clears the whole filter.
        /// </summary>
        public bool Filtered
        {
            get { return _filtered; }
            set
            {
                if (value != _filtered)
                {
                    _filtered = value;
                    EditFilterCommand.IsEnabled = value;
                    _model.EstData.EstimateDoc.Setting.PrintFilters.FilterSelected = value;
                    OnChange(() => Filtered);
                    OnChange(() => NotFiltered);
                    if (!_filtered)
                        ClearFilter();
                }
            }
        }

        public bool NotFiltered { get { return !_filtered; } }

        public bool FilterVisible
        {
            get { return _filterVisible; }
            private set
            {
                _filterVisible = value;
                OnChange(() => FilterVisible);
            }
        }

        public string FilterDescription { get; private set; }
        
        /// <summary>
        /// The sort tag, when set, adds a sort-by phrase. For example, a sort tag Room gives the
        /// filter text, a space, then RS.PRINT_UI_SORT_BY applied to Room.
        /// </summary>
        private void SetFilterDescription()
        {
            var filterDesc = _model.EstData.EstimateDoc.Setting.PrintFilters.TagFilters.GetDescriptiveText(_model.EstData.Translator);
            var sortByTag = _model.EstData.EstimateDoc.Setting.PrintFilters.SortByTagName;
            FilterDescription = sortByTag.Length > 0
                                    ? String.Format("{0} {1}", filterDesc, RS.PRINT_UI_SORT_BY(sortByTag))
                                    : filterDesc;

            OnChange(() => FilterDescription);
        }

        /// <summary>
        /// Resets the stored tag filter and sort tag, and turns off all three selections, which
        /// also disables their picker commands.
        /// </summary>
        public void ClearFilter()
        {
            _model.EstData.EstimateDoc.Setting.PrintFilters.FilterSelected = false;
            _model.EstData.EstimateDoc.Setting.PrintFilters.TagFilters = new TagFilterCollection();
            _model.EstData.EstimateDoc.Setting.PrintFilters.SortByTagName = string.Empty;
            SelectCategories = false;
            SelectCoverages = false;
            SelectActivities = false;
            FilterDescription = "";
            OnChange(() => FilterDescription);
        }
        #endregion

        #region Paper type Properties

        public bool PaperTypesVisible
        {
            get { return _paperTypesVisible; }
            set
            {
                _paperTypesVisible = value;
                OnChange(() => PaperTypesVisible);
            }
        }

        /// <summary>
        /// A null value is ignored. Any other value is stored on the model and in the print
        /// settings.
        /// </summary>
        public LetterHeadEnum? PaperType
        {
            get { return _model.PaperType; }
            set
            {
                if (!value.HasValue)
                    return;

                _model.PaperType = value.Value;
                _model.EstData.EstimateDoc.Setting.PrintOpts.PaperTypeSetting = value.Value;
                OnChange(() => PaperType);
            }
        }
        #endregion

        #region Additional options

        /// <summary>
        /// Standard option boxes of the current report. Each box is watched by
        /// OnAdditionalOptionChanged until ClearAdditionalOptions runs.
        /// </summary>
        public ObservableCollection<CheckBoxController> AdditionalOptionsItems { get; private set; }

        public bool AdditionalOptionsVisible
        {
            get { return _additionalOptionsVisible; }
            private set
            {
                _additionalOptionsVisible = value;
                OnChange(() => AdditionalOptionsVisible);
            }
        }

        #endregion

        #region Baseline, Compare With Properties
        
        /// <summary>
        /// Name of the open estimate while a comparison template is shown.
        /// </summary>
        public string BaseLineEstimate
        {
            get { return _baseLineEstimate; }
            set
            {
                _baseLineEstimate = value;
                OnChange(() => BaseLineEstimate);
            }
        }

        private string _baseLineEstimate;

        public bool BaselineVisible
        {
            get { return _baselineVisible; }
            set
            {
                _baselineVisible = value;
                OnChange(() => BaselineVisible);
            }
        }

        public ObservableCollection<KeyValuePair<int, string>> BaselineItems
        {
            get { return _baseLineItems; }
            set
            {
                _baseLineItems = value;
                OnChange(() => BaselineItems);
            }
        }

        /// <summary>
        /// Index into BaselineItems that GetSnapshotEstData reads for the baseline snapshot.
        /// </summary>
        public int SelectedBaseline
        {
            get { return _selectedBaseLine; }
            set
            {
                _selectedBaseLine = value;
                OnChange(() => SelectedBaseline);
            }
        }

        public bool ComparisonVisible
        {
            get { return _comparisonVisible; }
            set
            {
                _comparisonVisible = value;
                OnChange(() => ComparisonVisible);
            }
        }

        public bool ComparisonEstimateEnabled
        {
            get { return _comparisonEstimateEnabled; }
            set
            {
                _comparisonEstimateEnabled = value;
                OnChange(() => ComparisonEstimateEnabled);
            }
        }

        public ObservableCollection<KeyValuePair<int, string>> ComparisonSnapshotItems
        {
            get { return _comparisonSnapshotItems; }
            set
            {
                _comparisonSnapshotItems = value;
                OnChange(() => ComparisonSnapshotItems);
            }
        }

        public ObservableCollection<string> ComparisonItems
        {
            get { return _comparisonItems; }
            set
            {
                _comparisonItems = value;
                OnChange(() => ComparisonItems);
            }
        }

        private ObservableCollection<KeyValuePair<int, string>> _baseLineItems;
        private int _selectedBaseLine;
        private ObservableCollection<KeyValuePair<int, string>> _comparisonSnapshotItems;
        private int _comparisonSnapshotSelectedIndex;
        private ObservableCollection<string> _comparisonItems;
        private int _comparisonSelectedIndex;

        #endregion

        #region Portrait/Landscape
        private bool _isPortrait;
        /// <summary>
        /// IsLandscape is derived from this field, so both notifications are raised.
        /// </summary>
        public bool IsPortrait
        {
            get { return _isPortrait; }
            set
            {
                _isPortrait = value;
                OnChange(() => IsPortrait);
                OnChange(() => IsLandscape);
            }
        }

        public bool IsLandscape
        {
            get { return !_isPortrait; }  
        }

        public bool OrientationVisible
        {
            get { return _orientationVisible; }
            set
            {
                _orientationVisible = value;
                OnChange(() => OrientationVisible);
            }
        }
        #endregion
        #region Scenario

        public ObservableCollection<string> Scenarios
        {
            get { return _model.Scenarios; }
        }

        private string _selectedScenario;
        /// <summary>
        /// Null is stored as given but read back as an empty string.
        /// </summary>
        public string SelectedScenario
        {
            get { return _selectedScenario ?? string.Empty; }
            set
            {
                 _selectedScenario = value;
                OnChange(() => SelectedScenario);
            }
        }

        /// <summary>
        /// Computed each time it is read and never notified from here.
        /// </summary>
        public bool ScenarioVisible { get { return !_model.IsValuation && Scenarios.Count != 0; } }
        #endregion

        #region Language properties

        private ObservableCollection<LanguageRecord> _languageOptions;
        /// <summary>
        /// Items added with Add do not raise LanguagesVisible, so ReportChanged raises it after the
        /// setup.
        /// </summary>
        public ObservableCollection<LanguageRecord> LanguageOptions
        {
            get { return _languageOptions; }
            set
            {
                _languageOptions = value;
                OnChange(() => LanguageOptions);
                OnChange(() => LanguagesVisible);
            }
        }

        private int _selectedLanguageOption;
        /// <summary>
        /// An index outside the list is ignored. For example, with three options a value of 5
        /// changes nothing. A valid index also stores that language's code as PrintCulture.
        /// </summary>
        public int SelectedLanguageOption
        {
            get { return _selectedLanguageOption; }
            set
            {
                LanguageRecord language = null;
                if (LanguageOptions != null && value >= 0 && value < LanguageOptions.Count)
                {
                    language = LanguageOptions[value];
                }

                if (language == null)
                {
                    return;
                }

                _selectedLanguageOption = value;
                OnChange(() => SelectedLanguageOption);
                var code = language.Code;
                _model.EstData.EstimateDoc.Setting.PrintOpts.PrintCulture = code;
            }
        }

        /// <summary>
        /// Hidden for the payment report and when only one language or none is offered.
        /// </summary>
        public bool LanguagesVisible
        {
            get
            {
                var reportDocName = _model.ReportDoc.Name;
                if ("PT_PAYMENT_REPORT" == reportDocName)
                    return false;

                return LanguageOptions != null && LanguageOptions.Count > 1;
            }
        }
        #endregion

        /// <summary>
        /// SetupPrintTabAfterLanguage sets this together with AdditionalOptionsVisible and
        /// PTPrintOptionsVisible. For non-PT reports the standard boxes show under it; for PT
        /// reports with options the PT boxes show instead.
        /// </summary>
        public bool AdditionalOptionsGroupVisible
        {
            get {return _additionalOptionsGroupVisible; }
            set
            {
                _additionalOptionsGroupVisible = value;
                OnChange(() => AdditionalOptionsGroupVisible);
            }
        }

        public ICommand SnapshotCommand { get; set; }
        /// <summary>
        /// The owner provides this; with none assigned, SnapshotVisible is false.
        /// </summary>
        public Func<bool> SnapshotAllowed { get; set; }
        public bool SnapshotVisible { get{return SnapshotAllowed?.Invoke() ?? false;} }

        private bool _additionalOptionsGroupVisible;

        public bool PTPrintOptionsVisible
        {
            get { return _pTPrintOptionsVisible; }
            set
            {
                _pTPrintOptionsVisible = value;
                OnChange(() => PTPrintOptionsVisible);
            }
        }

        /// <summary>
        /// The setters of these four PT boxes write straight into the PT print settings.
        /// SaveAdditionalOptions copies them again while the PT boxes are visible.
        /// </summary>
        public bool IncludeLineNumbers
        {
            get { return _includeLineNumbers; }
            set
            {
                _includeLineNumbers = value;
                _model.EstData.EstimateDoc.Setting.PrintOpts.PTIncludeLineNumbers = IncludeLineNumbers;
                OnChange(() => IncludeLineNumbers);
            }
        }

        public bool IncludeLineItemNotes
        {
            get { return _includeLineItemNotes; }
            set
            {
                _includeLineItemNotes = value;
                _model.EstData.EstimateDoc.Setting.PrintOpts.PTIncludeLINotes = IncludeLineItemNotes;
                OnChange(() => IncludeLineItemNotes);
            }
        }

        public bool IncludeSystemNotes
        {
            get { return _includeSytemNotes; }
            set
            {
                _includeSytemNotes = value;
                _model.EstData.EstimateDoc.Setting.PrintOpts.PTIncludeSystemNotes = IncludeSystemNotes;
                OnChange(() => IncludeSystemNotes);
            }
        }

        public bool IncludeInternalNotes
        {
            get { return _includeInternalNotes; }
            set
            {
                _includeInternalNotes = value;
                _model.EstData.EstimateDoc.Setting.PrintOpts.PTIncludeInternalNotes = IncludeInternalNotes;
                OnChange(() => IncludeInternalNotes);
            }
        }

        public bool LineNumberOptionVisible
        {
            get { return _lineNumberOptionVisible; }
            set
            {
                _lineNumberOptionVisible = value;
                OnChange(() => LineNumberOptionVisible);
            }
        }

        /// <summary>
        /// Section boxes of the current report, plus the images and sketch boxes. The Tag of each
        /// holds its PrintData.
        /// </summary>
        public ObservableCollection<CheckBoxController> PrintSelectionItems { get; private set; }

        /// <summary>
        /// Hidden when the estimate is in a read-only status.
        /// </summary>
        public bool ResequenceVisible
        {
            get { return !_model.EstData.IsReadOnlyStatus(); }
        }
        #endregion
    }
}
