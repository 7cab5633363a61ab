using System;
using System.Linq;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.Interface.Extras;
using static Sketch.UI.Logic.UiCore;
using DOUBLE = System.Double;

namespace Sketch.UI.Logic
{
	/// <summary>
	/// Base for edit ops that place or reshape custom shapes; vertex snapping is skipped while
	/// editing an existing shape so vertices follow the cursor exactly.
	/// </summary>
	public abstract class ShapeOp : EditOp
	{
		#region data members

		protected ShapePrim _shapePrim;

		protected StateMachine _state;
		protected bool _editingExistingShape;
		
		protected bool _addedUndo;	// keep track so that we can remove the undo if no change
		protected Base _objPtr;	// face or group object when setting vertices

		protected bool _isBreak; // flag that is set when op breaks up due to Cngs

		protected EditHandle _editHandle;

		/// <summary>Written from the derived ops' calls (RefShapeOp, MaterialShapeOp): the op
		/// works through the given shape primitive.</summary>
		protected ShapeOp(SKT_OP_ID id, IWorkspaceController wc, ShapePrim shapePrim) : base(id, wc)
		{
			_prim = _shapePrim = shapePrim;
		}

		#endregion
		#region methods

		protected Base GetDestObject(Shape shape)
		{
			// Stays null when the shape has no valid face, surface or contain group ID, so callers
			// must handle a null destination.
			Base destObj = null;

			// face
			if (IDMethods.IsValid(shape.FaceID))
				destObj = shape.GetContainGroup();

				// surface
			else if (IDMethods.IsValid(shape.SurfaceID))
			{
				// A face is checked before a surface, so a shape with both IDs goes to its
				// containing group, not the surface.
				destObj = shape.GetByID<Base>(shape.SurfaceID);

			}

			// group or shape with no surface or face
			else if (IDMethods.IsValid(shape.ContainGroupID))
				destObj = shape.GetContainGroup();
			
			return (destObj);
		}

		//Populate the candidates so that PlaceCustomShape3D has the list for determining whether shape is over an object or not
		protected void TryPopulateMoveToCandidates(UIInfo info, PT_USE_TYPE usePtAs)
		{
			// The render engine is configured for the current view before selecting, because the
			// point is unprojected through that engine.
			var displayParams = new DisplayParams(0, _wc.GetView(), _wc.Engine);
			displayParams.view.ConfigureRenderEngine(displayParams.engine);

			//Need unproject here now because Select expects unprojected point.
			var point = ConvertPoint(info, usePtAs);
			// Passing true here differs from GetObjectUnderCursor, which selects with the default
			// for that argument.
			_wc.SelectPrim.Select(displayParams, ref point, _shapePrim.GetValidTypes(), true);

			var candidates = new Bases();
			_wc.SelectPrim.GetAllCandidates(candidates);

			// Replaced on every call, so the list only reflects objects under the latest cursor
			// position.
			_shapePrim.MoveToCandidates = candidates;
		}

		protected PointD GetMousePosition(UIInfo info)
		{
			var screenPt = info.GetCursorPos(PT_USE_TYPE.PT_NORMAL);

			//Vertex manipulation. Don't snap to vertices.
			if (_editingExistingShape)
				return screenPt;

			// Snapping uses screen coordinates; each snapped result takes the cursor's Z back so
			// depth is never lost by snapping.
			var displayParams = new DisplayParams(0, _wc.GetView(), _wc.Engine);

			// first attempt to snap to required point to locate place shape drawing points
			if (this.SnapToVertex(displayParams, screenPt, out var newScreenPt))
			{
				newScreenPt = newScreenPt.SetZ(screenPt.Z);
				return newScreenPt;
			}

			// else attempt to snap perpendicular to object to locate place shape drawing points    
			if (this.SnapToDestPoly(displayParams, screenPt, out newScreenPt))
			{
				newScreenPt = newScreenPt.SetZ(screenPt.Z);
				return newScreenPt;
			}

			return screenPt;
		}

		//Gets face and surface objects under the cursor.
		protected Base GetObjectUnderCursor(UIInfo info, PT_USE_TYPE usePtAs)
		{
			/*
			 * Planes and Move-to faces are the candidate objects.
			 * SelectPrim ignores Z coordinates, so can't just specify Move-to faces.
			 */
			var candidateTypes = _shapePrim.GetValidTypes();
			// No valid types means nothing can host the shape, so no level fallback is returned
			// either.
			if (candidateTypes is null)
				return (null);

			var view = _wc.GetView();
			var displayParams = new DisplayParams(0, view, _wc.Engine);

			//Need unproject here now because Select expects unprojected point.
			var pt = this.ConvertPoint(info, usePtAs);
			_wc.SelectPrim.Select(displayParams, ref pt, candidateTypes);
			var candidates = new Bases();
			_wc.SelectPrim.GetAllCandidates(candidates);

			//Try to get a face first. If cursor not over anything, return current level.
			return candidates.FirstOrDefault(IsFlat) ?? view.GetCurrentLevel();
		}

		//Check whether cursor is over a face that is not vertical, not over other object.
		private static bool IsFlat(Base baseObj)
		{
			// A zero normal Z means a vertical face; such faces are skipped so a shape is never
			// hosted on a wall.
			if (baseObj is ICanHostShape hostShape &&
				!PlaceCustomShape3D.GetSelectionPolygon(baseObj, hostShape).GetSurfaceNormal().Z.EQ0())
				return true;
			
			return false;
		}

		// Returns a refined point moved off a pixel to snap to an existing vertex
		private bool SnapToVertex(DisplayParams dp, PointD mousePt, out PointD snapPt)
		{
			// Snapping to a vertex takes priority over snapping to a side; the first vertex within
			// the tolerance wins, not the nearest.
			var poly = _shapePrim.GetDestScreenPoly(dp);

			// Fewer than 3 points is not a polygon, so the mouse point is returned unchanged.
			if (Polygon.NullOrEmpty(poly, 3))
			{ // Ensure poly has at least 3 sides
				snapPt = mousePt;
				return false;
			}
			
			foreach (var pt in poly)
				if (pt.IsEqualByDistance(mousePt, 400d))
				{
					snapPt = pt;
					return true;
				}

			snapPt = mousePt;
			return false;
		}

		// Returns a refined point to snap perpendicular to an existing polygon side
		private bool SnapToDestPoly(DisplayParams dp, PointD mousePt, out PointD snapPt)
		{
			var poly = _shapePrim.GetDestScreenPoly(dp);

			if (poly is null)
			{
				snapPt = mousePt;
				return false;
			}
			
			// Only sides whose perpendicular foot lies between their endpoints (parameter 0..1)
			// count, so extensions of a side never snap.
			for (var i = 0; i < poly.Count; i++)
			{
				var side = poly.GetSide(i);
				// The squared distance is rooted so it compares against the same 400 tolerance
				// used by vertex snapping.
				var dist = Math.Sqrt(side.PerpendicularDistanceSquared(mousePt));

				if (dist < 400d && side.SnapPoint(mousePt, out snapPt, 1e-06).Range0_1())
					return true;
			}

			snapPt = mousePt;
			return (false);
		}

		protected void FinishVertices()
		{
			// The state is reset before the prim finishes so a later mouse move isn't treated as a
			// vertex move.
			_state = StateMachine.INITIAL;
			_shapePrim.FinishVertices(_wc.GetView());
		}

		public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
		{
			((ShapePrim)_prim).ViewIs3D = _wc.ViewIs3D;
			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
		{
			((ShapePrim)_prim).ViewIs3D = _wc.ViewIs3D;

			// Edit handles are reset while a vertex moves so stale handles aren't drawn at the old
			// position.
			if (_state == StateMachine.MOVE_VERTEX)
				_wc.ResetEditHandles();

			var mousePos = GetMousePosition(info);

			// Candidates must be refreshed before dragging, since the drag uses them to decide
			// whether the shape is over an object.
			TryPopulateMoveToCandidates(info, usePtAs);

			//Custom shapes need to be recalculated with their actual info every time cursor moves.
			if (_editHandle is null)
				_shapePrim.DragToCreatingNewShape(_wc.GetView(), ref mousePos);
			else
				_shapePrim.DragTo(_wc.GetView(), info.PosWin, usePtAs == PT_USE_TYPE.PT_NORMAL);

			var displayParams = new DisplayParams(0, _wc.GetView(), _wc.Engine);

			// The snapped position is used here so the highlight matches where the vertex will
			// land.
			_shapePrim.HighlightVertexIfHoveringOver(displayParams, mousePos, 400d);

			_wc.SendUINotification(UINotification.INVALIDATE);
			return EDIT_OP_RET.OPR_SUCCESS;
		}

		//Draws shape's opaque fill color inside of custom shape drag when creating new shapes
		public override void DisplayDrag(DisplayParams dp)
		{
			base.DisplayDrag(dp);
			((EditPrimitive)_shapePrim).DisplayDrag(dp);
		}

		private PointD Unproject2D(PointD screenPt)
		{
			return _wc.Engine.UnProject(screenPt);
		}
	}
	#endregion
}
