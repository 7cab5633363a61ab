/*
 * Builds a pruned copy of an item group tree, keeping items whose translated Cat and Sel codes or
 * description contain the filter text, ignoring case. VisitInternal recurses depth-first. A group
 * survives only if it keeps an item or a surviving subgroup, and the surviving groups are rebuilt
 * with new parent links. The result stays in FilteredItemsGroup for later reads.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Pricelist;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.v10_1;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;

namespace Shared.Data
{
    /// <summary>
    /// Filters a set of items from an itemsGroup and returns all items matching the filter as a new itemsGroup
    /// </summary>
    public class ItemsGroupFilterVisitor : IItemsGroupVisitor
    {
        private string _filterText;
        private IXm8ItemEntryOperations _itemEntryOps = null;
        private ITranslator _translator = null;
        public ItemsGroup FilteredItemsGroup { get; private set; }

        public ItemsGroupFilterVisitor(IXm8ItemEntryOperations itemEntryOps, string filterText, ITranslator translator)
        {
            // The filter is lowered once here, and each item's text is lowered too, so matching
            // ignores case. A null filter text throws here.
            _filterText = filterText.ToLower();
            _itemEntryOps = itemEntryOps;
            _translator = translator;
        }

        public ItemsGroup Visit(ItemsGroup itemsGroup)
        {
            // When nothing matches, an empty group is returned instead of null.
            FilteredItemsGroup = VisitInternal(itemsGroup) ?? new ItemsGroup(_itemEntryOps);

            return FilteredItemsGroup;
        }

        private ItemsGroup VisitInternal(ItemsGroup itemsGroup)
        {
            List<ITransferItemDoc> subItems = new List<ITransferItemDoc>();
            foreach (var item in itemsGroup.ItemsList)
            {
                if (FilterItem(item))
                {
                    subItems.Add(item);
                }
            }

            List<ItemsGroup> subGroups = new List<ItemsGroup>();
            for (int i = 0; i < itemsGroup.NumberOfSubGroups; i++)
            {
                var subGroup = itemsGroup.GetSubGroupAt(i);
                var filteredSubGroup = VisitInternal(subGroup);
                if (filteredSubGroup != null)
                {
                    subGroups.Add(filteredSubGroup);
                }
            }

            // A group with no matches anywhere beneath it is dropped by returning null to its
            // caller.
            if (subItems.Count == 0 && subGroups.Count == 0)
            {
                return null;
            }

            var filteredItemsGroup = new ItemsGroup(_itemEntryOps, subItems, subGroups)
            {
                GroupName = itemsGroup.GroupName,
                GroupId = itemsGroup.GroupId,
                IsFolder = itemsGroup.IsFolder,
                Depth = itemsGroup.Depth
            };

            // The subgroups were built before their new parent existed, so their Parent links are
            // pointed at the copy here.
            foreach(var subGroup in subGroups)
            {
                subGroup.Parent = new WeakReference<ItemsGroup>(filteredItemsGroup);
            }

            return filteredItemsGroup;
        }

        private bool FilterItem(ITransferItemDoc item)
        {
            // The Cat and Sel display texts are joined into one string, so a filter can match
            // across the join. For example, with Cat text "ab" and Sel text "cd", the filter "bc"
            // matches.
            var itemString = _translator.CatCodeToDisplay(item.Cat, ((ProjectDoc)_itemEntryOps.EDPL.ED.EstimateDoc).EmbeddedPL.NonEnglishBased).ToLower() +
            _translator.SelCodeToDisplay(item.Cat, item.Sel, ((ProjectDoc)_itemEntryOps.EDPL.ED.EstimateDoc).EmbeddedPL.NonEnglishBased).ToLower();
            var itemDescription = _translator.ItemDescToDisplay(item.Cat, item.Sel, item.Desc, ((ProjectDoc)_itemEntryOps.EDPL.ED.EstimateDoc).EmbeddedPL.NonEnglishBased).ToLower();
           
            return itemString.Contains(_filterText) || itemDescription.Contains(_filterText);
        }
    }
}
