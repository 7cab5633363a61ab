/*
 * Computes a fee's extended amount for the whole estimate rather than one coverage, passing -1 as
 * the coverage argument.
 */
using Jalterel.Core.Project.Accumulation;

namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators.Fees
{
    public class EstimateFeeCalculator : IFeeCalculator
    {
        private readonly ProjAmounts _projAmounts;

        public double CalculateFee(int feeId)
        {
            return _projAmounts.PermitAndFeeList[feeId].GetExtendedAmountByCoverage(-1);
        }
        
        public EstimateFeeCalculator(ProjAmounts projAmounts)
        {
            _projAmounts = projAmounts;
        }
    }
}
