/*
 * Backs an editable replacement cost report view. It reads and writes the claim's replacement cost
 * report data inside the estimate, marks the estimate changed on edits, and raises change
 * notifications so bound views re-read the amounts. Each amount either returns a stored value when
 * AutoUpdateCM is off or is computed by FloodFormUtils from the coverage loss info and the
 * coverage types that the three include toggles select. The _initializing flag stops the
 * constructor and Initialized from marking the estimate changed while they push stored values
 * through the setters. Required-input checks go through an injected delegate whose callback,
 * UpdateFields, sets the property-type error. _checkingReqInput keeps these checks from
 * overlapping.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media.Imaging;
using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ClaimManager.Model;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    /// <summary>
    /// Views and edits a Flood Replacement Cost Report form.
    /// </summary>
    public class ReplacementCostReportPresenter : ClaimManagerPresenter<ReplacementCostReportModel, AdminFlag>
    {
        #region Construction / Finalization

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplacementCostReportPresenter"/> class.
        /// </summary>
        /// <param name="model">The <see cref="ReplacementCostReportPresenter" /> model.  May not be null.</param>
        public ReplacementCostReportPresenter([NotNull] ReplacementCostReportModel model)
            : base(model)
        {
            // While this is true, the guarded setters and the selection-change overrides skip
            // setting EstData.Changed, so building the presenter does not mark the estimate as
            // edited; it is cleared again at the end of the constructor.
            _initializing = true;

            // Configure the selectors.
            IsIncludeNFIPHeaderSelectionVisible = true;
            IsIncludeFormNumberSelectionVisible = true;

            // Set the dynamic model properties.
            Header = RS.REPLACEMENT_COST_REPORT;
            HasTemplate = true;
            // The command opens the disclaimer comments dialog through
            // OnDisclaimerCommandExecuted, which raises ShowAddCommentsView.
            DisclaimerCommand = new RelayCommand(OnDisclaimerCommandExecuted);

            // Docs has to exist before the view binds to it; for FEMA Flood projects this step
            // also attaches the collection-changed handler that saves the list.
            InitializeMergeDocuments();

            _initializing = false;
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Supplied by the host and called from CheckReqInput with the rule names and UpdateFields
        /// as the callback. A false return means no check was started. When this is null,
        /// CheckReqInput runs no check at all.
        /// </summary>
        public System.Func<List<string>, Action<List<Violation>>, bool> CheckRequiredInputAsync { get; set; }
        
        /// <summary>
        /// This gates whether CheckReqInput does anything and whether
        /// TypeOfPropertyInvolvedReqErrorVisible can ever return true.
        /// </summary>
        public bool ShowErrors
        {
            get
            {
                return _model.ShowErrors;
            }
        }

        public string TypeOfPropertyInvolvedReqErrorText
        {
            get
            {
                return _typeOfPropertyInvolvedReqErrorText;
            }

            set
            {
                _typeOfPropertyInvolvedReqErrorText = value;
                OnChange(() => TypeOfPropertyInvolvedReqErrorText);
            }
        }

        public bool TypeOfPropertyInvolvedReqErrorVisible
        {
            get
            {
                // Both conditions must hold: the model must ask for errors and the last check must
                // have flagged the field, so a stale true flag stays hidden while ShowErrors is
                // false.
                return ShowErrors && _typeOfPropertyInvolvedReqErrorVisible;
            }

            set
            {
                _typeOfPropertyInvolvedReqErrorVisible = value;
                OnChange(() => TypeOfPropertyInvolvedReqErrorVisible);
            }
        }

        /// <summary>
        /// Refreshes all loss report form fields and properties from model data.
        /// </summary>
        override public void Refresh()
        {
            // Recalculates project amounts from the estimate and updates the loss recap before the
            // amount properties below are re-notified.
            ProjAmounts accum;
            ProjAccumUtils.CalculateProjAmounts(EstData, ProjAmountsIgnore.GreaterThanOrEqualYear2013, out accum);
            accum.UpdateLossRecap(true);

            // Let the UI know that the content has changed.
            OnChange(() => FullAmount);
            OnChange(() => FullReplacementCost);
            OnChange(() => FullCost);
            OnChange(() => Depreciation);
            OnChange(() => ActualCashValueLoss);
            OnChange(() => Deductibles);
            OnChange(() => ActualCashValueClaim);
            OnChange(() => SupplementalClaim);
            // Initialized re-runs the supplemental-claim setup and the required-input check, so
            // Refresh also resets those selections from stored data.
            Initialized();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Initializes the merge-document model list.
        /// </summary>
        private void InitializeMergeDocuments()
        {
            // Merge-documents are for FEMA Flood projects only.
            if (IsProjFemaFlood())
            {
                // Only this FEMA Flood branch attaches OnDocumentsChanged after Docs is assigned.
                // Deinitialized detaches it under the same IsProjFemaFlood test, so the two
                // conditions must stay matched.
                var mergeListContainer = EstData.Setting.MergeLists;
                DocumentMergeListDoc mergeListDocument;

                // A saved merge list is looked up under the model's template name in the estimate
                // settings.
                if (mergeListContainer.GetByName(_model.Template, out mergeListDocument))
                {
                    // The items are rebuilt from the stored string and given SaveMergeDocsList, so
                    // edits to single items are saved as well. Attached-template entries and the
                    // photo description are then brought up to date.
                    Docs = MergeDocumentItem.CreateCollectionFromString(mergeListDocument.List, SaveMergeDocsList);
                    UpdateAttTemDocsIfNecessary(Docs);
                    UpdateImageCountIfNecessary();
                }
                else
                {
                    // With no saved list, the collection starts with a single entry for the
                    // template. Nothing is written back until the collection changes.
                    Docs = new ObservableCollection<MergeDocumentItem>
                               {
                                   new MergeDocumentItem(Core.Rpt.Res.RS.RES_TOK_5136, _model.Template, default(bool), false, default(bool), MergeDocumentItem.DocType.CLAIM_REPORTS)
                               };
                }

                // Let the view know that the merge-document collection has (notionally) changed.
                OnChange(() => Docs);

                // We need to know when the model's collection changes.
                Docs.CollectionChanged += OnDocumentsChanged;
            }
            else
            {
                // Create one merge-document model in the list - for the FEMA Flood template as identified in our model.
                Docs = new ObservableCollection<MergeDocumentItem>
                           {
                               new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS)
                           };
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// Raised by OnDisclaimerCommandExecuted with the ready-made comments presenter. The view
        /// subscribes to this event to display that presenter.
        /// </summary>
        public event Action<AddCommentsPresenter> ShowAddCommentsView;

        #endregion

        #region Public Properties

        /// <summary>
        /// Only InitializeMergeDocuments assigns this. Assigning a new collection elsewhere would
        /// leave OnDocumentsChanged attached to the old collection.
        /// </summary>
        public ObservableCollection<MergeDocumentItem> Docs { get; private set; }

        #endregion

        #region Overrides of ClaimManagerPresenter<ReplacementCostReportModel,AdminFlag>

        /// <summary>
        /// Identifies this presenter to the base class as the replacement cost admin form.
        /// </summary>
        override public AdminFlag Type
        {
            get { return AdminFlag.ReplacementCost; }
        }

        #endregion

        #region Specialty properties

        /// <summary>
        /// Reads the estimate straight from the model. The disclaimer and supplemental-claim setup
        /// code use it.
        /// </summary>
        [NotNull]
        private EstData ED
        {
            get
            {
                return _model.EstData;
            }
        }

        [NotNull]
        public string PropertyType
        {
            get
            {
                return EstData.ClaimInfo.ReplacementCostRpt.PropertyType;
            }

            set
            {
                // Every set writes the value and marks the estimate changed, even during
                // initialization. It then re-runs the required-input check, because property type
                // is the field whose error this presenter shows.
                EstData.ClaimInfo.ReplacementCostRpt.PropertyType = value;
                EstData.Changed = true;
                CheckReqInput();
                OnChange(() => PropertyType);
            }
        }

        /// <summary>
        /// Caps the property type text input at 65 characters.
        /// </summary>
        public int PropertyTypeTxtMaxLength => 65;

        public Visibility IncludeCbosVisibility
        {
            get
            {
                // The include check boxes are shown only for projects that are not FEMA Flood.
                return !IsProjFemaFlood() ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public bool IncludeOtherStructures
        {
            get
            {
                return EstData.ClaimInfo.ReplacementCostRpt.IncludeOtherStructures;
            }

            set
            {
                // The getter reads through EstData.ClaimInfo while the setter writes
                // _model.ReplacementCost. RC_GetCoverageTypes builds the coverage types from
                // _model.ReplacementCost, so every amount is re-notified after a toggle.
                _model.ReplacementCost.IncludeOtherStructures = value;
                EstData.Changed = true;
                OnChange(() => IncludeOtherStructures);

                // Refresh amounts to match table.
                RefreshAmounts();
            }
        }

        public bool AddlAmountInsurance
        {
            get
            {
                return EstData.ClaimInfo.ReplacementCostRpt.AddlAmountInsurance;
            }

            set
            {
                _model.ReplacementCost.AddlAmountInsurance = value;
                EstData.Changed = true;
                OnChange(() => AddlAmountInsurance);

                // Refresh amounts to match table.
                RefreshAmounts();
            }
        }

        public bool IncludeContents
        {
            get
            {
                return EstData.ClaimInfo.ReplacementCostRpt.IncludeContents;
            }

            set
            {
                _model.ReplacementCost.IncludeContents = value;
                EstData.Changed = true;
                OnChange(() => IncludeContents);

                // Refresh amounts to match table.
                RefreshAmounts();
            }
        }

        public double FullAmount
        {
            get
            {
                // Unlike the other amounts, this is computed whatever the AutoUpdateCM setting. It
                // is also the only call that passes true to RC_GetCoverageTypes.
                var coverageTypes = FloodFormUtils.RC_GetCoverageTypes(_model.ReplacementCost, true);
                return FloodFormUtils.RC_GetTotalInsuranceAmt(EstData, coverageTypes);
            }
        }

        public double FullReplacementCost
        {
            get
            {
                // With AutoUpdateCM off, the stored building replacement cost is shown as entered.
                // Otherwise the value is computed from the coverage loss info for the selected
                // coverage types and the project type.
                if (!EstData.ClaimInfo.AutoUpdateCM)
                {
                    return EstData.ClaimInfo.LossInfo.EstimatedReplacementCost.Building;
                }

                var coverageTypes = FloodFormUtils.RC_GetCoverageTypes(_model.ReplacementCost);
                return FloodFormUtils.RC_GetFullReplacementCostAmt(
                    EstData.Adm.CoverageLossInfo, 
                    coverageTypes,
                    EstData.Info.ProjType);
            }
        }

        public double FullCost
        {
            get
            {
                if (!EstData.ClaimInfo.AutoUpdateCM)
                {
                    // In manual mode the full cost is the report's stored FullRepair amount.
                    return EstData.ClaimInfo.ReplacementCostRpt.FullRepair;
                }

                var coverageTypes = FloodFormUtils.RC_GetCoverageTypes(_model.ReplacementCost);
                return FloodFormUtils.RC_GetFullRepairAmt(
                    EstData.Adm.CoverageLossInfo, 
                    coverageTypes,
                    EstData.Info.ProjType);
            }
        }

        public double Depreciation
        {
            get
            {
                if (!EstData.ClaimInfo.AutoUpdateCM)
                {
                    // In manual mode this is the stored building depreciation, the same figure
                    // ActualCashValueLoss subtracts.
                    return EstData.ClaimInfo.LossInfo.Depreciation.Building;
                }

                var coverageTypes = FloodFormUtils.RC_GetCoverageTypes(_model.ReplacementCost);
                return FloodFormUtils.RC_GetDepreciationAmt(
                    EstData.Adm.CoverageLossInfo, 
                    coverageTypes,
                    EstData.Info.ProjType);
            }
        }

        public double Deductibles
        {
            get
            {
                if (!EstData.ClaimInfo.AutoUpdateCM)
                {
                    // In manual mode this is the report's stored deductibles, the same figure
                    // ActualCashValueClaim subtracts.
                    return EstData.ClaimInfo.ReplacementCostRpt.Deductibles;
                }

                var coverageTypes = FloodFormUtils.RC_GetCoverageTypes(_model.ReplacementCost);
                return FloodFormUtils.RC_GetDeductiblesAndExcessAmt(
                    EstData.Adm.CoverageLossInfo, 
                    coverageTypes,
                    EstData.Info.ProjType);
            }
        }

        public double ActualCashValueLoss
        {
            get
            {
                if (!EstData.ClaimInfo.AutoUpdateCM)
                {
                    // In manual mode the loss is FullRepair minus building depreciation. For
                    // example, 50,000 - 12,000 gives 38,000, which matches what FullCost and
                    // Depreciation show.
                    return EstData.ClaimInfo.ReplacementCostRpt.FullRepair - EstData.ClaimInfo.LossInfo.Depreciation.Building;
                }

                var coverageTypes = FloodFormUtils.RC_GetCoverageTypes(_model.ReplacementCost);
                return FloodFormUtils.RC_GetACVLossAmt(
                    EstData.Adm.CoverageLossInfo,
                    coverageTypes,
                    EstData.Info.ProjType);
            }
        }

        public double ActualCashValueClaim
        {
            get
            {
                if (!EstData.ClaimInfo.AutoUpdateCM)
                {
                    // The manual claim is the ACV loss minus deductibles, passed through
                    // SysMath.AtLeastZero. A 38,000 loss with 40,000 deductibles therefore does
                    // not show as -2,000.
                    return SysMath.AtLeastZero(ActualCashValueLoss - EstData.ClaimInfo.ReplacementCostRpt.Deductibles);
                }

                var coverageTypes = FloodFormUtils.RC_GetCoverageTypes(_model.ReplacementCost);
                return FloodFormUtils.RC_GetACVClaimAmt(
                    EstData.Adm.CoverageLossInfo, 
                    coverageTypes,
                    EstData.Info.ProjType);
            }
        }

        public int SupplementalClaimDays
        {
            get { return _model.SupplementalClaimDays; }
            set
            {
                _model.SupplementalClaimDays = value;
                // The model copy and the report's DaysToFile are written together, so they stay
                // equal. The estimate is flagged changed only outside initialization.
                _model.EstData.ClaimInfo.ReplacementCostRpt.DaysToFile = value;
                if (!_initializing)
                {
                    EstData.Changed = true;
                }
                OnChange(() => SupplementalClaimDays);
            }
        }

        public bool IsFiledUnitsSelectionEnabled
        {
            get
            {
                return !IsIncludeNFIPHeaderSelected;
            }
        }

        [NotNull]
        public ObservableCollection<string> FiledUnits
        {
            get { return _model.FiledUnits; }
        }

        public int FiledUnitsSelectedIndex
        {
            get
            {
                // The index depends on both the stored enum and the NFIP header selection, so the
                // same stored value can map to a different index when the header toggle changes.
                return FloodFormUtils.GetFiledUnitsSelectedIndex(_model.EstData.ClaimInfo.ReplacementCostRpt.FiledUnits, IsIncludeNFIPHeaderSelected);
            }
            set
            {
                // An index that cannot be mapped falls back to FiledUnitsEnum.Unknown.
                _model.EstData.ClaimInfo.ReplacementCostRpt.FiledUnits = FloodFormUtils.GetEnumFromIndex<FiledUnitsEnum>(value, FiledUnitsEnum.Unknown);
                // Setting this from Initialized or from the old and new UI setup leaves the
                // estimate unflagged.
                if (!_initializing)
                {
                    EstData.Changed = true;
                }
                OnChange(() => FiledUnitsSelectedIndex);
            }
        }

        public double SupplementalClaim
        {
            get
            {
                if (!EstData.ClaimInfo.AutoUpdateCM)
                {
                    // In manual mode this is the stored recoverable building depreciation. The
                    // computed value is passed through SysMath.AtLeastZero.
                    return EstData.ClaimInfo.LossInfo.RecoverableDepreciation.Building;
                }

                var coverageTypes = FloodFormUtils.RC_GetCoverageTypes(_model.ReplacementCost);
                return SysMath.AtLeastZero(
                    FloodFormUtils.RC_GetSuppClaimAmt(
                        EstData.Adm.CoverageLossInfo,
                        coverageTypes,
                        EstData.Info.ProjType));
            }

            set
            {
                // The value is stored only in manual mode. In auto mode the assignment is dropped,
                // and the notification below makes the view re-read the computed amount.
                if (!EstData.ClaimInfo.AutoUpdateCM)
                {
                    EstData.ClaimInfo.LossInfo.RecoverableDepreciation.Building = value;
                    if (!_initializing)
                    {
                        EstData.Changed = true;
                    }
                }

                OnChange(() => SupplementalClaim);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not to display the account manager's supplemental claim input.
        /// </summary>
        public bool IsSupplementalClaimInputVisible
        {
            get
            {
                return _model.IsSupplementalClaimInputVisible;
            }
            set
            {
                // Old-UI setup turns this on and new-UI setup turns it off.
                _model.IsSupplementalClaimInputVisible = value;
                OnChange(() => IsSupplementalClaimInputVisible);
            }
        }

        #endregion

        #region Disclaimers

        /// <summary>
        /// Gets or sets a user-supplied disclaimer attached to the Flood Replacement Cost Report, or <c>null</c> if there isn't one.
        /// </summary>
        [CanBeNull]
        private string DisclaimerComments
        {
            get
            {
                return _model.ReplacementCost.Disclaimer;

            }

            set
            {
                // A null value is ignored and keeps the current disclaimer. Any other value
                // replaces it and marks the estimate changed.
                if (value != null)
                {
                    _model.ReplacementCost.Disclaimer = value;
                    EstData.Changed = true;
                    OnChange(() => DisclaimerComments);
                }
            }
        }

        /// <summary>
        /// Gets an action to add/remove/update the associated account manager's disclaimer comments.
        /// </summary>
        [NotNull]
        public RelayCommand DisclaimerCommand { get; private set; }

        /// <summary>
        /// Builds the comments presenter under a wait indicator, then raises ShowAddCommentsView
        /// outside it. The callback stores edited comments and, if the default text changed, saves
        /// it to the project defaults.
        /// </summary>
        private void OnDisclaimerCommandExecuted()
        {
            AddCommentsPresenter addCommentsPresenter;
            string disclaimer;
            using (new WaitIndicator())
            {
                // These are captured so the dialog callback later updates the same project
                // defaults object it read the starting text from.
                var xm8State = ED.Xm8State;
                var projDefaults = xm8State.ProjDefaults;
                // The default text is the project's saved disclaimer once one has been set; until
                // then it is the resource disclaimer.
                disclaimer = projDefaults.DisclaimerSet ? projDefaults.Disclaimer : RS.XC_CM_POL_DISCLAIMER;
                addCommentsPresenter = AddCommentsPresenter.CreatePresenterToShowWithDefaults(
                    xm8State,
                    disclaimer,
                    DisclaimerComments,
                    RS.XC_CM_POL_DISCLAIMER_LABEL,
                    540,
                    model =>
                    {
                        if (model != null)
                        {
                            if (model.SaveChanges)
                            {
                                // Comments are written back only when the dialog reports
                                // SaveChanges. Going through DisclaimerComments marks the estimate
                                // changed.
                                DisclaimerComments = model.Comments;
                            }

                            if (model.DefaultCommentsChanged)
                            {
                                projDefaults.DisclaimerSet = true;
                                projDefaults.Disclaimer = model.DefaultComments;
                                // The defaults are saved asynchronously and the result is ignored,
                                // so the dialog never waits on this save.
                                xm8State.SaveProjectDefaultsDocAsync(result => { });
                            }
                        }
                    });
            }

            // This runs after the using block, so the wait indicator is gone before the comments
            // view appears.
            SysAction.RunAction(ShowAddCommentsView, addCommentsPresenter);
        }

        #endregion

        #region Overrides

        public override void Initialized()
        {
            // The flag stays set across the base call and the setup below, so pushing stored
            // values through the setters does not flag the estimate. It is cleared once the check
            // is done.
            _initializing = true;

            base.Initialized();

            // The UI mode decides whether the supplemental claim input is shown and whether
            // DaysToFile gets a default.
            if (_model.EstData.ClaimInfo.UseNewFloodFormUI)
            {
                InitSupplementalClaimForNewUI(true);
            }
            else
            {
                InitSupplementalClaimForOldUI();
            }

            // The check runs after the setup, so it sees the values that were just loaded.
            CheckReqInput();

            _initializing = false;
        }

        private void InitSupplementalClaimForOldUI()
        {
            // Set the supplemental claim and NFIP Bookstore header selections
            IsSupplementalClaimInputVisible = true;

            var rcr = ED.ClaimInfo.ReplacementCostRpt;
            // Stored days and filed units are pushed through the setters so the view is notified.
            // _initializing keeps these writes from flagging the estimate.
            SupplementalClaimDays = rcr.DaysToFile;
            FiledUnitsSelectedIndex = FloodFormUtils.GetFiledUnitsSelectedIndex(rcr.FiledUnits, IsIncludeNFIPHeaderSelected);

            UpdateFiledUnits(false);
        }

        private void InitSupplementalClaimForNewUI(bool loadDaysToFile)
        {
            // Set the supplemental claim and NFIP Bookstore header selections
            IsSupplementalClaimInputVisible = false;

            var rcr = ED.ClaimInfo.ReplacementCostRpt;
            if (loadDaysToFile)
            {
                // For a flood loss whose stored DaysToFile is 0, the days default to 180, and the
                // setter also writes 180 into DaysToFile. A stored 90 stays 90, and a non-flood
                // loss keeps 0.
                if (_model.EstData.Adm.CoverageLossInfo.TypeOfLossIsFlood() && rcr.DaysToFile == 0)
                {
                    SupplementalClaimDays = 180;
                }
                else
                {
                    SupplementalClaimDays = rcr.DaysToFile;
                }                
            }

            // The index is re-derived for the current NFIP header selection before the view binds.
            FiledUnitsSelectedIndex = FloodFormUtils.GetFiledUnitsSelectedIndex(rcr.FiledUnits, IsIncludeNFIPHeaderSelected);

            UpdateFiledUnits(false);
        }

        /// <summary>
        /// Called when the NFIP Booklet selection has changed.
        /// </summary>
        override protected void OnIsIncludeNFIPHeaderSelectedChanged()
        {
            // User toggles mark the estimate changed. Changes made during initialization do not.
            if (!_initializing)
            {
                EstData.Changed = true;
            }

            // Enablement follows the header selection, so the view has to re-read it.
            OnChange(() => IsFiledUnitsSelectionEnabled);

            // The index mapping depends on the header selection, so the stored filed units are
            // re-mapped after every toggle.
            UpdateFiledUnits(true);
        }

        /// <summary>
        /// Called when the Form Number selection has changed.
        /// </summary>
        override protected void OnIsIncludeFormNumberSelectedChanged()
        {
            if (!_initializing)
            {
                EstData.Changed = true;
            }
        }

        /// <summary>
        /// Keeps the filed units combobox in sync.
        /// </summary>
        /// <param name="updateSelectedIndex">If <c>true</c> the selected index of the combo box is refreshed as well.</param>
        private void UpdateFiledUnits(bool updateSelectedIndex)
        {
            // Set the FiledUnits *first* so we can display the correct FiledUnits in the header text.
            if (updateSelectedIndex)
            {
                // The current index is turned back into a FiledUnitsEnum, mapped to an index for
                // the present header selection and assigned. That assignment stores the resulting
                // enum in the report and notifies the view.
                FiledUnitsSelectedIndex = FloodFormUtils.GetFiledUnitsSelectedIndex(FloodFormUtils.GetEnumFromIndex<FiledUnitsEnum>(FiledUnitsSelectedIndex, FiledUnitsEnum.Unknown), IsIncludeNFIPHeaderSelected);
            }
        }

        /// <summary>
        /// Refreshes amounts to match tables.
        /// </summary>
        private void RefreshAmounts()
        {
            // This is the same notification list as Refresh, but the project amounts are not
            // recalculated first.
            OnChange(() => FullAmount);
            OnChange(() => FullReplacementCost);
            OnChange(() => FullCost);
            OnChange(() => Depreciation);
            OnChange(() => Deductibles);
            OnChange(() => ActualCashValueLoss);
            OnChange(() => ActualCashValueClaim);
            OnChange(() => SupplementalClaim);
        }

        override public void SaveMergeDocsList()
        {
            // Only FEMA Flood projects keep a stored merge list, so nothing is saved for other
            // projects.
            if (!IsProjFemaFlood())
            {
                return;
            }

            // The whole collection is turned into a string and stored under the template name, the
            // same key InitializeMergeDocuments reads.
            SaveMergeDocsLists(_model.Template, MergeDocumentItem.CreateStringFromCollection(Docs));
        }

        private void OnDocumentsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Null OldItems and NewItems become empty sequences, so ResetMDIHandlers always
            // receives both lists.
            var oldItems = e.OldItems == null ? new List<MergeDocumentItem>() : e.OldItems.OfType<MergeDocumentItem>();
            var newItems = e.NewItems == null ? new List<MergeDocumentItem>() : e.NewItems.OfType<MergeDocumentItem>();
            // The list is saved only when ResetMDIHandlers returns true for this change.
            if (ResetMDIHandlers(e.Action, oldItems, newItems, SaveMergeDocsList))
            {
                // Save the merge document selections.
                SaveMergeDocsList();
            }
        }

        /// <summary>
        /// Updates the description for photographs if necessary.
        /// </summary>
        override public void UpdateImageCountIfNecessary()
        {
            if (!IsProjFemaFlood())
            {
                return;
            }

            // Only photograph entries are touched. Their description is rebuilt from the
            // estimate's images.
            foreach (var mdi in Docs.Where(mdi => mdi.DocumentType == MergeDocumentItem.DocType.PHOTOGRAPHS))
            {
                mdi.Description = AddMergeDocumentsModel.GetPhotoDescription(false, EstData.Images);
            }
        }

        override public void Deinitialized()
        {
            // This detaches the handler under the same condition that attached it in
            // InitializeMergeDocuments.
            if (IsProjFemaFlood())
            {
                Docs.CollectionChanged -= OnDocumentsChanged;
            }
        }

        #endregion

        #region Private Methods and Properties

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ReplacementCostReportPresenter"/> is in the process of initializing.
        /// </summary>
        /// <value><c>true</c> if initializing; otherwise, <c>false</c>.</value>
        private bool _initializing;

        // Use instead of the model to avoid accessers for the CheckReqInput.
        private List<string> Rules = new List<string> { "INSPECT_FLD_TYPE_OF_PROPERTY_INVOLVED" };

        /// <summary>
        /// Set while a required-input check is in flight, so CheckReqInput does not start a second
        /// one. It is cleared by UpdateFields, by a false return from the checker, or when no
        /// checker is available.
        /// </summary>
        private bool _checkingReqInput;

        /// <summary>
        /// Determines if we can the required fields.
        /// </summary>
        public void CheckReqInput()
        {
            // Nothing happens while ShowErrors is false. The old error values stay stored, but the
            // visibility getter hides them.
            if (ShowErrors && !_checkingReqInput)
            {
                _checkingReqInput = true;
                // The previous error is cleared before the new check, so a field that now passes
                // shows no stale message.
                TypeOfPropertyInvolvedReqErrorText = "";
                TypeOfPropertyInvolvedReqErrorVisible = false;

                // Without a checker or Xm8State, _checkingReqInput is cleared and nothing is
                // checked. The error text and visibility have already been reset at this point.
                if (CheckRequiredInputAsync == null || EstData.Xm8State == null)
                {
                    _checkingReqInput = false;
                    return;
                }

                // The flag stays true until UpdateFields runs with the violations.
                bool code = CheckRequiredInputAsync(Rules, UpdateFields);
                if (!code)
                {
                    // Something happened which caused the request to the server to not happen, so stop the checking.
                    _checkingReqInput = false;
                }
            }
        }

        private void UpdateFields(List<Violation> violations)
        {
            // Only the property-type field changes this presenter's error. Every other violation
            // that is processed still triggers the inspection notification below.
            foreach (RequiredFieldStatus rfs in violations.Select(violation => violation.RequiredFieldStatus))
            {
                // A violation without a status ends the whole pass early; _checkingReqInput is
                // cleared after the loop so later checks can run.
                if (rfs == null)
                {
                    break;
                }

                RequiredInputStatus status =  rfs.InputStatus;
                // The description is fetched for every status, so the text can be set while the
                // error stays hidden because the status is OK.
                string description = RequiredFieldStatus.GetDesc(rfs, EstData.Xm8State);

                var field = rfs.Field;
                if (field == RequiredField.FLD_TYPE_OF_PROPERTY_INVOLVED)
                {
                    TypeOfPropertyInvolvedReqErrorText = description;
                    TypeOfPropertyInvolvedReqErrorVisible = status != RequiredInputStatus.OK;
                }

                // This runs once for each violation handled before any break.
                ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
            }

            _checkingReqInput = false;
        }

        // This is called from Loss Computation checkbox delete
        public bool ReloadData()
        {
            // Re-runs the required-input check, raises a change notification with string.Empty,
            // and always returns true.
            CheckReqInput();
            OnChange(string.Empty);
            return true;
        }

        private string _typeOfPropertyInvolvedReqErrorText;

        private bool _typeOfPropertyInvolvedReqErrorVisible;

        #endregion
    }
}
