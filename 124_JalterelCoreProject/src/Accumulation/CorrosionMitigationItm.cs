/*
 * Holds one corrosion mitigation row: its code and description, the corrosion, cleaning and
 * replacement costs, and the replacement value. The total and the benefit are derived on each
 * read, so later additions to any amount show up at once.
 */
namespace Jalterel.Core.Project.Accumulation
{
    public class CorrosionMitigationItm
    {
        private double _corrosionAmt;
        private double _cleaningAmt;
        private double _replacementAmt;
        private double _replacementValue;

        private string _cat = "";
        private string _sel = "";
        private string _desc = "";

        public CorrosionMitigationItm(string cat, string sel, string desc)
        {
            _cat = cat;
            _sel = sel;
            _desc = desc;
        }

        public string Category => _cat;

        public string Selector => _sel;

        public string Description => _desc;

        public double CorrosionExtendedAmt
        {
            set => _corrosionAmt = value;
            get => _corrosionAmt;
        }

        public double CleaningExtendedAmt
        {
            set => _cleaningAmt = value;
            get => _cleaningAmt;
        }

        public double ReplacementExtendedAmt
        {
            set => _replacementAmt = value;
            get => _replacementAmt;
        }

        public double ReplacementExtendedValue
        {
            set => _replacementValue = value;
            get => _replacementValue;
        }

        /// <summary>
        /// The replacement value is not part of the total; it is only set against the total in
        /// MitigationBenefit.
        /// </summary>
        public double TotalAmount => _corrosionAmt + _cleaningAmt + _replacementAmt;

        public double MitigationBenefit => _replacementValue - TotalAmount;

        /// <summary>
        /// Folds in an item with the same code by raising only the corrosion cost and the
        /// replacement value; cleaning and replacement costs stay unchanged.
        /// </summary>
        public void AddIdenticalCorrosionItem(double corrosionCost, double replacementValAmt)
        {
            _corrosionAmt += corrosionCost;
            _replacementValue += replacementValAmt;
        }
    }
}
