/*
 * Handles the mouse, keyboard and paint events of a 3D navigation edit operation. A left drag
 * spins, zooms or pans the camera, a click without a drag picks objects into the workspace
 * selection, and hovering highlights objects and chooses the cursor. A press on an edit handle or
 * on the Move smart tag hands control to another edit operation: _nextEditOp is set and OPR_NEXTOP
 * is returned. The camera is cached in _eye, _center and _up; GetViewCamera reads it from the view
 * in _dp, and SetViewCamera writes it to both views and then rechecks each edit handle's camera
 * safety. Activate must run before the other handlers because it creates _dp, which most methods
 * dereference.
 */
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.UI.Logic
{
	[Serializable]
	public class Nav3dOp : EditOp
	{
		/// <summary>
		/// Cached camera eye, target and up direction. GetViewCamera refreshes them from the view;
		/// camera moves compute new values from them and pass those to SetViewCamera.
		/// </summary>
		private PointD _eye;
		private PointD _center;
		private PointD _up;
		/// <summary>
		/// Camera captured in Activate. UpdateCamera starts each preset view from these, so presets
		/// don't depend on where the camera has been moved since.
		/// </summary>
		private PointD _defaultEye;
		private PointD _defaultCenter;
		/// <summary>
		/// Window position of the last left press. Drags measure their whole offset from this
		/// point, and DoPan unprojects it.
		/// </summary>
		private PointD _startPt;

		/// <summary>
		/// LButtonDown switches this between spin and zoom unless it is already pan; LButtonUp
		/// resets it to spin through NavMode.
		/// </summary>
		private UiCore.NAV_MODE _navMode;
		/// <summary>
		/// Set once MouseMove has moved the camera during the current press; LButtonUp uses it to
		/// tell a drag from a click.
		/// </summary>
		private bool dragstarted;
		/// <summary>
		/// Cleared when the press lands on an edit handle or the Move tag, so MouseMove leaves the
		/// camera alone for the rest of that press.
		/// </summary>
		private bool wantdrag;
		/// <summary>
		/// Built in Activate and ResetPrim from the workspace view and engine.
		/// </summary>
		private DisplayParams _dp;
		/// <summary>
		/// Set by ResetCamera for the fly-gauge message: the starting direction, its elevation in
		/// degrees and a step of -15.
		/// </summary>
		private PointD _prevAnimationPt;
		private double _animationZValue;
		private double _animationZStep;
		/// <summary>
		/// True while the hover point is on an edit handle; together with _cameraCannotEdit it
		/// makes Paint show the bad-angle tooltip.
		/// </summary>
		private bool _isHovering;
		private bool _cameraCannotEdit;
		/// <summary>
		/// Picker that finds the object under a point for clicks and hovers.
		/// </summary>
		private CamSel _selPrim;
		/// <summary>
		/// Subtracted from the projected top corner of the selection to place the tag toolbar, e.g.
		/// corner (300,100) gives anchor (288,88).
		/// </summary>
		private static readonly PointD SMART_TAG_CENTER_OFFSET = new PointD(12, 12, 0);
		/// <summary>
		/// Smart tags built for the selection IDs held in _selectionOnLastSmartTagsUpdate;
		/// GetSmartTags rebuilds both when the IDs differ.
		/// </summary>
		private readonly List<SmartTagObject> _smartTags;
		private readonly SktIDs _selectionOnLastSmartTagsUpdate;
		private readonly int SMART_TAG_RIBBON_COLOR = View.COLOR_XACT_BLUE;
		private SmartTagRibbon _smartTagRibbon;
		/// <summary>
		/// Ribbons keyed by the object a material-properties tag refers to, reused so an object's
		/// ribbon keeps its identity across calls.
		/// </summary>
		private Dictionary<object, SmartTagComponent> _objectSmartTagComponents;

		public Nav3dOp(SKT_OP_ID typeid, IWorkspaceController wc)
			: base(typeid, wc)
		{
			// ResetPrim replaces this picker and the tag cache with fresh ones.
			_selPrim = new CamSel(_wc.GetDoc());

			_smartTags = new List<SmartTagObject>();
			_selectionOnLastSmartTagsUpdate = new SktIDs();

			// don't hide edit handles if a single edit handle is selected to operate on
			HideEditHandlesOnLButtonDown = false;
		}

		public Nav3dOp(IWorkspaceController wc)
			: this(SKT_OP_ID.OP_NAVIGATE_3D, wc)
		{
		}

		public SelBase SelectPrim
		{
			get { return _selPrim; }
		}

		public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			// Assume a drag until an edit handle or the Move tag claims the press. The press point
			// is the origin for the 3.0 threshold in MouseMove and for every DragTo.
			wantdrag = true;
			_startPt = info.PosWin;
			// The drag works from the camera as it is at the press, so refresh the cached copy
			// here.
			GetViewCamera();

			// In pan mode or on a read-only workspace the press only records the start point. The
			// mode stays pan, and smart tags and edit handles are not tested.
			if (_navMode == UiCore.NAV_MODE.NAV_PAN || IsWorkspaceReadOnly)
			{
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}

			// Shift held at the press selects zoom for this drag; otherwise spin.
			_navMode = _wc.IsShiftMode ? UiCore.NAV_MODE.NAV_ZOOM : UiCore.NAV_MODE.NAV_SPIN;

			//if there is a smart tag where the mouse is, don't drag
			SmartTagComponent smartTags = GetSmartTags();
			// A tag under the pointer consumes the press. Most tags just report success; only Move
			// leads to another operation.
			if (smartTags.LButtonDown(info))
			{
				// A responder whose ID is not an ImageTags value gives null here and is treated
				// like any other tag.
				var tagImageTags = smartTags.LastResponder.ID as Sketch.Sys.SysCore.ImageTags?;
				if(tagImageTags == null)
				{
					return UiCore.EDIT_OP_RET.OPR_SUCCESS;
				}

				switch(tagImageTags.Value)
				{
					case Sketch.Sys.SysCore.ImageTags.Properties:
					case Sketch.Sys.SysCore.ImageTags.Textures:
					case Sketch.Sys.SysCore.ImageTags.GenerateRooms:
					case Sketch.Sys.SysCore.ImageTags.MaterialProperties:
					default:
						return UiCore.EDIT_OP_RET.OPR_SUCCESS;

					// The Move tag's handler has already cleared wantdrag and stored a Place3dOp
					// in _nextEditOp; this return asks the caller to switch to it.
					case Sketch.Sys.SysCore.ImageTags.Move:
						return UiCore.EDIT_OP_RET.OPR_DONE | UiCore.EDIT_OP_RET.OPR_NEXTOP;
				}
			}

			// The engine must match the current view before the window point is unprojected for
			// handle hit testing.
			_dp.view.ConfigureRenderEngine(_dp.engine);
			UnProjectData ptCameraPlane = ConvertPoint(info, usePtAs);

			// if there is an edit handle under the mouse, respond with the appropriate operation
			EditHandle editHandle = IsPointInEditHandle(ref ptCameraPlane, _wc.GetEditHandles());
			// A handle under the point takes the press, so no drag follows even if
			// ProcessEditHandle starts no operation.
			if (editHandle != null)
			{
				wantdrag = false;
				return ProcessEditHandle(editHandle, info);
			}

			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			// Smart Tag consumes the LButtonUp
			SmartTagComponent smartTags = GetSmartTags();
			// Let the tags finish a click they started before any selection logic runs.
			if (smartTags.LButtonUp(info))
			{
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}

			// There is nothing to do with 3D nav during LButtonUp with new 3D nav
			if (_dp.view.IsNew3dNav)
			{
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}

			// With the older navigation, the release after a drag applies one last DragTo to the
			// release point and re-reads the camera. No selection change happens.
			if (dragstarted)
			{
				if (info.IsLButtonDown() && info.MouseDownWasFired && !_dp.view.IsNew3dNav)
				{
					DragTo(info);
					GetViewCamera();
				}
			}
			else
			{
				// A click without a drag changes the selection. lookFor narrows what the picker
				// may return; it stays empty outside copy mode.
				TypeIDs lookFor = new TypeIDs();
				// Multi-select by default behaves like copy mode, adding to the selection instead
				// of replacing it.
				bool copyMode = _wc.IsCopyMode || _wc.IsMultiSelectByDefault;

				if (copyMode)
				{
					GetCurrentSelectionType(lookFor);

					// When the selection holds only a peg, the type filter is dropped and the
					// selection cleared, so the click can pick anything.
					if (lookFor.OnlyContainsType(TypeID.PEG)) // if only a peg is selected allow new selection
					{
						lookFor.Clear();
						_wc.ClearSelections(true, false);
					}
				}
				else
				{
					_wc.ClearSelections(true, false);
					_wc.SendUINotification(UIUpdateFlags.SELECTION);
				}

				UnProjectData ptCameraPlane = ConvertPoint(info, usePtAs);
				// The picker is limited to the types already selected, which keeps additions in
				// copy mode to like objects.
				_selPrim.Select(_dp, ref ptCameraPlane, lookFor);
				if (copyMode)
				{
					Bases foundObjectsWhenReadOnly = new Bases();
					_selPrim.GetAllCandidates(foundObjectsWhenReadOnly);
					// If the type-restricted pick found nothing, clear everything and pick again
					// with no filter. Clicking a different kind of object therefore starts a new
					// selection.
					if (foundObjectsWhenReadOnly.Count == 0)
					{
						//Nothing was clicked on, deselect and do it again
						_wc.ClearSelections(true, true);
						_selPrim.Select(_dp, ref ptCameraPlane, null);
						_wc.UpdateClientSelection();
					}
				}

				Selections currentSelection = _wc.GetSelections();

				// determine if we already have peg and remove it before selecting below
				foreach(var sel in currentSelection)
				{
					var selObj = sel.SktObject;
					if (selObj.SketchType == TypeID.PEG)
					{
						_wc.RemoveSelection(selObj);
						break;
					}
				}

				// The level is read before ToggleSelection can clear the selection;
				// ToggleSelection then adds only objects on this level, or any object when nothing
				// was selected.
				Base curlev = currentSelection.FirstOrDefault()?.SktObject.GetLevel();

				// First picked object; null means the click hit nothing.
				Base objectToSelect = _selPrim.GetFirstCandidate();
				if (objectToSelect != null)
				{
					ToggleSelection(objectToSelect, curlev);
					// Select each connected piece if it's not in copy mode
					if (!copyMode && !objectToSelect.IsA(TypeID.BUILDING_GROUP) && !objectToSelect.IsA(TypeID.LEVEL_GROUP))
					{
						Bases lookfor = new Bases();
						_dp.view.SetDisplayFlag((uint)View.SKDB_VIEW_DISPLAY_FLAGS.DECONSTRUCTED, true);
						objectToSelect.GetBuddies(lookfor, ptCameraPlane.Pt, _dp);
						for (int i = 0; i < lookfor.Count; i++)
						{
							Base buddy = lookfor[i];
							ToggleSelection(buddy, curlev);
						}
					}

					// Find measurements of object to show
					CollectMeasurements();

					_wc.SendUINotification(UINotification.PAINT);
				}
				else
				{
					// A click on empty space drops the measurements shown for the previous
					// selection.
					_measurements.Clear();
				}
			}

			// Goes through the NavMode setter, so the cursor is refreshed too.
			NavMode = UiCore.NAV_MODE.NAV_SPIN;
			dragstarted = false;
			_wc.SendUINotification(UINotification.PAINT);
			// _nextEditOp may have been set through SetNextOp or the Move tag; if so, ask the
			// caller to switch operations.
			return _nextEditOp == null ? UiCore.EDIT_OP_RET.OPR_SUCCESS : UiCore.EDIT_OP_RET.OPR_DONE | UiCore.EDIT_OP_RET.OPR_NEXTOP;
		}

		public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			if (info.IsLButtonDown())
			{
				// A drag starts only after the pointer leaves the 3.0 tolerance around the press
				// point. _startPt and the cached camera keep their press-time values, so each call
				// applies the total offset since the press rather than adding increments.
				if (wantdrag && !_dp.view.IsNew3dNav && info.MouseDownWasFired && !_startPt.IsEqualByDistanceXY(info.PosWin, 3.0))
				{
					DragTo(info);
					dragstarted = true;
				}
			}
			else
			{
				// If you don't want to drag, you can hover to see selections
				DoHover(info);
			}
			_wc.SendUINotification(UINotification.PAINT);
			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		// This function will not always set the FLAG_CAMERA_BAD_POSITION on the edit handles.
		// In some cases the call to set the safe camera distance will alter the camera position
		// and fix the problem (like the case with exterior surface).  We want to avoid this as
		// much as possible as the variable amounts the camera is changed is considered a "camera
		// move" which chops up the lasso lines. Instead we will change the setcamera distance.
		public void EdithandleCheckCameraPosition()
		{
			// Cleared first so a bad-camera state left over from an earlier camera does not
			// persist.
			_cameraCannotEdit = false;
			EHContainer editHandleContainer = _wc.GetEditHandles();
			if (editHandleContainer.Count <= 0)
			{
				return;
			}

			// Each handle gets projection data from the helper chosen by its object and handle
			// type. Combinations with no case leave dummy null, and that handle's
			// CameraInBadPosition keeps its old value.
			int end = editHandleContainer.Count;
			for (int i = 0; i < end; i++)
			{
				EditHandle eh = editHandleContainer[i];
				if (eh != null)
				{
					if (eh.ObjPtr != null)
					{
						if (eh.ObjPtr != null)
						{
							MouseProjection dummy = null;
							if (eh.ObjType == TypeID.ExteriorSurface)
							{
								ExteriorSurfaceOp.DeriveProjectionData(out dummy, _wc, (int)eh.HandleType, eh.ObjPtr, eh.HotSpot, true);
							}
							else
							{
								switch (eh.HandleType)
								{
								case SKT_EH_TYPE_ID.SKT_EHT_MOVE:
									switch (eh.ObjPtr.SketchType)
									{
									case TypeID.BAY:
									case TypeID.BOX:
									case TypeID.CARPET:
									case TypeID.CONSOLE_BASE:
									case TypeID.CONTOUR_SURFACE:
									case TypeID.CORNICE:
									case TypeID.FREE_COLUMN:
									case TypeID.FREE_STANDING_STAIR:
									case TypeID.GALLERY:
									case TypeID.GENERATED_STAIR_BASE:
									case TypeID.NON_WALL_OBJECT:
									case TypeID.PLATFORM:
									case TypeID.RefLine:
									case TypeID.Roof2:
									case TypeID.SUBROOF:
										DeriveProjectionData(out dummy, _wc, null, eh.HotSpot, null);
										break;

									case TypeID.CONSOLE_WALL:
									case TypeID.DRAPE:
									case TypeID.FREE_WALL:
									case TypeID.INT_DIV:
									case TypeID.RoofWall:
									case TypeID.Wall:
										// Only objects that are Walls get a projection here. A
										// free-standing wall passes no object; other walls pass
										// themselves.
										if (eh.ObjPtr.IsA(TypeID.Wall))
										{
											if (((Wall)eh.ObjPtr).IsFreeStanding())
											{
												DeriveProjectionData(out dummy, _wc, null, eh.HotSpot, null);
											}
											else
											{
												DeriveProjectionData(out dummy, _wc, null, eh.HotSpot, eh.ObjPtr);
											}
										}
										break;

									case TypeID.ROOF_WALL_GROUP:
										RoofWallMoveOp.DeriveProjectionData(out dummy, _wc, null, eh.HotSpot, eh.ObjPtr, true);
										break;
									}
									break;

								case SKT_EH_TYPE_ID.BASE_LINE:
								case SKT_EH_TYPE_ID.TOP_LINE:
									// Base and top lines of an exterior wireframe group get no
									// projection and keep their flag.
									if (eh.ObjType != TypeID.EXT_WIREFRAME_GROUP)
									{
										DeriveProjectionData(out dummy, _wc, null, eh.HotSpot, eh.ObjPtr);
									}
									break;

								case SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE:
									HeightChangeOp.DeriveProjectionData(out dummy, _wc, null, eh.HotSpot);
									break;

								case SKT_EH_TYPE_ID.MIDDLE_LINE:
								case SKT_EH_TYPE_ID.TREAD_POINT:
									DeriveProjectionData(out dummy, _wc, null, eh.HotSpot, null);
									break;

								case SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_VERTEX:
									switch (eh.ObjPtr.SketchType)
									{
									case TypeID.LevelVertex:
										// Only LevelVertex objects reach the projection; the same
										// helper is used as for free movement.
										if (eh.ObjPtr.IsA(TypeID.LevelVertex))
										{
											DeriveProjectionData(out dummy, _wc, null, eh.HotSpot, null);
										}
										break;

									case TypeID.ROOF_WALL_GROUP:
										RoofWallMoveOp.DeriveProjectionData(out dummy, _wc, null, eh.HotSpot, eh.ObjPtr, false);
										break;
									}
									break;
								}
							}
							// A handle marked bad is refused by ProcessEditHandle and shown with
							// the no-entry cursor by DoHover.
							if (dummy != null)
							{
								// Set the flag if the camera isn't safe
								eh.CameraInBadPosition = !dummy.CameraPositionIsSafe(_wc);
							}
						}
					}
				}
			}
		}

		public override UiCore.EDIT_OP_RET Paint(UIInfo info)
		{
			DisplayEditHandles(_dp);

			// Both flags come from the last DoHover, so the tooltip appears only while hovering a
			// handle whose camera position is unsafe.
			if (_isHovering && _cameraCannotEdit)
			{
				// camera at a bad distance from an exterior surface object
				ShowToolTip(RC.GetStr("CAMERA_AT_BAD_ANGLE_TO_EDIT"), 5000);
			}

			DisplayMeasurements(_dp);
			// Icons from the previous paint are cleared before the tags draw again; the renderer
			// may be null.
			_dp.renderer?.IconsClear();
			// Tags are drawn only when something is selected, the workspace is writable and the
			// pending operation is not a LevelSliceOp.
			bool renderSmartTags = _wc.GetSelections().Any() && !IsWorkspaceReadOnly && !((_nextEditOp) is LevelSliceOp);
			if (renderSmartTags)
			{
				GetSmartTags().Display(_dp, info);
			}

			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		private void ToggleSelection(Base obj, Base selectedlvl)
		{
			TypeIDs currentTypes = new TypeIDs();

			GetCurrentSelectionType(currentTypes);
			// Picking an object whose type is not already selected replaces the selection, e.g. a
			// wall clicked while a box is selected. The exception is a drape with a roof wall
			// group, in either order, which may be selected together.
			if (!currentTypes.Contains(obj.SketchType)) // no new selection if we already have something
			{
				if (!(obj.IsA(TypeID.DRAPE) && currentTypes.Contains(TypeID.ROOF_WALL_GROUP))
					&& !(obj.IsA(TypeID.ROOF_WALL_GROUP) && currentTypes.Contains(TypeID.DRAPE)))
				{
					_wc.ClearSelections();
				}
			}

			// A click on an object that is already selected deselects it.
			if (_wc.IsSelected((long)obj.ID))	// deselect
			{
				_wc.RemoveSelection(obj);
			}
			else  // select
			{
				// Pegs are never added. Other objects are added only when no level was given or
				// the object lies on that level.
				if (obj.SketchType != TypeID.PEG && (selectedlvl == null || selectedlvl == obj.GetLevel()))
				{
					_wc.AddSelection(obj);
				}
			}

			// Selected objects drop their render lists so they redraw with selection styling, and
			// the handles are rechecked because the selection may have brought new ones.
			ClearDrawingCache();
			EdithandleCheckCameraPosition();
		}

		private void DoHover(UIInfo info)
		{
			// Both flags are reset each move so Paint only reflects what is under the pointer now.
			_isHovering = false;
			_cameraCannotEdit = false;
			// Pan mode and new 3D navigation fix the cursor and skip picking and highlighting
			// entirely.
			if (_navMode == UiCore.NAV_MODE.NAV_PAN)
			{
				_cursorID = (int)RC.SketchCursors.HAND;
				return;
			}
			if (New3DNav)
			{
				_cursorID = (int)RC.SketchCursors.DEFAULT;
				return;
			}
			TypeIDs checkTypes = new TypeIDs();
			_dp.view.ConfigureRenderEngine(_dp.engine);
			UnProjectData ptCameraPlane = ConvertPoint(info, UiCore.PT_USE_TYPE.PT_NORMAL);
			// Cleared before each pick so no earlier attach reference carries into this one.
			_dp.attachRef.var = "";
			_selPrim.Select(_dp, ref ptCameraPlane, checkTypes);
			// Highlights are rebuilt from scratch on every hover.
			_dp.view.ClearHighlightedObjs();
			Base found = _selPrim.GetFirstCandidate();

			// Do edit handles
			EditHandle editHandle = IsPointInEditHandle(ref ptCameraPlane, _wc.GetEditHandles());
			_isHovering = editHandle != null;

			// Cursor priority: a smart tag, then a handle with a bad camera, then any handle, then
			// a picked object, then nothing.
			if (GetSmartTags().MouseLocation(info))
			{
				_cursorID = (int)RC.SketchCursors.DEFAULT;
			}
			else if (editHandle != null && editHandle.CameraInBadPosition == true)
			{
				_cameraCannotEdit = true;
				_cursorID = (int)RC.SketchCursors.NO;
			}
			else if (editHandle != null)
			{
				// camera is at safe distance
				switch (editHandle.ObjType)
				{
				case TypeID.WallOpening:
					// Handle IDs 3 and 5 are the bottom and top of the opening; other IDs get
					// crosshairs. Object types with no case keep the previous cursor.
					if ((editHandle.ID == 3) || (editHandle.ID == 5))
					{
						// BOTTOM OR TOP
						_cursorID = (int)RC.SketchCursors.MVVT;
					}
					else
					{
						// CROSS HAIRS
						_cursorID = (int)RC.SketchCursors.CROSSHAIR;
					}
					break;
				case TypeID.CARPET:
					_cursorID = (int)RC.SketchCursors.MOVING;
					break;
				case TypeID.ExteriorSurface:
					RC.SketchCursors cursor;
					ExteriorSurface.GetCursor(editHandle.HandleType, out cursor);
					_cursorID = (int)cursor;
					break;
				case TypeID.LevelVertex:
				case TypeID.Roof2:
				case TypeID.DRAPE:
				case TypeID.ROOF_WALL_GROUP:
					switch (editHandle.HandleType)
					{
					case SKT_EH_TYPE_ID.SKT_EHT_MOVE:
						_cursorID = (int)RC.SketchCursors.MVVT;
						break;
					case SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_VERTEX:
						_cursorID = (int)RC.SketchCursors.CROSSHAIR;
						break;
					default:
						_cursorID = (int)RC.SketchCursors.MOVING;
						break;
					}
					break;
				}
			}
			else if (found != null)
			{
				SktFaceID face = SktFaceID.None;

				// Ok this is kludgy but it works.  I think roof's selected faces should be more integrated with the program
				// Handle highlighing roofs correctly.  They should highlight bright on hover and dim when selected
				if (found.IsA(TypeID.Roof2))
				{
					Roof2 hoverRoof = (Roof2)found;
					face = hoverRoof.GetSelectedFace();
					foreach (Roof2 eachroof in hoverRoof.GetOtherRoofsWithSharedFace(hoverRoof.GetSelectedFace()))
					{
						_dp.view.AddHighlightedObj(eachroof.ID, face);
					}
				}
				else if (found.IsA(TypeID.RoofWireFrameGroup))
				{
					face = ((RoofWireFrameGroup)found).GetSelectedFace();
				}
				_dp.view.AddHighlightedObj(found.ID, face);
				_cursorID = (int)RC.SketchCursors.ARROW;

				// Select each connected piece if it's not in copy mode
				if (!_wc.IsCopyMode && !found.IsA(TypeID.BUILDING_GROUP) && !found.IsA(TypeID.LEVEL_GROUP))
				{
					Bases buddies = new Bases();
					_dp.view.SetDisplayFlag((uint)View.SKDB_VIEW_DISPLAY_FLAGS.DECONSTRUCTED, true);
					found.GetBuddies(buddies, ptCameraPlane.Pt, _dp);
					for (int i = 0; i < buddies.Count; i++)
					{
						Base buddy = buddies[i];
						_dp.view.AddHighlightedObj(buddy.ID, SktFaceID.None);
					}
				}
				else
				{
					_dp.view.SetDisplayFlag((uint)View.SKDB_VIEW_DISPLAY_FLAGS.DECONSTRUCTED, false);
				}
			}
			else if (_dp.view.Type != View.ViewType.Camera)
			{
				_cursorID = (int)RC.SketchCursors.ARROW;
			}
		}

		public override UiCore.EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
		{
			UiCore.EDIT_OP_RET handled = UiCore.EDIT_OP_RET.OPR_NOT_HANDLED;

			// Get the updated viewer position before we try and modity it.
			GetViewCamera();

			switch (msg)
			{
			case (MESSAGE_ID.SKE_ARROW_UP):
			case (MESSAGE_ID.SKE_ARROW_DOWN):
				// Up and down move the eye and target together by 1524 along the view direction,
				// but not while the left button is held. The key still counts as handled.
				if (!info.IsLButtonDown())
				{
					MoveForward(msg == MESSAGE_ID.SKE_ARROW_UP ? 1524.0 : -1524.0);
				}
				handled = UiCore.EDIT_OP_RET.OPR_SUCCESS;
				break;
			case (MESSAGE_ID.SKE_ARROW_LEFT):
			case (MESSAGE_ID.SKE_ARROW_RIGHT):
				// New navigation turns the view 10 degrees about the eye; the older navigation
				// slides the camera sideways by 4572.
				if (_dp.view.IsNew3dNav)
				{
					// in the new 3dNav we don't want to move the camera around on an arc, just spin
					Rotate(Angle.ToTurnDegrees(msg == MESSAGE_ID.SKE_ARROW_RIGHT ? -10 : 10), Angle.Turn.Zero);
				}
				else
				{
					MoveLateral(msg == MESSAGE_ID.SKE_ARROW_RIGHT ? 4572.0 : -4572.0);
				}
				handled = UiCore.EDIT_OP_RET.OPR_SUCCESS;
				break;
			case (MESSAGE_ID.SKE_PAGEUP):
			case (MESSAGE_ID.SKE_PAGEDOWN):
				// Page up and down lift or lower the camera by 4572 along the normalized up
				// vector.
				MoveVertical(msg == MESSAGE_ID.SKE_PAGEUP ? 4572.0 : -4572.0);
				handled = UiCore.EDIT_OP_RET.OPR_SUCCESS;
				break;
			}
			// Only handled keys trigger a repaint; any other key returns OPR_NOT_HANDLED.
			if (handled == UiCore.EDIT_OP_RET.OPR_SUCCESS)
			{
				_wc.SendUINotification(UINotification.INVALIDATE);
			}
			return handled;
		}

		public void HandleDeleteMessage()
		{
			if (!IsWorkspaceReadOnly)
			{
				Selections sels = _wc.GetSelections();
				// An empty or peg-only selection deletes nothing, nor does a type the validator
				// rejects.
				TypeID t = _wc.GetSelections().ObjectType;
				if (t == TypeID.None || t == TypeID.PEG)
				{
					return;
				}
				if (!Validate.IsDeleteable(t) && t != TypeID.PEG)
				{
					return;
				}

				if (sels.Any())
				{
					// Only the first selected object is passed to the delete.
					Base obj = sels.First().SktObject;
					Level lvl = obj.GetLevel();
					Copy copier = new Copy(obj);
					uint updateflags = 0;

					// The undo point is recorded before the delete, so a successful delete can be
					// undone.
					_wc.AddUndo();
					if (copier.Delete(ref updateflags))
					{
						_wc.ClearSelections();
						// Properties are refreshed on the level the object was on, fetched before
						// the delete.
						Property.UpdateAfterSetProperty(_wc.GetDoc(), lvl, updateflags);
						_wc.SendUINotification(UIUpdateFlags.ITEM_LIST);
						_wc.SendUINotification(UINotification.INVALIDATE);
					}
					// Measurements are dropped even when the delete reports failure.
					_measurements.Clear();
				}
			}
		}

		public override UiCore.EDIT_OP_RET SetPointer(UIInfo info)
		{
			// A tag under the pointer sets its own cursor; otherwise the cursor chosen by DoHover
			// or NavMode is sent.
			if (GetSmartTags().SetPointer(info))
			{
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}

			// Change cursor to defaults based on current mode
			_wc.SendUINotification(UINotification.SET_CURSOR, _cursorID);
			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		public override void Finish()
		{
		}

		public override void Activate()
		{
			_isHovering = false;
			_cameraCannotEdit = false;
			_cursorID = (int)RC.SketchCursors.ARROW;
			// Every other handler depends on _dp, so it is created before the camera is read.
			_dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
			GetViewCamera();
			// The activation camera becomes the base for the preset views in UpdateCamera.
			_defaultEye = _eye;
			_defaultCenter = _center;
			CollectMeasurements();
		}

		public void CollectMeasurements()
		{
			_measurements.Clear();
			Selections sel = _wc.GetSelections();
			bool noSelections = !sel.Any();
			bool selectedLevel = _wc.GetView().IsDisplayFlagOn((uint)View.SKDB_VIEW_DISPLAY_FLAGS.SELECTEDLEVELONLY);

			// With nothing selected and only the selected level shown, the measurements come from
			// the view's level.
			if (noSelections && selectedLevel)
			{
				((Base)_wc.GetDoc()).GetByID<Level>(_wc.GetView().LevelID).GetMeasurements(_measurements, uint.MaxValue, _wc.ViewIs3D);
			}
			else
			{
				foreach (var selection in sel)
				{
					// Disconnected objects are skipped, and pegs contribute only when the
					// selected-level-only flag is on.
					if (!selection.SktObject.Disconnected && (!selection.SktObject.IsA(TypeID.PEG) || selectedLevel))
					{
						selection.SktObject.GetMeasurements(_measurements, uint.MaxValue, _wc.ViewIs3D);
					}
				}
			}
			_measurements.StandardInit();
		}

		public void ResetCamera(uint msg)
		{
			// Fills the cache, but the preset cases overwrite eye and target with the defaults;
			// only the fly-gauge case uses the values read here.
			_dp.view.GetCamera(out _eye, out _center, out _up);
			// Presets other than top keep world +Z as up.
			_up = new PointD(0, 0, 1);
			switch ((MESSAGE_ID)msg)
			{
			case MESSAGE_ID.SKE_VIEW_FRONT:
				// Each preset puts the eye on the given side of the default target, e.g. (0,-1,0)
				// with distance 1000 puts the eye 1000 along -Y from the target.
				UpdateCamera(new PointD(0, -1, 0));
				break;
			case MESSAGE_ID.SKE_VIEW_BACK:
				UpdateCamera(new PointD(0, 1, 0));
				break;
			case MESSAGE_ID.SKE_VIEW_LEFT:
				UpdateCamera(new PointD(-1, 0, 0));
				break;
			case MESSAGE_ID.SKE_VIEW_RIGHT:
				UpdateCamera(new PointD(1, 0, 0));
				break;
			case MESSAGE_ID.SKE_VIEW_FRONT_LEFT:
				// The diagonal vectors are not normalized, so these presets sit about 1.414 times
				// the default distance away, e.g. 1000 becomes about 1414.
				UpdateCamera(new PointD(-1, -1, 0));
				break;
			case MESSAGE_ID.SKE_VIEW_FRONT_RIGHT:
				UpdateCamera(new PointD(1, -1, 0));
				break;
			case MESSAGE_ID.SKE_VIEW_BACK_RIGHT:
				UpdateCamera(new PointD(-1, 1, 0));
				break;
			case MESSAGE_ID.SKE_VIEW_BACK_LEFT:
				UpdateCamera(new PointD(1, 1, 0));
				break;
			case MESSAGE_ID.SKE_VIEW_TOP:
				UpdateCamera(new PointD(0, 0, 1));
				_up = new PointD(0, 1, 0);
				break;
			case MESSAGE_ID.MSG_CAMERA_FLYGAUGE:
				// Fly gauge: elevation views start from a 45 degree look down from the -Y side,
				// (0,-1,1) normalized. Other views keep the current direction and record its
				// elevation.
				_animationZStep = -15;
				if (_wc.SkMode == SketchMode.Elevation)
				{
					// On sections/elevations we want a little 3D look.
					_animationZValue = 45;
					PointD pd = new PointD(0, -1, 1).Normalize();
					_prevAnimationPt = pd;
					UpdateCamera(pd);
				}
				else
				{
					PointD pd = PointD.NormalizedVector(_center, _eye); // Don't pull in eye/center
					_prevAnimationPt = pd;
					// Elevation in degrees from the Z part of the unit direction, e.g. Z 0.5 gives
					// 30.
					_animationZValue = Angle.RadToDeg(Math.Asin(pd.Z));
					UpdateCameraAnimation(pd);
				}
				break;
			}
		}

		private void UpdateCameraAnimation(PointD vec)
		{
			// Keeps the current eye-to-target distance and swaps in the new direction; a unit
			// vector keeps the distance unchanged.
			double distance = _eye.Distance(_center);
			_eye = _center + vec * distance;
			SetViewCamera(_eye, _center, _up);
			_wc.SendUINotification(UINotification.INVALIDATE);
		}

		private void UpdateCamera(PointD vec)
		{
			// Starts from the Activate camera, so the distance used is the default one, not the
			// current one.
			_eye = _defaultEye;
			_center = _defaultCenter;
			double distance = _eye.Distance(_center);
			_eye = _center + vec * distance;
			SetViewCamera(_eye, _center, _up);
			_wc.SendUINotification(UINotification.INVALIDATE);
		}

		public void Zoom(double zoomUnits)
		{
			// Get the updated viewer position before we try and modify it.
			GetViewCamera();
			// Refreshes the camera first because keyboard or wheel zoom can arrive without a
			// press.
			DoZoom(zoomUnits);
		}

		public void DragTo(UIInfo info)
		{
			PointD endpt = info.PosWin;
			// Offset from the press point; a zero offset leaves the camera untouched.
			PointD vec = PointD.VectorXY(_startPt, endpt);
			if (vec.X == 0 && vec.Y == 0)
			{
				return;
			}

			switch (_navMode)
			{
				default:
					break;
				case UiCore.NAV_MODE.NAV_SPIN:
					if (_wc.IsCopyMode)
					{
						break;
					}
					// 0.2 degrees per unit of pointer movement, e.g. 50 across turns the azimuth
					// by 10 degrees. Spin is off in copy mode.
					DoNewSpinWithConstraints(vec.X * 0.2, -vec.Y * 0.2);   // vert and horiz are swapped in world space
					break;
				case UiCore.NAV_MODE.NAV_ZOOM: // vertical mouse movement for zoom
					// Only movement giving a positive value zooms; DoZoom ignores zero and
					// negative values. For example a Y offset of -100 gives 2 and a Y offset of
					// -25 gives 0.5.
					DoZoom(-vec.Y / 50.0);
					break;
				case UiCore.NAV_MODE.NAV_PAN:
					DoPan(info);
					break;
			}
		}

		private void DoPan(UIInfo info)
		{
			// This will need to be fixed if we don't want pan to work the same in 3d
			_dp.view.ConfigureRenderEngine(_dp.engine);
			PointD oldeye, oldcenter, oldup;
			_dp.view.GetCamera(out oldeye, out oldcenter, out oldup);

			// Both window points are unprojected at the depth of the target's projection, so scene
			// points at that depth follow the cursor.
			PointD project = _dp.engine.Project(oldcenter);
			PointD oldpt = _dp.engine.UnProject(_startPt, project.Z);
			PointD newpt = _dp.engine.UnProject(info.PosWin, project.Z);
			PointD translation = oldpt - newpt;

			// The camera moves opposite to the cursor offset. The press-time eye and target are
			// used so the offset does not accumulate.
			PointD neweye = _eye + translation;
			PointD newcenter = _center + translation;
			SetViewCamera(neweye, newcenter, _up);
		}

		private void DoNewSpinWithConstraints(double horiz, double vert)
		{
			PointD upVector = new PointD(0, 0, 1);
			// Direction and distance from eye to target; the target stays fixed while the eye
			// orbits it.
			PointD startCtoE = _center - _eye;
			double eyeToCenterDistance = startCtoE.Magnitude;

			PointD normCtoE = startCtoE.Normalize();

			PointD right = PointD.CrossProduct(normCtoE, _up);      // This is the vector to the right of the camera direction independent of up
			right = PointD.CrossProduct(right.Normalize(), normCtoE);   // Now this gives us the vector to the right of the camera direction which also has constaints with _up
			PointD normRight = right.Normalize();
			PointD normCtoEXY = normCtoE.NormalizeXY();
			// Angle of the view direction from +Z in degrees, e.g. a level view gives 90.
			double vert_base = Angle.RadToDeg(Math.Acos(normCtoE.Z));
			double horiz_start;
			// Looking straight up or down has no horizontal part, so the azimuth is taken from the
			// right vector instead.
			if (normCtoEXY.X == 0 && normCtoEXY.Y == 0)
			{
				horiz_start = Angle.RadToDeg(Math.Atan2(normRight.Y, normRight.Z));
			}
			else
			{
				horiz_start = Angle.RadToDeg(Math.Atan2(normCtoEXY.Y, normCtoEXY.X));
			}
			double verticalAngle = vert_base - vert;
			double horizontalAngle = horiz_start - horiz;

			// Keeps the view direction 1 degree away from vertical in both directions.
			if (verticalAngle < 1)
			{
				verticalAngle = 1;
			}
			if (verticalAngle > 179)
			{
				verticalAngle = 179;
			}

			// An angle of 90 from +Z is a level view direction; anything within 5 degrees snaps to
			// it.
			if (SktMathExt.EQ(verticalAngle, 90, 5))    // make it easier to get back to a pure top/bottom view
			{
				verticalAngle = 90;
			}

			double vangle = Angle.DegToRad(verticalAngle);
			double hangle = Angle.DegToRad(horizontalAngle);
			double cosvert = Math.Cos(vangle);
			double sinhoriz = Math.Sin(hangle);

			double sinvert = Math.Sin(vangle);
			double sinvertsinhoriz = sinvert * sinhoriz;
			double sinvertcoshoriz = sinvert * Math.Cos(hangle);

			// Spherical direction scaled by the distance gives the eye-to-target vector, and
			// subtracting it from the target gives the new eye despite the variable's name. For
			// example vertical 90, horizontal 0 and distance 1000 put the eye 1000 along -X from
			// the target.
			PointD neweye = new PointD(sinvertcoshoriz, sinvertsinhoriz, cosvert) * eyeToCenterDistance;
			PointD newcenter = _center;
			newcenter -= neweye;

			SetViewCamera(newcenter, _center, upVector);
		}

		private void Rotate(Angle.Turn horiz, Angle.Turn vert)
		{
			// Turns the target about the eye: move the eye to the origin, yaw about up, pitch
			// about right, move back. The eye itself does not move.
			Transform T = new Transform();
			PointD right = PointD.CrossProduct(PointD.NormalizedVector(_eye, _center), _up).Normalize();
			PointD eyenegtrans = -_eye;

			T.Translate(eyenegtrans);
			T.Rotate(horiz, _up);
			T.Rotate(vert, right);
			T.Translate(_eye);

			PointD thecenter = T.Matrix.Transform(_center);

			// Up is pitched only by the vertical turn, since yawing about up leaves it unchanged.
			T.Identity();
			T.Rotate(vert, right);
			PointD upVector = T.Matrix.Transform(_up);

			SetViewCamera(_eye, thecenter, upVector);
		}

		private void MoveForward(double offset)
		{
			// Eye and target move by the same vector of length offset, so their distance is
			// unchanged.
			PointD fwddir = PointD.ScaledVector(_eye, _center, offset);

			PointD neweye = _eye + fwddir;
			PointD newcenter = _center + fwddir;
			SetViewCamera(neweye, newcenter, _up);
		}

		private void MoveLateral(double offset)
		{
			// Sideways along view direction crossed with up; the sign of offset picks the side.
			PointD lateraldir = PointD.CrossProduct(PointD.NormalizedVector(_eye, _center), _up).ScaledVector(offset);

			PointD newcenter = _center + lateraldir;
			PointD neweye = _eye + lateraldir;
			SetViewCamera(neweye, newcenter, _up);
		}

		private void MoveVertical(double offset)
		{
			PointD vertdir = _up * offset;

			PointD newcenter = _center + vertdir;
			PointD neweye = _eye + vertdir;
			SetViewCamera(neweye, newcenter, _up);
		}

		private void DoZoom(double zoomUnits)
		{
			double zoomLevel = 1;
			if (zoomUnits <= 0)
			{
				return;
			}

			// 32nd root of zoomUnits: 2 gives about 1.022, stepping out, and 0.5 gives about
			// 0.979, stepping in.
			zoomLevel = Math.Pow(zoomUnits, 1.0 / 32); // resulting 32nd root of zoomUnits decimal % value

			PointD eyevector = (_eye - _center) * zoomLevel;

			double distance = eyevector.Magnitude;
			// Eye distance is clamped to the range 508 to 762000, e.g. a result of 400 becomes
			// 508.
			if (distance < 508)
			{
				eyevector = eyevector.ScaledVector(508);
			}
			else if (distance > 762000)
			{
				eyevector = eyevector.ScaledVector(762000);
			}
			PointD neweye = _center + eyevector;
			SetViewCamera(neweye, _center, _up);
		}

		public void GetViewCamera()
		{
			_dp.view.GetCamera(out _eye, out _center, out _up);
			// Normalized so moves along _up cover exactly their offset.
			_up = _up.Normalize();
		}

		public void SetViewCamera(PointD eye, PointD center, PointD up)
		{
			// Both the display view and the workspace view are updated, and every change made
			// through here rechecks the edit handles.
			_dp.view.SetCamera(eye, center, up);
			_wc.GetView().SetCamera(eye, center, up);
			CameraUpdated(null);
		}

		public override void CameraUpdated(View view)
		{
			EdithandleCheckCameraPosition();
		}

		public bool New3DNav
		{
			get
			{
				return _dp.view.IsNew3dNav;
			}
			set
			{
				// Setting the same value does nothing. A change resets the camera to the preset
				// for the new mode and refreshes the cursor at once.
				if (value != _dp.view.IsNew3dNav)
				{
					// Different camera position defaults to better match respective 3D Nav
					_dp.view.IsNew3dNav = value;
					if (_dp.view.IsNew3dNav)
					{
						SetDefaults();
					}
					else
					{
						SetDefaults();
					}
					SetPointer(new UIInfo()); // make sure cursor is updated immediately
				}
			}
		}

		public void SetDefaults()
		{
			// Different camera position defaults to better match respective 3D Nav
			if (_dp.view.IsNew3dNav)
			{
				// New navigation starts from the front view and the older one from the top view.
				ResetCamera((uint)MESSAGE_ID.SKE_VIEW_FRONT);
			}
			else
			{
				ResetCamera((uint)MESSAGE_ID.SKE_VIEW_TOP);
			}
		}

		public EditHandle IsPointInEditHandle(ref UnProjectData ptData, EHContainer handles)
		{
			if (handles == null || handles.Count < 1)
			{
				return null;
			}

			// A fresh DisplayParams for the current view is used for hit testing.
			DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
			int size = handles.Count;
			double bestdistance = double.MaxValue;
			int pickedHandle = -1;
			double pickedDistance = 0;

			for (int i = 0; i < size; i++)
			{
				// Of all handles containing the point, the nearest one wins; on a tie the earlier
				// index is kept.
				if (handles[i].IsPtInside(dp, ref ptData, out pickedDistance) && pickedDistance < bestdistance)
				{
					bestdistance = pickedDistance;
					pickedHandle = i;
				}
			}

			if (pickedHandle >= 0)
			{
				return handles[pickedHandle];
			}

			return null;
		}

		private UiCore.EDIT_OP_RET ProcessEditHandle(EditHandle editHandle, UIInfo info)
		{
			// A handle with an unsafe camera accepts the press but starts nothing.
			if (editHandle.CameraInBadPosition == true)
			{
				// Don't operate on edit handles if the camera is
				// at a bad distance from an exterior surface
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}

			// Set current level to the one that the edit handle's object belongs to
			_wc.SetCurrentLevelToObjectLevel(editHandle.ObjPtr);

			// Test for Exterior Surface before we get crazy
			if (editHandle.ObjPtr.SketchType == TypeID.ExteriorSurface) // open exterior surface
			{
				bool useExteriorSurface = true;
				Selections sels = _wc.GetSelections();
				// Moving an exterior surface while several objects are selected skips
				// ExteriorSurfaceOp and falls through to MoveOp below.
				if (editHandle.HandleType == SKT_EH_TYPE_ID.SKT_EHT_MOVE && sels.Multiple())
				{
					useExteriorSurface = false;
				}

				if (useExteriorSurface)
				{
					_nextEditOp = new ExteriorSurfaceOp(_wc, editHandle, sels);
					if (_nextEditOp != null)
					{
						ResetHighlight();
						_nextEditOp.UpdateSelection(editHandle);
						return UiCore.EDIT_OP_RET.OPR_DONE | UiCore.EDIT_OP_RET.OPR_LEFTOVER | UiCore.EDIT_OP_RET.OPR_NEXTOP;
					}
					else
					{
						return UiCore.EDIT_OP_RET.OPR_ERROR;
					}
				}
			}

			DimensioningDialogFlag.TurnOffFlag(editHandle.ObjPtr);
			switch (editHandle.HandleType)
			{
			case SKT_EH_TYPE_ID.SKT_EHT_MOVE: // handle id
				switch (editHandle.ObjPtr.SketchType)
				{
				case TypeID.CONSOLE_WALL:
				case TypeID.DRAPE:
				case TypeID.FREE_WALL:
				case TypeID.INT_DIV:
				case TypeID.RoofWall:
				case TypeID.Wall:
					// Only objects that are Walls get an operation; free-standing walls use
					// MoveFreeWallOp.
					if (editHandle.ObjPtr.IsA(TypeID.Wall))
					{
						if (((Wall)editHandle.ObjPtr).IsFreeStanding())
						{
							_nextEditOp = new MoveFreeWallOp(_wc, editHandle, info);
						}
						else
						{
							_nextEditOp = new WallMoveOp(_wc, editHandle, info);
						}
					}
					break;

				case TypeID.BAY:
				case TypeID.BOX:
				case TypeID.CARPET:
				case TypeID.CONSOLE_BASE:
				case TypeID.CONTOUR_SURFACE:
				case TypeID.CORNICE:
				case TypeID.ExteriorSurface:
				case TypeID.FREE_COLUMN:
				case TypeID.FREE_STANDING_STAIR:
				case TypeID.GALLERY:
				case TypeID.GENERATED_STAIR_BASE:
				case TypeID.NON_WALL_OBJECT:
				case TypeID.PLATFORM:
				case TypeID.RefLine:
				case TypeID.Roof2:
				case TypeID.SUBROOF:
					_nextEditOp = new MoveOp(_wc, editHandle, info);
					break;

				case TypeID.ROOF_WALL_GROUP:
					_nextEditOp = new RoofWallMoveOp(_wc, editHandle, info, true);
					break;

				case TypeID.WallOpening:
					_nextEditOp = new MoveOpeningOp(_wc, editHandle);
					break;

				case TypeID.DIMENSION_OBJECT:
				case TypeID.DIMENSION_SIDE:
					_nextEditOp = new RefShapeOp(_wc, editHandle, editHandle.ObjPtr);
					break;
				case TypeID.MATERIAL_OBJECT:
					_nextEditOp = new MaterialShapeOp(_wc, editHandle, editHandle.ObjPtr);
					break;
				}
				break;

			case SKT_EH_TYPE_ID.BASE_LINE: // dbottom
			case SKT_EH_TYPE_ID.TOP_LINE: // dtop
				if (editHandle.ObjPtr.IsA(TypeID.RefLine))
				{
					_nextEditOp = new PolyEditOp(_wc, editHandle, editHandle.ObjPtr);
				}
				else
				{
					if (editHandle.ObjPtr.IsA(TypeID.NON_WALL_OBJECT))
					{
						// Base and top lines of a non-wall object are edited as polygons only in
						// camera or elevation views; in other views they fall through to the
						// checks below.
						if (_wc.GetViewType() == View.ViewType.Camera || _wc.GetViewType() == View.ViewType.Elevation)
						{
							_nextEditOp = new PolyEditOp(_wc, editHandle, editHandle.ObjPtr);
							break;
						}
					}
					if (editHandle.ObjPtr.IsA(TypeID.DIMENSION_OBJECT))
					{
						_nextEditOp = new RefShapeOp(_wc, editHandle, editHandle.ObjPtr);
					}
					else if (editHandle.ObjPtr.IsA(TypeID.MATERIAL_OBJECT))
					{
						_nextEditOp = new MaterialShapeOp(_wc, editHandle, editHandle.ObjPtr);
					}
					else if (editHandle.ObjType != TypeID.LEVEL_GROUP)
					{
						_nextEditOp = new EditDoodadOp(_wc, editHandle, false);
					}
				}
				break;

			case SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE: // top of wall
				_nextEditOp = new HeightChangeOp(_wc, editHandle, info);
				break;

			case SKT_EH_TYPE_ID.MIDDLE_LINE: // wall midpt (arc edit)
				_nextEditOp = new WallArcOp(_wc, editHandle, info);
				break;

			case SKT_EH_TYPE_ID.TREAD_POINT:
				_nextEditOp = new AngledTreadMoveOp(_wc, editHandle, info);
				break;

			case SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_VERTEX: // freewall vertex edit or ExteriorSurface which is handled at the top
				switch (editHandle.ObjPtr.SketchType)
				{
				case TypeID.LevelVertex:
					if (editHandle.ObjPtr.IsA(TypeID.LevelVertex))
					{
						// A vertex shared by only one item starts FreeWallOp; more start
						// VertexMoveOp.
						if (((LevelVertex)editHandle.ObjPtr).Count == 1)
						{
							_nextEditOp = new FreeWallOp(_wc, editHandle, info);
						}
						else
						{
							_nextEditOp = new VertexMoveOp(_wc, editHandle, info);
						}
					}
					break;

				case TypeID.ROOF_WALL_GROUP:
					_nextEditOp = new RoofWallMoveOp(_wc, editHandle, info, false);
					break;
				}
				break;
			}

			// Reset the highlights before launching the new edit op.
			ResetHighlight();

			// Handle and object combinations with no case leave _nextEditOp null and end with an
			// error.
			if (_nextEditOp == null)
			{
				// Skip try and select another object on the mouse down if an edithandle wasn't procssed.
				return UiCore.EDIT_OP_RET.OPR_ERROR;
			}
			else
			{
				_nextEditOp.UpdateSelection(editHandle);
			}
			// LEFTOVER alongside NEXTOP tells the caller the new operation takes over from this
			// press.
			return UiCore.EDIT_OP_RET.OPR_DONE | UiCore.EDIT_OP_RET.OPR_LEFTOVER | UiCore.EDIT_OP_RET.OPR_NEXTOP;
		}

		public PointD GetSelectionPropertyHotspot()
		{
			// The engine must match the view before the tags project their anchors.
			if(_dp != null && _dp.view != null && _dp.engine != null)
			{
				_dp.view.ConfigureRenderEngine(_dp.engine);
			}

			SmartTagComponent propertiesTag = GetSmartTags().GetComponent(SysCore.ImageTags.Properties);
			if(propertiesTag == null)
			{
				// Without a properties tag the origin is returned.
				return PointD.Origin;
			}
			return propertiesTag.ScreenAnchor;
		}

		private SmartTagComponent GetSmartTags()
		{
			// A selection with no extents gets a tag component that does nothing, so callers never
			// receive null.
			if(!GetSmartTagCenterAnchors(_dp, out PointD smartTagCenter, out PointD materialTagCenter))
			{
				return new NoOpSmartTagComponent(_wc);
			}
			PointD tagAnchorPoint = smartTagCenter - SMART_TAG_CENTER_OFFSET;

			bool useNewTexturesUI = UseNewTexturesUI(_wc);

			SktIDs selectedObjectIDs = _wc.GetSelections().GetObjectIDs();
			// Tags are rebuilt only when the cache is empty or the selected IDs changed. The
			// grouping below runs on every call.
			if(_smartTags.Count == 0 || !_selectionOnLastSmartTagsUpdate.IsEqual(selectedObjectIDs))
			{
				_smartTags.Clear();

				if(useNewTexturesUI)
				{
					InitObjectSmartTagComponents();
				}

				// Material-shape tags come first; the standard selection tags are used only when
				// there are none.
				_smartTags.AddRange(SelectOp.GetMaterialShapeSmartTags(_wc, 24));
				if(_smartTags.Count == 0)
				{
					_smartTags.AddRange(SelectOp.GetSelectionStandardSmartTag(_wc, 24, tagAnchorPoint));
				}

				foreach(SmartTagObject smartTag in _smartTags)
				{
					// Tags whose ID is not an ImageTags value count as None and keep their image.
					var smartTagImageTag = smartTag.ID as Sketch.Sys.SysCore.ImageTags? ?? Sketch.Sys.SysCore.ImageTags.None;
					switch(smartTagImageTag)
					{
					case Sketch.Sys.SysCore.ImageTags.Properties:
						smartTag.ImageResourceID = useNewTexturesUI ? "ToolBars.MainToolBar.properties32_new.png" : "ToolBars.MainToolBar.properties32.png";
						break;
					case Sketch.Sys.SysCore.ImageTags.Textures:
						smartTag.ImageResourceID = "ToolBars.MainToolBar.texture32.png";
						break;
					case Sketch.Sys.SysCore.ImageTags.GenerateRooms:
						if(useNewTexturesUI)
						{
							smartTag.ImageResourceID = "ToolBars.MainToolBar.generate_rooms32.png";
						}
						break;
					}
				}

				// The Move tag is offered for reference lines other than rain gutters, wall
				// openings, free-standing stairs and non-wall objects, unless the view hides it.
				if(!_dp.view.IsExtDisplayFlagOn((uint)View.SKDB_VIEW_EXT_DISPLAY_FLAGS.HIDE_3D_MOVEMENT_TAG))
				{
					Selections currentSelections = _wc.GetSelections();
					Base selectedObject = currentSelections.FirstOrDefault()?.SktObject;
					if(selectedObject != null)
					{
						bool showMovementSmartTag = false;

						if(selectedObject.IsA(TypeID.RefLine) || selectedObject.IsA(TypeID.WallOpening) ||
							selectedObject.IsA(TypeID.FREE_STANDING_STAIR) || selectedObject.IsA(TypeID.NON_WALL_OBJECT))
						{
							RefLine asRefLine = selectedObject as RefLine;
							if(asRefLine != null)
							{
								showMovementSmartTag = !asRefLine.IsRainGutter;
							}
							else
							{
								showMovementSmartTag = true;
							}
						}

						if(showMovementSmartTag)
						{
							Base movableObject = selectedObject;

							SmartTagObject moveTag = new SmartTagObject(SysCore.ImageTags.Move, _wc, SysCore.ImageTags.Move, "Rend3D.move3D.png",
																24, RC.SketchCursors.MOVING);
							// The handler captures the object selected at build time; pressing the
							// tag cancels the drag and queues Place3dOp for LButtonDown to hand
							// over.
							moveTag.SetMouseLButtonDownHandler(new SmartTagActionImpl((tag, info) =>
																									{
																										wantdrag = false;
																										_nextEditOp = new Place3dOp(_wc, movableObject);
																									}));
							_smartTags.Add(moveTag);
						}
					}
				}

				// Remember which IDs the cache was built for.
				_selectionOnLastSmartTagsUpdate.Clear();
				_selectionOnLastSmartTagsUpdate.AddRange(selectedObjectIDs);
			}

			// Containers are rebuilt on each call from the cached tags; only the new-UI ribbons
			// are reused.
			SmartTagContainer smartTagGroup = new SmartTagContainer(_wc, null, null);
			if(!useNewTexturesUI)
			{
				// Older UI: tool tags go into a strip anchored at the tag point, and material and
				// move tags are placed separately.
				SmartTagContainer appToolTagGroup = new SmartTagContainer(_wc, new StripLayoutEngine(24, 12, false), null);
				appToolTagGroup.ScreenAnchor = smartTagCenter - SMART_TAG_CENTER_OFFSET;

				// put app tools on 1 toolbar and other tags on another.  Tag locations
				// are set relative to the toolbar's location to make it easier to move the group
				foreach(SmartTagObject tag in _smartTags)
				{
					var smartTagImageTag = tag.ID as Sketch.Sys.SysCore.ImageTags? ?? Sketch.Sys.SysCore.ImageTags.None;
					switch(smartTagImageTag)
					{
					case Sketch.Sys.SysCore.ImageTags.Properties:
					case Sketch.Sys.SysCore.ImageTags.GenerateRooms:
					case Sketch.Sys.SysCore.ImageTags.Textures:
						appToolTagGroup.Add(tag);
						break;
					case Sketch.Sys.SysCore.ImageTags.Move:
						// The Move tag sits at the projected centre of the selection.
						tag.ScreenCenter = materialTagCenter;
						smartTagGroup.Add(tag);
						break;
					case Sketch.Sys.SysCore.ImageTags.MaterialProperties:
						{
							MaterialShape matShape = tag.RefObject as MaterialShape;
							if(matShape != null)
							{
								tag.WorldAnchor = matShape.Poly.GetCenterPoint();
							}
							else
							{
								ExteriorSurface extSurf = tag.RefObject as ExteriorSurface;
								if(extSurf != null)
								{
									tag.ScreenAnchor = GetExtSurfaceTagAnchorPoint(extSurf, _dp);
								}
							}
						}
						smartTagGroup.Add(tag);
						break;
					default:
						appToolTagGroup.Add(tag);
						break;
					}
				}
				smartTagGroup.Add(appToolTagGroup);
			}
			else
			{
				if (_smartTagRibbon == null)
				{
					// The ribbon takes padding, spacing and direction in that order (8, 12, horizontal, as in
					// LevelSliceOp and SelectOp); it has no icon opacity, icons are drawn opaque.
					_smartTagRibbon = new SmartTagRibbon(_wc, SMART_TAG_RIBBON_COLOR, 8.0, 12.0, true);
				}
				else
				{
					// The same ribbon is reused and emptied, then refilled below.
					_smartTagRibbon.Clear();
				}

				_smartTagRibbon.ScreenAnchor = tagAnchorPoint;

				// put app tools on 1 toolbar and other tags on another.  Tag locations
				// are set relative to the toolbar's location to make it easier to move the group
				foreach(SmartTagObject tag in _smartTags)
				{
					var smartTagImageTag = tag.ID as Sketch.Sys.SysCore.ImageTags? ?? Sketch.Sys.SysCore.ImageTags.None;
					switch(smartTagImageTag)
					{
					case Sketch.Sys.SysCore.ImageTags.Properties:
					case Sketch.Sys.SysCore.ImageTags.GenerateRooms:
					case Sketch.Sys.SysCore.ImageTags.Textures:
						_smartTagRibbon.Add(tag);
						break;
					case Sketch.Sys.SysCore.ImageTags.Move:
						tag.ScreenCenter = materialTagCenter;
						smartTagGroup.Add(tag);
						break;
					case Sketch.Sys.SysCore.ImageTags.MaterialProperties:
						SmartTagComponent objTagSet = CreateMaterialPropertiesComponent(tag);
						smartTagGroup.Add(objTagSet);
						break;
					default:
						_smartTagRibbon.Add(tag);
						break;
					}
				}

				// An empty ribbon is left out of the group.
				if(_smartTagRibbon.ChildrenCount > 0)
				{
					smartTagGroup.Add(_smartTagRibbon);
				}
			}

			return smartTagGroup;
		}

		private void InitObjectSmartTagComponents()
		{
			if(_objectSmartTagComponents != null)
			{
				_objectSmartTagComponents.Clear();
			}
			else
			{
				_objectSmartTagComponents = new Dictionary<object, SmartTagComponent>();
			}
		}

		private SmartTagComponent CreateMaterialPropertiesComponent(SmartTagObject tag)
		{
			// Tags without a referenced object are returned unwrapped.
			if(tag.RefObject == null)
			{
				return tag;
			}

			SmartTagRibbon objTag;
			SmartTagComponent setTagComponent;

			// A cached ribbon is moved to the object's current position instead of being rebuilt.
			if(_objectSmartTagComponents.TryGetValue(tag.RefObject, out setTagComponent))
			{
				objTag = setTagComponent as SmartTagRibbon;

				// this case happens if the tag is recreated after moving the touch after clicking where
				// we need to use the same ribbon object but reposition it first.
				MaterialShape matShape = tag.RefObject as MaterialShape;
				if(matShape != null)
				{
					objTag.WorldAnchor = matShape.Poly.GetCenterPoint();
				}
				else
				{
					ExteriorSurface extSurf = tag.RefObject as ExteriorSurface;
					if(extSurf != null)
					{
						objTag.ScreenAnchor = GetExtSurfaceTagAnchorPoint(extSurf, _dp);
					}
				}
				objTag.UpdateComponentPositions();
			}
			else
			{
				// Applied to the textures tag's menu anchor when opening the texture dialog.
				PointD shadowOffset = new PointD(-1.0, -2.0, 0);

				// The tag doesn't have a ribbon (top level container), create one and
				// move the material properties tag into it.
				MaterialShape matShape = tag.RefObject as MaterialShape;
				if(matShape != null)
				{
					objTag = new SmartTagRibbon(_wc, SMART_TAG_RIBBON_COLOR, 8.0, 12.0, true);
					objTag.WorldAnchor = matShape.Poly.GetCenterPoint();
				}
				else
				{
					ExteriorSurface extSurf = tag.RefObject as ExteriorSurface;
					if(extSurf != null)
					{
						objTag = new SmartTagRibbon(_wc, SMART_TAG_RIBBON_COLOR, 8.0, 12.0, true);
						objTag.ScreenAnchor = GetExtSurfaceTagAnchorPoint(extSurf, _dp);
					}
					else
					{
						// Objects that are neither material shapes nor exterior surfaces get the
						// bare tag, and no ribbon is cached for them.
						return tag;
					}
				}

				objTag.Add(tag);

				// create textures tag
				SmartTagObject texturesTag = new SmartTagObject(SysCore.ImageTags.Textures, _wc, SysCore.ImageTags.Textures, "ToolBars.MainToolBar.texture24.png", 24,
																	RC.SketchCursors.HAND, tag.RefObject);
				texturesTag.ToolTipText = RS.TEXTURES;
				objTag.Add(texturesTag);

				texturesTag.SetMouseLButtonDownHandler(new SmartTagActionImpl((i, info) =>
																							{
																								_wc.SendUINotification(UINotification.SHOW_TEXTURE_DIALOG, new List<object>() { texturesTag.MenuAnchor() + shadowOffset, _wc.IHost });
																							}));

				// Cached by referenced object; InitObjectSmartTagComponents empties the cache
				// whenever the tags are rebuilt.
				_objectSmartTagComponents.Add(tag.RefObject, objTag);
			}

			return objTag;
		}

		/// <summary>
		/// Screen points for GetSmartTags, which no version held; written from that caller and
		/// GetExtSurfaceTagAnchorPoint (assumed): smartTagCenter is the projected top corner of the
		/// selected objects' bounding cube, materialTagCenter (where the move tag goes) its projected
		/// centre. False when nothing with extents is selected, as SelectOp's GetSmartTagsAnchor.
		/// </summary>
		private bool GetSmartTagCenterAnchors(DisplayParams dp, out PointD smartTagCenter, out PointD materialTagCenter)
		{
			smartTagCenter = PointD.Origin;
			materialTagCenter = PointD.Origin;
			BoundingCube cube = BoundingCube.Empty;
			foreach (Selection sel in _wc.GetSelections())
			{
				// Objects that are null are skipped; the union grows from BoundingCube.Empty.
				if (sel.SktObject != null)
					cube = cube + sel.SktObject.GetBoundingCube(dp);
			}
			if (cube.IsEmpty())
				return false;
			// NoZ drops the projected depth, leaving a screen point.
			smartTagCenter = dp.engine.Project(cube.Hi).NoZ();
			materialTagCenter = dp.engine.Project(cube.CenterPoint).NoZ();
			return true;
		}

		private PointD GetExtSurfaceTagAnchorPoint(ExteriorSurface extSurf, DisplayParams dp)
		{
			BoundingCube bc = extSurf.GetBoundingCube(dp);
			// Tags for an exterior surface anchor at the projection of its bounding cube's Hi
			// corner.
			return dp.engine.Project(bc.Hi).NoZ();
		}

		public UiCore.NAV_MODE NavMode
		{
			get { return _navMode; }
			set
			{
				_navMode = value;
				// Pan shows the hand; other modes show the arrow outside camera views, and camera
				// views keep the current cursor.
				if (_navMode == UiCore.NAV_MODE.NAV_PAN)
				{
					_cursorID = (int)RC.SketchCursors.HAND;
				}
				else if (_dp.view.Type != View.ViewType.Camera)
				{
					_cursorID = (int)RC.SketchCursors.ARROW;
				}

				SetPointer(new UIInfo());
			}
		}

		public void ClearDrawingCache()
		{
			foreach (Selection sel in _wc.GetSelections())
			{
				// Every selected object drops its render list so it redraws with its new state.
				sel.SktObject.ClearRenderList();
			}
		}

		public void ResetPrim()
		{
			// A new picker and an emptied tag cache; the next GetSmartTags rebuilds the tags.
			_selPrim = new CamSel(_wc.GetDoc());
			_smartTags.Clear();
			_selectionOnLastSmartTagsUpdate.Clear();

			// Rebuilt from the workspace's current view and engine.
			_dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
		}

		public void SetNextOp(EditOp nextOp)
		{
			_nextEditOp = nextOp;
		}

		public override bool IsImmutableOp()
		{
			return true;
		}
	}
}
