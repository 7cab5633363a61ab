using Newtonsoft.Json;

using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using System;
using System.Collections.Generic;

namespace Sketch.Busi
{
    /// <summary>
    /// Object Builder item
    /// </summary>
    [Serializable]
    public class ObjectBuilder : Dimensioned
    {
        //--- Private Members ---
        private uint _flags;
        /// <summary>
        /// Direction the item faces in plan; starts as the unit vector (0, 1, 0) along +Y and is
        /// copied and saved with the item.
        /// </summary>
        private PointD _orientation;

        /// <summary>
        /// ID of the room or level that holds this item; when it equals the level's own ID the item
        /// sits on the level rather than in a room.
        /// </summary>
        private SktID _containGroupID;
        private SktID _mainItemID;

        //--- Construction Methods ---
        //
        public static void AddToTypeIDs(TypeIDs typeIDs)
        {
            Dimensioned.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.ObjectBuilder);
        }

        /// <summary>
        /// Builds the type list once for the static field below, so every instance shares the same
        /// set: the Dimensioned types plus ObjectBuilder.
        /// </summary>
        private static TypeIDs InitTypeIDs()
        {
            TypeIDs types = new TypeIDs();
            AddToTypeIDs(types);
            return types;
        }

        private static readonly TypeIDs _typeIDs = InitTypeIDs();


        public ObjectBuilder(ObjectsContainer container, SktID objID) 
            : base(container, TypeID.ObjectBuilder, objID, _typeIDs)
        {
            Construct();
        }

        /// <summary>
        /// Starting state: facing +Y, no flags set (so IsValid reads true), and no main item or
        /// containing group.
        /// </summary>
        private void Construct()
        {
            _orientation = new PointD(0.0, 1.0, 0.0);
            _flags = 0;
            _mainItemID = SktID.None;
            _containGroupID = SktID.None;
        }

        //--- Simple Field Access ---
        //
        public PointD Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        public override bool IsValid
        {
            // Bit 1 of _flags stores "invalid" rather than "valid", so a zero flag word, which is
            // the default and what old files load as, means valid.
            get { return (_flags & 1) != 1; }
            set { SktMath.AssignFlag(ref _flags, 1, !value); }
        }

        public override SktID ContainGroupID
        {
            get { return _containGroupID; }
            set { _containGroupID = value; }
        }

        //--- Drawing Methods ---
        //
        public override void ElevationDisplay(DisplayParams dp) => PlanDisplay(dp);

        public override void PlanDisplay(DisplayParams dp)
        {
            // Z order 8 is set before the base draw so that whatever the base draws uses it.
            dp.engine.SetZOrder(8);
            base.PlanDisplay(dp);
        }

        public override void CameraDisplay(DisplayParams dp)
        {
        }

        //--- Copying Methods ---
        //
        //  Copy function 
        protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
        {
            // The base copy runs first and a failure stops the copy before any field here is
            // touched.
            if (!base.CopyFrom(srcObj, fixup, pPath))
                return false;

            if (!srcObj.IsA(TypeID.ObjectBuilder))
                return false;

            ObjectBuilder src = (ObjectBuilder)srcObj;

            _flags = src._flags;
            _orientation = src._orientation;

            _mainItemID = src._mainItemID;
            _containGroupID = src._containGroupID;

            // New entries are built rather than the source entries being added, because
            // ATTACH_INFO is a class; sharing them would let later attach updates on one item
            // change the other.
            _objectAttachTo.Clear();
            for (int i = 0; i < src._objectAttachTo.Count; i++)
            {
                ATTACH_INFO info = new ATTACH_INFO();
                ATTACH_INFO srcInfo = src._objectAttachTo[i];
                info.id = srcInfo.id;
                info.edge = srcInfo.edge;
                _objectAttachTo.Add(info);
            }

            _wallAttachTo.Clear();
            for (int i = 0; i < src._wallAttachTo.Count; i++)
            {
                ATTACH_INFO info = new ATTACH_INFO();
                ATTACH_INFO srcInfo = src._wallAttachTo[i];
                info.id = srcInfo.id;
                info.side = srcInfo.side;
                info.edge = srcInfo.edge;
                _wallAttachTo.Add(info);
            }
            return true;
        }

        public override void Transform(Transform transform, Base pSource)
        {
            base.Transform(transform, pSource);
        }

        //--- Hit Testing Methods ---
        //
        //  Return 0 if this object is not hit by pt, else 1 + the number of handles the pt hits
        //  Edit handle information has been enhanced to include the dimension values 
        public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
        {
            if (!CanSelect(dp))
                return 0;

            Polygon poly = this.GetGeomPoly();
            if (!poly.IsPtInside(pt))
                return 0;

            // A hit on an item attached to other objects reports 2 rather than 1, which counts as
            // one handle under the 1 + handles rule above.
            if (_objectAttachTo.Count != 0)
                return 2;
            else
                return 1;
        }

        public override int PlanSelect(DisplayParams dp, Rect rect)
        {
            if (!CanSelect(dp))
                return 0;
            if (!GetBoundingCube(dp).GetRectXY().Overlap(rect))
                return 0;
            return 1;
        }

        //  This response defines the general circumstances under which a move is sensed, i.e., clicking on the
        //  "hotspot", and also identified specific situations which may be applicable only to a sub-class
        //  object.  The default, non-meaningful response is a move
        public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
        {
            PointD hot;
            // Only the move handle is offered; its point comes from the geometry child, and a
            // missing child leaves it at the origin.
            GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out hot);

            ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, hot, true));
            return true;
        }

        //  Return a handle point (in world coords) of the specified edit handle in ehType at index ehID. 
        //  The EditHandleWrapper structure has the ability to strip the wrappers off the ehID so it
        //  can be passed directly here.  ehID defaults to NO_EH if not specified, otherwise is range 0..N-1
        //  Returns false if the ehID is not valid.
        public override bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt)
        {
            // Label handles are passed to the label; every other handle type needs the geometry
            // child and fails without it.
            if (ehType == SKT_EH_TYPE_ID.SKT_EHT_NAME_MOVE)
                return GetLabel().GetEditHandlePt(dp, ehType, ehID, out pt);

            ObjectBuilderGeom geom = this.GetGeom();
            if (geom == null)
            {
                pt = PointD.Origin;
                return false;
            }
            return geom.GetEditHandlePt(dp, ehType, ehID, out pt);
        }

        //--- Variable Methods ---
        //
        public override void FixupIDs(Fixup<SktID> fixup)
        {
            // Every stored ID must be remapped, attach lists included; a missed one would keep
            // pointing at the object in the source after a copy with new IDs.
            fixup.FixupID(ref _containGroupID);
            fixup.FixupID(ref _mainItemID);

            int numObj = _objectAttachTo.Count;
            for (int i = 0; i < numObj; i++)
                fixup.FixupID(ref _objectAttachTo[i].id);

            numObj = _wallAttachTo.Count;
            for (int i = 0; i < numObj; i++)
                fixup.FixupID(ref _wallAttachTo[i].id);

            base.FixupIDs(fixup);
        }

        //--- File In/Out ---
        //
        public override bool Read(InStream stream)
        {
            if (!base.Read(stream))
                return false;

            // Fields are read in the same order Write emits them, after the base fields.
            stream.ReadField(SketchTag.ATTR_SKT_FN_FLAGS, ref _flags);

            stream.ReadField(SketchTag.ATTR_SKT_FN_ORIENTATION, ref _orientation);
            stream.ReadField(SketchTag.ATTR_SKT_FN_CONTAIN_GROUP_ID, ref _containGroupID);
            stream.ReadField(SketchTag.ATTR_SKT_FN_MAIN_ITEM_ID, ref _mainItemID);

            return true;
        }

        public override void Write(OutStream stream)
        {
            base.Write(stream);
            stream.WriteField(SketchTag.ATTR_SKT_FN_FLAGS, _flags, false);

            stream.WriteField(SketchTag.ATTR_SKT_FN_ORIENTATION, _orientation, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_CONTAIN_GROUP_ID, _containGroupID, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_MAIN_ITEM_ID, _mainItemID, false);
        }

        //--- User Edit Methods ---
        public bool WallMovedUpdate(WallSurface pSurf)
        {
            // Only items already attached to this exact wall side follow the wall; returning false
            // tells the caller the item is not attached there.
            int edge = GetAttachedEdge(pSurf.Parent.ID, pSurf.Side);
            if (edge == -1)
                return false;

            Transform trans = new Transform();
            Polygon poly = this.GetGeomPoly();
            // A snap distance of 0 means no distance limit, so the stored edge always re-snaps if
            // it is still parallel to the surface.
            if (Snap(pSurf, poly, edge, 0.0, trans))
            {
                Transform(trans);
                ValidatePosition();
            }
            return true;
        }

        public void VertexMovedUpdate(WallSurface pSurf, int vertID)
        {
            //  currently, snapping is disabled
            ValidatePosition();
        }

        //--- Snapping Methods ---
        //
        //  Look for new snap to wall.
        //  Search each vertex of this object to see if it can snap to the surface
        public override bool SnapToWallSurface(WallSurface pSurf, Transform trans, bool forceSnap)
        {
            Polygon poly = this.GetGeomPoly();

            // The first vertex index whose side lines up with the surface wins; if none lines up,
            // any attachment to this wall is dropped.
            for (int i = 0; i < poly.Count; i++)
            {
                if (Snap(pSurf, poly, i, 0.0, trans))
                    return true;
            }
            RemoveWallAttach(pSurf.Parent.ID);
            return false;
        }

        private bool Snap(WallSurface pSurf, Polygon poly, int edge, double snapDistance, Transform trans)
        {
            LineSeg pSurfLine = pSurf.GetSurfaceLine();
            PointD wallVec = pSurfLine.GetVector();
            PointD sideVec = poly.GetSideNonNormalizedVector(edge);
            // Rotating the side by -90 degrees gives its normal; the side runs parallel to the
            // wall exactly when that normal is at right angles to the wall vector (dot product 0).
            sideVec = sideVec.RotateXYMinus90();

            PointD pt0 = poly.GetPoint(edge);
            double distance = pSurfLine.DistanceXY(pt0);

            if (sideVec.DotProduct(wallVec).EQ0())
            {
                if (snapDistance == 0.0 || distance < snapDistance)
                {
                    PointD ptSnap;
                    double param = pSurfLine.SnapPointXY(pt0, out ptSnap, 1e-6);

                    // The unit vector from the point toward its projection on the surface, times
                    // the distance, moves the point onto the surface line. For example, a point
                    // 0.3 units off the wall moves 0.3 units toward it.
                    PointD snapVec = PointD.NormalizedVector(pt0, ptSnap) * distance;

                    trans.Translate(snapVec);

                    // A projection parameter inside 0..1 means the point lands inside the wall
                    // segment. Outside that range the item is still moved, but the wall attachment
                    // is removed.
                    if (param >= 0.0 && param <= 1.0)
                        UpdateWallAttachInfo(pSurf.Parent.ID, pSurf.Side, edge);
                    else
                        RemoveWallAttach(pSurf.Parent.ID);

                    return true;
                }
            }
            return false;
        }

        //  Local structure to save attachment infomation
        private class ATTACH_INFO
        {
            public SktID id;         // The ID of the wall attached to
            public int side;            // The surface contained by the wall the door is attached to
            public uint edge;           // The edge the door is attached to
        };

        private static int FindWithID(List<ATTACH_INFO> d, SktID p1)
        {
            for (int i = 0; i < d.Count; i++)
            {
                if (p1 == d[i].id)
                    return i;
            }
            return -1;
        }

        // Objects that don't attach to walls scan attached walls to see whether they pass through the wall
        public bool IntersectsWall(Wall pWall)
        {
            // Only items placed directly on the level are checked here, and walls the item is
            // attached to never count as crossing.
            if (this._containGroupID != GetLevel().ID)
                return false;

            int wallAttachMatch = FindWithID(_wallAttachTo, pWall.ID);
            if (wallAttachMatch != -1)
                return false;

            WallSurface surf0 = pWall.GetSurface(0);
            WallSurface surf1 = pWall.GetSurface(1);

            LineSeg surface0Line = surf0.GetSurfaceLine();
            LineSeg surface1Line = surf1.GetSurfaceLine();

            Polygon poly = this.GetGeomPoly();
            UInt32 type;
            bool l1Greater;
            PointD p1;
            for (int i = 0; i < poly.Count; i++)
            {
                LineSeg line = poly.GetSide(i);

                // A type of 0 is treated as no crossing, even when IntersectsXY returns true.
                if (line.IntersectsXY(surface0Line, out type, out l1Greater, out p1) && type != 0)
                    return true;
                if (line.IntersectsXY(surface1Line, out type, out l1Greater, out p1) && type != 0)
                    return true;
            }
            return false;
        }

        // Objects that don't attach to walls scan a room polygon for overlap
        public bool RoomOverObjectValidate(Polygon roomPoly, bool strictlyInside)
        {
            // Wall-attached items and items already held by a room are skipped; otherwise a single
            // vertex inside the room polygon counts as overlap.
            if (this._wallAttachTo.Count != 0 ||
                this._containGroupID != GetLevel().ID)
                return false;

            Polygon objectPoly = this.GetGeomPoly();
            IEnumerator<PointD> enumerator = objectPoly.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (roomPoly.IsPtInside(enumerator.Current, strictlyInside))
                    return true;
            }
            return false;
        }

        //  Validate Interior and Space objects are in valid locations
        public bool ValidateISO(Level tmpLevel, Level otherLevel, bool strictlyInside, bool ignoreAttached)
        {
            // Returns true when the item is in a room and any of its vertices falls outside that
            // room's interior polygon; items on the level, or all items when ignoreAttached is
            // set, return false.
            if (ignoreAttached || this._containGroupID == GetLevel().ID)
                return false;

            tmpLevel.GetRoomInteriorPolygon(out Polygon roomPoly, _containGroupID, otherLevel, false);
            Polygon objectPoly = GetGeomPoly();

            IEnumerator<PointD> enumerator = objectPoly.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (!roomPoly.IsPtInside(enumerator.Current, strictlyInside))
                    return true;
            }
            return false;
        }

        public override bool ValidatePosition()
        {
            Base parent = this.Parent;

            // Only items whose parent is a wall surface are checked; any other parent marks the
            // item valid.
            if (!parent.IsA(TypeID.WallSurface))
            {
                IsValid = true;
                return true;
            }
            else
            {
                bool isValid = true;
                WallSurface surf = (WallSurface)parent;
                // The check runs on a clone so that rebuilding the raw surfaces does not change
                // the live wall.
                Wall wall = surf.GetWall().CloneKeepIDs<Wall>();
                wall.InitRawSurfaces();
                if (wall.IsArcedWall)
                {
                    List<Polygon> pPolys = wall.GetSurfacePolys(surf.Side);

                    foreach (Polygon poly in pPolys)
                    {
                        // An arced wall has several surface polygons, and the item must fit every
                        // one of them. On the first failure the loop stops and IsValid is set
                        // to false.
                        isValid = DoValidation(poly);
                        if (!isValid)
                            break;
                    }
                }
                else
                {
                    Polygon poly = wall.GetSurfacePoly(surf.Side);
                    isValid = DoValidation(poly);
                }

                IsValid = isValid;

                return isValid;
            }
        }

        private bool DoValidation(Polygon wallPoly)
        {
            LineSeg line = wallPoly.GetSide(0);

            Polygon objPoly = this.GetGeomPoly();

            // Both the last point and P0 must project strictly inside the first side of the wall
            // polygon (t in the open range 0..1); a point exactly at a wall end fails.
            double t0 = line.SnapTXY(objPoly.LastPoint);
            if (!(t0 > 0.0 && t0 < 1.0))
                return false;

            t0 = line.SnapTXY(objPoly.P0);
            if (!(t0 > 0.0 && t0 < 1.0))
                return false;
            return true;
        }

        public override bool GetVariableCandidates(DisplayParams dp, PointD pt,
            VariableRefs variables, bool buddy, bool defaultsOnly)
        {
            // SF is offered for default listing or buddy requests even when the point misses the
            // item.
            if ((defaultsOnly || this.PlanSelect(dp, pt) != 0) || buddy)
            {
                variables.Add(CreateVariableRef("SF"));
                return true;
            }
            return false;
        }

        //  Update the XX Attachment info
        private void UpdateObjectAttachInfo(SktID id, int edge)
        {
            ATTACH_INFO info = new ATTACH_INFO();

            int index = FindWithID(_objectAttachTo, id);
            if (index != -1)
                info = _objectAttachTo[index];
            else
                _objectAttachTo.Add(info);

            info.id = id;
            info.edge = (uint)edge;
        }

        private void RemoveObjectAttach(SktID id)
        {
            // Only the first matching entry is removed; the update methods never add a second
            // entry for the same ID.
            for (int i = 0; i < _objectAttachTo.Count; i++)
            {
                if (_objectAttachTo[i].id == id)
                {
                    _objectAttachTo.RemoveAt(i);
                    break;
                }
            }
        }

        private void UpdateWallAttachInfo(SktID wallID, int side, int edge)
        {
            ATTACH_INFO info = new ATTACH_INFO();

            // There is one entry per wall ID, so attaching the other side of the same wall
            // replaces the side and edge already stored.
            int index = FindWithID(_wallAttachTo, wallID);
            if (index != -1)
                info = _wallAttachTo[index];
            else
                _wallAttachTo.Add(info);

            info.id = wallID;
            info.side = side;
            info.edge = (uint)edge;
        }

        private void RemoveWallAttach(SktID wallID)
        {
            for (int i = 0; i < _wallAttachTo.Count; i++)
            {
                if (_wallAttachTo[i].id == wallID)
                {
                    _wallAttachTo.RemoveAt(i);
                    break;
                }
            }
        }

        private readonly List<ATTACH_INFO> _objectAttachTo = new List<ATTACH_INFO>();
        private readonly List<ATTACH_INFO> _wallAttachTo = new List<ATTACH_INFO>();

        // The ObjectBuilderGeom is the first child of type TypeID::ObjectBuilderGeom
        // Every ObjectBuilder should have one and only one
        public ObjectBuilderGeom GetGeom()
        {
            // Returns null when there is no geometry child; callers then get an empty polygon from
            // GetGeomPoly.
            return this.GetFirstChildOfType<ObjectBuilderGeom>();
        }

        public Polygon GetGeomPoly()
        {
            Polygon poly = new Polygon();
            ObjectBuilderGeom geom = GetGeom();
            if (geom != null)
                poly.Set(geom.GetControlPoints());

            return poly;
        }

        public void ClearObjectAttachData()
        {
            _objectAttachTo.Clear();
        }

        public void ClearWallAttachData()
        {
            _wallAttachTo.Clear();
        }

        //  Return TRUE if edge on a wall with given id is attached
        public bool IsEdgeAttached(SktID id, int side, int edge)
        {
            return GetAttachedEdge(id, side) == edge;
        }

        //  Return TRUE if the given edge is attached to any wall
        public bool IsEdgeAttached(int edge)
        {
            bool isAttached = false;
            for (int i = 0; i < _wallAttachTo.Count; i++)
            {
                if ((int)_wallAttachTo[i].edge == edge)
                {
                    isAttached = true;
                    break;
                }
            }

            return isAttached;
        }

        //  Return the edge that is attached to the given wall side
        //  return -1 if not attached
        public int GetAttachedEdge(SktID id, int side)
        {
            int edge = -1;

            // Matches on both wall ID and side; the first match wins.
            foreach (var attachInfo in _wallAttachTo)
            {
                if (attachInfo.id == id && attachInfo.side == side)
                {
                    edge = (int)attachInfo.edge;
                    break;
                }
            }

            return edge;
        }

        public bool IsObjectAttached(SktID id)
        {
            bool isAttached = false;
            for (int i = 0; i < _objectAttachTo.Count; i++)
            {
                if (_objectAttachTo[i].id == id)
                {
                    isAttached = true;
                    break;
                }
            }

            return isAttached;
        }

        // Check if attached to a room (though not necessarily to a level)
        public bool IsAttachedToRoom(SktID roomID)
        {
            return roomID == _containGroupID;
        }

        // Check if still attached to a surface
        public bool IsAttachedToSurface(SktID wallID, int side)
        {
            return !(GetAttachedEdge(wallID, side) == -1);
        }

        // Check if still attached to a wall
        public bool IsAttachedToWall(SktID wallID)
        {
            return (GetAttachedEdge(wallID, 0) != -1) ||
                   (GetAttachedEdge(wallID, 1) != -1);
        }
    }
}
