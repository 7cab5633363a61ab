/*
 * Lets the user draw an affected area on the current level in plan view, as a dragged rectangle or
 * a clicked polygon, or fill the room by clicking the first point again; the isCeiling flag is
 * passed on to the primitive. Points are taken unsnapped and with Z dropped. The mouse handlers
 * move _state from None to Rectangle, FreeHand or Fill and store points in the primitive.
 * MouseMove refreshes the primitive's measurements, which DisplayMeasurements shows, and Paint
 * previews the shape, outlining in red the conflicting areas that ValidateAffectedArea returns.
 * Finish records an undo step and then fills or creates the shapes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sketch.Interface;
using Sketch.Sys;
using Sketch.Busi;

namespace Sketch.UI.Logic
{
	public class AffectedAreaOp : EditOp
	{
		/// <summary>
		/// The 'as' cast gives null if _prim is not an AffectedAreaPrim; DisplayMeasurements checks
		/// for that.
		/// </summary>
		public AffectedAreaPrim AffectedAreaPrim => _prim as AffectedAreaPrim;

		private PointD _lButtonDownPoint = PointD.Error;
		private PointD _firstClickPoint = PointD.Error;
		private State _state;

		private enum State
		{
			None,
			Rectangle,
			FreeHand,
			Fill
		}

		public AffectedAreaOp(SKT_OP_ID ID, IWorkspaceController wc, bool isCeiling)
			: base(ID, wc)
		{
			_prim = new AffectedAreaPrim(SKT_EP_TYPE.SKT_EPT_AFFECTED_AREA, wc.GetDoc());
			AffectedAreaPrim.IsCeiling = isCeiling;
		}

		public override void Finish()
		{
			_wc.AddUndo();
			if (_state == State.Fill)
			{
				// Fill uses the first click point to locate the room on the current level; the
				// returned list of invalid areas is not used here.
				AffectedAreaPrim.FillRoomAtPointWithAffectedShape(_wc.GetCurrentLevel(), _firstClickPoint, out List<AffectedArea> invalidAreas);
			}
			else
			{
				AffectedAreaPrim.CreateAffectedShapes(_wc.GetCurrentLevel(), out List<AffectedArea> invalidAreas);
			}
		}

		public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			// Get the down pt
			_lButtonDownPoint = info.PosWorldNoSnap.NoZ();

			Polygon poly = AffectedAreaPrim.GetPolygon();
			switch (_state)
			{
				case State.None:
					_firstClickPoint = _lButtonDownPoint;
					AffectedAreaPrim.AddPoint(_firstClickPoint);
					break;
				case State.FreeHand:
					// Closing the polygon
					if (_lButtonDownPoint.IsEqual(_firstClickPoint, 762) && poly.Count != 2)
					{
						// Clicking the single first point again means fill the room.
						if (poly.Count == 1)
						{
							_state = State.Fill;
							return UiCore.EDIT_OP_RET.OPR_DONE;
						}
						else if (poly.Count > 2)
						{
							return UiCore.EDIT_OP_RET.OPR_DONE;
						}
						else
						{
							return UiCore.EDIT_OP_RET.OPR_ERROR;
						}
					}
					// Continuing to add points (not closing)
					else
					{
						// Crossing checks against the drawn sides start once there are more than
						// two points. No check against existing areas happens here; Paint only
						// shows them.
						if (poly.Count > 2)
						{
							if (IntersectsExistingEdge(poly, new LineSeg(poly.LastPoint, _lButtonDownPoint)))
							{
								// Do not add the point
							}
							else
							{
								AffectedAreaPrim.AddPoint(_lButtonDownPoint);
							}
						}
						else
						{
							AffectedAreaPrim.AddPoint(_lButtonDownPoint);
						}
					}
					break;
			}

			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			// Get the up pt
			PointD upPoint = info.PosWorldNoSnap.NoZ();

			switch (_state)
			{
				// Any release in None starts freehand mode; a drag has already moved the state to
				// Rectangle in MouseMove.
				case State.None:
					_state = State.FreeHand;
					break;
				case State.Rectangle:
					AffectedAreaPrim.SetPolygon(GetRectanglePolygon(_firstClickPoint, upPoint));
					return UiCore.EDIT_OP_RET.OPR_DONE;
			}

			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			PointD currPt = info.PosWorldNoSnap.NoZ();

			if (_state == State.None &&
				!_firstClickPoint.IsError() &&
				!currPt.IsEqual(_firstClickPoint))
			{
				_state = State.Rectangle;
			}

			// Refresh the measurements and the modifier info for use in painting
			if (_state != State.None)
			{
				// Measurements are recomputed for the cursor position, flagged as rectangle mode
				// while dragging.
				AffectedAreaPrim.GetMeasurements(false, currPt, _state == State.Rectangle);

				_wc.SendUINotification(UINotification.INVALIDATE);
			}

			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		public override UiCore.EDIT_OP_RET Paint(UIInfo info)
		{
			base.Paint(info);
			DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);

			PointD currPt = info.PosWorldNoSnap.NoZ();
			List<AffectedArea> invalidAreas = new List<AffectedArea>();

			switch (_state)
			{
				case State.Rectangle:
					Polygon rect = GetRectanglePolygon(_firstClickPoint, currPt);

					// ValidateAffectedArea fills invalidAreas, which are outlined in red after the
					// switch.
					if (AffectedAreaPrim.ValidateAffectedArea(rect, _wc.GetCurrentLevel(), out invalidAreas))
					{
						_wc.Engine.SetPenColor(SysCore.VALBENIX_COLOR_BLUE);
					}
					else
					{
						_wc.Engine.SetPenColor(SysCore.STDCOLOR_RED);
					}
					_wc.Engine.SetLineWidth(2);

					_wc.Engine.Polygon(rect, RenderFillType.RFT_OUTLINE);
					break;
				case State.FreeHand:
					Polygon poly = AffectedAreaPrim.GetPolygon();

					// Paint the last closing segment to let the user know where the shape will close
					_wc.Engine.SetPenColor(SysCore.VALBENIX_COLOR_BLUE);
					_wc.Engine.SetLineWidth(2);
					// With fewer than three points, the sides are drawn in plain blue without
					// validation.
					if (poly.Count < 3)
					{
						for (int i = 0; i < poly.Count - 1; i++)
						{
							_wc.Engine.Line(poly.GetSide(i));
						}
					}
					if (poly.Count > 2)
					{
						// Validation runs only on a polygon of at least three points; a failure
						// turns all of its sides red.
						if (!AffectedAreaPrim.ValidateAffectedArea(poly, _wc.GetCurrentLevel(), out invalidAreas))
						{
							_wc.Engine.SetPenColor(SysCore.STDCOLOR_RED);
						}
						for (int i = 0; i < poly.Count - 1; i++)
						{
							_wc.Engine.Line(poly.GetSide(i));
						}

						if (_firstClickPoint.IsEqual(currPt, 762))
						{
							_wc.Engine.Line(poly.LastPoint, poly.First());
							// The colour set after the last line is the one used for the circle
							// below: orange when the cursor is on the closing point, light gray
							// otherwise.
							_wc.Engine.SetPenColor(SysCore.STDCOLOR_ORANGE);
						}
						else
						{
							if (IntersectsExistingEdge(poly, new LineSeg(poly.LastPoint, currPt)))
							{
								_wc.Engine.SetPenColor(SysCore.STDCOLOR_RED);
							}
							_wc.Engine.Line(poly.LastPoint, currPt);
							_wc.Engine.SetPenColor(SysCore.STDCOLOR_LIGHTGRAY);
						}
						// The circle uses the same 762 as the closing test, so it marks where a
						// click will close the shape.
						_wc.Engine.Ellipse(_firstClickPoint, 762, 762, RenderFillType.RFT_OUTLINE, 0);
					}
					else if (poly.Count > 0)
					{
						_wc.Engine.Line(poly.LastPoint, currPt);
					}
					break;
			}

			dp.engine.SetPenColor(SysCore.STDCOLOR_RED);
			foreach(AffectedArea invalidArea in invalidAreas)
			{
				Polygon invalidPoly = invalidArea.Poly;
				dp.engine.Polygon(invalidPoly, RenderFillType.RFT_OUTLINE);
			}
			

			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		public override void DisplayMeasurements(DisplayParams dp)
		{
			if (AffectedAreaPrim != null && AffectedAreaPrim.ShouldDisplayMeasurements())
			{
				AffectedAreaPrim.GetCurrMeasurements3d().Display(dp);
			}
		}

		/// <summary>
		/// Get a polygon in the XY plane spanning the two points
		/// </summary>
		/// <param name="pt1"></param>
		/// <param name="pt2"></param>
		/// <returns></returns>
		private Polygon GetRectanglePolygon(PointD pt1, PointD pt2)
		{
			// The bounding cube of the two points gives an axis-aligned rectangle whichever way
			// the drag went.
			BoundingCube bc = new Polygon(new List<PointD> { pt1, pt2 }).GetBoundingCube();
			return bc.GetPolygonXY(0);
		}

		private bool IntersectsExistingEdge(Polygon poly, LineSeg line)
		{
			for (int i = 0; i < poly.Count - 1; i++)
			{
				if (poly.GetSide(i).IntersectsXY(line, out PointD intersectPt))
				{
					double snapT = poly.GetSide(i).SnapT(intersectPt);
					// Only crossings strictly inside a drawn side count, so the new segment
					// touching the last point at t = 1 does not block it.
					if (snapT < 1 && snapT > 0)
					{
						return true;
					}
				}
			}

			return false;
		}
	}
}
