/*
 * Sorts point indices into a hash grid of cubic cells whose edge is leafSize, then answers ray
 * picks against that grid. The constructor files each point's position in the input list under its
 * cell key, so later queries must pass the same list. A pick maps the ray into cloud-local space
 * with the inverse of the affine transform and walks sample positions along it. At each sample it
 * scans the surrounding cells and keeps the point with the smallest squared perpendicular distance
 * to the ray. The hit is then compared in screen pixels with the ray start to choose between the
 * global and the local point.
 */
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Busi
{
    internal class PointCloudSpacePartition
    {
        /// <summary>
        /// Edge length of one grid cell, in the points' own units; cell keys are coordinates
        /// divided by it and floored.
        /// </summary>
        private readonly double _leafSize = 1.0;
        /// <summary>
        /// Each index is the point's zero-based position in points, and it lands in exactly one
        /// cell list. Several points may share a cell. An empty list leaves the map empty, which
        /// makes every later ray search report nothing.
        /// </summary>
        public PointCloudSpacePartition(IList<PointD> points, double leafSize)
        {
            _leafSize = leafSize;
            _map.Clear();
            uint idx = 0;
            foreach (var pt in points)
            {
                var key = GetKey(pt);

                if (!_map.ContainsKey(key))
                {
                    _map.Add(key, new List<uint>());
                }
                _map[key].Add(idx);
                idx++;
            }
        }

        /*
         This method transforms the ray (from/to) into the local coordinates of the cloud
         and finds the cloud point closest to that ray.
         If that point, moved back to global coordinates, snaps to 'from', the global point is returned;
         otherwise the local point is returned. */
        public PointD GetClosestPointForRay(RenderEngine engine, IList<PointD> points, PointD from, PointD to, Mat4 affineTransform, double snappingDistanceInPixels = 10, double radius =1)
        {
            // Only from and to are moved into local space; radius is passed on unchanged and is
            // read as a local distance. The snap test compares the transformed hit with the
            // original global from, so the global point is returned only when both project less
            // than snappingDistanceInPixels apart on screen.
            Mat4 inverseMatrix = new Mat4();
            affineTransform.Inverse4x4(out inverseMatrix);

            PointD localFrom = inverseMatrix.Transform(from);
            PointD localTo = inverseMatrix.Transform(to);
            PointD closestPt = GetClosestPointForRay(points, localFrom, localTo, radius);

            // The private search leaves PointD.Origin in place when it finds nothing, so with no
            // hit Origin itself is what the method returns.
            if (closestPt != PointD.Origin)
            {
                var globalPt = affineTransform.Transform(closestPt);
                if (IsSnapping(engine, globalPt, from, snappingDistanceInPixels))
                {
                    return globalPt;
                }
            }

            return closestPt;
        }

        /// <summary>
        /// Runs the cylinder search with a scratch index list and a scratch index, and keeps only
        /// the nearest point it reports.
        /// </summary>
        private PointD GetClosestPointForRay(IList<PointD> points, PointD from, PointD to, double radius = 1)
        {
            var closestPt = PointD.Origin;
            var foundPts = new List<uint>();
            uint idx = 0;
            GetPointsForCylinderImpl(points, from, to, radius, ref closestPt, ref foundPts, ref idx);
            return closestPt;
        }

        /// <summary>
        /// Integer cell coordinates used as dictionary keys; equality compares all three
        /// components.
        /// </summary>
        private struct Key : IEquatable<Key>
        {
            public int X { get { return _x; } }
            public int Y { get { return _y; } }
            public int Z { get { return _z; } }

            public Key(int x, int y, int z)
            {
                _x = x;
                _y = y;
                _z = z;
            }

            /// <summary>
            /// GetKey passes values that are already floored, so Convert.ToInt32 receives whole
            /// numbers and no rounding happens; a value outside the int range makes it throw
            /// OverflowException.
            /// </summary>
            public Key(double x, double y, double z)
            {
                _x = Convert.ToInt32(x);
                _y = Convert.ToInt32(y);
                _z = Convert.ToInt32(z);
            }

            public override int GetHashCode()
            {
                // Packs the components at bit offsets 0, 10 and 20, e.g. key (1, 2, 3) hashes to 1
                // + 2048 + 3145728 = 3147777; larger components overlap and only cause collisions,
                // which Equals resolves.
                return _x + (_y << 10) + (_z << 20);
            }

            public override bool Equals(object obj)
            {
                return obj is Key && Equals((Key)obj);
            }

            public bool Equals(Key other)
            {
                return other.X == X && other.Y == Y && other.Z == Z;
            }

            public readonly int _x;
            public readonly int _y;
            public readonly int _z;
        }

        /// <summary>
        /// Maps a cell key to the indices of the points inside that cell; only the constructor
        /// fills it.
        /// </summary>
        Dictionary<Key, List<uint>> _map = new Dictionary<Key, List<uint>>();

        private Key GetKey(PointD pos)
        {
            return GetKey(pos.X, pos.Y, pos.Z);
        }
        /// <summary>
        /// Example with _leafSize 0.5: x = 1.3 gives floor(2.6) = 2, and x = -0.2 gives floor(-0.4)
        /// = -1, so negative coordinates fall into their own cells.
        /// </summary>
        private Key GetKey(double x, double y, double z)
        {
            return new Key(Math.Floor(x / _leafSize),
                           Math.Floor(y / _leafSize),
                           Math.Floor(z / _leafSize));
        }

        /// <summary>
        /// Here radius counts cells, not world units. The offsets run from -radius in whole steps
        /// while they stay below radius + 0.1, so radius 1 gives offsets -1, 0, 1 and 27 keys, and
        /// radius 0.5 gives -0.5, 0.5 and 8 keys. Offsets that floor into the same cell produce
        /// duplicate keys, which the caller skips.
        /// </summary>
        private List<Key> GetKeys(PointD pos, double radius)
        {
            var keys = new List<Key>();
            var rad = radius;
            for (double dx = -rad; dx < rad + 0.1; ++dx)
                for (double dy = -rad; dy < rad + 0.1; ++dy)
                    for (double dz = -rad; dz < rad + 0.1; ++dz)
                    {
                        // The offsets are multiplied by _leafSize before they are added to world
                        // coordinates, so each step reaches the neighbouring cell.
                        keys.Add(GetKey(pos.X + dx * _leafSize, pos.Y + dy * _leafSize, pos.Z + dz * _leafSize));
                    }
            return keys;
        }

        /// <summary>
        /// When the key exists, this returns the map's own list rather than a copy, so callers only
        /// read it; a missing key yields a new empty list.
        /// </summary>
        private List<uint> GetPointsForKey(Key key)
        {
            var ret = new List<uint>();
            if (_map.TryGetValue(key, out ret))
            {
                return ret;
            }

            return new List<uint>();
        }

        private bool GetPointsForCylinder(IList<PointD> points, PointD from, PointD to, double radius, ref PointD closestPoint, ref List<uint> pointsForCylinder, ref uint bestIdx)
        {
            return GetPointsForCylinderImpl(points, from, to, radius, ref closestPoint, ref pointsForCylinder, ref bestIdx);
        }
        /// <summary>
        /// Finds the point nearest to the infinite line through from and to, among every point in
        /// the cells visited along the walk. Only pointsForCylinder is limited by the radius: it
        /// receives indices whose squared perpendicular distance is at most radius squared.
        /// </summary>
        private bool GetPointsForCylinderImpl(IList<PointD> points, PointD from, PointD to, double radius, ref PointD closestPoint, ref List<uint> pointsForCylinder, ref uint bestIdx)
        {
            int bestLocalIdx = -1;

            if (_map.Count == 0) return false;

            PointD pos = from;
            PointD diff = to - from;
            double diffMagSq = diff.MagnitudeSquared;
            // The walk takes about 2 × _leafSize samples whatever the ray length. With _leafSize 1
            // the step is diff / 2, so samples sit at from and from + diff/2; with 0.5 the step is
            // diff and only from is sampled. A zero-length ray skips the loop, and the method
            // returns false.
            PointD step = diff / (_leafSize*2);

            LineSeg line = new LineSeg(from, from + diff);
            HashSet<Key> alreadyProcessed = new HashSet<Key>();
            double bestDistance = float.MaxValue;

            bool foundAnyPoints = false;


            // rad is the radius expressed in cells for GetKeys, while sqr_radius stays in squared
            // world units to match the squared distances from the line.
            double rad = radius / _leafSize;
            double sqr_radius = radius * radius;
            while ((from - pos).MagnitudeSquared < diffMagSq)
            {
                foreach (var key in GetKeys(pos, rad))
                {
                    if (!alreadyProcessed.Contains(key))
                    {
                        var pts = GetPointsForKey(key);
                        foreach (uint ptIdx in pts)
                        {
                            var currPt = points[(int)ptIdx];
                            double distance = line.PerpendicularDistanceSquared(currPt);
                            if (distance < bestDistance)
                            {
                                bestDistance = distance;
                                bestLocalIdx = Convert.ToInt32(ptIdx);
                            }
                            if (pointsForCylinder != null
                                && distance <= sqr_radius)
                            {
                                pointsForCylinder.Add(ptIdx);
                            }
                        }
                    }
                    // Every visited key is recorded, so a cell that neighbouring samples share is
                    // scanned only once.
                    alreadyProcessed.Add(key);
                }
                pos = pos + step;
            }

            // closestPoint and bestIdx are written only on a hit; otherwise the caller's values
            // are left as they were passed.
            if (bestLocalIdx >= 0)
            {
                closestPoint = points[bestLocalIdx];
                bestIdx = Convert.ToUInt32(bestLocalIdx);
                foundAnyPoints = true;
            }

            return foundAnyPoints;
        }

        private bool IsSnapping(RenderEngine engine, PointD point, PointD snappedPoint, double snapDistancePixels)
        {
            // The comparison is strict, so a distance exactly equal to the threshold does not
            // snap.
            return GetDistanceInPixels(engine, point, snappedPoint) < snapDistancePixels;
        }

        /// <summary>
        /// Both points go through the engine's projection, and the result is their 2D distance on
        /// screen.
        /// </summary>
        private double GetDistanceInPixels(RenderEngine engine, PointD p1, PointD p2)
        {
            var projectedPt1 = engine.Project(p1);
            var projectedPt2 = engine.Project(p2);

            return projectedPt1.Distance2D(projectedPt2);
        }
    }
}
