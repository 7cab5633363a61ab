/*
 * One street line of an address that bindings can edit and validate. Changes to StreetItem raise
 * PropertyChanged, and when IsRequired is set, the IDataErrorInfo indexer reports
 * DynamicFieldDesc.InvalidEmptySpace for an empty StreetItem. It does not derive from
 * DynamicFieldDesc, so it has no Path and never reports to a FieldChanged callback.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.MP.Proj.Presenter.VendorExport
{
    public class StreetAddressItem : INotifyPropertyChangedHandler, IDataErrorInfo
    {
        public bool IsRequired { get; set; }

        public string this[string propertyName]
        {
            get
            {
                if (IsRequired && propertyName == "StreetItem")
                {
                    // A null line reads as "", so null and "" both fail a required check.
                    return String.IsNullOrEmpty(StreetItem) ? DynamicFieldDesc.InvalidEmptySpace : string.Empty;
                }

                return "";
            }
        }

        public string Error
        {
            get; set;
        }

        private string _streetItem;
        public String StreetItem
        {
            get { return _streetItem ?? (_streetItem = ""); }
            set
            {
                _streetItem = value;
                OnChange(() => StreetItem);
            }
        }

        public StreetAddressItem(string item = "")
        {
            // The constructor writes the field directly, so building an item raises no
            // PropertyChanged.
            _streetItem = item;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnChange<T>(Expression<Func<T>> propertyExpression)
        {
            INotifyPropertyChangedExtensions.OnChange(this, propertyExpression);
        }

        public virtual void OnChange(String propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion // INotifyPropertyChanged Members
    }
}
