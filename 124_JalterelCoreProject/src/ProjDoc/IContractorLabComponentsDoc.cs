using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The contractor labor components of the embedded price list; several may share a code.
    /// </summary>
    public interface IContractorLabComponentsDoc : ICollectionDoc<IContractorLabComponentDoc>
    {
    }
}
