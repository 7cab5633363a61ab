/*
 * Builds and queries per-stair geometry for a staircase room. Each Stair holds a height,
 * first/last flags, riser line segments and a tread polygon, and its riser polygons are extruded
 * upward from the riser lines. Point lookups, tread extents along a line, tread/riser sets and
 * stringer profiles are all derived by walking AllStairs or the room outline, using the cached
 * _orientation as the stair direction. Carpet layout edits a carpet polygon in place: for each
 * riser it locates the riser's top edge among the polygon's vertices, inserts two offset extension
 * points, and collects cut lines that are then handed to RotateCarpetCutToRollOrientation. The
 * remaining members copy construction options, adjust staircase walls for exterior use and expose
 * cached orientation, start/end and angled-tread values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.Sys;
using static Sketch.Interface.Extras.SktMathExt;
using Newtonsoft.Json;

namespace Sketch.Busi
{
    /// <summary>
    /// This class represents a staircase - a specialized type of room that contains a set of stairs of some form constructed
    /// on top of a set of risers and treads using various materials.
    /// </summary>
    public partial class Staircase : Room
    {
        #region Public enums
        public enum SetOrientationReturn
        {
            Same,
            Opposite,
            Orthogonal
        }
        #endregion Public enums

        /// <summary>
        /// One step of the staircase; Height is both the extrusion height of each riser line and
        /// the Z added to riser-line ends when GetStair matches the last stair.
        /// </summary>
        [Serializable]
        public class Stair
        {
            public double Height;
            public bool First;
            public bool Last;
            public LineSegs RiserLines = new LineSegs();
            public Polygon Tread = new Polygon();
            private LineSeg _intersectLine;

            public Stair(double height, bool first, bool last, LineSeg intersectLine)
            {
                this.Height = height;
                this.First = first;
                this.Last = last;
                IntersectLine = intersectLine;
            }

            public LineSeg IntersectLine
            {
                get { return _intersectLine; }
                set { _intersectLine = value; }
            }

            public PointD Orientation
            {
                get
                {
                    // With no intersect line the orientation is PointD.Origin, a zero vector,
                    // rather than null.
                    if(_intersectLine != null)
                    {
                        return _intersectLine.GetVector();
                    }

                    return PointD.Origin;
                }
            }

            /// <summary>
            /// Gets the riser polygons from the stair's riser lines.
            /// </summary>
            public Polygons GetRiserPolys()
            {
                Polygons result = new Polygons();
                // Stairs lower than TREAD_THICKNESS produce no riser polygons at all.
                if(Height < TREAD_THICKNESS)
                {
                    return result;
                }
                foreach(LineSeg rl in RiserLines)
                {
                    PointD p0 = rl.P0;
                    PointD p1 = rl.P1;
                    // Each riser is a vertical quad ordered base P0, base P1, raised P1, raised
                    // P0; e.g. line (0,0,0)-(10,0,0) with Height 7 gives
                    // (0,0,0),(10,0,0),(10,0,7),(0,0,7), so P2 and P3 form the top edge that the
                    // carpet code reads.
                    PointD p2 = p1.AddZ(Height);
                    PointD p3 = p0.AddZ(Height);
                    Polygon riser = new Polygon(p0, p1, p2, p3);
                    result.Add(riser);
                }

                return result;
            }

            #region Operations
            public bool IsLineOnRiserLine(LineSeg line)
            {
                foreach(LineSeg ls in RiserLines)
                {
                    // The comparison is XY-only, so a line at any height over a riser line counts
                    // as on it.
                    if(ls.IsSegOnSegXY(line))
                    {
                        return true;
                    }
                }

                return false;
            }
            #endregion Operations
        }

        /// <summary>
        /// Orders points by their position along a line.
        /// </summary>
        private class PointLineCompare : IComparer<PointD>
        {
            private readonly LineSeg _line;

            public PointLineCompare(LineSeg line)
            {
                _line = line;
            }

            /// <summary>
            /// Each point is mapped to the parameter SnapTXY returns for the stored line, and
            /// points are ordered by that value, which sorts them along the line rather than by
            /// coordinates.
            /// </summary>
            public int Compare(PointD p0, PointD p1)
            {
                double t0 = _line.SnapTXY(p0);
                double t1 = _line.SnapTXY(p1);
                return t0.CompareTo(t1);
            }
        }

        #region Static Fields
        private static readonly TypeIDs _typeIDs = InitTypeIDs();
        #endregion Static fields

        #region Instance Methods (public)
        /// <summary>
        /// For every riser the top edge (P3 to P2) is found in carpetPoly, inserting a vertex if
        /// only one end is present. With RiserCount zero that edge itself becomes a cut line;
        /// otherwise two offset points are computed, the segment between them is the cut line, and
        /// the points are spliced into carpetPoly so it bulges out over the riser. A null carpet or
        /// riser set leaves everything unchanged.
        /// </summary>
        private void AddStairCarpet(Polygon carpetPoly, Polygons risers, bool isUpholstered)
        {
            if(carpetPoly == null || risers == null)  { return; }

            LineSegs carpetCutLines = new LineSegs();
            foreach(var riser in risers)
            {
                var r = (GeomD)riser;
                PointD p2 = r.P3;
                var p1 = r.P2;
                int idx1, idx2;
                GetPointIndexesInPoly(carpetPoly, p2, p1, out idx1, out idx2);

                if(RiserCount == 0)
                {
                    carpetCutLines.Add(new LineSeg(p2, p1));
                    continue;
                }

                PointD extension1, extension2;
                GetCarpetExtensionPoints(carpetPoly, idx1, idx2, out extension1, out extension2, isUpholstered);
                carpetCutLines.Add(new LineSeg(extension1, extension2));
                //Insert carpet extensions in center of polygon.
                InsertCarpetExtensionPoints(carpetPoly, idx1, idx2, extension1, extension2);
            }
            RotateCarpetCutToRollOrientation(carpetPoly, carpetCutLines);
        }

        /// <summary>
        /// The edge between the two indexes is turned a quarter turn in XY, with the turn direction
        /// picked from the polygon's winding so both windings offset to the same side of the edge,
        /// and both endpoints are moved by dist along it. Open stairs use a fixed 254 plus
        /// TreadWidth when WrapTreads is set; closed stairs use GetRiserCarpetLength.
        /// </summary>
        private void GetCarpetExtensionPoints(Polygon originalPoly, int ptIndex1, int ptIndex2, out PointD extendPt1, out PointD extendPt2, bool isUpholstered)
        {
            // A null polygon yields both points at the origin instead of throwing.
            if(originalPoly == null) { extendPt1 = extendPt2 = PointD.Origin; return;  }
            var origPt1 = ((GeomD)originalPoly).GetPoint(ptIndex1);
            var origPt2 = ((GeomD)originalPoly).GetPoint(ptIndex2);
            PointD translateVector = new LineSeg(origPt1, origPt2).GetVectorXY();
            translateVector = originalPoly.IsCCWXY() ? translateVector.RotateXYMinus90() : translateVector.RotateXY90();
            double dist;
            if(IsStairOpen)
            {
                dist = 254d;
                if(WrapTreads) { dist += TreadWidth; } 
            } else {
                dist = GetRiserCarpetLength(isUpholstered); 
            }
            extendPt1 = origPt1.Translate(translateVector, dist);
            extendPt2 = origPt2.Translate(translateVector, dist);
        }

        /// <summary>
        /// FindIndexesInPoly always returns the lower index first, so a result like 0 and 3 in a
        /// four-vertex polygon means the closing edge; the swap turns it into 3 then 0 so the pair
        /// always names the edge in polygon order, including the wrap-around.
        /// </summary>
        private static void GetPointIndexesInPoly(Polygon poly, PointD inPt1, PointD inPt2, out int outIndex1, out int outIndex2)
        {
            if(poly == null) { outIndex1 = outIndex2 = -1; return; }

            int idx1, idx2;
            FindIndexesInPoly(poly, inPt1, inPt2, out idx1, out idx2);

            // If only 1 point found, compensate by finding the other side and inserting it.
            if( (idx1 < 0) ^ (idx2 < 0) ) { InsertMissingRiserPoint(poly, inPt1, inPt2, idx1); FindIndexesInPoly(poly, inPt1, inPt2, out idx1, out idx2); }
            // When neither point exists both indexes are -1, the swap changes nothing and -1 is
            // returned for both.
            if(idx2 != idx1+1) { var tempIdx = idx1; idx1 = idx2; idx2 = tempIdx; } //ensure that index1 and index2 are adjacent to each other.
            outIndex1 = idx1; outIndex2 = idx2;
        }

        /// <summary>
        /// A negative pt1Index means the first point was the missing one. The point is inserted
        /// after the start vertex of the first side, in index order, that contains it; if no side
        /// contains it the polygon is left unchanged and the following search still finds only one
        /// index.
        /// </summary>
        private static void InsertMissingRiserPoint(Polygon poly, PointD inPt1, PointD inPt2, int pt1Index)
        {
            PointD missingRiserPt;
            if(pt1Index < 0) { missingRiserPt = inPt1; }
            else {missingRiserPt = inPt2; }

            for(int i = 0; i < poly.Count; i++)
            {
                if(poly.GetSide(i).IsPtOnLineXY(missingRiserPt))
                {
                    poly.InsertPoint(i+1, missingRiserPt);
                    return;
                }
            }
        }

        /// <summary>
        /// Vertices are matched by exact equality in an ascending scan, so the first hit fills
        /// outIndex1 and the scan stops at the second hit; unmatched outputs stay -1.
        /// </summary>
        private static void FindIndexesInPoly(Polygon poly, PointD inPt1, PointD inPt2, out int outIndex1, out int outIndex2)
        {
            outIndex1 = -1; outIndex2 = -1;
            for(int i = 0; i < poly.Count; i++)
            {
                var pt = poly[i];
                if( pt == inPt1 || pt == inPt2) {
                    if(outIndex1 < 0) { outIndex1 = i; }
                    else { outIndex2 = i; }
                    if(outIndex1 > -1 && outIndex2 > -1) { break; }
                }
            }
        }

        /// <summary>
        /// The computed position always lies between the edge's two vertices: for indexes 2 and 3
        /// it is 3, giving ...p2, ext1, ext2, p3..., and for the wrap pair 3 and 0 it is 4,
        /// appending after the last vertex.
        /// </summary>
        private static void InsertCarpetExtensionPoints(Polygon carpetPoly, int pt1Index, int pt2Index, PointD extendNosePt1, PointD extendNosePt2)
        {
            if(carpetPoly == null) { return; }

            //Need to skip over existing risers and start on open leading edge so the carpet length doesn't include riser lengths.
            int idx = pt2Index == pt1Index + 1 ? pt1Index : pt1Index > pt2Index ? pt1Index : pt2Index;
            idx += 1;
            // With both indexes at -1 the position works out to 0 and nothing is inserted.
            if(idx > 0)
            {
                carpetPoly.InsertPoint(idx++, extendNosePt1); 
                carpetPoly.InsertPoint(idx, extendNosePt2);
            }
        }

        /// <summary>
        /// Exterior use clears the floor construction and marks every staircase wall MISSING;
        /// interior use leaves the floor construction alone and resets non-missing staircase walls
        /// to DocPrefs.WallThickness. Walls of other types are never touched.
        /// </summary>
        public void SetExteriorProps(bool exterior)
        {
            if(exterior) { this.FloorConstruction = FloorConstructionID.FLC_NONE; }
            foreach(var wall in GetWalls()) 
            { 
                if(wall.IsA(TypeID.StaircaseWall))
                {
                    var stairwall = (StaircaseWall)wall;
                    if(exterior) {stairwall.WallType = StaircaseWallType.MISSING;} 
                    else if(stairwall.IsMissing() == false) { stairwall.SetThickness(DocPrefs.WallThickness, !exterior);  }
                }
            }
        }

        /// <summary>
        /// Options are copied only when opts is non-null and the staircase has risers; otherwise
        /// all current construction values are kept.
        /// </summary>
        public void InitializeFromOpts(IStaircaseConstrOpts opts)
        {
            if (opts != null && _riserCount > 0)
            {
                StaircaseConstruction = opts.StaircaseConstruction;
                RoughStringers = opts.StaircaseRoughStringers;
                Risers = opts.StaircaseRisers;
                Treads = opts.StaircaseTreads;
                NumStringers = (uint)opts.NumRoughStringers; // Important! This is needed to track the number of stringers when exiting the properties dialog
                FinishedTreads = opts.StaircaseFinishedTreads;
                StartingStep = opts.StaircaseStartingStep;
                SkirtWall = opts.StaircaseSkirtWall;
                SkirtOpen = opts.StaircaseSkirtOpen;
            }
        }

        /// <summary>
        /// The shape is valid when no bad stairs are recorded, whether the collection is null or
        /// empty.
        /// </summary>
        public bool IsValidShape()
        {
            return _badStairs == null || !_badStairs.Any();
        }

        public PointD GetOrientation()
        {
            return _orientation;
        }



        /// <summary>
        /// Gets the stair containing the given point (up to a defined snap distance).
        /// </summary>
        public Stair GetStair(PointD pt)
        {
            // Stairs are tested in AllStairs order and the first match wins. The last stair has no
            // tread test and matches only when pt exactly equals a riser-line end raised by its
            // Height; other stairs match when pt lies inside the tread grown by TREAD_THICKNESS
            // (tolerance 3) at the tread's Z. Null is returned when nothing matches.
            foreach(Stair s in AllStairs)
            {
                if(s.Last)
                {
                    foreach(LineSeg rl in s.RiserLines)
                    {
                        for(int i = 0; i < 2; i++)
                        {
                            PointD p = rl.GetPoint(i).AddZ(s.Height);
                            if(pt == p) { return s; }
                        }
                    }
                    continue;
                }

                // The tread is copied so the inflation below does not alter the stair's stored
                // Tread.
                Polygon treadPoly = new Polygon(s.Tread);
                if(treadPoly.Count == 0) { continue; }
                treadPoly.InflateUniformXY(TREAD_THICKNESS);
                int segIndex;
                if(treadPoly.IsPtInside(pt, false, out segIndex, 3) && treadPoly.P0.Z.EQ(pt.Z)) { return s; }
            }
            return null;
        }

        /// <summary>
        /// The stair is chosen by the line's P0. The line and every tread side are extended so
        /// intersections beyond segment ends still count; the intersections are sorted along the
        /// line, the outermost two are placed at tread height and their XY distance is returned.
        /// Fewer than two intersections, or no stair, return 0 with both points at the origin.
        /// </summary>
        public double GetTreadExtentAlongLine(LineSeg line, out PointD intPt0, out PointD intPt1)
        {
            intPt0 = PointD.Origin;
            intPt1 = PointD.Origin;
            LineSeg ls = line;
            Stair s = GetStair(ls.P0);
            if(s == null) { return 0; }

            //Intersect riser extents with stair tread
            GeomD pts = new GeomD();
            ls = ls.Extend(15240d, LineSeg.ExtendDirection.Both);
            for(int i = 0; i < s.Tread.Count; i++)
            {
                uint lines;
                bool isColl;
                PointD interceptPt;
                var t = s.Tread.GetSide(i).Extend(1524d, LineSeg.ExtendDirection.Both);
                if(t.IntersectsXY(ls, out lines, out isColl, out interceptPt))
                {
                    pts.AddPoint(interceptPt);
                }
            }

            if(pts.Count <= 1) { return 0; }

            pts.Sort(new PointLineCompare(ls));
            PointD p0 = pts.P0;
            PointD p1 = pts.LastPoint;
            double z = s.Tread.P0.Z;
            intPt0 = p0.SetZ(z);
            intPt1 = p1.SetZ(z);
            return intPt0.Distance2D(intPt1);
        }

        public void GetAngledTreadCenterPt(out PointD angledTreadCenterPt)
        {
            // An unset cached center yields the origin.
            angledTreadCenterPt = !_angledTreadCenterPt.HasValue ? PointD.Origin : _angledTreadCenterPt.Value;
        }

        public void SetRailingForStaircaseSide()
        {
            foreach(var wall in GetWalls())
            {
                // Only walls reporting a hand rail get side railings turned on and are flagged
                // Dirty.
                if(wall.HasHandRail())
                {
                    wall.TurnOnRailingForStaircaseSides(); wall.Dirty = true;
                }
            }
        }

        /// <summary>
        /// Every non-empty tread is copied. Riser polygons are kept only when their normal is
        /// parallel or antiparallel to _orientation, unless AngledTreads is set, in which case all
        /// of them are kept.
        /// </summary>
        public void GetTreadAndRiserPolys(out Polygons treadPolys, out Polygons riserPolys)
        {
            treadPolys = new Polygons();
            riserPolys = new Polygons();
            foreach(Staircase.Stair s in AllStairs)
            {
                if(s.Tread.Count > 0) { treadPolys.Add(new Polygon(s.Tread)); }

                Polygons allRPs = s.GetRiserPolys();
                foreach(Polygon rp in allRPs)
                {
                    if(rp.GetSurfaceNormal().IsEqualOrOpposite(_orientation) || AngledTreads) { riserPolys.Add(rp); }
                }
            }
        }

        /// <summary>
        /// Stringers run along _orientation and are spread across the perpendicular direction
        /// gp0Orient. The outline's extreme points along gp0Orient fix the first and last
        /// positions, and distX is the width between them. End stringers take an existing outline
        /// side through the end point that is parallel to the stair direction; inner stringers
        /// split the outline pieces with a line along _orientation and keep the shared sides. Each
        /// kept side is then profiled by IntersectStairs.
        /// </summary>
        public Polygons GetStringerPolys()
        {
            Polygons result = new Polygons();
            Polygon gp0 = GetRoomPolygon(false, false, !_hasArcedWall);
            gp0.SetZs(0);
            PointD gp0Orient = _orientation.RotateXY90();
            int minP, maxP;
            gp0.GetMinMaxPoints(gp0Orient, out minP, out maxP);
            PointD firstPtStraightThruX = gp0.GetPoint(minP);
            PointD lastPtStraightThruX = gp0.GetPoint(maxP);
            PointD fptsX = new LineSeg(firstPtStraightThruX, gp0Orient, 10).SnapPointXY(lastPtStraightThruX, 1E-6);
            double distX = firstPtStraightThruX.Distance2D(fptsX);
            PointD trans = PointD.Origin;
            // Spacing is the width divided by the number of gaps; e.g. distX 900 with four
            // stringers gives 300, so the lines fall at 0, 300, 600 and 900. With one stringer
            // trans stays zero.
            if(_numRoughStringers > 1) { trans = gp0Orient * (distX / (_numRoughStringers - 1)); }

            Polygons gp = new Polygons(); gp.Add(gp0);
            LineSegs visSides = new LineSegs();
            for(int i = 0; i < _numRoughStringers; i++)
            {
                bool isEnd = (i == 0 || i == _numRoughStringers - 1);
                for(int j = 0; j < gp.Count; j++)
                {
                    Polygon p = gp[j];
                    if(isEnd == false)
                    {
                        Polygons newPs = new Polygons(), otherPs = new Polygons();
                        if(p.LineIntersectXY(firstPtStraightThruX, _orientation, newPs, otherPs))
                        {
                            foreach(Polygon np in newPs)
                            {
                                foreach(Polygon op in otherPs)
                                {
                                    LineSeg ol = Polygon.FindSharedSide(np, op);
                                    if(ol != null) { visSides.Add(ol); }
                                }
                            }
                            gp.RemoveAt(j);
                            gp.InsertRange(j, newPs);
                            // Skipping past the inserted pieces keeps the same cutting line from
                            // being applied to them again in this pass.
                            j += newPs.Count - 1;
                        }
                    }
                    else
                    {
                        for(int k = 0; k < p.Count; k++)
                        {
                            LineSeg ps = p.GetSide(k);
                            PointD endPt = i == 0 ? firstPtStraightThruX : lastPtStraightThruX;
                            if(ps.IsPtOnSegXY(endPt) == false) { continue; }
                            PointD vec = ps.GetVector();
                            if(vec.IsEqualOrOpposite(_orientation) == false) {continue;}
                            visSides.Add(ps);
                            break;
                        }
                    }
                }
                firstPtStraightThruX += trans;
            }

            foreach(LineSeg vs in visSides)
            {
                PointD dir = vs.GetVector();
                LineSeg normalized = vs;
                // Sides are reversed when needed so each one runs in the stair direction before
                // profiling.
                if(dir.IsOpposite(_orientation)) { normalized = vs.Reverse(); }

                // If the first riser is logically just a start string (with a vertical height equal to the full stair height), extend it past the
                // bottom of the stair so we have room to lay down a full treat string
                Polygon p = IntersectStairs(normalized, 0, false, false, 0);
                if( p != null)
                {
                    // The extra point is added only when AdjRiserCount equals TreadCount and a
                    // connected stair below exists; it is the profile's last point lowered by that
                    // stair's RiserHeight.
                    if(AdjRiserCount == TreadCount)
                    {
                        var stairBelow = GetConnectedStairBelow();
                        if( stairBelow != null )
                        {
                            PointD end = p.LastPoint;
                            PointD extendedEnd = end.AddZ(-stairBelow.RiserHeight);
                            p.AddPoint(extendedEnd);
                        }
                    }

                    result.Add(p);
                }
            }

            return result;
        }


        /// <summary>
        /// Gets the line segment that defines the starting point of the staircase, as centered
        /// over where the stair is intersected with the surrounding walls
        /// </summary>
        public void GetCalculatedStartAndEndPoints(out PointD startPt, out PointD  endPt)
        {
            // The stored _startPt and _endPt are returned as they are, without being recalculated.
            startPt = _startPt;
            endPt = _endPt;
        }

        public bool GetAngledTreadRotateDir() { return _angledTreadCW; }

        /// <summary>
        /// Returns true only for an exact, case-sensitive match with one of eleven variable names;
        /// any other string, including null, falls through to false.
        /// </summary>
        public static bool IsBelowStairVariable(string var)
        {
            switch(var)
            {
                case "FBS":
                case "FLR_RMV_BS":
                case "FLR_RPL_BS":
                case "CBS":
                case "WCBS":
                case "WBS":
                case "VBS":
                case "FWCBS":
                case "PBS":
                case "PCBS":
                case "SYBS":
                    return true;
            }

            return false;
        }



        #endregion Instance Methods (public)
    }
}
