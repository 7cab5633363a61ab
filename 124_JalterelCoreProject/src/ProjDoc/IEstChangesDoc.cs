using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The est change list of the document.
    /// </summary>
    public interface IEstChangesDoc : ICollectionDoc<IEstChangeDoc>
    {
    }
}
