namespace Jalterel.Core.Report.PaymentTracker
{
    /// <summary>
    /// Contains PT report item data of lines
    /// </summary>
    public class PTReportWorksheetItemData
    {
        #region Public

        /// <summary>
        /// Unique key used to reference the Itemref item
        /// </summary>
        public int ItemRefID { get { return _itemRefID; } }

        /// <summary>
        /// The price list item's current depreciation condition. 
        /// </summary>
        public Jalterel.Core.Pricelist.DeprecCondition Condition { get { return _condition; } }

        /// <summary>
        /// Supplement number
        /// </summary>
        public int SupplementNum { get { return _supplementNum; } }

        /// <summary>
        /// Item description
        /// </summary>
        public string Description { get { return _desc; } }
        
        /// <summary>
        /// Amounts
        /// </summary>
        public PTReportWorksheetLineAmounts Amounts { get { return _amounts; } }

        /// <summary>
        /// True when the payment is deferred by override
        /// </summary>
        public bool OverrideDeferred { get { return _overrideDeferred; } }

        /// <summary>
        /// Override Note
        /// </summary>
        public string OverrideNote { get { return _overrideNote; } }

        /// <summary>
        /// Reason
        /// </summary>
        public string OverrideReason { get { return _overrideReason; } }

        /// <summary>
        /// Quantity
        /// </summary>
        public double Quantity { get { return _qty; } }

        /// <summary>
        /// Quantity Remaining
        /// </summary>
        public int QuantityRemaining { get { return _qtyRemaining; } }

        /// <summary>
        /// Show quantity remaining column
        /// </summary>
        public bool ShowQuantityRemaining { get { return _showQtyRemaining; } }

        /// <summary>
        /// Quantity Current Payment
        /// </summary>
        public int QuantityCurrentPayment { get { return _qtyCurrentPayment; } }

        /// <summary>
        /// Quantity Previously Paid
        /// </summary>
        public int QuantityPreviouslyPaid { get { return _qtyPreviouslyPaid; } }

        /// <summary>
        /// Show paid columns
        /// </summary>
        public bool ShowQuantityPaid { get { return _showQtyPaid; } }

        /// <summary>
        /// Unit
        /// </summary>
        public string Unit { get { return _unit; } }

        /// <summary>
        /// True if deleted
        /// </summary>
        public bool Deleted
        {
            get
            {
                return _deleted;
            }
            set
            {
                _deleted = value;
            }
        }

        /// <summary>
        /// Item is a direct replacement
        /// </summary>
        public bool DirectReplacement
        {
            get { return _directReplacement; }
            set { _directReplacement = value; }
        }

        /// <summary>
        /// Item's line number
        /// </summary>
        public string LineNumber { get { return _linNum; } }

        /// <summary>
        /// Item is a note
        /// </summary>
        public bool IsNote
        {
            get { return _isNote; }
            set { _isNote = value; }
        }

        /// <summary>
        /// If this is a note, this will indicate if it is attached or not
        /// </summary>
        public bool IsNoteAttached
        {
            get { return _attached; }
            set { _attached = value; }
        }

        /// <summary>
        /// Item is bold
        /// </summary>
        public bool IsBold
        {
            get { return _isBold; }
            set { _isBold = value; }
        }

        /// <summary>
        /// Price noted text
        /// </summary>
        public string PriceNote
        {
            get { return _priceNote; }
            set { _priceNote = value; }
        }

        /// <summary>
        /// Has receipts
        /// </summary>
        public bool HasReceipts
        {
            get { return _hasReceipts; }
            set { _hasReceipts = value; }
        }

        /// <summary>
        /// Coverage ID
        /// </summary>
        public int CoverageID { get { return _coverageID; } }

        /// <summary>
        /// Sublimit ID
        /// </summary>
        public int SublimitID { get { return _sublimitID; } }

        #endregion

        #region Private

        /// <summary>
        /// Fields are filled by report-building code in this assembly. The public side exposes most
        /// of them read-only.
        /// </summary>
        internal int _supplementNum;
        internal string _desc;
        /// <summary>
        /// Unlike the header's amounts, this field is not initialized here, so Amounts stays null
        /// until the builder assigns it.
        /// </summary>
        internal PTReportWorksheetLineAmounts _amounts;
        internal bool _overrideDeferred;
        internal string _overrideNote;
        internal string _overrideReason;
        /// <summary>
        /// Quantity is a double so fractional quantities survive. The LineCheck quantities below
        /// are whole counts.
        /// </summary>
        internal double _qty;
        internal string _unit;
        internal bool _deleted;
        internal string _linNum;
        internal bool _isBold;
        internal bool _isNote;

        //Item LineChecks
        internal bool _showQtyRemaining;
        internal int _qtyRemaining;
        internal bool _showQtyPaid;
        internal int _qtyCurrentPayment;
        internal int _qtyPreviouslyPaid;

        internal bool _attached;
        internal string _priceNote;
        internal bool _hasReceipts;
        internal bool _directReplacement;
        internal int _coverageID;
        internal int _sublimitID;
        internal int _itemRefID;
        /// <summary>
        /// Condition is a price list type, so the item carries the condition value directly rather
        /// than a copy of its fields.
        /// </summary>
        internal Jalterel.Core.Pricelist.DeprecCondition _condition;

        #endregion
    }
}
