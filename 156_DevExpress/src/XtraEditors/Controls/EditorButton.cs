/*
 * Models one clickable button inside an editor. It holds the caption, the glyph kind or image,
 * colors, font, border styles and state, works out a minimum size and the inner image and text
 * rectangles, and paints the button. Nearly every property setter ends in LayoutChanged, which
 * resizes the button when AutoWidth is on, rebuilds imageRect and textRect from Bounds, and raises
 * Changed. BeginUpdates and EndUpdates bracket a batch of changes so layout runs once at the end;
 * the constructors use this bracket. Drawing goes through DoDraw, which picks the brush, lets
 * DrawSurface paint frame and face (classic or through the native XP painter), then draws glyph
 * and caption into the rectangles from the last layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.WXPaint;

namespace DevExpress.XtraEditors.Controls {
	[TypeConverter("DevExpress.XtraEditors.TypeConverters.EditorButtonTypeConverter, DevExpress.XtraEditors.Design")]
	public class EditorButton : ICloneable {
		/// <summary>
		/// Shared by measuring in CalcTextSize and drawing in DoDraw, so both use the same centered
		/// format that shows hotkey prefixes; it is created in InitializeComponent.
		/// </summary>
		protected StringFormat stringFormat;
		/// <summary>
		/// autoWidth starts true: the width is then derived from CalcMinSize on every layout rather
		/// than stored.
		/// </summary>
		bool isExpanded, autoWidth = true;
		/// <summary>
		/// The style the user asked for; BorderStyles.Default leaves the drawn style to
		/// realBorderStyle.
		/// </summary>
		private Borders borderStyle;
		private Rectangle bounds;
		private Image image;
		private string caption;
		protected bool enabled;
		private ButtonPredefines kind;
		private bool isLeft;
		private HorizontalAlignment glyphAlignment = HorizontalAlignment.Center;
		/// <summary>
		/// Glyph and caption rectangles in the same coordinates as Bounds, rebuilt by each
		/// LayoutChanged and read by DoDraw.
		/// </summary>
		Rectangle textRect = Rectangle.Empty, imageRect = Rectangle.Empty;
		protected ButtonStates state;
		/// <summary>
		/// The style actually used for sizing and drawing. It starts as Flat, takes any non-Default
		/// BorderStyle value, and can also be set through SetRealBorderStyle.
		/// </summary>
		internal Borders realBorderStyle;
		private KeyShortcut shortcut;
		/// <summary>
		/// Stored for callers only; nothing here reads it, and setting it does not trigger layout.
		/// </summary>
		int realId = -1;
		/// <summary>
		/// Pixels between glyph and caption, used both by CalcMinSize and by the Left and Right
		/// layouts.
		/// </summary>
		const int glyphTextSpace = 2;
		/// <summary>
		/// Cache flag for textSize; only Font and Caption changes set it again, so other changes
		/// reuse the measured size.
		/// </summary>
		bool needTextRectRecalc = true;
		Size textSize = Size.Empty;
		/// <summary>
		/// Nesting counter: while it is above zero LayoutChanged returns at once. LayoutChanged
		/// also raises it itself so that its own Bounds assignment does not recurse.
		/// </summary>
		int blockChanges = 0;
		/// <summary>
		/// Takes effect only while autoWidth is on, as the DoubleSize getter shows.
		/// </summary>
		bool doubleSize = false;
		bool useXPPaint = false;
		Color backColor;
		Color foreColor;
		Font font;
		/// <summary>
		/// Raised at the end of each completed LayoutChanged, including changes that only affect
		/// appearance, such as colors or state.
		/// </summary>
		public event EventHandler Changed;

		/// <summary>
		/// True only for a non-empty caption on a kind whose enum value is not negative, so kinds
		/// below zero never show text. Decides whether layout centers the text or the glyph.
		/// </summary>
		public bool UseCaption {
			get { return Caption != null && Caption.Length != 0 && Kind >= 0; }
		}
		/// <summary>
		/// Copies every layout and appearance field, including the cached rectangles and text size,
		/// so the copy can draw without a fresh layout. Border styles get new Borders objects so a
		/// later change to one button does not reach the other. Shortcut is read through the
		/// property, so a disabled source passes on the key of KeyShortcut.Empty. Changed handlers
		/// are not copied and no event is raised.
		/// </summary>
		public virtual void Assign(EditorButton b) {
			if(b == null) return;
			isExpanded = b.isExpanded; useXPPaint = b.useXPPaint; autoWidth = b.autoWidth; doubleSize = b.doubleSize; bounds = b.bounds;
			image = b.image; caption = b.caption; enabled = b.enabled; kind = b.kind; isLeft = b.isLeft; glyphAlignment = b.glyphAlignment;
			borderStyle = new Borders(b.borderStyle.Value); realBorderStyle = new Borders(b.realBorderStyle.Value); state = b.state; shortcut = new KeyShortcut(b.Shortcut.Key);
			textRect = b.textRect; imageRect = b.imageRect; realId = b.realId; doubleSize = b.doubleSize; needTextRectRecalc = b.needTextRectRecalc; textSize = b.textSize; backColor = b.BackColor; foreColor = b.ForeColor; font = b.Font; 
		}
		/// <summary>
		/// Follows the WinForms designer ShouldSerialize pattern: BackColor is written only once a
		/// color has been set.
		/// </summary>
		internal bool ShouldSerializeBackColor() {
			return !backColor.IsEmpty;
		}
		public Color BackColor {
			get { return backColor; }
			set {
				if(backColor != value) {
					backColor = value;
					LayoutChanged();
				}
			}
		}
		/// <summary>
		/// Written only when it differs from the WindowText default set in InitializeComponent.
		/// </summary>
		internal bool ShouldSerializeForeColor() { return foreColor != SystemColors.WindowText; }
		public Color ForeColor {
			get { return foreColor; }
			set {
				if(foreColor != value) {
					foreColor = value;
					LayoutChanged();
				}
			}
		}
		/// <summary>
		/// Compared with Equals against Control.DefaultFont, the font the constructors fall back
		/// to.
		/// </summary>
		internal bool ShouldSerializeFont() { return !font.Equals(System.Windows.Forms.Control.DefaultFont); }
		public Font Font {
			get { return font; } 
			set {
				// Compared by reference, so assigning a different Font object with equal values
				// still clears the text-size cache and lays out again.
				if(!object.ReferenceEquals( font, value)) {
					font = value;
					needTextRectRecalc = true;
					LayoutChanged();
				}
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool UseXPPaint {
			get { return useXPPaint; }
			set {
				if(useXPPaint != value) {
					useXPPaint = value;
					LayoutChanged();
				}
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool IsExpanded {
			get { return isExpanded; }
			set {
				if(isExpanded != value) {
					isExpanded = value;
					LayoutChanged();
				}
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool AutoWidth {
			get { return autoWidth; }
			set {
				if(autoWidth != value) {
					autoWidth = value;
					LayoutChanged();
				}
			}
		}
		/// <summary>
		/// While AutoWidth is on, an assigned width does not last, because LayoutChanged overwrites
		/// it with CalcMinSize's width.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public Rectangle Bounds {
			get { return bounds; }
			set {
				if(bounds != value) {
					bounds = value;
					LayoutChanged();
				}
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public ButtonStates State {
			get { return state; }
			set {
				if(state != value) {
					state = value;
					LayoutChanged();
				}
			}
		}
		/// <summary>
		/// Plain storage; no layout or Changed event follows a change.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public int RealId {
			get { return realId; }
			set { realId = value; }
		}
		[DefaultValue(HorizontalAlignment.Center), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public HorizontalAlignment GlyphAlignment {
			get { return glyphAlignment; }
			set {
				if(glyphAlignment != value) {
					glyphAlignment = value;
					LayoutChanged();
				}
			}
		}
		/// <summary>
		/// Reads through Shortcut, so a disabled button reports no shortcut to serialize.
		/// </summary>
		internal bool ShouldSerializeShortCut() { return Shortcut.IsExist; }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Editor("DevExpress.XtraEditors.Design.EditorButtonShortcutEditor, DevExpress.XtraEditors.Design", typeof(System.Drawing.Design.UITypeEditor))
		]
		public KeyShortcut Shortcut {
			// A disabled button hides its shortcut: callers get KeyShortcut.Empty until Enabled is
			// true again, while the stored value is kept.
			get { return Enabled ? shortcut : KeyShortcut.Empty; }
			// Stores without comparing and without layout, since the shortcut affects neither size
			// nor drawing.
			set { shortcut = value; }
		}
		[DefaultValue(BorderStyles.Default)]
		public BorderStyles BorderStyle {
			get { return borderStyle.Value; }
			set {
				if(borderStyle.Value != value) {
					borderStyle.Value = value;
					// Only explicit styles reach realBorderStyle; switching back to Default leaves
					// the last real style in place.
					if(borderStyle.Value != BorderStyles.Default) realBorderStyle.Value = borderStyle.Value;
					LayoutChanged();
				}
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public int Left {
			get { return Bounds.Left; }
			// Left, Top and Height all go through Bounds, so each change triggers one layout.
			set { if(Left != value) Bounds = new Rectangle(value, Bounds.Top, Bounds.Width, Bounds.Height); }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public int Top {
			get { return Bounds.Top; }
			set { if(Top != value) Bounds = new Rectangle(Bounds.Left, value, Bounds.Width, Bounds.Height); }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public int Height {
			get { return Bounds.Height; }
			set { if(Height != value) Bounds = new Rectangle(Bounds.Left, Bounds.Top, Bounds.Width, value); }
		}
		/// <summary>
		/// Reports -1 while AutoWidth is on; the current bounds width is then not exposed here.
		/// </summary>
		[DefaultValue(-1)]
		public int Width {
			get { return autoWidth ? -1 : Bounds.Width; }
			set {
				// Also entered when autoWidth is on and the value equals the current width, so an
				// explicit width turns auto sizing off even if the number matches.
				if(Bounds.Width != value || autoWidth) {
					// Bracketed so the Bounds change and the autoWidth flip produce one layout in
					// EndUpdates, not one that still sees the old autoWidth.
					BeginUpdates();
					// -1 turns auto sizing back on; the width becomes CalcMinSize's width at the
					// next layout.
					if(value == -1) {
						if(!autoWidth) autoWidth = true;
					}
					else {
						// Other negative values clamp to 0; for example -5 gives a zero-width
						// button with autoWidth off.
						Bounds = new Rectangle(Bounds.Left, Bounds.Top, value < 0 ? 0 : value, Bounds.Height);
						autoWidth = false;
					}
					EndUpdates();
				}
			}
		}
		/// <summary>
		/// Measures the caption once and caches it until Font or Caption changes. A screen Graphics
		/// from a zero window handle gives a device to measure on without a control, and 10000 is
		/// the layout width limit. Any measuring failure is swallowed, leaving Size.Empty, and the
		/// cache is still marked valid.
		/// </summary>
		Size CalcTextSize() {
			if(needTextRectRecalc) {
				textSize = Size.Empty;
				 Graphics g = null;
				if(UseCaption) {
					try {
					g = Graphics.FromHwnd(IntPtr.Zero);
					textSize = g.MeasureString(Caption, Font, 10000, stringFormat).ToSize();
					// One extra pixel of width on the measured, rounded size.
					textSize.Width = textSize.Width + 1;
					}
					catch {}
					finally {
						if(g != null) g.Dispose();
					}
				}
				// Cleared even when there is no caption, so an empty size is cached as well.
				this.needTextRectRecalc = false;
			}
			return textSize;
		}
		/// <summary>
		/// Widens any non-empty glyph to at least 9 pixels for sizing only; SpinUp's 5x3 becomes
		/// 9x3. Layout itself uses CalcGlyphSize.
		/// </summary>
		Size CalcGlyphMinSize() {
			Size glyph = CalcGlyphSize();
			if(!glyph.IsEmpty && glyph.Width < 9) glyph.Width = 9;
			return glyph;
		}
		/// <summary>
		/// Fixed pixel sizes for the built-in kinds, matching the shapes DrawImage and DrawArrow
		/// paint. Glyph takes the image's size; any other kind, or Glyph without an image, gives
		/// Size.Empty.
		/// </summary>
		Size CalcGlyphSize() {
			Size glyph = Size.Empty;
			if(Kind == ButtonPredefines.Combo)
				glyph = new Size(7, 4);
			else if(Kind == ButtonPredefines.Down || Kind == ButtonPredefines.Up) {
				glyph = new Size(7, 4);
			}
			else if(Kind == ButtonPredefines.SpinDown || Kind == ButtonPredefines.SpinUp) {
				glyph = new Size(5, 3);
			}
			else if(Kind == ButtonPredefines.Left || Kind == ButtonPredefines.Right) {
				glyph = new Size(4, 7);
			}
			else if(Kind == ButtonPredefines.SpinLeft || Kind == ButtonPredefines.SpinRight) {
				glyph = new Size(3, 5);
			}
			else if(Kind == ButtonPredefines.Delete)
				glyph = new Size(8, 7);
			else if(Kind == ButtonPredefines.Ellipsis)
				glyph = new Size(10, 2);
			else if(Kind == ButtonPredefines.Minus)
				glyph = new Size(7, 2);
			else if(Kind == ButtonPredefines.OK)
				glyph = new Size(7, 7);
			else if(Kind == ButtonPredefines.Plus)
				glyph = new Size(6, 6);
			else if(Kind == ButtonPredefines.Redo || Kind == ButtonPredefines.Undo) {
				glyph = new Size(8, 8);
			}
			else if(Kind == ButtonPredefines.Glyph) {
				if(image != null) glyph = image.Size;
			}
			return glyph;
		}
		/// <summary>
		/// Width is text plus glyph plus the gap, height the larger of the two, plus a border
		/// margin per side for classic painting. Example without XP: caption measured 20x13, Left
		/// glyph alignment, Combo kind. The glyph 7x4 widens to 9x4, giving 9+20+2=31 by 13, or
		/// 18+20+2=40 with DoubleSize. Then (border width + 1) * 2 is added to both dimensions,
		/// which is 4 for a border of width 1.
		/// </summary>
		public Size CalcMinSize() {
			Size t = Size.Empty;
			if(UseCaption) t = CalcTextSize();
			// With XP painting the measured text grows to the bounds the native painter needs
			// around it.
			if(!t.IsEmpty && useXPPaint)
				t = Painter.CalcButtonBounds(new NativeControlPaintArgs(null, new Rectangle(Point.Empty, t), ButtonPredefines.Glyph, State, null, Enabled)).Size;
			Size result = t;
			// A centered caption replaces the glyph, so the glyph only adds to the size when it
			// sits left or right or when there is no caption.
			if(glyphAlignment != HorizontalAlignment.Center || !UseCaption) {
				Size g = CalcGlyphMinSize();
				if(!g.IsEmpty) {
					if(useXPPaint) {
						NativeControlPaintArgs args = new NativeControlPaintArgs(null, new Rectangle(Point.Empty, g), Kind, State, null, Enabled);
						// Kinds with negative enum values ask the painter for a minimum button
						// size; the others get the bounds around their glyph.
						if(Kind < 0) g = Painter.CalcButtonMinSize(args);
						else g = Painter.CalcButtonBounds(args).Size;
					}
					result = new Size(g.Width * (DoubleSize ? 2 : 1) + t.Width + (t.IsEmpty ? 0 : glyphTextSpace), Math.Max(g.Height, t.Height));
				}
			}
			// The XP painter's sizes already include its frame, so only classic painting adds the
			// border.
			if(!useXPPaint) {
				result.Width = result.Width + (realBorderStyle.Width + 1) * 2;
				result.Height = result.Height + (realBorderStyle.Width + 1) * 2;
			}
			return result;
		}
		/// <summary>
		/// Lets a caller supply the drawn style; null or an equal style changes nothing.
		/// </summary>
		public void SetRealBorderStyle(Borders style) {
			if(style != null && realBorderStyle.Value != style.Value) {
				realBorderStyle.Value = style.Value;
				LayoutChanged();
			}
		}
		/// <summary>
		/// MakeTransparent is tried only on Bitmap images. For null or other Image types the cast
		/// yields null, and the resulting exception is swallowed. Layout runs only when an image is
		/// set.
		/// </summary>
		void SetImage(Image img) {
			image = img;
			try {
				(image as Bitmap).MakeTransparent();
			}
			catch {}
			if(image != null) LayoutChanged();
		}
		/// <summary>
		/// Calls may nest; each must be matched by EndUpdates, and only the outermost EndUpdates
		/// lays out.
		/// </summary>
		public void BeginUpdates() {
			blockChanges++;
		}
		public void EndUpdates() {
			blockChanges--;
			// Clamped at zero so an unmatched EndUpdates cannot leave the counter negative and
			// block later layouts.
			if(blockChanges <= 0) {
				blockChanges = 0;
				LayoutChanged();
			}
		}
		/// <summary>
		/// Recomputes the width when auto, the inner content rect, and the glyph and caption
		/// rectangles from Bounds, then raises Changed. Example with classic painting,
		/// realBorderStyle.Width of 1 and Bounds 0,0,40,20: borderWidth is 2, so rect is 2,2,36,16.
		/// A Left-aligned Combo glyph of 7x4 lands at 2,8,7,4, and the text starts at 11 with width
		/// 38-11=27.
		/// </summary>
		void LayoutChanged() {
			if(blockChanges > 0) return;
			// Raising the counter blocks the nested LayoutChanged that the Bounds assignment below
			// would cause.
			blockChanges++;
			// One extra pixel inside the border; the XP branch does not use this value, since the
			// painter supplies the content rect.
			int borderWidth = (UseXPPaint ? 0 : realBorderStyle.Width) + 1;
			int imageLeft = 0, textLeft = 0;
			Size img = Size.Empty, txt = Size.Empty;
			if(autoWidth) {
				Size minSize = CalcMinSize();
				// Only the width follows the minimum size; the height stays whatever the caller
				// set.
				this.Bounds = new Rectangle(Bounds.Left, Bounds.Top, minSize.Width, Bounds.Height);
			}
			Rectangle rect = Bounds;
			if(!useXPPaint) {
				// An expanded button loses one more pixel per side.
				rect.Inflate(-borderWidth - (IsExpanded ? 1 : 0), -borderWidth - (IsExpanded ? 1 : 0));
			}
			else {
				rect = Painter.CalcContentRect(new NativeControlPaintArgs(null, Bounds, Kind, State, null, Enabled));
			}
			// Pressed buttons shift their content one pixel down and right. HotFlat and UltraFlat
			// styles and disabled buttons are not shifted; those styles show pressing through
			// colors instead.
			if(State == ButtonStates.Push && realBorderStyle.Value != BorderStyles.HotFlat &&
				realBorderStyle.Value != BorderStyles.UltraFlat && Enabled) {
				rect.Offset(1, 1);
			}
			img = CalcGlyphSize();
			txt = CalcTextSize();
			// The glyph is clipped to the content rect so it never reaches past the border; the
			// text size is adjusted per alignment below.
			img = new Size(Math.Min(img.Width, rect.Width),
				Math.Min(img.Height, rect.Height));
			switch(glyphAlignment) {
				case HorizontalAlignment.Left:
					imageLeft = rect.Left;
					// Text follows the glyph after the 2-pixel gap and runs to the right edge,
					// whatever its measured width.
					textLeft = imageLeft + img.Width + glyphTextSpace;
					txt.Width = rect.Right - textLeft;
					break;
				case HorizontalAlignment.Right:
					imageLeft = rect.Right - img.Width;
					textLeft = rect.Left;
					// Text starts at the left edge and fills up to the gap before the right-side
					// glyph.
					txt.Width = rect.Width - img.Width - glyphTextSpace;
					break;
				case HorizontalAlignment.Center:
					if(UseCaption) {
						// -1 marks that there is no glyph: a centered caption replaces it
						// entirely.
						imageLeft = -1;
						if(txt.Width > rect.Width) txt.Width = rect.Width;
						if(txt.Height > rect.Height) txt.Height = rect.Height;
						textLeft = rect.Left + (rect.Width - txt.Width) / 2;
					}
					else {
						imageLeft = rect.Left + (rect.Width - img.Width) / 2;
					}
					break;
			}
			if(!UseCaption) {
				// Placing textLeft left of rect makes the range check below fail, so a button
				// without a caption always gets an empty textRect.
				textLeft = rect.Left - 1;
			}
			if(imageLeft != -1 && img.Width > 0)
				imageRect = new Rectangle(imageLeft, rect.Top + (rect.Height - img.Height) / 2,
					img.Width, img.Height);
			else 
				imageRect = Rectangle.Empty;
			// Text is dropped when its start lies outside the content rect or its width is not
			// positive, as when a Left glyph fills the whole rect.
			if(textLeft >= rect.Left && textLeft < rect.Right && txt.Width > 0) {
				int height = Math.Min(rect.Height, txt.Height);
				textRect = new Rectangle(textLeft, rect.Top + (rect.Height - height) / 2, txt.Width, height);
			}
			else
				textRect = Rectangle.Empty;
			// Set to 0 rather than decremented; execution only reaches here when the counter was 0
			// on entry.
			blockChanges = 0;
			// Raised after the rectangles are final, so handlers can read them or repaint.
			if(Changed != null) Changed(this, EventArgs.Empty);
		}
		public Image Image {
			get { return image; }
			set {
				// Any new reference, null included, switches Kind to Glyph; both the Kind setter
				// and the call below may lay out.
				if(!object.ReferenceEquals(image, value)) {
					SetImage(value);
					Kind = ButtonPredefines.Glyph;
					LayoutChanged();
				}
			}
		}
		public string Caption {
			get { return caption; }
			set {
				// String comparison by value; a new caption clears the cached text size before
				// layout.
				if(caption != value) {
					caption = value;
					needTextRectRecalc = true;
					LayoutChanged();
				}
			}
		}
		[DefaultValue(true)]
		public bool Enabled {
			get { return enabled; }
			set {
				if(enabled != value) {
					enabled = value;
					LayoutChanged();
				}
			}
		}
		[DefaultValue(ButtonPredefines.Ellipsis)]
		public ButtonPredefines Kind {
			get { return kind; }
			set {
				if(kind != value) {
					kind = value;
					LayoutChanged();
				}
			}
		}
		[DefaultValue(false)]
		public bool IsLeft {
			get { return isLeft; }
			set {
				if(isLeft != value) {
					isLeft = value;
					LayoutChanged();
				}
			}
		}
		/// <summary>
		/// All overloads chain down to the full constructor at the end. The defaults are an empty
		/// caption, isLeft false, the Ellipsis kind, width -1 (auto width), a centered glyph and no
		/// style.
		/// </summary>
		public EditorButton() : this(string.Empty, false, ButtonPredefines.Ellipsis, null, -1,
			HorizontalAlignment.Center, (ViewStyle)null) { }
		public EditorButton(string caption) : this(caption, false, ButtonPredefines.Ellipsis, 
			null, -1, HorizontalAlignment.Center, (ViewStyle)null) { }
		public EditorButton(string caption, bool isLeft) : this(caption, isLeft, ButtonPredefines.Ellipsis, 
			null, -1, HorizontalAlignment.Center, (ViewStyle)null) {}
		public EditorButton(string caption, bool isLeft, ButtonPredefines kind) : this(caption, 
			isLeft, kind, null, -1, HorizontalAlignment.Center, (ViewStyle)null) { }
		public EditorButton(string caption, bool isLeft, Image image) : this(caption, 
			isLeft, ButtonPredefines.Ellipsis, image, -1, HorizontalAlignment.Center, (ViewStyle)null) { }
		public EditorButton(string caption, ButtonPredefines kind) : this(caption, false, 
			kind, null, -1, HorizontalAlignment.Center, (ViewStyle)null) { }
		public EditorButton(string caption, ButtonPredefines kind, Image image) : this(caption, 
			false, kind, image, -1, HorizontalAlignment.Center, (ViewStyle)null) { }
		public EditorButton(string caption, Image image) : this(caption, false, 
			ButtonPredefines.Ellipsis, image, -1, HorizontalAlignment.Center, (ViewStyle)null) { }
		public EditorButton(bool isLeft) : this(string.Empty, isLeft, ButtonPredefines.Ellipsis, 
			null, -1, HorizontalAlignment.Center, (ViewStyle)null) { }
		public EditorButton(bool isLeft, ButtonPredefines kind) : this(string.Empty, 
			isLeft, kind, null, -1, HorizontalAlignment.Center, (ViewStyle)null) { }
		public EditorButton(bool isLeft, Image image) : this(string.Empty, 
			isLeft, ButtonPredefines.Ellipsis, image, -1, HorizontalAlignment.Center, (ViewStyle)null) { }
		public EditorButton(ButtonPredefines kind) : this(string.Empty, false, kind, 
			null, -1, HorizontalAlignment.Center, (ViewStyle)null) { }
		public EditorButton(ButtonPredefines kind, Image image) : this(string.Empty, 
			false, kind, image, -1, HorizontalAlignment.Center, (ViewStyle)null) { }
		public EditorButton(Image image) : this(string.Empty, false, 
			ButtonPredefines.Ellipsis, image, -1, HorizontalAlignment.Center, (ViewStyle)null) { }
		public EditorButton(string caption, bool isLeft, ButtonPredefines kind, Image image, 
			int width, HorizontalAlignment halign, ViewStyle newStyle) : 
			this(caption, isLeft, kind, image, width, halign, newStyle, KeyShortcut.Empty) {}
		public EditorButton(string caption, bool isLeft, ButtonPredefines kind, Image image, 
			int width, HorizontalAlignment halign, ViewStyle newStyle, KeyShortcut shortCut) : 
			this(caption, isLeft, kind, image, width, halign, newStyle, shortCut, BorderStyles.Default) { }
		/// <summary>
		/// Unpacks the ViewStyle: null gives no font and empty colors. A back color equal to
		/// SystemColors.Control also counts as empty, so the button keeps its own default.
		/// </summary>
		public EditorButton(string caption, bool isLeft, ButtonPredefines kind, Image image, 
			int width, HorizontalAlignment halign, ViewStyle newStyle, KeyShortcut shortCut, BorderStyles borderStyle)
			: this(caption, isLeft, kind, image, width, halign, (newStyle == null ? null : newStyle.Font), 
				(newStyle == null ? Color.Empty : newStyle.ForeColor), (newStyle == null || newStyle.BackColor == SystemColors.Control ? Color.Empty : newStyle.BackColor), shortCut, borderStyle) {}
		public EditorButton(string caption, bool isLeft, ButtonPredefines kind, Image image, 
			int width, HorizontalAlignment halign, Font font, Color foreColor, Color backColor, KeyShortcut shortCut) : this(caption, isLeft, kind, image, width, halign, font, foreColor, backColor, shortCut, BorderStyles.Default) {}
		/// <summary>
		/// Wraps a Keys value in a KeyShortcut.
		/// </summary>
		public EditorButton(string caption, bool isLeft, ButtonPredefines kind, Image image, 
			int width, HorizontalAlignment halign, Font font, Color foreColor, Color backColor, Keys shortCut, BorderStyles borderStyle)
			: this(caption, isLeft, kind, image, width, halign, font, foreColor, backColor, new KeyShortcut(shortCut), borderStyle) {}
		public EditorButton(string caption, bool isLeft, ButtonPredefines kind, Image image, 
			int width, HorizontalAlignment halign, Font font, Color foreColor, Color backColor, BorderStyles borderStyle) 
			: this(caption, isLeft, kind, image, width, halign, font, foreColor, backColor, KeyShortcut.Empty, borderStyle) {}
		/// <summary>
		/// The bracket keeps every setter below from laying out; EndUpdates then runs one layout
		/// with all values in place. InitializeComponent must come first because the BorderStyle
		/// setter reads the borderStyle object it creates.
		/// </summary>
		public EditorButton(string caption, bool isLeft, ButtonPredefines kind, Image image, 
			int width, HorizontalAlignment halign, Font font, Color foreColor, Color backColor, KeyShortcut shortCut, BorderStyles borderStyle) {
			BeginUpdates();
			InitializeComponent();
			// Empty colors and a null font keep the defaults: WindowText, no back color,
			// Control.DefaultFont.
			if(!foreColor.IsEmpty) this.foreColor = foreColor;
			if(!backColor.IsEmpty) this.backColor = backColor;
			if(font != null) this.font = font;
			else this.font = System.Windows.Forms.Control.DefaultFont;
			Shortcut = shortCut;
			Width = width;
			glyphAlignment = halign;
			this.caption = caption;
			// Assigned to the field directly, so this image bypasses SetImage and is not made
			// transparent.
			this.image = image;
			BorderStyle = borderStyle;
			// An image always overrides the requested kind.
			if(image == null)
				Kind = kind;
			else
				Kind = ButtonPredefines.Glyph;
			this.isLeft = isLeft;
			EndUpdates();
		}
		/// <summary>
		/// Used only by Clone; takes its state from Assign instead of running InitializeComponent.
		/// </summary>
		EditorButton(EditorButton b) {
			Assign(b);
		}
		/// <summary>
		/// Explicit interface implementation, so a clone is reachable only through an ICloneable
		/// reference; it starts with no Changed subscribers.
		/// </summary>
		object ICloneable.Clone() {
			return new EditorButton(this);
		}
		/// <summary>
		/// Sets the defaults that Assign later overwrites for clones; bounds start at -1 on every
		/// side until a caller places the button.
		/// </summary>
		protected virtual void InitializeComponent() {
			stringFormat = new StringFormat(StringFormatFlags.FitBlackBox | StringFormatFlags.DisplayFormatControl);
			stringFormat.Alignment = StringAlignment.Center;
			stringFormat.LineAlignment = StringAlignment.Center;
			stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			borderStyle = new Borders(BorderStyles.Default);
			realBorderStyle = new Borders(BorderStyles.Flat);
			bounds = new Rectangle(-1, -1, -1, -1);
			Shortcut = KeyShortcut.Empty;
			glyphAlignment = HorizontalAlignment.Center;
			autoWidth = true;
			enabled = true;
			state = ButtonStates.None;
			backColor = Color.Empty;
			foreColor = SystemColors.WindowText;
			needTextRectRecalc = true;
			isExpanded = false;
		}
		/// <summary>
		/// Returns the centered rectangle for an arrow glyph. Left and Right get an odd height of
		/// at least 5 and at most twice the width minus one, with width (height+1)/2. For example,
		/// a 6x12 area gives height min(11,12)=11 and width 6. Up and Down swap the roles. Spin and
		/// Combo use CalcGlyphSize, which reads the button's Kind rather than icon; other icons get
		/// a zero size at the center.
		/// </summary>
		protected virtual Rectangle CalcArrowRect(Rectangle arrowRect, ButtonPredefines icon) {
			Size size = Size.Empty;
			switch(icon) {
				case ButtonPredefines.SpinLeft:
				case ButtonPredefines.SpinRight:
				case ButtonPredefines.SpinDown:
				case ButtonPredefines.SpinUp:
				case ButtonPredefines.Combo:
					size = CalcGlyphSize();
					break;
				case ButtonPredefines.Right:
				case ButtonPredefines.Left:
					size.Height = Math.Max(5, Math.Min(arrowRect.Width * 2 - 1, arrowRect.Height));
					// An odd extent gives a single-pixel tip when each line shrinks by 2.
					if(size.Height % 2 == 0) size.Height--;
					size.Width = (size.Height + 1) / 2;
					break;
				case ButtonPredefines.Up:
				case ButtonPredefines.Down:
					size.Width = Math.Max(5, Math.Min(arrowRect.Height * 2 - 1, arrowRect.Width));
					if(size.Width % 2 == 0) size.Width--;
					size.Height = (size.Width + 1) / 2;
					break;
			}
			arrowRect = new Rectangle(new Point(arrowRect.X + (arrowRect.Width - size.Width) / 2, arrowRect.Y + (arrowRect.Height - size.Height) / 2), size);
			return arrowRect;
		}
		protected void DrawArrow(Graphics g, Brush fBrush, Rectangle rect, ButtonPredefines arrow) {
			rect = CalcArrowRect(rect, arrow);
			int x, width, y;
			switch(arrow) {
				case ButtonPredefines.SpinDown:
				case ButtonPredefines.Combo:
				case ButtonPredefines.Down:
					x = rect.Left; width = rect.Width; y = rect.Top;
					while(y < rect.Bottom && width > 0) {
						DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fBrush, x, y, width, 1);
						y++; x++; width -= 2;
					}
					break;
				case ButtonPredefines.SpinUp:
				case ButtonPredefines.Up:
					x = rect.Left; width = rect.Width; y = rect.Bottom - 1;
					while(y >= rect.Top && width > 0) {
						DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fBrush, x, y, width, 1);
						y--; x++; width -= 2;
					}
					break;
				case ButtonPredefines.SpinRight:
				case ButtonPredefines.Right:
					// For horizontal arrows x holds the row and y the column, so the FillRectangle
					// calls swap them to draw 1-pixel-wide columns.
					int height; x = rect.Top; height = rect.Height; y = rect.Left;
					while(y < rect.Right && height > 0) {
						DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fBrush, y, x, 1, height);
						y++; x++; height -= 2;
					}
					break;
				case ButtonPredefines.SpinLeft:
				case ButtonPredefines.Left:
					x = rect.Top; height = rect.Height; y = rect.Right - 1;
					while(y >= rect.Left && height > 0) {
						DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fBrush, y, x, 1, height);
						y--; x++; height -= 2;
					}
					break;
			}
		}
		protected virtual bool IsGlyph(ButtonPredefines icon) {
			return icon == ButtonPredefines.Glyph;
		}
		/// <summary>
		/// An image glyph is stretched into rect. Its source rectangle takes imageRect's size, so
		/// when layout clipped the glyph only the image's top-left part of that size is shown.
		/// Built-in kinds are drawn as fixed pixel patterns from rect's top-left corner, sized to
		/// match CalcGlyphSize.
		/// </summary>
		protected virtual void DrawImage(Graphics g, Rectangle rect, ButtonStates bState, ButtonPredefines icon, Brush fillBrush) {
			if(IsGlyph(icon)) {
				if(Image != null)
					DevExpress.Utils.Paint.XPaint.Graphics.DrawImage(g, Image, rect, new Rectangle(0, 0, imageRect.Width, imageRect.Height), Enabled);
				return;
			}
			Point location = rect.Location;
			switch(icon) {
				case ButtonPredefines.SpinRight:
				case ButtonPredefines.SpinLeft:
				case ButtonPredefines.SpinDown:
				case ButtonPredefines.SpinUp:
				case ButtonPredefines.Combo:
				case ButtonPredefines.Right:
				case ButtonPredefines.Left:
				case ButtonPredefines.Up:
				case ButtonPredefines.Down:
					DrawArrow(g, fillBrush, rect, icon);
					break;
				case ButtonPredefines.Ellipsis:
					// Three 2x2 dots at x offsets 0, 4 and 8, spanning the 10x2 Ellipsis glyph.
					int rectSize = 2;
					for(int i = 0; i < 3; i++) {
						Rectangle pRect = new Rectangle(location.X + i * rectSize * 2, location.Y, rectSize, rectSize);
						DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, pRect);
					}
					break;
				case ButtonPredefines.OK:
					// Seven 3-pixel columns stepping down and then up form a check mark in a 7x7
					// area.
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X, location.Y + 2, 1, 3);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 1, location.Y + 3, 1, 3);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 2, location.Y + 4, 1, 3);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 3, location.Y + 3, 1, 3);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 4, location.Y + 2, 1, 3);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 5, location.Y + 1, 1, 3);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 6, location.Y, 1, 3);
					break;
				case ButtonPredefines.Delete:
					// Pairs of pixels converging to the middle row and spreading out again form an
					// 8x7 cross.
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X, location.Y, 2, 1);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 6, location.Y, 2, 1);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 1, location.Y + 1, 2, 1);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 5, location.Y + 1, 2, 1);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 2, location.Y + 2, 4, 1);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 3, location.Y + 3, 2, 1);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 2, location.Y + 4, 4, 1);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 1, location.Y + 5, 2, 1);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 5, location.Y + 5, 2, 1);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X, location.Y + 6, 2, 1);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 6, location.Y + 6, 2, 1);
					break;
				case ButtonPredefines.Undo:
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X, location.Y + 2, 7, 1);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 1, location.Y + 1, 1, 3);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 2, location.Y, 1, 5);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 7, location.Y + 3, 1, 4);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 3, location.Y + 7, 4, 1);
					break;
				case ButtonPredefines.Redo:
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 1, location.Y + 2, 7, 1);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 6, location.Y + 1, 1, 3);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 5, location.Y, 1, 5);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X, location.Y + 3, 1, 4);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, location.X + 1, location.Y + 7, 4, 1);
					break;
				case ButtonPredefines.Minus:
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, rect.X, rect.Y, 6, 2);
					break;
				case ButtonPredefines.Plus:
					// A horizontal bar, then a vertical bar, crossing in the middle of a 6x6 area.
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, rect.X, rect.Y + 2, 6, 2);
					DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, fillBrush, rect.X + 2, rect.Y, 2, 6);
					break;
			}
		}
		/// <summary>
		/// Shifts the button and its cached glyph and text rectangles directly, with no layout and
		/// no Changed event, so the rectangles stay consistent with Bounds.
		/// </summary>
		public void Offset(int x, int y) {
			bounds.Offset(x, y);
			textRect.Offset(x, y);
			imageRect.Offset(x, y);
		}
		/// <summary>
		/// Paints background and frame, and returns true only when the native painter has already
		/// drawn the kind's glyph, which tells DoDraw to skip DrawImage. The bounds parameter is
		/// used only by classic painting; the XP branch paints the Bounds property.
		/// </summary>
		protected virtual bool DrawSurface(Graphics g, Rectangle bounds, ButtonStates state, Color layerColor) {
			bool drawn = false;
			BrushSet layerColorBrushSet = BrushSetCollection.GetItem(layerColor);
			if(useXPPaint) {
				ButtonPredefines kind;
				// A captioned, centered button is passed to the painter as Glyph, so the painter
				// is not handed the built-in kind while the caption fills the face.
				if(Kind >= 0 && UseCaption && GlyphAlignment == HorizontalAlignment.Center)
					kind = ButtonPredefines.Glyph;
				else
					kind = this.kind;
				NativeControlPaintArgs args = new NativeControlPaintArgs(g, Bounds, kind, state, layerColorBrushSet.Normal.Brush, Enabled);
				DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, args.BackBrush, Bounds);
				bounds = NativeControlPaint.DrawControl(args);
				if(args.KindDrawn)
					drawn = true;
			}
			else {
				Brush layerBrush = null;
				ButtonStates tState = State;
				Color backColor = BackColor;
				layerBrush = BrushSetCollection.GetItem(BackColor).Normal.Brush;
				if(!UseXPPaint) {
					// Only HotFlat and UltraFlat change per state; other styles keep BackColor and
					// the plain back brush.
					if(realBorderStyle.Value == BorderStyles.UltraFlat ||
						realBorderStyle.Value == BorderStyles.HotFlat) {
						BrushSet b = BrushSetCollection.GetItem(backColor);
						if(realBorderStyle.Value == BorderStyles.UltraFlat) {
							// When hot or pressed, UltraFlat uses the highlight color, or a darker
							// shade of a custom back color; when idle it uses the caller's
							// layerColor.
							if(tState != ButtonStates.None) {
								if(backColor == SystemColors.Control)
									backColor = SystemColors.Highlight;
								else
									backColor = b.Dark.Color;
							}
							else backColor = layerColor;
						}
						switch(tState) {
							case ButtonStates.Hottrack:
								if(realBorderStyle.Value == BorderStyles.HotFlat) {
									backColor = b.Normal.Color;
									layerBrush = b.Dark.Brush;
								}
								else {
									if(backColor == SystemColors.Highlight)
										layerBrush = BrushSetCollection.GetItem(ColorUtils.FlatBarItemHighLightBackColor).Normal.Brush;
									else
										layerBrush = b.LightLight.Brush;
								}
								break;
							case ButtonStates.Push:
								if(realBorderStyle.Value == BorderStyles.HotFlat) {
									backColor = b.Normal.Color;
									layerBrush = b.DarkDark.Brush;
								}
								else {
									if(backColor == SystemColors.Highlight)
										layerBrush = BrushSetCollection.GetItem(ColorUtils.FlatBarItemPressedBackColor).Normal.Brush;
									else
										layerBrush = b.Light.Brush;
								}
								break;
						}
					}
				}
				// A disabled button draws its border as if idle. Afterwards the inner area, shrunk
				// by the border width, is filled with the chosen layer brush.
				Borders.DrawBorder3D(g, bounds, BorderSide.All, realBorderStyle.Value, Enabled?state: ButtonStates.None, backColor);
				bounds.Inflate(-realBorderStyle.Width, -realBorderStyle.Width);
				DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, layerBrush, bounds);
			}
			return drawn;
		}
		/// <summary>
		/// Picks the text and glyph brush from ForeColor. The inverted brush is used when hot or
		/// pressed with classic HotFlat, and when pressed with UltraFlat or XP painting; a disabled
		/// button always uses ControlDark. The same brush draws glyph and caption, which go into
		/// the rectangles from the last LayoutChanged.
		/// </summary>
		public virtual void DoDraw(Graphics g, Color backColor) {
			if(g == null) return;
			BrushSet set = BrushSetCollection.GetItem(ForeColor);
			Brush brush = set.Normal.Brush;
			if(State == ButtonStates.Push || State == ButtonStates.Hottrack) {
				if(realBorderStyle.Value == BorderStyles.HotFlat && !UseXPPaint)
					brush = set.Inverted.Brush;
			}
			if(State == ButtonStates.Push) {
				if(realBorderStyle.Value == BorderStyles.UltraFlat || UseXPPaint)
					brush = set.Inverted.Brush;
			}
			if(!Enabled)
				brush = BrushSetCollection.GetItem(SystemColors.ControlDark).Normal.Brush;
			bool glyphDrawn = DrawSurface(g, Bounds, state, backColor);
			// Skipped when the native painter already drew the glyph or when layout left no room
			// for one.
			if(!glyphDrawn && imageRect.Width != 0 && imageRect.Height != 0)
				DrawImage(g, imageRect, state, kind, brush);
			if(!textRect.IsEmpty)
				DevExpress.Utils.Paint.XPaint.Graphics.DrawString(g, Caption, Font, brush, textRect, stringFormat);
		}
		/// <summary>
		/// Virtual factory that subclasses can override to produce their own button type.
		/// </summary>
		protected virtual EditorButton createButton() { return new EditorButton(); }
		/// <summary>
		/// Returns false for null. Image, Shortcut, UseXPPaint, AutoWidth and DoubleSize are not
		/// among the compared values.
		/// </summary>
		public virtual bool CompareAppearance(EditorButton b)
		{
			// The drawn border style is compared by value, since each copy holds its own Borders.
			return ((object)b != null) &&
				Bounds == b.Bounds &&
				BorderStyle == b.BorderStyle &&
				realBorderStyle.Value == b.realBorderStyle.Value &&
				Caption == b.Caption &&
				Enabled == b.Enabled &&
				foreColor == b.ForeColor &&
				BackColor == b.BackColor &&
				Font.Equals(b.Font) &&
				GlyphAlignment == b.GlyphAlignment &&
				IsLeft == b.IsLeft &&
				Kind == b.Kind &&
				IsExpanded == b.IsExpanded &&
				State == b.State;
		}
		/// <summary>
		/// Reported true only while AutoWidth is on. The setter lays out only then, since a fixed
		/// width ignores the doubled glyph.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool DoubleSize {
			get { return doubleSize && autoWidth; }
			set {
				if(doubleSize != value) {
					doubleSize = value;
					if(autoWidth) LayoutChanged();
				}
			}
		}
	}
}
