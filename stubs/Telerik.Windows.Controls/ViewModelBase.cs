// Stand-in for Telerik's ViewModelBase (Telerik.Windows.Controls), for Ixrerio.MP.Proj (041): the base of its language
// list rows, which bind to WPF; it raises PropertyChanged for a named property.
using System.ComponentModel;

namespace Telerik.Windows.Controls
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
