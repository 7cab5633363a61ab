using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Core.Sys;

namespace Ixrerio.MP.EWD.ViewModel
{
    /// <summary>
    /// One option in a multi-select list, possibly the "select all" entry, which callers exclude
    /// from counts and display text.
    /// </summary>
    public class MultiSelectObject : INotifyPropertyChangedHandler
    {
        private bool _isSelected;

        public MultiSelectObject([NotNull] string value, [NotNull] string displayValue, [NotNull] string collectionKey, bool isSelected = false, bool isSelectAll = false)
        {
            this.Value = value;
            this.DisplayValue = displayValue;
            // Set through the field so the initial state raises no change notice.
            this._isSelected = isSelected;
            this.IsSelectAll = isSelectAll;
            // Groups the option with its collection; fixed after construction.
            CollectionKey = collectionKey;
        }

        [NotNull]
        public string CollectionKey { get; private set; }
        public bool IsSelectAll { get; private set; }
        [NotNull]
        public string DisplayValue { get; set; }
        [NotNull]
        public string Value { get; set; }
        public bool IsSelected
        {
            get { return this._isSelected; }
            set 
            { 
                // Notifies only on a real change, so repeated assignments of the same value do not
                // re-fire bindings.
                if (value != this._isSelected)
                {
                    this._isSelected = value;
                    OnChange(() => IsSelected);
                }
            }
        }

        #region INotifyPropertyChanged methods and variables

        /// <summary>
        /// Part of the INotifyPropertyChanged interface - triggers
        /// whenever a property changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event for the given property name.
        /// </summary>
        public void OnChange([CanBeNull]string property)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(property));
        }

        /// <summary>
        /// Alternate way to call OnChange, using expression bodies to call STR constants
        /// directly: EX: OnChange(() => SomeTestString);
        /// </summary>
        public void OnChange<T>([CanBeNull]Expression<Func<T>> propertyExpression)
        {
            INotifyPropertyChangedExtensions.OnChange(this, propertyExpression);
        }

        #endregion
    }
}
