/*
 * Places a doodad in the view by driving an InitDoodad primitive from mouse and key events, with a
 * ScopePrim that tracks scope items and tooltips. The constructor prepares both primitives and,
 * for a reference line built from a transfer item, seeds the primitive from its item definition. A
 * button-down starts the drag and builds angle snap lines around the start point. Moves update the
 * drag or the scope tooltip. A button-up pastes, selects and regroups the doodad, and can hand off
 * to a fresh InitDoodadOp through _nextEditOp. _state records progress, and copy mode keeps the op
 * placing further doodads.
 */
using System;
using System.Collections.Generic;
using Sketch.Busi;
using Sketch.Busi.Data;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using static Sketch.UI.Logic.UiCore;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.CoreInterface;

namespace Sketch.UI.Logic {
	/// <summary>Initialize a doodad in the UI.</summary>
	[Serializable]
	public class InitDoodadOp : EditOp {
		/// <summary>
		/// Progress of the op. MULTI_POINT is entered only from LButtonUp in copy mode, and the
		/// state returns to NO_CLICK_YET after each completed placement.
		/// </summary>
		private enum STATE {
			NO_CLICK_YET,
			DRAGGING,
			MULTI_POINT
		}

		private readonly TypeID _objType;
		private STATE _state;
		/// <summary>
		/// Set once copy mode continues placing. After that, a click without movement no longer
		/// runs the scope handling or shows the not-typical-area tip.
		/// </summary>
		private bool _multiPt;
		/// <summary>
		/// Stays null until the first valid button-down, so snapping in LButtonDown and MouseMove
		/// is skipped before then.
		/// </summary>
		private LineSegs _snapLines;  

		public InitDoodadOp(IWorkspaceController wc, TypeID objType, ISketchTransferItemDoc trItem, List<ISketchTransferItemDoc> relatedItems, List<object> data)
			: base(SKT_OP_ID.OP_INIT_DOODAD, wc) {
				_objType = objType;
				_state = STATE.NO_CLICK_YET;
				_snapLines = null;
				_prim = new InitDoodad(_wc.GetDoc());
				_prim.IsOrthoConstrainEvent += IsOrthoConstrain;
				_ptStart = PointD.Origin;
				_ptCurr = PointD.Origin;
				SetDefaultCursor();
				_pScopePrim = new ScopePrim(_wc.GetDoc(), _wc.IsMetric);
				((InitDoodad)_prim).Setup(_wc.GetView().LevelID, _objType, data);

				// Init Item from ItemDef
				if(trItem != null && trItem.ItemDef != null && _objType == TypeID.RefLine) {
					IItemDef2 itemDef = trItem.ItemDef;
					string itemCode = _wc.IHost.BuildCode(trItem.Cat, trItem.Sel);
					((InitDoodad)_prim).InitializeFromItemDef(itemDef, itemCode);
					// now load item
					LoadItemInfo(trItem, relatedItems);
				}
			}
		
		public TypeID GetObjType() {
			return _objType;
		}

		public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs) {
			if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE) return EDIT_OP_RET.OPR_SUCCESS;

			// Undo is recorded only on the first click. Later clicks in copy mode arrive in
			// MULTI_POINT, so they add no further undo.
			if (_state == STATE.NO_CLICK_YET) {
				_wc.AddUndo();
			}
			_ptStart = info.GetCursorPos(usePtAs);

			// A reference line's point is pulled onto the nearest angle snap line unless shift
			// mode is on.
			if (_objType == TypeID.RefLine && _snapLines != null && !_wc.IsShiftMode) {
				this.SnapPoint(ref _ptStart);
			}
			_prim.BeginDrag(_wc.GetView(), ref _ptStart);
			// If the primitive rejects the drag start, OPR_DONE is returned and no state or snap
			// lines are set up.
			if (((InitDoodad)_prim).LastDragValid()) {
				SetDragStarted(true);
				// Snap lines are centred on this start point, so later points snap to directions
				// radiating from it.
				SetupSnapPoints(_ptStart);
				_state = STATE.DRAGGING;
				return EDIT_OP_RET.OPR_SUCCESS;
			}
			return EDIT_OP_RET.OPR_DONE;
		}

		public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs) {
			if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE) return EDIT_OP_RET.OPR_SUCCESS;
			// track the cursor
			// cursor might be placed over an object in the scope
			PointD pos = info.GetCursorPos(usePtAs);
			if (_objType == TypeID.RefLine && _snapLines != null && !_wc.IsShiftMode) {
				this.SnapPoint(ref pos);
			}
			if (_state == STATE.NO_CLICK_YET) {
				if (_pScopePrim.Loaded()) {
					LoadScopeSelections(info, usePtAs);
					
					if(SetScopeToolTip(info)){
						_wc.SendUINotification(UINotification.PAINT);
					}
				}
			} else {
				UIInfo newInfo = new UIInfo();
				newInfo.PosWin = pos;

				// Dragging is blocked when a loaded scope item's definition is marked CantPaste. A
				// missing ItemDef counts as pastable through the ?? false.
				if (!_pScopePrim.Loaded() || !(_pScopePrim.Item.ItemDef?.CantPaste ?? false)) {
					UpdateMeasurements();
					return CommonMouseMove(newInfo, PT_USE_TYPE.PT_LITERAL);
				}
			}
			return EDIT_OP_RET.OPR_SUCCESS;
		}
		
		public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs) {
			if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE) return EDIT_OP_RET.OPR_SUCCESS;
			
			PointD ptIn = info.PosWorld;
			// When no button-down was seen, the drag starts at the release point, so a bare
			// release still pastes at that spot.
			if (!_lButtonDownFired) {
				_ptStart = ptIn;
				_prim.BeginDrag(_wc.GetView(), ref _ptStart);
			}
			
			CommonLButtonUp(info, usePtAs);

			// continue to place items as long as we are in copy mode.
			if (_wc.IsCopyMode && _objType != TypeID.POST_REF && _objType != TypeID.POST_REF2) {
				_multiPt = true;
				_state = STATE.MULTI_POINT;
				_ptStart = info.PosWorldNoSnap;
				_ptCurr = info.PosWorldNoSnap;
				SetDragStarted(true);
				return EDIT_OP_RET.OPR_SUCCESS;
			}
			

			// An unchanged point means a click without a drag. With a scope to act on, it runs
			// Scope instead of pasting.
			if (!_multiPt && ptIn == _ptStart && _pScopePrim.DoScope()) {
				// clicked in scope
				Result ret;
				Scope(info, usePtAs, out ret);
			} else {
				if (!_pScopePrim.Loaded() || !(_pScopePrim.Item.ItemDef?.CantPaste ?? false)) {
					if (((InitDoodad)_prim).IsGroupFiltered(out string msg)) {
						if (_pScopePrim.Loaded()) {
							DisplayGroupFilteredTooltip(msg);
							// When the item is group-filtered, the op ends and a new op is queued
							// with the same scope item, so the user can retry.
							this._nextEditOp = new InitDoodadOp(_wc, _objType, _pScopePrim.Item, _pScopePrim.GetRelatedItems(), null);
							return EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_NEXTOP;
						}
						return EDIT_OP_RET.OPR_DONE;
					}
					else if (!_multiPt && ptIn == _ptStart && _pScopePrim.Loaded()) {
						string sol = RC.GetStr("SKPASTOP_NOT_TYPICAL_AREA");
						DisplayScopeStatusTip(sol, 2500);
					}
					else {
						Base pastedDoodad = ((InitDoodad)_prim).PasteDoodad(_wc.GetView());
						if (pastedDoodad != null) {
							_wc.SelectObj(pastedDoodad);
							_wc.GetCurrentLevel().InsertLevelIntoGrouping();
							if (_pScopePrim.Loaded()) {
								bool doScrollOp = true;
								if (pastedDoodad.IsA(TypeID.RefLine)) {
									DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
									// The scope candidates are anchored at the first control point
									// of the pasted line.
									PointD scopePoint = ((EditableDoodad)((RefLine)pastedDoodad).GetLine()).GetControlPoint(0);
									LoadScopeCandidates(info, (Dimensioned)pastedDoodad, dp, scopePoint, false, false);
									((RefLine)pastedDoodad).IsLineItem = true;
									doScrollOp = false;
								}
								// Don't do a scroll op for lines.
								Scope(info, usePtAs, doScrollOp, out var ret);
							}

							// With view display flag 4 on, a pasted reference line is marked
							// UnderStairs. ValidateRefLine uses the same flag.
							if ((_wc.GetView().IsDisplayFlagOn(4u)) &&
									pastedDoodad.IsA(TypeID.RefLine)) {
								((RefLine)pastedDoodad).UnderStairs = true;
							}
							
							// update groups
							Document objs = _wc.GetDoc();
							UpdateGroupingProcessor upp = new UpdateGroupingProcessor(null);
							upp.Process(objs);
						}
					}
				}
			}
			
			// after pasting, return to the default state
			_state = STATE.NO_CLICK_YET;
			
			// if an item is pastable after this op run another op
			if (_pScopePrim.Loaded()) {
				// Any loaded scope item leads to a fresh op for it, carrying the related items but
				// no extra data.
				_nextEditOp = new InitDoodadOp(_wc, _objType, _pScopePrim.Item, _pScopePrim.GetRelatedItems(), null);
				return EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_NEXTOP;
			}
			return EDIT_OP_RET.OPR_DONE;
		}

		/// <summary>Handles messages like ESCAPE, CONTROL, SHIFT etc etc </summary>
		public override EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg) {
			switch (msg) {
				case MESSAGE_ID.SKE_SHIFT:
					// When a drag is in progress and the primitive is not ortho-constrained,
					// pressing shift re-drags to the unsnapped cursor. The constraint then shows
					// at once without waiting for a mouse move.
					if (_prim != null && !_prim.IsOrthoConstrain() && IsDragStarted()) {
						_prim.DragTo(_wc.GetView(), ref info.PosWorldNoSnap);
						_wc.SendUINotification(UINotification.INVALIDATE_ONLY);
						return EDIT_OP_RET.OPR_SUCCESS;
					}
					break;

				case MESSAGE_ID.SKE_CTRL:
					// Outside shift and copy modes, with a scope item loaded and the left button
					// up, ctrl is reported as not handled instead of passing to the base class.
					if (!_wc.IsShiftMode && !_wc.IsCopyMode && _pScopePrim.Loaded()) {
						if (!info.IsLButtonDown())
							return EDIT_OP_RET.OPR_NOT_HANDLED;
					}
					break;
			}
			return base.HandleSpecialKeyDownMessages(info, msg);
		}
		public override EDIT_OP_RET HandleSpecialKeyUpMessages(UIInfo info, MESSAGE_ID msg) {
			switch (msg) {
				case MESSAGE_ID.SKE_SHIFT:
					if (_prim != null && _prim.IsOrthoConstrain() && IsDragStarted()) {
						_prim.DragTo(_wc.GetView(), ref info.PosWorldNoSnap);
						_wc.SendUINotification(UINotification.PAINT);
					}
				
					// Shift release is always consumed here, even when no redraw was needed.
					return EDIT_OP_RET.OPR_SUCCESS;
			}
			return base.HandleSpecialKeyUpMessages(info, msg);
		}
		public override void Finish() {
			if (_pScopePrim.Loaded()) {
				_wc.SendUINotification(UINotification.HIDE_SCOPE_TOOL_TIP);
			}
			_wc.SendUINotification(UINotification.INVALIDATE);
		}
		public override EDIT_OP_RET Paint(UIInfo info) {
			if (!info.MouseInsideClient && _objType != TypeID.RefLine) {
				return EDIT_OP_RET.OPR_SUCCESS;
			}
			if (_pScopePrim.Loaded()) {
				DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
				_pScopePrim.DisplayTemp(dp);
				_wc.SendUINotification(UINotification.SHOW_SCOPE_TOOL_TIP);
			}
			return base.Paint(info);
		}
		public override EDIT_OP_RET SetPointer(UIInfo info) {
			// The removal cursor takes priority unless a drag is under way. The invalid cursor
			// follows, then the default.
			if (_pScopePrim.ValidRemove() && _state != STATE.DRAGGING) {
				_cursorID = 105;
			} else if (!((InitDoodad)_prim).LastDragValid() || !ValidateRefLine(info)) {
				_cursorID = 2;
			} else {
				SetDefaultCursor();
			}
			return base.SetPointer(info);
		}

		private bool ValidateRefLine(UIInfo info) {
			View view = _wc.GetView();
			// The check applies only to reference lines with display flag 4 on. The cursor must
			// lie inside one of the room polygons for the current level, so an empty polygon set
			// gives false.
			if (_objType == TypeID.RefLine && view.IsDisplayFlagOn(4u)) {
				Sketch.CoreEnumerations.SktID levelId = view.LevelID;
				Polygons polys = _prim.GetRoomPolygons(_wc.GetDoc(), levelId);
				PointD worldPos = info.PosWorldNoSnap;
				foreach (Polygon polygon in polys) {
					if (polygon.IsPtInside(worldPos)) {
						return true;
					}
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Adds one segment per StdAngleIncr degrees, starting at 0 and stopping before 360. For
		/// example, a 45-degree step gives 8 segments. Each segment is 1e6 long and is moved back
		/// by half its direction, so it runs 5e5 either side of the point.
		/// </summary>
		private void SetupSnapPoints(PointD point) {
			_snapLines = new LineSegs();
			PointD lineDir;
			double angle = 0;
			while (angle < 360) {
				PointD pt1 = point;
				lineDir = new PointD(1, 0, 0);
				lineDir = lineDir.RotateXY(Angle.ToTurnDegrees(angle));
				lineDir *= 1e6;
				PointD pt2 = pt1 + lineDir;
				LineSeg line = new LineSeg(pt1, pt2);
				lineDir *= -0.5;
				line = line.Translate(lineDir);
				_snapLines.Add(line);
				angle += DimDefs.StdAngleIncr;
			}
		}
		/// <summary>
		/// Keeps the nearest snap line, replacing it only when another is closer by more than 1.0
		/// in squared distance, so the earlier line wins near-ties. The point is then projected
		/// onto that line.
		/// </summary>
		private void SnapPoint(ref PointD pt) {
			if (_snapLines.Count > 0) {
				PointD pt1 = pt;
				LineSeg line1 = _snapLines[0];
				for (int ii = 1; ii < _snapLines.Count; ii++) {
					LineSeg line2 = _snapLines[ii];
					double dist2 = line2.DistanceSquaredXY(pt1);
					double dist1 = line1.DistanceSquaredXY(pt1);
					if (dist2 < dist1 - 1.0) {
						line1 = line2;
					}
				}
				pt = line1.SnapPointXY(pt1, 1e-6);
			}
		}
	}
}
