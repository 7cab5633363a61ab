/*
 * Records one comparison between an item of a first set and one of a second. It holds their IDs,
 * activity strings and coverage indices, a confidence value and flags for each differing field. It
 * also holds price calculator objects and four amount pairs: base amounts, sales taxes and two
 * add-on groups. Derived totals, identity checks and HasDifferences read these pairs and flags,
 * and ResetAmounts clears the amount data while keeping identification and flags.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Busi;

namespace Jalterel.Core.Project.Comparison
{
    public class ItemComparisonResult
    {
        private ItemACVDiffReasons _acvDiffReasons;
        private ItemACVDiffReasons _acvDiffDefaultReason;

        /// <summary>
        /// The four pairs are created here so totals and identity checks can read them without null
        /// checks; Category is left null.
        /// </summary>
        public ItemComparisonResult()
        {
            ItemAct1 = string.Empty;
            ItemAct2 = string.Empty;
            Addons2 = new ItemComparisonPair();
            Addons1 = new ItemComparisonPair();
            SalesTaxes = new ItemComparisonPair();
            BaseAmounts = new ItemComparisonPair();
        }

        public int ItemID1 { get; set; }
        public string ItemAct1 { get; set; }
        public int ItemCovIndex1 { get; set; }
        public int ItemID2 { get; set; }
        public string ItemAct2 { get; set; }
        public int ItemCovIndex2 { get; set; }
        public double Confidence { get; set; }
        public bool CategoryDifferent { get; set; }
        public string Category { get; set; }
        public bool SelectorDifferent { get; set; }
        public bool ActivityDifferent { get; set; }
        public bool DescriptionDifferent { get; set; }
        public bool UnitCodeDifferent { get; set; }
        public bool CalcDifferent { get; set; }
        public bool QtyDifferent { get; set; }
        public bool UnitPriceDifferent { get; set; }
        public bool ApplyAddonsDifferent { get; set; }
        public bool TaxableDifferent { get; set; }
        public ProjExtendedPriceCalculator EPC1 { get; set; }
        public ProjExtendedPriceCalculator EPC2 { get; set; }
        public ProjExtendedPriceData EPD1 { get; set; }
        public ProjExtendedPriceData EPD2 { get; set; }

        public ItemComparisonPair BaseAmounts { get; set; }
        public ItemComparisonPair SalesTaxes { get; set; }
        public ItemComparisonPair Addons1 { get; set; }
        public ItemComparisonPair Addons2 { get; set; }

        public double RCV1 => BaseAmounts.Amounts1.RcvTotal;
        public double RCV2 => BaseAmounts.Amounts2.RcvTotal;

        /// <summary>
        /// RCV totals add all four pairs, while RecDeprec and ACV below read only the base amounts.
        /// </summary>
        public double RcvTotal1 => BaseAmounts.Amounts1.RcvTotal + SalesTaxes.Amounts1.RcvTotal + Addons1.Amounts1.RcvTotal + Addons2.Amounts1.RcvTotal;
        public double RcvTotal2 => BaseAmounts.Amounts2.RcvTotal + SalesTaxes.Amounts2.RcvTotal + Addons1.Amounts2.RcvTotal + Addons2.Amounts2.RcvTotal;

        public double RecDeprec1 => BaseAmounts.Amounts1.RecDeprecTotal;
        public double RecDeprec2 => BaseAmounts.Amounts2.RecDeprecTotal;

        public double ACV1 => BaseAmounts.Amounts1.AcvTotal;
        public double ACV2 => BaseAmounts.Amounts2.AcvTotal;

        public ItemACVDiffReasons AcvDiffReasons
        {
            get { return _acvDiffReasons; }
            set { _acvDiffReasons = value; }
        }

        public ItemACVDiffReasons AcvDiffDefaultReason
        {
            get { return _acvDiffDefaultReason; }
            set { _acvDiffDefaultReason = value; }
        }

        /// <summary>
        /// ACV plays no part here: base amounts count as identical when both recoverable
        /// depreciation and RCV compare equal under SysMath.CompareDoubles.
        /// </summary>
        public bool BaseAmountsIdentical => SysMath.CompareDoubles(RecDeprec1, RecDeprec2) == 0 &&
                                            SysMath.CompareDoubles(RCV1, RCV2) == 0;
        public bool BaseRCVAmountsIdentical => SysMath.CompareDoubles(RCV1, RCV2) == 0;
        public bool RcvTotalsIdentical => SysMath.CompareDoubles(RcvTotal1, RcvTotal2) == 0;

        /// <summary>
        /// IDs, activity strings, confidence, difference flags and ACV reasons are kept; only
        /// calculators, their data and the four pairs are replaced.
        /// </summary>
        public void ResetAmounts()
        {
            EPC1 = null;
            EPD1 = null;
            EPC2 = null;
            EPD2 = null;
            BaseAmounts = new ItemComparisonPair();
            SalesTaxes = new ItemComparisonPair();
            Addons1 = new ItemComparisonPair();
            Addons2 = new ItemComparisonPair();
        }

        /// <summary>
        /// Uses ItemComparisonPair's + operator, which adds overwrites and underwrites as stored,
        /// component by component.
        /// </summary>
        public ItemComparisonPair GetTotalAmounts() => BaseAmounts + SalesTaxes + Addons1 + Addons2;

        /// <summary>
        /// An ID of 0 marks a missing side: IDs 0 and 5 give Added, and 5 and 0 give Removed. Every
        /// other combination, including both 0, is Matched.
        /// </summary>
        public ComparisonType GetComparisonType()
        {
            if (ItemID1 == 0 && ItemID2 > 0)
                return ComparisonType.Added;

            if (ItemID1 > 0 && ItemID2 == 0)
                return ComparisonType.Removed;

            return ComparisonType.Matched;
        }

        /// <summary>
        /// Sets the same ten flags that HasDifferences checks.
        /// </summary>
        public void SetAllDifferencesTrue()
        {
            CategoryDifferent = true;
            SelectorDifferent = true;
            ActivityDifferent = true;
            DescriptionDifferent = true;
            CalcDifferent = true;
            QtyDifferent = true;
            UnitCodeDifferent = true;
            UnitPriceDifferent = true;
            ApplyAddonsDifferent = true;
            TaxableDifferent = true;
        }

        public bool HasDifferences()
        {
            // Besides the ten flags, unequal base RCV or recoverable depreciation counts as a
            // difference; sales tax and add-on amounts do not.
            return CategoryDifferent || SelectorDifferent || ActivityDifferent || DescriptionDifferent ||
                CalcDifferent || QtyDifferent || UnitCodeDifferent || UnitPriceDifferent ||
                ApplyAddonsDifferent || TaxableDifferent || !BaseAmountsIdentical;
        }
    }
}
