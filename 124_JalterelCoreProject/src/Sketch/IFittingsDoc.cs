using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Sketch
{
    /// <summary>
    /// The fitting list of the document.
    /// </summary>
    public interface IFittingsDoc : ICollectionDoc<IFittingDoc>
    {
    }
}
