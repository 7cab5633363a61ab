/*
 * Holds the money amounts for one payment tracker worksheet line, along with a few per-item values
 * and flags. Code in the same assembly fills the internal fields directly, and outside callers can
 * only read them through get-only properties. Add builds a new instance holding the sums of two
 * lines. Column totals can therefore be built by adding lines one after another, starting from an
 * empty instance.
 */
namespace Ixrerio.Rpt.DataParse.PaymentTracker
{
    /// <summary>
    /// Class declaration
    /// </summary>
    public class PTReportWorksheetLineAmounts
    {
        #region Data Elements

        /// <summary>
        /// Every amount starts at 0, so a new instance acts as the zero line that Add uses in place
        /// of a null operand.
        /// </summary>
        internal double _estimateAmount = 0.0;
        internal double _BSC = 0.0;
        internal double _addons = 0.0;
        internal double _taxes = 0.0;
        internal double _replacementCost = 0.0;
        internal double _recDeprec = 0.0;
        internal double _nonRecDeprec = 0.0;
        internal double _ACV = 0.0;
        internal double _salvage = 0.0;
        internal double _totalExtras = 0.0;
        internal double _adjustedTotal = 0.0;
        internal double _ARC = 0.0;
        /// <summary>
        /// Kept apart from _ARC, so an ARC of 0 can be told apart from an empty ARC.
        /// </summary>
        internal bool _arcIsEmpty = false;
        internal double _estimatedTotal = 0.0;
        internal double _paid = 0.0;
        internal double _previouslyPaid = 0.0;
        internal double _estRemaining = 0.0;
        internal double _pendingPayment = 0.0;
        internal double _currentPayment = 0.0;
        /// <summary>
        /// These four per-item values have no initializer and so start at 0. Add does not sum them,
        /// so any result of Add leaves them at 0.
        /// </summary>
        internal double _unitCost;
        internal double _age;
        internal double _lifeExp;
        internal double _deprPct;
        /// <summary>
        /// These are flags rather than amounts, and Add combines them with a logical OR. A sum
        /// shows true if either line added into it was true.
        /// </summary>
        internal bool _excessARC = false;
        internal bool _excessRCPayment = false;

        // For receipt mode
        internal double _receiptCurrPay = 0.0;
        /// <summary>
        /// Receipt-mode amounts are summed by Add field by field, just like the main amounts.
        /// </summary>
        internal double _receiptAllowedReplacement = 0.0;
        internal double _receiptPriorPayments = 0.0;
        internal double _receiptTotal = 0.0;

        #endregion

        // Part of this function is to return a new item with the sum of the amounts. Adding a zero item i
        // for example, results in a copy of the original, which is important to doing the column totals
        // properly and also to one of the areas where extra spaces was needed
        #region Define Arithmetic Operators

        /// <summary>
        /// Add to another amount line and return the results
        /// </summary>
        [Core.Sys.NotNull]
        public PTReportWorksheetLineAmounts Add(PTReportWorksheetLineAmounts right)
        {
            // A null operand is swapped for an all-zero line, so Add(null) does not throw. It
            // returns a new line with this line's summed amounts, flags and ARCIsEmpty.
            if (right == null)
            {
                right = new PTReportWorksheetLineAmounts();
            }

            // Builds a fresh instance, so neither operand is changed. For example, adding a line
            // with Paid 100 to one with Paid 250 gives a new line with Paid 350, while both inputs
            // keep their own values. ARCIsEmpty uses AND: if one side is empty and the other is
            // not, the result is not empty.
            PTReportWorksheetLineAmounts retval = new PTReportWorksheetLineAmounts
            {
                _estimateAmount = this.EstimateAmount + right.EstimateAmount,
                _BSC = this.BSC + right.BSC,
                _addons = this.Addons + right.Addons,
                _taxes = this.Taxes + right.Taxes,
                _replacementCost = this.ReplacementCost + right.ReplacementCost,
                _recDeprec = this.RecDeprec + right.RecDeprec,
                _nonRecDeprec = this.NonRecDeprec + right.NonRecDeprec,
                _ACV = this.ACV + right.ACV,
                _salvage = this.Salvage + right.Salvage,
                _totalExtras = this.TotalExtras + right.Extras,
                _adjustedTotal = this.AdjustedTotal + right.AdjustedTotal,
                _ARC = this.ARC + right.ARC,
                _arcIsEmpty = this.ARCIsEmpty && right.ARCIsEmpty,
                _estimatedTotal = this.EstimatedTotal + right.EstimatedTotal,
                _paid = this.Paid + right.Paid,
                _previouslyPaid = this.PreviouslyPaid + right.PreviouslyPaid,
                _estRemaining = this.EstRemaining + right.EstRemaining,
                _pendingPayment = this.PendingPayment + right.PendingPayment,
                _currentPayment = this.CurrentPayment + right.CurrentPayment,
                _excessARC = _excessARC || right._excessARC,
                _excessRCPayment = _excessRCPayment || right._excessRCPayment,

                // For receipt mode
                _receiptAllowedReplacement = _receiptAllowedReplacement + right._receiptAllowedReplacement,
                _receiptCurrPay = _receiptCurrPay + right._receiptCurrPay,
                _receiptPriorPayments = _receiptPriorPayments + right._receiptPriorPayments,
                _receiptTotal = _receiptTotal + right._receiptTotal
            };
            return retval;
        }

        #endregion

        #region Accessors

        public double EstimateAmount
        {
            get { return _estimateAmount; }
        }

        public double BSC
        {
            get { return _BSC; }
        }

        public double Addons
        {
            get { return _addons; }
        }

        /// <summary>
        /// (Non-BST) sales tax
        /// </summary>
        public double Taxes
        {
            get { return _taxes; }
        }

        public double ReplacementCost
        {
            get { return _replacementCost; }
        }

        /// <summary>
        /// Recoverable depreciation
        /// </summary>
        public double RecDeprec
        {
            get { return _recDeprec; }
        }

        /// <summary>
        /// Nonrecoverable depreciation
        /// </summary>
        public double NonRecDeprec
        {
            get { return _nonRecDeprec; }
        }

        /// <summary>
        /// Computed on every read rather than stored: Addons 10, Taxes 5 and BSC 2 give 17. It
        /// reads different fields than TotalExtras, which returns the stored _totalExtras.
        /// </summary>
        public double Extras
        {
            get { return Addons + Taxes + BSC; }
        }

        public double TotalExtras
        {
            get { return _totalExtras; }
        }

        public double ACV
        {
            get { return _ACV; }
        }

        public double Salvage
        {
            get { return _salvage; }
        }

        public double AdjustedTotal
        {
            get { return _adjustedTotal; }
        }

        /// <summary>
        /// Allowed replacement cost
        /// </summary>
        public double ARC
        {
            get { return _ARC; }
        }

        /// <summary>
        /// True for a sum only when every line added into it was true, because Add joins this flag
        /// with AND.
        /// </summary>
        public bool ARCIsEmpty
        {
            get { return _arcIsEmpty; }
        }

        public double EstimatedTotal
        {
            get { return _estimatedTotal; }
        }

        public double Paid
        {
            get { return _paid; }
        }

        public double PreviouslyPaid
        {
            get { return _previouslyPaid; }
        }

        public double EstRemaining
        {
            get { return _estRemaining; }
        }

        public double PendingPayment
        {
            get { return _pendingPayment; }
        }

        public double CurrentPayment
        {
            get { return _currentPayment; }
        }

        /// <summary>
        /// Set only by code in this assembly, and not carried through Add.
        /// </summary>
        public double UnitCost
        {
            get { return _unitCost; }
        }

        public double Age
        {
            get { return _age; }
        }

        public double LifeExpectancy
        {
            get { return _lifeExp; }
        }

        public double DepreciationPercent
        {
            get { return _deprPct; }
        }

        /// <summary>
        /// Once any line added into a total has this flag set, the total keeps it set, because Add
        /// uses OR.
        /// </summary>
        public bool ExcessARC
        {
            get { return _excessARC; }
        }

        public bool ExcessRCPayment
        {
            get { return _excessRCPayment; }
        }

        public double ReceiptCurrPay
        {
            get { return _receiptCurrPay; }
        }

        public double ReceiptAllowedReplacement
        {
            get { return _receiptAllowedReplacement; }
        }

        public double ReceiptPriorPayments
        {
            get { return _receiptPriorPayments; }
        }

        public double ReceiptTotal
        {
            get { return _receiptTotal; }
        }

        #endregion
    }      
}
