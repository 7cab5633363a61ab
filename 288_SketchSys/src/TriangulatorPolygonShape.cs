using System;
using System.Collections.Generic;

namespace Sketch.Sys
{
    /// <summary>
    /// Triangulates one simple polygon lying in the XY plane by ear cutting, as
    /// PolygonTriangulator.TriangulatePolygon uses it: CutEar cuts the polygon into triangles,
    /// GetAnswerPolys returns them. The triangles keep the polygon's winding and its points' Z.
    /// </summary>
    public class TriangulatorPolygonShape
    {
        private const double Epsilon = 1e-09;

        private readonly List<PointD> _vertices = new List<PointD>();
        private readonly List<Polygon> _answer = new List<Polygon>();
        private readonly bool _clockwise;

        public TriangulatorPolygonShape(Polygon polygon)
        {
            for (int i = 0; i < polygon.Count; i++)
            {
                PointD p = polygon[i];
                // Repeated points (and a closing copy of the first point) would make zero-length
                // edges.
                if (_vertices.Count > 0 && SameXY(_vertices[_vertices.Count - 1], p))
                    continue;
                _vertices.Add(p);
            }
            if (_vertices.Count > 1 && SameXY(_vertices[0], _vertices[_vertices.Count - 1]))
                _vertices.RemoveAt(_vertices.Count - 1);

            double area2 = 0;
            for (int i = 0; i < _vertices.Count; i++)
            {
                PointD a = _vertices[i];
                PointD b = _vertices[(i + 1) % _vertices.Count];
                area2 += a.X * b.Y - b.X * a.Y;
            }
            _clockwise = area2 < 0;
            // Ears are looked for on the counter-clockwise outline.
            if (_clockwise)
                _vertices.Reverse();
        }

        /// <summary>
        /// Cuts ears (a convex corner whose triangle holds no other corner) until three corners are
        /// left. A corner that lies on the line of its neighbours is dropped without a triangle.
        /// </summary>
        public void CutEar()
        {
            _answer.Clear();
            var remaining = new List<PointD>(_vertices);
            while (remaining.Count > 3)
            {
                int n = remaining.Count;
                int ear = -1;
                int flat = -1;
                for (int i = 0; i < n && ear < 0; i++)
                {
                    PointD prev = remaining[(i + n - 1) % n];
                    PointD cur = remaining[i];
                    PointD next = remaining[(i + 1) % n];
                    double cross = Cross(prev, cur, next);
                    if (Math.Abs(cross) <= Epsilon)
                    {
                        if (flat < 0)
                            flat = i;
                        continue;
                    }
                    if (cross < 0)
                        continue; // reflex corner
                    bool empty = true;
                    for (int j = 0; j < n && empty; j++)
                    {
                        if (j == i || j == (i + n - 1) % n || j == (i + 1) % n)
                            continue;
                        empty = !IsInTriangle(remaining[j], prev, cur, next);
                    }
                    if (empty)
                        ear = i;
                }

                if (ear < 0)
                {
                    if (flat < 0)
                        throw new TriangulatorNonValidReturnException();
                    remaining.RemoveAt(flat);
                    continue;
                }
                AddTriangle(remaining[(ear + n - 1) % n], remaining[ear], remaining[(ear + 1) % n]);
                remaining.RemoveAt(ear);
            }
            if (remaining.Count == 3 && Math.Abs(Cross(remaining[0], remaining[1], remaining[2])) > Epsilon)
                AddTriangle(remaining[0], remaining[1], remaining[2]);
        }

        public Polygon[] GetAnswerPolys()
        {
            return _answer.ToArray();
        }

        private void AddTriangle(PointD a, PointD b, PointD c)
        {
            _answer.Add(_clockwise ? new Polygon(c, b, a) : new Polygon(a, b, c));
        }

        private static double Cross(PointD a, PointD b, PointD c)
        {
            return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
        }

        /// <summary>
        /// True when p lies inside the counter-clockwise triangle abc or on its edges.
        /// </summary>
        private static bool IsInTriangle(PointD p, PointD a, PointD b, PointD c)
        {
            return Cross(a, b, p) >= -Epsilon && Cross(b, c, p) >= -Epsilon && Cross(c, a, p) >= -Epsilon;
        }

        private static bool SameXY(PointD a, PointD b)
        {
            return Math.Abs(a.X - b.X) < 1e-06 && Math.Abs(a.Y - b.Y) < 1e-06;
        }
    }
}
