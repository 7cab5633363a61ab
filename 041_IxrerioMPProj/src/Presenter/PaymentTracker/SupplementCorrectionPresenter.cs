/*
 * Backs a dialog where the user marks Supplement, Corrected, In Progress or Completed, with
 * optional reasons and an on-site inspection flag. Nearly every property reads or writes
 * SupplementCorrectionModel directly, and setters raise change notifications for the derived flags
 * that depend on them, chiefly OKEnabled. The constructor stores showSuppCorr, sets reason and
 * on-site visibility from two Xm8State availability checks, then has the model set up its reason
 * lists. OK and Cancel set DialogResult to true or false and close the window.
 */
using System.Collections.ObjectModel;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Jalterel.Core.Project;
using Ixrerio.MP.Proj.Model.PaymentTracker;

namespace Ixrerio.MP.Proj.Presenter.PaymentTracker
{
    public class SupplementCorrectionPresenter : PresenterDialog<SupplementCorrectionModel>
    {
        #region Properties

        /// <summary>
        /// These three setters raise no change notification; they are assigned during construction.
        /// </summary>
        public bool ShowReasons
        {
            get { return _model.ShowReasons; }
            set { _model.ShowReasons = value; }
        }
        public bool ShowOnsite
        {
            get { return _model.ShowOnsite; }
            set { _model.ShowOnsite = value; }
        }
        public bool ShowSuppCorr
        {
            get { return _model.ShowSuppCorr; }
            set { _model.ShowSuppCorr = value; }
        }
        public bool ShowSupp {
            get { return _model.ShowSupp; }
        }
        public bool ShowCorr {
            get { return _model.ShowCorr; }
        }

        /// <summary>
        /// Computed by the model; the Supplement setter raises changes for this and for
        /// OnSiteEnabled.
        /// </summary>
        public bool SuppReasonsEnabled
        {
            get { return _model.SuppReasonsEnabled; }
        }
        public bool CorrReasonsEnabled
        {
            get { return _model.CorrReasonsEnabled; }
        }
        public bool OnSiteEnabled
        {
            get { return _model.OnSiteEnabled; }
        }
        /// <summary>
        /// True when a checked Supplement or Corrected box either needs no reason or has one, or
        /// when InProgress or Completed is checked. Example: Supplement checked with supplement
        /// reasons enabled and SuppReason empty gives false; entering a reason gives true, and the
        /// SuppReason setter raises the change.
        /// </summary>
        public bool OKEnabled
        {
            get {
                if (Supplement) {
                    if (!SuppReasonsEnabled || !string.IsNullOrEmpty(SuppReason))
                        return true;
                } 
                
                if (Corrected) {
                    if (!CorrReasonsEnabled || !string.IsNullOrEmpty(CorrReason))
                        return true;
                } 
              
                if (InProgress || Completed) {
                    return true;
                }
                return false;
            }
        }

        [NotNull]
        public ObservableCollection<string> ReasonsSupp
        {
            get { return _model.ReasonsSupp; }
        }
        [NotNull]
        public ObservableCollection<string> ReasonsCorr
        {
            get { return _model.ReasonsCorr; }
        }

        public bool Supplement
        {
            get { return _model.Supplement; }
            set
            {
                _model.Supplement = value;
                OnChange(()=>Supplement);
                OnChange(() => SuppReasonsEnabled);
                OnChange(() => OnSiteEnabled);
                OnChange(() => OKEnabled);
            }
        }
        public bool Corrected
        {
            get { return _model.Corrected; }
            set
            {
                _model.Corrected = value;
                OnChange(()=>Corrected);
                OnChange(() => CorrReasonsEnabled);
                OnChange(() => OKEnabled);
            }
        }
        public bool InProgress
        {
            get { return _model.InProgress; }
            set
            {
                _model.InProgress = value;
                OnChange(()=>InProgress);
                OnChange(() => OKEnabled);
            }
        }
        public bool Completed
        {
            get { return _model.Completed; }
            set
            {
                _model.Completed = value;
                OnChange(()=>Completed);
                OnChange(() => OKEnabled);
            }
        }
        /// <summary>
        /// Not part of OKEnabled, so toggling it only notifies itself.
        /// </summary>
        public bool OnSiteInspection
        {
            get { return _model.OnSiteInspection; }
            set
            {
                _model.OnSiteInspection = value;
                OnChange(()=>OnSiteInspection);
            }
        }
    
        [NotNull]
        public string SuppReason
        {
            get { return _model.SuppReason; }
            set
            {
                _model.SuppReason = value;
                OnChange(()=>SuppReason);
                OnChange(()=>OKEnabled);
            }
        }
        [NotNull]
        public string CorrReason
        {
            get { return _model.CorrReason; }
            set
            {
                _model.CorrReason = value;
                OnChange(()=>CorrReason);
                OnChange(()=>OKEnabled);
            }
        }
        /// <summary>
        /// Single reason field that routes to SuppReason or CorrReason depending on Supplement; the
        /// getter yields null when ShowSuppCorr is false.
        /// </summary>
        [NotNull]
        public string Reason {
            get {
                if (!ShowSuppCorr)
                    return null;
                // A null reason reads as an empty string, e.g. Corrected with CorrReason null
                // gives "".
                return Supplement ? SuppReason ?? string.Empty : CorrReason ?? string.Empty;
            }
            // Any value is written to CorrReason whenever Supplement is unchecked, e.g. Supplement
            // false and Reason "x" sets CorrReason to "x"; both reason properties are then
            // notified.
            set {
                if (Supplement)
                    SuppReason = value;
                else
                    CorrReason = value;
                OnChange(()=>CorrReason);
                OnChange(()=>SuppReason);
                OnChange(()=>OKEnabled);
            }
        }
        #endregion Properties


        #region Command Objects and Auto Properties
        [NotNull]
        public RelayCommand OKCommand { get; }
        [NotNull]
        public RelayCommand CancelCommand { get; }
        #endregion Command Objects and Auto Properties

        #region Constructors
        public SupplementCorrectionPresenter(SupplementCorrectionModel model, bool showSuppCorr)
            : base(model)
        {
            ShowSuppCorr = showSuppCorr;
            // Visibility is settled from availability flags before the commands and reason lists
            // are set up.
            SetUpVisibility();

            OKCommand = new RelayCommand(OnOkCommand);
            CancelCommand = new RelayCommand(OnCancelCommand);
            // Reason lists are filled last, after visibility has been decided.
            _model.SetReasons();
        }
        #endregion Constructors

        #region Command functions

        private void OnOkCommand()
        {
            DialogResult = true;
            CloseWindow();
        }
        private void OnCancelCommand()
        {
            DialogResult = false;
            CloseWindow();
        }
        #endregion Command functions


        #region Functions

        /// <summary>
        /// No initialization is needed; all setup happens in the constructor.
        /// </summary>
        public override void Initialized() { }

        private void SetUpVisibility() {

            // ShowReasons and ShowOnsite each depend on a separate availability entry, so either
            // can be shown without the other.
            ShowReasons = _model.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.CloseProjectSupplementCorrectedInProgressCompletedReasonDisplay);
            ShowOnsite = _model.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.PC_CP_SupplementOnsiteInspection); 
        }
   
        #endregion Functions
    }
}
