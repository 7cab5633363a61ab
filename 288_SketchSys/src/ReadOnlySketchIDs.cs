using System.Collections;
using System.Collections.Generic;
using Sketch.CoreEnumerations;

namespace Sketch.Sys
{
	/// <summary>
	/// A read-only container for SketchIDs.
	/// </summary>
	[System.Serializable]
	public class ReadOnlySketchIDs : IEnumerable
	{
		/// <summary>
		/// Read-only only through this class's public members. Subclasses change _ids directly.
		/// </summary>
		protected List<SktID> _ids = new List<SktID>();

		/// <summary>
		/// IEnumeration function function to get an enumerator.
		/// </summary>
		/// <returns>an enumerator object.</returns>
		public IEnumerator<SktID> GetEnumerator()
		{
			// Changing the collection while it is being enumerated makes the List enumerator throw
			// on its next step.
			return _ids.GetEnumerator();
		}
		
		IEnumerator IEnumerable.GetEnumerator()
		{ 	
			return _ids.GetEnumerator(); 
		}

		/// <summary>
		/// Returns the number of members in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				return _ids.Count;
			}
		}

		/// <summary>
		/// Returns the internal list as an array.
		/// </summary>
		/// <returns>an array of SktIDs.</returns>
		public SktID[] ToArray()
		{
			// Returns a copy, so later changes to the collection do not reach it.
			return _ids.ToArray();
		}

		/// <summary>
		/// Access to the members in the list by index.
		/// </summary>
		/// <param name="index">the ordinal position of the member sought.</param>
		/// <returns>the member requested.</returns>
		public SktID this[int index]
		{
			get
			{
				return _ids[index];
			}
		}

		/// <summary>
		/// Finds the index of the searched item
		/// </summary>
		/// <param name="srchID">id to search the collection for</param>
		/// <returns>its position/ordinal in the collection, of -1 if not found.</returns>
		public int IndexOf(SktID srchID)
		{
			return _ids.IndexOf(srchID);
		}

		/// <summary>
		/// Simple check if a member is present in a collection.
		/// </summary>
		/// <param name="srchID">The member to search for.</param>
		/// <returns>true if found</returns>
		public bool Contains(SktID srchID)
		{
			// Uses the default equality for SktID, as IndexOf does.
			return _ids.IndexOf(srchID)>=0;
		}

		/// <summary>
		/// Returns the member after the specified id based on position in the internal list.
		/// </summary>
		/// <param name="current">The member after which the needed member is.</param>
		/// <returns>The requested member if found, else SktID.None.</returns>
		public SktID GetNext( SktID current )
		{
			// There is no wrap-around: the last member and a missing id both give SktID.None.
			int i = IndexOf( current );
			if ( i<Count-1 && i>=0 )
				return this[i+1];
			return SktID.None;
		}

		/// <summary>
		/// Returns the last element in the collection or SktID.None if the collection is empty.
		/// </summary>
		/// <returns>the requested member.</returns>
		public SktID GetLast()
		{
			if (Count>0)
				return this[Count-1];
			return SktID.None;
		}
		/// <summary>
		/// Returns the first element in the collection or SktID.None if the collection is empty.
		/// </summary>
		/// <returns>the requested member.</returns>
		public SktID GetFirst()
		{
			if (Count > 0)
				return this[0];
			return SktID.None;

		}
	}//ReadOnlySketchIDs
}
