/*
 * Drives an editable grid of insurance coverage rows and keeps the rows, their drop-down lists and
 * the coverage documents in step. Initialized starts InitData, which builds the rows only after
 * the user's favorite coverages have loaded asynchronously. Each row gets its combo lists and
 * event handlers. The rebuild methods detach and reattach those handlers so that refilling one
 * list does not re-enter the presenter. A loss-of-use row is appended last, and later rows are
 * inserted before it. Removing a coverage runs a chain of checks (in-use additional coverages,
 * shared limit or deductible dependents, payment tracker, items) that may stop or wait for a
 * yes/no answer before RemoveCoverage collapses the coverage in the document.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter.UI;

namespace Ixrerio.MP.EWD.Presenter
{
    /// <summary>
    /// SaveData and ReloadData are this presenter's persistence members: SaveData writes nothing,
    /// and ReloadData rebuilds every row from the refreshed model.
    /// </summary>
    public class AllCoveragesPresenter : Presenter<AllCoveragesModel>, IInspectionPresenter
    {
        /// <summary>
        /// Fixed at construction and passed to every CoverageRow built here, including the
        /// loss-of-use row.
        /// </summary>
        readonly bool _isInspectionMode;

        /// <summary>
        /// Callbacks the view assigns to show dialogs and messages; the presenter builds each
        /// dialog presenter, wires its close handling, and hands it over through
        /// SysAction.RunAction instead of opening it itself.
        /// </summary>
        public Action<CovOptionsFormPresenter> CoverageOptionsAction;
        public Action<UpdateCoverageFormPresenter> UpdateCoverageAction;
        public Action<CoverageSLPresenter> CoverageSLAction;
        public Action<AdmNotePresenter> EditNotes;
        /// <summary>
        /// Unlike the Action fields around it, this is an event, so the view subscribes with += and
        /// several listeners can receive the RTF editor presenter.
        /// </summary>
        public event Action<RtfEditorDialogPresenter> ShowRtfEditor;
        public Action<string> ShowInfoMessage;
        public Action<string> ShowSeriousErrorMessage;
        public Action<bool> ApplyLimitsChanged;
        /// <summary>
        /// Subscribed by value onto each row in AddCoverageRow, so only the delegate held at that
        /// moment is attached to the row; assigning this field later does not reach rows already
        /// built.
        /// </summary>
        public Action CovLimitsChanged;
        public Action<bool> DeductibleVisibilityChanged;
        /// <summary>
        /// Receives the deductible amount of the first coverage when that coverage is removed while
        /// deductibles are shared across all coverages, so the view can carry the amount over.
        /// </summary>
        public Action<double> FirstCoverageRemoved;

        /// <summary>
        /// Collects lambdas that unsubscribe handlers from dialogs opened in OptionsClicked and
        /// CoverageNotesAction; CleanUpPresenter invokes them once and then clears the list.
        /// </summary>
        private event ClosedEventHandler PresenterClosed;
        public delegate void ClosedEventHandler();

        /// <summary>
        /// Mirrors LossInfoControlPresenter.IsAllCoverages; when true, RemoveCovPolicyLimitPreReq
        /// ignores rows that share the removed coverage's deductible.
        /// </summary>
        bool _lossInfoIsAllCoverage;
        string _itvColumnHeaderText;

        public ICommand ModifyCoveragesCommand { get; set; }
        public ICommand CoverageNotesCommand { get; set; }

        [NotNull]
        public ICommand AddCoverageCommand { get; private set; }

        [NotNull]
        public ICommand NotesShowHideLinkCommand { get; private set; }

        [NotNull]
        public ICommand NotesEditLinkCommand { get; private set; }

        /// <summary>
        /// Seeded in Initialized by writing the field directly, so no notification is raised and
        /// rows are not updated; only the IsReadOnly setter pushes the value to the rows.
        /// </summary>
        bool _isReadOnly;
        /// <summary>
        /// Starts false, so the estimate notes card begins expanded and the link text reads as the
        /// hide option.
        /// </summary>
        bool _estimateNotesCollapsed;

        /// <summary>
        /// Only stores the model and mode; the data and the commands are created later in
        /// Initialized.
        /// </summary>
        public AllCoveragesPresenter(AllCoveragesModel model, bool isInspectionMode)
            : base(model) 
        {
            _isInspectionMode = isInspectionMode;
        }

        /// <summary>
        /// InitData starts an asynchronous build, so the rows may not exist yet when the commands
        /// below are created.
        /// </summary>
        public override void Initialized()
        {
            InitData();
            // A missing ED counts as read-only, which keeps the add-coverage link disabled through
            // AddCoverageLinkEnabled.
            _isReadOnly = _model.ED == null || _model.ED.IsReadOnlyStatus();

            ModifyCoveragesCommand = new RelayCommand(ModifyCoveragesAction);
            CoverageNotesCommand = new RelayCommand(CoverageNotesAction);

            AddCoverageCommand = new RelayCommand(OnAddCoverage);
            NotesShowHideLinkCommand = new RelayCommand(OnShowHideNotes);
            NotesEditLinkCommand = new RelayCommand(OnEditNotes);
        }

        /// <summary>
        /// Skips null entries, which can appear briefly while RemovePolicyLimitDependency or
        /// RemoveDeductibleDependency replace a row in place.
        /// </summary>
        private void SuppressChanges(bool suppressChanges)
        {
            foreach (CoverageRow row in AllCoverages)
            {
                if (row != null)
                    row.SuppressChanges = suppressChanges;
            }
        }

        /// <summary>
        /// Stored on the model, so replacing the collection (as InitData does) also replaces what
        /// the model exposes.
        /// </summary>
        public ObservableCollection<CoverageRow> AllCoverages
        {
            get { return _model.AllCoverages; }
            set { _model.AllCoverages = value; }
        }

        public EstData ED
        {
            get { return _model.ED; }
        }

        public IXm8State Xm8State
        {
            get { return _model.Xm8State; }
        }

        public CoveragesDoc Coverages
        {
            get { return _model.Coverages; }
        }


        /// <summary>
        /// The model value and its notification always change, but the profile is written and
        /// ApplyLimitsChanged raised only when the profile's stored ApplyLimits differs; setting
        /// the same value twice raises the callback at most once.
        /// </summary>
        public bool ApplyLimitsChecked
        {
            get
            {
                return _model.ApplyLimitsChecked;
            }
            set
            {
                _model.ApplyLimitsChecked = value;
                OnChange(() => ApplyLimitsChecked);

                if (Xm8State.ProfileLastUsed.ApplyLimits != _model.ApplyLimitsChecked)
                {
                    Xm8State.ProfileLastUsed.ApplyLimits = _model.ApplyLimitsChecked;
                    SysAction.RunAction(ApplyLimitsChanged, _model.ApplyLimitsChecked);
                }
            }
        }

        public bool CanEnableAddCoverageLink
        {
            get
            {
                return _model.AddCoverageLinkEnabled;
            }
            // The view binds the derived AddCoverageLinkEnabled, so that name is the one notified
            // rather than this property's.
            set
            {
                _model.AddCoverageLinkEnabled = value;
                OnChange(() => AddCoverageLinkEnabled);
            }
        }

        /// <summary>
        /// Combines the stored flag with read-only state; for example a stored true while
        /// IsReadOnly is true gives false.
        /// </summary>
        public bool AddCoverageLinkEnabled
        {
            get { return CanEnableAddCoverageLink && !IsReadOnly; }
        }

        public bool CoverageNotesVisible
        {
            get { return IsCoverageNotesVisible(); }
        }

        public bool ModifyCoveragesVisible
        {
            get { return IsModifyCoveragesVisible(); }
        }

        /// <summary>
        /// The site, apply-to and ITV column visibilities each follow a single availability flag of
        /// Xm8State and are read on each access.
        /// </summary>
        public bool IsSiteColumnVisible
        {
            get { return Xm8State.IsAvailable(AvailableEnum.COVERAGE_DESC_SITE); }
        }

        public bool IsApplyToColumnVisible
        {
            get{ return Xm8State.IsAvailable(AvailableEnum.KEYWORD_UNDES);}
        }

        public bool IsITVColumnVisible
        {
            get { return Xm8State.IsAvailable(AvailableEnum.COVER_CMB); }
        }

        /// <summary>
        /// Raises a change only when the text actually differs, so repeated calls of
        /// SetItvColumnHeaderText with the same result stay silent.
        /// </summary>
        public string ItvColumnHeaderText
        {
            get { return _itvColumnHeaderText; }
            set
            {
                if (value != _itvColumnHeaderText)
                {
                    _itvColumnHeaderText = value;
                    OnChange(() => ItvColumnHeaderText);
                }
            }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            // Besides notifying, copies the flag onto every existing row through IsReadyOnly and
            // re-notifies AddCoverageLinkEnabled, which depends on it.
            set
            {
                _isReadOnly = value;
                OnChange(() => IsReadOnly);
                OnChange(() => AddCoverageLinkEnabled);
                if (AllCoverages != null)
                {
                    foreach (var coverage in AllCoverages)
                    {
                        coverage.IsReadyOnly = _isReadOnly;
                    }
                }
            }
        }

        /// <summary>
        /// Replaced with an empty document by every BuildFavoriteCoveragesList call and filled only
        /// when the asynchronous load returns; GoThroughCoverageItemListAndRemoveNonFavorites reads
        /// it.
        /// </summary>
        private SimpleItemsDoc FavoriteCoverages { get; set; }

        public string NotesCardHeader
        {
            get { return RS.NOTES; }
        }

        public bool EstimateNotesVisible
        {
            // Null-safe: with no Xm8State the notes card stays hidden, and otherwise it shows only
            // for the CIECA company type.
            get { return Xm8State != null && Xm8State.CompanyType == CompanyTypeEnum.CIECA; }
        }

        public bool EstimateNotesCollapsed
        {
            get { return _estimateNotesCollapsed; }
            // Also re-notifies the link text, because ShowHideEstimateNotesLinkText is derived
            // from this flag.
            set
            {
                _estimateNotesCollapsed = value;
                OnChange(() => EstimateNotesCollapsed);
                OnChange(() => ShowHideEstimateNotesLinkText);
            }
        }

        public string ShowHideEstimateNotesLinkText
        {
            get { return EstimateNotesCollapsed ? RS.SHOW_NOTES : RS.HIDE_NOTES; }
        }

        public string EditEstimateNotesLinkText
        {
            get { return RS.EDIT_NOTES; }
        }

        /// <summary>
        /// All four conditions must hold. For example, with ED present, not read-only and not a
        /// cost sheet, an assigned estimate still hides the edit link unless
        /// KEYWORD_ALLOWCONTESTASGNFLAG is available.
        /// </summary>
        public bool EditEstimateNotesVisible
        {
            get
            {
                if (ED != null
                    && !ED.IsReadOnlyStatus()
                    && ED.Info.ProjType != ProjectType.COST_SHEET
                    && (!ED.Info.IsAsgn || ED.Xm8State.IsAvailable(AvailableEnum.KEYWORD_ALLOWCONTESTASGNFLAG)))
                    return true;

                return false;
            }
        }

        public string EstimateNotesText
        {
            // Gives an empty string when ED is null, so the bound text never receives null from
            // this branch.
            get{ return ED == null ? "" : ED.Info.Notes; }
        }

        /// <summary>
        /// Re-notifies only the notes text; rows and lists are not rebuilt here.
        /// </summary>
        public void Refresh()
        {
            OnChange(() => EstimateNotesText);
        }

        /// <summary>
        /// Subscribes and also seeds the current value, so the flag is correct before the first
        /// change event arrives; pair each call with UnHookLossInfoEvents on the same presenter.
        /// </summary>
        public void HookUpLossInfoEvents(LossInfoControlPresenter lossInfoControlPresenter)
        {
            lossInfoControlPresenter.IsAllCoveragesChanged += LossInfoControlPresenterOnIsAllCoveragesChanged;
            _lossInfoIsAllCoverage = lossInfoControlPresenter.IsAllCoverages;
        }

        public void UnHookLossInfoEvents(LossInfoControlPresenter lossInfoControlPresenter)
        {
            lossInfoControlPresenter.IsAllCoveragesChanged -= LossInfoControlPresenterOnIsAllCoveragesChanged;
        }

        /// <summary>
        /// Senders of any other type are ignored, leaving the cached flag unchanged.
        /// </summary>
        private void LossInfoControlPresenterOnIsAllCoveragesChanged(object sender, EventArgs e)
        {
            if (sender is LossInfoControlPresenter)
                _lossInfoIsAllCoverage = (sender as LossInfoControlPresenter).IsAllCoverages;
        }


        /// <summary>
        /// FavoriteCoverages is swapped for an empty document at once, so until the callback runs
        /// any filtering sees no favorites; onComplete runs only after the user's Coverage profile
        /// data has been loaded into it.
        /// </summary>
        private void BuildFavoriteCoveragesList(Action onComplete)
        {
            FavoriteCoverages = new SimpleItemsDoc();
            ED.Xm8Tables.UserProfileData.GetAsync(Xm8State.UserCode, UserProfileDataType.Coverage, 
                (val, favoriteCoverages) =>
                {
                    FavoriteCoverages.Load(favoriteCoverages, true);
                    onComplete();
                });
        }

        /// <summary>
        /// Rebuilding starts from a new empty collection, and the row building waits for the
        /// favorites because FillCoverageComboBox filters its items against them.
        /// </summary>
        private void InitData()
        {
            // Initializes the collections
            AllCoverages = new ObservableCollection<CoverageRow>();
            BuildFavoriteCoveragesList(() =>
            {
                // Rows built below already get suppression through their constructor argument; the
                // SuppressChanges(false) call at the end is what lifts it from every row.
                SuppressChanges(true);

                // Builds the collections
                // Create the collection of coverages
                CoverageDoc existingCoverageDoc;
                // Walks the coverage documents with GetFirst/GetNext; when there are none, one
                // blank row is added so the grid always has an editable coverage row.
                if (Coverages.GetFirst(false, out existingCoverageDoc))
                {
                    do
                    {
                        AddCoverageRow(existingCoverageDoc,true);
                    } while (Coverages.GetNext(false, ref existingCoverageDoc));
                }
                else
                    AddCoverageRow(new CoverageDoc(),true);

                // Add Ho1108 row - Loss of Use - not part of the CoverageDoc, added here so it can't be deleted
                var doc = new CoverageDoc { Name = RS.XC_CM_LOSS_OF_USE };
                // Built directly with the third argument true and no presenter handlers attached,
                // so edits to this row never trigger the rebuild methods; its document is never
                // added to Coverages.
                var row = new CoverageRow(doc, ED, true, _isInspectionMode, true)
                {
                    CoverageItems = { new CoverageItem {Description = RS.XC_CM_LOSS_OF_USE} },
                    CoverageSelIndex = 0
                };
                AllCoverages.Add(row);

                // Set the enable/disable state of all the controls
                UpdateEnableDisable();

                // Tells the view whether the per-row deductible column shows and, when deductibles
                // are per coverage, rebuilds every row's deductible list.
                DeductibleTypeChanged(ED.Adm.CoverageLossInfo.ApplyDeductibleAcrossAllCoveragesUI);

                SuppressChanges(false);
            });
        }

        /// <summary>
        /// A null document is replaced by a blank one, so the row always has a Coverage to read.
        /// </summary>
        private void AddCoverageRow(CoverageDoc coverageDoc, bool suppressChanges)
        {
            if (coverageDoc == null)
                coverageDoc = new CoverageDoc();

            var row = new CoverageRow(coverageDoc, ED, false, _isInspectionMode, suppressChanges);

            FillCoverageComboBox(row);
            FillApplyToComboBox(row);
            // The deductible and limit lists are filled before the handlers below are attached, so
            // any index-changed event raised during these fills finds no presenter handler yet.
            FillDeductibleChoices(row);
            FillPolicyLimitChoices(row);
            // These seven subscriptions are removed one by one in RemoveCoverage; keep both lists
            // in step when adding a handler.
            row.CoverageIndexChanged += coverageRow_CoverageIndexChanged;
            row.CoverageSLAction += coverageRow_CoverageSLAction;
            row.CoverageSiteChanged += coverageRow_CoverageSiteChanged;
            row.DeductibleChoiceIndexChanged += UpdateAllDeductibleDropDownOptions;
            row.PolicyLimitChoiceIndexChanged += UpdateAllPolicyLimitDropDownOptions;
            row.CoverageFactorChanged += HandleSetFactorOnCoveragesSharingLimit;
            row.CoverageLimitChanged += CovLimitsChanged;

            // Check for a 'Loss of Use' coverage and see if it is present. If so, insert the new row before this one otherwise simply add it.
            var lossOfUseCovPresent = AllCoverages.Count > 0 && AllCoverages[AllCoverages.Count - 1].IsLossOfUseRow;
            AllCoverages.Insert(lossOfUseCovPresent ? AllCoverages.Count - 1 : AllCoverages.Count, row);
        }

        /// <summary>
        /// Rebuilds the row's name from the new site first, because the uniqueness test compares
        /// full names, which include the site prefix when an options code is set.
        /// </summary>
        void coverageRow_CoverageSiteChanged(CoverageRow senderRow, string previousSiteValue)
        {
            UpdateCoverageNameWithSiteValue(senderRow);

            // Verify Permit Uniqueness
            var wasSiteChanged = false;
            foreach (var row in AllCoverages)
            {
                // Two rows clash when both site and name match. For example, a second row also
                // named "S1 - N" with site "S1" makes the change revert to previousSiteValue with
                // a warning.
                if (row != null && senderRow != row && senderRow.Site == row.Site &&
                    senderRow.Coverage.Name == row.Coverage.Name)
                {
                    SendWarning(RS.COVERAGE_SITE_UNIQUE);
                    senderRow.Site = previousSiteValue;
                    wasSiteChanged = true;
                    break;
                }
            }

            // When Site change is invalid and reverted
            if (wasSiteChanged)
                UpdateCoverageNameWithSiteValue(senderRow);
            // Otherwise Name change uses same code paths as Coverage Index Change for dropdown to properly re-categorize dropdown lists
            else
                coverageRow_CoverageIndexChanged(senderRow);
        }

        /// <summary>
        /// The document sync does not use coverageRow: it looks at the second-to-last row, the last
        /// regular row before loss-of-use, and adds its document to Coverages when no existing
        /// document has the same name and site.
        /// </summary>
        void coverageRow_CoverageIndexChanged(CoverageRow coverageRow)
        {
            // Count above 1 guarantees that index Count - 2 exists.
            if (AllCoverages.Count > 1)
            {
                var nextToLastCovDoc = AllCoverages[AllCoverages.Count - 2].Coverage;

                // See if there's already a corresponding coverage
                var match = false;
                CoverageDoc covdoc;
                if (Coverages.GetFirst(false, out covdoc))
                {
                    do
                    {
                        if (nextToLastCovDoc.Name == covdoc.Name && nextToLastCovDoc.Site == covdoc.Site)
                        {
                            match = true;
                            break;
                        }
                    } while (Coverages.GetNext(false, ref covdoc));
                }

                if (match == false)
                {
                    //  No match, so we add a new coverage to the collection
                    Coverages.AddCoverage(null, nextToLastCovDoc);

                    // After a new coverage joins the documents, the shared deductible reference is
                    // pointed at the first coverage again while deductibles apply across all
                    // coverages.
                    if (ED.Adm.CoverageLossInfo.ApplyDeductibleAcrossAllCoveragesUI)
                        Coverages.SetSharedDeductibleRefIDToFirstCoverage();
                }
            }

            // The flag is cleared before the favorites reload starts, so the next index change on
            // this row takes the direct path unless the row sets it again.
            if (coverageRow.NeedToUpdateFavoriteCoveragesList)
            {
                coverageRow.NeedToUpdateFavoriteCoveragesList = false;
                BuildFavoriteCoveragesList(() => UpdateCombosAndSelectionsWhenCoverageIndexChanges(coverageRow));
            }
            else
                UpdateCombosAndSelectionsWhenCoverageIndexChanges(coverageRow);
        }

        /// <summary>
        /// The name is updated first so that the refilled lists compare against the current name;
        /// the roofing default runs last, on the changed row only.
        /// </summary>
        private void UpdateCombosAndSelectionsWhenCoverageIndexChanges(CoverageRow coverageRow)
        {
            UpdateCoverageNameWithSiteValue(coverageRow);
            UpdateAllCoverageDropDownOptions();
            UpdateAllDeductibleDropDownOptions();
            UpdateAllPolicyLimitDropDownOptions();
            UpdateEnableDisable();
            HandleSettingRoofingFactorDefault(coverageRow);
        }

        void coverageRow_CoverageSLAction(CoverageSLPresenter coverageSlPresenter)
        {
            SysAction.RunAction(CoverageSLAction, coverageSlPresenter);
        }

        /// <summary>
        /// The item list is cleared synchronously, but it is refilled in the asynchronous callback,
        /// so for a moment the row's combo is empty and its selection is recomputed only when the
        /// call returns.
        /// </summary>
        private void FillCoverageComboBox([NotNull] CoverageRow coverageRow)
        {
            coverageRow.ClearCoverageItemList();

            var coverageDoc = coverageRow.Coverage;
            var name = coverageDoc.Name;

            // The name and options code are read before the call and passed in; the callback works
            // from the row's Coverage as it is when the callback runs.
            ED.GetCoveragesAvailableToEstimateAsync(name, coverageDoc.CoverageOptionsCode, (coverageList) =>
            {

                foreach (var coverageData in coverageList)
                {
                    var row = new CoverageItem();
                    SetCoverageItemValues(coverageData.Name, coverageData.Type, row);
                    coverageRow.AddCoverageItemToList(row);
                }

                //  This will be set to the initial name, which might have others that are in use that could not be returned
                //     from GetCoveragesAvailableToEstimateAsync. It may need to be set later to a replacement or another
                //     name for the same coverage. We clean up in empty names below.
                string fullName;

                // With site descriptions available and an options code present, the expected
                // display text is the combined English name built from the options; otherwise it
                // is the stored Name. Both are then translated for display below.
                if (Xm8State.IsAvailable(AvailableEnum.COVERAGE_DESC_SITE) && !string.IsNullOrEmpty(coverageDoc.CoverageOptionsCode))
                {
                    string site, covName, replacement, additionalCovs;
                    fullName = CoverageOptionsDoc.GetCombinedCoverageNameEnglish(ED.CoverageOptions, coverageDoc.CoverageOptionsCode, out site, out covName, out replacement, out additionalCovs);
                }
                else
                    fullName = coverageDoc.Name;
                fullName = Xm8State.Translator.CoverageDescToDisplay(fullName);

                bool coverageAdded = false;
                foreach (CoverageItem item in coverageRow.CoverageItems)
                {
                    if (item.Description == fullName)
                    {
                        coverageAdded = true;
                        break;
                    }
                }

                //Adding the Cov_name_tr ( coverage used in the estimate which is greyed out in the combobox) in 'CoverageItems' list.
                if (fullName.Length > 0 && coverageAdded == false)
                {
                    var row = new CoverageItem();
                    SetCoverageItemValues(fullName, coverageDoc.Type, coverageDoc.CoverageOptionsCode, row);
                    coverageRow.AddCoverageItemToList(row);
                }

                // Add any coverages that had the same coverage code but different site values
                AddPossibleUsedCoverageIfSiteIsDifferent(coverageRow);

                //After the coverage combo gets filled up with all the variable coverages from the available coverages using COV_ & ADD_ prereq
                //Go through the list and remove any variable coverages that are not marked as favorites 
                //So that the list will have only the favorite coverages and the coverage that's there already on the estimate, if any.
                if (Xm8State.IsAvailable(AvailableEnum.COVERAGE_DESC_SITE))
                    GoThroughCoverageItemListAndRemoveNonFavorites(coverageRow);

                //Make sure the highlited coverage is the existing coverage and not add-on cov-was(AddCoverages.Count-1 due to pre-reqs)
                coverageRow.CoverageSelIndex = -1;
                for (int i = 0; i < coverageRow.CoverageItems.Count; i++)
                {
                    if (coverageRow.CoverageItems[i].Description == fullName)
                    {
                        coverageRow.CoverageSelIndex = i;
                        break;
                    }
                }
            });
        }

        /// <summary>
        /// Keeps an item only if its options code is a favorite or equals the row's own code;
        /// removal happens in a second pass so the collection is not changed while it is being
        /// enumerated.
        /// </summary>
        private void GoThroughCoverageItemListAndRemoveNonFavorites(CoverageRow coverageRow)
        {
            var list = new List<CoverageItem>();
            //This might be an existing coverage on the estimate
            //Coverage options are those which are not favorites but exist in that estimate
            foreach (CoverageItem item in coverageRow.CoverageItems)
            {
                var covCode = item.CoverageOptionsCode;
                if (!FavoriteCoverages.Exist(covCode) && covCode != coverageRow.Coverage.CoverageOptionsCode)
                {
                    list.Add(item);
                }
            }
            //Remove those that aren't favorites
            foreach (var item in list)
            {
                coverageRow.RemoveCoverageItemFromList(item);
            }
        }

        /// <summary>
        /// Groups the existing coverage documents by options code into lists of sites, then offers
        /// each other code whose sites do not include this row's site. Example: X has sites "1" and
        /// "2" and Y has site "3"; a row with code Z and site "1" gets Y added and X skipped.
        /// </summary>
        private void AddPossibleUsedCoverageIfSiteIsDifferent(CoverageRow coverageRow)
        {
            var dictionary = new Dictionary<string, List<string>>();
            var typeDictionary = new Dictionary<string, CovBaseType>();
            CoverageDoc candidateCoverage;
            if (Coverages.GetFirst(false, out candidateCoverage))
            {
                do 
                {
                    if (!string.IsNullOrEmpty(candidateCoverage.CoverageOptionsCode))
                    {
                        string key = candidateCoverage.CoverageOptionsCode;
                        List<string> siteList;
                        if (dictionary.TryGetValue(key, out siteList))
                        {
                            // Removing and re-adding the key keeps the same list object, so the
                            // net effect is appending the site to that code's list.
                            dictionary.Remove(key);
                        }
                        else
                        {
                            siteList = new List<string>();

                            // The type recorded is the one from the first document seen with this
                            // code; later documents with the same code do not change it.
                            if (!typeDictionary.ContainsKey(key))
                                typeDictionary.Add(key, candidateCoverage.Type);
                        }
                        siteList.Add(candidateCoverage.Site);
                        dictionary.Add(key, siteList);
                    }


                } while (Coverages.GetNext(false, ref candidateCoverage));
            }

            var checkCovDoc = coverageRow.Coverage;
            foreach (KeyValuePair<string, List<string>> pair in dictionary)
            {
                //Remove the current coverage, and ones that have at least one usage with the current site as it will already be there
                if (pair.Key != checkCovDoc.CoverageOptionsCode && !pair.Value.Contains(checkCovDoc.Site))
                {
                    //Add back to the list
                    var row = new CoverageItem();
                    CovBaseType type;
                    if (typeDictionary.TryGetValue(pair.Key, out type))
                        SetCoverageItemValues(pair.Key, type, row);
                    else
                        SetCoverageItemValues(pair.Key, CovBaseType.None, row);
                    coverageRow.AddCoverageItemToList(row);
                }
            }
        }

        private void SetCoverageItemValues(string name, CovBaseType type, CoverageItem row)
        {
            // Passes an empty options code, so items created through this overload keep the code
            // only when the name itself contains "|".
            SetCoverageItemValues(name, type, "", row);
        }

        private void SetCoverageItemValues(string name, CovBaseType type, string coverageOptionsCode, CoverageItem row)
        {
            // A name containing "|" is treated as an options code: it becomes the item's code and
            // the description is built from the coverage options. Any other name is translated for
            // display and the code comes from the argument.
            if (name.Contains("|"))
            {
                row.CoverageOptionsCode = name;
                row.Description = CoverageOptionsDoc.GetCombinedCoverageName(ED.CoverageOptions, name);
            }
            else
            {
                row.Description = Xm8State.Translator.CoverageDescToDisplay(name);
                row.CoverageOptionsCode = coverageOptionsCode;
            }
            // The column width string is picked by site-description availability, so every item in
            // a row gets the same width.
            row.CovNameWidth = Xm8State.IsAvailable(AvailableEnum.COVERAGE_DESC_SITE) ? "630" : "160";
            row.Type = Coverage.GetDescriptionFromType(type);
        }

        /// <summary>
        /// The three entries are added in a fixed order, so indices 0, 1 and 2 map to RCV, ACV and
        /// BOTH; any other apply-to value leaves the selected index as it was.
        /// </summary>
        private void FillApplyToComboBox([NotNull] CoverageRow coverageRow)
        {
            coverageRow.ApplyToItems = new ObservableCollection<string>
            {
                RS.APPLY_TO_RC,
                RS.APPLY_TO_ACV,
                RS.APPLY_TO_BOTH
            };

            switch (coverageRow.Coverage.GetApplyTo())
            {
                case CovApplyTo.RCV:
                    coverageRow.ApplyToSelectedIndex = 0;
                    break;

                case CovApplyTo.ACV:
                    coverageRow.ApplyToSelectedIndex = 1;
                    break;

                case CovApplyTo.BOTH:
                    coverageRow.ApplyToSelectedIndex = 2;
                    break;
            }
        }

        /// <summary>
        /// Builds the list in a fixed order: configured amounts, then one "shared with" entry for
        /// each coverage allowed to share, then "Specify Amount" last. RemoveDeductibleDependency
        /// relies on that last position. Example: two amounts and a share with coverage 7 give [a1,
        /// a2, Shared 7, Specify].
        /// </summary>
        private void FillDeductibleChoices(CoverageRow coverageRow)
        {
            var choicesDoc = _model.ED.Adm.CoverageLossInfo.DeductChoices;
            if (coverageRow.DeductibleChoices == null)
                coverageRow.DeductibleChoices = new ObservableCollection<DeductibleChoice>();

            coverageRow.ClearDeductibleChoicesList();

            //1) Adds deductible choices 
            DeductChoiceDoc choice;
            if (choicesDoc.GetFirst(out choice))
            {
                do
                {
                    coverageRow.AddDeductibleChoice(new DeductibleChoice(choice.Description, choice.Amount, false));
                } while (choicesDoc.GetNext(ref choice));
            }
            //2)Adds other allowed coverages for deductible sharing relative to the current coverage
            var sharedCovIDs = Coverages.GetListOfCoveragesAllowedToShareDeductibleWith(coverageRow.Coverage.ID);
            foreach (int covID in sharedCovIDs)
            {
                CoverageDoc covDoc;
                if (Coverages.GetByID(covID, out covDoc))
                {
                    var text = RS.SHARED_WITH(covDoc.Name);
                    var row = new DeductibleChoice(text, 0, true);
                    row.ShareCoverageID = covDoc.ID;
                    coverageRow.AddDeductibleChoice(row);
                }
            }

            //3) Adds "Specify Amount" option
            coverageRow.AddDeductibleChoice(new DeductibleChoice(RS.SPECIFY_AMOUNT, 0, true));

            //4) Set the selected index in the CoverageRow DeductibleChoice collection
            //to the index of the DeductibleChoice object in model.DeductibleChoices corresponding to the Coverage.SharedDeductibleRefID
            if (coverageRow.Coverage.SharedDeductibleRefID > 0)
            {
                for (int i = 0; i < coverageRow.DeductibleChoices.Count; i++)
                {
                    if (coverageRow.DeductibleChoices[i].ShareCoverageID == coverageRow.Coverage.SharedDeductibleRefID)
                    {
                        coverageRow.DeductibleChoicesSelectedIndex = i;
                        break;
                    }
                }
            }
            else
            {
                coverageRow.DeductibleChoicesSelectedIndex = -1;
            }
        }

        /// <summary>
        /// Like the deductible list but without fixed amounts: "shared with" entries, then "Specify
        /// Amount" with ID 0. Example: allowed coverages 4 and 9 with SharedLimitRefID 9 give
        /// [Shared 4, Shared 9, Specify] and select index 1.
        /// </summary>
        private void FillPolicyLimitChoices(CoverageRow coverageRow)
        {
            if(coverageRow.PolicyLimitChoices == null)
                coverageRow.PolicyLimitChoices = new ObservableCollection<PolicyLimitChoice>();
            coverageRow.ClearPolicyLimitChoicesList();

            //Adds other allowed coverages for policy limit sharing relative to the current coverage
            var sharedCovIDs = Coverages.GetListOfCoveragesAllowedToShareLimitWith(coverageRow.Coverage.ID);
            foreach (int covID in sharedCovIDs)
            {
                CoverageDoc covDoc;
                if (Coverages.GetByID(covID, out covDoc))
                {
                    var text = RS.SHARED_WITH(covDoc.Name);
                    var row = new PolicyLimitChoice(text, covDoc.ID);
                    coverageRow.AddPolicyLimitChoice(row);
                }
            }

            //Add "Specify Amount" option
            coverageRow.AddPolicyLimitChoice(new PolicyLimitChoice(RS.SPECIFY_AMOUNT, 0));

            //4) Set the selected index in the CoverageRow PolicyLimitChoice collection
            //to the index of the PolicyLimitChoice object in model.PolicyLimitChoices corresponding to the Coverage.SharedLimitRefID
            if (coverageRow.Coverage.SharedLimitRefID > 0)
            {
                for (var j = 0; j < coverageRow.PolicyLimitChoices.Count; j++)
                {
                    if (coverageRow.PolicyLimitChoices[j].ShareCoverageID == coverageRow.Coverage.SharedLimitRefID)
                    {
                        coverageRow.PolicyLimitChoicesSelectedIndex = j;
                        break;
                    }
                }
            }
            else
            {
                coverageRow.PolicyLimitChoicesSelectedIndex = -1;
            }
        }

        /// <summary>
        /// PresenterClosed runs first so dialog handlers are unhooked; it is set to null at the end
        /// so those lambdas cannot run again on a second cleanup.
        /// </summary>
        public void CleanUpPresenter()
        {
            PresenterClosed?.Invoke();

            DetachCoverageIndexChanged();

            foreach (var row in AllCoverages)
            {
                if (row != null)
                {
                    row.CoverageSLAction -= coverageRow_CoverageSLAction;

                    // Clean up the coverage rows
                    row.CleanUpCoverageRow();
                }
            }

            PresenterClosed = null;
        }

        /// <summary>
        /// The close handler refreshes the row's option text; its unsubscription is queued in
        /// PresenterClosed so CleanUpPresenter detaches it.
        /// </summary>
        public void OptionsClicked(CoverageRow coverageRow)
        {
            var covPresenter = new CovOptionsFormPresenter(new CovOptionsFormModel(ED, coverageRow.Coverage.ID));
            covPresenter.WindowClosedEvent += coverageRow.UpdateOptionText;
            PresenterClosed += () => covPresenter.WindowClosedEvent -= coverageRow.UpdateOptionText;
            SysAction.RunAction(CoverageOptionsAction, covPresenter);
        }

        /// <summary>
        /// Entry point of the removal chain. Each step either stops, waits on a user answer, or
        /// calls the next: in-use additional coverages, shared dependents, payment tracker, items
        /// and permits, then RemoveCoverage.
        /// </summary>
        public void RemoveClicked(CoverageRow coverageRow)
        {
            RemoveCovAddCovPreReq(coverageRow);
        }

        /// <summary>
        /// Blocks removal when any additional coverage associated with this coverage ID is among
        /// those in use, showing a serious error naming it and returning before any later check.
        /// </summary>
        private void RemoveCovAddCovPreReq(CoverageRow coverageRow)
        {
            var covUsed = ED.GetCoveragesUsed(true);
            if (coverageRow != null)
            {
                int coverageID = coverageRow.Coverage.ID;
                CoverageDoc covDoc;
                if (ED.Adm.CoverageLossInfo.Coverages.GetFirst(true, out covDoc))
                {
                    do
                    {
                        if (covDoc.IsAdditionalCoverage && covDoc.AssociatedCoverageID == coverageID && covUsed.Contains(covDoc.ID))
                        {
                            SysAction.RunAction(ShowSeriousErrorMessage, RS.COV_IN_USE(Xm8State.Translator.CoverageDescToDisplay(covDoc.Name)));
                            return;
                        }
                    } while (ED.Adm.CoverageLossInfo.Coverages.GetNext(true, ref covDoc));
                }
            }

            RemoveCovPolicyLimitPreReq(coverageRow);
        }

        /// <summary>
        /// Collects rows that share the removed coverage's limit with a limit choice selected, and,
        /// unless loss info applies to all coverages, rows sharing its deductible; their names are
        /// joined for one warning.
        /// </summary>
        private void RemoveCovPolicyLimitPreReq(CoverageRow coverageRow)
        {
            var careAboutPolicy = false;
            var careAboutDeductible = false;
            var dependentCoveragesNames = "";
            var dependentCoveragesListPolicy = new List<CoverageRow>();
            var dependentCoveragesListDeductible = new List<CoverageRow>();
            foreach (var dependentRow in AllCoverages)
            {
                if (coverageRow.Coverage.ID == dependentRow.Coverage.SharedLimitRefID 
                    && !string.IsNullOrEmpty(coverageRow.Coverage.Name)
                    && dependentRow.PolicyLimitChoicesSelectedIndex != -1)
                {
                    careAboutPolicy = true;
                    dependentCoveragesNames = dependentCoveragesNames + dependentRow.Coverage.Name + ", ";
                    dependentCoveragesListPolicy.Add(dependentRow);
                }

                if (coverageRow.Coverage.ID == dependentRow.Coverage.SharedDeductibleRefID
                    && dependentRow.DeductibleChoicesSelectedIndex != -1
                    && !_lossInfoIsAllCoverage)
                {
                    careAboutDeductible = true;
                    // A name already in the text is not added twice, so a row that depends on both
                    // limit and deductible appears once.
                    if(!dependentCoveragesNames.Contains(dependentRow.Coverage.Name))
                        dependentCoveragesNames = dependentCoveragesNames + dependentRow.Coverage.Name + ", ";
                    dependentCoveragesListDeductible.Add(dependentRow);
                }
            }
            if (careAboutPolicy || careAboutDeductible)
            {
                // The joined text always ends in ", " when a flag is set, so dropping the last two
                // characters gives, for example, "B, C" from "B, C, ".
                string message = RS.COV_SHARED_DEPENDENCY_WARNING(coverageRow.Coverage.Name, dependentCoveragesNames.Substring(0, dependentCoveragesNames.Length-2));
                AskYesNoQuestion(message, answer =>
                {
                    // A "no" answer ends the removal here, leaving the dependents unchanged.
                    if (answer)
                    {
                        foreach (var row in dependentCoveragesListPolicy)
                        {
                            RemovePolicyLimitDependency(row);
                        }
                        foreach (var row in dependentCoveragesListDeductible)
                        {
                            RemoveDeductibleDependency(row);
                        }
                        RemoveCovPayTrackPreReq(coverageRow);
                    }
                });
            }
            else
                RemoveCovPayTrackPreReq(coverageRow);
        }

        /// <summary>
        /// Asks only when the row has a name and at least one payment exists; "yes" continues with
        /// payment deletion, "no" stops. A blank row or an estimate with no payments skips the
        /// question.
        /// </summary>
        private void RemoveCovPayTrackPreReq(CoverageRow coverageRow)
        {
            PTPaymentDoc ptPaymentDoc;
            if (coverageRow != null
                && coverageRow.Coverage.Name.Length > 0
                && ED.PaymentTracker.Payments.GetFirst(out ptPaymentDoc))
            {
                var message = RS.COV_DEL_PT_WARNING;
                AskYesNoQuestion(message, answer =>
                {
                    if (answer)
                        RemoveCovUsedPreReq(coverageRow, true);
                });
            }
            else
                RemoveCovUsedPreReq(coverageRow, false);
        }

        /// <summary>
        /// When items or permits and fees use the coverage, their lines must move to another
        /// coverage: with more than one coverage the user picks it in a dialog; otherwise the first
        /// coverage ID is used. An unused coverage keeps intoCovID at -1.
        /// </summary>
        private void RemoveCovUsedPreReq(CoverageRow coverageRow, bool deletePaymentTrackerPayments)
        {
            var rowCoverage = coverageRow.Coverage;
            var rowCoverageID = rowCoverage.ID;
            var hasItems = ED.CoverageInUseByItems(rowCoverageID, false, true, true, false);

            var intoCovID = -1;

            if (hasItems || ED.CoverageInUseByPermitsOrFees(rowCoverageID))
            {
                if (ED.NumberOfCoverages > 1)
                {
                    var updateCoverageFormPresenter = new UpdateCoverageFormPresenter(ED, rowCoverageID);
                    updateCoverageFormPresenter.WindowClosedEvent +=
                        updateCoverageFormModel =>
                        {
                            // Removal continues only if the dialog was accepted, with the coverage
                            // the user chose as the target.
                            if (updateCoverageFormModel.DialogAccepted)
                                RemoveCoverage(coverageRow, updateCoverageFormModel.NewCoverage, hasItems, deletePaymentTrackerPayments);
                        };
                    
                    var updateCoverageDelegate = UpdateCoverageAction;
                    SysAction.RunAction(updateCoverageDelegate, updateCoverageFormPresenter);
                    return;
                }

                intoCovID = ED.Adm.CoverageLossInfo.Coverages.GetFirstID(null, false);
            }
            
            RemoveCoverage(coverageRow, intoCovID, hasItems, deletePaymentTrackerPayments);
        }
        /// <summary>
        /// If the coverage being removed is the first one while deductibles are shared across all
        /// coverages, its deductible is captured so FirstCoverageRemoved can hand it on after
        /// removal.
        /// </summary>
        private void RemoveCoverage(CoverageRow coverageRow, int intoCovID, bool hasItems, bool deletePaymentTrackerPayments)
        {
            bool needUpdateDeductibleHelper = false;
            double amt = 0.0;
            CoverageDoc firstCov;
            if (ED.Adm.CoverageLossInfo.ApplyDeductibleAcrossAllCoveragesUI
                && ED.Adm.CoverageLossInfo.Coverages.GetFirst(false, out firstCov)
                && coverageRow.Coverage.ID == firstCov.ID)
            {
                needUpdateDeductibleHelper = true;
                amt = firstCov.Deductible;
            }

            // Collapse in document first
            ED.CollapseCoverage(coverageRow.Coverage.ID, intoCovID);

            // The removed row is no longer in AllCoverages, so the Attach and Detach loops never
            // reach it again; its handlers have to be removed here explicitly, mirroring
            // AddCoverageRow.
            coverageRow.CoverageIndexChanged -= coverageRow_CoverageIndexChanged;
            coverageRow.CoverageSLAction -= coverageRow_CoverageSLAction;
            coverageRow.CoverageSiteChanged -= coverageRow_CoverageSiteChanged;
            coverageRow.DeductibleChoiceIndexChanged -= UpdateAllDeductibleDropDownOptions;
            coverageRow.PolicyLimitChoiceIndexChanged -= UpdateAllPolicyLimitDropDownOptions;
            coverageRow.CoverageFactorChanged -= HandleSetFactorOnCoveragesSharingLimit;
            coverageRow.CoverageLimitChanged -= CovLimitsChanged;

            // Clean up the coverage row containing item lists and additional cov row lists
            coverageRow.CleanUpCoverageRow();

            // Remove from local collection
            AllCoverages.Remove(coverageRow);

            // The lists are rebuilt for the remaining rows because "shared with" entries and
            // coverage choices depend on which coverages still exist.
            UpdateAllCoverageDropDownOptions();
            UpdateAllDeductibleDropDownOptions();
            UpdateAllPolicyLimitDropDownOptions();
            UpdateEnableDisable();

            if (needUpdateDeductibleHelper)
                SysAction.RunAction(FirstCoverageRemoved, amt);

            if (deletePaymentTrackerPayments)
            {
                var ptInfo = new PTInfo(ED);
                ptInfo.ResetPayments();
            }

            ED.UIExchange.CoverageListChanged();

            // Line items are refreshed only when items were moved into another coverage.
            if (hasItems)
                ED.UIExchange.EDCommRefreshLineItems();
        }

        /// <summary>
        /// Clears the shared limit and sets the limit to 0. Writing null and then the row back into
        /// the same slot raises two replace notifications on the ObservableCollection, so bound
        /// views redraw the row.
        /// </summary>
        private void RemovePolicyLimitDependency(CoverageRow coverageRow)
        {
            coverageRow.SharedPolicyLimitCoverage = null;
            coverageRow.PolicyLimit = 0;
            var index = AllCoverages.IndexOf(coverageRow);
            AllCoverages[index] = null;
            AllCoverages[index] = coverageRow;

            if (coverageRow.PolicyLimitChoices.Count > 0)
            {
                // The last entry is "Specify Amount", as built in FillPolicyLimitChoices; invoking
                // the row's handler then rebuilds every row's limit list through
                // UpdateAllPolicyLimitDropDownOptions.
                coverageRow.PolicyLimitChoicesSelectedIndex = coverageRow.PolicyLimitChoices.Count - 1;
                var handler = coverageRow.PolicyLimitChoiceIndexChanged;
                if (handler != null)
                    handler();
            }
        }

        /// <summary>
        /// Same steps as RemovePolicyLimitDependency for the deductible: clear the share, set 0,
        /// redraw the row, select "Specify Amount" and raise the index-changed handler.
        /// </summary>
        private void RemoveDeductibleDependency(CoverageRow coverageRow)
        {
            coverageRow.SharedDeductibleCoverage = null;
            coverageRow.Deductible = 0;
            var index = AllCoverages.IndexOf(coverageRow);
            AllCoverages[index] = null;
            AllCoverages[index] = coverageRow;

            if (coverageRow.DeductibleChoices.Count > 0)
            {
                coverageRow.DeductibleChoicesSelectedIndex = coverageRow.DeductibleChoices.Count - 1;
                var handler = coverageRow.DeductibleChoiceIndexChanged;
                if (handler != null)
                    handler();
            }
        }


        /// <summary>
        /// Runs HandleSettingRoofingFactorDefault on every row, the loss-of-use row included.
        /// </summary>
        public void HandleSettingAllRoofingFactorDefault()
        {
            foreach (var coverage in AllCoverages)
            {
                HandleSettingRoofingFactorDefault(coverage);
            }
        }

        /// <summary>
        /// Acts only when the coverage asks for the default and both availability flags are on; the
        /// percentage is looked up from the loss info's roof type and age and applied only if found
        /// and the row's factor is enabled.
        /// </summary>
        private void HandleSettingRoofingFactorDefault(CoverageRow coverageRow)
        {
            //can set it at DB for Standard and per estimate
            if (coverageRow.Coverage.SetRoofingFactorDefault
                && Xm8State.IsAvailable(AvailableEnum.CoverageFactor)
                && Xm8State.IsAvailable(AvailableEnum.KEYWORD_UPS)
                )
            {
                var roofingType = ED.Xm8State.RoofingFactors.GetRoofingType(ED.Adm.CoverageLossInfo.RoofType);
                var roofAge = ED.Adm.CoverageLossInfo.RoofAge;
                int value;

                if (ED.Xm8State.RoofingFactors.GetPercentage(roofAge, roofingType, out value) && coverageRow.IsFactorEnabled)
                {
                    coverageRow.FactorValue = value;
                }
            }
        }

        /// <summary>
        /// Does nothing with one row or fewer. Otherwise the add link is enabled only when the last
        /// regular row has a name; for example [A, blank, LossOfUse] keeps the add link disabled
        /// until the blank row gets a coverage.
        /// </summary>
        private void UpdateEnableDisable()
        {
            if (AllCoverages.Count > 1)
            {
                AllCoverages[0].RemoveLinkEnabled = IsRemoveLinkedEnabled();
                CanEnableAddCoverageLink = !string.IsNullOrEmpty(AllCoverages[AllCoverages.Count - 2].Coverage.Name);
                foreach (var row in AllCoverages)
                {
                    if (row != null)
                        row.UpdateEnableDisable();
                }
            }
        }

        /// <summary>
        /// Traced by count: 0 or 1 gives true; 2, one regular row plus loss-of-use, gives false; 3
        /// with the middle row unnamed, as in [A, blank, LossOfUse], gives false; everything else
        /// gives true.
        /// </summary>
        private bool IsRemoveLinkedEnabled()
        {
            if(AllCoverages.Count > 1)
            {
                if (AllCoverages.Count > 2)
                {
                    if (string.IsNullOrEmpty(AllCoverages[AllCoverages.Count - 2].Coverage.Name)
                        && AllCoverages.Count == 3)
                        return false;
                }
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Index handlers are off only while the loop runs; each row's items and selection are set
        /// later, in the asynchronous callback of FillCoverageComboBox.
        /// </summary>
        private void UpdateAllCoverageDropDownOptions()
        {
            DetachCoverageIndexChanged();
            foreach (var row in AllCoverages)
            {
                FillCoverageComboBox(row);
            }
            AttachCoverageIndexChanged();
        }

        /// <summary>
        /// Also the handler for every row's DeductibleChoiceIndexChanged, so one pick rebuilds all
        /// lists; detaching first keeps the selection set during the refill from calling this
        /// method again.
        /// </summary>
        private void UpdateAllDeductibleDropDownOptions()
        {
            DetachDeductibleChoicesIndexChanged();
            foreach (var row in AllCoverages)
            {
                FillDeductibleChoices(row);
            }
            AttachDeductibleChoicesIndexChanged();   
        }

        /// <summary>
        /// Same pattern as the deductible rebuild, followed by UpdateEnableDisable because the add
        /// and remove link states depend on the rows.
        /// </summary>
        private void UpdateAllPolicyLimitDropDownOptions()
        {
            DetachPolicyLimitChoicesIndexChanged();
            foreach (var row in AllCoverages)
            {
                FillPolicyLimitChoices(row);
            }
            AttachPolicyLimitChoicesIndexChanged();
            UpdateEnableDisable();
        }

        /// <summary>
        /// Rewrites the document's Name itself, for example site "S1" and combined name "N" give
        /// "S1 - N", and an empty site gives "N". The site check and the matching against Coverages
        /// compare this stored name.
        /// </summary>
        private void UpdateCoverageNameWithSiteValue(CoverageRow coverageRow)
        {
            if (Xm8State.IsAvailable(AvailableEnum.COVERAGE_DESC_SITE) && !string.IsNullOrEmpty(coverageRow.Coverage.CoverageOptionsCode))
            {
                var coverageDoc = coverageRow.Coverage;
                var site = !string.IsNullOrEmpty(coverageDoc.Site) ? coverageDoc.Site + " - " : "";

                string s, cov, rep, add;
                coverageDoc.Name = site + CoverageOptionsDoc.GetCombinedCoverageNameEnglish(ED.CoverageOptions, coverageDoc.CoverageOptionsCode, out s, out cov, out rep, out add);
            }
        }

        /// <summary>
        /// Copies a factor change onto every other row whose shared limit points at the changed
        /// coverage, skipping the row that raised it.
        /// </summary>
        private void HandleSetFactorOnCoveragesSharingLimit(int coverageID, int factor)
        {   
            foreach (CoverageRow row in AllCoverages)
            {
                if (row != null && row.Coverage.ID != coverageID && row.Coverage.SharedLimitRefID == coverageID)
                    row.FactorValue = factor;
            }
        }

        /// <summary>
        /// The Detach and Attach pairs below skip null entries; each pair must bracket a refill so
        /// every row ends with exactly one subscription.
        /// </summary>
        private void DetachCoverageIndexChanged()
        {
            foreach (var row in AllCoverages)
            {
                if (row != null)
                    row.CoverageIndexChanged -= coverageRow_CoverageIndexChanged;
            }
        }

        private void AttachCoverageIndexChanged()
        {
            foreach (var row in AllCoverages)
            {
                if (row != null)
                    row.CoverageIndexChanged += coverageRow_CoverageIndexChanged;
            }
        }

        private void DetachDeductibleChoicesIndexChanged()
        {
            foreach(var row in AllCoverages)
            {
                if(row != null)
                    row.DeductibleChoiceIndexChanged -= UpdateAllDeductibleDropDownOptions;
            }
        }

        private void AttachDeductibleChoicesIndexChanged()
        {
            foreach (var row in AllCoverages)
            {
                if (row != null)
                    row.DeductibleChoiceIndexChanged += UpdateAllDeductibleDropDownOptions;
            }
        }

        private void DetachPolicyLimitChoicesIndexChanged()
        {
            foreach (var row in AllCoverages)
            {
                if (row != null)
                    row.PolicyLimitChoiceIndexChanged -= UpdateAllPolicyLimitDropDownOptions;
            }
        }

        private void AttachPolicyLimitChoicesIndexChanged()
        {
            foreach (var row in AllCoverages)
            {
                if (row != null)
                    row.PolicyLimitChoiceIndexChanged += UpdateAllPolicyLimitDropDownOptions;
            }
        }

        /// <summary>
        /// Only a blank row is added, before loss-of-use; its document reaches Coverages later, in
        /// coverageRow_CoverageIndexChanged, once it is the second-to-last row with a name not yet
        /// present.
        /// </summary>
        private void OnAddCoverage()
        {
            // Document collapses down the coverages
            var newCoverage = new CoverageDoc();
            AddCoverageRow(newCoverage, false);
            UpdateEnableDisable();

            // Concept is that adding a new coverage should propagate the now unused deductible from the largest coverage 
            // to the new coverage and then allow the user to edit normally from there
            if (ED.Adm.CoverageLossInfo.ApplyDeductibleAcrossAllCoveragesUI)
                ED.Adm.CoverageLossInfo.Coverages.SetSharedDeductibleRefIDToFirstCoverage();
        }

        private void OnShowHideNotes()
        {
            EstimateNotesCollapsed = !EstimateNotesCollapsed;
        }

        /// <summary>
        /// When the notes dialog closes, OnEditNotesClosed re-notifies EstimateNotesText so the
        /// card shows the edited notes.
        /// </summary>
        private void OnEditNotes()
        {
            var admNoteModel = new AdmNoteModel(Xm8State, ED);
            var admNotePresenter = new AdmNotePresenter(admNoteModel);
            admNotePresenter.WindowClosedEvent += OnEditNotesClosed;
            SysAction.RunAction(EditNotes, admNotePresenter);
        }

        /// <summary>
        /// Visible only while the old type-of-loss collapse flag is set and READ_ONLY_FLAG is
        /// available; ModifyCoveragesAction clears the flag.
        /// </summary>
        private bool IsModifyCoveragesVisible()
        {
            if (ED.Adm.CoverageLossInfo.CollapseOldTOLOnPrint && ED.Xm8State.IsAvailable(AvailableEnum.READ_ONLY_FLAG))
                return true;

            return false;
        }

        private bool IsCoverageNotesVisible()
        {
            if (ED.Adm.CoverageLossInfo.CoverageNotes.Length > 0)
                return true;

            return false;
        }

        /// <summary>
        /// On "yes" the collapse flag is cleared, which makes IsModifyCoveragesVisible false, and
        /// the view is told by property name.
        /// </summary>
        private void ModifyCoveragesAction()
        {
            AskYesNoQuestion(RS.MODIFY_COV_OLD_TOL_MSG, answer =>
            {
                if (answer)
                {
                    ED.Adm.CoverageLossInfo.CollapseOldTOLOnPrint = false;
                    OnChange("ModifyCoveragesVisible");
                }
            });
        }

        private void CoverageNotesAction()
        {
            // The editor opens with the current coverage notes; its close handler writes them
            // back, and the unsubscription is queued for CleanUpPresenter.
            var rtfModel = new RtfEditorDialogModel(false, Xm8State){RtfText = ED.Adm.CoverageLossInfo.CoverageNotes};
            var rtfEditorPresenter = new RtfEditorDialogPresenter(rtfModel);
            rtfEditorPresenter.WindowClosedEvent += OnRtfEditorClosed;
            PresenterClosed += () => rtfEditorPresenter.WindowClosedEvent -= OnRtfEditorClosed;
            SysAction.RunAction(ShowRtfEditor, rtfEditorPresenter);
        }

        private void OnRtfEditorClosed(RtfEditorDialogModel rtfModel)
        {
            // A null model or null text leaves the stored notes unchanged.
            if (rtfModel != null && rtfModel.RtfText != null)
                ED.Adm.CoverageLossInfo.CoverageNotes = rtfModel.RtfText;
        }

        /// <summary>
        /// The view receives the inverse: the per-row deductible shows when deductibles are not
        /// applied across all coverages, and only then are the lists rebuilt.
        /// </summary>
        public void DeductibleTypeChanged(bool applyAcrossCoverages)
        {
            var handler = DeductibleVisibilityChanged;
            if(handler != null)
                handler(!applyAcrossCoverages);
            if(!applyAcrossCoverages)
                UpdateAllDeductibleDropDownOptions();
        }

        public bool IsCoverageFactorAvailable()
        {
            return Xm8State.IsAvailable(AvailableEnum.CoverageFactor);
        }

        public void SetItvColumnHeaderText()
        {
            // Commercial-type policies and profile code "71" get the coinsurance header; every
            // other case gets the ITV header.
            ItvColumnHeaderText = _model.ED.Adm.CoverageLossInfo.IsCommercialTypePolicy
                                  || _model.ED.Info.ProfileCode == "71"
                                      ? RS.COINSURANCE
                                      : RS.COVERAGE_ITV;
        }

        /// <summary>
        /// Writes nothing: this presenter changes the coverage documents as each edit happens, for
        /// example through AddCoverage and CollapseCoverage.
        /// </summary>
        public bool SaveData()
        {
            return true;
        }

        /// <summary>
        /// The rows are rebuilt asynchronously by InitData; the empty property name passed to
        /// OnChange is the INotifyPropertyChanged convention for every property having changed.
        /// </summary>
        public bool ReloadData()
        {
            _model.Refresh(ED);

            InitData();

            OnChange(string.Empty);

            return true;
        }

        /// <summary>
        /// The note edits live outside this presenter, so only the displayed text is re-notified.
        /// </summary>
        private void OnEditNotesClosed(AdmNoteModel model)
        {
            OnChange(() => EstimateNotesText);
        }

    }
}
