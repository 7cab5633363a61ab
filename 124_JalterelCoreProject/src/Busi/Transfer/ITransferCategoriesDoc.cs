using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// The transfer category list of the document.
    /// </summary>
    public interface ITransferCategoriesDoc : ICollectionDoc<ITransferCategoryDoc>
    {
    }
}
