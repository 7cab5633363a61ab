/*
 * A bindable check box entry for a filter list: it pairs a filter text with a checked state that
 * reports changes through PropertyChanged.
 */
using System.ComponentModel;
using Core.Sys;

namespace Ixrerio.MP.EWD.Model.XactContents.CatSelReview
{
    public class FilterCheckBox : INotifyPropertyChanged
    {

        private bool _isChecked;
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // PropertyChanged is raised on every set, even when the value is unchanged.
                _isChecked = value;
                OnChange("IsChecked");
            }
        }

        public string FilterString { get; set; }

        public FilterCheckBox(string str, bool isC)
        {
            FilterString = str;
            // Setting through the property raises the event, but no handler can be attached yet.
            IsChecked = isC;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnChange(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
