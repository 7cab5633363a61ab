using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project
{
    /// <summary>
    /// The attributes of a search result item.
    /// </summary>
    public interface IItemAttrs : ICollectionDoc<IItemAttr>
    {
    }
}
