/*
 * Keeps one coverage line of a claim's loss recap in step with its coverage data and the project
 * totals, so a view can bind to and edit its amounts. Each amount setter checks whether the value
 * really changed, writes it to the coverage's loss recap data, marks the estimate data as changed,
 * raises a change notice and, for the amounts that feed totals, reruns UpdateTotal and raises
 * ValueChanged. UpdateTotal either pulls amounts from the accumulated estimate totals or pushes
 * the user's amounts in as manual adjustments, then reads back the derived claim amounts and the
 * required insurance percentages. A second mode, switched on by FormatForLossOfUse, takes its
 * amount from the loss of use total of the coverages collection instead. A valuation link opens a
 * project smart list dialog through the ShowProjectSmartList event, then loads the chosen
 * valuation's RCV and ACV into the line and can attach its PDF to the estimate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq.Expressions;
using System.Windows.Controls;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Rpt.Res;
using Core.Sys;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.XVAB;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class LossRecapCoverageLinePresenter : Presenter<LossRecapCoverageLineModel>
    {
        #region Member Variables
        /// <summary>
        /// Holds the estimate table's filter from the moment the valuation dialog opens, so
        /// ProjectSmartListClosed can put it back whatever the dialog result.
        /// </summary>
        private ProjFilterDoc _preFilter;
        /// <summary>
        /// Raw flags set through SetErrorVisiblility; the public getters also hide them in loss of
        /// use mode.
        /// </summary>
        private bool _rcvErrorVisible;
        private bool _acvErrorVisible;
        #endregion

        #region Event Delegates
        public event Action ValueChanged;
        public event Action<ProjectSmartListDialogPresenter> ShowProjectSmartList;
        /// <summary>
        /// Handler receives the valuation estimate data, a report code and the output file path,
        /// and returns whether the PDF was written.
        /// </summary>
        public event Func<EstData, string, string, bool> GenerateValuationPdf;
        public event Action<MergeDocumentItem> AddPdfToFinalReportMergeList;
        /// <summary>
        /// Raised with true before a chosen valuation is loaded and with false after it, so the
        /// view can show a busy state.
        /// </summary>
        public event Action<bool> SetBusy;
        #endregion

        #region Routed Events

        [NotNull]
        public RelayCommandBase ValuationLinkClickedCommand { get; private set; }

        #endregion

        /// <summary>
        /// LoadValuesFromCoverageDoc runs through the property setters, so a recoverable
        /// depreciation that differs from the model's value already recomputes BettermentDepr and
        /// the totals during construction.
        /// </summary>
        public LossRecapCoverageLinePresenter(LossRecapCoverageLineModel model)
            : base(model)
        {
            LoadValuesFromCoverageDoc();
            ValuationLinkClickedCommand = new RelayCommand(ValuationLinkClicked);
        }

        #region Data Members

        /// <summary>
        /// Admin State
        /// </summary>
        #region Xm8State

        [NotNull]
        private IXm8State Xm8State
        {
            get { return _model.Xm8State; }
        }

        #endregion

        #region CoverageDoc
        [NotNull]
        public CoverageDoc CoverageDoc
        {
            get { return _model.CoverageDoc; }
            set
            {
                // Return if there is no change to the coverage doc.
                if (value == CoverageDoc)
                    return;

                // Change the coverage doc before updating the values because
                // the values are sourced from the coverage doc.
                _model.CoverageDoc = value;

                _model.EstData.Changed = true;
                // Call update full line becasue something else is coming in to change this object.
                UpdateFullLine();
            }
        }
        #endregion
        #region RcvErrorVisible
        public bool RcvErrorVisible
        {
            get { return _rcvErrorVisible && !IsLossOfUse; }
            set
            {
                _rcvErrorVisible = value;
                OnChange(() => RcvErrorVisible);
            }
        }
        #endregion
        #region AcvErrorVisible
        public bool AcvErrorVisible
        {
            get { return _acvErrorVisible && !IsLossOfUse; }
            set
            {
                _acvErrorVisible = value;
                OnChange(() => AcvErrorVisible);
            }
        }
        #endregion

        /// <summary>
        /// Reloads the values kept outside the coverage doc, raises a change notice for every bound
        /// property, since any of them may have been replaced by a new coverage doc, and then
        /// recomputes the totals, whose setters raise their own notices for values that move.
        /// </summary>
        public void UpdateFullLine()
        {
            LoadValuesFromCoverageDoc();

            OnChange(() => IsReadOnly);
            OnChange(() => ShouldAutoUpdateFromEstimate);
            OnChange(() => Description);
            OnChange(() => ReplacementCostLossAmount);
            OnChange(() => RecoverableDepreciationAmount);
            OnChange(() => NonRecoverableDepreciationAmount);
            OnChange(() => ActualCashValueLossAmount);
            OnChange(() => AppliedDeductibleAmount);
            OnChange(() => ActualCashValueInsuranceCarriedRequiredPercent);
            OnChange(() => InsuranceCarriedRequiredPercentFormatted);
            OnChange(() => ReplacementCostValueInsuranceCarriedRequiredPercent);
            OnChange(() => ActualCashValueClaimAmount);
            OnChange(() => PotentialSupplementalClaimAmount);
            OnChange(() => ReplacementCostValueClaimAmount);
            OnChange(() => ReplacementCostValueValuationAmount);
            OnChange(() => ActualCashValueValuationAmount);
            OnChange(() => RcvErrorVisible);
            OnChange(() => AcvErrorVisible);

            UpdateTotal();
        }

        #region Nullable Coverages Doc, only used in Loss of Use mode
        /// <summary>
        /// Only used for Loss of Use mode
        /// </summary>
        #region CoveragesDoc
        [CanBeNull]
        private CoveragesDoc CoveragesDoc { get; set; }
        #endregion
        #endregion

        #region Common use variables

        #region AdmProjectAmounts
        /// <summary>
        /// Shared project totals object that UpdateTotal accumulates and queries by coverage ID.
        /// </summary>
        [NotNull]
        private ProjAmounts ProjAmounts
        {
            get { return _model.ProjAmounts; }
        }
        #endregion

        #endregion

        #region Loss Recap Coverage Line view

        #region IsReadyOnly
        public bool IsReadOnly
        {
            get { return _model.IsReadOnly; }
            set
            {
                if (value == IsReadOnly)
                    return;

                _model.IsReadOnly = value;
                _model.EstData.Changed = true;

                OnChange(() => IsReadOnly);
            }
        }
        #endregion
        #region ShouldAutoUpdateFromEstimate
        public bool ShouldAutoUpdateFromEstimate
        {
            // Always false in loss of use mode; otherwise follows the claim wide auto update flag,
            // which NotifyAutoUpdateChanged re-announces when it changes.
            get { return !IsLossOfUse && _model.EstData.ClaimInfo.AutoUpdateLossRecap; }
            // No setter because the setting is not from this UI object.
        }
        #endregion
        #region Description
        public string Description
        {
            get { return _model.Description; }
            set
            {
                if (value == Description)
                    return;

                _model.Description = value;

                OnChange(() => Description);
            }
        }
        #endregion
        #region ReplacementCostLossAmount
        public double ReplacementCostLossAmount
        {
            // In loss of use mode this reads CoveragesDoc, which only FormatForLossOfUse assigns;
            // in normal mode it reads the coverage's RCL.
            get { return IsLossOfUse ? CoveragesDoc.LossOfUseTotal : CoverageDoc.LossRecapData.RCL; }
            set
            {
                // The setter stops at the comparison when the value is unchanged, so nested setter
                // calls from UpdateTotal end once values settle.
                if (SysMath.CompareDoubles(value, ReplacementCostLossAmount) == 0)
                    return;

                if (IsLossOfUse)
                    CoveragesDoc.LossOfUseTotal = value;
                else
                    CoverageDoc.LossRecapData.RCL = value;

                _model.EstData.Changed = true;

                OnChange(() => ReplacementCostLossAmount);

                UpdateTotal();
                OnValueChanged();
            }
        }
        #endregion
        #region RecoverableDepreciationAmount
        public double RecoverableDepreciationAmount
        {
            // Kept on the model rather than read from the coverage doc; LoadValuesFromCoverageDoc
            // seeds it from RecDeprec.
            get { return _model.RecoverableDepreciationAmount; }
            set
            {
                if (SysMath.CompareDoubles(RecoverableDepreciationAmount, value) == 0)
                    return;

                _model.RecoverableDepreciationAmount = value;

                OnChange(() => RecoverableDepreciationAmount);

                // BettermentDepr holds the sum of both depreciation kinds, e.g. recoverable 300
                // and non-recoverable 200 give 500.
                CoverageDoc.LossRecapData.BettermentDepr = value + NonRecoverableDepreciationAmount;

                UpdateTotal();

                OnValueChanged();
            }
        }
        #endregion
        #region NonRecoverableDepreciationAmount
        public double NonRecoverableDepreciationAmount
        {
            get { return CoverageDoc.LossRecapData.NonRecDeprec; }
            set
            {
                if (SysMath.CompareDoubles(value, NonRecoverableDepreciationAmount) == 0)
                    return;

                CoverageDoc.LossRecapData.NonRecDeprec = value;
                _model.EstData.Changed = true;

                OnChange(() => NonRecoverableDepreciationAmount);

                // Same sum as in the recoverable setter, so BettermentDepr stays correct whichever
                // part the user edits.
                CoverageDoc.LossRecapData.BettermentDepr = value + RecoverableDepreciationAmount;

                UpdateTotal();
                OnValueChanged();
            }
        }
        #endregion
        #region ActualCashValueLossAmount
        public double ActualCashValueLossAmount
        {
            get { return CoverageDoc.LossRecapData.ACVLoss; }
            set
            {
                if (SysMath.CompareDoubles(value, ActualCashValueLossAmount) == 0)
                    return;

                CoverageDoc.LossRecapData.ACVLoss = value;
                _model.EstData.Changed = true;

                OnChange(() => ActualCashValueLossAmount);
            }
        }
        #endregion
        #region AppliedDeductibleAmount
        public double AppliedDeductibleAmount
        {
            get { return CoverageDoc.LossRecapData.DeductApplied; }
            set
            {
                if (SysMath.CompareDoubles(value, AppliedDeductibleAmount) == 0)
                    return;

                CoverageDoc.LossRecapData.DeductApplied = value;
                _model.EstData.Changed = true;

                OnChange(() => AppliedDeductibleAmount);

                UpdateTotal();
                OnValueChanged();
            }
        }
        #endregion
        #region AmountOverLimits
        /// <summary>
        /// Written straight to the loss recap data with no change notice and no totals update.
        /// </summary>
        public double AmountOverLimits
        {
            get { return CoverageDoc.LossRecapData.OverLimits; }
            set
            {
                if (SysMath.CompareDoubles(value, AmountOverLimits) == 0)
                    return;

                CoverageDoc.LossRecapData.OverLimits = value;
                _model.EstData.Changed = true;

                // should not effect totals.
            }
        }
        #endregion
        #region ActualCashValueInsuranceCarriedRequiredPercent
        public double ActualCashValueInsuranceCarriedRequiredPercent
        {
            get { return CoverageDoc.LossRecapData.ACVInsCarried; }
            set
            {
                if (SysMath.CompareDoubles(value, ActualCashValueInsuranceCarriedRequiredPercent) == 0)
                    return;

                CoverageDoc.LossRecapData.ACVInsCarried = value;
                _model.EstData.Changed = true;

                OnChange(() => ActualCashValueInsuranceCarriedRequiredPercent);
                OnChange(() => InsuranceCarriedRequiredPercentFormatted);
            }
        }
        #endregion
        #region ReplacementCostValueInsuranceCarriedRequiredPercent
        public double ReplacementCostValueInsuranceCarriedRequiredPercent
        {
            get { return CoverageDoc.LossRecapData.RCVInsCarried; }
            set
            {
                if (SysMath.CompareDoubles(value, ReplacementCostValueInsuranceCarriedRequiredPercent) == 0)
                    return;

                CoverageDoc.LossRecapData.RCVInsCarried = value;
                _model.EstData.Changed = true;

                OnChange(() => ReplacementCostValueInsuranceCarriedRequiredPercent);
                OnChange(() => InsuranceCarriedRequiredPercentFormatted);
            }
        }
        #endregion
        #region InsuranceCarriedRequiredPercentFormatted
        public string InsuranceCarriedRequiredPercentFormatted
        {
            get
            {
                // Shows only the percent for the basis the coverage applies to, or both as "ACV /
                // RCV" for any other basis. Math.Round rounds halves to even, so ACV 45.4 and RCV
                // 62.5 give "45 / 62".
                switch (CoverageDoc.GetApplyTo())
                {
                    case CovApplyTo.ACV:
                        return Math.Round(ActualCashValueInsuranceCarriedRequiredPercent, 0).ToString("F0");

                    case CovApplyTo.RCV:
                        return Math.Round(ReplacementCostValueInsuranceCarriedRequiredPercent, 0).ToString("F0");

                    default:
                        return
                            Math.Round(ActualCashValueInsuranceCarriedRequiredPercent, 0).ToString("F0") +
                            " / " +
                            Math.Round(ReplacementCostValueInsuranceCarriedRequiredPercent, 0).ToString("F0");
                }
            }
        }
        #endregion
        #region ActualCashValueClaimAmount
        public double ActualCashValueClaimAmount
        {
            get { return CoverageDoc.LossRecapData.ACVClaim; }
            set
            {
                if (SysMath.CompareDoubles(value, ActualCashValueClaimAmount) == 0)
                    return;

                CoverageDoc.LossRecapData.ACVClaim = value;
                _model.EstData.Changed = true;

                OnChange(() => ActualCashValueClaimAmount);
            }
        }
        #endregion
        #region PotentialSupplementalClaimAmount
        public double PotentialSupplementalClaimAmount
        {
            get { return CoverageDoc.LossRecapData.PotentialSupp; }
            set
            {
                if (SysMath.CompareDoubles(value, PotentialSupplementalClaimAmount) == 0)
                    return;

                CoverageDoc.LossRecapData.PotentialSupp = value;
                _model.EstData.Changed = true;

                OnChange(() => PotentialSupplementalClaimAmount);
            }
        }
        #endregion
        #region ReplacementCostValueClaimAmount
        public double ReplacementCostValueClaimAmount
        {
            get { return CoverageDoc.LossRecapData.RCVClaim; }
            set
            {
                if (SysMath.CompareDoubles(value, ReplacementCostValueClaimAmount) == 0)
                    return;

                CoverageDoc.LossRecapData.RCVClaim = value;
                _model.EstData.Changed = true;

                OnChange(() => ReplacementCostValueClaimAmount);
            }
        }
        #endregion
        #region ReplacementCostValueValuationAmount
        public double ReplacementCostValueValuationAmount
        {
            get { return CoverageDoc.LossRecapData.ValRCV; }
            set
            {
                if (SysMath.CompareDoubles(value, ReplacementCostValueValuationAmount) == 0)
                    return;

                CoverageDoc.LossRecapData.ValRCV = value;
                _model.EstData.Changed = true;

                OnChange(() => ReplacementCostValueValuationAmount);
                // Valuation amounts feed the insurance carried percentages, which are only
                // recomputed on the next UpdateTotal, so the owner is told through ValueChanged.
                OnValueChanged();
            }
        }
        #endregion
        #region ActualCashValueValuationAmount
        public double ActualCashValueValuationAmount
        {
            get { return CoverageDoc.LossRecapData.ValACV; }
            set
            {
                if (SysMath.CompareDoubles(value, ActualCashValueValuationAmount) == 0)
                    return;

                CoverageDoc.LossRecapData.ValACV = value;
                _model.EstData.Changed = true;

                OnChange(() => ActualCashValueValuationAmount);
                OnValueChanged();
            }
        }
        #endregion

        #region IsLossOfUse
        public bool IsLossOfUse
        {
            get { return _model.IsLossOfUse; }
            set
            {
                if (value == IsLossOfUse) return;

                _model.IsLossOfUse = value;

                OnChange(() => IsLossOfUse);
            }
        }
        #endregion
        #region IsValuationSLVisible
        /// <summary>
        /// Shows the valuation link only for non-summary coverages outside loss of use when the
        /// FullValuation feature is available. For FEMA flood projects it is further limited to the
        /// first structural coverage or the first other structures coverage, matched by ID.
        /// </summary>
        public bool IsValuationSLVisible
        {
            get
            {
                if (_model.EstData.Info.ProjType == ProjectType.FemaFlood)
                {
                    var structural = _model.EstData.Adm.CoverageLossInfo.Coverages.GetFirstStructural();
                    var otherStructural = _model.EstData.Adm.CoverageLossInfo.Coverages.GetFirstOtherStructures();
                    var isStructural = structural != null && structural.ID == CoverageDoc.ID;
                    var isOtherStructural = otherStructural != null && otherStructural.ID == CoverageDoc.ID;

                    return
                        !IsLossOfUse &&
                        CoverageDoc.Type != CovBaseType.Summary &&
                        _model.Xm8State.IsAvailable(AvailableEnum.FullValuation) &&
                        (isStructural
                            ? true
                            : isOtherStructural);
                }

                return
                    !IsLossOfUse &&
                    CoverageDoc.Type != CovBaseType.Summary &&
                    _model.Xm8State.IsAvailable(AvailableEnum.FullValuation);
            }
        }
        #endregion

        /// <summary>
        /// Lets callers test whether a handler is subscribed before offering the valuation link.
        /// </summary>
        public bool IsShowProjectSmartListNull
        {
            get { return ShowProjectSmartList == null; }
        }

        public bool IsGenerateValuationPdfNull
        {
            get { return GenerateValuationPdf == null; }
        }

        private void OnValueChanged()
        {
            SysAction.RunAction(ValueChanged);
        }

        #endregion
        #endregion

        public override void Initialized()
        {
        }

        /// <summary>
        /// Ignores calls for other coverage IDs, so the same call can be sent to every line and
        /// only the matching one reacts.
        /// </summary>
        public void SetErrorVisiblility(int coverageID, bool rcvVisible, bool acvVisible)
        {
            if(CoverageDoc.ID != coverageID)
                return;

            RcvErrorVisible = rcvVisible;
            AcvErrorVisible = acvVisible;
        }

        #region Page Functions

        /// <summary>
        /// Translates the stored coverage name into its display form and copies the recoverable
        /// depreciation into the model through its setter.
        /// </summary>
        private void LoadValuesFromCoverageDoc()
        {
            Description = Xm8State.Translator.CoverageDescToDisplay(CoverageDoc.Name);
            RecoverableDepreciationAmount = CoverageDoc.LossRecapData.RecDeprec;
        }

        /// <summary>
        /// Recomputes the derived amounts of this line. In loss of use mode only the capped claim
        /// amounts are set and the method returns before the insurance percentages. In normal mode
        /// it either reads amounts from the estimate or feeds manual ones into the totals, then
        /// reads back the net amounts for this coverage.
        /// </summary>
        private void UpdateTotal()
        {
            LossDataDoc lrdoc = CoverageDoc.LossRecapData;

            // The policy limit caps the loss of use amounts and is the base for the required
            // insurance percentages below.
            double policyLimitAmount = ProjAmounts.EstData.GetPolicyLimitAmount(CoverageDoc);

            if (IsLossOfUse)
            {
                CoverageDoc.LossRecapData.RCL = Math.Min(ReplacementCostLossAmount, policyLimitAmount);

                // Assignments run right to left: the loss of use total is set first, then the RCV
                // claim amount, then the ACV claim amount, both claim amounts to that total capped
                // at the policy limit.
                ActualCashValueClaimAmount = (
                    ReplacementCostValueClaimAmount = Math.Min(
                        CoveragesDoc.LossOfUseTotal = ReplacementCostLossAmount, policyLimitAmount));
                return;
            }
            else
            {
                var covID = CoverageDoc.ID;

                // A read only line, or one set to follow the estimate, takes its amounts from the
                // estimate; ResetAll runs before accumulating so earlier manual overrides don't
                // leak into those totals.
                if (IsReadOnly || ShouldAutoUpdateFromEstimate)
                {
                    ProjAmounts.ReportTots.ManualAdjustments.ResetAll();
                    ProjAmounts.AccumulateReportTotals();

                    // Assigning through the setters raises change notices and, when the value
                    // differs, re-enters UpdateTotal and raises ValueChanged.
                    ReplacementCostLossAmount = ProjAmounts.ReportTots.GetRCVWithPFAndAddonsNoPwiByCov(covID);

                    // Written straight to the data, not through the setters, as the sum of both
                    // depreciation kinds the totals report for this coverage.
                    lrdoc.BettermentDepr = ProjAmounts.ReportTots.GetNonRecoverableDeprecWithAddonsByCov(covID) +
                                           ProjAmounts.ReportTots.GetRecoverableDeprecWithAddonsByCov(covID);
                    NonRecoverableDepreciationAmount = ProjAmounts.ReportTots.GetNonRecoverableDeprecWithAddonsByCov(covID);

                    AppliedDeductibleAmount = ProjAmounts.ReportTots.GetDeductACVAdjustedByCov(covID);
                }
                else
                {
                    // The user's amounts become manual adjustments for this coverage and must be
                    // set before AccumulateReportTotals so the accumulated net amounts reflect
                    // them.
                    ProjAmounts.ReportTots.ManualAdjustments.SetRCVWithPFAndAddonsNoPwi(covID, ReplacementCostLossAmount);
                    ProjAmounts.ReportTots.ManualAdjustments.SetNonRecDeprecWithAddons(covID, NonRecoverableDepreciationAmount);
                    ProjAmounts.ReportTots.ManualAdjustments.SetRecDeprecWithAddons(covID, RecoverableDepreciationAmount);

                    ProjAmounts.ReportTots.ManualAdjustments.SetDeductAdjusted(covID, AppliedDeductibleAmount);
                    ProjAmounts.AccumulateReportTotals();
                }

                // From here both modes read the same results back from the accumulated totals for
                // this coverage.
                ActualCashValueLossAmount = ProjAmounts.ReportTots.GetACVWithPFAndAddonsNoPwiByCov(covID);

                lrdoc.DirectReplacement = ProjAmounts.ReportTots.GetRCVReplServByCov(covID);
                lrdoc.PriorPayments = ProjAmounts.ReportTots.GetAdvancePaymentsByCov(covID);
                lrdoc.Coinsurance = ProjAmounts.ReportTots.GetCoinsuranceACVByCov(covID);

                lrdoc.Salvage = ProjAmounts.ReportTots.GetSalvageInsuredByCov(covID);

                ActualCashValueClaimAmount = ProjAmounts.ReportTots.GetNetClaimACVByCov(covID);
                ReplacementCostValueClaimAmount = ProjAmounts.ReportTots.GetNetClaimWithRecoverableByCov(covID);

                // Uses the ACV and RCV claim amounts just written into the loss recap data.
                PotentialSupplementalClaimAmount = Calculate.PotentialSuppClaim(lrdoc.ACVClaim, lrdoc.RCVClaim);
            }

            // InsRateRequired returns a rate, scaled here to a percent, e.g. a rate of 0.8 is
            // stored as 80.
            ReplacementCostValueInsuranceCarriedRequiredPercent = Calculate.InsRateRequired(CoverageDoc.CoInsurancePercent,
                                                        lrdoc.ValRCV, policyLimitAmount) * 100;
            ActualCashValueInsuranceCarriedRequiredPercent = Calculate.InsRateRequired(CoverageDoc.CoInsurancePercent,
                                                        lrdoc.ValACV, policyLimitAmount) * 100;
            // RCV coverages take the RCV percent; ACV and any other basis take the ACV percent,
            // and Total mirrors the chosen value.
            lrdoc.InsCarried = CoverageDoc.GetApplyTo() == CovApplyTo.RCV
                                    ? ReplacementCostValueInsuranceCarriedRequiredPercent
                                    : ActualCashValueInsuranceCarriedRequiredPercent;
            lrdoc.Total = lrdoc.InsCarried;
        }

        /// <summary>
        /// Switches this line to loss of use mode with a fixed description. IsLossOfUse is set
        /// first so the amount properties read and write the coverages collection instead of the
        /// coverage doc.
        /// </summary>
        public void FormatForLossOfUse([NotNull]CoveragesDoc coveragesDoc)
        {
            IsLossOfUse = true;
            Description = Ixrerio.Data.Res.RS.XC_CM_LOSS_OF_USE;

            // Must be assigned before the chain, because ReplacementCostLossAmount now reads
            // CoveragesDoc.LossOfUseTotal; the chain's inner assignment then finds an equal value
            // and returns without recomputing totals. E.g. total 12000 with a cover limit of 10000
            // gives both claim amounts 10000.
            CoveragesDoc = coveragesDoc;
            // The chain assigns ReplacementCostLossAmount first, then the RCV claim amount, then
            // the ACV claim amount, both claim amounts to the loss of use total capped at the
            // policy limit.
            ActualCashValueClaimAmount =
                ReplacementCostValueClaimAmount = Math.Min(ReplacementCostLossAmount = coveragesDoc.LossOfUseTotal, coveragesDoc.LossOfUseCovLimit);
        }

        /// <summary>
        /// Prepares a valuation estimate copied from the current estimate and linked to it by
        /// project code, then opens a single selection project list through ShowProjectSmartList.
        /// The PDF option starts from the user's last choice.
        /// </summary>
        private void ValuationLinkClicked()
        {
            var estData = _model.EstData;
            var addPdf = !estData.Xm8State.UserLastUsed.DontAttachValuationPdf;

            var valuationEstData = new EstData(estData.Xm8State);
            EstData.CopyInformationForNewValuation(estData, valuationEstData, true);

            var estimateCode = estData.Info.ProjCode;
            valuationEstData.Info.AssociatedEstimateCode = estimateCode;

            _model.ProjectSmartListDialogModel = new ProjectSmartListDialogModel(_model.Xm8State, estData.Info.IsFemaFlood, valuationEstData)
            {
                AddPdf = addPdf,
                SelectionMode = SelectionMode.Single
            };

            var pres = new ProjectSmartListDialogPresenter(_model.ProjectSmartListDialogModel);
            
            pres.WindowClosedEvent += ProjectSmartListClosed;

            // Saved because the dialog's filters can replace the estimate table filter;
            // ProjectSmartListClosed restores it.
            _preFilter = Xm8State.Xm8Tables.Estimate.FilterDoc;

            string selectedFilter;
            // GetFilters also returns which of its two filters to preselect.
            _model.ProjectSmartListDialogModel.AddFilters(GetFilters(estimateCode, out selectedFilter), true, selectedFilter);

            SysAction.RunAction(ShowProjectSmartList, pres);
        }

        /// <summary>
        /// Stores the chosen filter for next time, whatever the result. Only an OK with a selected
        /// row loads the valuation amounts; the first row is used. The stored PDF preference is
        /// updated, and a PDF attached, only when the estimate is a FEMA flood estimate.
        /// </summary>
        private void ProjectSmartListClosed([NotNull]ProjectSmartListDialogModel model)
        {
            _model.EstData.UI.CurrentValuationFilter = Xm8State.Translator.ProjFilterCodeFromDisplay(model.SelectedFilterCode);
            
            if (model.DialogResult == Result.OK && model.SelectedRows.Count > 0)
            {
                SysAction.RunAction(SetBusy, true);

                var estHasFlood = _model.EstData.Info.IsFemaFlood;
                var pdf = model.AddPdf;

                if (estHasFlood)
                    _model.EstData.Xm8State.UserLastUsed.DontAttachValuationPdf = !pdf;

                var aRow = (ProjectSLRow)model.SelectedRows[0];
                if (aRow != null)
                {
                    var profile = aRow.ProfileCode;
                    var valCode = aRow.Name;
                    double rcv, acv;
                    // Both valuation setters raise ValueChanged, so the owner can recompute totals
                    // after the new amounts arrive.
                    GetValuationValues(profile, valCode, pdf && estHasFlood, out rcv, out acv);
                    ReplacementCostValueValuationAmount = rcv;
                    ActualCashValueValuationAmount = acv;
                }

                SysAction.RunAction(SetBusy, false);
            }
            
            // Runs for every close, including cancel, so the estimate table never keeps the
            // dialog's filter.
            Xm8State.Xm8Tables.Estimate.FilterDoc = _preFilter;
        }

        /// <summary>
        /// Loads the chosen valuation into a fresh EstData and reads its estimated replacement cost
        /// and ACV total from the valuation report. If the load fails both amounts are 0, which the
        /// setters then store.
        /// </summary>
        private void GetValuationValues([NotNull]string profile, [NotNull]string valCode, bool addPdf, out double rcv, out double acv)
        {
            string errorMessage;
            var estData = new EstData(Xm8State);
            if (Xm8State.Xm8Tables.Estimate.SelectDoc(profile, valCode, estData, true, out errorMessage))
            {
                var report = new XVAB(estData);
                rcv = report.GetEstimatedReplacementCost();
                acv = report.GetACVTotal();

                if (addPdf)
                    AttachValuationPdf(valCode, estData);
            }
            else
            {
                rcv = 0;
                acv = 0;
            }
        }

        /// <summary>
        /// Writes the valuation PDF to a temp file named from the valuation code, e.g. code V12
        /// gives "Valuation - V12.pdf" after illegal characters are handled. It adds the file to
        /// the estimate's attached documents and passes the new document to the final report merge
        /// list.
        /// </summary>
        private void AttachValuationPdf(string valCode, [NotNull]EstData estData)
        {
            var docName = "Valuation - " + valCode + ".pdf";
            var fileName = SysFile.MakeFileNameLegal(docName);
            var filePath = Path.Combine(Paths.TempPath, fileName);

            var pdfSuccessfullyCreated = SysFunc.RunFunc(GenerateValuationPdf, estData, "XV_REPORT", filePath, false);
            if (!pdfSuccessfullyCreated)
                return;

            int docID;
            var attachedDocuments = _model.EstData.AttachedDocs;
            string projCode;
            // AddOrUpdate returns the document ID used below to look the attachment up again.
            var added = attachedDocuments.AddOrUpdate(filePath, null, true, out docID, out projCode);
            // The temp file is deleted right after AddOrUpdate, whether or not it was added.
            File.Delete(filePath);
            if (!added)
                return;

            AttachedDocument attachedDocument;
            var ok = attachedDocuments.Get(docID, out attachedDocument);
            if (!ok)
                return;

            // The merge item refers to the attachment by its ID written with the invariant
            // culture, so the text doesn't depend on the user's locale.
            var SLItem = new MergeDocumentItem(attachedDocument.Filename, docID.ToString(CultureInfo.InvariantCulture),
                MergeDocumentItem.DocType.ATTACHED_DOCUMENTS);

            SysAction.RunAction(AddPdfToFinalReportMergeList, SLItem);
        }

        /// <summary>
        /// ShouldAutoUpdateFromEstimate has no setter here, so the owner calls this after changing
        /// the claim wide flag to make the view re-read it.
        /// </summary>
        public void NotifyAutoUpdateChanged()
        {
            OnChange(() => ShouldAutoUpdateFromEstimate);
        }

        #region Project Smart List Filters

        /// <summary>
        /// Builds two valuation-only filters over all profiles and users with search and CRC checks
        /// off, alike except that the second is limited to the given associated estimate. They are
        /// keyed by their display names. The preselected key is the user's last used filter when it
        /// is one of these two, else the estimate-specific filter.
        /// </summary>
        [NotNull]
        private Dictionary<string, ProjFilterDoc> GetFilters(string associatedEst, out string selectedFilter)
        {
            var dict = new Dictionary<string, ProjFilterDoc>();

            var projFilter = new ProjFilterDoc();
            projFilter.ShowNone();
            projFilter.Valuations = true;
            projFilter.UseSearch = false;
            projFilter.CheckCRC = false;
            projFilter.AllProfiles = true;
            projFilter.AllUsers = true;

            var projFilter2 = new ProjFilterDoc();
            projFilter2.ShowNone();
            projFilter2.Valuations = true;
            projFilter2.UseSearch = false;
            projFilter2.CheckCRC = false;
            projFilter2.AllProfiles = true;
            projFilter2.AllUsers = true;
            projFilter2.AssociatedEstimate = associatedEst;

            dict.Add(Core.Data.Res.RS.SHOW_ALL_VALUATIONS, projFilter);
            dict.Add(Core.Data.Res.RS.SHOW_ESTIMATE_VALUATIONS, projFilter2);

            var displayCode = Xm8State.Translator.ProjFilterCodeToDisplay(_model.EstData.UI.CurrentValuationFilter);
            // An empty or unknown stored filter code falls back to the estimate-specific filter,
            // so the chosen key always exists in the dictionary.
            selectedFilter = string.IsNullOrEmpty(displayCode) || !dict.ContainsKey(displayCode)
                                 ? Core.Data.Res.RS.SHOW_ESTIMATE_VALUATIONS
                                 : displayCode;
            return dict;
        }
        #endregion
        #endregion
    }
}
