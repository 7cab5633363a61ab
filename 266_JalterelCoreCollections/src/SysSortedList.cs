/*
 * Keeps key-value pairs ordered by key in two parallel lists, where index i of the key list pairs
 * with index i of the value list, so every insert and removal touches both at the same position.
 * Lookups binary-search the key list through CompareTo. Adds first use FindSpot to get the
 * insertion index, then DoAdd inserts at it, keeping keys ascending. The enumerator and GetByIndex
 * read the same lists by index, yielding pairs in key order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Jalterel.Core.Collections
{
	[DataContract]
	public class SysSortedList<K, V> : IEnumerable<KeyValuePair<K, V>> where K : IComparable
	{
		/// <summary>
		/// Holds keys in ascending order with no equal keys; it is serialized under the name Keys
		/// alongside Values, and both lists must stay the same length.
		/// </summary>
		[DataMember(Name = "Keys")] private readonly List<K> _keyList;
		[DataMember(Name = "Values")] private readonly List<V> _valueList;

		public SysSortedList()
		{
			_keyList = new List<K>();
			_valueList = new List<V>();
		}

		public SysSortedList(int capacity)
		{
			_keyList = new List<K>(capacity);
			_valueList = new List<V>(capacity);
		}

		public SysSortedList(List<Tuple<K, V>> initialList)
		{
			_keyList = new List<K>(initialList.Count);
			_valueList = new List<V>(initialList.Count);
			// Sorts by Item1 before appending, so the binary searches hold without inserting pairs
			// one at a time.
			foreach(Tuple<K, V> item in initialList.OrderBy(item => item.Item1))
			{
				_keyList.Add(item.Item1);
				_valueList.Add(item.Item2);
			}
		}

		/// <summary>
		/// Copies both lists, so later adds or removes on either instance leave the other
		/// unchanged.
		/// </summary>
		public SysSortedList(SysSortedList<K, V> peer)
		{
			_keyList = new List<K>(peer._keyList);
			_valueList = new List<V>(peer._valueList);
		}

		public void Add(KeyValuePair<K, V> pair) { Add(pair.Key, pair.Value); }

		/// <summary>
		/// Throws ArgumentException when the key already exists, because FindSpot then returns
		/// false.
		/// </summary>
		public void Add(K k, V v)
		{
			int pos;
			bool found = FindSpot(k, out pos);

			if(!found)
				throw new ArgumentException("Duplicate in SysSortedList");

			DoAdd(k, v, pos);
		}

		/// <summary>
		/// Returns false and leaves the list unchanged when the key already exists.
		/// </summary>
		public bool AddIfNotExists(K k, V v)
		{
			int pos;
			bool found = FindSpot(k, out pos);

			if(!found)
				return false;

			DoAdd(k, v, pos);
			return true;
		}

		private void DoAdd(K k, V v, int posToAdd)
		{
			if(k == null)
				throw new ArgumentNullException("k");
			_keyList.Insert(posToAdd, k);
			_valueList.Insert(posToAdd, v);
		}

		private int Compare(K k, K kmid) { return k.CompareTo(kmid); }

		/// <summary>
		/// Returns false when k is present; otherwise returns true with pos set to the index of the
		/// first key greater than k, or Count when no key is greater. Example with keys 10, 20, 30
		/// and k = 25: mid 1 (20) moves lower to 2, then mid 2 (30) sets upper to 1 and pos to 2,
		/// so 25 goes between 20 and 30.
		/// </summary>
		private bool FindSpot(K k, out int pos)
		{
			int lower = 0;
			int upper = _keyList.Count - 1;
			// Default for a k above every key, and 0 for an empty list.
			pos = upper + 1;
			while(lower <= upper)
			{
				int mid = (lower + upper) / 2;
				K kmid = _keyList[mid];
				int result = Compare(k, kmid);
				//=   0 -> return false, no spot
				//>   0 -> lower moves up, pos will default to len
				//<   0 -> upper moves down, down to where new item should end up
				if(result == 0)
					return false;

				if(result > 0)
				{
					lower = mid + 1;
					continue;
				}

				upper = mid - 1;
				pos = mid;
			}

			return true;
		}

		/// <summary>
		/// Returns -1 when k is absent.
		/// </summary>
		public int IndexOfKey(K k)
		{
			int lower = 0;
			int upper = _keyList.Count - 1;
			while(lower <= upper)
			{
				int mid = (lower + upper) / 2;
				K kmid = _keyList[mid];
				int result = Compare(k, kmid);
				if(result == 0)
					return mid;

				if(result > 0)
				{
					lower = mid + 1;
					continue;
				}

				upper = mid - 1;
			}

			return -1;
		}

		/// <summary>
		/// Returns the index of k or of the closest key below it, or -1 when every key is above k.
		/// </summary>
		public int FindEqualOrClosestPrior(K k)
		{
			int lower = 0;
			int upper = _keyList.Count - 1;
			while(lower <= upper)
			{
				int mid = (lower + upper) / 2;
				K kmid = _keyList[mid];
				int result = Compare(k, kmid);
				if(result == 0)
					return mid;

				if(result > 0)
				{
					lower = mid + 1;
					continue;
				}

				upper = mid - 1;
			}

			// With no match, upper ends just below the insertion point: keys 10, 20, 30 with k =
			// 25 end with upper 1, the index of 20.
			return upper;
		}

		public bool ContainsKey(K k) { return IndexOfKey(k) >= 0; }

		public void Remove(K k)
		{
			int pos = IndexOfKey(k);
			if(pos < 0)
				return;

			_keyList.RemoveAt(pos);
			_valueList.RemoveAt(pos);
		}

		public void Clear()
		{
			_keyList.Clear();
			_valueList.Clear();
		}

		/// <summary>
		/// The setter overwrites the value of an existing key or inserts a new pair in sorted
		/// position.
		/// </summary>
		public V this[K k]
		{
			get
			{
				int pos = IndexOfKey(k);
				if(pos >= 0)
					return _valueList[pos];
				throw new KeyNotFoundException("Key not found in SysSortedList");
			}
			set
			{
				int pos = IndexOfKey(k);
				if(pos >= 0)
					_valueList[pos] = value;
				else
					Add(k, value);
			}
		}

		public int Count => _keyList.Count;
		public ReadOnlyList<K> Keys => new ReadOnlyList<K>(_keyList);
		/// <summary>
		/// Returns the backing value list itself, so writes through it change the stored values.
		/// </summary>
		public IList<V> Values => _valueList;

		public bool TryGetValue(K k, out V v)
		{
			int pos = IndexOfKey(k);
			if(pos >= 0)
			{
				v = _valueList[pos];
				return true;
			}

			v = default(V);
			return false;
		}

		/// <summary>
		/// Index is a sorted position, not a key; an out-of-range index yields default and false.
		/// </summary>
		public bool GetByIndex(int index, out V v)
		{
			if(index < 0 || index >= Count)
			{
				v = default(V);
				return false;
			}

			v = _valueList[index];
			return true;
		}

		public IEnumerator<KeyValuePair<K, V>> GetEnumerator()
		{
			return new SysSortedListEnumerator(_keyList, _valueList);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new SysSortedListEnumerator(_keyList, _valueList);
		}

		/// <summary>
		/// Reads the owner's live lists by index, with no snapshot taken.
		/// </summary>
		private sealed class SysSortedListEnumerator : IEnumerator<KeyValuePair<K, V>>
		{
			private readonly List<K> _keyList;
			private readonly List<V> _valueList;
			private int _pos = -1;

			public SysSortedListEnumerator(List<K> keyList, List<V> valueList)
			{
				_keyList = keyList;
				_valueList = valueList;
			}

			public void Dispose() { }

			public bool MoveNext()
			{
				// The position starts at -1, so the first MoveNext lands on index 0.
				_pos++;
				return _pos < _keyList.Count;
			}

			public void Reset() { _pos = -1; }

			KeyValuePair<K, V> IEnumerator<KeyValuePair<K, V>>.Current
			{
				get { return new KeyValuePair<K, V>(_keyList[_pos], _valueList[_pos]); }
			}

			public object Current
			{
				get
				{
					return new KeyValuePair<K, V>(_keyList[_pos], _valueList[_pos]);
				}
			}
		}

	}
}
