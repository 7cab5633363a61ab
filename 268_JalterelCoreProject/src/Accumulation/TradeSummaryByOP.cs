/*
 * Holds one trade summary group: category rows keyed and sorted by string, tax rows keyed by int,
 * and rows for the category subtotal, two add-ons and the group subtotal. Fields are internal so
 * code in the same assembly fills them; only Subtotal is exposed publicly.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Accumulation
{
    // Summary:
    //     Summary class that holds categories, taxes, etc
    public class TradeSummaryByOP
    {
        internal SysSortedList<string, TradeSummaryRowWithCovInfo> _categories = new SysSortedList<string, TradeSummaryRowWithCovInfo>();
        internal SysSortedList<int, TradeSummaryRowWithCovInfo> _taxes = new SysSortedList<int, TradeSummaryRowWithCovInfo>();
        internal TradeSummaryRowInfo _catSubtotal = new TradeSummaryRowInfo();

        internal TradeSummaryRowInfo _addon1 = new TradeSummaryRowInfo();
        internal TradeSummaryRowInfo _addon2 = new TradeSummaryRowInfo();
        internal TradeSummaryRowInfo _subtotal = new TradeSummaryRowInfo();

        /// <summary>
        /// Returns the live instance, so callers see later changes made to it.
        /// </summary>
        public TradeSummaryRowInfo Subtotal
        {
            get
            {
                return this._subtotal;
            }
        }
    }
}
