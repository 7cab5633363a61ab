/*
 * Draws a collapsible group box with a rounded top, a striped title band and a round chevron
 * button near the top right, and changes the card's height when that button is clicked. Painting
 * goes from OnPaint through a fixed series of static helpers, each given the client rectangle. The
 * mouse handlers instead redraw only the button and title, through CreateGraphics. The collapse
 * flag, the height to restore and the two button gradient colors are instance fields shared by the
 * mouse handlers, the resize methods and painting, while the theme title color is cached in static
 * fields shared by every card.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Core.Rpt.Data;
using Core.Win32;

namespace Core.UI {
	/// <summary>
	/// Signature used by both ButtonClicked and BeforeButtonClicked.
	/// </summary>
	public delegate void ButtonClickedEventHandler(object sender, EventArgs e);

	public class Card : GroupBox {
		/// <summary>
		/// Pixel offsets read by the drawing helpers, measured from the client rectangle's top
		/// left; CURVE_RADIUS sets how many pixels the cut top corners span.
		/// </summary>
		const int BORDER_WIDTH                = 1;
		const int BORDER_WIDTH_ADJUSTMENT     = 1;
		const int BORDER_HEIGHT_ADJUSTMENT    = 1;
		const int CURVE_RADIUS                = 4;
		const int HALF_OF_CURVE_RADIUS        = 2;
		const int MIDDLE_START_POINT          = 2;
		const int MIDDLE_END_POINT            = 3;
		const int NUMBER_OF_BACKGROUND_LINES  = 4;
		const int SPACING_BETWEEN_BACKGROUND_LINES          = 5;
		const int BRIGHTNESS_ADJUSTMENT = 10;
		const int LEFT_BORDER_SPACING = 2;
		const int TOP_BORDER_SPACING = 3;
		const int BOTTOM_BORDER_SPACING = 10;
		const int BUTTON_WIDTH = 12;
		const int BUTTON_HEIGHT = 12;
		const int BUTTON_LEFT_SPACING = 20;
		const int BUTTON_TOP_SPACING = 3;
		const int CHEVRON_LEFT_ADJUSTMENT = 4;
		const int CHEVRON_WIDTH = 4;
		const int COLLAPSE_CHEVRON_TOP_ADJUSTMENT = 3;
		const int EXPAND_CHEVRON_TOP_ADJUSTMENT = 4;
		const int CHEVRON_HEIGHT = 4;
		const int CHEVRON_SPACING = 4;
		const int COLLAPSED_BOTTOM_BORDER_SPACING = 2;
		const int X_OFFSET = 18;
		const int Y_OFFSET = 5;
		const int Y_BORDER = 2;
		
		/// <summary>
		/// Shared by every card for the title text; with HotkeyPrefix.Show a single ampersand
		/// underlines the next character and a doubled one prints a literal ampersand.
		/// </summary>
		readonly static Font _textFont = FontCache.GetFont("Tahoma", 9f, FontStyle.Bold);
		readonly static StringFormat _textFormat = SetupTextFormat();
		
		/// <summary>
		/// Pens created in the constructor and released in Dispose; the chevron pen's color is
		/// changed in place on hover, so all chevrons drawn afterwards use the new color.
		/// </summary>
		Pen _borderPen;
		Pen _buttonPen;
		Pen _chevronPen;
		Color _cardBackColor;
		Color _currentBackColor;
		/// <summary>
		/// True while the card shows its children at full height; OnPaint forces the height to 22
		/// whenever it is false.
		/// </summary>
		bool _expanded;
		int _maximumHeight;
		bool _useMnemonic = true;
		CardSizingMethod _sizing;
		Color _buttonColor1;
		Color _buttonColor2;
		/// <summary>
		/// Hover latch for the title strip: once set, OnMouseMove skips repainting until the
		/// pointer leaves and it is cleared, so redraws happen only on transitions.
		/// </summary>
		bool _chevronColorChanged;
		bool _firstTimeSetBackColor;
		/// <summary>
		/// Height restored on expand; saved just before collapsing and raised by OnPaint whenever
		/// the card is painted taller than it.
		/// </summary>
		int _cardOldHeight;
		bool _autoAdjust;
		bool _collapsible;
		bool _useSystemColors;
		Color _cardForeColor;
		
		/// <summary>
		/// ButtonClicked fires after the card has toggled; BeforeButtonClicked fires before the
		/// toggle, so handlers still see the old State.
		/// </summary>
		public event ButtonClickedEventHandler ButtonClicked;
		public event ButtonClickedEventHandler BeforeButtonClicked;
		
		/// <summary>
		/// UserPaint with AllPaintingInWmPaint makes OnPaint draw the whole control, and double
		/// buffering keeps the per-paint redraw from flickering; ResizeRedraw repaints the full
		/// card on each height step.
		/// </summary>
		public Card() {
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			_borderPen = new Pen(Color.FromKnownColor(KnownColor.ControlDark), 1f);
			_buttonPen = new Pen(Color.FromKnownColor(KnownColor.ActiveBorder), 1f);
			_chevronPen = new Pen(Color.FromKnownColor(KnownColor.ControlDark), 1f);
			_expanded = true;
			_buttonColor2 = Color.FromKnownColor(KnownColor.InactiveBorder);
			_firstTimeSetBackColor = true;
			_cardOldHeight = Height;
			_collapsible = true;
			_useSystemColors = true;
			// Set through the property, so the change from the empty default to white raises
			// BackColorChanged during construction.
			CardBackColor = Color.White;
			_currentBackColor = Color.FromKnownColor(KnownColor.Control);
		}

		static StringFormat SetupTextFormat() {
			return new StringFormat {
				HotkeyPrefix = HotkeyPrefix.Show
			};
		}

		[Browsable(false)]
		public override Color BackColor {
			get {
				if (UseSystemColors) {
					return _currentBackColor;
				} 
				return CardBackColor;
			}
			set {}
		}
		[Browsable(true)]
		public override string Text {
			// With mnemonics off each ampersand is doubled before storing, so "A&B" is kept as
			// "A&&B" and shows a literal ampersand instead of underlining B.
			set {
				if (_useMnemonic) {
					base.Text = value;
				} else {
					base.Text = value.Replace("&", "&&");
				}
			}
		}
		public Color CardBackColor {
			get {
				return _cardBackColor;
			}
			// BackColorChanged is raised only when the value actually changes, so setting the same
			// color repeatedly causes no notifications.
			set {
				bool eventOccurred = false;
				if (_cardBackColor != value) {
					eventOccurred = true;
				}
				_cardBackColor = value;
				if (eventOccurred) {
					OnBackColorChanged(new EventArgs());
				}
			}
		}
		public Color CardForeColor {
			get {
				return _cardForeColor;
			}
			set {
				_cardForeColor = value;
			}
		}
		Pen BorderPen {
			get {
				return _borderPen;
			}
		}
		Pen ChevronPen {
			get {
				return _chevronPen;
			}
		}
		Pen ButtonPen {
			get {
				return _borderPen;
			}
		}
		/// <summary>
		/// Button sits 20 pixels left of the right border line; for a 200-wide client area at the
		/// origin, X is 0 + 199 - 20 = 179, Y is 3, so it covers 179..191 by 3..15.
		/// </summary>
		int ButtonX {
			get {
				return GetBorderX(ClientRectangle) + GetCardWidth(ClientRectangle) - BUTTON_LEFT_SPACING;
			}
		}
		int ButtonY {
			get {
				return GetBorderY(ClientRectangle) + BUTTON_TOP_SPACING;
			}
		}
		int ButtonRight {
			get {
				return ButtonX + BUTTON_WIDTH;
			}
		}
		int ButtonBottom {
			get {
				return ButtonY + BUTTON_HEIGHT;
			}
		}
		[Description("Sets the default state of the card to be expanded or collapsed."),
		DefaultValue(CardState.Expanded)]
		public CardState State {
			get {
				if (_expanded) {
					return CardState.Expanded;
				}
				return CardState.Collapsed;
			}
			// Only flips the flag: no children are hidden or shown and no height is changed here,
			// though the next paint of a collapsed card sets the height to 22.
			set {
				if (value == CardState.Expanded) {
					_expanded = true;
				} else {
					_expanded = false;
				}
			}
		}

		[Browsable(true),
		DefaultValue(true),
		Description("Gets or sets a value indicating whether the control interprets an ampersand character (&) in the control's Text property to be an access key prefix character.")]
		public bool UseMnemonic {
			get {
				return _useMnemonic;
			}
			// The base text is read and rewritten in the other escaping form, so turning mnemonics
			// on turns "A&&B" into "A&B" and turning them off does the reverse.
			set {
				_useMnemonic = value;
				// Reads the current text and converts it between the two escaping forms before
				// storing it again directly in the base text.
				string text = Text;
				if (value) {
					text = text.Replace("&&", "&");
				} else {
					text = text.Replace("&", "&&");
				}
				base.Text = text;
			}
		}
		[Browsable(true),
		DefaultValue(CardSizingMethod.Fast)]
		public CardSizingMethod SizingMethod {
			get {
				return _sizing;
			}
			set {
				_sizing = value;
			}
		}
		/// <summary>
		/// Zero means ExpandCard restores the saved height; any other value is used as the expanded
		/// height instead.
		/// </summary>
		[DefaultValue(0)]
		public int MaximumHeight {
			get {
				return _maximumHeight;
			}
			set {
				_maximumHeight = value;
			}
		}
		/// <summary>
		/// Matches the 22 pixels OnPaint assigns to a collapsed card and is the target height for
		/// collapsing.
		/// </summary>
		public static int MinimumHeight {
			get {
				return 22;
			}
		}
		Color ButtonColor1 {
			get {
				return _buttonColor1;
			}
			set {
				_buttonColor1 = value;
			}
		}
		Color ButtonColor2 {
			get {
				return _buttonColor2;
			}
			set {
				_buttonColor2 = value;
			}
		}
		static Color ChevronColor {
			get {
				return Color.FromKnownColor(KnownColor.ControlDark);
			}
		}
		static Color ChevronFocusedColor {
			get {
				return Color.FromKnownColor(KnownColor.ControlDarkDark);
			}
		}
		[Description("Indicates whether the card should automatically adjust its height based on the controls it contains."),
		DefaultValue(false)]
		public bool AutoAdjustHeight {
			get {
				return _autoAdjust;
			}
			set {
				_autoAdjust = value;
			}
		}
		[Description("Indicates whether the card can collapse and expand."),
		DefaultValue(true)]
		public bool Collapsible {
			get {
				return _collapsible;
			}
			set {
				_collapsible = value;
			}
		}
		[Description("Indicates whether the card should use system colors."),
		DefaultValue(true)]
		public bool UseSystemColors {
			get {
				return _useSystemColors;
			}
			set {
				_useSystemColors =  value;
			}
		}
		
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		static int GetBorderX(Rectangle rect) {
			return rect.X;
		}

		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		static int GetBorderY(Rectangle rect) {
			return rect.Y;
		}

		/// <summary>
		/// Subtracting one gives the coordinate of the last pixel column, since a one-pixel line
		/// drawn at Width would fall outside the client area.
		/// </summary>
		static int GetCardWidth(Rectangle rect) {
			return rect.Width - 1;
		}

		/// <summary>
		/// Measured from zero rather than from rect.Y, so the bottom border lands on the last pixel
		/// row of the client area.
		/// </summary>
		static int GetCardHeight(Rectangle rect) {
			return rect.Height - 1;
		}

		/// <summary>
		/// Raises BackColorChanged only when the computed color differs, because this runs on every
		/// paint through SetTheBackColor.
		/// </summary>
		void SetBackColor(Color c) {
			bool eventOccurred = false;
			if (_currentBackColor != c) {
				eventOccurred = true;
			}
			_currentBackColor = c;
			if (eventOccurred) {
				OnBackColorChanged(new EventArgs());
			}
		}

		public Color GetBackColor() {
			return _currentBackColor;
		}

		/// <summary>
		/// Shifts the area used to lay out children 6 pixels lower and 6 shorter than the GroupBox
		/// default, so docked children clear the drawn title band.
		/// </summary>
		public override Rectangle DisplayRectangle {
			get {
				Rectangle r = base.DisplayRectangle;
				r.Y += 6;
				r.Height -= 6;
				return r;
			}
		}

		/// <summary>
		/// A release inside the button raises BeforeButtonClicked, toggles the card, raises
		/// ButtonClicked and swaps the gradient colors back from the pressed look set in
		/// OnMouseDown. A release elsewhere resets both colors and redraws just the button.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs me) {
			using(Graphics g = CreateGraphics()) {
				base.OnMouseUp(me);
				int mouseX = me.X;
				int mouseY = me.Y;
				if (_collapsible) {
					// Rectangle.Contains excludes the right and bottom edges, while OnMouseDown's
					// check includes them, so a press on those edge pixels is drawn pressed but a
					// release there does not toggle.
					Rectangle button = new Rectangle(ButtonX, ButtonY, BUTTON_WIDTH, BUTTON_HEIGHT);
					if (button.Contains(mouseX, mouseY)) {
						if (BeforeButtonClicked != null) {
							BeforeButtonClicked.Invoke(this, new EventArgs());
						}
						CollapseOrExpandCard();
						OnButtonClicked();
						Color temp = ButtonColor1;
						ButtonColor1 = ButtonColor2;
						ButtonColor2 = temp;
					} else {
						ButtonColor1 = GetBackColor();
						if (_useSystemColors) {
							ButtonColor2 = Color.FromKnownColor(KnownColor.InactiveBorder);
						} else {
							ButtonColor2 = CardForeColor;
						}
						DrawCollapseExpandButton(g);
					}
				}
			}
		}

		/// <summary>
		/// Collapse hides children first and stores the current height before shrinking so expand
		/// can return to it; expand resizes first and then shows the children.
		/// </summary>
		public void CollapseOrExpandCard() {
			if (_expanded) {
				for (int i = 0; i < Controls.Count; i++) {
					Controls[i].Hide();
				}
				int finalHeight = MinimumHeight;
				_cardOldHeight = Height;
				if (_sizing == CardSizingMethod.Fast) {
					CollapseCard(finalHeight);
				} else {
					CollapseCardGradually(finalHeight);
				}
				_expanded = false;
			} else {
				if (_sizing == CardSizingMethod.Fast) {
					ExpandCard();
				} else {
					ExpandCardGradually();
				}
				for (int i = 0; i < Controls.Count; i++) {
					Controls[i].Show();
				}
				_expanded = true;
			}
		}

		public void CollapseCard(int finalHeight) {
			_expanded = false;
			Height = finalHeight;
		}

		/// <summary>
		/// Shrinks by the remainder of the distance divided by 3 one pixel at a time, then in
		/// 3-pixel steps so each step redraws. From 101 to 22 the 79 pixels are split into 1 single
		/// step and 26 steps of 3. If the saved height is not above the target, neither loop runs.
		/// </summary>
		public void CollapseCardGradually(int finalHeight) {
			int delta = 0;
			int pixelsToRemove = _cardOldHeight - finalHeight;
			int mod = pixelsToRemove % 3;
			pixelsToRemove = pixelsToRemove - mod;
			for (int i = 0; i < mod; i++) {
				Height--;
			}
			for (; delta < pixelsToRemove; delta += 3) {
				Height = Height - 3;
				
			}
		}

		/// <summary>
		/// Restores the height saved at collapse, or MaximumHeight when that is non-zero.
		/// </summary>
		public void ExpandCard() {
			_expanded = true;
			
			if (_maximumHeight == 0) {
				Height = _cardOldHeight;
			} else {
				Height = _maximumHeight;
			}
		}

		/// <summary>
		/// Grows back to the saved height with the same remainder-then-steps-of-3 scheme as the
		/// gradual collapse; MaximumHeight is not consulted here.
		/// </summary>
		public void ExpandCardGradually() {
			int delta = 0;
			int pixelsToAdd = _cardOldHeight - Height;
			int mod = pixelsToAdd % 3;
			pixelsToAdd = pixelsToAdd - mod;
			for (int i = 0; i < mod; i++) {
				Height++;
			}
			for (; delta < pixelsToAdd; delta += 3) {
				Height = Height + 3;
			}
		}
		
		/// <summary>
		/// Pressing inside the button swaps the two gradient colors to draw it pressed, and sets
		/// the hover latch so the next move over the title strip does not repaint over it.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs me) {
			using(Graphics g = CreateGraphics()) {
				int mouseX = me.X;
				int mouseY = me.Y;
				if (_collapsible && mouseX >= ButtonX && mouseX <= ButtonRight && mouseY >= ButtonY && mouseY <= ButtonBottom) {
					Color temp = ButtonColor1;
					ButtonColor1 = ButtonColor2;
					ButtonColor2 = temp;
					DrawCollapseExpandButton(g);
					_chevronColorChanged = true;
				}
			}
		}
		
		/// <summary>
		/// Feeds OnMouseMove a point 10 pixels right of the card and below the 20-pixel title
		/// strip, with the latch set, so the leave branch runs and repaints the chevrons and title
		/// in the normal color.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e) {
			int moveAwayX = GetBorderX(ClientRectangle) + GetCardWidth(ClientRectangle) + 10;
			int moveAwayY = GetBorderY(ClientRectangle) + BUTTON_LEFT_SPACING + 10;
			MouseEventArgs me = new MouseEventArgs(MouseButtons.None, 0, moveAwayX, moveAwayY, 0);
			_chevronColorChanged = true;
			OnMouseMove(me);
		}

		/// <summary>
		/// The hot zone is the full card width from the top down to 20 pixels; entering it darkens
		/// the chevron pen and repaints button and title once, leaving it restores the normal pen
		/// and repaints once.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs me) {
			using(Graphics g = CreateGraphics()) {
				int mouseX = me.X;
				int mouseY = me.Y;
				if (_collapsible) {
					if (mouseX >= GetBorderX(ClientRectangle) && mouseX <= GetBorderX(ClientRectangle) + GetCardWidth(ClientRectangle) && mouseY >= GetBorderY(ClientRectangle) && mouseY <= GetBorderY(ClientRectangle) + BUTTON_LEFT_SPACING) {
						if (!_chevronColorChanged) {
							ChevronPen.Color = ChevronFocusedColor;
							DrawCollapseExpandButton(g);
							Color textColor;
							if (_expanded) {
								textColor = GetTextColor();
							} else {
								textColor = ChevronFocusedColor;
							}
							using (SolidBrush brush = new SolidBrush(textColor)) {
								// Drawn without the shared StringFormat, unlike DrawText, so
								// ampersands are not turned into underlines on this hover repaint.
								g.DrawString(Text, _textFont, brush, GetBorderX(ClientRectangle) + CHEVRON_WIDTH + 2, GetBorderY(ClientRectangle) + 3);
							}
							_chevronColorChanged = true;
						}
					} else {
						if (_chevronColorChanged) {
							ChevronPen.Color = ChevronColor;
							DrawCollapseExpandButton(g);
							Color textColor;
							if (_expanded) {
								textColor = GetTextColor();
							} else {
								textColor = ChevronFocusedColor;
							}
							DrawText(g, ClientRectangle, Text, textColor);
							_chevronColorChanged = false;
						}
					}
				}
			}
		}

		protected override void OnPaint(PaintEventArgs pe) {
			OnPaintEventHandler(pe);
		}

		/// <summary>
		/// Uses its own offsets from the given rectangle: for a rectangle at the origin 200 wide,
		/// the button box starts at (182, 5), 12 pixels square, which differs from the instance's
		/// ButtonX and ButtonY.
		/// </summary>
		public static bool IsPointInButton(Rectangle fullSizeRect, Point pt) {
			Point buttonTopLeftPoint;
			buttonTopLeftPoint = new Point {
				X = fullSizeRect.Right - X_OFFSET, 
				Y = fullSizeRect.Y + Y_OFFSET
			};
			Rectangle buttonRect = new Rectangle(buttonTopLeftPoint.X, buttonTopLeftPoint.Y, BUTTON_WIDTH, BUTTON_HEIGHT);
			return buttonRect.Contains(pt);
		}

		/// <summary>
		/// The order matters: the background and stripes go down first, then the text over them,
		/// and the corner pixels are painted last in the parent color so nothing shows outside the
		/// rounded corners.
		/// </summary>
		void DrawCardFromGraphics(Graphics g, Rectangle rect, Pen pen, Color fillColor, Color cardBackColor) {
			Color bkColor;
			if (!_useSystemColors) {
				bkColor = cardBackColor;
			} else {
				bkColor = GetTheBackColor();
			}
			FillBackground(g, rect, null, bkColor, false);
			DrawBorder(g, rect, pen);
			DrawTextBackgroundLines(g, rect, bkColor);
			DrawText(g, rect, Text, GetTextColor());
			FillInCorners(g, rect, fillColor);
		}

		/// <summary>
		/// Button colors and the background are recomputed on every paint, which also undoes any
		/// pressed-color swap left from the mouse handlers.
		/// </summary>
		void OnPaintEventHandler(PaintEventArgs pe) {
			Graphics g = pe.Graphics;
			
			if (!_useSystemColors) {
				BackColor = Color.Transparent;
			}
			ButtonColor1 = GetBackColor();
			if (_useSystemColors) {
				ButtonColor2 = Color.FromKnownColor(KnownColor.InactiveBorder);
			} else {
				ButtonColor2 = CardForeColor;
			}
			// Keeps the restore height at the tallest height painted so far, so enlarging an
			// expanded card changes what a later expand returns to.
			if (Height > _cardOldHeight) {
				_cardOldHeight = Height;
			}
			
			SetTheBackColor();
			Color fillInColor = new Color();
			// Without a parent the corners are filled with the default Color, which is fully
			// transparent.
			if (Parent != null) {
				fillInColor = Parent.BackColor;
			}
			DrawCardFromGraphics(g, ClientRectangle, BorderPen, fillInColor, CardBackColor);
			if (_collapsible) {
				if (_expanded) {
					DrawCollapseButton(g);
				} else {
					// Collapsed cards are held at 22 pixels on each paint, so a height set
					// elsewhere while collapsed does not persist.
					Height = 22;
					DrawExpandButton(g);
				}
			}
		}

		/// <summary>
		/// Reading Handle creates the window handle if it does not exist yet.
		/// </summary>
		public Color GetTextColor() {
			if (_expanded) {
				return GetTitleColor(Handle);
			} 
			return ChevronFocusedColor;
		}

		/// <summary>
		/// Static form of the system-color branch of SetTheBackColor: the Control color brightened
		/// by GetModifiedRGBColor.
		/// </summary>
		public static Color GetTheBackColor() {
			int r = 0;
			int g = 0;
			int b = 0;
			GetModifiedRGBColor(Color.FromKnownColor(KnownColor.Control), ref r, ref g, ref b);
			return Color.FromArgb(r, g, b);
		}

		void SetTheBackColor() {
			int r = 0;
			int g = 0;
			int b = 0;
			if (_useSystemColors) {
				GetModifiedRGBColor(Color.FromKnownColor(KnownColor.Control), ref r, ref g, ref b);
				SetBackColor(Color.FromArgb(r, g, b));
			} else {
				SetBackColor(CardBackColor);
			}
			// ButtonColor1 is set only on the first call; ButtonColor2 is set on every call from
			// the color mode.
			if (_firstTimeSetBackColor) {
				if (_useSystemColors) {
					ButtonColor1 = GetBackColor();
				} else {
					ButtonColor1 = BackColor;
				}
				_firstTimeSetBackColor = false;
			}
			if (_useSystemColors) {
				ButtonColor2 = Color.FromKnownColor(KnownColor.InactiveBorder);
			} else {
				ButtonColor2 = CardForeColor;
			}
		}

		/// <summary>
		/// Raises HSV value by 1/25.5, about 0.039, and clamps it at 1; a value of 0.80 becomes
		/// about 0.84, while white stays white.
		/// </summary>
		public static void GetModifiedRGBColor(Color color, ref int r, ref int g, ref int b) {
			HSVColor hsv = HSVColor.FromRGB(color);
			hsv.Value = hsv.Value + (1f / 25.5f);
			if (hsv.Value > 1f) {
				hsv.Value = 1f;
			}
			Color c = hsv.ToRGB();
			r = c.R;
			g = c.G;
			b = c.B;
		}

		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"), SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
		static void FillInCorners(Graphics g, Rectangle rect, Color FillColor) {
			// The pen is created per call with the parent's color and disposed once both corners
			// are painted.
			using (Pen FillInPen = new Pen(FillColor, 1f)) {
				FillInAboveLeftCorner(g, FillInPen, rect);
				FillInAboveRightCorner(g, FillInPen, rect);
			}
		}
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		static void FillInAboveLeftCorner(Graphics g, Pen fillInPen, Rectangle rect) {
			g.DrawLine(fillInPen, GetBorderX(rect), GetBorderY(rect) + CURVE_RADIUS, GetBorderX(rect), GetBorderY(rect));
			g.DrawLine(fillInPen, GetBorderX(rect) + 1, GetBorderY(rect) + CURVE_RADIUS - MIDDLE_START_POINT, GetBorderX(rect) + 1, GetBorderY(rect));
			g.DrawLine(fillInPen, GetBorderX(rect) + 2, GetBorderY(rect) + 1, GetBorderX(rect) + 2, GetBorderY(rect));
			g.DrawLine(fillInPen, GetBorderX(rect) + CURVE_RADIUS - 1, GetBorderY(rect), GetBorderX(rect) + CURVE_RADIUS, GetBorderY(rect));
			g.DrawLine(fillInPen, GetBorderX(rect), GetBorderY(rect), GetBorderX(rect) + CURVE_RADIUS, GetBorderY(rect));
		}
		
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		static void FillInAboveRightCorner(Graphics g, Pen fillInPen, Rectangle rect) {
			g.DrawLine(fillInPen, GetBorderX(rect) + GetCardWidth(rect), GetBorderY(rect) + CURVE_RADIUS, GetBorderX(rect) + GetCardWidth(rect), GetBorderY(rect));
			g.DrawLine(fillInPen, GetBorderX(rect) + GetCardWidth(rect) - 1, GetBorderY(rect) + CURVE_RADIUS - MIDDLE_START_POINT, GetBorderX(rect) + GetCardWidth(rect) - 1, GetBorderY(rect));
			g.DrawLine(fillInPen, GetBorderX(rect) + GetCardWidth(rect) - 2, GetBorderY(rect) + 1, GetBorderX(rect) + GetCardWidth(rect) - 2, GetBorderY(rect));
			g.DrawLine(fillInPen, GetBorderX(rect) + GetCardWidth(rect) - CURVE_RADIUS + 1, GetBorderY(rect), GetBorderX(rect) + GetCardWidth(rect) - CURVE_RADIUS, GetBorderY(rect));
			g.DrawLine(fillInPen, GetBorderX(rect) + GetCardWidth(rect), GetBorderY(rect), GetBorderX(rect) + GetCardWidth(rect) - CURVE_RADIUS, GetBorderY(rect));
		}
		/// <summary>
		/// With fillRegion false the background is an eight-point polygon whose top corners are cut
		/// diagonally; the call in DrawCardFromGraphics passes null and false, so that branch is
		/// taken there. The other branch subtracts two corner polygons from the given region before
		/// filling it, so it needs a non-null region.
		/// </summary>
		static void FillBackground(Graphics g, Rectangle rect, Region reg, Color bkColor, bool fillRegion) {
			using (SolidBrush backGround = new SolidBrush(bkColor)) {
				Point rupperleft = new Point(GetBorderX(rect) + CURVE_RADIUS - 1, GetBorderY(rect) + BORDER_WIDTH);
				Point rleftmid = new Point(GetBorderX(rect) + CURVE_RADIUS - 2, GetBorderY(rect) + CURVE_RADIUS - 2);
				Point rmidleft = new Point(GetBorderX(rect) + BORDER_WIDTH, GetBorderY(rect) + CURVE_RADIUS - 1);
				Point rbottomleft = new Point(GetBorderX(rect), GetCardHeight(rect));
				Point rbottomright = new Point(GetBorderX(rect) + GetCardWidth(rect), GetCardHeight(rect));
				Point rupperright = new Point(GetBorderX(rect) + GetCardWidth(rect), GetBorderY(rect) + CURVE_RADIUS - 1);
				Point rrightmid = new Point(GetBorderX(rect) + GetCardWidth(rect) - 1, GetBorderY(rect) + CURVE_RADIUS - 2);
				Point rmidright = new Point(GetBorderX(rect) + GetCardWidth(rect) - 2, GetBorderY(rect) + 1);
				
				if (fillRegion) {
					Point idealUpperLeft = new Point(GetBorderX(rect), GetBorderY(rect) + CURVE_RADIUS + 1);
					Point idealLowerLeft = new Point(GetBorderX(rect), GetBorderY(rect));
					Point idealLowerRight = new Point(GetBorderX(rect) + CURVE_RADIUS + 1, GetBorderY(rect));
					rupperleft.Offset(0, 1);
					rmidleft.Offset(0, 1);
					
					Point[] leftCorners = new Point[] { rupperleft, rleftmid, rmidleft, idealUpperLeft, idealLowerLeft, idealLowerRight, };
					
					Point idealLowerLeftCorner1 = new Point(GetBorderX(rect) + GetCardWidth(rect) - CURVE_RADIUS, GetBorderY(rect));
					Point idealLowerLeftCorner2 = new Point(GetBorderX(rect) + GetCardWidth(rect) + 1, GetBorderY(rect));
					Point idealLowerLeftCorner3 = new Point(GetBorderX(rect) + GetCardWidth(rect) + 1, GetBorderY(rect) + CURVE_RADIUS + 2);
					rupperright.Offset(0, 1);
					
					Point[] rightCorners = new Point[] { rupperright, rrightmid, rmidright, idealLowerLeftCorner1, idealLowerLeftCorner2, idealLowerLeftCorner3 };
					
					using (GraphicsPath gpLeft = new GraphicsPath())
					using (GraphicsPath gpRight = new GraphicsPath()) {
						gpLeft.AddPolygon(leftCorners);
						gpRight.AddPolygon(rightCorners);
						reg.Exclude(gpLeft);
						reg.Exclude(gpRight);
						g.FillRegion(backGround, reg);
					}
				} else {
					Point[] corners = new Point[] {
						rupperleft,
						rleftmid,
						rmidleft,
						rbottomleft,
						rbottomright,
						rupperright,
						rrightmid,
						rmidright,
					};
					
					g.FillPolygon(backGround, corners);
				}
			}
		}
		
		static void DrawBorder(Graphics g, Rectangle rect, Pen pen) {
			DrawBorderLines(g, rect, pen);
			DrawRoundedCorners(g, rect, pen);
		}
		
		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic"), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		static void DrawBorderLines(Graphics g, Rectangle rect, Pen pen) {
			g.DrawLine(pen, GetBorderX(rect), GetBorderY(rect) + CURVE_RADIUS + 1, GetBorderX(rect), GetCardHeight(rect));
			g.DrawLine(pen, GetBorderX(rect), GetCardHeight(rect), GetBorderX(rect) + GetCardWidth(rect), GetCardHeight(rect));
			g.DrawLine(pen, GetBorderX(rect) + GetCardWidth(rect), GetBorderY(rect) + CURVE_RADIUS + 1, GetBorderX(rect) + GetCardWidth(rect), GetCardHeight(rect));
			g.DrawLine(pen, GetBorderX(rect) + CURVE_RADIUS + 1, GetBorderY(rect), GetBorderX(rect) + GetCardWidth(rect) - CURVE_RADIUS - 1, GetBorderY(rect));
		}
		static void DrawRoundedCorners(Graphics g, Rectangle rect, Pen pen) {
			DrawUpperLeftCorner(g, rect, pen);
			DrawUpperRightCorner(g, rect, pen);
		}

		[SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters"), SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		static void DrawUpperLeftCorner(Graphics g, Rectangle rect, Pen pen) {
			g.DrawLine(pen, GetBorderX(rect) + 1, GetBorderY(rect) + CURVE_RADIUS, GetBorderX(rect) + 1, GetBorderY(rect) + CURVE_RADIUS - 1);
			g.DrawLine(pen, GetBorderX(rect) + 2, GetBorderY(rect) + CURVE_RADIUS - 2, GetBorderX(rect) + 3, GetBorderY(rect) + CURVE_RADIUS - 3);
			g.DrawLine(pen, GetBorderX(rect) + CURVE_RADIUS , GetBorderY(rect) + 1, GetBorderX(rect) + CURVE_RADIUS - 1, GetBorderY(rect) + 1);
		}
		
		[SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters"), SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		static void DrawUpperRightCorner(Graphics g, Rectangle rect, Pen pen) {
			g.DrawLine(pen, GetBorderX(rect) + GetCardWidth(rect) - 1, GetBorderY(rect) + CURVE_RADIUS, GetBorderX(rect) + GetCardWidth(rect) - 1, GetBorderY(rect) + CURVE_RADIUS - 1);
			g.DrawLine(pen, GetBorderX(rect) + GetCardWidth(rect) - 2, GetBorderY(rect) + CURVE_RADIUS - 2, GetBorderX(rect) + GetCardWidth(rect) - 3, GetBorderY(rect) + CURVE_RADIUS - 3);
			g.DrawLine(pen, GetBorderX(rect) + GetCardWidth(rect) - CURVE_RADIUS, GetBorderY(rect) + 1, GetBorderX(rect) + GetCardWidth(rect) - CURVE_RADIUS + 1, GetBorderY(rect) + 1);
		}
		
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity"), SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
		public static void DrawTextBackgroundLines(Graphics g, Rectangle rect, Color bkColor) {
			int width = Math.Max(1, GetCardWidth(rect) / 2);
			Rectangle lineGradient = new Rectangle(rect.X, rect.Y, width, 1);
			using (LinearGradientBrush brush = new LinearGradientBrush(lineGradient, Color.FromKnownColor(KnownColor.InactiveBorder), bkColor , LinearGradientMode.Horizontal)) {
				for (int i = 1; i <= NUMBER_OF_BACKGROUND_LINES; i++) {
					g.FillRectangle(brush, GetBorderX(rect) + BORDER_WIDTH, (GetBorderY(rect) + SPACING_BETWEEN_BACKGROUND_LINES) * i, GetCardWidth(rect) / 2 - BORDER_WIDTH, 1);
				}
			}
		}
		/// <summary>
		/// Text starts 6 pixels from the left and 3 from the top and goes through the shared
		/// StringFormat, so mnemonic underlines appear.
		/// </summary>
		static void DrawText(Graphics g, Rectangle rect, string cardText, Color textColor) {
			using (SolidBrush textBrush = new SolidBrush(textColor)) {
				g.DrawString(cardText, _textFont, textBrush, GetBorderX(rect) + CHEVRON_WIDTH + 2, GetBorderY(rect) + 3, _textFormat);
			}
		}
		/// <summary>
		/// The checked message marks the static title color as stale for every card, so the next
		/// GetTitleColor call reads the theme again.
		/// </summary>
		protected override void WndProc(ref Message m) {
			base.WndProc(ref m);
			if (m.Msg == 0x031A) {
				_themeChanged = true;
			}
		}
		static bool _themeChanged = true;
		static Color _titleColor = Color.Transparent;
		/// <summary>
		/// Cached in statics shared by all cards and recomputed only while the flag is set, which
		/// is also its initial value. When themes are active the group box title color is read from
		/// the button theme data; its packed value holds red in the low byte, then green, then
		/// blue, and is unpacked that way. Otherwise ActiveCaption is used, and either color is
		/// brightened before caching.
		/// </summary>
		static Color GetTitleColor(IntPtr handle) {
			if (_themeChanged) {
				_themeChanged = false;
				Color color;
				if (UXTheme.OSHasUXThemeDLL() && UXTheme.IsThemeActive() != 0 && UXTheme.IsAppThemed() != 0) {
					IntPtr hTheme = UXTheme.OpenThemeData(handle, "button");

					uint c;
					UXTheme.GetThemeColor(hTheme, (int)GroupBoxParts.GBP_GROUPBOX, (int)GroupBoxState.GBS_NORMAL, (int)ThemeProperties.TMT_TITLECOLOR, out c);
					int rgb = unchecked((int)c);
					color = Color.FromArgb(rgb & 0xFF, (rgb & 0xFF00) >> 8, (rgb & 0xFF0000) >> 16);
					UXTheme.CloseThemeData(hTheme);
				} else {
					// Get the color defined as "ActiveCaption"
					color = Color.FromKnownColor(KnownColor.ActiveCaption);
				}
				int r = 0;
				int g = 0;
				int b = 0;
				GetModifiedRGBColor(color, ref r, ref g, ref b);
				_titleColor = Color.FromArgb(r, g, b);
			}
			return _titleColor;
		}
		/// <summary>
		/// Transparent marks a cache that was never filled, in which case the plain ActiveCaption
		/// color is returned.
		/// </summary>
		internal static Color GetModifiedGroupBoxTitleColor() {
			if (_titleColor == Color.Transparent) {
				return SystemColors.ActiveCaption;
			}
			return _titleColor;
		}
		void DrawCollapseExpandButton(Graphics g) {
			if (_expanded) {
				DrawCollapseButton(g);
			} else {
				DrawExpandButton(g);
			}
		}
		void DrawCollapseButton(Graphics g) {
			DrawCollapseExpandButtonCircle(g);
			DrawCollapseChevrons(g);
		}

		void DrawExpandButton(Graphics g) {
			DrawCollapseExpandButtonCircle(g);
			DrawExpandChevrons(g);
		}
		/// <summary>
		/// Passes the instance's button position, current gradient colors and background to the
		/// static drawing routine.
		/// </summary>
		void DrawCollapseExpandButtonCircle(Graphics g) {
			DrawCollapseExpandButtonCircle(g, ButtonX, ButtonY, ButtonColor1, ButtonColor2, GetBackColor(), ButtonPen);
		}

		/// <summary>
		/// The ellipse is filled first with the solid background and then with the diagonal
		/// gradient, so partly transparent gradient colors blend over the card color. Antialiasing
		/// stays switched on for later drawing on the same Graphics.
		/// </summary>
		public static void DrawCollapseExpandButtonCircle(Graphics g, int x, int y, Color color1, Color color2, Color bgColor, Pen buttonPen) {
			g.SmoothingMode = SmoothingMode.AntiAlias;
			Rectangle buttonRect = new Rectangle(x, y, BUTTON_WIDTH, BUTTON_HEIGHT);
			using (LinearGradientBrush brush = new LinearGradientBrush(buttonRect, color1, color2, LinearGradientMode.ForwardDiagonal)) {
				using (SolidBrush firstBrush = new SolidBrush(bgColor)) {
					g.FillEllipse(firstBrush, x, y, BUTTON_WIDTH, BUTTON_HEIGHT);
					g.FillEllipse(brush, x, y, BUTTON_WIDTH, BUTTON_HEIGHT);
					g.DrawEllipse(buttonPen, x, y, BUTTON_WIDTH, BUTTON_HEIGHT);
				}
			}
		}

		void DrawCollapseChevrons(Graphics g) {
			DrawCollapseChevronsTopChevron(g);
			DrawCollapseChevronsBottomChevron(g);
		}

		void DrawCollapseChevronsTopChevron(Graphics g) {
			DrawCollapseChevronsTopChevron(g, ButtonX, ClientRectangle, ChevronPen);
		}
		
		[SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
		public static void DrawCollapseChevronsTopChevron(Graphics g, int x, Rectangle rect, Pen chevronPen) {
			g.SmoothingMode = SmoothingMode.AntiAlias;
			Point c1 = new Point(x + CHEVRON_LEFT_ADJUSTMENT, GetBorderY(rect) + COLLAPSE_CHEVRON_TOP_ADJUSTMENT + CHEVRON_WIDTH);
			Point c2 = new Point(x + CHEVRON_LEFT_ADJUSTMENT + CHEVRON_HEIGHT / 2, GetBorderY(rect) + COLLAPSE_CHEVRON_TOP_ADJUSTMENT + 2);
			Point c3 = new Point(x + CHEVRON_LEFT_ADJUSTMENT + CHEVRON_WIDTH, GetBorderY(rect) + COLLAPSE_CHEVRON_TOP_ADJUSTMENT + CHEVRON_WIDTH);
			Point[] chev = new Point[] { c1, c2, c3 };
			g.DrawLines(chevronPen, chev);
			Point c4 = new Point(x + CHEVRON_LEFT_ADJUSTMENT, GetBorderY(rect) + COLLAPSE_CHEVRON_TOP_ADJUSTMENT + 1 + CHEVRON_WIDTH);
			Point c5 = new Point(x + CHEVRON_LEFT_ADJUSTMENT + CHEVRON_HEIGHT / 2, GetBorderY(rect) + COLLAPSE_CHEVRON_TOP_ADJUSTMENT + 1 + 2);
			Point c6 = new Point(x + CHEVRON_LEFT_ADJUSTMENT + CHEVRON_WIDTH, GetBorderY(rect) + COLLAPSE_CHEVRON_TOP_ADJUSTMENT + 1 + CHEVRON_WIDTH);
			Point[] chev2 = new Point[] { c4, c5, c6 };
			g.DrawLines(chevronPen, chev2);
		}
		void DrawCollapseChevronsBottomChevron(Graphics g) {
			DrawCollapseChevronsBottomChevron(g, ButtonX, ClientRectangle, ChevronPen);
		}
		
		[SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
		public static void DrawCollapseChevronsBottomChevron(Graphics g, int x, Rectangle rect, Pen chevronPen) {
			g.SmoothingMode = SmoothingMode.AntiAlias;
			Point c1 = new Point(x + CHEVRON_LEFT_ADJUSTMENT,
				GetBorderY(rect) + COLLAPSE_CHEVRON_TOP_ADJUSTMENT + CHEVRON_WIDTH + CHEVRON_WIDTH);
			Point c2 = new Point(x + CHEVRON_LEFT_ADJUSTMENT + CHEVRON_HEIGHT / 2,
				GetBorderY(rect) + COLLAPSE_CHEVRON_TOP_ADJUSTMENT + 2 + CHEVRON_WIDTH);
			Point c3 = new Point(x + CHEVRON_LEFT_ADJUSTMENT + CHEVRON_WIDTH,
				GetBorderY(rect) + COLLAPSE_CHEVRON_TOP_ADJUSTMENT + CHEVRON_WIDTH + CHEVRON_WIDTH);
			
			Point[] chev = new Point[] { c1, c2, c3 };
			g.DrawLines(chevronPen, chev);
			Point c4 = new Point(x + CHEVRON_LEFT_ADJUSTMENT, GetBorderY(rect) + COLLAPSE_CHEVRON_TOP_ADJUSTMENT + 1 + CHEVRON_WIDTH + CHEVRON_WIDTH);
			Point c5 = new Point(x + CHEVRON_LEFT_ADJUSTMENT + CHEVRON_HEIGHT / 2, GetBorderY(rect) + COLLAPSE_CHEVRON_TOP_ADJUSTMENT + 1 + 2 + CHEVRON_WIDTH);
			Point c6 = new Point(x + CHEVRON_LEFT_ADJUSTMENT + CHEVRON_WIDTH, GetBorderY(rect) + COLLAPSE_CHEVRON_TOP_ADJUSTMENT + 1 + CHEVRON_WIDTH + CHEVRON_WIDTH);
			Point[] chev2 = new Point[] { c4, c5, c6 };
			
			g.DrawLines(chevronPen, chev2);
		}

		void DrawExpandChevrons(Graphics g) {
			DrawExpandChevronsTopChevron(g);
			DrawExpandChevronsBottomChevron(g);
		}
		void DrawExpandChevronsTopChevron(Graphics g) {
			DrawExpandChevronsTopChevron(g, ButtonX, ClientRectangle, ChevronPen);
		}
		
		[SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
		public static void DrawExpandChevronsTopChevron(Graphics g, int x, Rectangle rect, Pen chevronPen) {
			g.SmoothingMode = SmoothingMode.AntiAlias;
			Point c1 = new Point(x + CHEVRON_LEFT_ADJUSTMENT, 
				GetBorderY(rect) + EXPAND_CHEVRON_TOP_ADJUSTMENT + CHEVRON_HEIGHT / 2);
			Point c2 = new Point(x + CHEVRON_LEFT_ADJUSTMENT + CHEVRON_HEIGHT / 2, 
				GetBorderY(rect) + EXPAND_CHEVRON_TOP_ADJUSTMENT + CHEVRON_HEIGHT);
			Point c3 = new Point(x + CHEVRON_LEFT_ADJUSTMENT + CHEVRON_WIDTH, 
				GetBorderY(rect) + EXPAND_CHEVRON_TOP_ADJUSTMENT + CHEVRON_HEIGHT / 2);
			
			Point[] chev = new Point[] { c1, c2, c3 };
			g.DrawLines(chevronPen, chev);
			Point c4 = new Point(x + CHEVRON_LEFT_ADJUSTMENT, GetBorderY(rect) + EXPAND_CHEVRON_TOP_ADJUSTMENT + 1 + CHEVRON_HEIGHT/2);
			Point c5 = new Point(x + CHEVRON_LEFT_ADJUSTMENT + CHEVRON_HEIGHT / 2, GetBorderY(rect) + EXPAND_CHEVRON_TOP_ADJUSTMENT + 1 + CHEVRON_HEIGHT);
			Point c6 = new Point(x + CHEVRON_LEFT_ADJUSTMENT + CHEVRON_WIDTH, GetBorderY(rect) + EXPAND_CHEVRON_TOP_ADJUSTMENT + 1 + CHEVRON_HEIGHT/2);
			Point[] chev2 = new Point[] { c4, c5, c6 };
			
			g.DrawLines(chevronPen, chev2);
		}
		void DrawExpandChevronsBottomChevron(Graphics g) {
			DrawExpandChevronsBottomChevron(g, ButtonX, ClientRectangle, ChevronPen);
		}
		
		[SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
		public static void DrawExpandChevronsBottomChevron(Graphics g, int x, Rectangle rect, Pen chevronPen) {
			g.SmoothingMode = SmoothingMode.AntiAlias;
			Point c1 = new Point(x + CHEVRON_LEFT_ADJUSTMENT, 
				GetBorderY(rect) + EXPAND_CHEVRON_TOP_ADJUSTMENT + CHEVRON_HEIGHT / 2 + CHEVRON_SPACING);
			Point c2 = new Point(x + CHEVRON_LEFT_ADJUSTMENT + CHEVRON_HEIGHT / 2, 
				GetBorderY(rect) + EXPAND_CHEVRON_TOP_ADJUSTMENT + CHEVRON_HEIGHT + CHEVRON_SPACING);
			Point c3 = new Point(x + CHEVRON_LEFT_ADJUSTMENT + CHEVRON_WIDTH, 
				GetBorderY(rect) + EXPAND_CHEVRON_TOP_ADJUSTMENT + CHEVRON_HEIGHT / 2 + CHEVRON_SPACING);
			Point[] chev = new Point[] { c1, c2, c3 };
			g.DrawLines(chevronPen, chev);
			Point c4 = new Point(x + CHEVRON_LEFT_ADJUSTMENT, 
				GetBorderY(rect) + EXPAND_CHEVRON_TOP_ADJUSTMENT + 1 + CHEVRON_HEIGHT/2 + CHEVRON_SPACING);
			Point c5 = new Point(x + CHEVRON_LEFT_ADJUSTMENT + CHEVRON_HEIGHT / 2, 
				GetBorderY(rect) + EXPAND_CHEVRON_TOP_ADJUSTMENT + 1 + CHEVRON_HEIGHT + CHEVRON_SPACING);
			Point c6 = new Point(x + CHEVRON_LEFT_ADJUSTMENT + CHEVRON_WIDTH, 
				GetBorderY(rect) + EXPAND_CHEVRON_TOP_ADJUSTMENT + 1 + CHEVRON_HEIGHT/2 + CHEVRON_SPACING);
			Point[] chev2 = new Point[] { c4, c5, c6 };
			g.DrawLines(chevronPen, chev2);
		}
		/// <summary>
		/// Every child added subscribes to its SizeChanged, so any child resize can refit the card
		/// when AutoAdjustHeight is on.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs ce) {
			base.OnControlAdded(ce);
			ce.Control.SizeChanged += new EventHandler(Control_Resized);
		}

		void Control_Resized(object sender, EventArgs e) {
			if (_autoAdjust) {
				AdjustCardHeight();
			}
		}

		/// <summary>
		/// Sets the height to the lowest child Bottom plus 10; children ending at 40 and 85 give
		/// 95. With no children the value stays at the card's own Bottom, in parent coordinates,
		/// minus 10. Height is assigned only when it differs, which avoids a needless resize and
		/// relayout.
		/// </summary>
		void AdjustCardHeight() {
			int max;
			int largest = 0;
			max = Bottom - BOTTOM_BORDER_SPACING;
			for (int i = Controls.Count, j = 0; j < i; j++) {
				if (Controls[j].Bottom > largest) {
					largest = Controls[j].Bottom;
					max = largest + BOTTOM_BORDER_SPACING;
				}
			}
			if (Height != max) {
				Height = max;
			}
		}
		
		protected virtual void OnButtonClicked() {
			if (ButtonClicked != null) {
				ButtonClicked.Invoke(this, new EventArgs());
			}
		}

		/// <summary>
		/// The pens are released whether or not disposing is true and set to null, so a second call
		/// skips them.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (_borderPen != null) {
				_borderPen.Dispose();
				_borderPen = null;
			}
			if (_buttonPen != null) {
				_buttonPen.Dispose();
				_buttonPen = null;
			}
			if (_chevronPen != null) {
				_chevronPen.Dispose();
				_chevronPen = null;
			}
			base.Dispose(disposing);
		}
	}
}
