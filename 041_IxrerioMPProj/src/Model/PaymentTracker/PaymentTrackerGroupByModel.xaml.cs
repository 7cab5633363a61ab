using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Proj.Model.PaymentTracker {
    /// <summary>
    /// Model for PaymentTrackerGroupByWindow
    /// </summary>
    public class PaymentTrackerGroupByModel : IModel {
        /// <summary>
        /// Insurance is the default until the user picks another type.
        /// </summary>
        private PaymentTrackerType _paymentTrackerType = PaymentTrackerType.Insurance;

        /// <summary>
        /// The type of the payment tracker the user wants to create
        /// </summary>
        public PaymentTrackerType PaymentTrackerType {
            get {
                return _paymentTrackerType;
            }
            set {
                _paymentTrackerType = value;
            }
        }

        /// <summary>
        /// True if this dialog was opened from a collaborate and the person is connected 
        /// </summary>
        public bool OpenFromCollaborateInProgress {
            get;
            set;
        }

        private bool? _dialogResult;
        /// <summary>
        /// Null means the window has not been closed with a result yet.
        /// </summary>
        public bool? DialogResult {
            get {
                return _dialogResult;
            }
            set {
                _dialogResult = value;
            }
        }
    }
}
