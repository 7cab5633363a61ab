using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
    /// <summary>
    /// A junction of two or more walls on a level.
    /// </summary>
    [Serializable]
    public class LevelVertex : Base
    {
        #region Constructors (1)

        /// <summary>
        /// Wall ids start empty and are filled by AddWallID, Read or CopyFrom.
        /// </summary>
        public LevelVertex(ObjectsContainer container, SktID objID)
            : base(container, TypeID.LevelVertex, objID, _typeIDs)
        {
        }

        /// <summary>
        /// Adds the type ids.
        /// </summary>
        /// <param name="typeIDs">The type i ds.</param>
        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            typeIDs.Add(TypeID.LevelVertex);
        }

        #endregion Constructors


        #region Variables (3) 

        /// <summary>
		/// The type ids.
		/// </summary>
		private static readonly TypeIDs _typeIDs = InitTypeIDs();

        /// <summary>
        /// Array of the SktIds of the walls connected to this vertex
        /// </summary>
        private readonly SktIDs _ids = new SktIDs(new SktID[] { });

        /// <summary>
        /// Description of the Point in Model coordinates.
        /// </summary>
        private PointD _point;

        #endregion Variables


        #region Properties (4) 

        /// <summary>
        /// Gets or sets the point.
        /// </summary>
        /// <value>The point.</value>
        public PointD Point
        {
            get
            {
                return _point;
            }
            set
            {
                _point = value;
            }
        }

        /// <summary>
        /// Gets the X.
        /// </summary>
        /// <value>The X.</value>
        public double X
        {
            get
            {
                return _point.X;
            }
        }

        /// <summary>
        /// Gets the Y.
        /// </summary>
        /// <value>The Y.</value>
        public double Y
        {
            get
            {
                return _point.Y;
            }
        }

        /// <summary>
        /// Gets the Z.
        /// </summary>
        /// <value>The Z.</value>
        public double Z
        {
            get
            {
                return _point.Z;
            }
        }


        #endregion Properties


        #region Methods (43) 

        // Public Methods (29) 

        /// <summary>
		/// Gets the angular measurement.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="pt">The pt.</param>
		/// <param name="vec">The vec.</param>
		/// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
		public override bool GetAngularMeasurement(MSR_TYPE id, out PointD pt, out PointD vec)
        {
            // The measurement id is used directly as an index into the wall list.
            WallBase wallBase = GetWall((int)id);
            if (wallBase != null)
            {
                vec = wallBase.GetNormalizedVectorFromEnd(ID);
                pt = Point;
                return true;
            }

            pt = vec = PointD.Origin;
            return false;
        }

        /// <summary>
        /// Gets the edit handle info.
        /// </summary>
        public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
        {
            ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, _point));
            return true;
        }

        /// <summary>
        /// Gets the edit handle point.
        /// </summary>
        /// <param name="ehType">Type of the eh.</param>
        /// <param name="ehID">The eh ID.</param>
        /// <param name="pt">The handle point.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public override bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType,
            int ehID, out PointD pt)
        {
            pt = _point;
            return true;
        }

        /// <summary>
        /// Determines whether this instance [can select] the specified display params.
        /// </summary>
        /// <param name="dp">The display params.</param>
        /// <returns>
        /// 	<c>true</c> if this instance [can select] the specified display params; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanSelect(DisplayParams dp)
        {
            if (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
            {
                return false;
            }

            // Only the first wall's type decides the type-specific checks below.
            WallBase wallBase = GetWall(0);
            if (wallBase != null)
            {
                if (wallBase.IsA(TypeID.SectorWall))
                {
                    if (dp.view.Type == View.ViewType.Plan && wallBase.IsOnWall())
                    {
                        return false;
                    }
                }
                if (!IsSelectable() || dp.view.Type == View.ViewType.Elevation || dp.view.IsDisplayFlagOn(DisplayFlags.VIEW_UNSET))
                {
                    return false;
                }
                if (wallBase.IsA(TypeID.SectorWall))
                {
                    // Which selective-view flags apply depends on the first wall's type:
                    // SectorWall uses 128 and 64, RoofWall uses 2 and 1, and Wall uses 8 and 4.
                    if (IsSelectiveViewFlagOn(128u, dp.view) || IsSelectiveViewFlagOn(64u, dp.view))
                    {
                        return false;
                    }
                }
                if (wallBase.IsA(TypeID.RoofWall))
                {
                    if (IsSelectiveViewFlagOn(2u, dp.view) || IsSelectiveViewFlagOn(1u, dp.view))
                    {
                        return false;
                    }
                }
                if (wallBase.IsA(TypeID.Wall) && (IsSelectiveViewFlagOn(8u, dp.view) || IsSelectiveViewFlagOn(4u, dp.view)))
                {
                    return false;
                }
            }

            // The vertex is selectable if any wall is visible under selective-view flag 0. With no
            // resolvable walls it is selectable.
            bool anyWall = false;
            foreach (Wall wall in GetWalls())
            {
                anyWall = true;
                if (!wall.IsSelectiveViewFlagOn(0u, dp.view))
                {
                    return true;
                }
            }
            return !anyWall;
        }

        /// <summary>
		/// Draws this instance in plan.
		/// </summary>
		/// <param name="dp">The dp.</param>
		public override void PlanDisplay(DisplayParams dp)
        {
            // In tablet mode the connected walls are drawn instead.
            if (SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.WALL_CAMERADISPLAY_TABLET_LEVEL_VERTICE))
            {
                foreach (Wall wall in GetWalls())
                {
                    wall.PlanDisplay(dp);
                }
            }
            else if (!SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.WALL_CAMERADISPLAY_HIDE_VERTE))
            {
                // Corner marks are drawn on their own z-order layer.
                dp.engine.SetZOrder((int)DrawingProps.LEVEL_VERTEX);

                WallBase wallBase = GetWall(0);

                // Sector-wall vertices get no cross mark.
                if (wallBase != null && !wallBase.IsA(TypeID.SectorWall))
                {
                    // Only render the cross hairs if zoomed in close enough
                    if (wallBase != null && SktMath.DoubleGT(dp.view.GetZoom(), 4))
                    {
                        // Not highlighted
                        DrawingProps dpHighlight = DrawingProps.LEVEL_VERTEX;

                        if (CanSelect(dp))
                        {
                            dpHighlight = DrawingProps.SELECT_TARGET;
                        }

                        StandardSetDrawProps(dp, dpHighlight, out RenderFillType fillType);

                        // Draw a cross at the vertex in model space.
                        PointD start = new PointD(_point.X - 127.0, _point.Y, _point.Z);
                        PointD end = new PointD(_point.X + 127.0, _point.Y, _point.Z);

                        dp.engine.Line(start, end);

                        start = new PointD(_point.X, _point.Y + 127.0, _point.Z);
                        end = new PointD(_point.X, _point.Y - 127.0, _point.Z);

                        dp.engine.Line(start, end);
                    }
                }
            }
        }

        public override int PlanSelect(DisplayParams dp,
            PointD pt,
            SelectionRecord record = null)
        {
            if (!CanSelect(dp))
            {
                return 0;
            }

            // must be consistent with this calculatio in SelObjs()
            double distValue = dp.view.GetSelectionDistance();
            // Tablet mode doubles the pick radius. For example, a radius of 10 becomes 20.
            if (SysCore.GetUserPrefs(Manager.StateVars).TabletMode)
            {
                // Easier to select lines on a tablet. This is checked elsewhere
                // too. Just be consistent.
                distValue *= 2;
            }

            // The distance is measured in the plan only, so vertex Z is ignored.
            double distValue2 = pt.Distance2D(_point);
            if (distValue2 < distValue)
            {
                record?.SetAsLinearDistance(distValue2, false);
                return 1;
            }
            return 0;
        }

        public override int PlanSelect(DisplayParams dp, Rect rect)
        {
            if (!CanSelect(dp))
            {
                return 0;
            }

            if (!rect.PointIn(_point))
            {
                return 0;
            }
            return 1;
        }

        public override bool Read(InStream stream)
        {
            if (!base.Read(stream))
            {
                return false;
            }

            stream.ReadField(SketchTag.ATTR_SKT_FN_VERTEX, ref _point);
            // Reads into the existing readonly list instead of replacing it.
            stream.ReadField(SketchTag.ATTR_SKT_FN_WALL_IDS, _ids);
            return true;
        }

        public void AddWallID(SktID newWall)
        {
            _ids.Add(newWall);
        }

        /// <summary>
		/// Get the wall counts.
		/// </summary>
		public int Count
        {
            get
            {
                return _ids.Count;
            }
        }

        /// <summary>
        /// Gets the index of a wall ID.
        /// </summary>
        /// <param name="srchID">The wall ID.</param>
        /// <returns>The index, or -1 if not found.</returns>
        public int GetWallIndex(SktID srchID)
        {
            return _ids.IndexOf(srchID);
        }

        /// <summary>
        /// Fixups the IDs.
        /// </summary>
        /// <param name="fixup">The fixup.</param>
        public override void FixupIDs(Fixup<SktID> fixup)
        {
            // Remaps the connected-wall ids during copy or merge, before the base fixups.
            fixup.FixupIDs(_ids);
            base.FixupIDs(fixup);
        }
        /// <summary>	
		/// Gets the adjacent wall id.
		/// </summary>
		/// <param name="wallID">The wall ID.</param>
		/// <param name="adjID">The adj ID.</param>
		/// <param name="vertID">The vert ID.</param>
		/// <param name="ccw">if set to <c>true</c> [CCW].</param>
		public void GetAdjacentWallID(SktID wallID, out SktID adjID, out SktID vertID,
                                      bool ccw)
        {
            GetAdjacentWallID(wallID, out adjID, out vertID, ccw, null);
        }

        /// <summary>
        /// Gets the adjacent wall ID. We take into account zero length walls,
        /// but we look only at walls in the parameter filter.
        /// </summary>
        /// <param name="wallID">Identifier for the wall.</param>
        /// <param name="adjID">Identifier for the adj.</param>
        /// <param name="vertID">Identifier for the vert.</param>
        /// <param name="ccw">true to make counter-clockwise search attempts</param>
        /// <param name="pFilter">Specifies the filter for looking for walls.</param>
        public void GetAdjacentWallID(SktID wallID, out SktID adjID, out SktID vertID,
            bool ccw, SktIDs pFilter)
        {
            // All adjacent-wall lookups currently go through this implementation.
            GetAdjacentWallID_OLD(wallID, out adjID, out vertID, ccw, pFilter);
        }

        /// <summary>
        /// Early attempt to properly find adjacent walls in the face of maybe walls, which
        /// can give us zero length walls when they are the only walls connect to a vertex.
        /// Keep around for awhile, because we're hoping for subtle reasons to fail.
        /// </summary>
        /// <param name="wallID">Identifier for the wall.</param>
        /// <param name="adjID">Identifier for the adj.</param>
        /// <param name="vertID">Identifier for the vert.</param>
        /// <param name="ccw">If true, counter-clockwise.</param>
        /// <param name="pFilter">Specifies the filter for looking for walls.</param>
        public void GetAdjacentWallID_OLD(SktID wallID, out SktID adjID, out SktID vertID,
            bool ccw, SktIDs pFilter)
        {
            // If the wall cannot be resolved, or no candidate wins, both outputs stay default.
            adjID = default(SktID);
            vertID = default(SktID);
            Wall wall = GetByID<Wall>(wallID);
            if (wall == null)
            {
                return;
            }

            // Determine start angle.  We should always find an adjacent wall,
            // even if we have to go all the way around.
            PointD vec = wall.GetWallVertexTangentVec(wall.GetEnd(ID));
            // SortValue maps a direction to a monotonic value on [0,4). Each candidate is measured
            // relative to this wall's tangent.
            double dSortVal = vec.SortValue();
            // The starting best value for ccw is 4, the largest possible offset, so any smaller
            // angle wins. Otherwise it starts at 0 and larger values win.
            double bestSortVal = ccw ? 4 : 0;

            foreach (Wall nextWall in GetWalls())
            {
                SktID nextID = nextWall.ID;
                if (nextID == wallID)
                {
                    continue;
                }

                if (pFilter != null)
                {
                    if (!pFilter.Contains(nextID))
                    {
                        continue;
                    }
                }

                PointD nextVec = nextWall.GetWallVertexTangentVec(nextWall.GetEnd(ID));
                if (nextVec.IsZero())
                {
                    // Cannot take angle of zero length wall. Search ahead  from other
                    // end of zero length wall.
                    int detectZero = nextWall.GetEnd(ID).Other();
                    LevelVertex nextVertNext = nextWall.GetVertex(detectZero);
                    // The recursive call cannot update bestSortVal here, because best is passed by
                    // value. A later candidate at this vertex can still replace what the recursion
                    // found.
                    nextVertNext?.GetAdjacentWallID_OLD(vec, ref adjID, ref vertID, ccw,
                        bestSortVal, pFilter);
                    continue;
                }

                // Normal case
                double nextSortVal = nextVec.SortValue() - dSortVal;

                // Compensate for popping over to wall on opposite side of quadrant 1
                if (SktMathExt.LT0(nextSortVal, 1e-05))
                {
                    nextSortVal += 4;
                }
                if (ccw ? SktMathExt.LT(nextSortVal, bestSortVal, 1e-05) :
                          SktMathExt.GT(nextSortVal, bestSortVal, 1e-05))
                {
                    bestSortVal = nextSortVal;
                    adjID = nextID;
                    vertID = ID;
                }
            }
        }

        /// <summary>
        /// Gets the adjacent wall ID.
        /// </summary>
        /// <param name="vec">[in,out] The vec.</param>
        /// <param name="adjID">[in,out] Identifier for the adj.</param>
        /// <param name="vertID">[in,out] Identifier for the vert.</param>
        /// <param name="ccw">if set to <c>true</c> to search counter-clockwise.</param>
        /// <param name="best">The Sort$ value of the vector that the caller seeks to beat.</param>
        /// <param name="pFilter">Filter to apply.</param>   
        public void GetAdjacentWallID_OLD(PointD vec, ref SktID adjID, ref SktID vertID, 
            bool ccw, double best,  SktIDs pFilter)
        {
            double dSortVal = vec.SortValue();
            // This overload does not skip the original wall, and it does not recurse into further
            // zero-length walls.
            foreach (SktID nextID in _ids)
            {
                Wall nextWall = GetByID<Wall>(nextID);
                if (nextWall == null)
                {
                    continue;
                }

                if (pFilter != null)
                {
                    if (!pFilter.Contains(nextID))
                    {
                        continue;
                    }
                }

                PointD nextVec = nextWall.GetWallVertexTangentVec(nextWall.GetEnd(ID));
                if (nextVec.IsZero())
                {
                    continue;
                }

                double nextSortVal = nextVec.SortValue() - dSortVal;

                // Compensate for popping over to wall on opposite side of quadrant 1
                if (SktMathExt.LT0(nextSortVal, 1e-05))
                {
                    nextSortVal += 4;
                }
                if (ccw ? SktMathExt.LT(nextSortVal, best, 1e-05) :
                          SktMathExt.GT(nextSortVal, best, 1e-05))
                {
                    best = nextSortVal;
                    adjID = nextID;
                    // vertID reports the far vertex, the one where the winning wall was found.
                    vertID = ID;
                }
            }
        }

        /// <summary>
        /// Gets the connecting wall.
        /// </summary>
        /// <param name="otherVert">The other vertex.</param>
        public SktID GetConnectingWall(LevelVertex otherVert)
        {
            // Returns the first wall id of otherVert that this vertex also holds, or default if
            // none is shared.
            int i2 = otherVert.Count;
            for (int j = 0; j < i2; j++)
            {
                SktID id = otherVert.GetWallID(j);
                if (ContainsWall(id))
                {
                    return id;
                }
            }

            return default(SktID);
        }

        /// <summary>
        /// Returns true if connected to any wall that is on-wall.
        /// </summary>
        public bool IsConnectedToWallOnWall()
        {
            foreach (Wall nextWall in GetWalls())
            {
                if (nextWall.IsOnWall())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true. if we are attached to only free walls.
        /// </summary>
        public bool IsOnlyConnectedToFreeWall()
        {
            bool any = false;
            foreach (Wall nextWall in GetWalls())
            {
                if (!nextWall.IsFreeStanding())
                {
                    return false;
                }
                any = true;
            }
            // A vertex with no resolvable walls returns false.
            return any;
        }

        /// <summary>
        /// Returns true if we are connected to a sector wall that is not in our
        /// group.
        /// </summary>
        public bool IsConnectedToSectorWallInRoom()
        {
            SktID ourID = this.GetLevel().ID;
            foreach (Wall nextWall in GetWalls())
            {
                if (nextWall.IsA(TypeID.SectorWall, false))
                {
                    // This compares the wall's group id against the vertex's level id.
                    if (nextWall.GetGroup().ID != ourID)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sets wall ID.
        /// </summary>
        /// <param name="index">Zero-based index of the.</param>
        /// <param name="newWall">new wall.</param>
        public void SetWallID(int index, SktID newWall)
        {
            _ids.SetID(index, newWall);
        }


        /// <summary>
        /// Determines whether the vertex contains a given wall
        /// </summary>
        public bool ContainsWall(SktID srchID)
        {
            if (_ids.IndexOf(srchID) != -1)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Gets the wall at the given index.
        /// </summary>
        public WallBase GetWall(int index)
        {
            // When the list is not empty, the index is not range-checked.
            if (_ids.Count > 0)
            {
                return GetByID<WallBase>(_ids[index]);
            }
            return null;
        }
        /// <summary>
        /// Gets the wall ID at the given index.
        /// </summary>
        /// <param name="index">The index.</param>
        public SktID GetWallID(int index)
        {
            // Only the upper bound is checked, so a negative index is not guarded.
            if (index < _ids.Count)
            {
                return _ids[index];
            }
            return default(SktID);
        }

        public void ReplaceWallID(SktID oldID, SktID newID)
        {
            int i = _ids.IndexOf(oldID);
            if (i >= 0)
            {
                _ids.SetID(i, newID);
            }
        }

        /// <summary>
        /// Removes the wall ID.
        /// </summary>
        /// <param name="id">The wall ID.</param>
        public void RemoveWallID(SktID id)
        {
            _ids.RemoveID(id);
        }

        /// <summary>
        /// Filters the ids.
        /// </summary>
        /// <param name="inFilter">The in filter.</param>
        /// <returns>References.</returns>
        public Sketch.Sys.SktIDs FilterIDs(Sketch.Sys.SktIDs inFilter)
        {
            // Returns the ids that are not in inFilter. A null filter gives an empty result, not
            // every id.
            Sketch.Sys.SktIDs rtn = new Sketch.Sys.SktIDs(new SktID[] { });
            if (inFilter != null)
            {
                foreach (SktID next in _ids)
                {
                    if (!inFilter.Contains(next))
                    {
                        rtn.Add(next);
                    }
                }
            }
            return rtn;
        }

        /// <summary>
        /// Gets the walls.
        /// </summary>
        /// <returns>The walls.</returns>
        public IEnumerable<Wall> GetWalls()
        {
            // Ids that no longer resolve to a Wall are skipped silently, so Count can exceed the
            // number yielded.
            foreach (SktID nextID in _ids)
            {
                Wall wall = GetByID<Wall>(nextID);
                if (wall != null)
                {
                    yield return wall;
                }
            }
        }

        public void SetWallsDirty()
        {
            // Mark all associated walls as dirty so that their connecting walls will be updated on next view refresh
            foreach (Wall nextWall in GetWalls())
            {
                nextWall.Dirty = true;
            }
        }

        public SktIDs GetWallIDs()
        {
            // Returns a new list, so callers changing it do not alter this vertex.
            return new SktIDs(_ids);
        }

        /// <summary>
        /// Write the instance to the stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public override void Write(OutStream stream)
        {
            base.Write(stream);
            stream.WriteField(SketchTag.ATTR_SKT_FN_VERTEX, _point, true);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WALL_IDS, _ids, true);
        }

        /// <summary>
        /// Includes in file infomat write.
        /// </summary>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public override bool IncludeInFIFWrite()
        {
            return true;
        }

        /// <summary>
        /// Transforms the specified transform.
        /// </summary>
        /// <param name="transform">The transform.</param>
        /// <param name="pSource">The source.</param>
        public override void Transform(Transform transform, Base pSource)
        {
            // With a source, the source's point is transformed, which makes repeated transforms
            // from the same source idempotent.
            if (pSource != null)
            {
                LevelVertex pSrc = (LevelVertex)pSource;
                _point = pSrc._point;
            }

            _point = transform.Matrix.Transform(_point);

            base.Transform(transform, pSource);
        }

        // Protected Methods (2) 

        /// <summary>
        /// Copies from.
        /// </summary>
        /// <param name="srcObj">The source obj.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
        {
            if (!base.CopyFrom(srcObj, fixup, pPath))
            {
                return false;
            }

            if (!srcObj.IsA(TypeID.LevelVertex))
            {
                return false;
            }
            LevelVertex vertObj = (LevelVertex)srcObj;

            // Copies the ids without fixing them up. FixupIDs remaps them afterwards.
            _ids.CopyFrom(vertObj._ids);
            _point = vertObj._point;
            return true;
        }

        // Private Methods (3) 

        /// <summary>
		/// Initializes the type ids.
		/// </summary>
		/// <returns>
		/// The type ids.
		/// </returns>
		private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);

            return typeIDs;
        }

        bool IsSelectable()
        {
            // Indexes _ids[0] without a count check.
            Wall wall = GetByID<Wall>(_ids[0]);
            if (wall != null)
            {
                // Uses the room on side 0 if it is valid, otherwise side 1. The vertex is
                // selectable when that room is missing or allows vertex moves.
                int end = wall.Room0.IsValid() ? 0 : 1;
                Sketch.Busi.Room room = GetByID<Sketch.Busi.Room>(wall.GetRoomID(end));
                return room == null || room.CanMoveVertices();
            }
            return false;
        }

        #endregion Methods
    }
}
