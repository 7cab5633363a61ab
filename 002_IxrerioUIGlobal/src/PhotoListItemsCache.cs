/*
 * Keeps WinForms ListViewItems in lists keyed by a group name, apart from what a ListView
 * currently shows. GetItemsWithGroupSet matches a ListViewGroup by its Header and assigns that
 * group to each cached item. GetAllItems flattens the lists in a given order, or in dictionary
 * order of the non-empty groups when no order is given. Remove and SetOrder edit a group's list or
 * replace it.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Ixrerio.UI.Global
{
    internal class PhotoListItemsCache
    {
        private Dictionary<string, List<ListViewItem>> _allPhotoListItems;

        public PhotoListItemsCache()
        {
            _allPhotoListItems = new Dictionary<string, List<ListViewItem>>();
        }

        public void AddItem(ListViewItem item, string group)
        {
            List<ListViewItem> items;
            if(!_allPhotoListItems.TryGetValue(@group, out items))
            {
                items = new List<ListViewItem>();
                _allPhotoListItems.Add(@group, items);
            }

            items.Add(item);
        }

        public List<ListViewItem> GetItemsWithGroupSet(ListViewGroup group)
        {
            List<ListViewItem> items;
            // Returns null, not an empty list, when nothing was ever added under that header.
            if(!_allPhotoListItems.TryGetValue(group.Header, out items))
            {
                return null;
            }

            foreach(ListViewItem it in items)
            {
                it.Group = group;
            }

            return items;
        }

        public List<ListViewItem> GetAllItems()
        {
            return GetAllItems(GetGroupsContainingItems());
        }

        /// <summary>
        /// Names that are not cached are skipped. For example, ["B","X","A"] with only A and B
        /// cached yields B's items, then A's.
        /// </summary>
        public List<ListViewItem> GetAllItems(List<string> orderedGroups)
        {
            List<ListViewItem> items = new List<ListViewItem>();
            foreach(string group in orderedGroups)
            {
                List<ListViewItem> allItems;
                if(_allPhotoListItems.TryGetValue(group, out allItems))
                {
                    foreach(ListViewItem item in allItems)
                    {
                        items.Add(item);
                    }
                }
            }

            return items;
        }

        public void Remove(ListViewItem lvi)
        {
            List<ListViewItem> items;
            // If Group is unset or not cached, every list is searched, and only the first match is
            // removed.
            if(lvi.Group != null && _allPhotoListItems.TryGetValue(lvi.Group.Header, out items))
            {
                items.Remove(lvi);
            }
            else
            {
                foreach(KeyValuePair<string, List<ListViewItem>> kvp in _allPhotoListItems)
                {
                    if(kvp.Value.Contains(lvi))
                    {
                        kvp.Value.Remove(lvi);
                        break;
                    }
                }
            }
        }

        public List<string> GetGroupsContainingItems()
        {
            List<string> groups = new List<string>();
            foreach(KeyValuePair<string, List<ListViewItem>> kvp in _allPhotoListItems)
            {
                // Lists emptied by Remove stay as keys but are left out here.
                if(kvp.Value.Count > 0)
                {
                    groups.Add(kvp.Key);
                }
            }

            return groups;
        }

        public void SetOrder(string group, List<ListViewItem> orderedItems)
        {
            // The caller's list object itself becomes the cached list.
            _allPhotoListItems[@group] = orderedItems;
        }
    }
}
