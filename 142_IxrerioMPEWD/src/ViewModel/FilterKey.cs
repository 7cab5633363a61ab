using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Core.Sys;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.ViewModel
{
    /// <summary>
    /// Filter key entry for the key dropdown; selectability is asked of the supplied delegate each
    /// time IsSelectable is read, so callers must call UpdateIsSelectable when availability
    /// changes.
    /// </summary>
    public class FilterKey : INotifyPropertyChangedHandler 
    {
        private string _key;
        private ViewFiltersViewModel.IsFilterRuleAvailableDelegate _isFilterAvailable;

        public string Key
        {
            get 
            { 
                return this._key; 
                }
            set 
            { 
                this._key = value;
                OnChange(() => Key);
            }
        }

        public bool IsSelectable
        {
            // With no delegate every key counts as selectable.
            get { return this._isFilterAvailable == null || this._isFilterAvailable(this.Key); }
        }

        public void UpdateIsSelectable()
        {
            // Only raises the change notice so bindings re-read IsSelectable; nothing is cached.
            OnChange(() => IsSelectable);
        }

        public FilterKey(string key, ViewFiltersViewModel.IsFilterRuleAvailableDelegate isFilterAvailable)
        {
            // Fields are set directly so construction raises no PropertyChanged.
            this._isFilterAvailable = isFilterAvailable;
            this._key = key;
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
