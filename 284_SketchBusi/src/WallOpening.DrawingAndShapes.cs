/*
 * Draws a wall opening, builds its outline for each opening shape, measures it for quantities, and
 * handles selection and flipping. Display picks one path: inspection drawing, drawing through the
 * drawer that GetDrawer makes from the opening type, or plan or camera display. A plain
 * full-height standard opening skips the drawer. The shape builders take a starting rectangle and
 * return a new outline for round, arched, octagon, trapezoid, triangle or custom shapes. The floor
 * and ceiling perimeter methods pass wall-owned, non-custom openings to their _oldMethod twins and
 * measure every other case edge by edge against the wall surface's Z range.
 */
namespace Sketch.Busi
{
	using System;
	using Sketch.CoreEnumerations;
	using static Sketch.Interface.Extras.SktMath;
	using Sketch.Interface;
	using static Sketch.Interface.Extras.SktMathExt;
	using Sketch.CoreInterface;
	using Sketch.Sys;

	public partial class WallOpening : Dimensioned, IHasPolygon, ICanMarkReplace, IDumpableObject
	{
		/// <summary>
		/// Returns at once when the selective view mode is HIDE. In image-inspection mode only
		/// InspectionDraw runs. Otherwise it sets a z-order, then draws in one of two ways.
		/// </summary>
		private void Display(DisplayParams dp)
		{
			SelectiveViewMode mode = GetSelectiveViewMode(_piElementType, _piElementClass, dp, false);
			if (mode == SelectiveViewMode.HIDE)
				return;
			if (dp.view.ImageInspectionModeIsOn())
			{
				InspectionDraw(dp);
				return;
			}

			// Openings on an exterior surface get z-order 4. Others get 0 when any of three
			// wireframe tests is on (a display-param flag, a view flag, or OUTLINE mode), else 6.
			Dimensioned dimensioned = GetOwner();
			if (dimensioned.IsA(TypeID.ExteriorSurface))
				dp.engine.SetZOrder(4);
			else
			{
				bool drawWireFrameIsOn = IsFlagOn(dp.dispFlags, 8) ||
				                         (dp.view.IsDisplayFlagOn(4)) ||
				                         (mode == SelectiveViewMode.OUTLINE);
				dp.engine.SetZOrder(drawWireFrameIsOn ? 0 : 6);
			}

			// The drawer is skipped only when every test here holds: a standard opening with zero
			// base height that reaches the top of the wall, is attached at both ends, is not in an
			// elevation view, and has none of the listed flags set. Such an opening gets only plan
			// or camera display.
			if (!IsFlagOn(dp.dispFlags, 1) && (_openingType == WOPTypeID.SKT_WOP_STANDARD) && (BaseHeight == 0) && GoesToTopOfWall &&
			    IsEndAttachedToVertex(dimensioned, 0) && IsEndAttachedToVertex(dimensioned, 1) && !dp.view.IsDisplayFlagOn(1) &&
			    (dp.view.Type != View.ViewType.Elevation) &&
			    !IsFlagOn(dp.dispFlags, 0xFC00)
			    && !IsContainmentBarrier)
			{
				if (dp.view.Type != View.ViewType.Camera)
					PlanDisplay(dp);
				else
					CameraDisplay(dp);
			}
			else
			{
				// Drawer output sits between setting the current object ID to this opening and
				// resetting it to 0 with an empty tag.
				using (new Cage(() => dp.engine.SetCurrentObjectID((long)ID, "wallopening"),
					() => dp.engine.SetCurrentObjectID(0, "")))
				{
                    IDrawWallOpening drawer = GetDrawer();
                    if (drawer != null)
                        drawer.Display(dp, RenderList);
                }

                if (IsMainDoor && (dp.view.IsExtDisplayFlagOn(0x2000)))
                {
                    DrawMainDoorArrow(dp);
                }

                // In this branch Elevation3D views also go to CameraDisplay. In the branch above,
                // only Camera views do.
                if (dp.view.Type != View.ViewType.Camera && dp.view.Type != View.ViewType.Elevation3D)
				{
                        PlanDisplay(dp);
                }
                else
				{
                        CameraDisplay(dp);
                }
            }
		}
        /// <summary>
        /// A new drawer is built on every call. An opening type outside the three listed cases
        /// yields null, and both callers check for that.
        /// </summary>
        protected IDrawWallOpening GetDrawer()
        {
            IDrawWallOpening drawer = null;
            switch (_openingType)
            {
                case WOPTypeID.SKT_WOP_STANDARD:
                    drawer = AlgorithmFactory.NewDrawWallOpening(DrawOpeningType.Standard, this, GetIsMetric());
                    break;
                case WOPTypeID.SKT_WOP_DOOR:
                    drawer = AlgorithmFactory.NewDrawWallOpening(DrawOpeningType.Door, this, GetIsMetric());
                    break;
                case WOPTypeID.SKT_WOP_WINDOW:
                    drawer = AlgorithmFactory.NewDrawWallOpening(DrawOpeningType.Window, this, GetIsMetric());
                    break;
            }

            return drawer;
        }

        /// <summary>
        /// The set comes back empty when GetDrawer returns null.
        /// </summary>
        public PolygonDisplaySet GetPolygons(bool includeFrame)
        {
            var polys = new PolygonDisplaySet();
            GetDrawer()?.Get3DPolygons(polys, includeFrame);
            return polys;
        }

		/// <summary>
		/// Draws only in plan views. The line is dashed when wireframe is on or when this opening
		/// is not the level's current inspection object; otherwise it is solid. Each cached
		/// inspection item then draws itself at z-order 9.
		/// </summary>
		private void InspectionDraw(DisplayParams dp)
		{
			if (dp.view.Type != View.ViewType.Plan)
				return;

			bool drawWireFrameIsOn = IsFlagOn(dp.dispFlags, 8) || (dp.view.IsDisplayFlagOn(4)) ||
			                         IsSelectiveViewFlagOn(2, dp.view);
			SktID currentLevelID = GetLevel().ImgInspGetCurrObjId();
			dp.engine.SetLineStyle(drawWireFrameIsOn || ID != currentLevelID ? RenderLineStyle.RLS_DASH :
				IsFlagOn(dp.dispFlags, 1) ? RenderLineStyle.RLS_SOLID : RenderLineStyle.RLS_SOLID);
			dp.engine.SetZOrder(9);

			foreach (IRenderImageInspectionCache thisInspectionDrawInfo in GetInspectionDrawInfoCache(dp))
				thisInspectionDrawInfo.Draw(dp);
		}

		/// <summary>
		/// Pen and fill are set to one colour built from ARGB 0xFF,0xFF,0x00,0x00. When
		/// GetDirectionAndPosOfArrow returns true, the polygon goes on layer 10 and the previous
		/// layer is restored afterwards.
		/// </summary>
		private void DrawMainDoorArrow(DisplayParams dp)
		{
			bool over = GetDirectionAndPosOfArrow(dp, out PointD direction, out PointD posOfArrow);
			Polygon arrowPts = GetArrowPts(direction, posOfArrow);

			int thickArrowColor = Sketch.Sys.Color.GetColorFromArgb(0xFF, 0xFF, 0x00, 0x00);
			dp.engine.SetPenColor(thickArrowColor);
			dp.engine.SetFillColor(thickArrowColor);

			PointD norm = new PointD(0, 0, 1);
			if (over)
			{
				uint oldlayer = dp.engine.GetLayer();
				dp.engine.SetLayer(10);
				dp.engine.Polygon(arrowPts, norm, RenderFillType.RFT_BOTH);
				dp.engine.SetLayer(oldlayer);
			}
			else
				dp.engine.Polygon(arrowPts, norm, RenderFillType.RFT_BOTH);
		}

		/// <summary>
		/// The main-door arrow points inward (GetNormal(true)), squared to the nearest plan axis,
		/// with its tip at the opening's centre. Assumed from the names (no version holds the
		/// method): the arrow is drawn over the other drawing (true) when the door is in an
		/// exterior wall, so the arrow outside the building is not hidden by what lies there.
		/// </summary>
		private bool GetDirectionAndPosOfArrow(DisplayParams dp, out PointD direction, out PointD posOfArrow)
		{
			direction = GetClosestAxis(GetNormal(true));
			posOfArrow = CalcOpeningCenter();
			return HelperIsExterior(GetOwner(), out _);
		}

		/// <summary>
		/// Snaps to the larger XY component and ignores Z. A tie goes to the Y axis, and a zero
		/// component counts as positive. Example: (0.6, -0.8) gives |X| &lt; |Y| with Y negative,
		/// so the result is (0, -1, 0).
		/// </summary>
		private static PointD GetClosestAxis(PointD vec)
		{
			if (Math.Abs(vec.X) > Math.Abs(vec.Y))
				return !(vec.X < 0) ? new PointD(1, 0, 0) : new PointD(-1, 0, 0);
			return !(vec.Y < 0) ? new PointD(0, 1, 0) : new PointD(0, -1, 0);
		}

		/// <summary>
		/// The unit arrow points along +X with its tip at the origin. It is rotated to the
		/// direction, scaled by 5080 in X and Y, and moved so the tip lands on pointAt. Because the
		/// scale is the same in X and Y, rotation and scale commute.
		/// </summary>
		private static Polygon GetArrowPts(PointD direction, PointD pointAt)
		{
			// get angle
			PointD norm = direction.NormalizeXY();

			Mat4.Mat2x3 xform = new Mat4.Mat2x3();
			xform.RotateXY(norm.X, norm.Y);
			xform.Scale(new PointD(5080, 5080, 1));
			xform.Translate(pointAt);

			Polygon poly = GetUnitArrowPts();
			poly.Transform(xform);
			return poly;

		}

		/// <summary>
		/// The outline runs from the tail at x = -1 to the tip at the origin, and the last point
		/// repeats the first. The shaft half-width is 18/324. The head starts at x = -84/324 with
		/// half-width 90/324. After the 5080 scale these are about 282 and 1411 half-widths, and
		/// the head is about 1317 long.
		/// </summary>
		private static Polygon GetUnitArrowPts()
		{
			Polygon poly = new Polygon();
			PointD p0 = new PointD(-1, -18.0 / 324.0, 0);
			PointD p1 = new PointD(-1, 18.0 / 324.0, 0);
			PointD p2 = new PointD(-084.0 / 324.0, 18.0 / 324.0, 0);
			PointD p3 = new PointD(-084.0 / 324.0, 90.0 / 324.0, 0);
			PointD p4 = new PointD(0, 0, 0);
			PointD p5 = new PointD(-84.0 / 324.0, -90.0 / 324.0, 0);
			PointD p6 = new PointD(-84.0 / 324.0, -18.0 / 324.0, 0);
			PointD p7 = new PointD(-1, -18.0 / 324.0, 0);

			poly.AddPoint(p0);
			poly.AddPoint(p1);
			poly.AddPoint(p2);
			poly.AddPoint(p3);
			poly.AddPoint(p4);
			poly.AddPoint(p5);
			poly.AddPoint(p6);
			poly.AddPoint(p7);

			return poly;
		}

		private BoundingCube GetDoorBoundingCube()
		{
			// A Door drawer is always built here, whatever _openingType is, and cast to IDrawDoor
			// to reach its bounding cube.
			return ((IDrawDoor)AlgorithmFactory.NewDrawWallOpening(DrawOpeningType.Door, this, GetIsMetric())).GetBoundingCube();
		}

		/// <summary>
		/// Keeps the base height only if the raised opening still fits its owner. It returns early
		/// when there is no owner or the base height is already zero.
		/// </summary>
		private void ValidateBaseHeight()
		{
			Dimensioned owner = GetOwner();

			if (owner == null || BaseHeight == 0)
				return;

			bool missing = HelperIsMissing(owner);

			// A missing owner with an opening that goes to the top of the wall keeps its base
			// height unchanged.
			if (missing && GoesToTopOfWall)
				return;

            bool ok;
			Transform flipX;
			if (missing)
			{
				// These lines leave minHeight holding the larger of the two surface heights.
				// Example: surfaces 2400 and 2700 give 2700. Base 600 with height 2000 reaches
				// 2600 and is kept; height 2200 reaches 2800, so the base is reset.
				double maxHeight = HelperGetSurfaceHeight(owner, 1);
				double minHeight = HelperGetSurfaceHeight(owner, 0);
				if (minHeight < maxHeight)
					minHeight = maxHeight;

				if (BaseHeight + Height <= minHeight)
					return;

				SetBaseHeight(0, false);
				return;
			}

			ok = true;

			// flipX is reused for each surface; every GetElevationTransforms call refills it
			// before use.
			flipX = new Transform();

			if (owner.IsA(TypeID.Wall))
			{
				Polygon p;
				Wall pWall = (Wall)owner;

				if (!HelperViewedInElevation(owner))
				{
					// Tries surface 0 first. If the transformed centre polygon is not inside it,
					// surface 1 is tried. The centre is first re-copied from _centerPoly, because
					// it already carries surface 0's transform.
					var center = new Polygon(_centerPoly);
					p = pWall.GetSurfacePoly(0);
					pWall.GetElevationTransforms(flipX, null, 0);
					p.Transform(flipX);
					center.Transform(flipX);

					if (!p.IsPolyInsidePoly(center))
					{
						p = pWall.GetSurfacePoly(1);
						pWall.GetElevationTransforms(flipX, null, 1);
						p.Transform(flipX);
						center.Set(_centerPoly);
						center.Transform(flipX);
						if (!p.IsPolyInsidePoly(center))
							ok = false;
					}
				}
				else
				{
					int viewedSurface = pWall.ViewedSurface;
					// When the viewed surface is the exterior one, the other surface's polygon is
					// tested, but the transform still comes from the viewed surface. _centerPoly
					// is compared untransformed.
					if (pWall.IsExterior(out int exterior) && (exterior == viewedSurface))
						p = pWall.GetSurfacePoly(viewedSurface.Other());
					else
						p = pWall.GetSurfacePoly(viewedSurface);

					pWall.GetElevationTransforms(flipX, null, viewedSurface);

					p.Transform(flipX);

					if (!p.IsPolyInsidePoly(_centerPoly))
						ok = false;
				}
			}
			else if (owner.IsA(TypeID.RoofWall))
			{
				RoofWall pWall = (RoofWall)owner;
				Polygons p = pWall.GetSurfacePolys(0);
				int pSize = p.Count;
				Polygon center = new Polygon(_centerPoly);
				pWall.GetElevationTransforms(flipX, null, 0);
				p.Transform(flipX);
				if (!pWall.ViewedInElevation)
					center.Transform(flipX);

				// A roof wall passes if any polygon of surface 0 contains the centre. The centre
				// is transformed only when the wall is not viewed in elevation.
				bool report = false;
				for (int i = 0; i < pSize && !report; i++)
					report = p[i].IsPolyInsidePoly(center);
				if (!report)
					ok = false;
			}
			else if (owner.IsA(TypeID.ExteriorSurface))
			{
				ExteriorSurface xs = (ExteriorSurface)owner;
				var center = new Polygon(_centerPoly);
				Polygon p = xs.GetSurfacePolyCopy();
				xs.GetElevationTransforms(flipX, null);

				p.Transform(flipX);
				center.Transform(flipX);

				if (!p.IsPolyInsidePoly(center))
					ok = false;
			}

			// Owners of any other type leave ok true, so the base height stays.
			if (!ok)
				BaseHeight = 0;
		}

		/// <summary>
		/// A wall-owned (or unowned) opening with a non-custom shape reports its Width. In every
		/// other case the result is the XY diagonal of the bounding cube of pWall's surface-0
		/// polygons, or 0 when there are none.
		/// </summary>
		private double GetLinearFeetVariable(Dimensioned pWall)
		{
			double lf = 0;
			Dimensioned owner = GetOwner();
			if (owner == null || owner.IsA(TypeID.WallBase))
			{
				if (_shape != WOPShapeID.SKT_WSH_CUSTOM)
				{
					lf = Width;
					return lf;
				}
			}

			// fall here only for non-wall owners and custom shapes
			Polygons surfPolys = GetSurfacePolys(pWall, 0);
			if (surfPolys.Count > 0)
			{
				BoundingCube cube = new BoundingCube(surfPolys);
				lf = cube.DiagonalLengthXY;
			}

			return lf;
		}

		/// <summary>
		/// Height of the bounding cube around pWall's surface-0 opening polygons, or 0 when there
		/// are none.
		/// </summary>
		private double GetHeightVariable(Dimensioned pWall)
		{
			double ht = 0;

			Polygons surfPolys = GetSurfacePolys(pWall, 0);
			if (surfPolys.Count > 0)
			{
				BoundingCube cube = new BoundingCube(surfPolys);
				ht = cube.Height;
			}

			return ht;
		}

		private double CalcPerimFloorInSU_oldMethod(Dimensioned pWall, Polygons surfPolys, int surface)
		{
			double perim = 0;

			// Builds numbered below 500 compare the base height to zero exactly; later builds use
			// the tolerant EQ0. A raised opening contributes no floor perimeter.
			if (((int)BuildNumber < 500) ? BaseHeight == 0 : BaseHeight.EQ0())
			{
				if (HelperIsArcedWall(pWall))
					perim = GetOpeningArc(pWall).Length;
				else if (surfPolys.Count > 0)
					perim = surfPolys[0].GetPerimeterLength(0, 1);
			}

			return perim;
		}

		/// <summary>
		/// Wall-owned openings with a non-custom shape use the old method. Otherwise, on a straight
		/// wall, it adds each side whose two ends both sit at the floor Z, which is the lowest Z of
		/// the wall surface. Example: a bottom edge from (0,0,0) to (900,0,0) on a floor at Z 0
		/// adds 900. Raised edges add nothing.
		/// </summary>
		private double CalcPerimFloorInSU(Dimensioned pWall, Polygons surfPolys, int surface)
		{
			double perim = 0;
			Dimensioned owner = GetOwner();
			if (owner == null || owner.IsA(TypeID.WallBase))
			{
				if (_shape != WOPShapeID.SKT_WSH_CUSTOM)
					return CalcPerimFloorInSU_oldMethod(pWall, surfPolys, surface);
			}
			// fall here only for non-wall owners and custom shapes
			if (HelperIsArcedWall(pWall))
			{
				if (((int)BuildNumber < 500) ? BaseHeight == 0 : BaseHeight.EQ0())
					perim = GetOpeningArc(pWall).Length;
			}
			else
			{
				double floorLevel = HelperGetSurfacePoly(pWall, surface).GetMinZ();
				foreach (Polygon thisPoly in surfPolys)
				{
					for (int i = 0; i < thisPoly.Count; i++)
					{
						thisPoly.GetSide(i, out PointD pt1, out PointD pt2);
						if (pt1.Z.EQ(floorLevel) && pt2.Z.EQ(floorLevel))
						{
							double len = pt2.Distance(pt1);
							perim += len;
						}
					}
				}
			}

			return perim;
		}

		/// <summary>
		/// On an arced wall the whole arc length counts with no further test. Otherwise the first
		/// polygon's perimeter from vertex 2 to its last vertex counts only when the opening
		/// reaches the wall top and that surface reaches the ceiling.
		/// </summary>
		private double CalcPerimCeilingInSU_oldMethod(Dimensioned pWall, Polygons surfPolys, int surface)
		{
			double perim = 0;
			if (HelperIsArcedWall(pWall))
				perim = GetOpeningArc(pWall).Length;
			else if (surfPolys.Count > 0 && GoesToTopOfWall && SurfaceGoesToCeiling(pWall, surface))
			{
				Polygon poly = surfPolys[0];
				perim = poly.GetPerimeterLength(2, poly.Count - 1);
			}

			return perim;
		}

		private double CalcPerimCeilingInSU(Dimensioned pWall, Polygons surfPolys, int surface)
		{
			double perim = 0;
			Dimensioned owner = GetOwner();
			if (owner == null || owner.IsA(TypeID.WallBase))
			{
				if (_shape !=
				    WOPShapeID.SKT_WSH_CUSTOM)
					return CalcPerimCeilingInSU_oldMethod(pWall, surfPolys, surface);
			}

			// fall here only for non-wall owners and custom shapes
			if (HelperIsArcedWall(pWall))
				perim = GetOpeningArc(pWall).Length;
			else if ((pWall != null) && !pWall.IsA(TypeID.ExteriorSurface))
			{
				bool addPerim;
				// For its own parent the cached GoesToTopOfWall and SurfaceGoesToCeiling are used.
				// For any other wall, both tests are computed against that wall.
				if (pWall == Parent)
					addPerim = GoesToTopOfWall && SurfaceGoesToCeiling(pWall, surface);
				else
					addPerim = CalcGoesToTopOfWall(pWall) && CalcSurfaceGoesToCeiling(pWall, surface);
				if (addPerim)
				{
					// Only sides with both ends at the surface's highest Z are summed. A null
					// pWall or an exterior surface leaves the result 0.
					double ceilingLevel = HelperGetSurfacePoly(pWall, surface).GetMaxZ();
					foreach (Polygon thisPoly in surfPolys)
					{
						for (int i = 0; i < thisPoly.Count; i++)
						{
							thisPoly.GetSide(i, out PointD pt1, out PointD pt2);
							if (pt1.Z.EQ(ceilingLevel) && pt2.Z.EQ(ceilingLevel))
							{
								double len = pt2.Distance(pt1);
								perim += len;
							}
						}
					}
				}
			}

			return perim;
		}

		/// <summary>
		/// Picks the wall whose group this opening belongs to. The owner is returned unchanged
		/// unless the owner is an exterior surface and multi-group openings are enabled.
		/// </summary>
		public Dimensioned GetGroupWall(bool bForceOther)
		{
			Dimensioned owner = GetOwner();

			// only works for outside walls.
			if (DISABLE_MULTI_GROUP_OPENINGS || (owner == null) || !owner.IsA(TypeID.ExteriorSurface))
				return owner;

			bool otherGroupOk = false;
			Level currentLevel = null;

			View iwv = Document.GetView("--Internal Working View--");
			if (iwv != null)
			{
				// A camera view with display flag 64, or an exterior current level, returns the
				// owner unless bForceOther is set. If bForceOther is set in those cases, another
				// group is allowed. Forcing without either condition also returns the owner.
				if (iwv.Type == View.ViewType.Camera && iwv.IsDisplayFlagOn(64))
				{
					if (!bForceOther)
						return owner;
					otherGroupOk = true;
				}

				currentLevel = iwv.GetCurrentLevel();
				if (currentLevel != null)
				{
					if (currentLevel.IsExteriorLevel)
					{
						if (!bForceOther)
							return owner;
						otherGroupOk = true;
					}
				}
			}

			if (!otherGroupOk && bForceOther)
				return owner;

			int graph_idx = OpensToSide();

			Dimensioneds table = GetAllOverlapingWalls();
			Dimensioned gwOther = null;
			Dimensioned gwOwner = null;
			Dimensioned gw = null;

			// The first pass accepts only walls on the current level, and the second accepts walls
			// on any level. The second pass runs only if the first found nothing. With no current
			// level the first pass matches nothing.
			for (int groupMatch = 1; groupMatch >= 0; groupMatch--)
			{
				for (int i = 0; i < table.Count; i++)
				{
					if (table[i].IsA(TypeID.WallBase))
					{
						WallBase wall = table[i] as WallBase;
						Level wallLevel = wall?.GetLevel();
						// A wall with no level gets level ID 0.
						SktID levelID = (SktID)(wallLevel?.ID ?? 0);
						if (wall != null && (groupMatch == 0 || (currentLevel != null && levelID == currentLevel.ID)))
							for (int graph = 0; graph < 2; graph++)
							{
								Group group = wall.GetGroup(graph);
								if (group == null || group.IsA(TypeID.Level))
								{   // save the first wall to cover the full height.
									if (gw == null || wall.ID < gw.ID)
										gw = wall;
								}
								else
								{
									if (graph == graph_idx)
									{ // save the first wall on the same side as the opening.
										if ((gwOwner == null) || (wall.ID < gwOwner.ID))
											gwOwner = wall;
									}

									if ((gwOther == null) || (wall.ID < gwOther.ID))
										gwOther = wall;
								}
							}
					}
				}

				// see if we have some relevant walls so we don't have to go to the next loop
				if ((gw != null) || (gwOwner != null) || (gwOther != null))
					break;
			}

			// The preference order is: a group on the opening's side, then any other non-level
			// group, then a level or no-group wall, then the owner.
			Dimensioned res = owner;
			if (gwOwner != null)
				res = gwOwner;
			else if (gwOther != null)
				res = gwOther;
			else if (gw != null)
				res = gw;

			return res;
		}

		private Polygon GetRoundShape(Polygon startingPoly)
		{
			Dimensioned owner = GetOwner();
			Polygon poly = new Polygon(startingPoly);
			bool horizontalElevation = HelperViewedInElevation(owner);

			// Side 0 of the starting rectangle gives the half-width vector and the base midpoint.
			// Side 1 gives the full height, read from Y in elevation and from Z otherwise.
			PointD boundary = poly.GetSideNonNormalizedVector(0) * 0.5;
			PointD midPt = poly.P0 + boundary;
			PointD otherSide = poly.GetSideNonNormalizedVector(1);
			double otherWidth = (owner != null && horizontalElevation) ? otherSide.Y : otherSide.Z;
			poly.Clear();

			switch (_shape)
			{
				case WOPShapeID.SKT_WSH_ROUND_ARCH:
				case WOPShapeID.SKT_WSH_FLAT_ARCH:
				{
					PointD rp1 = startingPoly.P0;
					poly.AddPoint(rp1);

					double height = otherWidth;
					// CalcArchParams may change the half-width and the arch height and sets the
					// index range. dupLast adds the second base corner before the curve.
					CalcArchParams(out int begAngle, out int endAngle, ref boundary, ref height, out bool dupLast);
					if (dupLast)
					{
						rp1 = startingPoly.P1;
						poly.AddPoint(rp1);
					}

					// The ellipse centre is raised by the full height less the arch height, so the
					// top of the curve reaches the full opening height.
					midPt = horizontalElevation ? new PointD(midPt.X, midPt.Y + otherWidth - height, midPt.Z) :
						new PointD(midPt.X, midPt.Y, midPt.Z + otherWidth - height);
					for (int i = begAngle; i < endAngle; i++)
					{
						PointD axisPoint = boundary * Angle.QuickCos(i);
						double zCoord = height * Angle.QuickSin(i);

						axisPoint = horizontalElevation ? new PointD(axisPoint.X, zCoord, axisPoint.Z) :
							new PointD(axisPoint.X, axisPoint.Y, zCoord);

						PointD point = midPt + axisPoint;
						poly.AddPoint(point);
					}
				}
				break;

				// Example: a 900-wide, 2000-high rectangle in plan gives a centre 1000 above the
				// base midpoint. The semi-axes are 450 and 1000, sampled at indices 0 to 31.
				case WOPShapeID.SKT_WSH_ROUND:
				{
					midPt = horizontalElevation ? new PointD(midPt.X, midPt.Y + otherWidth / 2, midPt.Z) :
						new PointD(midPt.X, midPt.Y, midPt.Z + otherWidth / 2);

					int begAngle = 0;
					int endAngle = 32;
					double height = otherWidth / 2;
					for (int i = begAngle; i < endAngle; i++)
					{
						PointD axisPoint = boundary * Angle.QuickCos(i);
						double zCoord = height * Angle.QuickSin(i);

						axisPoint = horizontalElevation ? new PointD(axisPoint.X, zCoord, axisPoint.Z) :
							new PointD(axisPoint.X, axisPoint.Y, zCoord);

						PointD point = midPt + axisPoint;
						poly.AddPoint(point);
					}
				}
				break;
				default:
					// Other shapes get an unchanged copy of the starting polygon.
					poly.Set(startingPoly);
					break;
			}

			return poly;
		}

		/// <summary>
		/// Builds eight points around the rectangle's centre, four per half. Each side's cut spans
		/// plus or minus the half-side times QuickSin(2) around that side's midpoint. Negating the
		/// four vectors mirrors the bottom and right edges onto the top and left.
		/// </summary>
		private static Polygon GetOctagonShape(Polygon startingPoly)
		{
			Polygon poly = new Polygon(startingPoly);
			PointD boundaryX = poly.GetSideNonNormalizedVector(0) * 0.5;
			PointD boundaryY = poly.GetSideNonNormalizedVector(1) * 0.5;
			double boundary_sin2 = Angle.QuickSin(2);
			PointD deltaX = boundaryX * boundary_sin2;
			PointD deltaY = boundaryY * boundary_sin2;

			PointD midPt = poly.P0 + boundaryX + boundaryY;
			PointD startPt = midPt;
			poly.Clear();

			for (int i = 0; i < 2; i++)
			{
				PointD startPt2 = startPt - boundaryY - deltaX;
				poly.AddPoint(startPt2);
				poly.AddPoint(startPt2 + deltaX + deltaX);
				startPt2 = startPt + boundaryX - deltaY;
				poly.AddPoint(startPt2);
				poly.AddPoint(startPt2 + deltaY + deltaY);

				// Invert to do the other half of the poly.
				boundaryX = -boundaryX;
				boundaryY = -boundaryY;
				deltaX = -deltaX;
				deltaY = -deltaY;
			}

			return poly;
		}
		/// <summary>
		/// Heights are swapped when the opening is reversed on its wall, so each height stays with
		/// the same physical end. Example: sideA 2000 and sideB 1500, not reversed: the p0 end
		/// rises 1500 and the p1 end rises 2000.
		/// </summary>
		private Polygon GetTrapezoidShape(Polygon startingPoly)
		{
			if (startingPoly == null)
				return null;

			startingPoly.GetSide(0, out PointD p0, out PointD p1);

			PointD vec = HelperViewedInElevation(GetOwner()) ? new PointD(0, 1, 0) : new PointD(0, 0, 1);
			double sideA = IsReversedOnWall() ? _sideBHeight : _sideAHeight;
			double sideB = IsReversedOnWall() ? _sideAHeight : _sideBHeight;

			PointD p2 = p0 + vec * sideB;
			PointD p3 = p1 + vec * sideA;

			var poly = new Polygon(p1, p0, p2, p3);

			return poly;
		}
		/// <summary>
		/// Gives five points: both base ends rise by _sideAHeight, and a peak sits above the base
		/// midpoint at _sideBHeight. Example: 1800 and 2400 give upright sides of 1800 with an apex
		/// at 2400.
		/// </summary>
		private Polygon GetTriangleShape(Polygon startingPoly)
		{
			if (startingPoly == null)
				return null;

			LineSeg side = startingPoly.GetSide(0);
			PointD p0 = side.P0;
			PointD p1 = side.P1;
			PointD vec = HelperViewedInElevation(GetOwner()) ? new PointD(0, 1, 0) : new PointD(0, 0, 1);
			PointD p2 = p0 + vec * _sideAHeight;
			PointD p3 = p1 + vec * _sideAHeight;
			PointD midPt = side.GetMidPoint() + vec * _sideBHeight;

			var poly = new Polygon();
			poly.AddPoint(p1);
			poly.AddPoint(p0);
			poly.AddPoint(p2);
			poly.AddPoint(midPt);
			poly.AddPoint(p3);
			return poly;
		}

		private Polygon GetCustomPoly(Polygon startingPoly)
		{
			if ((startingPoly == null) || (_customPoly == null))
				return null;

			Polygon theSplinePoly = new Polygon(_customPoly);

			BoundingCube sourcePolyBB = startingPoly.GetBoundingCube();
			BoundingCube splineBB = theSplinePoly.GetBoundingCube();

			double sourcePolyWidth = sourcePolyBB.DeltaX;
			double customShapeWidth = splineBB.DeltaX;
			double sourcePolyHeight = sourcePolyBB.DeltaY;
			double customShapeHeight = splineBB.DeltaY;
			double sourcePolyDepth = sourcePolyBB.DeltaZ;
			double customShapeDepth = splineBB.DeltaZ;

			// Each axis scales the copy of _customPoly to the starting polygon's extent. A custom
			// axis with zero extent keeps scale 1, which avoids dividing by zero. Scaling is about
			// the low corner, and then centres are matched.
			double scaleX = customShapeWidth != 0 ? sourcePolyWidth / customShapeWidth : 1;
			double scaleY = customShapeHeight != 0 ? sourcePolyHeight / customShapeHeight : 1;
			double scaleZ = customShapeDepth != 0 ? sourcePolyDepth / customShapeDepth : 1;

			if ((scaleX != 1) || (scaleY != 1) || (scaleZ != 1))
			{
				PointD scaleFactor = new PointD(scaleX, scaleY, scaleZ);

				// scale it
				theSplinePoly.Scale(scaleFactor, splineBB.Lo);
				splineBB = theSplinePoly.GetBoundingCube();
			}

			// center the custom shape on the parent
			PointD translation = sourcePolyBB.CenterPoint - splineBB.CenterPoint;
			theSplinePoly.Translate(translation);

			return theSplinePoly;
		}

		/// <summary>
		/// Resizes the centre quad of a trapezoid or triangle to the taller of its two side
		/// heights. The P0–P1 base is kept, and the other corners are rebuilt along the P1-to-P2
		/// direction at length h. Example: sides 1500 and 2100 give h = 2100.
		/// </summary>
		private void UpdateTriangleTrapezoidCenterPoly()
		{
			if (Shape != WOPShapeID.SKT_WSH_TRAPEZOID && Shape != WOPShapeID.SKT_WSH_TRIANGLE)
				return;

			double h = Math.Max(_sideAHeight, _sideBHeight);

			PointD p1 = _centerPoly.P0;
			PointD p2 = _centerPoly.P1;
			PointD p3 = _centerPoly.P2;

			var vec = PointD.ScaledVector(p2, p3, h);

			p3 = p2 + vec;

			PointD p4 = p1 + vec;

			_centerPoly.SetAsQuad(p1, p2, p3, p4);
		}

		private void SetItemPropFromAttribDef(IItemDef2 itemDef)
		{
			// Doors take the double-door setting, type and style from the item definition. Windows
			// take shape and window type. Other opening types are left untouched.
			if (_openingType == WOPTypeID.SKT_WOP_DOOR)
			{
				DoubleDoor = itemDef.DoubleDoor;
				DoorType = ItemDefTags.GetDoorTypeFromTag(itemDef.DoorType);
				DoorStyle = ItemDefTags.GetDoorStyleFromTag(itemDef.DoorStyle);
			}
			else if (_openingType == WOPTypeID.SKT_WOP_WINDOW)
			{
				Shape = ItemDefTags.GetWOPShapeFromTag(itemDef.OpeningShape);
				WindowType = ItemDefTags.GetWindowStyleFromTag(itemDef.WindowType);
			}
		}

		private void SetDimensions(PointD dim, double baseHeight)
		{
			// A value of -1 means leave that value as it is. Y is the width and Z the height; X is
			// not read.
			if (dim.Y != -1)
				SetWidth(dim.Y);
			if (dim.Z != -1)
				SetHeight(dim.Z);
			if (baseHeight != -1)
				SetBaseHeight(baseHeight, true);
		}

		/// <summary>
		/// The pick tolerance is half the owner's thickness plus the view's selection distance. An
		/// exterior surface uses a fixed thickness of 762, and any other owner type never selects.
		/// Example: thickness 152 and selection distance 100 give 176.
		/// </summary>
		private bool IsSelected(DisplayParams dp, PointD pt, LineSeg seg, SelectionRecord record)
		{
			bool success = false;

			Dimensioned owner = GetOwner();
			double dist, selDist, thickness;

			if (owner.IsA(TypeID.WallBase))
				thickness = ((WallBase)owner).Thickness;
			else if (owner.IsA(TypeID.ExteriorSurface))
				thickness = 762;
			else
				return false;

			if (HelperIsArcedWall(owner))
			{
				PointD p0 = seg.P0;
				PointD p1 = seg.P1;
				Arc theArc = HelperGetArcInfo(owner);
				Arc splitArc = theArc.GetArcSplitOnPoints(p0, p1);

				PointD nearestPt;
				// The point counts only if it projects inside the opening's stretch of the arc or
				// segment. record gets the distance whenever that holds, even when the point is
				// outside the tolerance.
				double split = splitArc.SnapPoint(pt, out nearestPt);

				if (split.Range0_1())
				{
					selDist = (thickness / 2) + dp.view.GetSelectionDistance();
					dist = nearestPt.Distance2D(pt);
					record?.SetAsLinearDistance(dist, false);
					if (dist < selDist)
						success = true;
				}
			}
			else
			{
				double split = seg.SnapT(pt);
				if (split.Range0_1())
				{
					selDist = (thickness / 2) + dp.view.GetSelectionDistance();
					dist = seg.DistanceXY(pt);
					record?.SetAsLinearDistance(dist, false);
					if (dist < selDist)
						success = true;
				}
			}

			return success;
		}

		/// <summary>
		/// Clearing the render list makes the next display rebuild it. The first centre edge counts
		/// as horizontal when its X run is at least its Y run, ties included. Flag 32 always
		/// toggles. Flag 16 toggles as well when hFlag matches that orientation.
		/// </summary>
		private void Flip(bool hFlag)
		{
			ClearRenderList();

			PointD p1 = _centerPoly.P0;
			PointD p2 = _centerPoly.P1;

			bool hSide = Math.Abs(p1.X - p2.X) >= Math.Abs(p1.Y - p2.Y);

			ToggleFlag(ref _flags, 32);

			if (hSide == hFlag)
				ToggleFlag(ref _flags, 16);
		}

		private double GetLowerSurfaceMaxHeight(Dimensioned pWall)
		{
			// The single-argument form always passes false.
			return GetLowerSurfaceMaxHeight(pWall, false);
		}
	}
}
