/*
 * One benefit item tagged with coverage and subcoverage IDs. PTBenefitsWithinCoverage sums its
 * amounts per coverage, and uses ActualReplacementCost, ACV and Grouped to compute the pending
 * payment.
 */
namespace Jalterel.Core.Project.PaymentTracker
{
    public class PTBenefitsWithinCoverageItem
    {
        private int _coverageID;
        private int _subCoverageID;
        private double _replacementCost;
        private double _recoverableDepreciation;
        private double _acv;
        private double _actualReplacementCost;
        private bool _grouped;

        public int CoverageID { get { return _coverageID; } set { _coverageID = value; } }
        public int SubCoverageID { get { return _subCoverageID; } set { _subCoverageID = value; } }
        public double ReplacementCost { get { return _replacementCost; } set { _replacementCost = value; } }
        public double RecoverableDepreciation { get { return _recoverableDepreciation; } set { _recoverableDepreciation = value; } }
        public double ACV { get { return _acv; } set { _acv = value; } }
        /// <summary>
        /// Only items where this is above zero count toward the pending payment, which is this
        /// value minus ACV, floored at 0.
        /// </summary>
        public double ActualReplacementCost { get { return _actualReplacementCost; } set { _actualReplacementCost = value; } }
        /// <summary>
        /// Selects which of the grouped and ungrouped pending totals counts this item.
        /// </summary>
        public bool Grouped { get { return _grouped; } set { _grouped = value; } }
    }
}
