using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// The enclosure list of the document.
    /// </summary>
    public interface IEnclosuresDoc : ICollectionDoc<IEnclosureDoc>
    {
    }
}
