using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.UI.Logic
{
	public partial class WorkspaceController : IWorkspaceController, IManualRoofCommitter
	{
		private const uint DisplayLinework = 0x10000;

		public bool CurrentEditOpKeyDown(UIInfo info, MESSAGE_ID msg)
		{
			bool handled = true;

			//if the edit op was null before for some reason, set it to our default
			if (_currEditOp == null)
			{
				_currEditOp = _currSelOp;
			}

			//let the edit op know what point is relevant
			_currEditOp.AdjustUIInfo(info);

			//give the child edit op a first crack at mouse messages
			var result = _currEditOp.HandleSpecialKeyDownMessages(info, msg);
			// The edit op gets first refusal. If it handles the key, the controller's shortcut
			// table is skipped entirely.
			if (SktMath.IsFlagOn((uint)result, (uint)UiCore.EDIT_OP_RET.OPR_HANDLED))
			{
				if (SktMath.IsFlagOn((uint)result, (uint)UiCore.EDIT_OP_RET.OPR_RESET_EDITOP))
				{
					ResetEditOp(_currEditOp.GetNextOp());
				}
				else
				{
					SendSketchMessage(MESSAGE_ID.SKE_SELECT);
					SendUINotification(UIUpdateFlags.TOOLBARS);
				}

				RefreshSelectPrim();
				// Trickle-down re-enters this method with the same key after the op has been
				// reset, so the next op also gets to see the key.
				if (SktMath.IsFlagOn((uint)result, (uint)UiCore.EDIT_OP_RET.OPR_EXPERIMENTAL_TRICKLE_DOWN))
				{
					CurrentEditOpKeyDown(info, msg);
				}

				return true;
			}


			//store the shift mode
			var isShiftMode = IsShiftMode;
			var isCopyMode = IsCopyMode;
			if (IsShiftMode)
			{
				_currEditOp.SetPointer(info);
			}

			//if the handle returns OK, then simply return
			if (result == UiCore.EDIT_OP_RET.OPR_SUCCESS)
			{
				return true;
			}

			//other-wise, we need to handle these messages
			switch (msg)
			{
				case MESSAGE_ID.SksMsgShortcutClearSelection:
					if (CoolNewFeatures.IsOn(CoolNewFeature.NewSelectionMode))
					{
						SendSketchMessage(MESSAGE_ID.SksMsgDeselectAll);
					}
					else
					{
						SendSketchMessage(MESSAGE_ID.SksMsgSelectNone);
					}
					break;
				case MESSAGE_ID.SksMsgGenerateOpenings: // Alt + W
					if (IHost.HasFeature(ClientFeature.Openings))
					{
						SendSketchMessage(msg);
						handled = true;
					}
					break;
				case MESSAGE_ID.SksMsgShortcutAutoSpan: // Alt + S.	Shortcut to run the Auto Span(S) command.
					if (isShiftMode)
					{
						if (IHost.HasFeature(ClientFeature.Openings))
						{
							SendSketchMessage(MESSAGE_ID.SksMsgShortcutAutoSpan);
							handled = true;
						}
					}
					break;
				case MESSAGE_ID.SksMsgShortcutShowSelectPoints: //Alt+P. Toggle Select Points
					if (_pView.Type == View.ViewType.Camera || _pView.Type == View.ViewType.Elevation || _pView.Type == View.ViewType.Section)
					{
						SendSketchMessage(MESSAGE_ID.SksMsgSetShowSelectPoints);
					}
					else
					{
						SendSketchMessage(MESSAGE_ID.SKE_SELECT);
					}
					break;
				case MESSAGE_ID.SksMsgSwitchEditingMode: // Ctrl + E
					if (isShiftMode)
					{
						if (_pView.Type == View.ViewType.Camera)
						{
							SendSketchMessage(MESSAGE_ID.SksMsgSetShowSelectPoints);
						}
						else
						{
							SendSketchMessage(MESSAGE_ID.SksMsgSetModeDraw);
						}
					}
					else
					{
						if (_pView.Type == View.ViewType.Camera)
						{
							if (_nav3DOp.New3DNav)
								SendSketchMessage(MESSAGE_ID.SksMsgSetNav3DOp);
							else
								SendSketchMessage(MESSAGE_ID.SKE_SELECT);
						}
						else
						{
							SendSketchMessage(MESSAGE_ID.SKE_SELECT);
						}
						SendUINotification(UIUpdateFlags.TOOLBARS);
					}
					break;
				case MESSAGE_ID.SksMsgShortcutResetView: // Ctrl + T
					// In copy mode the line step is sent twice, which doubles the distance.
					// SCROLLEND ends the command so the next shortcut is not rejected as a repeat.
					info.ScrollPos = 0.0;   // not used for this command
					info.ScrollCommand = ScrollCommand.LINELEFT;
					if (isCopyMode)
						Scroll(info);
					Scroll(info);
					info.ScrollCommand = ScrollCommand.SCROLLEND;
					Scroll(info);
					break;
				case MESSAGE_ID.SksMsgShortcutResetViewVert: // Ctrl + Y
					info.ScrollPos = 0.0;   // not used for this command
					info.ScrollCommand = ScrollCommand.LINERIGHT;
					if (isCopyMode)
						Scroll(info);
					Scroll(info);
					info.ScrollCommand = ScrollCommand.SCROLLEND;
					Scroll(info);
					break;
				case MESSAGE_ID.SksMsgShortcutScrollViewUp: // Ctrl + I
					info.ScrollPos = 0.0;   // not used for this command
					info.ScrollCommand = ScrollCommand.LINEUP;
					if (isCopyMode)
						Scroll(info);
					Scroll(info);
					info.ScrollCommand = ScrollCommand.SCROLLEND;
					Scroll(info);
					break;
				case MESSAGE_ID.SksMsgShortcutScrollViewDown: // Ctrl + K
					info.ScrollPos = 0.0;   // not used for this command
					info.ScrollCommand = ScrollCommand.LINEDOWN;
					if (isCopyMode)
						Scroll(info);
					Scroll(info);
					info.ScrollCommand = ScrollCommand.SCROLLEND;
					Scroll(info);
					break;
				case MESSAGE_ID.SksMsgShortcutScrollPageUp: // Ctrl + U
					// The page shortcuts do nothing in copy mode, unlike the line shortcuts, which
					// scroll a double step.
					if (isCopyMode)
						break;
					info.ScrollPos = 0.0;   // not used for this command
					info.ScrollCommand = ScrollCommand.PAGEUP;
					Scroll(info);
					info.ScrollCommand = ScrollCommand.SCROLLEND;
					Scroll(info);
					break;
				case MESSAGE_ID.SksMsgShortcutScrollPageDown: // Ctrl + O
					if (isCopyMode)
						break;
					info.ScrollPos = 0.0;   // not used for this command
					info.ScrollCommand = ScrollCommand.PAGEDOWN;
					Scroll(info);
					info.ScrollCommand = ScrollCommand.SCROLLEND;
					Scroll(info);
					break;
				// DOActions
				case MESSAGE_ID.SksMsgActionRotateIccw: // (Alt+) Left + Up
					if (IHost.HasFeature(ClientFeature.Openings))
					{
						SendSketchMessage(msg);
						handled = true;
					}
					break;
				case MESSAGE_ID.SKE_FLIP_HORIZ:
				case MESSAGE_ID.SKE_FLIP_VERT:
				case MESSAGE_ID.SksMsgActionRotateCw: // (Alt+) Right + Down
					if (IHost.HasFeature(ClientFeature.Openings))
					{
						SendSketchMessage(msg);
						handled = true;
					}
					break;
				default:
					// Unknown keys return false so the caller can process them itself. Gated
					// shortcuts whose feature is missing still return true.
					handled = false;
					break;
			}
			return handled;
		}

		public void CurrentEditOpKeyUp(UIInfo info, MESSAGE_ID msg)
		{
			//do nothing if no edit op
			if (_currEditOp != null)
			{
				_currEditOp.AdjustUIInfo(info);
				var result = _currEditOp.HandleSpecialKeyUpMessages(info, msg);
				if (SktMath.IsFlagOn((uint)result, (uint)UiCore.EDIT_OP_RET.OPR_HANDLED))
				{
					if (SktMath.IsFlagOn((uint)result, (uint)UiCore.EDIT_OP_RET.OPR_RESET_EDITOP))
					{
						ResetEditOp(_currEditOp.GetNextOp());
					}
					else
					{
						ResetEditOp();
					}
					RefreshSelectPrim();
					if (SktMath.IsFlagOn((uint)result, (uint)UiCore.EDIT_OP_RET.OPR_EXPERIMENTAL_TRICKLE_DOWN))
					{
						CurrentEditOpKeyUp(info, msg);
					}
				}
				else if (msg == MESSAGE_ID.SksMsgFlagKeyupShift) //Default handling of the shift case - ignore other keys.
				{
					_currEditOp.SetPointer(info);
				}
			}
		}

		public void CurrentEditOpTimer(UIInfo info)
		{
			//handle timer events; store whether or not we got our special message...
			var wasHandled = false;
			if (_currEditOp != null)
			{
				//let the edit op know what point is relevant
				_currEditOp.AdjustUIInfo(info);
				// Any result other than NOT_HANDLED counts as consumed, so the default auto-scroll
				// timer handling is skipped.
				wasHandled = _currEditOp.Timer((ushort)info.TimerID) != UiCore.EDIT_OP_RET.OPR_NOT_HANDLED;
			}

			//we need to handle this message...
			if (wasHandled == false && info.TimerID == (int)UiCore.TIMER_ID.TIMER_AUTO_SCROLL)
			{
				// The timer keeps running only while the mouse is still down and inside the border
				// zone. Otherwise the UI is told to stop it, so it does not scroll forever.
				if (info.MouseDownWasFired && InAutoScrollZone(info))
				{
					AutoScroll(info);
				}
				else
				{
					SendUINotification(UINotification.STOP_TIMER, info.TimerID);
				}
			}
		}

		public void CurrentEditOpViewChanged(UIInfo info)
		{
			if (_currEditOp != null)
			{
				_currEditOp.AdjustUIInfo(info);
				_currEditOp.ViewChanged(info);
			}
		}

		public bool CurrentEditOpIsPaste()
		{
			return _currEditOp != null && _currEditOp.OpType == SKT_OP_ID.OP_PASTE;
		}

		public void CurrentEditOpUpdateMeasurement(double newValue, LockOptions newLockOption, bool trial)
		{
			//do nothing if no op
			if (_currEditOp == null)
				return;

			//now when we update, we need to get the result
			var result = _currEditOp.UpdateMeasurement(newValue, newLockOption, trial);
			// When the op reports the measurement as handled, the operation is complete and the op
			// is reset.
			if (SktMath.IsFlagOn((uint)result, (uint)UiCore.EDIT_OP_RET.OPR_HANDLED))
			{
				ResetEditOp();
			}
		}

		public void CommitManualRoofChanges(SktID roofId, IManualRoofParameters param)
		{
			var bldr = SktDoc.GetByID<StdRoof2>(roofId);
			// A missing roof or missing parameters leaves the roof unchanged.
			if (bldr == null || param == null)
				return;

			bldr.CommitManualRoofChanges(param);
		}

		public void SetNonHoverHighlightObjIDs(Dictionary<SktID, string> ids)
		{
			// Existing selections are cleared so the highlighted set is shown by itself. The
			// dictionary is kept by reference, not copied.
			ClearSelections();
			_nonHoverHighlightObjIDs = ids;
			SendUINotification(UINotification.INVALIDATE);
		}

		//used only when pinch-zooming
		public void SetPinchPoint(PointD pt)
		{
			// The zoom is captured here because PinchZoom multiplies this stored zoom, not the
			// current one. The zoom factor must therefore be relative to the start of the pinch.
			_zoomPt = pt;
			_origZoom = _pView.GetZoom();
		}

		public void ClearFocusRect()
		{
			// Only the select op owns a focus rectangle, so it is cleared only when that op is
			// active.
			if (_currEditOp == _currSelOp)
			{
				_currSelOp.FocusRectActive = false;
			}
		}

		public double LastZoom { get; set; }

		public void PinchZoom(double zoomValue)
		{
			if (ViewIs3D)
			{
				// In 3D, only the direction of the change matters. Moving to a higher value zooms
				// by 0.6 and a lower one by 1.4. LastZoom is the only state kept for this.
				if (zoomValue > LastZoom)
					_nav3DOp.Zoom(0.6);
				else
					_nav3DOp.Zoom(1.4);

				LastZoom = zoomValue;
				return;
			}

			ClearFocusRect();

			//get the existing zoom
			var origZoom = _origZoom;

			//get the projection point where the pinch started
			//we will have to set it later....
			var origZoomPt = Engine.UnProject(_zoomPt);

			//update the current zoom value
			origZoom *= zoomValue;

			//now stop between 1/64 - 32
			origZoom = Math.Max(origZoom, (1.0 / 64.0));
			origZoom = Math.Min(origZoom, 32);

			var w1 = ViewWidth;
			var h1 = ViewHeight;
			var maxDim = Math.Max(w1, h1);    // floating number
																			//the largest dimension is the one that we should use to preserve whitespace
																			//the idea is that the drawing area is fixed in diagonal size for any resolution
																			//so if you have scale X for an 1024x768 image (diagonal 1280), for a 1280x1024 image, it will be the same X (diagonal = 1638)
			var intMax = (double)Math.Ceiling(maxDim / 1024);
			var newScale = origZoom / maxDim * intMax * 1024;


			SetLablesBasedOnZoomLevel(newScale);

			ResetEditHandles();

			//set the zoom in the view
			_pView.SetZoom(origZoom);                      // sets new zoom

			// update projection
			_pView.ConfigureRenderEngine(Engine);

			//we need to fix up where the proj center is...
			//the area has changed so that center isn't quite where we started
			//see where the start point is now...
			var origZoomPt2 = Engine.UnProject(_zoomPt);

			//get the difference...I set it back to the original spot!
			var adjust = origZoomPt - origZoomPt2;

			//adjust the projection center by the difference
			var newPos = _pView.GetProjCenter() + adjust;

			_pView.SetProjCenter(newPos);

			SendUINotification(UINotification.INVALIDATE);
		}

		private void SetLablesBasedOnZoomLevel(double scaleValue)
		{
			if (SktDoc.Manager.GetUserPrefs().Labels)
			{
				var isLabelModeOn = IsModeOn(MESSAGE_ID.SksMsgToggleShowLabels);
				// At a scale of 0.25 or below, labels are turned off if they are currently on.
				// Above 0.25 they are turned back on. The toggle message flips state, so the
				// isLabelModeOn check prevents flipping the wrong way.
				if (scaleValue.LE(0.25) & isLabelModeOn)
				{
					SendSketchMessage(MESSAGE_ID.SksMsgToggleShowLabels);
					_currEditOp.DeleteEditHandles();
				}
				else if (scaleValue.GT(0.25))
				{
					if (!isLabelModeOn)
					{
						ReadOnly = false;
						SendSketchMessage(MESSAGE_ID.SksMsgToggleShowLabels);
						ResetEditHandles();
					}
					else
					{
						ResetEditHandles();
					}
				}
			}
		}


		public void SetPanPoint(PointD panPoint)
		{
			_handStart = panPoint;
			//get the top corner
			_startTopLeft = Engine.UnProject(PointD.Origin);
			// This assignment replaces the unprojected origin from the line above, so the pan
			// starts from the view's stored top-left.
			_startTopLeft = GetView().GetProjTopLeft();
		}

		public void Pan(PointD point)   // pixel in screen coords
		{
			ClearFocusRect();

			//the change in the vector
			var delta = PointD.VectorXY(point, _handStart);

			//we could have rotation, so dealing with points is a pain.
			//see where 0,0 is in pixel space...
			//unproject is the wrong name.  It really converts from the design space into projection space
			var origin = PointD.Origin;
			var projOrigin = Engine.UnProject(origin);
			//see where the new point is in projection space
			var projDelta = Engine.UnProject(delta) - projOrigin;

			//so the second corner = 
			var newPt = _startTopLeft + projDelta;

			// move the origin in projection space
			GetView().SetProjTopLeft(newPt.Y, newPt.X);
			SendUINotification(UINotification.INVALIDATE);
		}

		public void Scroll(UIInfo info)
		{
			//analyze the scroll command and store the button info
			if (!PreScroll(info.ScrollCommand))
			{
				return;          // same command - -ignore it
			}

			bool isVert;
			switch (info.ScrollCommand)
			{
				case ScrollCommand.VSLIDEPOS:
				case ScrollCommand.LINEDOWN:
				case ScrollCommand.LINEUP:
				case ScrollCommand.PAGEDOWN:
				case ScrollCommand.PAGEUP:
					isVert = true;
					break;
				case ScrollCommand.HSLIDEPOS:
				case ScrollCommand.LINELEFT:
				case ScrollCommand.LINERIGHT:
				case ScrollCommand.PAGELEFT:
				case ScrollCommand.PAGERIGHT:
					isVert = false;
					break;
				default:
					System.Diagnostics.Debug.Assert(false);
					isVert = false;
					break;

			}

			var view = _pView.GetViewPort();   // window width and height
			// A zero-size viewport would cause a division by zero in ptInc, so the scroll is
			// abandoned.
			if ((isVert == true && view.Height == 0.0) || (isVert == false && view.Width == 0.0))
			{
				return;
			}

			// compute mouse wheel scroll value of a page in inches
			// In PowerPoint, 1 wheel scrolls 30 pixels and 1 page scrolls by the height (or width) of the view window
			var size = (isVert == true) ? ViewHeight : ViewWidth;

			// One line step equals 30 pixels converted to view units. A page step is the view size
			// minus one line, so one line stays visible after a page scroll. Example: a height of
			// 600 over 300 pixels gives 60 per line and 540 per page.
			var ptInc = 30.0 * size / ((isVert == true) ? view.Height : view.Width);

			var pageInInches = size - ptInc;

			switch (info.ScrollCommand)
			{
				//hsb on left for vsb
				case ScrollCommand.LINEDOWN:
					AdjustViewTopLeft(0 - ptInc, 0);
					break;
				//hsb on left for vsb
				case ScrollCommand.LINEUP:
					AdjustViewTopLeft(ptInc, 0);
					break;
				//hsb on left for vsb
				case ScrollCommand.PAGEDOWN:
					AdjustViewTopLeft(-pageInInches, 0);
					break;
				case ScrollCommand.PAGEUP:
					AdjustViewTopLeft(pageInInches, 0);
					break;
				case ScrollCommand.VSLIDEPOS:
					SetViewTopLeft(-info.ScrollPos, _pView.GetProjLeft());
					break;
				//Horizontal cases, hsb at bottom
				case ScrollCommand.LINELEFT:
					AdjustViewTopLeft(0, 0 - ptInc);
					break;
				case ScrollCommand.LINERIGHT: //same as verticals
					AdjustViewTopLeft(0, ptInc);
					break;
				case ScrollCommand.PAGELEFT:
					AdjustViewTopLeft(0, 0 - pageInInches);
					break;
				case ScrollCommand.PAGERIGHT:
					AdjustViewTopLeft(0, pageInInches);
					break;
				case ScrollCommand.HSLIDEPOS:
					SetViewTopLeft(_pView.GetProjTop(), info.ScrollPos);
					break;
			}
			PostScroll(info);
		}

		public void CheckAutoScroll(UIInfo info)
		{
			if (!info.IsLButtonDown() || ViewIs3D)
				return;

			//disable autoscrolling while door heights/overhang dragging
			if (_currEditOp != null && _currEditOp.OpType == SKT_OP_ID.DRAG_LINE)
				return;

			if (InAutoScrollZone(info))
				SendUINotification(UINotification.START_TIMER, new List<object> { (int)UiCore.TIMER_ID.TIMER_AUTO_SCROLL, (int)UiCore.TIMER_VALUE.VALUE_AUTO_SCROLL });
		}

		public void AutoScroll(UIInfo info)
		{
			if (_currEditOp == null || _currEditOp.AllowAutoScroll())
			{
				//we need to scroll incrementally
				var x = GetAutoScrollIncrX(info);
				var y = GetAutoScrollIncrY(info);

				//now do the scrolling in the specified direction
				if (x != 0)
				{
					info.ScrollCommand = ScrollCommand.HSLIDEPOS;
					info.ScrollPos = _pView.GetProjLeft() + x;
					Scroll(info);
				}

				//now do the scrolling in the specified direction
				if (y != 0)
				{
					info.ScrollCommand = ScrollCommand.VSLIDEPOS;
					// The vertical slide position is stored with a negated top, so this matches
					// the -ScrollPos that Scroll applies for VSLIDEPOS.
					info.ScrollPos = -(_pView.GetProjTop() + y);
					Scroll(info);
				}
				//We have to send message to edit op manually
				//since we cannot capture the timer messages belongs to WIN.
				CurrentEditOpViewChanged(info);
			}
			//We have to send message to edit op manually
			//since we cannot capture the timer messages belongs to WIN.
			if (_currEditOp != null)
			{
				_currEditOp.AdjustUIInfo(info);
				_currEditOp.SetPointer(info);
				var result = _currEditOp.MouseMove(info);
				if ((result & UiCore.EDIT_OP_RET.OPR_HANDLED) != 0)
				{
					if ((result & UiCore.EDIT_OP_RET.OPR_RESET_EDITOP) != 0)
					{
						ResetEditOp(_currEditOp.GetNextOp());
					}
					else
					{
						ResetEditOp();
					}
				}
			}
		}

		public bool InAutoScrollZone(UIInfo info)
		{
			var rect = _pView.GetViewPort();
			// The viewport is shrunk by 31 on each side. Any pointer inside that border band
			// counts as the auto-scroll zone.
			rect = rect.Zoom(-31.0);
			// Y is negated to bring the window position into the viewport's sign convention.
			var ptWin = new PointD(info.PosWin.X, -info.PosWin.Y, 0);
			return !rect.PointIn(ptWin);   // if point is not in
		}

		public void EditMeasurement(PointD location, double initalValue, LockOptions lockOption)
		{
			var param = new List<object> { location, initalValue, lockOption };
			SendUINotification(UINotification.EDIT_MEASUREMENT, param);
			// An undo point is pushed on every call, including repeated edits of the same
			// measurement.
			AddUndo(); //Add an undo to the undo stack each time this is called...
		}

		public void DrawDoc(RenderEngine engine)
		{
			var dp = new DisplayParams(0, GetView(), engine);
			foreach (var select in _pSelections)
				dp.subSelections.AddRange(select.GetSubSelections());

			_pView.WireAreaID = WireAreaID;
			_pView.StructType = GetCurrentStructureType();

			// The highlight IDs are pushed into the view before drawing so that the display pass
			// can mark them.
			foreach (var kvp in _nonHoverHighlightObjIDs)
			{
				_pView.AddHighlightOverSelectionObj(kvp.Key);
			}

			switch (_pView.Type)
			{
				case View.ViewType.Elevation:
					SktDoc.ElevationDisplay(dp);
					break;
				case View.ViewType.Plan:
					var dispFlags = dp.dispFlags;
					// Only the plan view sets the linework display flag before drawing.
					SktMath.SetFlag(ref dispFlags, DisplayLinework);
					dp.dispFlags = dispFlags;
					if (IsModeOn(MESSAGE_ID.SKE_SKYNET))
						SktDoc.SkyNetDisplay(dp);
					else
						SktDoc.PlanDisplay(dp);
					break;
				case View.ViewType.Camera:
					var selections = GetSelections();
					dp.view.SetSelectedObjs(selections);
					// When a renderer is present, 3D drawing returns early. Terrain and the
					// non-hover highlights are not drawn on that path.
					if (dp.renderer != null)
					{
						dp.renderer.Submit(SktDoc, dp);
						DrawGrid3D(engine, dp);
						return;
					}
					else
					{
						SktDoc.CameraDisplay(dp);
						DrawGrid3D(engine, dp);
						DrawTerrain(engine, dp);
					}
					break;
				case View.ViewType.Section:
					SktDoc.CameraDisplay(dp);
					break;
			}

			HighlightNonHoverObjects(dp);
		}

		private void DrawTerrain(RenderEngine engine, DisplayParams dp)
		{
			if (!_pView.IsExtDisplayFlagOn(DisplayFlagsExtended.DF_TERRAIN_3D))
				return;
			var lvl = GetExteriorLevel();
			if (lvl == null)
				return;
			if (!GetCurrentLevel().IsExteriorLevel && !DisplayingAllLevels)
				return;

			var boundingCube = SktDoc.GetBoundingCube(dp);
			var texture = new Texture(ResourceIconIDs.ICON_ID_TERRAIN_GRASS02, IHost);
			var gridSize = IsMetric ? gridsizeMetric : gridsizeUS;
			var terrainZ = lvl.FloorElev;
			// Sketch.Busi's DrawTerrain takes the 3D grid state (it shifts the terrain below the grid)
			// where the old form took a fog flag, which no flag word holds.
			var bGrid = _pView.IsExtDisplayFlagOn(DisplayFlagsExtended.DF_GRID_3D);
			Level.DrawTerrain(engine, dp, in boundingCube, texture, gridSize, terrainZ, bGrid);
		}

		private void DrawGrid3D(RenderEngine engine, DisplayParams dp)
		{
			if (_pView.IsExtDisplayFlagOn(DisplayFlagsExtended.DF_GRID_3D))
			{
				var boundingCube = SktDoc.GetBoundingCube(dp);
				var gridSize = IsMetric ? gridsizeMetric : gridsizeUS;
				var lowestLvl = GetLowestLevelElevation();
				Level.DrawGrid3D(engine, dp, ref boundingCube, gridSize, lowestLvl);
			}

		}

		public double GetLowestLevelElevation()
		{
			//get min elevation
			var minElevation = double.MaxValue;
			// With no levels, a fallback of 152400 is returned. The existing note reads it as half
			// a foot, which fits one inch being 304800 internal units.
			var hasMinElevation = false;
			var levels = SktDoc.GetAllLevels();
			foreach (var level in levels)
			{
				if (level.FloorElev < minElevation)
				{
					minElevation = level.FloorElev;
					hasMinElevation = true;
				}
			}

			if (hasMinElevation == false)
			{
				//0.500000 feet
				return 152400.0;
			}

			return minElevation;
		}

		public void SetViewPort(Rect rect)
		{
			_pView.SetViewPort(rect, true);
		}

		public void SetViewPPI(int x, int y)
		{
			_pView.PixelsPerInchX = (uint)x;
			_pView.PixelsPerInchY = (uint)y;
		}

		public View.ViewType GetViewType()
		{
			// With no view, this falls back to PLAN.
			return _pView?.Type ?? View.ViewType.Plan;
		}

		public Base[] GetSelectedObjs()
		{
			var sktObjects = new Bases();
			foreach (var select in _pSelections)
				sktObjects.Add(select.SktObject);
			return sktObjects.ToArray();
		}


		public Base GetSketchObject(UIInfo info)
		{
			var filter = new TypeIDs(new[] { TypeID.ALL });
			var dp = new DisplayParams(0, GetView(), Engine);
			var ptNonSnapped = info.GetCursorPos(UiCore.PT_USE_TYPE.PT_NON_SNAPPING);
			var data = new UnProjectData(false, ptNonSnapped);

			SelectPrim.Select(dp, ref data, filter);
			return SelectPrim.GetFirstCandidate();
		}

		public bool IsClickInterior(UIInfo info, Base wall)
		{
			if (wall != null && wall.IsA(TypeID.Wall))
			{
				// Both the rooms on either side are tested. The click counts as interior if it
				// lies inside either room's interior polygon.
				var insideRoomA = ((Wall)wall).GetRoom((int)WallBase.SurfaceIndexes.SURFACE_EXTERIOR);
				var insideRoomB = ((Wall)wall).GetRoom((int)WallBase.SurfaceIndexes.SURFACE_INTERIOR);

				if (insideRoomA != null && insideRoomA.InteriorPolygon.IsPtInside(info.PosWorld))
				{
					return true;
				}
				if (insideRoomB != null && insideRoomB.InteriorPolygon.IsPtInside(info.PosWorld))
				{
					return true;
				}
			}

			return false;
		}

		public void SelectSurfaces(UIInfo info, Base wall, bool interior, bool all)
		{
			if (wall != null && wall.IsA(TypeID.Wall))
			{
				var baseWall = wall as Wall;
				// This is true when the current selection already holds wall surfaces. In copy
				// mode, surfaces from the same group then add to that selection instead of
				// replacing it.
				var newCopy = _pSelections.Any() && _pSelections.First().SktObject.IsA(TypeID.WallSurface);
				var isExterior = baseWall.IsExterior(out var surfaceIndex);
				// Surface indices are 0 and 1, so the interior side is whichever index is not the
				// exterior one.
				var interiorIndex = surfaceIndex == 0 ? 1 : 0;
				WallSurface surface;

				// For a wall that is not exterior, the surface whose first side is nearer to the
				// click is picked, regardless of the interior flag.
				if (!isExterior)
				{
					var surface0 = baseWall.GetSurface((int)WallBase.SurfaceIndexes.SURFACE_EXTERIOR);
					var surface1 = baseWall.GetSurface((int)WallBase.SurfaceIndexes.SURFACE_INTERIOR);

					var poly0 = surface0.GetSurfacePolyNoCopy().GetSide(0);
					var initDistance0 = info.PosWorld.Distance2D(poly0.SnapPointXY(info.PosWorld, 1e-6));

					var poly1 = surface1.GetSurfacePolyNoCopy().GetSide(0);
					var initDistance1 = info.PosWorld.Distance2D(poly1.SnapPointXY(info.PosWorld, 1e-6));

					if (initDistance0 < initDistance1)
						surface = surface0;
					else
						surface = surface1;

				}
				else
					surface = baseWall.GetSurface(interior ? interiorIndex : surfaceIndex);

				var copySelected = newCopy && surface.GetGroup().GrpID == ((WallSurface)_pSelections.First().SktObject).GetGroup().GrpID;
				if (!IsCopyMode || !newCopy || !copySelected)
					ClearSelections();

				if (all)
				{
					var pt = PointD.Origin;
					var buddies = new Bases();
					var dp = new DisplayParams(0, GetView(), Engine);

					((Sel)SelectPrim).GetBuddies(surface, buddies, pt, dp, false);
					buddies.Add(surface);

					foreach (var item in buddies)
						if (!_pSelections.Contains(item))
							AddSelection(item);
				}
				else if (!_pSelections.Contains(surface))
				{
					AddSelection(surface);
				}
				SendUINotification(UINotification.INVALIDATE);
			}
		}

		public void AdjustViewTopLeft(double topOffset, double leftOffset)
		{
			var top = _pView.GetProjTop();
			var left = _pView.GetProjLeft();
			_pView.SetProjTopLeft(top + topOffset, left + leftOffset);
		}

		public void SetViewTopLeft(double top, double left)
		{
			_pView.SetProjTopLeft(top, left);
		}

		public Document GetDoc()
		{
			return SktDoc;
		}

		public Level GetCurrentLevel()
		{
			Level level = null;
			//interstingly...SketchView::m_strID is stored, but not reloaded in the serialize function.
			//am i to assume that we're storing the level id and if we haven't loaded a drawing,
			//we don't have an id.  However, after we undo enough, then we don't have an id for the level 
			//either so nothing will match....
			if (_pView != null)
			{
				// The view's level ID may not resolve, for example after undo or before a drawing
				// loads, so the method falls back to the first level.
				level = SktDoc.GetByID<Level>(_pView.LevelID);
			}

			//we need to stop crashing this is called...so far this crashes on the following places in order:
			//1.	empty drawing opening
			//2.	drawing with no level loaded
			var allLvls = SktDoc.GetAllLevels();
			//if there is no level loaded, that means that the add room command didn't work..the
			//only place that initializes a level object...if we return a level, we'll "fake" the
			//editops into working. they can't do anything without the room existing, but at least
			//it doesn't  crash.
			level = level ?? allLvls.First();
			if (level == null)
			{
				//something really bad has gone wrong, so
				//we're throwing the exception.
				throw new ArgumentException(RC.GetStr("NO_LEVEL_FOUND"));
			}
			return level;
		}

		public void UpdateAfterPropertyChange(bool didMainUpdateAlready, UpdateType updateFlags)
		{
			UpdateAfterPropertyChange(didMainUpdateAlready, updateFlags, null);
		}

		public void UpdateAfterPropertyChange(bool didMainUpdateAlready, UpdateType updateFlags, SktIDs affectedIDs)
		{

			// If we need to abort what user was doing
			if ((updateFlags & UpdateType.UPDATE_ABORT_EDIT_OP) != 0)
			{
				ResetEditOp();
				ResetEditHandles();
			}

			// if the main GUI panel hasn't already done an update
			if (didMainUpdateAlready == false)
			{
				Property.UpdateAfterSetProperty(GetDoc(), GetCurrentLevel(), updateFlags, affectedIDs);
			}

			//if the edit handles need to be updated
			if ((updateFlags & UpdateType.EDIT_HNDL) != 0)
			{
				//reset the selected object after property change so that new measurements are returned
				_currSelOp.ResetMeasurements();
				// Measurements are reset before handles are rebuilt, so the handles pick up the
				// new values.
				_currEditOp.UpdateEditHandles();

				if (_currEditOp is Nav3dOp)
				{
					((Nav3dOp)_currEditOp).CollectMeasurements();
				}
			}
		}

		public void GetLevelNamesAndCodes(out Namespace nsNames, out Namespace nsCodes)
		{
			//initialize the namespace
			nsNames = new Namespace();
			// Name validation is turned off for the names namespace only. The codes namespace
			// keeps its default.
			nsNames.SetValidation(false);
			nsCodes = new Namespace();

			//populate the namespace
			var doc = GetDoc();
			foreach (var lvl in doc.GetAllLevels())
			{
				//get the name of the level
				nsNames.Add(lvl.Name);
				//get the code
				nsCodes.Add(lvl.Code);
			}
		}

		public bool GenerateExteriorWalls(List<LevelData> levelData, Namespace nsCodes, List<string> badRoofNames)
		{
			var bGenerated = false;
			badRoofNames.Clear();

			//get roofs
			StdRoof2s listRoofs = new StdRoof2s();
			foreach (var select in _pSelections)
			{
				var pBase = select.SktObject;
				//if it's an "Object" under a structure, then grab the structure
				if (pBase.IsA(TypeID.Structure))
				{
					pBase = pBase.Parent;
				}
				//if it's a structure at this point, then grab the first roof we find.
				if (pBase.IsA(TypeID.StdRoof2))
				{
					listRoofs.Add((StdRoof2)pBase);
				}
			}

			var LVL = GetCurrentLevel();
			//in the wincore this is fetched as a static level
			var pStructure = LVL.GetStructure();
			//call off to find the polys
			var polys = LVL.GetExteriorWallPolysFromRoofs(listRoofs, out double bottomElevation);
			//remove problem polys
			for (var i = 0; i < polys.Count; i++)
			{
				//never allow empty or less than four-corner polys to be used in the extruder, because the extruder
				//will crash and everything else is damaged.
				if (polys[i].Count <= 3)
				{
					//store the name of the bad roof
					badRoofNames.Add(listRoofs[i].Name);
					//remove the bad poly
					polys.RemoveAt(i);
					//remove the bad roof so we don't leave a hanging pointer
					listRoofs.RemoveAt(i);
					//adjust down to keep from skipping
					i--;
				}
			}

			//if we have polys left auto-gen has worked
			if (polys.Count > 0)
			{
				// A single undo point is recorded before any levels are added. GenerateThisLevel
				// adds none of its own, so one undo removes the whole batch.
				AddUndo();

				//generate the levels
				var levelCount = levelData.Count;
				for (var i = 0; i < levelCount; i++)
				{
					//add the level
					var lvl = pStructure.AddChildObject<Level>();
					//set the bottom elevation and subtract it accordingly
					var name = levelData[i].LevelName;
					// Levels are stacked downward from the roofs' bottom elevation. Each level
					// subtracts its ceiling height to get its floor, and then its joist height
					// before the next level. Example: 2400 at the bottom with a ceiling of 2000
					// gives a floor at 400, and joists of 200 leave 200 for the next level.
					bottomElevation -= levelData[i].CeilingHeight;

					//generate a level
					GenerateThisLevel(lvl, name, nsCodes, bottomElevation, polys, levelData[i]); //Does not contribute to undo

					//adjust for the joist height
					bottomElevation -= levelData[i].JoistHeight;
				}

				//reset the edit op - in the windows version we basically reset the system here
				ResetEditOp();
				bGenerated = true;

				SendUINotification(UINotification.UPDATE_LEVELS_TAB);
			}
			return bGenerated;
		}

		/// <summary>
		/// Written from Sketch.UI's (042) exterior-walls dialog (its "from surfaces" form), beside GenerateExteriorWalls:
		/// the levels of levelData are generated over the outlines of the selected exterior surfaces
		/// (GetPolysFromSelection; the names of surfaces whose outline has fewer than three points go to badNames). The
		/// levels are stacked upward from the current level's floor, each a ceiling and a joist height above the one before.
		/// </summary>
		public bool GenerateRoomFromExSurfs(List<LevelData> levelData, Namespace nsCodes, List<string> badNames)
		{
			var polys = GetPolysFromSelection(badNames);
			if (polys.Count == 0)
				return false;

			// One undo point for the whole batch, as GenerateExteriorWalls records it.
			AddUndo();
			var baseElevation = GetCurrentLevel().FloorElev;
			foreach (var data in levelData)
			{
				GenerateLevelWithRooms(data, polys, baseElevation, nsCodes, out _);
				baseElevation += data.CeilingHeight + data.JoistHeight;
			}
			return true;
		}

		/// <summary>
		/// Written from Sketch.UI's (042) exterior-wall width dialog (ChangeExtWallsWidthDlg, asked for by
		/// SKE_CHANGE_EXTERIOR_WALL_WIDTH): gives the walls the new thickness (WallBase.SetThickness, recalculating
		/// automatic studs) under one undo point.
		/// </summary>
		public void UpdateExteriorWallThickness(Walls walls, double thickness)
		{
			AddUndo();
			foreach (var wall in walls)
			{
				wall.SetThickness(thickness, true);
			}
			SendUINotification(UINotification.INVALIDATE);
		}

		public bool GenerateLevelWithRooms(LevelData levelData, Polygons unionPolys, double baseElevation, Namespace nsCodes, out Level pNewLevel)
		{
			// With no polygons, no level is created and pNewLevel is null.
			if (unionPolys.Count > 0)
			{
				//add the level
				var pStructure = GetCurrentLevel().GetStructure();
				pNewLevel = pStructure.AddChildObject<Level>();

				var name = levelData.LevelName;
				GenerateThisLevel(pNewLevel, name, nsCodes, baseElevation, unionPolys, levelData);

				//reset the edit op - in the windows version we basically reset the system here
				ResetEditOp();

				SendUINotification(UINotification.UPDATE_LEVELS_TAB);
				return true;
			}
			pNewLevel = null;
			return false;

		}

	}
}
