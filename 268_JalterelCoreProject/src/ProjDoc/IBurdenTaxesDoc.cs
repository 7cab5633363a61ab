using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Burden and tax lines for a component. GetAccumulatedRate sums the Percent values; for
    /// example, 5 and 2.5 give 7.5.
    /// </summary>
    public interface IBurdenTaxesDoc : ICollectionDoc<IBurdenTaxDoc>
    {
        /// <summary>
        /// Retrieve the sum of the tax rates
        /// </summary>
        /// <returns>The sum of the tax rates</returns>
        double GetAccumulatedRate();
    }
}
