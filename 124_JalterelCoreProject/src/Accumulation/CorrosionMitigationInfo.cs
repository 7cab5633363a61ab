using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    public partial class CorrosionMitigationInfo
    {
        /// <summary>
        /// Groups are appended in post-order, so a child group always precedes its parent and index
        /// order matches the recursion, not the document order.
        /// </summary>
        private readonly List<CorrosionMitigationGrp> _grps = new List<CorrosionMitigationGrp>();

        public CorrosionMitigationInfo(Settings settings)
        {
            // The whole tree is walked once here; the totals are fixed after construction because
            // every setter is private.
            Accumulate(settings.EstData.Estimate.RootGroup, settings);
        }

        public int NumGroups => _grps.Count;

        public double CorrosionCost { get; private set; }

        public double CleaningCost { get; private set; }

        public double ReplacementCost { get; private set; }

        public double TotalCost => CorrosionCost + CleaningCost + ReplacementCost;

        public double ReplacementValue { get; private set; }

        /// <summary>
        /// Can be negative when the mitigation costs exceed the replacement value.
        /// </summary>
        public double MitigationBenefit => ReplacementValue - TotalCost;

        /// <summary>
        /// Only the upper bound is checked, so a negative n throws from the list indexer instead of
        /// returning false.
        /// </summary>
        public bool GetNthGroup(int n, out CorrosionMitigationGrp grp)
        {
            if (n < _grps.Count)
            {
                grp = _grps[n];
                return true;
            }

            grp = null;
            return false;
        }

        /// <summary>
        /// Children are accumulated before the mark check, so an unmarked parent still lets its
        /// marked sub-groups contribute.
        /// </summary>
        private void Accumulate(IGroupingDoc grp, Settings settings)
        {
            foreach (var subGrp in grp.GroupingItems)
            {
                Accumulate(subGrp, settings);
            }

            int grpId = grp.ID;
            if (settings.GrpMarksOnly && !settings.GroupMarks.IsMarked(grpId))
            {
                return;
            }

            var cmGrp = new CorrosionMitigationGrp(settings.EstData.BuildGroupPath(grpId, true, false));
            var items = grp.Items;
            var sumItems = settings.EstData.Estimate.EmbeddedPL.SumItems;
            // The do/while runs ProcessItem only on items that GetCMItem accepted; the first call
            // already skips ahead to the first qualifying item.
            if (GetFirstCMItem(settings, items, sumItems, cmGrp, out var item))
            {
                do
                {
                    if (ProjAmounts.IsItemInFilter(item, grp, settings,
                                                   settings.EstData.LIN_DoesItemAccumulate,
                                                   settings.EstData.GetTransferItem,
                                                   out var isAccumulate, out var secondaryFlag, out _))
                    {
                        ProcessItem(grp, item, settings, cmGrp, isAccumulate, secondaryFlag);
                    }
                }
                while (GetNextCMItem(settings, items, sumItems, cmGrp, ref item));
            }

            // Groups with no accepted items are dropped, so NumGroups counts only groups that
            // contributed, and the totals stay in step with the stored groups.
            if (cmGrp.NumItems > 0)
            {
                _grps.Add(cmGrp);

                CorrosionCost += cmGrp.CorrosionCost;
                CleaningCost += cmGrp.CleaningCost;
                ReplacementCost += cmGrp.ReplacementCost;
                ReplacementValue += cmGrp.ReplacementValue;
            }
        }

        private bool GetFirstCMItem(Settings settings, IItemsDoc items,
                                    ISumItemsDoc sumItems, CorrosionMitigationGrp cmGrp,
                                    out IItemDoc item)
        {
            item = items.Items.FirstOrDefault();

            return (item != null) && GetCMItem(settings, items, sumItems, cmGrp, ref item);
        }

        private bool GetNextCMItem(Settings settings, IItemsDoc items,
                                   ISumItemsDoc sumItems, CorrosionMitigationGrp cmGrp,
                                   ref IItemDoc item)
        {
            // IndexOf finds the first equal element, so if the same item appears twice the walk
            // resumes after the first copy and can loop back.
            int iItem = items.Items.IndexOf(item);
            item = items.Items.ElementAtOrDefault(++iItem);

            return (item != null) && GetCMItem(settings, items, sumItems, cmGrp, ref item);
        }

        /// <summary>
        /// Advances item in place to the first item at or after it whose summary maps to a
        /// corrosion-mitigation category and selector not yet in cmGrp; on failure item ends as
        /// null.
        /// </summary>
        private bool GetCMItem(Settings settings, IItemsDoc items,
                               ISumItemsDoc sumItems, CorrosionMitigationGrp cmGrp,
                               ref IItemDoc item)
        {
            int iItem = items.Items.IndexOf(item);

            do
            {
                if (item.GetSummaryRef(out IItemSummaryRefDoc sumRef))
                {
                    var sumItem = sumItems.GetFromID(sumRef.SumRef);
                    if (sumItem != null)
                    {
                        string cat = sumItem.Cat;
                        string sel = sumItem.Sel;

                        if (CorrosionMitigationMapping.IsCorrosionMitigationItem(settings.EstData.GetCorrosionMitigationMapping, cat, sel))
                        {
                            // A category and selector already in the group is skipped, so each
                            // pair is returned at most once per group.
                            if (!cmGrp.Exists(cat, sel))
                            {
                                return true;
                            }
                        }
                    }
                }

                item = items.Items.ElementAtOrDefault(++iItem);
            }
            while (item != null);

            return false;
        }

        private enum FoundType : int
        {
            NotFound,
            IdenticalCM,
            Cleaning,
            Replacement
        }

        /// <summary>
        /// minusOnly wins over noMinus when both are set; "-" or "+" restricts the fill, and null
        /// applies neither.
        /// </summary>
        private static bool GetTransferItem(EstDataBase estData, IItemDoc item, IGroupingDoc group, bool minusOnly, bool noMinus, out ITransferItemDoc trItem)
        {
            var trContainer = estData.CreateNewTransferContainerWithItem();
            trItem = trContainer.Item;

            ErrorStatus status;

            if (minusOnly)
            {
                status = trItem.GetFromLinObj(trContainer.Container, estData.GetGeneralDataProvider().GetTranslator(), estData.Estimate, item, group, "-", ItemFlags.LinFill);
            }
            else if (noMinus)
            {
                status = trItem.GetFromLinObj(trContainer.Container, estData.GetGeneralDataProvider().GetTranslator(), estData.Estimate, item, group, "+", ItemFlags.LinFill);
            }
            else
            {
                status = trItem.GetFromLinObj(trContainer.Container, estData.GetGeneralDataProvider().GetTranslator(), estData.Estimate, item, group, null, ItemFlags.LinFill);
            }

            if (status != ErrorStatus.ok)
            {
                return false;
            }

            // A fill that succeeds but yields a non-actual transfer item still counts as not
            // found.
            if (trItem.Type != TransferItemType.eTransferActual)
            {
                return false;
            }

            return true;
        }
    }
}
