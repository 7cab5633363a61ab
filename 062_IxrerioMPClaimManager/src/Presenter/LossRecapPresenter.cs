/*
 * Drives the loss recap screen of a claim: it builds one line presenter per coverage in the
 * estimate data, sums their loss figures into claim-wide totals and exposes those totals as bound
 * properties. On construction and on Refresh it computes project amounts, runs the
 * statement-of-loss calculation over the estimate data, builds the lines and totals them. When any
 * line reports a change, the same calculation runs again, the totals are redone, listeners are
 * told and required input is rechecked. Required-input checks go through an externally supplied
 * asynchronous callback whose results switch error markers on the matching coverage lines, and
 * busy and PDF-merge events raised by lines are relayed outward through this presenter's own
 * events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Specialized;

using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.Global;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class LossRecapPresenter : ClaimManagerPresenter<LossRecapModel, ClaimManagerType>, IInspectionPresenter
    {
        #region ClassAttributes

        /// <summary>
        /// Property names passed to OnChange by the setters below; each must match its property's
        /// name exactly, or bound views will not refresh.
        /// </summary>
        private const string PROPERTY_NAME_IS_AUTO_UPDATE_SELECTED = "IsAutoUpdateSelected";
        private const string PROPERTY_NAME_REPLACEMENT_COST_LOSS_AMOUNT = "ReplacementCostLossAmount";
        private const string PROPERTY_NAME_RECOVERABLE_DEPRECIATION_AMOUNT = "RecoverableDepreciationAmount";
        private const string PROPERTY_NAME_NON_RECOVERABLE_DEPRECIATION_AMOUNT = "NonRecoverableDepreciationAmount";
        private const string PROPERTY_NAME_ACTUAL_CASH_VALUE_LOSS_AMOUNT = "ActualCashValueLossAmount";
        private const string PROPERTY_NAME_APPLIED_DEDUCTIBLE_AMOUNT = "AppliedDeductibleAmount";
        private const string PROPERTY_NAME_ACTUAL_CASH_VALUE_CLAIM_AMOUNT = "ActualCashValueClaimAmount";
        private const string PROPERTY_NAME_POTENTIAL_SUPPLEMENTAL_CLAIM_AMOUNT = "PotentialSupplementalClaimAmount";
        private const string PROPERTY_NAME_REPLACEMENT_COST_VALUE_CLAIM_AMOUNT = "ReplacementCostValueClaimAmount";
        /// <summary>
        /// Project amounts computed while ignoring project costs and discounts; the same instance
        /// is handed to the statement-of-loss calculation and to every coverage line model, so it
        /// is recomputed before lines are rebuilt.
        /// </summary>
        private ProjAmounts _projAmounts;
        /// <summary>
        /// Set while an asynchronous required-input check is pending, so that CheckReqInput does
        /// not start a second one; UpdateFields and the early exits in CheckReqInput clear it.
        /// </summary>
        private bool _checkingReqInput = false;

        //Fires when a coverage line value changes.
        public event Action OnValuesChanged;

        /// <summary>
        /// Raised by coverage lines and relayed through this event; a line receives the delegate
        /// held here at the moment it is subscribed, which is why AttachHandlers resubscribes the
        /// lines.
        /// </summary>
        public event Action<MergeDocumentItem> AddPdfToFinalReportMergeList;

        /// <summary>
        /// Forwarded from SetBusyFromItem whenever a coverage line reports that it is busy or idle.
        /// </summary>
        public event Action<bool> ItemSetBusy;

        #endregion ClassAttributes

        public LossRecapPresenter(LossRecapModel model) : base(model)
        {
            Header = RS.LOSS_RECAP;
            ViewButtonCommand = new RelayCommand(OnViewButtonCommandExecuted);
            PrintButtonCommand = new RelayCommand(OnPrintButtonCommandExecuted);
            UploadButtonCommand = new RelayCommand(OnUploadButtonCommandExecuted);

            this.CoverageLines = new ObservableCollection<LossRecapCoverageLinePresenter>();
            this.CoverageLines.CollectionChanged += CoverageLinesCollectionChanged;

            // Amounts and the loss recap figures in the estimate data are brought up to date
            // before the lines are built, so each line model starts from current values.
            ProjAccumUtils.CalculateProjAmounts(this.ED, ProjAmountsIgnore.ProjectCostsAndDiscounts, out _projAmounts);
            StatementOfLossCalc.UpdateLossRecapAndSOL(ED, _projAmounts);

            CreateCoverageLines();

            // Totals can only be summed once the lines exist, because they are read from each
            // line's coverage document.
            UpdateTotals();
            // The report list holds a single claim-report entry built from the model's template.
            this.Documents =
                    new ObservableCollection<MergeDocumentItem>() 
                    { 
                        new MergeDocumentItem( Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS)
                    };
        }

#region RelayCommands
        public RelayCommand ViewButtonCommand { get; private set; }
        public RelayCommand PrintButtonCommand { get; private set; }
        public RelayCommand UploadButtonCommand { get; private set; }

        private void OnViewButtonCommandExecuted()
        {
            this.ViewReport();
        }

        private void OnPrintButtonCommandExecuted()
        {
            this.PrintReport();
        }

        private void OnUploadButtonCommandExecuted()
        {
            this.UploadReport();
        }

#endregion RelayCommands

        public bool ShowErrors
        {
            get { return _model.ShowErrors; }
        }

        public override ClaimManagerType Type
        {
            get { return ClaimManagerType.LossRecap; }
        }

        /// <summary>
        /// Shorthand for the model's estimate data; every calculation and coverage lookup here
        /// reads from it.
        /// </summary>
        [NotNull]
        private EstData ED
        {
            get { return _model.EstData; }
        }


        [NotNull]
        public ObservableCollection<LossRecapCoverageLinePresenter> CoverageLines { get; private set; }

        #region Presenter Properties

        public bool IsAutoUpdateVisible
        {
            // Hidden only for FEMA flood projects, where the setter below forces auto-update on
            // anyway.
            get { return ED.Info.ProjType != ProjectType.FemaFlood; }
        }

        public bool IsAutoUpdateSelected
        {
            get { return ED.ClaimInfo.AutoUpdateLossRecap; }
            set
            {
                // On FEMA flood projects auto-update cannot be turned off: setting false yields
                // true, and if the flag is already true nothing happens.
                bool v = ED.Info.IsFemaFlood ? true : value;
                // Writes, change marking and follow-up work happen only when the value really
                // changes, so repeated sets raise no notifications.
                if (this.IsAutoUpdateSelected != v)
                {
                    ED.ClaimInfo.AutoUpdateLossRecap = v;
                    // Flags the estimate data as changed so that the new setting is saved.
                    _model.EstData.Changed = true;
                    OnChange(PROPERTY_NAME_IS_AUTO_UPDATE_SELECTED);
                    this.IsAutoUpdateSelectedChanged(v);
                }
            }
        }

        public double ReplacementCostLossAmount
        {
            get { return _model.ReplacementCostLossAmount; }
            set
            {
                _model.ReplacementCostLossAmount = value;
                OnChange(PROPERTY_NAME_REPLACEMENT_COST_LOSS_AMOUNT);
            }
        }

        public double RecoverableDepreciationAmount
        {
            get { return _model.RecoverableDepreciationAmount; }
            set
            {
                _model.RecoverableDepreciationAmount = value;
                OnChange(PROPERTY_NAME_RECOVERABLE_DEPRECIATION_AMOUNT);
            }
        }

        public double NonRecoverableDepreciationAmount
        {
            get { return _model.NonRecoverableDepreciationAmount; }
            set
            {
                _model.NonRecoverableDepreciationAmount = value;
                OnChange(PROPERTY_NAME_NON_RECOVERABLE_DEPRECIATION_AMOUNT);
            }
        }

        public double ActualCashValueLossAmount
        {
            get { return _model.ActualCashValueLossAmount; }
            set
            {
                _model.ActualCashValueLossAmount = value;
                OnChange(PROPERTY_NAME_ACTUAL_CASH_VALUE_LOSS_AMOUNT);
            }
        }

        public double AppliedDeductibleAmount
        {
            get { return _model.AppliedDeductibleAmount; }
            set
            {
                _model.AppliedDeductibleAmount = value;
                OnChange(PROPERTY_NAME_APPLIED_DEDUCTIBLE_AMOUNT);
            }
        }

        public double ActualCashValueClaimAmount
        {
            get { return _model.ActualCashValueClaimAmount; }
            set
            {
                _model.ActualCashValueClaimAmount = value;
                OnChange(PROPERTY_NAME_ACTUAL_CASH_VALUE_CLAIM_AMOUNT);
            }
        }

        public double PotentialSupplementalClaimAmount
        {
            get { return _model.PotentialSupplementalClaimAmount; }
            set
            {
                _model.PotentialSupplementalClaimAmount = value;
                OnChange(PROPERTY_NAME_POTENTIAL_SUPPLEMENTAL_CLAIM_AMOUNT);
            }
        }

        public double ReplacementCostValueClaimAmount
        {
            get { return _model.ReplacementCostValueClaimAmount; }
            set
            {
                _model.ReplacementCostValueClaimAmount = value;
                OnChange(PROPERTY_NAME_REPLACEMENT_COST_VALUE_CLAIM_AMOUNT);
            }
        }

        #endregion Presenter Properties

        /// <summary>
        /// Clears a global lock flag held by ProjectUtils once the user leaves this screen.
        /// </summary>
        public void LeavingLossRecap()
        {
            ProjectUtils.LockedByLossRecap = false;
        }

        /// <summary>
        /// Unlike the constructor, this rebuilds the lines before recalculating; UpdateCalculations
        /// then rebinds each line to its recalculated coverage document by name before the totals
        /// are summed.
        /// </summary>
        public override void Refresh()
        {
            ProjAccumUtils.CalculateProjAmounts(this.ED, ProjAmountsIgnore.ProjectCostsAndDiscounts, out _projAmounts);
            CreateCoverageLines();
            UpdateCalculations();
            UpdateTotals();
        }

        public bool SaveData()
        {
            return _model.Save();
        }

        public bool ReloadData()
        {
            // Refreshes the error markers, then raises a change notification with an empty
            // property name; this always reports success.
            CheckReqInput();
            OnChange("");
            return true;
        }

        public void CheckReqInput()
        {
            // Does nothing unless errors are shown; the flag stops a new check from starting while
            // an earlier asynchronous check is still waiting for its callback.
            if (_model.ShowErrors && !_checkingReqInput)
            {
                _checkingReqInput = true;
                
                //clear all errors from descriptions
                foreach (LossRecapCoverageLinePresenter lc  in CoverageLines)
                {
                    // Error markers are cleared first so that only violations reported by this
                    // check end up visible.
                    lc.RcvErrorVisible = false;
                    lc.AcvErrorVisible = false;
                }

                // With no check callback or no Xm8 state there is nothing to check, so the guard
                // is released right away.
                if (  CheckRequiredInputAsync == null || EstData.Xm8State == null )
                {
                    _checkingReqInput = false;
                    return;
                }
                
                // Check for changes to required input status
                CheckRequiredInputAsync(LossRecapPresenter.Rules, UpdateFields);
            }
        }

        /// <summary>
        /// Callback for CheckRequiredInputAsync; it maps each violation's field to the coverage
        /// lines it concerns and shows or hides their RCV and ACV error markers.
        /// </summary>
        private void UpdateFields(List<Violation> violations)
        {
            var inputStatusChanged = false;

            // An empty list leaves inputStatusChanged false, so the inspection is not notified,
            // but the guard flag is still cleared at the end.
            foreach (var rfs in violations.Select((Violation violation) => { return violation.RequiredFieldStatus; }))
            {
                // A violation with no required field status ends the pass here, so later
                // violations are skipped; _checkingReqInput is cleared so further checks can run.
                if (rfs == null)
                {
                    _checkingReqInput = false;
                    return;
                }

        		RequiredInputStatus val = rfs.InputStatus;
        		string newDesc = RequiredFieldStatus.GetDesc(rfs, EstData.Xm8State);
                
        	    // An error marker is shown for any status other than OK.
        	    var visible = (val != RequiredInputStatus.OK);

                switch (rfs.Field)
                {
                    // The unit-count rule concerns both the building and the other-structures
                    // coverage, so both coverage type ids get the same visibility.
                    case RequiredField.INSPECT_NUMB_UNITS_1_NUMB_UNITS_2:
                        {
                            List<Int32> groupA = EstData.GetCoverageTypeIds(CovBaseType.Structural);
                            List<Int32> groupB = EstData.GetCoverageTypeIds(CovBaseType.OtherStructures);
                            // When no coverage of a base type exists, -1 is passed as the id.
                            var groupAID = groupA.Count > 0 ? groupA[0] : -1;
                            var groupBID = groupB.Count > 0 ? groupB[0] : -1;
                            foreach (LossRecapCoverageLinePresenter lc in CoverageLines)
                            {
                                lc.SetErrorVisiblility(groupAID, visible, visible);
                                lc.SetErrorVisiblility(groupBID, visible, visible);
                            }
                            break;
                        }
                    case RequiredField.RCV_ACV_PERSONAL_PROPERTY:
                        {
                            List<Int32> idsPers = EstData.GetCoverageTypeIds(CovBaseType.Contents);
                            Int32 idPersonalProperty = idsPers.Count > 0 ? idsPers[0] : -1;

                            foreach (LossRecapCoverageLinePresenter lc in CoverageLines)
                            {
                                lc.SetErrorVisiblility(idPersonalProperty, visible, visible);
                            }
                            break;
                        }
                    case RequiredField.RCV_ACV_BUILDING:
                        {
                            List<Int32> idsBuilding = EstData.GetCoverageTypeIds(CovBaseType.Structural);
                            Int32 idBuilding = idsBuilding.Count > 0 ? idsBuilding[0] : -1;

                            foreach (LossRecapCoverageLinePresenter lc in CoverageLines)
                            {
                                lc.SetErrorVisiblility(idBuilding, visible, visible);
                            }
                            break;
                        }
                    case RequiredField.RCV_ACV_DETACHED:
                        {
                            List<Int32> idsDetached = EstData.GetCoverageTypeIds(CovBaseType.OtherStructures);
                            Int32 idDetached = idsDetached.Count > 0 ? idsDetached[0] : -1;

                            foreach (LossRecapCoverageLinePresenter lc in CoverageLines)
                            {
                                lc.SetErrorVisiblility(idDetached, visible, visible);
                            }
                            break;
                        }
                }
                // Set for every violation that has a status, including fields that match no case
                // above.
                inputStatusChanged = true;
            }

            if (inputStatusChanged)
            {
                ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();
            }

            _checkingReqInput = false;
        }
    
        /// <summary>
        /// Rebuilds the lines in display order: each top-level coverage is followed by its
        /// additional coverages, and a loss-of-use line is added last.
        /// </summary>
        private void CreateCoverageLines()
        {
            // Clearing first means repeated calls from Refresh replace the lines instead of adding
            // to them.
            if (this.CoverageLines.Count != 0)
            {
                this.CoverageLines.Clear();
            }

            CoveragesDoc coverages = ED.Adm.CoverageLossInfo.Coverages;

            CoverageDoc coverageDoc;
            if (coverages.GetFirst(false, out coverageDoc))
            {
                do
                {
                    // Create the Coverage Line
                    CreateCoverageLine(coverageDoc);

                    // Look for Additional Coverages (i.e. OL&P, Debris Removal, etc)
                    // Create Coverage Lines for Additional Coverages under the main one
                    var parentId = coverageDoc.ID;

                    CoverageDoc child = new CoverageDoc();
                    if (coverages.GetFirstAdditionalCoverage(parentId, out child))
                    {
                        do
                        {
                            CreateCoverageLine(child);
                        } while (coverages.GetNextAdditionalCoverage(parentId, ref child));
                    }
                } while (coverages.GetNext(false, ref coverageDoc));
            }

            // Loss of use has no coverage document of its own, so one is made up holding only the
            // policy limit, and the line is then reformatted for loss of use; with a limit of zero
            // or less no such line appears.
            if (ED.Adm.CoverageLossInfo.Coverages.LossOfUseCovLimit > 0)
            {
                CoverageDoc lossOfUseCovDoc = new CoverageDoc { PolicyLimit = ED.Adm.CoverageLossInfo.Coverages.LossOfUseCovLimit };
                LossRecapCoverageLinePresenter lrcl = CreateCoverageLine(lossOfUseCovDoc);
                lrcl.FormatForLossOfUse(ED.Adm.CoverageLossInfo.Coverages);
            }
        }
    
        /// <summary>
        /// Adding the presenter to CoverageLines fires CoverageLinesCollectionChanged, which wires
        /// its events; a null document adds nothing and returns null.
        /// </summary>
        private LossRecapCoverageLinePresenter CreateCoverageLine(CoverageDoc coverageDoc)
        {
            if (coverageDoc == null) { return null;}

            var lrcl = new LossRecapCoverageLineModel(_model.EstData, coverageDoc, _projAmounts);
            var lrclp = new LossRecapCoverageLinePresenter(lrcl);
            this.CoverageLines.Add(lrclp);
            return lrclp;
        }

        /// <summary>
        /// Keeps event subscriptions in step with the collection: removed lines are unhooked and
        /// added lines are hooked to value, busy and PDF-merge events.
        /// </summary>
        private void CoverageLinesCollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e != null)
            {
                if (e.OldItems != null)
                {
                    foreach (LossRecapCoverageLinePresenter lrclp in e.OldItems)
                    {
                        lrclp.ValueChanged -= CoverageLineValueChanged;
                        lrclp.SetBusy -= SetBusyFromItem;
                        lrclp.AddPdfToFinalReportMergeList -= AddPdfToFinalReportMergeList;
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (LossRecapCoverageLinePresenter lrclp in e.NewItems)
                    {
                        lrclp.ValueChanged += CoverageLineValueChanged;
                        lrclp.SetBusy += SetBusyFromItem;
                        lrclp.AddPdfToFinalReportMergeList += AddPdfToFinalReportMergeList;
                    }
                }
            }
        }

        /// <summary>
        /// Order matters: the loss data is recalculated before the totals are summed, and listeners
        /// are told only after the totals hold the new figures.
        /// </summary>
        private void CoverageLineValueChanged()
        {
            this.UpdateCalculations();
            this.UpdateTotals();
            this.ValuesChanged();
            CheckReqInput();
        }

        /// <summary>
        /// Turning auto-update on also turns on the claim-wide auto-update flag and marks the
        /// general loss report as updated; turning it off recalculates nothing.
        /// </summary>
        private void IsAutoUpdateSelectedChanged(bool value)
        {
            if (ED.ClaimInfo.AutoUpdateCM == false && value == true)
            {
                ED.ClaimInfo.AutoUpdateCM = true;
                ED.ClaimInfo.GeneralLossRpt.ReportUpdated = true;
            }

            if (value)
            {
                this.UpdateCalculations();
                this.UpdateTotals();
            }

            // Loss-of-use lines are skipped because they are not tied to auto-update.
            foreach (LossRecapCoverageLinePresenter lrclp in this.CoverageLines)
            {
                if (lrclp.IsLossOfUse == false)
                {
                    lrclp.NotifyAutoUpdateChanged();
                }
            }
        }

        /// <summary>
        /// Recalculates the loss recap and statement of loss in the estimate data, then points each
        /// line at the recalculated coverage documents so UpdateTotals reads fresh values.
        /// </summary>
        private void UpdateCalculations()
        {
            StatementOfLossCalc.UpdateLossRecapAndSOL(ED, _projAmounts);
            GetFromCoverageLossData();
        }

        /// <summary>
        /// Sums each line's loss recap data and pushes the totals through the property setters, so
        /// eight change notifications are raised on every call.
        /// </summary>
        private void UpdateTotals()
        {
            Double replacementCostLossAmount = 0, 
                recoverableDepreciationAmount = 0, 
                nonRecoverableDepreciationAmount = 0, 
                actualCashValueLossAmount = 0, 
                appliedDeductibleAmount = 0, 
                actualCashValueClaimAmount = 0, 
                replacementCostValueClaimAmount = 0,
                potentialSupplementalClaimAmount = 0;

            foreach (var lrclp in this.CoverageLines)
            {
                LossDataDoc lossData = lrclp.CoverageDoc.LossRecapData;

                replacementCostLossAmount += lossData.RCL;
                // Recoverable depreciation is total depreciation minus its non-recoverable part;
                // for example, 1,000 betterment depreciation with 300 non-recoverable adds 700
                // here and 300 to the non-recoverable total.
                recoverableDepreciationAmount += lossData.BettermentDepr - lossData.NonRecDeprec;
                nonRecoverableDepreciationAmount += lossData.NonRecDeprec;
                actualCashValueLossAmount += lossData.ACVLoss;
                appliedDeductibleAmount += lossData.DeductApplied;
                actualCashValueClaimAmount += lossData.ACVClaim;
                replacementCostValueClaimAmount += lossData.RCVClaim;
                potentialSupplementalClaimAmount += lossData.PotentialSupp;
            }

            this.ReplacementCostLossAmount = replacementCostLossAmount;
            this.RecoverableDepreciationAmount = recoverableDepreciationAmount;
            this.NonRecoverableDepreciationAmount = nonRecoverableDepreciationAmount;
            this.ActualCashValueLossAmount = actualCashValueLossAmount;
            this.AppliedDeductibleAmount = appliedDeductibleAmount;
            this.ActualCashValueClaimAmount = actualCashValueClaimAmount;
            this.ReplacementCostValueClaimAmount = replacementCostValueClaimAmount;
            this.PotentialSupplementalClaimAmount = potentialSupplementalClaimAmount;
        }

        private void ValuesChanged()
        {
            if (this.OnValuesChanged != null)
            {
                this.OnValuesChanged();
            }
        }

        /// <summary>
        /// Matches by coverage name: every line scans the whole coverage list, so with n lines and
        /// m coverages this makes n times m comparisons, and if several documents share a name the
        /// last one found wins.
        /// </summary>
        private void GetFromCoverageLossData()
        {
            CoveragesDoc covLossData = ED.Adm.CoverageLossInfo.Coverages;

            foreach (var lrclp in this.CoverageLines)
            {
                CoverageDoc coverageDoc;
                if (covLossData.GetFirst(true, out coverageDoc))
                {
                    do
                    {
                        if (lrclp.CoverageDoc.Name == coverageDoc.Name)
                        {
                            lrclp.CoverageDoc = coverageDoc;
                        }
                    } while (covLossData.GetNext(true, ref coverageDoc));
                }
            }
        }

        /// <summary>
        /// Unhooks the collection handler and each line's busy and PDF-merge handlers, then drops
        /// all subscribers of this presenter's relay events and the shared project amounts.
        /// </summary>
        public void CleanUpPresenter()
        {
            if (CoverageLines != null)
            {
                this.CoverageLines.CollectionChanged -= CoverageLinesCollectionChanged;
                foreach (var lrclp in this.CoverageLines)
                {
                    lrclp.SetBusy -= SetBusyFromItem;
                    lrclp.AddPdfToFinalReportMergeList -= AddPdfToFinalReportMergeList;
                }
            }

            ItemSetBusy = null;
            AddPdfToFinalReportMergeList = null;
            _projAmounts = null;
        }

        /// <summary>
        /// Left empty: this presenter keeps no merge document list of its own to save.
        /// </summary>
        public override void SaveMergeDocsList()
        {
        }

        public override void UpdateImageCountIfNecessary()
        {
        }

        /// <summary>
        /// Removing a handler before adding it keeps repeated calls from subscribing it twice; the
        /// line handlers are taken off first because each one holds the PDF delegate as it stood
        /// when it was subscribed.
        /// </summary>
        public void AttachHandlers(Action<bool> busyHandler, Action<MergeDocumentItem> pdfHandler)
        {
            foreach (var lrclp in this.CoverageLines)
            {
                lrclp.AddPdfToFinalReportMergeList -= AddPdfToFinalReportMergeList;
                lrclp.SetBusy -= SetBusyFromItem;
            }
            ItemSetBusy -= busyHandler;
            AddPdfToFinalReportMergeList -= pdfHandler;
            ItemSetBusy += busyHandler;
            AddPdfToFinalReportMergeList += pdfHandler;

            foreach (var lrclp in this.CoverageLines)
            {
                // The line handlers taken off above are attached again on each call.
                lrclp.AddPdfToFinalReportMergeList += AddPdfToFinalReportMergeList;
                lrclp.SetBusy += SetBusyFromItem;
            }
        }

        /// <summary>
        /// Mirrors a line's busy state on this presenter and passes it on to any outside listener.
        /// </summary>
        private void SetBusyFromItem(bool isBusy)
        {
            IsBusy = isBusy;
            if (ItemSetBusy != null)
            {
                this.ItemSetBusy.Invoke(isBusy);
            }
        }

        /// <summary>
        /// Rule names handed to CheckRequiredInputAsync; violations of these rules come back
        /// through UpdateFields.
        /// </summary>
        static readonly List<string> Rules = new List<string> 
        { 
            "INSPECT_LOSS_RECAP_BLDG_OR_PERSONAL_PROP", 
            "INSPECT_RCV_ACV_DETACHED",
            "INSPECT_RCV_ACV_BUILDING",
            "INSPECT_RCV_ACV_PERSONAL_PROPERTY"
        };

        /// <summary>
        /// Supplied from outside: it takes the rule names and a callback that receives the
        /// violations; its Boolean result is ignored, and when it is null no check runs.
        /// </summary>
        public Func<List<String>, Action<List<Violation>>, Boolean> CheckRequiredInputAsync { get; set; }
    }
}
