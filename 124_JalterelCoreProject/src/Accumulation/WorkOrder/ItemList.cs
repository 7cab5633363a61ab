/*
 * Keeps an ordered list of items and stamps each added or inserted item with the next ID from a
 * counter starting at 0.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.Accumulation.WorkOrder
{
	public class ItemList
	{
		private List<ItemListItem> _items;
		private int _nextID;

		public ItemList()
		{
			_items = new List<ItemListItem>();
		}

		public void AddItem(ItemListItem item)
		{
			item.ID = _nextID++;
			_items.Add( item );
		}

		public void InsertItem( int index, ItemListItem item )
		{
			item.ID = _nextID++;
			_items.Insert( index, item );
		}

		public ItemListItem GetItem(int itemID)
		{
			// Treats the ID as a list position and returns null when it is past the end.
			if (itemID < _items.Count)
			{
				return _items[ itemID ];
			}

			return null;
		}

		public int Count
		{
			get { return _items.Count; }
		}

		public ItemListItem this[ int n ]
		{
			get { return _items[ n ]; }
		}

	}
}
