/*
 * After the base button-edit extras, fills the spin editor's MiddleLine with the control colour
 * when it is non-empty, and returns the base brush unchanged.
 */
namespace DevExpress.XtraEditors.Painters {
	using System.Drawing;
	using DevExpress.Utils;
	using DevExpress.Utils.Paint;
	using DevExpress.XtraEditors.ViewInfo;
	public class PainterSpinEdit : PainterButtonEdit {
		#region PaintButton
		protected override Brush DrawAdditionalRectangles(Graphics g, ButtonEditViewInfo bvi) {
			Brush res = base.DrawAdditionalRectangles(g, bvi);
			SpinEditViewInfo sbvi = bvi as SpinEditViewInfo;
			if(!sbvi.MiddleLine.IsEmpty)
				XPaint.Graphics.FillRectangle(g, SystemBrushes.Control, sbvi.MiddleLine);
			return res;
		}
		#endregion
	}
}
