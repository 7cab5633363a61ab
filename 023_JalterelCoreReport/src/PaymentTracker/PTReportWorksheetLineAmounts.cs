namespace Jalterel.Core.Report.PaymentTracker
{
    /// <summary>
    /// Worksheet amounts
    /// </summary>
    public class PTReportWorksheetLineAmounts
    {
        /// <summary>
        /// Returns a new instance and modifies neither operand, so running totals can be built as
        /// total = total.Add(line).
        /// </summary>
        public PTReportWorksheetLineAmounts Add(PTReportWorksheetLineAmounts right)
        {
            // A null right operand counts as all-zero amounts, so adding null returns a copy of
            // this object's summed fields.
            if (right == null)
                right = new PTReportWorksheetLineAmounts();

            // UnitCost, Age, LifeExpectancy and DepreciationPercent are not set here. They stay
            // zero in a sum because they have no meaning as totals.
            PTReportWorksheetLineAmounts retVal = new PTReportWorksheetLineAmounts();
            retVal._estimateAmount = this.EstimateAmount + right.EstimateAmount;
            retVal._BSC = this.BSC + right.BSC;
            retVal._addons = this.Addons + right.Addons;
            retVal._taxes = this.Taxes + right.Taxes;
            retVal._replacementCost = this.ReplacementCost + right.ReplacementCost;
            retVal._recDeprec = this.RecDeprec + right.RecDeprec;
            retVal._nonRecDeprec = this.NonRecDeprec + right.NonRecDeprec;
            retVal._ACV = this.ACV + right.ACV;
            retVal._salvage = this.Salvage + right.Salvage;
            retVal._totalExtras = this.TotalExtras + right.Extras;
            retVal._adjustedTotal = this.AdjustedTotal + right.AdjustedTotal;
            retVal._ARC = this.ARC + right.ARC;
            // The sum counts as having no ARC only if both sides are empty. For example, one blank
            // line plus one line with an ARC gives ARCIsEmpty false.
            retVal._arcIsEmpty = this.ARCIsEmpty && right.ARCIsEmpty;
            retVal._estimatedTotal = this.EstimatedTotal + right.EstimatedTotal;
            retVal._paid = this.Paid + right.Paid;
            retVal._previouslyPaid = this.PreviouslyPaid + right.PreviouslyPaid;
            retVal._estRemaining = this.EstRemaining + right.EstRemaining;
            retVal._pendingPayment = this.PendingPayment + right.PendingPayment;
            retVal._currentPayment = this.CurrentPayment + right.CurrentPayment;
            // The excess flags are ORed, so a subtotal is marked as soon as any line in it
            // exceeds.
            retVal._excessARC = _excessARC || right._excessARC;
            retVal._excessRCPayment = _excessRCPayment || right._excessRCPayment;
            retVal._receiptAllowedReplacement = _receiptAllowedReplacement + right._receiptAllowedReplacement;
            retVal._receiptCurrPay = _receiptCurrPay + right._receiptCurrPay;
            retVal._receiptPriorPayments = _receiptPriorPayments + right._receiptPriorPayments;
            retVal._receiptTotal = _receiptTotal + right._receiptTotal;

            return retVal;
        }

        #region Public

        /// <summary>
        /// Estimate amount
        /// </summary>
        public double EstimateAmount { get { return _estimateAmount; } }

        /// <summary>
        /// Base sales cost
        /// </summary>
        public double BSC { get { return _BSC; } }

        /// <summary>
        /// Addons
        /// </summary>
        public double Addons { get { return _addons; } }

        /// <summary>
        /// Taxes
        /// </summary>
        public double Taxes { get { return _taxes; } }

        /// <summary>
        /// Replacement cost
        /// </summary>
        public double ReplacementCost { get { return _replacementCost; } }

        /// <summary>
        /// Recoverable deprec
        /// </summary>
        public double RecDeprec { get { return _recDeprec; } }

        /// <summary>
        /// Non-RecoverableDeprec
        /// </summary>
        public double NonRecDeprec { get { return _nonRecDeprec; } }

        /// <summary>
        /// Extras
        /// </summary>
        public double Extras { get { return Addons + Taxes + BSC; } }

        /// <summary>
        /// Extras Total
        /// </summary>
        public double TotalExtras { get { return _totalExtras; } }

        /// <summary>
        /// Actual cash value
        /// </summary>
        public double ACV { get { return _ACV; } }

        /// <summary>
        /// Salvage
        /// </summary>
        public double Salvage { get { return _salvage; } }

        /// <summary>
        /// Adjusted Total
        /// </summary>
        public double AdjustedTotal { get { return _adjustedTotal; } }

        /// <summary>
        /// ARC
        /// </summary>
        public double ARC { get { return _ARC; } }

        /// <summary>
        /// True if ARC is blank
        /// </summary>
        public bool ARCIsEmpty { get { return _arcIsEmpty; } }

        /// <summary>
        /// Est total
        /// </summary>
        public double EstimatedTotal { get { return _estimatedTotal; } }

        /// <summary>
        /// Paid amount
        /// </summary>
        public double Paid { get { return _paid; } }

        /// <summary>
        /// Previously paid amount
        /// </summary>
        public double PreviouslyPaid { get { return _previouslyPaid; } }

        /// <summary>
        /// Estimate remaining
        /// </summary>
        public double EstRemaining { get { return _estRemaining; } }

        /// <summary>
        /// Pending payment
        /// </summary>
        public double PendingPayment { get { return _pendingPayment; } }

        /// <summary>
        /// Current payment
        /// </summary>
        public double CurrentPayment { get { return _currentPayment; } }

        /// <summary>
        /// Unit cost
        /// </summary>
        public double UnitCost { get { return _unitCost; } }

        /// <summary>
        /// Item age
        /// </summary>
        public double Age { get { return _age; } }

        /// <summary>
        /// Life expectancy
        /// </summary>
        public double LifeExpectancy { get { return _lifeExp; } }

        /// <summary>
        /// Depreciation percentage
        /// </summary>
        public double DepreciationPercent { get { return _deprPct; } }

        /// <summary>
        /// Excess ARC
        /// </summary>
        public bool ExcessARC { get { return _excessARC; } }

        /// <summary>
        /// Excess RC payment
        /// </summary>
        public bool ExcessRCPayment { get { return _excessRCPayment; } }

        /// <summary>
        /// Current payment as calculated using receipt logic
        /// </summary>
        public double ReceiptCurrPay { get { return _receiptCurrPay; } }

        /// <summary>
        /// Allowed replacement as calculated using receipt logic
        /// </summary>
        public double ReceiptAllowedReplacement { get { return _receiptAllowedReplacement; } }

        /// <summary>
        /// Prior payments as calculated using receipt logic
        /// </summary>
        public double ReceiptPriorPayments { get { return _receiptPriorPayments; } }

        /// <summary>
        /// Receipt total
        /// </summary>
        public double ReceiptTotal { get { return _receiptTotal; } }

        #endregion

        #region Private

        internal double _estimateAmount;
        internal double _BSC;
        internal double _addons;
        internal double _taxes;
        internal double _replacementCost;
        internal double _recDeprec;
        internal double _nonRecDeprec;
        internal double _ACV;
        internal double _salvage;
        internal double _totalExtras;
        internal double _adjustedTotal;
        internal double _ARC;
        internal bool _arcIsEmpty;
        internal double _estimatedTotal;
        internal double _paid;
        internal double _previouslyPaid;
        internal double _estRemaining;
        internal double _pendingPayment;
        internal double _currentPayment;
        internal double _unitCost;
        internal double _age;
        internal double _lifeExp;
        internal double _deprPct;
        internal bool _excessARC;
        internal bool _excessRCPayment;

        internal double _receiptCurrPay;
        internal double _receiptAllowedReplacement;
        internal double _receiptPriorPayments;
        internal double _receiptTotal;

        #endregion
    }
}
