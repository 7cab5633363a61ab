using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project
{
    /// <summary>
    /// The cash settlement rate list of the document.
    /// </summary>
    public interface ICashSettlementRatesDoc : ICollectionDoc<ICashSettlementRateDoc>
    {
    }
}
