/*
 * Holds one line of a variation section: a code, a description, a unit, the estimate's quantity,
 * unit price and extended price, and the same three numbers from the price list. Items sort by
 * code alone through CompareTo. The two rounding checks each recompute an extended price from its
 * unit price and quantity and report whether the stored value differs.
 */
using System;
using Core.Sys;
using Ixrerio.Busi.Monetary;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// Item in variation BSC section.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class VariationBSCItem : IComparable
    {
        private string _code;
        private string _desc;
        private double _qty;
        private string _unit;
        private double _unitPrice;
        private double _extPrice;
        private double _plQty;
        private double _plUnitPrice;
        private double _plExtPrice;

        #region Property Members

        public string Code {
            get { return _code; }
            set { _code = value; }
        }

        public string Description {
            get { return _desc; }
            set { _desc = value; }
        }

        public double Quantity {
            get { return _qty; }
            set { _qty = value; }
        }

        public string Unit {
            get { return _unit; }
            set { _unit = value; }
        }

        public double UnitPrice {
            get { return _unitPrice; }
            set { _unitPrice = value; }
        }

        public double ExtendedPrice {
            get { return _extPrice; }
            set { _extPrice = value; }
        }

        public double PriceListQuantity {
            get { return _plQty; }
            set { _plQty = value; }
        }

        public double PriceListUnitPrice {
            get { return _plUnitPrice; }
            set { _plUnitPrice = value; }
        }

        public double PriceListExtendedPrice {
            get { return _plExtPrice; }
            set { _plExtPrice = value; }
        }

        #endregion

        /// <summary>
        /// Ordinal comparison orders by character code, case-sensitive and independent of culture,
        /// and puts a null code before any string. Any object that is not a VariationBSCItem, null
        /// included, gets 1, so this item sorts after it.
        /// </summary>
        public int CompareTo(object obj) {
            var other = obj as VariationBSCItem;
            if(other == null) return 1;
            return string.CompareOrdinal(_code, other._code);
        }

        /// <summary>
        /// Passes null as the third argument of ExtendedCost, where VariationUsageItem passes 2,
        /// and compares the result with the stored extended price unrounded; true means the two
        /// differ.
        /// </summary>
        public bool RoundingIssue() {
            var real = Calculate.ExtendedCost(UnitPrice, Quantity, null);
            return SysMath.CompareDoubles(real, ExtendedPrice) != 0;
        }

        /// <summary>
        /// Same check on the price-list side, using its own price-list quantity rather than the
        /// estimate's.
        /// </summary>
        public bool PLRoundingIssue() {
            var real = Calculate.ExtendedCost(PriceListUnitPrice, PriceListQuantity, null);
            return SysMath.CompareDoubles(real, PriceListExtendedPrice) != 0;
        }
    }
}
