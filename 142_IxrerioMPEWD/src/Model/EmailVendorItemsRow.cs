/*
 * Wraps one transfer item as a checkable row that exposes its line number, group, description,
 * vendor and a unit price computed once. Setting IsChecked to a new value raises a property
 * notification for IsChecked and then fires CheckedUpdated, so a listener can react to a selection
 * change after bindings have been told.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.Transfer;
using Core.Sys;

namespace Ixrerio.MP.EWD.Model
{
    public class EmailVendorItemsRow : INotifyPropertyChangedHandler
    {
        private readonly TransferItemDoc _item;
        private readonly string _group;
        private readonly double _price;
        private bool _isChecked;

        public event Action CheckedUpdated;

        public EmailVendorItemsRow(TransferItemDoc item, string groupName, Busi.EstimateData.EstData estData)
        {
            _item = item;
            _group = groupName;
            // The price comes from the item's Act value and the estimate's unit-price decimal
            // places, and it is worked out only here. RCV keeps returning this cached figure even
            // if the item changes later.
            _price = _item.GetUnitPrice(_item.Act, estData.QuickLookup.UnitPriceDecPlaces);
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Assigning the current value does nothing, so a repeated set raises neither
                // event.
                if (_isChecked != value)
                {
                    _isChecked = value;
                    OnChange(() => IsChecked);
                    CheckedUpdated.RunAction();
                }
            }
        }

        public int LineNumber => _item.LineNumber;
        public string Group => _group;
        public string Description => _item.Desc;
        public double RCV => _price;
        public string Vendor => _item.Vendor;
        public TransferItemDoc TransferItem => _item;

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnChange(string name)
        {
            var onChange = PropertyChanged;
            onChange?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public void OnChange<T>(Expression<Func<T>> propertyExpression)
        {
            INotifyPropertyChangedExtensions.OnChange((INotifyPropertyChangedHandler)this, propertyExpression);
        }
    }
}
