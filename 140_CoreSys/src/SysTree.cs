/*
 * A sorted collection with no duplicates, stored in one List and kept in ascending CompareTo
 * order. Adds and lookups use binary search, and inserts go at the computed spot so the order
 * holds without re-sorting. Enumeration, the indexer and ToArray all return elements in that
 * sorted order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core.Sys.NoRes;

namespace Core.Sys
{
	public class SysTree<K>
		: IEnumerable<K>
			where K : IComparable
	{
		// -------------------- Constructors --------------------

		public SysTree()
		{
			_list = new List<K>();
		}
		public SysTree(int capacity)
		{
			// A negative capacity makes List throw here.
			_list = new List<K>{ Capacity = capacity };
		}
		public SysTree([NotNull] SysTree<K> peer)
		{
			// Builds a new list holding the peer's elements, so later adds or removes on either
			// tree do not affect the other.
			_list = new List<K>(peer._list);
		}

		public void SetInitialCapacity(int capacity)
		{
			// List throws if capacity is set below the current Count.
			_list.Capacity = capacity;
		}
		public int GetCapacity()
		{
			return _list.Capacity;
		}

		// -------------------- Public members --------------------

		public void Add(K k)
		{
			int pos;
			// FindSpot returns false when an equal element is already present. In that case Add
			// throws, while AddIfNotExists returns false.
			if (true != FindSpot(k, out pos))
				throw new ArgumentException(@"Duplicate in SysCollections.SysTree");
			DoAdd(k, pos);
		}
		public bool AddIfNotExists(K k)
		{
			int pos;
			if (true != FindSpot(k, out pos))
				return false;
			DoAdd(k, pos);
			return true;
		}
		private void DoAdd(K k, int posToAdd)
		{
			if (null == k)
				throw new ArgumentNullException(@"k");
			_list.Insert(posToAdd, k);
		}

		/// <summary>
		/// Searches for the position at which the
		/// specified item would be inserted. Returns false
		/// if an equal item already exists.
		/// </summary>
		public bool FindSpot(K k, out int pos)
		{
			// Binary search
			var low = 0;
			var high = _list.Count - 1;
			// Starting pos at Count means a key greater than every element is appended at the end.
			pos = high + 1;
			for (; low <= high; )
			{
				var mid = (low + high) / 2;
				var midObj = _list[mid];
				switch (Math.Sign(k.CompareTo(midObj)))
				{
					case 0:		// == 
						return false;
					case 1:		// >
						low = mid + 1;
						break;
					default:	// <
						high = mid - 1;
						// Each time k is smaller than the middle element, that index becomes the
						// insertion candidate. Example: with [10,20,30] and k=25, mid=1 moves low
						// to 2, then mid=2 (30) sets pos=2, so 25 is inserted between 20 and 30.
						pos = mid;
						break;
				}
			}
			return true;
		}

		/// <summary>
		/// Searches for an object that equals the
		/// specified item, and returns the index found or -1.
		/// </summary>
		public int IndexOf(K k)
		{
			// Binary search
			var low = 0;
			var high = _list.Count - 1;
			for (; low <= high; )
			{
				var mid = (low + high) / 2;
				var midObj = _list[mid];
				switch (Math.Sign(k.CompareTo(midObj)))
				{
					case 0: // ==
						// Equality is decided by CompareTo returning 0, not by Equals.
						return mid;
					case 1: // >
						low = mid + 1;
						break;
					default: // <
						high = mid - 1;
						break;
				}
			}
			return -1;
		}
		public bool Contains(K k)
		{
			return IndexOf(k) >= 0;
		}
		public void Remove(K k)
		{
			var pos = IndexOf(k);
			// Removing an element that is not present is a silent no-op. Removing one that is
			// present leaves the remaining elements in sorted order.
			if (pos >= 0)
				_list.RemoveAt(pos);
		}
		public void RemoveAt(int pos)
		{
			_list.RemoveAt(pos);
		}
		public void Clear()
		{
			_list.Clear();
		}
		public K[] ToArray()
		{
			return _list.ToArray();
		}

		public K this[int n]
		{
			get { return _list[n]; }
		}
		public int Count { get { return _list.Count; } }

		public IEnumerator<K> GetEnumerator()
		{
			// The enumerator reads the tree's own list directly, not a snapshot of it.
			return new SysSortedListEnum(_list);
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return new SysSortedListEnum(_list);
		}
		private sealed class SysSortedListEnum : IEnumerator<K>
		{
			// -------------------- Constructors --------------------

			public SysSortedListEnum(List<K> list)
			{
				_list = list;
			}

			// -------------------- Public members --------------------

			public void Dispose()
			{ }
			public bool MoveNext()
			{
				// Reading Current before the first MoveNext, or after it returns false, indexes
				// out of range and the List throws.
				return ++_pos < _list.Count;
			}
			public void Reset()
			{
				_pos = -1;
			}
			K IEnumerator<K>.Current { get { return _list[_pos]; } }
			public object Current { get { return _list[_pos]; } }

			// -------------------- Private members --------------------

			private readonly List<K> _list;
			private int _pos = -1;
		}

		// -------------------- Private members --------------------

		[NotNull]
		private readonly List<K> _list;
	}
}
