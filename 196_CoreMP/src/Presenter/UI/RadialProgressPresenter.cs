// Written for the build: the tree lacks the class. The view model of Core.UI's RadialProgressControl (its DataContext;
// the control hooks ValuesChanged to repaint at once), from its callers: 041's SyncProgressPresenter sets the percentage
// (Value, 0 to 100), the message shown under the ring (CurrentInfo) and whether the ring fills backwards (Inverse);
// CustomUI's installer counts migrated projects instead, setting the full count (Max, 100 unless set).
using System;
using System.ComponentModel;

namespace Core.MP.Presenter.UI
{
    public class RadialProgressPresenter : INotifyPropertyChanged
    {
        private int _value;
        private int _max = 100;
        private bool _inverse;
        private string _currentInfo = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Set by the control: called after each change, so the ring is painted while the caller keeps the UI thread busy.
        /// </summary>
        public Action ValuesChanged { get; set; }

        public int Value
        {
            get { return _value; }
            set { _value = value; OnChange(nameof(Value)); }
        }

        /// <summary>The Value at which the ring is full.</summary>
        public int Max
        {
            get { return _max; }
            set { _max = value; OnChange(nameof(Max)); }
        }

        public bool Inverse
        {
            get { return _inverse; }
            set { _inverse = value; OnChange(nameof(Inverse)); }
        }

        public string CurrentInfo
        {
            get { return _currentInfo; }
            set { _currentInfo = value; OnChange(nameof(CurrentInfo)); }
        }

        private void OnChange(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            ValuesChanged?.Invoke();
        }
    }
}
