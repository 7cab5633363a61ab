/*
 * Keeps an observable, sorted collection of keyed items that can be loaded, merged, overwritten,
 * added to and deleted from, with a case-insensitive search over the items' sort keys. Each bulk
 * operation ends by re-sorting through SortCriteria and raising LoadListItemsCompleted, while
 * item-level changes reach subscribers through ListChanged, which relays the current collection's
 * CollectionChanged. Re-sorting builds a new ObservableCollection and hooks the relay onto it, so
 * a caller holding an older ListItems reference stops seeing changes. Most changes lock on the
 * collection instance that is current when they run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Shared.Models
{
    public abstract class ListModel<T> where T : ListDisplayItem
    {
        public const int InvalidListIndex = -1;

        public event NotifyCollectionChangedEventHandler ListChanged;
        public event EventHandler LoadListItemsCompleted;

        public ObservableCollection<T> ListItems { get; private set; }
        public virtual SortCriteria SortCriteria { get; set; }
        public string SearchText { get; set; }
        /// <summary>
        /// Outside a search this returns a copy, so changing the returned list does not touch
        /// ListItems.
        /// </summary>
        public List<T> FilteredItems { get { return IsSearching ? SearchItems : ListItems.ToList(); } }
        protected virtual List<T> SearchItems
        {
            get
            {
                if (!IsSearching)
                {
                    return ListItems.ToList();
                }

                // Substring match anywhere in the key, ignoring case under the current culture;
                // "ohn" matches "John".
                List<T> searchItems = ListItems.ToList().FindAll(item => item.SortKey.IndexOf(SearchText, 0, StringComparison.CurrentCultureIgnoreCase) != -1);
                return (List<T>)SortList(searchItems);
            }
        }
        protected bool IsSearching { get { return !string.IsNullOrWhiteSpace(SearchText); } }

        protected ListModel()
        {
            // The relay subscribed here is attached only to this first collection; SortList
            // attaches it again to each replacement.
            ListItems = new ObservableCollection<T>();
            ListItems.CollectionChanged += HandleListItemsCollectionChanged;
        }

        public virtual void LoadInNewListOfItems(List<T> newItems)
        {
            // Subscribers first see a reset, then one Add per item, and then the collection is
            // replaced by the sorted copy.
            ClearList();
            lock (ListItems)
            {
                foreach (var item in newItems)
                {
                    ListItems.Add(item);
                }
            }

            SortList();
            OnLoadListItemsCompleted();
        }

        /// <summary>
        /// Merges new items into the Project list without clearing the list.
        /// </summary>
        /// <param name="newItems">The new items to save</param>
        public virtual void MergeInNewListItems(List<T> newItems)
        {
            // An empty new list clears everything instead of removing items one by one.
            if (newItems.Count == 0)
            {
                // Empty the list if the new list is empty
                ClearList();
            }
            else
            {
                // Removal runs first, so AddItems compares only against items that are kept.
                RemoveItemsNotInNewList(newItems);
                AddItems(newItems);
                SortList();
            }

            OnLoadListItemsCompleted();
        }

        /// <summary>
        /// Overwrite an already existing item with a new version.
        /// </summary>
        /// <param name="newItems">Items to overwrite the items with</param>
        public virtual void OverWriteListItems(List<T> newItems)
        {
            lock (ListItems)
            {
                foreach (var item in newItems)
                {
                    // Matches use the collection's equality for T; the removed items are then
                    // added back by AddItems, so each matching entry is replaced by the new
                    // instance.
                    ListItems.Remove(item);
                }
            }

            AddItems(newItems);
            SortList();
            OnLoadListItemsCompleted();
        }

        /// <summary>
        /// Remove projects from the list that are not in the new list
        /// </summary>
        /// <param name="newItems">The new list of P.</param>
        protected virtual void RemoveItemsNotInNewList(List<T> newItems)
        {
            var oldItems = new List<T>();
            foreach (T item in ListItems)
            {
                // Membership uses the equality for T through List.Contains.
                if (!newItems.Contains(item))
                {
                    oldItems.Add(item);
                }
            }

            lock (ListItems)
            {
                foreach (var item in oldItems)
                {
                    ListItems.Remove(item);
                }
            }
        }

        /// <summary>
        /// Add new projects to the list that are not already there.
        /// </summary>
        /// <param name="newItems">The new project list</param>
        protected virtual void AddItems(List<T> newItems)
        {
            var itemsToAdd = new List<T>();
            foreach (var item in newItems)
            {
                if (!ListItems.Contains(item))
                {
                    itemsToAdd.Add(item);
                }
            }

            foreach (var itemToAdd in itemsToAdd)
            {
                // Inserts before the first item that ranks lower by CompareTo, and at the end
                // when none does.
                int indexToInsert = ListItems.Count;
                // With keys "a" and "c", adding "b" skips "a", whose CompareTo gives
                // Compare("b","a") > 0, and stops at "c", where Compare("b","c") < 0, so "b" goes
                // in at index 1.
                foreach (var item in ListItems)
                {
                    if (item.CompareTo(itemToAdd) < 0)
                    {
                        indexToInsert = ListItems.IndexOf(item);
                        break;
                    }
                }

                lock (ListItems)
                {
                    ListItems.Insert(indexToInsert, itemToAdd);
                }
            }
        }

        protected virtual void OnLoadListItemsCompleted()
        {
            EventHandler handler = LoadListItemsCompleted;
            if (handler != null)
            {
                handler(this, null);
            }
        }

        protected virtual void SortList()
        {
            lock (ListItems)
            {
                // The new collection is built from the sorted copy without raising
                // CollectionChanged, so subscribers get no event for a reorder.
                ListItems = new ObservableCollection<T>(SortList(ListItems.ToList()));
                // Without this the relay would stay on the old collection and ListChanged would
                // stop firing.
                ListItems.CollectionChanged += HandleListItemsCollectionChanged;
            }
        }

        protected virtual IEnumerable<T> SortList(List<T> listToSort)
        {
            if (CanNotSort(listToSort))
            {
                return listToSort;
            }

            // Sorts by the named primary and secondary properties in the given direction.
            return listToSort.SortGenericList(SortCriteria.PropertyNameToSortOn,
                SortCriteria.SecondaryPropertyNameToSortOn, SortCriteria.Direction);
        }

        private bool CanNotSort(List<T> listToSort)
        {
            // Without criteria, a primary property name or any items, the list is returned in its
            // current order.
            return (SortCriteria == null || String.IsNullOrWhiteSpace(SortCriteria.PropertyNameToSortOn) ||
                listToSort == null || listToSort.Count == 0);
        }

        protected virtual void HandleListItemsCollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            if (ListChanged != null)
            {
                ListChanged(sender, e);
            }
        }

        private void ClearList()
        {
            lock (ListItems)
            {
                ListItems.Clear();
            }
        }

        public virtual bool Delete(int index)
        {
            bool returnValue = false;

            lock (ListItems)
            {
                // An out-of-range index returns false instead of throwing.
                if (index >= 0 && index < ListItems.Count)
                {
                    ListItems.RemoveAt(index);
                    returnValue = true;
                }
            }

            return returnValue;
        }

        public virtual int Add(T item)
        {
            lock (ListItems)
            {
                ListItems.Add(item);
            }

            // The item is appended and then the whole list is re-sorted, so its final position
            // depends on SortCriteria.
            SortList();
            // Searched in the new sorted collection; without sort criteria the item stays at the
            // end.
            return ListItems.IndexOf(item);
        }
    }
}
