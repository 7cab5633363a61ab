/*
 * Keeps amounts keyed by a pair of ids: a sorted list maps each left id to a
 * BreakdownByIdDoubleVal holding the amounts for its right ids. Left-id totals and the grand total
 * can be rounded per group through RoundingPlacesForTotals, where a negative value means no
 * rounding. Right-id totals add that right id's amount from every left group.
 */
namespace Core.Sys
{
  public class BreakdownByTwoIDs
  {
    private SysSortedList<int, BreakdownByIdDoubleVal> _data = new SysSortedList<int, BreakdownByIdDoubleVal>();
    private int _roundingPlacesForTotal = -1;

    public BreakdownByTwoIDs()
    {
    }
    /// <summary>
    /// Null groups in the peer are skipped; each other group is copied into a new
    /// BreakdownByIdDoubleVal.
    /// </summary>
    public BreakdownByTwoIDs([NotNull] BreakdownByTwoIDs peer)
    {
      foreach(var pair in peer._data)
      {
        if(pair.Value != null)
        {
          _data.Add(pair.Key, new BreakdownByIdDoubleVal(pair.Value));
        }
      }
    }
    public int RoundingPlacesForTotals
    {
      get { return _roundingPlacesForTotal; }
      set { _roundingPlacesForTotal = value; }
    }

    /// <summary>
    /// A negative leftID returns the grand total, and an unknown left id returns 0.
    /// </summary>
    public double GetTotalByLeftID(int leftID)
    {
      if(leftID < 0)
        return Total;
      BreakdownByIdDoubleVal val;
      if(_data.TryGetValue(leftID, out val))
      {
        if(_roundingPlacesForTotal < 0)
          return val.GetTotal();
        return val.GetRoundedTotal(_roundingPlacesForTotal);
      }

      return 0;
    }
    /// <summary>
    /// This total is not rounded, whatever RoundingPlacesForTotals holds.
    /// </summary>
    public double GetNthTotal(int leftPos)
    {
      if(leftPos < 0)
        return Total;
      return _data.Values[leftPos].GetTotal();
    }

    public double GetTotalByRightID(int rightID)
    {
      var r = 0d;
      foreach(var val in _data.Values)
      {
        r += val.GetAmountByID(rightID);
      }
      return r;
    }

    /// <summary>
    /// Each group's amount is rounded to numPlaces before being added, so the result can differ
    /// from rounding the unrounded sum.
    /// </summary>
    public double GetTotalByRightID(int rightID, int numPlaces)
    {
      var r = 0d;
      foreach(var val in _data.Values)
      {
        r += SysMath.Round(val.GetAmountByID(rightID), numPlaces);
      }
      return r;
    }

    /// <summary>
    /// With rounding on, each group's total is rounded before summing, rather than the final sum
    /// being rounded.
    /// </summary>
    public double Total
    {
      get
      {
        var r = 0.0;
        foreach(var val in _data.Values)
        {
          if(_roundingPlacesForTotal < 0)
            r += val.GetTotal();
          else
          {
            r += val.GetRoundedTotal(_roundingPlacesForTotal);
          }
        }
        return r;
      }
    }

    public void Reset()
    {
      _data.Clear();
    }

    public int Count
    {
      get { return _data.Count; }
    }

    /// <summary>
    /// Looks the left id up through the indexer rather than TryGetValue, unlike GetAmountByID.
    /// </summary>
    public int GetCountByID(int leftID)
    {
      return _data[leftID].Count;
    }

    public int GetNthCount(int leftPos)
    {
      return _data.Values[leftPos].Count;
    }

    public int GetNthID(int leftPos)
    {
      return _data.Keys[leftPos];
    }

    public int GetNthID(int leftID, int rightPos)
    {
      return _data[leftID].GetNthID(rightPos);
    }

    public double GetNthAmount(int leftID, int rightPos)
    {
      return _data[leftID].GetNthAmount(rightPos);
    }

    public double GetAmountByID(int leftID, int rightID)
    {
      BreakdownByIdDoubleVal val;
      if(_data.TryGetValue(leftID, out val))
        return val.GetAmountByID(rightID);
      return 0;
    }

    public void Set(int leftID, int rightID, double amt)
    {
      BreakdownByIdDoubleVal val;

      if(_data.TryGetValue(leftID, out val))
      {
        val.Set(rightID, amt);
        return;
      }

      val = new BreakdownByIdDoubleVal();
      val.Set(rightID, amt);
      _data[leftID] = val;
    }
    /// <summary>
    /// An unknown left id gets a new group whose first amount is stored with Set.
    /// </summary>
    public void Add(int leftID, int rightID, double amt)
    {
      BreakdownByIdDoubleVal val;

      if(_data.TryGetValue(leftID, out val))
      {
        val.Add(rightID, amt);
        return;
      }

      val = new BreakdownByIdDoubleVal();
      val.Set(rightID, amt);
      _data[leftID] = val;
    }

    public void AdjustTotal(int leftID, double total)
    {
      _data[leftID].AdjustTotal(total);
    }
  }
}
