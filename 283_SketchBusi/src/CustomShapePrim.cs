/*
 * Drives the drawing and editing of a custom shape, either a material shape or a damaged-area
 * shape, on a host object such as a level, wall surface or roof face. SetDestinationObject fixes
 * the host boundary and plane first. BeginCreatingVertices then makes the shape and a ShapeOpData
 * that takes the points of the PointD drag overloads, until FinishVertices validates and commits
 * the shape or Abort drops it. When an edit handle is given, the LineSeg drag overloads move the
 * whole shape, one vertex or one edge instead. These moves can snap to host edges and to
 * horizontal or vertical guide lines, and they carry along sibling material shapes that share the
 * moved points. The same object also supplies 3D edge measurements while a shape or edge is
 * dragged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Sketch;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
    /// <summary>
    /// Edit primitive of type SKT_EPT_MATERIAL_SHAPE. Which drag overloads act depends on
    /// _editHandle: with no handle the PointD overloads feed ShapeOpData to draw a new shape, and
    /// with a handle only the LineSeg overloads change anything.
    /// </summary>
    [Serializable]
    public class CustomShapePrim : EditPrimitive, IMeasurable
    {
        /// <summary>
        /// Distance by which AddBreak pushes the inserted break vertices off the edge, along the
        /// edge's perpendicular within the polygon's plane.
        /// </summary>
        private const double BREAK_OFFSET = 16;
        /// <summary>
        /// Largest distance a snap may pull a point. GetClosestValidSnapPoint returns the unsnapped
        /// point when the nearest candidate lies farther away than this.
        /// </summary>
        private const double SNAP_EPSILON = 762;
        /// <summary>
        /// Squared so it can be compared with DistanceSquared results without a square root. 762 *
        /// 762 = 580644, so a candidate 800 away (640000 squared) is rejected and one 700 away
        /// (490000) is kept.
        /// </summary>
        private const double SNAP_EPSILON_SQUARED = SNAP_EPSILON * SNAP_EPSILON;
        /// <summary>
        /// View display flag that selects the image-inspection conversions of _primHelper for
        /// damaged-area shapes, in place of plane or engine projection.
        /// </summary>
        private const uint EXT_DISPLAY_RASTER = 0x100000;

        /// <summary>
        /// Supplies the screen-to-model and model-to-screen conversions used for damaged-area
        /// shapes when the raster flag is on.
        /// </summary>
        private ICustomShapePrimHelper _primHelper;

        /// <summary>
        /// Null while a new shape is being drawn. Set when an existing shape is edited; its
        /// HandleType picks a whole-shape, vertex or edge move, and its ID is the vertex or edge
        /// index.
        /// </summary>
        private EditHandle _editHandle;
        /// <summary>
        /// Type handed to the document container when BeginCreatingVertices makes the shape.
        /// </summary>
        private TypeID _typeOfShape;
        /// <summary>
        /// Damage kind written onto a new DamagedAreaShape in BeginCreatingVertices; other shape
        /// kinds ignore it.
        /// </summary>
        private DamageTypes _damageType;
        /// <summary>
        /// Host the shape is placed on. It stays null until SetDestinationObject runs, and
        /// FinishCreatingVertices and Abort reset it to null. Most drag methods return early while
        /// it is null.
        /// </summary>
        private Base _destObj;
        /// <summary>
        /// Index of the vertex picked by BeginMovingVertex, or -1 when no vertex is being moved.
        /// </summary>
        private int _vertexBeingMoved;

        // (_destPoly, _projDestPoly) are
        // host destination or target boundary
        private Polygon _destPoly;
        /// <summary>
        /// Plane of the host. ScreenToModel projects points onto it, and BeginCreatingVertices
        /// hands it to ShapeOpData.
        /// </summary>
        private PlaneEq _planeEq;
        /// <summary>
        /// Screen projection of _destPoly, built lazily and cached by GetDestScreenPoly.
        /// SetDestinationObject clears it so it is rebuilt for a new host.
        /// </summary>
        private Polygon _projDestPoly;

        /// <summary>
        /// Group of the roof face that a new damaged-area shape is added under.
        /// </summary>
        private Base _group;

        /// <summary>
        /// Pick ray of the previous drag step. Each LineSeg DragTo measures its move from this ray
        /// and then replaces it, so the moves are applied in small steps rather than from the first
        /// click.
        /// </summary>
        public LineSeg StartDragLocation;
        /// <summary>
        /// Drawing state machine for a new shape. BeginCreatingVertices creates it, so it is null
        /// before that call; ShapeFinished and ShapeState both allow for that.
        /// </summary>
        private ShapeOpData _shapeOpData;

        /// <summary>
        /// Measurements rebuilt by Get3DMeasurements during camera-view drags and handed out by
        /// GetCurrMeasurements3d.
        /// </summary>
        private Measurements _measurements3d = new Measurements();

        /// <summary>
        /// Filled by StoreAdjacentMaterialShapeInfo with pairs of sibling shape ID and the index of
        /// that sibling's vertex that coincides with a moved point. The index is -1 for siblings
        /// that move along without sharing a point. Snapping refuses candidates that fall on these
        /// siblings' vertices.
        /// </summary>
        private List<KeyValuePair<SktID, int>> _siblingShapesWithTheirAdjacentPoint = new List<KeyValuePair<SktID, int>>();

        /// <summary>
        /// if not null, we must move all of these shapes
        /// </summary>
        private IEnumerable<MultiMoveData> _multiMoveData;

        // The moveTo candidate objects where the multi move should go.
        public bool IsMultiMove => _multiMoveData != null;
        /// <summary>
        /// Filled by SetupMultiMove from the edited shape's GetMultiMoveData for the handle ID.
        /// During an edge move, DoMultiMove shifts each entry's edge by the edge's change in Z.
        /// </summary>
        public IEnumerable<MultiMoveData> MultiMoveData => _multiMoveData;
        public Base DestObj => _destObj;
        /// <summary>
        /// True only once ShapeOpData reports Finished, and false before BeginCreatingVertices has
        /// created it.
        /// </summary>
        public bool ShapeFinished => _shapeOpData?.State == ShapeOpState.Finished;
        /// <summary>
        /// Reports Unset while no ShapeOpData exists yet.
        /// </summary>
        public ShapeOpState ShapeState => _shapeOpData?.State ?? ShapeOpState.Unset;
        /// <summary>
        /// Objects under the pointer during a whole-shape move. MoveEditHandleMove takes the first
        /// one that is not the shape itself as the new host.
        /// </summary>
        public Bases MoveToCandidates { get; set; }

        /// <summary>
        /// The kinds of object the shape can be placed on, as SetDestinationObject accepts them: a
        /// level, or an object that can host a shape (rooms, roof walls, exterior surfaces, roofs,
        /// roof faces, wall surfaces). Written from CustomShapeOp's callers (289); no version holds it.
        /// </summary>
        public TypeIDs GetValidTypes()
        {
            return new TypeIDs(TypeID.Level, TypeID.Room, TypeID.RoofWall, TypeID.ExteriorSurface,
                TypeID.Roof2, TypeID.RoofWireFace, TypeID.WallSurface);
        }

        /// <summary>
        /// Editing constructor. If the handle's ObjType differs from typeOfShape, the SketchType of
        /// the handle's object is used instead, or typeOfShape when there is no object. With
        /// isMultiMove the multi-move set is gathered at once from the handle's object, using the
        /// handle's ID as the edge index.
        /// </summary>
        public CustomShapePrim(ICustomShapePrimHelper primHelper, Sketch.Busi.Document doc, EditHandle editHandle, TypeID typeOfShape, bool isMultiMove)
            : base( SKT_EP_TYPE.SKT_EPT_MATERIAL_SHAPE, doc)
        {
            _primHelper = primHelper;
            _shape = null;
            _polyManager = null;
            _editHandle = editHandle;

            if (editHandle != null && editHandle.ObjType != typeOfShape)
            {
                typeOfShape = editHandle.ObjPtr?.SketchType ?? typeOfShape;
            }

            _damageType = DamageTypes.NONE;
            _typeOfShape = typeOfShape;
            _destObj = null;
            // -1 marks that no vertex is being moved.
            _vertexBeingMoved = -1;

            if (isMultiMove)
            {
                SetupMultiMove(editHandle.ObjPtr);
            }
        }

        /// <summary>
        /// Drawing constructor for a new shape. There is no edit handle, so the PointD drag
        /// overloads are the active ones. damageType is only applied if the created shape turns out
        /// to be a DamagedAreaShape.
        /// </summary>
        public CustomShapePrim(ICustomShapePrimHelper primHelper, Document doc, DamageTypes damageType, TypeID typeOfShape) 
            : base( SKT_EP_TYPE.SKT_EPT_MATERIAL_SHAPE, doc)
        {
            _primHelper = primHelper;
            _shape = null;
            _polyManager = null;
            _damageType = damageType;
            _typeOfShape = typeOfShape;
            _destObj = null;
            _vertexBeingMoved = -1;
        }

        // location on the screen or location for raster
        private PointD ScreenToModel(PointD screenPt, View view)
        {
            // Damaged-area shapes in a view with the raster flag are mapped through the
            // image-inspection helper, which returns model points directly; the face it reports
            // out is not used here. Every other point is projected along Z onto the host plane, so
            // SetDestinationObject must have set _planeEq first.
            if (view != null && 
                (_shape.IsA(TypeID.DamagedAreaShape)) &&
                view.IsExtDisplayFlagOn(EXT_DISPLAY_RASTER))
            {
                RoofWireFace face;
                PointD rPtM = _primHelper.ImageInspection_ScreenToModel(screenPt, out face);

                return rPtM;
            }

            return screenPt.ProjectZToPlane(_planeEq);
        }

        //Called on initial mouse down click
        public override void BeginDrag(View view, ref PointD point)
        {
            // The PointD overloads only serve drawing. With an edit handle, the LineSeg BeginDrag
            // records the start instead.
            if (_editHandle != null)
            {
                return;
            }

            // Needs _shapeOpData, so BeginCreatingVertices must have run before the first click.
            _shapeOpData.BeginDrag(ScreenToModel(point, view));
        }

        //Called on mouse up.
        public override void DragTo(View view, ref PointD point)
        {
            // Without a host there is no plane to project the point onto, so the mouse move is
            // ignored.
            if (_destObj == null)
            {
                return;
            }

            if (_editHandle != null)
            {
                return;
            }

            PointD mPoint = ScreenToModel(point, view);
            _shapeOpData.DragTo(mPoint);

            // Once the operation has turned into a rectangle drag, the vertex markers are hidden.
            if (_shapeOpData.State == ShapeOpState.Rectangle)
            {
                _polyManager.DisplayVertices = false;
            }
        }

        //Called on mouse up.
        public override bool EndDrag(View view, ref PointD point)
        {
            // False tells the caller the drag ended with no host or no shape to place.
            if (_destObj == null || _shape == null)
            {
                return false;
            }

            PointD mPoint = ScreenToModel(point, view);

            // In edit mode the drag is reported as handled without passing the point to
            // ShapeOpData; edits finish through the LineSeg EndDrag.
            if (_editHandle != null)
            {
                return true;
            }

            _shapeOpData.EndDrag(mPoint);
            return true;
        }

        //Called on initial mouse down click
        public void BeginDrag(View view, LineSeg location)
        {
            // Only edit mode records a start ray; drawing goes through the PointD BeginDrag.
            if (_editHandle == null)
            {
                return;
            }

            // The first LineSeg DragTo measures its move from this ray.
            this.StartDragLocation = location;
            // Must run before the polygon changes, because siblings are looked up by the current
            // positions of the handle's vertex or edge ends.
            StoreAdjacentMaterialShapeInfo();
        }

        // Before the poly is altered- we need to know all the material shapes (ids and point indexes) adjacent to any point that we are changing.
        // The point indexes are critical since floating points might cause the shapes to have different vertex ids for the same equal point.
        private void StoreAdjacentMaterialShapeInfo()
        {
            // Only material shapes have siblings. For other shapes the list stays empty, so the
            // sibling checks in snapping never refuse a point.
            if (Shape is MaterialShape currShape)
            {
                // For a vertex handle, the handle ID is the index of the moved vertex.
                if (_editHandle.HandleType == SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE)
                {
                    // Adds each sibling that has a vertex at the moved vertex's position, paired
                    // with that sibling's own index for the point.
                    _siblingShapesWithTheirAdjacentPoint.AddRange(currShape.FindEquivalentAdjacentShapePoints(currShape.Poly[_editHandle.ID]));
                    var sharePointShapes = new List<MaterialShape>();

                    // Resolves the IDs just found to shapes, so that those shapes can be left out
                    // of the next step.
                    foreach (var siblingId in _siblingShapesWithTheirAdjacentPoint)
                    {
                        var obj = GetObjectByID<Base>(siblingId.Key);
                        if (obj != null)
                        {
                            if (obj is MaterialShape mShape) { sharePointShapes.Add(mShape); }
                        }
                    }
                    // these are shapes that will move along but do not share a point
                    IEnumerable<MaterialShape> shapesInvolved = currShape.GetShapeSiblings(false).Where(shape => (!sharePointShapes.Contains(shape)));
                    // Siblings that do not share the point are recorded with -1. IsPointAPolyPoint
                    // then ignores none of their vertices, so any of their vertices blocks a snap,
                    // while a sharing sibling's own shared vertex is ignored.
                    foreach (var item in shapesInvolved)
                    {
                        _siblingShapesWithTheirAdjacentPoint.Add(new KeyValuePair<SktID, int>(item.ID, -1));
                    }
                }
                else if (_editHandle.HandleType == SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE)
                {
                    // For an edge handle the ID is the edge index. Siblings are gathered at both
                    // end points of that edge.
                    var edge = currShape.Poly.GetSide(_editHandle.ID);
                    _siblingShapesWithTheirAdjacentPoint.AddRange(currShape.FindEquivalentAdjacentShapePoints(edge.P0));
                    _siblingShapesWithTheirAdjacentPoint.AddRange(currShape.FindEquivalentAdjacentShapePoints(edge.P1));
                    var sharePointShapes = new List<MaterialShape>();
                    // Same exclusion as for a vertex move: siblings that share either end are kept
                    // apart from those that only move along.
                    foreach (var siblingId in _siblingShapesWithTheirAdjacentPoint)
                    {
                        var obj = GetObjectByID<Base>(siblingId.Key);
                        if (obj != null)
                        {
                            if (obj is MaterialShape mShape) { sharePointShapes.Add(mShape); }
                        }
                    }
                    // these are shapes that will move along but do not share a point
                    IEnumerable<MaterialShape> shapesInvolved = currShape.GetShapeSiblings(false).Where(shape => (!sharePointShapes.Contains(shape)));
                    foreach (var item in shapesInvolved)
                    {
                        _siblingShapesWithTheirAdjacentPoint.Add(new KeyValuePair<SktID, int>(item.ID, -1));
                    }
                }
            }
        }

        //Called on mouse drag.
        public void DragTo(View view, LineSeg location, bool snap)
        {
            // Needs both a host and an edit handle; drawing a new shape goes through the PointD
            // overloads.
            if (_destObj == null || _editHandle == null)
            {
                return;
            }

            // The move is measured from the previous ray, not the first one, because
            // StartDragLocation is moved forward after each step.
            var moved = MoveEditHandle(_polyManager.Poly, StartDragLocation, location, _editHandle, snap);
            // Stores the moved polygon back into the shape. MoveEditHandle may already have edited
            // the same polygon object in place.
            _polyManager.SetInteriorPolygon(moved);

            // Drops the shape's cached render data so it is rebuilt from the new polygon.
            _shape.ClearRenderList();

            // The next drag step starts from this ray.
            this.StartDragLocation = location;

            // Measurements are only refreshed in the camera view.
            if (view.Type == View.ViewType.Camera)
            {
                Get3DMeasurements();
            }
        }

        //Called on mouse up.
        public bool EndDrag(View view, LineSeg location, bool snap)
        {
            if (_destObj == null || _shape == null)
            {
                return false;
            }

            // The final step is applied the same way as in DragTo, before anything is validated.
            if (_editHandle != null)
            {
                var moved = MoveEditHandle(_polyManager.Poly, StartDragLocation, location, _editHandle, snap);
                _polyManager.SetInteriorPolygon(moved);
                _shape.ClearRenderList();

                // Only material shapes are validated here; other shape kinds are accepted as they
                // were moved.
                if (_polyManager is MaterialShape mShape)
                {
                    // The move is refused if the shape or any sibling that moved with it ends in
                    // an invalid position. This method does not restore the polygons; it only
                    // reports false.
                    if (mShape.ValidatePosition() == false)
                    {
                        return false;
                    }

                    var siblings = mShape.GetShapeSiblings(false);
                    foreach (var shape in siblings)
                    {
                        if (shape.ValidatePosition() == false)
                        {
                            return false;
                        }
                    }
                }
            }

            // Also true when there is no edit handle, because then there was nothing to move.
            return true;
        }

        // Set PlaneEQ and ADD OR SET THE DESTINATION OBJECT
        public bool SetDestinationObject(Base obj)
        {
            // A null object is refused and leaves the current host untouched.
            if (obj == null)
            {
                return false;
            }

            // if I'm trying to destination one of my children, 
            // add my parent as the new destination
            if (_shape != null && obj.ID == _shape.ID)
            {
                // Picking the shape being drawn or edited selects its parent as the host instead;
                // a shape with no parent is refused.
                obj = _shape.Parent;

                if (obj == null)
                {
                    return false;
                }
            }

            // Selecting the current host again returns false and keeps the plane and cached
            // projection. Here false means nothing changed, not that the object was rejected.
            if (_destObj != null && _destObj == obj)
            {
                return false;
            }

            bool success = false;

            // The host is stored before its type is checked. An object that is neither a level nor
            // a shape host still replaces _destObj and clears the cache, but it returns false and
            // the previous plane and boundary are kept.
            _destObj = obj;
            // Makes GetDestScreenPoly project the new host again.
            _projDestPoly = null;

            if (obj.IsA(TypeID.Level))
            {
                Level level = (Level)obj;
                _destPoly = null;
                // A level gives a horizontal plane at the floor elevation and no boundary, so
                // ValidateShape skips the containment checks. For example, FloorElev 120 builds
                // PlaneEq(0, 0, 1, 120).
                _planeEq = new PlaneEq(0, 0, 1, level.FloorElev);
                success = true;
            }
            else if (obj is ICanHostShape hostable)
            {
                // Any other host supplies its selection polygon, and the plane is fitted to that
                // polygon.
                _destPoly = PlaceCustomShape3D.GetSelectionPolygon(obj, hostable);
                _planeEq = _destPoly.CalcPlaneEquation();
                success = true;
            }

            return success;
        }

        // Given a destTo point, snaps the point until 
        //    its perfectly horizontal or vertical to another point OR to an existing edge of parent or neighbor.
        // Then determines if it should mutate the position or change its index point- when its dragging a hotspot rather than moving a line.
        private Polygon MoveEditHandle(Polygon poly, LineSeg from, LineSeg to, EditHandle editHandle, bool snap)
        {
            if (poly == null)
            {
                return poly;
            }

            // Handle types other than these three return the polygon unchanged.
            switch (editHandle.HandleType)
            {
                case SKT_EH_TYPE_ID.SKT_EHT_MOVE:
                    return MoveEditHandleMove(poly, from, to, editHandle);

                case SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE:
                    return MoveEditHandlePoint(poly, from, to, editHandle.ID, snap);

                case SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE:
                    return MoveEditHandleEdge(poly, from, to, editHandle.ID, snap);
            }

            return poly;
        }

        /// <summary>
        /// Moves the whole shape. Both pick rays are hit against the polygon's own plane; while the
        /// shape stays on its host, the polygon is shifted by the difference between the two hits.
        /// When MoveToCandidates names another host, the shape is moved to it and the polygon is
        /// mapped from a frame on the old plane to a frame on the new host's plane. The polygon is
        /// changed in place and also returned.
        /// </summary>
        private Polygon MoveEditHandleMove(Polygon poly, LineSeg from, LineSeg to, EditHandle editHandle)
        {
            // find a location where we clicked relative
            // to the plane of the polygon
            var planeEq = poly.CalcPlaneEquation();
            PointD originPoint = default(PointD);
            PointD destPoint = default(PointD);

            // A ray parallel to the plane has no hit, so the polygon is left where it is.
            if (!planeEq.LineIntersect(from.GetVector(), from.P0, out originPoint))
            {
                return poly;
            }

            Base parent = null;

            // The first candidate that is not the shape itself is taken, and the rest are ignored.
            if (MoveToCandidates != null)
            {
                foreach (var item in MoveToCandidates)
                {
                    if (item.ID != _shape.ID)
                    {
                        parent = item;
                        break;
                    }
                }
            }

            // No candidate, or a candidate that is the current host, means a plain shift. DestObj
            // must be set whenever a candidate exists, because its ID is read here.
            bool sameParent = parent == null || parent.ID == DestObj.ID;

            // see if we're moving it on the same parent
            //  or to a different parent
            if (sameParent)
            {
                if (!planeEq.LineIntersect(to.GetVector(), to.P0, out destPoint))
                {
                    return poly;
                }

                // For example, an origin hit (0,0,0) and a destination hit (10,5,0) move every
                // vertex by (10,5,0).
                PointD translate = destPoint - originPoint;
                Mat4 tranXform = new Mat4();
                tranXform.Translate(translate);
                poly.Transform(tranXform);

                return poly;
            }

            // Moving to another host needs a Shape, for its FaceID, and a host that can take
            // shapes.
            if (!(Shape is Shape shapeShape)) { return poly; }
            if (!(parent is ICanHostShape destObj)) { return poly; }

            // determine the plane eq of the destination
            // here- instead of from the polygon plane eq
            // this way moving a roof will be accurate
            // compute the direction vector
            var ptDirection = to.GetVector();

            // set up a matrix that lets us convert
            // to the plane
            PointD u = default(PointD);
            // u, v and the normal of the old plane, with the first hit point as origin, make up
            // the old frame.
            PointD v = default(PointD);
            planeEq.GetVectorUpSlopeBasis(out u, out v);
            var nrm = planeEq.GetNormal();

            Mat4 prevToIdentity = new Mat4();
            // The columns u, v, normal and origin map local plane coordinates to world
            // coordinates; the inverse maps world points into this frame.
            prevToIdentity.Set3x4Col(u, v, nrm, originPoint);

            // A flat frame cannot be inverted, and the move is abandoned.
            if (!prevToIdentity.Inverse4x4(out Mat4 identToPrev))
            {
                return poly;
            }

            // Moves the shape under the new host before the destination polygon is read. It also
            // resets _destObj, the plane and the boundary to the new host.
            TransferDestinationObjectInfo(parent);

            // get the destination polygon normal
            var destPoly = PlaceCustomShape3D.GetPolygon(destObj, shapeShape.FaceID);
            var destPolyNormal = destPoly.GetSurfaceNormal();

            // make sure the direction vector points the right direction
            if (ptDirection.DotProduct(destPolyNormal) > 0)
            {
                destPolyNormal = -destPolyNormal;
            }

            var destPlaneEq = destPoly.CalcPlaneEquation();

            // make sure the destination normal points the right direction, because
            //  we want to ensure we're intersecting with the right side of the plane
            if (destPlaneEq.C < 0)
            {
                destPlaneEq = destPlaneEq.Negate2();
            }

            PointD uPrime = default(PointD);
            PointD vPrime = default(PointD);
            destPlaneEq.GetVectorUpSlopeBasis(out uPrime, out vPrime);

            // The destination point is where the current ray meets the new host's plane.
            if (!destPlaneEq.LineIntersect(ptDirection, to.P0, out destPoint))
            {
                return poly;
            }

            var planeToNext = new Mat4();
            // The new frame uses the new plane's in-plane axes, the flipped normal and the new hit
            // point as its origin.
            planeToNext.Set3x4Col(uPrime, vPrime, destPolyNormal, destPoint);

            // Combines identToPrev, from world into the old frame, with planeToNext, from the new
            // frame into world. A vertex's offsets along u, v and the normal from the grab point
            // become offsets along uPrime, vPrime and the flipped normal from the new hit point.
            var prevPlaneToNext = planeToNext * identToPrev;
            poly.Transform(prevPlaneToNext);

            return poly;
        }

        /// <summary>
        /// Moves the shape under the destination's level when the two levels differ, records the
        /// destination as the containing object, and then reruns SetDestinationObject for it.
        /// </summary>
        private void TransferDestinationObjectInfo(Base destination)
        {
            var srcLevel = _shape.GetLevel(); var destLevel = destination.GetLevel();
            if(srcLevel != null && destLevel != null && srcLevel.ID != destLevel.ID)
            {
                _shape.MoveUnder(destLevel);
            }

            ((Shape)_shape).SetContainObject(destination);

            // Since we're destinationing it on the same object.
            _destObj = null;
            // _destObj is cleared first so that SetDestinationObject cannot return early on an
            // unchanged host; the plane and boundary are always recomputed.
            SetDestinationObject(destination);
        }

        /// <summary>
        /// Moves one vertex. The current ray is hit against the polygon's plane and the hit may be
        /// snapped. Sibling vertices at this corner are moved to the same point, and then the
        /// vertex at index is replaced in place.
        /// </summary>
        private Polygon MoveEditHandlePoint(Polygon poly, LineSeg from, LineSeg to, int index, bool snap)
        {
            PointD destination = default(PointD);
            bool intersects = poly.CalcPlaneEquation().LineIntersect(to.GetVector(), to.P0, out destination);
            
            if (snap)
            {
                // Snapping starts from the raw hit; FindBestSnapPoint sets the order in which the
                // snap kinds are tried.
                destination = FindBestSnapPoint(poly, index, destination);
            }

            if (Shape is MaterialShape mShape)
            {
                // Siblings that share this vertex get the same destination, so shared corners stay
                // together.
                mShape.SetAdjacentShapesPoint(index, destination);
            }

            poly[index] = destination;
            return poly;
        }

        /// <summary>
        /// Tries three snap kinds in order and takes the first one that lies within SNAP_EPSILON
        /// and does not land on an existing vertex. First come crossings of guide lines and host
        /// edges, then the nearest guide line or host edge, then the nearest host edge alone. If
        /// none qualifies, the unsnapped point is returned.
        /// </summary>
        private PointD FindBestSnapPoint(Polygon poly, int index, PointD point)
        {
            KeyValuePair<Base, PointD> intersections = FindPointSnapToMakeHorizontalOrVerticalResultsIntersections(point);
            // A null key means no candidate lay within SNAP_EPSILON.
            if (intersections.Key != null)
            {
                PointD snapPoint = intersections.Value;
                
                if (PointDoesNotConflictWithExistingShapes(poly, index, snapPoint))
                {
                    return snapPoint;
                }
            }
            
            KeyValuePair<Base, PointD> horizVert = FindPointSnapToMakeHorizontalOrVerticalResults(point);
            if (horizVert.Key != null)
            {
                PointD snapPoint = horizVert.Value;
                
                if (PointDoesNotConflictWithExistingShapes(poly, index, snapPoint))
                {
                    return snapPoint;
                }
            }
            
            KeyValuePair<Base, PointD> edge = FindPointSnapEdge(point);
            if (edge.Key != null)
            {
                PointD snapPoint = edge.Value;
                
                if (PointDoesNotConflictWithExistingShapes(poly, index, snapPoint))
                {
                    return snapPoint;
                }
            }

            return point;
        }

        /// <summary>
        /// A snap point is refused if it lies on another vertex of the polygon being edited, or on
        /// any recorded sibling vertex other than the one that sibling shares with the moved point.
        /// </summary>
        private bool PointDoesNotConflictWithExistingShapes(Polygon poly, int index, PointD snapPoint)
        {
            // Don't want two points the same. Can happen when snapping on the same vertical line as a point on the shape yourve just started.
            if (IsPointAPolyPoint(poly, snapPoint, index))
            {
                return false;
            }

            // don't want to snap point to itself, or point to the neighbor's vertex point. This will then
            //  change our orientation and turn into a line or shape with a hole.
            if (IsAnyPointAPolyPoint(_siblingShapesWithTheirAdjacentPoint, snapPoint))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the snap point against each recorded sibling, ignoring that sibling's shared
        /// vertex index. IDs that do not resolve to a MaterialShape are skipped, and an empty list
        /// gives false.
        /// </summary>
        private bool IsAnyPointAPolyPoint(IList<KeyValuePair<SktID, int>> shapePoints, PointD snapPoint)
        {
            foreach (KeyValuePair<SktID, int> item in shapePoints)
            {
                MaterialShape shape = this.GetObjectByID<MaterialShape>(item.Key);

                if (shape != null)
                {
                    if (IsPointAPolyPoint(shape.Poly, snapPoint, item.Value))
                    {
                        return true;
                    }
                }
            }
            
            return false;
        }

        /// <summary>
        /// Look for any place a point touches an edge of the given polygon.  The vertex above the given index 
        /// will be ignored so it doesn't snap to itself.
        /// </summary>
        private bool IsPointAPolyPoint(Polygon poly, PointD point, int ignoreIndex)
        {
            // Each edge is tested for the point being at zero perpendicular distance from it, and
            // SnapT then tells whether the point sits at the edge's start (t = 0) or end (t = 1).
            // Example: on a square with ignoreIndex 2, a point at vertex 2 hits edge 1 at t = 1
            // and edge 2 at t = 0, and both are skipped. A point at vertex 3 returns true.
            for (int ei = 0; ei < poly.Count; ei++)
            {
                var edge = poly.GetSide(ei);
                if (edge.PerpendicularDistanceSquared(point).EQ(0))
                {
                    // T parameter can be used to determine if the point is a vertex.
                    var edgeT = edge.SnapT(point);

                    if (edgeT.EQ(0) && ei != ignoreIndex)
                    {
                        return true;
                    }
                    if (edgeT.EQ(1) && poly.CircIndex(ei + 1) != ignoreIndex)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Collects the crossing point of every pair of segments, leaving out points already
        /// collected. With n segments this makes n(n-1)/2 tests, so four neighbour points (eight
        /// guide lines) and a four-edge host give 12 segments and 66 tests.
        /// </summary>
        private PointDs CreateIntersectingPointsFromLineSeg(LineSegs lineSegs)
        {
            PointDs result = new PointDs();
            PointD intersectionPoint = default(PointD);

            for (int i = 0; i < lineSegs.Count; i++)
            {
                for (int j = i + 1; j < lineSegs.Count; j++)
                {
                    if (lineSegs[i].Intersects(lineSegs[j], out intersectionPoint, false) && !result.Contains(intersectionPoint))
                    {
                        result.Add(intersectionPoint);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Takes a point, and if there is a point that this one is close to, it will snap this point to that one.
        /// </summary>
        public bool SnapToClosestPoint(PointD point, out PointD snapPoint, PointDs points)
        {
            // Nearest point by squared distance with no range limit; a tie keeps the earlier
            // point. Returns false only for an empty list, and then snapPoint stays at the origin.
            snapPoint = PointD.Origin;
            int bestIndex = -1;
            double closestDistance = double.MaxValue;

            for (int i = 0; i < points.Count; i++)
            {
                PointD current = points[i];
                double distance = point.DistanceSquared(current);
                
                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    bestIndex = i;
                    snapPoint = current;
                }
            }

            return bestIndex != -1;
        }

        /// <summary>
        /// Takes a given point, and snaps it to an existing edge that it is close to.
        /// </summary>
        public bool SnapToClosestPerpendicularEdge(PointD point, out PointD snapPoint, LineSegs lineSegs)
        {
            // Picks the segment with the smallest squared perpendicular distance, a tie keeping
            // the earlier one, and then projects the point onto it with SnapPoint. There is no
            // range limit; the result is false only for an empty list.
            snapPoint = PointD.Origin;
            int bestIndex = -1;
            var closestDistance = double.MaxValue;

            for (int i = 0; i < lineSegs.Count; i++)
            {
                LineSeg current = lineSegs[i];
                double distanceToEdge = current.PerpendicularDistanceSquared(point);
               
                if (distanceToEdge < closestDistance)
                {
                    closestDistance = distanceToEdge;
                    bestIndex = i;
                }
            }

            if (bestIndex != -1)
            {
                LineSeg current = lineSegs[bestIndex];
                current.SnapPoint(point, out snapPoint);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates vertical and horizontal lines that extend an unlimited amount from the points given. Will be used to determine
        /// whether a snap point should be horizontal / vertical from another neighboring point.
        /// </summary>
        private LineSegs CreateLineSegsForSnappingHorizontallyAndVertically(PointDs neighborPoints, PointD normal)
        {
            // Each neighbour point gets two guide segments starting at it: one along Z, and one
            // along the cross product of Z with the surface normal. That second direction is
            // horizontal and lies parallel to the surface.
            LineSegs results = new LineSegs();
            PointD vertical = new PointD(0, 0, 1524); // 5ft tall vertical line

            // For a wall with unit normal (1,0,0), this gives (0,1524,0), as long as the vertical
            // guide.
            PointD horizontal = PointD.CrossProduct(vertical, normal);

            foreach (PointD point in neighborPoints)
            {
                results.Add(new LineSeg(point, point + vertical));
                results.Add(new LineSeg(point, point + horizontal));
            }

            return results;
        }

        /// <summary>
        /// Builds horizontal and vertical guide lines through the points connected to the moved
        /// vertex, adds the edges of the host's selection polygon, and snaps to the nearest
        /// crossing among all of them. GetClosestValidSnapPoint then applies the SNAP_EPSILON
        /// limit.
        /// </summary>
        private KeyValuePair<Base, PointD> FindPointSnapToMakeHorizontalOrVerticalResultsIntersections(PointD point)
        {
            List<KeyValuePair<Base, PointD>> validSnapPoints = new List<KeyValuePair<Base, PointD>>();

            // FIND POINT SNAP HORIZONTAL/VERTICAL TO PARENT OBJECT SURFACE 
            if (Shape is MaterialShape mShape)
            {
                // Only reached from vertex moves, where the handle ID is the moved vertex's index.
                var neighborPoints = mShape.FindConnectingShapePoints(_editHandle.ID);

                // Snap to closest point on a horizontal and vertical line from its neighboring points. Snaps to an infinite line.
                LineSegs lines = CreateLineSegsForSnappingHorizontallyAndVertically(neighborPoints, mShape.Poly.GetSurfaceNormal());

                SktID parentId = mShape.SurfaceID;
                // The host is looked up under the shape's parent by the shape's SurfaceID; a
                // missing parent or host gives no candidate.
                Base parent = Shape.Parent?.GetByID<Base>(parentId);

                if (parent != null && parent is ICanHostShape host)
                {
                    // Switch to selection polygon rather than render polygon because there might be empty spaces that this shape can snap to.
                    Polygon selectPolygon = PlaceCustomShape3D.GetSelectionPolygon(parent, host);
                    
                    // Add all polys edges.
                    for (int ei = 0; ei < selectPolygon.Count; ei++)
                    {
                        // Host edges are included so that guide lines can cross the boundary, and
                        // neighbouring host edges also cross at the host's corners.
                        lines.Add(selectPolygon.GetSide(ei));
                    }

                    // Gather every snap point from when the neighbor points horizontal / vertical line hit something.
                    PointDs intersectingPoints = CreateIntersectingPointsFromLineSeg(lines);
                    
                    if (SnapToClosestPoint(point, out var snapPoint, intersectingPoints))
                    {
                        validSnapPoints.Add(new KeyValuePair<Base, PointD>(parent, snapPoint));
                    }
                }
                
            }

            return GetClosestValidSnapPoint(validSnapPoints, point);
        }

        /// <summary>
        /// Uses the same guide lines and host edges as the crossing search, but snaps to the foot
        /// of the perpendicular on the nearest line. The point is therefore pulled onto a line
        /// without being fixed to one spot on it.
        /// </summary>
        private KeyValuePair<Base, PointD> FindPointSnapToMakeHorizontalOrVerticalResults(PointD point)
        {
            List<KeyValuePair<Base, PointD>> validSnapPoints = new List<KeyValuePair<Base, PointD>>();

            // FIND POINT SNAP HORIZONTAL/VERTICAL TO PARENT OBJECT SURFACE 
            if (Shape is MaterialShape mShape)
            {
                SktID parentId = mShape.SurfaceID;
                Base parent = Shape.Parent?.GetByID<Base>(parentId);
                var neighborPoints = mShape.FindConnectingShapePoints(_editHandle.ID);
                LineSegs lines = CreateLineSegsForSnappingHorizontallyAndVertically(neighborPoints, mShape.Poly.GetSurfaceNormal());

                if (parent != null && parent is ICanHostShape host)
                {
                    Polygon selectPolygon = PlaceCustomShape3D.GetSelectionPolygon(parent, host);

                    // Add all polys edges.
                    for (int ei = 0; ei < selectPolygon.Count; ei++)
                    {
                        lines.Add(selectPolygon.GetSide(ei));
                    }

                    if (SnapToClosestPerpendicularEdge(point, out var snapPoint, lines))
                    {
                        validSnapPoints.Add(new KeyValuePair<Base, PointD>(parent, snapPoint));
                    }
                }
            }

            return GetClosestValidSnapPoint(validSnapPoints, point);
        }

        /// <summary>
        /// Snaps only to the nearest edge of the host's selection polygon. It accepts any Shape,
        /// not just material shapes.
        /// </summary>
        private KeyValuePair<Base, PointD> FindPointSnapEdge(PointD point)
        {
            List<KeyValuePair<Base, PointD>> validSnapPoints = new List<KeyValuePair<Base, PointD>>();

            if (Shape is Shape mShape)
            {
                SktID parentId = mShape.SurfaceID;
                Base parent = Shape.Parent?.GetByID<Base>(parentId);

                if (parent != null && parent is ICanHostShape host)
                {
                    Polygon selectPolygon = PlaceCustomShape3D.GetSelectionPolygon(parent, host);
                    PointD snapPoint = default(PointD);

                    if (selectPolygon.SnapToClosestPerpendicularEdge(point, out snapPoint))
                    {
                        validSnapPoints.Add(new KeyValuePair<Base, PointD>(parent, snapPoint));
                    }
                }
            }

            return GetClosestValidSnapPoint(validSnapPoints, point);
        }

        /// <summary>
        /// Same host lookup as FindPointSnapEdge, but uses the selection polygon's
        /// SnapToClosestPoint, and GetClosestValidSnapPoint applies the same SNAP_EPSILON limit.
        /// </summary>
        private KeyValuePair<Base, PointD> FindPointSnapPoint(PointD point)
        {
            List<KeyValuePair<Base, PointD>> validSnapPoints = new List<KeyValuePair<Base, PointD>>();

            if (Shape is Shape mShape)
            {
                SktID parentId = mShape.SurfaceID;
                Base parent = Shape.Parent?.GetByID<Base>(parentId);

                if (parent != null && parent is ICanHostShape host)
                {
                    Polygon selectPolygon = PlaceCustomShape3D.GetSelectionPolygon(parent, host);
                    PointD snapPoint = default(PointD);

                    if (selectPolygon.SnapToClosestPoint(point, out snapPoint))
                    {
                        validSnapPoints.Add(new KeyValuePair<Base, PointD>(parent, snapPoint));
                    }
                }
            }

            return GetClosestValidSnapPoint(validSnapPoints, point);
        }

        /// <summary>
        /// Used by edge moves: the same host lookup and nearest-edge snap as FindPointSnapEdge,
        /// limited by SNAP_EPSILON.
        /// </summary>
        private KeyValuePair<Base, PointD> FindEdgeSnapPoint(PointD point)
        {
            List<KeyValuePair<Base, PointD>> validSnapPoints = new List<KeyValuePair<Base, PointD>>();

            if (Shape is Shape mShape)
            {
                SktID parentId = mShape.SurfaceID;
                Base parent = Shape.Parent.GetByID<Base>(parentId);

                if (parent != null)
                {
                    if (parent is ICanHostShape host)
                    {
                        Polygon selectPolygon = PlaceCustomShape3D.GetSelectionPolygon(parent, host);
                        PointD snapPoint = default(PointD);

                        if (selectPolygon.SnapToClosestPerpendicularEdge(point, out snapPoint))
                        {
                            validSnapPoints.Add(new KeyValuePair<Base, PointD>(parent, snapPoint));
                        }
                    }
                }
            }

            return GetClosestValidSnapPoint(validSnapPoints, point);
        }

        /// <summary>
        /// Returns the candidate nearest to point. If none lies within SNAP_EPSILON, including when
        /// the list is empty, it returns a null key with the original point, so callers test the
        /// key rather than the value.
        /// </summary>
        private KeyValuePair<Base, PointD> GetClosestValidSnapPoint(List<KeyValuePair<Base, PointD>> validSnapPoints, PointD point)
        {
            // PointD.Max never reaches a caller: an empty list leaves closestDistance at MaxValue,
            // which fails the range check below.
            KeyValuePair<Base, PointD> result = new KeyValuePair<Base, PointD>(null, PointD.Max);
            double closestDistance = double.MaxValue;
            
            // RETURN CLOSEST SNAP POINT FROM ALL VALID SNAP POINTS
            foreach (KeyValuePair<Base, PointD> kvp in validSnapPoints)
            {
                PointD snapResult = kvp.Value;
                double distance = point.DistanceSquared(snapResult);
                
                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    result = kvp;
                }
            }

            if (closestDistance > SNAP_EPSILON_SQUARED)
            {
                return new KeyValuePair<Base, PointD>(null, point);
            }

            return result;
        }

        /// <summary>
        /// Moves one edge. The ray hit, possibly snapped to a host edge, sets where a parallel copy
        /// of the edge goes, while the neighbouring edges keep their lines; the two new corners are
        /// where those lines meet the copy. Multi-move shapes and siblings that share the corners
        /// are updated, and the polygon is overwritten in place.
        /// </summary>
        private Polygon MoveEditHandleEdge(Polygon poly, LineSeg from, LineSeg to, int index, bool snap)
        {
            PointD destination = default(PointD);
            bool intersects = poly.CalcPlaneEquation().LineIntersect(to.GetVector(), to.P0, out destination);
            Polygon newPoly = null;
            PointD corner1 = PointD.Origin, corner2 = PointD.Origin;

            if (snap)
            {
                // - Find snap point > overlay onto edge > if no, done.
                var snappyFourSquared = FindEdgeSnapPoint(destination);
                
                // A snapped position is used only when it produces no zero-length edge; otherwise
                // the raw hit is used.
                if (snappyFourSquared.Key != null)
                {
                    newPoly = GetMovedEdgePolygon(poly, index, snappyFourSquared.Value, out corner1, out corner2);
                }

                if (newPoly == null || newPoly.HasZeroLengthEdge())
                {
                    newPoly = GetMovedEdgePolygon(poly, index, destination, out corner1, out corner2);
                }

                // Check that we do not overlay it onto any antoher edge being adjacent to itself.
                if (snappyFourSquared.Key != null)
                {
                    // If the snap landed on an exterior surface, the surface edge nearest the snap
                    // is checked. When either end of that edge is a recorded sibling vertex, the
                    // raw hit replaces the snap.
                    if (snappyFourSquared.Key is ExteriorSurface surface)
                    {
                        var surfacePoly = surface.GetPolygon();
                        int closestEdgeIndex = surfacePoly.FindClosestSide(snappyFourSquared.Value);
                        LineSeg edge = surfacePoly.GetSide(closestEdgeIndex);

                        // if closest edge points existing at same points as our siblings, then we can't move it to this edge. We'll will create a hole
                        if (IsAnyPointAPolyPoint(_siblingShapesWithTheirAdjacentPoint, edge.P0) ||
                            IsAnyPointAPolyPoint(_siblingShapesWithTheirAdjacentPoint, edge.P1))
                        {
                            newPoly = GetMovedEdgePolygon(poly, index, destination, out corner1, out corner2);
                        }
                    }
                }
            }
            else
            {
                // Without snapping, the raw ray hit is used.
                newPoly = GetMovedEdgePolygon(poly, index, destination, out corner1, out corner2);
            }

            // we have to update all the shapes that may be adjacent and shared with
            //   this one
            if (IsMultiMove &&
                index < poly.Count)
            {
                // Read before poly.Set overwrites poly[index]. Multi-move shapes only get this
                // vertical shift; for example, corner1.Z 300 against an old Z of 250 shifts them
                // by 50.
                double zOffset = (corner1 - poly[index]).Z;
                DoMultiMove(zOffset);
            }

            // Writes the new points into the caller's polygon, so DragTo and EndDrag see the same
            // result whether they use poly or the returned polygon.
            poly.Set(newPoly);

            if (Shape is MaterialShape mShape)
            {
                // Siblings' shared corners follow the edge's two new end points, which sit at
                // index and index + 1.
                mShape.SetAdjacentShapesPoint(index, corner1);
                mShape.SetAdjacentShapesPoint(index + 1, corner2);
            }
                
            return newPoly;
        }

        /// <summary>
        /// For each multi-move entry, raises both ends of that entry's edge by zOffset: the vertex
        /// at Index and the next one, wrapping past the end. The polygon is then stored back into
        /// that shape.
        /// </summary>
        private void DoMultiMove(double zOffset)
        {
            if (!IsMultiMove)
            {
                return;
            }

            foreach (var item in _multiMoveData)
            {
                if (item != null)
                {
                    Polygon polygon = item.MaterialShape.GetPolygon();
                    PointD pt0 = polygon.CircGetPoint(item.Index).AddZ(zOffset);
                    polygon.SetPoint(item.Index, pt0);
                    PointD pt1 = polygon.CircGetPoint(item.Index + 1).AddZ(zOffset);
                    polygon.CircSetPoint(item.Index + 1, pt1);
                    item.MaterialShape.SetInteriorPolygon(polygon);
                }
            }
        }

        /// <summary>
        /// Builds the moved-edge polygon from the four vertices around edge index: the previous
        /// vertex, both ends of the edge and the next vertex. The edge is shifted by the vector
        /// from the point's projection on the edge to the point. Each new corner is the point on an
        /// adjacent edge's line closest to the shifted edge. If either closest-point query fails,
        /// poly itself is returned; otherwise the result is a new polygon.
        /// </summary>
        private Polygon GetMovedEdgePolygon(Polygon poly, int index, PointD point, out PointD newCorner1, out PointD newCorner2)
        {
            PointD point1_0 = poly.CircGetPoint(index - 1);
            PointD point2_0 = poly[index];
            PointD point3_0 = poly.CircGetPoint(index + 1);
            PointD point4_0 = poly.CircGetPoint(index + 2);

            LineSeg l2_0 = new LineSeg(point2_0, point3_0);

            PointD closestPoint = default(PointD);
            double t1 = l2_0.SnapPoint(point, out closestPoint);
            // For example, an edge from (0,0,0) to (10,0,0) and a point (4,3,0) give closestPoint
            // (4,0,0) and a grabMoveVector of (0,3,0).
            PointD grabMoveVector = point - closestPoint;

            PointD point2_1 = point2_0 + grabMoveVector;
            PointD point3_1 = point3_0 + grabMoveVector;

            PointD closestOnMovedEdge = PointD.Origin;
            newCorner1 = PointD.Origin;
            newCorner2 = PointD.Origin;

            if (!LineSeg.ClosestLineSeg(point2_1, point3_1, point1_0, point2_0, out closestOnMovedEdge, out newCorner1))
            {
                return poly;
            }

            if (!LineSeg.ClosestLineSeg(point2_1, point3_1, point4_0, point3_0, out closestOnMovedEdge, out newCorner2))
            {
                return poly;
            }

            Polygon newPoly = new Polygon(poly);
            newPoly[index] = newCorner1;
            // CircSetPoint wraps, so for the last edge the second corner is written to vertex 0.
            newPoly.CircSetPoint(index + 1, newCorner2);

            return newPoly;
        }

        /// <summary>
        /// Projects the polygon to the screen and returns the first vertex within eps of pt, with
        /// pt's Z dropped. Returns -1 when there is no polygon or no vertex matches.
        /// </summary>
        private int GetIndexOfVertexAtPoint(DisplayParams dp, PointD pt, double eps)
        {
            if (_polyManager?.Poly == null)
            {
                return -1;
            }

            // get our polygon in screen coordinates
            PointD ptScreen = pt.NoZ();
            Polygon polyScreen = GetScreenPoly(dp);

            if (polyScreen != null)
            {
                for (int i = 0; i < polyScreen.Count; i++)
                {
                    if (polyScreen.GetPoint(i).IsEqualByDistance(ptScreen, eps))
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// For attempting to destination a shape that we already have.
        /// </summary>
        public bool BeginMovingVertex(DisplayParams dp, PointD pt, double eps)
        {
            // Records the picked vertex, or -1 when nothing was hit, and reports whether a vertex
            // was hit.
            _vertexBeingMoved = GetIndexOfVertexAtPoint(dp, pt, eps);
            return _vertexBeingMoved >= 0;
        }

        public bool IsMouseOverExistingVertex(DisplayParams dp, PointD pt, double eps)
        {
            int i = GetIndexOfVertexAtPoint(dp, pt, eps);

            // While a vertex is being moved, a hit on any vertex counts.
            if (_vertexBeingMoved >= 0)
            {
                // we're already destinationing a 
                // vertex so this one takes presedence
                return (i >= 0);
            }
            else if (_shape == null)
            {
                // we don't have anything
                // we're going to destination from scratch
                return false;
            }
            else if (i >= _polyManager.Poly.Count - 2)
            {
                // no we're adding a new vertex
                return false;
            }
            else if (i < 0)
            {
                return false;
            }

            return true;
        }

        public void HighlightVertexIfHoveringOver(
            DisplayParams dp, PointD pt, double eps)
        {
            if (_shape == null)
            {
                // we don't have anything
                // we're going to destination from scratch
                return;
            }

            // Cleared first so that the highlight goes away once the pointer leaves a vertex.
            _polyManager.HighlightedVertex = -1;

            int iShape = GetIndexOfVertexAtPoint(dp, pt, eps);
            if (iShape >= 0)
            {
                if (_vertexBeingMoved >= 0)
                {
                    // we're already destinationing a 
                    // vertex so this one takes presedence
                    if (iShape != _vertexBeingMoved)
                    {
                        // While a vertex is being moved, every other vertex can be highlighted,
                        // but the moved one cannot.
                        _polyManager.HighlightedVertex = iShape;
                    }
                }
                else
                {
                    // we're not already destinationing
                    // a vertex so
                    if (iShape < _polyManager.Poly.Count - 1)
                    {
                        // With no vertex being moved, the last vertex is never highlighted; with
                        // four vertices, only indices 0 to 2 can be.
                        _polyManager.HighlightedVertex = iShape;
                    }
                }
            }

            return;
        }

        public bool BeginCreatingVertices()
        {
            // Each primitive creates only one shape; a call after the shape exists fails.
            if (_shape != null)
            {
                return false;
            }

            // The setter also sets _polyManager, which ShapeOpData needs next.
            // Objects are made by the document's container now; metric comes from its manager.
            this.Shape = _doc.Container.CreateObject<Dimensioned>(_typeOfShape);
            // ShapeOpData takes the plane set by SetDestinationObject, so a host must be chosen
            // before this call; _destObj is also read below.
            _shapeOpData = new ShapeOpData(_polyManager, _planeEq);

            _polyManager.DisplayVertices = true;

            if (_shape == null)
            {
                return false;
            }

            if (_shape.IsA(TypeID.MaterialShape))
            {
                // get the level and add surface as a child
                Level level = _destObj.GetLevel();
                // Material shapes are children of the host's level.
                level.AddChild(_shape);

                // determine the face
                _polyManager.FaceID = Sketch.Busi.Shape.GetSelectionFace(_destObj);

                // get the info about the surface we've selected
                var uiShape = (Shape)_shape;

                // The containing group is the wall surface's room for walls, the group itself for
                // groups, and otherwise the level.
                if (_destObj.IsA(TypeID.WallBase))
                {
                    WallBase wallBase = (WallBase)_destObj;
                    uiShape.ContainGroupID = wallBase.GetRoomID(uiShape.ContainWallSurface);
                }
                else if (_destObj.IsA(TypeID.Group))
                {
                    Group group = (Group)_destObj;
                    uiShape.ContainGroupID = group.ID;
                }
                else
                {
                    uiShape.ContainGroupID = level.ID;
                }

                // Records the host itself as the surface. The snap searches later look the host up
                // by this ID.
                uiShape.SurfaceID = _destObj.ID;
            }
            else
            {
                DamagedAreaShape asDamage = _shape as DamagedAreaShape;
                if (asDamage == null)
                {
                    return false;
                }

                // Damaged-area shapes need a roof face as their host and are refused on any other
                // host.
                asDamage.DamageType = _damageType;

                RoofWireFace face = _destObj as RoofWireFace;
                if (face == null)
                {
                    Debug.Assert(false, "Image inspection can only destination to roof surface destination object");
                    return false;
                }

                // The new shape goes under the roof face's group and takes the face's ID.
                _group = face.GetGroup();
                if (_group == null)
                {
                    return false;
                }

                _group.AddChild(_shape);
                asDamage.FaceID = face.FaceID;
            }

            return _shape != null;
        }

        public bool FinishCreatingVertices(View view)
        {
            // The hover point is removed first so that it is neither counted as a vertex nor
            // validated.
            _shapeOpData.RemoveHoverPoint();

            // With fewer than three vertices or a failed validation, the shape is deleted from its
            // parent and the finish fails.
            if (_polyManager.Poly.Count < 3 ||
                !ValidateShape())
            {
                if (_shape != null)
                {
                    _shape.Parent.DeleteChild(_shape);
                }
                return false;
            }

            if (_shape.IsA(TypeID.MaterialShape))
            {
                if (_destObj is ICanHostShape host)
                {
                    Shape myShape = (Shape)_shape;

                    // The polygon is offset along the host's surface normal for this view before
                    // it is stored.
                    var polygon = PlaceCustomShape3D.OffsetPolygon(
                        _polyManager.Poly,
                        PlaceCustomShape3D.GetSurfaceNormal(host, myShape, view));
                    myShape.SetInteriorPolygon(polygon);

                    Group group = myShape.GetLevel().GetByID<Group>(
                        myShape.ContainGroupID) as Group;

                    // A room host for a shape that is not tied to a wall is replaced by its main
                    // group when it is a sub-group.
                    if (group.IsA(TypeID.Room, true) &&
                        myShape.ContainWallID.IsNone())
                    {
                        if (group.IsSubGroup())
                        {
                            group = group.GetMainGroup();
                        }
                    }

                    if (group.IsA(TypeID.DamagedAreaShape))
                    {
                        // force a damage area to turn off autostretch
                        // since it was drawn precisely and we don't want
                        // it auto changing when it's placed
                        myShape.AutoStretch = false;
                    }

                    // The wall code and abbreviation are derived from the chosen group and the
                    // shape's level.
                    myShape.SetWallCodeAndAbbrev(TypeID.MaterialShape,
                                                 myShape.ContainWallID,
                                                 group, myShape.GetLevel());
                }
            }

            // The host and vertex index are cleared. The shape itself stays set, so
            // BeginCreatingVertices will not start another shape.
            _destObj = null;
            _vertexBeingMoved = -1;

            if (_shape != null)
            {
                _polyManager.HighlightedVertex = -1;
            }

            return true;
        }

        public void Abort()
        {
            // Only the references are dropped. The shape is not removed from its parent here,
            // although a failed FinishCreatingVertices has already deleted it.
            _shape = null;
            _polyManager = null;
            _destObj = null;
            _vertexBeingMoved = -1;
        }

        public bool ValidateShape()
        {
            if (_shape == null)
            {
                return false;
            }

            // IsValid is cleared up front, so every early return leaves the shape marked invalid.
            _shape.IsValid = false;

            if (_destObj == null)
            {
                return false;
            }

            var myPoly = _polyManager.Poly;

            // A polygon can only cross itself once it has three or more points.
            if (myPoly.Count > 2)
            {
                if (myPoly.SelfIntersect())
                {
                    return false;
                }
            }

            // Levels have no boundary, so the containment checks only apply to other hosts.
            if (!_destObj.IsA(TypeID.Level))
            {
                // A host boundary with fewer than three points cannot contain anything.
                if (_destPoly == null || _destPoly.Count < 3)
                {
                    return false;
                }

                if (myPoly.Count > 1)
                {
                    if (myPoly.Count > 2)
                    {
                        // destPoly contains myPoly
                        if (!_destPoly.IsPolyInsidePoly(myPoly,
                            0.001, false, true))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // With exactly two points, each point must lie inside the host polygon.
                        var e = myPoly;
                        foreach (var pt in e)
                        {
                            if (!_destPoly.IsPtInside(pt))
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            _shape.IsValid = true;
            return true;
        }

        public void PlanDisplay(DisplayParams dp)
        {
            _shape?.PlanDisplay(dp);
        }

        public Polygon GetScreenPoly(DisplayParams dp)
        {
            // Returns null while there is no shape polygon.
            var polyModel = _polyManager?.Poly;

            if (polyModel == null)
            {
                return null;
            }

            // Damaged-area shapes supply their own projection. Other shapes are projected vertex
            // by vertex through the display engine.
            if (_shape.IsA(TypeID.DamagedAreaShape))
            {
                DamagedAreaShape asDamage = Shape as DamagedAreaShape;
                RoofWireFace roofWireFace = _destObj as RoofWireFace;

                Polygon polyScreen = asDamage.GetPolyAndProjectIfNeeded(dp);
                // Z is zeroed so that screen-space comparisons are made in 2D.
                polyScreen.SetZs(0);

                return polyScreen;
            }
            else
            {
                var polyScreen = new Polygon();

                int iLim = polyModel.Count;
                for (int pi = 0; pi < iLim; pi++)
                {
                    PointD ptModel = polyModel.GetPoint(pi);
                    PointD ptScreen = dp.engine.Project(ptModel);
                    polyScreen.AddPoint(ptScreen);
                }

                return polyScreen;
            }
        }

        public Polygon GetDestScreenPoly(DisplayParams dp)
        {
            if (_destPoly == null)
            {
                return null;
            }

            // The cached projection is reused until SetDestinationObject clears it.
            if (_projDestPoly != null)
            {
                return _projDestPoly;
            }

            _projDestPoly = new Polygon(_destPoly.Count);

            // if object is damage and it has roofwire face info, it supports image inspection
            if (_shape.IsA(TypeID.DamagedAreaShape) && dp.view.IsExtDisplayFlagOn(EXT_DISPLAY_RASTER))
            {
                // The face comes from the shape itself, not from _destObj.
                DamagedAreaShape damageAreaShape = (DamagedAreaShape)_shape;
                RoofWireFace roofWireFace = damageAreaShape.GetFace();
                for (int i = 0; i < _destPoly.Count; i++)
                {
                    PointD modelPoint = _destPoly.GetPoint(i);
                    PointD screenPoint = _primHelper.ImageInspection_ModelToScreen(modelPoint, roofWireFace);

                    _projDestPoly.AddPoint(screenPoint);
                }
            }
            else
            {
                for (int i = 0; i < _destPoly.Count; i++)
                {
                    PointD modelPoint = _destPoly.GetPoint(i);
                    PointD screenPoint = dp.engine.Project(modelPoint);

                    _projDestPoly.AddPoint(screenPoint);
                }
            }

            // Flattened to 2D, like the shape's own screen polygon.
            _projDestPoly.SetZs(0);

            return _projDestPoly;
        }

        public void FinishVertices(View view = null)
        {
            // Vertices are hidden even when finishing fails and the primitive is aborted.
            _polyManager.DisplayVertices = false;

            if (!FinishCreatingVertices(view))
            {
                Abort();
            }
        }

        /// <summary>
        /// Adds a vertex in the middle of an edge - or at an existing 
        /// vertex if t=0 or t=1 for the break
        /// </summary>
        public bool AddBreak()
        {
            // do we have everything we need
            if (_shape == null || _polyManager == null ||
                _editHandle == null || _editHandle.BreakObj == null)
            {
                return false;
            }

            Break theBreak = _editHandle.BreakObj;
            // A negative edge index means the break is not on any edge, so nothing is added.
            int iEdge = theBreak.GetEdgeIndex();
            if (iEdge < 0)
            {
                return false;
            }

            Polygon polygon = _polyManager.Poly;   // from tracker
            LineSeg edge = polygon.GetSide(iEdge);

            // make sure that tStar is earlier in the edge than tEnd
            double tStart = Math.Min(theBreak.GetStartT(), theBreak.GetEndT());
            // Example: a break with start 0.7 and end 0.3 gives tStart 0.3 and tEnd 0.7.
            double tEnd = Math.Max(theBreak.GetStartT(), theBreak.GetEndT());

            // A vertex break inserts a single point at tStart after the edge's start, moves the
            // handle to that point, and gives the adjacent sibling the same vertex.
            if (theBreak.IsVertex())
            {
                PointD ptStart = edge.GetPointByT(tStart);
                polygon.InsertPoint(iEdge + 1, ptStart);
                _polyManager.SetInteriorPolygon(polygon);   // update screen
                _editHandle.ID = iEdge + 1;
                

                if (_shape.IsA(TypeID.MaterialShape))
                {
                    (_shape as MaterialShape).AddVertexToAdjacentShape(edge, ptStart);
                }
            }
            else
            {
                // snap the hot spot location to the edge- then
                //  check if we are closer to ptStart or ptEnd
                PointD ptHot = _editHandle.HotSpot;
                // Where the handle's hot spot falls along the edge decides which part of the edge
                // is pushed out.
                double t0 = edge.SnapT(ptHot);

                var planeEq = polygon.GetSurfaceNormal().Normalize();
                var edgeVec = edge.GetVector().Normalize();
                // vecOff is BREAK_OFFSET long, perpendicular to the edge and within the polygon's
                // plane. With normal (0,0,1) and an edge along +X it is (0,16,0).
                var vecOff = PointD.CrossProduct(planeEq, edgeVec) * BREAK_OFFSET;

                // Hot spot before the break: the part of the edge from its start to tStart is
                // pushed out. For an edge (0,0)-(100,0) with tStart 0.3, the start moves to
                // (0,16), and (30,16) then (30,0) are inserted, forming a step.
                if (t0 < tStart)
                {
                    PointD ptStart = edge.GetPointByT(tStart);

                    if (_shape.IsA(TypeID.MaterialShape))
                    {
                        var pair = (_shape as MaterialShape).AddVertexToAdjacentShape(edge, ptStart);
                        // Other siblings at the edge's start point get the same push. The sibling
                        // returned by AddVertexToAdjacentShape is excluded because it is edited
                        // just below.
                        ModifyConnectedShapesByPoint(edge.P0, vecOff, pair);

                        if (pair.Key != null)
                        {
                            var pair_poly = pair.Key.Poly;
                            // That sibling gets the pushed break point inserted after the returned
                            // index, and the vertex two places on is pushed by the same vector.
                            pair_poly.InsertPoint(pair.Value + 1, ptStart + vecOff);
                            pair_poly.AddVectToPoint(pair_poly.CircIndex(pair.Value + 2), vecOff);
                            pair.Key.SetInteriorPolygon(pair_poly);
                        }

                    }

                    polygon.AddVectToPoint(iEdge, vecOff);
                    polygon.InsertPoint(iEdge + 1, ptStart + vecOff);
                    polygon.InsertPoint(iEdge + 2, ptStart);

                    _polyManager.SetInteriorPolygon(polygon);
                    // The handle ID stays iEdge, which now names the pushed edge from the moved
                    // start to the inserted offset point.
                    _editHandle.ID = iEdge;
                }
                else if (t0 > tEnd)
                {
                    // Hot spot after the break: the mirror case. With tEnd 0.7, (70,0) and (70,16)
                    // are inserted and the old end (100,0) is pushed to (100,16).
                    PointD ptEnd = edge.GetPointByT(tEnd);

                    if (_shape.IsA(TypeID.MaterialShape))
                    {
                        var pair = (_shape as MaterialShape).AddVertexToAdjacentShape(edge, ptEnd);
                        ModifyConnectedShapesByPoint(edge.P1, vecOff, pair);

                        if (pair.Key != null)
                        {
                            var pair_poly = pair.Key.Poly;
                            pair_poly.InsertPoint(pair.Value, ptEnd + vecOff);
                            pair_poly.AddVectToPoint(pair_poly.CircIndex(pair.Value - 1), vecOff);
                            pair.Key.SetInteriorPolygon(pair_poly);
                        }
                    }

                    polygon.InsertPoint(iEdge + 1, ptEnd);
                    polygon.InsertPoint(iEdge + 2, ptEnd + vecOff);
                    polygon.AddVectToPoint(polygon.CircIndex(iEdge + 3), vecOff);

                    _polyManager.SetInteriorPolygon(polygon);
                    // The handle names the pushed edge from (70,16) to the moved end.
                    _editHandle.ID = polygon.CircIndex(iEdge + 2);
                }
                else
                {
                    // Hot spot inside the break: four points form a notch pushed out between
                    // tStart and tEnd. With 0.3 and 0.7 they are (30,0), (30,16), (70,16) and
                    // (70,0), and the handle names the raised edge from (30,16) to (70,16).
                    PointD ptStart = edge.GetPointByT(tStart);
                    PointD ptEnd = edge.GetPointByT(tEnd);
                    if (_shape.IsA(TypeID.MaterialShape))
                    {
                        var pair = (_shape as MaterialShape).AddVertexToAdjacentShape(edge, ptStart);
                        if (pair.Key != null)
                        {
                            var pair_poly = pair.Key.Poly;
                            // Three inserts at the same index leave the points in the order ptEnd,
                            // ptEnd + vecOff, ptStart + vecOff.
                            pair_poly.InsertPoint(pair.Value, ptStart + vecOff);
                            pair_poly.InsertPoint(pair.Value, ptEnd + vecOff);
                            pair_poly.InsertPoint(pair.Value, ptEnd);
                            pair.Key.SetInteriorPolygon(pair_poly);
                        }
                    }

                    polygon.InsertPoint(iEdge + 1, ptStart);
                    polygon.InsertPoint(iEdge + 2, ptStart + vecOff);
                    polygon.InsertPoint(iEdge + 3, ptEnd + vecOff);
                    polygon.InsertPoint(iEdge + 4, ptEnd);

                    _polyManager.SetInteriorPolygon(polygon);
                    _editHandle.ID = polygon.CircIndex(iEdge + 2);
                }
            }

            return true;
        }

        /// <summary>
        /// Any shapes with this point at the same equiv point will be moved up.
        /// </summary>
        private void ModifyConnectedShapesByPoint(PointD point, PointD offset, KeyValuePair<MaterialShape, int> shapeVertex)
        {
            // Equivalent vertices are found by position. Each sibling other than shapeVertex's
            // shape gets offset added at its own index for that point.
            var pointIndexes = ((MaterialShape)_shape).FindEquivalentAdjacentShapePoints(point);

            foreach (var kvp in pointIndexes)
            {
                if (shapeVertex.Key == null || kvp.Key != shapeVertex.Key.ID)
                {
                    if (_shape.GetByID<Base>(kvp.Key) is MaterialShape mShape)
                    {
                        Polygon polygon = mShape.Poly;
                        polygon.AddVectToPoint(kvp.Value, offset);
                        mShape.SetInteriorPolygon(polygon);
                    }
                }
            }
        }

        public void SetupMultiMove(Base obj)
        {
            // Does nothing without an edit handle or when obj is not a MaterialShape; in that case
            // IsMultiMove keeps whatever state it already had.
            if (_editHandle != null)
            {
                if (obj != null)
                {
                    if (obj is MaterialShape shape)
                    {
                        _multiMoveData = shape.GetMultiMoveData(_editHandle.ID);
                    }
                }
            }
        }

        public bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
        {
            if (!is3D) { return false; }

            if (_shape == null) { return false; }

            if (!(_shape is Shape shape)) { return false; }

            var poly = new Polygon(shape.GetPolygon());

            // Adds two measurements per edge. IDs 0 to n-1 are the edges themselves, and n to 2n-1
            // are the outside measurements resolved in GetLinearMeasurement; a four-sided shape
            // adds IDs 0 to 7.
            switch (_editHandle.HandleType)
            {
                case SKT_EH_TYPE_ID.SKT_EHT_MOVE:
                case SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE:
                    {
                        var polyCount = poly.Count;
                        var lineCount = polyCount * 2;
                        for (int i = 0; i < lineCount; i++)
                        {
                            mmts.Add(new LinearMeasurement(this, (MSR_TYPE)i, true, _doc));
                        }

                        return true;
                    }

                case SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE:
                    {
                        // Vertex moves show no measurements.
                        return false;
                    }
            }

            return false;
        }

        public bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
            pt0 = pt1 = PointD.Origin;

            if (mmt == null ||
                !mmt.Is3D)
            {
                return false;
            }

            if (_shape == null)
            {
                return false;
            }

            // Only edge and whole-shape moves are measured, matching what GetMeasurements
            // produces.
            if (_editHandle.HandleType != SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE &&
                _editHandle.HandleType != SKT_EH_TYPE_ID.SKT_EHT_MOVE)
            {
                return false;
            }

            var shape = _shape as Shape;
            Polygon poly = new Polygon(shape.GetPolygon());
            PointD nrm = poly.GetSurfaceNormal();
            // The measurement ID indexes the edges, as numbered in GetMeasurements.
            int iMsr = (int)mmt.GetID();

            // determine if its the 2d or 3d coordinates
            if (iMsr < poly.Count)
            {
                // its 2d
                LineSeg ls = poly.GetSide(iMsr);
                // An ID below the edge count measures that edge directly between its two ends.
                pt0 = ls.P0;
                pt1 = ls.P1;

                // add a constraint says offset in the direction of the 
                // outside normal
                mmt.Container3D.Add(
                    new LMC_OffsetAlongVec(nrm, 0, true, true));

                // add a constraint to offset it away from the polygon
                PointD ptCenter = poly.GetCenterPoint();
                PointD vGridOut = ptCenter - ls.GetMidPoint();
                mmt.Container3D.Add(
                    new LMC_OffsetAlongVec(vGridOut, false, true, false));

                return true;
            }
            else
            {
                // For example, with four edges ID 6 becomes outside measurement 2.
                iMsr -= poly.Count;
                if (iMsr < poly.Count)
                {
                    var polys = new Polygons();

                    Dimensioned wallBase = shape.GetSourceSurface()
                        as Dimensioned;

                    // Outside measurements are taken against the polygons of the surface the shape
                    // sits on; a source surface that is not Dimensioned adds no polygons.
                    HelperGetSurfacePolys(wallBase, 0, polys);

                    MeasurableHelper.GetOutside3DMeasurementPoints(
                        poly, polys, iMsr, out pt0, out pt1);

                    mmt.Container3D.Add(new LMC_OffsetAlongVec(nrm, 0,
                        true, true));

                    return true;
                }
            }

            return false;
        }

        public bool GetAngularMeasurement(
            MSR_TYPE id, out PointD pt, out PointD vec)
        {
            // No angular measurements are offered; the out values are set to the origin only
            // because they must be assigned.
            pt = vec = PointD.Origin;

            return false;
        }

        public bool GetLinearArcMeasurement(
            MSR_TYPE id, ref Arc arcInfo, ref uint dispFlags)
        {
            // Arc measurements are not offered either.
            return false;
        }

        public void Get3DMeasurements()
        {
            // Cleared first, so old measurements disappear when GetMeasurements returns false.
            _measurements3d.Clear();
            if (GetMeasurements(_measurements3d, 0, true))
            {
                _measurements3d.Update();
            }
        }

        public Measurements GetCurrMeasurements3d()
        {
            return _measurements3d;
        }

        public bool ShouldDisplayMeasurements()
        {
            // Measurements are shown only after a camera-view drag has produced some.
            return _measurements3d.Count > 0;
        }

        /// <summary>
        /// Setting Shape also sets _polyManager to the same object when it implements IShapeType,
        /// and to null otherwise. Most editing goes through _polyManager, so assign the shape
        /// through this property rather than through _shape.
        /// </summary>
        public Dimensioned Shape
        {
            get => _shape;
            set
            {
                _shape = value;
                _polyManager = value as IShapeType;
            }
        }

        protected Dimensioned _shape;
        protected IShapeType _polyManager;

        public static void HelperGetSurfacePolys(Dimensioned wallBase,
            int side, Polygons wallPolys)
        {
            // Appends to wallPolys rather than replacing its contents; a null source adds nothing.
            if (wallBase == null)
            {
                return;
            }

            // Objects that expose a single polygon take precedence. side is only used for walls.
            if (wallBase is IHasPolygon hPoly)
            {
                var poly = hPoly.GetPolygon();
                wallPolys.Add(new Polygon(hPoly.GetPolygon()));
                return;
            }

            if (wallBase.IsA(TypeID.WallBase))
            {
                var wallB = (WallBase)wallBase;
                wallPolys.AddRange(wallB.GetSurfacePolys(side));
            }
            else if (wallBase.IsA(TypeID.Roof2))
            {
                // A roof adds the polygon of its selected face.
                var roof2 = (Roof2)wallBase;
                wallPolys.Add(
                    new Polygon(
                        roof2.GetPolygon(roof2.GetSelectedFace())));
            }
        }
    }
}
