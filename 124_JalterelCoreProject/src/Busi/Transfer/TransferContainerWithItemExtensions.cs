/*
 * Works on a container paired with one of its items, passed around as ITransferContainerWithItem.
 * The lookups resolve the item's minimum and category within its own container. Clone produces a
 * pair whose container holds only that item. RelinkReassociatedTrades refreshes labor pricing in
 * one pair from trades that were changed in another.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.ProjDoc;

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

        public static void SetCatDoc(this ITransferContainerWithItem obj, ITransferCategoryDoc catDoc)
        {
            obj.Container.Categories.AddOrOverwriteByCode(catDoc);
        }

        /// <summary>
        /// The whole container is copied first. If it held more than one item, its items are
        /// replaced by a single copy of orig.Item. With one item the copied item is used as it is,
        /// and with none WithItem receives null.
        /// </summary>
        public static ITransferContainerWithItem Clone(this ITransferContainerWithItem orig, Func<ITransferContainerWithItem> creator)
        {
            ITransferContainerWithItem cloned = creator();
            orig.Container.CopyTo(cloned.Container);
            if (cloned.Container.Items.Items.Count > 1)
            {
                cloned.Container.Items.Items.Clear();
                var newItem = cloned.Container.Items.CreateItem();
                orig.Item.CopyTo(newItem);
                cloned.Container.Items.Items.Add(newItem);
                cloned = cloned.WithItem(newItem);
            }
            else
            {
                cloned = cloned.WithItem(cloned.Container.Items.Items.FirstOrDefault());
            }
            return cloned;
        }

        /// <summary>
        /// For each peer activity marked TradeModified that also exists in source, the first
        /// contractor labor component in the peer's assemblies supplies the division, code and
        /// efficiency. Every contractor labor component in the matching source activity is then
        /// refilled from the price list with those values. The break stops after that first peer
        /// component, and activities with no match in source are skipped. Homeowner labor on either
        /// side is left alone.
        /// </summary>
        public static async Task RelinkReassociatedTrades(this ITransferContainerWithItem source, IPriceListBaseAsync pl, ITransferContainerWithItem peer)
        {
            foreach (ITransferItemActivityDoc peerActModified in peer.Item.ItemActivities.Items)
            {
                if (peerActModified.TradeModified)
                {
                    ITransferItemActivityDoc srcActMatch = source.Item.ItemActivities.GetByActivity(peerActModified.Act);
                    if (srcActMatch != null)
                    {
                        foreach (ITransferItemAssemblyDoc peerAsm in peerActModified.ItemAssemblies.Items)
                        {
                            var peerCmp = peer.Container.Components.GetByID(peerAsm.CmpID) as ITransferLaborComponentDoc;
                            if (peerCmp != null && !peerCmp.IsHomeowner)
                            {
                                foreach (ITransferItemAssemblyDoc srcAsm in srcActMatch.ItemAssemblies.Items)
                                {
                                    var srcCmp = source.Container.Components.GetByID(srcAsm.CmpID) as ITransferLaborComponentDoc;
                                    if (srcCmp != null && !srcCmp.IsHomeowner)
                                    {
                                        await srcCmp.FillFromPL(pl, peerCmp.GetDiv(), peerCmp.Code, peerCmp.LaborEfficiency);
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
