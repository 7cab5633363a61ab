/*
 * Extension methods that narrow a SuperItem selection, in which each item maps attribute ids to
 * chosen value ids. Given the user's selected values, they find the items still matching, the
 * attributes those items still set, and the values still possible for an attribute. Localized
 * names and values are read from LanguageValues dictionaries keyed by culture, falling back to the
 * first entry when the culture is missing. GetAttributesGivenSelectedAttributeValues combines the
 * item filter and the attribute filter into one step.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Project.ItemEntry.Extensions
{
    public static class SuperItemAttributeExtensions
    {
        public static string GetNameFor(this SuperItemAttribute attribute, string key)
        {
            JToken name;
            // If the culture key is missing, the name falls back to the first language entry in
            // the dictionary.
            if (attribute.AttributeName.LanguageValues.TryGetValue(key, out name))
            {
                return name.ToString();
            }
            return attribute.AttributeName.LanguageValues.FirstOrDefault().Value.ToString();
        }

        public static List<string> GetStringValuesFor(this SuperItemAttribute attribute, string key)
        {
            return attribute.Values.Select(value => value.GetValueFor(key)).ToList();
        }

        public static List<string> GetFilteredStringValuesFor(this SuperItemAttribute attribute, string key, List<SuperItemAttributes> availableItems)
        {
            // Same as GetStringValuesFor, but limited to values that at least one available item
            // actually uses.
            return attribute.FilterValuesByItems(availableItems).Select(value => value.GetValueFor(key)).ToList();
        }

        public static List<SuperItemAttributeValues> FilterValuesByItems(this SuperItemAttribute attribute, List<SuperItemAttributes> availableItems)
        {
            // A value is kept when some available item stores this attribute's id with exactly
            // that value id as text; e.g. if the items hold only red and blue, a green value is
            // dropped. The original value order is kept.
            return attribute.Values.Where(value =>
                availableItems
                .Select(item => item.Attributes)
                .FirstOrDefault(availableAttributes =>
                {
                    JToken attributeValue;
                    return availableAttributes.LanguageValues.TryGetValue(attribute.Id, out attributeValue)
                        && attributeValue.ToString() == value.Id;
                }) != null).ToList();
        }

        /// <summary>
        /// True when some available item has this attribute present with a null or empty value.
        /// </summary>
        public static bool NullIsValidValue(this SuperItemAttribute attribute, List<SuperItemAttributes> availableItems)
        {
            return availableItems
                .Select(item => item.Attributes)
                .Any(availableAttributes =>
                {
                    JToken attributeValue;
                    // An item that lacks the attribute key does not count; only a key that is
                    // present with a null or "" value does.
                    return availableAttributes.LanguageValues.TryGetValue(attribute.Id, out attributeValue)
                        && string.IsNullOrEmpty(attributeValue?.ToString());
                });
        }
    }

    public static class SuperItemAttributeValuesExtensions
    {
        public static string GetValueFor(this SuperItemAttributeValues values, string culture)
        {
            JToken value;
            if (values.Value.LanguageValues.TryGetValue(culture, out value))
            {
                return value.ToString();
            }
            // Unlike GetNameFor, this fallback uses ?. so a null first value, or an empty
            // dictionary, gives null.
            return values.Value.LanguageValues.FirstOrDefault().Value?.ToString();
        }
    }

    public static class SuperItemExtensions
    {
        public static List<SuperItemAttribute> GetRankedAttributes(this SuperItem superItem)
        {
            var sortedList = new List<SuperItemAttribute>(superItem.Attributes);
            // Sorts a copy in ascending Rank, so superItem.Attributes keeps its own order.
            sortedList.Sort((a, b) => a.Rank - b.Rank);
            return sortedList;
        }

        public static SuperItemAttribute GetSuperItemAttribute(this SuperItem superItem, string objectId)
        {
            // Returns null when no attribute has this id.
            return superItem.Attributes.FirstOrDefault(attr => attr.Id == objectId);
        }

        public static List<SuperItemAttributes> FilterItemsByAttributeValues(this SuperItem superItem, Dictionary<string, string> attributeValues)
        {
            return superItem.Items
                .Where(item => item.Attributes.LanguageValues.Aggregate(true, (accum, entry) => {
                    // Once an entry fails, the remaining entries are skipped and the item stays
                    // rejected.
                    if (!accum) { return accum; }
                    string value;
                    value = attributeValues.TryGetValue(entry.Key, out value) ? value : null;
                    var itemHasAttribute = attributeValues.ContainsKey(entry.Key);
                    var selectedValueMatchesItem = itemHasAttribute && value == entry.Value.ToString();
                    // True when no value is selected for this attribute, so it places no
                    // constraint on the item.
                    var attributeIsNull = !itemHasAttribute;
                    return accum && (selectedValueMatchesItem || attributeIsNull);
                }))
                .ToList();
        }

        public static List<SuperItemAttribute> GetAttributesThatAreSetInItems(this SuperItem superItem, List<SuperItemAttributes> availableItems)
        {
            // Keeps the attributes, in rank order, for which at least one available item has the
            // id key; an empty item list yields no attributes.
            return superItem.GetRankedAttributes().Where(attribute =>
                availableItems.Aggregate(false, (accum, item) =>
                {
                    JToken value;
                    var stringValue = item.Attributes.LanguageValues.TryGetValue(attribute.Id, out value) ? value.ToString() : null;
                    return accum || stringValue != null;
                })
            ).ToList();
        }

        public static List<SuperItemAttribute> GetAttributesGivenSelectedAttributeValues(this SuperItem superItem, Dictionary<string, string> attributeValues)
        {
            // Gives the attributes still worth offering after the current selection is applied to
            // the items.
            return superItem.GetAttributesThatAreSetInItems(superItem.FilterItemsByAttributeValues(attributeValues));
        }
    }
}
