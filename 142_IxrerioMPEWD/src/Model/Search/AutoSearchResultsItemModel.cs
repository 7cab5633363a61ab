/*
 * Holds the view state for one auto search result subgroup. The subgroup is fixed at construction,
 * while the busy flag, link text and link enablement can be set freely.
 */
using Core.Data.Search;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.MP.EWD.Model.Search
{
    public class AutoSearchResultsItemModel : IModel
    {
        [NotNull]
        public SearchResultsSetSubGroup SubGroup { get; private set; }
        public bool IsBusy { get; set; }
        
        [CanBeNull]
        public string LinkText { get; set; }
        [CanBeNull]
        public bool LinkIsEnabled { get; set; }
        
        public AutoSearchResultsItemModel([NotNull] SearchResultsSetSubGroup subGroup)
        {
            SubGroup = subGroup;
        }
    }
}
