using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The proj video list of the document.
    /// </summary>
    public interface IProjVideosDoc : ICollectionDoc<IProjVideoDoc>
    {
    }
}
