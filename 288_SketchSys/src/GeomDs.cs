/*
 * Serializable list of GeomD items with only a default constructor.
 */
using System;
using System.Collections.Generic;
using Sketch.Interface;

namespace Sketch.Sys
{
    [Serializable()]
    public class GeomDs : List<GeomD>
    {
        public GeomDs() : base() 
        { }
    }
}
