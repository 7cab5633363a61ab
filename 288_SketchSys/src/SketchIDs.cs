using Sketch.CoreEnumerations;

namespace Sketch.Sys
{
	/// <summary>
	/// A container for SketchIDs. Dumb little wrapper for List&lt;SktID&gt;.
	/// </summary>
	[System.Serializable]
	public sealed class SketchIDs : ReadOnlySketchIDs
	{
		#region Constructors

		/// <summary>
		/// Default constructor, builds an empty array.
		/// </summary>
		public SketchIDs()
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="peer">Another instance.</param>
		public SketchIDs(ReadOnlySketchIDs peer)
		{
			// Takes a snapshot of peer at construction, so later changes to peer do not show here.
			// peer must not be null.
			_ids.AddRange(peer.ToArray());
		}

		/// <summary>
		/// Creates container filled with a weakly typed collection of sketch ids.
		/// </summary>
		/// <param name="peer">a weakly typed collection of sketch ids.</param>
		public SketchIDs(SktID[] peer)
		{
			// peer must not be null. Its items are copied, not the array itself.
			_ids.AddRange(peer);
		}
		#endregion

		/// <summary>
		/// Adds a member to the collection.
		/// </summary>
		/// <param name="id">the member to add.</param>
		public void Add(SktID id)
		{
			_ids.Add(id);
		}

		/// <summary>
		/// Removes a member from a collection.
		/// </summary>
		/// <param name="id">the member to remove.</param>
		public void Remove(SktID id)
		{
			// Only the first occurrence is removed. A missing id is ignored.
			_ids.Remove(id);
		}

		/// <summary>
		/// Replaces the specified oldID member with the newID member.
		/// </summary>
		/// <param name="oldID">The member to be replaced.</param>
		/// <param name="newID">The member to replace with.</param>
		/// <returns>True if oldID was in the collection to be substituted, false if not.</returns>
		public bool Replace(SktID oldID, SktID newID)
		{
			int i = IndexOf(oldID);
			if (i == -1)
				return false;
			// Goes through the writable indexer below.
			this[i] = newID;
			return true;
		}

		/// <summary>
		/// Inserts a memnber in the collection before the old/search member.
		/// </summary>
		/// <param name="newID">the member to insert.</param>
		/// <param name="oldID">The member to insert before. If not found, the new member will be inserted at the end.</param>
		public void InsertBefore( SktID newID, SktID oldID )
		{
			int i = IndexOf( oldID );
			if ( i >= 0 )
				_ids.Insert( i, newID );
			else
				Add( newID );
		}
		/// <summary>
		/// Inserts a memnber in the collection after the old/search member.
		/// </summary>
		/// <param name="newID">the member to insert.</param>
		/// <param name="oldID">The member to insert after. If not found, the new member will be inserted at the end.</param>
		public void InsertAfter( SktID newID, SktID oldID )
		{
			int i = IndexOf( oldID );
			if ( i >= 0 )
				_ids.Insert( i + 1, newID );
			else
				Add( newID );
		}
		/// <summary>
		/// Sets the value of the numbered index - writable property.
		/// </summary>
		public new SktID this[int index]
		{
			// Hides the read-only base indexer with new, so code holding a ReadOnlySketchIDs
			// reference sees only the getter.
			get
			{
				return _ids[index];
			}
			set
			{
				_ids[index] = value;
			}
		}

	}//SketchIDs
}
