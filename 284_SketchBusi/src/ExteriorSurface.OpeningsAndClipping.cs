/*
 * Manages an exterior surface's relationship to walls and roofs: which walls it is snapped to,
 * which wall openings it takes over, and how its outline is clipped against roofs and given a
 * parapet. Snapping tests in CalcIsSnappedToWall feed AddWallToSharedSnapRecords, which records
 * IDs on both sides and then moves openings across through StealOpeningsFromSnappedWalls. Clip
 * rebuilds _clippedPoly, ManualEditPoly and _parapets, and ConstructFinalPolygons then derives
 * _finalPolygons from them. Many queries build _finalPolygons lazily when it is empty, and
 * GetElevationTransforms maps geometry into the surface's own elevation frame for the overlap and
 * containment tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using static Sketch.Interface.SketchBuildNumberEnum;
using static Sketch.Sys.SketchMath;

namespace Sketch.Busi
{
	public partial class ExteriorSurface : Dimensioned, IDumpableObject, ICanHostShape, IHasPolygon, IHasGroup, IImageInspectable
	{
		/// <summary>
		/// This method is used in determining whether an exterior surface is a candidate for snapping onto to a wall
		/// The reason this method is overridden is because:
		/// ExteriorSurface points lie within the plane of the ExteriorSurface
		/// WallSurface points lie at the extremities of a WallSurface. (ex a StdWall with 2 WallSurfaces has two pairs of WallSurface points. Each pair contains the same points as the ExteriorSurface on one end)
		/// In FindCloseOwners we need to measure the distance of a WallSurface to the ExteriorSurface in the case of a StdWall (which has two WallSurfaces)
		/// Since FindCloseOwner is not told which WallSurface is closest, we can make it believe that each surface point is part of the same plane as the ExteriorSurface
		/// By snapping to the ExteriorSurface plane. ExteriorSurface and WallSurface planes are parallel.
		/// </summary>
		/// <param name="wall"></param>
		/// <param name="distEps"></param>
		/// <param name="wallSurfaceIDs"></param>
		/// <returns></returns>
		public bool CalcIsSnappedToWall(WallBase wall, double distEps, out SktIDs wallSurfaceIDs)
		{
			// Assigned before any early return so the out value is an empty set, never null, when
			// the method returns false.
			wallSurfaceIDs = new SktIDs();

			if (wall == null)
				return false;

			if (wall.GetLength() < MAT_SHAPE_TRIM_EDGE_EXTEND)
				return false;

			if (wall.Thickness == 0 && !wall.IsA(TypeID.RoofWall))
				distEps += DefaultWallThickness * 0.5; // seems to be an issue placing a Render To Wall hovering just off the wall

			Polygon exteriorSurfacePoly = GetSurfacePolyCopy();
			PlaneEq exteriorSurfacePlaneEquation = exteriorSurfacePoly.CalcPlaneEquation();
			double minZ = exteriorSurfacePoly.GetMinZ();
			double maxZ = exteriorSurfacePoly.GetMaxZ();

			// The base edge is taken here, before exteriorSurfacePoly is moved into elevation
			// space, so the segment overlap test below runs in plan coordinates.
			List<LineSeg> thisLine = new List<LineSeg>();
			LineSeg exteriorSurface2D = exteriorSurfacePoly.GetSide(0);
			thisLine.Add(exteriorSurface2D);

			var trans = new Transform();
			GetElevationTransforms(trans, null);
			exteriorSurfacePoly.Transform(trans);
			BoundingCube exteriorSurfaceBBox = exteriorSurfacePoly.GetBoundingCube();

			SktIDs wallIDs = new SktIDs();
			Polygons wallPolys = new Polygons();
			if (wall.IsA(TypeID.RoofWall))
			{
				// A roof wall has several polygons but only its first surface's ID is kept, so
				// wallIDs holds one entry even when wallPolys holds many.
				RoofWall roofWall = (RoofWall)wall;
				Polygons roofPolys = roofWall.GetPolys();
				for (int i = 0; i < roofPolys.Count; i++)
				{
					wallPolys.Add(new Polygon(roofPolys[i]));
				}

				WallSurface surface = roofWall.GetSurface(0);
				if (surface != null)
					wallIDs.Add(surface.ID);
				else
					wallIDs.Add(0);
			}
			else
			{
				foreach (WallSurface surface in wall.GetWallSurfaces())
				{
					wallPolys.Add(surface.GetSurfacePolyCopy());
					wallIDs.Add(surface.ID);
				}
			}

			double bestDist = double.MaxValue;
			SktID bestID = 0;

			// A candidate must pass four tests in turn: plane distance within distEps and no worse
			// than the best so far, overlapping Z ranges, overlapping elevation-space boxes, and a
			// shared plan segment at least distEps long.
			for (int pnum = 0; pnum < wallPolys.Count; pnum++)
			{
				Polygon wallPoly = wallPolys[pnum];
				if (wallPoly.Count >= 2)
				{
					PointD p0 = wallPoly.P0;
					// Only the first point is measured, which relies on the wall planes being
					// parallel to this surface's plane.
					double dist = exteriorSurfacePlaneEquation.Distance(p0);
					if (dist <= distEps && dist <= bestDist)
					{
						BoundingCube wallBoundingCube_3d = wallPoly.GetBoundingCube();
						if (!wallBoundingCube_3d.HiZ.LE(minZ) && !wallBoundingCube_3d.LoZ.GE(maxZ))
						{
							// Side 0 is read before the Transform call on the next line changes
							// wallPoly in place.
							LineSeg wallPoly2D = wallPoly.GetSide(0);
							wallPoly.Transform(trans);
							wallBoundingCube_3d = wallPoly.GetBoundingCube();
							if (wallBoundingCube_3d.OverlapsXY(ref exteriorSurfaceBBox, distEps, true))
							{
								List<LineSeg> otherLine = new List<LineSeg>();
								otherLine.Add(wallPoly2D);

								List<LineSeg> overlapSegs = new List<LineSeg>();
								LineSeg.GetOverlappingSegments(thisLine, otherLine, overlapSegs, distEps);
								if (overlapSegs.Count != 0 && overlapSegs[0].GetLengthXY() >= distEps)
								{
									bestDist = dist;
									// For roof walls pnum indexes polygons, not IDs, so the single
									// stored ID is used instead of wallIDs[pnum].
									bestID = wall.IsA(TypeID.RoofWall) ? wallIDs[0] : wallIDs[pnum];
								}
							}
						}
					}
				}
			}

			if (bestID.IsValid())
			{
				// A zero-thickness wall reports every one of its surface IDs; a thick wall reports
				// only the closest matching surface.
				if (wall.Thickness == 0)
				{
					wallSurfaceIDs = wallIDs;
				}
				else if (wall.Thickness != 0)
				{
					wallSurfaceIDs.Add(bestID);
				}
			}
			return !wallSurfaceIDs.IsEmpty();
		}

		public void GetSnappedWalls<T>(List<T> snapped) where T : Base
		{
			GetSnappedWalls(snapped, Document);
		}

		public void GetSnappedWalls<T>(List<T> snapped, Document doc) where T : Base
		{
			// Records hold wall IDs and wall surface IDs together; the null check, the SectorWall
			// exclusion and the cast to T keep only objects of the requested kind.
			foreach (SktID id in SharedSnapRecordIDs)
			{
				Base b = doc.GetByID<Base>(id);
				if (null != b && !b.IsA(TypeID.SectorWall) && b as T != null)
					snapped.Add(b as T);
			}
		}

		public bool IsOpeningCompletelyInside(WallOpening opening, double distEps)
		{
			// Check the height of the opening to the height of the wall
			BoundingCube openingCube = opening.GetCenterPoly().GetBoundingCube();
			// The Z test runs on untransformed geometry: an opening entirely above or below the
			// surface's height range is rejected at once.
			BoundingCube exteriorSurfaceCube = _extentsPoly.GetBoundingCube();
			if (openingCube.Hi.Z < exteriorSurfaceCube.Lo.Z || openingCube.Lo.Z > exteriorSurfaceCube.Hi.Z)
				return false;

			// Check whether the wall's center poly is in or under (must be flush with wall) the wall surface
			LineSeg openingLine = opening.GetCenterLine();
			LineSeg exteriorSurfaceLine = Get2DSegment();
			PointD openingVector = openingLine.GetVectorXY();
			PointD exteriorVector = exteriorSurfaceLine.GetVectorXY();
			// Centre line and surface edge must be parallel in plan within one degree.
			if (!openingVector.IsParallelXY(exteriorVector, Angle.Turn.Deg1_0))
				return false;

			Dimensioned owner = opening.GetOwner();
			if (null != owner)
			{
				// The tolerance grows by half the owner's thickness, so an opening centred in a
				// thick wall can still count as flush; zero-thickness non-roof walls use
				// DefaultWallThickness instead.
				double thickness = WallOpening.HelperThickness(owner);
				if (thickness == 0 && owner.IsA(TypeID.WallBase) && !owner.IsA(TypeID.RoofWall))
					thickness = DefaultWallThickness;
				distEps += thickness * 0.5;
			}

			if (!openingLine.IsColinearPerpDistXY(exteriorSurfaceLine, distEps))
				return false;

			// The opening is within the same plane as the wallSurface so 
			// create a transform for mapping everything into the XZ Plane
			var trans = new Transform();
			WallOpening.HelperGetElevationTransforms(this, trans, new Transform(), 0);

			// Transform the opening centerPoly into the XZ Plane
			Polygon erosionSurfacePoly = GetSurfacePolyCopy();
			erosionSurfacePoly.Transform(trans);
			Polygon openingCenterPoly = opening.GetCenterPoly();
			// The centre polygon is only transformed when its owner isn't viewed in elevation.
			if (!WallOpening.HelperViewedInElevation(owner))
				openingCenterPoly.Transform(trans);

			exteriorSurfaceCube = erosionSurfacePoly.GetBoundingCube();
			openingCube = openingCenterPoly.GetBoundingCube();

			// A quick bounding-box check in the transformed space, with a 1e-06 tolerance, comes
			// before the exact polygon containment test.
			if (!BoundingCube.IsAInsideBXY(ref openingCube, ref exteriorSurfaceCube, 1e-06))
				return false;

			// The BoundingCube intersection exited and both wall and opening are formed on the same plane
			// So check to see if the opening is inside of some portion of the wall.  
			if (null == _finalPolygons || _finalPolygons.Count == 0)
				ConstructFinalPolygons();
			// The opening counts as inside when any single final polygon contains it, not when the
			// union of them does.
			for (int i = 0; i < _finalPolygons.Count; i++)
			{
				Polygon wallPoly = new Polygon(_finalPolygons[i]);
				wallPoly.Transform(trans);

				if (wallPoly.IsPolyInsidePoly(openingCenterPoly, 1e-06, 1e-06, false, true))
					return true;
			}

			return false;
		}

		public bool StealOpeningsFromSnappedWalls(WallBases snappedWalls)
		{
			var trans = new Transform();
			GetElevationTransforms(trans, null);

			bool addedIncompleteWalls = false;

			// The surface's own openings are captured once, before any wall is processed.
			WallOpenings extCurPoints = new WallOpenings(GetWallOpenings());

			foreach (WallBase wallBase in snappedWalls)
			{
				if (!wallBase.IsArcedWall)
				{
					// A copy is looped backwards because openings are deleted from the wall inside
					// the loop.
					WallOpenings stdWallOpenings = new WallOpenings(wallBase.GetWallOpenings());

					for (int pnum = stdWallOpenings.Count - 1; pnum >= 0; pnum--)
					{
						WallOpening opening = stdWallOpenings[pnum];

						// Containment is tested before anything is deleted, so the result reflects
						// the opening in its original place.
						bool needs2BeSplit = IsOpeningCompletelyInside(opening, 127);

						int foundIndex = -1;

						Polygon stdWallOpening = opening.GetCenterPoly();
						if (!wallBase.ViewedInElevation)
							stdWallOpening.Transform(trans);
						BoundingCube bBox1 = stdWallOpening.GetBoundingCube();

						// Only the first of this surface's openings whose transformed box overlaps
						// with zero tolerance is matched.
						for (int i = 0; i < extCurPoints.Count; i++)
						{
							Polygon extWallOpening = extCurPoints[i].GetCenterPoly();
							extWallOpening.Transform(trans);
							BoundingCube bBox2 = extWallOpening.GetBoundingCube();
							if (BoundingCube.OverlapsXY(ref bBox1, ref bBox2, 0, true))
							{
								foundIndex = i;
								break;
							}
						}
						// When the wall's opening overlaps one this surface already has, both are
						// deleted rather than one replacing the other.
						if (foundIndex >= 0)
						{
							LineItemPasteInfo.RemoveItems(opening, -1);                                 //surrounding is removed first
							LineItemPasteInfo.RemoveItems(extCurPoints[foundIndex], -1);

							wallBase.DeleteChild(opening);
							DeleteChild(extCurPoints[foundIndex]);

						}
						else if (needs2BeSplit)
						{
							addedIncompleteWalls = true;

							// A negative dot product means the surface faces away from the wall,
							// so the hinge side is swapped to keep the door hinged on the same
							// physical side.
							if (GetFaceNormal().DotProduct(wallBase.GetNormal()) < 0)
							{
								opening.HingeEnd = (opening.HingeEnd == 0) ? 1 : 0;                 // reverse the hinge side

							}


							// The groups are read before cloning because the clone gets new IDs
							// and new groups, and line items are moved from the old groups to the
							// new ones.
							Group groupFront = opening.GetGroup();
							Group groupBack = opening.GetOtherGroup();
							var oldOpen = opening;
							opening = AddOpening(opening);                                          // will change this opening into a valid 2-piece one
							wallBase.DeleteChild(oldOpen);
							if (null != opening)
							{
								opening.MoveLineItemsAssociatedWithOpening(groupFront, groupBack,
									opening.GetGroup(), opening.GetOtherGroup(), opening.Host);
								opening.WallChanged();
							}
							else
							{
							    LineItemPasteInfo.RemoveItems(opening, -1);
							}
							GetLevel().UniquifyAcrossAllLevels(opening, false);
						}
						// These cache resets run for every opening examined, whichever branch was
						// taken.
						wallBase.Dirty = true;
						wallBase.ClearDrawingCache();
						wallBase.ClearRenderList();
						foreach (var wallSurface in wallBase.GetWallSurfaces())
						{
							wallSurface.ClearRenderList();
						}
					}
				}
			}
			return addedIncompleteWalls;
		}

		/// <summary>
		/// This method returns a copy of the extents polygon. The extents polygon is represents the unclipped wall surface.
		/// </summary>
		/// <returns></returns>
		public Polygon GetSurfacePolyCopy() => new Polygon(_extentsPoly);

		/// <summary>
		/// This method returns a copy of the final clipped polygon
		/// </summary>
		/// <returns></returns>
		public Polygon GetMergedPolyCopy()
		{
			// Falls back to the unclipped extents when no final polygons have been built yet.
			if (_finalPolygons == null || !_finalPolygons.Any())
			{
				return GetSurfacePolyCopy();
			}
			else
				return new Polygon(_finalPolygons[0]);
		}
		

		public void GetElevationTransforms(Transform trans, Transform revTrans)
		{
			// Builds the final polygons on demand; if there is still no usable polygon, trans and
			// revTrans are left as the caller passed them.
			if (_finalPolygons == null || !_finalPolygons.Any() || _finalPolygons[0].Count <= 0)
			{
				ConstructFinalPolygons();
				if (_finalPolygons == null || !_finalPolygons.Any() || _finalPolygons[0].Count <= 0)
					return;
			}
			Polygon surface = _finalPolygons[0];
			// The negated surface normal is measured against +Y. For example, norm (0,1,0) gives
			// acos(1) = 0°, norm (1,0,0) gives 90°, and norm (-1,0,0) gives 90° turned into -90°
			// because x < 0.
			PointD norm = -surface.GetSurfaceNormal(false);
			BoundingCube bBox = surface.GetBoundingCube();
			PointD center = bBox.CenterPoint;

			double x = norm.X;
			PointD PlaneNormal = new PointD(0, 1, 0);
			var angle = Angle.RadToDeg(Math.Acos(norm.DotProduct(PlaneNormal)));
			if (x < 0)
				angle = -angle;

			// The forward transform moves the bounding-box centre to the origin, turns about Z by
			// the angle, then turns -90° in YZ.
			var mat4 = new Mat4();
			mat4.TranslateXY(-center);
			mat4.RotateXY(Angle.ToTurnDegrees(angle));
			mat4.RotateYZ(Angle.Turn.Neg90_0);
			trans.Set(mat4, Sketch.Sys.Transform.TransformFlags.ROTATE | Sketch.Sys.Transform.TransformFlags.TRANSLATE);

			if (null != revTrans)
			{
				// The reverse transform applies the opposite steps in opposite order, so revTrans
				// undoes trans.
				var mat3 = new Mat4();
				mat3.RotateYZ(Angle.Turn.Deg90_0);
				mat3.RotateXY(Angle.ToTurnDegrees(-angle));
				mat3.TranslateXY(center);
				revTrans.Set(mat3, Sketch.Sys.Transform.TransformFlags.ROTATE | Sketch.Sys.Transform.TransformFlags.TRANSLATE);
			}
		}

		public bool ConstructFinalPolygons()
		{
			Polygon sourcePoly;
			// An active roof trim takes priority over manual edits, and any null source falls back
			// to the unclipped extents, so the result always holds exactly one polygon.
			if (ClippingAny())
			{
				sourcePoly = _clippedPoly;
			}
			else
			{
				sourcePoly = ManualEditPoly.EditedPoly;
			}
			if (sourcePoly == null)
				sourcePoly = _extentsPoly;

			_finalPolygons = new Polygons { new Polygon(sourcePoly) };
			ClearRenderList();
			return true;
		}

		public string DumpPoints()
		{
			int wichPolyToDump = 0;					// 0, 1 = _finalPolygons, 2 = ManualEditPoly, 3 = _extentsPoly, 4 = all

			// Case 4 concatenates the final, clipped, manual-edit and extents dumps in that order;
			// with the selector set to 0, only the final polygons are dumped.
			switch (wichPolyToDump)
			{
				case 0:
					return DumpPointsFinalPolygon();
				case 1:
					return DumpPointsFinalPolygon();
				case 2:
					return DumpPointsManualEditPoly();
				case 3:
					return DumpPointsExtents();
				case 4:
					var s_final = DumpPointsFinalPolygon();
					var s_clipped = DumpPointsClippedPoly();
					var s_manualedit = DumpPointsManualEditPoly();
					var s_extents = DumpPointsExtents();
					return s_final + s_clipped + s_manualedit + s_extents;
				default:
					return "";
			}
		}

		public string DumpPointsExtents()
		{
			if (null == _extentsPoly)
			{
				return "";
			}
			return _extentsPoly.DumpPoints();
		}

		public string DumpPointsManualEditPoly()
		{
			if (this.ManualEditPoly == null)
			{
				return "";
			}
			return ManualEditPoly.DumpPoints();
		}

		public string DumpPointsClippedPoly()
		{
			if (null == this._clippedPoly)
			{
				return "";
			}
			return _clippedPoly.DumpPoints();
		}

		public string DumpPointsFinalPolygon()
		{
			if (null == this._finalPolygons || !this._finalPolygons.Any())
			{
				return "";
			}

			string s = "";
			foreach (Polygon poly in _finalPolygons)
			{
				if (null != poly)
				{
					s += poly.DumpPoints();
				}
			}
			return s;
		}

		/// <summary>
		/// Store _extentsPoly and ManualEditPoly.EditedPoly. Will be NULL if there is no manual edit state to preserve
		/// </summary>
		/// <returns></returns>
		public PreserveManualEditState GetCurrentEditPolygon()
		{
			// There is nothing to preserve while roof clipping is on, because the clipped polygon
			// then takes priority over manual edits in ConstructFinalPolygons.
			if (ManualEditPoly == null || ClippingAny())
				return null;

			PreserveManualEditState preservedState = new PreserveManualEditState(_extentsPoly, ManualEditPoly.EditedPoly);
			if (preservedState.IsValid())
				return preservedState;

			return null;
		}

		public bool IsInElevationGroup(CustomReportGroup.Elevation elev)
		{
			CustomReportGroup customGroup = GetByID<CustomReportGroup>(CustomGroupId);

			if (null != customGroup)
			{
				CustomReportGroup.Elevation custElev = customGroup.ElevationGroup;

				// Only the four sides are matched; any other requested value, such as None,
				// returns false even when the group's elevation is also None.
				switch (elev)
				{
					case CustomReportGroup.Elevation.Back:
						return custElev == CustomReportGroup.Elevation.Back;

					case CustomReportGroup.Elevation.Front:
						return custElev == CustomReportGroup.Elevation.Front;

					case CustomReportGroup.Elevation.Right:
						return custElev == CustomReportGroup.Elevation.Right;

					case CustomReportGroup.Elevation.Left:
						return custElev == CustomReportGroup.Elevation.Left;
				}
			}
			return false;
		}

		public bool HasElevationCustomGroup()
		{
			CustomReportGroup customGroup = GetByID<CustomReportGroup>(CustomGroupId);

			return (null != customGroup && CustomReportGroup.Elevation.None != customGroup.ElevationGroup);
		}

		public bool PointIsOnEdge(PointD point, double epsilon = 0)
		{
			Polygon polygon = GetPolygon();
			for (int i = 0; i < polygon.Count; i++)
			{
				// param between 0 and 1 means the point projects onto the side itself rather than
				// onto its extension beyond either end.
				double param = polygon.GetSide(i).SnapPoint(point, out PointD snap);
				if (param >= 0 && param <= 1)
				{
					// epsilon is compared against a squared distance; with the default of 0, the
					// point must lie on the side.
					if (point.DistanceSquared(snap).EQ(epsilon))
						return true;
				}
			}
			return false;
		}

		public ExteriorSurfaces GetTouchingExteriorSurfaces()
		{
			List<ExteriorSurface> candidates = new List<ExteriorSurface>();
			// Every other exterior surface on this level is a candidate; the surface itself is
			// left out so it never appears in its own result.
			foreach (ExteriorSurface exteriorSurface in GetLevel().GetExteriorSurfaces())
			{
				if (exteriorSurface == (ExteriorSurface)this)
					continue;

				candidates.Add(exteriorSurface);
			}
			return GetTouchingExteriorSurfaces(candidates);
		}

		private ExteriorSurfaces GetTouchingExteriorSurfaces(List<ExteriorSurface> candidates)
		{
			LineSeg thisSeg = Get2DSegment();
			ExteriorSurfaces directlyConnected = new ExteriorSurfaces();

			if (candidates == null)
				return directlyConnected;

			foreach (ExteriorSurface candidate in candidates)
			{
				LineSeg candidateSeg = candidate.Get2DSegment();

				if (IsTouching(thisSeg, candidateSeg))
				{
					directlyConnected.Add(candidate);
				}
			}

			// Direct neighbours are removed from the shared list before recursing. Each recursive
			// call also removes what it finds, so every surface is returned once and the search
			// stops when a call finds nothing new.
			foreach (var exteriorSurface in directlyConnected)
			{
				candidates.Remove(exteriorSurface);
			}

			ExteriorSurfaces indirectlyConnected = new ExteriorSurfaces();
			foreach (ExteriorSurface exteriorSurface in directlyConnected)
			{
				// The same candidates list is passed to every recursive call, so a surface reached
				// through one neighbour is no longer available to the next.
				indirectlyConnected.AddRange(exteriorSurface.GetTouchingExteriorSurfaces(candidates));
			}

			directlyConnected.AddRange(indirectlyConnected);
			return directlyConnected;
		}

		private bool IsTouching(LineSeg thisSeg, LineSeg otherSeg)
		{
			// Segments touch when they share an endpoint within EpsilonSamePoint or when they
			// intersect.
			if (thisSeg.SharesEndPoint(otherSeg, EpsilonSamePoint))
			{
				return true;
			}

			if (thisSeg.Intersects(otherSeg, out _, true))
			{
				return true;
			}

			return false;
		}

		public WallOpening AddOpening(WallOpening pOpen)
		{
			return AddOpening(pOpen, null);
		}
		public WallOpening AddOpening(WallOpening pOpen, Fixup<SktID> pFixUp)
		{
			// The clone with new IDs is moved under this surface. The original stays under its old
			// owner, linked only through ReplacedBy, so callers delete it themselves, as
			// StealOpeningsFromSnappedWalls does.
			WallOpening version = pOpen.CloneWithNewIDs<WallOpening>(pFixUp);
			version.MoveUnder(this);
			pOpen.ReplacedBy = version;
			Dirty = true;
			version.UpdateBaseHeight(); 
			version.UpdateArcInfo();            // Will really only need to update the arcspan of the openings' containing wall (the arcwall)
			return version;
		}

		public IEnumerable<WallOpening> GetWallOpenings()
		{
			return ChildrenOfType<WallOpening>();
		}

		public double GetWallOpeningContributions(string variable, bool deducted)
		{
			double val = 0.0;

			var octs = GetWallOpenings();
			var buildNumber = BuildNumber;

			foreach (WallOpening opening in octs)
			{
				// With deducted false, every opening's value is summed. With deducted true, an
				// opening counts only if GetCalcDimVars is set and its SF area exceeds
				// DeductOpeningArea.
				if (!deducted || opening.GetCalcDimVars())
				{
					opening.GetWOPVariable(this, variable, out double var, true, false);
					opening.GetWOPVariable(this, "SF", out double size, true, false);
					// Documents with a build number before BUILD_2016_SEP_SU23 use a plain >
					// comparison; later ones use GT.
					bool bGT = (buildNumber < SketchBuildNumberEnum.BUILD_2016_SEP_SU23 ? size > opening.DeductOpeningArea :
							size.GT(opening.DeductOpeningArea));
					if ((!deducted) || bGT)
						val += var;
				}
			}

			return val;
		}

		public bool AddWallToSharedSnapRecords(WallBase wall, double distEps)
		{
			if (null == wall)
				return false;

			bool ret = false;
			SktIDs wallSurfaceIDs;
			if (CalcIsSnappedToWall(wall, distEps, out wallSurfaceIDs))
			{
				ret = true;

				// AppendUnique keeps repeated calls from adding the same ID twice on either side
				// of the link.
				wall.SharedSnapRecordIDs.AppendUnique(this.ID);                         // add this esurf guid to the wall record

				SharedSnapRecordIDs.AppendUnique(wall.ID);                              // add the wall guid to this esurf record
				SharedSnapRecordIDs.AppendSetUnique(wallSurfaceIDs);                    // add the wallsurface guids to this esurf record

				WallBases toBeStolenFromSnapp = new WallBases();
				toBeStolenFromSnapp.Add(wall);

				// Openings are taken over right after the link is recorded, so a successful snap
				// moves the wall's openings onto this surface.
				StealOpeningsFromSnappedWalls(toBeStolenFromSnapp);

				foreach (WallOpening oc in this.GetWallOpenings())
				{
					if (oc.HasRail)
						oc.RailProps.SetupRailing();
					oc.ForceRedraw(null);
				}
				wall.Dirty = true;
				wall.ClearDrawingCache();
				wall.ClearRenderList();
				foreach (WallSurface surface in wall.GetWallSurfaces())
				{
					surface.Dirty = true;
					surface.ClearRenderList();
				}
				Dirty = true;
				ClearRenderList();

			}

			return ret;
		}

		/// <summary>
		/// Both sides of the link and all the wall's surface IDs are removed; openings this surface
		/// took over earlier stay under it.
		/// </summary>
		public void RemoveWallFromSharedSnapRecords(WallBase wall)
		{
			if (null == wall)
				return;
			wall.SharedSnapRecordIDs.RemoveID(ID);

			SharedSnapRecordIDs.RemoveID(wall.ID);

			wall.Dirty = true;
			wall.ClearDrawingCache();
			wall.ClearRenderList();
			foreach (WallSurface surface in wall.GetWallSurfaces())
			{
				SharedSnapRecordIDs.RemoveID(surface.ID);
				surface.ClearRenderList();
			}

			foreach (WallOpening wallOpening in GetWallOpenings())
			{
				if (wallOpening.HasRail)
				{
					wallOpening.RailProps.SetupRailing();
					wallOpening.Dirty = true;
				}
			}
			Dirty = true;
			ClearRenderList();
		}

		public override void ClearRenderList()
		{
			base.ClearRenderList();
			// Material shapes drawn on this surface have their render lists cleared along with its
			// own.
			foreach (var mat in GetMaterialShapesOnMe())
			{
				mat.ClearRenderList();
			}
		}

		public void ClearSharedSnapRecordIDs()
		{
			if (SharedSnapRecordIDs.IsEmpty())
				return;

			// Walls are collected into a separate list first, because
			// RemoveWallFromSharedSnapRecords edits SharedSnapRecordIDs, the collection
			// GetSnappedWalls reads.
			WallBases snappedWalls = new WallBases();

			GetSnappedWalls(snappedWalls);

			for (int i = 0; i < snappedWalls.Count; i++)
			{
				RemoveWallFromSharedSnapRecords(snappedWalls[i]);
			}

			// The final Clear also drops any IDs that GetSnappedWalls didn't resolve to a
			// WallBase.
			SharedSnapRecordIDs.Clear();
		}

		public void BuildSharedSnapRecordIDs()
		{
			BuildSharedSnapRecordIDs(127);
		}

		public void BuildSharedSnapRecordIDs(double distEps)
		{
			// The links are rebuilt from scratch: every wall on every level is tested, including
			// walls inside each StdRoof2, and each successful snap also moves openings.
			ClearSharedSnapRecordIDs();
			foreach (var level in Document.GetAllLevels())
			{
				foreach (WallBase wall in level.ChildrenOfType<WallBase>())
				{
					AddWallToSharedSnapRecords(wall, distEps);
				}
				foreach (StdRoof2 roof in level.ChildrenOfType<StdRoof2>())
				{
					foreach (WallBase wall in roof.ChildrenOfType<WallBase>())
					{
						AddWallToSharedSnapRecords(wall, distEps);
					}
				}
			}
		}

		public void UpdateOpeningParents(ExteriorSurfaces parentCandidates)
		{
			if (parentCandidates == null)
				return;

			foreach (WallOpening opening in GetWallOpenings())
			{
				// An opening that no longer fits this surface moves under the first candidate that
				// fully contains it; if none does, it stays where it is.
				if (!IsOpeningCompletelyInside(opening, 127))
				{
					foreach (ExteriorSurface candidate in parentCandidates)
					{
						if (candidate.IsOpeningCompletelyInside(opening, 127))
						{
							opening.MoveUnder(candidate);
							break;
						}
					}
				}
			}
		}

		public bool ClippingAny()
		{
			// TRIM_BOTH makes ClippingAbove and ClippingBelow both true; any value other than
			// TRIM_NEITHER counts as clipping.
			return RoofTrimming != ExteriorSurfaceTrimRoofs.TRIM_NEITHER;
		}

		public bool ClippingAbove()
		{
			return RoofTrimming == ExteriorSurfaceTrimRoofs.TRIM_ABOVE || RoofTrimming == ExteriorSurfaceTrimRoofs.TRIM_BOTH;
		}

		public bool ClippingBelow()
		{
			return RoofTrimming == ExteriorSurfaceTrimRoofs.TRIM_BELOW || RoofTrimming == ExteriorSurfaceTrimRoofs.TRIM_BOTH;
		}

		public void ResetClipPoly()
		{
			var basePoly = GetSurfacePolyCopy();

			SetClipFinalPoly(basePoly);
		}

		public void SetClipFinalPoly(Polygon finalPoly)
		{
			_clippedPoly = finalPoly;
			// Resetting ManualEditPoly here starts manual editing again from the new clipped
			// polygon.
			ManualEditPoly = new ManualEditPolygon(finalPoly);
		}

		public void Clip()
		{
			var clips = new ExteriorSurfaceClip.ClippableCollector(Document);

			Clip(clips);
		}

		public void Clip(ExteriorSurfaceClip.ClippableCollector clips)
		{
			// PvtClip empties _finalPolygons, so ConstructFinalPolygons must follow. If clipping
			// stops early, _clippedPoly still holds the extents copy taken at the start, so the
			// final polygon falls back to the unclipped shape.
			PvtClip(clips);

			ConstructFinalPolygons();
		}

		private void PvtClip(ExteriorSurfaceClip.ClippableCollector clips)
		{
			bool anythingToClip = ClippingAny();
			var localPolyToClip = GetSurfacePolyCopy();
			_clippedPoly = GetSurfacePolyCopy();

			_parapets = new Parapets();
			_finalPolygons = new Polygons();
			// Parapets, final polygons, render list and error state are all reset before any work,
			// so a failed clip leaves no stale parapets behind.
			RenderListClear();

			ErrorState = false;

			switch (ParapetType)
			{
				case ParapetTypeID.NONE:
					{
						if (anythingToClip)
						{
							if (!ClipThisExtentsPoly(clips,
								localPolyToClip,
								TrimRoofOverhang,
								ClippingAbove(),
								ClippingBelow(),
								0.0,
								out var clip))
								return;

							SetClipFinalPoly(clip.FinalPoly);
						}
						break;
					}
				case ParapetTypeID.ROOF_CONTOUR:
					{
						GeomD topExteriorSurfaceGeometry;
						Base parentOfHighestRoof = null;

						if (anythingToClip)
						{
							if (!ClipThisExtentsPoly(clips,
								localPolyToClip,
								TrimRoofOverhang,
								ClippingAbove(),
								ClippingBelow(),
								0.0,
								out var clip))
								return;

							SetClipFinalPoly(clip.FinalPoly);
							topExteriorSurfaceGeometry = clip.TopGeomD;
							clip.TopLines.GetFirstNonNullParent(out parentOfHighestRoof);
						}
						else
						{
							// Without roof clipping, the parapet follows the top edge of the
							// manually edited polygon, and no roof parent is known, so
							// parentOfHighestRoof stays null.
							if (!ManualEditPolygon.DeriveTopBottomGeometry(ManualEditPoly.EditedPoly, EpsilonSamePoint,
								false, out topExteriorSurfaceGeometry, out _))
								return;
						}

						if (Polygon.NullOrEmpty(topExteriorSurfaceGeometry, 2))
							return;

						ParapetConstruct(clips, parentOfHighestRoof, topExteriorSurfaceGeometry, _parapets);

						break;
					}
				case ParapetTypeID.MANUAL:
					{
						if (anythingToClip)
						{
							if (!ClipThisExtentsPoly(clips,
								localPolyToClip,
								TrimRoofOverhang,
								ClippingAbove(),
								ClippingBelow(),
								ParapetHeight,
								out var clip))
								return;

							SetClipFinalPoly(clip.FinalPoly);

							var topExteriorSurfaceGeometry = clip.TopGeomD;

							// set the parent owner based on the top (after the height adjustment) polys
							clip.TopLines.GetFirstNonNullParent(out var primaryParent);

							ParapetConstruct(clips, primaryParent, topExteriorSurfaceGeometry, _parapets);
						}
						break;
					}
			}
		}
		
		public bool ParapetConstruct(ExteriorSurfaceClip.ClippableCollector clips,
			Base primaryParentRoof,
			GeomD topExteriorSurfaceGeometry,
			Parapets parapets)
		{
			var exteriorSurfaceDirection = GetFaceNormal();

			if (_flipParapetDirection)
			{
				exteriorSurfaceDirection = -exteriorSurfaceDirection;
			}

			// The parapet is offset along the face normal, reversed when _flipParapetDirection is
			// set. For example, a normal of (0,-1,0) with ParapetThickness 6 gives a translation
			// of (0,-6,0).
			var translation = exteriorSurfaceDirection * ParapetThickness;

			var extentsParapet = GetSurfacePolyCopy();
			extentsParapet.Translate(translation);

			GeomD translatedTopExteriorSurfaceGeometry = new GeomD(topExteriorSurfaceGeometry);
			translatedTopExteriorSurfaceGeometry.Translate(translation);
			
			// The offset copy is clipped only below, with overhang trimming on, to find where the
			// parapet's far face meets the roof.
			if (!ClipThisExtentsPoly(clips,
				extentsParapet,
				true,
				false,
				true,
				0.0,
				out var parapetClip))
			{
				parapets.SetErrorCase(extentsParapet);
				return false;
			}

			var parapetClippedBottom = parapetClip.BottomGeomD;

			if (Polygon.NullOrEmpty(parapetClippedBottom, 2))
			{
				parapets.SetErrorCase(extentsParapet);
				return false;
			}

			// faceA runs along the clipped bottom and back across the offset top. faceB and faceC
			// close the two ends, pairing the first bottom point with the last top points and the
			// last bottom point with the first top points.
			var faceA = new Polygon(parapetClippedBottom);
			faceA.AddPoints(translatedTopExteriorSurfaceGeometry);

			var faceB = new Polygon();
			faceB.SetAsQuad(
				parapetClippedBottom[0],
				parapetClippedBottom[0] - translation,
				topExteriorSurfaceGeometry[topExteriorSurfaceGeometry.Count - 1],
				translatedTopExteriorSurfaceGeometry[translatedTopExteriorSurfaceGeometry.Count - 1]
			);

			var faceC = new Polygon();
			faceC.SetAsQuad(
				parapetClippedBottom[parapetClippedBottom.Count - 1],
				parapetClippedBottom[parapetClippedBottom.Count - 1] - translation,
				topExteriorSurfaceGeometry[0],
				translatedTopExteriorSurfaceGeometry[0]
			);

			var parapetSideFaces = new Polygons();
			parapetSideFaces.Add(faceA);
			parapetSideFaces.Add(faceB);
			parapetSideFaces.Add(faceC);

			// The top cap is built as strips between the offset top edge and the original top
			// edge.
			var parapetTopGeometry = ParapetConstruction.GetPolygonsFromStrips(translatedTopExteriorSurfaceGeometry,
				topExteriorSurfaceGeometry);

			var parapet = new Parapet(parapetSideFaces, parapetTopGeometry);

			parapets.Add(parapet);

			return true;
		}
	}
}
