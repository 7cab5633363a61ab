using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc.ReportTotals
{
    /// <summary>
    /// The rt category list of the document.
    /// </summary>
    public interface IRTCategoriesDoc : ICollectionDoc<IRTCategoryDoc>
    {
    }
}
