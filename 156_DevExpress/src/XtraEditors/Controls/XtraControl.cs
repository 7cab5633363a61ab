/*
 * A base control that draws itself entirely through one EditorButton created in
 * InitializeComponent. Property setters store the new value and call LayoutChanged. That method
 * copies colors and theme use into the button, resizes the control to the button's minimum size
 * when AutoSize is on, fits the button to the client area, raises Changed and invalidates. An
 * update counter batches this work: while BeginUpdates is open LayoutChanged does nothing, and the
 * outermost EndUpdates runs it once. A StyleController, when set, pushes its appearance through
 * the same setters inside such a batch.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Paint;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls {
	[ToolboxItem(false)]
	public class XtraControl : Control {
		protected EditorButton button;
		/// <summary>
		/// Nesting depth of update batches. LayoutChanged also raises it to block re-entry while it
		/// resizes the control.
		/// </summary>
		private int updatesInProgress;
		protected StyleController styleController;

		protected virtual void LocalizatorChanged(object sender, EventArgs e) {
		}

		protected override void Dispose(bool disposing) {
			if(disposing) {
				// The handler is removed so the localizer's event no longer refers to a disposed
				// control.
				Localizer.ActiveChanged -= new EventHandler(LocalizatorChanged);
			}
			base.Dispose(disposing);
		}

		protected virtual bool ResetUseXPPaint() {
			// Native theme painting is used only when the queried theme support is not Never and
			// native painting is possible.
			button.UseXPPaint = ((RaiseQueryXPThemeSupport() != XPThemeSupport.Never) && NativeControlPaint.IsPossibleNativePaint());
			return button.UseXPPaint;
		}

		public virtual Size GetMinSize() {
			return button.CalcMinSize();
		}

		public Size GetDefaultSize() {
			return DefaultSize;
		}

		protected override Size DefaultSize {
			get {
				return new Size(200, 100);
			}
		}

		/// <summary>
		/// False by default. Derived classes can write the field directly to change the default
		/// without the layout pass that the AutoSize setter triggers.
		/// </summary>
		protected bool autoSize = false;

		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			LayoutChanged();
		}

		[DefaultValue("")]
		public override string Text {
			get { return button.Caption != null ? button.Caption : string.Empty; }
			set {
				if(button.Caption != value) {
					button.Caption = value;
					LayoutChanged();
				}
			}
		}

		internal bool ShouldSerializeFont() { return !Font.Equals(DefaultFont); }
		public override Font Font {
			get { return base.Font; }
			set {
				if(base.Font != value) {
					base.Font = value;
					LayoutChanged();
				}
			}
		}

		internal bool ShouldSerializeBackColor() { return this.BackColor != SystemColors.Control; }
		public override Color BackColor {
			get { return base.BackColor; }
			set {
				if(base.BackColor != value) {
					base.BackColor = value;
					LayoutChanged();
				}
			}
		}


		internal bool ShouldSerializeForeColor() { return ForeColor != SystemColors.WindowText; }
		public override Color ForeColor {
			get { return base.ForeColor; }
			set {
				if(base.ForeColor != value) {
					base.ForeColor = value;
					LayoutChanged();
				}
			}
		}

		Color disabledForeColor = SystemColors.ControlDark;
		Color disabledBackColor = SystemColors.Control;
		internal bool ShouldSerializeDisabledBackColor() { return this.disabledBackColor != SystemColors.Control; }
		public virtual Color DisabledBackColor {
			get { return disabledBackColor; }
			set {
				if(disabledBackColor != value) {
					disabledBackColor = value;
					LayoutChanged();
				}
			}
		}

		internal bool ShouldSerializeDisabledForeColor() { return this.disabledForeColor != SystemColors.ControlDark; }
		public virtual Color DisabledForeColor {
			get { return disabledForeColor; }
			set {
				if(disabledForeColor != value) {
					disabledForeColor = value;
					LayoutChanged();
				}
			}
		}

		/// <summary>
		/// Swaps Left and Right and passes Center through, so TextAlign Left is stored as button
		/// glyph alignment Right and read back as Left.
		/// </summary>
		HorizontalAlignment ConvertAlign(HorizontalAlignment align) {
			switch(align) {
				case HorizontalAlignment.Left:
					return HorizontalAlignment.Right;
				case HorizontalAlignment.Right:
					return HorizontalAlignment.Left;
			}
			return align;
		}

		[DefaultValue(HorizontalAlignment.Center)]
		public virtual HorizontalAlignment TextAlign {
			get { return ConvertAlign(button.GlyphAlignment); }
			set {
				if(TextAlign == value) return;
				button.GlyphAlignment = ConvertAlign(value);
				LayoutChanged();
			}
		}

		XPThemeSupport xpThemeSupport = XPThemeSupport.Default;

		[DefaultValue(XPThemeSupport.Default)]
		public XPThemeSupport XPThemeSupport {
			get { return xpThemeSupport; }
			set {
				if(xpThemeSupport != value) {
					xpThemeSupport = value;
					LayoutChanged();
				}
			}
		}

		public override void Refresh() {
			base.Refresh();
			ResetUseXPPaint();
		}

		protected override void OnEnabledChanged(EventArgs e) {
			base.OnEnabledChanged(e);
			button.Enabled = Enabled;
			LayoutChanged();
		}

		Borders border = new Borders(BorderStyles.Default);


		public event EventHandler Changed;
		public event QueryXPThemeSupportEventHandler QueryXPThemeSupport;

		QueryXPThemeSupportEventArgs queryXPThemeSupportEventArgs = new QueryXPThemeSupportEventArgs();
		/// <summary>
		/// Seeds the shared args object with the XPThemeSupport property, lets each handler
		/// overwrite it, and returns whatever value is left. With no handlers the property value
		/// itself is returned.
		/// </summary>
		public XPThemeSupport RaiseQueryXPThemeSupport() {
			queryXPThemeSupportEventArgs.XPThemeSupport = XPThemeSupport;
			if(QueryXPThemeSupport != null)
				QueryXPThemeSupport(this, queryXPThemeSupportEventArgs);
			return queryXPThemeSupportEventArgs.XPThemeSupport;
		}

		protected void RefreshButtonProperties(EditorButton button) {
			button.BeginUpdates();
			ResetUseXPPaint();
			if(Enabled) {
				button.ForeColor = ForeColor;
				button.BackColor = BackColor;
			}
			else {
				button.ForeColor = disabledForeColor;
				button.BackColor = disabledBackColor;
			}
			button.EndUpdates();
		}

		protected virtual void LayoutChangedCore() {
			RefreshButtonProperties(button);

			Rectangle newBounds;
			// With AutoSize the size comes from the button's minimum size at the current location.
			// Setting Bounds fires OnResize, whose LayoutChanged returns at once because the
			// counter is already raised.
			if(this.AutoSize) 
				newBounds = new Rectangle(Location, button.CalcMinSize());
			else
				newBounds = Bounds;

			Bounds = newBounds;

			button.Bounds = this.ClientRectangle;
		}

		protected void LayoutChanged() {
			// Skipped inside a batch or while a pass is already running. Changed handlers run
			// while the counter is still raised, so property changes they make do not start
			// another pass.
			if(updatesInProgress > 0) return;
			updatesInProgress++;
			LayoutChangedCore();
			if(Changed != null) Changed(this, EventArgs.Empty);
			updatesInProgress--;
			Invalidate();
		}

		public void BeginUpdates() { updatesInProgress++; }
		/// <summary>
		/// Layout runs as soon as the counter falls to zero or below, so nested batches produce one
		/// pass at the outermost EndUpdates.
		/// </summary>
		public void EndUpdates() { updatesInProgress--; if(updatesInProgress <= 0) LayoutChanged(); }

		/// <summary>
		/// Construction runs inside a batch, so every setter called by InitializeComponent skips
		/// layout. LocalizatorChanged is called once directly, and EndUpdates then runs the single
		/// layout pass.
		/// </summary>
		public XtraControl() {
			BeginUpdates();
			Localizer.ActiveChanged += new EventHandler(LocalizatorChanged);
			InitializeComponent();
			LocalizatorChanged(null, EventArgs.Empty);
			EndUpdates();
		}

		/// <summary>
		/// Overridable so a derived control can refuse a state change, as XtraCheckButton does
		/// while pressed.
		/// </summary>
		protected virtual void SetStateCore(ButtonStates newState) {
			button.State = newState;
			LayoutChanged();
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected ButtonStates State {
			get {
				return button.State;
			}
			set {
				if(button.State == value) return;
				SetStateCore(value);
			}
		}

		[DefaultValue(false)]
		public override bool AutoSize {
			get { return autoSize; }
			set {
				if(autoSize != value) {
					autoSize = value;
					LayoutChanged();
				}
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Selectable {
			// Reports true unless all three styles match what assigning false sets: Selectable
			// off, UserMouse on, StandardClick off.
			get { return GetStyle(ControlStyles.Selectable) || !GetStyle(ControlStyles.UserMouse) || GetStyle(ControlStyles.StandardClick); }
			set {
				SetStyle(ControlStyles.Selectable, value);
				SetStyle(ControlStyles.UserMouse, !value);
				SetStyle(ControlStyles.StandardClick, value);
			}
		}

		protected virtual void SetBorder(BorderStyles border) {
			button.BorderStyle = border;
			if(button.BorderStyle == BorderStyles.Default)
				button.SetRealBorderStyle(new Borders(BorderStyles.Flat));
		}

		[DefaultValue(BorderStyles.Default)]
		public BorderStyles Border {
			get {
				return button.BorderStyle;
			}
			set {
				if(button.BorderStyle == value) return;
				SetBorder(value);
				LayoutChanged();
			}
		}

		protected override void OnMouseEnter(EventArgs e) {
			base.OnMouseEnter(e);
			State = ButtonStates.Hottrack;
		}

		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);
			State = ButtonStates.None;
		}

		protected virtual void OwnerPaint(PaintEventArgs e) {
			button.DoDraw(e.Graphics, Enabled ? BackColor : DisabledBackColor);
		}

		/// <summary>
		/// Left empty so the base class does not erase the background; the back color is passed to
		/// the button's drawing in OwnerPaint instead.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e) {
		}

		protected override void OnPaint(PaintEventArgs e) {
			// BeginPaint and EndPaint are always paired through finally. An exception from
			// OwnerPaint is discarded and the paint simply ends.
			try {
				DevExpress.Utils.Paint.XPaint.Graphics.BeginPaint(e.Graphics);
				OwnerPaint(e);
			}
			catch {
			}
			finally {
				DevExpress.Utils.Paint.XPaint.Graphics.EndPaint(e.Graphics);
			}
		}


		/// <summary>
		/// The button must be created first because the setters below dereference it. They run
		/// inside the constructor's batch, so none of them triggers layout.
		/// </summary>
		protected virtual void InitializeComponent() {
			this.button = new EditorButton(string.Empty, true, ButtonPredefines.Glyph, null, Width, HorizontalAlignment.Center, Font, ForeColor, BackColor, KeyShortcut.Empty);
			this.Border = BorderStyles.Default;
			this.DisabledBackColor = SystemColors.Control;
			this.DisabledForeColor = SystemColors.ControlDark;
			this.ForeColor = SystemColors.WindowText;
			this.BackColor = SystemColors.Control;
			this.Font = DefaultFont;
			this.SetStyle(ControlStyles.UserPaint, true);
			this.Selectable = false;
			this.TextAlign = HorizontalAlignment.Center;
		}

		public StyleController StyleController {
			get { return styleController; }
			set {
				// The old controller's handler is removed before switching, so only the current
				// controller's changes reach this control. Assigning null keeps the current
				// appearance.
				if(styleController != null)
					styleController.Changed -= new PropertiesChangedEventHandler(styleControllerChanged);
				styleController = value;
				if(styleController != null)
					styleController.Changed += new PropertiesChangedEventHandler(styleControllerChanged);
				SyncStyleController();
			}
		}

		internal bool ShouldSerializeStyleController() { return this.StyleController != null; }
		protected void SyncStyleController() {
			if(this.StyleController == null) return;
			// The seven assignments are batched so that EndUpdates performs one layout pass
			// instead of one per property.
			BeginUpdates();
			this.BackColor = StyleController.BackColor;
			this.Border = StyleController.BorderStyle;
			this.DisabledBackColor = StyleController.DisabledBackColor;
			this.DisabledForeColor = StyleController.DisabledForeColor;
			this.ForeColor = StyleController.ForeColor;
			this.Font = StyleController.Font;
			this.XPThemeSupport = StyleController.XPThemeSupport;
			EndUpdates();
		}
		protected void styleControllerChanged(object sender, PropertiesChangedEventArgs e) {
			SyncStyleController();
		}
	}
}
