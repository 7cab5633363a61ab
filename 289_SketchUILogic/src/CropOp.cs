using Sketch.Busi;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Data.Res;
using static Sketch.UI.Logic.UiCore.EDIT_OP_RET;
using MT = Sketch.Busi.TypeID;

namespace Sketch.UI.Logic
{
	using static UiCore.PT_USE_TYPE;

	/// <summary>Crop op - used for cropping the oblique images.</summary>
	[Serializable]
	public class CropOp : EditOp
	{
		#region Event Handlers

		/// <summary>The LButtonDown event handler.</summary>
		/// <param name="info">UI information.</param>
		/// <param name="useType">The point use type.</param>
		/// <returns>The edit op return type.</returns>
		/// <remarks>Let's make sure we have an image.</remarks>
		public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE useType)
		{
			// Non-snapping so the crop corner lands exactly where the user clicked instead of
			// jumping to nearby rings, points or walls.
			PointD ptD = info.GetCursorPos(PT_NON_SNAPPING);

			// if no aerial image, do nothing
			DisplayParams dp = new DisplayParams(0U, _wc.GetView(), _wc.Engine);
			// Restrict the hit test to AnnoRectNew so other sketch objects under the cursor cannot
			// become the crop target.
			TypeIDs selTypes = new TypeIDs(new MT[] { MT.AnnoRectNew });
			// A zero-size rectangle at the cursor turns the selection call into a point hit test.
			_wc.SelectPrim.Select(dp, new Rect(ptD, ptD), selTypes);
			Base pPrim = _wc.SelectPrim.GetFirstCandidate();
			// With no candidate, a non-AnnoRectNew hit, or no underlay image, nothing starts and
			// the op stays active so the user can click again.
			if (pPrim == null || !pPrim.IsA(MT.AnnoRectNew) || !((AnnoRectNew)pPrim).HasUnderLayImage)
				return OPR_SUCCESS;

			AnnoRectNew ar = (AnnoRectNew)pPrim;
			// Kept for LButtonUp, which maps the dragged rectangle into this image's pixel space.
			_sketchImage = ar;
			// create the interface here.
			_sketchImage.ASV2Int = _asv2;
			// don't need to using rotated cropping
			if (_sketchImage.UnderLayImageRotation.EQ0())
			{
				// The drag rectangle only starts on an unrotated image; in the other branch
				// _focusRectActive stays false, so the next button-up does nothing.
				StartRect(ptD);
				_focusRectActive = true;
			}
			else // need to rotate back to zero first
			{
				// The payload is a list holding the message text followed by the op ID the
				// OK/Cancel answer is routed to.
				_wc.SendUINotification(UINotification.OK_CANCEL_MESSAGE, new List<object>{ RC.GetStr("WARNING_MSG_RESET_ANNORECT_ROTATION"),
					SKT_OP_ID.OK_CANCEL_ROTATE_TO_ZERO });
			}
			return OPR_SUCCESS;
		}

		/// <summary>The left button up event handler.</summary>
		/// <param name="info">UI information.</param>
		/// <param name="useType">The point use type.</param>
		/// <returns>The edit op return type.</returns>
		public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE useType)
		{
			// Both conditions are required: a button-up without a drag started by LButtonDown
			// falls through to the reset at the end.
			if (info.IsLButtonDown() && _focusRectActive)
			{
				PointD ptD = info.GetCursorPos(PT_NON_SNAPPING);
				Rect fr = EndRect(ptD);
				_focusRectActive = false;

				// The drag may have run in any direction, so the corners are normalised to
				// top-left and bottom-right before measuring.
				PointD a = fr.GetTopLeft();
				PointD b = fr.GetBottomRight();
				var r = new Rect(a, b);
				// Reject rectangles narrower or shorter than MinCropSize, such as an accidental
				// click, without touching the image or the undo stack.
				if (!(r.Height.GE(DimDefs.MinCropSize) && r.Width.GE(DimDefs.MinCropSize)))
				{
					_focusRectActive = false;
					UpdateTipInfo();
					_wc.SendUINotification(UINotification.INVALIDATE);
					return OPR_SUCCESS;
				}

				// The AnnoRectNew now knows what image it's associated with.
				// The AV2 now knows about the AnnoRectNew it's ASV2Int points to.
				// In short, the AnnoRectNew is now out of date and we can't just plug
				// the r into the AnnoRectNew and have the image to evaluate Correctly.
				// Fortunately, we can ask the AnnoRectNew to tell us how the r should
				// be transformed to current coordinates.
				if (_sketchImage == null) // a sanity check
				{
					_focusRectActive = false;
					UpdateTipInfo();
					_wc.SendUINotification(UINotification.INVALIDATE);
					return OPR_SUCCESS;
				}

				// The undo snapshot is taken only after validation passes, so rejected drags do
				// not add undo entries, and before any image or ASV2 state changes.
				_wc.AddUndo();
				// Tells the UI which anno rect was cropped so it can animate it.
				_wc.CroppedAnnoRectID = (long)((Base)_sketchImage).ID;

				int x1, y1, x2, y2;
				if (_sketchImage.UnderLayImageRotation.EQ0())
				{
					_sketchImage.WorldPtToImagePt(a, out x1, out y1);
					_sketchImage.WorldPtToImagePt(b, out x2, out y2);
				}
				else
				{
					// For a rotated image, the world-to-image mapping needs the top-left corner
					// rotated about the image centre by the current rotation.
					PointD c = _sketchImage.CenterPointWorld;
					PointD tl = _sketchImage.TopLeftPoint - c;
					// Rotation is applied to the offset from the centre, then the centre is added
					// back, so the corner turns about the image centre rather than the origin.
					tl = tl.RotateXY(Angle.ToTurnDegrees(_sketchImage.UnderLayImageRotation));
					tl += c;
					_sketchImage.WorldPtToImagePt(a, out x1, out y1, tl, false);
					_sketchImage.WorldPtToImagePt(b, out x2, out y2, tl, false);
				}

				// The source must be set first so that SourceWidth and SourceHeight below describe
				// this underlay image.
				_asv2.SetSource(_sketchImage.UnderLayImageID);

				int imageWidth = _sketchImage.ASV2Int.SourceWidth;
				int imageHeight = _sketchImage.ASV2Int.SourceHeight;

				// keep the bounds within the underlying image.
				if (x1 < 0)
					x1 = 0;
				if (y1 < 0)
					y1 = 0;
				// Clamp to the last valid pixel index; e.g. with a width of 1000, x2 is at most
				// 999.
				if (x2 >= imageWidth)
					x2 = imageWidth - 1;
				if (y2 >= imageHeight)
					y2 = imageHeight - 1;

				// If a corner is still outside the image after clamping, the op ends without
				// running the algorithms.
				if (!_sketchImage.WithinBounds(x1, y1) || !_sketchImage.WithinBounds(x2, y2))
					return OPR_DONE;

				// Now assign the rectangle to the asv2 before loading images so the algorithms will be using the proper bounds.
				_sketchImage.ImageRotationAtGrabCut = _sketchImage.UnderLayImageRotation;
				// Width and height are differences of the clamped corners; e.g. x1 = 10 and x2 =
				// 110 give a width of 100.
				_asv2.GrabCutRect = new IntRectangle(x1, y1, x2 - x1, y2 - y1);
				_asv2.AnnoRect = _sketchImage;
				// Cleared so no earlier result is reused for this new rectangle.
				_asv2.GrabCutField = null;
				// Marks the UI busy before requesting the algorithm run.
				_wc.IsBusy = true;
				_wc.SendSketchMessage(MESSAGE_ID.MSG_USR_UP_LEVEL_2); // cause the algorithims to be run on the images we've loaded.
				_wc.SendUINotification(UINotification.INVALIDATE);
				return OPR_SUCCESS;
			}

			// forget it, nothing in the rect.
			_focusRectActive = false;
			UpdateTipInfo();
			_wc.SendUINotification(UINotification.INVALIDATE);
			return OPR_SUCCESS;
		}

		/// <summary>The mouse move event handler.</summary>
		/// <param name="info">UI information.</param>
		/// <param name="useType">The point use type.</param>
		/// <returns>Returns that the mouse move gesture was handled.</returns>
		public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE useType)
		{
			// INVALIDATE_ONLY redraws the rubber-band rectangle on every move without notifying
			// the other UIs.
			_wc.SendUINotification(UINotification.INVALIDATE_ONLY);
			return OPR_SUCCESS;
		}

		/// <summary>The finish edit op event handler.</summary>
		public override void Finish()
		{
			// to clear the drawing of the focus rect.
			_wc.SendUINotification(UINotification.INVALIDATE);
		}

		#endregion Event Handlers
	}
}
