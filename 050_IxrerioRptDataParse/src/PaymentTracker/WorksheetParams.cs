/*
 * Carries the options for building a worksheet as public fields that callers set directly, each
 * starting from the default shown.
 */
namespace Ixrerio.Rpt.DataParse.PaymentTracker
{
    public class WorksheetParams
    {
        public bool _filterByReceipt = false;
        public bool _printNotes = false;
        public bool _printSystemNotes = false;
        public bool _printInternalNotes = false;
        public bool _printDescAsNote = false;
        public bool _addSpaceAfterEachAct = false;
        public bool _includeACVOnly = false; // original method of dealing with replacement cost projs
        public bool _suppOnly = false;
        public bool _receiptARCIncludesAllACV = false;
        public bool _usePrintFilters = false;
        public bool _bypassPrintSettings = false;
        public int _receiptID = -1;
        /// <summary>
        /// Each instance gets its own KeyList, so changing one instance's list does not affect
        /// another's.
        /// </summary>
        public Core.Sys.KeyList _categoryList = new Core.Sys.KeyList();
    }    
}
