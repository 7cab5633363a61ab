/*
 * Holds Base objects in a dictionary keyed by their ID cast to long, so each ID maps to at most
 * one item. Lookups, membership tests and removals accept either the ID or the item itself.
 */
using System.Collections;
using System.Collections.Generic;
using Core.Sys;
using Sketch.Sys;

namespace Sketch.Busi
{
  public class BaseSet : IEnumerable<Base>
  {
    private Dictionary<long, Base> _list = new Dictionary<long, Base>(1);
    public void Add([NotNull] Base item)
    {
      // Adding an item whose ID is already present replaces the earlier entry instead of throwing.
      _list[(long)item.ID] = item;
    }
    [CanBeNull]
    public Base GetByID(long id)
    {
      Base workbase;

      return _list.TryGetValue(id, out workbase) ? workbase : null;
    }
    public void Clear()
    {
      // Replaces the dictionary instead of emptying it, so an enumerator obtained earlier keeps
      // walking the old contents.
      _list = new Dictionary<long, Base>(1);
    }
    public bool Contains(long id)
    {
      return _list.ContainsKey(id);
    }
    public bool Contains([NotNull] Base item)
    {
      return _list.ContainsKey((long)item.ID);
    }
    public int Count
    {
      get { return _list.Count;}
    }
    public bool Remove(long id)
    {
      return _list.Remove(id);
    }
    public bool Remove([NotNull] Base item)
    {
      return _list.Remove((long)item.ID);
    }
    [NotNull]
    public IEnumerator<Base> GetEnumerator()
    {
      return (IEnumerator<Base>)_list.Values.GetEnumerator();
    }
    [NotNull]
    IEnumerator IEnumerable.GetEnumerator()
    {
      return _list.Values.GetEnumerator();
    }
  }
}
