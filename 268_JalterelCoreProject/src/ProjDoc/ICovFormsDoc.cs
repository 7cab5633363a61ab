using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The cov form list of the document.
    /// </summary>
    public interface ICovFormsDoc : ICollectionDoc<ICovFormDoc>
    {
    }
}
