/*
 * Wraps a display string and a typed key as a selectable item that reports selection changes. It
 * raises two events: SelectedChanged carries the value and new state, and PropertyChanged is for
 * bindings. SetSelected changes the state without raising SelectedChanged.
 */
using System.ComponentModel;
using Core.Data;
using Core.MP;
using Ixrerio.Interface;

namespace Ixrerio.MP.EWD.Model
{
    public class SelectItem<T> : ISelectable, INotifyPropertyChanged
    {

        #region Delegate

        public delegate void SelectedChangedDelegate(string value, bool selected);

        #endregion Delegate


        #region Event

        public event SelectedChangedDelegate SelectedChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Event


        #region Property

        public T Key { get; set; }


        /// <summary>
        /// Sets the backing field directly, so neither event fires for the starting selection.
        /// </summary>
        public SelectItem(string value, bool selected, T key)
        {
            _isSelected = selected;
            Value = value;
            Key = key;
        }

        public bool ItemIsSelected
        {
            get { return _isSelected; }
            // There is no equality check, so assigning the current value still raises both events.
            // SelectedChanged fires before PropertyChanged.
            set
            {
                _isSelected = value;

                var eh = SelectedChanged;
                if (eh != null) eh(Value, value);

                OnChange("ItemIsSelected");
            }
        }

        public string Value { get; set; }

        #endregion Property


        #region Public methods

        /// <summary>
        /// Only PropertyChanged is raised here, so SelectedChanged listeners do not see this
        /// change.
        /// </summary>
        public void SetSelected(bool value)
        {
            _isSelected = value;
            OnChange("ItemIsSelected");
        }

        #endregion Public methods


        #region Private methods

        private void OnChange(string prop)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(prop));
        }

        #endregion Private methods


        #region Fields

        private bool _isSelected;

        #endregion Fields
    }
}
