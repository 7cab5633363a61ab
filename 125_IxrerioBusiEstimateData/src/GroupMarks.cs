/*
 * Holds a set of integer marks without duplicates in a SysSortedList and exchanges it as comma
 * separated text. SetFromString and ToString convert to and from that text, Mark and Unmark edit
 * the set, and Equals compares contents regardless of which instance built them.
 */
using System;
using Core.Sys;

namespace Ixrerio.Busi.EstimateData
{
	public class GroupMarks : IEquatable<GroupMarks>
	{
		private const char SEP = ',';
		private SysSortedList<int> _sortedList = new SysSortedList<int>();

		public GroupMarks()
		{}

		public GroupMarks( GroupMarks peer )
		{
			foreach( int item in peer._sortedList )
			{
				_sortedList.Add( item );
			}
		}

		public GroupMarks( string list )
		{
			SetFromString( list );
		}

		/// <summary>
		/// Replaces the whole set; segments that fail to parse or repeat a value are skipped, so
		/// "5,x,5,,3" yields only 5 and 3, and a null string throws.
		/// </summary>
		public void SetFromString( string list )
		{
			_sortedList.Clear();
			int searchStart = 0;
			while( searchStart<list.Length )
			{
				int comma = list.IndexOf( SEP, searchStart );
				if( comma<0 )
					comma = list.Length;
				int val;
				if( int.TryParse( list.Substring( searchStart, comma-searchStart ), out val ) && !_sortedList.Contains( val ) )
				{
					_sortedList.Add( val );
				}
				searchStart = comma+1;
			}
		}

		/// <summary>
		/// Marks an id in the collection, duplicates are ignored
		/// </summary>
		/// <param name="id"></param>
		public void Mark(int id)
		{
			if(!_sortedList.Contains(id))
				_sortedList.Add(id);
		}

		public void Unmark(int id)
		{
			_sortedList.Remove(id);
		}

		public bool IsMarked(int id)
		{
			return _sortedList.Contains( id );
		}

		public void UnmarkAll()
		{
			_sortedList.Clear();
		}

		public int this[int n] { get { return _sortedList[n]; } }

		public override string ToString()
		{
			string list = "";
			int count=_sortedList.Count;
			// Each value is followed by a comma and the last comma is trimmed afterwards, so 3, 7
			// and 12 give "3,7,12" and an empty set gives "".
			for( int idx=0; idx<count; ++idx )
				list += _sortedList[idx].ToString() + SEP;
			if( list.Length > 0 )
				list=list.Remove( list.Length-1, 1 );
			return list;
		}

		public int Count
		{
			get { return _sortedList.Count; }
		}
		
		/// <summary>
		/// Convert.ToInt32 throws on non-numeric or out of range text, which becomes a false result
		/// here, while a null key converts to 0 and marks 0.
		/// </summary>
		public bool Mark(string key)
		{
			bool success = true;
			try
			{
				int id = Convert.ToInt32(key);
				Mark(id);
			}
			catch(Exception)
			{
				success = false;
			}
			return success;
		}

		public bool Unmark(string key)
		{
			bool success = true;
			try
			{
				int key2 = Convert.ToInt32(key);
				Unmark(key2);
			}
			catch(Exception)
			{
				success = false;
			}
			return success;
		}


		/// <summary>
		/// n is 1-based and clamped: with marks 4, 8 and 9, n of 0 gives 4, n of 2 gives 8 and n of
		/// 7 gives 9, and an empty set gives 0.
		/// </summary>
		public int GetNth( int n )
		{
			int count=_sortedList.Count;
			if( count==0 )
				return 0;
			if( n<1 )
				return _sortedList[0];
			if( n>count )
				return _sortedList[count-1];
			return _sortedList[n-1];
		}
		public int[] GetMarkedGrpIDs()
		{
			return _sortedList.ToArray();
		}

		public override bool Equals(object obj)
		{
			// At this level we only support actual GroupMarks objects
			if ( obj == null || GetType() != obj.GetType() )
				return false;

			GroupMarks other = obj as GroupMarks;

			if (other == null)
				return false;

			// Now call the operator Equals passing the casted object instance
			return Equals(other);
		}

		/// <summary>
		/// Two instances are equal when each contains every mark of the other.
		/// </summary>
		public bool Equals(GroupMarks marks)
		{
			if ( marks == null )
				return false;

			// Compare the locally marked IDs against the other instance
			foreach (int markID in marks.GetMarkedGrpIDs())
			{
				if ( !IsMarked(markID) )
				{
					return false;
				}
			}

			// Compare the other marked IDs against this instance
			foreach (int markID in _sortedList)
			{
				if ( !marks.IsMarked(markID) )
				{
					return false;
				}
			}

			// Everything checked out OK, so return success
			return true;
		}

		/// <summary>
		/// Uses only the count and the first and last entries, so marks 2, 5 and 9 give (2 + 9) * 3
		/// = 33.
		/// </summary>
		public override int GetHashCode()
		{
			if (_sortedList.Count == 0)
				return 0;
			else
				return (_sortedList[0] + _sortedList[_sortedList.Count-1]) * _sortedList.Count;
		}
	}
}
