/*
 * Represents one ticksheet row for data binding. Each setter raises PropertyChanged only when the
 * value really differs. A quantity change recomputes the total from the stored unit cost. Row IDs
 * come from a static counter shared by all rows, which either constructor can reset. The display
 * properties format amounts as currency with two decimals in the current UI culture.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Core.Sys;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Ticksheet item.
    /// UI-specific item so not included in smart object model.
    /// </summary>
    public class TicksheetRow : System.ComponentModel.INotifyPropertyChanged 
    {
        /// <summary>
        /// Get next id number.
        /// </summary>
        public static UInt32 NextID
        {
            // Reading this property has a side effect: it returns the counter and then advances
            // it, so successive reads give 0, then 1, then 2 after a reset. In an unchecked
            // context, incrementing past UInt32.MaxValue wraps to 0.
            get
            {
                UInt32 retVal = _currentID;
                _currentID++;
                return retVal;
            }
        }
        /// <summary>
        /// ID of ticksheet item.
        /// </summary>
        public UInt32 ColID
        {
            get
            {
                return _colId;
            }
            // Assigning an ID here does not advance the shared counter; only reading NextID does.
            internal set
            {
                if (value != _colId)
                {
                    _colId = value;
                    OnChange("ColID");
                }
            }
        }

        /// <summary>
        /// Selection code.
        /// </summary>
        public string ColCode
        {
            get
            {
                return _colCode;
            }
            set
            {
                if (value != _colCode)
                {
                    _colCode = value;
                    OnChange("ColCode");
                }
            }
        }

        /// <summary>
        /// Reference description.
        /// </summary>
        public string ColDesc
        {
            get
            {
                return _colDesc;
            }
            set
            {
                if (value != _colDesc)
                {
                    _colDesc = value;
                    OnChange("ColDesc");
                }
            }
        }

        /// <summary>
        /// Total cost. Not intended to be user-editable.
        /// </summary>
        public double ColUnitCost
        {
            get
            {
                return _colUnitCost;
            }
            set
            {
                // The change is raised only when SysMath.CompareDoubles reports a difference from
                // the stored cost.
                if (SysMath.CompareDoubles(value, _colUnitCost) != 0)
                {
                    _colUnitCost = value;
                    OnChange("ColUnitCost");
                }
            }
        }

        /// <summary>
        /// String version of the unit cost;
        /// </summary>
        public string ColUnitCostDisplay
        {
            get
            {
                // The culture's format is cloned so that its currency digits can be forced to 2
                // without touching the culture itself. For example, 12.5 under en-US shows as
                // $12.50.
                var cultureInfo = CultureInfo.CurrentUICulture;
                var numFormat = cultureInfo.NumberFormat.Clone() as NumberFormatInfo;
                if (numFormat != null)
                {
                    numFormat.CurrencyDecimalDigits = 2;
                    return String.Format(numFormat, "{0:C}", ColUnitCost);
                }

                // Without a format object this gives plain invariant text such as 12.5, with no
                // currency symbol.
                return (ColUnitCost).ToString(CultureInfo.InvariantCulture);

            }
        }

        /// <summary>
        /// Quantity to be used in calculation.
        /// </summary>
        public UInt32 ColQty
        {
            get
            {
                return _colQty;
            }
            set
            {
                if (value != _colQty)
                {
                    _colQty = value;
                    OnChange("ColQty");
                    // The total uses the already stored unit cost, so cost 2.5 with quantity 4
                    // gives 10. Changing ColUnitCost alone leaves ColTotalRCV unchanged.
                    ColTotalRCV = _colUnitCost * _colQty;
                    OnChange("ColTotalRCVDisplay");
                }
            }
        }

        /// <summary>
        /// Unit type (EA, SF, SHT, etc.)
        /// </summary>
        public string ColUnit
        {
            get
            {
                return _colUnit;
            }
            set
            {
                if (value != _colUnit)
                {
                    _colUnit = value;
                    OnChange("ColUnit");
                }
            }
        }

        /// <summary>
        /// Total cost.
        /// </summary>
        public double ColTotalRCV
        {
            get
            {
                return _colTotalRCV;
            }
            set
            {
                if (SysMath.CompareDoubles(value, _colTotalRCV) != 0)
                {
                    _colTotalRCV = value;
                    // Only ColTotalRCV is raised here. Listeners on ColTotalRCVDisplay are
                    // notified from the ColQty setter.
                    OnChange("ColTotalRCV");
                }
            }
        }

        /// <summary>
        /// String version of the total RCV.
        /// </summary>
        public string ColTotalRCVDisplay
        {
            get
            {
                var cultureInfo = CultureInfo.CurrentUICulture;
                var numFormat = cultureInfo.NumberFormat.Clone() as NumberFormatInfo;
                if (numFormat != null)
                {
                    numFormat.CurrencyDecimalDigits = 2;
                    return String.Format(numFormat, "{0:C}", ColTotalRCV);
                }

                return (ColTotalRCV).ToString(CultureInfo.InvariantCulture);
                
            }
        }

        /// <summary>
        /// Reset counting of IDs.
        /// </summary>
        /// <param name="resetIDs"></param>
        public static void ResetIDs(bool resetIDs)
        {
            // Passing false leaves the counter where it is.
            if (resetIDs)
                _currentID = 0;
        }

        /// <summary>
        /// Constructor with stub values.
        /// </summary>
        /// <param name="resetIDs">Whether or not to reset IDs to 0.</param>
        public TicksheetRow(bool resetIDs)
        {
            // This constructor does not take an ID, so ColID stays 0 and the counter does not
            // move.
            ResetIDs(resetIDs);
        }

        /// <summary>
        /// Constructor with values.
        /// </summary>
        public TicksheetRow(bool resetIDs, string code, string desc, double cost, uint qty, string unit)
        {
            // The reset runs before NextID is read, so passing true gives this row ID 0 and the
            // next row created ID 1.
            ResetIDs(resetIDs);
            ColID = NextID;
            ColCode = code;
            ColDesc = desc;
            ColUnitCost = cost;
            // The cost must already be set here, because the ColQty setter multiplies by the
            // stored _colUnitCost.
            ColQty = qty;
            ColUnit = unit;
            // The product is repeated because a quantity of 0 matches the field's default, so the
            // ColQty setter does nothing; in that case the total is 0.
            ColTotalRCV = qty * cost;
        }

        private UInt32 _colId; // not intended to be user-editable
        private string _colCode;
        private string _colDesc;
        private double _colUnitCost;
        private uint _colQty;
        private string _colUnit;
        private double _colTotalRCV;
        /// <summary>
        /// This is the static counter behind NextID and ResetIDs, shared by every TicksheetRow
        /// instance.
        /// </summary>
        private static uint _currentID;

        private void OnChange(string propName)
        {
            // The handler is copied to a local so that a subscriber removed between the null check
            // and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
