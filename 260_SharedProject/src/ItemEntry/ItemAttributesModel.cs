/*
 * Builds a list of selectable attributes for a grouped item (SuperItem) and keeps the chosen
 * values consistent as selections change. Construction reads the culture code, records the
 * starting item id and fills the list from that item's own values. Each attribute's options are
 * narrowed by the selections already made for attributes before it in `_superItem.Attributes`
 * order. SetAttributeValue keeps attributes of equal or lower rank, rebuilds the higher-ranked
 * ones (preferring their previous choices), then points TopRankedItemId at the first item that
 * matches every selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.IoC;
using Shared.Logging;
using Shared.Managers;
using Shared.Project.ItemEntry.Extensions;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Project.ItemEntry
{
    public class ItemAttributesModel
    {
        private SuperItem _superItem;
        private readonly string _culture;

        private List<ItemAttribute> _itemAttributes = new List<ItemAttribute>();

        public ItemAttributesModel(SuperItem superItem, string currentItemId)
        {
            _superItem = superItem;
            // Upper-cased once; this exact string is the key for every localized lookup in the
            // class.
            _culture = FactoryManager.PreferenceFactory.Create().CultureCode.ToUpper();

            // Must be set before InitAttributes, which finds the starting item by this id.
            TopRankedItemId = currentItemId;
            InitAttributes();
        }

        public string SuperItemName
        {
            get
            {
                if (_superItem.Name.LanguageValues.TryGetValue(_culture, out var jTokenValue))
                    return jTokenValue.ToString();

                // Falls back to the first language present, giving null when there are none.
                return _superItem.Name.LanguageValues.FirstOrDefault().Value?.ToString();
            }
        }

        public IEnumerable<IItemAttribute> ItemAttributes
        {
            get
            {
                // Runs on each enumeration, so a list left empty (for example, when the starting
                // item id was not found) is retried here.
                if (!_itemAttributes.Any())
                {
                    InitAttributes();
                }

                foreach (var itemAttribute in _itemAttributes)
                {
                    yield return itemAttribute;
                }
            }
        }

        public string TopRankedItemId { get; private set; }

        public void SetAttributeValue(string attributeId, string valueId)
        {
            // Unknown attribute ids are ignored without error.
            var attribute = _itemAttributes.FirstOrDefault(att => att.AttributeId == attributeId);
            if (attribute != null)
            {
                attribute.SelectedValueId = valueId;
                SetDependentAttributesToDefaultValue(attribute.Rank);
            }
        }

        private void InitAttributes()
        {
            // Without a matching item, the existing list is left untouched.
            var superItemAttribute = _superItem.Items.FirstOrDefault(i => i.ItemId.Equals(TopRankedItemId));
            if(superItemAttribute == null) return;

            _itemAttributes.Clear();
            foreach (var attr in _superItem.Attributes)
            {
                // Built from the attributes added so far, so each attribute is filtered only by
                // those before it.
                var currentSelections = GetSelectedAttributeValues(_itemAttributes);
                var attribute = PopulateAttributeBasedOnPriorSelections(attr, currentSelections);
                if (attribute != null)
                {
                    // Attributes the starting item has no value for are logged and skipped, so
                    // they never constrain later attributes.
                    if (superItemAttribute.Attributes.LanguageValues.ContainsKey(attr.Id))
                    {
                        var selectedValueId = superItemAttribute.Attributes.LanguageValues[attr.Id].ToString();
                        attribute.SelectedValueId = selectedValueId;
                        _itemAttributes.Add(attribute);
                    }
                    else
                    {
                        IoCContainer.Instance.Resolve<IMobileLogger>().
                            Log(MessageLevel.Debug, MessageSensitivity.NonSensitive, 
                            $"Super Item did not have attribute\nItemID: {superItemAttribute.ItemId}\nattributeID: {attr.Id}");
                    }
                }
            }
        }

        private void SetDependentAttributesToDefaultValue(int baseRank)
        {
            if (_superItem == null) return;

            // Builds the new list separately and assigns it only at the end.
            // PopulateAttributeBasedOnPriorSelections reads the old `_itemAttributes` to recover
            // each attribute's previous choice.
            var tempAttributes = GetItemAttributesAboveAndIncludingRank(baseRank);
            GetSuperItemAttributesBelowRank(baseRank).ForEach(superItemAttribute =>
            {
                var currentSelections = GetSelectedAttributeValues(tempAttributes);
                var attribute = PopulateAttributeBasedOnPriorSelections(superItemAttribute, currentSelections);
                if (attribute != null)
                {
                    tempAttributes.Add(attribute);
                }
            });

            _itemAttributes = tempAttributes;
            UpdateCurrentItemId();
        }

        private ItemAttribute PopulateAttributeBasedOnPriorSelections(SuperItemAttribute superItemAttribute, Dictionary<string, string> selections)
        {
            var possibleItems = _superItem.FilterItemsByAttributeValues(selections);
            var availableValues = superItemAttribute.FilterValuesByItems(possibleItems);
            // Looks the attribute up in the current list, not the one being built, so a user's
            // earlier choice can survive a change to a lower-ranked attribute.
            var previouslySelectedValueId = _itemAttributes.FirstOrDefault(attr => superItemAttribute.Id == attr.AttributeId)?.SelectedValueId;
            // Example: the previous choice is "red" and the remaining items still offer "red", so
            // it is kept. If it is gone, the first available value in list order is chosen
            // instead. A null previous choice is kept when null is valid for the filtered items.
            var previousValueIsAvailable = availableValues.Find(value => value.Id == previouslySelectedValueId) != null
                                           || (previouslySelectedValueId == null && superItemAttribute.NullIsValidValue(possibleItems));

            // An attribute with no available values returns null and is left out of the list.
            if (availableValues.Any())
            {
                var optionToSelect = previousValueIsAvailable ? previouslySelectedValueId :
                    availableValues.Count > 0 ? availableValues.First().Id : null;
                return PopulateAttribute(superItemAttribute, optionToSelect, availableValues);
            }

            return null;
        }

        private ItemAttribute PopulateAttribute(SuperItemAttribute superItemAttribute, string selectedValueId, List<SuperItemAttributeValues> availableValues)
        {
            return new ItemAttribute()
            {
                AttributeId = superItemAttribute.Id,
                AttributeName = superItemAttribute.AttributeName[_culture],
                SelectedValueId = selectedValueId,
                Rank = superItemAttribute.Rank,
                ValueIds = availableValues.OrderBy(value => value.Sort).Select(value => value.Id).ToList(),
                Values = availableValues.Select(value => new KeyValuePair<string, string>(value.Id, value.GetValueFor(_culture))).ToDictionary(pair => pair.Key, pair => pair.Value)
            };
        }

        private List<ItemAttribute> GetItemAttributesAboveAndIncludingRank(int baseRank)
        {
            // Ranks at or below the changed attribute's rank keep their current selections
            // unchanged.
            return _itemAttributes.Where(attribute => attribute.Rank <= baseRank).ToList();
        }

        private List<SuperItemAttribute> GetSuperItemAttributesBelowRank(int baseRank)
        {
            return _superItem.Attributes.Where(attribute => attribute.Rank > baseRank).ToList();
        }

        private Dictionary<string, string> GetSelectedAttributeValues(List<ItemAttribute> attributes)
        {
            // Null selections are included as null values in the filter map.
            return attributes.Select(attr => new KeyValuePair<string, string>(attr.AttributeId, attr.SelectedValueId)).ToDictionary(pair => pair.Key, pair => pair.Value);
        }

        private void UpdateCurrentItemId()
        {
            var currentSelections = GetSelectedAttributeValues(_itemAttributes);
            var possibleItems = _superItem.FilterItemsByAttributeValues(currentSelections);
            // Becomes null when no item matches every current selection.
            TopRankedItemId = possibleItems.FirstOrDefault()?.ItemId;
        }

        private class ItemAttribute : IItemAttribute
        {
            public string AttributeId { get; set; }
            public string AttributeName { get; set; }
            public List<string> ValueIds { get; set; }
            public string SelectedValueId { get; set; }
            public Dictionary<string, string> Values { get; set; }
            public int Rank { get; set; }

            public string GetDisplayValue(string id)
            {
                if (Values.TryGetValue(id, out var value))
                {
                    return value;
                }

                // Ids not among the available values display as an empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Read-only view for callers; Rank stays internal, and selections change only through
        /// SetAttributeValue.
        /// </summary>
        public interface IItemAttribute
        {
            string AttributeId { get; }
            string AttributeName { get; }
            List<string> ValueIds { get; }
            string SelectedValueId { get; }
            string GetDisplayValue(string id);
        }

    }
}
