/*
 * Extension methods that narrow a super item's variants by the selected attribute values and
 * report which attributes still carry values. GetAttributesGivenSelectedAttributeValues chains the
 * two steps. FilterItemsByAttributeValues keeps each item whose language values either match the
 * selection or use keys the selection does not mention. GetAttributesThatAreSetInItems then keeps
 * the rank-ordered attributes that have a value in at least one remaining item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Project.ItemEntry.Extensions
{
    public static class SuperItemExtensions
    {
        public static List<SuperItemAttribute> GetRankedAttributes(this SuperItem superItem)
        {
            // Sorts a copy so that superItem.Attributes keeps its own order.
            var returnList = new List<SuperItemAttribute>(superItem.Attributes);

            returnList.Sort(delegate (SuperItemAttribute a, SuperItemAttribute b)
            {
                // Ascending by Rank, so ranks 3 and 1 give 2 and rank 1 comes first. checked makes
                // an overflowing subtraction throw instead of wrapping around.
                return checked(a.Rank - b.Rank);
            });

            return returnList;
        }

        public static SuperItemAttribute GetSuperItemAttribute(this SuperItem superItem, string objectId)
        {
            // Returns null when no Id matches; if Ids repeat, the first match wins.
            return superItem.Attributes.FirstOrDefault(attr => attr.Id == objectId);
        }

        public static List<SuperItemAttributes> FilterItemsByAttributeValues(this SuperItem superItem, Dictionary<string, string> attributeValues)
        {
            var filteredItems = from item in superItem.Items
                                where item.Attributes.LanguageValues.Aggregate(true, (bool accum, KeyValuePair<string, Newtonsoft.Json.Linq.JToken> entry) =>
                                {
                                    // Once any entry has failed, the remaining entries are passed
                                    // through without being checked.
                                    if (!accum)
                                    {
                                        return accum;
                                    }
                                    attributeValues.TryGetValue(entry.Key, out var value);
                                    // Values are compared in string form, so a selection of color
                                    // "red" keeps an item whose color is "red" and drops one whose
                                    // color is "blue". Selected keys that the item lacks are never
                                    // visited, so the item still passes.
                                    var containsKeyValueMatch = attributeValues.ContainsKey(entry.Key) && value == entry.Value.ToString();
                                    var hasNotSpecifiedTheValue = !attributeValues.ContainsKey(entry.Key);
                                    return accum && (containsKeyValueMatch || hasNotSpecifiedTheValue);
                                })
                                select item;
            return filteredItems.ToList();
        }

        public static List<SuperItemAttribute> GetAttributesThatAreSetInItems(this SuperItem superItem, List<SuperItemAttributes> availableItems)
        {
            var rankedAttributes = superItem.GetRankedAttributes();

            var selectableAttributes = rankedAttributes.Where(attribute => {
                var hasAValidAttributeValue = availableItems.Aggregate(false, (accum, item) => {
                        item.Attributes.LanguageValues.TryGetValue(attribute.Id, out var value);
                        // An attribute counts as set when any item holds a non-null token under
                        // its Id. An empty availableItems list therefore yields no attributes.
                        return accum || value?.ToString() != null;
                    }
                );
                return hasAValidAttributeValue;
            });
            return selectableAttributes.ToList();
        }

        public static List<SuperItemAttribute> GetAttributesGivenSelectedAttributeValues(this SuperItem superItem, Dictionary<string, string> attributeValues)
        {
            var filteredItems = superItem.FilterItemsByAttributeValues(attributeValues);

            var availableSelectableAttributes = superItem.GetAttributesThatAreSetInItems(filteredItems);
            return availableSelectableAttributes;
        }
    }
}
