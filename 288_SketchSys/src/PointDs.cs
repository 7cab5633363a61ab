/*
 * Serializable list of PointD values that can be created empty or with an initial capacity.
 */
using System;
using System.Collections.Generic;
using Sketch.Interface;

namespace Sketch.Sys
{
    [Serializable()]
    public class PointDs : List<PointD>
    {
        public PointDs() : base() 
        { }

        public PointDs(int capacity) : base(capacity) 
        { } 
    }
}
