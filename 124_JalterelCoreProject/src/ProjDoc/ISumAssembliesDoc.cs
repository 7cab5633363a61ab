using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The sum assembly list of the document.
    /// </summary>
    public interface ISumAssembliesDoc : ICollectionDoc<ISumAssemblyDoc>
    {
    }
}
