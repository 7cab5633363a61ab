/*
 * Holds the per-paint state of a base editor (bounds, value and display text, button state, focus
 * rectangle, colors and brushes), drawn from a PersistentBaseEdit settings object. Calc is the
 * main entry point: it re-reads the settings, decides XP painting, the button state and the focus
 * rectangle, then picks the brushes, leaving the object ready for PainterBaseEdit. Compare checks
 * another instance for visual changes and, while a region is in use, adds the changed bounds to
 * it. Assign copies the drawn state across.
 */
namespace DevExpress.XtraEditors.ViewInfo {
	using System;
	using System.Drawing;
    using System.Windows.Forms;
	using DevExpress.Utils;
	using DevExpress.XtraEditors.Persistent;
	using DevExpress.XtraEditors.Controls;


	public class BaseEditViewInfo  {
		protected bool drawFocusRect = false;
		protected bool useXPPaint = false;
		protected bool calculated = false;
		public bool AlwaysHotTrack = false;
		private PersistentBaseEdit persistent;
		public Rectangle Bounds;
		public object editValue;
		protected string displayText; // replace for DisplayText
		public Point MousePos;
		/// <summary>
		/// Because CalcCore sets this back to true at its end, each Calc begins by re-reading
		/// Persistent through Update.
		/// </summary>
		internal bool isNeedUpdate;
		protected bool focused;
		public IFormatProvider Format;
		public IFormatProvider CustomFormat;
		public string FormatString;
		public ButtonStates State;
		protected Rectangle focusRect;
		/// <summary>
		/// Stays null unless StartUseRegion was called; when present, Compare adds the bounds of
		/// changed views to it and Offset moves it.
		/// </summary>
		Region updateRegion;
		protected DetailLevel detailLevel;
		protected bool enabled;
		protected ViewStyle style;
		protected Color layerColor = Color.Empty, backColor = Color.Empty, foreColor = Color.Empty;
		protected Brush layerBrush, backBrush, foreBrush;
		public bool FillBackGround = true;
		protected bool isSupportIncrementalSearch = false;
		protected string matchedString = null;

		public Brush LayerBrush { get { return layerBrush; } }
		public Brush BackBrush { get { return backBrush; } }
		public Brush ForeBrush { get { return foreBrush; } }
		public Color LayerColor { get { return layerColor; } }
		public Color BackColor { get { return backColor; } }
		public Color ForeColor { get { return foreColor; } }
		/// <summary>
		/// An unset value reads as empty, and writes are dropped unless incremental search is
		/// supported, which this class leaves off.
		/// </summary>
		public string MatchedString {
			get { if(matchedString != null) return matchedString; return string.Empty; }
			set { if (IsSupportIncrementalSearch) matchedString = value; }
		}
		public bool IsSupportIncrementalSearch { get { return isSupportIncrementalSearch; } }

		/// <summary>
		/// Moves the stored positions together so they stay in one coordinate space; e.g. an offset
		/// of (10, 5) turns Bounds (0,0,100,20) into (10,5,100,20).
		/// </summary>
		protected virtual void OffsetCore(int x, int y) {
			Bounds.Offset(x, y);
			MousePos.Offset(x, y);
			focusRect.Offset(x, y);
			if(updateRegion != null)
				updateRegion.Translate(x, y);
		}
		public void Offset(int x, int y) { OffsetCore(x, y); }
		public void Offset(Point offset) { Offset(offset.X, offset.Y); }

		public bool DrawFocusRect {
			get {
				return drawFocusRect;
			}
			set {
				if(drawFocusRect != value) {
					drawFocusRect = value;
				}
			}
		}

		public ViewStyle Style {
			get { return style; }
			set {
				style = value;
				CalcBrushes();
			}
		}

		public bool Enabled {
			get {
				return enabled;
			}
			set {
				if(enabled != value) {
					enabled = value;
					CalcBrushes();
				}
			}
		}

		public bool UseXPPaint { get { return useXPPaint; } }
		public PersistentBaseEdit Persistent { get { return persistent; } set { persistent = value; calculated = false; } }
		public Rectangle FocusRect { get { return focusRect; } }
		public Region UpdateRegion { get { return updateRegion; } }

		public void SetDisplayText(string s) {
			displayText = s;
		}
		public void StartUseRegion() { updateRegion = new Region(); }
		public void StopUseRegion() {
			if(updateRegion != null) updateRegion.Dispose();
			updateRegion = null;
		}
		protected void ClearUpdateRegion() {
			if(updateRegion != null) updateRegion.MakeEmpty();
		}

		protected virtual void DetailLevelChanged() { }
		public DetailLevel DetailLevel {
			get { return detailLevel; }
			set {
				if(detailLevel != value) {
					detailLevel = value;
					DetailLevelChanged();
				}
			}
		}
		public bool Focused {
			get {
				return focused;
			}
			set {
				if(focused != value) {
					focused = value;
				}
			}
		}
		public virtual string DisplayText { get { return displayText; } }
		/// <summary>
		/// EditValue's setter calls this, so Persistent must be set before a value is assigned.
		/// </summary>
		protected virtual void SetDisplayText() {
			displayText = Persistent.GetDisplayText(editValue, Format, CustomFormat, FormatString);
		}

		public virtual object EditValue {
			get { return editValue; }
			set {
				editValue = value;
				SetDisplayText();
			}
		}

		protected virtual int TextHeightByFont(int calculatedHeight) { return Math.Max(calculatedHeight, Style.Font.Height); }
		/// <summary>
		/// Empty text is measured as the sample "Wg" so an empty editor still gets a line height.
		/// Example: text measuring 50.7 x 13.2 with font height 15 and a bordered style gives 54 x
		/// (15 + 2 + 2) = 54 x 19.
		/// </summary>
		protected virtual Size CalcTextSize(Graphics g, int maxWidth) {
			if(g == null || Style == null) return Size.Empty;
			string text;
			if(DisplayText == null || DisplayText.Length == 0) {
				text = "Wg";
			} else text = DisplayText;
			SizeF res = Style.CalcTextSize(g, text, maxWidth);
			return new Size((int)res.Width + 4,
				TextHeightByFont((int)res.Height) + 2 + (Persistent.BorderStyleTranslated.Width > 0 ? 2 : 0));
		}
		/// <summary>
		/// Border width plus its rect indent, capped at 2; e.g. width 1 with indent 2 gives 2,
		/// width 1 with indent 0 gives 1.
		/// </summary>
		protected int BorderIndent { get { return Math.Min(Persistent.BorderStyleTranslated.Width + Persistent.BorderStyleTranslated.RectIndent, 2); } }

		public Size CalcBestFit(Graphics g) {
			Size size = CalcBestFitCore(g);
			size = Persistent.BorderStyleTranslated.TransformSize(size, BorderIndent);
			return size;
		}
		protected virtual Size CalcBestFitCore(Graphics g) {
			return CalcTextSize(g, 0);
		}
		public int CalcMinHeight(Graphics g) {
			return CalcBestFit(g).Height;
		}

		public override string ToString() {
			return "State: " + State.ToString()  + " Bounds: " + Bounds.ToString() + " DisplayText: " + DisplayText;
		}
		/// <summary>
		/// When this is false, PainterBaseEdit.Paint draws nothing.
		/// </summary>
		public virtual bool IsValid { get { return !(Persistent == null || Style == null || DisplayText == null || Bounds.Width <= 0 || Bounds.Height <= 0); } }
		/// <summary>
		/// A null persist leaves the editor disabled with no style, so IsValid stays false. Brushes
		/// stay unset until Style, Enabled or Calc computes them.
		/// </summary>
		public BaseEditViewInfo(PersistentBaseEdit persist) {
			matchedString = null;
			isSupportIncrementalSearch = false;
			AlwaysHotTrack = false;
			useXPPaint = false;
			FillBackGround = true;
			DetailLevel = DetailLevel.Full;
			enabled = persist != null && persist.Enabled;
			isNeedUpdate = true;
			MousePos = Point.Empty;
			editValue = null;
			displayText = string.Empty;
			Persistent = persist;
			State = ButtonStates.Push;
			Bounds = Rectangle.Empty;
			if(Persistent != null) {
				Format = Persistent.Format;
				CustomFormat = Persistent.CustomFormat;
				style = Persistent.Style;
			}
			focused = false;
			focusRect = Rectangle.Empty;
			StopUseRegion();
		}

		public void Update() { Update(Persistent); }
		public virtual void Update(PersistentBaseEdit persist) {
			isNeedUpdate = false;
			Persistent = persist;
		}

		public void Calc(MouseButtons buttons, Point mousePosition, Rectangle bounds) { Calc(buttons, mousePosition, bounds, true); }
		public void Calc(MouseButtons buttons, Point mousePosition, Rectangle bounds, bool calcBrushes) { CalcCore(buttons, mousePosition, bounds, calcBrushes); }
		/// <summary>
		/// Persistent must be set, since it is used without a check. With UltraFlat or Simple
		/// borders, a focused, hovered or always-hot editor becomes Hottrack or Push; other cases
		/// stay DeepPush. Disabled is applied last and overrides both; e.g. a Simple border with
		/// the mouse inside Bounds gives Push, or Disabled when not enabled.
		/// </summary>
		protected virtual void CalcCore(MouseButtons buttons, Point mousePosition, Rectangle bounds, bool calcBrushes) {
			if(isNeedUpdate) Update();
			// XP painting needs both the settings not to refuse theming and native painting to be
			// available.
			useXPPaint = Persistent.RaiseQueryXPThemeSupport() != XPThemeSupport.Never && NativeControlPaint.IsPossibleNativePaint();
			calculated = true;
			ClearUpdateRegion();
			isNeedUpdate = true;
			MousePos = mousePosition;
			Bounds = bounds;
			State = ButtonStates.DeepPush;
			if(Persistent.BorderStyleTranslated.Value == BorderStyles.UltraFlat ||
					Persistent.BorderStyleTranslated.Value == BorderStyles.Simple) {
				if(Focused || Bounds.Contains(MousePos) || AlwaysHotTrack) {
					if(Persistent.BorderStyleTranslated.Value == BorderStyles.UltraFlat)
						State = ButtonStates.Hottrack;
					if(Persistent.BorderStyleTranslated.Value == BorderStyles.Simple)
						State = ButtonStates.Push;
				}
			}
			if(drawFocusRect) {
				CalcFocusRect(Bounds);
			}
			else focusRect = Rectangle.Empty;
			if(!Enabled)
				State = ButtonStates.Disabled;
			if(calcBrushes) CalcBrushes();
		}

		/// <summary>
		/// Enabled fore and back colors come from the style, with the layer color from the
		/// settings; when disabled all three come from the settings' disabled colors. Brushes are
		/// taken from BrushSetCollection by color, not created here.
		/// </summary>
		protected void CalcBrushes() {
			if(Persistent == null || Style == null) return;
			layerColor = Enabled ? Persistent.LayerColor : Persistent.DisabledBackColor;
			if(Enabled) {
				foreColor = Style.ForeColor;
				backColor = Style.BackColor;
				layerColor = Persistent.LayerColor;
			}
			else {
				foreColor = Persistent.DisabledForeColor;
				backColor = Persistent.DisabledBackColor;
				layerColor = Persistent.DisabledBackColor;
			}
			foreBrush = BrushSetCollection.GetItem(foreColor).Normal.Brush;
			backBrush = BrushSetCollection.GetItem(backColor).Normal.Brush;
			layerBrush = BrushSetCollection.GetItem(layerColor).Normal.Brush;
		}

		protected virtual void SquizeFocusRect() {
			focusRect.Inflate(-1, -1);
		}
		protected virtual void ClearFocusRect() {
			focusRect = Rectangle.Empty;
		}
		
		/// <summary>
		/// Only a focused editor gets a rectangle, one pixel inside each side; e.g. bounds
		/// (0,0,100,20) give (1,1,98,18).
		/// </summary>
		protected virtual void CalcFocusRect(Rectangle rect) {
			if(Focused) {
				focusRect = rect;
				SquizeFocusRect();
			}
			else ClearFocusRect();
		}
		public virtual void CreateResources() {
			if(Style != null) Style.CreateResources();
		}
		public virtual void ReleaseResources() {
			if(Style != null) Style.ReleaseResources();
		}
		public virtual ObjectType HitTestInfo(int x, int y) {
			return ObjectType.None;
		}
		/// <summary>
		/// Brushes and Style are copied as references; the mouse position, update region and detail
		/// level are left unchanged. Persistent goes through its setter, so it also clears the
		/// calculated flag.
		/// </summary>
		public virtual void Assign(BaseEditViewInfo viewInfo) {
			matchedString = viewInfo.matchedString;
			Bounds = viewInfo.Bounds;
			useXPPaint = viewInfo.useXPPaint;
			editValue = viewInfo.editValue;
			displayText = viewInfo.displayText;
			style = viewInfo.Style;
			Persistent = viewInfo.Persistent;
			focused = viewInfo.focused;
			drawFocusRect = viewInfo.drawFocusRect;
			Format = viewInfo.Format;
			CustomFormat = viewInfo.CustomFormat;
			FormatString = viewInfo.FormatString;
			State = viewInfo.State;
			enabled = viewInfo.Enabled;
			focusRect = viewInfo.focusRect;
			foreColor = viewInfo.foreColor;
			backColor = viewInfo.backColor;
			layerColor = viewInfo.layerColor;
			foreBrush = viewInfo.foreBrush;
			backBrush = viewInfo.backBrush;
			layerBrush = viewInfo.layerBrush;
		}

		/// <summary>
		/// Returns false for null or for any visual difference, and both instances need a Style.
		/// The update region is emptied first, so after a mismatch it holds just this Bounds.
		/// </summary>
		public virtual bool Compare(BaseEditViewInfo viewInfo) {
			bool res = true;
			if(viewInfo == null) return false;
			ClearUpdateRegion();
			if(Style.GetHashCode() != viewInfo.Style.GetHashCode() ||
				Bounds != viewInfo.Bounds ||
				Format != viewInfo.Format ||
				CustomFormat != viewInfo.CustomFormat ||
				FormatString != viewInfo.FormatString ||
				Enabled != viewInfo.Enabled ||
				State != viewInfo.State ||
				ForeColor != viewInfo.ForeColor ||
				BackColor != viewInfo.BackColor ||
				LayerColor != viewInfo.LayerColor ||
				drawFocusRect != viewInfo.drawFocusRect ||
				Focused != viewInfo.Focused ||
				useXPPaint != viewInfo.useXPPaint ||
				DisplayText != viewInfo.DisplayText ||
				!CompareTwoObjects(editValue, viewInfo.editValue) ||
				matchedString != viewInfo.matchedString)
			{
				if(UpdateRegion != null) UpdateRegion.Union(Bounds);
				res = false;
			}
			return res;
		}
		protected bool CompareTwoObjects(object obj1, object obj2) {
			// The same reference, including both null, or a match by the first object's Equals
			// counts as equal; a null first object against a non-null second does not.
			if(obj1 == obj2 || (obj1 != null && obj1.Equals(obj2))) return true;
			return false;
		}
	}
}
