using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project
{
    /// <summary>
    /// The category list of the document.
    /// </summary>
    public interface ICategoriesDoc : ICollectionDoc<ICategoryDoc>
    {
    }
}
