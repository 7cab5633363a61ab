/*
 * Holds one on/off flag per worksheet column and provides ways to copy, count, merge and reset
 * them. A new instance starts with every flag false. Assign copies all flags from another
 * instance, and the copy constructor does so through Assign. ResetAll sets every flag to one
 * value, and AmountCount tallies the amount columns that are switched on. Union gives every
 * instance in an array the same merged set of flags. The flags are internal fields, so other code
 * in the assembly can also set them directly without going through the properties.
 */
namespace Jalterel.Core.Report.PaymentTracker
{
    /// <summary>
    /// For payment tracker report
    /// </summary>
    public class PTReportWorksheetShowColumns
    {
        #region Public

        /// <summary>
        /// Constructor
        /// </summary>
        public PTReportWorksheetShowColumns()
        {

        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="peer"></param>
        public PTReportWorksheetShowColumns(PTReportWorksheetShowColumns peer)
        {
            // Every field is a bool copied by value, so the new instance shares no state with peer
            // afterward. A null peer makes Assign throw NullReferenceException.
            Assign(peer);
        }

        /// <summary>
        /// Assignment
        /// </summary>
        /// <param name="peer"></param>
        public void Assign(PTReportWorksheetShowColumns peer)
        {
            // Copies all 23 flags field by field. A new flag field has to be added here, in Union
            // and in ResetAll, or copies, merges and resets will leave it untouched.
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
            _ageCondLife = peer._ageCondLife;
        }

        /// <summary>
        /// SUPP
        /// </summary>
        public bool Supplement { get { return _supplement; } set { _supplement = value; } }

        /// <summary>
        /// Desc
        /// </summary>
        public bool Desc { get { return _desc; } set { _desc = value; } }

        /// <summary>
        /// Estimated
        /// </summary>
        public bool EstimateAmount { get { return _estimateAmount; } set { _estimateAmount = value; } }

        /// <summary>
        /// Base cost
        /// </summary>
        public bool BSC { get { return _BSC; } set { _BSC = value; } }

        /// <summary>
        /// Addons
        /// </summary>
        public bool Addons { get { return _addons; } set { _addons = value; } }

        /// <summary>
        /// Taxes
        /// </summary>
        public bool Taxes { get { return _taxes; } set { _taxes = value; } }

        /// <summary>
        /// Extras
        /// </summary>
        public bool Extras { get { return _extras; } set { _extras = value; } }

        /// <summary>
        /// Replacement cost
        /// </summary>
        public bool ReplacementCost { get { return _replacementCost; } set { _replacementCost = value; } }

        /// <summary>
        /// Recoverable deprec
        /// </summary>
        public bool RecDeprec { get { return _recDeprec; } set { _recDeprec = value; } }

        /// <summary>
        /// Non-recoverable deprec
        /// </summary>
        public bool NonRecDeprec { get { return _nonRecDeprec; } set { _nonRecDeprec = value; } }

        /// <summary>
        /// Combined deprec (REC + NREC)
        /// </summary>
        public bool CombineDeprec { get { return _combineDeprec; } set { _combineDeprec = value; } }

        /// <summary>
        /// ACV
        /// </summary>
        public bool ACV { get { return _ACV; } set { _ACV = value; } }

        /// <summary>
        /// Salvage
        /// </summary>
        public bool Salvage { get { return _salvage; } set { _salvage = value; } }

        /// <summary>
        /// ACV Total
        /// </summary>
        public bool AdjustedTotal { get { return _adjustedTotal; } set { _adjustedTotal = value; } }

        /// <summary>
        /// ARC
        /// </summary>
        public bool ARC { get { return _ARC; } set { _ARC = value; } }

        /// <summary>
        /// Estimated total
        /// </summary>
        public bool EstimatedTotal { get { return _estimatedTotal; } set { _estimatedTotal = value; } }

        /// <summary>
        /// Paid amount
        /// </summary>
        public bool Paid { get { return _paid; } set { _paid = value; } }

        /// <summary>
        /// Previously paid
        /// </summary>
        public bool PreviouslyPaid { get { return _previouslyPaid; } set { _previouslyPaid = value; } }

        /// <summary>
        /// Est remaining
        /// </summary>
        public bool EstimatedRemaining { get { return _estimatedRemaining; } set { _estimatedRemaining = value; } }

        /// <summary>
        /// Pending payment
        /// </summary>
        public bool PendingPayment { get { return _pendingPayment; } set { _pendingPayment = value; } }

        /// <summary>
        /// Current payment
        /// </summary>
        public bool CurrentPayment { get { return _currentPayment; } set { _currentPayment = value; } }

        /// <summary>
        /// Unit price
        /// </summary>
        public bool UnitPrice { get { return _unitPrice; } set { _unitPrice = value; } }

        /// <summary>
        /// AGE/COND/LIFE
        /// </summary>
        public bool AgeCondLife { get { return _ageCondLife; } set { _ageCondLife = value; } }

        /// <summary>
        /// Calculate the total for the amounts
        /// </summary>
        public int AmountCount
        {
            get
            {
                // Counts 20 of the 23 flags, leaving out Supplement, Desc and UnitPrice, so the
                // result ranges from 0 to 20. For example, with only ACV and Paid switched on it
                // returns 2. After ResetAll(true) it returns 20 even though all 23 flags are set.
                // CombineDeprec is counted on its own, in addition to RecDeprec and NonRecDeprec.
                return  (_estimateAmount ? 1 : 0) +
                        (_BSC ? 1 : 0) +
                        (_addons ? 1 : 0) +
                        (_taxes ? 1 : 0) +
                        (_replacementCost ? 1 : 0) +
                        (_recDeprec ? 1 : 0) +
                        (_nonRecDeprec ? 1 : 0) +
                        (_ACV ? 1 : 0) +
                        (_salvage ? 1 : 0) +
                        (_adjustedTotal ? 1 : 0) +
                        (_ARC ? 1 : 0) +
                        (_estimatedTotal ? 1 : 0) +
                        (_paid ? 1 : 0) +
                        (_previouslyPaid ? 1 : 0) +
                        (_estimatedRemaining ? 1 : 0) +
                        (_pendingPayment ? 1 : 0) +
                        (_combineDeprec ? 1 : 0) +
                        (_extras ? 1 : 0) +
                        (_currentPayment ? 1 : 0) +
                        (_ageCondLife ? 1 : 0);
            }
        }

        #endregion
        
        #region Private

        /// <summary>
        /// Every flag defaults to false, so a column counts as shown only once something sets its
        /// flag true.
        /// </summary>
        internal bool _supplement;
        internal bool _desc;
        internal bool _estimateAmount;
        internal bool _BSC;
        internal bool _addons;
        internal bool _taxes;
        internal bool _unitPrice;
        internal bool _extras;
        internal bool _replacementCost;
        internal bool _recDeprec;
        internal bool _nonRecDeprec;
        internal bool _ACV;
        internal bool _salvage;
        internal bool _adjustedTotal;
        internal bool _ARC;
        internal bool _estimatedTotal;
        internal bool _paid;
        internal bool _previouslyPaid;
        internal bool _estimatedRemaining;
        internal bool _pendingPayment;
        internal bool _currentPayment;
        internal bool _combineDeprec;
        internal bool _ageCondLife;
        #endregion
        
        /// <summary>
        /// Merges the flags of all entries in list so that each non-null entry ends up showing
        /// every column that any entry shows. A null list throws, null entries are skipped and stay
        /// null, and an empty list leaves nothing to do.
        /// </summary>
        internal static void Union(PTReportWorksheetShowColumns[] list)
        {
            // The merge is built in a separate instance rather than in one of the entries, so no
            // entry changes until every entry has been read.
            PTReportWorksheetShowColumns union = new PTReportWorksheetShowColumns();
            int count = list.Length;
            for (int i = 0; i < count; ++i)
            {
                PTReportWorksheetShowColumns cols = list[i];
                if (cols != null)
                {
                    // Logical OR keeps a flag true once any entry has set it. For example, entry A
                    // with only ACV and entry B with only Paid give a union with both ACV and
                    // Paid.
                    union._supplement = union._supplement || cols._supplement;
                    union._desc = union._desc || cols._desc;
                    union._estimateAmount = union._estimateAmount || cols._estimateAmount;
                    union._BSC = union._BSC || cols._BSC;
                    union._addons = union._addons || cols._addons;
                    union._taxes = union._taxes || cols._taxes;
                    union._replacementCost = union._replacementCost || cols._replacementCost;
                    union._recDeprec = union._recDeprec || cols._recDeprec;
                    union._nonRecDeprec = union._nonRecDeprec || cols._nonRecDeprec;
                    union._ACV = union._ACV || cols._ACV;
                    union._salvage = union._salvage || cols._salvage;
                    union._adjustedTotal = union._adjustedTotal || cols._adjustedTotal;
                    union._ARC = union._ARC || cols._ARC;
                    union._estimatedTotal = union._estimatedTotal || cols._estimatedTotal;
                    union._paid = union._paid || cols._paid;
                    union._previouslyPaid = union._previouslyPaid || cols._previouslyPaid;
                    union._estimatedRemaining = union._estimatedRemaining || cols._estimatedRemaining;
                    union._pendingPayment = union._pendingPayment || cols._pendingPayment;
                    union._currentPayment = union._currentPayment || cols._currentPayment;
                    union._unitPrice = union._unitPrice || cols._unitPrice;
                    union._extras = union._extras || cols._extras;
                    union._combineDeprec = union._combineDeprec || cols._combineDeprec;
                    union._ageCondLife = union._ageCondLife || cols._ageCondLife;
                }
            }

            // This second pass must run after the first one finishes, because assigning inside the
            // first loop would leave earlier entries without flags that only later entries set.
            // Assign copies values, so the entries end up equal but do not share the union object.
            for (int i = 0; i < count; ++i)
            {
                PTReportWorksheetShowColumns cols = list[i];
                if (cols != null)
                    cols.Assign(union);
            }
        }

        /// <summary>
        /// Sets all 23 flags to resetValue. For example, false hides every column before a chosen
        /// few are turned back on, and true shows them all.
        /// </summary>
        public void ResetAll(bool resetValue)
        {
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
            _ageCondLife = resetValue;
            _unitPrice = resetValue;
        }
    }
}
