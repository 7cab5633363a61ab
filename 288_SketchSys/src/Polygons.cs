using System;
using Sketch.Utils;
using System.Collections.Generic;
using Sketch.Data.Res;      
using Newtonsoft.Json;


namespace Sketch.Sys
{
    [Serializable]
    public class Polygons : BasePolygons<Polygon>, IDumpableObject
    {
        #region Constructors

        /// <summary>
        /// Creates an empty Polygons
        /// </summary>
        public Polygons() : base(){}

        /// <summary>
        /// Creates an empty Polygons with capacity
        /// </summary>
        public Polygons(int capacity) : base(capacity){}


        /// <summary>
        /// Creates a Polygons from a sequence of Polygon. There is no copy
        /// of the input Polygon
        /// </summary>
        /// <param name="collection"></param>
        public Polygons(IEnumerable<Polygon> collection) : base(collection){}

        #endregion

        #region Dump

        public string DumpPoints()
        {
            string res = "";
            foreach (Polygon poly in this)
            {
                res += poly.DumpPoints() + "\n";
            }
            return res;
        }

        #endregion

        public Polygon GetLargestPolyXY()
        {
            
            // A single polygon is returned without computing its area, even when that area is 0.
            if (Count == 1)
            {
                return this[0];
            }
            else
            {
                // Starting at 0 skips polygons whose AreaXY is zero or negative; an empty
                // collection, or one where no area is above 0, returns null.
                double area = 0;
                Polygon retPoly = null;

                for (int idx = 0; idx < Count; idx++)
                {
                    Polygon curPoly = this[idx];
                    double curArea = curPoly.AreaXY();
                    // Strict greater-than keeps the earliest polygon among equal areas.
                    if (curArea > area)
                    {
                        area = curArea;
                        retPoly = curPoly;
                    }

                }
                
                return retPoly;
            }
        }

        /// <summary>
        /// Reverses each polygon in place; the collection order itself is unchanged.
        /// </summary>
        public void ReverseWindings()
        {
            foreach (Polygon poly in this)
            {
                poly.Reverse();
            }
        }


        /// <summary>
        /// Transforms all polygons just as Poly.Transform(Transform trans) does.
        /// </summary>
        public void Transform(Transform trans)
        {
            // Changes the polygons in place, so any other holder of the same Polygon objects sees
            // the change.
            foreach (Polygon poly in this)
            {
                poly.Transform(trans);
            }

        }

    }
}
