/*
 * Backs a claim summary dialog for a vendor invoice: it loads the invoice's claim summary into
 * bindable properties and one detail panel per coverage line, recalculates each line's ACV and the
 * ACV total as values change, and writes everything back only when the dialog closes with OK.
 * Property setters report changes through OnPropertyChanged via OnChange, and the three "No ..."
 * flags also refresh the review warnings. The _loading flag is raised while panels are rebuilt so
 * that change handlers skip recalculation and saving during that time. Risk review, subrogation
 * and salvage forms are handed to the host through events, and their close callbacks mark each
 * section as seen. OnClosing blocks an OK close until every section is either seen or opted out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Controls;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.MP.ViewModel;
using Core.MP.Model;
using Core.MP.Model.UI.Extended;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;
using Ixrerio.Data.Res;
using Ixrerio.MP.Contact.Model;

namespace Ixrerio.MP.Proj.Model.VendorInvoice
{
    public class ClaimSummarySheetModel : IModel
    {
        #region Events
        /// <summary>
        /// Raised with the property name by OnChange from every notifying setter.
        /// </summary>
        internal event Action<string> OnPropertyChanged;
        internal event VoidDelegate CloseEvent;
        /// <summary>
        /// Raised by AddCoverage with the newly created panel so the host can show it.
        /// </summary>
        internal event Action<ClaimSummaryDetailPanelPresenter> AddCoverageEvent;
        internal event Action<VendorInvoiceSubrogationPresenter> ShowVISubrogationForm;
        internal event Action<RiskReviewPresenter> ShowRiskReviewForm;
        internal event Action<VendorInvoiceSalvagePresenter> ShowVISalvageForm;
        /// <summary>
        /// Raised by OnAutoUpdateChange after the details have been rebuilt, and only when auto
        /// update has just been turned on.
        /// </summary>
        internal event VoidDelegate AutoUpdateEvent;
        /// <summary>
        /// Raised by OnClosing with the required-fields prompt when an OK close is refused.
        /// </summary>
        internal event Action<string> WarningMsg;
        #endregion Events

        #region Properties

        private ButtonController _saveAndCloseButton;
        private ButtonController _cancelButton;

        private bool _isAddCoverageVisible;
        internal bool IsAddCoverageVisible
        {
            get
            {
                return _isAddCoverageVisible;
            }
            set
            {
                _isAddCoverageVisible = value;
                OnChange("IsAddCoverageVisible");
            }
        }

        /// <summary>
        /// Filled once by InitTypeOfLetters in the constructor. LoadData uses it to check that a
        /// stored letter type is one of the known choices.
        /// </summary>
        internal List<string> TypeOfLetters = new List<string>();

        private string _selectedTypeOfLetter;
        internal string SelectedTypeOfLetter
        {
            get
            {
                return _selectedTypeOfLetter;
            }
            set
            {
                _selectedTypeOfLetter = value;
                OnChange("SelectedTypeOfLetter");
            }
        }

        /// <summary>
        /// Starts true and is set by UpdateErrorProviders at the end of LoadData, so the initial
        /// value only matters before loading completes.
        /// </summary>
        private bool _isRiskReviewErrorVisible = true;
        internal bool IsRiskReviewErrorVisible
        {
            get
            {
                return _isRiskReviewErrorVisible;
            }
            set
            {
                _isRiskReviewErrorVisible = value;
                OnChange("IsRiskReviewErrorVisible");
            }
        }

        private bool _isSubrogationErrorVisible = true;
        internal bool IsSubrogationErrorVisible
        {
            get
            {
                return _isSubrogationErrorVisible;
            }
            set
            {
                _isSubrogationErrorVisible = value;
                OnChange("IsSubrogationErrorVisible");
            }
        }

        private bool _isSalvageErrorVisible = true;
        internal bool IsSalvageErrorVisible
        {
            get
            {
                return _isSalvageErrorVisible;
            }
            set
            {
                _isSalvageErrorVisible = value;
                OnChange("IsSalvageErrorVisible");
            }
        }

        private string _riskReviewError;
        internal string RiskReviewError
        {
            get
            {
                return _riskReviewError;
            }
            set
            {
                _riskReviewError = value;
                OnChange("RiskReviewError");
            }
        }

        private string _subrogationError;
        internal string SubrogationError
        {
            get
            {
                return _subrogationError;
            }
            set
            {
                _subrogationError = value;
                OnChange("SubrogationError");
            }
        }

        private string _salvageError;
        internal string SalvageError
        {
            get
            {
                return _salvageError;
            }
            set
            {
                _salvageError = value;
                OnChange("SalvageError");
            }
        }

        private string _note;
        internal string Note
        {
            get
            {
                return _note;
            }
            set
            {
                _note = value;
                OnChange("Note");
            }
        }
        
        internal RtfEditorModel NotesEditorModel { get; private set; }

        private bool _isAutoUpdateFromEstimate;
        /// <summary>
        /// Besides notifying, the setter saves and rebuilds the detail panels through
        /// OnAutoUpdateChange. LoadData writes the backing field directly so that loading does not
        /// cause this.
        /// </summary>
        internal bool IsAutoUpdateFromEstimate
        {
            get
            {
                return _isAutoUpdateFromEstimate;
            }
            set
            {
                _isAutoUpdateFromEstimate = value;
                OnChange("IsAutoUpdateFromEstimate");
                OnAutoUpdateChange();
            }
        }

        private bool _isFoodLossOnlyClaim;
        internal bool IsFoodLossOnlyClaim
        {
            get
            {
                return _isFoodLossOnlyClaim;
            }
            set
            {
                _isFoodLossOnlyClaim = value;
                OnChange("IsFoodLossOnlyClaim");
            }
        }

        internal ButtonListModel ButtonList { get; private set; }

        private string _detailNote;
        internal string DetailNote
        {
            get
            {
                return _detailNote;
            }
            set
            {
                _detailNote = value;
                OnChange("DetailNote");
            }
        }

        private double _total;
        internal double Total
        {
            get
            {
                return _total;
            }
            set
            {
                _total = value;
                OnChange("Total");
            }
        }

        internal List<ClaimSummaryDetailPanelPresenter> DetailPanels { get; private set; }

        private bool _isNoRiskReview;
        /// <summary>
        /// The setter re-evaluates the warnings at once, so ticking the box hides the risk review
        /// warning without opening the form. The same pattern is used for subrogation and salvage
        /// below.
        /// </summary>
        internal bool IsNoRiskReview
        {
            get
            {
                return _isNoRiskReview;
            }
            set
            {
                _isNoRiskReview = value;
                OnChange("IsNoRiskReview");
                UpdateErrorProviders();
            }
        }

        private bool _isNoSubrogation;
        internal bool IsNoSubrogation
        {
            get
            {
                return _isNoSubrogation;
            }
            set
            {
                _isNoSubrogation = value;
                OnChange("IsNoSubrogation");
                UpdateErrorProviders();
            }
        }

        private bool _isNoSalvage;
        internal bool IsNoSalvage
        {
            get
            {
                return _isNoSalvage;
            }
            set
            {
                _isNoSalvage = value;
                OnChange("IsNoSalvage");
                UpdateErrorProviders();
            }
        }

        private bool _isDraftRequest;
        internal bool IsDraftRequest
        {
            get
            {
                return _isDraftRequest;
            }
            set
            {
                _isDraftRequest = value;
                OnChange("IsDraftRequest");
            }
        }

        private bool _isSupplementEstimate;
        internal bool IsSupplementEstimate
        {
            get
            {
                return _isSupplementEstimate;
            }
            set
            {
                _isSupplementEstimate = value;
                OnChange("IsSupplementEstimate");
            }
        }

        private string _additionalPayee;
        internal string AdditionalPayee
        {
            get
            {
                return _additionalPayee;
            }
            set
            {
                _additionalPayee = value;
                OnChange("AdditionalPayee");
            }
        }

        private string _lienHolder;
        internal string LienHolder
        {
            get
            {
                return _lienHolder;
            }
            set
            {
                _lienHolder = value;
                OnChange("LienHolder");
            }
        }

        private string _additionalLienHolder;
        internal string AdditionalLienHolder
        {
            get
            {
                return _additionalLienHolder;
            }
            set
            {
                _additionalLienHolder = value;
                OnChange("AdditionalLienHolder");
            }
        }

        /// <summary>
        /// Starts as Cancel and becomes OK only through SaveAndClose. OnClosing checks it to decide
        /// whether to validate and save.
        /// </summary>
        internal Result DialogResult { get; private set; }

        internal ICommand AddCoverageCommand { get; set; }
        internal ICommand SalvageCommand { get; set; }
        internal ICommand RiskReviewCommand { get; set; }
        internal ICommand SubrogationCommand { get; set; }
        #endregion

        #region Members

        private readonly EstData _estData;
        private readonly VendorInvoiceDoc _invoiceDoc;
        /// <summary>
        /// Working claim summary built from the invoice's summary. It is written back to
        /// _invoiceDoc only by SaveData.
        /// </summary>
        private VIClaimSummaryDoc _claimSum;
        /// <summary>
        /// Detail collection of _claimSum. SetupAutoUpdate replaces it with details regenerated
        /// from the estimate.
        /// </summary>
        private VIClaimSummaryDetailsDoc _detailsDoc;

        #endregion

        #region Constructor

        /// <summary>
        /// The order matters here. TypeOfLetters must be filled before LoadData validates the
        /// stored letter type. _claimSum and _detailsDoc must exist before LoadData and LoadDetail
        /// read them. SetupAutoUpdate must run after LoadDetail has built DetailPanels, because it
        /// iterates that list.
        /// </summary>
        public ClaimSummarySheetModel(EstData estData, VendorInvoiceDoc invoiceDoc)
        {
            _estData = estData;
            _invoiceDoc = invoiceDoc;
            DialogResult = Result.Cancel;

            InitButtonList();
            InitTypeOfLetters();
            InitCommands();
            
            NotesEditorModel = new RtfEditorModel(_estData.Xm8State);
            _claimSum = new VIClaimSummaryDoc(invoiceDoc.ClaimSummary);
            _detailsDoc = _claimSum.ClaimSummaryDetails;
            LoadData();
            // Stamped after loading, so each opening of the sheet records a view time on the
            // working summary.
            _claimSum.LastViewedDate = new XWDateTime(true);
            // At this point _loading is already false, so a summary stored with auto update on is
            // regenerated from the estimate right away and its panels are made read-only.
            SetupAutoUpdate();
        }

        private void InitButtonList()
        {
            ButtonList = new ButtonListModel() { ListOrientation = Orientation.Horizontal };
            // Both buttons only set DialogResult and raise CloseEvent. Validation and saving
            // happen later in OnClosing.
            _saveAndCloseButton = new ButtonController(true, RS.SAVE_AND_CLOSE, SaveAndClose) { Width = 120 };
            _cancelButton = new ButtonController(true, RS.CANCEL, Cancel);
            ButtonList.ButtonList.Add(_saveAndCloseButton);
            ButtonList.ButtonList.Add(_cancelButton);
        }

        private void InitTypeOfLetters()
        {
            TypeOfLetters.AddRange(new List<string>
                                       {
                                           RS.NONE,
                                           RS.OTHER,
                                           RS.POLICY_OUT_OF_FORCE,
                                           RS.NO_INSURABLE_DAMAGE,
                                           RS.WITHDRAWAL_OF_CLAIM,
                                           RS.DAMAGE_BELOW_DEDUCTIBLE,
                                           RS.ALE_NA,
                                           RS.TREE_DOWN_NO_DAMAGE,
                                           RS.BASEMENT_LEAKAGE,
                                           RS.RESERVATION_OF_RIGHTS,
                                           RS.NO_SEWER_BACKUP,
                                           RS.ALTERNATE_DISPUTE,
                                           RS.REINSPECTION_MADE,
                                           RS.APPRAISAL,
                                           RS.FULL_PARTIAL_DENIAL
                                       });
        }

        private void InitCommands()
        {
            AddCoverageCommand = new RelayCommand(AddCoverage);
            SubrogationCommand = new RelayCommand(SubrogationLinkClicked);
            RiskReviewCommand = new RelayCommand(RiskReviewLinkClicked);
            SalvageCommand = new RelayCommand(SalvageLinkClicked);
        }

        /// <summary>
        /// Called from the IsAutoUpdateFromEstimate setter. The current panels are first saved into
        /// _detailsDoc so that manual edits are kept in the document before the details are rebuilt
        /// or unlocked. SetupAutoUpdate then applies the new mode.
        /// </summary>
        private void OnAutoUpdateChange()
        {
            if (!_loading)
            {
                SaveDetail();
            }

            SetupAutoUpdate();

            if (_isAutoUpdateFromEstimate)
            {
                var doUpdate = AutoUpdateEvent;
                if (doUpdate != null)
                {
                    doUpdate();
                }
            }
        }

        /// <summary>
        /// When auto update is on, the details are regenerated from the estimate and the panels are
        /// rebuilt from them. In either mode the visible panels are locked or unlocked, and Add
        /// Coverage is hidden while auto update is on.
        /// </summary>
        private void SetupAutoUpdate()
        {
            if (!_loading)
            {
                if (_isAutoUpdateFromEstimate)
                {
                    using (new WaitIndicator())
                    {
                        // The returned collection replaces _detailsDoc, so the LoadDetail call
                        // that follows builds its panels from the regenerated details.
                        _detailsDoc = VendorInvoiceSLModel.UpdateOrCreateClaimSummaryDetails(_invoiceDoc, _estData, _isAutoUpdateFromEstimate);
                        LoadDetail();
                    }
                }
                SetDetailPanelsReadOnly(_isAutoUpdateFromEstimate);
                IsAddCoverageVisible = !_isAutoUpdateFromEstimate;
            }
        }

        /// <summary>
        /// Only visible panels are changed. Panels hidden by removal keep their previous state.
        /// </summary>
        private void SetDetailPanelsReadOnly(bool isReadOnly)
        {
            foreach (var detailPanel in DetailPanels)
            {
                if (detailPanel.IsVisible)
                {
                    detailPanel.IsCalculationEnabled = !isReadOnly;
                    detailPanel.IsRemoveLinkVisible = !isReadOnly;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The flags are read into backing fields rather than through the properties. This skips
        /// their side effects: the auto update rebuild, and warning updates against a summary that
        /// is not fully loaded yet.
        /// </summary>
        private void LoadData()
        {
            _loading = true;
            VIClaimSummaryDoc claimSummary = _invoiceDoc.ClaimSummary;

            _isDraftRequest = claimSummary.DraftRequest;
            _isSupplementEstimate = claimSummary.SupplementEstimate;
            _additionalPayee = claimSummary.AdditionalPayee;
            _lienHolder = claimSummary.LienHolder;
            _additionalLienHolder = claimSummary.SecondLienHolder;
            _isNoRiskReview = claimSummary.NoRiskReview;
            _isNoSubrogation = claimSummary.NoSubrogation;
            _isNoSalvage = claimSummary.NoSalvage;
            _isFoodLossOnlyClaim = claimSummary.FoodLossOnlyClaim;
            _isAutoUpdateFromEstimate = claimSummary.AutoUpdate;
            _loading = false;

            LoadDetail();

            // A stored letter type that is empty or not in TypeOfLetters falls back to "None". For
            // example, a value saved under a type no longer in the list is shown as "None" and is
            // written back that way on save.
            SelectedTypeOfLetter = !string.IsNullOrEmpty(_claimSum.Notes.LetterType) &&
                                   TypeOfLetters.Contains(_claimSum.Notes.LetterType)
                                       ? _claimSum.Notes.LetterType
                                       : "None";
            Note = _claimSum.Notes.RTFData;
            // Run last, so the warnings reflect both the loaded opt-out flags and the seen markers
            // already on _claimSum.
            UpdateErrorProviders();
        }

        /// <summary>
        /// Each section's warning is cleared when its form was closed with OK (the Seen marker) or
        /// when the user opted out with the matching "No ..." flag. Otherwise the warning text is
        /// shown.
        /// </summary>
        private void UpdateErrorProviders()
        {
            //Risk Review
            if (_claimSum.RiskReviewSeen || (_isNoRiskReview == true))
            {
                IsRiskReviewErrorVisible = false;
                RiskReviewError = string.Empty;
            }
            else
            {
                IsRiskReviewErrorVisible = true;
                RiskReviewError = RS.VI_RISK_REVIEW_NOT_REVIEWED;
            }

            //Subrogation
            if (_claimSum.SubrogationSeen || (_isNoSubrogation == true))
            {
                IsSubrogationErrorVisible = false;
                SubrogationError = string.Empty;
            }
            else
            {
                IsSubrogationErrorVisible = true;
                SubrogationError = RS.VI_SUBROGATION_NOT_REVIEWED;
            }

            //Salvage
            if (_claimSum.SalvageSeen || (_isNoSalvage == true))
            {
                IsSalvageErrorVisible = false;
                SalvageError = string.Empty;
            }
            else
            {
                IsSalvageErrorVisible = true;
                SalvageError = RS.VI_SALVAGE_NOT_REVIEWED;
            }
        }

        /// <summary>
        /// Builds a new DetailPanels list rather than updating the existing one, so callers that
        /// kept the previous list will not see the new panels. _loading keeps the panel change
        /// handlers from recalculating while values are assigned.
        /// </summary>
        private void LoadDetail()
        {
            _loading = true;
            DetailPanels = new List<ClaimSummaryDetailPanelPresenter>();
            VIClaimSummaryDetailDoc detailDoc;

            if (_detailsDoc.GetFirst(out detailDoc)) //There are claim summary details created previously
            {
                // Ids restart at 1 for every rebuild from stored details, so the first stored
                // detail becomes panel 1.
                _maxDetailPanelId = 0;//index for adding details                 
                do
                {
                    // The coverage is stored in its stored form and converted to display text
                    // here. SaveDetail writes the display value back, and GetCoverageDoc converts
                    // it again when a coverage has to be looked up.
                    var detailPanelModel = new ClaimSummaryDetailPanelModel(++_maxDetailPanelId)
                    {
                        Coverage = _estData.Xm8State.Translator.CoverageDescToDisplay(detailDoc.Coverage),
                        RC = detailDoc.RC,
                        Deferred = detailDoc.Deferred,
                        Deductible = detailDoc.Deductible,
                        Salvage = detailDoc.Salvage,
                        ACV = detailDoc.ACV,
                        PerilCode = detailDoc.PerilCode,
                        IsInsured = detailDoc.PayToInsured,
                        IsLienHolder = detailDoc.PayToLienHolder,
                        IsReleased = !detailDoc.DraftHold
                    };
                    InitDetailPanelEvents(detailPanelModel);
                    var detailPanelPresenter = new ClaimSummaryDetailPanelPresenter(detailPanelModel);
                    DetailPanels.Add(detailPanelPresenter);
                } while (_detailsDoc.GetNext(ref detailDoc)); // add next claim detail if exists
                // The visible count is taken from the number of stored details, so for example 30
                // stored details hide Add Coverage at once.
                _visibleDetailPanelsCount = DetailPanels.Count;
                ShowHideAddCoverage();
            }
            else //no details created, add an empty panel
            {
                // With nothing stored, a single blank panel is offered so the user has a line to
                // fill in.
                var detailPanelModel = new ClaimSummaryDetailPanelModel(++_maxDetailPanelId);
                InitDetailPanelEvents(detailPanelModel);
                var detailPanelPresenter = new ClaimSummaryDetailPanelPresenter(detailPanelModel);
                DetailPanels.Add(detailPanelPresenter);
            }

            CalculateTotal();
            DetailNote = _claimSum.DetailNotes;
            _loading = false;
        }
        
        private void InitDetailPanelEvents(ClaimSummaryDetailPanelModel detailPanelModel)
        {
            detailPanelModel.ValueChanged += DetailPanelModelValueChanged;
            detailPanelModel.ACVValueChanged += detailPanelModel_ACVValueChanged;
            detailPanelModel.CoverageRemoved += CoverageRemoved;
        }

        /// <summary>
        /// Rewrites the detail collection from scratch. All existing detail documents are removed,
        /// and then one is added for each visible panel that holds data. Panels hidden by removal
        /// and untouched blank panels therefore disappear from the saved summary.
        /// </summary>
        private void SaveDetail()
        {
            VIClaimSummaryDetailDoc detailToRemove;
            while (_detailsDoc.GetFirst(out detailToRemove))
            {
                _detailsDoc.Remove(detailToRemove);
            }

            foreach (var detailPanelPresenter in DetailPanels)
            {
                if (detailPanelPresenter.IsVisible && DetailPanelHasData(detailPanelPresenter))
                {
                    var detailDoc = new VIClaimSummaryDetailDoc { Coverage = detailPanelPresenter.Coverage };
                    detailDoc.PerilCode = detailPanelPresenter.PerilCode;
                    detailDoc.RC = detailPanelPresenter.RC;
                    detailDoc.Deferred = detailPanelPresenter.Deferred;
                    detailDoc.Deductible = detailPanelPresenter.Deductible;
                    detailDoc.Salvage = detailPanelPresenter.Salvage;
                    detailDoc.ACV = detailPanelPresenter.ACV;
                    detailDoc.PayToInsured = detailPanelPresenter.IsInsured;
                    detailDoc.PayToLienHolder = detailPanelPresenter.IsLienHolder;
                    detailDoc.DraftHold = !detailPanelPresenter.IsReleased;
                    _detailsDoc.Add(null, detailDoc);
                }
            }
            _claimSum.DetailNotes = DetailNote;
            // The rebuilt collection is assigned back to _claimSum, which matters after
            // SetupAutoUpdate has replaced _detailsDoc with a different instance.
            _claimSum.ClaimSummaryDetails = _detailsDoc;
        }

        /// <summary>
        /// A panel counts as filled if any text field is non-blank after trimming, any amount is
        /// above zero, or either payee box is ticked. For example, a panel whose only change is
        /// IsReleased, with all amounts zero, is not saved.
        /// </summary>
        private static bool DetailPanelHasData(ClaimSummaryDetailPanelPresenter detailPanelPresenter)
        {
            string coverage = detailPanelPresenter.Coverage.Trim();
            string perilCode = detailPanelPresenter.PerilCode.Trim();
            double RC = detailPanelPresenter.RC;
            double Deferred = detailPanelPresenter.Deferred;
            double deductible = detailPanelPresenter.Deductible;
            double salvage = detailPanelPresenter.Salvage;
            double acv = detailPanelPresenter.ACV;
            bool isInsured = detailPanelPresenter.IsInsured;
            bool isLienHolder = detailPanelPresenter.IsLienHolder;

            return !string.IsNullOrEmpty(coverage) ||
                   !string.IsNullOrEmpty(perilCode) ||
                   RC > 0 ||
                   Deferred > 0 ||
                   deductible > 0 ||
                   salvage > 0 ||
                   acv > 0 ||
                   isInsured ||
                   isLienHolder;
        }

        /// <summary>
        /// If only one panel is still visible, disable the remove link on that panel.
        /// </summary>
        private void CoverageRemoved()
        {
            if (DetailPanels.Count(detailPanel => detailPanel.IsVisible) == 1)
            {
                DisableEnableRemoveLink(DetailPanels.FirstOrDefault(detailPanel => detailPanel.IsVisible), false);
            }
        }

        private static void DisableEnableRemoveLink(ClaimSummaryDetailPanelPresenter detailPanelPresenter,
                                                    bool isEnable)
        {
            detailPanelPresenter.IsRemoveLinkEnabled = isEnable;
        }

        /// <summary>
        /// Only the total depends on ACV, so an ACV change refreshes just the total. The check on
        /// _loading skips this during LoadDetail, which computes the total once at its end.
        /// </summary>
        void detailPanelModel_ACVValueChanged()
        {
            if (!_loading)
            {
                CalculateTotal();
            }
        }

        /// <summary>
        /// ACV is not recalculated while auto update is on, because the values then come from the
        /// estimate.
        /// </summary>
        private void DetailPanelModelValueChanged(ClaimSummaryDetailPanelModel detailPanelModel)
        {
            if (!_loading && !_isAutoUpdateFromEstimate)
            {
                CalculateDetailPanel(detailPanelModel);
            }
        }

        private void ShowHideAddCoverage()
        {
            // With MAX_COVERAGES at 30, a count of 29 keeps Add Coverage visible and a count of 30
            // hides it.
            IsAddCoverageVisible = _visibleDetailPanelsCount < MAX_COVERAGES;
        }

        private void CalculateTotal()
        {
            double total = 0.0;
            foreach (var detailPanelPresenter in DetailPanels)
            {
                if (detailPanelPresenter.IsVisible)
                {
                    total += detailPanelPresenter.ACV;
                }
            }
            Total = total;
        }

        /// <summary>
        /// The display name is converted back to a coverage description first. An empty description
        /// returns false without a lookup, and covDoc stays null.
        /// </summary>
        private bool GetCoverageDoc(string coverage, out CoverageDoc covDoc)
        {
            covDoc = null;
            var covDesc = _estData.Xm8State.Translator.CoverageDescFromDisplay(coverage);
            return !string.IsNullOrEmpty(covDesc) && (_estData.Adm.CoverageLossInfo.Coverages.Get(covDesc, out covDoc));
        }

        /// <summary>
        /// Limits are used only when the estimate's coverage settings enable them and the panel's
        /// coverage is found. If the coverage shares a policy limit with other coverages and that
        /// shared limit is non-zero, every visible panel in that group is recalculated in panel
        /// order, and each one uses up part of the remaining limit. Otherwise only this panel is
        /// recalculated, against its own policy limit, or against zero, which means no limit.
        /// </summary>
        private void CalculateDetailPanel(ClaimSummaryDetailPanelModel detailPanelModel)
        {
            double limit = 0.0;
            CoverageDoc coverageDoc;
            if (_estData.Adm.CoverageLossInfo.Coverages.ApplyLimits &&
                GetCoverageDoc(detailPanelModel.Coverage, out coverageDoc) &&
                coverageDoc != null)
            {
                var sharedPolicyLimitCovs = _estData.GetCovsSharingPolicyLimitWith(coverageDoc);
                if (sharedPolicyLimitCovs != null && sharedPolicyLimitCovs.Count > 0)
                {
                    limit = sharedPolicyLimitCovs.SharedPolicyLimit;
                    if (!SysMath.IsZero(limit))
                    {
                        // The edited coverage is added to the group so that its own panel is
                        // included in the loop below.
                        sharedPolicyLimitCovs.Add(coverageDoc.ID);
                        double acvBeforeSalvage;
                        CoverageDoc doc;
                        foreach (var detailPanel in DetailPanels)
                        {
                            if ((detailPanel.IsVisible) &&
                                (GetCoverageDoc(detailPanel.Coverage, out doc)) &&
                                (doc != null) &&
                                (sharedPolicyLimitCovs.Contains(doc.ID)))
                            {
                                // Example with a shared limit of 1000: a first panel with RC 800,
                                // deductible 100 and salvage 50 gets ACV 650, and 700 is taken
                                // from the limit, leaving 300. A second panel with RC 500 and
                                // nothing else is capped at 300, and the remaining limit drops to
                                // 0.
                                detailPanel.ACV = CalculateACVForCoverage(detailPanel.RC, detailPanel.Deferred, detailPanel.Deductible, limit, detailPanel.Salvage, true, out acvBeforeSalvage);
                                // The amount before salvage is what is subtracted from the limit,
                                // so salvage on one panel does not free up limit for the panels
                                // after it.
                                limit = SysMath.AtLeastZero(limit - acvBeforeSalvage);
                            }
                        }
                        // Returning here skips the single-panel calculation below, because the
                        // loop already set this panel's ACV.
                        return;
                    }
                }
                else
                {
                    limit = _estData.GetPolicyLimitAmount(coverageDoc);
                }
            }
            // The amount before salvage is needed only in the shared-limit loop, so it is
            // discarded here.
            double guarbage;
            detailPanelModel.ACV = CalculateACVForCoverage(detailPanelModel.RC, detailPanelModel.Deferred, detailPanelModel.Deductible, limit, detailPanelModel.Salvage, false, out guarbage);
        }

        /// <summary>
        /// ACV is RC minus deferred and deductible, capped by the limit, then reduced by salvage.
        /// The amount before salvage is returned separately for the shared-limit calculation. A
        /// limit of zero or less is ignored unless applyLimitEvenIfZero is set, which is what the
        /// shared-limit loop passes so that an exhausted limit caps later panels at zero. Example:
        /// RC 1000, deferred 200, deductible 250, limit 0, salvage 100, not forced gives
        /// acvBeforeSalvage = AtLeastZero(550) and a result of AtLeastZero(450).
        /// </summary>
        [MethodCertified(Review = MethodReview.Approved)]
        private static double CalculateACVForCoverage(double rc, double deferred, double deduct, double limit, double salvage, bool applyLimitEvenIfZero, out double acvBeforeSalvage)
        {
            double acv = rc - (deferred + deduct);
            if (applyLimitEvenIfZero || SysMath.CompareDoubles(limit, 0) > 0)
            {
                acv = Math.Min(acv, limit);
            }
            acvBeforeSalvage = SysMath.AtLeastZero(acv);
            acv = acv - salvage;
            return SysMath.AtLeastZero(acv);
        }

        /// <summary>
        /// Called only from OnClosing after validation passes. This is the only place the working
        /// summary, its details and its notes are assigned back to the invoice document.
        /// </summary>
        private void SaveData()
        {
            _claimSum.DraftRequest = _isDraftRequest;
            _claimSum.SupplementEstimate = _isSupplementEstimate;
            _claimSum.AdditionalPayee = _additionalPayee;
            _claimSum.LienHolder = LienHolder;
            _claimSum.SecondLienHolder = AdditionalLienHolder;
            _claimSum.NoRiskReview = _isNoRiskReview;
            _claimSum.NoSubrogation = _isNoSubrogation;
            _claimSum.NoSalvage = _isNoSalvage;
            _claimSum.FoodLossOnlyClaim = _isFoodLossOnlyClaim;
            _claimSum.AutoUpdate = _isAutoUpdateFromEstimate;
            SaveDetail();
            _claimSum.Notes.LetterType = SelectedTypeOfLetter;
            _claimSum.Notes.RTFData = Note;
            _invoiceDoc.ClaimSummary = _claimSum;
        }

        private void OnChange(string propertyName)
        {
            if (OnPropertyChanged != null)
            {
                OnPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// DialogResult is set before CloseEvent is raised, so a host that calls OnClosing from
        /// that event sees the chosen result.
        /// </summary>
        private void Close(Result dialogResult)
        {
            DialogResult = dialogResult;
            if (CloseEvent != null)
            {
                CloseEvent();
            }
        }

        private void Cancel()
        {
            Close(Result.Cancel);
        }

        private void SaveAndClose()
        {
            Close(Result.OK);
        }

        /// <summary>
        /// The salvage form gets only the estimate data. Closing it with OK is what marks salvage
        /// as seen.
        /// </summary>
        private void SalvageLinkClicked()
        {
            VendorInvoiceSalvageModel model = new VendorInvoiceSalvageModel(_estData);
            var presenter = new VendorInvoiceSalvagePresenter(model);
           
            presenter.WindowClosedEvent += VendorInvoiceSalvageWindowClosed;
            if (ShowVISalvageForm != null)
            {
                ShowVISalvageForm(presenter);
            }
        }

        private void VendorInvoiceSalvageWindowClosed(VendorInvoiceSalvageModel model)
        {
            if (model.DialogResult == Result.OK)
            {
                _claimSum.SalvageSeen = true;
            }
            UpdateErrorProviders();
        }

        private void RiskReviewLinkClicked()
        {
            // The form starts with the summary's current risk review and comments. The comments
            // are copied back only when the form closes with OK.
            RiskReviewModel model = new RiskReviewModel(_claimSum.RiskReview, _claimSum.RiskReviewComments);
            var presenter = new RiskReviewPresenter(model);

            presenter.WindowClosedEvent += RiskReviewWindowClosed;
            if (ShowRiskReviewForm != null)
            {
                ShowRiskReviewForm(presenter);
            }
        }

        private void RiskReviewWindowClosed(RiskReviewModel model)
        {
            if (model.DialogResult == Result.OK)
            {
                _claimSum.RiskReviewComments = model.RiskReviewComments;
                _claimSum.RiskReviewSeen = true;
            }
            UpdateErrorProviders();
        }

        private void SubrogationLinkClicked()
        {
            // The address list is fetched asynchronously. The subrogation form is built and passed
            // to the host only inside the callback, so it appears after the list arrives.
            _estData.Xm8State.CoreTables.Lists.GetFilteredItemsAsync(ContactSLData.ConvertToListsType(Core.MP.Model.SmartListModel.SmartListIDEnum.XM8AddressSmartListID),
                    allAddresses =>
                    {
                        VendorInvoiceSubrogationModel model = new VendorInvoiceSubrogationModel(_estData,
                                                                                                _claimSum.
                                                                                                    Subrogation);
                        var presenter = new VendorInvoiceSubrogationPresenter(model,
                                                                              new List<string>(allAddresses));
                        presenter.WindowClosedEvent += VendorInvoiceSubrogationWindowClosed;
                        if (ShowVISubrogationForm != null)
                        {
                            ShowVISubrogationForm(presenter);
                        }
                    });
        }

        private void VendorInvoiceSubrogationWindowClosed([NotNull] VendorInvoiceSubrogationModel model)
        {
            if (model.DialogResult == Result.OK)
            {
                _claimSum.SubrogationSeen = true;
            }
            UpdateErrorProviders();
        }

        /// <summary>
        /// Each new panel takes the next id after the highest one issued so far, so ids from
        /// removed panels are not reused.
        /// </summary>
        private void AddCoverage()
        {
            var detailPanelModel = new ClaimSummaryDetailPanelModel(++_maxDetailPanelId);
            InitDetailPanelEvents(detailPanelModel);
            var detailPanelPresenter = new ClaimSummaryDetailPanelPresenter(detailPanelModel);
            DetailPanels.Add(detailPanelPresenter);
            ShowHideAddCoverage();

            if (AddCoverageEvent != null)
            {
                AddCoverageEvent(detailPanelPresenter);
            }

            // Once a panel has been added there are at least two panels, so every remove link is
            // enabled again, including one that CoverageRemoved turned off when a single panel was
            // left.
            foreach (var oldDetailPanel in DetailPanels)
            {
                DisableEnableRemoveLink(oldDetailPanel, true);
            }
        }

        /// <summary>
        /// Returns false to keep the dialog open. A Cancel close always returns true and saves
        /// nothing. An OK close is refused with a warning while any of risk review, subrogation or
        /// salvage is neither seen nor opted out. Otherwise the data is saved and the close goes
        /// ahead.
        /// </summary>
        internal bool OnClosing()
        {
            if (DialogResult == Result.OK)
            {
                if ((!_claimSum.RiskReviewSeen && _isNoRiskReview == false) ||
                    (!_claimSum.SubrogationSeen && _isNoSubrogation == false) ||
                    (!_claimSum.SalvageSeen && _isNoSalvage == false))
                {
                    if (WarningMsg != null)
                    {
                        WarningMsg(RS.VI_REQUIRED_FIELDS_PROMPT);
                    }
                    return false;
                }
                SaveData();
            }
            return true;
        }
        #endregion

        #region variables

        /// <summary>
        /// Raised while fields and panels are being rebuilt. Change handlers and OnAutoUpdateChange
        /// read it to avoid recalculating or saving values that are only partly loaded.
        /// </summary>
        private Boolean _loading;
        /// <summary>
        /// Highest panel id issued so far. LoadDetail resets it when stored details exist, and
        /// AddCoverage keeps incrementing it.
        /// </summary>
        private int _maxDetailPanelId;
        private int _visibleDetailPanelsCount;

        /// <summary>
        /// Upper limit on the panel count. ShowHideAddCoverage hides Add Coverage when
        /// _visibleDetailPanelsCount reaches it.
        /// </summary>
        private const int MAX_COVERAGES = 30;

        #endregion
    }
}
