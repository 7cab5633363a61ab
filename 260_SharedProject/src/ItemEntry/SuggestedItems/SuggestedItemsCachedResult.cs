/*
 * Holds one cached suggested-items response, stored under a request key by the item-entry model.
 */
using System.Collections.Generic;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Project.ItemEntry.SuggestedItems
{
    public class SuggestedItemsCachedResult
    {
        /// <summary>
        /// Each entry is a category code followed directly by its selector code, with no separator.
        /// </summary>
        public List<string> CategorySelectorPairs { get; set; }
        public List<SuggestedItemsCategory> Categories { get; set; }
        public TypeOfLossFilterStatus FilterStatus { get; set; }
    }
}
