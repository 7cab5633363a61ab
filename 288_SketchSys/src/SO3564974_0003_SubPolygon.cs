/*
 * Builds a polygon whose points each carry an index from another point sequence, kept in a list
 * parallel to the points, and pairs a line segment with one side index from each of two polygons.
 */
using System;
using Sketch.Utils;
using System.Collections.Generic;

namespace Sketch.Sys
{
    public class SubPolygon : Polygon
    {
        List<int> _originalIdxs;

        public SubPolygon():base()
        {
            _originalIdxs = new List<int>();
        }

        public void AddPoint(PointD pt, int origIdx)
        {
            // Each call appends one index and one point, so the list stays in step with points
            // added here.
            _originalIdxs.Add(origIdx);
            base.AddPoint(pt);
        }

        public int GetOrigIdx(int thisIdx)
        {
            // An index past the recorded list returns -1 instead of throwing.
            if (thisIdx < _originalIdxs.Count)
            {
                return(_originalIdxs[thisIdx]);
            }
            else
            {
                return -1;
            }
        }
    }

    public class SharedEdge
    {
        public LineSeg LineAB;
        public int PolyASideIdx;
        public int PolyBSideIdz;

        public SharedEdge(LineSeg lineAB, int polyASideIdx, int polyBSideIdx)
        {
            LineAB = lineAB;
            PolyASideIdx = polyASideIdx;
            PolyBSideIdz = polyBSideIdx;
        }

    }



}
