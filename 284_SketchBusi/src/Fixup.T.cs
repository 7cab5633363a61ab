/*
 * Maps old IDs to new IDs as a dictionary. FixupID swaps an ID for its mapped value and leaves
 * unmapped IDs unchanged; the collection overloads apply that to each element, and FixupIDs(Fixup)
 * composes two mappings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
  [Serializable]
  public class Fixup<T> : Dictionary<T, T>
    {
    public void FixupID(ref T id)
      {
      T val;
      if (base.TryGetValue(id, out val)) 
        id = val;
      }

    public T FixupID(T id) 
    {
        T val;
        return base.TryGetValue(id, out val) ? val : id;
    }

    public void FixupIDs( IList<T> ids )
      {
        for(int i=0; i<ids.Count; i++)
          ids[i] = FixupID(ids[i]);
      }

      public void FixupIDs( ICollection<T> ids )
      {
        // ICollection has no indexer, so values are fixed in a list copy, then the collection is
        // cleared and refilled in its enumeration order.
        List<T> _ids = new List<T>(ids);

        FixupIDs(_ids);

        ids.Clear();
        foreach(T id in _ids)
          ids.Add(id);
      }

      public Fixup<T> FixupIDs(Fixup<T> fixup)
    {
	          Fixup<T> f = new Fixup<T>();

      foreach(KeyValuePair<T,T> kvp in fixup)
      {
        T oldID = kvp.Key;
        T newID = kvp.Value;

        // Keys keep their old IDs and values pass through this map: this {5→7} with argument {2→5}
        // yields {2→7}.
        FixupID(ref newID);

        f.Add(oldID, newID);
      }

      return f;
    }


      public bool Contains( T oldID )
        {
          return base.ContainsKey(oldID); 
        }

      public void AddFixup( T oldID, T newID )
      {
        // The indexer overwrites an existing entry, whereas Dictionary.Add would throw on a
        // duplicate key.
        this[oldID] = newID;
      }

    }
}
