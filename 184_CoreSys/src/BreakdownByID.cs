/*
 * Base for a map from int ids to amounts. It keeps up to three entries in the paired _id/_val
 * fields and switches to the sorted list _data once a fourth distinct id is set. While _data is
 * null the fields are used; once _data exists, every method works on _data alone until Reset
 * returns to field mode. Subclasses supply the arithmetic (Add, Subtract, MultiplyBy and the
 * totals), while this code handles storage, copying, removal and positional access.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Core.Sys
{
  public abstract class BreakdownByID<T> where T : IComparable<T>
  {
    /// <summary>
    /// A slot whose id equals this marker counts as empty.
    /// </summary>
    protected const int NO_VALUE_ID = -1;

    protected int _id1 = NO_VALUE_ID;
    protected T _val1;

    protected int _id2 = NO_VALUE_ID;
    protected T _val2;

    protected int _id3 = NO_VALUE_ID;
    protected T _val3;

    protected SysSortedList<int, T> _data;

    public abstract T GetAmountByID(int id);

    public abstract T GetTotal();

    public abstract T GetTotal([CanBeNull] IEnumerable<int> idList);

    public abstract void Add(int id, T amt);
    public abstract void Subtract(int id, T amt);
    public abstract void MultiplyBy(T factor);

    protected BreakdownByID()
    {
    }

    /// <summary>
    /// Copies the peer in whichever mode it is in. The list is rebuilt pair by pair, so later
    /// changes to either object do not touch the other's list.
    /// </summary>
    protected BreakdownByID([NotNull] BreakdownByID<T> peer)
    {
      if(peer._data != null)
      {
        _data = new SysSortedList<int, T>();
        foreach(var pair in peer._data)
        {
          _data.Add(pair.Key, pair.Value);
        }
      }
      else
      {
        _id1 = peer._id1;
        _id2 = peer._id2;
        _id3 = peer._id3;
        _val1 = peer._val1;
        _val2 = peer._val2;
        _val3 = peer._val3;
      }
    }

    /// <summary>
    /// In field mode only the id is cleared; the stale value stays in its field and is ignored.
    /// </summary>
    public void Remove(int id)
    {
      if(_data != null)
      {
        _data.Remove(id);
      }
      else
      {
        if(id == _id1)
        {
          _id1 = NO_VALUE_ID;
          return;
        }
        if(id == _id2)
        {
          _id2 = NO_VALUE_ID;
          return;
        }
        if(id == _id3)
        {
          _id3 = NO_VALUE_ID;
        }
      }
    }

    public int Count
    {
      get
      {
        if(_data != null)
          return _data.Count;
        var r = 0;
        if(_id1 != NO_VALUE_ID)
          r++;
        if(_id2 != NO_VALUE_ID)
          r++;
        if(_id3 != NO_VALUE_ID)
          r++;
        return r;
      }
    }

    public void Reset()
    {
      _data = null;

      _id1 = NO_VALUE_ID;
      _id2 = NO_VALUE_ID;
      _id3 = NO_VALUE_ID;
    }

    public void Set(int id, T amt)
    {
      if(SysMath.IsZero(Convert.ToDouble(amt)))
      {
        Remove(id);
        return;
      }

      if(_data != null)
      {
        _data[id] = amt;
      }
      else
      {
        if(id == _id1)
        {
          _val1 = amt;
        }
        else if(id == _id2)
        {
          _val2 = amt;
        }
        else if(id == _id3)
        {
          _val3 = amt;
        }
        else if(_id1 == NO_VALUE_ID)
        {
          _id1 = id;
          _val1 = amt;
        }
        else if(_id2 == NO_VALUE_ID)
        {
          _id2 = id;
          _val2 = amt;
        }
        else if(_id3 == NO_VALUE_ID)
        {
          _id3 = id;
          _val3 = amt;
        }
        else
        {
          PopulateDataFromSmallList(ref _data);
          _data[id] = amt;
        }
      }
    }

    protected void PopulateDataFromSmallList(ref SysSortedList<int, T> data)
    {
      if(data == null)
        data = new SysSortedList<int, T>();

      if(_id1 != NO_VALUE_ID)
        data.Add(_id1, _val1);
      if(_id2 != NO_VALUE_ID)
        data.Add(_id2, _val2);
      if(_id3 != NO_VALUE_ID)
        data.Add(_id3, _val3);
    }

    /// <summary>
    /// Walks the occupied slots in order, counting pos down. For example, with slot 1 empty, slot 2
    /// holding 4 and slot 3 holding 8, pos 1 returns 8. A pos past the last occupied slot throws.
    /// </summary>
    public int GetNthID(int pos)
    {
      if(_data != null)
        return _data.Keys[pos];
      if(_id1 != NO_VALUE_ID)
      {
        pos = checked(pos - 1);
        if(pos < 0)
          return _id1;
      }
      if(_id2 != NO_VALUE_ID)
      {
        pos = checked(pos - 1);
        if(pos < 0)
          return _id2;
      }
      if(_id3 != NO_VALUE_ID)
      {
        pos = checked(pos - 1);
        if(pos < 0)
          return _id3;
      }

      throw new Exception("Position not found");
    }

    public void SetNthAmount(int n, T amt)
    {
      var id = GetNthID(n);
      if(id != NO_VALUE_ID)
        Set(id, amt);
    }

    public virtual T GetNthAmount(int pos)
    {
      // A negative position stands for the total of all entries.
      if(pos < 0)
        return GetTotal();

      if(_data != null)
        return _data.Values[pos];
      if(_id1 != NO_VALUE_ID)
      {
        pos = checked(pos - 1);
        if(pos < 0)
          return _val1;
      }
      if(_id2 != NO_VALUE_ID)
      {
        pos = checked(pos - 1);
        if(pos < 0)
          return _val2;
      }
      if(_id3 != NO_VALUE_ID)
      {
        pos = checked(pos - 1);
        if(pos < 0)
          return _val3;
      }

      throw new Exception("Position not found");
    }

    /// <summary>
    /// The peer's pairs are fed through the subclass's Add(id, amt), using the peer's list when it
    /// has one and its occupied fields otherwise.
    /// </summary>
    public void Add([NotNull] BreakdownByID<T> peer)
    {
      if(_data != null || peer._data != null)
      {
        var d = peer._data;
        if(d != null)
        {
          foreach(var pair in d)
          {
            Add(pair.Key, pair.Value);
          }
          return;
        }
      }

      if(peer._id1 != NO_VALUE_ID)
        Add(peer._id1, peer._val1);
      if(peer._id2 != NO_VALUE_ID)
        Add(peer._id2, peer._val2);
      if(peer._id3 != NO_VALUE_ID)
        Add(peer._id3, peer._val3);
    }

    public void Subtract([NotNull] BreakdownByID<T> peer)
    {
      if(_data != null || peer._data != null)
      {
        var d = peer._data;
        if(d != null)
        {
          foreach(var pair in d)
          {
            Subtract(pair.Key, pair.Value);
          }
          return;
        }
      }

      if(peer._id1 != NO_VALUE_ID)
        Subtract(peer._id1, peer._val1);
      if(peer._id2 != NO_VALUE_ID)
        Subtract(peer._id2, peer._val2);
      if(peer._id3 != NO_VALUE_ID)
        Subtract(peer._id3, peer._val3);
    }

    /// <summary>
    /// Amounts come out in the same positional order that GetNthID uses.
    /// </summary>
    public T[] ToArray()
    {
      var size = Count;
      var a = new T[size];

      for(var i = 0; i < size; i++)
      {
        a[i] = GetNthAmount(i);
      }

      return a;
    }
  }
}
