using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The pt column view list of the document.
    /// </summary>
    public interface IPTColumnsViewDoc : ICollectionDoc<IPTColumnViewDoc>
    {
    }
}
