/*
 * Builds the association lists for a PTItemDoc by resolving its Replaces and ReplacedBy ID lists
 * through ED. Items on the replaced side go to the less-associated list and subtract their RCV
 * from the total; items on the replacing side go to the code-upgrade list and add theirs, so the
 * total is a net difference. Each row's RCV comes from GetPTITemRCV, which sums eligible activity
 * costs and adds a base amount from StandardItemRCVforUpgradeItems. IDs that ED cannot resolve are
 * skipped.
 */
using System.Collections.ObjectModel;
using Core.Data.Estimation;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
    public class ItemAssociationInfoPresenterPT : ItemAssociationInfoPresenterBase
    {
        public ItemAssociationInfoPresenterPT(ItemAssociationInfoModelPT model) : base(model) { }

        public Busi.EstimateData.EstData ED
        {
            get { return ((ItemAssociationInfoModelPT) _model).ED; }
            set { ((ItemAssociationInfoModelPT) _model).ED = value; }
        }

        public PTItemDoc PTItem
        {
            get { return ((ItemAssociationInfoModelPT) _model).PTItem; }
            set { ((ItemAssociationInfoModelPT) _model).PTItem = value; }
        }

        protected override void GetUpgradeAndLessAssocListData(out ObservableCollection<object> codeUpgradeListData, out ObservableCollection<object> lessAssocItemsListData, out double rcvTotal)
        {
            codeUpgradeListData = new ObservableCollection<object>();
            lessAssocItemsListData = new ObservableCollection<object>();
            rcvTotal = 0;

            PTItemDoc srcItem = PTItem;
            // Rows are built only for items that are Replaced or Alternate, or whose
            // ReplacedByType is DETACH or REPLACECHILD. Any other item leaves both lists empty and
            // the total at 0.
            if (srcItem.Availability == ItemAvailabilityType.Replaced || srcItem.ReplacedByType == ItemReplacedByType.DETACH || srcItem.ReplacedByType == ItemReplacedByType.REPLACECHILD || srcItem.Availability == ItemAvailabilityType.Alternate)
            {
                // Replaces is checked first, so an item with both lists non-empty is handled from
                // the Replaces side only.
                if (srcItem.Replaces.Count > 0)
                {
                    AddItemsToListData(srcItem.Replaces, lessAssocItemsListData, false, ref rcvTotal);
                    // With exactly one replaced item, the upgrade side is that item's whole
                    // ReplacedBy list; with several, the source alone is the upgrade row. Example:
                    // the source replaces A, whose row RCV is 100, and A.ReplacedBy holds two
                    // items with row RCVs 60 and 70. The total is -100 + 60 + 70 = 30.
                    if (srcItem.Replaces.Count == 1)
                    {
                        PTItemDoc replaces;
                        if (ED.Get(srcItem.Replaces[0], out replaces))
                            AddItemsToListData(replaces.ReplacedBy, codeUpgradeListData, true, ref rcvTotal);
                    }
                    else
                        AddItemToListData(srcItem, codeUpgradeListData, true, ref rcvTotal);
                }
                else if (srcItem.ReplacedBy.Count > 0)
                {
                    AddItemsToListData(srcItem.ReplacedBy, codeUpgradeListData, true, ref rcvTotal);
                    // Mirror of the case above, from the replacing side. One replacement
                    // contributes its whole Replaces list as less-associated rows; several
                    // replacements make the source the only less-associated row.
                    if (srcItem.ReplacedBy.Count == 1)
                    {
                        PTItemDoc replacedBy;
                        if (ED.Get(srcItem.ReplacedBy[0], out replacedBy))
                            AddItemsToListData(replacedBy.Replaces, lessAssocItemsListData, false, ref rcvTotal);
                    }
                    else
                        AddItemToListData(srcItem, lessAssocItemsListData, false, ref rcvTotal);
                }
            }
        }

        /// <summary>
        /// An ID that ED.Get cannot resolve adds no row and leaves the total unchanged.
        /// </summary>
        private void AddItemsToListData(IDRefList idRefList, ObservableCollection<object> listData, bool add, ref double rcvTotal)
        {
            for (int i = 0; i < idRefList.Count; i++)
            {
                int id = idRefList[i];
                PTItemDoc item;
                if (ED.Get(id, out item))
                {
                    AddItemToListData(item, listData, add, ref rcvTotal);
                }
            }
        }

        private void AddItemToListData(PTItemDoc ptItem, ObservableCollection<object> listData, bool add, ref double rcvTotal)
        {
            double rcv = GetPTITemRCV(ptItem);
            var theItem = new ItemInfo(ptItem.ID, ptItem.Cat, ptItem.Sel, GetPTItemAct(ptItem), ptItem.Desc, rcv);

            listData.Add(new ItemInfoRow(theItem));
            // The add flag sets the sign: upgrade rows increase the total and less-associated rows
            // decrease it.
            rcvTotal = add ? (rcvTotal + rcv) : (rcvTotal - rcv);
        }

        /// <summary>
        /// Returns the first activity's code, or an empty string when the item has no activities.
        /// </summary>
        private static string GetPTItemAct(PTItemDoc ptItemDoc)
        {
            PTItemActDoc activity;
            return ptItemDoc.GetFirst(out activity) ? activity.Act : string.Empty;
        }

        /// <summary>
        /// Adds up the activities that are not deleted and not direct replacements. The base RCV
        /// from StandardItemRCVforUpgradeItems is added once for the item when at least one such
        /// activity exists.
        /// </summary>
        private double GetPTITemRCV(PTItemDoc ptItemDoc)
        {
            // Example: activities costing 50 and 30 plus a deleted one costing 20 give 80, and the
            // base amount is then added. An item whose activities are all deleted or direct
            // replacements returns 0, without the base.
            double rcv = 0;
            bool anyCounted = false;
            PTItemActDoc ptItemActDoc;
            if (ptItemDoc.GetFirst(out ptItemActDoc))
            {
                do
                {
                    if (!ptItemActDoc.Deleted && !ptItemActDoc.IsDirectReplacement)
                    {
                        rcv += ptItemActDoc.ReplacementCost;
                        anyCounted = true;
                    }
                }
                while (ptItemDoc.GetNext(ref ptItemActDoc));
            }
            if (anyCounted)
                rcv += StandardItemRCVforUpgradeItems(ptItemDoc);
            return rcv;
        }

        /// <summary>
        /// Handles two cases. When the first replaced item has more than one replacement, only the
        /// first of those replacements gets a base amount from it, so the base is counted once
        /// across the siblings and the others get 0. Otherwise the eligible activity costs of every
        /// replaced item are summed.
        /// </summary>
        private double StandardItemRCVforUpgradeItems(PTItemDoc ptItemDoc)
        {
            double rcv = 0;

            PTItemDoc replacesItem;
            if (ptItemDoc.Replaces.Count > 0 && ED.Get(ptItemDoc.Replaces[0], out replacesItem) && replacesItem.ReplacedBy.Count > 1)
            {
                // Example: replaced item R has ReplacedBy {5, 8}. Item 5 gets a base amount from
                // R's activities and item 8 gets 0.
                if (ptItemDoc.ID == replacesItem.ReplacedBy[0])
                {
                    PTItemActDoc ptItemActDoc;
                    if (replacesItem.GetFirst(out ptItemActDoc))
                    {
                        do
                        {
                            if (!ptItemActDoc.Deleted && !ptItemActDoc.IsDirectReplacement)
                            {
                                rcv = ptItemActDoc.ReplacementCost;
                            }
                        }
                        while (replacesItem.GetNext(ref ptItemActDoc));
                    }

                    return rcv;
                }

                return rcv;
            }

            // Reached when Replaces is empty, when the first replaced item is not found in ED, or
            // when it has at most one replacement. With Replaces empty the result is 0.
            if (ptItemDoc.Replaces.Count > 0)
            {
                for (int i = 0; i < ptItemDoc.Replaces.Count; i++)
                {
                    PTItemDoc item;
                    PTItemActDoc ptItemActDoc;
                    if (ED.Get(ptItemDoc.Replaces[i], out item))
                    {
                        if (item.GetFirst(out ptItemActDoc))
                        {
                            do
                            {
                                if (!ptItemActDoc.Deleted && !ptItemActDoc.IsDirectReplacement)
                                {
                                    rcv += ptItemActDoc.ReplacementCost;
                                }
                            }
                            while (item.GetNext(ref ptItemActDoc));
                        }
                    }
                }
            }

            return rcv;
        }
    }
}
