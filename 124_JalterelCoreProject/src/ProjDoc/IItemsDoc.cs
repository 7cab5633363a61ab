using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The line items of a group.
    /// </summary>
    public interface IItemsDoc : ICollectionDoc<IItemDoc>
    {
    }
}
