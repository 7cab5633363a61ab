using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The dim missing wall list of the document.
    /// </summary>
    public interface IDimMissingWallsDoc : ICollectionDoc<IDimMissingWallDoc>
    {
    }
}
