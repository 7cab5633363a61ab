/*
 * Supplies the shared state and geometry for interactive tools that place objects on 3D surfaces:
 * a dragged or hovered object, an accumulated rotation, a cached floor level, 3D measurements and
 * paste information. Subclasses implement hovering, temporary drawing and placement. They call
 * GetLocalAxis to find a surface's plane and Transform to move point sets onto it. Validate and
 * IsValidType check candidates against GetValidTypes. When pasting, PopulateNamespaces must fill
 * the name and code namespaces before PasteItemsMakeNamesUnique consumes them together with the
 * items that LoadPasteInfo collected.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;


namespace Sketch.Busi {
	[Serializable]
    public abstract class Place3D : Measurable {
        protected readonly Document _document;
        protected ScopePrim _scopePrim;
        protected bool _lastPosValid;
        protected Base _dragObj;
        /// <summary>
        /// GetNormal uses the drag object when one is set and falls back to this hover object
        /// otherwise.
        /// </summary>
        protected Base _hoverObj;
        protected WOPTypeID _wopType;
        protected Measurements _measurements3d;
        /// <summary>
        /// Accumulated by Rotate and applied in Transform as a spin about the target normal, after
        /// the surface tilt.
        /// </summary>
        protected Angle.Turn _rotation;
        protected bool _isMove;
        protected Level _floorLevel;
        protected bool _allowPlaceOnLevel;
        /// <summary>
        /// Filled by LoadPasteInfo and replayed by PasteItemsMakeNamesUnique once the
        /// source-to-destination translations are known.
        /// </summary>
        protected LineItemPasteInfo _itemPasteInfo;
        protected Boolean _shift;
        /// <summary>
        /// Cleared and refilled by PopulateNamespaces, then read by PasteItemsMakeNamesUnique, so
        /// that order of calls is required.
        /// </summary>
        Namespace names = new Namespace();
        Namespace codes = new Namespace();

        protected Place3D(Document document) {
            _document = document;
            _lastPosValid = true;
            _wopType = WOPTypeID.SKT_WOP_NONE;
            _rotation = Angle.Turn.Zero;
            _isMove = false;
            _measurements3d = new Measurements();
            _itemPasteInfo = document.Manager.CreateTempObject<LineItemPasteInfo>();
            _floorLevel = null;
            _allowPlaceOnLevel = false;
        }

        public ScopePrim ScopePrimitive {
            get { return _scopePrim; }
            set { _scopePrim = value; }
        }

        public bool LastPosValid {
            get { return _lastPosValid; }
            set { _lastPosValid = value; }
        }

        public virtual Base DragObject {
            get { return _dragObj; }
            set { _dragObj = value; }
        }

        public WOPTypeID WopType {
            get { return _wopType; }
        }

        public bool AllowPlaceOnLevel {
            get { return _allowPlaceOnLevel; }
            set { _allowPlaceOnLevel = value; }
        }
        public bool ShiftKey { get { return _shift; } set { _shift = value; } }

        /// <summary>
        /// Returns the cached level while it is non-null; otherwise it scans the visible levels of
        /// the internal working view for the lowest floor elevation. A missing view returns null
        /// and leaves the cache empty, so the next call tries again.
        /// </summary>
        public Level FindFloorLevel() {
            if (_floorLevel == null)
            {
                View view = _document.GetView("--Internal Working View--");
                if (view == null) {
                    return null;
                }
                foreach (Level level in view.GetVisibleLevels())
                {
                    // The comparison is strict, so when two levels share the lowest elevation the
                    // first one visited is kept.
                    if (_floorLevel == null || level.FloorElev < _floorLevel.FloorElev) {
                        _floorLevel = level;
                    }
                }
            }
            return _floorLevel;
        }
        /// <summary>
        /// Only Z changes: with a floor at elevation 0, (10, 20, 5) becomes (10, 20, 0); with no
        /// floor level the point is returned unchanged.
        /// </summary>
        public PointD SnapToFloor(PointD pt) {
            FindFloorLevel();
            if (_floorLevel == null) {
                return pt;
            }
            return pt.SetZ(_floorLevel.FloorElev);
        }
        public virtual TypeIDs GetValidTypes() { return new TypeIDs(); } // empty: any type, for the kinds that name none

        public abstract Base Place(DisplayParams dp, Base cand, bool withItem, out bool needsClearSelection);

        public abstract void DisplayTemp(DisplayParams dp);

        public abstract void DoHover(DisplayParams dp, Base pCand, PointD startPt, PointD endPt);

        public Measurements GetCurrMeasurements3d() {
            return _measurements3d;
        }
        /// <summary>
        /// Only the normal is kept; the up, right and polygon outputs of GetLocalAxis are
        /// discarded.
        /// </summary>
        public void GetNormal(DisplayParams dp, out PointD normal) {
            Base pObj = _dragObj != null ? _dragObj : _hoverObj;
            PointD up, right;
            Polygon poly;
            GetLocalAxis(dp, pObj, out normal, out up, out right, out poly);
        }
        /// <summary>
        /// The measurement list is rebuilt from scratch on each call, and Update runs only when the
        /// subclass's GetMeasurements reports success.
        /// </summary>
        protected void GetMeasurements(DisplayParams dp, Base cand) {
            _measurements3d.Clear();
            if (GetMeasurements(_measurements3d, 0, true)) {
                _measurements3d.Update();
            }
        }

        public virtual void Rotate(Angle.Turn angle) {
            _rotation += angle;
        }
        public abstract Boolean ShouldDisplayMeasurements();
        /// <summary>
        /// An empty list from GetValidTypes accepts any non-null object; otherwise the object must
        /// be one of the listed types.
        /// </summary>
        protected Boolean IsValidType(Base pObj) {
            if (pObj == null) {
                return false;
            }
            TypeIDs overrideDefault = GetValidTypes();
            return pObj.IsOneOf(overrideDefault, true) || overrideDefault.IsEmpty();
        }
        /// <summary>
        /// With no drag object every candidate passes, so the type check only applies during a
        /// drag.
        /// </summary>
        protected virtual bool Validate(Base pObj) {
            return _dragObj == null || IsValidType(pObj);
        }
        /// <summary>
        /// Get the plane of an object.
        /// </summary>
        public static void GetLocalAxis(DisplayParams dp, Base pCand, out PointD normal, out PointD up, out PointD right, out Polygon poly) {
            // These XY-plane defaults are what callers get for a null candidate or when no polygon
            // is found.
            normal = new PointD(0, 0, 1);
            up = new PointD(0, 1, 0);
            right = new PointD(1, 0, 0);
            poly = new Polygon();
            if (pCand == null) {
                return;
            }
            // Each candidate type supplies its outline differently. Roof faces and wire faces are
            // flattened to their lowest Z before the axes are computed.
            if (pCand.IsA(TypeID.Sector)) {
                Sector sector = (Sector)pCand;
                poly = sector.GetSlopedPoly();
            } else if (pCand.IsA(TypeID.Roof2)) {
                Roof2 roof = (Roof2)pCand;
                SktFaceID face = roof.GetSelectedFace();
                if (face.IsValid()) {
                    roof.GetFacePolygon(face, poly);
                    double min_z = poly.GetMinZ();
                    poly.SetZs(min_z);
                }
            } else if (pCand.IsA(TypeID.RoofWall)) {
                Polygons polys = ((RoofWall)pCand).GetPolys();
                if (polys.Count != 0) {
                    poly = new Polygon(polys[0]);
                }
            } else if (pCand.IsA(TypeID.RoofWireFace)) {
                poly = ((RoofWireFace)pCand).Polygon3D();
                double min_z = poly.GetMinZ();
                poly.SetZs(min_z);
            } else if (pCand is IHasPolygon) {
                poly = ((IHasPolygon)pCand).GetPolygon();
            }
            // Winding is made positive in XY before the normal is taken, and then the normal is
            // turned toward the camera.
            if (poly.Count > 0) {
                if (poly.WindingXY() < 0) {
                    poly.Reverse();
                }
                normal = poly.GetSurfaceNormal();
                poly.GetLocalAxis(out up, out right);
                PointD start, to, up_vec, normalized_vec;
                dp.view.GetCamera(out start, out to, out up_vec);
                normalized_vec = PointD.NormalizedVector(start, to);
                // A positive dot product with the view direction means the normal points away from
                // the viewer, so the normal and right axes are both negated together to keep the
                // frame consistent.
                if (normalized_vec.DotProduct(normal) > 0) {
                    normal = -normal;
                    right = -right;
                }
            }
        }
        /// <summary>
        /// Transform the set of points, pts, so it is placed at newPt, 
        /// be rotated to lie in the plane specified by newNormal, which was
        /// original perpendicular to origNormal.
        /// The offset should be normalized.
        /// NOTE: the input pts are replaced by the transformed pts.
        /// </summary>
        protected void Transform(GeomD pts, PointD newPt, PointD newNormal, PointD origNormal) {
            // Both normals are normalized so that the dot product below is the cosine of the angle
            // between them.
            newNormal = newNormal.Normalize();
            origNormal = origNormal.Normalize();
            PointD rightv;
            double angle = 0;
            // For parallel or opposite normals the cross product gives no usable axis, so the
            // angle stays 0 and only the user rotation is applied.
            if (newNormal.IsEqualOrOpposite(origNormal)) {
                rightv = origNormal;
            } else {
                rightv = PointD.CrossProduct(newNormal, origNormal);
                if (rightv.IsZero()) {
                    rightv = origNormal;
                }
                // For example, unit normals with a dot product of 0.5 give acos 0.5, which is 60
                // degrees of tilt about the cross-product axis.
                angle = Angle.RadToDeg(Math.Acos(newNormal.DotProduct(origNormal)));
            }
            // Center the bounding cube around 0, rotate it into position, then move it.
            BoundingCube bound = pts.GetBoundingCube();
            Transform trans = new Transform();
            PointD cent_neg = -bound.CenterPoint;
            trans.Translate(cent_neg);
            // The order is: centre at the origin, tilt from the original plane to the new one,
            // spin by the accumulated rotation about the new normal, then move to newPt.
            trans.Rotate(-Angle.ToTurnDegrees(angle), rightv);
            trans.Rotate(_rotation, newNormal);
            trans.Translate(newPt);
            pts.Transform(trans);
        }
        /// <summary>
        /// Gathers the paste items for the dimensioned object into the shared paste info before
        /// RemoveItems runs on that object, so the items are captured first.
        /// </summary>
        protected void LoadPasteInfo(Dimensioned dim) {
            List<ISketchTransferItemDoc> items = new List<ISketchTransferItemDoc>();
            Copy copyDim = new Copy(dim);
            copyDim.FillPasteItems(dim, dim.SketchType, false, _isMove, items);
            _itemPasteInfo.AddRange(items);
            LineItemPasteInfo.RemoveItems(dim, -1);
        }
        /// <summary>
        /// An exterior level draws names and codes from every level. Any other level uses itself
        /// plus the first exterior level found in document order.
        /// </summary>
        protected void PopulateNamespaces(Level level) {
            names.Clear();
            codes.Clear();
            // Validation is turned off only for the names namespace; codes keep their own setting.
            names.SetValidation(false);
            IEnumerable<Level> levels;
            if (level.IsExteriorLevel) {
                levels = _document.GetAllLevels();
            } else {
                Levels localLevels = new Levels();
                localLevels.Add(level);
                IEnumerable<Level> allLevels = _document.GetAllLevels();
                foreach (Level allLevel in allLevels) {
                    if (allLevel.IsExteriorLevel) {
                        localLevels.Add(allLevel);
                        break;
                    }
                }
                levels = localLevels;
            }
            foreach (Level level1 in levels) {
                level1.GetDimensionedNamesAndCodes(names, codes, null);
            }
        }
        /// <summary>
        /// Registers the source and destination pair with the destination's level, using the
        /// namespaces from PopulateNamespaces. It collects dimension translations that are used to
        /// paste the stored items.
        /// </summary>
        protected void PasteItemsMakeNamesUnique(Dimensioned scrObj, Dimensioned destObj) {
            Dictionary<Dimensioned, Dimensioned> dimTranslations = new Dictionary<Dimensioned, Dimensioned>();
            destObj.GetLevel().AddSrcDestPasteInfo(names, codes, scrObj, destObj, dimTranslations, null);
            // The stored paste items are applied only when the document's feature flag 0 is set;
            // otherwise only the name and code registration happens.
            if (_document.GetFeatureFlag(0u)) {
                _itemPasteInfo.PasteItems(_document, dimTranslations);
            }
        }
    }
}
