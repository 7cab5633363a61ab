using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The vi depr item list of the document.
    /// </summary>
    public interface IVIDeprItemsDoc : ICollectionDoc<IVIDeprItemDoc>
    {
    }
}
