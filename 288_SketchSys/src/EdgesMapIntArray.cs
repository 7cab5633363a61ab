/*
 * Maps (r, c) pairs to int arrays of length polycount, one slot per polygon index, creating a
 * pair's array the first time any of its slots is set. Readers get the stored array itself, or
 * null for an absent pair, and setting a null array removes the pair.
 */
namespace Sketch.Sys
{
    using System;
    using System.Collections.Generic;

    public class EdgesMapIntArray
    {
        protected Dictionary<IntPair, int[]> data;
        public readonly int size;
        public readonly int polycount;

        public EdgesMapIntArray(int pointCount, int polyCount)
        {
            size = pointCount;
            polycount = polyCount;
            data = new Dictionary<IntPair, int[]>();
        }

        public IntPair[] GetKeys()
        {
            IntPair[] Pairs = new IntPair[data.Keys.Count];
            data.Keys.CopyTo(Pairs, 0);
            return Pairs;
        }

        /// <summary>
        /// Returns the stored array reference, so a caller's writes into it change the map's
        /// contents.
        /// </summary>
        public int[] this[IntPair rc] => GetValue(rc);

        public int[] GetValue(IntPair rc)
        {
            int[] Value;
            if (data.TryGetValue(rc, out Value))
            {
                return Value;
            }

            return null;
        }

        public void SetValue(IntPair rc, int[] value)
        {
            if (value == null)
            {
                data.Remove(rc);
                return;
            }

            data[rc] = value;
        }

        public int this[IntPair rc, int polyindex]
        {
            set => SetValue(rc, polyindex, value);
        }

        public int this[int r, int c, int polyindex]
        {
            set => SetValue(r, c, polyindex, value);
        }

        public void SetValue(int r, int c, int polyindex, int value)
        {
            IntPair rc = new IntPair(r, c);
            SetValue(rc, polyindex, value);
        }

        public void SetValue(IntPair rc, int polyindex, int value)
        {
            int[] a = GetValue(rc);
            if (a == null)
            {
                // New slots start at 0, so other polygon indices of this pair read 0; polyindex
                // must lie in 0..polycount-1 or the assignment throws.
                a = new int[polycount];
                SetValue(rc, a);
            }

            a[polyindex] = value;
        }

        public override string ToString() { return "Count = " + data.Keys.Count + "  Size = " + size; }
    }
}
