using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.SollaTro
{
    /// <summary>
    /// The items of a room.
    /// </summary>
    public interface IItemsDoc : ICollectionDoc<IItemDoc>
    {
    }
}
