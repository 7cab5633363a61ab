/*
 * Runs an edit primitive that creates and edits a shape's polygon on a destination: a level, an
 * object that can host a shape, or a roof wire-frame group. SetDestinationObject sets the
 * destination polygon and plane, BeginCreatingVertices adds a RefShape to the destination's level,
 * and FinishVertices validates and completes the shape or aborts. While dragging, DoSnapping
 * rebuilds snapping data via SnappingDataCollect and refreshes angle arcs. FindSnappables, SnapTo,
 * EdgeSnapTo and GetMovedEdge give derived types nearby geometry and edge moves. The shape,
 * destination, plane, moved-vertex index and edit handle are shared state that these steps read
 * and reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Busi.Data;
using Sketch.CoreEnumerations;
using Sketch.Utils;
using static Sketch.Busi.Snapping;
using ICanHostShape = Sketch.Busi.ICanHostShape;

namespace Sketch.Busi
{
    public abstract class ShapePrim : EditPrimitive
    {
        protected const double BREAK_OFFSET = 16.0;

        /// <summary>
        /// When set, its ID picks the vertex that PointBeingModified reads, ahead of
        /// _vertexBeingMoved; a COPY_GHOST handle is treated like having no handle when angle
        /// snapping is set up.
        /// </summary>
        protected EditHandle _editHandle;

        // The underlying custom shape object
        protected Shape       _shape;
        /// <summary>
        /// Holds the same object as _shape, seen as IShapeType; the Shape setter assigns both, and
        /// Abort clears both directly.
        /// </summary>
        private IShapeType    _polyManager;
        protected Base        _destObj;
        /// <summary>
        /// Set by BeginMovingVertex from GetIndexOfVertexAtPoint and reset to -1 by the
        /// constructor, Abort and FinishCreatingVertices.
        /// </summary>
        protected int         _vertexBeingMoved;  // -1 for no vertex, 0-N is vertex
        protected Polygon     _destPoly;        // the visible polygon for the destination obj
        protected PlaneEq     _planeEq;         // calc from dest obj
        /// <summary>
        /// Cached by GetDestScreenPoly and cleared in SetDestinationObject, so a new destination is
        /// projected again on the next call.
        /// </summary>
        protected Polygon     _projDestPoly;    // screen polygon that is 2D
        /// <summary>
        /// Created only in BeginCreatingVertices; until then ShapeFinished is false and ShapeState
        /// reports Unset.
        /// </summary>
        protected ShapeOpData _shapeOpData;

        protected SnappingData              _snapData;
        protected SnapOptions               _snapCurrentOptions;
        protected Dictionary<Base, LineSegs> _snappableLines = null;
        protected Dictionary<Base, Polygons> _snappablePolys = null;
        /// <summary>
        /// Written by DoSnapping; _snappedObj is left null when the snap target has the same ID as
        /// this shape, so a shape never reports snapping to itself.
        /// </summary>
        protected bool  _snapped    = false;
        protected Base   _snappedObj = null;

        /// <summary>
        /// Recorded from the first non-null result of GetMovedEdge and kept from then on; a
        /// zero-length edge is compared against it.
        /// </summary>
        protected LineSeg _origMoveEdge = null;
        public virtual TypeIDs GetValidTypes() { return new TypeIDs(); } // empty: any type, for the kinds that name none

        public LineSeg StartDragLocation;

        #region Properties

        public Base DestObj => _destObj;

        public bool ShapeFinished => _shapeOpData?.State == ShapeOpState.Finished;

        public ShapeOpState ShapeState => _shapeOpData?.State ?? ShapeOpState.Unset;

        /// <summary>
        /// The setter keeps _shape and _polyManager in step, so the assigned Shape must also be an
        /// IShapeType; assigning null clears both.
        /// </summary>
        public Shape Shape
        {
            get => _shape;
            set
            {
                _shape      = value;
                _polyManager = value;
            }
        }

        public IShapeType PolyManager => _polyManager;

        public Bases MoveToCandidates { get; set; } = null;

        public int VertexBeingMoved => _vertexBeingMoved;

        protected AngleArcs AngleArcs = new AngleArcs();
        /// <summary>
        /// Picks the vertex by edit-handle ID first, then by _vertexBeingMoved, and gives
        /// PointD.Error when neither applies or there is no polygon. For example, with no handle
        /// and _vertexBeingMoved = 2 it returns polygon point 2.
        /// </summary>
        protected PointD PointBeingModified =>
            _editHandle != null ?
                PolyManager?.Poly?.GetPoint(_editHandle.ID) ?? PointD.Error :
                VertexBeingMoved >= 0 ?
                    PolyManager?.Poly?.GetPoint(VertexBeingMoved) ?? PointD.Error :
                    PointD.Error;
        
        /// <summary>
        /// Chooses between plan-view and 3D behaviour in snapping, snap-candidate gathering and the
        /// display of angle arcs.
        /// </summary>
        public bool ViewIs3D { get; set; } = false;

        public Func<PointD, LineSeg> GetViewRayInModel { get; set; }

        public Func<PointD, PointD> ProjectToScreen { get; set; }

        public Func<PointD, PointD> UnprojectToModel2D { get; set; }

        #endregion

        /// <summary>
        /// Starts with no shape or destination and _vertexBeingMoved at -1, so no vertex counts as
        /// moving until BeginMovingVertex finds one.
        /// </summary>
        public ShapePrim(SKT_EP_TYPE type, Document document, EditHandle editHandle) : 
            base(type, document)
        {
            _shape              = null;
            _polyManager        = null;
            _destObj            = null;
            _vertexBeingMoved   = -1;
            _editHandle         = editHandle;
        }

        #region Methods

        #region OnMouser*** Methods

        public virtual void DragTo(View view, PointD ptScreen, bool snap)
        {

        }

        public virtual void DragToCreatingNewShape(View view, ref PointD point)
        {
            
        }

        public virtual void BeginDragCreatingNewShape(View view, ref PointD point)
        {
        }

        /// <summary>
        /// The default reports success; derived types override it to refuse the end of a drag.
        /// </summary>
        public virtual bool EndDragCreatingNewShape(View view, ref PointD point)
        {
            return true;
        }

        /// <summary>
        /// Angle arcs are drawn only in plan view. Snap options and snap data exist only after the
        /// first DoSnapping, so the null checks skip their feedback until then.
        /// </summary>
        public override void DisplayDrag(DisplayParams dp)
        {
            base.DisplayDrag(dp);

            if (!ViewIs3D)
                Busi.AngleArcs.DisplayAnglarMeasurements(dp, AngleArcs);
            _snapCurrentOptions?.PlanView(dp);
            _snapData?.PlanView(dp);
        }
        #endregion

        #region Mouse and Point methods
        /// <summary>
        /// Drops the point along Z onto _planeEq, the plane taken from the destination, so the
        /// result only makes sense after SetDestinationObject has set that plane.
        /// </summary>
        protected PointD ScreenToModel(PointD screenPt, View view)
        {
            PointD mPt = screenPt.ProjectZToPlane(ref _planeEq);
            return mPt;
        }

        /// <summary>
        /// Builds a fresh SnappingData on each call from the current view mode, destination polygon
        /// and shape polygon. Only DoSnapping calls it, and it runs only when the cached snap
        /// options need an update.
        /// </summary>
        protected void SnappingDataCollect(PointD mousePt, bool addSnappables)
        {
            _snapData = new SnappingData();
            _snapData.ViewData = _doc.GetView("--Internal Working View--");
            _snapData.EpsilonSamePoint = 1e-3;
            _snapData.EpsilonParallelAngleInDegrees = 1.0;
            // The snap distance is 40 × 25.4 = 1016 model units, the same 1016.0 that DoSnapping
            // passes to SnapOptions.RequiresUpdate.
            _snapData.EpsilonSnappingDistance = 40.0 * 25.4;    // 40 inches
            _snapData.GetLines = true;
            _snapData.GetPlanes = false;
            _snapData.SnapToExteriorSurfaceExtents = true;
            _snapData.SnapToExteriorSurfaceFinalPolys = false;
            _snapData.SnapToAerialSketchProjectedLines = !ViewIs3D;
            _snapData.ProjLinesOmitParents.Add(TypeID.AerialArea);
            _snapData.SnapToIntersections = true;

            // Stays Empty when there is no destination polygon, and the vertical angle-snapping
            // branch below still reads it in that case.
            BoundingCube destBbox = BoundingCube.Empty;
            if (_destPoly != null)
            {
                // Filter by inclusion in destination polygon
                destBbox                      = _destPoly.GetBoundingCube();
                _snapData.FilterHeightMinZ = destBbox.Lo.Z;   // this is just the min elev for the level
                _snapData.FilterHeightZMax = destBbox.DeltaZ; // height of the level
                
            }
            else
            {
                // With no destination polygon, the height range is left unbounded.
                _snapData.FilterHeightMinZ = double.MinValue;
                _snapData.FilterHeightZMax = double.MaxValue;
            }
            // Height filtering is turned on only in 3D view; in plan view the Z range set above is
            // not used.
            _snapData.FilterHeightFlag = ViewIs3D;

            Polygon shapePoly = PolyManager?.Poly;
            // 2D angle snapping needs a modified point and a flat or missing shape polygon; every
            // other case uses 3D angle snapping, so exactly one of the two is on.
            _snapData.SnapToAngle2D = !PointBeingModified.IsError() && (shapePoly == null || shapePoly.IsFlat());
            _snapData.SnapToAngle3D = !_snapData.SnapToAngle2D;
            _snapData.SnapToAngleOriginPt2D = mousePt;
            _snapData.LimitAngleSnapToAxis2D = false;
            // A missing polygon counts as flat, so with no shape, Z data is dropped in plan view.
            bool polyIsFlat  = shapePoly?.IsFlat() ?? true;
            _snapData.FeedbackDisplayHeightOffset = _snapData.FilterHeightMinZ;
            _snapData.UseSnapLinesEquations2D = !ViewIs3D;

            _snapData.FilterOutZData = polyIsFlat && !ViewIs3D;
            
            // FilterOutZData may be true, because of flatness but the point may not be but it still
            // represents a plane in three space so we need to use the 3D information to calculate angle
            // snapping
            bool doSnapPointsExist = shapePoly != null && shapePoly.Count > 2;
            // A flat shape in plan view with at least three points gets plan angle snapping about
            // X and Y. Any other shape with at least three points gets plane snapping on its own
            // plane plus vertical angle snapping. Shapes with fewer points get neither.
            if (_snapData.FilterOutZData && doSnapPointsExist)
            {
                // calculatee the possible snap angles in plan from the currect point, if it exists
                // else search the polygon
                if (_editHandle == null || _editHandle.HandleType == SKT_EH_TYPE_ID.SKT_EHT_COPY_GHOST)
                {
                    // Neighbours of the modified vertex are flattened to Z = 0 so angles are
                    // measured in plan only.
                    PointD[] adjacentPts = this.FindAdjacentPoints(this.PointBeingModified).ToArray();
                    for (int i = 0; i < adjacentPts.Length; i++)
                        adjacentPts[i] = adjacentPts[i].SetZ(0);
                    _snapData.InitAngleSnapping(adjacentPts, new PointD(1, 0, 0), new PointD(0, 1, 0));
                }
            }
            else if (doSnapPointsExist)
            {
                // Plane candidates are turned on only on this path; the plane that snapping uses
                // is also the filter plane, so candidates off the shape's plane are filtered out.
                _snapData.GetPlanes = true;
                PlaneEq pEq = shapePoly.CalcPlaneEquation(true);
                _snapData.InitPlaneEq(pEq);
                _snapData.FilterPlaneEqFlag = true;
                _snapData.FilterPlaneEq = _snapData.SnapPlaneEq;

                if (_editHandle == null || _editHandle.HandleType == SKT_EH_TYPE_ID.SKT_EHT_COPY_GHOST)
                {
                    // The vertex index comes from the handle ID or else _vertexBeingMoved. The
                    // reference angle is the XY angle of the diagonal from the destination
                    // bounding box's low corner to its high corner.
                    int index = _editHandle?.ID ?? _vertexBeingMoved;
                    double movingAngle = new LineSeg(destBbox.Lo, destBbox.Hi).GetAngleXY();
                    _snapData.InitAngleSnappingVertical(shapePoly, index, movingAngle);
                }
            }
            // DoSnapping passes true only for a COPY_GHOST handle; otherwise AddSnappables is not
            // called here.
            if (addSnappables)
            {
                // for vertex editing so we dont snap to ourselves
                AddSnappables();
            }

            _snapData.ApplyFilters();

            // Add snap grid after filters.
            if (_doc.DocPrefs.SnapGrid)
                _snapData.InitGridSnapping2D(_doc.DocPrefs.SnapGridSize);

            // Runs after both the filtered geometry candidates and any grid points have been
            // added, so duplicates across both sets are removed together.
            _snapData.RemoveDuplicates();
        }

        /// <summary>
        /// Adds the destination polygon's edges, tagged with the destination object; nothing is
        /// added unless both are set. Derived types may override this to add other edges.
        /// </summary>
        protected virtual void AddSnappables()
        {
            // Add shape edges
            if (_destPoly != null && _destObj != null)
                _snapData.LineData.AddLines(_destPoly, _destObj);
        }



        #region Snapping Methods

        /// <summary>
        /// Gathers snap geometry per object from every visible level. In 3D, surfaces are added as
        /// polygons; in plan view, they are added as line segments. Dictionary.Add throws on a
        /// repeated key, so only the roof and snap-line entries check ContainsKey and append.
        /// </summary>
        protected Dictionary<Base, Polygons> FindSnappables(View view, out Dictionary<Base, LineSegs> snapLines)
        {
            snapLines = new Dictionary<Base, LineSegs>();
            var snapPolys = new Dictionary<Base, Polygons>();

            foreach (Level level in view.GetVisibleLevels())
            {
                foreach (MaterialShape shape in level.ChildrenOfType<MaterialShape>())
                {
                    snapPolys.Add(shape, new Polygons(){ shape.Poly });
                }

                // Other affected areas are candidates only when this shape is itself an
                // AffectedArea, and only those with the same AreaType and a different ID.
                if (this.Shape is AffectedArea me)
                {
                    foreach (AffectedArea aa in level.ChildrenOfType<AffectedArea>())
                    {
                        if (this.Shape.ID != aa.ID && me.AreaType == aa.AreaType)
                            snapPolys.Add(aa, new Polygons() { aa.Poly });
                    }
                }
                // Exterior surfaces are read only on exterior levels: as their 3D polygon in 3D
                // view, or as their 2D segment in plan.
                if (level.IsExteriorLevel)
                {
                    foreach (ExteriorSurface es in level.ChildrenOfType<ExteriorSurface>())
                    {
                        if (ViewIs3D)
                        {
                            Polygon surfs = es.Polygon3D();
                            snapPolys.Add(es, new Polygons() { surfs });
                        }
                        else
                            snapLines.Add(es, new LineSegs() { es.Get2DSegment() });
                    }
                }
                foreach (WallBase wall in level.ChildrenOfType<WallBase>())
                {
                    // Arced walls add nothing; straight walls add both surfaces, index 0 and 1.
                    if (wall.IsArcedWall)
                        continue;

                    // Add wall surfaces
                    WallSurface wallSurf1 = wall.GetSurface(0);
                    if (ViewIs3D)
                        snapPolys.Add(wallSurf1, new Polygons() { wallSurf1.GetPolygon() });
                    else
                        snapLines.Add(wallSurf1, new LineSegs() { wallSurf1.GetSurfaceLine() });

                    WallSurface wallSurf2 = wall.GetSurface(1);
                    if (ViewIs3D)
                        snapPolys.Add(wallSurf2, new Polygons() { wallSurf2.GetPolygon() });
                    else
                        snapLines.Add(wallSurf2, new LineSegs() { wallSurf2.GetSurfaceLine() });
                }

                // Each roof adds its under-structure polygon first. Because that creates the
                // roof's polygon entry, the shared subface polygons further down are always
                // appended to it. Ridges and valleys go under the same roof key in the line set.
                foreach (StdRoof2 roof in level.ChildrenOfType<StdRoof2>())
                {
                    Polygon roofBody = new Polygon();
                    roof.CalcUnderStructPoly(roofBody);
                    snapPolys.Add(roof, new Polygons() { roofBody });

                    foreach (RoofWall rw in roof.ChildrenOfType<RoofWall>())
                    {
                        if (ViewIs3D)
                        {
                            Polygons polys = rw.GetPolys();
                            if (polys != null && polys.Count > 0)
                                snapPolys.Add(rw, polys);
                        }
                        else
                        {
                            LineSeg rwLine = rw.DisplayLine;
                            if (rwLine != null)
                                snapLines.Add(rw, new LineSegs() { rwLine });
                        }
                    }

                    for (int i = 0; i < roof.RidgeCount; i++)
                    {
                        roof.GetRidgeLine(out LineSeg ridge, i, true);
                        // In 3D the ridge is dropped to the roof's base elevation.
                        if (ViewIs3D)
                            ridge = ridge.SetZs(roof.BaseElev);
                        if (snapLines.ContainsKey(roof))
                            snapLines[roof].Add(ridge);
                        else
                            snapLines.Add(roof, new LineSegs() { ridge });

                    }
                    foreach (var valley in roof.ValleyLines)
                    {
                        if (snapLines.ContainsKey(roof))
                            snapLines[roof].Add(valley.Edge);
                        else
                            snapLines.Add(roof, new LineSegs() { valley.Edge });
                    }

                    var subFaces = roof.GetUniqueFaces();
                    foreach (var subFace in subFaces)
                    {
                        var shareSubfaces = subFace.GetSharedSubfaces();
                        foreach (var shareSubface in shareSubfaces)
                        {
                            var poly = shareSubface.poly;
                            if (snapPolys.ContainsKey(roof))
                                snapPolys[roof].Add(poly);
                            else
                                snapPolys.Add(roof, new Polygons() { poly });
                        }
                    }
                }

                // Wire frames
                foreach (RoofWireFrameGroup rwg in level.GetRoofWireFrameGroups())
                {
                    // Wire-frame lines and faces use their 3D form in 3D view and their 2D form in
                    // plan.
                    foreach (RoofWireFrame2 rwf in rwg.ChildrenOfType<RoofWireFrame2>())
                    {
                        // Add wire lines
                        foreach (RoofWireLine line in rwf.ChildrenOfType<RoofWireLine>())
                        {
                            if (ViewIs3D)
                                snapLines.Add(line, new LineSegs() { line.GetLine3D() });
                            else
                                snapLines.Add(line, new LineSegs() { line.GetLine() });
                        }

                        // Add wire faces
                        foreach (RoofWireFace rwface in rwf.ChildrenOfType<RoofWireFace>())
                        {
                            if (ViewIs3D)
                                snapPolys.Add(rwface, new Polygons() { rwface.Polygon3D() });
                            else
                                snapPolys.Add(rwface, new Polygons() { rwface.Polygon2D });
                        }
                    }
                }

                // Document snap lines are gathered inside the level loop, so their infinite lines
                // are appended once per visible level under the same key.
                foreach (SnapLine sl in level.Document.GetSnapLines())
                {
                    LineSegs lines = sl.GetInfiniteLines();
                    if (snapLines.ContainsKey(sl))
                        snapLines[sl].AddRange(lines);
                    else
                        snapLines.Add(sl, lines);
                }
            }
            return snapPolys;
        }

        /// <summary>
        /// Within SnapDist this method snaps to the closest point on the lines and polygon.
        /// Otherwise it returns the screenPt.
        /// </summary>
        protected PointD SnapTo(PointD pt, Dictionary<Base, Polygons> snapPolys, Dictionary<Base, LineSegs> snapLines, double snapDist)
        {
            // With no shape polygon, the point is returned unchanged.
            Polygon shapePoly = PolyManager?.Poly;
            if (shapePoly == null)
                return pt;

            PointD bestSnapPt = pt;
            double bestSnapDist = double.MaxValue;
            bool polyIsVertical = shapePoly?.IsVertical() ?? false;
            void TestSnapLine(LineSeg line)
            {
                if (ViewIs3D | polyIsVertical)
                {
                    if (line.SnapPoint(pt, out PointD snappedPt).Range0_1())
                    {
                        double lDist = snappedPt.Distance(pt);
                        if (lDist < bestSnapDist && lDist < snapDist)
                        {
                            bestSnapDist = lDist;
                            bestSnapPt = snappedPt;
                        }
                    }
                }
                else
                {
                    if (line.SnapPointXY(pt, out PointD snapPt).Range0_1())
                    {
                        double lDist = snapPt.Distance2D(pt);
                        if (lDist < bestSnapDist && lDist < snapDist)
                        {
                            bestSnapDist = lDist;
                            bestSnapPt = snapPt;
                        }
                    }
                }
            }

            foreach (var seg in snapLines)
            {
                foreach (LineSeg line in seg.Value)
                {
                    TestSnapLine(line);
                }
            }
            foreach (var poly in snapPolys)
            {
                foreach (Polygon sPoly in poly.Value)
                {
                    for (int j = 0; j < sPoly.Count; j++)
                    {
                        LineSeg side = sPoly.GetSide(j);
                        TestSnapLine(side);
                    }
                }
            }
            // The chosen point is moved onto the shape's own plane so the snapped vertex stays
            // coplanar with the rest of the polygon.
            PlaneEq shapePolyP = shapePoly.CalcPlaneEquation();
            bestSnapPt = shapePolyP.ProjectPointToPlane(bestSnapPt);

            // If nothing was within snapDist, bestSnapDist is still MaxValue and the original
            // point is returned.
            if (bestSnapDist < snapDist)
                return bestSnapPt;

            return pt;
        }

        /// <summary>
        /// Snaps the edge running from vertex index to index + 1. When an edge endpoint is near a
        /// candidate line, the result is where the neighbouring side at that end crosses the line.
        /// The result is then put onto the shape's plane, or mousePt is returned if nothing was
        /// close enough.
        /// </summary>
        protected PointD EdgeSnapTo(int index, Polygon shapePoly, PointD mousePt, Dictionary<Base, Polygons> snapPolys, Dictionary<Base, LineSegs> snapLines, double snapDist)
        {
            if (shapePoly == null)
                return mousePt;

            PointD bestSnapPt = mousePt;
            double bestSnapDist = double.MaxValue;
            bool polyIsVertical = shapePoly.IsVertical();

            LineSeg edge = shapePoly.GetSide(index);
            // CircIndex wraps the indices; for index 0 in a four-sided polygon, the side before is
            // side 3 and the side after is side 1.
            LineSeg p0Buddy = shapePoly.GetSide(shapePoly.CircIndex(index - 1));
            LineSeg p1Buddy = shapePoly.GetSide(shapePoly.CircIndex(index + 1));

            void TestSnapLine(LineSeg line)
            {
                bool lineFound = false;
                if (ViewIs3D | polyIsVertical)
                {
                    // An endpoint whose projection falls outside the candidate segment gets
                    // MaxValue and so can never win.
                    double p0Dist = line.SnapPoint(edge.P0, out PointD p0Pt).Range0_1() ? p0Pt.Distance(edge.P0) : double.MaxValue;
                    double p1Dist = line.SnapPoint(edge.P1, out PointD p1Pt).Range0_1() ? p1Pt.Distance(edge.P1) : double.MaxValue;

                    if (p0Dist < bestSnapDist && p0Dist < snapDist && p0Buddy.Intersects(line, out PointD intPt, false))
                    {
                        bestSnapDist = p0Dist;
                        bestSnapPt = intPt;
                        lineFound = true;
                    }
                    if (p1Dist < bestSnapDist && p1Dist < snapDist && p1Buddy.Intersects(line, out intPt, false))
                    {
                        bestSnapDist = p1Dist;
                        bestSnapPt = intPt;
                        lineFound = true;
                        return;
                    }
                }
                else
                {
                    double p0Dist = line.SnapPointXY(edge.P0, out PointD p0Pt).Range0_1() ? p0Pt.Distance2D(edge.P0) : double.MaxValue;
                    double p1Dist = line.SnapPointXY(edge.P1, out PointD p1Pt).Range0_1() ? p1Pt.Distance2D(edge.P1) : double.MaxValue;

                    if (p0Dist < bestSnapDist && p0Dist < snapDist && p0Buddy.IntersectsXY(line, out PointD intPt, false, false))
                    {
                        bestSnapDist = p0Dist;
                        bestSnapPt = intPt;
                        lineFound = true;
                    }
                    if (p1Dist < bestSnapDist && p1Dist < snapDist && p1Buddy.IntersectsXY(line, out intPt, false, false))
                    {
                        bestSnapDist = p1Dist;
                        bestSnapPt = intPt;
                        lineFound = true;
                    }
                    // In plan view, if neither edge endpoint was close, the test is reversed: the
                    // candidate line's endpoints are projected onto the moving edge, and the
                    // result is still a crossing with a neighbouring side.
                    if (!lineFound)
                    {
                        p0Dist = edge.SnapPointXY(line.P0, out PointD edgeP0Pt).Range0_1() ? edgeP0Pt.Distance2D(line.P0) : double.MaxValue;
                        p1Dist = edge.SnapPointXY(line.P1, out PointD edgeP1Pt).Range0_1() ? edgeP1Pt.Distance2D(line.P1) : double.MaxValue;

                        if (p0Dist < bestSnapDist && p0Dist < snapDist && p0Buddy.IntersectsXY(line, out intPt, false, false))
                        {
                            bestSnapDist = p0Dist;
                            bestSnapPt = intPt;
                            lineFound = true;
                        }
                        if (p1Dist < bestSnapDist && p1Dist < snapDist && p1Buddy.IntersectsXY(line, out intPt, false, false))
                        {
                            bestSnapDist = p1Dist;
                            bestSnapPt = intPt;
                            lineFound = true;
                        }
                    }
                }
            }

            foreach (var seg in snapLines)
            {
                foreach (LineSeg line in seg.Value)
                {
                    TestSnapLine(line);
                }
            }
            foreach (var poly in snapPolys)
            {
                foreach (Polygon sPoly in poly.Value)
                {
                    for (int j = 0; j < sPoly.Count; j++)
                    {
                        LineSeg side = sPoly.GetSide(j);
                        TestSnapLine(side);
                    }
                }
            }
            // In 3D the point is projected onto the shape's plane; in plan view only its Z is
            // moved onto that plane and its XY is kept.
            PlaneEq shapePolyP = shapePoly.CalcPlaneEquation();
            if (ViewIs3D)
                bestSnapPt = shapePolyP.ProjectPointToPlane(bestSnapPt);
            else
                bestSnapPt = bestSnapPt.ProjectZToPlane(ref shapePolyP);

            if (bestSnapDist < snapDist)
                return bestSnapPt;

            return mousePt;
        }
        /// <summary>
        /// When SnapOptions.RequiresUpdate returns false, the cached options are reused: the result
        /// is reported as snapped and mousePt is given back as the snap point. Otherwise the snap
        /// data is rebuilt, a point and object are picked from the new options, and the angle arcs
        /// are refreshed. A missing shape uses ID 0 for the self check.
        /// </summary>
        protected bool DoSnapping(PointD mousePt, out PointD snapPt)
        {
            SktID shapeId = Shape?.ID ?? (SktID)0;

            if (!SnapOptions.RequiresUpdate(ref _snapCurrentOptions, ref mousePt, 1016.0))
            {
                _snapped = true;
                _snappedObj = _snapCurrentOptions.GetCurrentSelectionObject();
                snapPt = mousePt;
                if (_snappedObj != null && _snappedObj.ID == shapeId)
                    _snappedObj = null;
                return _snapped;
            }

            // Only a COPY_GHOST handle makes SnappingDataCollect add the destination's edges.
            bool flatPtEdit = _editHandle != null && _editHandle.HandleType == SKT_EH_TYPE_ID.SKT_EHT_COPY_GHOST;
            SnappingDataCollect(mousePt, flatPtEdit);

            _snapCurrentOptions  = _snapData.UpdateSnapOptions(mousePt);
            _snapped             = _snapCurrentOptions.GetCurrentSelectionPoint(out snapPt);
            _snappedObj          = _snapCurrentOptions.GetCurrentSelectionObject();
            if (_snappedObj != null && _snappedObj.ID == shapeId)
                _snappedObj = null;

            AngleArcMeasurementsUpdate();
            return _snapped;
        }
        #endregion

        #region Angle Methods
        /// <summary>
        /// Matches side endpoints to the point by exact equality, so each side touching that vertex
        /// adds its other end; a closed polygon gives two neighbours. A polygon with fewer than
        /// three points gives none.
        /// </summary>
        private PointDs FindAdjacentPoints(PointD pt)
        {
            PointDs adjacentPoints = new PointDs();
            Polygon shapePoly = PolyManager?.Poly;
            if (shapePoly != null && shapePoly.Count > 2)
            {
                // Search for the points
                foreach (LineSeg seg in shapePoly.GetSides())
                {
                    if (seg.P0 == pt)
                        adjacentPoints.Add(seg.P1);
                    else if (seg.P1 == pt)
                        adjacentPoints.Add(seg.P0);
                }
            }
            return adjacentPoints;
        }

        /// <summary>
        /// Arcs are built only when the modified point has exactly two neighbours. The arcs span up
        /// to 180 degrees, are highlighted against DimDefs.StdAngleIncr with a 0.05 tolerance, and
        /// are raised to the Z extent of the shape polygon. Any other case, or having no shape,
        /// leaves an empty set.
        /// </summary>
        protected void AngleArcMeasurementsUpdate()
        {
            if (Shape == null)
            {
                AngleArcs = new AngleArcs();
                return;
            }

            PointD ptMovingFrom = PointD.Origin;
            PointDs points = new PointDs();
            ptMovingFrom = PointBeingModified;

            if (ptMovingFrom != PointD.Max)
                points = FindAdjacentPoints(ptMovingFrom);

            if (points.Count == 2)
            {
                AngleArcs.Collect(ptMovingFrom, points, 180.0, out List<AngleArc> arcs);
                AngleArcs.DetermineHighlighting(DimDefs.StdAngleIncr, 0.05, arcs);                
                var shapePoly = PolyManager?.Poly;
                if (shapePoly != null)
                    AngleArcs.SetBaseHeightForall(shapePoly.GetBoundingCube().DeltaZ, arcs);
                AngleArcs = new AngleArcs(arcs);
            }
            else
            {
                AngleArcs = new AngleArcs();
            }
        }
        #endregion 

        /// <summary>
        /// Picking the shape itself redirects to its parent, and picking the current destination
        /// returns false without changes. _destObj is replaced and the cached projection is cleared
        /// before the type is checked, so an unsupported object stays stored while false is
        /// returned.
        /// </summary>
        public bool SetDestinationObject(Base obj)
        {
            if (obj == null)
                return false;

            if (_shape != null && obj.ID == _shape.ID)
            {
                obj = _shape.Parent;
                if (obj == null)
                    return false;
            }

            if (_destObj != null && (_destObj == obj) )
                return false;

            bool validDestination = false;

            _destObj = obj;
            _projDestPoly = null;
            if (obj.IsA(TypeID.Level))
            {
                Level level = (Level)obj;
                _destPoly = null;
                // A level has no destination polygon; its plane is horizontal and built from the
                // level's floor elevation.
                _planeEq  = new PlaneEq(0.0, 0.0, 1.0, level.FloorElev);
                validDestination = true;
            }
            else if (obj is ICanHostShape)
            {
                ICanHostShape hostShape = (ICanHostShape)obj;
                _destPoly = PlaceCustomShape3D.GetSelectionPolygon(obj, hostShape);
                _planeEq  = _destPoly.CalcPlaneEquation();
                validDestination = true;
            }
            else if( obj.IsA(TypeID.RoofWireFrameGroup))
            {
                RoofWireFrameGroup rwfg = (RoofWireFrameGroup)obj;
                // Requires a shape whose FaceID matches one of the group's faces; otherwise First
                // throws InvalidOperationException.
                _destPoly = rwfg.GetFaces().First(x => x.FaceID == Shape.FaceID).GetPoly();
                _planeEq = _destPoly.CalcPlaneEquation();
                validDestination = true;
            }

            return validDestination;
        }

        /// <summary>
        /// While a vertex is being moved, any vertex under the point counts. Otherwise only indices
        /// below Count - 2 count; with 5 vertices, that is indices 0 to 2. Without a shape, the
        /// result is false.
        /// </summary>
        public bool IsMouseOverExistingVertex(DisplayParams dp, PointD pt, double eps)
        {
            int index = GetIndexOfVertexAtPoint(dp, pt, eps);
            if (_vertexBeingMoved >= 0)
                return index >= 0;

            if (_shape != null)
            {
                int? count = PolyManager?.Poly.Count - 2;
                if (index < count)
                    return index >= 0;
            }

            return false;
        }

        public void HighlightVertexIfHoveringOver(DisplayParams dp, PointD pt, double eps)
        {
            if (_shape == null || PolyManager == null)
                return;
            // Reset before the search, so moving off every vertex clears the highlight; the vertex
            // being moved is never highlighted itself.
            PolyManager.HighlightedVertex = -1;
            int index = GetIndexOfVertexAtPoint(dp, pt, eps);
            if (index >= 0)
            {
                if (_vertexBeingMoved >= 0)
                {
                    if (index != _vertexBeingMoved)
                        PolyManager.HighlightedVertex = index;
                }
                else
                {
                    if (index < PolyManager.Poly.Count - 1)     // if only one vertex then we dont want to allow changing its position.
                        PolyManager.HighlightedVertex = index;
                }
            }
        }

        /// <summary>
        /// Stores -1 when no projected vertex is within eps of the point, and returns whether one
        /// was found.
        /// </summary>
        public bool BeginMovingVertex(DisplayParams dp, PointD pt, double eps)
        {
            _vertexBeingMoved = GetIndexOfVertexAtPoint(dp, pt, eps);
            return _vertexBeingMoved >= 0;
        }

        /// <summary>
        /// Works only before any shape exists and after SetDestinationObject has made _planeEq
        /// valid. It adds a RefShape to the destination's level through the Shape setter, so
        /// PolyManager is set, then opens the operation data on the destination plane and links the
        /// shape to its face and containing object.
        /// </summary>
        public bool BeginCreatingVertices()
        {
            if (_shape != null && PolyManager != null)
                return false;

            if (!_planeEq.IsValid)
                return false;

            Shape = _destObj.GetLevel().AddChildObject<RefShape>();
            _shapeOpData = new ShapeOpData(PolyManager, _planeEq);
            PolyManager.DisplayVertices = true;

            if (_shape == null)
                return false;

            PolyManager.FaceID = Shape.GetSelectionFace(_destObj);

            _shape.SetContainObject(_destObj);
            return _shape != null;
        }

        /// <summary>
        /// The hover point is removed first so it is not counted. A polygon with fewer than three
        /// points, or one that fails ValidateShape, disconnects the shape and returns false. Only
        /// destinations that can host a shape return true; level and wire-frame destinations return
        /// false, so FinishVertices then aborts.
        /// </summary>
        public bool FinishCreatingVertices(View view)
        {
            // Clean up flags set by creation/editting process
            _shapeOpData?.RemoveHoverPoint();
            if (PolyManager?.Poly.Count < 3 || !ValidateShape())
            {
                if (_shape != null)
                {
                    _shape.DisconnectFromParent();
                }
                return false;
            }
            bool createShape = true;

            if (_destObj is ICanHostShape)
            {
                Shape shape = _shape;
                // The finished polygon is offset along the host surface normal before it is stored
                // as the shape's interior polygon.
                Polygon offsetPoly = PlaceCustomShape3D.OffsetPolygon(PolyManager.Poly, PlaceCustomShape3D.GetSurfaceNormal((ICanHostShape)_destObj, shape, view));
                shape.SetInteriorPolygon(offsetPoly);
                Level level = shape.GetLevel();
                Group containGroup = level.GetByID<Group>(shape.ContainGroupID);
                // if contain group is a wall section group and contain wall id is none, that means we should use 
                // the main wall section group and CONSEQUENTLY go through all the sub groups
                if (containGroup.IsA(TypeID.WallGroup) && shape.ContainWallID.IsNone() && ((Dimensioned)containGroup).IsSubGroup())
                    containGroup = containGroup.GetMainGroup();
                // A shape contained by an OpDimSetGroup has AutoStretch turned off.
                if (containGroup.IsA(TypeID.OpDimSetGroup))
                    shape.AutoStretch = false;
                // Easy to set notes and codes for newly created shapes, even if they already have them
                shape.UniquifyNameAndCode(level);
            }
            else
            {
                createShape = false;
            }

            _destObj = null;
            _vertexBeingMoved = -1;

            if (_shape != null)
                PolyManager.HighlightedVertex = -1;

            return createShape;
        }

        /// <summary>
        /// Drops the references without removing the shape from its parent; _shapeOpData and
        /// _editHandle are left as they are.
        /// </summary>
        public void Abort()
        {
            _shape             = null;
            _polyManager       = null;
            _destObj           = null;
            _vertexBeingMoved  = -1;
        }

        /// <summary>
        /// Returns true when there is no shape, or when a shape with a missing polygon or fewer
        /// than three points has been deleted from its parent. Returns false when the shape is kept
        /// or PolyManager is null.
        /// </summary>
        public bool DeleteShapeIfEmpty()
        {
            if (Shape == null)
                return true;

            if (PolyManager != null)
            {
                if (PolyManager.Poly == null || PolyManager.Poly.Count < 3)
                {
                    Shape.Parent.DeleteByID( Shape.ID );
                    Shape = null;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// IsValid is cleared first, so every early false return leaves the shape marked invalid;
        /// it is set to true only after all checks pass. A non-flat polygon is turned into the XY
        /// plane with the flop matrix so the 2D tests apply; the destination polygon gets the same
        /// transform.
        /// </summary>
        public bool ValidateShape()
        {
            if (_shape == null || PolyManager == null)
                return false;

            // This lets us know whether the shape is valid or not
            _shape.IsValid = false;

            if (_destObj == null)
                return false;

            Polygon myPoly1 = PolyManager.Poly;
            if (myPoly1 == null)
                return false;
            int myCount = myPoly1.Count;

            Polygon myPoly2 = new Polygon(myPoly1);
            Mat4 flopXyMat = myPoly1.GetFlopXYMatrix();
            bool polyIsFlat = myPoly2.IsFlat();
            if (!polyIsFlat)
                myPoly2.Transform(flopXyMat);

            // Self-intersection is checked only for three or more points.
            if (myPoly2.Count > 2 && myPoly2.SelfIntersect() )
                return false;

            if (!_destObj.IsA(TypeID.Level))   // don't test within polygon for levels, always true.
            {
                if ( Polygon.NullOrEmpty(_destPoly, 3))
                    return false;

                Polygon destPoly1 = new Polygon(_destPoly);
                if (!polyIsFlat)
                    destPoly1.Transform(flopXyMat);

                // A single-point shape skips containment. A roof destination uses its own test,
                // three or more points must lie inside the destination polygon within 0.001, and
                // two points must each lie inside it.
                if (myCount > 1)
                {
                    if (DestObj is StdRoof2)
                    {
                        if (!ValidateShapeStdRoof(myPoly1, DestObj.GetLevel()))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (myCount > 2)
                        {
                            if (!destPoly1.IsPolyInsidePoly(myPoly2, 0.001, false))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            foreach (PointD pt2D in myPoly2)
                            {
                                if (!destPoly1.IsPtInside(pt2D))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            // An affected area is invalid if it overlaps, in XY within 0.001, another area on the
            // same level with the same AreaType and SurfaceID.
            if (_shape.IsA(TypeID.AffectedArea))
            {
                IEnumerable<AffectedArea> areas = _shape.GetLevel().ChildrenOfType<AffectedArea>();

                Mat4 matrix = _shape.Poly.GetFlopXYMatrix();
                Polygon pMy = _shape.Poly;
                pMy.Transform(matrix);

                AffectedArea me = (AffectedArea)_shape;                
                foreach (AffectedArea aa in areas)
                {
                    // This only compares with area types that have SurfaceID
                    if (_shape.ID != aa.ID && me.AreaType == aa.AreaType && 
                        _shape.SurfaceID == aa.SurfaceID)
                    {
                        Polygon pTest = aa.Poly;
                        pTest.Transform(matrix);

                        // If polygons overlap, not valid
                        if (PolygonsEpsilon.IntersectAllPolysXY(pMy, pTest, 0.001).Count > 0)
                        {
                            return false;
                        }
                    }
                }
            }
            _shape.IsValid = true;

            return true;
        }

        /// <summary>
        /// Accepts the shape when any classification returned for the level's roofs or wire-frame
        /// faces is SOME_IN_POLY; it is given the untransformed shape polygon.
        /// </summary>
        private bool ValidateShapeStdRoof(Polygon shapePoly, Level destLevel)
        {
            return PtInPoly.AllPointsInRoofOrWireFrameFace(destLevel, shapePoly).Any(pip => pip == PointsInPoly.SOME_IN_POLY);
        }
        
        /// <summary>
        /// Projects every vertex through the display engine on each call; unlike GetDestScreenPoly,
        /// nothing is cached.
        /// </summary>
        public Polygon GetScreenPoly(DisplayParams dp)
        {
            Polygon shapePoly = PolyManager?.Poly;
            if (shapePoly == null)
                return null;

            Polygon screenPoly = new Polygon();
            foreach (PointD pt in shapePoly)
            {
                PointD ptInView = dp.engine.Project(pt);
                screenPoly.AddPoint(ptInView);
            }
            return screenPoly;
        }

        /// <summary>
        /// The projection is made once and cached until SetDestinationObject clears it, so later
        /// calls return that first projection whatever display parameters they pass. Z values are
        /// zeroed so the result is purely 2D.
        /// </summary>
        public Polygon GetDestScreenPoly(DisplayParams dp)
        {
            if (_destPoly == null )
                return null;

            if (_projDestPoly != null)
                return _projDestPoly;

            _projDestPoly = new Polygon(_destPoly.Count);
            foreach (var pt in _destPoly)
            {
                PointD ptInView = dp.engine.Project(pt);
                _projDestPoly.AddPoint(ptInView);
            }
            _projDestPoly.SetZs(0.0);
            return _projDestPoly;
        }

        /// <summary>
        /// Vertex display is turned off in every case, and a failed finish leads to Abort; view may
        /// be null, and that null is passed on to the surface-normal lookup.
        /// </summary>
        public void FinishVertices(View view = null)
        {
            if (PolyManager != null)
                PolyManager.DisplayVertices = false;
            if (!FinishCreatingVertices(view))
                Abort();
        }

        #endregion

        /// <summary>
        /// Moves the edge from vertex index to index + 1 parallel to itself toward point, keeping
        /// the lines of its two neighbouring sides. For the square (0,0),(10,0),(10,10),(0,10) at
        /// index 0 with point (5,-3), the offset is (0,-3). The neighbour lines x=0 and x=10 then
        /// give the new edge (0,-3)-(10,-3). Returns null for fewer than three points or when a
        /// neighbour line does not meet the moved edge.
        /// </summary>
        protected LineSeg GetMovedEdge(Polygon poly, int index, PointD point)
        {
            if (Polygon.NullOrEmpty(poly, 3))
                return null;

            PointD edge0Neighbor = poly.CircGetPoint(index - 1);
            PointD edge0        = poly[index];
            PointD edge1        = poly.CircGetPoint(index + 1);
            PointD edge1Neighbor = poly.CircGetPoint(index + 2);

            LineSeg moveEdge = new LineSeg(edge0, edge1);
            if (moveEdge.IsZeroLength())
            {
                // A zero-length edge is returned unchanged when no original edge has been recorded
                // yet.
                if (_origMoveEdge == null)
                    return moveEdge;
                PointD offset    = moveEdge.P0 - _origMoveEdge.P0;
                moveEdge         = moveEdge.Translate(offset);
            }
            PointD projectPt     = moveEdge.SnapPoint(point);
            PointD delta         = point - projectPt;

            LineSeg startSeg     = new LineSeg(edge0Neighbor, edge0);
            LineSeg endSeg       = new LineSeg(edge1Neighbor, edge1);
            // If the neighbour lines meet, for example at a triangle's apex, and the move goes
            // toward that point, the offset is limited to the distance to it. The moved edge
            // therefore cannot pass where the neighbours cross.
            if (startSeg.Intersects(endSeg, out PointD startEndPt, false))
            {
                moveEdge.SnapPoint(startEndPt, out PointD intPt);
                PointD newDelta  = startEndPt - intPt;
                if (delta.DotProduct(newDelta) > 0.0)
                {
                    if (newDelta.MagnitudeSquared < delta.MagnitudeSquared)
                        delta        = newDelta;
                }
            }

            PointD edge0New      = edge0 + delta;
            PointD edge1New      = edge1 + delta;
            LineSeg projMoveEdge = new LineSeg(edge0New, edge1New);
            if (!startSeg.Intersects(projMoveEdge, out PointD start2EdgePt, false))
                return null;

            if (!endSeg.Intersects(projMoveEdge, out PointD edge2EdgePt, false))
                return null;

            LineSeg result       = new LineSeg(start2EdgePt, edge2EdgePt);
            if (_origMoveEdge == null)
                _origMoveEdge        = result;
            return result;
        }

        /// <summary>
        /// Returns a copy with vertices index and index + 1 (wrapped) replaced by the moved edge's
        /// ends. On failure, it returns the input polygon itself and sets both corners to
        /// PointD.Error.
        /// </summary>
        protected Polygon GetMovedEdgePolygon(Polygon poly, int index, PointD point, out PointD newCorner1, out PointD newCorner2)
        {
            LineSeg movedEdge    = GetMovedEdge(poly, index, point);
            if (movedEdge == null)
            {
                newCorner1           = PointD.Error;
                newCorner2           = PointD.Error;
                return poly;
            }
            newCorner1           = movedEdge.P0;
            newCorner2           = movedEdge.P1;

            Polygon newPoly = new Polygon(poly);
            newPoly[index] = newCorner1;
            newPoly.CircSetPoint(index + 1, newCorner2);
            return newPoly;
        }

        /// <summary>
        /// Moves the shape to the destination's level when the level differs and records the new
        /// containing object. _destObj is cleared first so SetDestinationObject does not reject the
        /// destination as unchanged.
        /// </summary>
        protected void TransferDestinationObjectInfo( Base destination )
        {
            if (_shape == null || destination == null)
                return;

            Level oldLevel = _shape.GetLevel();
            Level newLevel = destination.GetLevel();
            if (oldLevel.ID != newLevel.ID)
                _shape.MoveUnder(newLevel);

            _shape.SetContainObject( destination );

            //This adopts the destination object and its level reference.
            _destObj = null;
            SetDestinationObject( destination );
        }

        /// <summary>
        /// Compares each vertex's screen projection with the point after its Z is dropped, so pt is
        /// expected in screen coordinates; the first vertex within eps wins, and -1 means none was
        /// close.
        /// </summary>
        private int GetIndexOfVertexAtPoint(DisplayParams dp, PointD pt, double eps)
        {
            if (PolyManager?.Poly == null)
                return -1;

            PointD ptNo3D = pt.NoZ();
            Polygon projPoly = GetScreenPoly(dp);
            if (projPoly != null)
            {
                for (int i = 0; i < projPoly.Count; i++)
                {
                    if (projPoly[i].IsEqualByDistance(ptNo3D, eps))
                        return i;
                }
            }
            return -1;
        }

        #endregion
    }
}
