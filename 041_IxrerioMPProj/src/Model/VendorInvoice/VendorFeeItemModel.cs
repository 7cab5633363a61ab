/*
 * Models one optional fee line: a price, a flag for whether the fee is included, and a total that
 * equals the price when the fee is included and 0 when it is not. Changing Price or IsIncludeFee
 * raises ValueChanged and then recomputes Total, whose setter raises TotalUpdated so that
 * listeners can keep sums current. The visibility and enabled flags only report their changes by
 * name.
 */
using System;
using Core.Sys;

namespace Ixrerio.MP.Proj.Model.VendorInvoice
{
    public class VendorFeeItemModel : IModel
    {
        private bool _isIncludeFee;
        private double _price;
        private double _total;

        internal event Action<string> OnPropertyChanged;
        internal event VoidDelegate ValueChanged;
        internal event VoidDelegate TotalUpdated;
        internal event VoidDelegate IncludeFeeChanged;

        /// <summary>
        /// ShowTotal starts true, so Total is recomputed on every price or include change unless it
        /// is switched off.
        /// </summary>
        private bool _showTotal = true;
        private bool _showPrice = true;

        private bool _isEnabled = true;
        private bool _isVisible = true;

        public VendorFeeItemModel()
        {
        }

        /// <summary>
        /// The values are stored without raising events or recomputing, so the given total is kept
        /// as passed until Price or IsIncludeFee is next set.
        /// </summary>
        public VendorFeeItemModel(bool isIncludeFee, double price, double total)
        {
            _isIncludeFee = isIncludeFee;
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

        internal bool IsIncludeFee
        {
            get { return _isIncludeFee; }
            set
            {
                _isIncludeFee = value;
                OnChange("IsIncludeFee");

                // IncludeFeeChanged and ValueChanged handlers run before UpdateTotal, so they
                // still read the previous Total.
                var handler = IncludeFeeChanged;
                if (handler != null) handler();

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

        internal bool ShowPrice
        {
            get { return _showPrice; }
            set
            {
                _showPrice = value;
                OnChange("ShowPrice");
            }
        }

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

        internal bool ShowTotal
        {
            get { return _showTotal; }
            set
            {
                _showTotal = value;
                OnChange("ShowTotal");
            }
        }

        /// <summary>
        /// Example: a price of 75 with the fee included gives a Total of 75, and with it excluded
        /// gives 0. When ShowTotal is false, Total is left as it was.
        /// </summary>
        private void UpdateTotal()
        {
            if (ShowTotal && ShowTotal)
            {
                Total = _isIncludeFee ? _price : 0.0;
            }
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
