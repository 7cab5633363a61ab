/*
 * Drives a drag that lines up roof wire points with points in the current oblique image, working
 * through a SkyNetPrim built in the constructor and the correspondence it returns for that image.
 * A left button press asks the prim to set up a move and, when a correspondence exists, pushes an
 * undo and records the start and last drag points. Mouse moves and the button release both go
 * through MoveAndUpdateCorrespondencePoints; only the release passes endDrag, which lets grades be
 * updated, and it then commits the prim. The branch taken depends on how many affine point IDs the
 * correspondence holds and whether the moved point is one of them. While the relative slope
 * difference is out of range, a repeating timer shows warning tooltips and Paint draws a colored
 * arrow from the start point to the cursor.
 */
using System;
using System.Collections.Generic;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.Sys;
using static Sketch.UI.Logic.UiCore;

namespace Sketch.UI.Logic
{
    [Serializable]
	class SkyNetCorrespondenceSelectOp : EditOp
	{
		#region data members

		/// <summary>
		/// Identifier sent with every START_TIMER and STOP_TIMER notification and compared in
		/// Timer, so all of these must use this same value.
		/// </summary>
		private const int SLOPE_FINDER_WARNING_TIMER = 1985;
		/// <summary>
		/// A RelativeDifference above this value, or NaN, counts as out of range: Paint draws the
		/// arrow, Timer shows warnings, and in SlopeSetting mode the drag restarts from _startPt.
		/// </summary>
		private const double AVG_SLOPE_RANGE = 0.15;
		private const double SLOPE_YELLOWZONE_RANGE = 0.3;
		/// <summary>
		/// Equals 0.45; DrawTemporaryVerticalVector draws values from SLOPE_YELLOWZONE_RANGE up to
		/// just below this in yellow, and values at or above it in red.
		/// </summary>
		private const double SLOPE_WARNING_RANGE = AVG_SLOPE_RANGE * 3;

		/// <summary>
		/// Both points are filled by ref in SetupCorrespondenceMove; _lastPt then advances to the
		/// cursor after each accepted move, so the next move only applies the new increment.
		/// </summary>
		private PointD _startPt;
		private PointD _lastPt;		
		private readonly RoofWireCorrespondence _correspondence;
		/// <summary>
		/// Face IDs filled by SetupCorrespondenceMove and passed on to CorrespondenceMoveTo during
		/// slope setting.
		/// </summary>
		private SktIDs _selectedFaceIDs;
		/// <summary>
		/// Counts warning timer ticks while out of range; from the 40th tick on, the second message
		/// is shown, and it resets to 0 once the difference is back in range.
		/// </summary>
		private int _showingWarning;
		/// <summary>
		/// Set when the warning timer is first started, so repeated mouse moves do not start it
		/// again.
		/// </summary>
		private bool _timerStart;

		public SelBase SelectPrim {get; private set;}

		#endregion
		#region construction

		public SkyNetCorrespondenceSelectOp(IWorkspaceController wc)
			: base(SKT_OP_ID.OP_SKY_NET_CORRESPONDENCE_SELECT, wc)
		{
			var dispParams = new DisplayParams(0, _wc.GetView(), _wc.Engine);
			//FYI: Sel needs bi-directional reference with EditOp, and will set itself up in constructor
			SelectPrim = new Sel(_wc.GetDoc(), dispParams);
			// Tooltip requests raised by the selector are shown through this op.
			SelectPrim.ShowToolTipEvent += ShowToolTip;

			var skyNet = new SkyNetPrim(_wc.GetDoc(), _wc.GetView());
			// May be null when the current image has no correspondence; Paint, Timer and
			// MoveAndUpdateCorrespondencePoints check for null and skip their work.
			_correspondence = skyNet.GetCorrespondence(_wc.CurrentObliqueImageID);
			if (_correspondence != null)
				skyNet.UpdateRoofWireCorrespondencePointLabels(_correspondence);
			// The base field holds the prim, and every handler casts it back to SkyNetPrim.
			_prim = skyNet;
		}

		#endregion

		#region methods

		public override void Finish()
		{
            _wc.SendUINotification(UINotification.INVALIDATE);
		}

		public override void Abort()
		{
			// Stops the warning timer so no ticks arrive after the op ends, then pops the undo
			// pushed at the button press.
			_wc.SendUINotification(UINotification.STOP_TIMER, SLOPE_FINDER_WARNING_TIMER);
			_wc.PopUndo();
		}

		public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
		{
            // While keyboard entry is active, mouse input is ignored but success keeps the op
            // running.
            if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
                return EDIT_OP_RET.OPR_SUCCESS;

            var pt = info.GetCursorPos(usePtAs);
			var displayParams = new DisplayParams(0, _wc.GetView(), _wc.Engine);

			var skyNet = (_prim as SkyNetPrim);
			// If the prim finds nothing to move, or there is no correspondence, OPR_DONE ends the
			// op and no undo is pushed.
			if (skyNet.SetupMove(displayParams, pt) && _correspondence != null)
			{
				//If we got to this point, we've actually started to drag, so add the Undo
				_wc.AddUndo();
				// A failed setup pops the undo just pushed, so no empty undo step is left behind.
				if (!skyNet.SetupCorrespondenceMove(_correspondence, pt, ref _startPt, ref _lastPt, out _selectedFaceIDs))
				{
					_wc.PopUndo();
					return EDIT_OP_RET.OPR_ERROR;
				}

				return EDIT_OP_RET.OPR_SUCCESS;
			}

			return EDIT_OP_RET.OPR_DONE;
		}

		public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
		{
			// The timer is stopped first, even when keyboard entry then makes the handler return
			// early.
			_wc.SendUINotification(UINotification.STOP_TIMER, SLOPE_FINDER_WARNING_TIMER);

            if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
                return EDIT_OP_RET.OPR_SUCCESS;

            var clickPt = info.GetCursorPos(usePtAs);

			_wc.GetDoc().SetModified(true);
			var slopeAdjust = _wc.IsShiftMode;
			const bool endDrag = true;

			var moveDone = MoveAndUpdateCorrespondencePoints(clickPt, slopeAdjust, endDrag);

			// A rejected final move discards the undo pushed at the press.
			if (!moveDone)
				_wc.PopUndo();

			// The tooltip index advances and the prim commits on every release, whether or not the
			// move succeeded.
			_correspondence.AdvanceToolTipIndex();
			UpdateTipInfo();
			(_prim as SkyNetPrim).CommitChanges();
			_wc.SendUINotification(UINotification.INVALIDATE);
			return EDIT_OP_RET.OPR_DONE;
		}

		public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
		{
            if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
                return EDIT_OP_RET.OPR_SUCCESS;

            var clickPt = info.GetCursorPos(usePtAs);
			var slopeAdjust = _wc.IsShiftMode;
			const bool endDrag = false;

			var moveDone = MoveAndUpdateCorrespondencePoints(clickPt, slopeAdjust, endDrag);

			if (!moveDone)
			{
				// Both paths redraw; only the return value differs, and OPR_ERROR reports that
				// this move was rejected.
				_wc.SendUINotification(UINotification.INVALIDATE_ONLY);
				return EDIT_OP_RET.OPR_ERROR;
			}

			_wc.SendUINotification(UINotification.INVALIDATE_ONLY);
			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override EDIT_OP_RET Paint(UIInfo info)
		{
			var displayParams = new DisplayParams(1, _wc.GetView(), _wc.Engine);
			
			(_prim as SkyNetPrim).Display(displayParams);
			
			// The arrow is drawn only when the moved point is not one of the affine points.
			if (_correspondence != null && 
                !_correspondence.AffinePointIDs.Contains((_prim as SkyNetPrim).MoveIndexPt))
			{
				if (_correspondence.RelativeDifference.GT(AVG_SLOPE_RANGE) || 
                    double.IsNaN(_correspondence.RelativeDifference))
				{
					var clickPt = info.GetCursorPos(PT_USE_TYPE.PT_NORMAL);
					DrawTemporaryVerticalVector(displayParams, clickPt, _correspondence.RelativeDifference);
				}
			}
			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override void AdvanceToolTipIndex()
		{
			_correspondence.AdvanceToolTipIndex();
		}

		/// <summary>
		/// Ticks 0 to 39 show the first message and restart the timer with an interval of 100; from
		/// tick 40 on, the second message repeats at the same interval until the difference is back
		/// in range.
		/// </summary>
		public override EDIT_OP_RET Timer(ushort id)
		{
			if (id == SLOPE_FINDER_WARNING_TIMER)
			{
				if (_correspondence != null && 
                    !_correspondence.AffinePointIDs.Contains((_prim as SkyNetPrim).MoveIndexPt))
				{
					if (_correspondence.RelativeDifference.GT(AVG_SLOPE_RANGE) || 
                        double.IsNaN(_correspondence.RelativeDifference))
					{
						if (_showingWarning < 40)
						{
							var message = RC.GetStr("TIP_INFO_SLOPE_FINDER_CALCULATING_VERT");
							ShowToolTip(message, 1000);
							// Stopping before starting replaces the longer interval set when the
							// timer was first started.
							_wc.SendUINotification(UINotification.STOP_TIMER, SLOPE_FINDER_WARNING_TIMER);
							_wc.SendUINotification(UINotification.START_TIMER, new List<object> { SLOPE_FINDER_WARNING_TIMER, 100 });
							_showingWarning++;
							return EDIT_OP_RET.OPR_SUCCESS;
						}
						else
						{
							var message = RC.GetStr("TIP_INFO_SLOPE_FINDER_CALCULATING_TRY_IMAGE");
							ShowToolTip(message, 1000);
							_wc.SendUINotification(UINotification.STOP_TIMER, SLOPE_FINDER_WARNING_TIMER);
							_wc.SendUINotification(UINotification.START_TIMER, new List<object> { SLOPE_FINDER_WARNING_TIMER, 100 });
							return EDIT_OP_RET.OPR_SUCCESS;
						}
					}
				}
				
				// Reached when the difference is in range, the moved point is an affine point, or
				// there is no correspondence.
				_showingWarning = 0;
				_wc.SendUINotification(UINotification.STOP_TIMER, SLOPE_FINDER_WARNING_TIMER);
				return EDIT_OP_RET.OPR_SUCCESS;
			}
			return EDIT_OP_RET.OPR_NOT_HANDLED;
		}

		/// <summary>
		/// Returns false when there is no correspondence or when a lookup, a transform or a prim
		/// move fails; LButtonUp then pops the undo and MouseMove returns OPR_ERROR.
		/// </summary>
		private bool MoveAndUpdateCorrespondencePoints(PointD clickPt, Boolean slopeAdjust, Boolean endDrag)
		{
			if (_correspondence == null)
				return false;

			// With one affine point being dragged, a translation from _lastPt to the cursor is
			// combined with any existing AffineImageTransform; for example, a last point of
			// (10,10) and a cursor at (12,15) give a translation of (2,5).
			if (_correspondence.AffinePointIDs.Count == 1 && (_prim as SkyNetPrim).MoveIndexPt == _correspondence.AffinePointIDs[0])
			{
				//Once 1 point has been set, working copy of the image points needs to hop around one at a time. Translation transform is fine.
				var vec = PointD.Vector(_lastPt, clickPt);
				var transformMat = new Mat4();
				var workingMat = new Mat4();
				workingMat.Translate(vec);

				if (_correspondence.AffineImageTransform != null)
					Mat4.Multiply(workingMat, _correspondence.AffineImageTransform, transformMat);
				else
					transformMat.Set(workingMat);

				_lastPt = clickPt;

				//Move the image point of 1st correspondence only
				if (!(_prim as SkyNetPrim).TransformRoofWireCorrespondencePointFromRoofWirePoint(clickPt, transformMat, _correspondence.ID, endDrag))
					return false;

				if (endDrag)
					(_prim as SkyNetPrim).UpdateRoofWireCorrespondencePointGrades(_correspondence.ID); //Update the grade for the point being moved
			}
			else if (_correspondence.AffinePointIDs.Count == 2 && ((_prim as SkyNetPrim).MoveIndexPt == _correspondence.AffinePointIDs[1] || (_prim as SkyNetPrim).MoveIndexPt == _correspondence.AffinePointIDs[0]))
			{
				//When moving one correspondence's roof wire or image points, need to retransform the other correspondence's one back.
				//Move the roof wire line to the new point
				var movePoint = (_prim as SkyNetPrim).GetRoofWireCorrespondencePoint((_prim as SkyNetPrim).MoveIndexPt);
				// The moved point takes the cursor as both its current and original position, and
				// its face list is cleared.
				if (movePoint != null)
				{
					movePoint.PointXY = clickPt;
					movePoint.OriginalPointXY = clickPt;
					movePoint.PointXYFace.Clear();
				}

				//Retransform the affine image points based on the new roof wire points
				//Assuming both roof line points are in same line, so first point X coordinate must be the smallest to get correct transform.
				var imagePointFirstCorr = (_prim as SkyNetPrim).GetRoofWireCorrespondencePoint(_correspondence.AffinePointIDs[0]);
				var imagePointSecondCorr = (_prim as SkyNetPrim).GetRoofWireCorrespondencePoint(_correspondence.AffinePointIDs[1]);
				if (imagePointFirstCorr is null || imagePointSecondCorr is null)
					return false;

				var firstRoofWirePoint = imagePointFirstCorr.Parent.IsA(TypeID.RoofWirePoint) ? (RoofWirePoint)imagePointFirstCorr.Parent : null;
				var secondRoofWirePoint = imagePointSecondCorr.Parent.IsA(TypeID.RoofWirePoint) ? (RoofWirePoint)imagePointSecondCorr.Parent : null;
				if (firstRoofWirePoint == null || secondRoofWirePoint == null)
					return false;

				// The affine transform is built from the two roof wire parent positions and their
				// image point positions, so the other correspondence follows the moved one.
				var transformMat = SketchMath.FindAffineTransform(firstRoofWirePoint.PointXY, secondRoofWirePoint.PointXY, imagePointFirstCorr.PointXY, imagePointSecondCorr.PointXY);

				// An invalid matrix stops the move before any image point is transformed.
				if (!Mat4.IsMat4Valid(transformMat))
				{
					return false;
				}

				//Move the image point(s) of the other correspondence
				if (!(_prim as SkyNetPrim).TransformRoofWireCorrespondencePointFromRoofWirePoint(clickPt, transformMat, _correspondence.ID, endDrag))
					return false;

				if (endDrag)
					(_prim as SkyNetPrim).UpdateRoofWireCorrespondencePointGrades(_correspondence.ID); //Update the points' grades
			}
			else if (_correspondence.AffinePointIDs.Count > 2 && ((_prim as SkyNetPrim).MoveIndexPt == _correspondence.AffinePointIDs[0] || (_prim as SkyNetPrim).MoveIndexPt == _correspondence.AffinePointIDs[1] || (_prim as SkyNetPrim).MoveIndexPt == _correspondence.AffinePointIDs[2]))
			{
				// Same steps as the two-point case, using the first three affine IDs; further IDs
				// do not feed the transform.
				var movePoint = (_prim as SkyNetPrim).GetRoofWireCorrespondencePoint((_prim as SkyNetPrim).MoveIndexPt);
				if (movePoint != null)
				{
					movePoint.PointXY = clickPt;
					movePoint.OriginalPointXY = clickPt;
					movePoint.PointXYFace.Clear();
				}

				var imagePointFirstCorr = (_prim as SkyNetPrim).GetRoofWireCorrespondencePoint(_correspondence.AffinePointIDs[0]);
				var imagePointSecondCorr = (_prim as SkyNetPrim).GetRoofWireCorrespondencePoint(_correspondence.AffinePointIDs[1]);
				var imagePointThirdCorr = (_prim as SkyNetPrim).GetRoofWireCorrespondencePoint(_correspondence.AffinePointIDs[2]);
				if (imagePointFirstCorr is null || imagePointSecondCorr is null || imagePointThirdCorr is null)
					return false;

				var firstRoofWirePoint = imagePointFirstCorr.Parent.IsA(TypeID.RoofWirePoint) ? (RoofWirePoint)imagePointFirstCorr.Parent : null;
				var secondRoofWirePoint = imagePointSecondCorr.Parent.IsA(TypeID.RoofWirePoint) ? (RoofWirePoint)imagePointSecondCorr.Parent : null;
				var thirdRoofWirePoint = imagePointThirdCorr.Parent.IsA(TypeID.RoofWirePoint) ? (RoofWirePoint)imagePointThirdCorr.Parent : null;
				if (firstRoofWirePoint is null || secondRoofWirePoint is null || thirdRoofWirePoint is null)
					return false;

				var transformMat = SketchMath.FindAffineTransform(

					//The unmoved parent points
					firstRoofWirePoint.PointXY,
					secondRoofWirePoint.PointXY,
					thirdRoofWirePoint.PointXY,
					//The modified image points
					imagePointFirstCorr.PointXY,
					imagePointSecondCorr.PointXY,
					imagePointThirdCorr.PointXY
				);

				if (!Mat4.IsMat4Valid(transformMat))
				{
					return false;
				}

				//Move the image point(s) of the other correspondence
				(_prim as SkyNetPrim).TransformRoofWireCorrespondencePointFromRoofWirePoint(clickPt, transformMat, _correspondence.ID, endDrag);

				if (endDrag)
					(_prim as SkyNetPrim).UpdateRoofWireCorrespondencePointGrades(_correspondence.ID); //Update all three points' grades
			}
			else
			{
				//Check SkyNetPrim::IsRoofWireCandidate and the SetupMove function for more details.
				if (_correspondence.Mode == CorrespondenceType.SlopeSetting)
				{
					//If dragging the vertical component of a roof wire point, where correspondence has already been updated, need to reset
					if (_correspondence.RelativeDifference.GT(AVG_SLOPE_RANGE) || double.IsNaN(_correspondence.RelativeDifference))
					{
						// Restarting from _startPt makes CorrespondenceMoveTo measure from the
						// start of the drag rather than from the previous point.
						_lastPt = _startPt;
						if (!_timerStart)
						{ //Should start the timer only once if the winner is already vertical correspondence, else will pile up past the timeout due to repeated calls.
							_wc.SendUINotification(UINotification.START_TIMER, new List<object> { SLOPE_FINDER_WARNING_TIMER, 1000 });
							_timerStart = true;
						}
					}

					if (!(_prim as SkyNetPrim).CorrespondenceMoveTo(_lastPt, clickPt, endDrag, _correspondence, slopeAdjust, _selectedFaceIDs))
						return false;

					_lastPt = clickPt;
				}
			}

			return true;
		}

		private void DrawTemporaryVerticalVector(DisplayParams dp, PointD clickPt, double relativeDiff)
		{
			// Red is the default, so NaN, which fails every comparison below, stays red; for
			// example, 0.2 gives lime green, 0.35 yellow and 0.5 red.
			var penColor = SysCore.STDCOLOR_RED;
			if (relativeDiff < SLOPE_WARNING_RANGE && relativeDiff >= SLOPE_YELLOWZONE_RANGE)
				penColor = SysCore.STDCOLOR_YELLOW;
			if (relativeDiff < SLOPE_YELLOWZONE_RANGE && relativeDiff > AVG_SLOPE_RANGE)
				penColor = SysCore.STDCOLOR_LIMEGREEN;

			dp.engine.SetPenColor(penColor);
			dp.engine.SetLineWidth(2);
			dp.engine.SetFillColor(penColor);
			dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
			
			dp.engine.Line(_startPt, clickPt);
			
			//Arrow head
			var arrow = new Polygon();
			// The arrow head sits at the cursor and points along the direction from the start
			// point to the cursor.
			CalcArrowHead(arrow, clickPt, PointD.NormalizedVector(_startPt, clickPt), 190.5);
			dp.engine.Polygon(arrow, RenderFillType.RFT_FILL);
		}

		#endregion
	}
}
