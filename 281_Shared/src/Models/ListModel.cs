/*
 * Keeps an observable list of display items with search filtering and property-based sorting.
 * Items arrive by full replacement, merging or overwriting, and each path ends by sorting and
 * raising LoadListItemsCompleted. SortList swaps in a new ObservableCollection and reattaches the
 * change handler, so ListChanged subscribers keep receiving changes while anyone holding an
 * earlier ListItems reference does not.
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
		readonly object _lockObject = new object();

		public event NotifyCollectionChangedEventHandler ListChanged;

		public event EventHandler LoadListItemsCompleted;

		public ObservableCollection<T> ListItems { get; private set; }

		public virtual SortCriteria SortCriteria { get; set; }

		public string SearchText { get; set; }

		public List<T> FilteredItems
		{
			get
			{
				// Returns a copy either way; searching filters and applies SortCriteria, otherwise
				// items keep their order in ListItems.
				return IsSearching ? SearchItems : ListItems.ToList();
			}
		}

		protected virtual List<T> SearchItems
		{
			get
			{
				if(!IsSearching)
				{
					return ListItems.ToList();
				}

                // Keeps items whose SortKey contains SearchText anywhere, ignoring case under the
                // current culture; for example, the search text an matches Banana and ANT.
                var searchItems = ListItems.ToList().FindAll(item => !(item.SortKey.IndexOf(SearchText, 0, StringComparison.CurrentCultureIgnoreCase) == -1));

				return SortList(searchItems).ToList();
			}
		}

		protected bool IsSearching
		{
			get
			{
				// Whitespace-only search text counts as not searching.
				return !String.IsNullOrWhiteSpace(SearchText);
			}
		}

		protected ListModel()
		{
			ListItems = new ObservableCollection<T>();
			ListItems.CollectionChanged += HandleListItemsCollectionChanged;
		}

		public virtual void LoadInNewListOfItems(List<T> newItems)
		{
			ClearList();

			lock (_lockObject)
			{
				foreach (var item in newItems)
				{
					ListItems.Add(item);
				}
			}

			SortList();

			OnLoadListItemsCompleted();
		}

		public virtual void MergeInNewListItems(List<T> newItems)
		{
			// An empty new list clears the whole collection instead of removing items one at a
			// time.
			if (newItems.Count == 0)
			{
				ClearList();
			}
			else
			{
				RemoveItemsNotInNewList(newItems);
				AddItems(newItems);
				SortList();
			}

			OnLoadListItemsCompleted();
		}

		public virtual void OverWriteListItems(List<T> newItems)
		{
			lock(_lockObject)
			{
				foreach (var item in newItems)
				{
					// Removes each stored item equal to an incoming one, so AddItems can put the
					// incoming instances in their place.
					ListItems.Remove(item);
				}
			}

			AddItems(newItems);
			SortList();
			OnLoadListItemsCompleted();
		}

		protected virtual void RemoveItemsNotInNewList(List<T> newItems)
		{
			var itemsToRemove = new List<T>();
			foreach (var item in ListItems)
			{
				if (!newItems.Contains(item))
				{
					itemsToRemove.Add(item);
				}
			}

			lock (_lockObject)
			{
				foreach (var item in itemsToRemove)
				{
					ListItems.Remove(item);
				}
			}
		}

		protected virtual void AddItems(List<T> newItems)
		{
			var notContainedItems = new List<T>();
			// The missing items are collected before any insertion, so an item listed twice in
			// newItems and absent from the list is inserted twice.
			foreach (var item in newItems)
			{
				if (!ListItems.Contains(item))
				{
					notContainedItems.Add(item);
				}
			}

			foreach (var item in notContainedItems)
			{
				// Inserts before the first existing item that compares lower, which keeps the
				// descending CompareTo order (ascending SortKey, as CompareTo is reversed); if none
				// is lower, the item goes at the end.
				var firstAbove = ListItems.Count;
				foreach (var existingItem in ListItems)
				{
					if (existingItem.CompareTo(item) < 0)
					{
						firstAbove = ListItems.IndexOf(existingItem);
						break;
					}
				}

				lock (_lockObject)
				{
					ListItems.Insert(firstAbove, item);
				}
			}
		}

		protected virtual void OnLoadListItemsCompleted()
		{
			var handler = LoadListItemsCompleted;
			// Handlers receive null EventArgs and must not read them.
			if (handler != null) handler(this, null);
		}

		protected virtual void SortList()
		{
			lock(_lockObject)
			{
				// The sorted items go into a new instance, which raises no CollectionChanged for
				// the reorder; the handler has to be attached again because the old subscription
				// belongs to the replaced collection.
				ListItems = new ObservableCollection<T>(SortList(ListItems.ToList()));
				ListItems.CollectionChanged += HandleListItemsCollectionChanged;
			}
		}

		protected virtual IEnumerable<T> SortList(List<T> listToSort)
		{
			if (CanNotSort(listToSort))
			{
				return listToSort;
			}

			return SortUtil.SortGenericList(listToSort, SortCriteria.PropertyNameToSortOn,
			                                                 SortCriteria.SecondaryPropertyNameToSortOn,
			                                                 SortCriteria.Direction);
		}

		private bool CanNotSort(List<T> listToSort)
		{
			// In any of these cases the list is returned unchanged, unsorted.
			return SortCriteria == null
				   || String.IsNullOrWhiteSpace(SortCriteria.PropertyNameToSortOn)
				   || listToSort == null
				   || listToSort.Count == 0;
		}

		protected virtual void HandleListItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (ListChanged != null)
			{
				ListChanged.Invoke(sender, e);
			}
		}

		private void ClearList()
		{
			lock(_lockObject)
			{
				ListItems.Clear();
			}
		}

		public virtual bool Delete(int index)
		{
			var didDelete = false;
			lock(_lockObject)
			{
				// An out-of-range index returns false without throwing.
				if (index >= 0 && index < ListItems.Count)
				{
					ListItems.RemoveAt(index);
					didDelete = true;
				}
			}
			return didDelete;
		}

		public virtual int Add(T item)
		{
			lock(_lockObject)
			{
			    ListItems.Add(item);
			}
		    SortList();
			// Index after sorting, which can differ from the position where the item was appended.
			return ListItems.IndexOf(item);
		}
	}
}
