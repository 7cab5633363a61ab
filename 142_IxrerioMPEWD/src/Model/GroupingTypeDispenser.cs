/*
 * Looks up the GroupingType for a grouping description in an asynchronous, callback-based way.
 * DispenseGroupingTypeAsync asks the group code table for the profile's selection items, and the
 * continuation AfterGetSelectionItems does the matching. The description is first converted from
 * display form by the Translator, then compared with each item's Description. The caller's
 * OnComplete receives the first match's Type, or General when nothing matches.
 */
using Core.Data.Estimation;
using System;
using System.Collections.ObjectModel;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model
{
    public class GroupingTypeDispenser
    {
        private IGroupCode _groupingCodeTable;
        private Translator _translator;

        public GroupingTypeDispenser(IGroupCode groupingCodeTable, Translator translator)
        {
            _groupingCodeTable = groupingCodeTable;
            _translator = translator;
        }

        public void DispenseGroupingTypeAsync(string profileCode, string groupingDescription, Action<GroupingType> OnComplete)
        {
            // Returns before the lookup finishes. The lambda captures the description and callback
            // so the continuation can match once the items arrive.
            _groupingCodeTable.GetSelectionItemsAsync(profileCode, null, items => AfterGetSelectionItems(groupingDescription, items, OnComplete));
        }

        /// <summary>
        /// Every path ends in a single OnComplete call. A null item list or no matching description
        /// both produce GroupingType.General.
        /// </summary>
        private void AfterGetSelectionItems(string groupingDescription, ObservableCollection<GroupCodeSelectionItem> retrievedItems, Action<GroupingType> OnComplete)
        {
            GroupingType groupingType = GroupingType.General;
            if (retrievedItems != null)
            {
                var grpDesc = _translator.GrpDescFromDisplay(groupingDescription);
                foreach (GroupCodeSelectionItem item in retrievedItems)
                {
                    // Exact string comparison against the translated description. The first
                    // matching item wins and the loop stops.
                    if (item.Description == grpDesc)
                    {
                        groupingType = item.Type;
                        break;
                    }
                }
            }
            OnComplete(groupingType);
        }
    }
}
