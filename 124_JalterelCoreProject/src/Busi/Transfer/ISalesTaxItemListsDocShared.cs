using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// The sales tax item lists that the extended price calculation looks taxed items up in.
    /// </summary>
    public interface ISalesTaxItemListsDocShared : ICollectionDoc<ISalesTaxItemListDoc>
    {
    }
}
