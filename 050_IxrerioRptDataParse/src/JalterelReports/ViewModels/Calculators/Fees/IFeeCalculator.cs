namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators.Fees
{
    /// <summary>
    /// Works out the remaining balance of one estimate fee, looked up by its id.
    /// </summary>
    public interface IFeeCalculator
    {
        /// <summary>
        ///  Calculate the balance for the fee.
        /// </summary>
        /// <param name="feeId">
        ///   the Id of the fee to be calculated.
        /// </param>
        double CalculateFee(int feeId);
    }
}
