/*
 * Serves a wall's measurement, variable, surface and property queries. GetLinearMeasurement picks
 * measurement endpoints, display flags and 3D height offsets. GetVariableDefs keeps a locked cache
 * of variable definitions that is rebuilt when the culture, the unit system or the deck attachment
 * changes. SetSurfaceBase and GetMaxSurfaceHeight move and measure the two surface polygons. The
 * missing-wall members judge state from overlapping standard openings, and IsValidProperty uses
 * that state, the construction type, the adjoining rooms and host features to decide which
 * properties apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Sys;
using static Sketch.Interface.Extras.SktMath;
using static Sketch.Interface.Extras.SktMathExt;



namespace Sketch.Busi
{
	public partial class Wall : WallBase
	{
		/// <summary>
		/// Measurement IDs for arc height and arc radius are handled first. Any other ID is treated
		/// as a surface measurement, and only MSR_SURFACE_0 maps to side 0. Every path returns
		/// true; degenerate walls return both points at the origin.
		/// </summary>
		public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
		{
			var type = (MSR_TYPE)mmt.GetID();

			// Bitmask built up per case and passed to SetDisplayFlags; any bit not assigned stays
			// zero.
			var flags = 0u;
			if (type == MSR_TYPE.MSR_ARC_HEIGHT) {
				// With no positive arc height there is no arc to measure, so both points sit at
				// the origin and neither the flags nor the height offsets are touched.
				if (!DoubleGT(_arcHeight, 0.0)) {
					pt0 = PointD.Origin;
					pt1 = PointD.Origin;
					return true;
				}
				PointD p0 = CenterPoly.P0;
				PointD p1 = CenterPoly.P1;
				// Arc height runs from the midpoint of the center polyline's chord to the arc
				// control point; bit 16 is set only for a convex arc.
				pt0 = PointD.GetMidPointXY(p0, p1);
				pt1 = ArcCntrlPt;

				AssignFlag(ref flags, 1, false);
				AssignFlag(ref flags, 2, false);
				AssignFlag(ref flags, 16, !IsArcConcave());
				mmt.SetDisplayFlags(flags);
				// Lifts both endpoints to the Z of side 0's surface P2, relative to pt0. For
				// example, P2.Z 2438 with pt0.Z 0 gives an offset of 2438.
				var zOffset = GetSurfacePolyNoCopy(0).P2.Z - pt0.Z;
				mmt.Pt0HeightOffset3D = zOffset;
				mmt.Pt1HeightOffset3D = zOffset;
				return true;
			}
			else if (type == MSR_TYPE.MSR_ARC_RADIUS) {
				if (!DoubleGT(_arcHeight, 0.0)) {
					pt0 = PointD.Origin;
					pt1 = PointD.Origin;
					return true;
				}
				// Radius runs from the arc center to the center polyline's start point, with only
				// bit 0x00020000 set.
				pt0 = GetArcCenter();
				pt1 = CenterPoly.P0;
				AssignFlag(ref flags, 0x00020000, true);
				mmt.SetDisplayFlags(flags);
				var zOffset = GetSurfacePolyNoCopy(0).P2.Z - pt0.Z;
				mmt.Pt0HeightOffset3D = zOffset;
				mmt.Pt1HeightOffset3D = zOffset;
				return true;
			}
			int side = type == MSR_TYPE.MSR_SURFACE_0 ? 0 : 1;

			// A zero-length wall gets origin points and no display flags.
			if (IsZeroLength()) {
				pt0 = PointD.Origin;
				pt1 = PointD.Origin;
				return true;
			}

			// Arced walls take their endpoints from the arc surface, straight walls from the
			// surface polygon.
			if (!IsArcedWall) {
				pt0 = GetSurfacePt(side, 0);
				pt1 = GetSurfacePt(side, 1);
			}
			else {
				pt0 = GetArcSurfacePt(side, 0);
				pt1 = GetArcSurfacePt(side, 1);
			}

			// Bits 1 and 2 record right-angle intersections at the start and end of the chosen
			// side; bit 16 marks side 1.
			AssignFlag(ref flags, 1, HasRightAngleIntersection(side, 0));
			AssignFlag(ref flags, 2, HasRightAngleIntersection(side, 1));
			AssignFlag(ref flags, 16, side == 1);
			mmt.SetDisplayFlags(flags);

			double offset;

			// When a sector wall has a sector, the points themselves are projected to the sector
			// and raised by Height + 762.0, and no offsets are written to mmt in this branch.
			// Without a sector, the offset is computed as for an ordinary wall.
			if (IsA(TypeID.SectorWall)) {
				Sector sector = ((SectorWall)this).GetSector();    // Sectors can overlap walls.
				if (sector != null) {
					sector.ProjectToCorrectHeight(ref pt0);
					sector.ProjectToCorrectHeight(ref pt1);
					double height = sector.Height + 762.0;
					pt0 = pt0.AddZ(height);
					pt1 = pt1.AddZ(height);
					return true;
				}
				else {
					offset = GetSurfacePolyNoCopy(side).P2.Z - pt0.Z + 762.0;
					mmt.Pt0HeightOffset3D = offset;
					mmt.Pt1HeightOffset3D = offset;
					return true;
				}
			}
			else if (IsA(TypeID.RailingWall)) {
				var rw = (RailingWall)this;
				// Railing offsets ignore the surface polygon. Wall height counts only when the
				// deck railing construction is not WC_NONE, so WC_NONE gives exactly 762.0.
				offset = ((rw.DeckRailingConstruction == WallConstructionID.WC_NONE) ? 0.0 : rw.WallHeight) + 762.0;
				mmt.Pt0HeightOffset3D = offset;
				mmt.Pt1HeightOffset3D = offset;
				return true;
			}
			else {
				// Offset from pt0 up to the chosen side's P2, plus 762.0.
				offset = GetSurfacePolyNoCopy(side).P2.Z - pt0.Z + 762.0;       // Top of Wall
			}

			mmt.Pt0HeightOffset3D = offset;
			mmt.Pt1HeightOffset3D = offset;
			return true;
		}
		 
		/// <summary>
		/// The whole check-and-rebuild runs under a lock on _varDefs, so concurrent callers never
		/// see a half-filled list.
		/// </summary>
		public override VariableDefs GetVariableDefs(bool inclSubgroups, bool includeNonLineItemVariables)
		{
			lock (_varDefs) {
				IsPartOfDeck(out bool isAttachedToDeckAtBottom, out bool isAttachedToDeckAtTop);
				// Deck variables are used only for a wall attached to a deck at the bottom but not
				// at the top.
				bool includeDeckVars = isAttachedToDeckAtBottom && !isAttachedToDeckAtTop;

				// A change of thread culture forces a rebuild, since the definitions carry
				// localized resource strings.
				var curLang = Thread.CurrentThread.CurrentCulture.Name;
				bool changedLanguages = (_lastVarDefLanguage != curLang);
				if (changedLanguages) {
					_lastVarDefLanguage = curLang;
				}

				// Only refresh the vars if they could have changed
				if (
					(_lastVarDefIncludeDeckVars != includeDeckVars) ||
					(_lastVarDefWasMetric != GetIsMetric()) ||
					 changedLanguages ||
					(includeNonLineItemVariables) ||
					(_lastVarDefRequestWasNonLineItem) ||
					(!_varDefs.Any()))
				{
					// A rebuild also happens whenever this request or the previous one asked for
					// non-line-item variables, or the cache is empty. That flag does not change
					// which definitions are added; it only triggers the rebuild.
					_lastVarDefIncludeDeckVars = includeDeckVars;
					_lastVarDefWasMetric = GetIsMetric();
					_varDefs.Clear();

					// Imperial set: a deck wall gets HH, SF and EW; any other wall gets WW
					// (inches), V, HH, SF and EW. LF is always appended last. The integer argument
					// is 1, 2 or 3, alongside length, area and volume labels.
					if (!GetIsMetric()) {
						if (includeDeckVars) {
							_varDefs.Add(new VariableDef("HH", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RS.TALL_DECK_RAILING_HEIGHT   ));
							_varDefs.Add(new VariableDef("SF", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RS.INTERNAL_DECK_RAILING_AREA  ));
							_varDefs.Add(new VariableDef("EW", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RS.EXTERIOR_DECK_RAILING_AREA  ));
						}
						else {
							_varDefs.Add(new VariableDef("WW", SKT_DIM_UNIT.SKT_DIM_INCH, 1, RS.WIDTH                        ));
							_varDefs.Add(new VariableDef("V",  SKT_DIM_UNIT.SKT_DIM_FOOT, 3, RS.VOLUME_LOWERCASE             ));
							_varDefs.Add(new VariableDef("HH", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RS.TALL_WALL_HEIGHT_LOWERCASE   ));
							_varDefs.Add(new VariableDef("SF", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RS.INTERNAL_WALL_AREA          ));
							_varDefs.Add(new VariableDef("EW", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RS.EXTERIOR_WALL_AREA          ));
						}
						_varDefs.Add(new VariableDef("LF", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RS.LENGTH                         ));
					}
					else {
						// Metric mirrors the imperial list, with M2 in place of SF, LM in place of
						// LF, and all units in meters.
						if (includeDeckVars) {
							_varDefs.Add(new VariableDef("HH", SKT_DIM_UNIT.SKT_DIM_METER, 1, RS.TALL_DECK_RAILING_HEIGHT   ));
							_varDefs.Add(new VariableDef("M2", SKT_DIM_UNIT.SKT_DIM_METER, 2, RS.INTERNAL_DECK_RAILING_AREA));
							_varDefs.Add(new VariableDef("EW", SKT_DIM_UNIT.SKT_DIM_METER, 2, RS.EXTERIOR_DECK_RAILING_AREA));
						}
						else {
							_varDefs.Add(new VariableDef("WW", SKT_DIM_UNIT.SKT_DIM_METER, 1, RS.WIDTH                         ));
							_varDefs.Add(new VariableDef("V",  SKT_DIM_UNIT.SKT_DIM_METER, 3, RS.VOLUME_LOWERCASE              ));
							_varDefs.Add(new VariableDef("HH", SKT_DIM_UNIT.SKT_DIM_METER, 1, RS.TALL_WALL_HEIGHT_LOWERCASE    ));
							_varDefs.Add(new VariableDef("M2", SKT_DIM_UNIT.SKT_DIM_METER, 2, RS.INTERNAL_WALL_AREA           ));
							_varDefs.Add(new VariableDef("EW", SKT_DIM_UNIT.SKT_DIM_METER, 2, RS.EXTERIOR_WALL_AREA           ));
						}
						_varDefs.Add(new VariableDef("LM", SKT_DIM_UNIT.SKT_DIM_METER, 1, RS.LENGTH                         ));
					}
				}

				// Recorded after any rebuild, so the next call knows to rebuild again after a
				// non-line-item request.
				_lastVarDefRequestWasNonLineItem = includeNonLineItemVariables;
				// Callers get a new VariableDefs built from the list rather than the cached list
				// itself.
				return new VariableDefs(_varDefs);
			}
		}

		/// <summary>
		/// The transfer item is not used. The room is Room0 when valid, otherwise Room1, which may
		/// also be invalid.
		/// </summary>
		public override bool GetVariable(string variable, out double value,
			ISketchTransferItemDoc item, bool includeNonLineItemVariables)
		{
			var roomId = Room0.IsValid() ? Room0 : Room1;
			return GetVariable(variable, roomId, out value, includeNonLineItemVariables);
		}

		/// <summary>
		/// Candidates are offered for defaults, for buddy requests, or when the point selects this
		/// wall in plan. Order: area (SF or M2), V, HH, WW, length (LF or LM), PF, PC, W; the last
		/// three are not in GetVariableDefs' list.
		/// </summary>
		public override bool GetVariableCandidates(DisplayParams dp, PointD pt, VariableRefs variables, bool buddy, bool defaultsOnly)
		{
			if (defaultsOnly || PlanSelect(dp, pt, null) != 0 || buddy) {
				if (!GetIsMetric()) {
					variables.Add(CreateVariableRef(FormatLongVarName("SF")));
				}
				else {
					variables.Add(CreateVariableRef(FormatLongVarName("M2")));
				}
				variables.Add(CreateVariableRef(FormatLongVarName("V")));
				variables.Add(CreateVariableRef(FormatLongVarName("HH")));
				variables.Add(CreateVariableRef(FormatLongVarName("WW")));
				if (!GetIsMetric()) {
					variables.Add(CreateVariableRef(FormatLongVarName("LF")));
				}
				else {
					variables.Add(CreateVariableRef(FormatLongVarName("LM")));
				}
				variables.Add(CreateVariableRef(FormatLongVarName("PF")));
				variables.Add(CreateVariableRef(FormatLongVarName("PC")));
				variables.Add(CreateVariableRef(FormatLongVarName("W")));
				return true;
			}
			return false;
		}

		public override string GetDefaultCode()
		{
			return "W";
		}

		/// <summary>
		/// Turning bearing on first checks every opening's height and base against the wall, using
		/// height 0 for openings that go to the top. The first failure throws before base.Bearing
		/// is set, while earlier openings already have GoesToTopOfWall cleared.
		/// </summary>
		public override bool Bearing {
			set {
				if (value) {
					foreach (WallOpening opening in this.GetWallOpenings())
					{
						if (!ValidateHeightBaseMaxHeightHeader(Host, this, (opening.GoesToTopOfWall ? 0 : opening.Height), opening.BaseHeight, false)) {
							throw new ArgumentException(RC.GetStr("SKT_RESULT_BASE_HEIGHT_WALL_HEIGHT"));
						}
						if (opening.GoesToTopOfWall) {
							opening.GoesToTopOfWall = false;
						}
					}
				}
				base.Bearing = value;
			}
		}

		/// <summary>
		/// A null opts skips everything, base initialization included. The same sheathing is
		/// applied to both sides.
		/// </summary>
		public override void InitializeFromOpts(IWallConstrOpts opts)
		{
			if (opts == null) {
				return;
			}
			base.InitializeFromOpts(opts);
			TopPlates = opts.FramingWallTopPlates;

			string sheathing = opts.FramingWallSheathing;
			this.SetSheathing(0, sheathing);
			this.SetSheathing(1, sheathing);

			WallRebarSize = opts.FoundationWallRebarSize;
			WallRebarVertSpacing = opts.FoundationWallVerticleSpacing;
			WallRebarHorzSpacing = opts.FoundationWallHorizontalSpacing;
			BlockSize = opts.FoundationWallCMUBlockSize;
			FoundationSill = opts.FramingFoundationSill;
			FoundationSillState = opts.FramingFoundationSillState;
		}

		/// <summary>
		/// Without checkNormal any wall counts as coalescable. With it, the walls must share a
		/// vertex, both be arced or both straight, and neither may be a flattened arc that still
		/// has a positive arc height.
		/// </summary>
		public override bool IsCoalescable(WallBase pOtherWall, bool checkNormal)
		{
			if (checkNormal) {
				var outerID = this.GetSharedVert(pOtherWall);
				if (outerID.IsValid()) {
					if (IsArcedWall != pOtherWall.IsArcedWall) {
						return false;
					}
					// Need to check for flattened arced walls, too
					if ((IsArcedWall != IsArcedWallIncludeDegenerate) && (ArcHeight > 0.0)) {
						return false;
					}
					if ((pOtherWall.IsArcedWall != pOtherWall.IsArcedWallIncludeDegenerate) && (pOtherWall.ArcHeight > 0.0)) {
						return false;
					}
					if (IsArcedWall) {
						// For arced walls, a room on either side with fewer than 4 wall IDs blocks
						// merging, and the arc centers must match within 508.0 in XY.
						SktIDs walls = new SktIDs();
						var room = GetRoom(0);
						if (room != null) {
							room.GetWallIDs(walls);
							if (walls.Count < 4) {
								return false;
							}
						}
						room = GetRoom(1);
						if (room != null) {
							room.GetWallIDs(walls);
							if (walls.Count < 4) {
								return false;
							}
						}
						var otherCenter = pOtherWall.GetArcCenter();
						if (!_arcCenter.IsEqualByDistanceXY(otherCenter, 508.0)) {
							return false;
						}
					}
					else {
						// Both vectors point away from the shared vertex, so straight walls that
						// continue each other point opposite ways and give a dot product of -1.
						// For example, (1,0) and (-1,0) give -1.
						var vec0 = this.GetNormalizedVectorFromEnd(outerID);
						var vec1 = pOtherWall.GetNormalizedVectorFromEnd(outerID);
						var dot = vec0.DotProduct(vec1);
						if (!Sketch.Interface.Extras.SktMathExt.EQ(dot, -1.0)) {
							//not ends to ends, return false
							return false;
						}
					}
				}
				else {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns at once when both bases already equal newBase. Otherwise it starts at the
		/// requested side and moves each surface up or down by its own delta.
		/// </summary>
		public override void SetSurfaceBase(int side, double newBase)
		{
			if (Sketch.Interface.Extras.SktMathExt.EQ(newBase, _surfaceBase0) && Sketch.Interface.Extras.SktMathExt.EQ(newBase, _surfaceBase1)) {
				return;
			}
			var curSurface = side;
			for (int i = 0; i < 2; ++i) {
				var oldBase = curSurface == 0 ? _surfaceBase0 : _surfaceBase1;
				var delta = newBase - oldBase;
				if (delta != 0.0) {
					var translate = new PointD(0.0, 0.0, delta);
					if (curSurface == 0) {
						_surfaceBase0 = newBase;
					}
					else {
						_surfaceBase1 = newBase;
					}
					// Arced walls move their arc segment polygons as well as the single surface
					// polygon below.
					if (IsArcedWall) {
						var polys = GetSurfacePolys(curSurface);
						foreach (Polygon poly in polys) {
							poly.Translate(translate);
						}
						SetSurfacePolys(curSurface, polys);
					}
					var surfacePoly = GetSurfacePoly(curSurface);
					surfacePoly.Translate(translate);
					GetSurface(curSurface).SetSurfacePoly(surfacePoly);
					// Dirty is set only when a side actually moved.
					Dirty = true;
				}
				
				// The other side follows only if it has no valid room or shares the first side's
				// room. With side 0 in room A and side 1 in room B, only side 0 moves.
				curSurface = curSurface.Other();
				if (GetRoomID(curSurface).IsValid() && (GetRoomID(curSurface) != GetRoomID(curSurface.Other()))) {
					break;
				}
			}
		}

		public override double GetMaxSurfaceHeight()
		{
			return GetMaxSurfaceHeight(false);
		}

		/// <summary>
		/// Adds both sides' polygons to one bounding cube and returns its Z extent, or its Y extent
		/// when viewed in elevation.
		/// </summary>
		private double GetMaxSurfaceHeight(bool calculateHH)
		{
			var allpolys = new Polygons();
			var up = new PointD(0.0, 0.0, ExtendExtSurfaceDownLength);
			for (int i = 0; i < 2; i++) {
				if (IsArcedWall) {
					var polys = GetSurface(i).GetArcedSurfacePolys();
					// With calculateHH, a roomless side of a wall that extends its exterior
					// surface down has P0 and P1 raised by ExtendExtSurfaceDownLength. A length of
					// 300 lifts those two points by 300, which can enlarge DeltaZ.
					if (calculateHH && ExtendExtSurfaceDown && GetRoomID(i).IsNone()) {
						foreach (Polygon poly in polys) {
							ExtendPolyUp(up, poly);
						}
					}
					allpolys.AddRange(polys);
				}
				else {
					Polygon poly = GetSurface(i).GetSurfacePolyCopy();
					if (calculateHH && ExtendExtSurfaceDown && GetRoomID(i).IsNone()) {
						ExtendPolyUp(up, poly);
					}
					allpolys.Add(poly);
				}
			}
			var bc = new BoundingCube(allpolys);
			if (!ViewedInElevation) {
				return bc.DeltaZ;
			}
			return bc.DeltaY;
		}

		/// <summary>
		/// Only P0 and P1 move; the polygon's other vertices keep their place.
		/// </summary>
		private static void ExtendPolyUp(PointD vec, Polygon poly)
		{
			poly.P0 += vec;
			poly.P1 += vec;
		}

		/// <summary>
		/// The requested end is mapped through the opening's orientation. For end 0 on a reversed
		/// opening, the opening's end 1 is checked.
		/// </summary>
		public override bool IsMissingAtEnd(int end)
		{
			var otherEnd = end.Other();
			foreach (WallOpening opening in GetAllOverlappingWallOpenings()) {
				var oppEnd = opening.IsReversedOnWall() ? otherEnd : end;
				if (opening.IsEndAttachedToVertex(this, oppEnd)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A wall counts as missing when any standard opening is attached to both of its vertices.
		/// </summary>
		public override bool IsMissing()
		{
			foreach (WallOpening opening in GetAllOverlappingWallOpenings()) {
				if (opening.OpeningType == WOPTypeID.SKT_WOP_STANDARD && opening.IsEndAttachedToVertex(this, 0) && opening.IsEndAttachedToVertex(this, 1) ) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Does nothing when the state already matches. Otherwise every overlapping opening is
		/// detached, with its line items removed first inside a Document, and the attached objects
		/// are deleted.
		/// </summary>
		public override void SetIsMissing(bool value)
		{
			if (IsMissing() == value) {
				return;
			}
			foreach (WallOpening opening in GetAllOverlappingWallOpenings()) {
				if (Container.Top is Document) {
					LineItemPasteInfo.RemoveItems(opening, -1);
				}
				opening.DisconnectFromParent();
			}
			DeleteAttachedObjects();
			// Missing adds a full-length standard opening from 0.0 to 1.0 (except on railing
			// walls) and zero thickness. Restoring only resets the thickness from document
			// preferences when it is zero and the wall is inside a Document.
			if (value) {
				if (!IsA(TypeID.RailingWall)) {
					AddOpening(0.0, 1.0, WOPTypeID.SKT_WOP_STANDARD);
				}
				SetThickness(0.0, true);
				CopyRailPropsFromSurfs();
			}
			if (!value && _thickness == 0.0) {
				if (Container.Top is Document) {
					SetThickness(DocPrefs.WallThickness, true);
				}
			}
			MakeThisAndAllAttachedWallsDirty();
		}

		/// <summary>
		/// Scans the level's sectors contained by this wall. A sector held by the level moves to
		/// the room on its surface side only when both rooms are valid. A sector whose group
		/// changed gets a new code and abbreviation, and its new group is marked dirty.
		/// </summary>
		public override void UpdateSectors()
		{
			var id = ID;
			var level = GetLevel();
			foreach (Sector sector in level.GetSectors()) {
				if (sector.ContainWallID == id) {
					SktID oldGroup = sector.ContainGroupID;
					var side = sector.ContainWallSurface;
					if (oldGroup == level.ID) {
						//It could have been in the level now have to move it to one of the rooms
						if (Room0.IsValid() && Room1.IsValid()) {
							sector.ContainGroupID = GetRoomID(side);
						}
					}
					sector.ContainWallMoved(SktID.None, null, false);
					if (sector.ContainGroupID != oldGroup) {
						var newGroup = sector.GetContainGroup();
						sector.SetCodeAndAbbrev(TypeID.Sector, newGroup);
						newGroup.Dirty = true;
					}
				}
			}
		}

		/// <summary>
		/// Works like UpdateSectors for shapes. Removed partial polygons are gathered into
		/// polysRemoved, which stays null if there are none. Removed shapes are deleted from the
		/// level instead of being regrouped.
		/// </summary>
		public override void UpdateShapes(out Polygons polysRemoved)
		{
			polysRemoved = null;
			var level = GetLevel();
			foreach (Shape s in ShapeIterator.GetShapesContainedByWall(this)) {
				SktID oldGroup = s.ContainGroupID;
				var side = s.ContainWallSurface;
				if (oldGroup == level.ID) {
					//It could have been in the level now have to move it to one of the rooms
					if (Room0.IsValid() && Room1.IsValid()) {
						s.ContainGroupID = GetRoomID(side);
					}
				}
				bool isRemoved;
				Polygons partialPolys;
				s.ContainWallMoved(SktID.None, null, TypeID.None, out isRemoved, out partialPolys);
				if (partialPolys != null) {
					if (polysRemoved == null) {
						polysRemoved = new Polygons();
					}
					polysRemoved.AddRange(partialPolys);
				}
				if (isRemoved) {
					level.DeleteByID(s.ID);
				}
				else if (s.ContainGroupID != oldGroup) {
					var newGroup = s.GetContainGroup();
					s.SetCodeAndAbbrev(TypeID.Shape, newGroup);
					newGroup.Dirty = true;
				}
			}
		}

		public override void ClearDrawingCache()
		{
			base.ClearDrawingCache();
			// The footing polygon cache is cleared only when footing info exists.
			_footingInfo?.footingPoly.Clear();
		}

		public override void GetElevationTransforms(Transform trans, Transform revTrans, int surface)
		{
			// The normal is flipped for surface 0 so the elevation faces that side, and it is
			// framed by that surface's bounding cube.
			var normal = GetNormal();
			if (surface == 0) {
				normal = -normal;
			}
			var bcube = GetSurfacePoly(surface).GetBoundingCube();
			GetElevationTransforms(trans, revTrans, normal, in bcube);
		}

		public override bool IsValidProperty(Property prop)
		{
			if (prop == null) {
				return false;
			}
			bool valid = false;
			// Baluster properties are judged by the first opening spanning both vertices; with no
			// such opening they are invalid.
			if (SharedBalusterProps.IsHandledProp(prop.ID)) {
				foreach (WallOpening opening in GetAllOverlappingWallOpenings())
				{
					if (opening.IsEndAttachedToVertex(this, 0) && opening.IsEndAttachedToVertex(this, 1)) {
						valid = opening.RailProps.IsValidProperty(prop);
						break;
					}
				}
				return valid;
			}
			var propId = prop.ID;
			switch (propId) {
				case PropID.Thickness:
					valid = true;
					break;
				case PropID.Bearing:
					valid = !IsMissing();
					break;
				case PropID.WallArced:
				case PropID.ArcHeight:
					//If the wall is attached to a deck it can not be an arc.
					Room room0 = GetRoom(0);
					Room room1 = GetRoom(1);
					// Arc properties need no deck room, no custom roof on either room and a wall
					// that is not free-standing. ArcHeight also needs the wall to be arced
					// already, counting degenerate arcs.
					if ((room0 == null || !room0.IsA(TypeID.Deck)) && 
						(room1 == null || !room1.IsA(TypeID.Deck)) &&
						(room0 == null || !room0.CustomRoofAttached.IsValid()) &&
						(room1 == null || !room1.CustomRoofAttached.IsValid()) &&
						!IsFreeStanding()) {
						valid = prop.ID == PropID.WallArced || (IsArcedWallIncludeDegenerate);
					}
					break;
				case PropID.WallMetalStuds:
				case PropID.WallMetalHeadTrack:
				case PropID.WallMetalFloorTrack:
				case PropID.WallMetalStudCenters:
					// Metal stud properties show only without framing-and-estimating, with the
					// metal stud feature, and on metal stud construction.
					valid = (!Host.HasFeature(ClientFeature.FRAMING_AND_ESTIMATING)) &&
							Host.HasFeature(ClientFeature.MetalStud) &&
							(_wallConstruction == WallConstructionID.WC_METAL_STUD);
					break;
				case PropID.WallConstruction:
				case PropID.WallFramingCenters:
				case PropID.WallFramingStuds:
				case PropID.WallFramingHeaders:
				case PropID.WallFramingTrimmers:
					valid = !Host.HasFeature(ClientFeature.FRAMING_AND_ESTIMATING);
					// For trimmers, the feature result is replaced by the metric or framed test.
					// After that, every framing property except WallConstruction needs framed
					// construction, and headers also need a bearing wall.
					if (propId == PropID.WallFramingTrimmers) {
						valid = !GetIsMetric() || (WallConstruction == WallConstructionID.WC_FRAMED);
					}
					if ((valid) && (propId != PropID.WallConstruction)) {
						valid = (WallConstruction == WallConstructionID.WC_FRAMED);
						if (valid && (propId == PropID.WallFramingHeaders)) {
							valid = Bearing;
						}
					}
					break;
				case PropID.ExtendExternalSurfDown:
				case PropID.ExtendExternalSurfDownLength:
					valid = true;
					break;
				case PropID.EndBoardFraming:
					IsPartOfDeck(out var bottom, out var _);
					valid = bottom;
					break;
				case PropID.Missing:
					valid = (!IsFreeStandingOnLevel() && !Bearing);
					break;
				case PropID.Height:
				case PropID.BaseHeight:
				case PropID.ToCeiling:
				case PropID.DeductOpening:
					// Opening properties apply only to a missing wall that is not free-standing on
					// its level. Height is hidden when the spanning opening goes to the top of the
					// wall.
					valid = (!IsFreeStandingOnLevel() && IsMissing());
					if (valid && (propId == PropID.Height)) {
						WallOpening oppdal = null;
						foreach (WallOpening opening in GetAllOverlappingWallOpenings())
						{
							if (opening.IsEndAttachedToVertex(this, 0) && opening.IsEndAttachedToVertex(this, 1)) {
								oppdal = opening;
								break;
							}
						}
						if (oppdal != null) {
							valid = !oppdal.GoesToTopOfWall;
						}
						
					}
					break;
				case PropID.WallHeight:
					valid = IsFreeStandingOnLevel();
					break;
				case PropID.FoundationSillPlate:
				case PropID.FoundationSillState:
					room0 = GetRoom(0);
					room1 = GetRoom(1);
					// Sill properties apply when either adjoining room has a concrete floor.
					valid = (room0 != null && room0.FloorConstruction == FloorConstructionID.FLC_CONCRETE) ||
					        (room1 != null && room1.FloorConstruction == FloorConstructionID.FLC_CONCRETE);
					break; 
				case PropID.FootingConstruction:
				case PropID.FootingHeight:
				case PropID.FootingWidth:
				case PropID.RebarSize:
				case PropID.RebarNumber:
				case PropID.JBarType:
				case PropID.Spacing:
					// Footing details beyond the construction choice need concrete footing
					// construction.
					valid = !Host.HasFeature(ClientFeature.FRAMING_AND_ESTIMATING);
					if (valid && (propId != PropID.FootingConstruction)) {
						valid = _footingConstruction == FootingConstructionID.FC_CONCRETE;
					}
					break;
				case PropID.WallFramingTopPlates:
				case PropID.WallFramingSheathing:
				case PropID.ConcreteWallRebarSize:
				case PropID.ConcreteWallRebarVert:
				case PropID.ConcreteWallRebarHorz:
				case PropID.BlockWallSize:
				case PropID.CavityBlock:
				case PropID.CavityInsulation:
				case PropID.CavityBrickFacing:
					// Each construction type exposes only its own detail properties; metal stud
					// and unknown types expose none.
					valid = !Host.HasFeature(ClientFeature.FRAMING_AND_ESTIMATING);
					if (valid) {
						valid = _wallConstruction != WallConstructionID.WC_METAL_STUD;
						if (valid) {
							switch (_wallConstruction) {
								case WallConstructionID.WC_FRAMED:
									valid = (propId == PropID.WallFramingTopPlates || propId == PropID.WallFramingSheathing);
									break;
								case WallConstructionID.WC_CONCRETE:
									valid = (propId == PropID.ConcreteWallRebarSize || propId == PropID.ConcreteWallRebarVert ||
									         propId == PropID.ConcreteWallRebarHorz);
									break;
								case WallConstructionID.WC_CMU:
									valid = (propId == PropID.BlockWallSize);
									break;
								case WallConstructionID.WC_CAVITY:
									valid = (propId == PropID.CavityBrickFacing || propId == PropID.CavityInsulation ||
									         propId == PropID.CavityBlock);
									break;
								default:
									valid = false;
									break;
							}
						}
					}
					break;
				case PropID.HasRoofFace:
					for (int i = 0; i < 2; i++) {
						var room = GetRoom(i);
						if (room != null && room.CustomRoofAttached.IsValid()) {
							valid = true;
							break;
						}
					}
					break;
				case PropID.WallMasonryFinish:
					valid = _wallConstruction == WallConstructionID.WC_CMU && Host.HasFeature(ClientFeature.MasonryFinish);
					break;
				default:
					valid = base.IsValidProperty(prop);
					break;
			}
			return valid;
		}

		/// <summary>
		/// Sheathing is read-only when rooms sit on both sides; every other property defers to the
		/// base class.
		/// </summary>
		protected override bool IsPropertyReadOnly(Property prop)
		{
			if (prop == null) {
				return false;
			}
			bool isReadOnly;
			//These are used internally to not have null muliltons, but the user should not be able to change them
			//via the properties dialog.
			if (prop.ID == PropID.WallFramingSheathing) {
				isReadOnly = (Room0.IsValid() && Room1.IsValid());
			}
			else {
				isReadOnly = base.IsPropertyReadOnly(prop);
			}
			return isReadOnly;
		}

		protected override bool IsValidWallConstruction(object boxedEnum)
		{
			// Every wall construction value is accepted.
			return true;
		}

		/// <summary>
		/// Needs one standard opening that reaches both top and bottom. The top test gets false as
		/// its second argument for staircase and railing walls.
		/// </summary>
		public override bool IsMissingTopToBottom()
		{
			foreach (WallOpening opening in GetAllOverlappingWallOpenings())
			{
				if ((opening.OpeningType == WOPTypeID.SKT_WOP_STANDARD)) {
					if (opening.GetGoesToTopOfWall(this, !IsA(TypeID.StaircaseWall) && !IsA(TypeID.RailingWall)) && 
						opening.GetGoesToBottomOfWall(this, true)) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// isCalculating switches to the Calc test. Otherwise an opening whose surface reaches the
		/// ceiling on either side also counts as missing at the top.
		/// </summary>
		public bool IsMissingAtTop(bool isCalculating)
		{
			foreach (WallOpening opening in GetAllOverlappingWallOpenings())
			{
				if (isCalculating) {
					if ((opening.OpeningType == WOPTypeID.SKT_WOP_STANDARD) && (opening.CalcGoesToTopOfWall(this))) {
						return true;
					}
				}
				else if ((opening.OpeningType == WOPTypeID.SKT_WOP_STANDARD)) {
					if (opening.GetGoesToTopOfWall(this, !IsA(TypeID.StaircaseWall) && !IsA(TypeID.RailingWall))
						|| opening.SurfaceGoesToCeiling(this,0) || opening.SurfaceGoesToCeiling(this,1)) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Same split as IsMissingAtTop, but the bottom tests take no ceiling case.
		/// </summary>
		public bool isMissingAtBottom(bool isCalculating)
		{
			foreach (WallOpening opening in GetAllOverlappingWallOpenings())
			{
				if (isCalculating) {
					if ((opening.OpeningType == WOPTypeID.SKT_WOP_STANDARD) && (opening.CalcGoesToBottomOfWall(this, true))) {
						return true;
					}
				}
				else if ((opening.OpeningType == WOPTypeID.SKT_WOP_STANDARD) && (opening.GetGoesToBottomOfWall(this, true))) {
					return true;
				}
			}
			return false;
		}

		public override Group GetGroup(int side)
		{
			// Falls back to the wall's own group when that side has no room.
			Room container = GetRoom(side);
			if (container != null) {
				return container.GetGroup();
			}
			return base.GetGroup();
		}

		public override Room GetRoom(int side)
		{
			// An invalid room ID gives null without a lookup.
			var id = GetRoomID(side);
			if (!id.IsValid()) {
				return null;
			}
			return GetByID<Room>(id);
		}

		public override Polygons GetSurfacePolys(int side)
		{
			// A straight wall returns a one-element list holding its surface polygon copy.
			if (IsArcedWall) {
				return GetSurface(side).GetArcedSurfacePolys();
			}
			var polys = new Polygons {
				GetSurface(side).GetSurfacePolyCopy()
			};
			return polys;
		}

		public override void SetSurfacePolys(int side, Polygons polys)
		{
			if (IsArcedWall) {
				GetSurface(side).SetArcedSurfacePolys(polys);
			}
			else {
				// Straight walls keep only the first polygon, so the list must hold at least one.
				GetSurface(side).SetSurfacePoly(polys[0]);
			}
		}

		public override bool IsOnWall()
		{
			// True when bit 0x00000100 of _flags is set.
			return IsFlagOn(_flags, 0x00000100);
		}
	}
}
