/*
 * Represents a group of item rows keyed by a lookup key and category code. Its total announces
 * changes through both a dedicated TotalChanged event and PropertyChanged.
 */
using System;
using System.ComponentModel;
using Core.Sys;

namespace Ixrerio.MP.WorkOrder.Model
{
    public class ItemsListGroup : INotifyPropertyChanged
    {
        private const string PROPERTY_NAME_TOTAL = "Total";

        private double _total;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler TotalChanged;

        [NotNull]
        public string LookupKey { get; set; }

        [NotNull]
        public string CategoryCode { get; set; }

        public double Total
        {
            get { return _total; }
            set
            {
                // The comparison is exact, so assigning the same total raises nothing. A change
                // raises TotalChanged first, then PropertyChanged for "Total".
                if (_total != value)
                {
                    _total = value;
                    OnTotalChanged();
                    OnChange(PROPERTY_NAME_TOTAL);
                }
            }
        }

        public bool IsLumpSum { get; set; }

        private void OnTotalChanged()
        {
            // The handler is copied to a local so the null check and the call use the same
            // delegate.
            var totalChanged = TotalChanged;

            if (totalChanged != null)
            {
                totalChanged(this, EventArgs.Empty);
            }
        }

        private void OnChange(string propertyName)
        {
            var propertyChanged = PropertyChanged;

            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
