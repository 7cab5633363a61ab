using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The xi download list of the document.
    /// </summary>
    public interface IXIDownloadsDoc : ICollectionDoc<IXIDownloadDoc>
    {
    }
}
