using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.PaymentTracker {
    public class PaymentTrackerFormModel :IModel {

        /// <summary>
        /// True if the user clicked OK, False otherwise
        /// </summary>
        public bool DialogAccepted {
            get;
            internal set;
        }

        /// <summary>
        /// True if the user canceled the dialog or saved since first opening it.
        /// </summary>
        public bool SavedSinceOpened {
            get;
            internal set;
        }

        /// <summary>
        /// Ixrerio States used by the model 
        /// </summary>
        [NotNull]
        public IXm8State Xm8State {
            get;
            set;
        }

        /// <summary>
        /// EstData used by the model
        /// </summary>
        [NotNull]
        public EstData EstData {
            get;
            set;
        }

        /// <summary>
        /// True if the form should be opened in readonly mode
        /// </summary>
        public bool ReadOnly {
            get;
            set;
        }

        /// <summary>
        /// The type of the payment tracker
        /// </summary>
        public PaymentTrackerType PaymentTrackerType {
            get;
            set;
        }

        /// <summary>
        /// True if this dialog was opened from a collaborate and the person is connected 
        /// </summary>
        public bool OpenFromCollaborateInProgress {
            get;
            set;
        }

        /// <summary>
        /// Stamped when the model is built, as the time the dialog was opened.
        /// </summary>
        public Core.Sys.XWDateTime StartTime {
            get; 
            set;
        }

        /// <summary>
        /// True if this dialog was opened from a collaborate and the person is connected and they cancel
        /// </summary>
        public bool CancelAfterOpenFromCollaborateInProgress {
            get; 
            set;
        }

        /// <summary>
        /// True if this dialog was opened from a collaborate and the person saves after they get connected
        /// </summary>
        public bool SaveAndSendAfterOpenFromCollaborate {
            get;
            set;
        }

        /// <summary>
        /// True if the model is a package, false otherwise
        /// </summary>
        public bool Package {
            get;
            set;
        }

        public PaymentTrackerFormModel([NotNull]EstData estData,
                                       bool readOnly, 
                                       PaymentTrackerType paymentTrackerType, 
                                       bool openFromCollaborateInProgress) {
            ReadOnly = readOnly;
            EstData = estData;
            // Taken from the estimate at build time; later changes to EstData do not update it.
            Xm8State = EstData.Xm8State;
            PaymentTrackerType = paymentTrackerType;
            OpenFromCollaborateInProgress = openFromCollaborateInProgress;
            // The flag and ISO date format are given to XWDateTime; the model stores the value as
            // is.
            StartTime = new XWDateTime(true, SaveFormat.ISO8601_NoMsec);
        }
    }
}
