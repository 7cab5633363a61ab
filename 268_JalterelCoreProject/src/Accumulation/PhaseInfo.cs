/*
 * Holds one phase's code and activity totals: the constructor seeds the breakdown with the first
 * activity's totals, and Add merges later activities' totals into it.
 */
using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Accumulation
{
    public class PhaseInfo
    {
        private int _phaseCode;

        private ActivityBreakdown _phaseTotals = new ActivityBreakdown();

        public PhaseInfo(int phaseCode, string actCode, RepairedByBreakdown totals)
        {
            _phaseCode = phaseCode;
            _phaseTotals = new ActivityBreakdown(actCode, totals);
        }

        public void Add(string actCode, RepairedByBreakdown totals)
        {
            _phaseTotals.Add(actCode, totals);
        }
    }
}
