/*
 * Works on a pairing of a transfer container with one of its items. It looks up the item's minimum
 * and category in the container, clones the pair, and relinks labor trades in one pair from the
 * trades another pair marks as changed. Clone depends on the container's CopyTo and the item's
 * CopyTo. RelinkReassociatedTrades refreshes components from the price list one await at a time.
 */
using System.Linq;
using System.Threading.Tasks;
using Jalterel.Core.Pricelist.Busi;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferContainerWithItemExtensions
    {
        public static ITransferMinimumDoc GetItemMinimum(this ITransferContainerWithItem obj)
        {
            return obj.Container.Minimums.GetByID(obj.Item.MinimumID);
        }

        public static ITransferCategoryDoc GetItemCategory(this ITransferContainerWithItem obj)
        {
            return obj.Container.Categories.GetByCode(obj.Item.Cat);
        }

        /// <summary>
        /// creator supplies an empty pair to copy into. When the copied container holds two or more
        /// items, only a copy of orig.Item is kept. With one item the clone is bound to it, and
        /// with none FirstOrDefault binds null.
        /// </summary>
        public static ITransferContainerWithItem Clone(this ITransferContainerWithItem orig, System.Func<ITransferContainerWithItem> creator)
        {
            ITransferContainerWithItem clone = creator();
            orig.Container.CopyTo(clone.Container);
            if (clone.Container.Items.Items.Count > 1)
            {
                clone.Container.Items.Items.Clear();
                ITransferItemDoc newItem = clone.Container.Items.CreateItem();
                orig.Item.CopyTo(newItem);
                clone.Container.Items.Items.Add(newItem);
                clone = clone.WithItem(newItem);
            }
            else
                clone = clone.WithItem(clone.Container.Items.Items.FirstOrDefault());
            return clone;
        }

        public static async Task RelinkReassociatedTrades(this ITransferContainerWithItem source, IPriceListBaseAsync pl, ITransferContainerWithItem peer)
        {
            // Handle reassociated trades here. For all modified (or new) trade assemblies in an activity,
            // find the matching (by activity) assembly in the modifying item, and then relink.
            foreach (ITransferItemActivityDoc itemAct in peer.Item.ItemActivities.Items)
            {
                if (!itemAct.TradeModified)
                    continue;
                ITransferItemActivityDoc sourceItemAct = source.Item.ItemActivities.GetByActivity(itemAct.Act);
                if (sourceItemAct == null)
                    continue;
                foreach (ITransferItemAssemblyDoc trade in itemAct.ItemAssemblies.Items)
                {
                    // Only contractor labor components count as trades; other component kinds and
                    // homeowner labor are skipped, so the break below follows the first contractor
                    // labor trade, not simply the first assembly.
                    if (!(peer.Container.Components.GetByID(trade.CmpID) is ITransferLaborComponentDoc transferCmp) || transferCmp.IsHomeowner)
                        continue;
                    foreach (ITransferItemAssemblyDoc sourceTrade in sourceItemAct.ItemAssemblies.Items)
                    {
                        if (!(source.Container.Components.GetByID(sourceTrade.CmpID) is ITransferLaborComponentDoc itemTrade) || itemTrade.IsHomeowner)
                            continue;
                        // Every contractor labor trade in the matching source activity is refilled
                        // with the peer trade's division, code and labor efficiency.
                        await itemTrade.FillFromPL(pl, transferCmp.GetDiv(), transferCmp.Code, transferCmp.LaborEfficiency);
                    }
                    break;  // Only deal with the first trade in the activity, which is the main one.
                }
            }
        }
    }
}
