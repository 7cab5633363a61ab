/*
 * A bindable row for one work order item activity that turns raw values into display strings.
 * UnitPriceDisplay and TotalDisplay depend on the lump-sum flag and the price note as well as on
 * the numbers. For that reason, each setter that feeds them raises change notifications for the
 * display properties rather than for itself. Quantity, labor hours and the descriptive fields
 * raise no notifications, so changes to them are not pushed to a bound view.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.WorkOrder.Model
{
    public class ItemsListRow : INotifyPropertyChanged
    {

        private const int CURRENCY_DECIMAL_PLACES = 2;
        private const string PROPERTY_NAME_IS_ADDON_ENABLED = "IsAddonEnabled";
        private const string PROPERTY_NAME_UNIT_PRICE_DISPLAY = "UnitPriceDisplay";
        private const string PROPERTY_NAME_TOTAL_DISPLAY = "TotalDisplay";

        private bool _isAddonEnabled;
        private double _unitPrice;
        private bool _isLumpSum;
        private string _priceNote;
        private double _total;

        public event PropertyChangedEventHandler PropertyChanged;

        #region Public properties

        #region Generic

        [NotNull]
        public int LookupKey { get; set; }

        [NotNull]
        public string Category { get; set; }

        [NotNull]
        public string CategoryCode { get; set; }

        [NotNull]
        public string Description { get; set; }

        public bool IsAddonEnabled
        {
            get { return _isAddonEnabled; }
            set
            {
                // Raises a change on every assignment, even when the value is unchanged.
                _isAddonEnabled = value;
                OnChange(PROPERTY_NAME_IS_ADDON_ENABLED);
            }
        }

        [NotNull]
        public IEnumerable<string> PossibleAddonValues
        {
            // A new two-element array is built on each read.
            get { return new[] { RS.WO_UI_OP_ABLE_OPTION_YES, RS.WO_UI_OP_ABLE_OPTION_NO }; }
        }

        #endregion Generic

        #region Activity

        public string Activity { get; set; }

        public string ActivityCode { get; set; }

        public double Quantity { get; set; }

        public string QuantityUnits { get; set; }

        [NotNull]
        public string QuantityDisplay
        {
            // N2 gives two decimals with the culture's group separator; for example, 1234.5 and
            // "SF" become "1,234.50 SF" under an English culture.
            get { return string.Format("{0:N2} {1}", Quantity, QuantityUnits); }
        }

        public double LaborHours { get; set; }

        [NotNull]
        public string LaborHoursDisplay
        {
            get { return string.Format("{0:N2}", LaborHours); }
        }

        public double UnitPrice
        {
            get { return _unitPrice; }
            set
            {
                _unitPrice = value;
                // Only UnitPriceDisplay is announced, so bindings to UnitPrice or
                // UnitPriceFormatted get no notice.
                OnChange(PROPERTY_NAME_UNIT_PRICE_DISPLAY);
            }
        }

        public string UnitPriceFormatted
        {
            get { return SysString.FormatCurrency(UnitPrice, CURRENCY_DECIMAL_PLACES) ?? string.Empty; }
        }

        public string UnitPriceDisplay
        {
            // Lump-sum rows and rows with a price note show the not-applicable text instead of a
            // unit price.
            get { return (IsLumpSum || !string.IsNullOrEmpty(PriceNote)) ? RS.WO_UI_UNIT_COST_NA : UnitPriceFormatted; }
        }

        public bool IsLumpSum
        {
            get { return _isLumpSum; }
            set
            {
                _isLumpSum = value;

                // Both display properties depend on this flag, so both are announced.
                OnChange(PROPERTY_NAME_UNIT_PRICE_DISPLAY);
                OnChange(PROPERTY_NAME_TOTAL_DISPLAY);
            }
        }

        public string PriceNote
        {
            get { return _priceNote; }
            set
            {
                _priceNote = value;

                OnChange(PROPERTY_NAME_UNIT_PRICE_DISPLAY);
                OnChange(PROPERTY_NAME_TOTAL_DISPLAY);
            }
        }

        public double Total
        {
            get { return _total; }
            set
            {
                _total = value;
                // Only TotalDisplay is announced, not Total or TotalFormatted.
                OnChange(PROPERTY_NAME_TOTAL_DISPLAY);
            }
        }

        public string TotalFormatted
        {
            get { return SysString.FormatCurrency(Total, CURRENCY_DECIMAL_PLACES); }
        }

        public string TotalDisplay
        {
            get
            {
                // Lump sum takes precedence over a price note, which takes precedence over the
                // amount. For example, a row with a price note and a total of 50 shows the note.
                if (IsLumpSum) return RS.WO_UI_LUMP_SUM ?? string.Empty;
                if (!string.IsNullOrEmpty(PriceNote)) return PriceNote;
                return TotalFormatted;
            }
        }

        #endregion Activity

        private void OnChange(string propertyName)
        {
            var propertyChanged = PropertyChanged;

            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion Public properties
    }
}
