/*
 * Top-level transfer package: read-only access to the items, components, supporting events,
 * categories and minimums collections, plus settable estimate-wide data such as last used ID,
 * estimate and user names, price-list code, currency and labor cost model.
 */
using Jalterel.Core.Pricelist;
using NodaTime;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public interface ITransferContainerDoc
    {
        ITransferItemsDoc Items { get; }
        ITransferComponentsDoc Components { get; }
        ITransferSupportingEventsDoc SupportingEvents { get; }
        ITransferCategoriesDoc Categories { get; }
        ITransferMinimumsDoc Minimums { get; }

        int LastUsedID { get; set; }
        string EstName { get; set; }
        string UserName { get; set; }
        string PLCode { get; set; }
        int Currency { get; set; }
        bool ContainsUpgradeItem { get; set; }
        LCMChoice LaborCostModel { get; set; }
    }
}
