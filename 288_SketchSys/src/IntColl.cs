using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Sys
{
	#region IntColl
	/// <summary>
	/// Contains a list of Integers.
	/// </summary>
	[Serializable]
	public class IntColl
	{
		#region Constructors
		/// <summary>
		/// Wraps a List&lt;int&gt; rather than deriving from it, so only the members below are
		/// exposed.
		/// </summary>
		readonly List<int> _list = new List<int>();
		/// <summary>
		/// Constructs an empty array.
		/// </summary>
		public IntColl()
		{
		}
		public IntColl( IntColl copyFrom )
		{
			_list = null;
			// A null copyFrom gives an empty list with capacity 0.
			int capacity = copyFrom!=null ? copyFrom.Count : 0;
			_list = new List<int>( capacity );
			CopyFrom( copyFrom );
		}
		public IntColl(params int[] ids)
		{
			// ids must not be null. A call with no arguments gives an empty list.
			_list = new List<int>(ids.Length);
			foreach (int i in ids)
			{
				_list.Add(i);
			}
		}
		#endregion

		/// <summary>
		/// The item of the coll at a specified index.
		/// </summary>
		public int this[int i]
		{
			get{ return _list[i]; }
			set{ _list[i] = value; }
		}

		public bool Add( int ID )
		{
			_list.Add( ID );
			return true;
		}
		public void AddRange( IntColl srcObj )
		{
			// srcObj must not be null. Duplicates are kept.
			_list.AddRange(srcObj._list);
		}

		/// <summary>
		/// Compares the list with another and adds any members to this list that
		/// aren't already in this list.
		/// </summary>
		public void AppendSetUnique( IntColl srcObj )
		{
			for( int i = 0; i < srcObj.Count; i++ )
				AppendUnique( srcObj._list[i] );
		}

		/// <summary>
		/// Checks that an id is not already in this list, and appends it if not.
		/// </summary>
		/// <returns>True</returns>
		public bool AppendUnique( int ID )
		{
			// Add runs only when ContainsID finds nothing. Both paths yield true.
			return ContainsID(ID) != -1 || Add(ID);
		}


		/// <summary>
		/// Can be used to access the array as if it were infinitely long.
		/// </summary>
		/// <remarks>
		/// The position can be beyond either end of the list, as the CircIndex function
		/// will adjust the position to be between 0 and list.count.
		/// </remarks>
		/// <param name="position">The position to access.</param>
		/// <returns>If the list is empty, 0 else the item at the position.</returns>
		public int CircGetID( int position )
		{
			bool empty = _list.Count > 0;
			int index = CircIndex( position );
			if ( index == -1 )
				return 0;
			else
				return _list[index];
		}


		/// <summary>
		/// Returns ID after the one passed in, or 0 if not found.
		/// </summary>
		/// <remarks>
		/// If current is last in the list, the first is returned, if there is more than 
		/// one item in the list.
		/// </remarks>
		/// <param name="current">some heading</param>
		/// <returns>Returns ID after the one passed in, or 0 if not found.</returns>
		public int CircGetNext( int current )
		{
			// Wraps from last to first, and a single-item list returns that same item. 0 also
			// means not found.
			int i = ContainsID( current );
			if ( i<_list.Count-1 && i >= 0 )
				return _list[i+1];
			if ( i==_list.Count-1 && i >= 0 )			// last? return first
				return _list[0];
			return 0;
		}


		/// <summary>
		/// Can be used to access the array as if it were infinitely long.
		/// Circularized index to be used when a position out of range is to be
		/// adjusted to remain within size.
		/// </summary>
		public int CircIndex( int position )
		{
		   if ( _list.Count == 0 )
				return -1;
			else
			{
			   // Example: with 4 items, 9 maps to 1. -1 % 4 is -1 in C#, so adding Count gives 3.
			   int i = position % _list.Count;
				if( i < 0)
					i += _list.Count;
			   return i;
			}
		}


		/// <summary>
		/// Empty the list.
		/// </summary>
		public void Clear()
		{
			_list.Clear();
		}
		/// <summary>
		/// Search the array for the presence of the argument.
		/// </summary>
		/// <param name="srchID">Search expression.</param>
		/// <returns>-1 if not found, otherwise the index of the first match found.</returns>
		public int ContainsID( int srchID )
		{			
			return _list.IndexOf( srchID );
		}
		/// <summary>
		/// Copies one list to another, erasing the original contents of the latter.
		/// </summary>
		/// <param name="srcObj">list of ids.</param>
		public void CopyFrom( IntColl srcObj )
		{
			Clear();
			if( srcObj != null)
			_list.AddRange(srcObj._list);
		}
		/// <summary>
		/// Returns the Count of the list.
		/// </summary>
		public int Count {get{ return _list.Count;}}

		/// <summary>
		/// Fills the list with the count specified. All the previous contents are lost.
		/// </summary>
		/// <param name="value">Value to fill list with.</param>
		public void Fill( int value )
		{
			Fill( value, 0 );
		}

		/// <summary>
		/// This function will set the specified value to the specified index or expand the count to a new
		/// maximum index and set the specified value to the new specified index.
		/// </summary>
		/// <param name="value">The value to set the specified index to.</param>
		/// <param name="newCount">The index to set the value to. This index can be oputside the current range, which will expand the index range.</param>
		public void Fill( int value, int newCount )
		{
			// A newCount of 0 overwrites in place and keeps Count. Any other value clears first,
			// and a negative one leaves the list empty.
			if ( newCount == 0 )
			{
				for ( int i = 0; i < _list.Count; i++ )
					_list[i] = value;
			}
			else
			{
				_list.Clear();
				for ( int j = 0; j < newCount; j++ )
					_list.Add( value );
			}
		}

		/// <summary>
		/// Search the sorted array for the presence of the search parm.
		/// </summary>
		/// <remarks>
		/// The list contents must be sorted in order to use this routine.
		/// </remarks>
		/// <param name="findID">Searchkey.</param>
		/// <returns>-1 if not found, otherwise the index of the match found.</returns>
		public int FindSorted( int findID )
		{
			if ( _list.Count < 1 )
				return -1;

			// if there are less than x in the list, it's just as efficient to use the
			// linear search mechanism
			if ( _list.Count < 10 )
				return this.ContainsID(findID);

			// Lists under 10 items took the linear path. From 10 on, the list must be in ascending
			// order. With duplicates, any matching index may be returned.
			int found = _list.BinarySearch(findID);
			if (found >= 0)
				return found; // position in the list
			// we are by definition here if we tried all the above options and not found.
			return -1;
		}

		/// <summary>
		/// Returns the value in the list at a specified position.
		/// </summary>
		/// <param name="position">The index of the list item to be returned.</param>
		/// <returns>The value of the list item.</returns>
		public int GetID( int position )
		{
			// Any invalid position returns 0, the same as a stored 0.
			if ( _list != null && _list.Count > 0 && position >= 0 && position < _list.Count )
				return _list[position];
			return 0;
		}

		/// <summary>
		/// Returns a copy of the list as a C style array.
		/// </summary>
		public int[] GetIDs()
		{
			return _list.ToArray();
		}
		/// <summary>
		/// Returns the last item in the list.
		/// </summary>
		/// <returns>The last item in the list, or 0 if the list is empty.</returns>
		public int GetLast()
		{
			if ( ! IsEmpty() )
				return _list[_list.Count-1];
			return 0;
		}
		/// <summary>
		/// Returns item after the one passed in, (or 0 if not found).
		/// </summary>
		/// <param name="current">The ID to find following.</param>
		/// <returns>The ID of the member after the one provided. Zero if not found.</returns>
		public int GetNext( int current )
		{
			int i = this.ContainsID( current );
			if ( i < _list.Count - 1 && i >= 0 )
				return _list[i+1];
			return 0;
		}

		/// <summary>
		/// Determine whether adjacent items in list have the same value.
		/// </summary>
		/// <remarks>
		/// This function makes a copy of the list and sorts it before comparing
		/// adjacent items. The isSorted tells the seeker that the list to check
		/// is already sorted, sparing the creation of a copy and the sort.
		/// </remarks>
		/// <returns>True if duplicates found</returns>
		public bool HasDuplicates()
		{
			return HasDuplicates( false );
		}
		/// <summary>
		/// Determine whether adjacent items in list have the same value.
		/// </summary>
		/// <remarks>
		/// This function makes a copy of the list and sorts it before comparing
		/// adjacent items. The isSorted tells the seeker that the list to check
		/// is already sorted, sparing the creation of a copy and the sort.
		/// </remarks>
		/// <param name="isSorted">Tells the function that the list is already sorted.</param>
		/// <returns>True if duplicates found</returns>
		public bool HasDuplicates( bool isSorted )
		{
			IntColl dups = new IntColl();
			if ( ! IsEmpty() )
			{
				dups.CopyFrom( this );
				if ( ! isSorted )
					dups.Sort();
				int curr = dups.GetID(0);
				// Example: [3,1,3] sorts to [1,3,3], where 3,3 are adjacent, so the result is
				// true. With isSorted true on an unsorted list, such pairs can be missed.
				for ( int i = 1; i < _list.Count; i++ )
				{
					int next = dups.GetID( i );
					if ( next == curr )
						return true;
					curr = next;
				}
			}
			return false;
		}
		/// <summary>
		/// Put a new member after a member with a specified id.
		/// </summary>
		/// <param name="newID">The ID to introduce.</param>
		/// <param name="oldID">The ID after which the new one will appear.</param>
		public void InsertAfter( int newID, int oldID )
		{
			int i = ContainsID( oldID );
			if ( i >= 0 )
				_list.Insert( i + 1, newID );
			else
				Add( newID );
		}

		/// <summary>
		/// Put a new member after a member with a specified position.
		/// </summary>
		/// <param name="newID">The ID to introduce.</param>
		/// <param name="position">The position of the member before which to insert into the array.</param>
		public void InsertAfterPos( int newID, int position )
		{
			// Valid positions run up to Count - 1, and Count or more throws. Negative positions
			// append.
			if ( position >= 0 )
				_list.Insert( position+1, newID );
			else
				Add( newID );
		}
		/// <summary>
		/// Put a new member before a member with a specified id.
		/// </summary>
		/// <param name="newID">The ID to introduce.</param>
		/// <param name="oldID">The old ID, before which to insert the new ID.</param>
		public void InsertBefore( int newID, int oldID )
		{
			int i = ContainsID( oldID );
			if ( i >= 0 )
				_list.Insert( i, newID );
			else
				Add( newID );
		}
		/// <summary>
		/// Put a new member before a member with a specified position.
		/// </summary>
		/// <param name="newID">The ID to introduce.</param>
		/// <param name="position">The position of the member before which to insert into the array.</param>
		public void InsertBeforePos( int newID, int position )
		{
			// Positions from 0 to Count are valid, and larger ones throw. Negative positions
			// append.
			if ( position >= 0 )
				_list.Insert( position, newID );
			else
				Add( newID );
		}
		/// <summary>
		/// Determine whether there are any entries in the list.
		/// </summary>
		/// <returns>True if no members in list</returns>
		public bool IsEmpty()
		{
			return _list.Count == 0;
		}
		/// <summary>
		/// Determine whether list contents match, ordering is important.
		/// </summary>
		/// <param name="srcObj">list to compare</param>
		/// <returns>True if all items and order same</returns>
		public bool IsEqual( IntColl srcObj )
		{
			// srcObj must not be null.
			if ( _list.Count != srcObj.Count )
				return false;
			for ( int i = 0; i < _list.Count; i++ )
				if ( _list[i]!=srcObj._list[i] )
					return false;
			return true;
		}
		/// <summary>
		/// Removes an item or all items with the specified value from the list.
		/// </summary>
		/// <param name="id">The item to remove</param>
		public void RemoveID( int id )
		{
			// Only the first occurrence is removed. A missing id gives -1, which RemovePos
			// rejects, so nothing changes.
			RemovePos( ContainsID( id ) );
		}

		/// <summary>
		/// Removes the last item in the list.
		/// </summary>
		public void RemoveLast()
		{
			if ( _list.Count > 0 )
				_list.RemoveAt( _list.Count - 1 );
		}
		/// <summary>
		/// Removes the item from a specified position.
		/// </summary>
		/// <remarks>
		/// Fails if the position specified is less than 1, &gt; the count of members
		/// or is less than zero.
		/// </remarks>
		/// <param name="position">The position [or index] of the member to remove.</param>
		/// <returns>True if the operation succeeded, otherwise false.</returns>
		public bool RemovePos( int position )
		{
			if ( position >= 0 && position < _list.Count )
			{
				_list.RemoveAt( position );
				return true;
			}
			else
				return false;
		}
		public bool ReplaceID(int oldID, IntColl newIDs )
		{
			int i = ContainsID( oldID );
			if ( i == -1 )
				return false;
			_list.RemoveAt( i );
			// newIDs must not be null. An empty one just removes the matched item.
			_list.InsertRange( i, newIDs._list );
			return true;
		}
		public bool ReplaceID( int oldID, int newID )
		{
			int i = ContainsID( oldID );
			if ( i == -1 )
				return false;
			// Only the first occurrence changes.
			_list[i] = newID;
			return true;
		}

		public void Reverse()
		{
			int hi = _list.Count - 1;
			int lo = 0;
			// Integer division: 5 items give 2 swaps and the middle item stays put. 4 items also
			// give 2 swaps.
			double halfCtE2 = ( _list.Count / 2 );
			for ( int i = 0, t; i < halfCtE2; i++ )
			{
				t = _list[hi]; _list[hi] = _list[lo]; _list[lo] = t;
				hi--;
				lo++;
			}
		}
		/// <summary>
		/// Places the provided argument into a specified position in the list.
		/// </summary>
		/// <remarks>
		/// If the position is not at the end of the array, it will be inserted into permanently, losing
		/// the previous value. If the position is less than zero, it will not be loaded into the array.
		/// </remarks>
		/// <param name="position">The position/index at which to insert the argument. Less than zero value is discarded. See Remarks for other issues.</param>
		/// <param name="ID">The value to be inserted.</param>
		/// <returns>True if the argument was inserted, else false.</returns>
		public bool SetID( int position, int ID )
		{
			// Pads with zeros up to position: SetID(3, 8) on [1] gives [1,0,0,8]. A negative
			// position throws.
			while ( position >= _list.Count )
				_list.Add( 0 );
			_list[position] = ID;
			return true;
		}
		/// <summary>
		/// Sorts the contents of the list.
		/// </summary>
		public void Sort()
		{
			// Lists of 0 or 1 items are already in order.
			if ( _list.Count > 1 )
				_list.Sort();
		}

	}//IntColl
	#endregion

}
