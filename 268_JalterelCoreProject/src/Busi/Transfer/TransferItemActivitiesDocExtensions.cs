/*
 * Manages the activity entries of a transfer item, each keyed by an activity code such as "+" or
 * "-", with the special code "&" standing for both of these. Match compares two items' activities.
 * GetFromPL, GetActivityFromComponent and GetSumSingleAct fill activities from a price list, a
 * single component or a project summary. New components go into the container's shared collections
 * and activities refer to them by component ID, so the container is passed alongside the
 * activities.
 */
using System.Linq;
using System.Threading.Tasks;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferItemActivitiesDocExtensions
    {
        public static void CopyTo(this ITransferItemActivitiesDoc source, ITransferItemActivitiesDoc dest)
        {
            dest.Items.Clear();
            foreach (ITransferItemActivityDoc sourceAct in source.Items)
            {
                ITransferItemActivityDoc destAct = dest.CreateItem();
                sourceAct.CopyTo(destAct);
                dest.Items.Add(destAct);
            }
        }

        /// <summary>
        /// A null actCode compares all activities; "&amp;" compares "+" and then "-"; any other
        /// code compares just that activity, which must exist on both sides. A structural mismatch
        /// (different counts, or an activity missing) returns flags with MatchBits cleared, while a
        /// failing activity-level Match result is passed back unchanged. Example: doc with "+" and
        /// "-" against a peer with only "+" fails the count check at once.
        /// </summary>
        public static ItemFlags Match(this ITransferItemActivitiesDoc doc, ITransferContainerDoc container, ITransferItemActivitiesDoc peer, ITransferContainerDoc peerContainer, string actCode, ItemFlags flags, bool homeowner)
        {
            if (actCode == null)
            {
                if (doc.Items.Count != peer.Items.Count)
                    return flags & ~ItemFlags.MatchBits;
                foreach (ITransferItemActivityDoc itemAct in doc.Items)
                {
                    ITransferItemActivityDoc peerActItem = peer.GetByActivity(itemAct.Act);
                    if (peerActItem == null)
                        return flags & ~ItemFlags.MatchBits;
                    ItemFlags sts = itemAct.Match(container, peerActItem, peerContainer, flags, homeowner);
                    if (sts != ItemFlags.MatchOK)
                        return sts;
                }
            }
            else if (actCode == "&")
            {
                // Each recursive call lands in the single-code branch, so "&" needs both "+" and
                // "-" present on both sides.
                ItemFlags sts = doc.Match(container, peer, peerContainer, "+", flags, homeowner);
                if (sts != ItemFlags.MatchOK)
                    return sts;
                sts = doc.Match(container, peer, peerContainer, "-", flags, homeowner);
                if (sts != ItemFlags.MatchOK)
                    return sts;
            }
            else
            {
                ITransferItemActivityDoc itemAct = doc.GetByActivity(actCode);
                ITransferItemActivityDoc peerActItem = peer.GetByActivity(actCode);
                if (itemAct == null || peerActItem == null)
                    return flags & ~ItemFlags.MatchBits;
                ItemFlags sts = itemAct.Match(container, peerActItem, peerContainer, flags, homeowner);
                if (sts != ItemFlags.MatchOK)
                    return sts;
            }
            return ItemFlags.MatchOK;
        }

        public static ITransferItemActivityDoc GetByActivity(this ITransferItemActivitiesDoc doc, string act)
        {
            return doc.Items.FirstOrDefault(i => i.Act == act);
        }

        public static ErrorStatus GetSumSingleAct(this ITransferItemActivitiesDoc doc, ITransferContainerDoc container, IProjectDoc projDoc, ISumActivityDoc sumAct, ItemFlags flags)
        {
            string act = sumAct.Act;
            // Reuses an existing entry for the summary's activity or adds one, then copies the
            // summary factor before pricing it.
            ITransferItemActivityDoc itemAct = doc.FindActivityCreateIfNeeded(act);
            itemAct.Factor = sumAct.Factor;
            return itemAct.GetFromSumPrice(container, projDoc, sumAct, flags);
        }

        public static ITransferItemActivityDoc FindActivityCreateIfNeeded(this ITransferItemActivitiesDoc doc, string act)
        {
            ITransferItemActivityDoc foundAct = doc.Items.FirstOrDefault(i => i.Act == act);
            if (foundAct != null)
                return foundAct;
            foundAct = doc.CreateItem();
            foundAct.Act = act;
            doc.Items.Add(foundAct);
            return foundAct;
        }

        /// <summary>
        /// Appends without checking for an existing entry with the same code; callers that must
        /// avoid two entries look one up first, as GetActivityFromPL does.
        /// </summary>
        public static ITransferItemActivityDoc CreateNewActivity(this ITransferItemActivitiesDoc doc, string act)
        {
            ITransferItemActivityDoc doc2 = doc.CreateItem();
            doc2.Act = act;
            doc.Items.Add(doc2);
            return doc2;
        }

        /// <summary>
        /// Component division M goes to materials, L and H to labor with the given efficiency
        /// setting, and E to equipment. Any other division, or a negative ID from the add, returns
        /// ComponentNotFound before any activity changes. The "+" activity is then reset to hold
        /// only this one component at a direct yield of 1.0 and repriced; other activities are left
        /// as they are.
        /// </summary>
        public static async Task<ErrorStatus> GetActivityFromComponent(this ITransferItemActivitiesDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl, Jalterel.Core.Pricelist.IComponentDoc cmp, LaborEfficienciesType laborEffType, int numUnitPriceDecPlaces)
        {
            int cmpID;
            switch (cmp.Div)
            {
                case "M":
                    cmpID = await container.Components.MaterialComponents.Add(container, pl, cmp.Code);
                    break;
                case "L":
                case "H":
                    cmpID = await container.Components.LaborComponents.Add(container, pl, cmp.Code, laborEffType);
                    break;
                case "E":
                    cmpID = await container.Components.EquipmentComponents.Add(container, pl, cmp.Code);
                    break;
                default:
                    return ErrorStatus.ComponentNotFound;
            }
            if (cmpID < 0)
                return ErrorStatus.ComponentNotFound;
            ITransferItemActivityDoc foundAct = doc.GetByActivity("+");
            if (foundAct != null)
                foundAct.ItemAssemblies.Items.Clear();
            else
            {
                foundAct = doc.CreateItem();
                foundAct.Act = "+";
                doc.Items.Add(foundAct);
            }
            ITransferItemAssemblyDoc asmDoc = foundAct.ItemAssemblies.CreateItem();
            asmDoc.CmpID = cmpID;
            asmDoc.DirectYield = 1.0;
            foundAct.ItemAssemblies.Items.Add(asmDoc);
            foundAct.RepriceFromComponents(container, numUnitPriceDecPlaces);
            return ErrorStatus.Success;
        }

        public static async Task<ErrorStatus> GetFromPL(this ITransferItemActivitiesDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl, IItemDocBase item, string act, ItemFlags flags, LaborEfficienciesType laborEffType)
        {
            if (string.IsNullOrEmpty(act))
            {
                // With no code, every activity of the price list item is loaded in order, stopping
                // at the first status that is not Success.
                foreach (IItemActivityDoc itemAct in item.ActivityItems)
                {
                    ErrorStatus sts = await doc.GetActivityFromPL(container, pl, item, itemAct.Act, flags, laborEffType);
                    if (sts != ErrorStatus.Success)
                        return sts;
                }
            }
            else if (act == "&")
            {
                // A missing "+" or "-" is tolerated so the other one still loads; ItemActNotFound
                // is reported only after both have been tried. Other failures return at once, so a
                // failing "+" leaves "-" unloaded.
                ErrorStatus sts1 = await doc.GetActivityFromPL(container, pl, item, "+", flags, laborEffType);
                if (sts1 != ErrorStatus.Success && sts1 != ErrorStatus.ItemActNotFound)
                    return sts1;
                ErrorStatus sts2 = await doc.GetActivityFromPL(container, pl, item, "-", flags, laborEffType);
                if (sts2 != ErrorStatus.Success && sts2 != ErrorStatus.ItemActNotFound)
                    return sts2;
                if (sts1 == ErrorStatus.ItemActNotFound || sts2 == ErrorStatus.ItemActNotFound)
                    return ErrorStatus.ItemActNotFound;
            }
            else
                return await doc.GetActivityFromPL(container, pl, item, act, flags, laborEffType);
            return ErrorStatus.Success;
        }

        public static async Task<ErrorStatus> GetActivityFromPL(this ITransferItemActivitiesDoc doc, ITransferContainerDoc container, IPriceListBaseAsync pl, IItemDocBase item, string act, ItemFlags flags, LaborEfficienciesType laborEffType)
        {
            // A missing activity instance returns ItemActNotFound before any entry is created.
            ActivityInstance instance = await pl.GetActInstance(item, act);
            if (instance == null)
                return ErrorStatus.ItemActNotFound;
            ITransferItemActivityDoc itemAct = doc.GetByActivity(act);
            if (itemAct == null)
            {
                // Codes "M" and "I" with no entry of their own are merged into the "+" activity,
                // created if needed; an existing "M" or "I" entry is used as is.
                if (act == "M" || act == "I")
                {
                    itemAct = doc.GetByActivity("+");
                    if (itemAct == null)
                        itemAct = doc.CreateNewActivity("+");
                }
                else
                    itemAct = doc.CreateNewActivity(act);
            }
            await itemAct.GetFromPL(container, pl, instance, flags, laborEffType);
            // With ReAssembly, ReduceActivity runs on the chosen entry for "M" or "I", which may
            // be the "+" entry.
            if ((flags & ItemFlags.ReAssembly) > 0)
            {
                if (act == "M" || act == "I")
                    itemAct.ReduceActivity(container, act);
            }
            return ErrorStatus.Success;
        }
    }
}
