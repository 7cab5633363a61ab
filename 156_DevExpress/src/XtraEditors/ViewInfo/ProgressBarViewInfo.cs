/*
 * Holds the layout for a progress bar editor: the filled scale rectangle, its gradient brush, the
 * region used for the broken style, the caption text and its string format. CalcCore derives these
 * from the position, the range and the orientation. Offset, Assign and Compare keep the extra
 * fields in step with the base view info.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils.Paint;
using DevExpress.Utils;
using DevExpress.XtraEditors.Persistent;

namespace DevExpress.XtraEditors.ViewInfo {
	public class ProgressBarViewInfo : BaseEditViewInfo {
		/// <summary>
		/// Set in SetDisplayText from the edit value and read by CalcCore, so the display text must
		/// be set before the layout is calculated.
		/// </summary>
		public int Position;
		public Rectangle ScaleRect;
		public Brush ScaleBrush;
		public Region BrokenScaleRgn;
		public string ProgressText;
		public StringFormat ProgressStrFormat;
		public bool VertKind;
		public bool SolidViewStyle;

		/// <summary>
		/// Only a gradient brush is translated; a solid brush does not depend on its position.
		/// </summary>
		protected void OffsetScaleBrush(int x, int y) {
			if (ScaleBrush is LinearGradientBrush) {
				((LinearGradientBrush)ScaleBrush).TranslateTransform((float)x, (float)y);
			}
		}

		protected override void OffsetCore(int x, int y) {
			base.OffsetCore (x, y);
			ScaleRect.Offset(x, y);
			OffsetScaleBrush(x, y);
			// The region is moved together with ScaleRect so the broken-style cutouts stay aligned
			// with the bar.
			BrokenScaleRgn.Translate(x, y);
		}
		protected override void SetDisplayText() {
			base.SetDisplayText ();
			// Convert.ToInt32 yields 0 for a null value and throws for text that is not numeric.
			// The result then passes through the properties' CheckValueBounds.
			Position = ((PersistentProgressBar)Persistent).CheckValueBounds(Convert.ToInt32(EditValue));
		}

		public ProgressBarViewInfo(PersistentBaseEdit persist) : base(persist) {
			Position = 0;
			ScaleRect = Rectangle.Empty;
			ScaleBrush = null;
			BrokenScaleRgn = new Region();
			ProgressText = string.Empty;
			ProgressStrFormat = new StringFormat();
			VertKind = false;
			SolidViewStyle = true;
		}

		/// <summary>
		/// Without a title, the bar asks for only 1x1. With a title, it uses the base text-based
		/// best fit.
		/// </summary>
		protected override Size CalcBestFitCore(Graphics g) {
			Size progressMinSize = new Size(1, 1);
			if (((PersistentProgressBar)Persistent).ShowTitle) {
				return base.CalcBestFitCore (g);
			}
			return progressMinSize;			
		}

		/// <summary>
		/// The brush, region and string format are reference fields, so after Assign both view
		/// infos share the same objects.
		/// </summary>
		public override void Assign(BaseEditViewInfo viewInfo) {
			base.Assign(viewInfo);
			if (viewInfo is ProgressBarViewInfo) {
				ProgressBarViewInfo vi = viewInfo as ProgressBarViewInfo;
				Position = vi.Position;
				ScaleRect = vi.ScaleRect;
				ScaleBrush = vi.ScaleBrush;
				BrokenScaleRgn = vi.BrokenScaleRgn;
				ProgressText = vi.ProgressText;
				ProgressStrFormat = vi.ProgressStrFormat;
				VertKind = vi.VertKind;
				SolidViewStyle = vi.SolidViewStyle;
			}
		}
		
		/// <summary>
		/// A difference in position, scale rect, text, orientation or style adds the whole bounds
		/// to the update region and reports a mismatch.
		/// </summary>
		public override bool Compare(BaseEditViewInfo viewInfo) {
			bool res = base.Compare(viewInfo);
			ProgressBarViewInfo info2 = viewInfo as ProgressBarViewInfo;
			if (info2 != null && (info2.Position != Position || 
				info2.ScaleRect != ScaleRect || info2.ProgressText != ProgressText ||
				info2.VertKind != VertKind || info2.SolidViewStyle != SolidViewStyle)) {
				if (UpdateRegion != null) 
					UpdateRegion.Union(Bounds);
				res = false;
			}
			return res;
		}

		#region CalcInternal

		/// <summary>
		/// Angle 270 runs the gradient upward for vertical bars, and 0 runs it left to right. When
		/// the inflated rect is still empty, a solid brush of StartColor is used instead of a
		/// gradient.
		/// </summary>
		protected void CreateBrush(Rectangle rect) {
			float angle = VertKind ? 270f : 0f;
			rect.Inflate(1, 1);
			PersistentProgressBar progress = Persistent as PersistentProgressBar;
			if (rect.Width > 0 && rect.Height > 0) {
				ScaleBrush = new LinearGradientBrush(rect, progress.StartColor, progress.EndColor, angle);
			} else {
				ScaleBrush = BrushSetCollection.GetItem(progress.StartColor).Normal.Brush;
			}
		}

		protected override void CalcCore(MouseButtons buttons, Point mousePosition, Rectangle bounds, bool calcBrushes) {
			base.CalcCore(buttons, mousePosition, bounds, calcBrushes);
			Rectangle cr = Persistent.BorderStyleTranslated.ClientRectangle(Bounds);
			PersistentProgressBar properties = Persistent as PersistentProgressBar;
			// The offset of Position from Minimum is divided by the span; when Maximum equals
			// Minimum this is a float division by zero, and its result is only used on the filled
			// path and for the percent caption.
			float posRate = (float)(Position - properties.Minimum) / (float)(properties.Maximum - properties.Minimum);
			ScaleRect = cr;
			VertKind = properties.ProgressKind == ProgressKind.Vertical;

			SolidViewStyle = properties.ProgressViewStyle == ProgressViewStyle.Solid;
			// Example: Minimum 0, Maximum 200, Position 50 gives posRate 0.25. A 120-pixel-wide
			// client area then yields a 30-pixel scale. Vertically, a height of 80 gives 20, and Y
			// moves down by 60 so the bar grows from the bottom.
			if (properties.Maximum != properties.Minimum && Position > properties.Minimum) {
				if (!VertKind) {
					ScaleRect.Width = Math.Min(Convert.ToInt32(posRate * cr.Width), cr.Width);
				} else {
					ScaleRect.Height = Math.Min(Convert.ToInt32(posRate * cr.Height), cr.Height);
					ScaleRect.Y += cr.Height - ScaleRect.Height;
				}

				if (properties.ProgressViewStyle == ProgressViewStyle.Broken) {
					CalcRegion(cr, properties.ProgressKind);
				}
			} else {
				// At or below Minimum, or with an empty range, the scale has zero length and the
				// broken region covers the whole client area.
				if (!VertKind) ScaleRect.Width = 0;
				else ScaleRect.Height = 0;
				BrokenScaleRgn = new Region(cr);
			}

			CreateBrush(cr);

			// The caption format is copied from the style. Default horizontal alignment becomes
			// centered, and the vertical-direction flag follows the bar orientation.
			ProgressStrFormat = new StringFormat(Style.StrFormat);
			if(Style.HAlignment == HorzAlignment.Default)
				ProgressStrFormat.Alignment = StringAlignment.Center;
			if (VertKind) {
				ProgressStrFormat.FormatFlags |= StringFormatFlags.DirectionVertical;
			} else {
				ProgressStrFormat.FormatFlags &= ~StringFormatFlags.DirectionVertical;
			}

			ProgressText = string.Empty;
			if (properties.ShowTitle) {
				if (properties.PercentView) {
					// Following the example above, the caption reads "25%". An empty range reads
					// "0%" instead of using the undefined rate.
					int val = properties.Maximum != properties.Minimum ? Convert.ToInt32(posRate * 100) : 0;
					ProgressText = val.ToString() + "%";
				} else {
					ProgressText = Position.ToString();
				}
			}
		}
		/// <summary>
		/// Blocks are 2 pixels in from the edges and 0.62 of the cross size long. Example: a client
		/// height of 20 gives a block height of 16 and a block width of (int)9.92 = 9.
		/// </summary>
		private void CalcRegion(Rectangle clientRect, ProgressKind kind) {
			int indent = 2;
			BrokenScaleRgn = new Region(clientRect);
			Size szSquare;
			if (kind == ProgressKind.Horizontal) {
				szSquare = new Size(0, Math.Max(0, clientRect.Height - 2 * indent));
				szSquare.Width = (int)(szSquare.Height * 0.62f);
				CalcHorzRegion(clientRect, szSquare, indent);
				return;
			}
			szSquare = new Size(Math.Max(0, clientRect.Width - 2 * indent), 0);
			szSquare.Height = (int)(szSquare.Width * 0.62f);
			CalcVertRegion(clientRect, szSquare, indent);
		}
		/// <summary>
		/// Blocks are cut out left to right, each one block width plus the indent apart, while
		/// their left edge stays within the scale's right edge less the indent. The loop then steps
		/// back to the last block placed. If that block extends past the client edge less the
		/// indent, a block trimmed to that edge is excluded.
		/// </summary>
		private void CalcHorzRegion(Rectangle clientRect, Size szSquare, int indent) {
			int left = ScaleRect.Left + indent; 
			int top = ScaleRect.Top + indent;
			Rectangle br = new Rectangle(new Point(left, top), szSquare);
			while (left <= ScaleRect.Right - indent) {
				BrokenScaleRgn.Exclude(br); 
				left += szSquare.Width + indent;
                br.Location = new Point(left, top);
			}
			left -= szSquare.Width + indent;
			br.Location = new Point(left, top);
			if (br.Right > clientRect.Right - indent) {
				br.Size = new Size(clientRect.Right - indent - br.Left, szSquare.Height);
				BrokenScaleRgn.Exclude(br);
			}
		}
		/// <summary>
		/// This mirrors the horizontal case, but works from the bottom of the scale upward. When
		/// the last block rises above the client top plus the indent, a block trimmed to that line
		/// is excluded, shifted down so it keeps its bottom edge.
		/// </summary>
		private void CalcVertRegion(Rectangle clientRect, Size szSquare, int indent) {
			int left = ScaleRect.Left + indent;
			int bottom = ScaleRect.Bottom - indent - szSquare.Height;
			Rectangle br = new Rectangle(new Point(left, bottom), szSquare);
			while (bottom + szSquare.Height + indent >=  ScaleRect.Top + indent) {
				BrokenScaleRgn.Exclude(br);
				bottom -= szSquare.Height + indent;
                br.Location = new Point(left, bottom);
			}
			bottom += szSquare.Height + indent;
			br.Location = new Point(left, bottom);
			if (br.Top < clientRect.Top + indent) {
				br.Size = new Size(szSquare.Width, br.Bottom - clientRect.Top - indent);
				br.Y = br.Y + (szSquare.Height - br.Size.Height);
				BrokenScaleRgn.Exclude(br);
			}
		}
		#endregion
	}
}
