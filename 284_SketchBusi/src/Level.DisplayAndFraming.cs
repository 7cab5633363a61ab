/*
 * Validates the rooms of a level and draws the level in plan, camera and oblique-image views,
 * including floor and roof framing. Room validation runs room by room in a fixed order: an area
 * check, a literal wall-placement check, a search through free-standing walls for another room,
 * then a self-intersection and spacing test. The first failure is recorded through
 * ValidationErrorDisplayInfo and the method returns true. The display methods share cached state
 * on the level. Oblique image bytes and their scaled size are set by SetObliqueImageInfo and drawn
 * by SkyNetDisplay and CameraDisplay. Framing geometry is built lazily into point lists or
 * primitive batches, and the Clear...Cache methods reset it so the next camera draw rebuilds it.
 */
using System;
using System.Collections.Generic;

using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi {
	public partial class Level: Group, IHasGroup, ICanHostShape, IHasPolygon {
		/// <summary>
		/// Appends the vertices of a chain of exterior polygons to roomPoly, choosing the walk
		/// direction by which chain end lies nearer vertPoint. If the first piece's P0 is farther
		/// than the last piece's P1, it walks forward adding each P1; otherwise, ties included, it
		/// walks backward adding each P0. Either way the last point added is the nearer end, and
		/// the farther end is not added. Example: start 10 away and end 2 away walks forward. An
		/// empty chain adds nothing.
		/// </summary>
		private static void AddExtArcWallPtToRoomPoly(Polygon roomPoly, PointD vertPoint, Polygons exteriorPolys) {
			if (exteriorPolys.Count == 0) {
				return;
			}
			PointD p = exteriorPolys[0].P0;
			PointD q = exteriorPolys[exteriorPolys.Count - 1].P1;
			if (vertPoint.Distance2D(p) > vertPoint.Distance2D(q)) {
				foreach (Polygon poly in exteriorPolys) {
					p = poly.P1;
					roomPoly.AddPoint(p);
				}
			} else {
				for (int i = exteriorPolys.Count - 1; i >= 0; i--) {
					p = exteriorPolys[i].P0;
					roomPoly.AddPoint(p);
				}
			}
		}

		#region - Validate
		/// <summary>
		/// Builds each room's interior polygon and stops at the first one that crosses itself,
		/// recording a WallsIntersect error with that polygon against this level's Document.
		/// Returns false when no polygon self-intersects, including when there are no rooms.
		/// </summary>
		public Boolean RoomInteriorSelfIntersectsValidate() {
			foreach (Room room in GetRooms(false)) {
				GetRoomInteriorPolygon(out Polygon roomPoly, room.ID, this, true);
				if (roomPoly.SelfIntersect()) {
					Document doc = Document;
					ValidationErrorType errNum = ValidationErrorType.WallsIntersect;
					Polygons polys = new Polygons();
					polys.Add(roomPoly);
					ValidationErrorDisplayInfo.Add(doc, errNum, polys, RS.VALIDATION_ERROR_WALLS_INTERSECT);
					return true;
				}
			}
			return false;
		}  

		/// <summary>
		/// Depth-first walk outward from pVert over connected walls, looking for a
		/// non-free-standing wall that bounds a room other than roomID. The two visited sets are
		/// shared with the caller and with every recursion level, so each wall is tested once and
		/// each vertex is expanded once, which stops cycles in the wall graph from recursing
		/// forever. A hit records an InsideOutRoom error and returns true through every level. Null
		/// inputs return false.
		/// </summary>
		private Boolean RecursivelyFindOtherRoomOnFreeWallBranch(Document validationDoc, LevelVertex pVert, Level pLevel, SktID roomID, HashSet<SktID> usedVertIDs, SktIDs usedWallIDs) {
			if (pVert == null || pLevel == null || usedVertIDs == null || usedWallIDs == null) {
				return false;
			}
			foreach (SktID wallID in pVert.FilterIDs(usedWallIDs)) {
				Wall wall = GetSafeChildByID<Wall>(wallID, pLevel);
				if (wall != null) {
					// A wall already in usedWallIDs is not retested for rooms, but its vertices
					// are still considered below.
					if (!usedWallIDs.Contains(wall.ID)) {
						usedWallIDs.AppendUnique(wall.ID);
						if (!wall.IsFreeStanding()) {
							for (int j = 0; j < 2; j++) {
								if (wall.GetRoomID(j) != roomID) {		//  We found another room that is not the original room.
									// The error is drawn at the other room's center polygon, not
									// at the original room.
									Polygon roomPoly = new Polygon();
									GetRoomCenterPolygon(wall.GetRoomID(j), pLevel, roomPoly);
									Document doc = validationDoc;
									ValidationErrorType errNum = ValidationErrorType.InsideOutRoom;
									Polygons polys = new Polygons();
									polys.Add(roomPoly);
									ValidationErrorDisplayInfo.Add(doc, errNum, polys, RS.VALIDATION_ERROR_ROOM_INSIDE_ROOM);
									return true;
								}
							}
						}
					}
					// Recurses through both end vertices, marking each one before the call so that
					// a vertex reached again along another path is skipped.
					for (int k = 0; k < 2; k++) {
						LevelVertex vert1 = wall.GetVertex(k);
						if (vert1 != null) {
							if (!usedVertIDs.Contains(vert1.ID)) {
								usedVertIDs.Add(vert1.ID);
								if (RecursivelyFindOtherRoomOnFreeWallBranch(validationDoc, vert1, pLevel, roomID, usedVertIDs, usedWallIDs)) {
									return true;
								}
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Starts a branch search at each free-standing wall of pRoom and stops at the first search
		/// that reaches another room. The seed is vert0 when FilterIDs on it against the room's own
		/// wall IDs yields at least one ID; otherwise it is vert1. The visited sets persist across
		/// all seeds, so branches already explored from an earlier free-standing wall are not
		/// walked again.
		/// </summary>
		private Boolean RoomInsideRoomViaFreeWallValidate(Document validationDoc, Room pRoom, Level pLevel) {
			if (pRoom == null || pLevel == null) {
				return false;
			}
			SktIDs wallIDs = new SktIDs();
			SktIDs validWallIDs = new SktIDs();
			HashSet<SktID> validVertIDs = new HashSet<SktID>();
			pRoom.GetWallIDs(wallIDs);
			// GetNextWallID takes no argument, so the room keeps its own position in the wall
			// sequence; the loop ends when the next ID no longer resolves to a Wall.
			for (Wall wall = GetSafeChildByID<Wall>(pRoom.GetFirstWallID(), pLevel); wall != null; wall = GetSafeChildByID<Wall>(pRoom.GetNextWallID(), pLevel)) {
				if (wall.IsFreeStanding()) {
					LevelVertex vert0 = wall.GetVertex(0);
					LevelVertex vert1 = wall.GetVertex(1);
					LevelVertex validVert = ((vert0 != null) && (vert0.FilterIDs(wallIDs).Count > 0)) ? vert0 : vert1;
					if (validVert != null) {
						// Both end vertices of the seed wall are marked before recursing, so a
						// later free-standing wall sharing either vertex is not used as a new
						// seed.
						if (!validVertIDs.Contains(validVert.ID)) {
							validWallIDs.AppendUnique(wall.ID);
							if (vert0 != null) {
								validVertIDs.Add(vert0.ID);
							}
							if (vert1 != null) {
								validVertIDs.Add(vert1.ID);
							}
							if (RecursivelyFindOtherRoomOnFreeWallBranch(validationDoc, validVert, pLevel, pRoom.ID, validVertIDs, validWallIDs)) {
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Checks each non-free-standing wall of the room whose centerline has |dx|+|dy| of at
		/// least 127.0. A test point is made by MakeISOTestPoint with offset 127.0 for arced walls
		/// and 1.0 otherwise. If IsPtInside returns false for that point, the method records a
		/// wall-placement error and returns true. If no wall meets the length threshold, the room
		/// is reported as too small. Example: a straight wall from (0,0) to (100,20) sums to 120,
		/// so it is skipped.
		/// </summary>
		private Boolean RoomISOLiterallyValidate(Document validationDoc, Room pRoom, Level regLevel, Polygon roomPoly) {
			Wall wall = GetSafeChildByID<Wall>(pRoom.GetFirstWallID(), regLevel);
			Boolean nonPlanExcludedWall = false;
			while (wall != null) {
				if (!wall.IsFreeStanding()) {
					GeomD ctrline = wall.CenterPoly;
					PointD ctrptP0 = ctrline.P0;
					PointD ctrptP1 = ctrline.P1;
					if ((Math.Abs(ctrptP0.X - ctrptP1.X) + Math.Abs(ctrptP0.Y - ctrptP1.Y)).GE(127.0)) {
						nonPlanExcludedWall = true;
						Double offset = wall.IsArcedWall ? 127.0 : 1.0;

                        PointD testPoint = wall.MakeISOTestPoint(pRoom.ID, offset, wall.IsArcedWall, roomPoly);
						Int32 testResult;
                        Boolean onLine = roomPoly.IsPtInside(testPoint, false, out testResult, 1e-6);
						if (!onLine) {
							// A zero-thickness wall is shown as its center line next to the room
							// polygon; a thick wall is shown by its plan polygons plus the room
							// polygon.
							if (wall.Thickness.EQ0()) {
								Document doc = validationDoc;
								ValidationErrorType errNum = ValidationErrorType.InsideOutRoom;
								Polygons polys = new Polygons();
								polys.Add(roomPoly);
								LineSegs lines = new LineSegs();
								lines.Add(wall.GetCenterLine());
								ValidationErrorDisplayInfo.Add(doc, errNum, polys, lines, RS.VALIDATION_ERROR_INVALID_WALL_PLACEMENT);
							} else {
								Polygons polys = new Polygons();
								wall.GetPlanPolys(polys);
								polys.Add(roomPoly);
								ValidationErrorDisplayInfo.Add(validationDoc, ValidationErrorType.InsideOutRoom, 
									polys, RS.VALIDATION_ERROR_INVALID_WALL_PLACEMENT);
							}
							return true;
						}
					}
				}
				wall = GetSafeChildByID<Wall>(pRoom.GetNextWallID(), regLevel);
			}

			// Reached only when every wall was free-standing or below the length threshold, which
			// includes a room with no walls.
			if (!nonPlanExcludedWall) {
				Document doc = validationDoc;
				ValidationErrorType errNum = ValidationErrorType.RoomTooSmall;
				Polygons polys = new Polygons();
				polys.Add(roomPoly);
				ValidationErrorDisplayInfo.Add(doc, errNum, polys, RS.VALIDATION_ERROR_ROOM_TOO_SMALL);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Validates the listed rooms in order and returns true at the first failure, so the loop
		/// records at most one error per call. IDs that do not resolve to a Room in regLevel are
		/// skipped. isAdjustingRoomThatsTooSmall skips the area check and the self-intersection
		/// check. If every room passes, the result comes from the sector-containment algorithm run
		/// over the same IDs and the level's sectors.
		/// </summary>
		public bool RoomISOValidate(Document validationDoc, SktIDs ISORooms, Level regLevel, Boolean isAdjustingRoomThatsTooSmall) {
			for (int n = 0; n < ISORooms.Count; ++n) {
				Room room = GetSafeChildByID<Room>(ISORooms[n], regLevel);
				if (room == null) {
					continue;
				}
				Polygon roomPoly = new Polygon();
				GetRoomCenterPolygon(room.ID, regLevel, roomPoly);
				// Sectors use 127.0 as the minimum side and other rooms use DimDefs.MinRoomSize.
				// The area limit is the square of that side, so a side of 127.0 rejects any area
				// below 16129.0.
				Double roomMinSize = room.IsA(TypeID.Sector) ? 127.0 : DimDefs.MinRoomSize;
				if (!isAdjustingRoomThatsTooSmall && (roomPoly.AreaXY() < roomMinSize * roomMinSize)) {
					Document doc = validationDoc;
					ValidationErrorType errNum = ValidationErrorType.RoomTooSmall;
					Polygons polys = new Polygons();
					polys.Add(roomPoly);
					ValidationErrorDisplayInfo.Add(doc, errNum, polys, RS.VALIDATION_ERROR_ROOM_TOO_SMALL_OR_SELFINTERSECTING);
					return true;
				}

				// Here we examine whether the room is either fundamentally valid or fundamentally invalid.
				if (RoomISOLiterallyValidate(validationDoc, room, regLevel, roomPoly)) {
					return true;
				}

				// Now that we know the room is physically valid, we consider the non-fundamental reasons, i.e., self-intersection,
				// walls too close, or room-inside-room. 
				if (RoomInsideRoomViaFreeWallValidate(validationDoc, room, regLevel)) {
					return true;
				}

				if (!isAdjustingRoomThatsTooSmall) {
					// Points within 3.0 of each other in XY are merged before the test, and the
					// evaluator receives the same 3.0 along with roomMinSize.
					roomPoly.RemoveDuplicatePointsXY(3.0);
					DataSelfIntersectPoly2D dsi = DataCalculators.SelfIntersectPoly2D(roomPoly);
					if (dsi != null) {
						if (dsi.EvalutatorInsideOutRoom(3.0, 0.0, roomMinSize, .001)) {
							ValidationErrorType errorType = ValidationErrorType.InsideOutRoom;
							LineSegs lines = null;
							Polygons polygons = null;
							String errString = null;
							// The highlight uses the first failure that has an index: the two
							// lines of a line-to-line failure, otherwise the two lines of a
							// point-to-line failure. When both indices are negative, the whole
							// room polygon is highlighted instead.
							if (dsi.failIndexForLineToLineDist >= 0) {
								var lines0 = new LineSegs();
								lines0.Add(dsi.LineToLineDist[dsi.failIndexForLineToLineDist].Line0);
								lines0.Add(dsi.LineToLineDist[dsi.failIndexForLineToLineDist].Line1);
								lines = lines0;
							} else if (dsi.failIndexForPtToLineDist >= 0) {
								var lines1 = new LineSegs();
								lines1.Add(dsi.PtToLineDist[dsi.failIndexForPtToLineDist].Line0);
								lines1.Add(dsi.PtToLineDist[dsi.failIndexForPtToLineDist].Line1);
								lines = lines1;
							} else {
								var polys = new Polygons();
								polys.Add(roomPoly);
								polygons = polys;
							}

							// Maps the failure code to a message and an error type. Any other code
							// keeps InsideOutRoom with a null message.
							switch (dsi.failureCode) {
							case DataSelfIntersectPoly2D.FailureCode.VERT_TOO_CLOSE_TO_NON_NEIGHBOR_LINE:
								errString = RS.VALIDATION_ERROR_VERT_TOO_CLOSE_TO_WALL;
								errorType = ValidationErrorType.WallsTooClose;
								break;
							case DataSelfIntersectPoly2D.FailureCode.LINES_INTERSECT:
								errString = RS.VALIDATION_ERROR_WALLS_INTERSECT;
								errorType = ValidationErrorType.WallsIntersect;
								break;
							case DataSelfIntersectPoly2D.FailureCode.LINE_TOO_CLOSE_TO_LINE:
							case DataSelfIntersectPoly2D.FailureCode.LINE_TOO_CLOSE_TO_NON_NEIGHTBOR_LINE:
								errString = RS.VALIDATION_ERROR_WALLS_ARE_TOO_CLOSE_TO_EACH_OTHER;
								errorType = ValidationErrorType.WallsTooClose;
								break;
							}
							ValidationErrorDisplayInfo.Add(validationDoc, errorType, polygons, lines, errString);
							return true;
						}
					}
				}
			}
			// Reached only after every listed room has passed the per-room checks.
			ISectorContainedAlgorithm iSectorContainedValidator = AlgorithmFactory.NewSectorContainedAlgorithm();
			IEnumerable<Sector> sectors = regLevel.GetSectors();
			return iSectorContainedValidator.ValidateRooms(ISORooms, this, regLevel, sectors, validationDoc);
		}

		#endregion

		/// <summary>
		/// Adds the valid room IDs on both sides of the walls meeting the vertex to ISORoomIDs,
		/// without duplicates. The list is appended to, not cleared, and an unknown vertex adds
		/// nothing.
		/// </summary>
		public void GetISORoomIDsFromVertex(SktIDs ISORoomIDs, SktID vertID, SktID destLevID) {
			LevelVertex vert = GetByID<LevelVertex>(vertID);
			if (vert == null) {
				return;
			}
			Int32 wallCount = vert.Count;
			for (Int32 k = 0; k < wallCount; ++k) {
				SktID wallID = vert.GetWallID(k);
				Wall wall = GetByID<Wall>(wallID);
				if (wall == null) {
					return;
				}
				SktID room0ID = wall.Room0;
				SktID room1ID = wall.Room1;
				if (room0ID.IsValid()) {
					ISORoomIDs.AppendUnique(room0ID);
				}
				if (room1ID.IsValid()) {
					ISORoomIDs.AppendUnique(room1ID);
				}
			}
		}

		#region -  Display Override Methods
		/// <summary>
		/// Draws the base plan. When EXT_UNSET is on, it also draws the cached inspection images of
		/// objects marked for replacement. The document's next validation error display is drawn
		/// next; with DRAW_UNSET set the method stops there. Otherwise, at z-order 2, it draws
		/// flooring cuts under BASIC_FLOORING. Under BASIC_FRAMING it draws floor joists, rim
		/// boards and cross beams as black centerlines of width 1, then the roof framing lines.
		/// </summary>
		public override void PlanDisplay(DisplayParams dp) {
			base.PlanDisplay(dp);
			if (_allObjsMarkedForReplace != null && dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET)) {
				foreach (SktID sktID in _allObjsMarkedForReplace) {
					ICanMarkReplace shape = GetByID<Base>(sktID) as ICanMarkReplace;
					if (shape != null) {
						List<IRenderImageInspectionCache> iDraws = shape.GetInspectionDrawInfoCache(dp);
						if (iDraws != null) {
							foreach (IRenderImageInspectionCache inspectionImageInfo in iDraws) {
								inspectionImageInfo.Draw(dp);
							}
						}
					}
				}
			}

			Document doc = Document;
			doc.DrawNextValidationErrorDisplayInfo(dp);
			if (Sketch.Interface.Extras.SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET)) {
				return;
			}
			dp.engine.SetZOrder(2);
			if (!Sketch.Interface.Extras.SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET)) {
				ICoverFloorDisplay displayFlooring = AlgorithmFactory.NewCoverFloorDisplay();
				if (dp.view.IsDisplayFlagOn(ViewDisplayFlags.BASIC_FLOORING)) {
					PointD pnt2d0 = PointD.Origin;
					PointD pnt2d1 = PointD.Origin;
					displayFlooring.DisplayFlooringCutsInRoom(doc, dp, this, 3, null, false, eFlooringDisplay.FLOORING_ROOM_AND_CUTS, pnt2d0, pnt2d1);
				}
				if (dp.view.IsDisplayFlagOn(ViewDisplayFlags.BASIC_FRAMING)) {
					FramingItems framingItems = new FramingItems();
					FloorFramer.GetJoists(framingItems);
					FloorFramer.GetRimBoards(framingItems);
					FloorFramer.GetCrossBeams(framingItems);
					dp.engine.SetLineWidth(1);
					dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);
					foreach (FramingItem item in framingItems) {
						// Framing items whose ObjectID no longer resolves on the level are not
						// drawn.
						if (ObjectWithIDExists(item.ObjectID)) {
							dp.engine.Line(item.CenterLine);
						}
					}
					// Roof framing lines reuse the black pen and width 1 set above, because
					// RoofFramingPlanDisplay sets no pen of its own.
					RoofFramingPlanDisplay(dp);
				}
			}

		}
		/// <summary>
		/// Fetches the oblique image chosen in the view through the host's callback. It caches the
		/// image bytes, the heading and the image size scaled to drawing units. onComplete runs on
		/// every path, from inside the callback when an image is requested, so work that needs the
		/// cache belongs in onComplete. ID -1 clears the cache at once. When the host returns no
		/// bytes, the cache is cleared and the view's ID is reset to -1.
		/// </summary>
		public void SetObliqueImageInfo(DisplayParams dp, System.Action onComplete) {
			if (dp.view.CurrentObliqueImageID == -1) {
				ClearObliqueImageCache();
				onComplete.Invoke();
				return;
			}

            Host.GetImageByID(dp.view.CurrentObliqueImageID, (imageBytes, id, providerID, xscale, yscale, heading) =>
            {
                if (imageBytes != null)
                {
                    dp.engine.GetImageInfo(new BoxedImage(imageBytes, BoxedImageTypes.ByteArray), out Double w, out Double h);
                    // Both dimensions use xscale, with 762.0 when xscale is not positive. Example:
                    // a 1000 by 500 image with xscale 0 becomes 762000 by 381000.
                    Double oblscale = xscale > 0.0 ? xscale : 762.0;
                    _obliqueImageBytes = imageBytes;
                    _obliqueImageWidth = w * oblscale;
                    _obliqueImageHeight = h * oblscale;
                    _obliqueImageHeading = heading;
                    onComplete.Invoke();
                    return;
                }
                ClearObliqueImageCache();
                dp.view.CurrentObliqueImageID = -1;
                onComplete.Invoke();
                return;
            });
		}

		/// <summary>
		/// Joins the inspection notes of every roof face damaged in the given image, each note
		/// preceded by a newline, so a non-empty result starts with a newline. A null or empty ID,
		/// or no damaged faces, gives an empty string.
		/// </summary>
		public String CreateAutoNoteForReports(string imageId) {
			if (String.IsNullOrEmpty(imageId)) {
				return String.Empty;
			}
			RoofWireFaces allDamagedFacesFromThisImage = GetAllDamagedFacesFromThisImage(imageId);
			string notes = string.Empty;
			foreach (RoofWireFace rwf in allDamagedFacesFromThisImage) {
				notes = notes + Environment.NewLine + rwf.GenerateImageInspectionNotes();
			}
			return notes;
		}

		/// <summary>
		/// Keeps the roof wire faces that have inspection damage points for imageId, using image
		/// type NONE. The result is a new collection, which may be empty.
		/// </summary>
		public RoofWireFaces GetAllDamagedFacesFromThisImage(string imageId) {
			RoofWireFaces allDamagedRWFs = new RoofWireFaces();
			if (String.IsNullOrEmpty(imageId)) {
				return allDamagedRWFs;
			}

			var allRoofs = GetAllRoofWireFaces();
			foreach (RoofWireFace rwf in allRoofs) {
				if (rwf.HasInspectionDamagePoints(imageId, RefPoint.RefPtImageType.NONE)) {
					allDamagedRWFs.Add(rwf);
				}
			}
			return allDamagedRWFs;
		}

		/// <summary>
		/// Draws the cached oblique image at z-order 0 before the base content, with its origin at
		/// (-width/2, height/2); for example, a width of 762000 puts the origin at x = -381000.
		/// When the view is neither EXT_UNSET nor 3D-to-2D, the cache is dropped, so
		/// SetObliqueImageInfo must run again before the image can reappear. None of this runs when
		/// DRAW_UNSET is set.
		/// </summary>
		public override void SkyNetDisplay(DisplayParams dp) {
			if (!Sketch.Interface.Extras.SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET)) {
				if (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET) || dp.view.IsView3D2D) {
					if (_obliqueImageBytes != null) {
						PointD imageOrg = new PointD(-(_obliqueImageWidth / 2.0) + 0.0, _obliqueImageHeight / 2.0 + 0.0, 0);
						dp.engine.SetZOrder(0);
						dp.engine.Image(new BoxedImage(_obliqueImageBytes, BoxedImageTypes.ByteArray), imageOrg, _obliqueImageWidth, _obliqueImageHeight, 0, false);
					}
				} else {
					ClearObliqueImageCache();
				}
			}
			base.SkyNetDisplay(dp);
		}

		public void ClearObliqueImageCache() {
			_obliqueImageBytes = null;
			_obliqueImageHeight = 0.0;
			_obliqueImageWidth = 0.0;
			_obliqueImageHeading = 0.0;
		}

		public void GetObliqueImageSize(out Double width, out Double height) {
			width = _obliqueImageWidth;
			height = _obliqueImageHeight;
		}

		public Double ObliqueImageHeading => _obliqueImageHeading;	// of external oblique image

		/// <summary>
		/// Appends one box for a framing item to floorCubePts. The box is centered at the midpoint
		/// of the centerline, is as long as the centerline, and is oriented by the centerline
		/// vector, its cross product with upVec, and upVec. l and w are multiplied by 127.0 to give
		/// depth and width. Callers pass sizes already divided by 127.0, so an actual depth of 254
		/// arrives as 2.0 and becomes 254 again here.
		/// </summary>
		private static void DrawHor(DisplayParams dp, PointD upVec, FramingItem pItem, Double l, Double w, List<PointD> floorCubePts) {
			PointD VEC001 = upVec;
			PointD midPoint = pItem.CenterLine.GetMidPoint();
			Double length = pItem.CenterLine.GetLength();
			Double depth = l * 127.0; 
			Double width = w * 127.0; 
			PointD vector = pItem.CenterLine.GetVector();
			PointD vec02 = PointD.CrossProduct(vector, VEC001);
			dp.engine.Cube(midPoint, vector, vec02, VEC001, length, depth, width, floorCubePts);
		}

		/// <summary>
		/// Builds the same box as DrawHor, but appends its coordinates, normals and texture
		/// coordinates to flat lists for a batched primitive, passing the texture size on to Cube.
		/// </summary>
		private static void DrawHorBatch(DisplayParams dp, PointD upVec, FramingItem pItem, Double l, Double w, List<Double> floorCubePts, List<float> floorNormals, List<float> floorTexCoords, Double texWidth, Double texHeight) {
			PointD VEC001 = upVec;
			PointD midPoint = pItem.CenterLine.GetMidPoint();
			Double length = pItem.CenterLine.GetLength();
			Double depth = l * 127.0; 
			Double width = w * 127.0; 
			PointD vector = pItem.CenterLine.GetVector();
			PointD vec02 = PointD.CrossProduct(vector, VEC001);
			dp.engine.Cube(midPoint, vector, vec02, VEC001, length, depth, width, floorCubePts, floorNormals, floorTexCoords, texWidth, texHeight);
		}

		/// <summary>
		/// Sets a spotlight from the camera when shades or window panes are shown. It then draws
		/// the base content, the textured ground and floating rects, framing under BASIC_FRAMING,
		/// and glazing for openings that selective view does not hide. Last, it draws the cached
		/// oblique image at z-order 0, or clears the cache under the same view conditions as
		/// SkyNetDisplay.
		/// </summary>
		public override void CameraDisplay(DisplayParams dp) {
			if (dp.view.IsDisplayFlagOn(ViewDisplayFlags.SHOW_SHADES) || dp.view.IsDisplayFlagOn(ViewDisplayFlags.WINDOW_PANES)) {
				dp.view.GetCamera(out PointD cameraOriginForSpotlight1, out PointD spotLightat, out PointD _);
				dp.engine.SetupSpotlight(spotLightat, cameraOriginForSpotlight1);
			}
			base.CameraDisplay(dp);
			TexturedGroundCameraDisplay(dp);
			TexturedFloatingCameraRectsCameraDisplay(dp);

			if (dp.view.IsDisplayFlagOn(ViewDisplayFlags.BASIC_FRAMING)) {
				FloorFramingCameraDisplay(dp);
				RoofFramingCameraDisplay(dp);
			}

			if (dp.view.IsDisplayFlagOn(ViewDisplayFlags.WINDOW_PANES)) {

				// draw a panel in a window showing Glazing
				foreach (WallOpening wsp in GetAllWallOpenings()) {
					if (wsp.GetSelectiveViewMode(wsp.PIElementType, wsp.PIElementClass, dp) != SelectiveViewMode.HIDE) {
						wsp.DisplayWindowPane(dp);
					}
				}
			}

			if (!Sketch.Interface.Extras.SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET)) {
                if (dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET) || dp.view.IsView3D2D)
                {
                    if (_obliqueImageBytes != null)
                    {
                        Double xShift = -(_obliqueImageWidth / 2.0) + 0.0;
                        Double yShift = _obliqueImageHeight / 2.0 + 0.0;
                        foreach (StdRoof2 roof in ChildrenOfType<StdRoof2>())
                        {
                            PointD rwfTranslate = roof.TranslateToRWF;
                            // Only the first roof with a non-zero TranslateToRWF shifts the image,
                            // and only for a Render3dTo2dOrtho engine. Z is dropped before
                            // projection, so only the plan offset moves the image.
                            if (!rwfTranslate.IsZero() && dp.engine is Render3dTo2dOrtho) {
								PointD translateToRWF = rwfTranslate.NoZ();
								PointD projShift = ((Render3dTo2dOrtho)dp.engine).ProjectVector(translateToRWF);
								xShift += projShift.X;
								yShift += projShift.Y;
                                break;
                            }
                        }

                        PointD imageOrg = new PointD(xShift, yShift, 0);
                        dp.engine.SetZOrder(0);
                        dp.engine.Image(new BoxedImage(_obliqueImageBytes, BoxedImageTypes.ByteArray), imageOrg, _obliqueImageWidth, _obliqueImageHeight, 0, false);
                    }
                }
                else
                {
                    ClearObliqueImageCache();
                }
            }
		}

		#endregion

		/// <summary>
		/// Draws roof framing centerlines in two passes, each with a fresh list: stick framing from
		/// both stick framers first, then truss framing. Pen color and width are whatever the
		/// engine currently holds.
		/// </summary>
		private void RoofFramingPlanDisplay(DisplayParams dp) {
			if (Sketch.Interface.Extras.SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET)) {
				return;
			}
			for (int i = 0; i < 2; i++) {
				FramingItems framingItems = new FramingItems();
				if (i == 0) {
					GetFramingItems(StickFramer, framingItems);
					GetFramingItems(StickFramer_RoofWireframe2, framingItems);
				} else {
					TrussFramer.GetTrussFramingItems(this, framingItems);
				}
				Int32 num = framingItems.Count;
				for (Int32 j = 0; j < num; j++) {
					FramingItem item = framingItems[j];
					dp.engine.Line(item.CenterLine);
				}
			}
		}

		/// <param name="framer">Stick Framer object.</param>
		/// <param name="framingItems">Roof rafters object.</param>
		/// <param name="ridgeFramingItems">Ridge Rafter objects for Hip Truss function.</param>
		private void GetFramingItems(IStickFramer framer, FramingItems framingItems, FramingItems ridgeFramingItems = null) {
			// Every rafter kind goes into framingItems, except ridge rafters, which go into
			// ridgeFramingItems when that list is supplied.
			framer.GetCommonRafterFramingItems(this, framingItems);
			framer.GetJackRafterFramingItems(this, framingItems);
			if (ridgeFramingItems != null) {
                framer.GetRidgeRafterFramingItems(this, ridgeFramingItems);
            } else { 
                framer.GetRidgeRafterFramingItems(this, framingItems);
            }
            framer.GetHipValleyRafterFramingItems(this, framingItems);
			framer.GetCollarTieFramingItems(this, framingItems);
			framer.GetSubfasciaFramingItems(this, framingItems);
		}

		/// <summary>
		/// Clears both forms of the floor framing cache, so the next FloorFramingCameraDisplay
		/// rebuilds it from the current framer data.
		/// </summary>
		public void ClearFloorFramingDrawingCache() {
			_floorCubePts.Clear();
			_floorFramingQuads = null;
		}

		/// <summary>
		/// Roof counterpart of ClearFloorFramingDrawingCache; the next RoofFramingCameraDisplay
		/// rebuilds the roof cache.
		/// </summary>
		public void ClearRoofFramingDrawingCache() {
			_roofCubePts.Clear();
			_roofFramingQuads = null;
		}

		/// <summary>
		/// Draws cached framing as quads, taking four consecutive points per quad, so the list must
		/// hold a multiple of four points. Color is wood pine with modulated texture. Texture 0 is
		/// used when the fill type is RFT_FILL, or when neither shades nor window panes are shown.
		/// </summary>
		public void FramingCameraDisplay(DisplayParams dp, List<PointD> framingPts) {
			RenderFillType flgRender = dp.view.IsDisplayFlagOn(ViewDisplayFlags.DETAILED_RENDERING) ? RenderFillType.RFT_FILL : RenderFillType.RFT_FILL;
			Int32 texID = flgRender == RenderFillType.RFT_FILL ? 0 : 5; // the timber texture, as Level.CopyAndVariables draws roof framing
			if (!dp.view.IsDisplayFlagOn(ViewDisplayFlags.SHOW_SHADES) && !dp.view.IsDisplayFlagOn(ViewDisplayFlags.WINDOW_PANES)) {
				texID = 0;
			}
			dp.engine.SetTextureMode(RenderTextureMode.RTM_MODULATE);
			dp.engine.SetPenColor(SysCore.STDCOLOR_WOOD_PINE);
			dp.engine.SetFillColor(SysCore.STDCOLOR_WOOD_PINE);
            // The size of the chosen texture is read once and passed to every DrawQuad call.
            Texture tex0 = new Texture((Int32)texID, Host);
            Double texWidth = tex0.GetWidth();
			Double texHeight = tex0.GetHeight();
			for (int i = 0; i < framingPts.Count; i += 4) {
				PointD itemStart0 = framingPts[i];
				PointD itemStart1 = framingPts[i + 1];
				PointD itemStart2 = framingPts[i + 2];
				PointD itemStart3 = framingPts[i + 3];
				dp.engine.DrawQuad(itemStart0, itemStart1, itemStart2, itemStart3, texID, flgRender, texWidth, texHeight);
			}
		}

		/// <summary>
		/// Renders the prebuilt batch in one call. The last argument enables texturing only when
		/// texID is non-zero.
		/// </summary>
		public void FramingCameraDisplay(DisplayParams dp, RenderPrimitiveBatch framingQuads) {
			RenderFillType flgRender = dp.view.IsDisplayFlagOn(ViewDisplayFlags.DETAILED_RENDERING) ? RenderFillType.RFT_FILL : RenderFillType.RFT_FILL;
			Int32 texID = flgRender == RenderFillType.RFT_FILL ? 0 : framingQuads.TextureID;
			if (!dp.view.IsDisplayFlagOn(ViewDisplayFlags.SHOW_SHADES) && !dp.view.IsDisplayFlagOn(ViewDisplayFlags.WINDOW_PANES)) {
				texID = 0;
			}

			dp.engine.SetTextureMode(RenderTextureMode.RTM_MODULATE);
			dp.engine.SetPenColor(SysCore.STDCOLOR_WOOD_PINE);
			dp.engine.SetFillColor(SysCore.STDCOLOR_WOOD_PINE);
			framingQuads.Render(dp.engine, flgRender, texID != 0);
		}

		/// <summary>
		/// Picks the cache form by batchQuads and builds it lazily: an empty point list, or a
		/// missing or empty batch, triggers a rebuild before drawing. A level with no floor framing
		/// therefore rebuilds on every draw.
		/// </summary>
		public void FloorFramingCameraDisplay(DisplayParams dp) {
			if (!batchQuads) {
				if (_floorCubePts.Count == 0) {
					CacheFloorFramingPoints(dp);
				}
				FramingCameraDisplay(dp, _floorCubePts);
			} else {
				if (_floorFramingQuads == null || _floorFramingQuads.NumPrims == 0) {
					CacheFloorFramingPointsBatch(dp);
				}
				FramingCameraDisplay(dp, _floorFramingQuads);
			}
		}

		/// <summary>
		/// Roof counterpart of FloorFramingCameraDisplay, using the roof point list and the roof
		/// batch.
		/// </summary>
		public void RoofFramingCameraDisplay(DisplayParams dp) {
			if (!batchQuads) {
				if (_roofCubePts.Count == 0) {
					CacheRoofFramingPoints(dp);
				}
				FramingCameraDisplay(dp, _roofCubePts);
			} else {
				if (_roofFramingQuads == null || _roofFramingQuads.NumPrims == 0) {
					CacheRoofFramingPointsBatch(dp);
				}
				FramingCameraDisplay(dp, _roofFramingQuads);
			}
		}

		/// <summary>
		/// Rebuilds the floor point cache. Joists, rim boards and cross beams get boxes of actual
		/// depth by actual width. Sill plates swap the two, so their width is passed as l and their
		/// depth as w. Each size is divided by 127.0 here and multiplied back inside DrawHor.
		/// </summary>
		public void CacheFloorFramingPoints(DisplayParams dp) {
			_floorCubePts.Clear();
			FramingItems framingItems = new FramingItems();
			FloorFramer.GetJoists(framingItems);
			FloorFramer.GetRimBoards(framingItems);
			FloorFramer.GetCrossBeams(framingItems);
			PointD upVec = new PointD(0, 0, 1);
			Int32 num = framingItems.Count;
			for (Int32 i = 0; i < num; i++) {
				DrawHor(dp, upVec, framingItems[i], framingItems[i].GetActualDepth() * (1.0 / 127.0), framingItems[i].GetActualWidth() * (1.0 / 127.0), _floorCubePts);
			}
			FramingItems sillPlates = new FramingItems();
			FloorFramer.GetSillPlates(sillPlates);
			num = sillPlates.Count;
			for (Int32 j = 0; j < num; j++) {
				DrawHor(dp, upVec, sillPlates[j], sillPlates[j].GetActualWidth() * (1.0 / 127.0), sillPlates[j].GetActualDepth() * (1.0 / 127.0), _floorCubePts);
			}
		}

		/// <summary>
		/// Batch form of CacheFloorFramingPoints, with the same items and the same sill-plate swap.
		/// It fills local coordinate, normal and texture-coordinate lists for texture 5. The field
		/// is assigned a quad batch only after every box has been added.
		/// </summary>
		public void CacheFloorFramingPointsBatch(DisplayParams dp) {
			_floorFramingQuads = null;
			List<Double> floorCubePts = new List<Double>();
			List<float> floorNormals = new List<float>();
			List<float> floorTexCoords = new List<float>();
			FramingItems framingItems = new FramingItems();
			FloorFramer.GetJoists(framingItems);
			FloorFramer.GetRimBoards(framingItems);
			FloorFramer.GetCrossBeams(framingItems);
			Texture tex0 = new Texture(5, Host); // the timber texture, as Level.CopyAndVariables draws roof framing
			Double texWidth = tex0.GetWidth();
			Double texHeight = tex0.GetHeight();
			PointD upVec = new PointD(0, 0, 1);
			Int32 num = framingItems.Count;
			for (Int32 i = 0; i < num; i++) {
				DrawHorBatch(dp, upVec, framingItems[i], framingItems[i].GetActualDepth() * (1.0 / 127.0), framingItems[i].GetActualWidth() * (1.0 / 127.0), floorCubePts, floorNormals, floorTexCoords, texWidth, texHeight);
			}
			FramingItems sillPlates = new FramingItems();
			FloorFramer.GetSillPlates(sillPlates);
			num = sillPlates.Count;
			for (Int32 j = 0; j < num; j++) {
				DrawHorBatch(dp, upVec, sillPlates[j], sillPlates[j].GetActualWidth() * (1.0 / 127.0), sillPlates[j].GetActualDepth() * (1.0 / 127.0), floorCubePts, floorNormals, floorTexCoords, texWidth, texHeight);
			}

			_floorFramingQuads = new RenderPrimitiveBatch(RenderPrimitiveBatch.PrimType.Quads, tex0.GetID(), floorCubePts, floorNormals, floorTexCoords);
		}
	}
}
