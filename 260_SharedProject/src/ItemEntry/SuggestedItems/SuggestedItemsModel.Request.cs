using System.Collections.Generic;
using System.Linq;
using Shared.Data;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Project.ItemEntry.SuggestedItems
{
    internal partial class SuggestedItemsModel
    {
        /// <summary>
        /// The room codes of the selected groups, as the suggestions requests send them.
        /// </summary>
        internal IEnumerable<string> SelectedRoomTypes => GetRoomTypesFromSelectedGroups(Xm8ItemEntryOperations.GetGroupingDoc, SelectedGroups);

        /// <summary>
        /// The frequently-used-items request for the current type of loss, property state and selected rooms. The
        /// category codes come from whichever cached ranking first holds a category of the given type (as 145's
        /// CommonItemsModel builds its parameters); with none they stay null, which is the unfiltered request.
        /// </summary>
        private SearchSuggestedItemsRequest CreateFrequentlyUsedItemsRequest(PLCategoryType categoryType = PLCategoryType.None)
        {
            var categoryWithCodes = _suggestedItemsCache.Values
                .Where(cachedResult => cachedResult?.Categories != null)
                .SelectMany(cachedResult => cachedResult.Categories)
                .FirstOrDefault(category => category.Type == categoryType);

            return new SearchSuggestedItemsRequest
            {
                TypeOfLoss = GetSelectedTypeOfLoss(),
                State = GetPropertyAddressState(),
                RoomTypes = SelectedRoomTypes.ToList(),
                CategoryCodes = categoryWithCodes?.CategoryCodes?.ToList(),
                SearchItemType = GetItemSearchType()
            };
        }
    }
}
