using System;
using System.Collections.Generic;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    [Serializable]
    public class DoodadLines : Doodad
    {
        // The measurement set and display flags GetMeasurements names. Set 1 is the linear
        // distance set (InitDoodad and the roof wire line prim ask for set 1). The flag bits are
        // the ones LinearMeasurement reads: 0x40000000 shows the 3D and the plan length,
        // 0x80000000 the 3D length, 0x10 puts the dimension on the other side of the edge.
        // MSRF_USE_Z_AREA has no reader in the tree; its bit is assigned here.
        static class MSRMT_SETS
        {
            public const uint SET_LINEAR_DISTANCE_MEASUREMENTS = 1;
        }
        const uint MSRF_USE_XY = 0x40000000;
        const uint MSRF_USE_Z = 0x80000000;
        const uint MSRF_USE_Z_AREA = 0x00100000;
        const uint MSRF_IS_CW = 0x10;

        /// <summary>
        /// Chains to Doodad first so the set holds every base type ID before this class adds its
        /// own.
        /// </summary>
        protected static new void AddToTypeIDs(TypeIDs typeIDs)
        {
            Doodad.AddToTypeIDs(typeIDs);

            typeIDs.Add(TypeID.DoodadLines);
        }

        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();

            AddToTypeIDs(typeIDs);

            return typeIDs;
        }

        /// <summary>
        /// Built once per type when the class is first touched; the set lists this class and every
        /// base it derives from.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();

        #region Construction

        /// <summary>
        /// Derived constructor.
        /// </summary>
        /// <param name="container">The container for this object</param>
        /// <param name="objType">The derived type</param>
        /// <param name="objID">The id of this object</param>
        /// <param name="typeIDs">The semi-colon separated string of all of the TypeIDs this object supports</param>
        protected DoodadLines(ObjectsContainer container, TypeID objType, SktID objID, TypeIDs typeIDs)
            : base(container, objType, objID, typeIDs)
        {
        }

        #endregion
        #region Overrides of Base

        /// <summary>
        /// Merges repeated and collinear points before the attached flags are worked out, so those
        /// flags see the reduced point list.
        /// </summary>
        public override Result ShapeChanged()
        {
            CoalesceColinearEdges();
            UpdateAttachedFlags();
            return new Result();
        }

        /// <summary>
        /// Any endpoint stretch runs before the whole chain is rebuilt, so the rebuild starts from
        /// the moved endpoints.
        /// </summary>
        public override Result BoundaryChanged()
        {
            if (IsAutoStretch())
            {
                //Auto-stretch the endpoints to the interior or exterior of the bound poly
                //if the endpoints are attached and door/window/roof is attached to us.
                //Doors/windows/roof will align with the new control points.
                //Loop Doodads currently aren't attachable so skip these.

                if (!IsLoop)
                {
                    AutoStretchEndPoints();
                }

                DoodadAutoStretch autoStretcher = new DoodadAutoStretch(this);
                autoStretcher.AutoStretch();
            }
            return new Result();
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure is returned, so a chain with too few
        /// points never reaches the boundary tests.
        /// </summary>
        public override Result Validate()
        {
            Polygon boundPoly = new Polygon(GetControlPoints());
            // A loop needs at least 3 points to enclose an area; an open chain needs 2 to have one
            // edge.
            if (GetNumControlPoints() < (IsLoop ? 3 : 2))
                return new Result(ResultCodes.RC_NOT_ENOUGH_POINTS);

            if (GetBoundaryPolygon(boundPoly))
            {
                if (!ValidatePtsInside(boundPoly))
                    return new Result(ResultCodes.RC_POINT_OUTSIDE_BOUNDARY);
                if (!ValidateEdgeIntersect(boundPoly))
                    return new Result(ResultCodes.RC_EDGE_INTERSECTS_BOUNDARY);
            }

            // Only a closed loop is tested for self-crossing; open chains may cross themselves.
            if (IsLoop && GetControlPointsAsPoly().SelfIntersect())
                return new Result(ResultCodes.RC_SELF_INTERSECT);

            //Make sure ref lines are in a room and don't intersect a roof/wireframe face
            if (IsA(TypeID.RefLineGeom))
            {
                GeomD points = GetControlPoints();

                // Any face that is only partly covered by the points counts as an edge outside; a
                // face that is fully in or fully out passes.
                List<PointsInPoly> inOrOut = PtInPoly.AllPointsInRoofOrWireFrameFace(GetLevel(), points);
                bool someIn = false;
                for (int i = 0; i < inOrOut.Count; ++i)
                {
                    if (inOrOut[i] == PointsInPoly.SOME_IN_POLY)
                    {
                        someIn = true;
                        break;
                    }
                }
                if (someIn)
                    return new Result(ResultCodes.RC_EDGE_INTERSECTS_BOUNDARY);

                //Ref lines must be in a room while the working view flag is on.
                View v = Document.GetView("--Internal Working View--");
                if (v != null)
                {
                    if (v.IsDisplayFlagOn(DispFlags.DF_WORKING_VIEW))
                    {
                        SktID tmp;
                        if (!PtInPoly.AllPointsInRoom(GetLevel(), points, out tmp, true))
                            return new Result(ResultCodes.RC_POINT_OUTSIDE_BOUNDARY);
                    }
                }
            }

            return new Result();
        }

        /// <summary>
        /// Read a doodad from a file or clip board.
        /// </summary>
        /// <param name="stream">The binary stream</param>
        /// <returns>True if the object was read, false otherwise</returns>
        public override bool Read(InStream stream)
        {
            if (!base.Read(stream))
                return false;

            //The guide line code wasn't in the build till version 103 so just turn off
            //guide lines if this doodad was created with an older build to ensure they
            //are set to false.
            if (Version < 103)
                SetDoodadFlag((int)DoodadFlags.IS_GUIDELINE_FLAG, false);

            return true;
        }

        /// <summary>
        /// Returns 1 when the point lies within the view's selection distance of some edge, else 0.
        /// A loop also tests its closing edge.
        /// </summary>
        public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
        {
            // looks for an edge that is close enough for edit
            int numPts = GetNumControlPoints();

            // Look for click on an edge
            for (int i = 0; i < (IsLoop ? numPts : numPts - 1); ++i)
            {
                LineSeg edge = GetEdge(i);
                // Gives the edge the click's Z, so edges at other heights can still be picked in
                // plan.
                edge = edge.SetZs(pt.Z);

                // Only counts a click whose projection falls between the edge's ends; past an end
                // the edge is not hit.
                if (SktMathExt.Range0_1(edge.SnapT(pt)))
                {
                    double dist = edge.DistanceXY(pt);
                    if (dist < dp.view.GetSelectionDistance())
                    {
                        record?.SetAsLinearDistance(dist);
                        return 1;
                    }
                }
            }
            return 0;
        }

        public override int PlanSelect(DisplayParams dp, Rect rect)
        {
            // looks for an edge that is close enough for edit
            int numPts = GetNumControlPoints();

            // Look for click on an edge
            for (int i = 0; i < (IsLoop ? numPts : numPts - 1); ++i)
            {
                LineSeg edge = GetEdge(i);
                if (rect.Overlap(edge))
                    return 1;
            }
            return 0;
        }

        /// <summary>
        /// Get the edit handle infos for the doodad in plan view
        /// </summary>
        /// <param name="dp">Document display parameters</param>
        /// <param name="infos">Edit handle info collection</param>
        /// <returns>True on success</returns>
        public override bool GetEditHandleInfos(DisplayParams dp, EHInfos infos)
        {
            for (int i = 0, count = GetNumControlPoints(); i < count; ++i)
            {
                PointD controlPoint = GetControlPoint(i);
                infos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE, i, controlPoint));

                // An open chain has one edge fewer than points, so its last point gets no midpoint
                // handle.
                if (i < (count - 1) || IsLoop)
                {
                    PointD midPoint = GetEdge(i).GetMidPoint();
                    infos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE, i, midPoint));
                }
            }
            return true;
        }

        /// <summary>
        /// Get the edit handle infos for the annotation line and reference line
        /// </summary>
        /// <param name="dp">Document display parameters</param>
        /// <param name="ehInfos">Edit handle info collection</param>
        /// <returns>True on success</returns>
        protected bool GetEditHandleInfosAnnoLineOrRefLine(DisplayParams dp, EHInfos ehInfos)
        {
            int numberOfEdgePoints = GetNumControlPoints();
            for (int pointIndex = 0; pointIndex < numberOfEdgePoints; ++pointIndex)
            {
                PointD point;
                GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE, pointIndex, out point);

                // Add the edit handle info for the point.  All points support Move as the edit
                // handle type.

                ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE, pointIndex, point));

                // Add the edit handle info for the points edge, but we don't want to add a
                // midpoint handle for the last point.
                if (pointIndex < numberOfEdgePoints - 1 && dp.view.Type != View.ViewType.Camera &&
                    dp.view.Type != View.ViewType.Elevation3D)
                {
                    // The first edge has a different edit handle type than the other edges.

                    SKT_EH_TYPE_ID ehType = pointIndex == 0
                                                ? SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE
                                                : SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE;

                    GetEditHandlePt(dp, ehType, pointIndex, out point);

                    ehInfos.Add(new EditHandleInfo(this, ehType, pointIndex, point));
                }
            }
            return true;
        }

        /// <summary>
        /// Get the data needed to draw the annotation line's or ref line's edit handles in
        /// plan view, camera view, or 3d elevation view
        /// </summary>
        /// <param name="dp">Document display parameters</param>
        /// <param name="ehType">Edit handle id</param>
        /// <param name="ehID">The ID of the edit handle within the control points - control pt index if applicable</param>
        /// <param name="pt">Out- The point</param>
        /// <returns>True on success</returns>
        public override bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt)
        {
            pt = PointD.Origin;

            if (ehType == SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE)
            {
                if (ehID < 0 || ehID >= GetNumControlPoints())
                    return false;

                pt = GetControlPoint(ehID);
                return true;
            }

            if (ehType == SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE)
            {
                // A point index is accepted as an edge index here, so on an open chain the last
                // index also passes this test.
                if (ehID < 0 || ehID >= GetNumControlPoints())
                    return false;

                LineSeg edge = GetEdge(ehID);
                pt = edge.GetMidPoint();
                return true;
            }
            return false;
        }

        /// <summary> Hilite an edit handle </summary>
        public override void Highlight(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, bool hilite)
        {
            // Highlighting changes only a shared flag word, so it is put back before returning.
            uint oldFlags = dp.dispFlags;
            SktMath.SetFlag(ref dp.dispFlags, hilite ? DispFlags.DF_HILITE : DispFlags.DF_UNHILITE);

            switch (ehType)
            {
                // Unknown draws the whole shape; a point redraws the edges on both sides of it; an
                // edge redraws only itself.
                case SKT_EH_TYPE_ID.SKT_EHT_INVALID: Draw(dp, 0, int.MaxValue); break;
                // For point 0 the start index is -1, which Draw wraps round to the last edge.
                case SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE: Draw(dp, ehID - 1, ehID + 1); break;
                case SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE: Draw(dp, ehID, ehID + 1); break;
            }
            dp.dispFlags = oldFlags;
        }

        /// <summary>Returns a collection of the Measurements for the specific types
        /// of Measurements on this object</summary>
        /// <param name="mmts">Measurements will be added to this collection</param>
        /// <param name="sets">The types of measurements to be returned</param>
        /// <param name="is3D">Whether we're in the plan view or elevation 3D view</param>
        public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
        {
            //Measurements show up as modal dialog boxes if they're invoked from a
            //script when debugging a script that uses a data-logger.  Let's not
            //create a Measurement for these cases.
            if (!Measurable.AllowMeasurements(Document, this))
                return false;

            if (SktMath.IsFlagOn(sets, MSRMT_SETS.SET_LINEAR_DISTANCE_MEASUREMENTS))
            {
                uint id;
                int cnt = GetNumControlPoints();
                bool useZ = false;

                if (this.IsA(TypeID.RefLineGeom))
                {
                    var refLine = (RefLineGeom)this;
                    PointD normal = refLine.RefLine.GetContainerNormal();
                    // Lengths include Z unless the ref line's container faces straight up or
                    // straight down.
                    useZ = !normal.IsEqualOrOpposite(new PointD(0, 0, 1));
                }

                for (id = 0; id < (IsLoop ? cnt : cnt - 1); ++id)
                {
                    // The edge index and the Z flag are packed into one measurement ID;
                    // GetLinearMeasurement unpacks them.
                    mmts.Add(new LinearMeasurement(this,
                                                   (MSR_TYPE)(useZ ? id | (uint)MSR_TYPE.MSRL_USE_Z : id),
                                                   Document));
                }
            }
            return true;
        }

        /// <summary> Returns the end points of the LinearMeasurement</summary>
        /// <param name="mmt">The LinearMeasurement to use for getting the points</param>
        /// <param name="pt0">The start point of the LinearMeasurement</param>
        /// <param name="pt1">The end point of the LinearMeasurement</param>
        public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
            uint measurementID = mmt.GetID();
            bool useZ = SktMath.IsFlagOn(measurementID, (uint)MSR_TYPE.MSRL_USE_Z);
            uint ptInd = measurementID;
            // Removes the Z bit so what is left is the edge index, e.g. edge 2 with the Z bit set
            // gives 2.
            SktMath.ClearFlag(ref ptInd, (uint)MSR_TYPE.MSRL_USE_Z);

            int cnt = GetNumControlPoints();
            // ptInd is unsigned, so the first test is never true; only the upper bound limits it.
            if (ptInd < 0 || ptInd > (IsLoop ? cnt : cnt - 1))
            {
                pt0 = pt1 = PointD.Origin;
                return false;
            }

            pt0 = GetControlPoint((int)ptInd);
            // Wraps round, so a loop's last edge closes back to point 0.
            pt1 = CircGetControlPoint((int)ptInd + 1);

            // flags
            uint flags = 0;

            if (IsA(TypeID.RefLineGeom))
                flags |= MSRF_USE_XY | MSRF_USE_Z;     // xy might not be plan view of Z-Elevation view but still only want the xy dist
                                                       //      and it's possible this is a line from a window
            else if (useZ)
            {
                flags |= MSRF_USE_XY | MSRF_USE_Z;
                flags |= MSRF_USE_Z_AREA;   // we want to report the Z reference area for display purposes
            }
            else if (!IsA(TypeID.RefLineGeom))
                pt1 = pt1.SetZ(pt0.Z);

            // is CW
            if (IsLoop && GetControlPointsAsPoly().IsCWXY())     // hard coded
                flags |= MSRF_IS_CW;

            mmt.SetDisplayFlags(flags);
            return true;
        }

        public override bool GetAngularMeasurement(MSR_TYPE id, out PointD pt, out PointD vec)
        {
            pt = vec = PointD.Origin;
            int cnt = GetNumControlPoints();
            // On an open chain point 0 has no incoming edge, so angles start at index 1.
            if ((uint)id < (IsLoop ? 0 : 1) || (uint)id > (IsLoop ? cnt : cnt - 1))
                return false;

            pt = GetControlPoint((int)id);
            vec = GetEdgeVector((uint)id);
            vec = vec.Normalize();
            return true;
        }

        #endregion

        #region Get/Set Doodad Flags

        /// <summary>
        /// Is the doodad a closed loop?
        /// </summary>
        public bool IsLoop
        {
            get { return GetDoodadFlag((int)DoodadFlags.DDF_LOOP); }
            set
            {
                SetDoodadFlag((int)DoodadFlags.DDF_LOOP, value);
                // Changing open versus closed changes the edge count, so the object is marked for
                // saving.
                Dirty = true;
            }
        }

        /// <summary>
        /// Is the edge starting at index clockwise?
        /// </summary>
        public bool IsEdgeCW(int index)
        {
            return GetPointFlag(index, PointFlags.PTF_EDGE_CW);
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draw a line in edit mode.
        /// </summary>
        protected virtual void Draw(DisplayParams dp, int fromPt, int toPt)
        {
            SetDrawProps(dp);
            GeomD lines = GetControlPoints();

            // 0 to int.MaxValue means draw everything, as Highlight asks for unknown handles.
            if (fromPt == 0 && toPt == int.MaxValue)
            {
                dp.engine.Polygon(lines, RenderFillType.RFT_OUTLINE);
                return;
            }


            int i, end;

            // Indexes wrap in both directions, so a range that starts below 0 or passes the end
            // still ends at toPt.
            for (i = lines.CircIndex(fromPt), end = lines.CircIndex(toPt); i != end; i = lines.CircIndex(i + 1))
            {
                LineSeg l = lines.GetSide(i);
                dp.engine.Line(l);
            }
        }

        /// <summary>
        /// Set the drawing properties for the object.
        /// </summary>
        protected virtual void SetDrawProps(DisplayParams dp)
        {
            DrawProps props = DrawProps.GetDrawProp(DrawingProps.DEFAULT);
            props.SetProps(dp.engine);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs again until a full pass removes nothing, because removing one point can make its
        /// neighbours collinear.
        /// </summary>
        private void CoalesceColinearEdges()
        {
            for (bool lergain = true; lergain;)
            {
                lergain = false;
                int cTmp = GetNumControlPoints();
                // An open chain keeps both its end points; only inner points can be removed.
                for (int i = IsLoop ? 0 : 1; i < (IsLoop ? cTmp : cTmp - 1); ++i)
                {
                    PointD p0 = CircGetControlPoint(i - 1);
                    PointD p1 = GetControlPoint(i);
                    PointD p2;
                    if (p0 == p1)
                    {
                        // Steps i back so the point that moved into slot i is tested on this pass.
                        RemoveControlPoint(i--); cTmp--; lergain = true;
                    }
                    else if (SktMathExt.EQ1((PointD.NormalizedVector(p0, p1)).DotProduct(PointD.NormalizedVector(p1, p2 = CircGetControlPoint(i + 1)))))
                    {
                        RemoveControlPoint(i--); cTmp--; lergain = true;
                    }
                }
            }
        }

        /// <summary>
        /// Auto-stretch our endpoints to the bounds poly.
        /// </summary>
        private void AutoStretchEndPoints()
        {
            Polygon boundPoly = new Polygon();
            if (GetNumControlPoints() < 2)
                return;
            if (!GetBoundaryPolygon(boundPoly))
                return;

            // Only an attached endpoint whose edge is free is moved. It is pushed backwards along
            // its edge onto the boundary.
            if (IsPointAttached(0) && !IsEdgeAttached(0))
            {
                PointD p = GetControlPoint(0);
                PointD d = GetEdgeVector(0);
                GetNewAttachPoint(ref p, -d, boundPoly);
                SetControlPoint(0, p);
            }

            int last = GetNumControlPoints() - 1;
            // GetNumControlPoints is read again because the first endpoint's move may have changed
            // the point list.
            if (IsPointAttached(last) && !IsEdgeAttached(last - 1))
            {
                PointD p = GetControlPoint(last);
                PointD d = GetEdgeVector((uint)last - 1);
                GetNewAttachPoint(ref p, d, boundPoly);
                SetControlPoint(last, p);
            }
        }

        /// <summary>
        /// Validate, the control points are inside the bounds poly and we're not imping on it.
        /// </summary>
        /// <param name="boundPoly">The boundary Polygon</param>
        /// <returns>True if we're ok, false otherwise</returns>
        private bool ValidateEdgeIntersect(Polygon boundPoly)
        {
            int numPts = GetNumControlPoints();
            bool innerCCW = GetControlPointsAsPoly().IsCCWXY();
            for (int i = 0; i < (IsLoop ? numPts : numPts - 1); ++i)
            {
                LineSeg edge = GetEdge(i);
                for (int j = 0; j < boundPoly.Count; ++j)
                {
                    LineSeg boundEdge = boundPoly.GetSide(j);
                    if (!CheckEdgeIntersect(edge, boundEdge, innerCCW))
                        return false;
                }
            }
            return true;
        }

        private const uint SegEdgePtAIntersect = 1u;
        private const uint SegEdgePtBIntersect = 2u;

        /// <summary>
        /// Returns false when an edge lies along a boundary edge or passes out through it. An
        /// endpoint that touches the boundary passes only if the other end is on the inner side or
        /// on the line.
        /// </summary>
        private bool CheckEdgeIntersect(LineSeg edge, LineSeg boundEdge, bool edgesCCW)
        {
            uint intFlags;
            bool connectingCoLinear;
            PointD pt;
            if (edge.IntersectsXY(boundEdge, out intFlags, out connectingCoLinear, out pt))
            {
                if (intFlags == 0) //collinear
                    return false;
                if (SktMath.IsFlagOn(intFlags, SegEdgePtAIntersect))
                {
                    PointD tmpPt = edge.P1;
                    return boundEdge.PointOnSideXY(tmpPt) <= 0;
                }
                if (SktMath.IsFlagOn(intFlags, SegEdgePtBIntersect))
                {
                    PointD tmpPt = edge.P0;
                    return boundEdge.PointOnSideXY(tmpPt) <= 0;
                }
                return true; //This shouldn't happen since we don't allow intersection.
            }
            // A loop may share a collinear edge with the boundary only if it runs the same way as
            // the boundary, once winding is taken into account.
            if (connectingCoLinear && IsLoop)
            {
                PointD edgeVec = edge.GetVector();
                if (edgesCCW)
                    edgeVec = -edgeVec;
                PointD boundEdgeVec = boundEdge.GetVector();
                if (edgeVec.DotProduct(boundEdgeVec) < 0.0)
                    return false;
            }
            return true;
        }
        #endregion

        #region Class DoodadAutoStretch

        /// <summary>
        /// This little class gives us some employemnt at the cost of much code. It does the auto stretch part.
        /// </summary>
        [Serializable]
        private class DoodadAutoStretch
        {
            #region Private Fields

            private readonly DoodadLines _dooLines;
            private readonly Polygon _boundPoly;
            private readonly Polygon _oldEdges;
            private readonly Polygon _newEdges;
            private readonly List<int> _newAttached;
            private readonly List<Direction> _newEdgeDirs;

            #endregion
            #region Constructor / Destructor

            /// <summary>
            /// Note: To work we need dooLines.bounds_poly to be up to date.
            /// </summary>
            /// <param name="dooLines">The DoodadLines to auto stretch</param>
            public DoodadAutoStretch(DoodadLines dooLines)
            {
                _boundPoly = new Polygon();
                _newEdges = new Polygon();
                _newAttached = new List<int>();
                _newEdgeDirs = new List<Direction>();
                _dooLines = dooLines;
                // The boundary and the old point list are read once here, so every step works from
                // the shape before the change.
                _dooLines.GetBoundaryPolygon(_boundPoly);
                _oldEdges = _dooLines.GetControlPointsAsPoly();
            }

            #endregion
            #region Public Methods

            public void AutoStretch()
            {

                bool chkStart;
                int i;
                int oldCount = _oldEdges.Count;
                int startPtIndex = -1, endPtIndex = -1, endPtAttachSide = -1;
                Direction startDir = Direction.FORWARD;
                if (_dooLines.IsLoop)
                {
                    startDir = _oldEdges.IsCWXY() ? Direction.FORWARD : Direction.BACKWARD;
                    // If a loop's closing edge is attached, points are skipped until the first
                    // free edge. That free edge's index becomes the point the run reconnects to.
                    chkStart = _dooLines.IsEdgeAttached(oldCount - 1);
                }
                else
                    chkStart = false;

                for (i = 0; i < oldCount; ++i)
                {
                    PointD pt = _oldEdges.GetPoint(i);
                    if (!chkStart)
                    {
                        // An open chain's last point has no edge of its own, and any move it needs
                        // was done by AutoStretchEndPoints, so it is copied as it is.
                        if (!_dooLines.IsEdgeAttached(i) || (!_dooLines.IsLoop && i == oldCount - 1))
                        {
                            _newEdges.AddPoint(pt);
                            _newAttached.Add(0);
                            _newEdgeDirs.Add(Direction.FORWARD);
                        }
                        else
                        {
                            endPtIndex = i;
                            // The attached edge's start is moved to the boundary, and the boundary
                            // side it lands on is kept for the reconnect.
                            endPtAttachSide = CalcAttachPoint(i, isStart: true, newPt: out pt);
                            _newEdges.AddPoint(pt);
                            _newAttached.Add(1);
                            if (!_dooLines.IsLoop)
                                startDir = _dooLines.IsEdgeCW(i) ? Direction.FORWARD : Direction.BACKWARD;

                            _newEdgeDirs.Add(startDir);
                        }
                    }
                    else
                    {
                        if (!_dooLines.IsEdgeAttached(i))
                        {
                            startPtIndex = i;
                            chkStart = false;
                        }
                    }
                }

                // If every edge was attached, the chain becomes the whole boundary polygon.
                if (_newEdges.Count == 0)
                {
                    _newEdges.Set(_boundPoly);
                    for (i = 0; i < _boundPoly.Count; ++i)
                        _newAttached.Add(1);
                }
                if (endPtAttachSide != -1)
                    ConnectStartToEnd(endPtAttachSide, endPtIndex, startDir, startPtIndex);

                BuildNewDoodad();
            }

            #endregion
            #region Private Methods

            private int CalcAttachPoint(int i, bool isStart, out PointD newPt)
            {
                PointD pt = _oldEdges.GetPoint(i);
                PointD d = CalcProjectionVector(i, isStart);
                int side = _dooLines.GetNewAttachPoint(ref pt, d, _boundPoly);
                newPt = pt;
                return side;
            }

            private PointD CalcProjectionVector(int i, bool isStart)
            {
                PointD projectVec;
                int oldSize = _oldEdges.Count;
                // Inner or loop points are pushed along the neighbouring edge. The ends of an open
                // chain are pushed sideways, and IsEdgeCW picks which side.
                if (_dooLines.IsLoop || (i > 0 && i < oldSize - 1))
                {
                    if (isStart)
                        i = _oldEdges.CircIndex(i - 1);
                    projectVec = _oldEdges.GetSideVector(i);
                    if (!isStart)
                        projectVec = -projectVec;
                }
                else
                {
                    if (!isStart)
                        --i;
                    projectVec = _oldEdges.GetSideVector(i); projectVec = projectVec.RotateXY90();
                    if (!_dooLines.IsEdgeCW(i))
                        projectVec = -projectVec;
                }
                return projectVec;
            }

            private void ConnectStartToEnd(int startSide, int startPtIndex, Direction startDir, int endPtIndex)
            {
                int startDirVal = (startDir == Direction.FORWARD ? 1 : -1);
                bool addPt = true;
                int pI = _newEdges.CircIndex(-1);
                PointD prevPt = _newEdges.GetPoint(pI);
                int endSide = CalcAttachPoint(endPtIndex, isStart: false, newPt: out PointD endPt);

                // If the two stretched edges already cross inside both segments, the crossing
                // becomes the shared point and no boundary corners are added.
                if (StartEndIntersect(startPtIndex, endPtIndex, ref endPt))
                {
                    _newEdges.SetPoint(pI, endPt);
                    _newAttached[pI] = 0;
                    return;
                }

                // On the same boundary side, corners are skipped only when the end point lies
                // ahead of the previous point in the walk direction; otherwise the walk goes all
                // the way round.
                if (startSide == endSide)
                {
                    PointD edgeVec = _boundPoly.GetSideVector(startSide);
                    if (startDir == Direction.BACKWARD) edgeVec = -edgeVec;
                    PointD newVec = PointD.NormalizedVector(prevPt, endPt);
                    if (edgeVec.DotProduct(newVec) > 0.0)
                        addPt = false;
                }
                if (addPt)
                {
                    int tmpI = startSide;
                    do
                    {
                        tmpI = _boundPoly.CircIndex(tmpI + startDirVal);
                        PointD p = _boundPoly.GetPoint(tmpI);
                        // Corners that land on the previous point or the end point are dropped, so
                        // no zero-length edge is added.
                        if (!p.IsEqualByDistanceXY(prevPt) && !p.IsEqualByDistanceXY(endPt))
                        {
                            _newEdges.AddPoint(p);
                            _newAttached.Add(1);
                            _newEdgeDirs.Add(startDir);
                        }
                    } while (tmpI != endSide);
                }
                _newEdges.AddPoint(endPt);
                _newAttached.Add(0);
            }

            private bool StartEndIntersect(int startPtIndex, int endPtIndex, ref PointD endPt)
            {
                PointD prevEndPt = _newEdges.LastPoint;
                PointD edgePt = _oldEdges.CircGetPoint(startPtIndex - 1);
                LineSeg edge0 = new LineSeg(prevEndPt, edgePt);
                LineSeg edge1 = new LineSeg(prevEndPt, edgePt);

                edgePt = _oldEdges.CircGetPoint(endPtIndex + 1);
                LineSeg edge2 = new LineSeg(endPt, edgePt);
                LineSeg edge3 = new LineSeg(endPt, edgePt);

                if (!edge0.Intersects(edge2, out PointD inter0, false))
                    return false;

                double t0 = edge1.SnapT(inter0);
                double t1 = edge3.SnapT(inter0);
                if (t0.GE1() || t0.LT0() || t1.GE1() || t1.LT0())
                    return false;       // end points not stretched are all ok

                endPt = inter0;
                return true;
            }

            private void BuildNewDoodad()
            {
                // Points are removed from the last index down so the indexes still to be removed
                // do not shift.
                for (int i = _dooLines.GetNumControlPoints() - 1; i >= 0; --i)
                    _dooLines.RemoveControlPoint(i);

                for (int i = 0; i < _newEdges.Count; ++i)
                {
                    PointD pt = _newEdges[i];
                    _dooLines.AddControlPoint(pt);
                    _dooLines.SetPointFlag(i, (int)PointFlags.PTF_EDGE_ATTACHED, _newAttached[i] != 0);
                    // Points past the end of the direction list, such as corners taken from a
                    // full-boundary copy, get the clockwise flag false.
                    _dooLines.SetPointFlag(i, (int)PointFlags.PTF_EDGE_CW, i < _newEdgeDirs.Count && _newEdgeDirs[i] == Direction.FORWARD);
                }
            }

            #endregion
            #region Private Constants and Enums

            private enum Direction
            {
                BACKWARD,
                FORWARD
            }

            #endregion
        }
        #endregion
    }
}
