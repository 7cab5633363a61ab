using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The phase lev list of the document.
    /// </summary>
    public interface IPhasesLevDoc : ICollectionDoc<IPhaseLevDoc>
    {
    }
}
