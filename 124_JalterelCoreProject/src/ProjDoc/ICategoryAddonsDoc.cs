using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The category addon list of the document.
    /// </summary>
    public interface ICategoryAddonsDoc : ICollectionDoc<ICategoryAddonDoc>
    {
    }
}
