namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// The price list's categories.
    /// </summary>
    public interface ICategoriesDoc : ICollectionDoc<ICategoryDoc>
    {
    }
}
