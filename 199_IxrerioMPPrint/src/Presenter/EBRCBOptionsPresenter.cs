/*
 * Exposes an EBRCB options model to a view as an estimate report tab. Label texts, the
 * not-available reason and the RCV, ACV, Recov and Depr values are read from and written straight
 * to the model. Report changes, refreshes and the internal Update call all ask the model to update
 * itself, while saving settings hands off to the model's method for manually overridden values.
 * The presenter keeps no state of its own beyond the model it wraps.
 */
namespace Ixrerio.MP.Print.Presenter {
    using Core.MP.ViewModel;
    using Core.Sys.Windows;
    using Jalterel.Core.Report;
    using ReportDocExt = Core.Rpt.Data.ReportDocExt;
    using Ixrerio.MP.Print.Model;
    using Core.Sys;

    public class EBRCBOptionsPresenter : EstimateTabPresenter<EBRCBOptionsModel> {
        /// <summary>
        /// Each minimum and maximum pair spans the whole double range, and none of these bounds is
        /// applied anywhere in this class.
        /// </summary>
        public const double RCV_MINIMUM = double.MinValue;
        public const double RCV_MAXIMUM = double.MaxValue;

        public const double DEPR_MINIMUM = double.MinValue;
        public const double DEPR_MAXIMUM = double.MaxValue;

        public const double ACV_MINIMUM = double.MinValue;
        public const double ACV_MAXIMUM = double.MaxValue;

        public const double RECOV_MINIMUM = double.MinValue;
        public const double RECOV_MAXIMUM = double.MaxValue;

        public EBRCBOptionsPresenter( EBRCBOptionsModel model)
            : base( model) {
        }

        public string RCVLabelText { get { return this._model.RCVLabelText; } }
        public string ACVLabelText { get { return this._model.ACVLabelText; } }
        public string RecovLabelText { get { return this._model.RecovLabelText; } }
        public string DeprLabelText { get { return this._model.DeprLabelText; } }

        /// <summary>
        /// The setters pass values straight to the model with no range check against the constants
        /// above.
        /// </summary>
        public double RCV {
            get {
                return this._model.RCV;
            }
            set {
                this._model.RCV = value;
            }
        }
        public double ACV {
            get {
                return this._model.ACV;
            }
            set {
                this._model.ACV = value;
            }
        }

        public double Recov {
            get {
                return this._model.Recov;
            }
            set {
                this._model.Recov = value;
            }
        }

        public double Depr {
            get {
                return this._model.Depr;
            }
            set {
                this._model.Depr = value;
            }
        }



        /// <summary>
        /// Availability can be set from here, while the reason it is unavailable is read-only
        /// through this presenter.
        /// </summary>
        public bool IsEBRCBAvailable {
            get {
                return this._model.IsEBRCBAvailable;
            }
            set {
                this._model.IsEBRCBAvailable = value;
            }
        }

        public string WhyEBRCBNotAvailable {
            get {
                return this._model.WhyEBRCBNotAvailable;
            }
        }
        public override EstimateReportTab Tab { get { return EstimateReportTab.EBRCB; } }

        /// <summary>
        /// The header is the fixed text "EBRCB", not a resource string like other names.
        /// </summary>
        public override object Header { get { return "EBRCB"; } }

        /// <summary>
        /// The new report is not passed on, so this does the same model update as Refresh and
        /// Update.
        /// </summary>
        public override void ReportChanged( ReportDocExt newReport ) {
            this._model.Update();
        }

        public override void Refresh() {
            this._model.Update();
        }

        public override void SaveSettings() {
            this._model.SetManuallyOverriddenEBRCBValues();
        }
        public override void Initialized() {
        }

        /// <summary>
        /// Gives callers in this assembly the same model update that Refresh and ReportChanged
        /// perform.
        /// </summary>
        internal void Update() {
            this._model.Update();
        }
    }
}
