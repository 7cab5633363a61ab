using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The pca recon list of the document.
    /// </summary>
    public interface IPCAReconsDoc : ICollectionDoc<IPCAReconDoc>
    {
    }
}
