using System;
using System.Drawing;
using System.Drawing.Imaging;

using Core.Sys;
using Core.Data;
using Core.Rpt.Data;

namespace Core.Rpt.Data
{
	/// <summary>
	/// GraphicsHelp is a library of fucntions that service rpt namespace.
	/// </summary>
	public class GraphicsHelp
	{
		#region public instance methods

		/// <summary>
		/// A method to measure the width of the string to be printed.
		/// </summary>
		public static float MeasureDisplayStringWidth(Graphics graphics, string text, Font font)
		{
			// Empty text returns 0 without measuring. A null string throws.
			if (text.Length == 0)
			{
				return 0;
			}
			SizeF sizeF = graphics.MeasureString(text, font);

			return sizeF.Width;
		}

		/// <summary>
		/// A method to read the color of a string and assign it to a color.
		/// </summary>
		public static Color GetColorFromColorString(string colorString)
		{
			Color color;
			try
			{
				//Take apart the color value from the text
				//Alpha
				int offset = colorString.IndexOf("A=", 0) + 2;
				int count = colorString.IndexOf(',', offset) - offset;
				string sAlpha = colorString.Substring(offset, count);
				//Red
				offset = colorString.IndexOf("R=", 0) + 2;
				count = colorString.IndexOf(',', offset) - offset;
				string sRed = colorString.Substring(offset, count);
				//Green
				offset = colorString.IndexOf("G=", 0) + 2;
				count = colorString.IndexOf(',', offset) - offset;
				string sGreen = colorString.Substring(offset, count);
				//Blue
				offset = colorString.IndexOf("B=", 0) + 2;
				count = colorString.IndexOf(']', offset) - offset;
				string sBlue = colorString.Substring(offset, count);

				//Verify the values are numbers
				int aValue, rValue, gValue, bValue;
				if (int.TryParse(sRed, out rValue)
					&& int.TryParse(sGreen, out gValue)
					&& int.TryParse(sBlue, out bValue)
					&& int.TryParse(sAlpha, out aValue))
				{
					//Set the RGB value
					color = Color.FromArgb(aValue, rValue, gValue, bValue);
				}
				else
				{
					color = Color.White;
				}
			}
			catch
			{
				// Named colours print as "Color [Red]". The missing "A=" makes the Substring above
				// throw, and this branch takes "Red" from between the brackets.
				try
				{
					//Some colors only have a name
					int iStart = colorString.IndexOf('[',0);
					colorString = colorString.Substring( iStart + 1, colorString.Length - iStart - 2 );
					color = Color.FromName(colorString);
				}
				catch
				{
					color = Color.White;
				}
			}
			return color;
		}

		public static void DrawDemoText(System.Drawing.Graphics g)
		{
			RectangleF rect = g.VisibleClipBounds;
			// A smaller clip, such as a thumbnail, gets no watermark.
			if (rect.Width > 1500 || rect.Height > 1500) // demo text only on full page
			{
				Font font = new Font("Arial", 24, FontStyle.Bold | FontStyle.Italic);
				// Alpha 42 of 255 keeps the text faint over the page content.
				SolidBrush brush = new SolidBrush(Color.FromArgb(42, Color.DodgerBlue));
				string sDemo = Core.Data.Res.RS.JALTEREL_DEMO(ApplicationData.GetApplicationForDisplay()) + " ";
				float nDemoWidth = GraphicsHelp.MeasureDisplayStringWidth(g, sDemo, font);
				int ncount = (int)Math.Floor(rect.Width / nDemoWidth);
				// Each pass doubles the text, so an ncount of 3 gives four copies.
				for (int i = 1; i < ncount; i++)
				{
					sDemo += sDemo;
				}

				SizeF size = g.MeasureString(sDemo, font);
				float height = size.Height;

				float y = 2;
				while (y < rect.Height)
				{
					g.DrawString(sDemo, font, brush, 2, y);
					// Each row is followed by a 45-unit gap.
					y += height + 45;
				}
				font.Dispose();
				brush.Dispose();
			}
		}
		#endregion
	}
}
