/*
 * Moves a free-standing wall, or a copy of it in copy mode, by dragging its edit handle.
 * LButtonDown records undo, optionally clones the wall with new end vertices, and starts the move
 * primitive. MouseMove drags the primitive and looks for another free-standing wall at either end
 * to measure against. LButtonUp ends the drag and reruns surface and algorithm processing, or
 * undoes if the drop is refused. Tab rotates the moving wall, Escape rolls back a started drag,
 * and bit 0x2 of _flags records whether the last drag step succeeded, which the pointer shows.
 */
using System;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.Interface.Extras;

namespace Sketch.UI.Logic
{
	[Serializable]
	public class MoveFreeWallOp : EditOp
	{
		private uint _flags;
		private readonly MoveFreeWallPrim _pWallPrim;
		private readonly WallSegSel _pWallSeg;

		public MoveFreeWallOp(IWorkspaceController pWorkspace, EditHandle edHandle, UIInfo info) : base(SKT_OP_ID.OP_MOVE_FREE_STANDING_WALL, pWorkspace)
		{
			_edHandle = edHandle;
			// The workspace undo is handed to the primitive as a callback.
			_pWallPrim = new MoveFreeWallPrim(_wc.GetDoc(), _wc.GetView().LevelID, new Action(_wc.Undo));
			_pWallSeg = new WallSegSel();
			_cursorID = 114;
			// The mouse projection is derived once, at construction, from the handle's hot spot.
			DeriveProjectionData(out _mouseProjection, _wc, info, edHandle.HotSpot, null);
		}

		public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			PointD ptMouse = ConvertPoint(info, usePtAs).Pt;
			if (_edHandle != null)
			{
				Base pBase = _edHandle.ObjPtr;
				if (!pBase.IsA(TypeID.Wall))
				{
					return UiCore.EDIT_OP_RET.OPR_ERROR;
				}

				// Undo is recorded before any cloning, so a single undo removes both the copy and
				// its movement.
				_wc.AddUndo();
				_measurements.Clear();

				// If we're copying, create a clone to manipulate
				if (_wc.IsCopyMode)
				{
					Level pLevel = _wc.GetCurrentLevel();
					Wall pClonedWall = (Wall)pBase.CloneWithNewIDs<Wall>();
					pClonedWall.MoveUnder(pLevel);

					// Need to make new ends for copied wall
					LevelVertex pEnd0 = pLevel.AddChildObject<LevelVertex>();
					LevelVertex pEnd1 = pLevel.AddChildObject<LevelVertex>();
					PointD ptEnd0 = ((Wall)pBase).GetVertex(0).Point;
					PointD ptEnd1 = ((Wall)pBase).GetVertex(1).Point;

					pEnd0.Point = ptEnd0;
					pEnd0.AddWallID(pClonedWall.ID);
					pClonedWall.SetVertexID(0, pEnd0.ID);
					pClonedWall.SetEnd(pEnd0.ID, ptEnd0);

					pEnd1.Point = ptEnd1;
					pEnd1.AddWallID(pClonedWall.ID);
					pClonedWall.SetVertexID(1, pEnd1.ID);
					pClonedWall.SetEnd(pEnd1.ID, ptEnd1);

					pBase = pClonedWall;
				}

				_pWallPrim.BeginDrag(pBase, ref ptMouse);
				_pWallPrim.GetMeasurements(_measurements, 0xffffffff, _wc.ViewIs3D);
				SetDragStarted(true);
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}
			return UiCore.EDIT_OP_RET.OPR_ERROR;
		}

		public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			if (info.IsLButtonDown())
			{
				PointD point = info.GetCursorPos(usePtAs);
				point = point.ProjectXY();

				bool didDrag = _pWallPrim.DragTo(_wc.GetView(), ref point, _wc.GetDoc().DocPrefs.MergeSnapDist);
				SktMath.AssignFlag(ref _flags, 0x00000002, didDrag);

				// Use point instead of original drag error due to possible straightening of vertices
				if (didDrag)
				{
					DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
					// If EndDrag refuses the drop, the undo recorded in LButtonDown is applied and
					// the operation ends.
					if (!_pWallPrim.EndDrag(dp, ref point, 254)) // No start/end overlap allowed
					{
						_wc.Undo(false);
						return UiCore.EDIT_OP_RET.OPR_DONE;
					}
					// After a successful drop, wall surfaces are rebuilt, the level is cleaned up,
					// algorithms are rerun and the selection is restored, in that order.
					UpdateWallSurfacesProcessor proc = new UpdateWallSurfacesProcessor(true, 0, true);
					proc.Process(_wc.GetDoc());
					_wc.GetCurrentLevel().Cleanup();

					UpdateAlgorithmProcessor proc2 = new UpdateAlgorithmProcessor();
					proc2.Process(_wc.GetDoc());

					ReSelectCurrent();
					return UiCore.EDIT_OP_RET.OPR_DONE;
				}
				return UiCore.EDIT_OP_RET.OPR_ERROR;
			}
			return UiCore.EDIT_OP_RET.OPR_DONE;
		}

		public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			if (info.IsLButtonDown())
			{
				PointD point = info.GetCursorPos(usePtAs);
				point = point.ProjectXY();
				Drag(ref point);

				DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
				TypeIDs allowed = new TypeIDs(new TypeID[] { TypeID.Wall, TypeID.POLYGONALWALLSEGMENT });
				// Each end of the moving wall is tested for plain or polygonal walls under it. The
				// first free-standing wall other than the moving one seeds the segment selector
				// for measurements, and both loops stop there.
				if (_pWallPrim.Wall == null)
				{
					return UiCore.EDIT_OP_RET.OPR_ERROR;
				}
				PointD[] ends = { _pWallPrim.Wall.GetVertex(0).Point, _pWallPrim.Wall.GetVertex(1).Point };
				bool didSnap = false;

				_measurements.Clear();

				foreach (PointD endPt in ends)
				{
					UnProjectData data = new UnProjectData(_wc.ViewIs3D, endPt);
					_wc.SelectPrim.Select(dp, ref data, allowed);
					Bases found = new Bases();
					_wc.SelectPrim.GetAllCandidates(found);
					foreach (Wall pWall in found)
					{
						// Make sure wall is free standing and not our moving wall (it may be snapped back onto old position)
						if (pWall.IsA(TypeID.Wall) && pWall.IsFreeStanding() && pWall.ID != _pWallPrim.Wall.ID)
						{
							_pWallSeg.BeginDrag(pWall, pWall.ID, endPt);
							_pWallSeg.GetMeasurements(_measurements, 0xffffffff, _wc.ViewIs3D);
							didSnap = true;
							break;
						}
					}
					if (didSnap)
						break;
				}
			}
			else
			{
				return UiCore.EDIT_OP_RET.OPR_ERROR;
			}
			_wc.SendUINotification(UINotification.INVALIDATE);
			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		public override UiCore.EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
		{
			// Tab, outside copy mode, rotates the wall about its base-line midpoint by the
			// standard angle increment, with the sign set by Shift.
			if (msg == MESSAGE_ID.SKE_TAB && !_wc.IsCopyMode)
			{
				Wall pWall = _pWallPrim.Wall;
				PointD ptYaw1 = pWall.GetBaseLineEndPoint(0);
				PointD ptYaw2 = pWall.GetBaseLineEndPoint(1);
				PointD center = PointD.GetMidPoint(ptYaw1, ptYaw2);

				Transform transform = new Transform();
				transform.Translate(-center);
				transform.RotateXY(Angle.ToTurnDegrees(_wc.IsShiftMode ? DimDefs.StdAngleIncr : -DimDefs.StdAngleIncr));
				transform.Translate(center);
				_pWallPrim.TransformWall(transform);

				_wc.SendUINotification(UINotification.PAINT);
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}
			// Escape cancels any drag and cleans up the level, then still passes the key on to the
			// base handler.
			if (msg == MESSAGE_ID.SKE_ESCAPE)
			{
				OnRButtonDownOrEscape();
			}
			return base.HandleSpecialKeyDownMessages(info, msg);
		}

		public override void Finish()
		{
			_wc.SendUINotification(UINotification.INVALIDATE);
		}

		public override UiCore.EDIT_OP_RET Paint(UIInfo info)
		{
			DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
			if (info.IsLButtonDown())
			{
				_pWallPrim.Display(dp);
				_measurements.Display(dp);
			}
			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		public override void MakeCurrent(bool current)
		{
			_wc.SendUINotification(UINotification.INVALIDATE);
		}

		private void Drag(ref PointD point)
		{
			bool didDrag = _pWallPrim.DragTo(_wc.GetView(), ref point, _wc.GetDoc().DocPrefs.MergeSnapDist);
			SktMath.AssignFlag(ref _flags, 0x00000002, didDrag);
		}

		public override UiCore.EDIT_OP_RET SetPointer(UIInfo info)
		{
			// While the button is down and the last drag step failed, cursor 2 is shown; otherwise
			// 114 is shown.
			_cursorID = info.IsLButtonDown() && !SktMath.IsFlagOn(_flags, 0x00000002) ? 2 : 114;
			return base.SetPointer(info);
		}

		private void OnRButtonDownOrEscape()
		{
			// If dragging cancel current operation
			if (IsDragStarted())
			{
				SetDragStarted(false);
				_wc.Undo();	// Remove work from partial operation
			}
			CleanUpLevelOnRButtonDownOrEscape();
		}
	}
}
