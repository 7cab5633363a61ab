/*
 * Records which columns a payment tracker worksheet should show: the amount columns plus
 * supplement, description and unit price. Each flag starts false and has a plain get/set property,
 * and AmountCount counts how many amount flags are on. Assign copies every flag from another
 * instance. Union uses Assign to give a set of instances the same flags, namely the OR of all of
 * them, so they all end up with identical columns. ResetAll turns every flag on or off at once.
 */
namespace Ixrerio.Rpt.DataParse.PaymentTracker
{
    public class PTReportWorksheetShowColumns
    {
        #region Data Items

        /// <summary>
        /// Every flag starts false, so a new instance shows no columns until flags are set.
        /// </summary>
        internal bool _supplement = false;
        internal bool _desc = false;
        internal bool _estimateAmount = false;
        internal bool _BSC = false;
        internal bool _addons = false;
        internal bool _taxes = false;
        internal bool _unitPrice = false;
        internal bool _extras = false;
        internal bool _replacementCost = false;
        internal bool _recDeprec = false;
        internal bool _nonRecDeprec = false;
        internal bool _ACV = false;
        internal bool _salvage = false;
        internal bool _adjustedTotal = false;
        internal bool _ARC = false;
        internal bool _estimatedTotal = false;
        internal bool _paid = false;
        internal bool _previouslyPaid = false;
        internal bool _estimatedRemaining = false;
        internal bool _pendingPayment = false;
        internal bool _currentPayment = false;
        internal bool _combineDeprec = false;

        #endregion

        #region Construction

        public PTReportWorksheetShowColumns()
        {
        }

        /// <summary>
        /// Copy constructor. Peer must not be null, since Assign reads its fields directly and a
        /// null peer throws.
        /// </summary>
        public PTReportWorksheetShowColumns(PTReportWorksheetShowColumns peer)
        {
            Assign(peer);
        }

        /// <summary>
        /// Shallow copy
        /// </summary>
        public void Assign(PTReportWorksheetShowColumns peer)
        {
            // Copies all 22 flags, so both instances agree on every column afterward. The fields
            // are bools, so a later change to one instance does not touch the other.
            _supplement = peer._supplement;
            _desc = peer._desc;
            _estimateAmount = peer._estimateAmount;
            _BSC = peer._BSC;
            _addons = peer._addons;
            _taxes = peer._taxes;
            _replacementCost = peer._replacementCost;
            _recDeprec = peer._recDeprec;
            _nonRecDeprec = peer._nonRecDeprec;
            _ACV = peer._ACV;
            _unitPrice = peer._unitPrice;
            _salvage = peer._salvage;
            _adjustedTotal = peer._adjustedTotal;
            _ARC = peer._ARC;
            _estimatedTotal = peer._estimatedTotal;
            _paid = peer._paid;
            _previouslyPaid = peer._previouslyPaid;
            _estimatedRemaining = peer._estimatedRemaining;
            _pendingPayment = peer._pendingPayment;
            _currentPayment = peer._currentPayment;
            _combineDeprec = peer._combineDeprec;
            _extras = peer._extras;
        }

        #endregion

        #region Accessors

        public bool Supplement
        {
            get { return _supplement; }
            set { _supplement = value; }
        }

        public bool Desc
        {
            get { return _desc; }
            set { _desc = value; }
        }

        public bool EstimateAmount
        {
            get { return _estimateAmount; }
            set { _estimateAmount = value; }
        }

        public bool BSC
        {
            get { return _BSC; }
            set { _BSC = value; }
        }

        public bool Addons
        {
            get { return _addons; }
            set { _addons = value; }
        }

        public bool Taxes
        {
            get { return _taxes; }
            set { _taxes = value; }
        }

        public bool Extras
        {
            get { return _extras; }
            set { _extras = value; }
        }

        public bool ReplacementCost
        {
            get { return _replacementCost; }
            set { _replacementCost = value; }
        }

        public bool RecDeprec
        {
            get { return _recDeprec; }
            set { _recDeprec = value; }
        }

        public bool NonRecDeprec
        {
            get { return _nonRecDeprec; }
            set { _nonRecDeprec = value; }
        }

        /// <summary>
        /// AmountCount counts this as its own column, on top of RecDeprec and NonRecDeprec.
        /// </summary>
        public bool CombineDeprec
        {
            get { return _combineDeprec; }
            set { _combineDeprec = value; }
        }

        public bool ACV
        {
            get { return _ACV; }
            set { _ACV = value; }
        }

        public bool Salvage
        {
            get { return _salvage; }
            set { _salvage = value; }
        }

        public bool AdjustedTotal
        {
            get { return _adjustedTotal; }
            set { _adjustedTotal = value; }
        }

        public bool ARC
        {
            get { return _ARC; }
            set { _ARC = value; }
        }

        public bool EstimatedTotal
        {
            get { return _estimatedTotal; }
            set { _estimatedTotal = value; }
        }

        public bool Paid
        {
            get { return _paid; }
            set { _paid = value; }
        }

        public bool PreviouslyPaid
        {
            get { return _previouslyPaid; }
            set { _previouslyPaid = value; }
        }

        public bool EstimatedRemaining
        {
            get { return _estimatedRemaining; }
            set { _estimatedRemaining = value; }
        }

        public bool PendingPayment
        {
            get { return _pendingPayment; }
            set { _pendingPayment = value; }
        }

        public bool CurrentPayment
        {
            get { return _currentPayment; }
            set { _currentPayment = value; }
        }

        public bool UnitPrice
        {
            get { return _unitPrice; }
            set { _unitPrice = value; }
        }

        public int AmountCount
        {
            get
            {
                // Adds 1 for each of the 19 amount flags that is on. Supplement, Desc and
                // UnitPrice are not counted, so the result ranges from 0 to 19. For example, with
                // only ACV, Paid and CombineDeprec on, it returns 3.
                return ((((((((((((((((((((_estimateAmount ? 1 : 0) +
                    (_BSC ? 1 : 0)) + (_addons ? 1 : 0)) + (_taxes ? 1 : 0)) +
                    (_replacementCost ? 1 : 0)) + (_recDeprec ? 1 : 0)) + (_nonRecDeprec ? 1 : 0)) + (_ACV ? 1 : 0)) +
                    (_salvage ? 1 : 0)) + (_adjustedTotal ? 1 : 0)) + (_ARC ? 1 : 0)) + (_estimatedTotal ? 1 : 0)) +
                    (_paid ? 1 : 0)) + (_previouslyPaid ? 1 : 0)) + (_estimatedRemaining ? 1 : 0)) + (_pendingPayment ? 1 : 0)) +
                    (_combineDeprec ? 1 : 0)) + (_extras ? 1 : 0)) + (_currentPayment ? 1 : 0)));
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Makes every non-null entry of list hold the OR of all entries' flags. The first pass
        /// builds that OR in a fresh instance, and the second pass copies it back with Assign. The
        /// passes must stay separate: copying inside the first loop would leave earlier entries
        /// without flags found in later ones. For example, if one entry shows only ACV and another
        /// only Paid, both end up showing ACV and Paid. Null entries are skipped in both passes,
        /// and an empty list changes nothing.
        /// </summary>
        static internal void Union([Core.Sys.NotNull]PTReportWorksheetShowColumns[] list)
        {
            // A separate instance, so no entry of list changes until the whole OR is known.
            PTReportWorksheetShowColumns total = new PTReportWorksheetShowColumns();
            for (int i = 0; i < list.Length; i++)
            {
                PTReportWorksheetShowColumns sc = list[i];
                // Null slots are allowed and simply add no flags.
                if (sc != null)
                {
                    total._supplement = total._supplement || sc._supplement;
                    total._desc = total._desc || sc._desc;
                    total._estimateAmount = total._estimateAmount || sc._estimateAmount;
                    total._BSC = total._BSC || sc._BSC;
                    total._addons = total._addons || sc._addons;
                    total._taxes = total._taxes || sc._taxes;
                    total._replacementCost = total._replacementCost || sc._replacementCost;
                    total._recDeprec = total._recDeprec || sc._recDeprec;
                    total._nonRecDeprec = total._nonRecDeprec || sc._nonRecDeprec;
                    total._ACV = total._ACV || sc._ACV;
                    total._salvage = total._salvage || sc._salvage;
                    total._adjustedTotal = total._adjustedTotal || sc._adjustedTotal;
                    total._ARC = total._ARC || sc._ARC;
                    total._estimatedTotal = total._estimatedTotal || sc._estimatedTotal;
                    total._paid = total._paid || sc._paid;
                    total._previouslyPaid = total._previouslyPaid || sc._previouslyPaid;
                    total._estimatedRemaining = total._estimatedRemaining || sc._estimatedRemaining;
                    total._pendingPayment = total._pendingPayment || sc._pendingPayment;
                    total._currentPayment = total._currentPayment || sc._currentPayment;
                    total._unitPrice = total._unitPrice || sc._unitPrice;
                    total._extras = total._extras || sc._extras;
                    total._combineDeprec = total._combineDeprec || sc._combineDeprec;
                }
            }
            // Each entry gets its own copy of the flags through Assign, so the entries do not
            // share one object afterward.
            for (int i = 0; i < list.Length; i++)
            {
                PTReportWorksheetShowColumns sc = list[i];
                if (sc != null)
                {
                    sc.Assign(total);
                }
            }
        }

        /// <summary>
        /// Sets every flag to the same value, including Supplement, Desc, UnitPrice, Extras and
        /// CombineDeprec.
        /// </summary>
        public void ResetAll(bool resetValue)
        {
            // ResetAll(false) gives the same state as a new instance, and ResetAll(true) makes
            // AmountCount return 19.
            _supplement = resetValue;
            _desc = resetValue;
            _estimateAmount = resetValue;
            _BSC = resetValue;
            _addons = resetValue;
            _taxes = resetValue;
            _replacementCost = resetValue;
            _recDeprec = resetValue;
            _extras = resetValue;
            _nonRecDeprec = resetValue;
            _ACV = resetValue;
            _salvage = resetValue;
            _adjustedTotal = resetValue;
            _ARC = resetValue;
            _estimatedTotal = resetValue;
            _paid = resetValue;
            _previouslyPaid = resetValue;
            _estimatedRemaining = resetValue;
            _pendingPayment = resetValue;
            _currentPayment = resetValue;
            _combineDeprec = resetValue;
            _unitPrice = resetValue;
        }

        #endregion
    }
}
