/*
 * Helpers that read localized text from a super item attribute and narrow its values to the ones a
 * given list of items actually uses. Name lookups try the requested language key and otherwise
 * fall back to the dictionary's first entry; value text comes from GetValueFor in the values
 * extensions. FilterValuesByItems feeds GetFilteredStringValuesFor, and NullIsValidValue answers
 * whether any item leaves the attribute blank.
 */
using Shared.Data;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Project.ItemEntry.Extensions
{
    public static class SuperItemAttributeExtensions
    {
        public static string GetNameFor(this SuperItemAttribute attribute, string key)
        {
            if (attribute.AttributeName.LanguageValues.TryGetValue(key, out var value))
            {
                return value.ToString();
            }

            //return first language value if none match the passed in key
            return attribute.AttributeName.LanguageValues.FirstOrDefault().Value.ToString();
        }

        public static List<string> GetStringValuesFor(this SuperItemAttribute attribute, string key)
        {
            return attribute.Values.Select(value => value.GetValueFor(key)).ToList();
        }

        /// <summary>
        /// Same as GetStringValuesFor, but limited to values that at least one of the given items
        /// uses, in the order of attribute.Values.
        /// </summary>
        public static List<string> GetFilteredStringValuesFor(this SuperItemAttribute attribute, string key, List<SuperItemAttributes> availableItems)
        {
            var filteredValues = attribute.FilterValuesByItems(availableItems);
            return filteredValues.Select(value => value.GetValueFor(key)).ToList();
        }

        /// <summary>
        /// Each item's Attributes.LanguageValues is looked up with this attribute's Id as the key,
        /// and its entry is read as the chosen value Id. A value is kept when some item's entry
        /// equals its Id exactly, case-sensitive. Example: attribute Id "color" with values "red"
        /// and "blue", and one item whose color entry is "red", keeps just "red". Items lacking the
        /// key never match, and an empty item list keeps nothing.
        /// </summary>
        public static List<SuperItemAttributeValues> FilterValuesByItems(this SuperItemAttribute attribute, List<SuperItemAttributes> availableItems)
        {
            return attribute.Values.Where(value => availableItems.Select(item => item.Attributes)
                                                                 .FirstOrDefault(availableAttributes =>
                                                                 {
                                                                     var dimensionValue = availableAttributes.LanguageValues.TryGetValue(attribute.Id, out var currentAttribute)
                                                                         ? currentAttribute.ToString()
                                                                         : null;
                                                                     return dimensionValue != null && dimensionValue == value.Id;
                                                                 }) != null)
                                  .ToList();
        }

        /// <summary>
        /// True when any item has an entry for this attribute whose text is null or empty. An item
        /// that lacks the key altogether does not count, and an empty item list gives false.
        /// </summary>
        public static bool NullIsValidValue(this SuperItemAttribute attribute, List<SuperItemAttributes> availableItems)
        {
            return availableItems.Select(item => item.Attributes)
                                 .Any(availableAttributes => availableAttributes.LanguageValues.TryGetValue(attribute.Id, out var currentAttribute) 
                                                         && string.IsNullOrEmpty(currentAttribute?.ToString()));
        }
    }
}
