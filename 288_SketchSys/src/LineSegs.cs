/*
 * Serializable list of LineSeg items that can be created empty, with an initial capacity, or as a
 * copy of any LineSeg sequence.
 */
using System;
using System.Collections.Generic;
using Sketch.Interface;
using Sketch.Interface.Extras;

namespace Sketch.Sys
{
    [Serializable()]
    public class LineSegs : List<LineSeg>
    {
        public LineSegs() : base() 
        { }

        public LineSegs(int capacity) : 
            base(capacity)
        { }

        public LineSegs(IEnumerable<LineSeg> collection) : base(collection)
        {
        }
    }
}
