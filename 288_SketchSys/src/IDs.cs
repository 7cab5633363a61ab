/*
*	A few flavors of strong-typed id lists.
*/
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;

namespace Sketch.Sys
{
	/// <summary>
	/// Contains a list of longs.
	/// </summary>
	[Serializable]
	public class IDs: List<long>
	{
		#region Constructors

		/// <summary>
		/// Constructs an empty array.
		/// </summary>
		public IDs()
			: base()
		{
		}
		/// <summary>
		/// A null copyFrom gives an empty list, because CopyFrom skips null.
		/// </summary>
		public IDs(IDs copyFrom)
			: this()
		{
			CopyFrom(copyFrom);
		}
		public IDs(params long[] ids)
		{
			foreach (long id in ids)
			{
				Add( id );
			}
		}
		public IDs(IEnumerable<long> ids)
			: this()
		{
			foreach (long id in ids)
			{
				Add(id);
			}
		}
		#endregion

		/// <summary>
		/// Compares the list with another and adds any members to this list that
		/// aren't already in this list.
		/// </summary>
		public void AppendSetUnique( IDs srcObj )
		{
			// srcObj must not be null. Each item is looked up linearly, so the cost grows with
			// Count times srcObj.Count.
			for( int i = 0; i < srcObj.Count; i++ )
				AppendUnique( srcObj[i] );
		}

		/// <summary>
		/// Checks that an id is not already in this list, and appends it if not.
		/// </summary>
		/// <returns>True</returns>
		public bool AppendUnique( long ID )
		{
			// Always returns true, whether or not the ID was added.
			if ( ContainsID(ID) == -1 )
				Add( ID );
			return true;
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
		public long CircGetID( int position )
		{
			bool empty = Count > 0;
			// Example: with 4 items, position 9 reads index 1 and position -1 reads index 3.
			int index = CircIndex( position );
			if ( index == -1 )
				return 0;
			else
				return this[index];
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
		public long CircGetNext( Int64 current )
		{
			// Wraps from last to first. A single-item list returns that same item. A return of 0
			// cannot be told apart from a stored 0.
			int i = ContainsID( current );
			if ( i<Count-1 && i>=0 )
				return this[i+1];
			if ( i==Count-1 && i>=0 )			// last? return first
				return this[0];
			return 0;
		}


		/// <summary>
		/// Can be used to access the array as if it were infinitely long.
		/// Circularized index to be used when a position out of range is to be
		/// adjusted to remain within size.
		/// </summary>
		public int CircIndex( int position )
		{
		   if ( Count == 0 )
				return -1;
			else
			{
				// In C#, % keeps the sign of the dividend, so -1 % 4 is -1. Adding Count turns it
				// into 3.
				int i = position % Count;
				if( i < 0 )
					i += Count;
				return i;
			}
		}


		/// <summary>
		/// Search the array for the presence of the argument.
		/// </summary>
		/// <param name="srchID">Search expression.</param>
		/// <returns>-1 if not found, otherwise the index of the first match found.</returns>
		public Int32 ContainsID( Int64 srchID )
		{			
			return IndexOf( srchID );
		}
		/// <summary>
		/// Copies one list to another, erasing the original contents of the latter.
		/// </summary>
		/// <param name="srcObj">list of ids.</param>
		public void CopyFrom( IDs srcObj )
		{
			Clear();
			if (srcObj != null)
			{
				AddRange(srcObj);
			}
		}


		/// <summary>
		/// Fills the list with the count specified. All the previous contents are lost.
		/// </summary>
		/// <param name="value">Value to fill list with.</param>
		public void Fill( Int64 value )
		{
			Fill( value, 0 );
		}

		/// <summary>
		/// This function will set the specified value to the specified index or expand the count to a new
		/// maximum index and set the specified value to the new specified index.
		/// </summary>
		/// <param name="value">The value to set the specified index to.</param>
		/// <param name="newCount">The index to set the value to. This index can be oputside the current range, which will expand the index range.</param>
		public void Fill( Int64 value, Int64 newCount )
		{
			// A newCount of 0 overwrites every item and keeps Count. Any other value clears first,
			// and a negative one leaves the list empty. Example: Fill(7, 3) on [1,2] gives
			// [7,7,7].
			if ( newCount == 0 )
			{
				for ( int i = 0; i < Count; i++ )
					this[i] = value;
			}
			else
			{
				Clear();
				for ( int j = 0; j < newCount; j++ )
					this.Add( value );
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
		public Int64 FindSorted( Int64 findID )
		{
			if ( Count < 1 )
				return -1;

			// if there are less than x in the list, it's just as efficient to use the
			// linear search mechanism
			if ( Count < 10 )
				return this.ContainsID(findID);

			// Under 10 items the linear search above is used, so short unsorted lists still match.
			// From 10 items on, the list must be in ascending order. With duplicates, any matching
			// index may come back.
			long found = this.BinarySearch(findID);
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
		public Int64 GetID( Int32 position )
		{
			// Out-of-range positions return 0, the same as a stored 0.
			if ( Count > 0 && position >= 0 && position < Count )
				return this[position];
			return 0;
		}


		/// <summary>
		/// Returns a copy of the list as a C style array.
		/// </summary>
		public Int64[] GetIDs()
		{
			return this.ToArray();
		}


		/// <summary>
		/// Returns the last item in the list.
		/// </summary>
		/// <returns>The last item in the list, or 0 if the list is empty.</returns>
		public Int64 GetLast()
		{
			if ( ! IsEmpty() )
				return this[Count-1];
			return 0;
		}

		/// <summary>
		/// Returns item after the one passed in, (or 0 if not found).
		/// </summary>
		/// <param name="current">The ID to find following.</param>
		/// <returns>The ID of the member after the one provided. Zero if not found.</returns>
		public Int64 GetNext( Int64 current )
		{
			int i = this.ContainsID( current );
			if ( i < Count - 1 && i >= 0 )
				return this[i+1];
			return 0;
		}
		public bool HasDuplicates()
		{
			return HasDuplicates(false);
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
		public bool HasDuplicates(bool isSorted)
		{
			IDs dups = new IDs();
			if (!IsEmpty())
			{
				dups.CopyFrom(this);
				if (!isSorted)
					dups.Sort();
				long curr = dups.GetID(0);
				// The copy has the same Count as this list. Passing isSorted true for an unsorted
				// list misses duplicates that are not adjacent.
				for (int i = 1; i < Count; i++)
				{
					long val = dups.GetID(i);
					if (val == curr)
						return true;
					curr = val;
				}
			}
			return false;
		}
		/// <summary>
		/// Put a new member after a member with a specified id.
		/// </summary>
		/// <param name="newID">The ID to introduce.</param>
		/// <param name="oldID">The ID after which the new one will appear.</param>
		public void InsertAfter( Int64 newID, Int64 oldID )
		{
			int i = ContainsID( oldID );
			if ( i >= 0 )
				Insert( i + 1, newID );
			else
				Add( newID );
		}

		/// <summary>
		/// Put a new member after a member with a specified position.
		/// </summary>
		/// <param name="newID">The ID to introduce.</param>
		/// <param name="position">The position of the member before which to insert into the array.</param>
		public void InsertAfterPos( Int64 newID, int position )
		{
			// A position of Count or more throws from Insert, and Count - 1 appends. Negative
			// positions append.
			if ( position >= 0 )
				Insert( position+1, newID );
			else
				Add( newID );
		}

		/// <summary>
		/// Put a new member before a member with a specified id.
		/// </summary>
		/// <param name="newID">The ID to introduce.</param>
		/// <param name="oldID">The old ID, before which to insert the new ID.</param>
		public void InsertBefore( Int64 newID, Int64 oldID )
		{
			int i = ContainsID( oldID );
			if ( i >= 0 )
				Insert( i, newID );
			else
				Add( newID );
		}

		/// <summary>
		/// Put a new member before a member with a specified position.
		/// </summary>
		/// <param name="newID">The ID to introduce.</param>
		/// <param name="position">The position of the member before which to insert into the array.</param>
		public void InsertBeforePos( Int64 newID, int position )
		{
			// Positions from 0 to Count are valid, and larger ones throw. Negative positions
			// append.
			if ( position >= 0 )
				Insert( position, newID );
			else
				Add( newID );
		}

		/// <summary>
		/// Determine whether there are any entries in the list.
		/// </summary>
		/// <returns>True if no members in list</returns>
		public bool IsEmpty()
		{
			return Count == 0;
		}

		/// <summary>
		/// Determine whether list contents match, ordering is important.
		/// </summary>
		/// <param name="srcObj">list to compare</param>
		/// <returns>True if all items and order same</returns>
		public bool IsEqual( IDs srcObj )
		{
			// srcObj must not be null.
			if ( Count != srcObj.Count )
				return false;
			for ( int i = 0; i < Count; i++ )
				if ( this[i] != srcObj[i] )
					return false;
			return true;
		}

		public bool IsEqualIgnoreSequence(IDs srcObj)
		{
			// Checks only that the counts match and that each item here occurs somewhere in
			// srcObj. So [1,1,2] equals [1,2,2].
			if ( Count != srcObj.Count )
				return false;
			for ( int i = 0; i < Count; i++ )
			{
				long id = this[i];
				bool found = false;
				for ( int j = 0; j < srcObj.Count; j++ )
					if ( id == srcObj[j] )
					{
						found = true;
						break;
					}
				if ( ! found )
					return false;
			}
			return true;
		}

		/// <summary>
		/// Removes an item or all items with the specified value from the list.
		/// </summary>
		/// <param name="id">The item to remove</param>
		public void RemoveID( Int64 id )
		{
			// Only the first occurrence is removed. A missing id is ignored.
			Remove( id );
		}

		/// <summary>
		/// Removes the last item in the list.
		/// </summary>
		public void RemoveLast()
		{
			if ( Count > 0 )
				RemoveAt( Count - 1 );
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
		public bool RemovePos(Int32 position)
		{
			if ( position >= 0 && position < Count )
			{
				RemoveAt( position );
				return true;
			}
			else
				return false;
		}
		public bool ReplaceID(Int64 oldID, IDs newIDs)
		{
			int i = ContainsID(oldID);
			if (i == -1)
				return false;
			// Only the first occurrence is replaced. Its slot receives all of newIDs in order, and
			// an empty newIDs just removes it.
			RemoveAt(i);
			InsertRange(i, newIDs);
			return true;
		}
		public bool ReplaceID(Int64 oldID, Int64 newID)
		{
			int i = ContainsID(oldID);
			if (i == -1)
				return false;
			// Only the first occurrence changes.
			this[i] = newID;
			return true;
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
		public bool SetID( Int32 position, Int64 ID )
		{
			// Pads with zeros up to position. Example: SetID(4, 9) on [5,6] gives [5,6,0,0,9]. A
			// negative position throws from the indexer.
			while ( position >= Count )
				this.Add( 0 );
			this[position] = ID;
			return true;
		}

		public SktIDs ConvertToSktIDs()
		{
			SktIDs ret = new SktIDs();
			foreach (long val in this)
			{
				// Each value is cast to SktID one by one, keeping the order.
				ret.Add((SktID)val);
			}
			return ret;
		}
	}
}
