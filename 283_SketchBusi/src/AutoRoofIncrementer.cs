/*
 * Implements a mixed-radix counter over an int array. Each position counts from zero to one below
 * its own maximum. The indexer lets callers read or set positions directly.
 */
using System;
using System.Linq;

namespace Sketch.Busi
{
  /// <summary>Incrememts an array of integers to all values specified, element 0 is least significant</summary>
  public class AutoRoofIncrementer
  {
    int[] _maxArray, _array;


    public AutoRoofIncrementer(int length, int max)
    {
      Length = length;
      _maxArray = new int[Length];
      _array = new int[Length];
      for (int i = 0; i < _maxArray.Length; i++)
        _maxArray[i] = max;
    }
    public AutoRoofIncrementer(int[] maxes)
    {
      Length = maxes.Length;
      _maxArray = new int[Length];
      Array.Copy(maxes, _maxArray, Length);
      _array = new int[Length];
    }

    public int this[int index]
    {
      get { return _array[index]; }
      set { _array[index] = value; }
    }

    public int Length { get; private set; }
    /// <summary>
    /// The last index changes fastest: a position below its limit is bumped and the method returns,
    /// otherwise it wraps to zero and carries leftward. With maxes {2,3}, [0,2] becomes [1,0], and
    /// [1,2] wraps to [0,0], which IsZero then reports.
    /// </summary>
    public void Increment()
    {
      for (int i = Length - 1; i >= 0; i--)
      {
        if (_array[i] < _maxArray[i] - 1)
        {
          _array[i]++;
          return;
        } else
          _array[i] = 0;
      }
    }
    public bool IsZero() { return _array.All(i => i == 0); }
  }
}
