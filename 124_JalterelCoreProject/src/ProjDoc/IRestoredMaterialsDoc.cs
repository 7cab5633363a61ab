using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The restored material list of the document.
    /// </summary>
    public interface IRestoredMaterialsDoc : ICollectionDoc<IRestoredMaterialDoc>
    {
    }
}
