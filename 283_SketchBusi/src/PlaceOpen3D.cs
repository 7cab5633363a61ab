using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

namespace Sketch.Busi
{
	//--------------------------------------------------------------------------------------
	 public class PlaceOpen3D : Place3D
	{
		//
		//	Public Interface
		//

		// When placing a new WallOpening.
		public PlaceOpen3D(Document document, WOPTypeID wopType, int specType, int shapeStyle,
						   						ISketchTransferItemDoc trItem, List<ISketchTransferItemDoc> relatedItems) : base(document)
		{
			InitializeOpening(wopType, specType, shapeStyle, trItem, relatedItems);

			_openingPoly = _pOpen.GetCenterPoly();
			_origNormal = _openingPoly.GetSurfaceNormal();
			_wopType = wopType;

			// Used by makeConnection
			_origGroup = _pOpen.GetGroup();
			_origOtherGroup = _pOpen.GetOtherGroup();
		}

		// When moving an existing WallOpening.
		public PlaceOpen3D(Document document, WallOpening pOpen) : base(document)
		{
			Dimensioned pOrigWall       = pOpen.GetOwner();
			Dimensioneds overlappingWalls = pOpen.GetAllOverlapingWalls();

			// Save away the opening, and delete from the system.
			// When we place, we'll
			//		1) Place a clone of this original if no problems occur.
			//		2) Clear the Render Lists of the current owners (Receiving and originating walls / exteriorSurface)
			//		3) Stealing attachments, which will clear the new original owner's render list again.
			// This way, if the move is undone, we have to set the wall Renderlists as dirty.
			_pOpen = pOpen.CloneWithNewIDs<WallOpening>(null);
			_openingPoly = _pOpen.GetCenterPoly();
			_origNormal = _openingPoly.GetSurfaceNormal();
			_wopType = _pOpen.OpeningType;
			_isMove  = true;
			LoadPasteInfo(pOpen);

			// Delete original temporarily from system.
			//  Main purpose is to make sure it doesn't overlap for NoConflict checks.
			//  No damage caused ID changes with Paste later since we are about to delete this object.
			//  Not deleted from hashmap.
			pOrigWall.DeleteByID(pOpen.ID);
			pOrigWall.Dirty = true;
			ClearRenderList(pOrigWall);
			ClearOverlappingRenderLists(overlappingWalls);

			//  If we are dragging for a match, be sure to re-set the surfaces so we dont see a hole
			//  on the wall.
			pOrigWall.GetLevel().UpdateSurfaces();

			// Used by makeConnection
			_origGroup = pOpen.GetGroup();
			_origOtherGroup = pOpen.GetOtherGroup();
		}

		public override Base Place(DisplayParams dp, Base pCand, bool withItem, out bool needsClearSelection)
		{
			needsClearSelection = false;
			// Clicking an existing opening removes it from its owner instead of placing; null is
			// returned in every case on this path.
			if (pCand != null && pCand.IsA(TypeID.WallOpening))
			{
				WallOpening pOpen = (WallOpening)pCand;
				Base pOwningSurface = pCand.Parent; // either WallBase or ExteriorSurface

				if (pOwningSurface != null)
				{
					if (pOwningSurface.IsA(TypeID.WallBase))
					{
						((WallBase)pOwningSurface).ClearWallAndSurfaceRenderCache();
					}
					else if (pOwningSurface.IsA(TypeID.ExteriorSurface))
					{
						ExteriorSurface pExSurface = (ExteriorSurface)pOwningSurface;
						pExSurface.Dirty = true;
						pExSurface.ClearRenderList();

						WallBases snappedWalls = new WallBases();
						pExSurface.GetSnappedWalls(snappedWalls);

						foreach (WallBase pWall in snappedWalls)
						{
							pWall.ClearWallAndSurfaceRenderCache();
						}
					}

					// safeguarding
					LineItemPasteInfo.RemoveItems(pOpen, -1);

					pCand.DisconnectFromParent();
					needsClearSelection = true;
				}

				return null;
			}

			// A hover that failed validation blocks the click, so only positions shown in black
			// can be placed.
			if (pCand == null || _lastPosValid == false || IsValidType(pCand) == false)
				return null;

			// If you place on the surface, automatically convert to the owner.
			if (pCand.IsA(TypeID.WallSurface) && ((WallSurface)pCand).GetWall().IsA(TypeID.RoofWall))
				pCand = ((WallSurface)pCand).GetWall();

			Dimensioned dim = (Dimensioned)pCand;
			if (pCand.IsA(TypeID.WallSurface))
			{
				dim = ((WallSurface)pCand).GetWall();
				if (WallOpening.HelperIsArcedWall(dim))
				{
					Arc arcInfo = WallOpening.HelperGetArcInfo(dim);

					// Every vertex is moved onto the arc in plan while its height is kept, so the
					// opening follows the curve.
					for (int i = 0; i < _openingPoly.Count; i++)
					{
						PointD centerPointOnWall = _openingPoly[i];
						PointD snappedToArc = arcInfo.SnapPoint(centerPointOnWall);

						snappedToArc = snappedToArc.SetZ(centerPointOnWall.Z);
						_openingPoly.SetPoint(i, snappedToArc);
					}
				}
				else
				{
					LineSeg wallCenterLine = WallOpening.HelperGetCenterLine(dim);

					for (int i = 0; i < _openingPoly.Count; i++)
					{
						PointD centerPointOnWall = _openingPoly[i];
						// Vertices are projected onto the centre line in XY only; their Z values
						// are restored on the following line.
						PointD snappedToWall = wallCenterLine.SnapPointXY(centerPointOnWall, 1.0E-06);

						// restore z
						snappedToWall = snappedToWall.SetZ(centerPointOnWall.Z);
						_openingPoly.SetPoint(i, snappedToWall);
					}
				}
			}

			// Our level  (we may not be on current level).
			Level level = dim.GetLevel();
			PopulateNamespaces(level);

			// Add the opening to the wall.
			_pOpen = WallOpening.HelperAddOpening(dim, _pOpen);
			if (_pOpen == null)
				return null;

			// Captured before SetCenterPoly so that a change of facing caused by the reversal
			// below can be detected, and the hinge end toggled to match.
			bool bOrigReverse = _pOpen.IsReversedOnWall();
			Polygon openingPolyAfterWallOpeningAddition = _pOpen.GetCenterPoly();

			// If the polygons do not match up, re-reverse our closed poly
			//	WallOpening.AddOpening will set a valid poly if the center polygon is invalid  (which we are aiming for)
			//	Possible this recalculates endpoints, but result should be ~= to before.
			if (_openingPoly.AreNormalsOppositeAndValid(openingPolyAfterWallOpeningAddition))
			{
				_openingPoly.Reverse();
				ShiftOpeningStart(_openingPoly, false);
			}

			_pOpen.SetCenterPoly(_openingPoly);

			// Set unique name.
			PasteItemsMakeNamesUnique(_pOpen, _pOpen);

			// Make into overhead door if too big.
			if (_wopType == WOPTypeID.SKT_WOP_DOOR && !_isMove)
			{
				if (_pOpen.Width > _document.DimDefs.OverheadDoorWidth)
				{
					_pOpen.DoorType = DoorTypeID.SKT_DT_OVERHEAD;
					if (_pOpen.Height < _document.DimDefs.OverheadDoorHeight)
						_pOpen.SetHeight(_document.DimDefs.OverheadDoorHeight);
				}
				else if (_pOpen.Width > _document.DimDefs.DoubleDoorWidth)
					_pOpen.DoubleDoor = true;
			}

			// Set height
			if (!pCand.IsA(TypeID.ExteriorSurface))
			{
				if (_wopType == WOPTypeID.SKT_WOP_DOOR || _wopType == WOPTypeID.SKT_WOP_STANDARD)
				{
					_pOpen.SetBaseHeight(_document.DocPrefs.DoorDistanceFromFloor, true);

					// if we exceed exact ceiling height, reset
					if (_pOpen.ValidatePosition() == false)
						_pOpen.SetCenterPoly(_openingPoly);
				}
			}

			_pOpen.UpdateBaseHeight();
			_pOpen.UpdateReversedFlag();
			_pOpen.UpdateAttachmentFlags();

			// If the main polygon for the wallopening is reversed, then toggle the hinged end,
			//		so that the door may open to the "Left" of the wall still.
			if (bOrigReverse != _pOpen.IsReversedOnWall())
				_pOpen.HingeEnd = (_pOpen.HingeEnd == 0) ? 1 : 0;

			// Validate
			_pOpen.ValidatePosition();

			// Clear any stale renders (without changing top level render list)

			Dimensioneds overlappingWalls = _pOpen.GetAllOverlapingWalls();
			ClearOverlappingRenderLists(overlappingWalls);

			// now that we've stolen walls, should update surfaces
			level.UpdateSurfaces();
			level.UpdateMaterialAlgorithms();

			// Update Grouping
			UpdateGroupingProcessor groupingProcesor = new UpdateGroupingProcessor((SktIDs)null);
			groupingProcesor.Process(_document);

			if (pCand.IsA(TypeID.WallSurface) || pCand.IsA(TypeID.WallBase))
			{
				WallBases walls = new WallBases();
				WallBase wall = pCand.IsA(TypeID.WallSurface) ? ((WallSurface)pCand).GetWall() : (WallBase)pCand;
				walls.Add(wall);

				// steal openings for the surfaces of the wall
				List<ExteriorSurface> exsurfaces = wall.GetAllSnappedExteriorSurfaces().ToList();
				foreach (ExteriorSurface exsurf in exsurfaces)
					exsurf.StealOpeningsFromSnappedWalls(walls);
			}

			// A disconnected opening has no owner, so there are no line items to carry along with
			// it.
			if (_pOpen.Disconnected == false)
			{
				// Paste any linked items along the wall.
				_pOpen.MoveLineItemsAssociatedWithOpening(_origGroup, _origOtherGroup,
						_pOpen.GetGroup(), _pOpen.GetOtherGroup(), _pOpen.Host);
			}

			return _pOpen;
		}

		public override void DoHover(DisplayParams dp, Base pCand, PointD startPt, PointD endPt)
		{
			_openingPoly.Clear();
			_lastPosValid = true;

			PlaneEq planeEq = new PlaneEq();
			bool bValidPlaneEq = false;

			bool bIsSurface = (pCand != null) && pCand.IsA(TypeID.WallSurface);
			bool bIsExSurface = (pCand != null) && pCand.IsA(TypeID.ExteriorSurface);
			WOPTypeID openingType = _pOpen.OpeningType;
			bool bIsModelDoor = (openingType == WOPTypeID.SKT_WOP_DOOR) && (_pOpen.DoorType == DoorTypeID.dis_DOORTYPE_MODEL);
			Dimensioned pOwnerAtSnapPt = null;

			// get the wall plane for the candidate
			if (bIsSurface)
			{
				WallSurface pSurf = (WallSurface)pCand;
				WallBase pOwner = pSurf.GetWall();
				pOwnerAtSnapPt = pOwner;
				bValidPlaneEq = WallOpening.HelperCalcPlaneEq(pOwner, pSurf.Side, out planeEq);
			}
			else if (bIsExSurface)
			{
				pOwnerAtSnapPt = pCand as Dimensioned;
				bValidPlaneEq = WallOpening.HelperCalcPlaneEq(pOwnerAtSnapPt, 0, out planeEq);
			}
			else if ((pCand != null) && (pCand.IsA(TypeID.RoofWall)))
			{
				pOwnerAtSnapPt = pCand as Dimensioned;
			}

			// return invalid types.
			if (pCand == null ||
				(bIsSurface && (WallOpening.HelperIsArcedWall(pOwnerAtSnapPt) && bIsModelDoor == false)) ||
				(bIsSurface && WallOpening.HelperIsArcedWall(pOwnerAtSnapPt) == false && bIsModelDoor) ||
				(bIsSurface && pOwnerAtSnapPt.IsA(TypeID.ExteriorSurface)) ||	// no fixing exterior walls
				(bIsSurface == false && bIsExSurface == false && pCand.IsA(TypeID.RoofWall) == false && pCand.IsA(TypeID.WallOpening) == false) ||
				(bIsSurface && openingType == WOPTypeID.SKT_WOP_WINDOW && WallOpening.HelperIsArcedWall(pOwnerAtSnapPt) && WallOpening.IsShapeSupportedInArcedWall(_pOpen.Shape) == false))
			{
				_hoverObj = null;
				_lastPosValid = false;
				return;
			}

			// if owner is surface, overwrite the pCand
			if (bIsSurface && pOwnerAtSnapPt.IsA(TypeID.RoofWall))
				pCand = pOwnerAtSnapPt;

			_hoverObj = pCand;

			// Build our polygon.
			PointD right, dir, up;
			Polygon poly;
			GetLocalAxis(dp, pCand, out right, out dir, out up, out poly);
			// Captured before snapping: when start and end coincide, start must follow the snapped
			// end point so that the single-click path below is taken.
			bool placedOnSameLine = startPt == endPt;

			// Snapping points (if we aren't shifting)
			if (ShiftKey == false)
			{
				endPt = SnapToMiddleOfWallIfNecessary(endPt, pOwnerAtSnapPt, bValidPlaneEq, planeEq, up);
				endPt = SnapToCeilingOrFloorIfNecessary(endPt, pOwnerAtSnapPt, bValidPlaneEq, planeEq);
			}

			if (placedOnSameLine)
				startPt = endPt;

			// Init the poly (always horizontal on the wall) at the position of the mouse.
			if (_isMove == false && startPt != endPt)
			{
				// Projects the drag onto the wall's up axis so the quad stays axis-aligned on the
				// wall. For example, a drag of (3, 0, 5) with up (0, 0, 1) gives f = start + (0,
				// 0, 5) and g = end - (0, 0, 5).
				PointD diff = PointD.Vector(startPt, endPt);
				double dot = diff.DotProduct(up);
				up *= dot;
				PointD f = startPt + up;
				PointD g = endPt - up;
				// CW
				_openingPoly.SetAsQuad(startPt, g, endPt, f);

				// Shift our points off the surface by a bit
				if (pCand.IsA(TypeID.WallBase) && pCand.IsA(TypeID.RoofWall) == false)
				{
					PointD shiftTowardsRight = (right * (127.0));
					_openingPoly.Translate(shiftTowardsRight);
				}
			}
			else
			{
				// We need to be on Y == 0 (zero) plane.
				//   We are rotating the existing rectangle for WallOpening to fit on the Y=0 plane.

				_openingPoly = _pOpen.GetCenterPoly();
				// A move keeps the existing centre polygon and only re-positions it, so no
				// half-width or half-height offset is applied after the transform.
				Transform(_openingPoly, endPt, right, _origNormal);

				if (_isMove == false)
				{
					// A new opening is anchored at its corner under the cursor, so it is shifted
					// by half its width and half its height to sit beside the pointer.
					PointD shiftRightByHalfWidth = (up * (_pOpen.Width * 0.5));
					_openingPoly.Translate(shiftRightByHalfWidth);

					PointD shiftUpByHalfHeight = (-dir * (_pOpen.Height * 0.5));
					_openingPoly.Translate(shiftUpByHalfHeight);
				}
			}

			// We need to snap to ceiling and floor similar to normal doors
			if (openingType == WOPTypeID.SKT_WOP_DOOR)
			{
				BoundingCube wallCube = pCand.GetBoundingCube(dp);
				BoundingCube doorCube = _openingPoly.GetBoundingCube();
				// A door whose bottom is within a fixed distance of the wall bottom is dropped or
				// lifted to sit exactly on it; a larger gap leaves the door where it is.
				double diff = wallCube.Lo.Z - doorCube.Lo.Z;

				if (SktMathExt.LT(Math.Abs(diff), 762.0))
				{
					PointD toTranslate = new PointD(0, 0, diff);
					_openingPoly.Translate(toTranslate);
				}
			}

			// Shift the start to start at lowest z in case we have a shape with an endpoint edge on ground (or on ceiling).
			// Just do this always to make sure overlap checks with walls and other pieces of the wall work with any shape correctly.
			ShiftOpeningStart(_openingPoly, true);

			// Validate hover position.
			_lastPosValid = Validate(pCand);

			// Get the measurements.
			GetMeasurements(dp, pCand);
		}

		/// <summary>
		/// Rules: the whole opening must lie inside the wall (inset from wall ends) or the exterior
		/// surface, both sides must be at least the minimum size, and it must not cross or contain
		/// another opening.
		/// </summary>
		protected override bool Validate(Base pObj)
		{
			if (!base.Validate(pObj))
				return false;

			if (pObj.IsA(TypeID.WallOpening))
				return !_isMove;

			if (pObj.IsA(TypeID.WallSurface) && ((WallSurface)pObj).GetWall().IsA(TypeID.RoofWall))
				pObj = ((WallSurface)pObj).GetWall();

			Polygon testPoly = new Polygon();
			Transform t = new Transform();
			IEnumerable<WallOpening> wallOpenings;

			// Exterior Walls and Curved Roof Walls allow for wall openings on their surfaces
			// We validate them differently when we hover over them.
			if (pObj.IsA(TypeID.ExteriorSurface))
			{
				ExteriorSurface wall = (ExteriorSurface)pObj;
				testPoly.Set(_openingPoly);

				// Convert to elevation coords.
				wall.GetElevationTransforms(t, null);
				testPoly.Transform(t);

				// Check for walls in range and overlap.
				wallOpenings = wall.GetWallOpenings();
				Polygon centerPolygon = wall.GetSurfacePolyCopy();
				centerPolygon.Transform(t);

				// Check intersection with wall polygon;
				foreach (PointD pt in testPoly)
				{
					if (centerPolygon.IsPtInside(pt) == false)
						return false;
				}
			}
			else
			{
				// make sure to overwrite any drag obs for movement
				if (_dragObj != null && _dragObj.ID != pObj.ID && pObj.IsA(TypeID.WallBase) && _dragObj.IsA(TypeID.WallBase))
				{
					// Surface 0 of the hovered wall is compared with surface 1 of the dragged
					// wall; a hover over a different wall is only accepted when the two faces lie
					// within this tolerance of each other.
					LineSeg curLine = ((WallBase)pObj).GetSurfaceLine(0);
					LineSeg dragLine = ((WallBase)_dragObj).GetSurfaceLine(1);

					// not within 1/16"
					if (!curLine.IsColinearPerpDistXY(dragLine, 15.875))
						return false;
				}

				bool bIsSurface = pObj.IsA(TypeID.WallSurface);
				bool bIsModelDoor = _pOpen.OpeningType == WOPTypeID.SKT_WOP_DOOR && _pOpen.DoorType == DoorTypeID.dis_DOORTYPE_MODEL;

				// Skip model door checking. We've already disallowed clickzone and curved wall openings.
				if (bIsSurface && bIsModelDoor)
					return true;

				WallBase pWall = bIsSurface ? ((WallSurface)pObj).GetWall() : (WallBase)pObj;
				wallOpenings = pWall.GetWallOpenings();

				// Convert to world.
				int elevation = 1;

				if (bIsSurface)
				{
					// A face with no room uses the opposite elevation, while a face with a room
					// uses its own side.
					if (((WallSurface)pObj).GetRoom() == null)
						elevation = (((WallSurface)pObj).Side != 0) ? 0 : 1;
					else
						elevation = ((WallSurface)pObj).Side;
				}

				elevation = bIsSurface ? elevation : 0;
				pWall.GetElevationTransforms(t, null, elevation);

				// Clip our wall polygon by our min distance.
				Polygons allWallPolygons = pWall.GetSurfacePolys(elevation);
				double wallMinOpeningDist = _document.DimDefs.MinDistOpeningFromWall;
				PointD diff = new PointD(wallMinOpeningDist, 0.0, 0.0);

				foreach (Polygon poly in allWallPolygons)
				{
					poly.Transform(t);

					if (poly.Count > 3)
					{
						// Do NOT shift any portion that is colinear or near colinear between test segment
						// and candidate segments.
						PointD p0 = poly.P0;
						PointD p1 = poly.P1;
						PointD p3 = poly.LastPoint;
						PointD p2 = poly.P2;

						// Point order tells which way the wall runs, so the end edges are pulled
						// inward by the minimum opening distance, keeping openings away from wall
						// ends.
						if (p0.X < p1.X)
						{
							// CW on Wall.
							p0 += diff;
							p3 += diff;
							p1 -= diff;
							p2 -= diff;
						}
						else
						{
							p0 -= diff;
							p3 -= diff;
							p1 += diff;
							p2 += diff;
						}

						poly.SetPoint(0, p0);
						poly.SetPoint(1, p1);
						poly.SetPoint(poly.Count - 1, p3);
						poly.SetPoint(2, p2);
					}
				}

				// Must be within one of the polygons.
				testPoly.Set(_openingPoly);
				testPoly.Transform(t);

				// Skip for roofWall; we place the raw thicknesses and extend the polygon dependent on the face selected
				// at the time.
				if (pWall.IsA(TypeID.RoofWall) == false)
				{
					foreach (PointD pt in testPoly)
					{
						bool isInsideWall = false;

						foreach (Polygon poly in allWallPolygons)
						{
							if (poly.IsPtInside(pt))
								isInsideWall = true;
						}

						if (isInsideWall == false)
							return false;
					}
				}
			}

			// Must be large enough.
			PointD corner0 = testPoly.P0;
			PointD corner1 = testPoly.P1;
			PointD corner2 = testPoly.P2;

			double side0Length = corner0.Distance(corner1);
			double side1Length = corner1.Distance(corner2);
			double openingMin = 762.0;

			// Both the first and second sides must meet the minimum. SktMathExt.LT compares with
			// tolerance.
			if (SktMathExt.LT(side0Length, openingMin) || SktMathExt.LT(side1Length, openingMin))
				return false;

			// Must not hit other openings.
			// Check pts, surfaces and containment.
			PointD testPt = testPoly.P0;

			foreach (WallOpening pOldOpen in wallOpenings)
			{
				Polygon openingCenterPoly = pOldOpen.GetCenterPoly();
				openingCenterPoly.Transform(t);

				PointD testPt2 = openingCenterPoly.P0;

				// Overlap is checked three ways: edge crossing, the old opening's first point
				// inside the new one, and the new one's first point inside the old one, which
				// catches full containment either way.
				if (testPoly.IntersectXY(openingCenterPoly))
					return false;

				if (testPoly.IsPtInside(testPt2, true))
					return false;

				if (openingCenterPoly.IsPtInside(testPt, true))
					return false;
			}

			return true;
		}

		public override void DisplayTemp(DisplayParams dp)
		{
			if (_openingPoly.Count == 0)
				return;

			// Shift out in the X axis.
			PointD right, dir, up;
			Polygon poly;
			GetLocalAxis(dp, _dragObj != null ? _dragObj : _hoverObj, out right, out dir, out up, out poly);

			// The preview uses the same offset off the wall as new placements, so it is not hidden
			// inside the wall surface.
			right = (right * (127.0));
			Polygon renderPoly = new Polygon(_openingPoly);
			renderPoly.Translate(right);

			// Maintain original normal cw point order.
			PointD norm = renderPoly.GetSurfaceNormal();

			// Red marks an invalid hover position.
			dp.engine.SetPenColor(_lastPosValid ? SysCore.STDCOLOR_BLACK : SysCore.STDCOLOR_RED);
			dp.engine.BeginImmediateModeCapture();
			dp.engine.Polygon(renderPoly, norm, RenderFillType.RFT_NONE);
			dp.engine.EndImmediateModeCapture();
		}

		/// <summary>
		/// Builds a temporary opening from user preferences, then the type and shape overrides (-1
		/// means keep the preference), then the transfer item definition, which is applied last and
		/// so wins.
		/// </summary>
		void InitializeOpening(WOPTypeID wopType, int specType, int shapeStyle, ISketchTransferItemDoc trItem, List<ISketchTransferItemDoc> relatedItems)
		{
			// new.
			_pOpen = _document.Manager.CreateTempObject<WallOpening>();

			IHost host = _document.Host;
			string defaultCode = null;

			// Set our opening type.
			_pOpen.OpeningType = wopType;

			// Set up the opening style.
			_pOpen.InitializeFromUserPrefs(_document, false);

			// Set the type of wall opening.
			if (wopType == WOPTypeID.SKT_WOP_WINDOW)
			{
				// Set the window specs, if valid.
				if (specType != -1)
					_pOpen.WindowType = (WindowStyleID)specType;
				if (shapeStyle != -1)
					_pOpen.Shape = (WOPShapeID)shapeStyle;

				defaultCode = "Window";
			}
			else if (wopType == WOPTypeID.SKT_WOP_DOOR)
			{
				// Set the door specs, if valid.
				if (specType != -1)
				{
					_pOpen.DoorType = (DoorTypeID)specType;

					if (_pOpen.DoorType == DoorTypeID.SKT_DT_OVERHEAD)
					{
						// Overhead doors start at the document's overhead dimensions instead of
						// the preference size.
						_pOpen.Width = _document.DimDefs.OverheadDoorWidth;
						_pOpen.Height = _document.DimDefs.OverheadDoorHeight;
					}
				}

				if (shapeStyle != -1)
					_pOpen.DoorStyle = (DoorStyleID)shapeStyle;

				defaultCode = "Door";
			}
			else if (wopType == WOPTypeID.SKT_WOP_STANDARD)
			{
				_pOpen.SetDefaultWidth();
				defaultCode = "MissingWall";
			}

			if (defaultCode != null)
			{
				// Give name.
				_pOpen.Name = defaultCode;

				// set code.
				_pOpen.Code = Dimensioned.GetValidCodeFromName(host, defaultCode);
			}

			if (trItem?.ItemDef != null)
			{
				IItemDef2 itemDef = trItem.ItemDef;
				string fullCode = host.BuildCode(trItem.Cat, trItem.Sel);

				// dont load attachments
				_pOpen.InitializeFromItemDef(itemDef, fullCode, false);
			}

			// Init new opening validity.
			_pOpen.IsValid = true;
		}

		//
		//  Ensure we are not placing an opening with either endpoint on the ground or ceiling.
		//  This causes problems with openings that are not lines when determining if the polygon is inside the wall.
		//	Also check when we determine the region of the opening or other ending points if we should slice off the opening.
		//  Arched wall openings sometimes appear cropped or have odd lines if you drag over the ground or ceiling.
		//
		//	Shouldn't be needed any longer, but remains as a safeguard.
		//
		static void ShiftOpeningStart(Polygon poly, bool bFlipIfCW)
		{
			if (bFlipIfCW)
				poly.Reverse();

			double groundZ = poly.GetMinZ();

			// Requires at least height + width+ height distances, so
			//  this should always end
			for (int i = 0; i < poly.Count; i++)
			{
				if (SktMathExt.EQ(poly[i].Z, groundZ) && SktMathExt.EQ(poly.CircGetPoint(i + 1).Z, groundZ))
				{
					poly.ShiftStartTo(i);
					return;
				}
			}
		}

		void ClearRenderList(Base pWall)
		{
			if (pWall.IsA(TypeID.WallBase))
			{
				WallBase wall = (WallBase)pWall;
				wall.GetSurface(0).ClearRenderList();
				wall.GetSurface(1).ClearRenderList();
			}
			else if (pWall.IsA(TypeID.ExteriorSurface))
			{
				ExteriorSurface wall = (ExteriorSurface)pWall;
				wall.ClearRenderList();
			}
		}

		/// <summary>
		/// Marks each wall dirty and clears both faces; for exterior surfaces, the material shapes
		/// on them are cleared as well.
		/// </summary>
		void ClearOverlappingRenderLists(Dimensioneds overlappingWalls)
		{
			// clear all the overlapping walls' render lists
			foreach (Dimensioned wall in overlappingWalls)
			{
				wall.Dirty = true;

				if (wall.IsA(TypeID.WallBase))
				{
					WallBase overlappingWall = (WallBase)wall;
					overlappingWall.GetSurface(0).ClearRenderList();
					overlappingWall.GetSurface(1).ClearRenderList();
				}
				else if (wall.IsA(TypeID.ExteriorSurface))
				{
					ExteriorSurface exsurface = (ExteriorSurface)wall;
					exsurface.ClearRenderList();

					// Also clear any material shapes overlapped.
					List<MaterialShape> shapes = exsurface.GetMaterialShapesOnMe().ToList();
					foreach (MaterialShape shape in shapes)
						shape.ClearRenderList();
				}
			}
		}

		//
		//	Measurements
		//
		public override bool ShouldDisplayMeasurements()
		{
			// Measurements are shown only while a preview polygon exists.
			return (_measurements3d.Count > 0) && (_openingPoly.Count != 0);
		}

		public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
		{
			if (is3D == false)
				return false;

			Base pCand = _hoverObj;

			if (pCand == null || _lastPosValid == false ||
				(pCand.IsA(TypeID.WallSurface) == false && pCand.IsA(TypeID.RoofWall) == false && pCand.IsA(TypeID.ExteriorSurface) == false))
			{
				return false;
			}

			mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_SIDE0, true, _document));
			mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_SIDE1, true, _document));
			mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_SIDE3, true, _document));
			mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_SIDE2, true, _document));
			mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_WALL0, true, _document));
			mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_WALL1, true, _document));
			mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_WALL3, true, _document));
			mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_WALL2, true, _document));

			// No zero-edges here for now.
			return true;
		}

		public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
		{
			pt0 = pt1 = PointD.Origin;

			if (mmt == null || mmt.Is3D == false)
				return false;

			Base pCand = _hoverObj;

			if (pCand == null || _lastPosValid == false ||
				(pCand.IsA(TypeID.WallSurface) == false && pCand.IsA(TypeID.RoofWall) == false && pCand.IsA(TypeID.ExteriorSurface) == false))
			{
				return false;
			}

			if (pCand.IsA(TypeID.WallSurface))
				pCand = ((WallSurface)pCand).GetWall();

			Dimensioned pWall = pCand as Dimensioned;
			if (pWall == null)
				return false;

			MSR_TYPE measurementType = (MSR_TYPE)mmt.GetID();
			LineSeg face;

			// Measurement lines are pushed out by half the wall thickness so they sit on the wall
			// face rather than at the centre.
			double initialOffset = WallOpening.HelperThickness(pWall) * 0.5;
			PointD normal = _openingPoly.GetSurfaceNormal();

			switch (measurementType)
			{
				case MSR_TYPE.MSR_ELEV_SIDE0:
					face = _openingPoly.GetSide(0);
					pt0 = face.P0;
					pt1 = face.P1;
					mmt.Container3D.Add(new LMC_OffsetAlongVec(normal, initialOffset, true, true));

					PointD toOpeningCenter = _openingPoly.GetCenterPoint() - face.GetMidPoint();
					mmt.Container3D.Add(new LMC_OffsetAlongVec(toOpeningCenter, false, true, false));
					break;

				case MSR_TYPE.MSR_ELEV_SIDE1:
					face = _openingPoly.GetSide(1);
					pt0 = face.P0;
					pt1 = face.P1;
					mmt.Container3D.Add(new LMC_OffsetAlongVec(normal, initialOffset, true, true));

					toOpeningCenter = _openingPoly.GetCenterPoint() - face.GetMidPoint();
					mmt.Container3D.Add(new LMC_OffsetAlongVec(toOpeningCenter, false, true, false));
					break;

				case MSR_TYPE.MSR_ELEV_SIDE3:
					face = _openingPoly.GetSide(2);
					pt0 = face.P0;
					pt1 = face.P1;
					mmt.Container3D.Add(new LMC_OffsetAlongVec(normal, initialOffset, true, true));

					toOpeningCenter = _openingPoly.GetCenterPoint() - face.GetMidPoint();
					mmt.Container3D.Add(new LMC_OffsetAlongVec(toOpeningCenter, false, true, false));
					break;

				case MSR_TYPE.MSR_ELEV_SIDE2:
					face = _openingPoly.GetSide(3);
					pt0 = face.P0;
					pt1 = face.P1;
					mmt.Container3D.Add(new LMC_OffsetAlongVec(normal, initialOffset, true, true));

					toOpeningCenter = _openingPoly.GetCenterPoint() - face.GetMidPoint();
					mmt.Container3D.Add(new LMC_OffsetAlongVec(toOpeningCenter, false, true, false));
					break;

				case MSR_TYPE.MSR_ELEV_WALL0:
					WallOpening.Get3DMeasurementPoints(pWall, _openingPoly, 0, out pt0, out pt1);
					mmt.Container3D.Add(new LMC_OffsetAlongVec(normal, initialOffset, true, true));
					break;

				case MSR_TYPE.MSR_ELEV_WALL1:
					WallOpening.Get3DMeasurementPoints(pWall, _openingPoly, 1, out pt0, out pt1);
					mmt.Container3D.Add(new LMC_OffsetAlongVec(normal, initialOffset, true, true));
					break;

				case MSR_TYPE.MSR_ELEV_WALL3:
					WallOpening.Get3DMeasurementPoints(pWall, _openingPoly, 2, out pt0, out pt1);
					mmt.Container3D.Add(new LMC_OffsetAlongVec(normal, initialOffset, true, true));
					break;

				case MSR_TYPE.MSR_ELEV_WALL2:
					WallOpening.Get3DMeasurementPoints(pWall, _openingPoly, 3, out pt0, out pt1);
					mmt.Container3D.Add(new LMC_OffsetAlongVec(normal, initialOffset, true, true));
					break;

				default:
					return false;
			}

			return true;
		}

		PointDs GetWallMidPoints(Dimensioned wall, bool bValidPlaneEq, PlaneEq planeEq)
		{
			PointDs midPoints = new PointDs();

			// Catch Null Wall
			if (wall == null)
				return midPoints;

			Dimensioneds walls = new Dimensioneds();

			if (wall.IsA(TypeID.ExteriorSurface))
			{
				ExteriorSurface exWall = (ExteriorSurface)wall;

				// get all our walls for the whole exterior wall
				walls.Add(wall);
				exWall.GetSnappedWalls(walls);
			}
			else if (wall.IsA(TypeID.WallBase))
				walls.Add(wall);

			for (int i = 0; i < walls.Count; i++)
			{
				if (walls[i] == null)
					continue;

				if (walls[i].IsA(TypeID.RoofWall))
				{
					RoofWall roofWall = (RoofWall)walls[i];
					Polygons polys = roofWall.GetPolys();

					if (polys == null)
						continue;

					if (polys.Count > 1)
					{
						// We do not allow overhang roofwalls to exist as Wall Openings, but these still
						//  may snap.
						roofWall.CombineWallPolys();
						polys = roofWall.GetPolys();
					}

					if (polys != null && polys.Count > 0)
					{
						PointD centerPt = polys[0].GetCenterPoint();

						if (bValidPlaneEq)
							centerPt = planeEq.ProjectPointToPlane(centerPt);

						midPoints.Add(centerPt);
					}
				}
				else if (walls[i].IsA(TypeID.WallBase))
				{
					PointD centerLineMidPoint = ((WallBase)walls[i]).GetCenterLine().GetMidPoint();

					if (bValidPlaneEq)
						centerLineMidPoint = planeEq.ProjectPointToPlane(centerLineMidPoint);

					midPoints.Add(centerLineMidPoint);
				}
				else if (walls[i].IsA(TypeID.ExteriorSurface))
				{
					// We have already projected the exsurface in world-space to its plane equation if a valid one exists,
					// so just return the midpoint
					PointD segmentMidPoint = ((ExteriorSurface)walls[i]).Get2DSegment().GetMidPoint();
					midPoints.Add(segmentMidPoint);
				}
			}

			return midPoints;
		}

		/// <summary>
		/// The snap test uses the opening's horizontal centre for new openings, since the cursor
		/// sits at the corner. The result is shifted back so the corner lands with the centre on
		/// the wall midpoint. Only a midpoint closer than MergeSnapDist is taken, and the closest
		/// one wins.
		/// </summary>
		PointD SnapToMiddleOfWallIfNecessary(PointD point, Dimensioned wall, bool bValidPlaneEq, PlaneEq planeEq, PointD rightVec)
		{
			PointD leftVec = (-rightVec);
			PointD snapPt = point;

			if (_isMove == false)
				snapPt = snapPt.Translate(rightVec, _pOpen.Width * 0.5);

			double minDist = _document.DocPrefs.MergeSnapDist;
			PointD res = point;

			foreach (PointD centerPoint in GetWallMidPoints(wall, bValidPlaneEq, planeEq))
			{
				double dist = snapPt.Distance2D(centerPoint);

				if (dist < minDist)
				{
					minDist = dist;
					res = centerPoint.SetZ(point.Z);

					if (_isMove == false)
						res = res.Translate(leftVec, _pOpen.Width * 0.5);
				}
			}

			return res;
		}

		/// <summary>
		/// Top and bottom edges are compared with every ceiling and floor Z; the closest within
		/// MergeSnapDist wins. New openings use the cursor as the top edge, while moves use it as
		/// the centre.
		/// </summary>
		PointD SnapToCeilingOrFloorIfNecessary(PointD point, Dimensioned wall, bool bValidPlaneEq, PlaneEq planeEq)
		{
			double minDist = _document.DocPrefs.MergeSnapDist;
			PointD ptToUse = point;
			PointD windowBottomPoint;
			PointD windowTopPoint;

			if (_isMove == false)
			{
				windowBottomPoint = point.AddZ(-_pOpen.Height);
				windowTopPoint = point;
			}
			else
			{
				windowBottomPoint = point.AddZ(-_pOpen.Height * 0.5);
				windowTopPoint = point.AddZ(_pOpen.Height * 0.5);
			}

			foreach (double zValue in GetCeilingAndFloorZs(wall))
			{
				double dist = Math.Abs(windowTopPoint.Z - zValue);

				if (dist < minDist)
				{
					minDist = dist;

					if (_isMove == false)
						ptToUse = windowTopPoint.SetZ(zValue);
					else
						ptToUse = windowTopPoint.SetZ(zValue - (_pOpen.Height * 0.5));
				}

				dist = Math.Abs(windowBottomPoint.Z - zValue);

				if (dist < minDist)
				{
					minDist = dist;

					if (_isMove == false)
						ptToUse = point.SetZ(zValue + _pOpen.Height);
					else
						ptToUse = point.SetZ(zValue + _pOpen.Height * 0.5);
				}
			}

			if (bValidPlaneEq == true)
				ptToUse = planeEq.ProjectPointToPlane(ptToUse);

			return ptToUse;
		}

		/// <summary>
		/// For ordinary walls, the ceiling is the lower of the two face tops. A room floor on
		/// either side replaces the higher face bottom as the floor value.
		/// </summary>
		List<double> GetCeilingAndFloorZs(Dimensioned wall)
		{
			List<double> result = new List<double>();

			if (wall == null)
				return result;

			Dimensioneds walls = new Dimensioneds();

			// gather all the walls and get all their ceilings and floors
			if (wall.IsA(TypeID.ExteriorSurface))
			{
				ExteriorSurface exWall = (ExteriorSurface)wall;
				walls.Add(wall);
				exWall.GetSnappedWalls(walls);
			}
			else if (wall.IsA(TypeID.WallBase))
				walls.Add(wall);

			for (int i = 0; i < walls.Count; i++)
			{
				if (walls[i] == null)
					continue;

				if (walls[i].IsA(TypeID.RoofWall))
				{
					RoofWall roofWall = (RoofWall)walls[i];
					Polygons polys = roofWall.GetPolys();

					if (polys == null)
						continue;

					if (polys.Count > 1)
					{
						// We do not allow overhang roofwalls to exist as Wall Openings, but these still
						//  may snap.
						roofWall.CombineWallPolys();
						polys = roofWall.GetPolys();
					}

					if (polys != null && polys.Count > 0)
					{
						BoundingCube polyBounds = polys[0].GetBoundingCube();
						result.Add(polyBounds.Hi.Z);
						result.Add(polyBounds.Lo.Z);
					}
				}
				else if (walls[i].IsA(TypeID.WallBase))
				{
					WallBase actualWall = (WallBase)walls[i];
					BoundingCube cube1 = actualWall.GetSurfacePolyNoCopy(0).GetBoundingCube();
					BoundingCube cube2 = actualWall.GetSurfacePolyNoCopy(1).GetBoundingCube();

					result.Add(Math.Min(cube1.Hi.Z, cube2.Hi.Z));

					Level level = actualWall.GetLevel();
					bool breakOut = false;

					// If there is a room, use its floor height as a unique lowest point, and break out.
					for (int side = 0; side < 2; side++)
					{
						Room room = actualWall.GetRoom(side);

						if (room != null)
						{
							breakOut = true;
							result.Add(level.FloorElev + room.FloorHeight);
						}
					}

					// Otherwise, take into account the lowest wall-height of the two walls for snapping.
					if (breakOut == false)
						result.Add(Math.Max(cube1.Lo.Z, cube2.Lo.Z));
				}
				else if (walls[i].IsA(TypeID.ExteriorSurface))
				{
					ExteriorSurface exWall = (ExteriorSurface)walls[i];
					BoundingCube exWallBounds = exWall.GetSurfacePolyCopy().GetBoundingCube();
					result.Add(exWallBounds.Hi.Z);
					result.Add(exWallBounds.Lo.Z);
				}
			}

			return result;
		}

		WallOpening _pOpen;
		Polygon _openingPoly;
		PointD _origNormal;

		Group _origGroup;
		Group _origOtherGroup;
	}
}
