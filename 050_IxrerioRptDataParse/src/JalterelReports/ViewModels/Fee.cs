/*
 * Holds a fee's display name and amount. FeeData supplies the name and ID, and the constructor
 * looks up the amount by that ID in the fee calculator, formatting it with two decimals in the
 * given culture.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels
{
    using System.Globalization;
    using Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators.Fees;

    public class Fee
    {
        public Fee(CultureInfo cultureInfo, FeeData feeData, IFeeCalculator feeCalculator)
        {
            this.FeeName = feeData.FeeName;
            this.FeeAmount = feeCalculator.CalculateFee(feeData.FeeId).ToString("N2", cultureInfo);
        }

        public string FeeName { get; }

        public string FeeAmount { get; }
    }

    public class FeeData
    {
        public string FeeName { get; set; }

        public int FeeId { get; set; }
    }
}
