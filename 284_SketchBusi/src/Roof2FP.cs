using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Linq;

namespace Sketch.Busi
{
    [Serializable]
    public class Roof2FP : DoodadLines
    {
        #region Creation, Destruction, and Initialization

        private GeomDs _physSegLists;
        static private TypeIDs _typeIDs = InitTypeIDs();

        public static void AddToTypeIDs(TypeIDs typeIDs)
        {
            DoodadLines.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.Roof2FP);
        }

        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }

        public Roof2FP(ObjectsContainer container, SktID objID)
            : base(container, TypeID.Roof2FP, objID, _typeIDs)
        {
            Construct();
        }

        private void Construct()
        {
            IsLoop = true;
            _physSegLists = new GeomDs();
        }

        #endregion // Creation, Destruction, and Initialization

        #region Working with reset physical segment lists

        public void ResetPhysicalSegLists()
        {
            _physSegLists.Clear();

            for (int i = 0; i < this.GetNumControlPoints(); i++)
                _physSegLists.Add(new GeomD());
        }

        // This adds a physical segment to an existing list. Currently, it scans through the list.
        // This could be optimized by assuming everything is added in front-to-back order.
        // It also could be optimized by making all the segments only be spanned along one coordinate
        // axis, either X or Y. But by putting a little more thought into it, a diagonal match can
        // be as fast as an ortho one. The tricky part is that the change in elevation over a change
        // in X or Y may not be equal over a segment. In which case, we would need separate lists
        // for X or Y spans. This can be an alternative optimization if so desired. But for now,
        // this is working. It's probably not optimal but it works.

        public void AddPhysicalSeg(bool isCw, int edgeIndex, PointD p0, PointD p1)
        {
            if (isCw)
                this.AddPhysicalSeg(edgeIndex, p0, p1);
            else
                this.AddPhysicalSeg(edgeIndex, p1, p0);
        }

        private static double PointVal(bool useX, PointD pt)
        {
            return useX ? pt.X : pt.Y;
        }

        private static double Slope(bool useX, PointD pt0, PointD pt1)
        {
            return (pt1.Z - pt0.Z) / (PointVal(useX, pt1) - PointVal(useX, pt0));
        }

        public void AddPhysicalSeg(int edgeIndex, PointD p0, PointD p1)
        {
            // Out-of-range edge indices are ignored, so a segment for an edge added after the last
            // ResetPhysicalSegLists is silently dropped.
            if ((edgeIndex < 0) || (edgeIndex >= _physSegLists.Count))
                return;

            GeomD g = _physSegLists[edgeIndex];

            // This part scans to find where to insert the segment. When an end of the new segment
            // meets a neighbouring segment at the same elevation and with the same slope, the two
            // are merged instead. If no following segment is found, the new segment either extends
            // the last one or is appended to the list.
            PointD edgeVec = GetEdgeVector((uint)edgeIndex);
            // Scan along the axis where the edge changes most, so a near-vertical edge compares Y
            // values instead of nearly equal X values.
            bool useX = Math.Abs(edgeVec.X) > Math.Abs(edgeVec.Y);
			// An edge running toward decreasing X or Y is scanned in descending order, keeping
			// each list ordered along the edge's own direction.
			bool ascending = PointVal(useX, edgeVec) >= 0;

			// Make sure we deal with the segments in the right direction
			double scanPt0 = PointVal(useX, p0);
			double scanPt1 = PointVal(useX, p1);
			// A segment with no extent along the scan axis is dropped; it would also make Slope
			// divide by zero.
			if (scanPt0.EQ(scanPt1))
				return;
			double newSlope = Slope(useX, p0, p1);

			int numPts = g.Count;
            // The list holds segments as point pairs, so even indices are starts and odd indices
            // are ends.
            for (int i = 0; i < numPts; i += 2)
            {
                PointD p = g.GetPoint(i);
                PointD q = g.GetPoint(i + 1);
                double slope = Slope(useX, p, q);

                double val = PointVal(useX, p);
                // The first stored segment whose start lies past the new start is the one that
                // follows the new segment.
                if (ascending ? scanPt0.LT(val) : scanPt0.GT(val))
                {
                    // Found the segment that follows the new one.
                    if (scanPt1.EQ(val) &&
                        p1.Z.EQ(p.Z) &&
                        newSlope.EQ(slope))
                        // Don't insert the new end, just merge with the following seg.
                        g.RemovePoint(i);
                    else
                        g.InsertPoint(i, p1);

                    // With nothing before the insertion point, p0 goes in front and the new
                    // segment is complete.
                    if (i == 0)
                    {
                        g.InsertPoint(i, p0);
                        return;
                    }

                    // Check the preceding segment: if its end meets p0 at the same elevation and
                    // slope, dropping that end joins it to the new segment.
                    p = g.GetPoint(i - 2);
                    q = g.GetPoint(i - 1);
                    slope = Slope(useX, p, q);
                    if (PointVal(useX, q).EQ(scanPt0) &&
                        q.Z.EQ(p0.Z) &&
                        newSlope.EQ(slope))
                    {
                        // Don't insert new seg, just merge with q (last).
                        g.RemovePoint(i - 1);
                        return;
                    }

                    else
                        g.InsertPoint(i, p0);

                    return;
                }
            }

            // If the new segment continues the last segment, extend the last segment.
            if (numPts > 0)
            {
                // No following segment was found, so the new one lies past every stored segment
                // and may only continue the last one.
                var pt0 = g.GetPoint(numPts - 2);
                var pt1 = g.GetPoint(numPts - 1);
                double slope = Slope(useX, pt0, pt1);
                if (PointVal(useX, pt1).EQ(scanPt0) &&
                    pt1.Z.EQ(p0.Z) &&
                    newSlope.EQ(slope))
                {
                    // Moving the last end to p1 stretches the last segment instead of storing a
                    // touching, collinear pair.
                    g.SetPoint(numPts - 1, p1);
                    return;
                }
            }

            // If it's behind all the segments found, then insert the whole thing
            g.AddPoint(p0);
            g.AddPoint(p1);
        }
        #endregion // Working with reset physical segment lists


        public override bool GetBoundaryPolygon(Polygon poly)
        {
            return false;
        }

        #region Operations


        // We need to override this because the Roof needs to always have one wall per edge!
        public override bool InsertControlPoint(int index, PointD newPoint)
        {
            // A 2FP roof is left out here; every other roof type gets a new wall at the same index
            // so walls stay one per corner.
            if (Roof.RoofType != RoofType.RT_2FP)
                Roof.InsertWall(index);
            return base.InsertControlPoint(index, newPoint);
        }

        // We need to override this because the Roof needs to always have one wall per edge!
        public override void ClearControlPoints()
        {
            Roof.ClearWalls();
            base.ClearControlPoints();
        }

        // The walls are reversed too because the Roof needs to always have one wall per edge!
        public new void Reverse()
        {
            // The control points are copied before reversing so the walls can be reordered against
            // the original order.
            GeomD cp = new GeomD(GetControlPoints());
            base.Reverse();
            Roof.ReverseWalls(cp);
        }

        public void OffsetControlPoints(PointD offsetVec, double offsetDist, LineSeg dividingLine, PointD dividingNormal)
        {
            // offsetVec * offsetDist is how to move the point residing outside the dividing line.
            // The dividing normal is used to determine if the point lies outside the dividing line.
            // Assume the control point is below the dividing line and offset the dividing line
            // by 1 ft. Any control point that is below the offset line will then be moved.
            PointD offsetDividingPoint = dividingLine.P0 + dividingNormal * 1524;

            // This sign marks the side of the dividing line that counts as outside.
            int dividingSign = Math.Sign(dividingLine.PointOnSideXY(offsetDividingPoint));

            for (int cpIndex = 0; cpIndex < this.GetNumControlPoints(); ++cpIndex)
            {
                PointD cp = GetControlPoint(cpIndex);

                // Don't move a control point that lies on the dividing line.
                // An intersection will occur down the line after the dividing line is moved.
                int sign = Math.Sign(dividingLine.PointOnSideXY(cp));
                // A sign of zero means the point lies on the line and is never moved.
                if (sign != 0 && sign == dividingSign)
                {
                    // if the control point (CP) is beyond the dividing line, nudge it closer,
                    // otherwise the left and right original sides will cross each other.
                    double cpDistance = dividingLine.DistanceXY(cp);
                    // A negative offset longer than the point's distance would carry it past the
                    // line, so it is snapped onto the line instead.
                    if (offsetDist < 0 && Math.Abs(offsetDist) > cpDistance)
                        // move CP to the dividing line and cut off a sliver triangle of the roof
                        cp = dividingLine.SnapPointXY(cp);
                    else
                        // add offset to existing control point
                        cp += offsetVec;

                    SetControlPoint(cpIndex, cp);
                }
            }

            // need to recompose
            ResetPhysicalSegLists();
            Roof.SetDirty();
            Roof.UpdateLabelPosition();
        }

        // Attemps to remove (coalesce) collinear roof line control points that may not matter to the roof shape
        public Result ShapeChanged(bool noCoalesce)
        {
            bool bCoalesce = true;
            Result result = new Result();

            if (!noCoalesce)
            {
                // Removing one point can make its neighbours collinear or duplicate, so the sweep
                // repeats until a pass removes nothing.
                while (bCoalesce)
                {
                    bCoalesce = false;

                    for (int c = 0; c < this.GetNumControlPoints(); c++)
                    {
                        PointD lastPt = CircGetControlPoint(c - 1);
                        PointD thisPt = GetControlPoint(c);
                        int remove = -1;

                        // merge if dups
                        if (lastPt == thisPt)
                        {
                            remove = c;
                        }
                        else
                        {
                            PointD nextPt = CircGetControlPoint(c + 1);

                            // Skip line segment if it is collinear to the previous segment
                            PointD vA = PointD.NormalizedVector(lastPt, thisPt);
                            PointD vB = PointD.NormalizedVector(thisPt, nextPt);

                            // A dot product of 1 means the edges before and after this corner
                            // point the same way, so the corner is redundant.
                            if ((vA.DotProduct(vB)).EQ1())
                                remove = c;
                        }

                        if (remove != -1)
                        {
                            Roof2 roof = this.Roof;
                            RoofWall wall = roof.GetWall(remove);

                            // try to remove the roof wall that corresponds to this control point, and
                            // if we do remove it, just remove its predecessor, because the two walls
                            // coincide in the same place anyway.
                            if (wall != null)
                            {
                                // The wall is removed only when a predecessor exists; the result
                                // reports the predecessor's FPIndex as the edge that took over.
                                RoofWall wallPred = roof.GetWall(CircIndex(remove - 1));
                                if (wallPred != null)
                                {
                                    roof.RemoveWall(wall, true);
                                    result.Set(ResultCodes.RC_RET_FPIND, Convert.ToString(wallPred.FPIndex));
                                }
                            }

                            this.RemoveControlPoint(remove);
                            // Step back so the point that shifted into this index is checked as
                            // well.
                            c--;
                            bCoalesce = true;
                        }
                    }
                }
            }

            // need to recompose
            ResetPhysicalSegLists();
            Roof.SetDirty();
            Roof.UpdateLabelPosition();
            GetLevel().UpdateRoofAnnotationPosition();
            return result;
        }
        #endregion // Operations

        #region Drawing and Selection

        public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
        {
            return 0;
        }

        // nothing to select in a rect
        public override int PlanSelect(DisplayParams dp, Rect rect)
        {
            return 0;
        }

        public override void PlanDisplay(DisplayParams dp)
        {
            dp.engine.SetZOrder(4);

            if (SktMath.IsFlagOn(dp.dispFlags, 1u))
                Draw(dp, 0, int.MaxValue);
        }

        public override void CameraDisplay(DisplayParams dp)
        {
        }

        protected override void Draw(DisplayParams dp, int fromPt, int toPt)
        {
            bool visible = SktMath.IsFlagOn(dp.dispFlags, 1u);

            RenderFillType fill;
            this.StandardSetDrawProps(dp, DrawingProps.ROOF, out fill);

            // The 0 to int.MaxValue range means a full redraw of every edge; any other range is
            // walked circularly and leaves out the edge at the end index.
            if (fromPt == 0 && toPt == int.MaxValue)
            {
                for (int i = 0; i < GetNumControlPoints(); ++i)
                {
                    DrawEdge(dp, i, visible);
                }
            }
            else
            {
                int from = CircIndex(fromPt);
                int to = CircIndex(toPt);

                // Two cases: we are drawing now because the drag/draw end point changed 
                // or we are drawing a completed line

                for (int i = from; i != to; i = CircIndex(i + 1))
                {
                    DrawEdge(dp, i, visible);
                }
            }

            if (visible)
            {
                // Fill with sketch background color
                Polygon poly = this.Roof.GetUSPoly();
                // An empty polygon means the outline is not closed yet, so no fill is drawn.
                if (poly.Count > 0) // only draw if a closed polygon 
                {
                    Polygon poly2 = new Polygon();
                    poly2.Set(poly);
                    dp.engine.Polygon(poly2, RenderFillType.RFT_OUTLINE);
                }

                // draw ridges
                for (int i = 0; i < this.Roof.RidgeCount; ++i)
                {
                    LineSeg line;
                    this.Roof.GetRidgeLine(out line, i, true);
                    if (dp.view.Type == View.ViewType.Camera)
                        line = line.SetZs(this.Roof.BaseElev);
                    dp.engine.Line(line);
                }
            }
        }
        #endregion // Drawing and Selection

        #region Measurable Overrides

        public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
        {
            Document doc = Document;
            if (!Measurable.AllowMeasurements(doc, this))
                return false;

            GeomD edgeSegList;
            uint id;

            // UInt32.MaxValue means every set; only a request that has flag 1 and is not that
            // value uses one measurement per whole edge.
            if ((sets != UInt32.MaxValue) && SktMath.IsFlagOn(sets, 1u)) // Measure All or Default Type
            {
                for (uint i = 0; i < this.GetNumControlPoints(); ++i)
                {
                    id = this.GetEdgeMeasurementID(i);
                    mmts.Add(new LinearMeasurement(this, (MSR_TYPE)id, doc));
                }
            }
            else
            {
                // A break roof gets a single break measurement instead of per-edge or per-segment
                // ones.
                if (this.Roof.RoofType == RoofType.RT_BREAK)
                {
                    LinearMeasurement msr = new LinearMeasurement(this, MSR_TYPE.MSR_BREAK, doc);
                    if (this.Roof.IsA(TypeID.StdRoof2))
                        msr.SetLockState(((StdRoof2)this.Roof).GetLockedSetting(PropID.EdgeLength), false);
                    mmts.Add(msr);
                }
                else
                {
                    int numControlPoints = GetNumControlPoints();

                    for (uint i = 0; i < numControlPoints; ++i)
                    {
                        // An edge that has no segment list yet falls back to a whole-edge
                        // measurement.
                        if (i < _physSegLists.Count)
                        {
                            edgeSegList = (GeomD)_physSegLists[(int)i];

                            for (uint j = 0; j < edgeSegList.Count; j += 2)
                            {
                                id = this.GetSegMeasurementID(i, j / 2);
                                LinearMeasurement msr = new LinearMeasurement(this, (MSR_TYPE)id, doc);
                                mmts.Add(msr);
                            }
                        }
                        else
                        {
                            id = this.GetEdgeMeasurementID(i);
                            LinearMeasurement msr = new LinearMeasurement(this, (MSR_TYPE)id, doc);
                            mmts.Add(msr);
                        }
                    }
                }
            }

            // Now let's look for measurements along overlapping edges and add a shared measurement
            // We have one list of measurements, which is edges in the order of the control points,
            // followed by segments in order of edges and by order segments for each edge.
            // Now we will look for measurements that lie on top of each other and add that to our new shared
            // list. This will be used to show a single combined measurement if they overlap.

            for (int primeIndex = 0; primeIndex < mmts.Count; ++primeIndex)
            {
                LinearMeasurement aggregateMsr = (LinearMeasurement)mmts[primeIndex];

                // skip if belongs to another hosting object or already shared
                if (aggregateMsr.GetObj() != this || aggregateMsr.HasSharedOffsetMsrs)
                    continue;

                // GetLinearMeasurement can change display flags, so they are saved and restored
                // around each call.
                uint oldDisplayFlags = aggregateMsr.GetDisplayFlags();
                PointD startPt, endPt;
                if (!this.GetLinearMeasurement(aggregateMsr, out startPt, out endPt))
                    continue;
                aggregateMsr.SetDisplayFlags(oldDisplayFlags);

                LineSeg fullSeg = new LineSeg(startPt, endPt);

                for (int secondaryIndex = primeIndex + 1; secondaryIndex < mmts.Count; ++secondaryIndex)
                {
                    LinearMeasurement msr = (LinearMeasurement)mmts[secondaryIndex];

                    // skip if belongs to another hosting object or already shared
                    if (msr.GetObj() != this || msr.HasSharedOffsetMsrs)
                        continue;

                    uint oldDisplayFlagss = msr.GetDisplayFlags();
                    PointD startPt2, endPt2;
                    if (!this.GetLinearMeasurement(msr, out startPt2, out endPt2))
                        continue;
                    msr.SetDisplayFlags(oldDisplayFlagss);

                    // A later measurement lying wholly on this one's line is shared with it, so
                    // overlapping pieces can be shown as one.
                    if (fullSeg.IsPtOnLineXY(startPt2) && fullSeg.IsPtOnLineXY(endPt2))
                        aggregateMsr.AddSharedMsrToAll(msr);
                }
            }

            // Since the GetMeasurements is virtual just for clarity break up into two functions, because MOST objects
            // aren't broken up this way (for efficiency)
            if (!this.GetMeasurementsVerticalOnly(mmts, sets, is3D))
                return false;

            return true;
        }

        public bool GetMeasurementsVerticalOnly(Measurements mmts, uint sets, bool is3D)
        {
            Document doc = Document;

            if (is3D)
            {
                int numLines = this.Roof.EdgeLines.Count;
                // 0x40000000 starts the vertical measurement IDs; one per roof edge line, plus a
                // final extra one.
                uint msrTypeId = 0x40000000u;
                // NOTE: This is an idiot-proofing product decision. The roof "vertical" edge measurements need
                // to be in order of edge lines, which can a different order than control points if non-collinear
                // consecutive control points are removed from the shape via ShapeChange().
                for (int i = 0; i < numLines; ++i)
                {
                    mmts.Add(new LinearMeasurement(this, (MSR_TYPE)msrTypeId, true, doc));
                    ++msrTypeId;
                }
                mmts.Add(new LinearMeasurement(this, (MSR_TYPE)msrTypeId, true, doc));
            }

            return true;
        }

        #endregion // Measurable Overrides

        #region Private Methods

        private void DrawEdge(DisplayParams dp, int edgeIndex, bool all)
        {
            if (all)
            {
                LineSeg edge = GetEdge(edgeIndex);
                dp.engine.Line(edge);
                return;
            }

            // The segment list can be shorter than the edge count, so edges without a list draw
            // nothing.
            if (_physSegLists.Count > edgeIndex)
            {
                GeomD g = _physSegLists[edgeIndex];
                if (g != null)
                {
                    for (int i = 0; i < g.Count; i += 2)
                    {
                        var p = g.GetPoint(i);
                        var q = g.GetPoint(i + 1);

                        dp.engine.Line(p, q);
                    }
                }
            }
        }
        #endregion //  Private Methods

        #region Properties

        public Roof2 Roof
        {
            get { return (Roof2)Parent; }
        }

        /// <summary>
        /// The caller gets a copy, and an out-of-range index gives an empty list, so the stored
        /// segments cannot be changed through it.
        /// </summary>
        public GeomD GetPhysicalSegList(int edgeIndex)
        {
            if ((edgeIndex >= 0) && (edgeIndex < _physSegLists.Count))
                return new GeomD(_physSegLists[edgeIndex]);

            return new GeomD();
        }

        /// <summary>
        /// Returns the index of the edge, for the edge measurement of the line.
        /// If the edge's physical segments change in elevation, the vertical flag is set on it.
        /// </summary>
        /// <param name="edgeIndex"></param>
        /// <returns></returns>
        public uint GetEdgeMeasurementID(uint edgeIndex)
        {
            // The high bit flags the ID as having a vertical change, from the first segment's
            // start to its second point.
            if (_physSegLists.Count != 0 && edgeIndex < _physSegLists.Count)
            {
                GeomD g = _physSegLists[(int)edgeIndex];
                if (!Polygon.NullOrEmpty(g, 2))
                {
                    PointD end0 = g.P0;
                    PointD end1 = g.P2;    // this will return P1 if g only has two points

                    if (!end0.Z.EQ(end1.Z))
                        SktMath.SetFlag(ref edgeIndex, 0x80000000u);
                }
            }

            return edgeIndex;
        }

        public uint GetSegMeasurementID(uint edgeIndex, uint segIndex)
        {
            // Edges are offset by one so segment IDs never overlap edge IDs; e.g. edge 2, segment
            // 3 gives (2+1)*100+3 = 303. This stays unique only while an edge has fewer than 100
            // segments.
            uint id = (edgeIndex + 1) * (uint)SEG_EDGE_MULT + segIndex;
            
            if (_physSegLists.Count != 0 && edgeIndex < _physSegLists.Count)
            {
                GeomD g = _physSegLists[(int)edgeIndex];
                if (!Polygon.NullOrEmpty(g, 2))
                {
                    PointD end0 = g.P0;
                    PointD end1 = g.P1;

                    // Here only the first segment's own ends are compared.
                    if (!end0.Z.EQ(end1.Z))
                        SktMath.SetFlag(ref id, 0x80000000u);
                }
            }

            return id;
        }
        #endregion // Properties

        public const int SEG_EDGE_MULT = 100;
    }
}
