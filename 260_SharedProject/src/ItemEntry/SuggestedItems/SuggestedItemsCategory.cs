/*
 * Groups the category codes that map to one category type, with a display name looked up from that
 * type once at construction. Codes are kept in the order they are added, and repeats are not
 * filtered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Shared.Data;

namespace Shared.Project.ItemEntry.SuggestedItems
{
    public class SuggestedItemsCategory
    {
        private List<string> _categoryCodes;
        public PLCategoryType Type { get; }
        public string DisplayName { get; }
        /// <summary>
        /// Callers get the live list as a read-only sequence, so codes added later still show up
        /// through it.
        /// </summary>
        public IEnumerable<string> CategoryCodes => _categoryCodes;

        public SuggestedItemsCategory(PLCategoryType type)
        {
            Type = type;
            DisplayName = PLCategoryTypeHelper.GetCategoryDescriptionFromPLCategoryType(Type);
            _categoryCodes = new List<string>();
        }

        /// <summary>
        /// Appends without checking for duplicates; the model adds each ranked code only after
        /// confirming it is in the price list.
        /// </summary>
        public void AddCategoryCode(string categoryCode)
        {
            _categoryCodes.Add(categoryCode);
        }

        public override string ToString()
        {
            var fields = GetType().GetFields()
                .Select(field => $"{field.Name}: {field.GetValue(this)}");
            return string.Join(", ", fields);
        }
    }
}
