/*
 * Chooses a style for each group of a grouped collection view by reading the search type of the
 * group's first FilterChipItem. Search and None each get their own style, and any other type gets
 * AllOtherDataTemplate.
 */
using Ixrerio.MP.ControlCenter.Data;
using Ixrerio.MP.ControlCenter.Presenter;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Ixrerio.UI.ControlCenter
{
    public class SearchGroupingStyleSelector : StyleSelector
    {
        public Style ExistingFilterDataTemplate { get; set; }
        public Style NoneDataTemplate { get; set; }
        public Style SearchDataTemplate { get; set; }
        public Style AllOtherDataTemplate { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item is null)
            {
                return null;
            }

            var collection = item as CollectionViewGroup;

            FilterChipItem chipItem = null;

            if(collection != null)
            {
                // Only the first item decides the style for the whole group. An empty group, or a
                // first item that is not a FilterChipItem, leaves chipItem null, so no style is
                // returned.
                chipItem = collection.Items.Count > 0 ? collection.Items[0] as FilterChipItem : null;
            }

            if (chipItem is null)
            {
                return null;
            }

            // A Search-type group gets SearchDataTemplate.
            if (chipItem.SearchType.Equals(FilterSearchType.Search))
            {
                return SearchDataTemplate;
            }

            if (chipItem.SearchType.Equals(FilterSearchType.None))
            {
                return NoneDataTemplate;
            }

            return AllOtherDataTemplate;
        }
    }
}
