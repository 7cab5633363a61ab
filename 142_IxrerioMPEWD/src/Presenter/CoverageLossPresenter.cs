/*
 * Drives the coverage and loss screen of a claim by holding the child presenters for loss info,
 * for coverages and for loss reporting, and by keeping a denial choice in step with the model. The
 * constructor builds the children first, then loads the denial card, then creates one coverage
 * merge document. Whether the all-coverages or the flood presenter is built depends on
 * AllCoveragesVisible at that moment, and later calls read the same property to pick which one to
 * use. Each setup method adds its own detach handler to PresenterClosed, and CleanUp fires those
 * handlers. SaveData copies the denial choice back to the estimate data.
 */
using System;

using GalaSoft.MvvmLight.Command;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.Proj.Presenter.Dim;
using Core.MP.Presenter;
using Core.Sys;

namespace Ixrerio.MP.EWD.Presenter {
    public class CoverageLossPresenter : ClaimInfoChildPresenter<CoverageLossModel>, IInspectionPresenter {

        #region Events

        /// <summary>
        /// Parameterless delegate used by PresenterClosed; its handlers take no arguments and only
        /// detach child-presenter hooks.
        /// </summary>
        public delegate void ClosedEventHandler();
        /// <summary>
        /// Used to notify the parent presenter that this presenter is closing
        /// </summary>
        private event ClosedEventHandler PresenterClosed;

        #endregion

        #region Fields

        /// <summary>
        /// Kept so the cleanup handler can remove the deductible handler and clear the policy
        /// delegate on the same instance it hooked.
        /// </summary>
        private LossInfoControlModel _lossInfoControlModel;
        /// <summary>
        /// Same instance as the LossReportingPresenter property; the field is what the roof-change
        /// handler is attached to and detached from.
        /// </summary>
        private LossReportingPresenter _lossReportingPresenter;

        /// <summary>
        /// Fixed at construction and passed to the loss info, all-coverages and flood presenters,
        /// but not to the loss reporting presenter.
        /// </summary>
        private readonly Boolean _isInspectionMode;

        #endregion

        /// <summary>
        /// Child presenters are set up before InitDenialCard, so the children exist whatever the
        /// denial card state turns out to be.
        /// </summary>
        public CoverageLossPresenter(CoverageLossModel model, Boolean isInspectionMode = false)
            : base(model) {
            _isInspectionMode = isInspectionMode;
            SetUpChildPresenters();
            InitDenialCard();

            // Holds exactly one merge document of the Coverage type, built from this presenter's
            // header and the model's template.
            Documents = new System.Collections.ObjectModel.ObservableCollection<MergeDocumentItem> {
				new MergeDocumentItem(Header, _model.Template, MergeDocumentItem.DocType.Coverage)
			};
        }

        #region Properties

        public override ClaimInfoChildType Type { get { return ClaimInfoChildType.CoverageLoss; } }

        /// <summary>
        /// True only when contents online is off and at least one of the roof, water, ice dam or
        /// hail loss reports is available. For example, with contents online on, it is false even
        /// if all four reports are available.
        /// </summary>
        public Boolean IsLossReportingVisisble {
            get {
                var xm8State = EstData.Xm8State;
                var core = xm8State as Core.Interface.ITables.ICoreState;

                return (!core.IsXactContentsOnline && (
                    core.IsAvailable(Core.Interface.ITables.AvailableEnum.RoofLossReport) ||
                    core.IsAvailable(Core.Interface.ITables.AvailableEnum.WaterLossReport) ||
                    core.IsAvailable(Core.Interface.ITables.AvailableEnum.IceDamLossReport) ||
                    core.IsAvailable(Core.Interface.ITables.AvailableEnum.HailLossReport)));
            }
        }

        /// <summary>
        /// Create a LossInfoControlPresenter and wrap it.
        /// </summary>
        public LossInfoControlPresenter LossInfoControlPresenter { get; private set; }

        public AllCoveragesPresenter AllCoveragesPresenter { get; private set; }

        public FloodCoveragePresenter FloodCoveragePresenter { get; private set; }

        public LossReportingPresenter LossReportingPresenter { get; private set; }

        public DenialEnum Denial {
            get { return _model.Denial; }
            set { _model.Denial = value; }
        }

        /// <summary>
        /// Setting true selects CoveredLoss, empties the explanation and disables its box. Setting
        /// false only stores the flag and leaves Denial as it was. In both cases
        /// UpdateViolationStatus is raised through SysAction and the change is announced.
        /// </summary>
        public Boolean CoveredLossChecked {
            get { return _model.CoveredLossChecked; }
            set {
                _model.CoveredLossChecked = value;
                if(value == true) {
                    this.Denial = DenialEnum.CoveredLoss;
                    this.DenialText = String.Empty;
                    this.DenialTextEnabled = false;
                }
                SysAction.RunAction(UpdateViolationStatus);
                OnChange("CoveredLossChecked");
            }
        }

        /// <summary>
        /// Setting true selects PartialCoverage. The explanation is seeded from the saved
        /// DenialExplanation only when the text box is currently disabled, so text typed under
        /// another denial option is kept when the user switches here.
        /// </summary>
        public Boolean PartialDenialChecked {
            get { return _model.PartialDenialChecked; }
            set {
                _model.PartialDenialChecked = value;
                if(value == true) {
                    this.Denial = DenialEnum.PartialCoverage;
                    // The disabled state marks that no explanation is being edited. It is the
                    // state left after CoveredLoss or after a reset.
                    if(this.DenialTextEnabled == false) {
                        this.DenialText = this._model.EstData.Adm.DenialExplanation;
                        this.DenialTextEnabled = true;
                    }
                }
                SysAction.RunAction(UpdateViolationStatus);
                OnChange("PartialDenialChecked");
            }
        }

        /// <summary>
        /// This flag maps to PartialDenialLetter, not to a full denial value, and it seeds the
        /// explanation the same way as PartialDenialChecked.
        /// </summary>
        public Boolean DenialChecked {
            get { return _model.DenialChecked; }
            set {
                _model.DenialChecked = value;
                if(value == true) {
                    this.Denial = DenialEnum.PartialDenialLetter;
                    if(this.DenialTextEnabled == false) {
                        this.DenialText = this._model.EstData.Adm.DenialExplanation;
                        this.DenialTextEnabled = true;
                    }
                }
                SysAction.RunAction(UpdateViolationStatus);
                OnChange("DenialChecked");
            }
        }

        /// <summary>
        /// Selects NonDenialLetter; the explanation is seeded only when the box is disabled, as for
        /// the other two denial options.
        /// </summary>
        public Boolean NonDenialLetterChecked {
            get { return _model.NonDenialLetterChecked; }
            set {
                _model.NonDenialLetterChecked = value;
                if(value == true) {
                    this.Denial = DenialEnum.NonDenialLetter;
                    if(this.DenialTextEnabled == false) {
                        this.DenialText = this._model.EstData.Adm.DenialExplanation;
                        this.DenialTextEnabled = true;
                    }
                }
                SysAction.RunAction(UpdateViolationStatus);
                OnChange("NonDenialLetterChecked");
            }
        }

        public String DenialText {
            get { return _model.DenialText; }
            set {
                _model.DenialText = value;
                OnChange("DenialText");
            }
        }

        public Boolean DenialTextEnabled {
            get { return _model.DenialTextEnabled; }
            set {
                _model.DenialTextEnabled = value;
                OnChange("DenialTextEnabled");
            }
        }

        /// <summary>
        /// Set from the DenialCard availability in InitDenialCard and ReloadData; it gates both
        /// loading and saving of the denial values.
        /// </summary>
        public Boolean DenialVisible {
            get {
                return _model.DenialVisible;
            }
            set {
                _model.DenialVisible = value;
                OnChange("DenialVisible");
            }
        }

        /// <summary>
        /// Recomputed from the project type on every read. It is false only for DirectRepair
        /// projects, and that false value switches coverage handling to the flood presenter.
        /// </summary>
        public Boolean AllCoveragesVisible {
            get {
                return (EstData.Info.ProjType != ProjectType.DirectRepair);
            }
        }

        /// <summary>
        /// Reads the FEMA flood flag on its own. Creating the flood presenter depends on
        /// !AllCoveragesVisible, not on this property.
        /// </summary>
        public Boolean FloodCoverageVisible {
            get {
                return EstData.Info.IsFemaFlood;
            }
        }
        #endregion

        #region Init Data

        /// <summary>
        /// Clears all four flags and disables the explanation first, so only one option can end up
        /// checked. When the card is available, the saved Denial is loaded and the matching flag is
        /// set. For example, a saved PartialCoverage checks PartialDenialChecked, which seeds and
        /// enables the explanation. NotDenied and unlisted values leave everything unchecked. When
        /// the card is hidden, Denial keeps the model's value, because clearing the flags never
        /// changes it.
        /// </summary>
        private void InitDenialCard() {
            DenialVisible = _model.State.IsAvailable(Core.Interface.ITables.AvailableEnum.DenialCard);
            DenialTextEnabled = false;
            CoveredLossChecked = false;
            PartialDenialChecked = false;
            DenialChecked = false;
            NonDenialLetterChecked = false;
            if(DenialVisible) {
                var ed = _model.EstData;
                Denial = ed.Adm.Denial;
                switch(Denial) {
                    case DenialEnum.NotDenied:
                        DenialTextEnabled = false;
                        break;
                    case DenialEnum.CoveredLoss:
                        CoveredLossChecked = true;
                        break;
                    case DenialEnum.PartialCoverage:
                        PartialDenialChecked = true;
                        break;
                    case DenialEnum.PartialDenialLetter:
                        DenialChecked = true;
                        break;
                    case DenialEnum.NonDenialLetter:
                        NonDenialLetterChecked = true;
                        break;
                    default:
                        break;
                }
            }
        }

        public override void Initialized() {
        }

        public void CleanUp() {
            // Takes a local copy before invoking, so the handlers can remove themselves from the
            // event while it is being raised. Clearing the event afterwards makes a second CleanUp
            // call do nothing.
            var closed = PresenterClosed;
            if(closed != null) {
                closed();
            }
            PresenterClosed = null;
        }

        /// <summary>
        /// Set Up child presenters.
        /// </summary>
        public void SetUpChildPresenters() {
            // Loss info is set up first; the all-coverages and flood setups both test
            // AllCoveragesVisible, so at most one of them builds a presenter.
            SetUpLossInfoControlPresenter();
            SetUpAllCoveragesPresenter();
            SetUpFloodCoveragePresenter();
            SetUpLossReportingPresenter();
            //Read only status may need to be refreshed after setup
            if(_model.EstData.Info.ProjType == ProjectType.Repair) {
                // For Repair projects, loss info and loss reporting are forced read-only after
                // creation, whatever TOL flags were built. A later SetReadOnly(false) would
                // overwrite this.
                LossInfoControlPresenter.IsReadOnly = true;
                LossReportingPresenter.IsReadOnly = true;
            }

        }

        private void SetUpLossInfoControlPresenter() {
            // Flags are OR-ed together from none. For example, a read-only estimate that is also
            // an assignment gives READ_ONLY | ASSIGNMENT, which is passed on as UInt32.
            TOLFlags tolFlag = TOLFlags.TOL_FLAG_NO_FLAGS;

            if(_model.EstData.IsReadOnlyStatus()) tolFlag |= TOLFlags.TOL_FLAG_READ_ONLY;
            if(_model.EstData.Info.IsAsgn) tolFlag |= TOLFlags.TOL_FLAG_ASSIGNMENT;

            _lossInfoControlModel = new LossInfoControlModel(_model.State, _model.EstData, (UInt32)tolFlag, false);

            var lossInfoControlPresenter = new LossInfoControlPresenter(_lossInfoControlModel, _isInspectionMode);
            LossInfoControlPresenter = lossInfoControlPresenter;

            // DeductibleTypeChanged is an event and is added to, while PolicyTypeChanged is a
            // single delegate and is assigned, which replaces any earlier handler.
            _lossInfoControlModel.DeductibleTypeChanged += LossInfoDeductibleTypeChanged;
            _lossInfoControlModel.PolicyTypeChanged = PolicyTypeChanged;

            // Registers this child's detach step to run when CleanUp fires PresenterClosed.
            PresenterClosed += CleanUpLossInfoControlPresenter;
        }

        /// <summary>
        /// Undoes both hooks from SetUpLossInfoControlPresenter and removes itself from
        /// PresenterClosed.
        /// </summary>
        private void CleanUpLossInfoControlPresenter() {

            _lossInfoControlModel.DeductibleTypeChanged -= LossInfoDeductibleTypeChanged;
            _lossInfoControlModel.PolicyTypeChanged = null;

            PresenterClosed -= CleanUpLossInfoControlPresenter;
        }

        public override void Refresh() {
            base.Refresh();

            // The null check matters because the all-coverages presenter is built only when
            // AllCoveragesVisible was true during setup.
            if(AllCoveragesVisible && AllCoveragesPresenter != null) {
                AllCoveragesPresenter.Refresh();
            }
        }

        /// <summary>
        /// FEMA flood estimates recompute the coverage apply-to from the policy type and mark the
        /// estimate changed; other estimates reassign and remove all sub-coverages. The coverage
        /// presenter chosen by AllCoveragesVisible is then reloaded, with the ITV header updated
        /// first for all-coverages. Last, any attached UIExchange is told that the coverage list
        /// changed.
        /// </summary>
        private void PolicyTypeChanged() {
            EstData ed = EstData;
            if(ed.Info.IsFemaFlood) {
                ed.Adm.CoverageLossInfo.SetApplyToBasedOnFemaFloodPolicyType();
                ed.Changed = true;
            }
            else {
                ed.ReassignAndRemoveAllSubCoverages();
            }

            if(this.AllCoveragesVisible) {
                this.AllCoveragesPresenter.SetItvColumnHeaderText();
                this.AllCoveragesPresenter.ReloadData();
            }
            else {
                this.FloodCoveragePresenter.ReloadData();
            }

            if(ed.UIExchange != null) {
                ed.UIExchange.CoverageListChanged();
            }
        }

        /// <summary>
        /// Passes the ApplyAcrossCoverages choice from the loss info model on to the all-coverages
        /// presenter, when that presenter exists.
        /// </summary>
        private void LossInfoDeductibleTypeChanged(object sender, DeductibleTypeChangedEventArgs e) {
            if(AllCoveragesVisible && AllCoveragesPresenter != null) {
                AllCoveragesPresenter.DeductibleTypeChanged(e.ApplyAcrossCoverages);
            }
        }

        /// <summary>
        /// Wired as the all-coverages callback. It hands the removed coverage's deductible amount
        /// to the loss info presenter.
        /// </summary>
        private void FirstCoverageRemoved(Double deductibleAmount) {
            if(LossInfoControlPresenter != null) {
                LossInfoControlPresenter.FirstCoverageRemoved(deductibleAmount);
            }
        }
		
        /// <summary>
        /// Re-raises the all-coverages notification as this presenter's own ApplyLimitsChanged
        /// event through SysAction.
        /// </summary>
        private void CallApplyLimitsChanged(Boolean applyLimits) {
            SysAction.RunAction(ApplyLimitsChanged, applyLimits);
        }

        private void CallCovLimitsChanged() {
            SysAction.RunAction(CovLimitsChanged);
        }

        /// <summary>
        /// Built only when AllCoveragesVisible is true. Three of its delegates are pointed at this
        /// presenter so that limit changes and first-coverage removal flow up to here.
        /// </summary>
        private void SetUpAllCoveragesPresenter() {
            if(AllCoveragesVisible) {

                AllCoveragesModel allCovModel = new AllCoveragesModel(_model.EstData);
                var allCoveragesPresenter = new AllCoveragesPresenter(allCovModel, _isInspectionMode);
                allCoveragesPresenter.ApplyLimitsChanged = CallApplyLimitsChanged;
                allCoveragesPresenter.CovLimitsChanged = CallCovLimitsChanged;
                allCoveragesPresenter.FirstCoverageRemoved = FirstCoverageRemoved;

                PresenterClosed += CleanUpAllCovergesPresenter;

                AllCoveragesPresenter = allCoveragesPresenter;
            }
        }

        /// <summary>
        /// Clears the three delegates set in SetUpAllCoveragesPresenter, and only when
        /// all-coverages is currently visible.
        /// </summary>
        private void CleanUpAllCovergesPresenter() {
            if(AllCoveragesVisible) {

                AllCoveragesPresenter.ApplyLimitsChanged = null;
                AllCoveragesPresenter.CovLimitsChanged = null;
                AllCoveragesPresenter.FirstCoverageRemoved = null;

                PresenterClosed -= CleanUpLossInfoControlPresenter;
            }
        }

        /// <summary>
        /// Built only when all-coverages is hidden. Its model receives this presenter's read-only
        /// state as it stands at setup.
        /// </summary>
        private void SetUpFloodCoveragePresenter() {
            if(!AllCoveragesVisible) {

                FloodCoverageModel model = new FloodCoverageModel(_model.EstData, this.IsReadOnly);
                var presenter = new FloodCoveragePresenter(model, _isInspectionMode);
                this.FloodCoveragePresenter = presenter;
            }
        }

        /// <summary>
        /// Raised by the four denial option setters each time one of them is assigned.
        /// </summary>
        public event Action UpdateViolationStatus;
        /// <summary>
        /// Raised with the applyLimits value forwarded from the all-coverages presenter.
        /// </summary>
        public event Action<Boolean> ApplyLimitsChanged;
        public event Action CovLimitsChanged;

        /// <summary>
        /// Always built, whatever the project type. Roof age or type changes are forwarded to the
        /// all-coverages presenter.
        /// </summary>
        private void SetUpLossReportingPresenter() {
            var lossReportingModel = new LossReportingModel(_model.EstData);
            _lossReportingPresenter = new LossReportingPresenter(lossReportingModel);

            LossReportingPresenter = _lossReportingPresenter;

            _lossReportingPresenter.RoofAgeOrTypeChanged += LossReportingRoofAgeOrTypeChanged;
            PresenterClosed += CleanUpLossReportingPresenter;
        }

        private void CleanUpLossReportingPresenter() {
            _lossReportingPresenter.RoofAgeOrTypeChanged -= LossReportingRoofAgeOrTypeChanged;
            PresenterClosed -= CleanUpLossReportingPresenter;
        }

        /// <summary>
        /// Asks the all-coverages presenter to apply its roofing factor default; nothing happens
        /// when that presenter was not built.
        /// </summary>
        private void LossReportingRoofAgeOrTypeChanged() {
            if(AllCoveragesVisible && AllCoveragesPresenter != null) {
                AllCoveragesPresenter.HandleSettingAllRoofingFactorDefault();
            }
        }

        public void ShowCoveragesForInspection() {
        }

        #endregion

        #region Presenter Methods

        /// <summary>
        /// Pushes the flag to loss info, to whichever coverage presenter AllCoveragesVisible
        /// selects, and to loss reporting, before the base class applies it to this presenter.
        /// </summary>
        public override void SetReadOnly(Boolean isReadOnly) {

            LossInfoControlPresenter.IsReadOnly = isReadOnly;

            if(AllCoveragesVisible) {
                AllCoveragesPresenter.IsReadOnly = isReadOnly;

            }
            else {
                FloodCoveragePresenter.IsReadOnly = isReadOnly;

            }

            LossReportingPresenter.IsReadOnly = isReadOnly;

            base.SetReadOnly(isReadOnly);
        }

        #endregion

        #region CoreWizPresenter Methods

        public override void SaveMergeDocsList() {

        }

        public override void UpdateImageCountIfNecessary() {

        }

        /// <summary>
        /// Handles saving wizard's data when in inspection mode. Data to save from other wizard controls will be saved from within
        /// The controls themselves.
        /// </summary>
        public Boolean SaveData() {
            // Denial values are written back only when the denial card is shown; the method
            // returns true in every case.
            if(DenialVisible) {
                _model.EstData.Adm.Denial = this.Denial;
                _model.EstData.Adm.DenialExplanation = this.DenialText;
            }

            return true;
        }

        /// <summary>
        /// Reload all the data in the wizard.
        /// </summary>
        public Boolean ReloadData() {
            // Repeats the InitDenialCard reset-and-load steps. An empty property name is then
            // announced, so the notification is not tied to any single property.
            DenialVisible = this._model.State.IsAvailable(Core.Interface.ITables.AvailableEnum.DenialCard);
            DenialTextEnabled = false;
            CoveredLossChecked = false;
            PartialDenialChecked = false;
            DenialChecked = false;
            NonDenialLetterChecked = false;
            if(DenialVisible) {
                var ed = _model.EstData;
                Denial = ed.Adm.Denial;
                switch(Denial) {
                    case DenialEnum.NotDenied:
                        DenialTextEnabled = false;
                        break;
                    case DenialEnum.CoveredLoss:
                        CoveredLossChecked = true;
                        break;
                    case DenialEnum.PartialCoverage:
                        PartialDenialChecked = true;
                        break;
                    case DenialEnum.PartialDenialLetter:
                        DenialChecked = true;
                        break;
                    case DenialEnum.NonDenialLetter:
                        NonDenialLetterChecked = true;
                        break;
                    default:
                        break;
                }
            }

            OnChange(String.Empty);
		    return true;
        }

        /// <summary>
        /// LossInfo reloads the loss info child. Coverage and CoverageLoss reload the flood or
        /// all-coverages child, as AllCoveragesVisible selects. Any other page reloads the denial
        /// card and announces an empty property name.
        /// </summary>
        public Boolean ReloadData(InspectionPageEnum pageEnum) {
            switch(pageEnum) {
                case InspectionPageEnum.V_LossInfo:
                    return LossInfoControlPresenter.ReloadData();
                case InspectionPageEnum.V_Coverage:
                case InspectionPageEnum.V_CoverageLoss:
                    if(!AllCoveragesVisible) {
                        return FloodCoveragePresenter.ReloadData();
                    }
                    else {
                        return AllCoveragesPresenter.ReloadData();
                    }
                default:
                    InitDenialCard();
			        OnChange(String.Empty);
			        return true;
            }
        }
        #endregion
    }
}
