using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The proj work order list of the document.
    /// </summary>
    public interface IProjWorkOrdersDoc : ICollectionDoc<IProjWorkOrderDoc>
    {
    }
}
