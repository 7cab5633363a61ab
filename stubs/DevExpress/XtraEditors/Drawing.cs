// Stand-in, written for this project: border, brush-set and colour helpers of the editors, and
// the style controller that editors copy their look from, written from how the project's editor
// code calls them. Drawing is plain GDI+ (ControlPaint). Not the vendor's code.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Paint;

namespace DevExpress.XtraEditors.Controls {
	// A border style with the geometry and drawing of that border.
	public class Borders {
		BorderStyles value;
		BorderSide sides = BorderSide.All;
		public Borders(BorderStyles value) { this.value = value; }
		public BorderStyles Value { get { return value; } set { this.value = value; } }
		public BorderSide Sides { get { return sides; } set { sides = value; } }
		// The border thickness in pixels.
		public int Width {
			get {
				switch(value) {
					case BorderStyles.NoBorder: return 0;
					case BorderStyles.Style3D: return 2;
					default: return 1;
				}
			}
		}
		// The gap kept between the border and the content.
		public int RectIndent { get { return value == BorderStyles.NoBorder ? 0 : 1; } }
		// Flat buttons grow over the editor border while hot or pressed.
		public bool IsExpandable { get { return value == BorderStyles.UltraFlat || value == BorderStyles.HotFlat; } }
		// Styles whose look changes under the mouse.
		public bool IsHotTracked { get { return value == BorderStyles.HotFlat || value == BorderStyles.UltraFlat || value == BorderStyles.Office2003; } }

		public Rectangle ClientRectangle(Rectangle bounds) {
			int w = Width;
			if((sides & BorderSide.Left) != 0) { bounds.X += w; bounds.Width -= w; }
			if((sides & BorderSide.Top) != 0) { bounds.Y += w; bounds.Height -= w; }
			if((sides & BorderSide.Right) != 0) bounds.Width -= w;
			if((sides & BorderSide.Bottom) != 0) bounds.Height -= w;
			return bounds;
		}
		// The client rectangle further deflated by indent on every side.
		public Rectangle TransformRectangle(Rectangle bounds, int indent) {
			Rectangle r = ClientRectangle(bounds);
			r.Inflate(-indent, -indent);
			return r;
		}
		// The size of content plus the border and indent on every side; a negative indent shrinks.
		public Size TransformSize(Size size, int indent) {
			int add = (Width + indent) * 2;
			if(indent < 0) add = (indent - Width) * 2;
			return new Size(Math.Max(0, size.Width + add), Math.Max(0, size.Height + add));
		}
		// Draws the border only and returns the client rectangle.
		public Rectangle DrawEdges(Graphics g, Rectangle bounds, ButtonStates state, Color backColor) {
			DrawBorder3D(g, bounds, sides, value, state, backColor);
			return ClientRectangle(bounds);
		}
		// Draws the border, fills the inside with backColor and returns the client rectangle.
		public Rectangle Draw(Graphics g, Rectangle bounds, ButtonStates state, Color backColor) {
			Rectangle r = DrawEdges(g, bounds, state, backColor);
			XPaint.Graphics.FillRectangle(g, BrushSetCollection.GetItem(state == ButtonStates.Disabled ? SystemColors.Control : backColor).Normal.Brush, r);
			return r;
		}
		public static void DrawBorder3D(Graphics g, Rectangle bounds, BorderSide sides, BorderStyles style, ButtonStates state, Color backColor) {
			if(g == null || bounds.Width <= 0 || bounds.Height <= 0 || style == BorderStyles.NoBorder) return;
			Border3DSide bs = 0;
			if((sides & BorderSide.Left) != 0) bs |= Border3DSide.Left;
			if((sides & BorderSide.Top) != 0) bs |= Border3DSide.Top;
			if((sides & BorderSide.Right) != 0) bs |= Border3DSide.Right;
			if((sides & BorderSide.Bottom) != 0) bs |= Border3DSide.Bottom;
			if(style == BorderStyles.Style3D) {
				Border3DStyle b3 = state == ButtonStates.Push || state == ButtonStates.DeepPush ? Border3DStyle.Sunken : Border3DStyle.Raised;
				ControlPaint.DrawBorder3D(g, bounds, b3, bs);
				return;
			}
			Color color = SystemColors.ControlDark;
			if(state == ButtonStates.Hottrack || state == ButtonStates.Hot || state == ButtonStates.Push || state == ButtonStates.Pressed) {
				if(style == BorderStyles.HotFlat || style == BorderStyles.UltraFlat || style == BorderStyles.Office2003) color = SystemColors.Highlight;
			}
			if(state == ButtonStates.Disabled) color = SystemColors.ControlLight;
			using(Pen pen = new Pen(color)) {
				if((bs & Border3DSide.Left) != 0) g.DrawLine(pen, bounds.Left, bounds.Top, bounds.Left, bounds.Bottom - 1);
				if((bs & Border3DSide.Top) != 0) g.DrawLine(pen, bounds.Left, bounds.Top, bounds.Right - 1, bounds.Top);
				if((bs & Border3DSide.Right) != 0) g.DrawLine(pen, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
				if((bs & Border3DSide.Bottom) != 0) g.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
			}
		}
	}

	// One colour with a brush and pen made from it.
	public class ColorBrush {
		Color color;
		Brush brush;
		Pen pen;
		public ColorBrush(Color color) { this.color = color; }
		public Color Color { get { return color; } }
		public Brush Brush { get { if(brush == null) brush = new SolidBrush(color); return brush; } }
		public Pen Pen { get { if(pen == null) pen = new Pen(color); return pen; } }
	}

	// A colour and the colours drawn on or beside it: darker, lighter and a contrasting one.
	public class BrushSet {
		ColorBrush normal, inverted, dark, light, darkDark, lightLight;
		public BrushSet(Color color) {
			normal = new ColorBrush(color);
			int lum = (color.R * 299 + color.G * 587 + color.B * 114) / 1000;
			inverted = new ColorBrush(lum > 128 ? Color.Black : Color.White);
			dark = new ColorBrush(ControlPaint.Dark(color));
			light = new ColorBrush(ControlPaint.Light(color));
			darkDark = new ColorBrush(ControlPaint.DarkDark(color));
			lightLight = new ColorBrush(ControlPaint.LightLight(color));
		}
		public ColorBrush Normal { get { return normal; } }
		public ColorBrush Inverted { get { return inverted; } }
		public ColorBrush Dark { get { return dark; } }
		public ColorBrush Light { get { return light; } }
		public ColorBrush DarkDark { get { return darkDark; } }
		public ColorBrush LightLight { get { return lightLight; } }
	}

	// One shared BrushSet per colour.
	public class BrushSetCollection {
		static Hashtable items = new Hashtable();
		public static BrushSet GetItem(Color color) {
			lock(items) {
				BrushSet res = items[color] as BrushSet;
				if(res == null) items[color] = res = new BrushSet(color);
				return res;
			}
		}
	}

	// Colours of flat toolbar-like surfaces, mixed from the system colours.
	public class ColorUtils {
		static Color Mix(Color a, Color b, int percentA) {
			return Color.FromArgb((a.R * percentA + b.R * (100 - percentA)) / 100,
				(a.G * percentA + b.G * (100 - percentA)) / 100, (a.B * percentA + b.B * (100 - percentA)) / 100);
		}
		public static Color FlatBarBackColor { get { return Mix(SystemColors.Control, SystemColors.Window, 20); } }
		public static Color FlatBarItemHighLightBackColor { get { return Mix(SystemColors.Highlight, SystemColors.Window, 30); } }
		public static Color FlatBarItemPressedBackColor { get { return Mix(SystemColors.Highlight, SystemColors.Window, 50); } }
	}

	// Shared look settings that editors and XtraControls copy when it is assigned to them; any
	// change is passed on through Changed.
	[ToolboxItem(true), DesignTimeVisible(true)]
	public class StyleController : Component {
		Color backColor = SystemColors.Window, foreColor = SystemColors.WindowText;
		Color disabledBackColor = SystemColors.Control, disabledForeColor = SystemColors.GrayText, layerColor = SystemColors.Control;
		Font font = Control.DefaultFont;
		BorderStyles borderStyle = BorderStyles.Default, buttonBorderStyle = BorderStyles.Default;
		PopupBorderStyles popupBorderStyle = PopupBorderStyles.Default;
		XPThemeSupport xpThemeSupport = XPThemeSupport.Default;

		public event PropertiesChangedEventHandler Changed;
		protected void OnChanged(string name) {
			if(Changed == null) return;
			PropertiesChangedEventArgs e = new PropertiesChangedEventArgs();
			e.Messages.Add(new ChangeMessage(this, name));
			Changed(this, e);
		}

		public Color BackColor { get { return backColor; } set { backColor = value; OnChanged("BackColor"); } }
		public Color ForeColor { get { return foreColor; } set { foreColor = value; OnChanged("ForeColor"); } }
		public Color DisabledBackColor { get { return disabledBackColor; } set { disabledBackColor = value; OnChanged("DisabledBackColor"); } }
		public Color DisabledForeColor { get { return disabledForeColor; } set { disabledForeColor = value; OnChanged("DisabledForeColor"); } }
		public Color LayerColor { get { return layerColor; } set { layerColor = value; OnChanged("LayerColor"); } }
		public Font Font { get { return font; } set { font = value; OnChanged("Font"); } }
		public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; OnChanged("BorderStyle"); } }
		public BorderStyles ButtonBorderStyle { get { return buttonBorderStyle; } set { buttonBorderStyle = value; OnChanged("ButtonBorderStyle"); } }
		public PopupBorderStyles PopupBorderStyle { get { return popupBorderStyle; } set { popupBorderStyle = value; OnChanged("PopupBorderStyle"); } }
		public XPThemeSupport XPThemeSupport { get { return xpThemeSupport; } set { xpThemeSupport = value; OnChanged("XPThemeSupport"); } }
	}
}
