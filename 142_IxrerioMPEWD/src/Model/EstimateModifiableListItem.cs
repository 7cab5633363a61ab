using System.ComponentModel;
using System.Runtime.CompilerServices;


namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Base-class for estimate-lineitem-like data objects, including a 'Modified' property.
    /// </summary>
    public abstract class EstimateModifiableListItem : INotifyPropertyChanged
    {
        private bool _modified;

        /// <summary>
        /// Indicates whether the line item has been modified.
        /// </summary>
        public bool Modified
        {
            get { return _modified; }
            // Notifies only when the value actually changes, and only this assembly or subclasses
            // can set it.
            protected internal set
            {
                if (value == _modified) return;

                _modified = value;
                OnChange("Modified");
            }
        }

       

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local before the null check so a concurrent unsubscribe
        /// cannot cause a null reference.
        /// </summary>
        protected void OnChange(string property)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(property));
        }
    }
}
