/*
 * Creates deferred drawing commands for image inspection that replay a line, a two-stroke line or
 * a text label when Draw is called. Each factory method hides a private class behind
 * IRenderImageInspectionCache; the object keeps its inputs in readonly fields and makes every
 * engine call inside Draw, setting the pen state it needs each time.
 */
namespace Sketch.Busi {
	public static class RenderCacheFactory {
		public static IRenderImageInspectionCache Line(Sketch.Sys.PointD p0, Sketch.Sys.PointD p1, int color, double width) {
			return new RenderCacheFactory.RenderCacheLine(p0, p1, color, width);
		}
		/// <summary>
		/// This overload sets only the pen color, so the line uses whatever line width the engine
		/// already has from earlier drawing.
		/// </summary>
		public static IRenderImageInspectionCache Line(Sketch.Sys.PointD p0, Sketch.Sys.PointD p1, int color) {
			return new RenderCacheFactory.RenderCacheLineColor(p0, p1, color);
		}
		public static IRenderImageInspectionCache Line(Sketch.Sys.PointD p0, Sketch.Sys.PointD p1, int color1, double width1, int color2, double width2) {
			return new RenderCacheFactory.RenderCacheDoubleLine(p0, p1, color1, width1, color2, width2);
		}
		public static IRenderImageInspectionCache TextLabel(Sketch.Sys.PointD centerPt, string text) {
			return new RenderCacheFactory.RenderCacheTextLabel(centerPt, text);
		}

		private class RenderCacheLine : IRenderImageInspectionCache {
			private readonly Sketch.Sys.PointD P0;
			private readonly Sketch.Sys.PointD P1;
			private readonly int Color;
			private readonly double Width;
			public RenderCacheLine(Sketch.Sys.PointD p0, Sketch.Sys.PointD p1, int color, double width) {
				this.P0 = p0;
				this.P1 = p1;
				this.Color = color;
				this.Width = width;
			}
			public void Draw(DisplayParams dp) {
				dp.engine.SetLineWidth(this.Width);
				dp.engine.SetPenColor(this.Color);
				dp.engine.Line(this.P0, this.P1);
			}
		}
		private class RenderCacheDoubleLine : IRenderImageInspectionCache {
			private readonly Sketch.Sys.PointD P0;
			private readonly Sketch.Sys.PointD P1;
			private readonly int Color1;
			private readonly double Width1;
			private readonly int Color2;
			private readonly double Width2;
			public RenderCacheDoubleLine(Sketch.Sys.PointD p0, Sketch.Sys.PointD p1, int color1, double width1, int color2, double width2) {
				this.P0 = p0;
				this.P1 = p1;
				this.Color1 = color1;
				this.Width1 = width1;
				this.Color2 = color2;
				this.Width2 = width2;
			}
			/// <summary>
			/// Draws the same segment twice with the second stroke over the first, so a narrower
			/// second width leaves the first color showing along both sides.
			/// </summary>
			public void Draw(DisplayParams dp) {
				dp.engine.SetLineWidth(this.Width1);
				dp.engine.SetPenColor(this.Color1);
				dp.engine.Line(this.P0, this.P1);
				dp.engine.SetLineWidth(this.Width2);
				dp.engine.SetPenColor(this.Color2);
				dp.engine.Line(this.P0, this.P1);
			}
		}
		private class RenderCacheLineColor : IRenderImageInspectionCache {
			private readonly Sketch.Sys.PointD P0;
			private readonly Sketch.Sys.PointD P1;
			private readonly int Color;
			public RenderCacheLineColor(Sketch.Sys.PointD p0, Sketch.Sys.PointD p1, int color) {
				this.P0 = p0;
				this.P1 = p1;
				this.Color = color;
			}
			public void Draw(DisplayParams dp) {
				dp.engine.SetPenColor(this.Color);
				dp.engine.Line(this.P0, this.P1);
			}
		}
		private class RenderCacheTextLabel : IRenderImageInspectionCache {
			private readonly Sketch.Sys.PointD CenterPt;
			private readonly string Text;
			public RenderCacheTextLabel(Sketch.Sys.PointD centerPt, string text) {
				this.CenterPt = centerPt;
				this.Text = text;
			}
			public void Draw(DisplayParams dp) {
				// Draws nothing when bit 8u is on in dispFlags, when view flag 4u is on, or when
				// view flag 8192u is off.
				if(Sketch.Interface.Extras.SktMath.IsFlagOn(dp.dispFlags, 8u) || dp.view.IsDisplayFlagOn(4u)) {
					return;
				}
				if(!dp.view.IsDisplayFlagOn(8192u)) {
					return;
				}
				string familyName = "Arial";
				Sketch.Sys.RenderFontStyle style = Sketch.Sys.RenderFontStyle.REGULAR;
				dp.engine.SetFont(familyName, dp.view.GetFontPoints(SKT_FONT_SIZE.SKT_NORMAL_FONT, true), style, 0.0);
				double width, height;
				dp.engine.GetTextSize(this.Text, out width, out height);
				dp.engine.SetPenColor(Sketch.Sys.SysCore.STDCOLOR_BLACK);
				// Shifts the center by half the measured text width and height to get the label's
				// corner; a center of (100, 50) with text 40 by 10 gives (80, 55), and the
				// rectangle starts there with the text's size.
				Sketch.Sys.PointD offset = this.CenterPt + new Sketch.Sys.PointD(-width / 2.0, height / 2.0, 0.0);
				Sketch.Sys.Rect bounds = new Sketch.Sys.Rect(offset.X, offset.Y, width, height);
				dp.engine.SetFillColor(Sketch.Sys.SysCore.STDCOLOR_WHITE);
				// Fill alpha is lowered to 150 for the translucent background and restored
				// afterwards so later fills keep their alpha; the corner radius is 30% of the text
				// height, such as 3 for height 10.
				System.Int32 oldAlpha = dp.engine.GetFillAlpha();
				dp.engine.SetFillAlpha(150);
				dp.engine.RoundedRect(bounds, height * 0.3, Sketch.Sys.PointD.Origin, Sketch.Sys.RenderFillType.RFT_FILL);
				dp.engine.SetFillAlpha(oldAlpha);
				dp.engine.Text(this.Text, offset, width, Sketch.Sys.SK_TEXT_JUSTIFY.SK_TEXT_LEFT);
			}
		}
	}
}
