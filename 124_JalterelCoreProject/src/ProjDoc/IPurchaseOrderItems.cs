using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The purchase order item list of the document.
    /// </summary>
    public interface IPurchaseOrderItems : ICollectionDoc<IPurchaseOrderItemDoc>
    {
    }
}
