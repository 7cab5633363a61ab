namespace Sketch.Busi
{
    using System;
    using Sketch.CoreEnumerations;

    /// <summary>
    /// A horizontal reference slice at a storey's elevation. It keeps its base height as an offset
    /// from the level floor, a joist depth, and the roof-wall and exterior-surface crossings found
    /// by UpdateIntersections.
    /// </summary>
    public class LevelSlice : Sector
    {
        #region Constructors (3)

        /// <summary>
        /// Defaults are set on every construction. Label and name are only set for new objects, so
        /// a file being read keeps its stored values.
        /// </summary>
        public LevelSlice(ObjectsContainer container, SktID objID)
            : base(container, TypeID.LevelSlice, objID, _typeIDs)
        {
            IsRefObject = true;
            AutoStretch = false;
            SymbolID = (-1);
            _cachedElevation = null;
            // New slices store BaseHeight as an offset. Read may overwrite this flag with false,
            // which the BaseHeight getter then converts on first access.
            _baseHeightIsAnOffset = true;

            if (!container.IsReading)
            {
                ShowLabel = true;
                Name = "LevelSlice1";
            }
        }

        /// <summary>
        /// Chains to Sector so IsA checks on a LevelSlice also match every Sector type.
        /// </summary>
        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            Sector.AddToTypeIDs(typeIDs);

            typeIDs.Add(TypeID.LevelSlice);
        }
        

        #endregion Constructors


        #region Variables (7) 

        private static readonly TypeIDs _typeIDs = InitTypeIDs();

        private readonly Sketch.Sys.LineSegs _intersectSegs = new Sketch.Sys.LineSegs();
        private readonly RoofWalls _intersectWalls = new RoofWalls();
        private readonly ExteriorSurfaces _intersectExtWalls = new ExteriorSurfaces();

        /// <summary>
        /// True if the base height is stored as an offset from level
        /// elevation.
        /// </summary>
        private bool _baseHeightIsAnOffset;
        private double _joistHeight;
        private bool _isBaseElevationSlice;

        /// <summary>
        /// For backward compatibility, we cache the elevation, so we don't
        /// break all of the APIs that expect a LevelSlice to have an
        /// elevation property, but derive it from the level whenever we're
        /// asked for it. But we need to be notified when the offset changes.
        /// </summary>
        private double? _cachedElevation;

        private Level _levelWhenElevationLastCached;


        #endregion Variables


        #region Properties (5) 

        /// <summary>
        /// Height of the horizontal portion of the sector above the level elevation.
        /// </summary>
        public double BaseHeight
        {
            get
            {
                // A value read as an absolute elevation is turned into an offset once, on first
                // read. For example, an absolute 3000 on a level with FloorElev 2500 is stored as
                // 500. After this the flag stays true, and Write saves it that way.
                if (!_baseHeightIsAnOffset)
                {
                    // Convert the absolute elevation to an offset from the level elevation.
                    Level level = GetLevel();
                    // GetLevel() must be non-null here, because this line dereferences level
                    // without a check.
                    double offset = base.BaseHeight - level.FloorElev;

                    BaseHeight = offset;
                    _baseHeightIsAnOffset = true;
                }
                return base.BaseHeight;
            }
            set
            {
                base.BaseHeight = value;
            }
        }

        public double Elevation
        {
            get
            {
                Level level = GetLevel();

                // The cache is rebuilt when the slice moves to another level, but not when that
                // level's FloorElev changes. Setters that change the height clear the cache
                // themselves.
                if (!_cachedElevation.HasValue || ((object)_levelWhenElevationLastCached != level))
                {
                    _levelWhenElevationLastCached = level;

                    // A slice with no level falls back to an elevation equal to BaseHeight alone.
                    _cachedElevation = (_levelWhenElevationLastCached != null) ? _levelWhenElevationLastCached.FloorElev : 0;
                    _cachedElevation += BaseHeight;
                }

                return _cachedElevation ?? 0.0;
            }
            set
            {
                Level level = GetLevel();
                // Stores the absolute elevation as an offset. For example, setting 3200 on a level
                // at 3000 gives BaseHeight 200.
                double newBaseHeight = value - level.FloorElev;

                FloorAbove = true;
                BaseHeight = newBaseHeight;

                // Cleared so the next read recomputes from the new offset.
                _cachedElevation = null;
            }
        }

        public double JoistHeight
        {
            get
            {
                return _joistHeight;
            }
            set
            {
                _joistHeight = value;
            }
        }

        public RoofWalls IntersectedWalls
        {
            get
            {
                return _intersectWalls;
            }
        }

        public ExteriorSurfaces IntersectedExtWalls
        {
            get
            {
                return _intersectExtWalls;
            }
        }

        public bool IsBaseElevationSlice
        {
            get
            {
                return _isBaseElevationSlice;
            }
            set
            {
                _isBaseElevationSlice = value;
            }
        }


        #endregion Properties


        #region Methods (15) 

        /// <summary>
        /// Draws only when the view enables level-slice extensions. It draws the outline at
        /// Elevation, then the crossing lines, then the joist outline JoistHeight lower.
        /// </summary>
        public override void CameraDisplay(DisplayParams dp)
        {
            if (!dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.HAS_LEVEL_SLICE_EXTENSIONS))
            {
                return;
            }

            // Every drawing call in this method must stay between this Begin and the End at the
            // bottom, including the early returns added later.
            dp.engine.BeginImmediateModeCapture();

            // Draw the top polygon.
            Sketch.Sys.Polygon poly = new Sketch.Sys.Polygon(InteriorPolygon);
            poly.SetZs(Elevation);

            // Set up
            dp.engine.SetLineStyle(Sketch.Sys.RenderLineStyle.RLS_SOLID);

            if (_isBaseElevationSlice)
            {
                dp.engine.SetLineWidth(2);
                dp.engine.SetPenColor(Sketch.Sys.SysCore.STDCOLOR_SLATE_BLUE);
            }
            else
            {
                dp.engine.SetLineWidth(1);
                dp.engine.SetPenColor(Sketch.Sys.SysCore.STDCOLOR_GREEN);
            }

            for (int i = 0; i < poly.Count; i++)
            {
                Sketch.Sys.LineSeg side = poly.GetSide(i);

                dp.engine.Line(side);
            }

            foreach (Sketch.Sys.LineSeg intersectSeg in _intersectSegs)
            {
                // Set up
                dp.engine.SetPenColor(Sketch.Interface.Extras.SktMath.IsFlagOn((uint)dp.dispFlags, (uint)DisplayFlags.WALL_CAMERADISPLAY_ROOF) ? Sketch.Sys.SysCore.STDCOLOR_GREEN : Sketch.Sys.SysCore.STDCOLOR_LIMEGREEN);
                dp.engine.SetLineWidth(2);

                dp.engine.Line(intersectSeg);
            }

            // Draw the joist height
            if (JoistHeight > 0)
            {
                dp.engine.SetLineWidth(1);
                dp.engine.SetPenColor(Sketch.Sys.SysCore.STDCOLOR_GRAY);
                // Reuses the same polygon moved down. For example, Elevation 2500 and JoistHeight
                // 300 draw the gray outline at 2200.
                poly.SetZs(Elevation - JoistHeight);
                for (int i = 0; i < poly.Count; i++)
                {
                    Sketch.Sys.LineSeg side = poly.GetSide(i);
                    dp.engine.Line(side);
                }
            }

            dp.engine.EndImmediateModeCapture();
        }

        /// <summary>
        /// Without level-slice extensions the slice cannot be picked, and the out values stay at
        /// origin and zero.
        /// </summary>
        public override int CameraSelect(DisplayParams dp, Sketch.Sys.PointD nearPt,
            Sketch.Sys.PointD farPt, out Sketch.Sys.PointD intersectPt,
            out double t)
        {
            intersectPt = Sketch.Sys.PointD.Origin;
            t = 0.0;

            if (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.HAS_LEVEL_SLICE_EXTENSIONS))
            {
                return base.CameraSelect(dp, nearPt, farPt, out intersectPt, out t);
            }

            return 0;
        }

        public override void GetProperties(Properties props)
        {
            AddProperty(PropID.BaseHeight, props);
            AddProperty(PropID.FloorAbove, props);
            AddProperty(PropID.ExtendExternalSurfDownLength, props);

            // Sort order follows insertion: base height, floor-above, then joist height.
            int i = 0;
            foreach (Property prop in props)
            {
                prop.SortIndex = i++;
            }
        }

        public override bool GetProperty(PropID id, Property prop)
        {
            switch (id)
            {
                case PropID.BaseHeight:
                case PropID.FloorAbove:
                case PropID.Name:
                    return base.GetProperty(id, prop);
                // Joist height is carried on the ExtendExternalSurfDownLength property id, with
                // its own label and range.
                case PropID.ExtendExternalSurfDownLength:
                    prop.Value = JoistHeight;
                    prop.UIName = Sketch.Data.Res.RS.JOIST_HEIGHT;
                    prop.SetRange(0.0, DimDefs.MaxRefObjBase, 127.0);
                    return true;
            }
            return base.GetProperty(id, prop);
        }

        public override bool HasPropertiesHotspot()
        {
            return true;
        }

        public override bool IsValidProperty(Property prop)
        {
            if (prop == null)
            {
                return false;
            }

            return prop.ID switch
            {
                PropID.BaseHeight => true,
                PropID.FloorAbove => true,
                PropID.ExtendExternalSurfDownLength => true,
                _ => false,
            };
        }

        public override void PlanDisplay(DisplayParams dp)
        {
            if (!dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.HAS_LEVEL_SLICE_EXTENSIONS))
            {
                return;
            }

            base.PlanDisplay(dp);
        }

        public override int PlanSelect(DisplayParams dp, Sketch.Sys.Rect rect)
        {
            if (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.HAS_LEVEL_SLICE_EXTENSIONS))
            {
                return base.PlanSelect(dp, rect);
            }

            return 0;
        }

        public override int PlanSelect(DisplayParams dp,
            Sketch.Sys.PointD pt,
            SelectionRecord record = null)
        {
            if (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.HAS_LEVEL_SLICE_EXTENSIONS))
            {
                return base.PlanSelect(dp, pt, record);
            }

            return 0;
        }

        public override Sketch.Sys.Result SetProperty(Property prop, ref Sketch.Sys.UpdateType updateFlags,
            Properties dependentProps)
        {
            Sketch.Sys.Result rslt = new Sketch.Sys.Result();

            // Explicit/direct property setting
            switch (prop.ID)
            {
                case PropID.BaseHeight:
                case PropID.FloorAbove:
                    // A rejected change leaves height, cache and intersections untouched.
                    if (!IsRefObject)
                    {
                        return new Sketch.Sys.Result(Sketch.Sys.ResultCodes.RC_ALL_DEPENDS_LOCKED, null);
                    }
                    rslt = base.SetProperty(prop, ref updateFlags, dependentProps);
                    // Clear the cache before recomputing intersections, because
                    // UpdateIntersections reads Elevation.
                    _cachedElevation = null;
                    UpdateIntersections();
                    return rslt;
                case PropID.ExtendExternalSurfDownLength:
                    // Setting the joist height does not recompute intersections.
                    JoistHeight = (double)prop.Value;
                    return rslt;
            }

            return base.SetProperty(prop, ref updateFlags, dependentProps);
        }

        /// <summary>
        /// Rebuilds the crossing segments and the lists of crossed walls for this slice. It also
        /// removes from the passed-in lists every wall or surface lying wholly below Elevation, so
        /// callers can pass the same lists up through rising slices.
        /// </summary>
        public void UpdateIntersections(RoofWalls roofWalls, 
            ExteriorSurfaces extSurfs, double distBetweenSlices)
        {
            // Clearing happens before the base-slice check, so a base slice always ends with empty
            // lists.
            _intersectSegs.Clear();
            _intersectWalls.Clear();
            _intersectExtWalls.Clear();

            // We don't need intersections for the base slice because they're
            // hidden anyway.
            if (_isBaseElevationSlice)
            {
                return;
            }

            // Create a plane equation for the level.
            Sketch.Sys.PlaneEq levelPlane = InteriorPolygon.CalcPlaneEquation();
            // Keeps the polygon's normal but replaces D with Elevation.
            levelPlane = new Sketch.Sys.PlaneEq(levelPlane.A, levelPlane.B,
                levelPlane.C, Elevation);

            // Remove walls that are ending and don't intersect this level
            // anymore. We need a copy of walls so we can iterate on one
            // copy and not change the iteration code because we're removing
            // walls from the original copy.
            RoofWalls roofLst = new RoofWalls();
            // Removal is deferred to roofLst, because changing roofWalls while enumerating it
            // would throw.
            foreach (RoofWall wall in roofWalls)
            {
                Sketch.Sys.Polygons polys = wall.GetPolys();
                double minZ = double.MaxValue, maxZ = double.MinValue;

                if (polys.Count == 0)
                {
                    // This wall has been deleted from such limited height that 
                    // its geometry rounds to a degenerate case where polys.Count == 0.
                    // It will be deleted shortly anyway.
                    continue;
                }

                foreach (Sketch.Sys.Polygon poly in polys)
                {
                    Sketch.Sys.GeomD geomD = poly;
                    double min = geomD.GetMinZ();
                    double max = geomD.GetMaxZ();
                    minZ = System.Math.Min(minZ, min);
                    maxZ = System.Math.Max(maxZ, max);
                }

                Sketch.Sys.PlaneEq wallPlane = polys[0].CalcPlaneEquation();
                if (!wallPlane.IsValid)
                {
                    continue;
                }

                wallPlane.CalcIntersection(levelPlane, out Sketch.Sys.PointD pt1, out Sketch.Sys.PointD pt2);

                // A wall counts as crossed only when the height Elevation - distBetweenSlices lies
                // strictly inside its Z range and the wall spans more than distBetweenSlices. For
                // example, Elevation 3000, dist 1 and a Z range of 2000 to 3500 qualifies.
                if (Elevation - distBetweenSlices > minZ
                    && Elevation - distBetweenSlices < maxZ
                    && distBetweenSlices < maxZ - minZ)
                {
                    // Enter this wall into the intersection list for this level.
                    _intersectWalls.Add(wall);
                }

                if (maxZ < Elevation)
                {
                    // This walls is below this level.  Remove it from the intersection
                    // list for this level.
                    roofLst.Add(wall);
                }

                // Extend the slope to some large distance.
                Sketch.Sys.LineSeg largeLine = new Sketch.Sys.LineSeg(pt2, pt1, 1524.0);
                largeLine = largeLine.ExtendLarge();

                Sketch.Sys.Transform transformSketchCoordsToStdCoords = new Sketch.Sys.Transform();
                Sketch.Sys.Transform transformStdCoordsToSketchCoords = new Sketch.Sys.Transform();
                wall.GetElevationTransforms(transformSketchCoordsToStdCoords, transformStdCoordsToSketchCoords, 0);

                // Transform to the standard elevation coordinates.  Since this projection is orthogonal and is always
                // perpendicular to the camera view, we can do the intersection in these coordinates.
                // But leave the Z in original model coordinates, since
                // it represents true height.
                largeLine = largeLine.Transform(transformSketchCoordsToStdCoords);
                // Z is overwritten with the slice elevation once the line is in elevation
                // coordinates.
                largeLine = largeLine.SetZs(Elevation);

                // The _intersectSegs are a bit above where the roof intersects the level. This
                // is to keep them from showing up when views are drawn from a direction that is
                // higher up.
                Sketch.Sys.PointD moveNormal = -wall.GetNormal() * 127.0;

                // Now intersect this lines with the the polygons.  This should give
                // us all intersection points where the roof intersects the level.
                foreach (Sketch.Sys.Polygon poly in polys)
                {
                    Sketch.Sys.LineSegs segs = new Sketch.Sys.LineSegs();

                    Sketch.Sys.Polygon polyStd = new Sketch.Sys.Polygon(poly);

                    // Transform the polygon to the standard elevation transformations so the
                    // coordinate system is aligned with the intersection line.
                    polyStd.Transform(transformSketchCoordsToStdCoords);

                    // We only need to do intersections in 2 dimensions.  The polygon is in
                    // standard elevation transform coords, so z is what goes horizontally.
                    largeLine.IntersectsXY(polyStd, segs, true, false); // false for doUnion

                    // I don't think we need to store all the intersecting lines, but here we are.
                    foreach (Sketch.Sys.LineSeg intersectingLines in segs)
                    {
                        // Give the intersection lines the same Z as the slice.
                        Sketch.Sys.LineSeg intersectLine = intersectingLines.SetZs(0);

                        // Z is set to 0 in elevation coordinates before the transform back into
                        // sketch coordinates.
                        intersectLine = intersectLine.Transform(transformStdCoordsToSketchCoords);

                        intersectLine = intersectLine.Translate(moveNormal);

                        // Add the intersection lines to the level slices list.
                        _intersectSegs.Add(intersectLine);
                    }
                }
            }

            // The loop over roofWalls has finished, so removing from it is allowed now.
            foreach (RoofWall wall in roofLst)
            {
                roofWalls.Remove(wall);
            }

            ExteriorSurfaces extSurfsBelow = new ExteriorSurfaces();

            foreach (ExteriorSurface es in extSurfs)
            {
                Sketch.Sys.Polygon poly = es.GetSurfacePolyCopy();

                Sketch.Sys.PlaneEq extSurfPlane = poly.CalcPlaneEquation();

                if (!extSurfPlane.IsValid)
                {
                    continue;
                }

                double minZ = poly.GetMinZ();
                double maxZ = poly.GetMaxZ();

                extSurfPlane.CalcIntersection(levelPlane, out Sketch.Sys.PointD pt1, out Sketch.Sys.PointD pt2);

                // Same span rule as for roof walls.
                if (Elevation - distBetweenSlices > minZ
                    && Elevation - distBetweenSlices < maxZ
                    && distBetweenSlices < maxZ - minZ)
                {
                    _intersectExtWalls.Add(es);
                }

                if (maxZ < Elevation)
                {
                    extSurfsBelow.Add(es);
                }

                // Extend the slope to some large distance.
                Sketch.Sys.LineSeg largeLine = new Sketch.Sys.LineSeg(pt2, pt1, 1524.0);
                largeLine = largeLine.ExtendLarge();

                Sketch.Sys.Transform transformSketchCoordsToStdCoords = new Sketch.Sys.Transform();
                Sketch.Sys.Transform transformStdCoordsToSketchCoords = new Sketch.Sys.Transform();
                es.GetElevationTransforms(transformSketchCoordsToStdCoords, transformStdCoordsToSketchCoords);

                // Transform to the standard elevation coordinates.  Since this projection is orthogonal and is always
                // perpendicular to the camera view, we can do the intersection in these coordinates.
                // But leave the Z in original model coordinates, since
                // it represents true height.
                largeLine = largeLine.Transform(transformSketchCoordsToStdCoords);
                largeLine = largeLine.SetZs(Elevation);

                // The _intersectSegs are a bit above where the roof intersects the level. This
                // is to keep them from showing up when views are drawn from a direction that is
                // higher up.
                Sketch.Sys.PointD moveNormal = poly.GetSurfaceNormal();

                // Now intersect this lines with the the polygons.  This should give
                // us all intersection points where the roof intersects the level.
                Sketch.Sys.LineSegs segs = new Sketch.Sys.LineSegs();

                Sketch.Sys.Polygon polyStd = new Sketch.Sys.Polygon(poly);

                // Transform the polygon to the standard elevation transformations so the
                // coordinate system is aligned with the intersection line.
                polyStd.Transform(transformSketchCoordsToStdCoords);

                // We only need to do intersections in 2 dimensions.  The polygon is in
                // standard elevation transform coords, so z is what goes horizontally.
                largeLine.IntersectsXY(polyStd, segs, true, false); // false for doUnion

                // I don't think we need to store all the intersecting lines, but here we are.
                foreach (Sketch.Sys.LineSeg intersectingLines in segs)
                {
                    // Give the intersection lines the same Z as the roof.
                    Sketch.Sys.LineSeg intersectLine = intersectingLines.SetZs(0);

                    intersectLine = intersectLine.Transform(transformStdCoordsToSketchCoords);

                    intersectLine = intersectLine.Translate(moveNormal);

                    // Add the intersection lines to the level slices list.
                    _intersectSegs.Add(intersectLine);
                }
            }

            foreach (ExteriorSurface es in extSurfsBelow)
            {
                extSurfs.Remove(es);
            }
        }

        /// <summary>
        /// The base-slice flag, joist height and the offset flag are copied here.
        /// </summary>
        protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, Sketch.Sys.SktIDPath pPath)
        {
            if (!base.CopyFrom(srcObj, fixup, pPath))
            {
                return false;
            }

            if (!srcObj.IsA(TypeID.LevelSlice))
            {
                return false;
            }
            LevelSlice srcSlice = (LevelSlice)srcObj;

            _isBaseElevationSlice = srcSlice._isBaseElevationSlice;
            _joistHeight = srcSlice._joistHeight;
            _baseHeightIsAnOffset = srcSlice._baseHeightIsAnOffset;
            _cachedElevation = null;

            return true;
        }

        public override bool Read(InStream stream)
        {
            if (!base.Read(stream))
            {
                return false;
            }

            // Files without this tag leave the constructor default (true) in place.
            stream.ReadBool(Sketch.Sys.SketchTag.ATTR_SKT_FN_BASE_HEIGHT_IS_AN_OFFSET, ref _baseHeightIsAnOffset);
            stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_EXTEND_EXT_SURF_DOWN_LENGTH, ref _joistHeight);

            return true;
        }

        public override void Write(OutStream stream)
        {
            base.Write(stream);

            stream.WriteBool(Sketch.Sys.SketchTag.ATTR_SKT_FN_BASE_HEIGHT_IS_AN_OFFSET, _baseHeightIsAnOffset, false);
            stream.WriteField(Sketch.Sys.SketchTag.ATTR_SKT_FN_EXTEND_EXT_SURF_DOWN_LENGTH, _joistHeight, false);
        }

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

        /// <summary>
        /// Updates all of the intersections for this level.
        /// </summary>
        private void UpdateIntersections()
        {
            Level level = GetLevel();

            RoofWalls roofWalls = new RoofWalls(level.GetRoofWalls());
            ExteriorSurfaces extSurfs = new ExteriorSurfaces(level.GetExteriorSurfaces());

            // Works on copies, so the removals made by UpdateIntersections do not touch the
            // level's own lists. The 1.0 is the span threshold used there.
            UpdateIntersections(roofWalls, extSurfs, 1.0);
        }

        #endregion Methods
    }
}
