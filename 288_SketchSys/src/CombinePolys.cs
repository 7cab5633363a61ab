/*
 * Merges a set of polygons by repeated pairwise XY union in a transformed frame. A single polygon
 * is copied through untransformed, is dropped if fewer than three distinct points remain, and
 * false is returned. Otherwise, transformed copies are appended to outPolys, any two that unite
 * are replaced by their union, and the survivors are mapped back with revTrans.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Interface;
using Sketch.Interface.Extras;

namespace Sketch.Sys
{
    public static class CombinePolys
    {
        public static bool DoCombinePolys(
            Polygons                startPolys,
            Polygons                outPolys,
            PointD?                 startPtIn,
            PointD?                 startVec,
            Transform               trans,
            Transform               revTrans)
        {
            // special case - just add it
            if (startPolys.Count == 1)
            {
                outPolys.Clear();
                outPolys.AddRange(startPolys);
                // The duplicate check runs on a copy, so the polygon kept in outPolys keeps its
                // duplicate points.
                Polygon tryPoly = new Polygon(outPolys[0]);
                tryPoly.RemoveDuplicatePoints(3.0);
                if (tryPoly.Count < 3)
                {
                    outPolys.RemoveAt(0);
                }
                return false;
            }
            for (int i = 0 ; i < startPolys.Count; i++)
            {
                Polygon poly = new Polygon(startPolys[i]);
                poly.Transform(trans);
                outPolys.Add(poly);
            }

            Polygon work = new Polygon();
            for (int i = 0; i < outPolys.Count; i++)
            {
                for (int j = i + 1; j < outPolys.Count; j++)
                {
                    if (outPolys[i].UnionXY(outPolys[j], work, null, 1e-05))
                    {
                        outPolys[j].Set(work);
                        outPolys.RemoveAt(i);
                        // Restarting from 0 after every merge means the loop ends only when no
                        // remaining pair unites.
                        i = -1;
                        break;
                    }
                }
            } 

            outPolys.Transform(revTrans);
            return true;
        } 
    }
}
