/*
 * Application-wide style defaults: font, theme and standard heights, widths and margins for common
 * controls. All of them except the conversion constant are mutable static fields.
 */
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace Core.UI
{
	/// <summary>
	/// App-wide default
	/// </summary>
	public class DefaultStyle
	{
		public const double DEVICE_IND_UNITS_PER_FONTPOINT = 0.75;

		public static FontFamily APP_FONT_FAMILY = new FontFamily("Microsoft Sans Serif");
		public static double APP_FONT_SIZE = 10.5;//pts
		public static Theme APP_THEME = new Windows7Theme();

		public static double BUTTON_HEIGHT = 23;
		public static Thickness BUTTON_MARGIN = new Thickness(3);
		public static CornerRadius CORNER_RADIUS = new CornerRadius(3);
		public static double BUTTON_WIDTH = 80;
		
		public static double DROP_DOWN_HEIGHT = 21;
		/// <summary>
		/// This is copied once when the type is initialized, so later changes to DROP_DOWN_HEIGHT
		/// do not carry over.
		/// </summary>
		public static double COMBO_BOX_HEIGHT = DROP_DOWN_HEIGHT;
		public static double COMBO_BOX_MAX_DROPDOWN_HEIGHT = 192;

		public static double LABEL_HEIGHT = 23;

		public static double TEXTBOX_HEIGHT = 20;
		public static VerticalAlignment TEXTBOX_VERTICAL_CONTENT_ALIGNMENT = VerticalAlignment.Center;

		public static double NUMERIC_UP_DOWN_HEIGHT = 20;
		public static double NUMERIC_UP_DOWN_WIDTH = 60;

		public static double RADGRIDVIEW_ROW_HEIGHT = 20;
		public static double PROGRESS_BAR_HEIGHT = 18;


		public static double TEXTBLOCK_LINE_VERTICAL_MARGIN = 6;
		/// <summary>
		/// Converts the font size from points to device-independent units and adds the margin: 10.5
		/// × 0.75 + 6 = 13.875. It is computed once, so a later change to APP_FONT_SIZE leaves this
		/// value unchanged.
		/// </summary>
		public static double TEXTBLOCK_LINE_HEIGHT = APP_FONT_SIZE * DEVICE_IND_UNITS_PER_FONTPOINT + TEXTBLOCK_LINE_VERTICAL_MARGIN;

	}
}
