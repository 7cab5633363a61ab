using System;
using System.Drawing;
using Jalterel.Core.Project.Busi;
using RS = Jalterel.Core.ResourceStrings.Report.RS;

namespace Jalterel.Core.Report
{
	/// <summary>
	/// Drawing helpers for the report printers.
	/// </summary>
	public static class GraphicsHelp
	{
		/// <summary>
		/// Width of the text as drawn in the font; empty text measures 0.
		/// </summary>
		public static float MeasureDisplayStringWidth(this Graphics graphics, string text, Font font)
		{
			if (text.Length == 0)
				return 0;

			return graphics.MeasureString(text, font).Width;
		}

		/// <summary>
		/// Writes the faint demo text in rows over a full page (a clip wider or taller than 1500);
		/// a smaller clip, such as a thumbnail, gets none.
		/// </summary>
		public static void DrawDemoText(Graphics g, IGeneralDataProvider provider)
		{
			RectangleF rect = g.VisibleClipBounds;
			if (rect.Width <= 1500 && rect.Height <= 1500)
				return;

			using (Font font = new Font("Arial", 24, FontStyle.Bold | FontStyle.Italic))
			using (SolidBrush brush = new SolidBrush(Color.FromArgb(42, Color.DodgerBlue)))
			{
				string demo = RS.JALTEREL_DEMO(provider.GetApplicationForDisplay()) + " ";
				float demoWidth = MeasureDisplayStringWidth(g, demo, font);
				int count = (int)Math.Floor(rect.Width / demoWidth);
				string line = demo;
				for (int i = 1; i < count; i++)
					line += demo;

				float height = g.MeasureString(line, font).Height;
				for (float y = 2; y < rect.Height; y += height + 45)
					g.DrawString(line, font, brush, 2, y);
			}
		}
	}
}
