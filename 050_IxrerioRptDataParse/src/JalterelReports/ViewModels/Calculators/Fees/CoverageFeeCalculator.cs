/*
 * Computes a fee's extended amount for the one coverage fixed at construction, looking the fee up
 * by id in ProjAmounts.PermitAndFeeList.
 */
using Jalterel.Core.Project.Accumulation;

namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators.Fees
{
    public class CoverageFeeCalculator : IFeeCalculator
    {
        private readonly ProjAmounts _projAmounts;
        private readonly int _coverageId;

        public double CalculateFee(int feeId)
        {
            return _projAmounts.PermitAndFeeList[feeId].GetExtendedAmountByCoverage(_coverageId);
        }

        public CoverageFeeCalculator(ProjAmounts projAmounts, int coverageId)
        {
            _projAmounts = projAmounts;
            _coverageId = coverageId;
        }
    }
}
