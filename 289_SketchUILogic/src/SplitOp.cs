/*
 * Previews and applies a split of a room or floor. On each mouse move, the room or floor under the
 * cursor is picked and the SplitPrim computes a split with a normal turned toward the camera;
 * measurements are then rebuilt and a repaint is requested. When nothing is picked, the split is
 * cleared. While a split exists, Paint draws the split polygons and their measurements. A left
 * click records an undo point, performs the split and ends the op, and Shift-rotate flips the
 * split orientation.
 */
using Sketch.Busi;
using Sketch.Interface;
using Sketch.Sys;
using static Sketch.UI.Logic.UiCore;

namespace Sketch.UI.Logic
{
	public class SplitOp : EditOp
	{
		public SplitOp(IWorkspaceController wc)
			: base(SKT_OP_ID.OP_SPLIT, wc)
		{
			// The base class holds this primitive in `_prim`; the `SplitPrim` property casts it
			// back to reach the split-specific members.
			this._prim = new SplitPrim(wc.SktDoc);
			this.SetDefaultCursor();
		}

		public SplitPrim SplitPrim
		{
			get
			{
				return this._prim as SplitPrim;
			}
		}

		public override void Finish()
		{
		}

		public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
		{
			// A click with no computed split is ignored, and the op stays active.
			if (this.SplitPrim.HasSplit)
			{
				// The undo point is recorded before `DoSplit`, so it captures the document before
				// it changes.
				this._wc.AddUndo();
				this.SplitPrim.DoSplit();
				return EDIT_OP_RET.OPR_DONE;
			}

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
		{
			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
		{
			DisplayParams dp = new DisplayParams(0u, this._wc.GetView(), this._wc.Engine);
			TypeIDs ids = new TypeIDs(TypeID.Room, TypeID.Floor);

			// Only Room and Floor objects can be picked; `pBase` and `pickPt` are valid only when
			// this returns true.
			if (this.Select(info, dp, ids, out Base pBase, out PointD pickPt) == true)
			{
				// Snapping is off only for `PT_NON_SNAPPING`. The picked object is cast to
				// `IHasPolygon`, so any Room or Floor picked here must implement it.
				this.SplitPrim.CalculateSplit(pBase, pickPt, (usePtAs != PT_USE_TYPE.PT_NON_SNAPPING),
					GetSplitNormal(dp.view, (pBase as IHasPolygon).GetPolygon().GetSurfaceNormal()));
				// The list is cleared before refilling, so measurements from the previous cursor
				// position never remain.
				this._measurements.Clear();
				this.SplitPrim.GetMeasurements(this._measurements);
				this._measurements.Update();
				this._wc.SendUINotification(UINotification.PAINT);
			}
			else
			{
				// Moving off every room and floor drops the split, so a click there does nothing;
				// no repaint is requested here.
				this.SplitPrim.ClearSplit();
			}

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		/// <summary>
		/// Flips the polygon normal so it never points along the view direction. For example, with
		/// the camera looking straight down, dir = (0,0,-1): a normal (0,0,-1) gives a dot product
		/// of 1 and becomes (0,0,1), while (0,0,1) gives -1 and is kept. A dot product of exactly 0
		/// also keeps it.
		/// </summary>
		private PointD GetSplitNormal(View view, PointD polyNormal)
		{
			view.GetCamera(out PointD pos, out PointD look, out PointD up);

			PointD dir = look - pos;

			if (dir.DotProduct(polyNormal) > 0.0)
			{
				return -polyNormal;
			}
			else
			{
				return polyNormal;
			}
		}

		public override EDIT_OP_RET Paint(UIInfo info)
		{
			if (this.SplitPrim.HasSplit == true)
			{
				DisplayParams dp = new DisplayParams(0u, this._wc.GetView(), this._wc.Engine);
				this.DrawSplitPolygons(dp);
				this._measurements.Display(dp);
			}

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override EDIT_OP_RET HandleSpecialKeyUpMessages(UIInfo info, MESSAGE_ID msg)
		{
			if (msg == MESSAGE_ID.MSG_SHIFT_ROTATE)
			{
				this._measurements.Clear();
				this.SplitPrim.ToggleOrientation();
				this.SplitPrim.GetMeasurements(this._measurements);
				this._measurements.Update();
				this._wc.SendUINotification(UINotification.PAINT);
			}

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		private void DrawSplitPolygons(DisplayParams dp)
		{
			Polygons polys = this.SplitPrim.SplitPolygons;

			if (polys != null)
			{
				dp.engine.SetPenColor(-1);
				dp.engine.SetLineWidth(3.0);
				dp.engine.SetFillColor(DrawProps.GetDrawProp(DrawingProps.FLOOR_SURFACE).FillColor);

				foreach (Polygon poly in polys)
				{
					// Each polygon is copied, so the offset below never moves the primitive's own
					// polygons.
					Polygon translated = new Polygon(poly);
					// The copy is shifted 2 × 76.2 units along its own normal before it is filled.
					translated.Translate(translated.GetSurfaceNormal() * 2.0 * 76.2);
					dp.engine.Polygon(translated, RenderFillType.RFT_FILL);
				}
			}
		}
	}
}
