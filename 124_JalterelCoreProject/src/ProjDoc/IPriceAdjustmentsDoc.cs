using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The price adjustment list of the document.
    /// </summary>
    public interface IPriceAdjustmentsDoc : ICollectionDoc<IPriceAdjustmentDoc>
    {
    }
}
