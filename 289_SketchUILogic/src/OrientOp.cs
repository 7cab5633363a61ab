/*
 * Implements an interactive orientation tool. On hover it picks a room, staircase, deck, roof,
 * sector, roof wire face or exterior surface under the cursor, chooses a MODE from its type and
 * keeps its outline in ObjPoly. Each mouse move calls Update, which turns the cursor position into
 * a proposed direction (_toolOrient) and arrow base, usually from the nearest outline side. Paint
 * draws the current direction in black and the proposal in red or blue. On button release
 * DoTheDeed records an undo step, writes the new orientation, reruns document processors and
 * reselects. With _orientType 1 the tool instead shifts staircase elevations, offering one choice
 * per qualifying wall through a HoverCache.
 */
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.UI.Logic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.UI.Logic
{
	/// <summary>
	/// Edit operation fed by the workspace controller's mouse events; the fields below persist
	/// between events, so the result of the last hover is what a click applies.
	/// </summary>
	[Serializable]
	public class OrientOp : EditOp
	{
		public OrientOp(WorkspaceController wc)
			: this(wc, 0) { }

		/// <summary>
		/// _orientType 0 changes directions; 1 is the staircase elevation mode that LButtonUp,
		/// Update, Paint and DoTheDeed treat specially. _currSide starts at -1, meaning no side is
		/// chosen yet, so the first Update always reports a change.
		/// </summary>
		public OrientOp(WorkspaceController wc, int orientType)
			: base(SKT_OP_ID.OP_ORIENT, (IWorkspaceController)wc)
		{
			Object = null;
			_currSide = -1;
			_mode = MODE.ORM_NONE;
			_orientType = orientType;
			SetAllowAutoScroll(false);
			SetModePointer();
			_objPoly = new Polygon();
			_hovercache = new HoverCache();
		}

		/// <summary>
		/// Mirrors the type tests in SelectObject so the tool is offered only when the first
		/// current selection is something it can orient.
		/// </summary>
		public static bool CanDoOp(WorkspaceController wc)
		{
			View view = wc.GetView();
			SktID nLvlId1 = view.LevelID;
			Level level = wc.GetDoc().GetByID<Level>(nLvlId1);
			Selections selections = wc.GetSelections();
			if (selections != null && ((IEnumerable<Selection>)selections).Any<Selection>())
			{
				// Only the first selection is examined, and it must be a Group; any other
				// selections are ignored.
				if (((IEnumerable<Selection>)selections).First<Selection>().SktObject is Group group3)
				{
					if (group3.IsA(TypeID.Room))
					{
						Room _room = group3 as Room;
						// A framed floor shown with the FLOOR_FRAME display flag qualifies even
						// when the ceiling type is not sloped, peaked or vaulted.
						if (IsOrientable(_room) || (view.IsDisplayFlagOn(DisplayFlags.FLOOR_FRAME) && _room.FloorConstruction == FloorConstructionID.FLC_FRAMED))
							return true;
					}
					if (group3.IsA(TypeID.Staircase) || group3.IsA(TypeID.Roof2) || group3.IsA(TypeID.Deck) || group3.IsA(TypeID.ExteriorSurface))
						return true;
				}
			}
			return false;
		}

		public override UiCore.EDIT_OP_RET Paint(UIInfo info)
		{
			if (_mode != MODE.ORM_NONE)
			{
				DisplayParams dispParams = new DisplayParams(0U, _wc.GetView(), _wc.Engine);

				// The black arrow for the object's present direction is skipped in these four
				// modes; their arrows come only from the tool side.
				if (_mode != MODE.ORM_SLOPE_CEILING && _mode != MODE.ORM_STAIRS && _mode != MODE.ORM_ANGLED_STAIRS && _mode != MODE.ORM_SLOPE_ROOF)
					DrawArrow(dispParams, _objArrowBasePt, _objOrient, SysCore.STDCOLOR_BLACK);

				if (_mode == MODE.ORM_ROOF_WIRE_FACE)
				{
					// _toolOrient holds the last computed direction; without Shift the arrow
					// follows the live cursor, snapped by SnapIt, so it is drawn even between
					// Update calls.
					PointD endPt = _toolOrient;
					if (!_wc.IsShiftMode)
					{
						PointD endP = info.GetCursorPos(UiCore.PT_USE_TYPE.PT_NORMAL);
						endPt = SnapIt(_toolArrowBasePt, endP);
					}
					DrawArrow(dispParams, _toolArrowBasePt, endPt, SysCore.STDCOLOR_RED, true);
				}
				else if (_orientType == 0)
				{
					DrawArrow(dispParams, _toolArrowBasePt, _toolOrient, SysCore.STDCOLOR_RED);
				}
				else if (Object is Staircase)
				{
					Staircase object2 = (Staircase)Object;
					PointD curOrientation = object2.GetOrientation();
					if (object2.AngledTreads)
					{
						DrawArrow(dispParams, _toolArrowBasePt, _toolOrient, SysCore.STDCOLOR_BLUE);
						return UiCore.EDIT_OP_RET.OPR_SUCCESS;
					}

					// No option is chosen until Update has found the nearest wall in the hover
					// cache, so nothing is drawn before that.
					if (_bestOption == null)
					{
						return UiCore.EDIT_OP_RET.OPR_SUCCESS;
					}

					var toolArrowBasePt = _toolArrowBasePt;
					SK_TEXT_JUSTIFY justification;
					string str;
					PointD textAngleVec;
					int upOrDown;
					if (object2.IsALanding())
					{
						str = "adjust";
						justification = SK_TEXT_JUSTIFY.SK_TEXT_LEFT;
						textAngleVec = _toolOrient;
						upOrDown = 1;
					}
					else
					{
						// Hover options for non-landing stairs are built only from walls parallel
						// or antiparallel to the stair direction. So when the option is not equal
						// to the current orientation it is the opposite one, labelled UP and
						// right-justified.
						if (_toolOrient == curOrientation)
						{
							upOrDown = 1;
							str = RC.GetStr("DOWN");
						}
						else if (_toolOrient.IsEqualOrOpposite(curOrientation))
						{
							upOrDown = -1;
							str = RC.GetStr("UP");
						}
						else
						{
							return UiCore.EDIT_OP_RET.OPR_SUCCESS;
						}

						justification = upOrDown > 0 ? SK_TEXT_JUSTIFY.SK_TEXT_LEFT : SK_TEXT_JUSTIFY.SK_TEXT_RIGHT;
						textAngleVec = curOrientation;
					}
					double textRotationDegrees = textAngleVec.Angle;

					// For quadrants 3 to 5 the text is turned a further 180 degrees and its
					// justification swapped, so the label keeps the same end at the arrow base
					// after the flip.
					switch (textAngleVec.Quadrant())
					{
						case 3:
						case 4:
						case 5:
							textRotationDegrees += 180;
							justification = upOrDown > 0 ? SK_TEXT_JUSTIFY.SK_TEXT_RIGHT : SK_TEXT_JUSTIFY.SK_TEXT_LEFT;
							break;
					}

					DrawArrow(dispParams, _toolArrowBasePt, _toolOrient, SysCore.STDCOLOR_BLUE);
					int theFontPoints = dispParams.view.GetFontPoints(SKT_FONT_SIZE.SKT_NORMAL_FONT, false);
					// When bit 16 of dispFlags is clear, fonts above 7 points are reduced by 2,
					// e.g. 10 becomes 8.
					if (!SktMath.IsFlagOn(dispParams.dispFlags, 16) && theFontPoints > 7)
					{
						theFontPoints -= 2;
					}

					string theFontName = "Arial";
					dispParams.engine.SetFont(theFontName, theFontPoints, RenderFontStyle.ITALIC, textRotationDegrees);
					dispParams.engine.Text(str, toolArrowBasePt, out var dummyWidth, out var dummyHeight, justification);
				}
			}

			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE dummy)
		{
			// Pressing the button only selects; the change itself is applied on release in
			// LButtonUp.
			PointD cursorPos = info.GetCursorPos(dummy);
			SelectObject(cursorPos);
			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		/// <summary>
		/// Applies the next orientation without the mouse. It selects obj, finds the outline side
		/// nearest the current-direction arrow base and applies the direction of the following
		/// side.
		/// </summary>
		public void RotateOrientation(Base obj)
		{
			Object = obj;

			PointD D = PointD.Origin;
			SelectObject(D);
			int i = ObjPoly.FindClosestSide(_objArrowBasePt);
			// Side indices wrap: with a 4-sided outline and closest side 3, side 0 is used.
			D = ObjPoly.GetSide(i < ObjPoly.Count - 1 ? i + 1 : 0).GetMidPoint();
			DoTheDeed(D);
		}

		public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			// Releasing over nothing ends the operation without an undo step.
			if (_mode == MODE.ORM_NONE)
			{
				return UiCore.EDIT_OP_RET.OPR_DONE;
			}

			// In elevation mode only staircases can be changed; any other object ends the
			// operation untouched.
			if (_orientType == 1)
			{
				switch (_mode)
				{
					case MODE.ORM_STAIRS:
					case MODE.ORM_ANGLED_STAIRS:
						break;
					default:
						return UiCore.EDIT_OP_RET.OPR_DONE;
				}
			}

			PointD cursorPos = info.GetCursorPos(usePtAs);
			DoTheDeed(cursorPos);
			// In copy mode the tool stays active for another click; otherwise each release ends
			// it.
			if (_wc.IsCopyMode)
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			else
				return UiCore.EDIT_OP_RET.OPR_DONE;
		}

		public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			PointD cursorPos = info.GetCursorPos(usePtAs);
			// While hovering, Update returns whether the arrow changed, so the view is repainted
			// only when needed. Reselection always repaints. Once Object is set, SelectObject
			// keeps that same object and only rebuilds its mode, outline and arrows.
			if (!info.IsLButtonDown())
			{
				bool flag = true;
				if (Object != null && _objPoly.IsPtInside(cursorPos))
				{
					flag = Update(cursorPos);
				}
				else
				{
					SelectObject(cursorPos);
				}
				SetModePointer();
				_wc.SendUINotification(UINotification.SET_CURSOR, _cursorID);
				if (flag)
				{
					_wc.SendUINotification(UINotification.INVALIDATE_ONLY);
				}
			}
			else if (info.IsLButtonDown() && _mode == MODE.ORM_ROOF_WIRE_FACE && Object != null && _objPoly.IsPtInside(cursorPos))
			{
				Update(cursorPos);
				_wc.SendUINotification(UINotification.INVALIDATE_ONLY);
			}
			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		/// <summary>
		/// Only sloped, peaked and vaulted ceilings have a direction to set.
		/// </summary>
		public static bool IsOrientable(Room room)
		{
			return room.CeilingType == CeilingTypeID.SLOPED_CEILING
				|| room.CeilingType == CeilingTypeID.PEAKED_CEILING
				|| room.CeilingType == CeilingTypeID.CT_VAULTED;
		}

		public override void Finish()
		{
			_wc.SendUINotification(UINotification.INVALIDATE);
		}

		#region Privates
		/// <summary>
		/// Finds the object under pt (or reuses Object), then sets _mode, _objOrient and ObjPoly
		/// from its type and ends by calling Update so the tool arrow matches pt.
		/// </summary>
		private void SelectObject(PointD pt)
		{
			List<Base> baseList = new List<Base>();
			SktID curLevelId = _wc.GetView().LevelID;
			DisplayParams dispParams = new DisplayParams(0U, _wc.GetView(), _wc.Engine);
			if (Object == null)
			{
				Level level = _wc.GetDoc().GetByID<Level>(curLevelId);
				if (level == null)
					return;

				// With roof wire frames shown only their faces are candidates; otherwise exterior
				// surfaces, rooms and roofs are gathered.
				if (_wc.GetView().IsExtDisplayFlagOn(ExtDisplayFlags.ROOF_WIRE_FRAMES))
				{
					foreach (Base roofWireFace in level.GetAllRoofWireFaces())
					{
						if (roofWireFace.PlanSelect(dispParams, pt) != 0)
							baseList.Add(roofWireFace);
					}
				}
				else
				{
					foreach (Base exteriorSurface in level.GetAllExteriorSurfaces())
					{
						if (exteriorSurface.PlanSelect(dispParams, pt) != 0)
							baseList.Add(exteriorSurface);
					}
					foreach (Group group in level.ChildrenOfType<Group>())
					{
						bool flag = true;
						// A sector is only eligible when it has a slope; other groups pass this
						// test by default.
						if (group.IsA(TypeID.Sector))
							flag = ((Sector)group).HasSlope;
						if (group.IsA(TypeID.Room) & flag || group.IsA(TypeID.Roof2))
						{
							if (group.PlanSelect(dispParams, pt) != 0)
								baseList.Add(group);
						}
					}
				}
			}
			else
				baseList.Add(Object);
			Base obj = null;
			// With several hits, CompareType orders them and the first one that still hits pt
			// wins. For example, a Roof2 (rank 0) is chosen ahead of a Room (rank 4) that also
			// contains the point.
			if (baseList.Count > 1)
			{
				baseList.Sort(new Comparison<Base>(CompareType));
				foreach (Base @base in baseList)
				{
					if (@base.PlanSelect(dispParams, pt) != 0)
					{
						obj = @base;
						break;
					}
				}
			}
			else if (baseList.Count == 1)
				obj = baseList[0];
			// Resetting _currSide to -1 makes the Update at the end see any side as new. Assigning
			// Object also clears the hover cache and _bestOption.
			_currSide = -1;
			_mode = MODE.ORM_NONE;
			Object = obj;
			if (obj == null)
				return;
			switch (Object.SketchType)
			{
				case TypeID.Room:
					Room object2 = (Room)Object;
					// The floor frame check comes first, so a framed room with the flag on edits
					// its joist direction rather than its ceiling.
					if (_wc.GetView().IsDisplayFlagOn(DisplayFlags.FLOOR_FRAME) && object2.FloorConstruction == FloorConstructionID.FLC_FRAMED)
					{
						_mode = MODE.ORM_FLOOR_FRAME;
						_objOrient = object2.FloorFrameOrientation;
						ObjPoly = object2.InteriorPolygon;
					}
					else
					{
						// A room that is neither framed-and-shown nor orientable is dropped, so no
						// mode is active for it.
						if (!IsOrientable(object2))
						{
							Object = null;
							return;
						}
						_mode = MODE.ORM_SLOPE_CEILING;
						_objOrient = object2.GetCeilingOrientation();
						ObjPoly = object2.InteriorPolygon;
					}
					break;
				case TypeID.Staircase:
					if (Object.SketchType != TypeID.Staircase && _orientType == 1)
					{
						Object = null;
						return;
					}

					Staircase staircase = (Staircase)Object;
					ObjPoly = staircase.InteriorPolygon;
					if (staircase.AngledTreads)
					{
						_mode = MODE.ORM_ANGLED_STAIRS;
					}
					else
					{
						_mode = MODE.ORM_STAIRS;
						if (_orientType == 0)
							_objOrient = staircase.GetOrientation();
						else if (_orientType == 1)
						{
							// Builds one hover option per usable wall. A landing accepts walls
							// with a room across them; other stairs accept walls whose into-room
							// direction is parallel or opposite to the stair direction. Each
							// option's point is the wall centre.
							foreach (Wall wall in staircase.GetWalls())
							{
								if (staircase.IsALanding())
								{
									if (staircase.GetOtherRoom(wall) == null)
									{
										continue;
									}
								}
								else
								{
									PointD orientation = staircase.GetOrientation();
									PointD orientationFromRoom = staircase.GetOrientationFromWallIntoRoom(wall);
									if (!orientation.IsEqualOrOpposite(orientationFromRoom))
									{
										continue;
									}
								}

								StairsElevationChangeHoverCache option = new StairsElevationChangeHoverCache();
								option._Wall = wall;
								option._point = wall.CenterPoly.GetCenterPoint();
								option._orientation = staircase.GetOrientationFromWallIntoRoom(wall);
								_hovercache.Add(option);
							}
							// Returns without computing an arrow base or calling Update;
							// _bestOption stays null until the next Update picks the nearest
							// option.
							return;
						}
					}
					break;
				case TypeID.Deck:
					_mode = MODE.ORM_DECK;
					_objOrient = ((Deck)Object).Orientation;
					ObjPoly = ((Room)Object).InteriorPolygon;
					break;
				case TypeID.Roof2:
					{
						StdRoof2 standardRoofObj = (StdRoof2)Object;
						_objOrient = standardRoofObj.Orientation;
						// Shed and flat roofs show their stored orientation turned a quarter turn:
						// minus for metric, plus otherwise. DoTheDeed applies the opposite turn
						// before storing the new value.
						if (((StdRoof2)Object).RoofType == RoofType.Shed || ((StdRoof2)Object).RoofType == RoofType.Flat)
						{
							_mode = MODE.ORM_SLOPE_ROOF;
							if (standardRoofObj.GetIsMetric())
							{
								_objOrient = _objOrient.RotateXYMinus90();
							}
							else
							{ _objOrient = _objOrient.RotateXY90(); }
						}
						else
							_mode = MODE.ORM_RIDGE_ROOF;
						ObjPoly = standardRoofObj.GetFPPoly();
					}
					break;
				case TypeID.Sector:
					_mode = MODE.ORM_REF_AREA;
					_objOrient = ((Sector)Object).Orientation;
					ObjPoly = ((Sector)Object).InteriorPolygon;
					break;

				case TypeID.RoofWireFace:
					_mode = MODE.ORM_ROOF_WIRE_FACE;
					var roofWireFace = (RoofWireFace)Object;
					_objOrient = roofWireFace.Orientation;
					ObjPoly = roofWireFace.GetPoly();
					break;

				case TypeID.ExteriorSurface:
					_mode = MODE.ORM_EXTERIOR_SURFACE;
					var exteriorSurface = (ExteriorSurface)Object;
					_objOrient = exteriorSurface.GetOrientationVector();
					var seg = exteriorSurface.Get2DSegment();
					// The current polygon object is refilled in place with the surface's two
					// endpoints, so side 0 runs P0 to P1 and side 1 runs back.
					ObjPoly.Clear();
					ObjPoly.AddPoint(seg.P0);
					ObjPoly.AddPoint(seg.P1);
					break;
			}
			// Angled stairs get their arrow base from UpdateAngledStairs instead.
			if (_mode != MODE.ORM_ANGLED_STAIRS)
			{
				_objArrowBasePt = FindObjArrowBasePt();
			}

			Update(pt);
		}

		/// <summary>
		/// Groups of modes share a cursor id; a mode not listed leaves _cursorID unchanged.
		/// </summary>
		private void SetModePointer()
		{
			switch (_mode)
			{
				case MODE.ORM_NONE:
					_cursorID = 120;
					break;
				case MODE.ORM_STAIRS:
				case MODE.ORM_ANGLED_STAIRS:
					_cursorID = 124;
					break;
				case MODE.ORM_SLOPE_CEILING:
				case MODE.ORM_SLOPE_ROOF:
				case MODE.ORM_ROOF_WIRE_FACE:
					_cursorID = 123;
					break;
				case MODE.ORM_RIDGE_CEILING:
				case MODE.ORM_RIDGE_ROOF:
					_cursorID = 121;
					break;
				case MODE.ORM_FLOOR_FRAME:
					_cursorID = 122;
					break;
				case MODE.ORM_REF_AREA:
				case MODE.ORM_DECK:
				case MODE.ORM_EXTERIOR_SURFACE:
					_cursorID = 118;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Dispatches on _mode to compute _toolOrient and _toolArrowBasePt for pt. It returns false
		/// when nothing visible changed, which MouseMove uses to skip a repaint.
		/// </summary>
		private bool Update(PointD pt)
		{
			switch (_mode)
			{
				case MODE.ORM_ANGLED_STAIRS:
					return UpdateAngledStairs(pt);

				case MODE.ORM_ROOF_WIRE_FACE:
					return UpdateRoofWireFaceOrient(pt);

				case MODE.ORM_STAIRS:
					if (Object.IsA(TypeID.Staircase))
					{
						Staircase staircase = (Staircase)Object;
						if (staircase.AngledTreads)
						{
							_objOrient = staircase.GetOrientation();
							return UpdateStandardPoly(pt);
						}
						if (_orientType == 0)
						{
							_objOrient = staircase.GetOrientation();
							return UpdateStandardPoly(pt);
						}
						else if (_orientType == 1)
						{
							// The nearest option is compared by reference, so only moving to
							// another wall counts as a change. An empty cache yields null, which
							// matches a null _bestOption.
							HoverCache.Option newbestOption = _hovercache.GetNearest(pt);
							if ((object)newbestOption == (object)_bestOption)
								return false;
							_bestOption = newbestOption;
							if (_bestOption is StairsElevationChangeHoverCache v)
							{
								_objOrient = _toolOrient = v._orientation;
								_toolArrowBasePt = v._point;
							}
							return true;
						}
					}
					// A stairs mode whose object is not a staircase, or an _orientType other than
					// 0 or 1, clears the selection.
					Object = null;
					_mode = MODE.ORM_NONE;
					return true;

				case MODE.ORM_SLOPE_CEILING:
				case MODE.ORM_RIDGE_CEILING:
				case MODE.ORM_SLOPE_ROOF:
				case MODE.ORM_RIDGE_ROOF:
				case MODE.ORM_REF_AREA:
				case MODE.ORM_FLOOR_FRAME:
				case MODE.ORM_DECK:
					return UpdateStandardPoly(pt);

				case MODE.ORM_EXTERIOR_SURFACE:
					return UpdateExteriorSurface(pt);

				default:
					return true;
			}
		}

		/// <summary>
		/// The proposed direction is the nearest side's vector turned a quarter turn clockwise.
		/// Because ObjPoly is never stored counter-clockwise, this normal always falls on the same
		/// side of the outline, and the arrow starts at that side's midpoint.
		/// </summary>
		private bool UpdateStandardPoly(PointD pt)
		{
			int num = ObjPoly.FindClosestSide(pt);
			if (num == _currSide)
				return false;
			_currSide = num;
			_toolOrient = ObjPoly.GetSideVector(_currSide);
			_toolOrient = _toolOrient.RotateXYMinus90();
			PointD D = ObjPoly.GetSide(_currSide).GetMidPoint();
			_toolArrowBasePt = D;
			return true;
		}

		private bool UpdateAngledStairs(PointD pt)
		{
			// The staircase reports an id for the picked direction, the arrow base and whether it
			// runs downward. In elevation mode the arrow becomes plain (0,-1) or (0,1).
			// _toolOrient is overwritten on every call, but only a new id asks for a repaint.
			int angledOrientation = ((Staircase)Object).GetAngledOrientation(pt, out var p1, out _toolOrient, out var isDownwards);

			if (_orientType == 1)
				_toolOrient = isDownwards ? new PointD(0.0, -1.0, 0.0) : new PointD(0.0, 1.0, 0.0);

			if (angledOrientation == _currSide)
				return false;
			_currSide = angledOrientation;
			_toolArrowBasePt = p1;
			return true;
		}

		private bool UpdateRoofWireFaceOrient(PointD pt)
		{
			_toolArrowBasePt = ((RoofWireFace)Object).GetPoly().GetCenterPoint();
			// The arrow runs from the face centre toward the cursor, snapped to edge normals or
			// angle steps under the ortho constraint; it always reports a change.
			_toolOrient = IsOrthoConstrain() ? SnapIt(_toolArrowBasePt, pt) : PointD.NormalizedVectorXY(_toolArrowBasePt, pt);
			return true;
		}

		private bool UpdateExteriorSurface(PointD pt)
		{
			var P0 = ObjPoly.P0;
			var segVec = ObjPoly.P1 - P0;
			var ptVec = pt - P0;
			// The cross product's sign tells which side of the segment pt lies on. For P0 (0,0),
			// P1 (10,0) and pt (5,3) it is 10*3-0*5 = 30, so side 1 is used, and its reversed
			// vector gives the opposite normal.
			int closestSide = PointD.CrossProductXY(segVec, ptVec) < 0 ? 0 : 1;
			if (closestSide == _currSide)
				return false;

			_currSide = closestSide;
			_toolOrient = ObjPoly.GetSideVector(_currSide);
			_toolOrient = _toolOrient.RotateXYMinus90();
			PointD midPoint = ObjPoly.GetSide(_currSide).GetMidPoint();
			_toolArrowBasePt = midPoint;
			return true;
		}

		/// <summary>
		/// Chooses the side for the black arrow. A side replaces the current best only if its
		/// normal's dot with _objOrient is greater and the side is also longer. If no normal has a
		/// positive dot, the origin is returned.
		/// </summary>
		private PointD FindObjArrowBasePt()
		{
			double bestDot = 0.0;
			double bestLengthSq = 0.0;
			int bestSideIndex = -1;
			for (int index = 0; index < ObjPoly.Count; ++index)
			{
				PointD nonNormalizedVector = ObjPoly.GetSideNonNormalizedVector(index);
				PointD pointD = nonNormalizedVector.Normalize().RotateXYMinus90();
				double sideDot = pointD.DotProduct(_objOrient);
				if (SktMath.DoubleGT(sideDot, bestDot))
				{
					double sideLengthSq = nonNormalizedVector.MagnitudeSquared;
					if (sideLengthSq > bestLengthSq)
					{
						bestDot = sideDot;
						bestLengthSq = sideLengthSq;
						bestSideIndex = index;
					}
				}
			}
			PointD D = PointD.Origin;
			if (bestSideIndex != -1)
				D = ObjPoly.GetSide(bestSideIndex).GetMidPoint();
			return D;
		}

		private void DoTheDeed(PointD pt)
		{
			bool flag = false;
			// Angled stairs pass pt straight to SetAngledOrientation, so no Update is needed for
			// them.
			if (_mode != MODE.ORM_ANGLED_STAIRS)
				Update(pt);
			// The undo step is recorded before any change; the rejection paths below remove it
			// again with PopUndo.
			_wc.AddUndo();
			switch (_mode)
			{
				case MODE.ORM_SLOPE_CEILING:
					((Room)Object).SetCeilingOrientation(_toolOrient);
					flag = true;
					break;
				case MODE.ORM_SLOPE_ROOF:
					var standardRoof = (StdRoof2)Object;
					// Undoes the display quarter turn from SelectObject: metric roofs turn back
					// plus 90, others minus 90.
					if (standardRoof.GetIsMetric())
					{
						_toolOrient = _toolOrient.RotateXY90();
					}
					else
					{
						_toolOrient = _toolOrient.RotateXYMinus90();
					}
					standardRoof.Orientation = _toolOrient;
					flag = true;
					break;
				case MODE.ORM_RIDGE_ROOF:
					if (Object.IsA(TypeID.Roof2))
					{
						StdRoof2 roofObj = (StdRoof2)Object;
						// A hip roof with hip ends at both indices is prepared first when its
						// orientation really changes, unless _shiftKeyDown is set.
						if (!_shiftKeyDown && roofObj.RoofType == RoofType.Hip && _toolOrient != roofObj.Orientation && roofObj.IsHipEnd(0) && roofObj.IsHipEnd(1))
							roofObj.PrepareHipForOrientationChange(_toolOrient);
						roofObj.Orientation = _toolOrient;
						flag = true;
					}
					break;

				// Reference areas and exterior surfaces leave flag false, so
				// UpdateAlgorithmProcessor is not run for them.
				case MODE.ORM_REF_AREA:
					((Sector)Object).Orientation = _toolOrient;
					break;

				case MODE.ORM_EXTERIOR_SURFACE:
					var obj = (ExteriorSurface)Object;
					// If the outside direction is not already close to the pick (dot under 0.5),
					// the surface is flipped. If that still fails, the second flip restores it.
					// The material shapes are refreshed in either case.
					if (obj.GetOrientationVector().DotProduct(_toolOrient) < 0.5)
					{
						obj.FlipOrientationOfOutside();
						if (obj.GetOrientationVector().DotProduct(_toolOrient) < 0.5)
						{
							obj.FlipOrientationOfOutside();
						}

						foreach (var w in obj.GetMaterialShapesOnMe())
						{
							w.SetInteriorPolygon(w.GetPolygon());
						}
					}

					break;

				case MODE.ORM_STAIRS:
					if (_orientType == 0)
					{
						((Staircase)Object).SetOrientationOpposite();
						flag = true;
					}
					else
					{
						StairsElevationChangeHoverCache option = _bestOption as StairsElevationChangeHoverCache;
						if (option != null)
						{
							Staircase staircase = (Staircase)Object;
							Wall wall = option._Wall;
							Room otherRoomOfStairs = staircase.GetOtherRoom(wall);
							// Works out the new base height from the room across the chosen wall:
							// its floor height, plus its tread base height if it is a staircase,
							// plus its total rise if its top wall is this wall. Our own total rise
							// is subtracted unless the wall is our top.
							double newTreadBaseHeight = 0.0;
							double otherFloorHeight = 0.0;
							if (otherRoomOfStairs != null)
							{
								var otherFloorHeightProp = new Property(PropID.FloorHeight, otherRoomOfStairs.GetIsMetric());
								otherRoomOfStairs.GetProperty(otherFloorHeightProp.ID, otherFloorHeightProp);
								otherFloorHeight = (double)otherFloorHeightProp.Value;
								if (otherRoomOfStairs is Staircase otherStaircase)
								{
									var otherTreadBaseHeightProp = new Property(PropID.TREAD_BASE_HEIGHT, otherStaircase.GetIsMetric());
									otherStaircase.GetProperty(otherTreadBaseHeightProp.ID, otherTreadBaseHeightProp);
									newTreadBaseHeight += (double)otherTreadBaseHeightProp.Value;
									if (!otherStaircase.IsALanding() && otherStaircase.GetWallAtTopOfStairs() == wall)
									{
										var otherTreadsHeightProp = new Property(PropID.TOTAL_RISE, otherStaircase.GetIsMetric());
										otherStaircase.GetProperty(otherTreadsHeightProp.ID, otherTreadsHeightProp);
										newTreadBaseHeight += (double)otherTreadsHeightProp.Value;
									}
								}
							}
							if (wall != staircase.GetWallAtTopOfStairs())
							{
								var treadsHeightProp = new Property(PropID.TOTAL_RISE, staircase.GetIsMetric());
								staircase.GetProperty(treadsHeightProp.ID, treadsHeightProp);
								newTreadBaseHeight -= (double)treadsHeightProp.Value;
							}
							// Example: the other staircase has floor 100, tread base 20 and rise
							// 50, with its top at this wall. That gives 70; with our rise 30 and
							// the wall not our top, the base is 40 and the floor is 140.
							double newFloorHeight = newTreadBaseHeight + otherFloorHeight;
							// A floor below 0 or at or above DimDefs.MaxOpeningHeight is refused:
							// the undo step is dropped and a warning is sent, with nothing
							// changed.
							if (newFloorHeight < 0.0 || newFloorHeight >= DimDefs.MaxOpeningHeight)
							{
								_wc.PopUndo();
								_wc.SendUINotification(UINotification.WARNING_MESSAGE, newFloorHeight < 0.0 ? RC.GetStr("NO_STAIRS_LOWER_THAN_0") : RC.GetStr("NO_STAIRS_HIGHER_THAN_MAX_CEILING_HEIGHT"));
							}
							else
							{
								var treadBaseHeightProp = new Property(PropID.TREAD_BASE_HEIGHT, staircase.GetIsMetric());
								staircase.GetProperty(treadBaseHeightProp.ID, treadBaseHeightProp);
								SetElevation(staircase, treadBaseHeightProp, newTreadBaseHeight);
								var floorHeightProp = new Property(PropID.FloorHeight, staircase.GetIsMetric());
								staircase.GetProperty(floorHeightProp.ID, floorHeightProp);
								SetFloorHeight(staircase, floorHeightProp, otherFloorHeight);
								if (!staircase.IsALanding())
								{
									// Stairs reverse direction so they run toward the chosen wall;
									// a landing keeps its orientation.
									staircase.SetOrientationOpposite();
								}
								flag = true;
							}
						}
					}
					break;

				case MODE.ORM_ANGLED_STAIRS:
					// The returned flag says whether the stairs now run downward. In elevation
					// mode that decides whether the base moves up or down by the value of
					// TOTAL_RISE.
					var isDownwardsOrUpwards = ((Staircase)Object).SetAngledOrientation(pt, _orientType);
					if (_orientType == 1)
					{
						var staircase = (Staircase)Object;
						staircase.GetAngledOrientation(PointD.Origin, out var tempToolArrowBasePt, out var tempToolOrient);
						var metric = staircase.GetIsMetric();

						Property treadBaseHeightProp = new Property(PropID.TREAD_BASE_HEIGHT, metric);
						staircase.GetProperty(treadBaseHeightProp.ID, treadBaseHeightProp);
						var currentTreadBaseHeight = (double)treadBaseHeightProp.Value;

						Property treadsHeightProp = new Property(PropID.TOTAL_RISE, metric);
						staircase.GetProperty(treadsHeightProp.ID, treadsHeightProp);
						var heightOfOneTread = (double)treadsHeightProp.Value;

						double newTreadBaseHeight;
						if (isDownwardsOrUpwards == false)
						{
							newTreadBaseHeight = currentTreadBaseHeight + heightOfOneTread;
						}
						else
						{
							newTreadBaseHeight = currentTreadBaseHeight - heightOfOneTread;
						}
						// When out of range, SetAngledOrientation is called again with the same
						// point and the undo step is dropped. break skips setting flag.
						if (newTreadBaseHeight < 0.0 || newTreadBaseHeight >= DimDefs.MaxOpeningHeight)
						{
							staircase.SetAngledOrientation(pt, _orientType);
							_wc.PopUndo();
							_wc.SendUINotification(UINotification.WARNING_MESSAGE, newTreadBaseHeight < 0.0 ? RC.GetStr("NO_STAIRS_LOWER_THAN_0") : RC.GetStr("NO_STAIRS_HIGHER_THAN_MAX_CEILING_HEIGHT"));
							break;
						}
						else
						{
							SetElevation(staircase, treadBaseHeightProp, newTreadBaseHeight);
						}
					}

					flag = true;
					break;

				case MODE.ORM_FLOOR_FRAME:
					((Room)Object).FloorFrameOrientation = _toolOrient;
					flag = true;
					break;
				case MODE.ORM_DECK:
					((Deck)Object).Orientation = _toolOrient;
					flag = true;
					break;

				case MODE.ORM_ROOF_WIRE_FACE:
				{
					var roof = (RoofWireFace)Object;
					((RoofWireFace)Object).Orientation = _toolOrient;
					((RoofWireFrame)((Base)roof).Parent).SetSlope(roof);
				}
				break;
			}

			// Wall surfaces and grouping are refreshed after every click, even a refused one; the
			// algorithm update runs only when flag shows a geometry-affecting change.
			Document doc = _wc.GetDoc();
			var processor = new UpdateWallSurfacesProcessor(true);
			processor.Process(doc);
			if (flag)
			{
				var processor1 = new UpdateAlgorithmProcessor();
				processor1.Process(doc);
			}
			new UpdateGroupingProcessor(null).Process(doc);
			_wc.SendUINotification(UINotification.INVALIDATE);
			// Reselecting rebuilds mode, arrows and hover options from the changed object so the
			// next hover and paint match it.
			SelectObject(pt);
		}

		/// <summary>
		/// IsAdjustOtherStairs is cleared during SetProperty and UpdateAfterPropertyChange so the
		/// change is applied to this staircase alone. It is then set back to true, not to its
		/// earlier value.
		/// </summary>
		private void SetElevation(Staircase staircase, Property treadBaseHeightProp, double newTreadBaseHeight)
		{
			treadBaseHeightProp.Value = newTreadBaseHeight;
			UpdateType updateType = UpdateType.NONE;
			Properties changedProperties = new Properties(1);
			staircase.IsAdjustOtherStairs = false;
			staircase.SetProperty(treadBaseHeightProp, ref updateType, changedProperties);
			_wc.UpdateAfterPropertyChange(false, updateType);
			staircase.IsAdjustOtherStairs = true;
		}

		private void SetFloorHeight(Staircase staircase, Property floorHeightProp, double newfloorHeight)
		{
			floorHeightProp.Value = newfloorHeight;
			UpdateType updateType = UpdateType.NONE;
			Properties changedProperties = new Properties(1);
			staircase.IsAdjustOtherStairs = false;
			staircase.SetProperty(floorHeightProp, ref updateType, changedProperties);
			_wc.UpdateAfterPropertyChange(false, updateType);
			staircase.IsAdjustOtherStairs = true;
		}

		private static int CompareType(Base p1, Base p2)
		{
			// Rank is a type's last index in this list; unlisted types rank 0 like Sector,
			// WallOpening ranks 3 and Room 4. The sort is ascending, so rooms come last.
			List<TypeID> typeIdList = new List<TypeID>
			{
			TypeID.Sector,
			TypeID.Wall,
			TypeID.WallOpening,
			TypeID.WallOpening,
			TypeID.Room
			};
			TypeID sketchType1 = p1.SketchType;
			TypeID sketchType2 = p2.SketchType;
			int p1Rank = 0;
			int p2Rank = 0;
			for (int index = 0; index < typeIdList.Count; ++index)
			{
				if (sketchType1 == typeIdList[index])
					p1Rank = index;
				if (sketchType2 == typeIdList[index])
					p2Rank = index;
			}

			return p1Rank - p2Rank;
		}

		/// <summary>
		/// Returns a unit direction from startPt toward endPt after snapping to an edge normal or a
		/// standard angle step.
		/// </summary>
		private PointD SnapIt(PointD startPt, PointD endPt)
		{
			List<PointD> edgeVecs = new List<PointD>();
			GetEdgeVecs(edgeVecs);
			SnapToAngles(edgeVecs, startPt, ref endPt, DimDefs.StdAngleIncr);
			return PointD.NormalizedVectorXY(startPt, endPt);
		}

		/// <summary>
		/// Angles are measured in degrees from the +X axis over 0 to 360, using the Y sign to
		/// separate the two halves of acos. Edge normals within 5 degrees win first; otherwise the
		/// nearest multiple of angleInc is tried.
		/// </summary>
		private static void SnapToAngles(List<PointD> snapVecs, PointD startPt, ref PointD snapPt, double angleInc)
		{
			PointD vec2 = new PointD(1.0, 0.0, 0.0);
			PointD vec1 = PointD.NormalizedVectorXY(startPt, snapPt);
			double rawAngle = Angle.RadToDeg(Math.Acos(vec2.DotProduct(vec1)));
			double cursorAngle = vec1.Y < 0.0 ? 360.0 - rawAngle : rawAngle;
			foreach (PointD snapVec in snapVecs)
			{
				double rawSnapAngle = Angle.RadToDeg(Math.Acos(vec2.DotProduct(snapVec)));
				double snapAngle = snapVec.Y < 0.0 ? 360.0 - rawSnapAngle : rawSnapAngle;
				if (InternalSnap(cursorAngle, snapAngle, startPt, ref snapPt))
				{
					return;
				}
			}

			// For example, with an increment of 15, a cursor at 47 degrees rounds to 45; being
			// under 5 degrees away, it snaps.
			double snapAngle1 = SktMath.RoundDoubleToInt(cursorAngle / angleInc) * angleInc;
			InternalSnap(cursorAngle, snapAngle1, startPt, ref snapPt);
		}

		/// <summary>
		/// Moves snapPt onto the snap angle while keeping its 2D distance from startPt; nothing
		/// moves when the angles differ by 5 degrees or more.
		/// </summary>
		private static bool InternalSnap(double testAngle, double snapAngle, PointD startPt, ref PointD snapPt)
		{
			if (Math.Abs(snapAngle - testAngle) < 5.0)
			{
				double num = startPt.Distance2D(snapPt);
				PointD p2 = new PointD(1.0, 0.0, 0.0).RotateXY(Angle.ToTurnDegrees(snapAngle)) * num;
				snapPt = startPt + p2;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Collects the same side normals UpdateStandardPoly uses, so snapping favours directions
		/// perpendicular to the outline.
		/// </summary>
		private void GetEdgeVecs(List<PointD> edgeVecs)
		{
			for (int index = 0; index < ObjPoly.Count; ++index)
			{
				PointD sideVector = ObjPoly.GetSideVector(index);
				PointD toolOrient = sideVector.RotateXYMinus90();
				edgeVecs.Add(toolOrient);
			}
		}

		private enum MODE
		{
			ORM_NONE,
			ORM_STAIRS,
			ORM_ANGLED_STAIRS,
			ORM_SLOPE_CEILING,
			ORM_RIDGE_CEILING,
			ORM_SLOPE_ROOF,
			ORM_RIDGE_ROOF,
			ORM_REF_AREA,
			ORM_SECTOR_SLOPE,
			ORM_FLOOR_FRAME,
			ORM_DECK,
			ORM_ROOF_WIRE_FACE,
			ORM_EXTERIOR_SURFACE
		}

		/// <summary>
		/// Holds candidate points with a direction each; the nearest candidate to the cursor is the
		/// current choice.
		/// </summary>
		public class HoverCache
		{
			public List<Option> options = new List<Option>(4);

			public Option GetNearest(PointD thisPoint)
			{
				var bestDist = double.MaxValue;
				Option best = null;
				foreach (var opt in options)
				{
					// Squared distance avoids a square root without changing the order. On a tie
					// the earlier option is kept, and an empty list returns null.
					var thisDist = thisPoint.DistanceSquared(opt._point);
					if (thisDist < bestDist)
					{
						bestDist = thisDist;
						best = opt;
					}
				}

				return best;
			}

			public void Clear()
			{
				options.Clear();
			}

			public void Add(Option opt)
			{
				options.Add(opt);
			}

			public class Option
			{
				public PointD _point;
				public PointD _orientation;
			}
		}

		/// <summary>
		/// An elevation option also remembers the wall it came from; DoTheDeed reads its heights
		/// through that wall.
		/// </summary>
		private class StairsElevationChangeHoverCache : HoverCache.Option
		{
			public Wall _Wall;
		}

		private Base Object
		{
			get => _objCurrent;

			// Every assignment, even of the same object, empties the hover cache and drops
			// _bestOption, so options are always rebuilt for the current object.
			set
			{
				_objCurrent = value;
				if (_hovercache != null)
				{
					_hovercache.Clear();
				}

				_bestOption = null;
			}
		}

		private Polygon ObjPoly
		{
			get => _objPoly;
			set
			{
				// Counter-clockwise outlines are reversed before storing, so each side's
				// clockwise-rotated vector points the same way relative to the outline.
				if (value.IsCCWXY())
				{
					value.Reverse();
				}
				_objPoly = value;
			}
		}

		private Base _objCurrent;
		private Polygon _objPoly;
		/// <summary>
		/// Direction currently stored on the object, drawn black from _objArrowBasePt.
		/// </summary>
		private PointD _objOrient;
		/// <summary>
		/// Proposed direction from the last Update, drawn red or blue from _toolArrowBasePt and
		/// applied by DoTheDeed.
		/// </summary>
		private PointD _toolOrient;
		/// <summary>
		/// Last chosen side or angled-stairs id; -1 until one is chosen.
		/// </summary>
		private int _currSide;
		private MODE _mode;
		private PointD _objArrowBasePt;
		private PointD _toolArrowBasePt;
		private readonly int _orientType;
		private HoverCache _hovercache;
		/// <summary>
		/// Option chosen in elevation mode; compared by reference in Update.
		/// </summary>
		private HoverCache.Option _bestOption;
		#endregion
	}
}
