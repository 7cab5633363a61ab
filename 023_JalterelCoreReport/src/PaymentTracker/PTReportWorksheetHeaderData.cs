using System.Collections.Generic;

namespace Jalterel.Core.Report.PaymentTracker
{
    /// <summary>
    /// Data class for PT Report Worksheet header
    /// </summary>
    public class PTReportWorksheetHeaderData
    {
        #region Public

        /// <summary>
        /// Describes the possible values of the private PTReportWorksheetHeaderType member
        /// </summary>
        public enum PTReportWorksheetHeaderType
        {
            Grouping,
            Coverage,
            GroupingName
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PTReportWorksheetHeaderData()
        {
            // A new header starts as a Grouping header until the builder sets _type to another
            // kind.
            _type = PTReportWorksheetHeaderType.Grouping;
        }

        /// <summary>
        /// Description of header
        /// </summary>
        public string Description { get { return _desc; } }

        /// <summary>
        /// Subtotal amounts for this header
        /// </summary>
        public PTReportWorksheetLineAmounts SubtotalAmounts { get { return _amounts; } }

        /// <summary>
        /// Item count
        /// </summary>
        public int ItemCount { get { return _items.Count; } }

        /// <summary>
        /// Indexer to grab an item in the worksheet
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public PTReportWorksheetItemData this[int n]
        {
            // Delegates to List<T>, so an index below zero or at or above ItemCount throws
            // ArgumentOutOfRangeException.
            get
            {
                return _items[n];
            }
        }

        /// <summary>
        /// Getter for PTReportWorksheetHeaderType enum
        /// </summary>
        public PTReportWorksheetHeaderType GetHeaderType
        {
            get
            {
                return this._type;
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// These fields are internal so that code building the report in this assembly can fill
        /// them while outside callers only read them.
        /// </summary>
        internal string _desc;
        internal PTReportWorksheetHeaderType _type;
        internal PTReportWorksheetLineAmounts _amounts = new PTReportWorksheetLineAmounts();
        /// <summary>
        /// Readonly only fixes the list instance. Items are still added to it in place, and
        /// ItemCount and the indexer always reflect its current contents.
        /// </summary>
        internal readonly List<PTReportWorksheetItemData> _items = new List<PTReportWorksheetItemData>();

        #endregion
    }
}
