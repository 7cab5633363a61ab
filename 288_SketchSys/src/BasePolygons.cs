using System;
using Sketch.Utils;
using System.Collections.Generic;
using Sketch.Data.Res;
using Newtonsoft.Json;


namespace Sketch.Sys
{
    [Serializable]
    public class BasePolygons<T> : List<T> where T: Polygon
    {
        #region Constructors

        /// <summary>
        /// Creates an empty BasePolygons
        /// </summary>
        public BasePolygons() : base(){}

        /// <summary>
        /// Creates an empty BasePolygons with capacity
        /// </summary>
        public BasePolygons(int capacity) : base(capacity){}


        /// <summary>
        /// Creates a BasePolygons from a sequence of polygons. There is no copy
        /// of the input polygons
        /// </summary>
        /// <param name="collection"></param>
        public BasePolygons(IEnumerable<T> collection) : base(collection){}

        #endregion
        

        /// <summary>
        /// Changes every polygon in place with the same plane.
        /// </summary>
        public void ProjectZToPlane(PlaneEq eq)
        {
            foreach (T poly in this)
            {
                poly.ProjectZToPlane(eq);
            }
        }

    }
}
