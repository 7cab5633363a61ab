/*
 * Carries options for building a payment tracker worksheet as public fields that the caller sets
 * directly. The constructor does nothing, so each bool starts false, _currentPayment starts at 0
 * and _categoryList starts as a new ReadOnlySet.
 */
using System.Collections.Generic;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Report.PaymentTracker
{
    /// <summary>
    /// Params for Payment Tracker
    /// </summary>
    public class WorksheetParams
    {
        public WorksheetParams()
        {
        }

        public bool _filterByReceipt;
        /// <summary>
        /// Defaults to -1, not 0, and nothing here ties it to _filterByReceipt, so callers set the
        /// two separately.
        /// </summary>
        public int _receiptID = -1;
        public bool _printNotes;
        public bool _printSystemNotes;
        public bool _printInternalNotes;
        public bool _printDescAsNote;
        public bool _addSpaceAfterEachAct;
        public bool _includeACVOnly;
        public bool _suppOnly;
        public bool _receiptARCIncludesAllACV;
        public bool _showQtyRemaining;
        public bool _showQtyPaid;
        public bool _usePrintFilters;
        public bool _deferredPayment;
        public bool _markCurrentPayment;
        /// <summary>
        /// Current payment
        /// </summary>
        public int _currentPayment;

        /// <summary>
        /// Category list
        /// </summary>
        public IReadOnlySet<string> _categoryList = new ReadOnlySet<string>();

        /// <summary>
        /// Bypass print settings
        /// </summary>
        public bool _bypassPrintSettings;
    }
}
