/*
 * Snaps a point to nearby line geometry. Segments are registered with AddSnapLineRule, and
 * PreProcessSnapRules then derives vertex rules from pairwise edge intersections and finite
 * segment endpoints, so it must run after all edges are added. GetBestSnapPoint searches the
 * vertices first and falls back to points on the edges.
 */
using System.Collections.Generic;

namespace Sketch.Sys
{
    using Sketch.Interface.Extras;

    public class SnappingManager : IDumpableObject
    {
        #region Member Variables

        public class Params
        {
            /// <summary>
            /// A candidate must be strictly closer than this distance to be accepted.
            /// </summary>
            public double SnapDistance = 762.0;
            public bool AddEdgeIntersections = true;
        }

        private List<EdgeSnapRule> _edgeSnapRules = new List<EdgeSnapRule>();
        private List<VertexSnapRule> _vertexSnapRules = new List<VertexSnapRule>();
        private bool _isReady;

        #endregion // Member Variables

        #region Member Functions

        public void AddSnapLineRule(LineSeg line, bool finite)
        {
            _edgeSnapRules.Add(new EdgeSnapRule(line, finite));
        }

        public void PreProcessSnapRules(Params options)
        {
            // The manager counts as ready even when AddEdgeIntersections is false; then no vertex
            // rules are built and only edges can snap.
            _isReady = true;
            if (options.AddEdgeIntersections)
            {
                for (int i = 0; i < _edgeSnapRules.Count; ++i)
                {
                    EdgeSnapRule ri = _edgeSnapRules[i];
                    // Starting j at i + 1 tests each unordered pair once; three edges give three
                    // pairs.
                    for (int j = i + 1; j < _edgeSnapRules.Count; ++j)
                    {
                        EdgeSnapRule rj = _edgeSnapRules[j];
                        PointD p1;
                        PointD p2;
                        double t1, t2;
                        if (LineSeg.ClosestLineSeg(ri._lineSeg, rj._lineSeg, out p1, out p2, out t1, out t2))
                        {
                            // A finite edge keeps the point only if its parameter passes Range0_1,
                            // while an infinite edge accepts any parameter. Only p1 is stored.
                            if (!ri._finite || t1.Range0_1())
                            {
                                if (!rj._finite || t2.Range0_1())
                                {
                                    _vertexSnapRules.Add(new VertexSnapRule(p1, ri, rj));
                                }
                            }
                        }
                    }

                    // Only finite edges have endpoints to snap to; these vertices have no second
                    // parent.
                    if (ri._finite)
                    {
                        _vertexSnapRules.Add(new VertexSnapRule(ri._lineSeg.P0, ri, null));
                        _vertexSnapRules.Add(new VertexSnapRule(ri._lineSeg.P1, ri, null));
                    }
                }
            }
        }

        public bool IsReady()
        {
            return _isReady;
        }

        public PointD GetBestSnapPoint(Params options, PointD start)
        {
            // PointD.Error is never returned, because sp is returned only after foundNear is set.
            PointD sp = PointD.Error;
            double best = options.SnapDistance;
            bool foundNear = false;
            foreach (VertexSnapRule rule in _vertexSnapRules)
            {
                double d = (rule._point - start).Magnitude;
                // best shrinks with each closer vertex, so the nearest one wins and ties keep the
                // earlier rule.
                if (d < best)
                {
                    best = d;
                    sp = rule._point;
                    foundNear = true;
                }
            }

            // Any vertex in range beats every edge. A vertex 500 away is returned even if an edge
            // lies 10 away.
            if (foundNear)
                return sp;

            foreach (EdgeSnapRule rule in _edgeSnapRules)
            {
                double t = rule._lineSeg.SnapPoint(start, out var closestPoint, 1e-6);
                double d = (closestPoint - start).Magnitude;
                if (!rule._finite || t.Range0_1())
                {
                    if (d < best)
                    {
                        best = d;
                        sp = closestPoint;
                        foundNear = true;
                    }
                }
            }

            if (foundNear)
                return sp;

            // When nothing lies within SnapDistance, the input point comes back unchanged.
            return start;
        }

        public class VertexSnapRule : IDumpableObject
        {
            public PointD _point;
            public EdgeSnapRule _parentA;
            public EdgeSnapRule _parentB;

            public VertexSnapRule(PointD point, EdgeSnapRule pA, EdgeSnapRule pB)
            {
                _point = point;
                _parentA = pA;
                _parentB = pB;
            }
        }

        public class EdgeSnapRule : IDumpableObject
        {
            public LineSeg _lineSeg;
            public bool _finite;

            public EdgeSnapRule(LineSeg line, bool finite)
            {
                _lineSeg = line;
                _finite = finite;
            }
        }

        #endregion // Member Functions
    }
}
