/*
 * Models one invoice line whose Total is Quantity times Price. Changing either input raises
 * ValueChanged and then recomputes Total, whose setter raises TotalUpdated so that a listener can
 * refresh a grand total. ValueChanged handlers run first and so still see the old Total.
 */
using System;
using Core.Sys;

namespace Ixrerio.MP.Proj.Model.VendorInvoice
{
    public class VendorInvoiceItemModel : IModel
    {
        private int _quantity;
        private double _price;
        private double _total;

        internal event Action<string> OnPropertyChanged;
        internal event VoidDelegate ValueChanged;
        internal event VoidDelegate TotalUpdated;

        private bool _isEnabled = true;
        private bool _isVisible = true;

        public VendorInvoiceItemModel()
        {
        }

        /// <summary>
        /// The values are stored without events or recomputation, so the passed total is used as
        /// given until Quantity or Price is next set.
        /// </summary>
        public VendorInvoiceItemModel(int quantity, double price, double total)
        {
            _quantity = quantity;
            _price = price;
            _total = total;
        }

        internal bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                OnChange("IsVisible");
            }
        }

        internal bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                OnChange("IsEnabled");
            }
        }

        internal int Quantity
        {
            get { return _quantity; }
            set
            {
                _quantity = value;
                OnChange("Quantity");

                OnValueChanged();
                UpdateTotal();
            }
        }

        internal double Price
        {
            get { return _price; }
            set
            {
                _price = value;
                OnChange("Price");

                OnValueChanged();
                UpdateTotal();
            }
        }

        /// <summary>
        /// Setting Total directly also raises TotalUpdated, but the next change to Quantity or
        /// Price overwrites it.
        /// </summary>
        internal double Total
        {
            get { return _total; }
            set
            {
                _total = value;
                OnChange("Total");

                var handler = TotalUpdated;
                if (handler != null) handler();
            }
        }

        /// <summary>
        /// The int quantity is converted to double before multiplying. Example: 3 at 12.50 gives
        /// 37.5, and a quantity of 0 gives 0.
        /// </summary>
        private void UpdateTotal()
        {
            Total = _quantity*_price;
        }

        private void OnValueChanged()
        {
            var handler = ValueChanged;
            if (handler != null) handler();
        }

        private void OnChange(string propertyName)
        {
            var handler = OnPropertyChanged;
            if (handler != null) handler(propertyName);
        }
    }
}
