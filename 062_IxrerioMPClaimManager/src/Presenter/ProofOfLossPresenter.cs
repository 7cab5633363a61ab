/*
 * Presents the proof-of-loss screen for a claim, with tabs for risk information, ACV, replacement
 * cost, ICC and RC, and reads and writes fields of the model's EstData claim documents. The
 * constructor builds each tab's merge-document list, creates a nested
 * ReplacementCostReportPresenter and selects the ACV tab. Refresh recalculates project amounts,
 * then re-initializes and re-notifies every section. Changing tabs first saves the merge list of
 * the tab being left, then swaps in the new tab's template, print flags and Documents.
 * Required-input checks go out through the CheckRequiredInputAsync delegate and come back through
 * UpdateFields, with a flag that keeps checks from overlapping; on FEMA flood projects, merge
 * lists are loaded from project settings and saved back on collection changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Rpt.XVAB;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.Rpt.DataParse;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    /// <summary>
    /// Extends the shared claim-manager presenter for the ProofOfLoss admin flag and also
    /// implements the inspection presenter interface, whose save and reload entry points are
    /// SaveData and ReloadData below.
    /// </summary>
    public class ProofOfLossPresenter : ClaimManagerPresenter<ProofOfLossModel, AdminFlag>,
                                        Core.Sys.IInspectionPresenter
    {
        /// <summary>
        /// Set while a required-input check is pending so that CheckReqInput ignores further calls,
        /// such as the two back-to-back partial-proof assignments in InitializeACVInformation. It
        /// is cleared by UpdateFields or by the early return in CheckReqInput.
        /// </summary>
        private bool _checkingReqInput;
        /// <summary>
        /// Order matches SelectedTabIndex: RISK_INFO is 0, ACV 1, REP_COST 2, ICC 3 and RC 4. The
        /// index is cast straight to this enum, so reordering the view's tabs means reordering
        /// these members too.
        /// </summary>
        private enum Tabs { RISK_INFO, ACV, REP_COST, ICC, RC };

        /// <summary>
        /// Supplied by the view side; it takes the rule names and a callback for the resulting
        /// violations. When it is null, CheckReqInput and CheckReqInputAsync skip checking
        /// entirely.
        /// </summary>
        public Func<List<string>, Action<List<Violation>>, bool> CheckRequiredInputAsync { get; set; }

        /// <summary>
        /// Rule names that CheckReqInput hands to the checker; UpdateFields reacts to the matching
        /// RequiredField values, though only the partial-amount result changes state on this
        /// screen.
        /// </summary>
        private static List<string> Rules = new List<string>
        {
            "INSPECT_FLD_ADM_DATE_CONSTRUCTED",
            "INSPECT_FLD_ADM_INSURED_SINCE",
            "INSPECT_FLD_PARTIAL_AMOUNT_CLAIMED"
        };

        /// <summary>
        /// Raised with true when the merge-document area should be hidden for the current tab;
        /// UpdateButtonsAndCheckboxes and ResetMergeHidden decide the value.
        /// </summary>
        public event Action<bool> ChangeMergeHidden;

        public ProofOfLossPresenter([NotNull] ProofOfLossModel model)
            : base(model)
        {
            Header = RS.PROOF_OF_LOSS_REPORT;

            // Each command builds an AddCommentsPresenter and passes it to the view through one of
            // the Show... events below.
            DisclaimerCommentsCommand = new RelayCommand(OnDisclaimerCommentsCommandExecuted);
            ACVCommentsCommand = new RelayCommand(OnACVCommentsCommandExecuted);
            RCVCommentsCommand = new RelayCommand(OnRCVCommentsCommandExecuted);

            // Initialize must run before a tab is selected, because selecting a tab assigns
            // Documents from the lists Initialize builds and reads RepCostPresenter.
            Initialize();
            // Selecting ACV first calls SaveMergeDocsList with the default index 0 (RISK_INFO),
            // which saves nothing. It then sets the ACV tab's template, print flags and documents.
            SelectedTabIndex = 1;

            // Only FEMA projects watch these lists, since only they persist merge lists.
            // Deinitialized removes the same handlers under the same condition.
            if (IsFemaProj)
            {
                AcvDocs.CollectionChanged += OnDocumentsChanged;
                IccDocs.CollectionChanged += OnDocumentsChanged;
                RepCostPresenter.Docs.CollectionChanged += OnDocumentsChanged;
            }
        }

        #region Events

        /// <summary>
        /// Each event is raised through SysAction.RunAction with a prepared AddCommentsPresenter;
        /// the view subscribes and shows the matching dialog.
        /// </summary>
        public event Action<AddCommentsPresenter> ShowDisclaimerView;
        public event Action<AddCommentsPresenter> ShowAddACVCommentsView;
        public event Action<AddCommentsPresenter> ShowAddRCVCommentsView;

        #endregion

        #region ProofOfLoss

        private string _partialAmountClaimedReqErrorText;

        /// <summary>
        /// Error text for the partial-amount rule. UpdateFields fills it from the rule's
        /// description, and each CheckReqInput clears it first.
        /// </summary>
        public string PartialAmountClaimedReqErrorText
        {
            get { return _partialAmountClaimedReqErrorText; }
            set
            {
                _partialAmountClaimedReqErrorText = value;
                OnChange(() => PartialAmountClaimedReqErrorText);
            }
        }

        private bool _partialAmountClaimedReqErrorVisible;
        public bool PartialAmountClaimedReqErrorVisible
        {
            // The getter is gated by ShowErrors, so a stored true stays hidden until the model
            // asks to show errors.
            get { return ShowErrors && _partialAmountClaimedReqErrorVisible; }
            set
            {
                _partialAmountClaimedReqErrorVisible = value;
                OnChange(() => PartialAmountClaimedReqErrorVisible);
            }
        }

        //Verifies Show Errors flag from the model
        public bool ShowErrors
        {
            // Read live from the model; both error visibility and CheckReqInput depend on it.
            get { return _model.ShowErrors; }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Identifies this presenter to the shared base as the proof-of-loss admin flag.
        /// </summary>
        public override AdminFlag Type
        {
            get { return AdminFlag.ProofOfLoss; }
        }

        /// <summary>
        /// Short accessor for the model's estimate data, used by the comment commands, the
        /// required-input checks and the photo descriptions.
        /// </summary>
        [NotNull]
        private EstData ED
        {
            get { return _model.EstData; }
        }

        private int _selectedTabIndex;
        /// <summary>
        /// The setter saves the merge list of the tab being left before it stores the new index,
        /// because SaveMergeDocsList picks what to save from _selectedTabIndex. Swapping those two
        /// steps would save the incoming tab's list instead.
        /// </summary>
        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set
            {
                SaveMergeDocsList();
                _selectedTabIndex = value;
                UpdateButtonsAndCheckboxes(value);
            }
        }

        /// <summary>
        /// True when the claim has no combined proof of loss yet; set once in Initialize. It makes
        /// the risk and ICC sections seed defaults instead of keeping stored values.
        /// </summary>
        private bool _isFirstTime;
        public bool IsFirstTime
        {
            get { return _isFirstTime; }
            private set
            {
                _isFirstTime = value;
                OnChange(() => IsFirstTime);
            }
        }

        /// <summary>
        /// Set by Refresh from the coverage loss info. It enables the mortgagee default for
        /// Interests and the default supplemental-claim value.
        /// </summary>
        private bool _typeOfLossIsFlood;
        public bool TypeOfLossIsFlood
        {
            get { return _typeOfLossIsFlood; }
            private set
            {
                _typeOfLossIsFlood = value;
                OnChange(() => TypeOfLossIsFlood);
            }
        }

        /// <summary>
        /// Set once in Initialize from the company type of Xm8State; it selects the Evvezo
        /// stored-values path in InitializeACVInformation.
        /// </summary>
        private bool _isGaltavex;
        public bool IsGaltavex
        {
            get { return _isGaltavex; }
            private set
            {
                _isGaltavex = value;
                OnChange(() => IsGaltavex);
            }
        }

        /// <summary>
        /// Read live from the estimate info on every call, so every FEMA-dependent visibility and
        /// branch follows the current flag rather than a cached value.
        /// </summary>
        public bool IsFemaProj
        {
            get { return ED.Info.IsFemaFlood; }
        }

        #endregion

        #region Risk Information

        /// <summary>
        /// The risk-info tab has no merge documents; this empty list is what Documents shows there.
        /// </summary>
        private ObservableCollection<MergeDocumentItem> RiDocs { get; set; }

        [NotNull]
        public string Interests
        {
            get { return _model.EstData.ClaimInfo.ProofOfLoss.Interests; }
            set
            {
                // Equal values are skipped so that rebinding does not mark the estimate changed; a
                // real change writes through, sets EstData.Changed and notifies.
                if (Interests == value)
                {
                    return;
                }

                _model.EstData.ClaimInfo.ProofOfLoss.Interests = value;
                _model.EstData.Changed = true;
                OnChange(() => Interests);
            }
        }

        public bool IsNotary
        {
            get { return _model.EstData.ClaimInfo.ProofOfLoss.Notary; }
            set
            {
                // Same pattern as Interests: only a real change marks the estimate as changed.
                if (IsNotary == value)
                {
                    return;
                }

                _model.EstData.ClaimInfo.ProofOfLoss.Notary = value;
                _model.EstData.Changed = true;
                OnChange(() => IsNotary);
            }
        }

        /// <summary>
        /// Maximum text length bound by the view for the state and county boxes.
        /// </summary>
        public int StateCountyTextMaxLength
        {
            get { return 30; }
        }

        /// <summary>
        /// Null is a valid value; InitializeRiskInformation assigns it when no address state is
        /// available.
        /// </summary>
        [CanBeNull]
        public string State
        {
            get { return _model.EstData.ClaimInfo.ProofOfLoss.State; }
            set
            {
                if (State == value)
                {
                    return;
                }

                _model.EstData.ClaimInfo.ProofOfLoss.State = value;
                _model.EstData.Changed = true;
                OnChange(() => State);
            }
        }

        [CanBeNull]
        public string County
        {
            get { return _model.EstData.ClaimInfo.ProofOfLoss.County; }
            set
            {
                // This setter writes and notifies on every assignment, without the equality check
                // or the EstData.Changed flag that State uses.
                _model.EstData.ClaimInfo.ProofOfLoss.County = value;
                OnChange(() => County);
            }
        }

        /// <summary>
        /// Looks up the client's address stored under the property key. It yields null when none is
        /// found, and InitializeRiskInformation then falls back to the home address.
        /// </summary>
        [CanBeNull]
        private AddressDoc ClientAddress
        {
            get
            {
                AddressDoc address;
                _model.EstData.Client.Addresses.Get(RS.XC_CM_PROPERTY, out address);
                return address;
            }
        }

        /// <summary>
        /// Maximum text length bound by the view for the longer proof-of-loss text boxes.
        /// </summary>
        public int ProofOfLossTextBoxesMaxLength
        {
            get { return 500; }
        }

        /// <summary>
        /// Interests are shown only on non-FEMA projects, and InterestsNotary picks its label
        /// resource to match.
        /// </summary>
        public bool InterestsVisible
        {
            get { return !IsFemaProj; }
        }

        public string InterestsNotary
        {
            get { return InterestsVisible ? RS.INTERESTS_NOTARY_SETUP : RS.NOTARY_SETUP; }
        }

        #endregion

        #region ACV

        /// <summary>
        /// Building-and-contents and blanket stay mutually exclusive: changing one sets the other
        /// to its opposite. The nested set stops on the way back because the stored value already
        /// matches. Example: with Blanket true, setting this to true stores true and sets Blanket
        /// false; that setter sets this to true again, which now matches and skips the block. The
        /// insurance amount is recomputed even when nothing changed.
        /// </summary>
        public bool ACVIsBuildingAndContentsSelected
        {
            get { return _model.EstData.ClaimInfo.ProofOfLoss.ACVProofOfLoss.Building; }
            set
            {
                if (_model.EstData.ClaimInfo.ProofOfLoss.ACVProofOfLoss.Building != value)
                {
                    _model.EstData.ClaimInfo.ProofOfLoss.ACVProofOfLoss.Building = value;
                    OnChange(() => ACVIsBuildingAndContentsSelected);
                    ACVIsBlanketSelected = !value;
                }

                // Clearing building-and-contents also clears the other-structure option; on FEMA
                // projects that setter returns without effect.
                if (!value)
                {
                    ACVIsIncludeOtherStructureSelected = false;
                }

                UpdateACVInsuranceAmount();
            }
        }

        /// <summary>
        /// Filled only by InitializeACVInformation, from stored values or the first policy limits.
        /// These private setters raise no notification, so RefreshACVValues must follow any
        /// assignment.
        /// </summary>
        public double ACVBuildingAmount { get; private set; }

        public double ACVContentsAmount { get; private set; }

        /// <summary>
        /// Mirror of ACVIsBuildingAndContentsSelected; see its setter for how the pair stays
        /// exclusive.
        /// </summary>
        public bool ACVIsBlanketSelected
        {
            get { return _model.EstData.ClaimInfo.ProofOfLoss.ACVProofOfLoss.Blanket; }
            set
            {
                if (_model.EstData.ClaimInfo.ProofOfLoss.ACVProofOfLoss.Blanket != value)
                {
                    _model.EstData.ClaimInfo.ProofOfLoss.ACVProofOfLoss.Blanket = value;
                    OnChange(() => ACVIsBlanketSelected);
                    ACVIsBuildingAndContentsSelected = !value;
                }

                UpdateACVInsuranceAmount();
            }
        }

        /// <summary>
        /// Writes the stored blanket amount and recomputes ACVInsuranceAmount, which uses this
        /// value whenever blanket is selected.
        /// </summary>
        public double ACVBlanketAmount
        {
            get { return _model.EstData.ClaimInfo.ProofOfLoss.ACVProofOfLoss.BlanketAmount; }
            set
            {
                _model.EstData.ClaimInfo.ProofOfLoss.ACVProofOfLoss.BlanketAmount = value;
                OnChange(() => ACVBlanketAmount);
                UpdateACVInsuranceAmount();
            }
        }

        /// <summary>
        /// Ignored on FEMA projects, where Initialize already forces the option on. Otherwise it
        /// updates the dependent visibility, recomputes the insurance amount, then reruns
        /// InitializeACVInformation and RefreshACVValues so the section's amounts are rebuilt and
        /// re-shown.
        /// </summary>
        public bool ACVIsIncludeOtherStructureSelected
        {
            get { return _model.CombinedACVProofOfLoss.IncludeOtherStructure; }
            set
            {
                if (IsFemaProj)
                {
                    return;
                }

                _model.CombinedACVProofOfLoss.IncludeOtherStructure = value;
                OnChange(() => ACVIsIncludeOtherStructureSelected);
                OnChange(() => ACVIsAdditionalAmountOfInsuranceVisible);
                UpdateACVInsuranceAmount();
                InitializeACVInformation();
                RefreshACVValues();
            }
        }

        /// <summary>
        /// Coverage options are shown only on non-FEMA projects.
        /// </summary>
        public bool AreCoveragesVisible
        {
            get { return !IsFemaProj; }
        }

        /// <summary>
        /// Shown only when coverages are visible and other structure is included.
        /// </summary>
        public bool ACVIsOtherStructureAmountVisible
        {
            get { return AreCoveragesVisible && ACVIsIncludeOtherStructureSelected; }
        }

        public double ACVOtherStructureAmount { get; private set; }

        /// <summary>
        /// Ignored on FEMA projects, where Initialize sets the stored value from the coverages.
        /// Otherwise it stores the choice and recomputes the insurance amount.
        /// </summary>
        public bool ACVIsAdditionalAmountOfInsuranceSelected
        {
            get { return _model.CombinedACVProofOfLoss.AddlAmtInsurance; }
            set
            {
                if (IsFemaProj)
                {
                    return;
                }

                _model.CombinedACVProofOfLoss.AddlAmtInsurance = value;
                OnChange(() => ACVIsAdditionalAmountOfInsuranceSelected);
                UpdateACVInsuranceAmount();
            }
        }

        /// <summary>
        /// Offered only off FEMA and only once other structure is included, which is also the
        /// condition UpdateACVInsuranceAmount requires before it passes this option on.
        /// </summary>
        public bool ACVIsAdditionalAmountOfInsuranceVisible
        {
            get { return !IsFemaProj && ACVIsIncludeOtherStructureSelected; }
        }

        private double _acvInsuranceAmount;
        /// <summary>
        /// The setter compares through SysMath.CompareDoubles and skips equal values, so the
        /// repeated recomputations from the ACV setters do not raise redundant notifications.
        /// </summary>
        public double ACVInsuranceAmount
        {
            get { return _acvInsuranceAmount; }
            private set
            {
                if (SysMath.CompareDoubles(_acvInsuranceAmount, value) == 0)
                {
                    return;
                }

                _acvInsuranceAmount = value;
                OnChange(() => ACVInsuranceAmount);
            }
        }

        /// <summary>
        /// Computed ACV figures; InitializeACVInformation shows how each is derived on its three
        /// paths.
        /// </summary>
        public double ACVActualCashValueOfBuildingStructuresAmount { get; private set; }

        public double ACVActualCashValueOfContentsAmount { get; private set; }

        public double ACVActualCashValueOfAllPropertyAmount { get; private set; }

        public double ACVFullCostOfRepairOrReplacementAmount { get; private set; }

        public double ACVDepreciationAmount { get; private set; }

        public double ACVActualCashValueLossAmount { get; private set; }

        public double ACVLessDeductiblesAndExcessAmount { get; private set; }

        public double ACVNetAmountClaimedAmount { get; private set; }

        /// <summary>
        /// Setting it starts a required-input check, because the partial-amount rule's result
        /// depends on it.
        /// </summary>
        public bool ACVIsPartialProofSelected
        {
            get { return _model.EstData.ClaimInfo.ProofOfLoss.ACVProofOfLoss.PartialProof; }
            set
            {
                _model.EstData.ClaimInfo.ProofOfLoss.ACVProofOfLoss.PartialProof = value;
                CheckReqInput();
                OnChange(() => ACVIsPartialProofSelected);
            }
        }

        /// <summary>
        /// Each change also starts a required-input check, so the partial-amount error follows the
        /// entered value.
        /// </summary>
        public double ACVPartialAmountClaimed
        {
            get { return _model.EstData.ClaimInfo.ProofOfLoss.ACVProofOfLoss.PartialProofAmount; }
            set
            {
                _model.EstData.ClaimInfo.ProofOfLoss.ACVProofOfLoss.PartialProofAmount = value;
                CheckReqInput();
                OnChange(() => ACVPartialAmountClaimed);
            }
        }

        /// <summary>
        /// The getter asks ClaimInfo with the FEMA flag, while the setter stores the raw flag.
        /// IccPrinfNfip reads and writes the same storage, so the choice carries over between the
        /// ACV and ICC tabs.
        /// </summary>
        public bool AcvPrintNfip
        {
            get { return _model.EstData.ClaimInfo.GetPrintNFIPHeader(_model.EstData.Info.IsFemaFlood); }
            set { _model.EstData.ClaimInfo.PrintNFIPHeader = value; }
        }

        /// <summary>
        /// Shares storage with IccIncludeFormNumber in the same way.
        /// </summary>
        public bool AcvIncludeFormNumber
        {
            get { return _model.EstData.ClaimInfo.GetPrintFormNumber(_model.EstData.Info.IsFemaFlood); }
            set { _model.EstData.ClaimInfo.PrintFormNumber = value; }
        }

        public string ACVHeader
        {
            get { return RS.CM_POL_ACV_HEADER_FEMA; }
        }

        /// <summary>
        /// Template name used as the current template on the ACV tab and as the key for its saved
        /// merge list.
        /// </summary>
        private string AcvTemplate
        {
            get { return "FEMA_PROOF_OF_LOSS"; }
        }

        private string AcvTempDesc
        {
            get { return Core.Rpt.Res.RS.RES_TOK_9667; }
        }

        /// <summary>
        /// Built in Initialize: one default report item off FEMA, or the saved list for the ACV
        /// template on FEMA projects.
        /// </summary>
        private ObservableCollection<MergeDocumentItem> AcvDocs { get; set; }

        #endregion

        #region Replacement Cost

        /// <summary>
        /// Shortcuts into the claim documents, used by the replacement-cost getters below.
        /// </summary>
        [NotNull]
        private ClaimInfoDoc RCClaimInfoDoc
        {
            get { return _model.EstData.ClaimInfo; }
        }

        /// <summary>
        /// Picks the source of the RC amounts: true reads live totals from the coverage loss info,
        /// false reads the values stored in RCVProofOfLoss.
        /// </summary>
        private bool RCAutoUpdateCM
        {
            get { return RCClaimInfoDoc.AutoUpdateCM; }
        }

        [NotNull]
        private CovLossInfoDoc RCCoverageLossInfoDoc
        {
            get { return _model.EstData.Adm.CoverageLossInfo; }
        }

        [NotNull]
        private RCVProofOfLossDoc RCRCVProofOfLossDoc
        {
            get { return RCClaimInfoDoc.RCVProofOfLoss; }
        }

        /// <summary>
        /// Combined document for the RC fields edited on this screen: other interested persons,
        /// changes, supplemental claim, filed units and partial proof.
        /// </summary>
        [NotNull]
        private CombinedRCV_POL RCCombinedRCVProofOfLossDoc
        {
            get { return RCClaimInfoDoc.ProofOfLoss.RCVProofOfLoss; }
        }

        /// <summary>
        /// Combines the coverages' policy limits with the loss-of-use limit through
        /// Calculate.PolicyLimitSum; recomputed on every read.
        /// </summary>
        public double RCAmountOfPolicy
        {
            get
            {
                var coverages = RCCoverageLossInfoDoc.Coverages;
                return Calculate.PolicyLimitSum(coverages.GetPolicyLimits(), coverages.LossOfUseCovLimit);
            }
        }

        [CanBeNull]
        public string RCOtherInterestedPersons
        {
            get { return RCCombinedRCVProofOfLossDoc.OtherInterested; }
            set
            {
                RCCombinedRCVProofOfLossDoc.OtherInterested = value;
                OnChange(() => RCOtherInterestedPersons);
            }
        }

        [CanBeNull]
        public string RCChanges
        {
            get { return RCCombinedRCVProofOfLossDoc.Changes; }
            set
            {
                RCCombinedRCVProofOfLossDoc.Changes = value;
                OnChange(() => RCChanges);
            }
        }

        /// <summary>
        /// The RC amounts here follow RCAutoUpdateCM, so flipping that flag switches them between
        /// computed and stored figures once RefreshRCValues notifies.
        /// </summary>
        public double RCFullReplacementAmount
        {
            get
            {
                return RCAutoUpdateCM
                    ? RCCoverageLossInfoDoc.Total_LossRecapRCVValuation()
                    : RCRCVProofOfLossDoc.FullReplacementCost;
            }
        }

        public double RCFullCostOfRepairOrReplacementAmount
        {
            get
            {
                return RCAutoUpdateCM
                    ? RCCoverageLossInfoDoc.Total_LossRecapRCL(null)
                    : RCRCVProofOfLossDoc.RepairCost;
            }
        }

        public double RCDepreciationOrBettermentAmount
        {
            get
            {
                return RCAutoUpdateCM
                    ? RCCoverageLossInfoDoc.Total_LossRecapBetterment(null)
                    : RCRCVProofOfLossDoc.Depreciation;
            }
        }

        public double RCActualCashValueLossAmount
        {
            get
            {
                return RCAutoUpdateCM
                    ? RCCoverageLossInfoDoc.Total_LossRecapACVLoss(null)
                    : RCRCVProofOfLossDoc.ACVLoss;
            }
        }

        public double RCLessDeductiblesAmount
        {
            get
            {
                return RCAutoUpdateCM
                    ? RCCoverageLossInfoDoc.Total_LossRecapDeductible(null)
                    : RCRCVProofOfLossDoc.Deductibles;
            }
        }

        public double RCActualCashValueClaimAmount
        {
            get
            {
                return RCAutoUpdateCM
                    ? RCCoverageLossInfoDoc.Total_LossRecapACVClaim()
                    : RCRCVProofOfLossDoc.ACVClaim;
            }
        }

        /// <summary>
        /// Unlike the other RC amounts, this one always reads the coverage totals, whatever
        /// RCAutoUpdateCM says.
        /// </summary>
        public double RCSupplementalClaimAmount
        {
            get { return RCCoverageLossInfoDoc.Total_LossRecapPotSuppClaim(null); }
        }

        public int RCSupplementalClaim
        {
            // The getter can write: on a flood loss with no stored value, it assigns 180 through
            // the setter, which stores it and raises a change, before it returns the stored value.
            get
            {
                var rcvProofOfLoss = RCCombinedRCVProofOfLossDoc;
                if (TypeOfLossIsFlood && rcvProofOfLoss.SuppClaim == 0)
                {
                    RCSupplementalClaim = 180;
                }
                return rcvProofOfLoss.SuppClaim;
            }
            set
            {
                RCCombinedRCVProofOfLossDoc.SuppClaim = value;
                OnChange(() => RCSupplementalClaim);
            }
        }

        [NotNull]
        public IEnumerable<KeyValuePair<string, FiledUnitsEnum>> RCSupplementalClaimFiledUnitsSelectionItems
        {
            get { return FloodFormUtils.GetFiledUnitsEnumStringsAndValues(); }
        }

        public FiledUnitsEnum RCSupplementalClaimFiledUnits
        {
            // The getter turns Unknown into Days through the setter, so the first read stores and
            // notifies that default.
            get
            {
                var rcvProofOfLoss = RCCombinedRCVProofOfLossDoc;
                if (rcvProofOfLoss.FiledUnits == FiledUnitsEnum.Unknown)
                {
                    RCSupplementalClaimFiledUnits = FiledUnitsEnum.Days;
                }
                return rcvProofOfLoss.FiledUnits;
            }
            set
            {
                RCCombinedRCVProofOfLossDoc.FiledUnits = value;
                OnChange(() => RCSupplementalClaimFiledUnits);
            }
        }

        /// <summary>
        /// The read source follows RCAutoUpdateCM, but the setter writes only the combined document
        /// and then starts a required-input check.
        /// </summary>
        public bool RCIsPartialProofSelected
        {
            get
            {
                return RCAutoUpdateCM
                    ? RCCombinedRCVProofOfLossDoc.PartialProof
                    : RCRCVProofOfLossDoc.PartialProof;
            }
            set
            {
                RCCombinedRCVProofOfLossDoc.PartialProof = value;
                CheckReqInput();
                OnChange(() => RCIsPartialProofSelected);
            }
        }

        /// <summary>
        /// Same read/write split as RCIsPartialProofSelected, but this setter does not start a
        /// check.
        /// </summary>
        public double RCPartialAmountClaimed
        {
            get
            {
                return RCAutoUpdateCM
                    ? RCCombinedRCVProofOfLossDoc.PartialProofAmount
                    : RCRCVProofOfLossDoc.PartialAmount;
            }
            set
            {
                RCCombinedRCVProofOfLossDoc.PartialProofAmount = value;
                OnChange(() => RCPartialAmountClaimed);
            }
        }

        /// <summary>
        /// Hidden on FEMA projects.
        /// </summary>
        public Visibility RCVisibility
        {
            get { return IsFemaProj ? Visibility.Collapsed : Visibility.Visible; }
        }

        /// <summary>
        /// Empty on FEMA projects and one default report item otherwise. SaveMergeDocsList never
        /// saves it.
        /// </summary>
        private ObservableCollection<MergeDocumentItem> RcDocs { get; set; }

        private string RcTemplate
        {
            get { return "GENERAL_PROOF_OF_LOSS"; }
        }

        private string RcTempDesc
        {
            get { return Core.Rpt.Res.RS.RES_TOK_9672; }
        }

        #endregion

        #region ICC

        /// <summary>
        /// First structural policy limit, recomputed on each read.
        /// </summary>
        public double ICCBuildingAmount
        {
            get { return _model.EstData.GetFirstStructuralPolicyLimit(); }
        }

        /// <summary>
        /// InitializeICCInformation assigns this on every Refresh and seeds a new date the first
        /// time.
        /// </summary>
        [NotNull]
        public XWDateTime ICCDateFiled
        {
            get { return _model.EstData.ClaimInfo.ProofOfLoss.ICCProofOfLoss.FileDate; }
            set
            {
                _model.EstData.ClaimInfo.ProofOfLoss.ICCProofOfLoss.FileDate = value;
                OnChange(() => ICCDateFiled);
            }
        }

        [NotNull]
        public string ICCMitigation
        {
            get { return _model.EstData.ClaimInfo.ProofOfLoss.ICCProofOfLoss.Mitigation; }
            set
            {
                _model.EstData.ClaimInfo.ProofOfLoss.ICCProofOfLoss.Mitigation = value;
                OnChange(() => ICCMitigation);
            }
        }

        /// <summary>
        /// These ICC amounts are stored on the ICC proof-of-loss document and written directly by
        /// their setters.
        /// </summary>
        public double ICCFullInsuranceAmount
        {
            get { return _model.EstData.ClaimInfo.ProofOfLoss.ICCProofOfLoss.InsuranceAmount; }
            set
            {
                _model.EstData.ClaimInfo.ProofOfLoss.ICCProofOfLoss.InsuranceAmount = value;
                OnChange(() => ICCMitigation);
            }
        }

        /// <summary>
        /// Read from the first structural coverage's valuation on each call.
        /// </summary>
        public double ICCReplacementCostValueAmount
        {
            get { return _model.EstData.Adm.CoverageLossInfo.Coverages.GetFirstStructuralRCVValuation(); }
        }

        public double ICCActualCashValueAmount
        {
            get { return _model.EstData.Adm.CoverageLossInfo.Coverages.GetFirstStructuralACVValuation(); }
        }

        public double ICCFullCostOfComplianceAmount
        {
            get { return _model.EstData.ClaimInfo.ProofOfLoss.ICCProofOfLoss.ComplianceAmount; }
            set
            {
                _model.EstData.ClaimInfo.ProofOfLoss.ICCProofOfLoss.ComplianceAmount = value;
                OnChange(() => ICCMitigation);
            }
        }

        public double ICCAmountPaidUnderCoverageA
        {
            get { return _model.EstData.ClaimInfo.ProofOfLoss.ICCProofOfLoss.AmountPaidCovA; }
            set
            {
                _model.EstData.ClaimInfo.ProofOfLoss.ICCProofOfLoss.AmountPaidCovA = value;
                OnChange(() => ICCMitigation);
            }
        }

        public double ICCAmountPaidUnderCoverageD
        {
            get { return _model.EstData.ClaimInfo.ProofOfLoss.ICCProofOfLoss.AmountPaidICC; }
            set
            {
                _model.EstData.ClaimInfo.ProofOfLoss.ICCProofOfLoss.AmountPaidICC = value;
                OnChange(() => ICCMitigation);
            }
        }

        /// <summary>
        /// Same storage as AcvPrintNfip; the pair below likewise shares storage with the ACV
        /// form-number flag.
        /// </summary>
        public bool IccPrinfNfip
        {
            get { return _model.EstData.ClaimInfo.GetPrintNFIPHeader(_model.EstData.Info.IsFemaFlood); }
            set { _model.EstData.ClaimInfo.PrintNFIPHeader = value; }
        }

        public bool IccIncludeFormNumber
        {
            get { return _model.EstData.ClaimInfo.GetPrintFormNumber(_model.EstData.Info.IsFemaFlood); }
            set { _model.EstData.ClaimInfo.PrintFormNumber = value; }
        }

        public string ICCHeader
        {
            get { return "ICC POL"; }
        }

        private string IccTemplate
        {
            get { return "FEMA_ICC_PROOF_OF_LOSS"; }
        }

        private string IccTempDesc
        {
            get { return Core.Rpt.Res.RS.RES_TOK_11810; }
        }

        /// <summary>
        /// Built like AcvDocs, from the ICC template's saved merge list on FEMA projects.
        /// </summary>
        private ObservableCollection<MergeDocumentItem> IccDocs { get; set; }

        /// <summary>
        /// Nested presenter for the REP_COST tab, created in Initialize. Its Docs are that tab's
        /// document list, and its required-input requests are forwarded through CheckReqInputAsync.
        /// </summary>
        public ReplacementCostReportPresenter RepCostPresenter { get; private set; }

        #endregion

        #region Comments

        /// <summary>
        /// Null assignments are ignored, so a dialog result without comments cannot clear the
        /// stored text.
        /// </summary>
        [CanBeNull]
        private string DisclaimerComments
        {
            get { return _model.CombinedProofOfLoss.Disclaimer; }
            set
            {
                if (value == null)
                {
                    return;
                }

                _model.CombinedProofOfLoss.Disclaimer = value;
                OnChange(() => DisclaimerComments);
            }
        }

        /// <summary>
        /// Same null rule as DisclaimerComments.
        /// </summary>
        [CanBeNull]
        private string ACVComments
        {
            get { return _model.CombinedACVProofOfLoss.Comments; }
            set
            {
                if (value == null)
                {
                    return;
                }

                _model.CombinedACVProofOfLoss.Comments = value;
                OnChange(() => ACVComments);
            }
        }

        /// <summary>
        /// Same null rule as DisclaimerComments.
        /// </summary>
        [CanBeNull]
        private string RCVComments
        {
            get { return _model.CombinedRCVProofOfLoss.Comments; }
            set
            {
                if (value == null)
                {
                    return;
                }

                _model.CombinedRCVProofOfLoss.Comments = value;
                OnChange(() => RCVComments);
            }
        }

        [NotNull]
        public RelayCommand DisclaimerCommentsCommand { get; private set; }

        [NotNull]
        public RelayCommand ACVCommentsCommand { get; private set; }

        [NotNull]
        public RelayCommand RCVCommentsCommand { get; private set; }

        #endregion

        #region Notifications

        /// <summary>
        /// Opens the disclaimer dialog, prefilled with the project's default disclaimer when one
        /// has been set and with the resource text otherwise. The callback stores the edited
        /// comments only when SaveChanges is set. Separately, when the default text changed, it
        /// writes that text into the project defaults and saves them asynchronously, ignoring the
        /// result.
        /// </summary>
        private void OnDisclaimerCommentsCommandExecuted()
        {
            var xm8State = ED.Xm8State;
            var projDefaults = xm8State.ProjDefaults;
            var defaultComments = projDefaults.DisclaimerSet ? projDefaults.Disclaimer : RS.XC_CM_POL_DISCLAIMER;

            var presenter = AddCommentsPresenter.CreatePresenterToShowWithDefaults(
                xm8State, defaultComments, DisclaimerComments,
                RS.XC_CM_POL_DISCLAIMER_LABEL, 540, model =>
                {
                    // A null model means the dialog produced no result, so nothing is saved.
                    if (model == null)
                    {
                        return;
                    }

                    if (model.SaveChanges)
                    {
                        DisclaimerComments = model.Comments;
                    }

                    if (model.DefaultCommentsChanged)
                    {
                        projDefaults.DisclaimerSet = true;
                        projDefaults.Disclaimer = model.DefaultComments;
                        xm8State.SaveProjectDefaultsDocAsync(result => { });
                    }
                });

            SysAction.RunAction(ShowDisclaimerView, presenter);
        }

        /// <summary>
        /// Opens the ACV comments dialog without default text; the callback writes back only when
        /// the dialog asks to save changes.
        /// </summary>
        private void OnACVCommentsCommandExecuted()
        {
            var presenter = AddCommentsPresenter.CreatePresenterToShowWithoutDefaults(ED.Xm8State,
                ACVComments, Core.Rpt.Res.RS.RES_TOK_10824, 540, model =>
                {
                    if (model == null || !model.SaveChanges)
                    {
                        return;
                    }

                    ACVComments = model.Comments;
                });

            SysAction.RunAction(ShowAddACVCommentsView, presenter);
        }

        /// <summary>
        /// RCV counterpart of OnACVCommentsCommandExecuted, with the same label resource and
        /// write-back rule.
        /// </summary>
        private void OnRCVCommentsCommandExecuted()
        {
            var presenter = AddCommentsPresenter.CreatePresenterToShowWithoutDefaults(ED.Xm8State,
                RCVComments, Core.Rpt.Res.RS.RES_TOK_10824, 540, model =>
                {
                    if (model == null || !model.SaveChanges)
                    {
                        return;
                    }

                    RCVComments = model.Comments;
                });

            SysAction.RunAction(ShowAddRCVCommentsView, presenter);
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Runs once, from the constructor. It captures the first-time and company flags, creates
        /// the nested replacement-cost presenter and wires its checks, then builds the tab document
        /// lists. Off FEMA, each tab gets one default report item and the method returns early; on
        /// FEMA, the ACV and ICC lists come from saved merge lists keyed by template name.
        /// </summary>
        private void Initialize()
        {
            var estData = _model.EstData;

            // First time means the claim has no combined proof of loss yet.
            IsFirstTime = !estData.ClaimInfo.HasCombinedProofOfLoss();
            IsGaltavex = CoreStateBase.IsGaltavexCompanyType(estData.Xm8State);
            var culture = EstData.Xm8State.Translator.Culture;

            RiDocs = new ObservableCollection<MergeDocumentItem>();

            // The nested model receives the ShowErrors value current at this point.
            var repCostReportModel = new ReplacementCostReportModel(estData, ShowErrors);
            RepCostPresenter = new ReplacementCostReportPresenter(repCostReportModel);
            // Removed again in Deinitialized.
            RepCostPresenter.CheckRequiredInputAsync += CheckReqInputAsync;

            if (!IsFemaProj)
            {
                AcvDocs = new ObservableCollection<MergeDocumentItem>
                {
                    new MergeDocumentItem(Report.GetReportDescription(culture, AcvTempDesc),
                        AcvTemplate, true, MergeDocumentItem.DocType.CLAIM_REPORTS)
                };

                RcDocs = new ObservableCollection<MergeDocumentItem>
                {
                    new MergeDocumentItem(Report.GetReportDescription(culture, RcTempDesc),
                        RcTemplate, true, MergeDocumentItem.DocType.CLAIM_REPORTS)
                };

                IccDocs = new ObservableCollection<MergeDocumentItem>
                {
                    new MergeDocumentItem(Report.GetReportDescription(culture, IccTempDesc),
                        IccTemplate, true, MergeDocumentItem.DocType.CLAIM_REPORTS)
                };
                return;
            }

            //Initialize the ACV Proof of Loss BEFORE we get the merge documents list
            _model.CombinedACVProofOfLoss.IncludeOtherStructure = true;
            // For FEMA, the additional-amount option comes from the coverages and is written
            // directly, bypassing the setter, which ignores FEMA projects.
            _model.CombinedACVProofOfLoss.AddlAmtInsurance =
                estData.Adm.CoverageLossInfo.Coverages.ShouldAddlAmountInsuranceBeCheckedForFema();

            var lists = EstData.Setting.MergeLists;

            DocumentMergeListDoc doc;
            // A saved list is rebuilt with SaveMergeDocsList as its item callback, so item edits
            // get persisted. Without a saved list, the default ACV report item is used.
            AcvDocs = lists.GetByName(AcvTemplate, out doc)
                ? MergeDocumentItem.CreateCollectionFromString(doc.List, SaveMergeDocsList)
                : new ObservableCollection<MergeDocumentItem>
                {
                    new MergeDocumentItem(Report.GetReportDescription(culture, AcvTempDesc),
                        AcvTemplate, true, MergeDocumentItem.DocType.CLAIM_REPORTS)
                };

            // The RC tab shows no merge documents on FEMA projects.
            RcDocs = new ObservableCollection<MergeDocumentItem>();
            IccDocs = lists.GetByName(IccTemplate, out doc)
                ? MergeDocumentItem.CreateCollectionFromString(doc.List, SaveMergeDocsList)
                : new ObservableCollection<MergeDocumentItem>
                {
                    new MergeDocumentItem(Report.GetReportDescription(culture, IccTempDesc),
                        IccTemplate, true, MergeDocumentItem.DocType.CLAIM_REPORTS)
                };
            // Runs on both FEMA lists after they are built; UpdateImageCountIfNecessary then
            // rewrites photo item descriptions in the same lists.
            UpdateAttTemDocsIfNecessary(AcvDocs);
            UpdateAttTemDocsIfNecessary(IccDocs);
            UpdateImageCountIfNecessary();
        }

        /// <summary>
        /// Forwards the nested presenter's request to this presenter's delegate, and returns false
        /// without checking when no delegate is set.
        /// </summary>
        private bool CheckReqInputAsync(List<string> rules, Action<List<Violation>> updateAction)
        {
            return CheckRequiredInputAsync != null && CheckRequiredInputAsync(rules, updateAction);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Recomputes project amounts, then reloads each section. TypeOfLossIsFlood is set first
        /// because the risk section and the supplemental-claim getter depend on it. The Initialize
        /// calls fill values, the Refresh calls notify bindings of the private-set amounts, and the
        /// nested presenter refreshes last.
        /// </summary>
        public override void Refresh()
        {
            var estData = _model.EstData;

            TypeOfLossIsFlood = estData.Adm.CoverageLossInfo.TypeOfLossIsFlood();

            //Refresh
            ProjAmounts pAmounts;
            // Documentation amounts are left out of this calculation. UpdateLossRecap then runs on
            // the result before the sections read coverage totals.
            ProjAccumUtils.CalculateProjAmounts(estData, ProjAmountsIgnore.DOCUMENTATION, out pAmounts);
            pAmounts.UpdateLossRecap();

            InitializeRiskInformation();
            InitializeACVInformation();
            InitializeICCInformation();
            RefreshACVValues();
            RefreshRCValues();
            RefreshICCValues();

            if (RepCostPresenter != null)
            {
                RepCostPresenter.Refresh();
            }
        }

        /// <summary>
        /// Re-notifies the ICC amounts that are read from coverages or stored data.
        /// </summary>
        private void RefreshICCValues()
        {
            OnChange(() => ICCBuildingAmount);
            OnChange(() => ICCReplacementCostValueAmount);
            OnChange(() => ICCActualCashValueAmount);
            OnChange(() => ICCFullCostOfComplianceAmount);
        }

        /// <summary>
        /// Notifying RCSupplementalClaim makes bindings read its getter, which may store the flood
        /// default.
        /// </summary>
        private void RefreshRCValues()
        {
            OnChange(() => RCAmountOfPolicy);
            OnChange(() => RCFullReplacementAmount);
            OnChange(() => RCFullCostOfRepairOrReplacementAmount);
            OnChange(() => RCDepreciationOrBettermentAmount);
            OnChange(() => RCActualCashValueLossAmount);
            OnChange(() => RCLessDeductiblesAmount);
            OnChange(() => RCActualCashValueClaimAmount);
            OnChange(() => RCSupplementalClaimAmount);
            OnChange(() => RCSupplementalClaim);
        }

        /// <summary>
        /// The private-set amounts raise nothing when assigned, so this batch is what updates the
        /// view after InitializeACVInformation.
        /// </summary>
        private void RefreshACVValues()
        {
            OnChange(() => ACVBuildingAmount);
            OnChange(() => ACVContentsAmount);
            OnChange(() => ACVOtherStructureAmount);
            OnChange(() => ACVIsAdditionalAmountOfInsuranceSelected);
            OnChange(() => ACVInsuranceAmount);
            OnChange(() => ACVActualCashValueOfBuildingStructuresAmount);
            OnChange(() => ACVActualCashValueOfContentsAmount);
            OnChange(() => ACVActualCashValueOfAllPropertyAmount);
            OnChange(() => ACVFullCostOfRepairOrReplacementAmount);
            OnChange(() => ACVDepreciationAmount);
            OnChange(() => ACVActualCashValueLossAmount);
            OnChange(() => ACVLessDeductiblesAndExcessAmount);
            OnChange(() => ACVNetAmountClaimedAmount);
        }

        private void InitializeRiskInformation()
        {
            var estData = _model.EstData;
            // Interests is seeded from the mortgagee list the first time, or on a flood loss
            // whenever it is empty. A null list becomes an empty string, since Interests is not
            // nullable.
            if (IsFirstTime || (TypeOfLossIsFlood && string.IsNullOrEmpty(Interests)))
            {
                Interests = estData.Contacts.Client.Mortgages.GetMortgageeList() ?? String.Empty;
            }

            // Property address first, home address as the fallback.
            var clientAddress = ClientAddress;
            if (clientAddress == null)
            {
                estData.Client.Addresses.Get(RS.XC_CM_HOME, out clientAddress);
            }
            // State is seeded only the first time: from the address when it has a non-empty state,
            // and to null otherwise.
            if (IsFirstTime)
            {
                State = clientAddress != null && clientAddress.State.Length > 0 ? clientAddress.State : null;
            }
        }

        /// <summary>
        /// Fills the ACV amounts from one of three sources. Without AutoUpdateCM it uses stored
        /// values: the Evvezo document for Galtavex companies, otherwise the generic document,
        /// whose building and contents parts are summed. With AutoUpdateCM it computes amounts from
        /// the coverages. The blanket or building-and-contents choice is reapplied through the
        /// setters, which recompute the insurance amount along the way.
        /// </summary>
        private void InitializeACVInformation()
        {
            var estData = _model.EstData;
            var claimDoc = estData.ClaimInfo;

            if (!claimDoc.AutoUpdateCM)
            {
                if (IsGaltavex)
                {
                    var evvezoACVProofOfLoss = claimDoc.EvvezoACVProofOfLoss;

                    ACVBuildingAmount = evvezoACVProofOfLoss.BuildingAmount;
                    ACVContentsAmount = evvezoACVProofOfLoss.ContentsAmount;

                    if (evvezoACVProofOfLoss.Blanket)
                    {
                        ACVIsBlanketSelected = true;
                        ACVBlanketAmount = evvezoACVProofOfLoss.BlanketAmount;
                    }
                    else
                    {
                        ACVIsBuildingAndContentsSelected = true;
                        // Overrides the amount the building-and-contents setter just computed, so
                        // on this path the insurance amount is the plain sum of the stored
                        // building and contents amounts.
                        ACVInsuranceAmount = ACVBuildingAmount + ACVContentsAmount;
                    }

                    ACVActualCashValueOfBuildingStructuresAmount = evvezoACVProofOfLoss.BuildingACV;
                    ACVActualCashValueOfContentsAmount = evvezoACVProofOfLoss.ContentsACV;
                    ACVActualCashValueOfAllPropertyAmount = ACVActualCashValueOfBuildingStructuresAmount
                                                          + ACVActualCashValueOfContentsAmount;

                    ACVFullCostOfRepairOrReplacementAmount = evvezoACVProofOfLoss.RepairCost;
                    ACVDepreciationAmount = evvezoACVProofOfLoss.Depreciation;
                    // Worked example: a repair cost of 10,000 and depreciation of 2,500 give an
                    // ACV loss of 7,500; deductibles of 1,000 then give a net claim of 6,500.
                    ACVActualCashValueLossAmount = ACVFullCostOfRepairOrReplacementAmount
                                                 - ACVDepreciationAmount;
                    ACVLessDeductiblesAndExcessAmount = evvezoACVProofOfLoss.Deductibles;
                    ACVNetAmountClaimedAmount = ACVActualCashValueLossAmount - ACVLessDeductiblesAndExcessAmount;

                    // Each of these setters starts a required-input check; the _checkingReqInput
                    // guard drops the second if the first is still pending.
                    ACVIsPartialProofSelected = evvezoACVProofOfLoss.PartialProof;
                    ACVPartialAmountClaimed = evvezoACVProofOfLoss.PartialAmount;
                    // The Galtavex path returns here so the generic stored values below never
                    // overwrite it.
                    return;
                }

                var genACVProofOfLoss = claimDoc.GenACVProofOfLoss;

                ACVBuildingAmount = genACVProofOfLoss.BuildingAmount;
                ACVContentsAmount = genACVProofOfLoss.ContentsAmount;

                if (genACVProofOfLoss.Blanket)
                {
                    ACVIsBlanketSelected = true;
                    ACVBlanketAmount = genACVProofOfLoss.BlanketAmount;
                }
                else
                {
                    ACVIsBuildingAndContentsSelected = true;
                    // Same override as the Galtavex path: the plain sum replaces the setter's
                    // computed total.
                    ACVInsuranceAmount = ACVBuildingAmount + ACVContentsAmount;
                }

                ACVActualCashValueOfBuildingStructuresAmount = genACVProofOfLoss.ACV.Building;
                ACVActualCashValueOfContentsAmount = genACVProofOfLoss.ACV.Contents;
                ACVActualCashValueOfAllPropertyAmount = ACVActualCashValueOfBuildingStructuresAmount
                                                      + ACVActualCashValueOfContentsAmount;

                // The generic document holds building and contents separately and they are added
                // here; for example, repair costs of 8,000 and 2,000 give 10,000.
                ACVFullCostOfRepairOrReplacementAmount = genACVProofOfLoss.RepairCost.Building
                                                       + genACVProofOfLoss.RepairCost.Contents;
                ACVDepreciationAmount = genACVProofOfLoss.Depreciation.Building
                                      + genACVProofOfLoss.Depreciation.Contents;
                ACVActualCashValueLossAmount = ACVFullCostOfRepairOrReplacementAmount
                                             - ACVDepreciationAmount;

                ACVLessDeductiblesAndExcessAmount = genACVProofOfLoss.Deductible.Building
                                                  + genACVProofOfLoss.Deductible.Contents;
                ACVNetAmountClaimedAmount = ACVActualCashValueLossAmount - ACVLessDeductiblesAndExcessAmount;

                ACVIsPartialProofSelected = genACVProofOfLoss.PartialProof;
                ACVPartialAmountClaimed = genACVProofOfLoss.PartialAmount;
                return;
            }

            var isFema = IsFemaProj;
            var combinedACVProofOfLoss = claimDoc.ProofOfLoss.ACVProofOfLoss;
            var coverages = estData.Adm.CoverageLossInfo.Coverages;

            // Policy limits come from the first structural, contents and other-structures
            // coverages.
            ACVBuildingAmount = estData.GetFirstStructuralPolicyLimit();
            ACVContentsAmount = estData.GetFirstContentsPolicyLimit();
            ACVOtherStructureAmount = estData.GetFirstOtherStructuresPolicyLimit();

            // The include-other-structure flag is read from the claim's proof-of-loss ACV document
            // and passed to each structural lookup below.
            var acvBuildingAmount = coverages.GetFirstStructuralACVValuation(combinedACVProofOfLoss.IncludeOtherStructure);
            var acvContentsAmount = coverages.GetFirstContentsACVValuation();
            var acvTotalAmount = acvBuildingAmount + acvContentsAmount;

            // The FEMA flag is passed into every RCL, betterment and ACV-claim lookup.
            var repairCostBuildingAmount = coverages.GetFirstStructuralRCL(combinedACVProofOfLoss.IncludeOtherStructure, isFema);
            var repairCostContentsAmount = coverages.GetFirstContentsRCL(isFema);
            var repairCostTotalAmount = repairCostBuildingAmount + repairCostContentsAmount;

            var depreciationBuildingAmount = coverages.GetFirstStructuralBetterment(combinedACVProofOfLoss.IncludeOtherStructure, isFema);
            var depreciationContentsAmount = coverages.GetFirstContentsBetterment(isFema);
            var depreciationTotalAmount = depreciationBuildingAmount + depreciationContentsAmount;

            var acvBuildingAmountClaimed = coverages.GetFirstStructuralACVClaim(combinedACVProofOfLoss.IncludeOtherStructure, isFema);
            var acvContentsAmountClaimed = coverages.GetFirstContentsACVClaim(isFema);
            var acvTotalAmountClaimed = acvBuildingAmountClaimed + acvContentsAmountClaimed;

            // The blanket amount is set before blanket is selected, so the setter's recomputation
            // already sees it.
            if (combinedACVProofOfLoss.Blanket)
            {
                ACVBlanketAmount = combinedACVProofOfLoss.BlanketAmount;
                ACVIsBlanketSelected = true;
            }
            else
            {
                ACVIsBuildingAndContentsSelected = true;
            }
            // On this path the insurance amount is left as UpdateACVInsuranceAmount computes it,
            // rather than replaced by a plain sum.
            UpdateACVInsuranceAmount();
            ACVActualCashValueOfBuildingStructuresAmount = acvBuildingAmount;
            ACVActualCashValueOfContentsAmount = acvContentsAmount;
            ACVActualCashValueOfAllPropertyAmount = acvTotalAmount;

            ACVFullCostOfRepairOrReplacementAmount = repairCostTotalAmount;
            ACVDepreciationAmount = depreciationTotalAmount;
            ACVActualCashValueLossAmount = repairCostTotalAmount - depreciationTotalAmount;

            // Here the net amount is the coverages' ACV claim, and deductibles are derived
            // backwards: an ACV loss of 7,500 with 6,500 claimed shows 1,000 as deductibles and
            // excess.
            ACVNetAmountClaimedAmount = acvTotalAmountClaimed;
            ACVLessDeductiblesAndExcessAmount = ACVActualCashValueLossAmount - ACVNetAmountClaimedAmount;

            ACVIsPartialProofSelected = combinedACVProofOfLoss.PartialProof;
            ACVPartialAmountClaimed = combinedACVProofOfLoss.PartialProofAmount;
        }

        private void InitializeICCInformation()
        {
            // Seeds a new date the first time; otherwise it reassigns the stored date, which only
            // raises its change notification.
            ICCDateFiled = IsFirstTime ? new XWDateTime(true)
                : _model.EstData.ClaimInfo.ProofOfLoss.ICCProofOfLoss.FileDate;
        }

        /// <summary>
        /// Sets the shared template, print options, merge visibility and Documents for the selected
        /// tab. The merge area is hidden on RISK_INFO and RC, and on the other tabs unless the
        /// project is FEMA. An index outside the enum matches no case and only re-notifies
        /// Documents.
        /// </summary>
        private void UpdateButtonsAndCheckboxes(int selectedIndex)
        {
            var selectedTab = (Tabs) selectedIndex;
            switch (selectedTab)
            {
                case Tabs.RISK_INFO:
                    HasTemplate = false;
                    _model.CurrentTemplate = String.Empty;
                    IsIncludeNFIPHeaderSelectionVisible = false;
                    IsIncludeFormNumberSelectionVisible = false;
                    IsPrintControlPanelVisible = false;
                    OnChangeMergeHidden(true);

                    Documents = RiDocs;
                    break;

                case Tabs.ACV:
                    HasTemplate = true;
                    _model.CurrentTemplate = AcvTemplate;
                    IsIncludeNFIPHeaderSelectionVisible = true;
                    IsIncludeFormNumberSelectionVisible = true;
                    IsPrintControlPanelVisible = true;
                    OnChangeMergeHidden(!IsFemaProj);

                    Documents = AcvDocs;
                    break;

                // The replacement-cost tab takes its print options and documents from the nested
                // presenter.
                case Tabs.REP_COST:
                    HasTemplate = true;
                    _model.CurrentTemplate = "REPLACEMENT_COST";
                    IsIncludeNFIPHeaderSelectionVisible = RepCostPresenter.IsIncludeNFIPHeaderSelectionVisible;
                    IsIncludeFormNumberSelectionVisible = RepCostPresenter.IsIncludeFormNumberSelectionVisible;
                    IsPrintControlPanelVisible = RepCostPresenter.IsPrintControlPanelVisible;
                    OnChangeMergeHidden(!IsFemaProj);

                    Documents = RepCostPresenter.Docs;
                    break;

                case Tabs.ICC:
                    HasTemplate = true;
                    _model.CurrentTemplate = IccTemplate;
                    IsIncludeNFIPHeaderSelectionVisible = true;
                    IsIncludeFormNumberSelectionVisible = true;
                    IsPrintControlPanelVisible = true;
                    OnChangeMergeHidden(!IsFemaProj);

                    Documents = IccDocs;
                    break;

                case Tabs.RC:
                    HasTemplate = true;
                    _model.CurrentTemplate = RcTemplate;
                    IsIncludeNFIPHeaderSelectionVisible = false;
                    IsIncludeFormNumberSelectionVisible = false;
                    IsPrintControlPanelVisible = true;
                    OnChangeMergeHidden(true);

                    Documents = RcDocs;
                    break;
            }

            OnChange(() => Documents);
        }

        private void UpdateACVInsuranceAmount()
        {
            // Blanket selection uses the entered blanket amount. Otherwise the flood-form total is
            // used, with the additional amount only when both other structure and additional
            // amount are selected; for example, other structure on and additional amount off
            // passes false.
            if (ACVIsBlanketSelected)
            {
                ACVInsuranceAmount = ACVBlanketAmount;
            }
            else
            {
                var addlAmtInsurance = ACVIsIncludeOtherStructureSelected && ACVIsAdditionalAmountOfInsuranceSelected;
                ACVInsuranceAmount = FloodFormUtils.GetTotalInsuranceAmt(EstData, addlAmtInsurance);
            }
        }

        private void OnChangeMergeHidden(bool isHidden)
        {
            // The delegate is copied before the null check, so a handler removed between the check
            // and the call cannot cause a null invocation.
            var handler = ChangeMergeHidden;
            if (handler != null)
            {
                handler(isHidden);
            }
        }

        public void ResetMergeHidden()
        {
            // Applies the same rule as UpdateButtonsAndCheckboxes: hidden unless FEMA, and always
            // hidden on tab 0 (RISK_INFO) and tab 4 (RC).
            OnChangeMergeHidden(!IsFemaProj || SelectedTabIndex == 0 || SelectedTabIndex == 4);
        }

        public override void SaveMergeDocsList()
        {
            // Saves only on FEMA flood projects. It serializes the list of the tab in
            // _selectedTabIndex and stores it under that tab's template name; RISK_INFO and RC
            // have no saved lists and return without saving.
            if (!IsProjFemaFlood())
            {
                return;
            }

            string templateName;
            string mergeDocsString;
            var selectedTab = (Tabs)_selectedTabIndex;
            switch (selectedTab)
            {
                case Tabs.RISK_INFO:
                    return;
                case Tabs.ACV:
                    templateName = AcvTemplate;
                    mergeDocsString = MergeDocumentItem.CreateStringFromCollection(AcvDocs);
                    break;
                case Tabs.REP_COST:
                    templateName = "REPLACEMENT_COST";
                    mergeDocsString = MergeDocumentItem.CreateStringFromCollection(RepCostPresenter.Docs);
                    break;
                case Tabs.ICC:
                    templateName = IccTemplate;
                    mergeDocsString = MergeDocumentItem.CreateStringFromCollection(IccDocs);
                    break;
                case Tabs.RC:
                    return;
                default:
                    return;
            }

            SaveMergeDocsLists(templateName, mergeDocsString);
        }

        private void OnDocumentsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Null OldItems or NewItems, as on adds or removals, become empty sequences.
            // ResetMDIHandlers updates the per-item save handlers, and its true result triggers a
            // save of the current tab's list.
            var oldItems = e.OldItems == null
                ? new List<MergeDocumentItem>()
                : e.OldItems.OfType<MergeDocumentItem>();

            var newItems = e.NewItems == null
                ? new List<MergeDocumentItem>()
                : e.NewItems.OfType<MergeDocumentItem>();

            if (ResetMDIHandlers(e.Action, oldItems, newItems, SaveMergeDocsList))
            {
                SaveMergeDocsList(); //if methods above return true
            }
        }

        public override void UpdateImageCountIfNecessary()
        {
            // FEMA only: rewrites the description of every photograph item in the ACV and ICC
            // lists from the estimate's current images, so the shown text follows image changes.
            // The replacement-cost list is not touched here.
            if (!IsFemaProj)
            {
                return;
            }

            var pMgrAcv = AcvDocs.
                Where(mdi => mdi.DocumentType == MergeDocumentItem.DocType.PHOTOGRAPHS);

            foreach (var mdi in pMgrAcv)
            {
                mdi.Description = AddMergeDocumentsModel.GetPhotoDescription(false, EstData.Images);
            }

            var pMgrIcc = IccDocs.
                Where(mdi => mdi.DocumentType == MergeDocumentItem.DocType.PHOTOGRAPHS);

            foreach (var mdi in pMgrIcc)
            {
                mdi.Description = AddMergeDocumentsModel.GetPhotoDescription(false, EstData.Images);
            }
        }

        //Removes methods from event handler
        //Needed since the Event Handlers are on the Lifetime of the EstData
        public override void Deinitialized()
        {
            if (IsFemaProj)
            {
                AcvDocs.CollectionChanged -= OnDocumentsChanged;
                IccDocs.CollectionChanged -= OnDocumentsChanged;
                RepCostPresenter.Docs.CollectionChanged -= OnDocumentsChanged;
            }

            if (RepCostPresenter != null)
            {
                RepCostPresenter.CheckRequiredInputAsync -= CheckReqInputAsync;
            }
        }

        public bool SaveData()
        {
            // Saves through the model and returns its result.
            return _model.Save();
        }

        public bool ReloadData()
        {
            // Re-runs the required-input check, then raises a change with an empty name, which
            // under the property-changed convention asks bindings to re-read every property.
            // Always returns true.
            CheckReqInput();
            OnChange("");
            return true;
        }

        public void CheckReqInput()
        {
            // Runs only when errors are shown and no check is pending. It clears the
            // partial-amount error, then hands Rules and UpdateFields to the delegate; with no
            // delegate or no Xm8State, it clears the flag and stops.
            if (!ShowErrors || _checkingReqInput)
            {
                return;
            }

            _checkingReqInput = true;

            PartialAmountClaimedReqErrorVisible = false;
            PartialAmountClaimedReqErrorText = "";

            if (CheckRequiredInputAsync == null || EstData.Xm8State == null)
            {
                _checkingReqInput = false;
                return;
            }

            // The delegate's return value is not used; the result arrives when the delegate calls
            // UpdateFields, which clears _checkingReqInput.
            CheckRequiredInputAsync(Rules, UpdateFields);
        }

        /// <summary>
        /// Applies the rule results; a violation without a RequiredFieldStatus stops the loop
        /// early, and _checkingReqInput is cleared either way so later CheckReqInput calls run.
        /// </summary>
        private void UpdateFields(List<Violation> violations)
        {
            foreach (var requiredFieldStatus in violations.Select(violation => violation.RequiredFieldStatus))
            {
                if (requiredFieldStatus == null)
                {
                    break;
                }

                var inputStatus = requiredFieldStatus.InputStatus;
                var errorText = RequiredFieldStatus.GetDesc(requiredFieldStatus, EstData.Xm8State);

                // Results for insured-since and date-constructed are accepted but change nothing
                // on this screen. Only the partial-amount result sets the error text and
                // visibility, and the error shows whenever the status is not OK.
                switch (requiredFieldStatus.Field)
                {
                    case RequiredField.FLD_ADM_INSURED_SINCE:
                    case RequiredField.FLD_ADM_DATE_CONSTRUCTED:
                        break;
                    case RequiredField.FLD_PARTIAL_AMOUNT_CLAIMED:
                        PartialAmountClaimedReqErrorText = errorText;
                        PartialAmountClaimedReqErrorVisible = inputStatus != RequiredInputStatus.OK;
                        break;
                }
                // Runs after each handled status, so the inspection is notified once per violation
                // that carries a status.
                ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
            }
            _checkingReqInput = false;
        }

        #endregion
    }
}
