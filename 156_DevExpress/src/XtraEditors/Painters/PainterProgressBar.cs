/*
 * Lets the base paint the frame and return the client rectangle. It then draws the scale, solid or
 * segmented, and finally the progress text when that text is non-empty.
 */
namespace DevExpress.XtraEditors.Painters {
	using System.Drawing;
	using DevExpress.Utils.Paint;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors.Persistent;
	public class PainterProgressBar : PainterBaseEdit {
		#region PaintEditor
		public override Rectangle PaintForeground(Graphics g, BaseEditViewInfo vi) {
			Rectangle clientRect = base.PaintForeground(g, vi);
			ProgressBarViewInfo pbvi = vi as ProgressBarViewInfo;
			if(pbvi.SolidViewStyle)
				DrawSolidProgressBarScale(g, pbvi, clientRect);
			else
				DrawBrokenProgressBarScale(g, pbvi, clientRect);
			if(pbvi.ProgressText.Length > 0)
				XPaint.Graphics.DrawString(g, pbvi.ProgressText, pbvi.Style.Font, pbvi.Style.ForeBrush, clientRect, pbvi.ProgressStrFormat);
			return clientRect;
		}
		/// <summary>
		/// ScaleRect gets the gradient scale brush and the unfilled remainder gets the back brush.
		/// Horizontally that is the part right of the scale, e.g. client 0..200 with scale right 80
		/// fills 80..200; vertically it is the part above the scale.
		/// </summary>
		protected virtual void DrawSolidProgressBarScale(Graphics g, ProgressBarViewInfo pbvi, Rectangle clientRect) {
			if(!pbvi.ScaleRect.IsEmpty)
				XPaint.Graphics.FillGradientRectangle(g, pbvi.ScaleBrush, pbvi.ScaleRect);
			if(!pbvi.VertKind && pbvi.ScaleRect.Right != clientRect.Right)
				XPaint.Graphics.FillGradientRectangle(g, pbvi.Style.BackBrush,
					new Rectangle(pbvi.ScaleRect.Right, clientRect.Top, clientRect.Right - pbvi.ScaleRect.Right, clientRect.Height));
			else {
				if(pbvi.VertKind && pbvi.ScaleRect.Top != clientRect.Top)
					XPaint.Graphics.FillGradientRectangle(g, pbvi.Style.BackBrush,
						new Rectangle(pbvi.ScaleRect.Left, clientRect.Top, pbvi.ScaleRect.Width, pbvi.ScaleRect.Top - clientRect.Top));
			}
		}
		/// <summary>
		/// Inverse fill: BrokenScaleRgn gets the back brush and the rest of the client gets the
		/// scale brush; nothing is drawn when the region is null.
		/// </summary>
		protected virtual void DrawBrokenProgressBarScale(Graphics g, ProgressBarViewInfo pbvi, Rectangle clientRect) {
			if(pbvi.BrokenScaleRgn != null) {
				XPaint.Graphics.FillRegion(g, pbvi.Style.BackBrush, pbvi.BrokenScaleRgn);
				Region r = new Region(clientRect);
				r.Exclude(pbvi.BrokenScaleRgn);
				XPaint.Graphics.FillRegion(g, pbvi.ScaleBrush, r);
			}
		}
		#endregion
	}
}
