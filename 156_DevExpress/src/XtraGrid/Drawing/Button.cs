/*
 * Holds the argument sets handed to the grid's button painters: one for the filter button, one for
 * column-header style buttons with a subclass that adds a caption and sort order, and one for
 * Outlook-style group buttons. The filter-button arguments are read-only after construction, while
 * the others expose public fields that callers fill in before drawing. Both the filter and header
 * types decide on XP theming from their own XP flag together with Painter.ThemesEnabled.
 */
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;
using DevExpress.Utils.WXPaint;

namespace DevExpress.XtraGrid.Drawing {
	public class FilterButtonPaintArgs {
		public ViewStyle Style, StylePressed;
		Graphics graphics;
		Rectangle bounds;
		/// <summary>
		/// Button state captured once in the constructor and exposed only through the read-only
		/// properties below.
		/// </summary>
		bool pressed, hotTracked, activated, xp;
		
		public FilterButtonPaintArgs(Graphics g, Rectangle bounds, bool pressed, bool activated, bool hotTracked, bool xp) {
			this.graphics = g;
			this.bounds = bounds;
			this.pressed = pressed;
			this.activated = activated;
			this.hotTracked = hotTracked;
			this.xp = xp;
		}
		public Graphics Graphics { get { return graphics; } }
		public Rectangle Bounds { get { return bounds; } }
		public bool Pressed { get { return pressed; } }
		public bool HotTracked { get { return hotTracked; } }
		public bool Activated { get { return activated; } }
		public bool XP { get { return xp; } }
		/// <summary>
		/// True only when the caller asked for XP painting and Painter.ThemesEnabled is also true;
		/// false if either is false.
		/// </summary>
		public bool CanXP { get { return XP && Painter.ThemesEnabled; } }
	}
		public class DrawButtonArgs {
		public Graphics Graphics;
		public ViewStyle Style;		
		public Rectangle Bounds;
		public bool Flat, InvertFlat, Down, XP;
		public bool HotTracked;
		/// <summary>
		/// Runs the default constructor first so that InvertFlat and XP start false, then copies
		/// graphics, style, bounds, pressed and hot-track state from the header event and forces
		/// Flat to true.
		/// </summary>
		public DrawButtonArgs(ColumnHeaderCustomDrawEventArgs e) : this() {
			HotTracked = e.HotTracked;
			Flat = true;
			Graphics = e.Graphics;
			Style = e.Style;
			Down = e.Pressed;
			Bounds = e.Bounds;

		}
		public DrawButtonArgs() {
			HotTracked = Flat = InvertFlat = false;
			Bounds = Rectangle.Empty; Style = null;
			Graphics = null; 
			Down = false;
			XP = false;
		}
		/// <summary>
		/// Same rule as the filter arguments: the XP flag alone is not enough without
		/// Painter.ThemesEnabled.
		/// </summary>
		public bool CanXP { get { return XP && Painter.ThemesEnabled; } }
	}

	public class DrawCaptionButtonArgs : DrawButtonArgs {
		public string Caption;
		public ColumnSortOrder SortOrder;
		/// <summary>
		/// Starts from the base defaults with an empty caption and no sort order.
		/// </summary>
		public DrawCaptionButtonArgs() {
			Caption = "";
			SortOrder = ColumnSortOrder.None;
		}
	}

	public class DrawOutlookButtonArgs {
		public Graphics Graphics;
		public Rectangle Rect;
		public bool SimpleStyle, Disabled, Collapsed;
		public Brush BackBrush, ForeBrush;
		/// <summary>
		/// Shortest form: an empty rectangle, not collapsed, not simple, enabled, using the system
		/// control and control-text brushes.
		/// </summary>
		public DrawOutlookButtonArgs(Graphics g) : this(g, Rectangle.Empty, false, SystemBrushes.Control, SystemBrushes.ControlText) {
		}
		public DrawOutlookButtonArgs(Graphics g, Rectangle rect, bool collapsed, Brush backBrush, Brush foreBrush) : this(g, rect, collapsed, false, false, backBrush, foreBrush) {
		}
		public DrawOutlookButtonArgs(Graphics g, Rectangle rect, Brush backBrush, bool collapsed, bool simpleStyle) : this(g, rect, collapsed, simpleStyle, false) {
		}
		public DrawOutlookButtonArgs(Graphics g, Rectangle rect, bool collapsed, bool simpleStyle, bool disabled) : this(g, rect, collapsed, simpleStyle, disabled, SystemBrushes.Control, SystemBrushes.ControlText) {}
		/// <summary>
		/// The constructors above chain down to this one, which assigns every field directly from
		/// its arguments.
		/// </summary>
		public DrawOutlookButtonArgs(Graphics g, Rectangle rect, bool collapsed, bool simpleStyle, bool disabled, Brush backBrush, Brush foreBrush) {
			Graphics = g; Rect = rect; Collapsed = collapsed; SimpleStyle = simpleStyle; Disabled = disabled;
			BackBrush = backBrush;
			ForeBrush = foreBrush;
		}
	}
	
}
