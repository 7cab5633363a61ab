/*
 * Two small immutable value types. InsertPoint carries a target index, a source index and an
 * epsilon-aware order value. IntPair stores two ints with a never greater than b.
 */
using System;
using System.Linq;

namespace Sketch.Sys
{
    public struct InsertPoint          // where into where = what.. with an order value..  graham scan sort
    {
        public readonly int where;
        public readonly int what;
        public readonly DoubleEps order;

        public InsertPoint(int Where, int What, DoubleEps Order)
        {
            where = Where;
            what = What;
            order = Order;
        }

        public override string ToString()
        {
            return string.Format("{0},{1},{2}", where, what, order.ToStringWithEps);
        }
    }


    public struct IntPair
    {
        public readonly int a;
        public readonly int b;

        public IntPair(int u, int v)
        {
            // Normalizing the order makes IntPair(5,2) and IntPair(2,5) both hold a=2, b=5, so the
            // pair does not depend on argument order.
            a = Math.Min(u, v);
            b = Math.Max(u, v);
        }
        public override string ToString()
        {
            return string.Format("{0},{1}", a, b);
        }
    }



}
