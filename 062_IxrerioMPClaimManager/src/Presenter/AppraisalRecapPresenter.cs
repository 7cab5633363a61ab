/*
 * Drives the appraisal recap report screen by exposing fields of the report model as bindable
 * properties and building the loss recap table from the estimate's coverages. Each public setter
 * first compares the new value with the getter's result. Only on a difference does it write to the
 * model, set EstData.Changed and raise OnChange with the property's own name. The four comment
 * commands each build an AddCommentsPresenter seeded with the current text and hand it to the
 * matching event's handlers. That presenter's callback writes the edited text back only when its
 * model asks to save. LossRecapItems is rebuilt on every read, and Refresh updates the three
 * sub-presenters before the base class.
 */
using System;
using System.Collections.ObjectModel;
using Core.Busi.XactNet;
using Core.Data.Res;
using Core.Sys;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;
using Ixrerio.Data.SystemDoc;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.Rpt.DataParse;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    /// <summary>
    /// Report presenter whose Type is fixed to AppraisalRecap. Its state lives in _model and in the
    /// shared EstData, which also feeds the three sub-presenters.
    /// </summary>
    public class AppraisalRecapPresenter : ClaimManagerPresenter<AppraisalRecapModel, GaltavexReportFlag>
    {
        public AppraisalRecapPresenter([NotNull] AppraisalRecapModel model)
            : base(model)
        {
            // Header has to be assigned before Documents is built below, because the merge item
            // takes its name from Header.
            Header = RS.APPRAISAL_RECAP_REPORT;

            CauseOfLossCommentsCommand = new RelayCommand(OnCauseOfLossCommentsCommand);
            SalvageCommentsCommand = new RelayCommand(OnSalvageCommentsCommand);
            NarrativeCommentsCommand = new RelayCommand(OnNarrativeCommentsCommand);
            ExclusionsCommentsCommand = new RelayCommand(OnExclusionsCommentsCommand);

            // Each sub-presenter gets its own model wrapped around the same EstData, so they all
            // see one estimate. Refresh refreshes them in this order.
            FileIdPresenter = new AldaVikFileIdPresenter(new AldaVikFileIdModel(EstData));
            CoveragePresenter = new AldaVikCoveragePresenter(new AldaVikCoverageModel(EstData));
            InsuredPresenter = new AldaVikInsuredPresenter(new AldaVikInsuredModel(EstData));

            // The list holds exactly one merge item: the report named by Header, using the model's
            // template, filed under CLAIM_REPORTS.
            this.Documents = new ObservableCollection<MergeDocumentItem>
                {
                    new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS), 
                };
        }

        #region Data Bound Members

        [NotNull]
        public RelayCommand CauseOfLossCommentsCommand { get; private set; }

        [NotNull]
        public RelayCommand SalvageCommentsCommand { get; private set; }

        [NotNull]
        public RelayCommand NarrativeCommentsCommand { get; private set; }

        [NotNull]
        public RelayCommand ExclusionsCommentsCommand { get; private set; }

        #endregion

        #region Events

        /// <summary>
        /// Handlers receive a ready-made AddCommentsPresenter for cause-of-loss text. The same
        /// pattern holds for the three events below.
        /// </summary>
        public event Action<AddCommentsPresenter> ShowCauseOfLossComments;

        public event Action<AddCommentsPresenter> ShowSalvageComments;

        public event Action<AddCommentsPresenter> ShowNarrativeComments;

        public event Action<AddCommentsPresenter> ShowExclusionsComments;

        #endregion

        #region Command Implementations

        private void OnCauseOfLossCommentsCommand()
        {
            // The dialog is seeded with the current cause-of-loss text and an empty string. The
            // callback runs when the dialog's model is handed back.
            var presenter = AddCommentsPresenter.CreatePresenterToShowWithoutDefaults(EstData.Xm8State, CauseOfLossComments, string.Empty,
                                                                        540, delegate(AddCommentsModel model)
                                                                            {
                                                                                // A null model or SaveChanges false leaves the text
                                                                                // untouched. Writing back through the property means
                                                                                // unchanged text does not mark the estimate as
                                                                                // changed.
                                                                                if (model != null && model.SaveChanges)
                                                                                    CauseOfLossComments =
                                                                                        model.Comments;
                                                                            });
            // The presenter goes only to the subscribers of ShowCauseOfLossComments.
            SysAction.RunAction(ShowCauseOfLossComments, presenter);
        }

        private void OnSalvageCommentsCommand()
        {
            // Same flow as cause of loss, but it reads and writes the salvage text.
            var presenter = AddCommentsPresenter.CreatePresenterToShowWithoutDefaults(EstData.Xm8State, SalvageComments, string.Empty,
                                                                        540, delegate(AddCommentsModel model)
                                                                            {
                                                                                if (model != null && model.SaveChanges)
                                                                                    SalvageComments = model.Comments;
                                                                            });
            SysAction.RunAction(ShowSalvageComments, presenter);
        }

        private void OnNarrativeCommentsCommand()
        {
            // Same flow for the narrative text, except that 32767 is passed where the other three
            // commands pass 540.
            var presenter = AddCommentsPresenter.CreatePresenterToShowWithoutDefaults(EstData.Xm8State, NarrativeComments, string.Empty,
                                                                        32767, delegate(AddCommentsModel model)
                                                                            {
                                                                                if (model != null && model.SaveChanges)
                                                                                    NarrativeComments = model.Comments;
                                                                            });
            SysAction.RunAction(ShowNarrativeComments, presenter);
        }

        private void OnExclusionsCommentsCommand()
        {
            // Same flow for the exclusions text, with 540 as in the cause-of-loss and salvage
            // commands.
            var presenter = AddCommentsPresenter.CreatePresenterToShowWithoutDefaults(EstData.Xm8State, ExclusionsComments, string.Empty,
                                                                        540, delegate(AddCommentsModel model)
                                                                            {
                                                                                if (model != null && model.SaveChanges)
                                                                                    ExclusionsComments = model.Comments;
                                                                            });
            SysAction.RunAction(ShowExclusionsComments, presenter);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Identifies this presenter to the base class and callers as the AppraisalRecap report.
        /// </summary>
        public override GaltavexReportFlag Type
        {
            get { return GaltavexReportFlag.AppraisalRecap; }
        }

        #region Create Sub-Presenters

        [NotNull]
        public AldaVikFileIdPresenter FileIdPresenter { get; private set; }

        [NotNull]
        public AldaVikCoveragePresenter CoveragePresenter { get; private set; }

        [NotNull]
        public AldaVikInsuredPresenter InsuredPresenter { get; private set; }

        #endregion

        #region Data Bound Properties

        /// <summary>
        /// These four comment properties are private and are reached only through the comment
        /// commands. Unlike the public properties, their setters mark EstData.Changed but raise no
        /// OnChange.
        /// </summary>
        [NotNull]
        private string CauseOfLossComments
        {
            get { return _model.AppraisalRecap.CauseOfLoss; }
            set
            {
                if (CauseOfLossComments != value)
                {
                    _model.AppraisalRecap.CauseOfLoss = value;
                    EstData.Changed = true;
                }
            }
        }

        [NotNull]
        private string NarrativeComments
        {
            // The narrative sits one level deeper, under AppraisalRecap.LossRecap, whereas the
            // other three comments are direct members of AppraisalRecap.
            get { return _model.AppraisalRecap.LossRecap.Narrative; }
            set
            {
                if (NarrativeComments != value)
                {
                    _model.AppraisalRecap.LossRecap.Narrative = value;
                    EstData.Changed = true;
                }
            }
        }

        [NotNull]
        private string SalvageComments
        {
            get { return _model.AppraisalRecap.Salvage; }
            set
            {
                if (SalvageComments != value)
                {
                    _model.AppraisalRecap.Salvage = value;
                    EstData.Changed = true;
                }
            }
        }

        [NotNull]
        private string ExclusionsComments
        {
            get { return _model.AppraisalRecap.Exclusions; }
            set
            {
                if (ExclusionsComments != value)
                {
                    _model.AppraisalRecap.Exclusions = value;
                    EstData.Changed = true;
                }
            }
        }

        /// <summary>
        /// The following properties share one pattern: compare against the getter, store into
        /// _model.LossRecap, set EstData.Changed, then raise OnChange. The string passed to
        /// OnChange must match the property name for bindings to update.
        /// </summary>
        public bool AdjustersEstimate
        {
            get { return _model.LossRecap.AdjustersEstimate; }
            set
            {
                if (AdjustersEstimate != value)
                {
                    _model.LossRecap.AdjustersEstimate = value;
                    EstData.Changed = true;
                    OnChange("AdjustersEstimate");
                }
            }
        }

        public bool AdditionalEstimates
        {
            get { return _model.LossRecap.AdditionalEstimates; }
            set
            {
                if (AdditionalEstimates != value)
                {
                    _model.LossRecap.AdditionalEstimates = value;
                    EstData.Changed = true;
                    OnChange("AdditionalEstimates");
                }
            }
        }

        public bool Inventory
        {
            get { return _model.LossRecap.Inventory; }
            set
            {
                if (Inventory != value)
                {
                    _model.LossRecap.Inventory = value;
                    EstData.Changed = true;
                    OnChange("Inventory");
                }
            }
        }

        /// <summary>
        /// This uses ordinary string inequality, so a change in letter case alone still counts as a
        /// change and marks the estimate as changed.
        /// </summary>
        [NotNull]
        public string Other
        {
            get { return _model.LossRecap.Other; }
            set
            {
                if (Other != value)
                {
                    _model.LossRecap.Other = value;
                    EstData.Changed = true;
                    OnChange("Other");
                }
            }
        }

        public bool Photos
        {
            get { return _model.LossRecap.Photos; }
            set
            {
                if (Photos != value)
                {
                    _model.LossRecap.Photos = value;
                    EstData.Changed = true;
                    OnChange("Photos");
                }
            }
        }

        public bool ValuationWksheet
        {
            get { return _model.LossRecap.ValuationWksheet; }
            set
            {
                if (ValuationWksheet != value)
                {
                    _model.LossRecap.ValuationWksheet = value;
                    EstData.Changed = true;
                    OnChange("ValuationWksheet");
                }
            }
        }

        /// <summary>
        /// The bound name IsoClaimSearch maps to the model field ISOCS. OnChange carries the
        /// presenter's name, not the field's.
        /// </summary>
        public bool IsoClaimSearch
        {
            get { return _model.LossRecap.ISOCS; }
            set
            {
                if (IsoClaimSearch != value)
                {
                    _model.LossRecap.ISOCS = value;
                    EstData.Changed = true;
                    OnChange("IsoClaimSearch");
                }
            }
        }

        public bool LossOfUseWksheet
        {
            get { return _model.LossRecap.LossOfUseWksheet; }
            set
            {
                if (LossOfUseWksheet != value)
                {
                    _model.LossRecap.LossOfUseWksheet = value;
                    EstData.Changed = true;
                    OnChange("LossOfUseWksheet");
                }
            }
        }

        public bool ServiceInvoice
        {
            get { return _model.LossRecap.ServiceInvoice; }
            set
            {
                if (ServiceInvoice != value)
                {
                    _model.LossRecap.ServiceInvoice = value;
                    EstData.Changed = true;
                    OnChange("ServiceInvoice");
                }
            }
        }

        public bool Diagram
        {
            get { return _model.LossRecap.Diagram; }
            set
            {
                if (Diagram != value)
                {
                    _model.LossRecap.Diagram = value;
                    EstData.Changed = true;
                    OnChange("Diagram");
                }
            }
        }

        /// <summary>
        /// Doubles are compared with SysMath.CompareDoubles rather than ==. A new value that this
        /// helper reports as equal (result 0) is ignored, with no write, no Changed flag and no
        /// notification.
        /// </summary>
        public double ConsideringDeduct
        {
            get { return _model.LossRecap.ConsideringDeduct; }
            set
            {
                if(SysMath.CompareDoubles(ConsideringDeduct, value) != 0)
                {
                    _model.LossRecap.ConsideringDeduct = value;
                    EstData.Changed = true;
                    OnChange("ConsideringDeduct");
                }
            }
        }

        public double InsuredParticipation
        {
            get { return _model.LossRecap.InsuredParticipation; }
            set
            {
                if(SysMath.CompareDoubles(InsuredParticipation, value) != 0)
                {
                    _model.LossRecap.InsuredParticipation = value;
                    EstData.Changed = true;
                    OnChange("InsuredParticipation");
                }
            }
        }

        /// <summary>
        /// Initial is stored as a string. The getter parses it and falls back to 0 whenever
        /// StringToDouble fails, for example on an empty string.
        /// </summary>
        public double Initial
        {
            get
            {
                double initial;
                if (SysConvert.StringToDouble(_model.LossRecap.InitialString, out initial))
                    return initial;
                return 0;
            }
            set
            {
                // The comparison uses the parsed getter value. So if the stored string does not
                // parse, assigning 0 is treated as no change and the string stays as it was.
                if (SysMath.CompareDoubles(Initial, value) != 0)
                {
                    // The value is formatted with the en-US culture, so the stored text does not
                    // depend on the user's current culture.
                    _model.LossRecap.InitialString = value.ToString(SysLang.CULTURE_INFO_ENGLISH_US);
                    EstData.Changed = true;
                    OnChange("Initial");
                }
            }
        }

        /// <summary>
        /// Stored as text in the same way as Initial, with the same fallback to 0 on a failed parse
        /// and the same en-US formatting on write.
        /// </summary>
        public double UponCompletion
        {
            get
            {
                double uponCompletion;
                if (SysConvert.StringToDouble(_model.LossRecap.UponCompletionString, out uponCompletion))
                    return uponCompletion;
                return 0;
            }
            set
            {
                if (SysMath.CompareDoubles(UponCompletion, value) != 0)
                {
                    _model.LossRecap.UponCompletionString = value.ToString(SysLang.CULTURE_INFO_ENGLISH_US);
                    EstData.Changed = true;
                    OnChange("UponCompletion");
                }
            }
        }

        /// <summary>
        /// When no To text is stored, a default is built from the client's name and the single
        /// mortgagee. For example, client "A" with mortgagee "B" gives "A &amp; B", and with no
        /// mortgagee it gives just "A".
        /// </summary>
        [NotNull]
        public string To
        {
            get
            {
                if (string.IsNullOrEmpty(_model.LossRecap.To))
                {
                    string mortgageNames = EstData.Contacts.Client.Mortgages.GetSingleMortgagee();

                    if (string.IsNullOrEmpty(mortgageNames))
                        return EstData.Client.Name;

                    return EstData.Client.Name + " & " + mortgageNames;
                }

                return _model.LossRecap.To;
            }
            set
            {
                // The comparison is against the getter, which may return the computed default.
                // Assigning that exact default while To is empty is therefore ignored, so To stays
                // empty and keeps tracking the client and mortgagee.
                if (To != value)
                {
                    _model.LossRecap.To = value;
                    EstData.Changed = true;
                    OnChange("To");
                }
            }
        }

        /// <summary>
        /// A new collection is built from the current coverages on every read and nothing is
        /// cached. Each binding read gets fresh, read-only rows.
        /// </summary>
        [NotNull]
        public ObservableCollection<AppraisalRecapLossRecapItem> LossRecapItems
        {
            get { return CreateLossRecapData(); }
        }

        /// <summary>
        /// Passes straight through to the model, so the message callback is stored on _model rather
        /// than on the presenter.
        /// </summary>
        public Action<string, Action<bool>> ShowMessage
        {
            get { return _model.ShowMessage;  }
            set { _model.ShowMessage = value; }
        }
        #endregion

        #endregion

        #region Private Methods

        /// <summary>
        /// Walks the primary coverages with GetFirst and GetNext, passing false. After each primary
        /// it adds that coverage's additional coverages, so rows come out as each primary followed
        /// by its additions. The loss-of-use row, if any, comes last.
        /// </summary>
        [NotNull]
        private ObservableCollection<AppraisalRecapLossRecapItem> CreateLossRecapData()
        {
            ObservableCollection<AppraisalRecapLossRecapItem> recaps = new ObservableCollection<AppraisalRecapLossRecapItem>();

            CoveragesDoc covs = EstData.Adm.CoverageLossInfo.Coverages;
            CoverageDoc cov;
            if (covs.GetFirst(false, out cov))
            {
                do
                {
                    recaps.Add(GetLossRecapDataFromCoverage(cov));
                    CoverageDoc ac;
                    // The primary's ID is captured before the inner loop, which then walks only
                    // the additional coverages that belong to this primary.
                    int pcID = cov.ID;
                    if (covs.GetFirstAdditionalCoverage(pcID, out ac))
                    {
                        do
                        {
                            recaps.Add(GetLossRecapDataFromCoverage(ac));
                        } while (covs.GetNextAdditionalCoverage(pcID, ref ac));
                    }
                } while (covs.GetNext(false, ref cov));
            }

            // A loss-of-use row is added only when the loss-of-use limit is not zero by
            // SysMath.IsZero. The row uses the loss-of-use total and claim, not the limit.
            if (!SysMath.IsZero(covs.LossOfUseCovLimit))
            {
                recaps.Add(GetLossOfUseData(covs.LossOfUseTotal, covs.LossOfUseClaim));
            }

            return recaps;
        }

        /// <summary>
        /// Builds one row from a coverage's LossRecapData. How the coverage applies decides both
        /// the potential supplement and the total claim.
        /// </summary>
        [NotNull]
        private AppraisalRecapLossRecapItem GetLossRecapDataFromCoverage([NotNull] CoverageDoc cov)
        {
            LossDataDoc rcd = cov.LossRecapData;

            string name = cov.Name;
            double rcl = rcd.RCL;
            double bettermentDepr = rcd.BettermentDepr;
            double acvLoss = rcd.ACVLoss;
            double potSuppClaim;
            CovApplyTo covApplyTo = cov.GetApplyTo();
            // PotentialSupp is shown when the coverage applies to BOTH, or to DEPRECIATION when
            // CompareDoubles(RCVClaim, ACVClaim) returns 1. Every other case shows 0. For example,
            // an ACV coverage always gets 0 here.
            if (covApplyTo == CovApplyTo.BOTH || (covApplyTo == CovApplyTo.DEPRECIATION && SysMath.CompareDoubles(rcd.RCVClaim, rcd.ACVClaim) == 1)) 
                potSuppClaim = rcd.PotentialSupp;
            else
                potSuppClaim = 0;

            double totalClaim;
            // BOTH takes RCVClaim and ACV takes ACVClaim. Any other apply-to value, including
            // DEPRECIATION, takes RCVClaim when the comparison returns 1 and ACVClaim otherwise.
            switch (covApplyTo)
            {
                case CovApplyTo.BOTH: totalClaim = rcd.RCVClaim; break;
                case CovApplyTo.ACV: totalClaim = rcd.ACVClaim; break;
                default: totalClaim = SysMath.CompareDoubles(rcd.RCVClaim, rcd.ACVClaim) == 1 ? rcd.RCVClaim : rcd.ACVClaim; break;
            }

            return new AppraisalRecapLossRecapItem(name, rcl, bettermentDepr, acvLoss, potSuppClaim, totalClaim);
        }

        /// <summary>
        /// The loss-of-use row is named from a resource string. Betterment, ACV loss and potential
        /// supplement are fixed at 0, and only the replacement cost loss and total carry values.
        /// </summary>
        [NotNull]
        private AppraisalRecapLossRecapItem GetLossOfUseData(double rcl, double rcClaim)
        {
            return new AppraisalRecapLossRecapItem(RS.XC_CM_LOSS_OF_USE, rcl, 0, 0, 0, rcClaim);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The sub-presenters are refreshed first, then the base class refresh runs.
        /// </summary>
        public override void Refresh()
        {
            FileIdPresenter.Refresh();
            CoveragePresenter.Refresh();
            InsuredPresenter.Refresh();
            base.Refresh();
        }
        #region Not Implemented

        public override void SaveMergeDocsList() { }
        public override void UpdateImageCountIfNecessary() { }

        #endregion
        #endregion
    }

    /// <summary>
    /// One immutable row of the loss recap table, either a coverage or the loss-of-use line. All
    /// values are set in the constructor and have private setters.
    /// </summary>
    public class AppraisalRecapLossRecapItem
    {
        public AppraisalRecapLossRecapItem([NotNull] string coverageName, double replacementCostLoss, double bettermentDepr, double acvLoss, double potSuppClaim, double total)
        {
            CoverageName = coverageName;
            ReplacementCostLoss = replacementCostLoss;
            BettermentDepr = bettermentDepr;
            AcvLoss = acvLoss;
            PotSuppClaim = potSuppClaim;
            Total = total;
        }

        [NotNull]
        public string CoverageName { get; private set; }

        public double ReplacementCostLoss { get; private set; }

        public double BettermentDepr { get; private set; }

        public double AcvLoss { get; private set; }

        public double PotSuppClaim { get; private set; }

        public double Total { get; private set; }
    }
}
