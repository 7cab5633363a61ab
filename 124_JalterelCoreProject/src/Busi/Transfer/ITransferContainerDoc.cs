/*
 * Declares the top-level transfer container: read-only access to the item, component,
 * supporting-event, category and minimum collections, plus settable header values such as estimate
 * name, price-list code, currency and labor cost model.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;

using Jalterel.Core.Project.SystemDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// The collection properties have no setters, so a container keeps the same collection objects;
    /// LastUsedID and the header fields can be overwritten.
    /// </summary>
    public interface ITransferContainerDoc
    {
        ITransferItemsDoc            Items { get;}
        ITransferComponentsDoc       Components { get; }
        ITransferSupportingEventsDoc SupportingEvents { get; }
        ITransferCategoriesDoc       Categories { get; }
        ITransferMinimumsDoc         Minimums { get; }
        int                          LastUsedID { get; set; }
        string                       EstName { get; set; }
        string                       UserName { get; set; }
        string                       PLCode { get; set; }
        /// <summary>
        /// Currency is a plain int here, not an enum.
        /// </summary>
        int                          Currency { get; set; }
        bool                         ContainsUpgradeItem { get; set; }
        LCMChoice                    LaborCostModel { get; set; }

    } // ITransferContainerDoc
} // namespace
