/*
 * Moves a wall opening by dragging a copy of it, then applying the last accepted position to the
 * real opening when the drag ends. SetMoveOpening must run first: it builds a temporary document
 * holding the copy and the reference line or arc that the opening sits on. SetupEndMove or
 * SetupAllMove then picks which part is dragged and the starting position. BeginDrag computes the
 * position bounds. DragTo moves the copy and accepts or rejects each position. EndDrag copies the
 * result onto the real opening and marks the affected walls for redraw. During dragging,
 * measurements are built in 2D from the move type, and in 3D from the sides of the opening's
 * center polygon.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.CoreInterface;


namespace Sketch.Busi
{
	/// <summary> Provides functionality to allow the user to move wall openings
	/// </summary>
	[Serializable]
	public class MoveWallOpening : EditPrimitive, IMeasurable
	{
		/// <summary>
		/// Smallest surface width allowed on both sides of the opening while dragging; DragTo
		/// rejects any position where either side is narrower.
		/// </summary>
		private const double MIN_OPENING_WIDTH = 762.0;

		//actual opening to be moved
		private WallOpening _pOpening;

		//a copy of the opening to use when dragging
		private WallOpening _pTempOpening;

		/// <summary>
		/// Which part of the opening is dragged; MOVE_TYPE_UNDEF makes BeginDrag do nothing, and
		/// EndDrag resets it to that value.
		/// </summary>
		private MOVE_TYPES moveType;
		/// <summary>
		/// Last accepted position parameter along the reference line or arc; DragTo returns the
		/// copy to it when a new position fails validation, and EndDrag moves the real opening to
		/// it.
		/// </summary>
		private double currT;
		/// <summary>
		/// Bounds on the position parameter, filled by BeginDrag from the opening's own constraint
		/// methods.
		/// </summary>
		private double minT, maxT;
		/// <summary>
		/// Bounds on the center's parameter, used only by MOVE_TYPE_ALL.
		/// </summary>
		private double minCenterT, maxCenterT;

		//temp area for reference line used when the snapping occurs
		private LineSeg _pRefLine;
		/// <summary>
		/// Arc the opening lies on; when its Flat is true, _pRefLine is used for snapping instead.
		/// </summary>
		private Arc _arcInfo;

		/// <summary>
		/// Walls that overlapped the opening when the drag began, so EndDrag can also redraw walls
		/// that the opening has left.
		/// </summary>
		private Dimensioneds _overlappingWallsAtStart;

		/* ---------------------------------------------------------------------*/
		/// <summary> This is used to specify which wall surface on the side of a wall
		/// to move the wall opening. 
		/// 
		///  0 = Front Surface
		///  1 = Side Surface
		///  2 = Back Surface
		///  3 = Other Side Surface
		/// </summary>
		/* ---------------------------------------------------------------------*/
		public int ClosestWallSide3D;

		/// <summary>
		/// While this or ArrowKeyIsDown is set, the point is not snapped to wall midpoints.
		/// </summary>
		public bool ShiftIsDown
		{
			get;
			set;
		}

		public bool ArrowKeyIsDown
		{
			get;
			set;
		}

		/// <summary>
		/// Measurements for 3D views, kept apart from the base class's 2D _measurements.
		/// </summary>
		private Measurements _measurements3d = new Measurements();

		/* ---------------------------------------------------------------------*/
		/// <summary> Constructor. Used for persistance.
		/// </summary>
		/* ---------------------------------------------------------------------*/
		public MoveWallOpening(Document doc) : base(SKT_EP_TYPE.SKT_EPT_MOVE_WALL_OPENING, doc)
		{
			// Bounds start at the full range 0 to 1 until BeginDrag computes them; the reference
			// line and arc are replaced by SetMoveOpening.
			moveType = MOVE_TYPES.MOVE_TYPE_UNDEF;
			maxT = 1f;
			maxCenterT = 1f;

			_pRefLine = LineSeg.Empty;
			_arcInfo = new Arc(PointD.Origin, PointD.Origin, PointD.Origin, true);

			ShiftIsDown = false;
			ArrowKeyIsDown = false;
		}

		/* ---------------------------------------------------------------------*/
		/// <summary>	Prepare for dragging. 
		/// </summary>
		/* ---------------------------------------------------------------------*/
		public override void BeginDrag(View view, ref PointD pt)
		{
			// With no move type set up, or no opening, there are no constraints to compute.
			if (moveType == MOVE_TYPES.MOVE_TYPE_UNDEF || _pOpening == null)
			{
				return;
			}
			if (moveType == MOVE_TYPES.MOVE_TYPE_ALL)
			{
				// Whole-opening moves need both the endpoint bounds and the center bounds; end
				// moves need only the bounds of the dragged end. Side and elevation moves compute
				// no bounds here.
				_pOpening.CalcCenterMoveConstraints(out minT, out maxT, out minCenterT, out maxCenterT);
			}
			else if (moveType == MOVE_TYPES.MOVE_TYPE_END0)
			{
				_pOpening.CalcEndMoveConstraints(0, out minT, out maxT);
			}
			else if (moveType == MOVE_TYPES.MOVE_TYPE_END1)
			{
				_pOpening.CalcEndMoveConstraints(1, out minT, out maxT);
			}
			// Recorded before any move so that EndDrag can combine it with the walls overlapped at
			// the end.
			this._overlappingWallsAtStart = this._pOpening.GetAllOverlapingWalls();
		}

		/* ---------------------------------------------------------------------*/
		/// <summary> Updates the opening position at each mouse-move point.
		/// </summary>
		/* ---------------------------------------------------------------------*/
		public override void DragTo(View view, ref PointD point)
		{
			// Snapping happens before projection, so a point close to a wall's midpoint gives that
			// midpoint's parameter.
			point = SnapToMiddleOfWallIfNecessary(point);

			// Projects the point onto the straight reference line or onto the arc, giving a
			// parameter along it.
			double t = _arcInfo.Flat ? _pRefLine.SnapT(point) : _arcInfo.SnapT(point);

			if (moveType == MOVE_TYPES.MOVE_TYPE_ALL)
			{
				// Only whole-opening moves clamp here; end moves take the raw parameter and rely
				// on validation below.
				t = SnapT(t);
			}

			this.DoMove(this._pTempOpening, t, point, view.Type == View.ViewType.Camera || view.Type == View.ViewType.Elevation3D);
			PointD pt1,pt2;
			// Reads the opening's stored last valid points; pt1 is the point used by the fallback
			// move below.
			this._pTempOpening.GetLastValidPts(out pt1, out pt2);
			// A position is accepted only when the opening is valid and the surface on each side
			// is at least MIN_OPENING_WIDTH wide; otherwise the copy is moved back to currT.
			if (this._pTempOpening.IsValid &&
				this._pTempOpening.GetSurfaceWidth(this._pTempOpening.GetOwner(), 0) >= MIN_OPENING_WIDTH &&
				this._pTempOpening.GetSurfaceWidth(this._pTempOpening.GetOwner(), 1) >= MIN_OPENING_WIDTH)
			{
				this.currT = t;
			}
			else
			{
				this.DoMove(this._pTempOpening, this.currT, pt1, view.Type == View.ViewType.Camera || view.Type == View.ViewType.Elevation3D);
				this._pTempOpening.ValidatePosition();
			}
			// Measurements are refreshed after every step so they match the accepted position.
			this._measurements.Update();
			if (view.Type == View.ViewType.Camera || view.Type == View.ViewType.Elevation3D)
			{
				this.GetMeasurements(true);
			}
		}
		/* ---------------------------------------------------------------------*/
		/// <summary>	Updates the opening position at the given point. 
		/// </summary>
		/* ---------------------------------------------------------------------*/
		public override bool EndDrag(View view, ref PointD point)
		{
			// Runs the final point through the same snap and validation as a normal drag step, so
			// currT holds the last accepted position.
			DragTo(view, ref point);
			PointD pt1,pt2;
			_pTempOpening.GetLastValidPts(out pt1, out pt2);
			// The real opening receives the copy's last valid points and last wall before it is
			// moved, so DoMove works from the same state as the copy.
			_pOpening.SetLastValidPts(pt1, pt2);
			_pOpening.LastWall = _pTempOpening.LastWall;
			// Moves the real opening to the last accepted parameter instead of the raw end point.
			this.DoMove(this._pOpening, this.currT, pt1, view.Type == View.ViewType.Camera || view.Type == View.ViewType.Elevation3D);
			// Keeps any flips made on the copy during the drag.
			_pOpening.HingeEnd = _pTempOpening.HingeEnd;
			_pOpening.DoorRotatesCW = _pTempOpening.DoorRotatesCW;
			_pOpening.Dirty = true;
			_pOpening.ClearRenderList();
			// Collects walls overlapped now plus those overlapped at the start, without
			// duplicates, and clears their cached drawing data so both old and new places redraw.
			Dimensioneds allOverlapingWalls = _pOpening.GetAllOverlapingWalls();
			this.AddOverlappingWallsAtStartToList(allOverlapingWalls);
			foreach (Dimensioned dimensioned in allOverlapingWalls)
			{
				dimensioned.Dirty = true;
				dimensioned.ClearRenderList();
				if (dimensioned.IsA(TypeID.Wall))
				{
					WallBase wallBase = (WallBase)dimensioned;
					wallBase.ClearDrawingCache();
					IEnumerable<WallSurface> wallSurfaces = wallBase.GetWallSurfaces();
					foreach (WallSurface wallSurface in wallSurfaces)
					{
						wallSurface.ClearRenderList();
					}
				}
			}
			_doc.SetModified(true);
			// Cleared so that a further BeginDrag does nothing until SetupEndMove or SetupAllMove
			// runs again.
			this.moveType = MOVE_TYPES.MOVE_TYPE_UNDEF;
			return true;
		}
		/* ---------------------------------------------------------------------*/
		/// <summary> Updates the screen with the current opening location.
		/// </summary>
		/* ---------------------------------------------------------------------*/
		public override void DisplayDrag(DisplayParams dp)
		{
			// Nothing can be drawn before SetMoveOpening has built the temporary document.
			if (_tempDoc == null)
			{
				return;
			}
			// Plan view draws the whole temporary document; camera and 3D elevation views draw
			// only the opening's outline; other views draw the copy's elevation.
			if (dp.view.Type == View.ViewType.Plan)
			{
				_tempDoc.PlanDisplay(dp);
			}
			else if (dp.view.Type == View.ViewType.Camera ||
				 dp.view.Type == View.ViewType.Elevation3D)
			{
				if (this._pTempOpening != null)
				{
					Polygon pGon = this._pTempOpening.GetCenterPoly();
					// Returning here also skips the measurements below.
					if (Polygon.NullOrEmpty(pGon, 3))
					{
						return;
					}
					Polygon poly = new Polygon(pGon);

					// Pushes the outline out along the opening's normal by a fixed distance, then
					// draws it unfilled in black.
					PointD von = this._pTempOpening.GetNormal() * 127.0;
					poly.Translate(von);

					PointD normal = poly.GetSurfaceNormal();

					dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);
					dp.engine.BeginImmediateModeCapture();
					dp.engine.Polygon(poly, normal, RenderFillType.RFT_NONE);
					dp.engine.EndImmediateModeCapture();
				}
			}
			else
			{
				_pTempOpening.ElevationDisplay(dp);
			}

			// Reached for plan, elevation and 3D views alike, unless the 3D branch returned early.
			_measurements.Display(dp);
		}
		/* ---------------------------------------------------------------------*/
		/// <summary> Gets all the mid-points of snappable walls.
		/// </summary>
		/* ---------------------------------------------------------------------*/
		PointDs GetWallMidPoints()
		{
			// Returns an empty list when there is no copy or no owner.
			PointDs pts = new PointDs();
			Dimensioneds snapWalls = new Dimensioneds();
			if (_pTempOpening == null)
			{
				return pts;
			}
			Dimensioned owner = _pTempOpening.GetOwner();
			if (owner == null)
			{
				return pts;
			}
			// An exterior surface contributes itself plus the walls it reports as snapped to it; a
			// wall contributes only itself; any other owner contributes nothing.
			if (owner.IsA(TypeID.WallSurface))
			{
				ExteriorSurface wallsurface = (ExteriorSurface)owner;
				snapWalls.Add(owner);
				wallsurface.GetSnappedWalls(snapWalls, _doc);
			}
			else if (owner.IsA(TypeID.Wall))
			{
				snapWalls.Add(owner);
			}

			// Walls use their center line's midpoint and surfaces use their 2D segment's midpoint;
			// null entries and other types are skipped.
			for (int i = 0; i < snapWalls.Count; i++)
			{
				if (snapWalls[i] != null)
				{
					if (snapWalls[i].IsA(TypeID.Wall))
					{
						PointD wallmid = ((WallBase)snapWalls[i]).GetCenterLine().GetMidPoint();
						pts.Add(wallmid);
					}
					else if (snapWalls[i].IsA(TypeID.WallSurface))
					{
						PointD wallmid = ((ExteriorSurface)snapWalls[i]).Get2DSegment().GetMidPoint();
						pts.Add(wallmid);
					}
				}
			}

			return pts;
		}
		/* ---------------------------------------------------------------------*/
		/// <summary> Snaps the point to the middle of a wall if neccessary.
		/// </summary>
		/* ---------------------------------------------------------------------*/
		PointD SnapToMiddleOfWallIfNecessary(PointD point)
		{
			// Holding Shift or using arrow keys turns off midpoint snapping.
			if (ShiftIsDown || ArrowKeyIsDown)
			{
				return point;
			}

			// Starts at the document's merge snap distance and shrinks to each nearer hit, so the
			// closest midpoint wins. For example, with a snap distance of 10 and midpoints at
			// distances 8 and 4, the point snaps to the one at 4. A midpoint exactly at the snap
			// distance is not taken, since the test is strict.
			var mergeSnapDist = _doc.DocPrefs.MergeSnapDist;
			PointD closestPoint = point;
			PointDs wallMidPoints = GetWallMidPoints();
			// Distance is measured in 2D, and the snapped point keeps the original Z.
			foreach (PointD testPoint in wallMidPoints)
			{
				double dist = point.Distance2D(testPoint);
				if (dist < mergeSnapDist)
				{
					mergeSnapDist = dist;
					closestPoint = testPoint.SetZ(point.Z);
				}
			}

			return closestPoint;
		}
		/* ---------------------------------------------------------------------*/
		/// <summary> Modifies the t for the center and stopped ends of the wall opening
		/// && and return modified t.
		/// </summary>
		/* ---------------------------------------------------------------------*/
		double SnapT(double t)
		{
			// isDir is true when exactly one of the following holds: the opening is reversed on
			// its wall, or the arc is concave. It swaps which end of the 0 to 1 range each end of
			// the opening faces.
			bool isArcConcave = false;
			Dimensioned owner = _pOpening.GetOwner();
			if (owner != null)
			{
				isArcConcave = !_arcInfo.Flat && WallOpening.HelperIsArcConcave(owner);
			}
			bool isDir = _pOpening.IsReversedOnWall() ^ isArcConcave;

			// Whole-opening moves clamp into the center bounds. For example, with minCenterT 0.2
			// and maxCenterT 0.8, a t of 0.9 becomes 0.8.
			if (moveType == MOVE_TYPES.MOVE_TYPE_ALL)
			{
				if (t.LE(minCenterT))
				{
					t = minCenterT;
				}
				else if (t.GE(maxCenterT))
				{
					t = maxCenterT;
				}
			}
			else if (moveType == MOVE_TYPES.MOVE_TYPE_END0)
			{
				// An end dragged past a bound either stops at that bound or jumps to the line's
				// end, depending on isDir. For example, with isDir false, a t at or below minT
				// becomes 0, and a t at or above maxT becomes maxT.
				if (t.LE(minT))
				{
					t = isDir ? minT : 0.0f;
				}
				if (t.GE(maxT))
				{
					t = isDir ? 1.0f : maxT;
				}
			}
			else if (moveType == MOVE_TYPES.MOVE_TYPE_END1)
			{
				// The mirror of END0: with isDir false, t at or below minT becomes minT, and t at
				// or above maxT becomes 1.
				if (t.LE(minT))
				{
					t = isDir ? 0.0f : minT;
				}
				if (t.GE(maxT))
				{
					t = isDir ? maxT : 1.0f;
				}
			}

			return t;
		}
		/* ---------------------------------------------------------------------*/
		/// <summary> Add overlapping walls at start to list.
		/// </summary>
		/* ---------------------------------------------------------------------*/
		void AddOverlappingWallsAtStartToList(Dimensioneds wallList)
		{
			// With either list missing, nothing is added.
			if (wallList == null || this._overlappingWallsAtStart == null)
			{
				return;
			}

			// Adds only walls not already present, so no wall is redrawn twice.
			foreach (Dimensioned wall in this._overlappingWallsAtStart)
			{
				if (!wallList.Contains(wall))
				{
					wallList.Add(wall);
				}
			}
		}
		/* ---------------------------------------------------------------------*/
		/// <summary> Move the opening to it's new location.
		/// </summary>
		/* ---------------------------------------------------------------------*/
		void DoMove(WallOpening pOpen, double t, PointD point, bool is3D)
		{
			// A whole-opening move may also need to adjust the endpoints. Any endpoint sitting at
			// the end of the reference line is first pulled in to its bound, then the center
			// moves, then any endpoint left beyond its bound is pulled back.
			if (moveType == MOVE_TYPES.MOVE_TYPE_ALL)
			{
				//get reference values for restoring endpoints back on WO being moved
				bool isArcConcave = false;
				Dimensioned owner = pOpen.GetOwner();
				if (owner != null)
				{
					isArcConcave = !_arcInfo.Flat && WallOpening.HelperIsArcConcave(owner);
				}
				// Same direction rule as in SnapT; it decides which end of the 0 to 1 range is the
				// start.
				bool isDir = pOpen.IsReversedOnWall() ^ isArcConcave;
				//NOTE:these are the ENDPOINTS of the BASELINE and NOT the center lines.
				PointD start = pOpen.GetBaseLineEndPoint(0);
				// Both endpoints are projected onto the reference line or arc to get their
				// parameters.
				PointD end = pOpen.GetBaseLineEndPoint(1);
				double tStart,tEnd;
				if (_arcInfo.Flat)
				{
					tStart = _pRefLine.SnapT(start);
					tEnd = _pRefLine.SnapT(end);
				}
				else
				{
					tStart = _arcInfo.SnapT(start);
					tEnd = _arcInfo.SnapT(end);
				}

				//move center
				if (SktMathExt.EQ(tStart, isDir ? 1.0f : 0.0f))
				{
					// For example, with isDir false and tStart equal to 0, end 0 is moved to minT
					// before the center moves.
					pOpen.MoveEndPoint(0, isDir ? maxT : minT, true, true, false);
				}

				// End 1 is checked against the opposite end of the range from end 0.
				if (SktMathExt.EQ(tEnd, isDir ? 0.0f : 1.0f))
				{
					pOpen.MoveEndPoint(1, isDir ? minT : maxT, true, true, false);
				}

				// The endpoints are read again after the center moves, so the check below sees
				// where they ended up.
				pOpen.MoveCenterPoint(t);

				if (_arcInfo.Flat)
				{
					start = pOpen.GetBaseLineEndPoint(0);
					end = pOpen.GetBaseLineEndPoint(1);
					tStart = _pRefLine.SnapT(start);
					tEnd = _pRefLine.SnapT(end);
				}
				else
				{
					start = pOpen.GetBaseLineEndPoint(0);
					end = pOpen.GetBaseLineEndPoint(1);
					tStart = _arcInfo.SnapT(start);
					tEnd = _arcInfo.SnapT(end);
				}

				//restore/adjust endpoints
				if (isDir ? tStart.GT(maxT) : tStart.LT(minT))
				{
					// An endpoint pushed past its bound by the center move is put back on the
					// bound.
					pOpen.MoveEndPoint(0, isDir ? maxT : minT, true, true, false);
				}

				if (isDir ? tEnd.LT(minT) : tEnd.GT(maxT))
				{
					pOpen.MoveEndPoint(1, isDir ? minT : maxT, true, true, false);
				}
			}
			else if (moveType == MOVE_TYPES.MOVE_TYPE_END0)
			{
				// End and side moves act directly on the given parameter or point, with no extra
				// adjustment.
				pOpen.MoveEndPoint(0, t, true, true, false);
			}
			else if (moveType == MOVE_TYPES.MOVE_TYPE_END1)
			{
				pOpen.MoveEndPoint(1, t, true, true, false);
			}
			else if (moveType == MOVE_TYPES.MOVE_TYPE_ALL_ELEV)
			{
				// Elevation moves use the raw point, not the parameter.
				pOpen.DoElevationCenterMove(point);
			}
			else if (moveType == MOVE_TYPES.MOVE_TYPE_SIDE0)
			{
				// Side moves pass whether the view is 3D through to the opening.
				pOpen.MoveSide(0, point, is3D);
			}
			else if (moveType == MOVE_TYPES.MOVE_TYPE_SIDE1)
			{
				pOpen.MoveSide(1, point, is3D);
			}
			else if (moveType == MOVE_TYPES.MOVE_TYPE_SIDE2)
			{
				pOpen.MoveSide(2, point, is3D);
			}
			else if (moveType == MOVE_TYPES.MOVE_TYPE_SIDE3)
			{
				pOpen.MoveSide(3, point, is3D);
			}
		}
		/* ---------------------------------------------------------------------*/
		/// <summary>	Initialize the data values of the Temp opening.
		/// </summary>
		/* ---------------------------------------------------------------------*/
		public void InitPositionVars()
		{
			// Does nothing before SetMoveOpening has created the copy.
			if (this._pTempOpening != null)
			{
				// Picks which side of the center polygon to start from: index 0 for END0, ALL,
				// SIDE0 and ALL_ELEV; 1 for END1 and SIDE1; 2 for SIDE2; 3 for SIDE3. Any other
				// type keeps 0.
				int index = 0;
				switch (this.moveType)
				{
					case MOVE_TYPES.MOVE_TYPE_END0:
					case MOVE_TYPES.MOVE_TYPE_ALL:
					case MOVE_TYPES.MOVE_TYPE_SIDE0:
					case MOVE_TYPES.MOVE_TYPE_ALL_ELEV:
						index = 0;
						break;
					case MOVE_TYPES.MOVE_TYPE_END1:
					case MOVE_TYPES.MOVE_TYPE_SIDE1:
						index = 1;
						break;
					case MOVE_TYPES.MOVE_TYPE_SIDE2:
						index = 2;
						break;
					case MOVE_TYPES.MOVE_TYPE_SIDE3:
						index = 3;
						break;
				}

				Polygon poly = this._pTempOpening.GetCenterPoly();
				// The polygon needs at least index + 1 points; otherwise currT and the last valid
				// points are left unchanged.
				if (poly != null && poly.Count >= index + 1)
				{
					PointD pt0 = poly.GetPoint(index);
					PointD pt1 = poly.CircGetPoint(index + 1);
					// The chosen side becomes the copy's first last-valid position, which DragTo
					// falls back to.
					_pTempOpening.SetLastValidPts(pt0, pt1);
					// The side's midpoint is projected onto the line or arc to get the starting
					// parameter.
					PointD midPoint = PointD.GetMidPoint(pt0, pt1);

					PointD pClose;
					if (_arcInfo.Flat)
					{
						this.currT = _pRefLine.SnapPoint(midPoint, out pClose, 1e-6);
					}
					else
					{
						this.currT = _arcInfo.SnapPoint(midPoint, out pClose);
					}
					// Clamped with the same rules that DragTo uses, so the first accepted position
					// is within bounds.
					this.currT = this.SnapT(this.currT);
				}
			}
		}

		/// <summary>
		/// Builds the temporary document and fills the copy, reference line and arc from the level
		/// there. Returns false when the temporary level cannot be found or either opening is null.
		/// </summary>
		public bool SetMoveOpening(WallOpening opening)
		{
			this._pOpening = opening;
			// The ID returned by InitTempDoc is the one used to look up the temporary level.
			SktID oemID = base.InitTempDoc();
			// The level is stored in the base class's tempLev.
			this.tempLev = _tempDoc.GetByID<Level>(oemID);
			if (this.tempLev == null)
			{
				return false;
			}
			// Fills _pTempOpening, _pRefLine and _arcInfo together; every later method relies on
			// them.
			this.tempLev.WOMCopyAffected(opening, out this._pTempOpening, out this._pRefLine, ref this._arcInfo);
			// True only when both the real opening and its copy exist.
			return !(this._pOpening == null) && !(this._pTempOpening == null);
		}

		/// <summary>
		/// Sets the move type from the grabbed point. The base line ends are checked first, in XY
		/// only; then the midpoints of sides 0 to 3, including Z. If nothing matches, the previous
		/// move type stays.
		/// </summary>
		public void SetupEndMove(PointD movePoint)
		{
			// Without an opening no move is possible.
			if (this._pOpening == null)
			{
				this.moveType = MOVE_TYPES.MOVE_TYPE_UNDEF;
				return;
			}
			// Get end point of opening.
			Polygon poly = this._pOpening.GetCenterPoly();
			// Midpoints of the center polygon's four sides are the handles for side moves.
			PointD p1 = poly.GetSideMidPoint(0);
			PointD p2 = poly.GetSideMidPoint(1);
			PointD p3 = poly.GetSideMidPoint(2);
			PointD p4 = poly.GetSideMidPoint(3);

			// The base line ends are the handles for end moves.
			PointD p11 = this._pOpening.GetBaseLineEndPoint(0);
			PointD p12 = this._pOpening.GetBaseLineEndPoint(1);
			// Here we must ignore Z position.
			p11 = p11.NoZ();
			p12 = p12.NoZ();
			Dimensioned owner = this._pOpening.GetOwner();
			if (this._arcInfo.Flat)
			{
				PointD start2 = WallOpening.HelperGetBaseLineEndPoint(owner, 0);
				PointD end2 = WallOpening.HelperGetBaseLineEndPoint(owner, 1);
				LineSeg line = new LineSeg(start2, end2);
				line.SnapTXY(p11);
				line.SnapTXY(p12);
			}
			else
			{
				Arc arcInfo = WallOpening.HelperGetArcInfo(owner);
				arcInfo.SnapT(p11);
				arcInfo.SnapT(p12);
			}

			// The end handles are checked before the side handles, so a point matching both counts
			// as an end move.
			if (movePoint.IsEqualXY(p11))
			{
				this.moveType = MOVE_TYPES.MOVE_TYPE_END0;
			}
			else if (movePoint.IsEqualXY(p12))
			{
				this.moveType = MOVE_TYPES.MOVE_TYPE_END1;
			}
			else if (movePoint.IsEqual(p1))
			{
				this.moveType = MOVE_TYPES.MOVE_TYPE_SIDE0;
			}
			else if (movePoint.IsEqual(p2))
			{
				this.moveType = MOVE_TYPES.MOVE_TYPE_SIDE1;
			}
			else if (movePoint.IsEqual(p3))
			{
				this.moveType = MOVE_TYPES.MOVE_TYPE_SIDE2;
			}
			else if (movePoint.IsEqual(p4))
			{
				this.moveType = MOVE_TYPES.MOVE_TYPE_SIDE3;
			}
			// Sets currT and the last valid points for the chosen move type.
			this.InitPositionVars();
		}

		/// <summary>
		/// Used when the move type is known up front, such as a whole-opening move; then sets the
		/// starting position.
		/// </summary>
		public void SetupAllMove(MOVE_TYPES type)
		{
			this.moveType = type;
			this.InitPositionVars();
		}
		/* ---------------------------------------------------------------------*/
		/// <summary> Flips the opening horizontally.
		/// </summary>
		/* ---------------------------------------------------------------------*/
		public void FlipHorizontal()
		{
			// Only the copy is flipped; EndDrag passes the hinge end and rotation direction to the
			// real opening.
			_pTempOpening.FlipHorizontal();
		}
		/* ---------------------------------------------------------------------*/
		/// <summary> Flips the opening vertically.
		/// </summary>
		/* ---------------------------------------------------------------------*/
		public void FlipVertical()
		{
			_pTempOpening.FlipVertical();
		}
		#region Implementation of IMeasurable
		/* ---------------------------------------------------------------------*/
		/// <summary> Gets measurements.
		/// </summary>
		/* ---------------------------------------------------------------------*/
		public void GetMeasurements(bool is3D)
		{
			// 3D views fill _measurements3d instead of the 2D list.
			if (is3D)
			{
				Get3DMeasurements();
				return;
			}

			// The 2D list is rebuilt by move type. For example, END0 gets two end and two surface
			// measurements, ALL gets two surface and two end measurements, and each side move gets
			// two elevation side and four wall measurements.
			this._measurements.Clear();
			if (this.moveType == MOVE_TYPES.MOVE_TYPE_END1 || this.moveType == MOVE_TYPES.MOVE_TYPE_END0)
			{
				this._measurements.Add(new LinearMeasurement(this._pTempOpening, MSR_TYPE.MSR_END_E0S0, this._doc));
				this._measurements.Add(new LinearMeasurement(this._pTempOpening, MSR_TYPE.MSR_END_E1S0, this._doc));
			}
			if (this.moveType == MOVE_TYPES.MOVE_TYPE_END0 || this.moveType == MOVE_TYPES.MOVE_TYPE_ALL)
			{
				this._measurements.Add(new LinearMeasurement(this._pTempOpening, MSR_TYPE.MSR_SURFACE_S0, this._doc));
				this._measurements.Add(new LinearMeasurement(this._pTempOpening, MSR_TYPE.MSR_SURFACE_S1, this._doc));
			}
			if (this.moveType == MOVE_TYPES.MOVE_TYPE_END1 || this.moveType == MOVE_TYPES.MOVE_TYPE_ALL)
			{
				this._measurements.Add(new LinearMeasurement(this._pTempOpening, MSR_TYPE.MSR_END_E0S1, this._doc));
				this._measurements.Add(new LinearMeasurement(this._pTempOpening, MSR_TYPE.MSR_END_E1S1, this._doc));
			}
			if (this.moveType == MOVE_TYPES.MOVE_TYPE_SIDE0 || this.moveType == MOVE_TYPES.MOVE_TYPE_SIDE2)
			{
				this._measurements.Add(new LinearMeasurement(this._pTempOpening, MSR_TYPE.MSR_ELEV_SIDE1, this._doc));
				this._measurements.Add(new LinearMeasurement(this._pTempOpening, MSR_TYPE.MSR_ELEV_SIDE3, this._doc));
			}
			else if (this.moveType == MOVE_TYPES.MOVE_TYPE_SIDE1 || this.moveType == MOVE_TYPES.MOVE_TYPE_SIDE3)
			{
				this._measurements.Add(new LinearMeasurement(this._pTempOpening, MSR_TYPE.MSR_ELEV_SIDE0, this._doc));
				this._measurements.Add(new LinearMeasurement(this._pTempOpening, MSR_TYPE.MSR_ELEV_SIDE2, this._doc));
			}
			// Wall measurements are added for any side move.
			if (this.moveType == MOVE_TYPES.MOVE_TYPE_SIDE0 || this.moveType == MOVE_TYPES.MOVE_TYPE_SIDE1 || this.moveType == MOVE_TYPES.MOVE_TYPE_SIDE2 || this.moveType == MOVE_TYPES.MOVE_TYPE_SIDE3)
			{
				this._measurements.Add(new LinearMeasurement(this._pTempOpening, MSR_TYPE.MSR_ELEV_WALL0, this._doc));
				this._measurements.Add(new LinearMeasurement(this._pTempOpening, MSR_TYPE.MSR_ELEV_WALL1, this._doc));
				this._measurements.Add(new LinearMeasurement(this._pTempOpening, MSR_TYPE.MSR_ELEV_WALL2, this._doc));
				this._measurements.Add(new LinearMeasurement(this._pTempOpening, MSR_TYPE.MSR_ELEV_WALL3, this._doc));
			}
			// Initializes the new measurements and marks them as not static.
			this._measurements.StandardInit();
			this._measurements.SetStatic(false);
		}
		/* ---------------------------------------------------------------------*/
		/// <summary> Gets 3D this._measurements.
		/// </summary>
		/* ---------------------------------------------------------------------*/
		private void Get3DMeasurements()
		{
			// Cleared first so that measurements from an earlier call do not build up.
			_measurements3d.Clear();
			// Updated only when measurements were added, which needs the copy to exist.
			if (GetMeasurements(_measurements3d, 0, true))
			{
				_measurements3d.Update();
			}
		}

		/// <summary>
		/// Gives callers the 3D measurements filled by Get3DMeasurements.
		/// </summary>
		public Measurements GetCurrMeasurements3d()
		{
			return _measurements3d;
		}

		/// <summary>
		/// True once Get3DMeasurements has produced at least one measurement.
		/// </summary>
		public bool ShouldDisplayMeasurements()
		{
			return _measurements3d.Count > 0;
		}

		public void GetNormal(DisplayParams dp, out PointD normal)
		{
			// For a wall owner, the axes are taken from the wall surface chosen by
			// ClosestWallSide3D; other owners are used as they are.
			Dimensioned pObject = _pTempOpening.GetOwner();
			if (pObject.IsA(TypeID.Wall))
			{
				pObject = ((Wall)pObject).GetSurface(this.ClosestWallSide3D);
			}
			PointD center, vert, horz;
			Polygon poly3d;
			// Only the normal from this call is returned.
			Place3D.GetLocalAxis(dp, pObject, out normal, out vert, out horz, out poly3d);
		}

		/// <summary>
		/// Adds two measurements for each point of the copy's center polygon. IDs 0 to n-1 are
		/// sides of the polygon and IDs n to 2n-1 go out to the wall surface; GetLinearMeasurement
		/// uses the same split. A four-point polygon gives IDs 0 to 7.
		/// </summary>
		public bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
		{
			// Only 3D measurements are built here.
			if (!is3D)
			{
				return false;
			}

			if (_pTempOpening == null)
			{
				return false;
			}

			int maxID = _pTempOpening.GetCenterPoly().Count * 2;
			for (int i = 0; i < maxID; i++)
			{
				mmts.Add(new LinearMeasurement(this, (MSR_TYPE)i, true, _doc));
			}

			return true;
		}

		/// <summary>
		/// Gives the end points of a 3D measurement by its ID, and adds offset constraints to its
		/// 3D container. Returns false for a null or non-3D measurement, a missing copy, or an ID
		/// of 2n or more.
		/// </summary>
		public bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
		{
			pt0 = pt1 = PointD.Origin;
			if (mmt == null || !mmt.Is3D)
			{
				return false;
			}

			if (_pTempOpening == null)
			{
				return false;
			}

			//set up our variables
			Polygon polyInside = _pTempOpening.GetCenterPoly();
			Dimensioned owner = _pTempOpening.GetOwner();
			// Half the owner's thickness moves the measurement from the center plane out to the
			// surface line.
			double actualThickness = WallOpening.HelperThickness(owner) * 0.5f; // just use half of actual thickness
			PointD normal = polyInside.GetSurfaceNormal();
			int id = (int)mmt.GetID();

			// Inside IDs measure the polygon side with the same index.
			if (id < polyInside.Count)
			{
				//this is one of the inside positions
				LineSeg curSide = polyInside.GetSide(id);
				//set up our pt0 and pt1
				pt0 = curSide.P0;
				pt1 = curSide.P1;
				//offset by half of the actual thickness of the wall opening because we are on the surface lines
				mmt.Container3D.Add(new LMC_OffsetAlongVec(normal, actualThickness, true, true));


				//offset so we are on top of the wall opening at the actual thickness
				PointD dirVec = polyInside.GetCenterPoint() - curSide.GetMidPoint();
				// A second offset points from the side's midpoint toward the polygon's center.
				mmt.Container3D.Add(new LMC_OffsetAlongVec(dirVec, false, true, false));
				//x, y, z position is going to be determined solely by the vector offset constraint
				return true;
			}

			//we should never get this far for these ids otherwise we have too many points inside
			id -= polyInside.Count;
			// For example, with four points, ID 6 becomes outside index 2, and ID 8 becomes 4 and
			// returns false.
			if (id >= polyInside.Count)
			{
				return false;
			}

			//this is one of the outside positions
			//get the polygons that represent the surface of the wall
			Polygons surfacePolys = WallOpening.HelperGetSurfacePolys(owner, this.ClosestWallSide3D);
			//get the measurement points
			MeasurableHelper.GetOutside3DMeasurementPoints(polyInside, surfacePolys, id, out pt0, out pt1);

			//offset by half of the actual thickness of the wall opening because we are on the surface lines
			mmt.Container3D.Add(new LMC_OffsetAlongVec(normal, actualThickness, true, true));

			//x, y, z position is going to be determined solely by the vector offset constraint and the points
			return true;
		}

		/// <summary>
		/// Angular measurements are not supported; the outputs are set to the origin and false is
		/// returned.
		/// </summary>
		public bool GetAngularMeasurement(MSR_TYPE id, out PointD pt, out PointD vec)
		{
			pt = vec = PointD.Origin;
			return false;
		}

		/// <summary>
		/// Arc measurements are not supported either.
		/// </summary>
		public bool GetLinearArcMeasurement(MSR_TYPE id, ref Arc arcInfo, ref uint dispFlags)
		{
			return false;
		}
		#endregion
	}
}
