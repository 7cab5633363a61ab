namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// The price list's item tags.
    /// </summary>
    public interface IItemTagsDoc : ICollectionDoc<IItemTagDoc>
    {
    }
}
