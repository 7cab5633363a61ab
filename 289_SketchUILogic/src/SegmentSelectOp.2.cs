/*
 * Lets the user pick which image segments of the aerial working rectangle form the roof, then
 * turns that choice into a perimeter outline and a dominant rotation line. On construction the
 * cropped image is blurred. The blur callback starts the segmenter, and its completion builds
 * world polygons for each segment, preselects the best-colour segments, finds rotation lines and
 * computes the first perimeter. Hover and drag highlight segments, a left release adds them to or
 * removes them from the roof set, and wheel or menu messages change kink sizes; each change
 * rebuilds the rotation lines and the perimeter. Finish writes the perimeter into the roof
 * wireframe and the rectangle.
 */
namespace Sketch.UI.Logic
{
	using System;
	using System.Collections.Generic;

	using Busi;
	using Data.Res;
	using Interface;
	using Interface.Extras;
	using Sys;

	/// <summary>
	/// World and segment-image coordinates are linked through the working rectangle's rotation, the
	/// crop rectangle's origin and _scale; GetImagePoint and CreateSegmentPolys invert each other
	/// along that chain. The key, mouse and Finish handlers call UpdatePerimeter, which uses the
	/// _perimeterFinder created only in OnSegmenterInitialized, so they need the segmenter to have
	/// finished first.
	/// </summary>
	[Serializable]
	public class SegmentSelectOp : EditOp
	{
		#region Member Variables

		/// <summary>
		/// Used by OnPerimeterComplete to post the busy-flag reset and the repaint onto the UI
		/// thread.
		/// </summary>
		private readonly System.Windows.Threading.Dispatcher _uiDispatcher;
		/// <summary>
		/// Segments keyed by segment id; DrawSegments looks them up by SegmentId, so each key must
		/// match its segment's id. Null until OnSegmenterInitialized.
		/// </summary>
		private Dictionary<int, ImageSegment> _segments;
		private const double SearchRadiusInFeet = 3;
		public bool IgnoreOnCommit { get; set; }
		private readonly AerialSketchInterface _aerialSketch;
		private readonly RoofWireFrame _roofWireFrame;
		private readonly AnnoRectNew _annoRect;
		/// <summary>
		/// Index into _rotateLines of the line that sets NewFlowRotateAngle; reset to 0 whenever
		/// the lines are rebuilt.
		/// </summary>
		private int _selectedRotationLineIndex;
		/// <summary>
		/// Candidate rotation lines in segment-image coordinates, sorted longest first; Paint
		/// converts a copy to world coordinates. In manual mode the list holds only the user's
		/// line.
		/// </summary>
		private List<LineSeg> _rotateLines;
		/// <summary>
		/// Whether a left release adds the highlighted segments to the roof set or removes them;
		/// fixed by the first segment highlighted in a gesture.
		/// </summary>
		private bool _isAdding;
		private const double InitialKinkLengthInFeet = 3;
		/// <summary>
		/// With the left button up this holds at most the segment under the cursor; a drag with the
		/// button down accumulates ids.
		/// </summary>
		private readonly HashSet<int> _highlightedIds;
		private List<LineSeg> _perimeter;
		private ASV2PerimeterFinder _perimeterFinder;
		/// <summary>
		/// Kinks are in segment-image pixels: _perimeterKink reaches the perimeter finder through
		/// PerimeterKink, and _rotateKink goes to BoundaryFinder.GetRotationLines.
		/// </summary>
		private double _perimeterKink;
		private double _rotateKink;
		/// <summary>The smallest kink and the big kink step, 1524 mm (5 ft). AerialSketchInterface has both
		/// at 1 ft beside a 3 ft default, 20 ft maximum and 0.25 ft small step; this op's other kink
		/// values (4572, 30480, 381 mm) are those five times over.</summary>
		private const double CTRL_SHIFT_DELTA = 1524.0;
		private double _minKink;
		private double _maxKink;
		private double _smallKinkIncrement;
		private double _bigKinkIncrement;
		/// <summary>
		/// Set when pixel spacing is below 381; segment-side image offsets are then original
		/// offsets times _scale. For example, spacing 190.5 gives 0.5, so offset 200 becomes 100.
		/// </summary>
		private readonly bool _scaled;
		private readonly double _scale;
		/// <summary>
		/// True once the user has drawn the rotation line: _manualRotateLine keeps it in world
		/// coordinates for painting, and _rotateLines keeps an image-space copy.
		/// </summary>
		private bool _isRotateManual;
		private LineSeg _manualRotateLine;

		#endregion

		#region Public Functions

		public override UiCore.EDIT_OP_RET Paint(UIInfo info)
		{
			DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
			if (_wc.IsAltMode)
			{
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}

			// draw image segments
			dp.engine.SetFillStyle(RenderFillStyle.RFS_SOLID);
			DrawSegments(dp, true);
			DrawPerimeter(dp);

			if (_rotateLines != null)
			{
				dp.engine.SetPenColor(SysCore.STDCOLOR_YELLOW);
				dp.engine.SetFillColor(SysCore.STDCOLOR_YELLOW);
				dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
				dp.engine.SetLineWidth(2.0);

				PointD sPt = PointD.Origin;
				PointD ePt = PointD.Origin;
				bool hasRotateLine = false;

				if (_isRotateManual == false)
				{
					// A copy is transformed, so _rotateLines stays in image coordinates for
					// cycling and recomputation.
					List<LineSeg> rotateLines = new List<LineSeg>(_rotateLines);
					for (int i = 0; i < rotateLines.Count; i++)
					{
						LineSeg transformedCecilline = CropOp.GetWorldPointsLineSeg(_aerialSketch, _annoRect, rotateLines[i], false);
						rotateLines[i] = transformedCecilline;
					}

					// Applies the same ScaleLines step that UpdatePerimeter applies to the
					// perimeter, so both line sets share one scale.
					if (_scaled)
					{
						_aerialSketch.ScaleLines(rotateLines);
					}

					for (int i = 0; i < rotateLines.Count; i++)
					{
						LineSeg rotateLine = rotateLines[i];
						// Unselected lines are drawn here in yellow; the selected one is drawn
						// afterwards in its own style.
						if (i == _selectedRotationLineIndex)
						{
							sPt = rotateLine.P0;
							ePt = rotateLine.P1;
							hasRotateLine = true;
						}
						else
						{
							dp.engine.Line(rotateLine);
						}
					}
				}
				else
				{
					// A manual line is already in world coordinates, so it is neither transformed
					// nor scaled.
					sPt = _manualRotateLine.P0;
					ePt = _manualRotateLine.P1;
					hasRotateLine = true;
				}

				if (hasRotateLine)
				{
					// Above 5 degrees in magnitude the selected line uses RotateOp's ortho
					// drawing; at or below 5 degrees it is a plain blue line.
					if (Math.Abs(_aerialSketch.NewFlowRotateAngle) > 5.0)
					{
						RotateOp.DrawOrthoLine(dp, sPt, ePt);
					}
					else
					{
						dp.engine.SetPenColor(SysCore.STDCOLOR_BLUE);
						dp.engine.SetFillColor(SysCore.STDCOLOR_BLUE);
						dp.engine.Line(sPt, ePt);
					}
				}
			}

			if (_highlightedIds.Count > 0)
			{
				_wc.SendUINotification(UINotification.SHOW_SCOPE_TOOL_TIP);
			}
			else
			{
				_wc.SendUINotification(UINotification.HIDE_SCOPE_TOOL_TIP);
			}

			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		public void DrawSegments(DisplayParams dp, bool drawHighlightedSegments)
		{
			if (_segments != null && _segments.Count > 0)
			{
				foreach (var segment in _segments.Values)
				{
					var id = segment.SegmentId;
					// Highlighted segments are drawn at alpha 150 and the rest at 70; with
					// drawHighlightedSegments false, every segment uses 70 and its membership
					// colour.
					bool highlight = drawHighlightedSegments && _highlightedIds.Contains(id);
					dp.engine.SetFillAlpha(highlight ? 150 : 70);

					int color;
					// With two or more segments highlighted, each shows the pending action: green
					// to add, red to remove. A single highlighted segment keeps its membership
					// colour.
					if (highlight && _highlightedIds.Count > 1)
					{
						color = _isAdding ? SysCore.STDCOLOR_GREEN : SysCore.STDCOLOR_RED;
					}
					else if (_aerialSketch.RoofSegmentIdsContainsId(id))
					{
						color = SysCore.STDCOLOR_GREEN;
					}
					else
					{
						color = SysCore.STDCOLOR_RED;
					}

					dp.engine.SetFillColor(color);
					dp.engine.Polygon(_segments[id].SegmentPoly, RenderFillType.RFT_BOTH);
				}
			}
		}

		public void DrawPerimeter(DisplayParams dp)
		{
			if (_perimeter != null)
			{
				// Opaque, dark green, dashed and 4 wide; nothing is drawn before the first
				// perimeter exists.
				dp.engine.SetFillAlpha(255);
				dp.engine.SetPenColor(SysCore.STDCOLOR_DARKGREEN);
				dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
				dp.engine.SetLineWidth(4.0);

				foreach (LineSeg line in _perimeter)
				{
					dp.engine.Line(line);
				}
			}
		}

		public override UiCore.EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
		{
			bool update = false;
			bool small = _wc.IsShiftMode;
			switch (msg)
			{
				// Reorients the perimeter to the next line's angle without rebuilding the rotation
				// lines.
				case MESSAGE_ID.SKM_RBUTTONDBLCLK:
					// cycle through rotation lines
					_selectedRotationLineIndex = SktMathExt.Circ(_selectedRotationLineIndex + 1, _rotateLines.Count);

					// Only an index inside _rotateLines changes the angle.
					if (-1 != _selectedRotationLineIndex && _rotateLines.Count > _selectedRotationLineIndex)
					{
						_aerialSketch.NewFlowRotateAngle =
							(float) _rotateLines[_selectedRotationLineIndex].GetVectorXY().Angle360;

						_wc.SendUINotification(UINotification.INVALIDATE_ONLY);
						UpdatePerimeter(false);
					}

					return UiCore.EDIT_OP_RET.OPR_SUCCESS;

				// The wheel changes the perimeter kink and the two menu messages change the rotate
				// kink; Shift selects the small step. When scaled, the steps are 1 and 4 pixels.
				case MESSAGE_ID.SKM_WHEELUP:
					_perimeterKink += small ? _smallKinkIncrement : _bigKinkIncrement;
					update = true;
					break;
				case MESSAGE_ID.SKM_WHEELDOWN:
					_perimeterKink -= small ? _smallKinkIncrement : _bigKinkIncrement;
					update = true;
					break;
				case MESSAGE_ID.SKM_MENUSELECT:
					_rotateKink -= small ? _smallKinkIncrement : _bigKinkIncrement;
					update = true;
					break;
				case MESSAGE_ID.SKM_MENUCHAR:
					_rotateKink += small ? _smallKinkIncrement : _bigKinkIncrement;
					update = true;
					break;
			}

			// Both kinks are clamped to [_minKink, _maxKink]; when scaled this is 4 to 80, so two
			// big wheel-down steps from the default 12 reach 4.
			if (update)
			{
				if (_perimeterKink < _minKink)
				{
					_perimeterKink = _minKink;
				}

				if (_perimeterKink > _maxKink)
				{
					_perimeterKink = _maxKink;
				}

				if (_rotateKink < _minKink)
				{
					_rotateKink = _minKink;
				}

				if (_rotateKink > _maxKink)
				{
					_rotateKink = _maxKink;
				}

				_aerialSketch.PerimeterKink = _perimeterKink;

				// Rotation lines depend on _rotateKink and the perimeter depends on the kink just
				// stored, so both are rebuilt. SetRotateLine also reselects the longest line,
				// which drops a line chosen by cycling.
				SetRotateLine();
				UpdatePerimeter(false);

				_wc.SendUINotification(UINotification.INVALIDATE_ONLY);
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}
			else
			{
				// Any other key refreshes the highlight, cursor and tool tip for the current
				// position before the base class handles it.
				SetPointer(info);
				MouseMove(info);
			}

			return base.HandleSpecialKeyDownMessages(info, msg);
		}

		public override UiCore.EDIT_OP_RET HandleSpecialKeyUpMessages(UIInfo info, MESSAGE_ID msg)
		{
			// A key release repaints outside alt mode and is always reported as handled.
			if (!_wc.IsAltMode)
			{
				_wc.SendUINotification(UINotification.INVALIDATE_ONLY);
			}

			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			// The text follows the pending action: one segment shows include or exclude from its
			// current membership, and several show add-all or exclude-all from _isAdding.
			if (_highlightedIds.Count > 0)
			{
				_wc.SendUINotification(UINotification.CLEAR_SCOPE_TOOL_TIP, new List<object> { (object) true, (object) true });
				string text = string.Empty;
				if (_highlightedIds.Count > 0)
				{
					if (_highlightedIds.Count == 1)
					{
						// Reads the only element of the one-element set.
						foreach (int key in _highlightedIds)
						{
							text = RC.GetStr(_aerialSketch.RoofSegmentIdsContainsId(key)
								? "TOOL_TIP_IMAGE_SEGMENTER_EXCLUDE"
								: "TOOL_TIP_IMAGE_SEGMENTER_INCLUDE");
						}
					}
					else if (_isAdding)
					{
						text = RC.GetStr("TOOL_TIP_IMAGE_SEGMENTER_ADD_ALL");
					}
					else
					{
						text = RC.GetStr("TOOL_TIP_IMAGE_SEGMENTER_EXCLUDE_ALL");
					}
				}
				else
				{
					text = RC.GetStr("TOOL_TIP_IMAGE_SEGMENTER_ADD");
				}
				_wc.SendUINotification(UINotification.ADD_SCOPE_TOOL_TIP_LINE, new List<object> { (object) text, (object) true, (object) false, (object) 0, (object) 0 });
			}

			// Paint and focus are requested on every move, whether or not anything is highlighted.
			_wc.SendUINotification(UINotification.PAINT);
			_wc.SendUINotification(UINotification.FOCUS);

			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			// A release while the right or middle button is held is ignored.
			if (!info.IsLButtonDown())
			{
				if (info.IsRButtonDown() || info.IsMButtonDown())
				{
					return UiCore.EDIT_OP_RET.OPR_SUCCESS;
				}
			}

			UiCore.EDIT_OP_RET ret;
			PointD currentPoint;
			// Only a release over the working rectangle changes the roof set; otherwise
			// IsAnnoRectValid's code is returned.
			var valid = IsAnnoRectValid(info, out ret, out currentPoint);
			if (!valid)
			{
				return ret;
			}

			// Every highlighted segment gets the one action chosen by the first: dragging from a
			// roof segment across two others applies remove to all three.
			if (_isAdding)
			{
				foreach (int id in _highlightedIds)
				{
					_aerialSketch.AddSegmentIdToRoofSegmentIds(id);
				}
			}
			else
			{
				foreach (int id in _highlightedIds)
				{
					_aerialSketch.RemoveSegmentIdFromRoofSegmentIds(id);
				}
			}

			SetRotateLine();
			UpdatePerimeter(false);

			_wc.SendUINotification(UINotification.INVALIDATE_ONLY);
			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		public override UiCore.EDIT_OP_RET SetPointer(UIInfo info)
		{
			UiCore.EDIT_OP_RET ret;
			PointD currentPoint;
			var valid = IsAnnoRectValid(info, out ret, out currentPoint);
			if (!valid)
			{
				return ret;
			}

			// Without the left button, the highlight restarts from the segment under the cursor;
			// while it is held, segments crossed by the drag keep adding up.
			if (!info.IsLButtonDown())
			{
				_highlightedIds.Clear();
			}

			int x, y;
			// GetSegmentContainingPointIndex expects segment-image coordinates, so the cursor is
			// first mapped through rotation, crop and scale.
			GetImagePoint(currentPoint, out x, out y);

			var segmentId = _aerialSketch.GetSegmentContainingPointIndex(x, y);
			// Ids -1 and 0 highlight nothing.
			if (segmentId != -1 && segmentId != 0)
			{
				_highlightedIds.Add(segmentId);
				// The first segment of a gesture sets the action: add if it is not yet in the roof
				// set, remove if it is.
				if (_highlightedIds.Count == 1)
				{
					_isAdding = !_aerialSketch.RoofSegmentIdsContainsId(segmentId);
				}
			}

			RC.SketchCursors cursor;
			if (_highlightedIds.Count == 0)
			{
				cursor = RC.SketchCursors.ARROW;
			}
			else
			{
				cursor = RC.SketchCursors.CROSSHAIR;
			}

			_wc.SendUINotification(UINotification.SET_CURSOR, (int) cursor);

			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		/// <summary>
		/// Returns true, with OPR_NOT_HANDLED, only when the first rectangle hit under the cursor
		/// is this op's working rectangle. Null info, or a rectangle hit that is not an
		/// AnnoRectNew, gives OPR_ERROR. No hit or a different rectangle gives OPR_SUCCESS, which
		/// callers return without acting.
		/// </summary>
		private bool IsAnnoRectValid(UIInfo info, out UiCore.EDIT_OP_RET rc, out PointD currentPoint)
		{
			currentPoint = PointD.Origin;
			if (info == null)
			{
				rc = UiCore.EDIT_OP_RET.OPR_ERROR;
				return false;
			}

			DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
			currentPoint = info.GetCursorPos(UiCore.PT_USE_TYPE.PT_NON_SNAPPING);

			Base foundPrims = GetSelectedObject(dp, info);
			if (foundPrims == null)
			{
				rc = UiCore.EDIT_OP_RET.OPR_SUCCESS;
				return false;
			}

			if (foundPrims.IsA(TypeID.BASIC_PRIM_RECT))
			{
				AnnoRectNew primRect = foundPrims as AnnoRectNew;
				if (primRect == null)
				{
					rc = UiCore.EDIT_OP_RET.OPR_ERROR;
					return false;
				}

				if (primRect != _annoRect)
				{
					rc = UiCore.EDIT_OP_RET.OPR_SUCCESS;
					return false;
				}
			}
			else
			{
				// Not a rectangle.
				rc = UiCore.EDIT_OP_RET.OPR_SUCCESS;
				return false;
			}
			rc = UiCore.EDIT_OP_RET.OPR_NOT_HANDLED;
			return true;
		}

		public override void Finish()
		{
			// IgnoreOnCommit skips all commit work; the tool tip is hidden in either case.
			if (!IgnoreOnCommit)
			{
				// With rotate true the finder is asked to rotate, and UpdatePerimeter skips its
				// back-rotation by NewFlowRotateAngle.
				UpdatePerimeter(true);

				// Each line becomes a reference wireframe line; the same lines then seed the
				// rectangle's initial perimeter before the segmenter images are released.
				foreach (LineSeg line in _perimeter)
				{
					_roofWireFrame.AddLine(line, -1, RoofWireLineType.reference);
				}

				_annoRect.SetInitialPerimeterFromLineSegs(_perimeter);
				_aerialSketch.CleanUpSegmenterImages();
				_wc.SendUINotification(UINotification.INVALIDATE_ONLY);
			}

			_wc.SendUINotification(UINotification.HIDE_SCOPE_TOOL_TIP);
		}

		public SegmentSelectOp(IWorkspaceController wc, System.Windows.Threading.Dispatcher uiDispatcher)
			: base(SKT_OP_ID.OP_SEGMENT_SELECT, wc)
		{
			_uiDispatcher = uiDispatcher;
			_pScopePrim = new ScopePrim(_wc.GetDoc(), _wc.IsMetric);
			_highlightedIds = new HashSet<int>();
			_roofWireFrame = SkyNetPerimeterFinderOp.GetRoofWireFrame(_wc);
			_annoRect = _wc.GetAerialWorkingAnnoRect();

			// Without a working rectangle or its aerial interface, construction stops here: no
			// events are wired, no blur starts, and the kinks stay 0.
			if (_annoRect == null)
			{
				return;
			}

			_aerialSketch = (AerialSketchInterface)_annoRect.ASV2Int;

			if (_aerialSketch == null)
			{
				return;
			}

			// Handlers are wired before the blur starts, so the chain of blur, segmenter, first
			// perimeter and UI refresh can run.
			SegmenterInitialized += OnSegmenterInitialized;
			PerimeterComplete += OnPerimeterComplete;
			_aerialSketch.SetInitialRect(_aerialSketch.GrabCutRect);
			BilateralBlur blur = new BilateralBlur();
			blur.BlurCompleted += OnBlurComplete;

			double pixelSpacing = _annoRect.UnderLayImageSkuPerPixelX;

			// Spacing 381 or more keeps a scale of 1 and leaves coordinates unscaled.
			if (pixelSpacing.LT(381))
			{
				_scale = pixelSpacing / 381;
				_annoRect.ResizedImageScale = _scale;
				_scaled = true;
			}
			else
			{
				_scale = 1.0;
				_annoRect.ResizedImageScale = _scale;
				_scaled = false;
			}

			// The kinks depend on _scale, so they are computed after it is set and before the blur
			// begins.
			CalculateInitialKink();
			_aerialSketch.BlurCropped(blur);
			_wc.HasPerimeter = true;
		}

		/// <summary>
		/// Converts fixed lengths to segment-image pixels by dividing by the pixel spacing and
		/// multiplying by _scale. When scaled, the spacing cancels: perimeter 4572/381 = 12,
		/// minimum and big step 4, maximum 80, small step 1. Unscaled at spacing 762, they are 6,
		/// 2, 40, 2 and 0.5. A zero spacing leaves every kink unchanged.
		/// </summary>
		private void CalculateInitialKink()
		{
			if (_annoRect == null)
			{
				return;
			}

			double pixelSpacing = _annoRect.UnderLayImageSkuPerPixelX;

			if (pixelSpacing.EQ(0.0))
			{
				return;
			}

			double scaledPixelSpacing = pixelSpacing;

			// inches to pixels
			_perimeterKink = 4572.0 / scaledPixelSpacing * _scale;
			_minKink = (SegmentSelectOp.CTRL_SHIFT_DELTA) / scaledPixelSpacing * _scale;
			_maxKink = 30480.0 / scaledPixelSpacing * _scale;
			_bigKinkIncrement = (SegmentSelectOp.CTRL_SHIFT_DELTA) / scaledPixelSpacing * _scale;
			_smallKinkIncrement = 381.0 / scaledPixelSpacing * _scale;

			// Both kinks start at 3 or more: spacing 2000 gives about 2.29, which is raised to 3,
			// and the rotate kink, half of that, is also raised to 3.
			if (_perimeterKink.LT(3))
			{
				_perimeterKink = 3;
			}

			_rotateKink = _perimeterKink * 0.5;
			if (_rotateKink.LT(3))
			{
				_rotateKink = 3;
			}

			_aerialSketch.PerimeterKink = _perimeterKink;
		}

		#endregion

		#region Event Handlers

		private event EventHandler SegmenterInitialized;

		private event EventHandler PerimeterComplete;

		/// <summary>
		/// Called from the blur callback; raises SegmenterInitialized after
		/// _aerialSketch.InitializeSegmenter returns.
		/// </summary>
		private void InitializeSegmenter()
		{
			_aerialSketch.InitializeSegmenter();
			EventHandler handler = SegmenterInitialized;
			if (handler != null)
			{
				handler(null, EventArgs.Empty);
			}
		}

		/// <summary>
		/// After we've calculated all the segments, we can calculate the initial perimeter.
		/// </summary>
		private void OnSegmenterInitialized(object args, EventArgs e)
		{
			// Unsubscribing makes this setup run only once.
			SegmenterInitialized -= OnSegmenterInitialized;
			_segments = _aerialSketch.GetSegments();

			// Clearing the manual override makes SetRotateLine use detected lines instead of
			// _rotateLines[0].
			_isRotateManual = false;
			_manualRotateLine = null;

			CreateSegmentPolys();
			// The initial roof set is the large segments of the best colour slice, replacing any
			// earlier set.
			_aerialSketch.SetRoofSegmentIds(GetBestSegmentIds());

			_isRotateManual = false;
			_manualRotateLine = null;

			SetRotateLine();

			// Created only after the segments and roof ids exist; every UpdatePerimeter call needs
			// it.
			_perimeterFinder = new ASV2PerimeterFinder(_annoRect);
			UpdatePerimeter(false);
		}

		private HashSet<int> GetBestSegmentIds()
		{
			HashSet<int> ids = new HashSet<int>();

			if (_segments == null)
			{
				return ids;
			}

			int bestSliceId = _aerialSketch.GetBestColorSliceId();

			// The minimum area is a square of 4572 units per side, measured in pixels: spacing
			// 152.4 gives 30, so a segment needs at least 900 pixels.
			int minSize = SktMath.RoundDoubleToInt(4572.0 / _annoRect.UnderLayImageSkuPerPixelX);
			int minNumPixels = (minSize * minSize);

			foreach (ImageSegment seg in _segments.Values)
			{
				if (seg.ColorSliceId == bestSliceId && seg.PixelCount >= minNumPixels)
				{
					ids.Add(seg.SegmentId);
				}
			}

			return ids;
		}

		/// <summary>
		/// The perimeter has been completed, refreshing the screen.
		/// </summary>
		private void OnPerimeterComplete(object args, EventArgs e)
		{
			// Unsubscribed on the first call, so only the first UpdatePerimeter clears the busy
			// flag.
			PerimeterComplete -= OnPerimeterComplete;

			// BeginInvoke posts the work to the dispatcher's thread without waiting for it.
			_uiDispatcher.BeginInvoke(new Action(() =>
			{
				_wc.IsBusy = false;
				_wc.SendUINotification(UINotification.INVALIDATE_ONLY);
			}));
		}

		private void OnBlurComplete(object args, EventArgs e)
		{
			// Only a Tuple of blurred rows and the blur object is accepted; any other args are
			// ignored, and the segmenter is not started.
			var parameter = args as Tuple<float[][], BilateralBlur>;
			if (parameter != null)
			{
				float[][] blur = parameter.Item1;
				BilateralBlur b = parameter.Item2;
				_aerialSketch.SetBlurredImage(blur);
				b.BlurCompleted -= OnBlurComplete;

				InitializeSegmenter();
			}
		}

		#endregion

		#region Non-Public Functions

		/// <summary>
		/// Convert the segment ImagePoints to WorldPoints and save the Polygon to segment.
		/// </summary>
		private void CreateSegmentPolys()
		{
			if (_segments == null)
			{
				return;
			}

			foreach (ImageSegment seg in _segments.Values)
			{
				Polygon poly = new Polygon();
				var segBoundary = seg.Boundary;

				// Boundary is a flat x,y list, and stopping at Count-1 keeps i+1 in range:
				// [10,20,30,40] gives two points, and a trailing odd value is dropped.
				int count = segBoundary.Count - 1;
				for (int i = 0; i < count; i += 2)
				{
					int x = segBoundary[i];
					int y = segBoundary[i + 1];

					// Undoes the scale and adds the crop origin, reversing GetImagePoint.
					if (_scaled)
					{
						x = SktMath.RoundDoubleToInt(x / _scale);
						y = SktMath.RoundDoubleToInt(y / _scale);
					}

					IntPoint ip = new IntPoint(x + _aerialSketch.CropRect.Left, y + _aerialSketch.CropRect.Top);
					// With no image rotation the rectangle's own conversion is used; otherwise
					// GetWorldPoint rotates the result about the rectangle's centre.
					PointD wp = SktMath.DoubleEQ(_annoRect.UnderLayImageRotation, 0)
						? _annoRect.ImagePtToWorldPt(ip)
						: GetWorldPoint(ip);
					poly.AddPoint(wp);
				}
				seg.SegmentPoly = poly;
			}
		}

		/// <summary>
		/// Converts the image point with the unrotated top-left as origin, then rotates it by the
		/// image rotation about the world centre through a translate, rotate, translate transform.
		/// </summary>
		private PointD GetWorldPoint(IntPoint temp)
		{
			PointD topLeft = _annoRect.TopLeftPoint;
			PointD rectCenter = _annoRect.CenterPointWorld;

			Transform rotateTrans = new Transform();
			PointD pt = rectCenter;
			pt = pt.Negate();
			rotateTrans.Translate(pt);
			rotateTrans.RotateXY(_annoRect.UnderLayImageRotation.ToTurnDegrees());
			pt = pt.Negate();
			rotateTrans.Translate(pt);

			PointD stupidPoint = _annoRect.ImagePtToWorldPt(temp.X, temp.Y, topLeft);

			GeomD ggg = new GeomD();
			ggg.AddPoint(stupidPoint);
			ggg.Transform(rotateTrans);

			return ggg.GetPoint(0);
		}

		private void SetRotateLine()
		{
			_aerialSketch.SetRoofSegmentImage(3); // low settings
			int[][] segments = _aerialSketch.GetRoofSegmentImage();
			int width = _aerialSketch.SourceWidth;
			int height = _aerialSketch.SourceHeight;

			int imageSegmentCount;
			// Boundaries found in the roof segment image become rotation lines built with
			// _rotateKink.
			var boundaries = BoundaryFinder.FindBoundariesInSegmentImage(segments, out imageSegmentCount);
			var rotationLines = BoundaryFinder.GetRotationLines(boundaries, _rotateKink);

			ImageSegmenter.ResetSegmentImageIds(segments, width, height);

			// In manual mode the user's line is read before _rotateLines is replaced, then
			// restored as the only line, so recomputation keeps it.
			LineSeg manualLine = null;
			if (_isRotateManual)
			{
				manualLine = _rotateLines[0];
			}

			_rotateLines = BoundaryFinder.ChooseRotationLinesFromLineSegs(_annoRect.UnderLayImageSkuPerPixelX, rotationLines) ??
						   new List<LineSeg>();

			if (_isRotateManual)
			{
				_rotateLines.Clear();
				_rotateLines.Add(manualLine);
			}

			// Longest first, so index 0 sets the angle; with no lines the angle stays 0.
			_rotateLines.Sort(CompareLinesByLengthReverse);

			_aerialSketch.NewFlowRotateAngle = 0;
			if (_rotateLines.Count > 0)
			{
				_selectedRotationLineIndex = 0;
				_aerialSketch.NewFlowRotateAngle =
					(float) _rotateLines[_selectedRotationLineIndex].GetVectorXY().Angle360;
			}
		}

		/// <summary>
		/// Orders by squared length, descending: lengths 5 and 3 give 25 against 9 and return -1,
		/// putting the longer first; equal lengths return 0.
		/// </summary>
		private static int CompareLinesByLengthReverse(LineSeg x, LineSeg y)
		{
			PointD first0 = x.P0;
			PointD first1 = x.P1;
			PointD second0 = y.P0;
			PointD second1 = y.P1;
			double firstMagnitudeSquared = first0.DistanceSquared2D(first1);
			double secondMagnitudeSquared = second0.DistanceSquared2D(second1);

			if (!firstMagnitudeSquared.EQ(secondMagnitudeSquared))
			{
				return firstMagnitudeSquared.GT(secondMagnitudeSquared) ? -1 : 1;
			}
			return 0;
		}

		/// <summary>
		/// Keeps the line twice: in world coordinates for Paint, and through GetImagePoint as the
		/// only image-space rotation line, whose direction sets NewFlowRotateAngle. Does not
		/// rebuild the perimeter.
		/// </summary>
		public void SetManualRotateLine(PointD startPt, PointD endPt)
		{
			_isRotateManual = true;
			_manualRotateLine = new LineSeg(startPt, endPt);

			int startX;
			int startY;
			GetImagePoint(startPt, out startX, out startY);

			int endX;
			int endY;
			GetImagePoint(endPt, out endX, out endY);

			PointD imageStartPt = new PointD(startX, startY, 0);
			PointD imageEndPt = new PointD(endX, endY, 0);

			LineSeg imageRotateLine = new LineSeg(imageStartPt, imageEndPt);

			_rotateLines = new List<LineSeg>
			{
				imageRotateLine
			};

			_selectedRotationLineIndex = 0;
			_aerialSketch.NewFlowRotateAngle =
				(float)_rotateLines[_selectedRotationLineIndex].GetVectorXY().Angle360;
		}

		private void UpdatePerimeter(bool rotate)
		{
			// Uses the kink stored on the aerial interface, which every kink change writes first.
			_perimeterFinder.CalculatePerimeterWithSegmenter(3, true, rotate, _aerialSketch.PerimeterKink);
			List<LineSeg> lines = _perimeterFinder.GetPerimeterAsLineSegs();
			_perimeter = _perimeterFinder.CleanupPerimeter(lines);

			// Without rotate, each line is turned by the negated rotate angle about the
			// rectangle's midpoint.
			if (!rotate)
			{
				PointD C = PointD.GetMidPoint(_annoRect.TopLeftPoint, _annoRect.BottomRightPoint	);
				for (int i = 0; i < _perimeter.Count; i++)
				{
					_perimeter[i] = _perimeter[i].RotateXY((-_aerialSketch.NewFlowRotateAngle).ToTurnDegrees(), C);
				}
			}

			if (_scaled)
			{
				_aerialSketch.ScaleLines(_perimeter);
			}

			_wc.HasPerimeter = (_perimeter != null && _perimeter.Count > 0);
			// The first raise reaches OnPerimeterComplete; later raises find no handler once it
			// has unsubscribed.
			EventHandler handler = PerimeterComplete;
			if (handler != null)
			{
				handler(null, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Rotates the top-left about the world centre by the image rotation to get the image
		/// origin, converts relative to that origin, subtracts the crop origin and applies _scale.
		/// For example, image x 1250 with crop left 250 and scale 0.5 gives 500.
		/// </summary>
		private void GetImagePoint(PointD worldPoint, out int x, out int y)
		{
			PointD topLeft = _annoRect.TopLeftPoint;
			PointD center = _annoRect.CenterPointWorld;
			topLeft -= center;
			topLeft = topLeft.RotateXY(_annoRect.UnderLayImageRotation.ToTurnDegrees());
			topLeft += center;

			int tempY, tempX;
			_annoRect.WorldPtToImagePt(worldPoint, out tempX, out tempY, topLeft, false);

			tempX -= _aerialSketch.CropRect.Left;
			tempY -= _aerialSketch.CropRect.Top;
			if (_scaled)
			{
				tempX = SktMath.RoundDoubleToInt(tempX * _scale);
				tempY = SktMath.RoundDoubleToInt(tempY * _scale);
			}

			x = tempX;
			y = tempY;
		}

		/// <summary>
		/// Hit-tests only rectangle primitives at the non-snapping cursor position and returns the
		/// first candidate.
		/// </summary>
		private Base GetSelectedObject(DisplayParams dp, UIInfo info)
		{
			if (info == null)
			{
				return null;
			}
			UnProjectData prjData;
			prjData = ConvertPoint(info, UiCore.PT_USE_TYPE.PT_NON_SNAPPING);
			Busi.TypeIDs typeIds = new Busi.TypeIDs(TypeID.BASIC_PRIM_RECT);
			_wc.SelectPrim.Select(dp, ref prjData, typeIds);

			return _wc.SelectPrim.GetFirstCandidate();
		}
		#endregion
	}
}
