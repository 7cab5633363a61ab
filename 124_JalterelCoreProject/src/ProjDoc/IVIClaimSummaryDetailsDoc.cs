using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The vi claim summary detail list of the document.
    /// </summary>
    public interface IVIClaimSummaryDetailsDoc : ICollectionDoc<IVIClaimSummaryDetailDoc>
    {
    }
}
