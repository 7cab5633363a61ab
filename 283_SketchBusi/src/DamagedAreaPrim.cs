/*
 * An edit primitive for drawing a damaged-area shape onto a roof wire face or an exterior surface.
 * SetDestinationObject picks the target, its plane equation and its outline. BeginCreatingVertices
 * then adds a DamagedAreaShape child and the DamagedShapeOpData that turns drags and clicks into a
 * rectangle or a polygon. Drag events feed model points, converted by the helper, into that op
 * data. FinishCreatingVertices validates the shape and detaches it on failure, and Abort drops the
 * references. Vertex hover and hit tests run on the shape's screen polygon. When an edit handle
 * was supplied, the drag methods do nothing.
 */
using System;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
    [Serializable]
    public class DamagedAreaPrim : EditPrimitive
    {
        #region Private Fields

        private IDamagedAreaPrimHelper _primHelper;

        private EditHandle _editHandle;

        private DamagedAreaShape _shape;

        private TypeID _typeOfShape;

        private DamageTypes _damageType;

        private Base _destObj;

        private PlaneEq _planeEq;

        /// <summary>
        /// Index of the vertex being dragged, or -1 when none; it changes which vertices the hover
        /// and hit tests accept.
        /// </summary>
        private int _vertexBeingMoved;

        private Polygon _destPoly;

        /// <summary>
        /// Screen projection of _destPoly, built lazily by GetDestScreenPoly and cleared whenever
        /// the destination is set.
        /// </summary>
        private Polygon _projDestPoly;

        private Group _group;

        /// <summary>
        /// Created only by BeginCreatingVertices; BeginDrag, DragTo, EndDrag and
        /// FinishCreatingVertices dereference it, so that call must come first.
        /// </summary>
        private DamagedShapeOpData _shapeOpData;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// When the handle's object type differs from the requested one, the type of the handle's
        /// object is used, falling back to the requested type if the handle has no object. The
        /// damage type starts as NONE, so SetDestinationObject never returns true for a primitive
        /// built this way.
        /// </summary>
        public DamagedAreaPrim(IDamagedAreaPrimHelper primHelper, Document doc, EditHandle editHandle,
                               TypeID typeOfShape)
            : base(SKT_EP_TYPE.SKT_EPT_DAMAGED_AREA, doc)
        {
            _primHelper = primHelper;
            _shape = null;
            _editHandle = editHandle;
            if (editHandle != null)
            {
                if (editHandle.ObjType != typeOfShape)
                    typeOfShape = editHandle.ObjPtr?.SketchType ?? typeOfShape;
            }
            _damageType = DamageTypes.NONE;
            _typeOfShape = typeOfShape;
            _destObj = null;
            _vertexBeingMoved = -1;
        }

        public DamagedAreaPrim(IDamagedAreaPrimHelper primHelper, Document doc, DamageTypes damageType,
                               TypeID typeOfShape)
            : base(SKT_EP_TYPE.SKT_EPT_DAMAGED_AREA, doc)
        {
            _primHelper = primHelper;
            _shape = null;
            _damageType = damageType;
            _typeOfShape = typeOfShape;
            _destObj = null;
            _vertexBeingMoved = -1;
        }

        #endregion Constructors

        #region Properties

        public CustomShape Shape { get { return _shape; } }

        public bool IsAnnotation { get; set; }

        public bool Dragging { get; private set; }

        #endregion Properties

        #region Public Member Methods

        public override void BeginDrag(View view, ref PointD point)
        {
            if (_editHandle != null)
                return;

            // Records the drag start in model coordinates; the op data ignores it unless it is
            // still in its unset state.
            _shapeOpData.BeginDrag(ScreenToModel(point, view));
            Dragging = true;
        }

        public override void DragTo(View view, ref PointD point)
        {
            if (_destObj == null)
                return;

            // Moves are processed only when the view has the redraw flag on, the same condition
            // EndDrag requires.
            if ((view == null) || !view.IsExtDisplayFlagOn(SKU.VIEW_REDRAW_VIEW))
                return;

            if (_editHandle != null)
                return;

            PointD ep = ScreenToModel(point, view);

            _shapeOpData.DragTo(ep);
        }

        public override bool EndDrag(View view, ref PointD point)
        {
            if ((_destObj == null) || !_shape.IsValid)
                return false;

            PointD ep;
            if ((view != null) && view.IsExtDisplayFlagOn(SKU.VIEW_REDRAW_VIEW))
                ep = ScreenToModel(point, view);
            else
                return false;

            if (_editHandle != null)
                return false;

            // The release point is appended to the shape polygon before the op data handles the
            // same point; in rectangle state the op data then clears and rebuilds the polygon as a
            // quad.
            _shape.Poly.AddPoint(ep);

            _shapeOpData.EndDrag(ep);

            return true;
        }

        /// <summary>
        /// Clicking the shape itself redirects to the shape's parent, and the same destination
        /// twice returns false without recomputing anything. For a roof wire face the plane comes
        /// from the face; for an exterior surface it is computed from its polygon. Other types
        /// leave _destObj unchanged, yet the destination polygon is still recomputed. The result is
        /// true only when the target kind matches the damage type.
        /// </summary>
        public bool SetDestinationObject(Base obj)
        {
            bool ok = false;
            if (obj == null)
                return ok;

            // If this is the same object as the shape, that means we're clicking directly on the shape
            // so we want to use the surface as our destination object
            if (_shape != null && obj.ID == _shape.ID)
            {
                obj = _shape.Parent;
                if (obj == null)
                    return ok;
            }

            // if we've already found the object return
            if (_destObj != null && _destObj == obj)
                return ok;

            switch (obj.SketchType)
            {
                case TypeID.RoofWireFace:
                    {
                        RoofWireFace roofWireFace = (RoofWireFace)obj;
                        _destObj = roofWireFace;
                        _planeEq = roofWireFace.FacePlaneEq;
                        if (_damageType == DamageTypes.ROOF)
                            ok = true;
                        break;
                    }
                case TypeID.ExteriorSurface:
                    {
                        IHasPolygon extSurface = (IHasPolygon)obj;
                        _destObj = obj;
                        _planeEq = extSurface.GetPolygon().CalcPlaneEquation();
                        if (_damageType == DamageTypes.EXTERIOR)
                            ok = true;
                        break;
                    }
                default:
                    break;
            }
            _projDestPoly = null;
            _destPoly = CalcDestPoly();

            return ok;
        }

        #endregion Public Member Methods

        #region Methods

        /// <summary>
        /// While a vertex is being moved any hit vertex counts. Otherwise the last two indices are
        /// excluded; e.g. with 5 points only indices 0 to 2 return true.
        /// </summary>
        public bool IsMouseOverExistingVertex(DisplayParams dp, PointD pt, double eps)
        {
            int idx = GetIndexOfVertexAtPoint(dp, pt, eps);

            // If we're currently moving a point, look for all points that aren't the one being
            // currently moved
            if (_vertexBeingMoved >= 0)
            {
                // If we've found a vertex return true
                return idx >= 0;
            }

            // If the point being found is one of the two auto generated points, return false
            if (_shape != null && idx < _shape.Poly.Count - 2 && idx >= 0)
                return true;

            return false;
        }

        public void HighlightVertexIfHoveringOver(DisplayParams dp, PointD pt, double eps)
        {
            if (_shape == null)
                return;

            // The highlight is cleared first, so nothing stays highlighted when the pointer is
            // over no vertex.
            _shape.HighlightedVertex = -1;

            int idx = GetIndexOfVertexAtPoint(dp, pt, eps);

            if (idx >= 0)
            {
                // If we're currently moving a vertex
                if (_vertexBeingMoved >= 0)
                {
                    // So long as the vertex we've found isn't the same one we're moving, highlight
                    if (idx != _vertexBeingMoved)
                    {
                        _shape.HighlightedVertex = idx;
                    }
                }
                else if (!(idx >= _shape.Poly.Count - 1))
                {
                    _shape.HighlightedVertex = idx;
                }
            }
        }

        public bool BeginMovingVertex(DisplayParams dp, PointD pt, double eps)
        {
            _vertexBeingMoved = GetIndexOfVertexAtPoint(dp, pt, eps);

            return _vertexBeingMoved >= 0;
        }

        /// <summary>
        /// Works once per primitive: it fails when a shape already exists or no destination is set.
        /// On a roof face the shape is added to the face's group and tagged with the damage type
        /// and face id. On an exterior surface it is added directly under the surface. Both use the
        /// plane chosen by SetDestinationObject.
        /// </summary>
        public bool BeginCreatingVertices()
        {
            if (_shape != null || _destObj == null)
                return false;

            if (_destObj is RoofWireFace roofWireFace)
            {
                _group = roofWireFace.GetGroup();
                if (_group == null)
                    return false;

                _shape = _group.AddChildObject<DamagedAreaShape>();
                _shape.DamageType = _damageType;
                _shape.FaceID = roofWireFace.FaceID;
                _shapeOpData = new DamagedShapeOpData(_shape, _planeEq);
                _shape.DisplayVertices = true;
            }
            else if (_destObj is ExteriorSurface extSurface)
            {
                _shape = extSurface.AddChildObject<DamagedAreaShape>();
                _shapeOpData = new DamagedShapeOpData(_shape, _planeEq);
                _shape.DisplayVertices = true;
            }
            else
                return false;

            // IsAnnotation is copied at creation; later changes to the property do not reach the
            // shape.
            _shape.IsAnnotation = IsAnnotation;
            return _shape != null;
        }

        /// <summary>
        /// Drops the trailing hover point, then requires at least 3 points and a passing
        /// ValidateShape. Validation needs _destObj, so it must run before _destObj is cleared
        /// below. On failure the shape is disconnected from its parent, but _shape and _destObj are
        /// kept.
        /// </summary>
        public bool FinishCreatingVertices(DisplayParams dp)
        {
            _shapeOpData.RemoveHoverPoint();

            if (_shape.Poly.Count < 3 || !ValidateShape(dp))
            {
                _shape.DisconnectFromParent();
                return false;
            }

            _destObj = null;
            _vertexBeingMoved = -1;

            if (_shape != null)
            {
                _shape.HighlightedVertex = -1;
            }

            Dragging = false;

            return true;
        }

        /// <summary>
        /// Only drops references; a shape already added to a parent stays attached.
        /// </summary>
        public void Abort()
        {
            _shape = null;
            _destObj = null;
            _vertexBeingMoved = -1;
            Dragging = false;
        }

        public bool ValidateShape(DisplayParams dp)
        {
            if (_shape == null)
                return false;

            // The flag is cleared first so that every early return leaves the shape marked
            // invalid.
            _shape.IsValid = false;

            if (_destObj == null || Polygon.NullOrEmpty(_destPoly, 3))
                return false;

            // The shape is invalid if the polygon doesn't form a valid polygon
            Polygon shapePoly = _shape.Poly;

            if (shapePoly.Count > 2)
            {
                // Self-intersection is tested on a copy flattened into the XY plane of the shape's
                // own polygon, leaving the shape's points untouched.
                Polygon polyClone = new Polygon(shapePoly);
                Mat4 toPolyPlane = polyClone.GetFlopXYMatrix();
                polyClone.Transform(toPolyPlane);
                if (polyClone.SelfIntersect())
                {
                    return false;
                }
            }

            // No need to check destinations that are surfaces. Only check wires.
            if (!_destObj.IsA(TypeID.ExteriorSurface))
            {
                // The shape is invalid if the destination poly is empty or less than 3 points
                if (Polygon.NullOrEmpty(_destPoly, 3))
                    return false;

                // Shape points are moved into the destination polygon's plane. Three or more
                // points must form a polygon inside it within a 0.001 tolerance. With two points
                // each one is tested alone, and a single point skips both checks.
                const int MIN_POINTS_IN_POLY = 1;
                Mat4 flopXY = _destPoly.GetFlopXYMatrix();
                Polygon destCopy = new Polygon(_destPoly);
                destCopy.Transform(flopXY);

                if (shapePoly.Count > MIN_POINTS_IN_POLY)
                {
                    Polygon shapeCopy = new Polygon(shapePoly);

                    shapeCopy.Transform(flopXY);

                    // Check to see if all points are within the polygon if is has more than 2 points.
                    if (shapePoly.Count > 2)
                    {
                        if (!destCopy.IsPolyInsidePoly(shapeCopy, /*dEps*/ 0.001, false, true))
                            return false;
                    }
                    else
                    {
                        foreach (PointD pt in shapeCopy)
                        {
                            if (!destCopy.IsPtInside(pt))
                                return false;
                        }
                    }

                    // Check to see if any point off the slope
                    foreach (PointD vert in shapeCopy)
                    {
                        // After the flop transform, Z is the offset from the face's plane, so any
                        // nonzero Z means the point is off the face.
                        if (!vert.Z.EQ0())
                        {
                            // Points not on the face
                            return false;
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

        /// <summary>
        /// Returns the shape's outline in screen space with Z flattened. The DamagedAreaShape
        /// branch uses the shape's own projection; other types project each model point through the
        /// display engine.
        /// </summary>
        public Polygon GetScreenPoly(DisplayParams dp)
        {
            if (_shape?.Poly == null)
                return null;

            if (_shape.IsA(TypeID.DamagedAreaShape))
            {
                // An exterior surface requiring projecting to screen.
                Polygon projPoly = _shape.GetPolyAndProjectIfNeeded(dp);
                projPoly.SetZs(0);
                return projPoly;
            }
            else
            {
                // A roof face or wire needs to project as its coordinates may be vertical.
                Polygon modelPoly = _shape.Poly;
                Polygon screenPoly = new Polygon();

                foreach (PointD pt in modelPoly)
                {
                    PointD screenPt = dp.engine.Project(pt);
                    screenPoly.AddPoint(screenPt);
                }
                return screenPoly;
            }
        }

        /// <summary>
        /// Projects the destination outline through the helper's model-to-screen conversion rather
        /// than dp, and caches it until the next SetDestinationObject.
        /// </summary>
        public Polygon GetDestScreenPoly(DisplayParams dp)
        {
            if (_destPoly == null)
                return null;

            if (_projDestPoly != null)
                return _projDestPoly;

            _projDestPoly = new Polygon(_destPoly.Count);

            foreach (PointD destPt in _destPoly)
            {
                PointD screenPt = _primHelper.ImageInspection_ModelToScreen(destPt);
                _projDestPoly.AddPoint(screenPt);
            }
            _projDestPoly.SetZs(0);

            return _projDestPoly;
        }

        /// <summary>
        /// Returns the first screen-polygon index within eps of the point in 2D, or -1 when no
        /// vertex is within reach or there is no shape polygon.
        /// </summary>
        private int GetIndexOfVertexAtPoint(DisplayParams dp, PointD pt, double eps)
        {
            if (_shape?.Poly == null)
                return -1;

            // Ignore the Z coordinate while testing if we're over an existing vertex.
            PointD pt2D = pt.NoZ();

            // For surfaces the screen poly will include the area for stairs, railings, etc.
            Polygon screenPoly = GetScreenPoly(dp);

            if (screenPoly != null)
            {
                for (int i = 0; i < screenPoly.Count; i++)
                {
                    if (screenPoly[i].IsEqualByDistance(pt2D, eps))
                        return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// A roof face gives its face polygon and an exterior surface its own polygon; any other
        /// destination gives null, which makes ValidateShape fail.
        /// </summary>
        private Polygon CalcDestPoly()
        {
            if (_destObj == null)
                return null;

            if (_destObj.IsA(TypeID.RoofWireFace))
            {
                RoofWireFace face = (RoofWireFace)_destObj;
                return face.GetPoly();
            }
            else if (_destObj.IsA(TypeID.ExteriorSurface))
            {
                ExteriorSurface extSurf = (ExteriorSurface)_destObj;
                return extSurf.GetPolygon();
            }
            else
                return null;
        }

        #endregion Methods


        #region Private Methods

        /// <summary>
        /// The view argument is not used; the helper's inspection transform rewrites the local copy
        /// of the point, which is then returned.
        /// </summary>
        private PointD ScreenToModel(PointD screenPt, View view)
        {
            // if has hTransform  use this instead
            _primHelper.InspectionTransform(ref screenPt, true);

            return screenPt;
        }

        #endregion Private Methods
    }
}
