/*
 * Pairs a summary row with per-coverage details keyed by coverage ID. SetCoverageInfo creates or
 * reuses the entry for an ID and overwrites all six of its values, so repeat calls for the same ID
 * replace rather than accumulate.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Accumulation
{
    public class TradeSummaryRowWithCovInfo
    {
        internal TradeSummaryRowInfo _rowInfo = new TradeSummaryRowInfo();
        /// <summary>
        /// Readonly reference, so the same sorted list lives for the whole object.
        /// </summary>
        private readonly SysSortedList<int, TradeSummaryCoverageInfo> _covInfo = new SysSortedList<int, TradeSummaryCoverageInfo>();

        public TradeSummaryRowInfo RowInfo
        {
            get
            {
                return this._rowInfo;
            }
        }

        public void SetCoverageInfo(int covID, double RCV, double percent, double rcvMinusPwi, double minusPwiPercent, double rcvWithAddonsOnTaxTaxNoPwi, double rcvWithAddonsOnTaxTaxNoPwiPercent)
        {
            TradeSummaryCoverageInfo coverage;
            // A missing ID gets a new entry; an ID present with a null value gets its entry
            // replaced, so the assignments below always have an object.
            if (!_covInfo.TryGetValue(covID, out coverage))
            {
                coverage = new TradeSummaryCoverageInfo();
                _covInfo.Add(covID, coverage);
            }
            else if (coverage == null)
            {
                coverage = new TradeSummaryCoverageInfo();
                _covInfo[covID] = coverage;
            }

            coverage._rcv = RCV;
            coverage._percent = percent;
            coverage._rcvMinusPwi = rcvMinusPwi;
            coverage._minusPwiPercent = minusPwiPercent;
            coverage.RcvWithAddonsOnTaxTaxNoPwi = rcvWithAddonsOnTaxTaxNoPwi;
            coverage.RcvWithAddonsOnTaxTaxNoPwiPercent = rcvWithAddonsOnTaxTaxNoPwiPercent;
        }
    }
}
