/*
 * SegmentSet is a renderable list of colored line segments, each a Segment pairing a LineSeg with
 * an int color. Update swaps in a new list and flags the geometry, GetBoundingCubeSegments builds
 * the twelve edges of a transformed box, and GetSegments flattens the list into parallel segment
 * and color arrays while widening a caller's bounding box.
 */
using Sketch.Sys;
using Sketch.CoreEnumerations;
using System;
using System.Collections.Generic;

namespace Sketch.Geometry
{
    
    public class SegmentSet : RenderableGeometry
    {
        private List<Segment> _segments;
        public List<Segment> Segments
        {
            get
            {
                return _segments;
            }
        }

        // constructor
        public SegmentSet(List<Segment> segments, SktID sktId, string name) : base(sktId, name)
        {
            Update(segments);
        }

        // mutator
        public void Update(List<Segment> segments)
        {
            // A null list is ignored and the current one kept; constructing with null therefore
            // leaves _segments null.
            if (segments == null)
                return;

            // The caller's list is stored by reference, not copied, so Clear and outside edits act
            // on the same list.
            _segments = segments;
            InvalidateGeometry();
        }


        public void Clear()
        {
            _segments.Clear();
        }
        
        public static List<Segment> GetBoundingCubeSegments(BoundingCube cube, int color, Mat4 transform)
        {
            // cube top, bottom, and side segments
            var segments = new List<Segment>();
            // Corners p0 to p3 go around the bottom face at lo.Z and p4 to p7 around the top face
            // at hi.Z, each pair p(i), p(i+4) sharing X and Y; each corner is transformed before
            // the edges are built.
            var lo = cube.Lo;
            var hi = cube.Hi;
            var p0 = transform.Transform(new PointD(lo.X, lo.Y, lo.Z));
            var p1 = transform.Transform(new PointD(hi.X, lo.Y, lo.Z));
            var p2 = transform.Transform(new PointD(hi.X, hi.Y, lo.Z));
            var p3 = transform.Transform(new PointD(lo.X, hi.Y, lo.Z));
            var p4 = transform.Transform(new PointD(lo.X, lo.Y, hi.Z));
            var p5 = transform.Transform(new PointD(hi.X, lo.Y, hi.Z));
            var p6 = transform.Transform(new PointD(hi.X, hi.Y, hi.Z));
            var p7 = transform.Transform(new PointD(lo.X, hi.Y, hi.Z));
            // Four vertical edges, then the bottom ring, then the top ring: twelve segments in
            // all.
            segments.Add(new Segment(p0, p4, color));
            segments.Add(new Segment(p1, p5, color));
            segments.Add(new Segment(p2, p6, color));
            segments.Add(new Segment(p3, p7, color));
            segments.Add(new Segment(p0, p1, color));
            segments.Add(new Segment(p1, p2, color));
            segments.Add(new Segment(p2, p3, color));
            segments.Add(new Segment(p3, p0, color));
            segments.Add(new Segment(p4, p5, color));
            segments.Add(new Segment(p5, p6, color));
            segments.Add(new Segment(p6, p7, color));
            segments.Add(new Segment(p7, p4, color));
            return segments;
        }


        public void GetSegments(out LineSeg[] lineSegs, out int[] colors, ref PointD minXYZ, ref PointD maxXYZ)
        {
            // The arrays are sized to the list first, so an empty set returns two empty arrays and
            // leaves minXYZ and maxXYZ untouched.
            lineSegs = new LineSeg[_segments.Count];
            colors = new int[_segments.Count];

            if (_segments.Count == 0)
                return;

            
            // The incoming bounds are widened, never reset, so calls over several sets accumulate
            // one box; with both starting at (0,0,0), a segment from (-1,2,3) to (4,-5,1) gives
            // min (-1,-5,0) and max (4,2,3).
            double minX = minXYZ.X;
            double minY = minXYZ.Y;
            double minZ = minXYZ.Z;
            double maxX = maxXYZ.X;
            double maxY = maxXYZ.Y;
            double maxZ = maxXYZ.Z;
            
            int index = 0;
            foreach (var segment in this.Segments)
            {
                lineSegs[index] = segment._segment;
                colors[index] = segment._color;

                minX = Math.Min(minX, segment._segment.P0.X);
                minY = Math.Min(minY, segment._segment.P0.Y);
                minZ = Math.Min(minZ, segment._segment.P0.Z);
                    
                maxX = Math.Max(maxX, segment._segment.P0.X);
                maxY = Math.Max(maxY, segment._segment.P0.Y);
                maxZ = Math.Max(maxZ, segment._segment.P0.Z);
                
                minX = Math.Min(minX, segment._segment.P1.X);
                minY = Math.Min(minY, segment._segment.P1.Y);
                minZ = Math.Min(minZ, segment._segment.P1.Z);
                    
                maxX = Math.Max(maxX, segment._segment.P1.X);
                maxY = Math.Max(maxY, segment._segment.P1.Y);
                maxZ = Math.Max(maxZ, segment._segment.P1.Z);

                ++index;
            }

            minXYZ = new PointD(minX, minY, minZ);
            maxXYZ = new PointD(maxX, maxY, maxZ);
        }
        
    }

    public class Segment
    {
        public LineSeg _segment;
        public int _color;

        public Segment(LineSeg seg, int color)
        {
            this._segment = seg;
            this._color = color;
        }

        public Segment(PointD p0, PointD p1, int color)
        {
            _segment = new LineSeg(p0, p1);
            _color = color;
        }
        
        /// <summary>
        /// Transforms the stored LineSeg through its own Transform; the color is unchanged.
        /// </summary>
        public void Transform(Mat4 transform)
        {
            _segment.Transform(transform);
        }
    }
}
