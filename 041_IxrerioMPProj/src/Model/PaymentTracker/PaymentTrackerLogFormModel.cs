/*
 * Holds the Xm8State and the error text for a log form. Setting Errors to a different value
 * reports "Errors" through the internal PropertyChanged delegate, when one is attached.
 */
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.PaymentTracker {

    public class PaymentTrackerLogFormModel : IModel {

        private IXm8State _xm8State;
        [CanBeNull]
        internal OnPropertyChangedDelegate PropertyChanged {
            get;
            set;
        }
        
        internal delegate void OnPropertyChangedDelegate(string propertyName);

        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string _errors = string.Empty;

        public PaymentTrackerLogFormModel(IXm8State xm8State) {
            _xm8State = xm8State;
        }

        public string Errors {
            get { return _errors; }
            set {
                // An equal value is not stored again and raises no notification.
                if (_errors != value) {
                    _errors = value;
                    OnPropertyChanged("Errors");
                }
            }
        }

        public void OnPropertyChanged([NotNull]string propertyName) {
            OnPropertyChangedDelegate handler = PropertyChanged;
            if (handler != null) {
                handler(propertyName);
            }
        }

        public IXm8State Xm8State {
            get { return _xm8State; }
        }
    }
}
