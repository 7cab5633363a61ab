/*
 * Stores an integer per (r, c) pair sparsely: a missing pair reads as 0 and setting 0 deletes the
 * pair, so the keys are exactly the nonzero entries. Callers fill values through the indexers,
 * SetValue or IncrementElement, then read the keys as edges between point indices, either to find
 * a point's neighbours or to count hits in a row bounded by size.
 */
namespace Sketch.Sys
{
    using System;
    using System.Collections.Generic;

    public class EdgesMapInt
    {
        private Dictionary<IntPair, int> data;
        public readonly int size;

        public EdgesMapInt(int Size)
        {
            size = Size;
            data = new Dictionary<IntPair, int>();
        }

        public EdgesMapInt(EdgesMapInt other)
        {
            size = other.size;
            // Copies the dictionary, so later changes to either map leave the other's entries
            // unchanged.
            data = new Dictionary<IntPair, int>(other.data);
        }

        public int this[IntPair rc]
        {
            get => GetValue(rc);
            set => SetValue(rc, value);
        }

        public int this[int r, int c] => GetValue(r, c);

        public IntPair[] GetKeys()
        {
            IntPair[] Pairs = new IntPair[data.Keys.Count];
            data.Keys.CopyTo(Pairs, 0);
            return Pairs;
        }

        public List<int> GetCorrespondingPointOnEdges(int point)
        {
            var Result = new List<int>();
            IntPair[] Pairs = GetKeys();
            // A pair whose ends both equal point adds its other end once, through the first
            // branch.
            for (int i = Pairs.Length - 1; i >= 0; i--)
            {
                IntPair Pair = Pairs[i];
                if (Pair.a == point)
                    Result.Add(Pair.b);
                else if (Pair.b == point)
                    Result.Add(Pair.a);
            }

            return Result;
        }

        public List<int> GetCorrespondingPointOnEdges(int point, int not)
        {
            var Result = new List<int>();
            IntPair[] Pairs = GetKeys();
            for (int i = Pairs.Length - 1; i >= 0; i--)
            {
                IntPair Pair = Pairs[i];
                // Skips the neighbour equal to not; pairs (3,5) and (3,7) with point 3 and not 5
                // give [7].
                if (Pair.a == point && Pair.b != not)
                    Result.Add(Pair.b);
                else if (Pair.b == point && Pair.a != not)
                    Result.Add(Pair.a);
            }

            return Result;
        }

        public int GetValue(IntPair rc)
        {
            int Value;
            if (data.TryGetValue(rc, out Value))
            {
                return Value;
            }

            // Absent pairs read as 0, matching SetValue's removal of zeros.
            return 0;
        }

        public void SetValue(IntPair rc, int value)
        {
            if (value == 0)
            {
                data.Remove(rc);
                return;
            }

            data[rc] = value;
        }

        public int GetValue(int r, int c)
        {
            IntPair rc = new IntPair(r, c);
            return GetValue(rc);
        }

        public void SetValue(int r, int c, int value)
        {
            IntPair rc = new IntPair(r, c);
            SetValue(rc, value);
        }

        public int GetTotalHitsInRow(int r)
        {
            int ct = 0;
            // Looks up (r, c) only for c in 0..size-1, so keys with a column outside that range
            // are not counted.
            for (int c = 0; c < size; c++)
            {
                IntPair rc = new IntPair(r, c);

                if (data.ContainsKey(rc))
                    ct++;
            }

            return ct;
        }

        public int IsRowHitsOneGetColumn(int r)
        {
            // Gives the one column with a stored (r, c), or -1 when the row has none or more than
            // one; the scan stops at the second hit.
            int c0 = -1;
            for (int c = 0; c < size; c++)
            {
                IntPair rc = new IntPair(r, c);

                if (data.ContainsKey(rc))
                {
                    if (c0 < 0)
                    {
                        c0 = c;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }

            return c0;
        }

        public void IncrementElement(int r, int c)
        {
            // A missing pair reads as 0, so the first increment creates it with value 1; an
            // increment from -1 reaches 0 and deletes the pair.
            int e = GetValue(r, c);
            e++;
            SetValue(r, c, e);
        }

        public void Remove(IntPair rc)
        {
            data.Remove(rc);
        }

        public void Remove(int r, int c)
        {
            IntPair rc = new IntPair(r, c);
            Remove(rc);
        }

        public override string ToString() { return "Count = " + data.Keys.Count + "  Size = " + size; }
    }
}
