/*
 * Turns each side of a polygon into a PerimeterFinderLineSeg with integer endpoints, rounding X
 * and Y and dropping Z; a null polygon gives an empty list.
 */
using static Sketch.Busi.ASV2PerimeterFinder;
using Sketch.Sys;
using System;
using System.Collections.Generic;

namespace Sketch.Busi
{
    public static class PerimeterFinderExtensionMethods
    {
        /// <summary>
        /// Extension method to get the PerimeterFinderLineSegs from a polygon
        /// </summary>
        /// <param name="polygon">Polygon containing the lines to convert</param>
        /// <returns>List of PerimeterFinderLineSegs</returns>
        public static List<PerimeterFinderLineSeg> PerimeterLineSegsFromPoly(this Polygon polygon)
        {
            if (polygon == null)
            {
                return new List<PerimeterFinderLineSeg>();
            }

            List<PerimeterFinderLineSeg> lines = new List<PerimeterFinderLineSeg>(polygon.Count);

            for (int i = 0; i < polygon.Count; i++)
            {
                // One side is read for each vertex index from zero up to Count.
                polygon.GetSide(i, out PointD p0, out PointD p1);

                // Math.Round by default rounds halves to the nearest even integer, so 2.5 becomes
                // 2 and 3.5 becomes 4.
                IntPoint ipP0 = new IntPoint((int)Math.Round(p0.X), (int)Math.Round(p0.Y));
                IntPoint ipP1 = new IntPoint((int)Math.Round(p1.X), (int)Math.Round(p1.Y));

                PerimeterFinderLineSeg line = new PerimeterFinderLineSeg(ipP0, ipP1);
                lines.Add(line);
            }
            return lines;
        }
    }
}
