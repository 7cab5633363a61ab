/*
 * Exposes a GroupingFilter's type and items for binding. Both properties read and write straight
 * through to the wrapped filter, so changes land in the filter itself. The constructor rejects
 * null, so GroupingFilter is always set.
 */
using System.Collections.ObjectModel;
using Core.Sys;

namespace Ixrerio.MP.EWD.Model
{
    public class GroupingFilterOptionsModel : IModel
    {
        public GroupingFilter.GroupingFilterType FilterType
        {
            get { return GroupingFilter.FilterType; }
            set { GroupingFilter.FilterType = value; }
        }

        public ObservableCollection<GroupingFilterOptionsItem> FilterItems
        {
            get { return GroupingFilter.FilterItems; }
        }

        [NotNull]
        public GroupingFilter GroupingFilter { get; private set; }

        public GroupingFilterOptionsModel(GroupingFilter groupingFilter)
        {
            if (groupingFilter == null)
            {
                throw new System.ArgumentNullException("groupingFilter");
            }

            GroupingFilter = groupingFilter;
        }
    }
}
