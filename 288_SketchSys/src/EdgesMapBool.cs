/*
 * Keeps a sparse set of (r, c) pairs marked true: only values that differ from the default false
 * are stored, so GetKeys returns exactly the pairs currently true.
 */
namespace Sketch.Sys
{
    using System;
    using System.Collections.Generic;

    public class EdgesMapBool
    {
        private Dictionary<IntPair, bool> data;
        private bool dvalue;
        public readonly int size;

        public EdgesMapBool(int Size)
        {
            size = Size;
            dvalue = false;
            data = new Dictionary<IntPair, bool>();
        }

        public bool this[int r, int c]
        {
            set => SetValue(r, c, value);
        }

        public IntPair[] GetKeys()
        {
            IntPair[] Pairs = new IntPair[data.Keys.Count];
            data.Keys.CopyTo(Pairs, 0);
            return Pairs;
        }

        public void SetValue(IntPair rc, bool value)
        {
            // Storing the default becomes removal, so the dictionary never holds false and its
            // count equals the number of true pairs.
            if (value == dvalue)
            {
                data.Remove(rc);
                return;
            }

            data[rc] = value;
        }

        public void SetValue(int r, int c, bool value)
        {
            IntPair rc = new IntPair(r, c);
            SetValue(rc, value);
        }

        public override string ToString() { return "Count = " + data.Keys.Count + "  Size = " + size; }
    }
}
