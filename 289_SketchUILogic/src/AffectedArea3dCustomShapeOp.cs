/*
 * Lets the user draw a custom affected area on one wall surface of a room, either as a dragged
 * rectangle or as a freehand polygon placed click by click, or fill the whole surface by clicking
 * the first point again. LButtonDown, LButtonUp and MouseMove move _state from None to Rectangle,
 * FreeHand or Fill, and the points collect in the primitive's polygon. Paint previews the shape in
 * red when it would clash with areas already on the surface. Those areas are loaded once, on the
 * first accepted click, into _existingShapes in a flattened frame, and every overlap test maps its
 * input into that frame first. Finish records an undo step and then commits the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sketch.Interface;
using Sketch.Sys;
using Sketch.Busi;

namespace Sketch.UI.Logic
{
	class AffectedArea3dCustomShapeOp : EditOp
	{
		/// <summary>
		/// The cast assumes _prim holds the primitive that the constructor creates for the
		/// CREATEAFFECTEDAREACUSTOM message.
		/// </summary>
		private AffectedArea3dCustomShapePrim AffectedAreaPrim => (AffectedArea3dCustomShapePrim)_prim;

		private PointD _lButtonDownPoint = PointD.Error;
		/// <summary>
		/// Stays PointD.Error until the first accepted click. MouseMove checks it before switching
		/// to Rectangle, and a freehand shape closes when a click lands near it.
		/// </summary>
		private PointD _firstClickPoint = PointD.Error;
		private State _state;
		/// <summary>
		/// The wall surface picked by the first click. After that, selection is limited to its
		/// type, and ValidateSelectedObject only passes clicks on this same object.
		/// </summary>
		private Base _selectedObject;
		private TypeIDs _selectTypes;
		/// <summary>
		/// Outlines of the areas already on the selected surface, stored after transformation by
		/// _flopMatXY. While the list is empty, every overlap test returns false.
		/// </summary>
		private Polygons _existingShapes;
		/// <summary>
		/// Map between the surface plane and the flattened frame used by the overlap tests;
		/// assigned in GetExistingShapes on the first accepted click.
		/// </summary>
		private Mat4 _flopMatXY, _invFlopMatXY;

		public AffectedArea3dCustomShapeOp(SKT_OP_ID ID, IWorkspaceController wc, MESSAGE_ID message)
			: base(ID, wc)
		{
			_existingShapes = new Polygons();
			if (message == MESSAGE_ID.CREATEAFFECTEDAREACUSTOM)
			{
				_prim = new AffectedArea3dCustomShapePrim(SKT_EP_TYPE.SKT_EPT_AFFECTED_WALL_AREA_3D, wc.GetDoc());
			}
		}

		public override void Finish()
		{
			// The undo step is recorded before the primitive changes the document.
			_wc.AddUndo();
			// Fill covers the whole selected surface. Otherwise the drawn polygon is checked once
			// more and is not added if it encloses or crosses an existing area.
			if (_state == State.Fill)
			{
				if (_selectedObject != null)
				{
					AffectedAreaPrim.CreateAffectedAreas(_selectedObject);
				}
			}
			else
			{
				Polygon poly = AffectedAreaPrim.GetPolygon();
				if (!DoesPolyEncloseExisting(poly) && !DoesPolyIntersectExisting(poly))
				{
					AffectedAreaPrim.AddAffectedArea(_selectedObject);
				}
			}
		}

		public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			// Before any surface is selected, ValidateSelectedObject always fails, so in
			// State.None the click still goes on when a valid object was hit. In later states, a
			// click off the selected surface is ignored.
			if (!ValidateSelectedObject(info, out PointD clickPt, out Base clickObj))
			{
				if (_state != State.None || clickObj == null)
				{
					return UiCore.EDIT_OP_RET.OPR_SUCCESS;
				}
			}
			_lButtonDownPoint = clickPt;

			Polygon poly = AffectedAreaPrim.GetPolygon();
			switch (_state)
			{
				case State.None:
					// The first point is accepted only on a wall surface that belongs to a room
					// and only outside every existing area. GetExistingShapes then loads that
					// surface's areas for all later tests.
					if (GetRoom(clickObj) != null && !IsPtWithinExisting(clickPt))
					{
						_firstClickPoint = _lButtonDownPoint;
						AffectedAreaPrim.AddPoint(_firstClickPoint);
						_selectedObject = clickObj;
						_selectTypes = new TypeIDs(_selectedObject.SketchType);
						GetExistingShapes(_selectedObject);
					}
					break;
				case State.FreeHand:
					// Closing the polygon
					if (_lButtonDownPoint.IsEqual(_firstClickPoint, 762) &&
						poly.Count != 2)
					{
						// A click within 762 of the first point closes the shape. With only the
						// first point placed this means fill, which is allowed only when the
						// surface has no existing areas; otherwise the op still ends, but it stays
						// in FreeHand. A count of 2 is left out of the closing branch, so such a
						// click is handled as an ordinary point.
						if (poly.Count == 1)
						{
							// Fill only when there are no existing shapes
							if (_existingShapes.Count == 0)
							{
								_state = State.Fill;
							}
							return UiCore.EDIT_OP_RET.OPR_DONE;
						}
						else if (poly.Count > 2)
						{
							// Must not intersect existing shape
							if (DoesLineIntersectExisting(poly.LastPoint, _firstClickPoint) ||
								DoesPolyEncloseExisting(poly) ||
								IsSelfIntersecting(poly, new LineSeg(poly.LastPoint, _firstClickPoint)))
							{
								// Do not do anything yet
							}
							else
							{
								return UiCore.EDIT_OP_RET.OPR_DONE;
							}
						}
						else
						{
							return UiCore.EDIT_OP_RET.OPR_ERROR;
						}
					}
					// Continuing to add points (not closing)
					else
					{
						// A new point is rejected if it lies inside an existing area or if the
						// segment from the last point crosses an existing edge. From the third
						// point on, that segment must also not cross the sides already drawn.
						PointD lastPt = poly.LastPoint;
						// Must not equal or intersect existing shape
						if (IsPtWithinExisting(clickPt) ||
							DoesLineIntersectExisting(lastPt, _lButtonDownPoint))
						{
							// Do not add the point
						}
						else if (poly.Count > 2)
						{
							if (!IsSelfIntersecting(poly, new LineSeg(poly.LastPoint, _lButtonDownPoint)))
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
			// Runs after LButtonDown has set _selectedObject, so a release on that same surface
			// passes. A release elsewhere leaves _state unchanged.
			if (!ValidateSelectedObject(info, out PointD clickPt, out Base clickObj))
			{
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}

			switch (_state)
			{
				case State.None:
					// A press and release without moving leaves one point, which starts freehand
					// mode. If the first click was rejected, the polygon is empty and the state
					// stays None.
					if (AffectedAreaPrim.GetPolygon().Count == 1)
					{
						_state = State.FreeHand;
					}
					break;
				case State.Rectangle:
					// Release ends the rectangle drag either way. A rectangle that overlaps
					// existing areas is not stored, so the polygon keeps only the first point.
					Polygon rect = GetRectanglePolygon(_firstClickPoint, clickPt);
					if (IsPtWithinExisting(clickPt) ||
						DoesPolyEncloseExisting(rect) ||
						DoesPolyIntersectExisting(rect))
					{
						// Do not even set the polygon
					}
					else
					{
						AffectedAreaPrim.SetPolygon(rect);
					}
					return UiCore.EDIT_OP_RET.OPR_DONE;
			}

			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			if (!ValidateSelectedObject(info, out PointD clickPt, out Base clickObj))
			{
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}

			PointD currPt = clickPt;

			// Check to see if they have moved the mouse away from the first point
			// If they have, do not allow free hand any more
			if (_state == State.None &&
				!_firstClickPoint.IsError() &&
				!currPt.IsEqual(_firstClickPoint))
			{
				_state = State.Rectangle;
			}

			// Refresh the display once drawing has started
			if (_state != State.None)
			{
				_wc.SendUINotification(UINotification.INVALIDATE);
			}

			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		public override UiCore.EDIT_OP_RET Paint(UIInfo info)
		{
			base.Paint(info);
			DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);

			// The preview follows the cursor only while it is over the selected surface.
			if (!ValidateSelectedObject(info, out PointD clickPt, out Base clickObj))
			{
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}

			switch (_state)
			{
				case State.Rectangle:
					Polygon rect = GetRectanglePolygon(_firstClickPoint, clickPt);

					// These are the same three checks that LButtonUp uses, so the rectangle shows
					// red exactly when releasing would discard it.
					bool isError = IsPtWithinExisting(clickPt);
					isError |= DoesPolyEncloseExisting(rect);
					isError |= DoesPolyIntersectExisting(rect);

					_wc.Engine.SetPenColor(isError ? SysCore.STDCOLOR_RED : SysCore.VALBENIX_COLOR_BLUE);
					_wc.Engine.SetLineWidth(1);

					_wc.Engine.Polygon(rect, RenderFillType.RFT_OUTLINE);

					break;
				case State.FreeHand:
					Polygon poly = AffectedAreaPrim.GetPolygon();
					PointD preClosedPt = poly.LastPoint;
					PointD postClosedPt = clickPt;
					bool isClosing = false;
					// The preview snaps to the first point only when there are more than two
					// points, which is the count LButtonDown needs to close. Example: with points
					// A, B and C and the cursor within 762 of A, the preview runs from C to A and
					// is orange unless it crosses something.
					bool mouseClosed = poly.Count > 2 && _firstClickPoint.IsEqual(clickPt, 762);
					if (mouseClosed)
					{
						postClosedPt = _firstClickPoint;
						isClosing = DoesPolyEncloseExisting(poly);
					}
					// The preview is red when closing would enclose an existing area, when the
					// next point lies inside one, or when the segment crosses an existing edge or
					// a drawn side.
					bool isHighlightedError =
						isClosing ||
						IsPtWithinExisting(postClosedPt) ||
						DoesLineIntersectExisting(preClosedPt, postClosedPt) ||
						IsSelfIntersecting(poly, new LineSeg(preClosedPt, postClosedPt));

					// Paint the lines
					_wc.Engine.SetPenColor(isClosing ? SysCore.STDCOLOR_RED : SysCore.VALBENIX_COLOR_BLUE);
					_wc.Engine.SetLineWidth(1);
					// Draws the sides between consecutive placed points; the segment to the cursor
					// is drawn separately below.
					for (int i = 0; i < poly.Count - 1; i++)
					{
						_wc.Engine.Line(poly.GetSide(i));
					}

					// The highlighted one from the mouse move
					_wc.Engine.SetPenColor(isHighlightedError ? SysCore.STDCOLOR_RED : 
						mouseClosed ? SysCore.STDCOLOR_ORANGE : SysCore.VALBENIX_COLOR_BLUE);
					_wc.Engine.Line(preClosedPt, postClosedPt);

					break;
			}
			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		private bool IsSelfIntersecting(Polygon poly, LineSeg line)
		{
			// Only crossings strictly inside a drawn side count (0 < t < 1). So the new segment
			// touching the last side at its shared end, or touching side 0 at the first point when
			// closing, is not a self-intersection.
			for (int i = 0; i < poly.Count - 1; i++)
			{
				if (poly.GetSide(i).Intersects(line, out PointD intersectPt, true))
				{
					double snapT = poly.GetSide(i).SnapT(intersectPt);
					if (snapT > 0 && snapT < 1)
					{
						return true;
					}
				}
			}
			return false;
		}

		private void GetExistingShapes(Base containingObj)
		{
			// Only areas whose SurfaceID matches the chosen object are collected.
			IEnumerable<AffectedArea> existingAreas =
				containingObj.GetLevel().GetAffectedAreas().Where((area) => area.SurfaceID == containingObj.ID);
			// getting existing shapes needs the culled polygons
			Mat4.GetFlopXYMatrix(AffectedAreaPrim.GetContainerSurfacePlane(containingObj),
				out _flopMatXY, out _invFlopMatXY);

			foreach (AffectedArea area in existingAreas)
			{
				Polygon poly = area.Poly;
				// Each polygon is transformed by _flopMatXY so that the stored shapes and the
				// inputs mapped by the test helpers share one frame.
				poly.Transform(_flopMatXY);
				_existingShapes.Add(poly);
			}
		}

		private bool IsPtWithinExisting(PointD testPt)
		{
			// Returning before the matrix is read keeps this helper usable before
			// GetExistingShapes has run.
			if (_existingShapes.Count == 0)
			{
				return false;
			}
			PointD culledPt = _flopMatXY.Transform(testPt);
			foreach (Polygon existingPoly in _existingShapes)
			{
				if (existingPoly.IsPtInside(culledPt))
				{
					return true;
				}
			}

			return false;
		}

		private bool DoesLineIntersectExisting(PointD pt0, PointD pt1)
		{
			if (_existingShapes.Count == 0)
			{
				return false;
			}
			PointD culledPt0 = _flopMatXY.Transform(pt0);
			PointD culledPt1 = _flopMatXY.Transform(pt1);
			LineSeg testSeg = new LineSeg(culledPt0, culledPt1);

			foreach (Polygon existingPoly in _existingShapes)
			{
				// The loop runs to Count, so the closing side of each existing polygon is tested
				// too.
				for (int i = 0; i < existingPoly.Count; i++)
				{
					if (existingPoly.GetSide(i).IntersectsXY(testSeg)) // Can just intersect, not the existence of intersect point
					{
						return true;
					}
				}
			}

			return false;
		}

		private bool DoesPolyEncloseExisting(Polygon testPoly)
		{
			if (_existingShapes.Count == 0)
			{
				return false;
			}

			// Works on a copy, so the caller's polygon stays in surface coordinates.
			Polygon testPolyCull = new Polygon(testPoly);
			testPolyCull.Transform(_flopMatXY);

			foreach (Polygon existingPoly in _existingShapes)
			{
				// Enclosure is detected when any vertex of an existing shape lies inside the test
				// polygon. This catches an area that sits wholly inside the new shape, which the
				// edge-crossing test would miss.
				for (int i = 0; i < existingPoly.Count; i++)
				{
					PointD pt = existingPoly.GetPoint(i);
					if (testPolyCull.IsPtInside(pt))
					{
						return true;
					}
				}
			}

			return false;
		}

		private bool DoesPolyIntersectExisting(Polygon testPoly)
		{
			// Sides are passed untransformed because DoesLineIntersectExisting maps its own
			// endpoints. With fewer than two points there is no side to test.
			if (_existingShapes.Count == 0 || testPoly.Count < 2)
			{
				return false;
			}
			
			for (int i = 0; i < testPoly.Count; i++)
			{
				LineSeg snap = testPoly.GetSide(i);
				if (DoesLineIntersectExisting(snap.P0, snap.P1))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Selects the object under the cursor
		/// </summary>
		/// <param name="info"></param>
		/// <param name="clickPt"></param>
		/// <param name="clickObject"></param>
		/// <returns>True if the clicked object belongs to a room and is the selected object</returns>
		private bool ValidateSelectedObject(UIInfo info, out PointD clickPt, out Base clickObject)
		{
			// Select
			DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);

			TypeIDs validSelectTypes;
			// Until a surface is chosen, the primitive's valid types are used; after that, only
			// the selected object's type.
			if (_selectedObject == null)
			{
				validSelectTypes = AffectedAreaPrim.GetValidTypes();
			}
			else
			{
				validSelectTypes = _selectTypes;
			}
			if (!Select(info, dp, validSelectTypes, out clickObject, out clickPt))
			{
				return false;
			}

			// True only when the hit object belongs to a room and is the one already selected, so
			// it is false for every click before the first selection.
			return !(GetRoom(clickObject) == null || _selectedObject != clickObject);
		}

		/// <summary>
		/// Get a rectangle polygon spanning the two points
		/// </summary>
		/// <param name="pt1"></param>
		/// <param name="pt2"></param>
		/// <returns></returns>
		private Polygon GetRectanglePolygon(PointD pt1, PointD pt2)
		{
			Polygon rect = null;
			// For walls, each corner keeps the X and Y of one point and takes the height of the
			// other. Example: pt1 (0,0,0) and pt2 (10,0,8) give (0,0,0), (10,0,0), (10,0,8) and
			// (0,0,8).
			if (AffectedAreaPrim.AreaType == AffectedAreaType.Wall)
			{
				PointD vert1 = new PointD(pt1.X, pt1.Y, pt2.Z);
				PointD vert2 = new PointD(pt2.X, pt2.Y, pt1.Z);
				rect = new Polygon(pt1, vert2, pt2, vert1);
			}
			else
			{
				rect = new Polygon(pt1, pt2, pt1);
			}

			return rect;
		}

		private Room GetRoom(Base testObj)
		{
			Room ret = null;
			// A room is found only for wall-type areas whose object is a WallSurface. Any other
			// case returns null, which LButtonDown and ValidateSelectedObject treat as invalid.
			if (AffectedAreaPrim.AreaType == AffectedAreaType.Wall)
			{
				if (testObj is WallSurface surface)
				{
					ret = surface.GetRoom();
				}
			}
			return ret;
		}

		public enum State
		{
			None,
			Rectangle,
			FreeHand,
			Fill
		}
	}
}
