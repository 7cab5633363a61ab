/*
 * Draws a staircase's direction-of-travel indicator, sets and resolves its orientation, rebuilds
 * its stairs and ceiling contours, measures wall area beside the stairs, and lays out the carpet
 * pieces for cutting. Orientation is held in _orientation, with _startPt, _endPt, _angledTreadCW
 * and _angledTreadCenterPt for angled (curved) treads. DrawOrientation and the carpet code read
 * the AllStairs list built by UpdateStairs, so UpdateShape must have run for current stair
 * geometry. Wall area flows from the public CalcWallArea through the flat or arced helper, then
 * ClipTopSurfaces, with wall openings subtracted. Carpet layout flows from GetCarpetPolys through
 * per-stair helpers into rotated, shifted and optionally merged continuous cuts.
 */
namespace Sketch.Busi
{
    using Sketch.CoreEnumerations;
    using Sketch.CoreInterface;
    using Sketch.Data.Res;
    using Sketch.Interface.Extras;
    using Sketch.Sys;
    using Sketch.Sys.Extras;
    using Sketch.Utils;
    using Sys.Extras;
    using System;
    using System.Collections.Generic;

    public partial class Staircase : Room
    {
        /// <summary>
        /// Draws the direction arrow, its filled arrowhead and the "UP" label. For angled treads it
        /// draws an arc around the tread center plus an arrowhead at the end of the arc. For
        /// straight stairs it draws a straight arrow of DEFAULT_ARROW_LENGTH along _orientation.
        /// </summary>
        public void DrawOrientation(DisplayParams dp)
        {
            // Nothing is drawn for a staircase with no risers unless it has a sloped ceiling.
            if (RiserCount == 0 && CeilingType != CeilingTypeID.SLOPED_CEILING)
            {
                return;
            }

            // The label direction is captured here, before any angled-tread branch computes a
            // separate arrowhead direction.
            PointD orientationNomalForLabel = _orientation;
            PointD? ptOnRisers = null;

            // Anchors the arrow on the first stair: the midpoint of its middle riser line when it
            // has risers, otherwise a tread side lying along its IntersectLine.
            if (AllStairs.Count > 0 && AllStairs[0].RiserLines.Count > 0)
            {
                // Count / 2 picks the middle index, e.g. 5 riser lines give index 2, and 4 give
                // index 2.
                Int32 mid = AllStairs[0].RiserLines.Count;
                ptOnRisers = AllStairs[0].RiserLines[mid / 2].GetMidPoint();
            }
            else if (AllStairs.Count > 0)
            {
                // Without risers, scans the first stair's tread sides for one that overlaps the
                // IntersectLine, or that shares an endpoint with it and has the same direction
                // vector.
                for (Int32 ii = 0; ii < AllStairs[0].Tread.Count; ++ii)
                {
                    LineSeg treadSeg = AllStairs[0].Tread.GetSide(ii);
                    LineSeg intersectedLine = AllStairs[0].IntersectLine;

                    if (intersectedLine.IsSegOnSegXY(treadSeg))
                    {
                        ptOnRisers = treadSeg.GetMidPoint();
                        break;
                    }

                    PointD v0 = treadSeg.P0;
                    PointD v1 = treadSeg.P1;
                    PointD ipl0 = intersectedLine.P0;
                    PointD ipl1 = intersectedLine.P1;
                    // Any shared endpoint between the tread side and the intersect line qualifies
                    // the side for the vector comparison below.
                    if (v0.IsEqualByDistanceXY(ipl0) || v0.IsEqualByDistanceXY(ipl1) ||
                        v1.IsEqualByDistanceXY(ipl0) || v1.IsEqualByDistanceXY(ipl1))
                    {
                        PointD vec1 = treadSeg.GetVector();
                        PointD vec2 = intersectedLine.GetVector();

                        if (vec1.IsEqualByDistanceXY(vec2))
                        {
                            ptOnRisers = treadSeg.GetMidPoint();
                            break;
                        }
                    }
                }
            }

            // Falls back to the staircase start point when no anchor point was found on the
            // stairs.
            PointD pt = ptOnRisers != null ? ptOnRisers.Value : _startPt;

            // The fill color is set to the pen color so the arrowhead polygon drawn later is solid
            // in the line color.
            dp.engine.SetFillColor(dp.engine.GetPenColor());

            PointD end;
            PointD grOrient;
            // Angled treads get a curved indicator. The arrow swings around _angledTreadCenterPt
            // from the anchor point by deltaAngle degrees.
            if (_angledTreads)
            {
                // A zero start point means the angled staircase has no placed start yet, so
                // nothing is drawn.
                if (_startPt.IsZero())
                {
                    return;
                }

                // A missing tread center falls back to the origin.
                PointD center = _angledTreadCenterPt != null ? _angledTreadCenterPt.Value : PointD.Origin;
                LineSeg startToPt = new LineSeg(center, pt);
                Double lineLength = startToPt.GetLengthXY();
                // deltaAngle is the angle subtended by a chord of fixed length 1746.25 on a circle
                // of the given radius. For example, a radius of 3492.5 gives 2 * asin(0.5) = 60
                // degrees. Radii up to the chord length use 179 degrees, so Asin never receives a
                // value above 1.
                Double deltaAngle = lineLength > 1746.25 ?
                                    Angle.RadToDeg(2 * Math.Asin(1746.25 / lineLength))
                                    : 179;

                #region Rotate the test line clockwise or ccw by the compass amount of the overhang
                // The rotation sign follows the tread direction: clockwise treads rotate by a
                // negative angle and counterclockwise by a positive one.
                LineSeg test = startToPt.RotateXY(Angle.ToTurnDegrees(_angledTreadCW ? -deltaAngle : deltaAngle), center);

                PointD startVec = PointD.NormalizedVectorXY(center, pt);
                PointD testVec = test.GetVectorXY();
                // The center of the tread is a point on an imaginary circle
                // The radius of the circle is the length between the center (start) point and the end point of the arrow
                // The arrow is indicating the angle of the stair tread
                // Draw an arc to indicate the clockwise or counter clockwise direction of the angular stairs
                Double sekAngle1 = _angledTreadCW ? startVec.AngleArc : testVec.AngleArc;
                // The arc always runs from the lower to the higher angle in direction order. When
                // the start angle exceeds the end angle, 360 is added to the end angle. For
                // example, 350 to 20 becomes 350 to 380, drawing a 30-degree arc across zero
                // instead of a 330-degree arc.
                Double sekAngle2 = _angledTreadCW ? testVec.AngleArc : startVec.AngleArc;
                if (sekAngle1 > sekAngle2)
                {
                    sekAngle2 += 360;
                }

                // The arc radius is the distance from the center to the anchor point, so the arc
                // passes through the anchor and ends at the rotated test line's end.
                dp.engine.Arc(center, center.Distance2D(pt), RenderFillType.RFT_NONE, sekAngle1, sekAngle2);
                #endregion

                // The arrowhead sits at the end of the rotated line and points perpendicular to
                // it, tangent to the arc. Clockwise treads use the minus-90 rotation and
                // counterclockwise treads the plus-90 rotation.
                end = test.P1;
                PointD vecRotatedNeg90 = _angledTreadCW ? testVec.RotateXYMinus90().Normalize()
                                                        : testVec.RotateXY90().Normalize();
                grOrient = vecRotatedNeg90;
            }
            else
            {
                // Straight stairs: the arrow runs from the anchor point along _orientation by
                // DEFAULT_ARROW_LENGTH.
                end = pt + (orientationNomalForLabel * DEFAULT_ARROW_LENGTH);
                dp.engine.Line(pt, end);
                grOrient = _orientation;
            }

            // CalcArrowHead fills the polygon from the arrow tip and direction. RFT_BOTH draws it
            // filled with the color set above.
            Polygon arrowHead = new Polygon();
            CalcArrowHead(arrowHead, end, grOrient);
            dp.engine.Polygon(arrowHead, RenderFillType.RFT_BOTH);

            #region Text
            String text = RC.GetStr("UP");

            // The label is placed beyond the anchor along _orientation by two offsets, 1746.25 and
            // then 1270, for a total of 3016.25 in drawing units.
            PointD textOffsetDist = _orientation * 1746.25;
            PointD textPoint = pt + textOffsetDist;

            textOffsetDist = _orientation * 1270;
            textPoint += textOffsetDist;

            Int32 textFontPoints = dp.view.GetFontPoints(SKT_FONT_SIZE.SKT_NORMAL_FONT, false);

            // When display flag bit 16 is off, the normal font is shrunk by 2 points. Fonts of 7
            // points or less are left unchanged.
            if (!SktMath.IsFlagOn(dp.dispFlags, 16u) &&
                textFontPoints > 7)
            {
                textFontPoints -= 2;
            }

            // The text baseline is _orientation rotated by minus 90, so the label reads across the
            // direction of travel.
            PointD textOrientation = _orientation.RotateXYMinus90();
            dp.engine.SetFont("Arial", textFontPoints, RenderFontStyle.BOLD, textOrientation.Angle);

            Double actualWidth;
            Double actualHeight;
            dp.engine.Text(text, textPoint, out actualWidth, out actualHeight, SK_TEXT_JUSTIFY.SK_TEXT_CENTER);
            #endregion
        }

        /// <summary>
        /// Overload chain: each shorter SetOrientation form supplies defaults of setMissing = true,
        /// orientType = 0 and isLanding = false.
        /// </summary>
        public SetOrientationReturn SetOrientation(PointD orientation)
        {
            return SetOrientation(orientation, true);
        }

        public SetOrientationReturn SetOrientation(PointD orientation, Boolean setMissing)
        {
            return SetOrientation(orientation, setMissing, 0);
        }

        public SetOrientationReturn SetOrientation(PointD orientation, Boolean setMissing, Int32 orientType)
        {
            return SetOrientation(orientation, setMissing, orientType, false);
        }

        /// <summary>
        /// Returns Same, Opposite or Orthogonal, classifying the new direction against the current
        /// _orientation. Only the Orthogonal path for an orientType other than 1 recalculates the
        /// total length, and it may reset default stair dimensions.
        /// </summary>
        public SetOrientationReturn SetOrientation(PointD orientation, Boolean setMissing, Int32 orientType, Boolean isLanding)
        {
            // orientType 1 only flips or adopts the direction. It never touches the length or
            // dimensions.
            if (orientType == 1)
            {
                // Picking the current direction again with setMissing on reverses it, but still
                // reports Same.
                if ((orientation == _orientation) && setMissing)
                {
                    _orientation = -orientation;
                    return SetOrientationReturn.Same;
                }

                // An equal or opposite direction is adopted as given. A perpendicular one leaves
                // _orientation unchanged and reports Orthogonal.
                if (orientation.IsEqualOrOpposite(_orientation))
                {
                    _orientation = orientation;
                    return SetOrientationReturn.Opposite;
                }

                return SetOrientationReturn.Orthogonal;
            }

            // With setMissing on, an identical direction leaves everything unchanged. With
            // setMissing off it falls through and is reported as Opposite by the next test.
            if ((orientation == _orientation) && setMissing)
            {
                return SetOrientationReturn.Same;
            }

            // Reversing the direction keeps the run length, since the stairs span the same extent.
            if (orientation.IsEqualOrOpposite(_orientation))
            {
                _orientation = orientation;
                return SetOrientationReturn.Opposite;
            }

            // When the length was zero because the ptOrientaed was processed,
            // We need to set the default dimensions of the room
            Double originalLength = _totalLength;
            // A turned direction measures the run along a different axis, so the total length must
            // be recalculated after _orientation changes.
            _orientation = orientation;
            CalculateTotalLength();

            // A previous length of zero triggers default riser setup, or zero risers for a
            // landing.
            if (originalLength == 0)
            {
                SetDefaultStairDimensions(isLanding);
            }

            return SetOrientationReturn.Orthogonal;
        }

        /// <summary>
        /// Reverses the direction through the default overload, which reports Opposite for any
        /// non-zero orientation.
        /// </summary>
        public SetOrientationReturn SetOrientationOpposite()
        {
            return SetOrientation(-_orientation);
        }

        /// <summary>
        /// Sets _orientation from the side of the staircase nearest pt. When that is the end side,
        /// or when orientType is 1, it swaps _startPt and _endPt and flips _angledTreadCW. The same
        /// geometry is then described from the other end, with the swap reported back to the
        /// caller.
        /// </summary>
        public Boolean SetAngledOrientation(PointD pt, Int32 orientType)
        {
            GetAngledOrientation(pt, out _, out _orientation, out Boolean switchStartEnd);

            // The swap and the CW flip must happen together, so that a later GetAngledOrientation
            // still resolves the same physical direction.
            if (switchStartEnd || orientType == 1)
            {
                PointD ptEnd = _startPt;
                _startPt = _endPt;
                _endPt = ptEnd;

                _angledTreadCW = !_angledTreadCW;
            }

            return switchStartEnd;
        }

        public Int32 GetAngledOrientation(PointD testPt, out PointD basePt, out PointD orientation)
        {
            return GetAngledOrientation(testPt, out basePt, out orientation, out _);
        }

        /// <summary>
        /// Decides which end of an angled staircase testPt is nearer and returns that end as
        /// basePt. orientation is the center-to-base direction turned by 90 degrees according to
        /// _angledTreadCW and the chosen end. The return value is the side code from PointOnSideXY,
        /// with negatives clamped to 0.
        /// </summary>
        public Int32 GetAngledOrientation(PointD testPt, out PointD basePt, out PointD orientation, out Boolean switchStartEnd)
        {
            // The chord from start to end is bisected by a line through its midpoint, running
            // perpendicular to it for 15240 units.
            LineSeg ls = new LineSeg(_startPt, _endPt);
            PointD lsMidPt = ls.GetMidPoint();
            PointD linePt = lsMidPt + ls.GetVector().RotateXY90() * 15240;
            LineSeg lineSeg = new LineSeg(lsMidPt, linePt);

            // testPt is on the start side when it falls on the same side of the bisector as
            // _startPt. Otherwise the end point is chosen and switchStartEnd is set.
            Int32 pointinSide = lineSeg.PointOnSideXY(testPt);
            Angle.Turn angleRotation;
            // Opposite ends use opposite 90-degree turns, so both ends yield a direction going the
            // same way around the center.
            if (pointinSide == lineSeg.PointOnSideXY(_startPt))
            {
                basePt = _startPt;
                angleRotation = _angledTreadCW ? Angle.Turn.Neg90_0 : Angle.Turn.Deg90_0;
                switchStartEnd = false;
            }
            else
            {
                basePt = _endPt;
                angleRotation = _angledTreadCW ? Angle.Turn.Deg90_0 : Angle.Turn.Neg90_0;
                switchStartEnd = true;
            }

            // Without a tread center the radial vector stays at the origin, so the rotated
            // orientation is also zero.
            orientation = PointD.Origin;
            if (_angledTreadCenterPt != null)
            {
                orientation = PointD.NormalizedVectorXY(_angledTreadCenterPt.Value, basePt);
            }

            orientation = orientation.RotateXY(angleRotation);
            // Negative side codes are clamped to 0, so callers only ever receive non-negative
            // values.
            if (pointinSide < 0)
            {
                pointinSide = 0;
            }

            return pointinSide;
        }

        /// <summary>
        /// Rebuilds the staircase after an edit. It validates the shape, refreshes the arced-wall
        /// flag, updates the length and riser count for straight stairs, regenerates the stairs,
        /// and then resets ceiling contours on the walls. Returns false, changing nothing, when
        /// ValidateShape fails.
        /// </summary>
        public Boolean UpdateShape()
        {
            if (!ValidateShape())
            {
                return false;
            }

            // The arced-wall flag must be current before GetRoomPolygon below, which receives its
            // inverse.
            _hasArcedWall = StaircaseHasArcedWall(this);

            // Angled stairs skip the length recalculation. Straight stairs only readjust the riser
            // count when the length actually changed.
            if (!_angledTreads)
            {
                Double originalLength = _totalLength;
                CalculateTotalLength();
                if (_totalLength != originalLength)
                {
                    AdjustRiserCount(false, true);
                }
            }

            Polygon roomPolygon = GetRoomPolygon(false, false, !_hasArcedWall);
            UpdateStairs(roomPolygon);

            #region Set the top surfaces of the stairs
            // Sloped ceilings give every wall with surfaces one plane taken from the sloped
            // ceiling polygon.
            if (CeilingType == CeilingTypeID.SLOPED_CEILING)
            {
                PlaneEq plane = GetSlopedCeilingPoly(false).CalcPlaneEquation();
                IEnumerable<Wall> walls = (IEnumerable<Wall>)GetWalls();
                foreach (Wall wall in walls)
                {
                    if (!wall.HasSurfaces()) continue;

                    // The staircase's own side of the wall always gets the contour. The far side
                    // only gets it when no room owns that side.
                    Int32 side = wall.GetSide(ID);
                    wall.SetCeilingContour(side, plane);

                    side = side.Other();
                    if (wall.GetRoomID(side).IsNone())
                    {
                        wall.SetCeilingContour(side, plane);
                    }
                }
            }
            else if (CeilingType == CeilingTypeID.STEPPED_CEILING)
            {
                // Stepped ceilings produce a higher and a lower plane. Contours are only set when
                // both polygons come back non-empty.
                Polygon lofty = new Polygon(4);
                Polygon regular = new Polygon(4);
                Polygon bob = new Polygon(4);

                GetSteppedCeilingPolys(lofty, regular, bob);

                if (!lofty.IsEmpty() && !regular.IsEmpty())
                {
                    PlaneEq higherPlane = lofty.CalcPlaneEquation();
                    PlaneEq lowerPlane = regular.CalcPlaneEquation();

                    foreach (Wall wall in GetWalls())
                    {
                        if (!wall.HasSurfaces()) continue;

                        Int32 side = wall.GetSide(ID);
                        SetCeilingContour(wall, higherPlane, lowerPlane, side, true);

                        side = side.Other();
                        if (wall.GetRoomID(side).IsNone())
                        {
                            SetCeilingContour(wall, higherPlane, lowerPlane, side, false);
                        }
                    }
                }
            }
            #endregion Set the top surfaces of the stairs

            return true;
        }

        /// <summary>
        /// Shows the invalid-angled-treads message for 5 * 1000 duration units when angled treads
        /// have any recorded bad stairs. Otherwise it returns false and leaves the outputs
        /// untouched.
        /// </summary>
        public override Boolean ShowToolTipOnHover(ref String toolTipTest, ref Int32 duration)
        {
            if (_angledTreads && _badStairs != null && _badStairs.Count > 0)
            {
                toolTipTest = RC.GetStr("INVALID_STAIRCASE_ANGLED_TREADS");
                duration = 5 * 1000;
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when at least one wall of the staircase is arced. An empty wall list gives false.
        /// </summary>
        static private Boolean StaircaseHasArcedWall(Staircase staircase)
        {
            IEnumerable<Wall> walls = (IEnumerable<Wall>)staircase.GetWalls();
            foreach (Wall wall in walls)
            {
                if (wall.IsArcedWall)
                {
                    return true;
                }
            }

            return false;
        }

        public void SetDefaultStairDimensions()
        {
            SetDefaultStairDimensions(false);
        }

        /// <summary>
        /// Seeds _stairOvercut from the document preferences and derives a starting riser count
        /// from the run length. Landings get zero risers.
        /// </summary>
        public void SetDefaultStairDimensions(Boolean isLanding)
        {
            // Get the standards
            DocumentPreferences prefs = DocPrefs;

            // The preferred tread width is used only when positive. Zero or negative values fall
            // back to DimDefs.DefaultTreadWidth, which also keeps the division below away from
            // zero.
            Double dStairTreadWidth = prefs.StairDesiredTreadWidth > 0 ? prefs.StairDesiredTreadWidth
                                                                       : DimDefs.DefaultTreadWidth;
            _stairOvercut = prefs.StairOvercut;

            if (!isLanding)
            {
                // The riser count is the number of whole treads plus one. For example, a length of
                // 3000 with width 250 gives 12 + 1 = 13, then raised to at least MinRiserCount.
                _riserCount = (UInt32)(_totalLength / dStairTreadWidth) + 1;
                _riserCount = Math.Max(_riserCount, (UInt32)DimDefs.MinRiserCount);
                AdjustRiserCount(true, true);

                // AdjustRiserCount may leave a single riser. It is bumped to 2 so the staircase
                // always has at least two risers.
                if (_riserCount == 1)
                {
                    ++_riserCount;
                }
            }
            else
            {
                _riserCount = 0;
            }
        }

        /// <summary>
        /// Area of an arced wall face bounded by the stairs. It intersects the stairs with the
        /// first side of each surface polygon and, for wall-below, clips every surface by those
        /// pieces. It then trims each piece at the top floor, clips out openings, and sums the
        /// remaining areas. Non-arced walls return 0.
        /// </summary>
        private Double CalcWallAreaArced(Wall wall, Int32 side, Boolean calcWallBelow)
        {
            if (!wall.IsArcedWall)
            {
                return 0;
            }

            Polygons surfacePolys = wall.GetSurfacePolys(side);
            Polygons intersectedPolys = new Polygons();

            // Partial walls that are missing above the stairs pass their partial height to
            // IntersectStairs to cap the intersection.
            Boolean limitHeightOnStairs = wall.WallType == StaircaseWallType.PARTIAL_MISSING_ABOVE_STAIRS;
            Double limitHeight = ((StaircaseWall)wall).PartialMissingWallHeight;

            // Each surface polygon's first side serves as the base line for its stair
            // intersection. Polygons with no intersection are skipped.
            foreach (Polygon surfacePoly in surfacePolys)
            {
                LineSeg surfaceLine = surfacePoly.GetSide(0);
                Polygon stairPoly = IntersectStairs(surfaceLine, wall.Thickness, true, limitHeightOnStairs, limitHeight);
                if (stairPoly != null)
                {
                    intersectedPolys.Add(stairPoly);
                }
            }

            Polygons outPolys;
            // GetClipPolys collects the pieces of every surface polygon left after clipping by all
            // the intersected stair polygons.
            if (calcWallBelow)
            {
                Polygons brokenPolys = new Polygons();
                foreach (Polygon poly in surfacePolys)
                {
                    Polygon.GetClipPolys(poly, intersectedPolys, brokenPolys);
                }

                outPolys = brokenPolys;
            }
            else
            {
                outPolys = intersectedPolys;
            }

            // Shape polygons are gathered only from overlapping openings whose GetCalcDimVars is
            // true.
            Polygons substractPolys = new Polygons();
            WallOpenings wallOpenings = new WallOpenings(wall.GetAllOverlappingWallOpenings());
            foreach (WallOpening wallOpening in wallOpenings)
            {
                if (wallOpening.GetCalcDimVars())
                {
                    wallOpening.GetShapePolys(substractPolys, side);
                }
            }

            // Each piece is trimmed by ClipTopSurfaces first. Empty results are skipped, and the
            // remainder is clipped against the opening shapes before its area is summed.
            Double area = 0;
            foreach (Polygon poly in outPolys)
            {
                ClipTopSurfaces(poly);

                if (poly.IsEmpty())
                {
                    continue;
                }

                Polygons holepolys = new Polygons();
                Polygon.GetClipPolys(poly, substractPolys, holepolys);

                holepolys.ForEach((Action<Polygon>)(finalPoly => area += finalPoly.Area()));
            }

            return area;
        }

        /// <summary>
        /// Area of a flat wall face bounded by the stairs, with overlapping openings subtracted.
        /// Arced walls return 0 here and are handled by CalcWallAreaArced. A wall whose surface
        /// line does not meet the stairs also returns 0.
        /// </summary>
        private Double CalcWallArea(Wall wall, Int32 side, Boolean calcWallBelow)
        {
            if (wall.IsArcedWall)
            {
                return 0;
            }

            Boolean limitHeightOnStairs = wall.WallType == StaircaseWallType.PARTIAL_MISSING_ABOVE_STAIRS;
            Double limitHeight = ((StaircaseWall)wall).PartialMissingWallHeight;
            LineSeg base1 = wall.GetSurfaceLine(side);
            // The wall's surface line and thickness define the stair cross-section against this
            // face.
            Polygon stair = IntersectStairs(base1, wall.Thickness, true, limitHeightOnStairs, limitHeight);

            if (stair == null)
            {
                return 0;
            }

            Polygons outPolys = new Polygons();
            // With wall-below on, the stair polygon itself is measured. Otherwise the wall surface
            // clipped by the stair polygon is measured.
            if (calcWallBelow)
            {
                outPolys.Add(stair);
            }
            else
            {
                Polygon surfacePoly = wall.GetSurfacePoly(side);
                Polygons clipPolys = new Polygons();
                clipPolys.Add(stair);

                Polygon.GetClipPolys(surfacePoly, clipPolys, outPolys);
            }

            Double area = 0.0;
            foreach (Polygon poly in outPolys)
            {
                ClipTopSurfaces(poly);

                if (poly.IsEmpty())
                {
                    continue;
                }

                // Each piece is transformed onto the XY plane through its surface normal, so
                // AreaXY gives its true area. Opening surfaces get the same transform before they
                // are compared.
                PointD nor = poly.GetSurfaceNormal();
                BoundingCube meshBCube = poly.GetBoundingCube();
                Transform meshForwardTrans = default(Transform);
                Transform meshForwardTransInvert = default(Transform);
                Sketch.Sys.Transform.DeprecatedGetXYTransforms(nor, ref meshBCube, out meshForwardTrans, out meshForwardTransInvert);
                poly.Transform(meshForwardTrans);

                area += poly.AreaXY();

                Double substractAreaXY = 0;
                // Openings are re-fetched for each piece, so an opening spanning several pieces is
                // subtracted from each piece it overlaps.
                WallOpenings wallOpenings = new WallOpenings(wall.GetAllOverlappingWallOpenings());

                foreach (WallOpening wallOpening in wallOpenings)
                {
                    if (wallOpening.GetCalcDimVars())
                    {
                        Polygons surfaces = wallOpening.GetSurfacePolys(wall, side);
                        foreach (Polygon surface in surfaces)
                        {
                            surface.Transform(meshForwardTrans);

                            // For Door and Window, calculate the actual area to be subtracted
                            // Use this area instead of the one stored in Sketch

                            if (poly.IsPolyInsidePoly(surface))
                            {
                                // An opening fully inside the piece subtracts its whole area.
                                // Otherwise only the first polygon from the XY intersection is
                                // subtracted.
                                substractAreaXY += surface.AreaXY();
                            }
                            else
                            {
                                Polygons intersectedPolys = new Polygons();
                                if (poly.IntersectXY(surface, intersectedPolys) && intersectedPolys.Count > 0)
                                {
                                    substractAreaXY += intersectedPolys[0].AreaXY();
                                }
                            }
                        }
                    }
                } // foreach wallOpenings

                area -= substractAreaXY;
            } //foreach ( Polygon listPoly in outPolys )

            return area;
        }

        /// <summary>
        /// Cuts a vertical wall polygon at the elevation of the top floor: TotalRise plus the
        /// level's floor elevation plus FloorLevelOffset. The polygon is modified in place. When
        /// _calcTopSurfaces is set, it returns without changes.
        /// </summary>
        private void ClipTopSurfaces(Polygon poly)
        {
            if (_calcTopSurfaces)
            {
                return;
            }

            Boolean fullClip = true;
            PlaneEq polyPlane = poly.CalcPlaneEquation();
            // floorElev is the height where the stairs end, measured from the level's floor.
            Double floorElev = TotalRise + GetLevel().FloorElev + FloorLevelOffset;

            // Three non-collinear points at floorElev define a horizontal plane to intersect with
            // the polygon's plane.
            PointD p1 = new PointD(0, 0, floorElev);
            PointD p2 = new PointD(1000, 0, floorElev);
            PointD p3 = new PointD(0, 1000, floorElev);

            Polygon flatPoly = new Polygon(p1, p2, p3);
            PlaneEq flatPlane = flatPoly.CalcPlaneEquation();

            // The two planes meet in a line through mpt along normal. That line is extended by
            // 1000 to get a segment for cutting.
            if (polyPlane.CalcIntersection(flatPlane, out PointD normal, out PointD mpt))
            {
                PointD ptMpt = mpt + (normal * 1000);
                Polygons cutPolys = new Polygons();
                Polygons removePolys = new Polygons();

                LineSeg ls = new LineSeg(mpt, ptMpt);
                // A point 1000 below the cut line marks the lower side. After the transform, its
                // CCW test picks which of the two cut results is kept.
                PointD ptOutOfLs = mpt + new PointD(0, 0, -1000);

                PointD forwardMeshNor = poly.GetSurfaceNormal();
                BoundingCube bc = poly.GetBoundingCube();

                Transform forwardMeshTrans = default(Transform);
                Transform forwardMeshTransInvert = default(Transform);
                // The polygon, cut line and reference point are all moved into the polygon's own
                // XY frame so LineIntersectXY can split it in 2D. The kept piece is mapped back
                // with the inverse transform.
                Sketch.Sys.Transform.DeprecatedGetXYTransforms(forwardMeshNor, ref bc, out forwardMeshTrans,
                                    out forwardMeshTransInvert);

                Polygon polyCopy = new Polygon(poly);
                polyCopy.Transform(forwardMeshTrans);
                ls = ls.Transform(forwardMeshTrans);
                ptOutOfLs = forwardMeshTrans.Matrix.Transform(ptOutOfLs);

                Boolean cutInside = ls.CCW(ptOutOfLs);
                // On a successful split the polygon is replaced by the kept piece.
                if (polyCopy.LineIntersectXY(ls, cutPolys, removePolys))
                {
                    polyCopy = cutInside ? cutPolys[0] : removePolys[0];
                    polyCopy.Transform(forwardMeshTransInvert);
                    poly.Set(polyCopy);
                    fullClip = false;
                }
            }

            if (fullClip)
            {
                Boolean remove = true;
                foreach (PointD pt in poly)
                {
                    if (pt.Z > floorElev)
                    {
                        remove = false;
                        break;
                    }
                }

                if (!remove)
                {
                    poly.Clear();
                }
            }
        }

        /// <summary>
        /// Wall area in display units for one staircase wall. value stays 0 for exterior
        /// staircases, unknown wall IDs and wall types that do not qualify.
        /// </summary>
        public void CalcWallArea(SktID wallID, out Double value, Boolean isMetric, Boolean calcWallBelow)
        {
            value = 0;
            if (IsExterior)
            {
                return;
            }

            StaircaseWall wall = GetByID<StaircaseWall>(wallID);
            if (wall == null)
            {
                return;
            }

            // Full walls and walls missing above the stairs always qualify. Wall-below mode
            // accepts any type except MISSING.
            if (wall.WallType == StaircaseWallType.FULL ||
                wall.WallType == StaircaseWallType.PARTIAL_MISSING_ABOVE_STAIRS ||
                (calcWallBelow && wall.WallType != StaircaseWallType.MISSING))
            {
                Int32 wallside = wall.GetSide(ID);
                Double calc = wall.IsArcedWall ? CalcWallAreaArced(wall, wallside, calcWallBelow) :
                                                 CalcWallArea(wall, wallside, calcWallBelow);

                // The raw area is divided by 2.5e+07 when isMetric is true and by 2.322576e+06
                // otherwise.
                value += calc / (isMetric ? 2.5e+07 : 2.322576e+06);
            }
        }

        /// <summary>
        /// Carpet length needed over one riser: the waterfall style when not upholstered, the
        /// roman-nose style when upholstered.
        /// </summary>
        private Double GetRiserCarpetLength(Boolean isUpholstered)
        {
            if (!isUpholstered)
                return GetWaterFallCarpetAmount();
            else
                return GetRomanNoseCarpetAmount();
        }

        /// <summary>
        /// Roman nose wraps the riser height, the overhang and the tread thickness. For example,
        /// rise 180 and overhang 25 give 205 + TREAD_THICKNESS.
        /// </summary>
        private Double GetRomanNoseCarpetAmount()
        {
            return RiserHeight + _treadOverhang + TREAD_THICKNESS; 

        }

        /// <summary>
        /// Waterfall runs in a straight line from the nose to the riser foot, so it uses the
        /// hypotenuse of rise and overhang. For example, 180 and 25 give about 181.73 +
        /// TREAD_THICKNESS.
        /// </summary>
        private Double GetWaterFallCarpetAmount()
        {
            return Math.Sqrt(RiserHeight * RiserHeight + _treadOverhang * _treadOverhang) + TREAD_THICKNESS;
        }

        /// <summary>
        /// Width across the run. LongShort gives the longest and shortest sides. When the longest
        /// side equals the run length, the shortest is the width. For example, a 3000 by 900
        /// outline with length 3000 gives 900.
        /// </summary>
        public Double GetStairCaseWidth()
        {
            GetStaircasePolygon().LongShort(out Double maxSideLength, out Double minSideLength);

            if (!maxSideLength.EQ(_totalLength))
            {
                return maxSideLength;
            }
            else
            {
                return minSideLength;
            }
        }

        /// <summary>
        /// Fills polys with flat carpet pieces, one per stair. With continuous cuts on and the
        /// staircase closed, consecutive stairs are grouped into _numContinuousCuts merged pieces,
        /// and stairsInPoly records how many stairs each polygon holds.
        /// </summary>
        public void GetCarpetPolys(Polygons polys, Boolean isUpholstered, List<Int32> stairsInPoly)
        {
            // Continuous cuts need a stairsInPoly list to record stair counts, so a null list
            // returns with nothing added.
            if (polys == null || (ContinuousCutsEnabled && stairsInPoly == null))
            {
                return;
            }

            // Without continuous cuts, pieces go straight into polys. With them, pieces collect in
            // a buffer that is merged and flushed at each cut.
            Polygons grPolys = ContinuousCutsEnabled ? new Polygons() : polys;
            LineSegs referenceRiserLines = null;

            #region Generate the carpet polys
            Polygons carpetCuts = new Polygons();
            // Stairs per cut as a fraction. For example, 10 stairs and 3 cuts give 3.333.
            Double numStairsPerContinuousCut = (Double)AllStairs.Count / (Double)_numContinuousCuts;

            Int32 totalCuts = 0;
            // -1 marks the position before the first stair, so the first cut's count is ii + 1.
            Int32 stairsSinceLastCut = -1;

            for (int ii = 0; ii < AllStairs.Count; ii++)
            {
                Stair st = AllStairs[ii];
                // The latest stair with risers supplies the reference direction for rotating
                // tread-only pieces.
                if (ContinuousCutsEnabled && st.RiserLines.Count > 0)
                {
                    referenceRiserLines = st.RiserLines;
                }

                // The first stair gets separate riser and tread pieces, and its tread is rotated
                // by the next stair's nose direction.
                if (st.First && st.RiserLines.Count > 1)
                {
                    Polygon stTreadPoly = new Polygon(st.Tread);
                    AddFirstStairCarpet(stTreadPoly,
                                        AllStairs[ii + 1].IntersectLine.GetVectorXY(),
                                        st.RiserLines,
                                        isUpholstered,
                                        out Polygons cuts);

                    foreach (Polygon cut in cuts)
                    {
                        cut.SetZs(0.0f);
                        grPolys.Add(cut);
                    }
                }
                else if (st.Last && RiserCount != 0 && !IsStairOpen)
                {
                    // The last stair of a closed staircase with risers gets only its riser strip.
                    // Without riser lines, its tread outline is used instead.
                    Polygon lastStPoly;
                    if (st.RiserLines == null)
                    {
                        lastStPoly = new Polygon(st.Tread);
                    }
                    else
                    {
                        lastStPoly = AddLastStairRiserCarpet(st.RiserLines, isUpholstered);
                    }

                    lastStPoly.SetZs(0.0f);
                    grPolys.Add(lastStPoly);
                }
                else if (!st.Tread.IsEmpty())
                {
                    // Middle stairs: AddStairCarpet extends the tread copy by the riser strips.
                    // Treads without risers are also queued in carpetCuts for rotation.
                    Polygon stTreadPoly = new Polygon(st.Tread);

                    Polygons riserPolys = st.GetRiserPolys();
                    AddStairCarpet(stTreadPoly, riserPolys, isUpholstered);

                    // We cannot have a hole about the size of the tread in the carpet polygon
                    // Add a new carpet polygon
                    if (riserPolys.Count <= 0)
                    {
                        carpetCuts.Add(stTreadPoly);
                    }

                    stTreadPoly.SetZs(0);
                    grPolys.Add(stTreadPoly);
                }

                if (ContinuousCutsEnabled && !IsStairOpen)
                {
                    // Create a cut if we have at least the number of stairs that would be in a single continuous cut
                    Int32 numCuts = (Int32)((Double)(ii + 1) / numStairsPerContinuousCut);
                    // A cut closes when the running quotient passes a new whole number. With 10
                    // stairs and 3 cuts, ii = 3 gives 4 / 3.333 = 1 and ii = 6 gives 2. The last
                    // cut is never made here, and is left for after the loop.
                    if (numCuts > totalCuts && numCuts < _numContinuousCuts)
                    {
                        //Shift the polys to be contiguous, then make them a single polygon
                        CombineStairPolygonsIntoAContinuousCut(ref grPolys, carpetCuts, referenceRiserLines);

                        totalCuts++;
                        // The first polygon of the cut records the stairs since the last cut, e.g.
                        // 3 - (-1) = 4. Every other polygon left after the union records 0.
                        stairsInPoly.Add(ii - stairsSinceLastCut);

                        for (Int32 jj = 1; jj < grPolys.Count; ++jj) //Only have 1 stair for each polygon, except for the first polygon
                        {
                            stairsInPoly.Add(0);
                        }

                        stairsSinceLastCut = ii;

                        carpetCuts.Clear();
                        polys.AddRange(grPolys);
                        grPolys = new Polygons();
                    }
                }
            }

            // The remaining stairs form the final cut. In the 10-stair example that is 9 - 6 = 3,
            // so the counts 4, 3 and 3 add up to 10.
            if (ContinuousCutsEnabled && !IsStairOpen)
            {
                if (grPolys.Count > 0)
                {
                    //Shift the polys to be contiguous, then merge them into a single polygon
                    CombineStairPolygonsIntoAContinuousCut(ref grPolys, carpetCuts, referenceRiserLines);
                    stairsInPoly.Add(AllStairs.Count - 1 - stairsSinceLastCut);
                    polys.AddRange(grPolys);

                    //Only have 1 stair for each polygon, except for the first polygon, which is done initially
                    for (Int32 ii = 1; ii < grPolys.Count; ++ii)
                    {
                        stairsInPoly.Add(0);
                    }
                }

                // Finally all pieces in polys, from every cut, are laid side by side.
                ShiftPolysToBeContiguous(polys);
            }
            #endregion Get the carpet poly
        }

        /// <summary>
        /// Lays polygons left to right: each polygon's left bound is moved to the previous
        /// polygon's right bound, with the top bounds aligned. For example, a previous top-right of
        /// (100, 50) and a next polygon with Lo.X 200 and Hi.Y 80 gives a shift of (-100, -30).
        /// </summary>
        private void ShiftPolysToBeContiguous(Polygons polys)
        {
            if (polys == null || polys.Count <= 0)
            {
                return;
            }

            BoundingCube cube = polys[0].GetBoundingCube();
            Double xRef = cube.Hi.X;
            Double yRef = cube.Hi.Y;

            for (Int32 ii = 1; ii < polys.Count; ++ii)
            {
                cube = polys[ii].GetBoundingCube();
                Double dX = xRef - cube.Lo.X;
                Double dY = yRef - cube.Hi.Y;

                PointD translate = new PointD(dX, dY, 0);
                polys[ii].Translate(translate);

                // The reference becomes the moved polygon's top-right corner, computed from its
                // pre-move bounds plus the shift.
                xRef = cube.Hi.X + dX;
                yRef = cube.Hi.Y + dY;
            }
        }

        /// <summary>
        /// Rotates the tread-only pieces to the roll direction, lays all buffered pieces side by
        /// side, then unions them in XY. polys is replaced by the union result, which may still
        /// hold several polygons.
        /// </summary>
        private void CombineStairPolygonsIntoAContinuousCut(ref Polygons polys, Polygons polysThatNeedRotating, LineSegs referenceRiserLines)
        {
            if (referenceRiserLines != null)
            {
                for (Int32 ii = 0; ii < polysThatNeedRotating.Count; ++ii)
                {
                    RotateCarpetCutToRollOrientation(polysThatNeedRotating[ii], referenceRiserLines);
                }
            }

            ShiftPolysToBeContiguous(polys);
            Polygon.UnionPolysXY(ref polys);
        }

        /// <summary>
        /// Builds the first stair's pieces: a riser strip unless the staircase is open, then the
        /// tread rotated so the next stair's nose vector lines up with the roll direction (0, -1,
        /// 0). The output list is always created, even for a null tread.
        /// </summary>
        private void AddFirstStairCarpet(Polygon carpetPoly,
                                         PointD nextNoseVec,
                                         LineSegs riserSegs,
                                         Boolean isUpholstered,
                                         out Polygons treadAndRiserCarpetCuts)
        {
            if (carpetPoly == null)
            {
                treadAndRiserCarpetCuts = new Polygons();
                return;
            }
            else
            {
                treadAndRiserCarpetCuts = new Polygons();
            }

            if (!IsStairOpen)
            {
                Polygon riserPoly = AddLastStairRiserCarpet(riserSegs, isUpholstered);
                treadAndRiserCarpetCuts.Add(riserPoly);
            }

            PointD vecY = new PointD(0, -1, 0);
            Double angle = nextNoseVec.AngleBetweenXY(vecY, true);
            carpetPoly.RotateXYCosSin(Math.Cos(angle), Math.Sin(angle));

            treadAndRiserCarpetCuts.Add(carpetPoly);
        }

        /// <summary>
        /// Rotates a piece by the angle between the first riser line's XY vector and (0, -1, 0).
        /// Null input or an empty riser list leaves it unchanged.
        /// </summary>
        private static void RotateCarpetCutToRollOrientation(Polygon carpetPoly, LineSegs riserLines)
        {
            if (riserLines == null || riserLines.Count < 1 || carpetPoly == null)
            {
                return;
            }

            PointD riserVec = riserLines[0].GetVectorXY();
            PointD rollVec = new PointD(0, -1, 0);

            Double angle = riserVec.AngleBetweenXY(rollVec, true);
            carpetPoly.RotateXYCosSin(Math.Cos(angle), Math.Sin(angle));
        }

        /// <summary>
        /// Builds a rectangular riser strip. It is as long as all riser segments combined and as
        /// deep as the riser carpet length. Its corner is at the first riser's start point with Z
        /// dropped, and it extends along +X and -Y. A null list gives an empty polygon.
        /// </summary>
        private Polygon AddLastStairRiserCarpet(LineSegs riserSegs, Boolean isUpholstered)
        {
            if (riserSegs == null)
            {
                return new Polygon();
            }

            // Summing every segment lets a riser split into several lines still yield one
            // continuous strip.
            Double riserLen = 0.0f;

            foreach (LineSeg seg in riserSegs)
            {
                riserLen += seg.GetLength();
            }

            Double riserCarpetAmount = GetRiserCarpetLength(isUpholstered);

            PointD xDir = new PointD(1, 0, 0);
            PointD yDir = new PointD(0, -1, 0);

            PointD pStart = riserSegs[0].P0;
            PointD pUpper = pStart.NoZ();
            PointD pEnd = pUpper.Translate(xDir, riserLen);

            PointD pEndCarpet = pUpper.Translate(yDir, riserCarpetAmount);
            PointD pEndCarpetNoZ = pEnd.NoZ().Translate(yDir, riserCarpetAmount);
            // Corners go in order: bottom-left, bottom-right, top-right, top-left, with top-left
            // at the riser start.
            Polygon retPoly = new Polygon(pEndCarpet, pEndCarpetNoZ, pEnd, pUpper);

            //now we need to align the up arrow to the tread:
            LineSeg lineSeg = new LineSeg(pEnd, pUpper);
            // The strip's top edge, running from its right end back to its start, is the reference
            // for RotateCarpetCutToRollOrientation.
            var lineSegs = new LineSegs();
            lineSegs.Add(lineSeg);
            RotateCarpetCutToRollOrientation(retPoly, lineSegs);

            return retPoly;
        }
    }
}
