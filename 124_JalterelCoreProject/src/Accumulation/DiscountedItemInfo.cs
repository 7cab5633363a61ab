/*
 * Holds one accumulated discounted line item: its codes, quantity, normal and discounted unit and
 * extended prices, O&P, sales taxes per tax level, and unit price breakdowns. CompareTo orders
 * items by codes, description, unit and both unit prices but ignores quantity and totals, so two
 * lines that differ only in amount compare equal. Add then folds such a line into the one already
 * stored. The two price breakdowns are created on first read, so a getter never returns null.
 */
using System;
using Jalterel.Core.Collections;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Accumulation
{
    public class DiscountedItemInfo : IComparable
    {
        private VariationUnitPriceInfo _unitPriceInfo;
        private VariationUnitPriceInfo _discountedUnitPriceInfo;

        public string CategoryCode { get; set; }
        public string SelectorCode { get; set; }
        public string ActivityCode { get; set; }
        public string Description { get; set; }
        public string Unit { get; set; }
        public double Quantity { get; set; }
        public bool Is2ndPartOfRemoveAndReplace { get; set; }
        public NormalAndDiscounted UnitPrice { get; set; }
        public NormalAndDiscounted ExtendedPrice { get; set; }
        public NormalAndDiscounted OandP { get; set; }
        public SysSortedList<int, NormalAndDiscounted> SalesTaxes { get; set; }

        /// <summary>
        /// UnitPrice and ExtendedPrice start as empty pairs so their Discounted parts can be set
        /// directly; OandP and SalesTaxes stay null until assigned.
        /// </summary>
        public DiscountedItemInfo()
        {
            UnitPrice = new NormalAndDiscounted();
            ExtendedPrice = new NormalAndDiscounted();
        }

        public VariationUnitPriceInfo UnitPriceInfo
        {
            get { return _unitPriceInfo ?? (_unitPriceInfo = new VariationUnitPriceInfo()); }
            set { _unitPriceInfo = value; }
        }

        public VariationUnitPriceInfo DiscountedUnitPriceInfo
        {
            get { return _discountedUnitPriceInfo ?? (_discountedUnitPriceInfo = new VariationUnitPriceInfo()); }
            set { _discountedUnitPriceInfo = value; }
        }

        /// <summary>
        /// Merges only Quantity and ExtendedPrice; unit prices, O&amp;P and taxes keep this
        /// instance's values. Example: 2 units at 20.00 merged with 3 units at 30.00 gives 5 units
        /// at 50.00.
        /// </summary>
        public void Add(DiscountedItemInfo itemInfo)
        {
            Quantity += itemInfo.Quantity;
            ExtendedPrice += itemInfo.ExtendedPrice;
        }

        /// <summary>
        /// A null or non-DiscountedItemInfo argument returns 1, so this instance sorts after it;
        /// otherwise the first field that differs decides.
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = obj as DiscountedItemInfo;
            if (other == null)
            {
                return 1;
            }

            // Let's bet the fields that are most likely to be different.
            int cmp;
            // String.CompareOrdinal compares by character code and treats a null string as less
            // than any non-null string.
            cmp = String.CompareOrdinal(CategoryCode, other.CategoryCode);
            if (cmp != 0)
            {
                return cmp;
            }
            cmp = String.CompareOrdinal(SelectorCode, other.SelectorCode);
            if (cmp != 0)
            {
                return cmp;
            }
            cmp = String.CompareOrdinal(ActivityCode, other.ActivityCode);
            if (cmp != 0)
            {
                return cmp;
            }
            cmp = String.CompareOrdinal(Description, other.Description);
            if (cmp != 0)
            {
                return cmp;
            }
            cmp = String.CompareOrdinal(Unit, other.Unit);
            if (cmp != 0)
            {
                return cmp;
            }
            // Prices break ties last, so identical lines priced differently remain separate
            // entries.
            cmp = SysMath.CompareDoubles(UnitPrice.Normal, other.UnitPrice.Normal);
            if (cmp != 0)
            {
                return cmp;
            }
            cmp = SysMath.CompareDoubles(UnitPrice.Discounted, other.UnitPrice.Discounted);
            return cmp != 0 ? cmp : 0;
        }
    }
}
