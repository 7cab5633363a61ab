/*
 * Drives creating and editing a material shape with the mouse. The constructor wraps a new
 * MaterialShapePrim and, given an existing MaterialShape, seeds it with that shape and its
 * destination object. LButtonDown chooses the destination, records one undo step, picks a state
 * (moving a vertex or creating vertices) and starts a drag. LButtonUp ends the drag, may merge
 * vertices shared with an adjacent shape, and returns OPR_DONE once vertices are finished or a
 * vertex move ends. Paint validates the shape and draws measurements and multi-move guides, Finish
 * selects the result and recalculates group quantities, and Abort rolls back the undo step unless
 * vertices are being created.
 */
using System;
using System.Collections.Generic;
using Sketch.Busi;
using Sketch.CoreInterface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.UI.Logic
{
    [Serializable()]
    class MaterialShapeOp : ShapeOp
    {
        /// <summary>
        /// Casts the base class's shape primitive to MaterialShapePrim, giving null if it holds
        /// another type.
        /// </summary>
        private MaterialShapePrim MaterialPrim
        {
            get { return _shapePrim as MaterialShapePrim; }
        }

        /// <summary>
        /// A null editHandle means a new shape is being drawn and a non-null one means an existing
        /// shape is edited; for a MaterialShape objPtr the prim starts with that shape and the
        /// object GetDestObject returns for it.
        /// </summary>
        public MaterialShapeOp(IWorkspaceController wc, EditHandle editHandle, Base objPtr) : base(SKT_OP_ID.OP_MATERIAL_SHAPE, wc, new MaterialShapePrim(wc.SktDoc, editHandle, wc.IsCopyMode))
        {
            _objPtr = objPtr;
            _editHandle = editHandle;
            if (objPtr.IsA(TypeID.MaterialShape))
            {
                MaterialShape shape = (MaterialShape)objPtr;
                MaterialPrim.Shape = shape;
                Base dest = GetDestObject(shape);
                MaterialPrim.SetDestinationObject(dest);
            }

            // Fixed at construction; LButtonDown uses it to go straight to MOVE_VERTEX instead of
            // testing for a vertex under the cursor.
            _editingExistingShape = (_editHandle != null);
        }

        public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            base.LButtonDown(info, usePtAs);

            PointD pt = info.GetCursorPos(UiCore.PT_USE_TYPE.PT_NORMAL);
            // Destination, undo and state are chosen only on a press made while still INITIAL;
            // later presses only continue the drag below.
            if (_state == StateMachine.INITIAL)
            {
                if (MaterialPrim.Shape != null)
                {
                    bool success = true;
                    Shape s = MaterialPrim.Shape;
                    // If the current destination is already the shape's surface or its containing
                    // group, success turns false and that destination is kept instead of being
                    // replaced by the shape itself.
                    if (s != null && MaterialPrim.DestObj != null && (MaterialPrim.DestObj.ID == s.SurfaceID || MaterialPrim.DestObj.ID == s.ContainGroupID))
                    {
                        success = false;
                    }

                    // Otherwise the shape itself becomes the destination; if the prim refuses it,
                    // the press returns OPR_SUCCESS without recording undo or starting a drag.
                    if (success && !MaterialPrim.SetDestinationObject(MaterialPrim.Shape))
                    {
                        return UiCore.EDIT_OP_RET.OPR_SUCCESS;
                    }
                }
                else
                {
                    // With no shape yet, the destination is whatever lies under the cursor, and a
                    // refused destination ends the press the same way.
                    Base objUnderCursor = GetObjectUnderCursor(info, usePtAs);
                    if (!MaterialPrim.SetDestinationObject(objUnderCursor))
                    {
                        return UiCore.EDIT_OP_RET.OPR_SUCCESS;
                    }
                }

                // _addedUndo lets Abort roll back this single undo step exactly once.
                _wc.AddUndo();
                _addedUndo = true;

                DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);

                if (_editingExistingShape)
                {
                    _state = StateMachine.MOVE_VERTEX;
                    // The result of AddBreak is kept so LButtonUp can reselect the edited object
                    // afterwards.
                    _isBreak = MaterialPrim.AddBreak();
                }
                else if (MaterialPrim.IsMouseOverExistingVertex(dp, pt, 400.0))
                {
                    // Reached when the press is within the 400.0 tolerance of an existing vertex;
                    // if BeginMovingVertex fails the state stays INITIAL.
                    if (MaterialPrim.BeginMovingVertex(dp, pt, 400.0))
                    {
                        _state = StateMachine.MOVE_VERTEX;
                    }
                }
                else if (!_editingExistingShape && MaterialPrim.BeginCreatingVertices())
                {
                    // Reached for a new shape when the press is not near a vertex and
                    // BeginCreatingVertices succeeds.
                    _state = StateMachine.CREATING_VERTICES;
                }
            }

            // A drag starts on every press: a new shape drags from the cursor point, passed by ref
            // so the prim can change it, and an existing shape drags from the window position.
            if (_editHandle == null)
            {
                MaterialPrim.BeginDragCreatingNewShape(_wc.GetView(), ref pt);
            }
            else
            {
                MaterialPrim.BeginDrag(_wc.GetView(), info.PosWin);
            }

            SetDragStarted(true);

            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            UiCore.EDIT_OP_RET ret = UiCore.EDIT_OP_RET.OPR_SUCCESS;
            PointD pt = info.GetCursorPos(UiCore.PT_USE_TYPE.PT_NORMAL);
            View v = _wc.GetView();

            // Move-to candidates are gathered before the drag ends, so they are in place when
            // EndDrag runs.
            TryPopulateMoveToCandidates(info, usePtAs);

            if (_editHandle == null)
            {
                // A refused end for a new shape returns OPR_SUCCESS and leaves the operation
                // running for further clicks, with the drag flag still set.
                if (!MaterialPrim.EndDragCreatingNewShape(v, ref pt))
                {
                    return UiCore.EDIT_OP_RET.OPR_SUCCESS;
                }
            }
            else if (!MaterialPrim.EndDrag(v, info.PosWin, usePtAs == UiCore.PT_USE_TYPE.PT_NORMAL))
            {
                // A failed EndDrag on an existing shape undoes the step recorded in LButtonDown
                // and ends the operation.
                _wc.Undo(false);
                return UiCore.EDIT_OP_RET.OPR_DONE;
            }

            // Shared vertices with an adjacent shape are merged before the state decides the
            // result.
            CoalesceShapes(pt);

            switch (_state)
            {
                case StateMachine.CREATING_VERTICES:
                    // Vertex creation ends when the prim reports the shape finished, or when the
                    // release lands within 400.0 of an existing vertex; either way FinishVertices
                    // runs.
                    if (MaterialPrim.ShapeFinished)
                    {
                        FinishVertices();
                        ret = UiCore.EDIT_OP_RET.OPR_DONE;
                    }
                    else
                    {
                        DisplayParams dp = new DisplayParams(0, v, _wc.Engine);
                        if (MaterialPrim.IsMouseOverExistingVertex(dp, pt, 400.0))
                        {
                            FinishVertices();
                            ret = UiCore.EDIT_OP_RET.OPR_DONE;
                        }
                    }

                    // The document is flagged as modified only when vertex creation actually ends.
                    if (ret == UiCore.EDIT_OP_RET.OPR_DONE)
                    {
                        _wc.GetDoc().SetModified(true);
                    }

                    break;
                case StateMachine.MOVE_VERTEX:
                    // When LButtonDown inserted a break, the original object is selected again.
                    if (_isBreak)
                    {
                        _wc.SelectObj(_objPtr);
                    }

                    _wc.ResetEditHandles();

                    // A vertex move always ends with the release; a release in INITIAL keeps
                    // OPR_SUCCESS.
                    ret = UiCore.EDIT_OP_RET.OPR_DONE;
                    break;
            }

            SetDragStarted(false);
            return ret;
        }

        public override UiCore.EDIT_OP_RET Paint(UIInfo info)
        {
            base.Paint(info);
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            // The shape is validated on each paint before its measurements are drawn.
            MaterialPrim.ValidateShape();
            DisplayMeasurements(dp);
            PaintMultiMove(dp);

            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        private void PaintMultiMove(DisplayParams dp)
        {
            // Guides are drawn only during a multi-move: each segment in white, 3 wide, shifted by
            // 127 along its polygon's surface normal, skipping null entries.
            if (!MaterialPrim.IsMultiMove)
            {
                return;
            }

            dp.engine.SetPenColor(SysCore.STDCOLOR_WHITE);
            dp.engine.SetLineWidth(3.0);

            foreach (MultiMoveData mvData in MaterialPrim.MultiMoveData)
            {
                if (mvData == null)
                {
                    continue;
                }

                PointD normal = mvData.Polygon.GetSurfaceNormal() * 127.0;
                dp.engine.Line(
                    mvData.LineSeg.P0 + normal,
                    mvData.LineSeg.P1 + normal);
            }
        }

        public override void Finish()
        {
            // For a MaterialShape the object selected is the one whose ID is SurfaceID, and
            // nothing is selected if GetByID finds none; any other shape is selected directly.
            MaterialShape shape = MaterialPrim.Shape as MaterialShape;
            if (shape != null)
            {
                Base shapeBase = shape.GetByID<Base>(shape.SurfaceID);
                if (shapeBase != null)
                {
                    _wc.SelectObj(shapeBase);
                }
            }
            else
            {
                _wc.SelectObj(MaterialPrim.Shape);
            }

            _wc.SendUINotification(UINotification.INVALIDATE);

            // A null shape gives a null group, which skips the quantity recalculation and UI
            // exchange; SetChanged still runs.
            Group gr = ((Dimensioned)MaterialPrim.Shape)?.GetGroup();

            if (gr != null)
            {
                GroupingElement gEle = new GroupingElement();
                gr.InitializeGrpElem(gEle);
                _wc.IHost.RecalculateAllQuantities(gEle);
                _wc.IHost.UIExchangeFromSketch();
            }

            _wc.IHost.SetChanged();
        }

        public override void Abort()
        {
            // Aborting while creating vertices hands what exists to FinishVertices instead of
            // rolling back; any other state aborts the prim, undoes the recorded step once and
            // returns to INITIAL.
            if (_state == StateMachine.CREATING_VERTICES)
            {
                FinishVertices();
            }
            else
            {
                MaterialPrim.Abort();

                if (_addedUndo)
                {
                    _wc.Undo();
                    _addedUndo = false;
                }

                _state = StateMachine.INITIAL;
            }


            base.Abort();
        }

        public override void DisplayMeasurements(DisplayParams dp)
        {
            // Measurements appear only when a prim exists and reports that they should be shown.
            if (_prim != null && ((MaterialShapePrim)_prim).ShouldDisplayMeasurements())
            {
                ((MaterialShapePrim)_prim).GetCurrMeasurements3d().Display(dp);
            }
        }

        /// <summary>
        /// Collects the points the edit handle moved (one vertex for a point handle, both ends of a
        /// side for an edge handle) and looks for shapes sharing them; other handle types stop
        /// here.
        /// </summary>
        private void CoalesceShapes(PointD pt)
        {
            MaterialShape shape = MaterialPrim.Shape as MaterialShape;
            if (shape == null)
            {
                return;
            }

            List<PointD> usPts = new List<PointD>();

            if (_editHandle.HandleType == SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE)
            {
                usPts.Add(shape.Poly[_editHandle.ID]);
            }
            else if (_editHandle.HandleType == SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE)
            {
                LineSeg ls = shape.Poly.GetSide(_editHandle.ID);
                usPts.Add(ls.P0);
                usPts.Add(ls.P1);
            }
            else
            {
                return;
            }

            List<Tuple<MaterialShape, Polygon>> equivalentShapesAndPolys = shape.FindEquivalentAdjacentShapePointsWithPolygons(usPts, true);
            // Merging needs exactly two matches; the first and second entries are treated as the
            // two sides of a shared border.
            if (equivalentShapesAndPolys.Count != 2)
            {
                return;
            }

            MaterialShape us = equivalentShapesAndPolys[0].Item1,
                          them = equivalentShapesAndPolys[1].Item1;
            Polygon usPoly = equivalentShapesAndPolys[0].Item2,
                    themPoly = equivalentShapesAndPolys[1].Item2;

            // Polygons are written back only when at least one vertex was removed from both.
            if (CoalescePointsIteratively(usPoly, themPoly))
            {
                us.SetInteriorPolygon(usPoly);
                them.SetInteriorPolygon(themPoly);
            }
        }

        /// <summary>
        /// Repeatedly removes one shared interior vertex from both polygons while the best
        /// candidate stays good enough; returns true if any vertex was removed.
        /// </summary>
        private static bool CoalescePointsIteratively(Polygon poly0, Polygon poly1)
        {
            if (Polygon.NullOrEmpty(poly0, 4) || Polygon.NullOrEmpty(poly1, 4))
            {
                return false;
            }

            var indexPoints = CreateIndexPointSetFromPoly(poly0);
            // IntersectWith keeps this set's elements, and IndexPoint equality looks only at the
            // point, so the result holds poly0's indices of the points both polygons share.
            indexPoints.IntersectWith(CreateIndexPointSetFromPoly(poly1));

            // With fewer than 3 shared points, removing the two run ends below would leave nothing
            // to merge; 3 leaves one.
            if (indexPoints.Count < 3)
            {
                return false;
            }

            HashSet<PointD> sharedVertices = FilterEndsOfIntersectionPoints(indexPoints, poly0.Count);
            if (sharedVertices == null)
            {
                return false;
            }

            bool tryAgain = true;
            bool retVal = false;
            while (tryAgain)
            {
                tryAgain = false;

                // sharedVertices is not updated, but a removed point no longer appears in poly0,
                // so ShouldCoalesce cannot pick it again.
                IndexPoint point = ShouldCoalesce(poly0, sharedVertices);
                if (point == null)
                {
                    return retVal;
                }

                // The same point is located in poly1 within 1e-06; if it is missing, nothing is
                // removed from either polygon on this pass.
                int index1 = poly1.FindPoint(point.Point, 1e-06);
                if (index1 < 0)
                {
                    return retVal;
                }

                poly0.RemovePoint(point.Index);
                poly1.RemovePoint(index1);

                retVal = true;
                tryAgain = true;
            }

            return retVal;
        }

        /// <summary>
        /// Scores each vertex of poly found in sharedVertices using its circular neighbours, so the
        /// first and last vertices wrap around.
        /// </summary>
        private static IndexPoint ShouldCoalesce(Polygon poly, HashSet<PointD> sharedVertices)
        {
            var calcs = new List<Tuple<IndexPoint, CoalescingPointData>>();

            for (int i = 0; i < poly.Count; ++i)
            {
                PointD usPt = poly[i];
                if (sharedVertices.Contains(usPt))
                {
                    PointD prevPt = poly.CircGetPoint(i - 1);
                    PointD nextPt = poly.CircGetPoint(i + 1);

                    calcs.Add(Tuple.Create(new IndexPoint(i, usPt), CalculateCoalescingData(prevPt, usPt, nextPt)));
                }
            }

            return FindBestCandidateToRemove(calcs);
        }

        /// <summary>
        /// Keeps the candidate with the smallest score, the first one winning ties, and returns it
        /// only if it also passes IsGoodEnough; an empty list gives null.
        /// </summary>
        private static IndexPoint FindBestCandidateToRemove(List<Tuple<IndexPoint, CoalescingPointData>> calcs)
        {
            Tuple<IndexPoint, CoalescingPointData> ret = null;

            foreach (var indexAndData in calcs)
            {
                if (ret == null)
                {
                    ret = indexAndData;
                    continue;
                }

                CoalescingPointData data = indexAndData.Item2;
                if (data.CompareTo(ret.Item2) < 0)
                {
                    ret = indexAndData;
                }
            }

            return ret != null && ret.Item2.IsGoodEnough() ? ret.Item1 : null;
        }

        /// <summary>
        /// Scores the middle point p2 of three consecutive vertices. Example: p1 (0,0), p2 (100,5),
        /// p3 (200,0) give seg1 (100,5) and seg3 (200,0); the part of seg1 perpendicular to seg3 is
        /// (0,5), so lineAmount is 25, against squared lengths 10025, 10025 and 40000.
        /// </summary>
        private static CoalescingPointData CalculateCoalescingData(PointD p1, PointD p2, PointD p3)
        {
            PointD seg1 = p2 - p1, seg2 = p3 - p2, seg3 = p3 - p1;

            double seg1LenSquared = seg1.MagnitudeSquared, seg2LenSquared = seg2.MagnitudeSquared, seg3LenSquared = seg3.MagnitudeSquared;

            // A zero-length seg1 or seg3 makes lineAmount double.MaxValue so it cannot win, though
            // a zero length term still gives a score of 0.
            return new CoalescingPointData(
                lineAmount: (seg1LenSquared == 0 || seg3LenSquared == 0) ? double.MaxValue : PointD.ProjectAontoBPerpMagnitudeSquared(seg1, seg3), 
                p1P2: seg1LenSquared, 
                p2P3: seg2LenSquared, 
                p1P3: seg3LenSquared);
        }

        /// <summary>
        /// Finds the single run of consecutive shared indices in poly0 and drops its two end
        /// vertices. Example: 8 vertices with shared {2,3,4,5} keep {3,4}; shared {7,0,1} wraps
        /// around and keeps {0}.
        /// </summary>
        private static HashSet<PointD> FilterEndsOfIntersectionPoints(HashSet<IndexPoint> indexPoints, int numVerticies)
        {
            var sortedIndices = new List<IndexPoint>(indexPoints);
            sortedIndices.Sort();

            int idx0 = -1, idx1 = -1;

            for (int i = 0; i < sortedIndices.Count; ++i)
            {
                int a = SketchMath.Modulo(i - 1, sortedIndices.Count),
                    b = SketchMath.Modulo(i + 1, sortedIndices.Count);

                int curr = sortedIndices[i].Index;
                int prev = sortedIndices[a].Index;
                int next = sortedIndices[b].Index;

                int prevPrev = SketchMath.Modulo(curr - 1, numVerticies),
                    nextNext = SketchMath.Modulo(curr + 1, numVerticies);

                // A polygon neighbour that differs from the neighbour in the sorted list marks a
                // run start (idx0) or a run end (idx1); with several runs the last start and last
                // end found are used.
                if (prevPrev != prev)
                {
                    idx0 = i;
                }

                if (nextNext != next)
                {
                    idx1 = i;
                }
            }

            // No start or no end (every vertex shared) or one element being both gives null, so
            // nothing is merged.
            if (idx0 < 0 || idx1 < 0 || idx0 == idx1)
            {
                return null;
            }

            // The larger position is removed first so the smaller one still points at the same
            // element.
            if (idx0 > idx1)
            {
                sortedIndices.RemoveAt(idx0);
                sortedIndices.RemoveAt(idx1);
            }
            else
            {
                sortedIndices.RemoveAt(idx1);
                sortedIndices.RemoveAt(idx0);
            }

            HashSet<PointD> retVal = new HashSet<PointD>();
            foreach (IndexPoint indexPoint in sortedIndices)
            {
                retVal.Add(indexPoint.Point);
            }

            return retVal;
        }

        /// <summary>
        /// Points equal to an earlier one are not added, so a repeated point keeps its first index.
        /// </summary>
        private static HashSet<IndexPoint> CreateIndexPointSetFromPoly(Polygon poly)
        {
            var set = new HashSet<IndexPoint>();
            for (int i = 0; i < poly.Count; ++i)
            {
                set.Add(new IndexPoint(i, poly[i]));
            }

            return set;
        }

        /// <summary>
        /// Equality and hashing use only the point while ordering uses only the index; HashSet uses
        /// the IEquatable implementation through the default comparer.
        /// </summary>
        private class IndexPoint : IEquatable<IndexPoint>, IComparable<IndexPoint>
        {
            public int Index { get; private set; }
            public PointD Point { get; private set; }

            public IndexPoint(int index, PointD point)
            {
                Index = index;
                Point = point;
            }

            public int CompareTo(IndexPoint other)
            {
                return Index.CompareTo(other.Index);
            }

            public bool Equals(IndexPoint other)
            {
                return this.Point == other.Point;
            }

            public override int GetHashCode()
            {
                return Point.GetHashCode();
            }
        }

        private class CoalescingPointData : IComparable<CoalescingPointData>
        {
            public double StraightLineAmount { get; private set; }
            public double P1P2Amount { get; private set; }
            public double P2P3Amount { get; private set; }
            public double P1P3Amount { get; private set; }

            public CoalescingPointData(double lineAmount, double p1P2, double p2P3, double p1P3)
            {
                StraightLineAmount = lineAmount;
                P1P2Amount = p1P2;
                P2P3Amount = p2P3;
                P1P3Amount = p1P3;
            }

            /// <summary>
            /// Orders by the smallest of the four values, so near-collinear points and points close
            /// to a neighbour both rank low.
            /// </summary>
            public int CompareTo(CoalescingPointData other)
            {
                double thisTotal = Min(StraightLineAmount, P1P2Amount, P2P3Amount, P1P3Amount);
                double otherTotal = Min(other.StraightLineAmount, other.P1P2Amount, other.P2P3Amount, other.P1P3Amount);

                return thisTotal.CompareTo(otherTotal);
            }

            /// <summary>
            /// Requires at least one value, since values[0] is read first.
            /// </summary>
            private double Min(params double[] values)
            {
                double ret = values[0];

                for (int i = 1; i < values.Length; ++i)
                {
                    ret = Math.Min(ret, values[i]);
                }

                return ret;
            }

            public bool IsGoodEnough()
            {
                // The smallest value is tested with SktMathExt.EQ0 using 127 * 127 = 16129 as its
                // second argument.
                return SktMathExt.EQ0(Min(StraightLineAmount, P1P2Amount, P2P3Amount, P1P3Amount), 127 * 127);
            }
        }
    }
}
