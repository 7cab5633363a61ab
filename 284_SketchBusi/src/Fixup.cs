/*
 * Keeps a map from old IDs to new IDs as two parallel lists, where index i of one pairs with index
 * i of the other, and rewrites IDs or ID lists through it.
 */
using Sketch.Sys;


namespace Sketch.Busi
{
  public class Fixup
  {
    private IDs _oldIDs;
    private IDs _newIDs;


    public Fixup()
    {
      _oldIDs = new IDs();
      _newIDs = new IDs();
    }

    public void Clear()
    {
      _oldIDs.Clear();
      _newIDs.Clear();
    }

    public int Count
    {
      get 
      {
        return (_oldIDs.Count);
      }
    }

    /// <summary>
    /// IDs absent from the map stay as they are: with 5 mapped to 9, 5 becomes 9 and 7 stays 7.
    /// </summary>
    public void FixupID(ref long id)
    {
      int c=_oldIDs.ContainsID(id);

      if (c != -1)
      {
        id = _newIDs.GetID(c);
      }
    }

    public void FixupIDs(IDs ids)
    {
      for (int i = 0; i < ids.Count; i++)
      {
        long id = ids.GetID(i);

        FixupID(ref id);
        ids.SetID(i, id);
      }
    }

    /// <summary>
    /// Rewrites the other Fixup's new IDs through this map, chaining the two renumberings.
    /// </summary>
    public void FixupIDs(Fixup fixup)
    {
      FixupIDs(fixup._newIDs);
    }

    public long GetNew(int i)
    {
      return (_newIDs[i]);
    }

    public long GetOld(int i)
    {
      return (_oldIDs[i]);
    }

    public bool Contains(long oldID)
    {
      return (_oldIDs.ContainsID(oldID) != -1);
    }

    public int Find(long oldID)
    {
      return (_oldIDs.ContainsID(oldID));
    }

    public void AddFixup(long oldID, long newID)
    {
      // Adding an old ID again replaces its new ID, so each old ID appears once.
      int i = _oldIDs.ContainsID(oldID);

      if (i == -1)
      {
        _oldIDs.Add(oldID);
        _newIDs.Add(newID);
      }

      else
      {
        _newIDs.SetID(i, newID);
      }
    }
  }
}
