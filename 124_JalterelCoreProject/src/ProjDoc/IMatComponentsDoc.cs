using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The mat component list of the document.
    /// </summary>
    public interface IMatComponentsDoc : ICollectionDoc<IMatComponentDoc>
    {
    }
}
