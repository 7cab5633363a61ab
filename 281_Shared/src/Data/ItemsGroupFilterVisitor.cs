/*
 * Builds a filtered copy of an items group tree. It keeps only items whose displayed category and
 * selection codes, or whose displayed description, contain the filter text, ignoring case.
 * VisitInternal walks the tree depth first. It copies each group that still has items or kept
 * subgroups, with its name, id, folder flag and depth, and drops the rest. Visit stores the result
 * in FilteredItemsGroup and returns an empty group when nothing matches.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi.Transfer;
using Xm8Operations;
using Ixrerio.Data.ProjDoc;
using Jalterel.Core.Pricelist;
using Sketch.CoreInterface;

namespace Shared.Data
{
    public class ItemsGroupFilterVisitor : IItemsGroupVisitor
    {
        string _filterText;
        IXm8ItemEntryOperations _itemEntryOps;
        ISketchOperations _sketchOperations; 
        Core.Interface.ITables.Translator _translator;

        public ItemsGroup FilteredItemsGroup { get; private set; }

        public ItemsGroupFilterVisitor(IXm8ItemEntryOperations itemEntryOps,ISketchOperations sketchOperations, string filterText,Core.Interface.ITables.Translator translator)
        {
            // The filter is lowered once here; FilterItem lowers each item's text so the match
            // ignores case.
            _filterText = filterText.ToLower();
            _itemEntryOps = itemEntryOps;
            _sketchOperations = sketchOperations;
            _translator = translator;
        }

        public ItemsGroup Visit(ItemsGroup itemsGroup)
        {
            FilteredItemsGroup = VisitInternal(itemsGroup) ?? new ItemsGroup(_itemEntryOps, _sketchOperations);

            return FilteredItemsGroup;
        }

        private ItemsGroup VisitInternal(ItemsGroup itemsGroup)
        {
            List<ITransferItemDoc> items = new List<ITransferItemDoc>();
            foreach (ITransferItemDoc item in itemsGroup.ItemsList)
            {
                if (FilterItem(item))
                    items.Add(item);
            }

            var subGroups = new List<ItemsGroup>();
            for (int i = 0; i < itemsGroup.NumberOfSubGroups; i++)
            {
                var subGroup = itemsGroup.GetSubGroupAt(i);
                var newGroup = VisitInternal(subGroup);
                if (newGroup != null)
                    subGroups.Add(newGroup);
            }

            // Empty branches are pruned, so a group survives only if something inside it matched.
            if (items.Count == 0 && subGroups.Count == 0)
                return null;

            var newItemsGroup = new ItemsGroup(_itemEntryOps, _sketchOperations, items, subGroups)
            {
                GroupName = itemsGroup.GroupName,
                GroupId = itemsGroup.GroupId,
                IsFolder = itemsGroup.IsFolder,
                Depth = itemsGroup.Depth
            };

            // Each kept subgroup gets a weak parent link to the new copy, not to the original
            // group.
            foreach (ItemsGroup subGroup in subGroups)
            {
                subGroup.Parent = new WeakReference<ItemsGroup>(newItemsGroup);
            }

            return newItemsGroup;
        }

        private bool FilterItem(ITransferItemDoc item)
        {
            // Category and selection text are joined with no space, so a filter can match across
            // the join; AB and CD give abcd, which matches bc.
            string catDisplay = _translator.CatCodeToDisplay(item.Cat, _itemEntryOps.IsPriceListNonEnglishBased).ToLower() + _translator.SelCodeToDisplay(item.Cat, item.Sel, _itemEntryOps.IsPriceListNonEnglishBased).ToLower();
            string descDisplay = _translator.ItemDescToDisplay(item.Cat, item.Sel, item.Desc, _itemEntryOps.IsPriceListNonEnglishBased).ToLower();

            return catDisplay.Contains(_filterText) || descDisplay.Contains(_filterText);
        }
    }
}
