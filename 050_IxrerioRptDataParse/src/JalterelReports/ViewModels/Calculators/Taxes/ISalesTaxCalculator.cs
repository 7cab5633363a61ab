namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Calculators.Taxes
{
    /// <summary>
    /// Totals the sales tax owed on the taxable fees tied to one tax id.
    /// </summary>
    public interface ISalesTaxCalculator
    {
        /// <summary>
        ///   Update the tax calculation that totals the tax balance
        /// </summary>
        /// <param name="taxId">
        ///   The tax id for which we will be pulling the list of taxable fees.
        /// </param>
        double CalculateTaxTotal(int taxId);
    }
}
