using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Sketch
{
    /// <summary>
    /// The baluster list of the document.
    /// </summary>
    public interface IBalustersDoc : ICollectionDoc<IBalusterDoc>
    {
    }
}
