/*
 * Holds the trade summary groups with and without OP and labor minimums, homeowner and combined
 * groups, plus a subtotal and total row; all are created up front so none starts null.
 */
namespace Jalterel.Core.Project.Accumulation
{
    public class TradeSummaryTotals
    {
        internal TradeSummaryByOP _op = new TradeSummaryByOP();
        internal TradeSummaryByOP _opNoLabMins = new TradeSummaryByOP();
        internal TradeSummaryByOP _nonOP = new TradeSummaryByOP();
        internal TradeSummaryByOP _nonOpNoLabMins = new TradeSummaryByOP();
        internal TradeSummaryByOP _homeowner = new TradeSummaryByOP();

        internal TradeSummaryByOP _opAndNonOP = new TradeSummaryByOP();

        internal TradeSummaryRowInfo _subTotal = new TradeSummaryRowInfo();
        internal TradeSummaryRowInfo _total = new TradeSummaryRowInfo();
    }
}
