/*
 * Answers ray picks against a triangle mesh using a uniform grid of cubic cells of side leafSize,
 * where each cell key maps to the indices of triangles whose padded bounding cube covers it. The
 * public GetClosestPointForRay moves the ray into the mesh's local space and gathers triangles
 * from the cells around sample points along the ray. It keeps the nearest intersection and, when
 * snapping is enabled, also finds the nearest vertex and the nearest kept mesh edge. Results live
 * in collisionInfo, which each pick replaces, and the origin serves throughout as the no-hit
 * value.
 */
using Sketch.Geometry;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Busi
{

    public class MeshSpacePartition
    {
        /// <summary>
        /// Values are indices into all_triangles, so the two must stay in the same order.
        /// </summary>
        private readonly Dictionary<Key, List<uint>> _map = new Dictionary<Key, List<uint>>();
        private readonly List<Triangle> all_triangles;

        public CollisionInfo collisionInfo = new CollisionInfo();
        /// <summary>
        /// Edges kept for segment snapping; edges shared by two triangles with equal or opposite
        /// normals are dropped.
        /// </summary>
        private readonly IList<LineSeg> _segments;
        private readonly double _leafSize = 1;

        public MeshSpacePartition(List<Triangle> triangles, double leafSize) {
            _leafSize = leafSize;
            _segments = CalculateSegmentsRemovingCoplanarSegments(triangles);
            all_triangles = new List<Triangle>();
            all_triangles.AddRange(triangles);
            _map.Clear();
            uint triangleIndex = 0;

            foreach (Triangle t in triangles) {
                foreach (Key key in GetKeysForTriangle(t))
                {
                    if (!_map.ContainsKey(key))
                    {
                        _map.Add(key, new List<uint>());
                    }
                    _map[key].Add(triangleIndex);
                }
                triangleIndex++;
            }
        }

        public PointD GetClosestPointForRay(RenderEngine engine, PointD from, PointD to, Mat4 affineTransform,
            bool enableSnapping, double snapDistancePixels) {

            collisionInfo = new CollisionInfo();

            Mat4 mat4 = new Mat4();
            affineTransform.Inverse4x4(out mat4);

            //Apply inverse of the affine transform to get points relative to OUR space (local space)
            PointD local_from = mat4.Transform(from);
            PointD local_to = mat4.Transform(to);
        
            // A radius of 1 is used for the cell search around each ray sample. Because the origin
            // marks a miss, a hit exactly at the local origin is treated as no hit.
            if (GetClosestPointForRay(engine, all_triangles, local_from, local_to, 1, enableSnapping) != PointD.Origin) {
                collisionInfo.IsColliding = true;
                
                //Apply original affine transform to go back to WORLD space
                collisionInfo.Transform(affineTransform);

                PointD pointToReturn = collisionInfo.collisionPoint;
                // With no segment closer than the vertex, the segment point keeps its untransformed
                // origin default, so the segment test is only made when a segment was found.
                if (collisionInfo.collisionSegment != null && IsSnapping(engine, collisionInfo.collisionPoint, collisionInfo.closestVertex_toNearestSegmentCollision, snapDistancePixels)) {
                    pointToReturn = collisionInfo.closestVertex_toNearestSegmentCollision;
                    collisionInfo.snappingToSegment = true;
                }
                // Checked after the segment test, so a vertex within the pixel threshold wins over
                // a segment and clears the segment flag.
                if (IsSnapping(engine, collisionInfo.collisionPoint, collisionInfo.closestVertex_toCollision, snapDistancePixels)) {
                    pointToReturn = collisionInfo.closestVertex_toCollision;
                    collisionInfo.snappingToVertex = true;
                    collisionInfo.snappingToSegment = false;
                }
                collisionInfo.collisionPoint = pointToReturn;
            }
            // On a miss this is the untransformed default point left by the cylinder search.
            return collisionInfo.collisionPoint;
        }

        public class CollisionInfo {
            public bool IsColliding;

            public PointD collisionPoint;

            public Triangle collisionFace;

            public LineSeg collisionSegment;

            public bool snappingToVertex;
            public bool snappingToSegment;

            public PointD closestVertex_toCollision;

            public PointD closestVertex_toNearestSegmentCollision;

            public void Transform(Mat4 affineTransform) {
                // Points equal to the origin are treated as unset and left alone, so only real
                // results are moved to world space.
                if (collisionPoint != PointD.Origin) {
                    collisionPoint = affineTransform.Transform(collisionPoint);
                }
                if (closestVertex_toCollision != PointD.Origin) {
                    closestVertex_toCollision = affineTransform.Transform(closestVertex_toCollision);
                }
                if (closestVertex_toNearestSegmentCollision != PointD.Origin) {
                    closestVertex_toNearestSegmentCollision = affineTransform.Transform(closestVertex_toNearestSegmentCollision);
                }
                if (collisionSegment != null) {
                    // Segment and face are transformed in place. They are copies made during the
                    // search, so the mesh's own triangles and _segments are not moved.
                    collisionSegment.Transform(affineTransform);
                }
                if (collisionFace != null) {
                    collisionFace.Transform(affineTransform);
                }
            }
        }

        private Key GetKey(PointD pos) {
            return GetKey(pos.X, pos.Y, pos.Z);
        }

        private List<Key> GetKeysForTriangle(Triangle triangle) {
            List<Key> keys = new List<Key>();
            BoundingCube bc = triangle.GetBoundingCube();

            // The key range runs from one cell below the low corner up to the high corner's cell,
            // because the upper loop bound is exclusive. For example, with leafSize 1 and x from
            // 2.3 to 3.6, cells 1, 2 and 3 are covered.
            Key minKey = GetKey(bc.Lo);
            Key maxKey = GetKey(bc.Hi);
            Key minBound = new Key(minKey.X - 1, minKey.Y - 1, minKey.Z - 1);
            Key maxBound = new Key(maxKey.X + 1, maxKey.Y + 1, maxKey.Z + 1);
            for (int x = minBound.X; x < maxBound.X; x++) {
                for (int y = minBound.Y; y < maxBound.Y; y++) {
                    for (int z = minBound.Z; z < maxBound.Z; z++) {
                        keys.Add(new Key(x, y, z));
                    }
                }
            }
            return keys;
        }

        private Key GetKey(double x, double y, double z) {
            // Floor keeps negative coordinates in the correct cell; for example, -0.5 with
            // leafSize 1 maps to -1, not 0. Convert.ToInt32 then throws OverflowException for
            // values outside the int range.
            return new Key(Math.Floor(x / _leafSize), Math.Floor(y / _leafSize), Math.Floor(z / _leafSize));
        }

        private List<Key> GetKeys(PointD pos, double radius) {
            List<Key> keys = new List<Key>();
            // Samples a cube of points around pos. With radius 1 and leafSize 1 the offsets are
            // -1, 0 and 1 on each axis, giving 27 keys. The + 0.1 makes the loop include the upper
            // offset itself.
            double rayRadiusInUnits = radius / _leafSize;
            for (double x = -rayRadiusInUnits; x < rayRadiusInUnits + 0.1; x++) {
                for (double y = -rayRadiusInUnits; y < rayRadiusInUnits + 0.1; y++) {
                    for (double z = -rayRadiusInUnits; z < rayRadiusInUnits + 0.1; z++) {
                        keys.Add(GetKey(pos.X + x, pos.Y + y, pos.Z + z));
                    }
                }
            }
            return keys;
        }

        private List<uint> GetTrianglesForKey(Key key) {
            var result = new List<uint>();
            // Returns the list stored in the map, not a copy, so callers must only read it. A
            // missing key yields a new empty list.
            if (_map.TryGetValue(key, out result)) {
                return result;
            }
            return new List<uint>();
        }

        private PointD GetClosestPointForRay(RenderEngine engine, List<Triangle> triangles, PointD from, PointD to,
            double rayRadius, bool enableSnapping) {
            PointD closestPoint = PointD.Origin;

            GetNearestPointForCylinder(engine, triangles, from, to, ref closestPoint, rayRadius, enableSnapping);

            return closestPoint;
        }

        private struct Key : IEquatable<Key> {

            public readonly int _x;
            public readonly int _y;
            public readonly int _z;

            public int X { get { return _x; } }
            public int Y { get { return _y; } }
            public int Z { get { return _z; } }

            public Key(int x, int y, int z) {
                _x = x;
                _y = y;
                _z = z;
            }

            public Key(double x, double y, double z) {
                _x = Convert.ToInt32(x);
                _y = Convert.ToInt32(y);
                _z = Convert.ToInt32(z);
            }

            /**
             * Calculates the hash for the key.
             */
            public override int GetHashCode() {
                // Different keys can share this hash; the dictionary still separates them through
                // Equals, which compares all three components.
                int hash = _x + (_y << 10) + (_z << 15);
                return hash;
            }

            public override bool Equals(object obj) {
                return (obj is Key && Equals((Key)obj));
            }

            #region IEquatable<Key> Members

            public bool Equals(Key other) {
                return other.X == X && other.Y == Y && other.Z == Z;
            }

            #endregion
        }

        bool GetNearestPointForCylinder(RenderEngine engine, List<Triangle> triangles, PointD from, PointD to, ref PointD closestPoint, double rayRadius, bool enableSnapping) {
            if (_map.Count == 0) {
                return false;
            }
            PointD p0 = from;
            PointD ogRay = to - from;
            double magSquaredOfDistanceBetweenPoints = ogRay.MagnitudeSquared;
            // The step is the whole ray divided by twice the leaf size, so the sample count
            // depends on leafSize, not on ray length. With leafSize 1 the step is half the ray, so
            // the loop samples the start and the midpoint before the end point fails the strict
            // length test.
            PointD step = ogRay / (_leafSize * 2);
            // Cells already read are skipped, and the index HashSet removes triangles that span
            // several cells, so each triangle is intersected once.
            var keysAlreadyVisited = new HashSet<Key>();

            double collisionDistance = Double.MaxValue;
            PointD collisionPoint = new PointD();

            var trianglesToCheck = new HashSet<uint>();

            while ((from - p0).MagnitudeSquared < magSquaredOfDistanceBetweenPoints) {
                //Step
                foreach (var key in GetKeys(p0, rayRadius)) {
                    if (!keysAlreadyVisited.Contains(key)) {
                        foreach (uint index in GetTrianglesForKey(key)) {
                            trianglesToCheck.Add(index);
                        }
                    }
                    keysAlreadyVisited.Add(key);
                }
                p0 = p0 + step;
            }

            //Check for collisions
            collisionInfo.collisionFace = null;
            // Exact intersection tests run only on the gathered triangles, and the nearest hit
            // measured from the ray start wins.
            foreach (uint index in trianglesToCheck) {
                Triangle tri = triangles[(int)index];
                PointD intersection = new PointD();
                if (tri.GetIntersectionWithRay(from, to, out intersection)) {
                    double distance = from.Distance(intersection);
                    if (distance < collisionDistance) {
                        collisionDistance = distance;
                        collisionPoint = intersection;
                        // The face is stored as a copy so that CollisionInfo.Transform can move it
                        // to world space without altering the mesh.
                        collisionInfo.collisionFace = new Triangle(tri.Points.ToList(), true);
                    }
                }
            }

            closestPoint = collisionPoint;
            collisionInfo.collisionPoint = collisionPoint;

            PointD closestVertex = new PointD();
            double shortestDistance = Double.MaxValue;
            double distanceToProcess;


            if (enableSnapping) {
                //Loop through all traingles to get the closest vertex to the collision point
                foreach (uint index in trianglesToCheck) {
                    foreach (PointD pointToProcess in triangles[(int)index].Points) {
                        distanceToProcess = pointToProcess.DistanceSquared(collisionPoint);
                        if (shortestDistance > distanceToProcess) {
                            shortestDistance = distanceToProcess;
                            closestVertex = pointToProcess;
                        }
                    }
                }
                collisionInfo.closestVertex_toCollision = closestVertex;
                //itereate through all segments and get the closest point on that segment to our collision point
                collisionInfo.collisionSegment = null;
                
                PointD closestVertex_toSegments = new PointD();
                LineSeg closestSegment = null;
                // shortestDistance is not reset here, so a segment point replaces nothing unless
                // it lies closer than the nearest vertex. All kept segments are scanned, not only
                // those near the ray.
                foreach (var seg in _segments) {
                    PointD projectedPoint = seg.GetProjectedPoint(closestPoint);
                    if (seg.IsPtInside(projectedPoint)) {
                        distanceToProcess = projectedPoint.DistanceSquared(closestPoint);
                        if (shortestDistance > distanceToProcess) {
                            shortestDistance = distanceToProcess;
                            closestVertex_toSegments = projectedPoint;
                            // A new LineSeg with copied points is stored, so transforming the
                            // result cannot move the entry in _segments.
                            closestSegment = new LineSeg(new PointD(seg.P0.X, seg.P0.Y, seg.P0.Z), new PointD(seg.P1.X, seg.P1.Y, seg.P1.Z));
                        }
                    }
                }
                collisionInfo.closestVertex_toNearestSegmentCollision = closestVertex_toSegments;
                collisionInfo.collisionSegment = closestSegment;
            }

            // The origin doubles as the no-hit marker, matching the test in the public
            // GetClosestPointForRay.
            bool result = closestPoint != PointD.Origin;
            return result;
        }

        double GetDistanceInPixels(RenderEngine engine, PointD p1, PointD p2) {
            PointD projectedP1 = engine.Project(p1);
            PointD projectedP2 = engine.Project(p2);
            // Both points are projected to the screen before measuring, so the snap threshold is
            // in pixels regardless of zoom.
            return projectedP1.Distance2D(projectedP2);
        }

        bool IsSnapping(RenderEngine engine, PointD point, PointD snappedPoint, double snapDistancePixels) {
            return GetDistanceInPixels(engine, point, snappedPoint) < snapDistancePixels;
        }

        List<LineSeg> CalculateSegmentsRemovingCoplanarSegments(List<Triangle> triangles) {
            var segments = new Dictionary<LineSeg, int>();
            int triangleIndex = 0;
            foreach (Triangle tri in triangles) {
                var triSegments = tri.GetSegments();
                foreach (var seg in triSegments) {
                    var negatedSeg = new LineSeg(seg.P1, seg.P0);
                    // Two triangles may list a shared edge in either direction, so both
                    // orientations are looked up.
                    if (segments.TryGetValue(seg, out int matchingSegmentTriangleIndex) || segments.TryGetValue(negatedSeg, out matchingSegmentTriangleIndex)) {
                        var normalSelf = triangles[triangleIndex].Normal;
                        var normalMatched = triangles[matchingSegmentTriangleIndex].Normal;
                        // Two triangles on the same plane share an internal edge, such as the
                        // diagonal of a flat quad, and that edge is removed in both orientations.
                        // An edge between non-coplanar triangles keeps its first entry.
                        if (normalSelf.IsEqualOrOpposite(normalMatched)) {
                            segments.Remove(seg);
                            segments.Remove(negatedSeg);
                        }
                    }
                    else if (!segments.TryGetValue(negatedSeg, out matchingSegmentTriangleIndex)) {
                        // The value records the triangle that first owned the edge, and is used
                        // later to fetch that triangle's normal.
                        segments[seg] = triangleIndex;
                    }
                }
                triangleIndex++;
            }
            return new List<LineSeg>(segments.Keys.ToList());
        }
    };
}
