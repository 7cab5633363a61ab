using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The itel type list of the document.
    /// </summary>
    public interface IITELTypes : ICollectionDoc<IITELType>
    {
    }
}
