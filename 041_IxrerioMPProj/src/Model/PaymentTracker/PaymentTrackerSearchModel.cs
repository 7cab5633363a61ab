/*
 * Holds a list of search strings and reports replacing that list through a delegate rather than a
 * .NET event.
 */
using System.Collections.ObjectModel;
using Core.Sys;

namespace Ixrerio.MP.Proj.Model.PaymentTracker
{
    public class PaymentTrackerSearchModel : IModel
    {
        //model fields etc
        private ObservableCollection<string> _searches = new ObservableCollection<string>();
        #region INotifyPropertyChanged code

        //Generic OnPropertyChanged delegate
        internal delegate void OnPropertyChangedDelegate(string propertyName);

        //signature of OnPropertyChanged method
        [CanBeNull]
        internal OnPropertyChangedDelegate PropertyChanged { get; set; }

        //helper method to invoke the PropertyChanged event
        public void OnPropertyChanged([NotNull] string propertyName)
        {
            // The delegate is read once into a local; with none set, the call does nothing.
            var handler = PropertyChanged;
            if (handler != null) handler(propertyName);
        }
        #endregion

        public ObservableCollection<string> Searches
        {
            get { return _searches;  }
            set {
                // Assigning the same instance raises nothing; item changes are reported by the
                // ObservableCollection itself.
                if (value != _searches)
                {
                    _searches = value;
                    OnPropertyChanged("Searches");
                }
            }
        }

    }
}
