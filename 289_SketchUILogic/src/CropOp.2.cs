/*
 * Implements a crop step over an aerial underlay image. Pressing on an image rectangle whose
 * underlay rotation is zero starts a drag rectangle. Releasing converts that rectangle to clamped
 * image pixels, hands it to the aerial sketch interface and sends a message to start GrabCut. When
 * the interface raises its completion event, the busy flag clears and auto-rotate runs.
 * Auto-rotate builds a set of candidate angles once, then moves to the next angle on each
 * completion or Return key press. Each move rotates the rectangle by the difference from the last
 * angle, and Paint draws the matching lines in blue.
 */
using System;
using System.Collections.Generic;
using Sketch.Busi;
using Sketch.Sys;
using static Sketch.UI.Logic.UiCore;
using Sketch.Data.Res;
using Sketch.Busi.Data;
using Sketch.Interface.Extras;
using Sketch.Interface;
using Sketch.CoreEnumerations;

namespace Sketch.UI.Logic {

	[Serializable]
	public class CropOp : EditOp {

		public enum WorkflowType {
			Original,
			Segmenter
		}

		/// <summary>
		/// Interface given at construction; the constructor subscribes OnGrabCutComplete to its
		/// completion event, and the release handler fills in the crop rectangle and target.
		/// </summary>
		readonly AerialSketchInterface _asv2;
		#region GrabCut focus area rect

		/// <summary>
		/// True only between a press that started a rectangle and the next release; Paint draws the
		/// drag rectangle only while it is set.
		/// </summary>
		bool _focusRectActive = false;
		private AnnoRectNew _sketchImage = null;

		#endregion

		private ASV2RotateImage _asv2rotate = null; // 090318 use automatic grabcut rotation.
		/// <summary>
		/// Index into the rotator's angle list. DoAutoRotate increments it before reading, so it is
		/// seeded one below the angle wanted first.
		/// </summary>
		private int _asv2CurLineIdx = 1;
		/// <summary>
		/// Last angle applied. Each step rotates by the difference from it, so the rectangle ends
		/// up at the new angle rather than at the sum of all the angles.
		/// </summary>
		private double _prevAutoRotateAngle = 0.0f;
		/// <summary>
		/// Lines for the current angle, drawn by Paint; null or empty draws nothing.
		/// </summary>
		private List<LineSeg> _asv2RotateLines = null;
		
		public CropOp(IWorkspaceController wc, AerialSketchInterface asv2) : base(SKT_OP_ID.OP_SKY_NET_CROP, wc) {
			_asv2 = asv2;
			_asv2.GrabCutCompleteEvent += OnGrabCutComplete;
		}

		public override EDIT_OP_RET Paint(UIInfo info) {
			DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
			if (_focusRectActive) {
				PointD p;
				p = info.GetCursorPos(PT_USE_TYPE.PT_NON_SNAPPING);
				DrawRect(dp, p);
			}
			
			DrawCrossHair(info, _wc.Engine);
			if (_asv2RotateLines != null && _asv2RotateLines.Count > 0) {
				dp.engine.SetPenColor(SysCore.STDCOLOR_BLUE);
				dp.engine.SetFillColor(SysCore.STDCOLOR_BLUE);
				dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
				dp.engine.SetLineWidth(2);

				foreach (LineSeg curLine in _asv2RotateLines) {
					dp.engine.Line(curLine);
				}
			}

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE useType) {
			PointD p;
			p = info.GetCursorPos(PT_USE_TYPE.PT_NON_SNAPPING);
			DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
			TypeIDs ids = new TypeIDs(TypeID.AnnoRectNew);
			bool is_picked = _wc.SelectPrim.Select(dp, new Rect(p, p), ids);
			Base pickedObj = _wc.SelectPrim.GetFirstCandidate();
			// Only a rectangle that carries an underlay image can be cropped; a click anywhere
			// else does nothing.
			if (pickedObj != null && pickedObj.IsA(TypeID.AnnoRectNew) && ((AnnoRectNew)pickedObj).HasUnderLayImage) {
				AnnoRectNew annoRect = (AnnoRectNew)pickedObj;
				_sketchImage = annoRect;
				_sketchImage.ASV2Int = _asv2;
				// A rotated image does not start a crop; instead an OK/Cancel notification is sent
				// with a warning and this op's id.
				if (_sketchImage.UnderLayImageRotation.EQ(0.0d)) {
					StartRect(p);
					_focusRectActive = true;
				} else {
					_wc.SendUINotification(UINotification.OK_CANCEL_MESSAGE, new List<object>() { RC.GetStr("WARNING_MSG_RESET_ANNORECT_ROTATION"), SKT_OP_ID.OP_SKY_NET_CROP });
				}
			}
			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE useType) {
			// Ignored unless the button is still reported down and a rectangle was started by
			// LButtonDown.
			if (info.IsLButtonDown() && _focusRectActive) {
				PointD p;
				p = info.GetCursorPos(PT_USE_TYPE.PT_NON_SNAPPING);
				Rect r = EndRect(p);
				_focusRectActive = false;
				PointD sr1 = r.GetTopLeft();
				PointD sr2 = r.GetBottomRight();
				Sketch.Sys.Rect rr = new Sketch.Sys.Rect(sr1, sr2);
				// Both sides must be at least MinCropSize in world units; a smaller drag falls
				// through to the reset below without cropping.
				if (SktMath.DoubleGE(rr.Height, DimDefs.MinCropSize) && SktMath.DoubleGE(rr.Width, DimDefs.MinCropSize) && _sketchImage != null) {
					_wc.AddUndo();

					_wc.CroppedAnnoRectID = (long)_sketchImage.ID;

					int x, y, x2, y2;
					// When rotated, the top-left corner is turned about the image centre by the
					// rotation. That turned corner is then passed as the origin for the
					// world-to-pixel mapping.
					if (SktMath.DoubleEQ(_sketchImage.UnderLayImageRotation, 0)) {
						_sketchImage.WorldPtToImagePt(sr1, out x, out y);
						_sketchImage.WorldPtToImagePt(sr2, out x2, out y2);
					} else {
						PointD topleftpt2 = _sketchImage.TopLeftPoint;
						PointD currentCenterPointWorld2 = _sketchImage.CenterPointWorld;
						topleftpt2 = topleftpt2 - currentCenterPointWorld2;
						topleftpt2 = topleftpt2.RotateXY(_sketchImage.UnderLayImageRotation.ToTurnDegrees());
						topleftpt2 = topleftpt2 + currentCenterPointWorld2;
						_sketchImage.WorldPtToImagePt(sr1, out x, out y, topleftpt2, false);
						_sketchImage.WorldPtToImagePt(sr2, out x2, out y2, topleftpt2, false);
					}
					_asv2.SetSource(_sketchImage.UnderLayImageID);
					int imgWidth = _sketchImage.ASV2Int.SourceWidth;
					int imgHeight = _sketchImage.ASV2Int.SourceHeight;
					// Clamps to the image. For example, x = -5 becomes 0, and x2 = 1030 on a
					// 1024-wide image becomes 1023.
					if (x < 0) x = 0; if (y < 0) y = 0;
					if (x2 >= imgWidth) x2 = imgWidth - 1; if (y2 >= imgHeight) y2 = imgHeight - 1;

					// If the corners are still out of bounds after clamping, the op returns
					// without starting GrabCut, although the undo step and cropped id are already
					// set.
					if (!_sketchImage.WithinBounds(x, y) || !_sketchImage.WithinBounds(x2, y2)) {
						return EDIT_OP_RET.OPR_DONE;
					}

					// Keeps the rotation in force when the cut was taken.
					_sketchImage.ImageRotationAtGrabCut = _sketchImage.UnderLayImageRotation;
					// Width and height come from the corner difference; x = 10 and x2 = 110 give a
					// width of 100.
					_asv2.GrabCutRect = new IntRectangle(x, y, x2 - x, y2 - y);
					_asv2.AnnoRect = _sketchImage;
					// DoAutoRotate builds a rotator only when GrabCutField is non-null; here it is
					// cleared before the new cut.
					_asv2.GrabCutField = null;

					// Stays busy until OnGrabCutComplete clears it.
					_wc.IsBusy = true;
					_wc.SendSketchMessage(MESSAGE_ID.ASV2_START_GRAB_CUT);
					_wc.SendUINotification(UINotification.INVALIDATE);
					return EDIT_OP_RET.OPR_SUCCESS;
				}
			}
			// Every path that does not start a cut ends the drag and refreshes the tip and view.
			_focusRectActive = false;
			UpdateTipInfo();
			_wc.SendUINotification(UINotification.INVALIDATE);

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		private void OnGrabCutComplete(object obj, EventArgs e) {
			_wc.IsBusy = false;
			DoAutoRotate();
			Document document = _wc.GetDoc();
			document.SetModified(true);
		}

		public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE useType) {
			
			// Repaints on every move so the crosshair and drag rectangle follow the cursor.
			_wc.SendUINotification(UINotification.INVALIDATE_ONLY);

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override EDIT_OP_RET SetPointer(UIInfo info) {
			_cursorID = 146;
			_wc.SendUINotification(UINotification.SET_CURSOR, _cursorID);
			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg) {
			// In crop mode, Return steps to the next candidate angle once the crop is done.
			if (msg == MESSAGE_ID.KEY_RETURN_KEY && _wc.IsModeOn(MESSAGE_ID.SKE_SKYNET_CROP) && _wc.IsCropDone) {
				DoAutoRotate();
				return EDIT_OP_RET.OPR_SUCCESS;
			}
			return base.HandleSpecialKeyDownMessages(info, msg);
		}

		public override void Finish() {
			_wc.SendUINotification(UINotification.INVALIDATE);
		}

        /// <summary>
        /// Returns a single tip, chosen by whether the crop is done, at index 0; it is empty
        /// outside crop mode.
        /// </summary>
        public override List<string> GetTipInfo(out int currentIndex) {
			string strTip = "";
			if(_wc.IsModeOn(MESSAGE_ID.SKE_SKYNET_CROP)) {
				if(_wc.IsCropDone) {
					strTip = RC.GetStr("TIP_INFO_CROP_OP_TAB");
				} else {
					strTip = RC.GetStr("TIP_INFO_CROP_OP_CROP");
				}
			}

			currentIndex = 0;

			List<string> res = new List<string>() {
				strTip
			};

			return res;
		}

		/// <summary>
		/// Truncates the segment's endpoints to whole pixels. When addRectOffset is set, it shifts
		/// them by the GrabCut rectangle's top-left, then maps both to world space. For example, P0
		/// (3.7, 2.2) with a rectangle at left 10, top 20 becomes pixel (13, 22).
		/// </summary>
		public static LineSeg GetWorldPointsLineSeg(AerialSketchInterface aerialSketch, 
			AnnoRectNew annoRect, LineSeg currentRotateLine, bool addRectOffset)
		{
			PointD p1 = currentRotateLine.P0;
			PointD p2 = currentRotateLine.P1;
			IntPoint topLeftImageCoord = new IntPoint((int)p1.X, (int)p1.Y);
			IntPoint bottomRightImageCoord = new IntPoint((int)p2.X, (int)p2.Y);
			// offset from the top left of aerial annorect, and the top left of underlay image
			if (addRectOffset) {
				int rollMinVal1 = topLeftImageCoord.X + aerialSketch.GrabCutRect.Left;
				int pitchMinVal1 = topLeftImageCoord.Y + aerialSketch.GrabCutRect.Top;
				int rollMinVal2 = bottomRightImageCoord.X + aerialSketch.GrabCutRect.Left;
				int pitchMinVal2 = bottomRightImageCoord.Y + aerialSketch.GrabCutRect.Top;
				topLeftImageCoord = new IntPoint(rollMinVal1, pitchMinVal1);
				bottomRightImageCoord = new IntPoint(rollMinVal2, pitchMinVal2);
			}

			PointD imageTopLeftWorld = annoRect.ImagePtToWorldPt(topLeftImageCoord.X, topLeftImageCoord.Y);
			PointD imageBottomRightWorld = annoRect.ImagePtToWorldPt(bottomRightImageCoord.X, bottomRightImageCoord.Y);

			LineSeg currentLineWorld = new LineSeg(imageTopLeftWorld, imageBottomRightWorld);
			return currentLineWorld;
		}
		
		public void DoAutoRotate()
		{
			// The rotator is built lazily on the first call and nothing here resets it, so later
			// calls only step through its angles.
			if (_asv2rotate == null) {
				AnnoRectNew aerialAnnoRect = _wc.GetAerialWorkingAnnoRect();
				_asv2RotateLines = null;
				if (aerialAnnoRect != null && aerialAnnoRect.ASV2Int != null) {
					AerialSketchInterface aerialSketch = aerialAnnoRect.ASV2Int as AerialSketchInterface;
					if (aerialSketch != null && aerialSketch.GrabCutField != null) {
						// This is the first rotation
						_asv2rotate = new ASV2RotateImage(aerialSketch, aerialAnnoRect.UnderLayImageSkuPerPixelX);

						// Start with line closest to highest weight
						double maxWeight = double.MinValue;
						// Starts at the highest weight, and the first index wins a tie.
						int maxWeightIdx = 0;
						for (int i1 = 0; i1 < _asv2rotate.Weights.Count; i1++) {
							if (_asv2rotate.Weights[i1] > maxWeight) {
								maxWeight = _asv2rotate.Weights[i1];
								maxWeightIdx = i1;
							}
						}

						// One less because of the increment below; a best index of 2 becomes 1
						// here, then 2 again. A best index of 0 gives -1, then 0.
						_asv2CurLineIdx = maxWeightIdx - 1;
						_sketchImage = aerialAnnoRect;
					}
				}
			}

			if (_asv2rotate != null) {
				List<double> angles = _asv2rotate.Angles;

				// do the rotation
				_asv2CurLineIdx++;

				// Avoid Index out of Range exception
				if (_asv2CurLineIdx >= angles.Count) {
					// Wraps around; with three angles, index 3 goes back to 0.
					_asv2CurLineIdx = 0;
				}

				if (_asv2CurLineIdx >= 0) {
					// A single angle of zero means there is nothing to rotate, so no lines are
					// drawn and the rectangle is not turned.
					if (angles.Count != 1 || !SktMath.DoubleEQ(angles[0], 0.0d)) {
						_asv2RotateLines = _asv2rotate.GetLinesAtAngle(_asv2CurLineIdx, true);
						// Example: a previous angle of 10 and a new angle of 25 rotate the
						// rectangle by 15.
						double rotationDiff = angles[_asv2CurLineIdx] - this._prevAutoRotateAngle;
						_prevAutoRotateAngle = angles[_asv2CurLineIdx];

						((AerialSketchInterface)_sketchImage.ASV2Int).SetGrabCutRotationAngle(angles[_asv2CurLineIdx].ToTurnDegrees());

						((AerialSketchInterface)_sketchImage.ASV2Int).RotateAnnoRect(rotationDiff.ToTurnDegrees());
						
						// Repaints so the new lines and rotation show, then marks the document
						// changed.
						_wc.SendUINotification(UINotification.INVALIDATE);

						Document doc = _wc.GetDoc();
						doc.SetModified(true);
					}
				} else {
					_asv2RotateLines = null;
				}
			}
		}
	}

}
