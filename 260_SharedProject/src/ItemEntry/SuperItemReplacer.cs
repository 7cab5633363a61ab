using System;
using System.Collections.Generic;
using Shared.ItemSearch.SuperItems;
using System.Linq;
using Ixrerio.Busi.Transfer;
using Jalterel.Core.Project;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Project.ItemEntry
{
    /// <summary>
    /// Holds a mixed list of TransferItemDoc and SuperItemSearchResult in the input order. Items
    /// that map to a super item but are not its first item are dropped.
    /// </summary>
    public class SuperItemReplacer
    {
        public enum ItemType
        {
            TransferItem,
            SuperItem,
            Error
        }

        ISuperItemRepository _superItems;
        readonly string _culture;
        List<object> _items = new List<object>();

        public SuperItemReplacer(ISuperItemRepository superItems, string culture)
        {
            _superItems = superItems;
            // The culture is upper-cased here because it is also the key into the super item
            // name's LanguageValues.
            _culture = culture.ToUpper();
        }

        public int ItemCount
        {
            get
            {
                return _items?.Count ?? 0;
            }
        }

        public bool HasItems
        {
            get => _items?.Any() ?? false;
        }

        public ItemType GetItemTypeAtIndex(int index)
        {
            if (!IsIndexInRange(index)) return ItemType.Error;

            var item = _items[index];
            if (item is TransferItemDoc _)
                return ItemType.TransferItem;
            else if (item is SuperItemSearchResult _)
                return ItemType.SuperItem;
            else return ItemType.Error;
        }

        /// <summary>
        /// Returns null if the item at <paramref name="index"/> either a) out of range or b) a Super Item
        /// </summary>
        public TransferItemDoc GetTransferItemAt(int index)
        {
            if (!IsIndexInRange(index)) return null;
            if (_items[index] is TransferItemDoc tidoc)
                return tidoc;
            return null;
        }

        /// <summary>
        /// Returns null if the item at <paramref name="index"/> either a) out of range or b) a Transfer Item
        /// </summary>
        public SuperItemSearchResult GetSuperItemAt(int index)
        {
            if (!IsIndexInRange(index)) return null;
            if (_items[index] is SuperItemSearchResult sisr)
                return sisr;
            return null;
        }

        bool IsIndexInRange(int index)
        {
            return index >= 0 && index < _items.Count;
        }

        public void ReplaceItemsWithSuperItems(List<TransferItemDoc> itemsToReplace)
        {
            // Cleared first, so a null or empty input leaves no items from an earlier call.
            _items.Clear();
            if (itemsToReplace == null || !itemsToReplace.Any())
                return;

            var itemIds = itemsToReplace.Select(transferItem => transferItem.PricelistEvolutionItemId)
                                        .Where(itemId => !string.IsNullOrWhiteSpace(itemId))
                                        .ToList();

            List<SuperItem> superItems = new List<SuperItem>();
            if (itemIds.Any())
                superItems = _superItems.GetSuperItemSelectionItems(_culture, itemIds, searchTermFilter: null);

            var tupleList = superItems.SelectMany(superItem => superItem.Items, (superItem, item) => (item.ItemId, superItem));

            // When an item id belongs to several super items, the lowest Rank wins, and ties keep
            // the first one seen.
            var itemIdMap = new Dictionary<string, SuperItem>();
            foreach (var tuple in tupleList)
            {
                var itemId = tuple.ItemId;
                var superItem = tuple.superItem;

                if (itemIdMap.ContainsKey(itemId))
                {
                    // Check for lower rank (meaning preferred) super items and replace, keep previous otherwise
                    if (superItem.Rank < itemIdMap[itemId].Rank)
                        itemIdMap[itemId] = superItem;
                }
                else
                {
                    itemIdMap.Add(itemId, superItem);
                }
            }

            foreach (var item in itemsToReplace)
            {
                if (string.IsNullOrEmpty(item.PricelistEvolutionItemId) || !itemIdMap.TryGetValue(item.PricelistEvolutionItemId, out SuperItem superItem))
                {
                    // We either couldn't find a SuperItem for this item OR we can't find a Super Item and search on a non-existent PriceListID, so just use the original item
                    _items.Add(item);
                }
                else
                {
                    // To keep the existing logic, the item result is only valid if this item is the default attribute
                    if (item.PricelistEvolutionItemId.Equals(superItem.Items.First().ItemId))
                    {
                        _items.Add(new SuperItemSearchResult()
                        {
                            SuperItemID = superItem.Id,
                            SuperItemName = (string)superItem.Name.LanguageValues[_culture],
                            DefaultTransferItem = item
                        });
                    }
                }
            }
        }
    }
}
