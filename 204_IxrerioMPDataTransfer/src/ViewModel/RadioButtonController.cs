/*
 * Base for a labelled radio-button choice whose checked state is announced through PropertyChanged
 * for binding. The label text is fixed at construction.
 */
using System.ComponentModel;

namespace Ixrerio.MP.DataTransfer.ViewModel
{
    public abstract class RadioButtonController : INotifyPropertyChanged
    {
        private bool _isChecked;

        protected RadioButtonController(string text)
        {
            Text = text;
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // The change is raised even when the value is the same as before.
                _isChecked = value;
                OnChange("IsChecked");
            }
        }

        public string Text { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnChange(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
