/*
 * Defines named display styles: colours, font, alignment, text-layout flags and an image, each of
 * which can be inherited from a parent style. Every property getter passes through
 * GetStyleByOption. When this style's Options lack the matching Use flag, the value is taken from
 * an ancestor found through RealParent. Setters store the local field and call OnChanged, which
 * drops the cached StringFormat and raises Changed unless a BeginUpdate/EndUpdate block is open.
 * Brushes and pens are reference-counted through CreateResources/ReleaseResources, optionally
 * borrowed from a GraphicsCache. ViewStyleEx adds a second back colour for gradients, and
 * ViewStyleTypeConverter lets a designer emit constructor calls for a style.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Editors;
using DevExpress.Utils.Paint;
using DevExpress.Utils.Serializing;

namespace DevExpress.Utils {
	/// <summary>
	/// Each field below holds this style's own value. Public getters may instead return a parent's
	/// value, so a field and its property can differ whenever a Use flag is cleared in Options.
	/// </summary>
	[TypeConverter("DevExpress.Utils.ViewStyleTypeConverter, DevExpress.Utils")]
	public class ViewStyle {
		public event EventHandler Changed;
		public event ViewStyleGetDefaultHorzAlignment GetDefaultHorzAlignment;
		#region common
		public ViewStyle() : this("", null) {}
		public ViewStyle(string name) : this(name, null) {}
		Font font = null;
		Color backColor, foreColor;
		Image image;
		HorzAlignment hAlignment;
		VertAlignment vAlignment;
		StyleOptions options;
		static Font defaultFont = null;
		/// <summary>
		/// Creating the named font can fail when that font is unavailable, so the static
		/// constructor falls back to the WinForms default control font rather than leaving
		/// defaultFont null.
		/// </summary>
		static ViewStyle() {
			try {
				defaultFont = new Font("Microsoft Sans Serif", 8F);
			}
			catch {
				defaultFont = System.Windows.Forms.Control.DefaultFont;
			}
		}
		/// <summary>
		/// Restores every own field to the values the two-argument constructor uses, then raises
		/// Changed once through OnChanged. StyleName and the creator string are kept.
		/// </summary>
		public virtual void Reset() {
			font = DefaultFont;
			options = DefaultStyleOptions;
			hAlignment = HorzAlignment.Default;
			vAlignment = VertAlignment.Default;
			backColor = SystemColors.Window;
			foreColor = SystemColors.WindowText;
			image = null;
			parentStyleName = "";
			drawEndEllipsis = true;
			wordWrap = false;
			drawFocusRect = false;
			OnChanged();
		}
		/// <summary>
		/// Designer ShouldSerialize pattern: Font is written only when the resolved font differs
		/// from the shared default font.
		/// </summary>
		internal bool ShouldSerializeFont() {
			return !this.Font.Equals(DefaultFont);
		}
		[XtraSerializableProperty]
		public Font Font {
			// Level 0 starts the parent walk. If neither this style nor a reachable parent has
			// UseFont set, the style's own font is returned.
			get { return GetStyleByOption(StyleOptions.UseFont, 0).font; }
			set {
				font = value; 
				OnChanged();
			}
		}
		string parentStyleName = "";
		[DefaultValue(""), XtraSerializableProperty]
		public string ParentStyleName {
			get { return parentStyleName; }
			set {
				// Null is stored as an empty string, so RealParent's Length check and equality
				// comparisons never see null.
				if (value == null) value = "";
				if(ParentStyleName == value) return;
				parentStyleName = value;
				OnChanged();
			}
		}
		internal bool ShouldSerializeOptions() { return Options != DefaultStyleOptions; }
		[Editor(typeof(AttributesEditor), typeof(UITypeEditor)), XtraSerializableProperty]
		public StyleOptions Options {
			get { return options; }
			set {
				if(Options == value) return;
				options = value;
				OnChanged();
			}
		}
		internal bool drawEndEllipsis = true;
		[DefaultValue(true), XtraSerializableProperty]
		public bool DrawEndEllipsis {
			get { return GetStyleByOption(StyleOptions.UseDrawEndEllipsis, 0).drawEndEllipsis; }
			set {
				if (drawEndEllipsis == value) return;
				drawEndEllipsis = value;
				OnChanged();
			}
		}
		internal bool wordWrap = false;
		[DefaultValue(false), XtraSerializableProperty]
		public bool WordWrap {
			get { return GetStyleByOption(StyleOptions.UseWordWrap, 0).wordWrap; }
			set {
				if (wordWrap == value) return;
				wordWrap = value;
				OnChanged();
			}
		}
		internal bool drawFocusRect = false;
		[DefaultValue(false), XtraSerializableProperty]
		public bool DrawFocusRect {
			get { return GetStyleByOption(StyleOptions.UseDrawFocusRect, 0).drawFocusRect; }
			set {
				if (drawFocusRect == value) return;
				drawFocusRect = value;
				OnChanged();
			}
		}
		/// <summary>
		/// Compares the resolved colour, so a colour inherited from a parent can also cause
		/// serialization.
		/// </summary>
		internal bool ShouldSerializeBackColor() { return this.BackColor != SystemColors.Window; }
		[XtraSerializableProperty]
		public Color BackColor {
			get { return GetStyleByOption(StyleOptions.UseBackColor, 0).backColor; }
			set {
				if (backColor == value) return;
				backColor = value;
				OnChanged();
			}
		}
		internal bool ShouldSerializeForeColor() { return this.ForeColor != SystemColors.WindowText; }
		[XtraSerializableProperty]
		public Color ForeColor {
			get { return GetStyleByOption(StyleOptions.UseForeColor, 0).foreColor; }
			set {
				if (foreColor == value) return;
				foreColor = value;
				OnChanged();
			}
		}
		[DefaultValue(HorzAlignment.Default), XtraSerializableProperty]
		public HorzAlignment HAlignment {
			get { return GetStyleByOption(StyleOptions.UseHorzAlignment, 0).hAlignment; }
			set {
				if (hAlignment == value) return;
				hAlignment = value;
				OnChanged();
			}
		}
		[DefaultValue(VertAlignment.Default), XtraSerializableProperty]
		public VertAlignment VAlignment {
			get { return GetStyleByOption(StyleOptions.UseVertAlignment, 0).vAlignment; }
			set {
				if (vAlignment == value) return;
				vAlignment = value;
				OnChanged();
			}
		}
		[DefaultValue(null)]
		public Image Image {
			get { return GetStyleByOption(StyleOptions.UseImage, 0).image; }
			set {
				// Unlike the other setters, this has no equality check: assigning the same image
				// still raises Changed.
				image = value;
				OnChanged();
			}
		}
		/// <summary>
		/// Every Use flag plus StyleEnabled is set, so a freshly built style ignores its parent
		/// until flags are cleared.
		/// </summary>
		public static StyleOptions DefaultStyleOptions {
			get { return StyleOptions.StyleEnabled | StyleOptions.UseBackColor | StyleOptions.UseDrawEndEllipsis | 
				StyleOptions.UseDrawFocusRect | StyleOptions.UseFont | StyleOptions.UseForeColor | 
				StyleOptions.UseHorzAlignment | StyleOptions.UseImage | StyleOptions.UseWordWrap | StyleOptions.UseVertAlignment;
			}
		}
		[DefaultValue("")]
		public string StyleName { get { return styleName; } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Brush BackBrush {
			// Once InternalCreateResources has run, the stored brush is returned. Otherwise each
			// read constructs a new SolidBrush from the resolved BackColor. The pen and fore-brush
			// getters below follow the same rule.
			get { return backBrush != null ? backBrush : new SolidBrush(BackColor); }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Brush ForeBrush {
			get {
				return foreBrush != null ? foreBrush : new SolidBrush(ForeColor);
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Pen BackPen {
			get {
				return backPen != null ? backPen : new Pen(BackColor);
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Pen ForePen {
			get {
				return forePen != null ? forePen : new Pen(ForeColor);
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StringFormat StrFormat {
			get {
				// Built lazily because OnChanged and ClearStringFormat dispose and null it after
				// any change; the next read rebuilds it from the current flags and alignments.
				if (strFormat == null) strFormat = CreateStringFormat();
				return strFormat;
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CanDelete {
			// Set to false only by SetStyleAsInternal.
			get { return !internalStyle; }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string StyleCreator { get { return styleCreator; } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static Font DefaultFont { get { return defaultFont; } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual ViewStyle RealParent {
			get { 
				// An explicitly assigned parent wins. Otherwise the parent is looked up by
				// ParentStyleName in the owning collection, and an empty name or no collection
				// yields null.
				if (realParent != null) return realParent; 
				if (collection != null && ParentStyleName.Length > 0) 
					return collection[ParentStyleName]; 
				return null; 
			}
			set {
				if(realParent == value) return;
				realParent = value; 
				// While resources are held (resCounter above zero), brushes and pens are rebuilt,
				// since resolved colours may now come from the new parent. Otherwise only the
				// string format, which depends on inherited flags, is dropped.
				if(resCounter != 0) {
					InternalReleaseResources();
					InternalCreateResources();
				} else 
					ClearStringFormat();
			}
		}
		string styleName, styleCreator;
		ViewStyle realParent;
		GraphicsCache cache = null;
		#endregion
		public void CreateResources() {
			// Reference-counted: only the first call builds brushes, pens and the format. For
			// example, two calls followed by one ReleaseResources leave the resources alive.
			if(resCounter++ == 0) InternalCreateResources();
		}
		/// <summary>
		/// Resources are disposed only when the count drops back to zero, so each CreateResources
		/// must be paired with one ReleaseResources.
		/// </summary>
		public void ReleaseResources() { if(--resCounter == 0) InternalReleaseResources(); }
		internal bool internalStyle = false;
		public ViewStyle(string name, string creatorClass, Font font, string parentStyleName, StyleOptions options, bool drawEndEllipsis, bool wordWrap, bool drawFocusRect, 
			HorzAlignment horzAlignment, VertAlignment vertAlignment, Image img, Color backColor, Color foreColor) {
			// An empty name is replaced by "Style" plus a process-wide counter, e.g. "Style1",
			// then "Style2", for later unnamed styles.
			if(name.Length == 0) { counter++; name = "Style" + counter.ToString(); }
			styleCreator = creatorClass;
			this.backColor = backColor; this.foreColor = foreColor;
			this.hAlignment = horzAlignment; this.vAlignment = vertAlignment;
			this.drawFocusRect = drawFocusRect;
			this.drawEndEllipsis = drawEndEllipsis;
			this.wordWrap = wordWrap;
			this.image = img;
			this.font = (font == null) ? DefaultFont : font;
			this.parentStyleName = parentStyleName;
			this.options = options;
			this.styleName = name;
			// Built here from the just-assigned fields; the getters resolve via GetStyleByOption,
			// which finds no parent object yet unless the name lookup succeeds.
			strFormat = CreateStringFormat();
		}
		public ViewStyle(string name, string creatorClass) : 
			this(name, creatorClass, null, "", DefaultStyleOptions, true, false, false, HorzAlignment.Default, VertAlignment.Default,
			null, SystemColors.Window, SystemColors.WindowText) {}
		public virtual void AssignTo(ViewStyle vs) {
			// Wrapping the copies in BeginUpdate/EndUpdate makes the target raise Changed at most
			// once instead of once per property. The values copied are those the getters resolve,
			// so inherited values become the target's own.
			vs.BeginUpdate();
			try {
				vs.BackColor = this.BackColor;
				vs.ForeColor = this.ForeColor;
				vs.DrawEndEllipsis = this.DrawEndEllipsis;
				vs.DrawFocusRect = this.DrawFocusRect;
				
				vs.Options = this.Options;
				vs.HAlignment = this.HAlignment;
				vs.VAlignment = this.VAlignment;
				vs.WordWrap = this.WordWrap;
				vs.ClearStringFormat();
				// Cloned so the target owns a separate Font object from the source.
				vs.Font = (Font)this.Font.Clone();
			}
			finally {
				vs.EndUpdate();
			}
		}
		/// <summary>
		/// Disposes the cached format before dropping it; StrFormat recreates it on next access.
		/// </summary>
		protected virtual void ClearStringFormat() {
			if(strFormat != null) strFormat.Dispose();
			strFormat = null;
		}
		public virtual bool IsEqualTo(ViewStyle vs) {
			// Compares resolved (possibly inherited) values only, so two styles with different
			// Options or parents can still be equal here.
			return (BackColor == vs.BackColor) &&
				(ForeColor == vs.ForeColor) &&
				(DrawEndEllipsis == vs.DrawEndEllipsis) &&
				(DrawFocusRect == vs.DrawFocusRect) &&
				(HAlignment == vs.HAlignment) &&
				(VAlignment == vs.VAlignment) &&
				(WordWrap == vs.WordWrap) && 
				(Font.Equals(vs.Font));
		}
		public virtual bool IsFieldsEqualTo(ViewStyle vs) {
			// Compares the raw fields, including Options and ParentStyleName, ignoring
			// inheritance; IsEqualTo compares what is actually drawn.
			return backColor == vs.backColor &&
				foreColor == vs.foreColor &&
				drawEndEllipsis == vs.drawEndEllipsis &&
				drawFocusRect == vs.drawFocusRect &&
				hAlignment == vs.hAlignment &&
				vAlignment == vs.vAlignment &&
				wordWrap == vs.wordWrap &&
				font.Equals(vs.font) &&
				options == vs.options &&
				parentStyleName == vs.parentStyleName;
		}
		public void SetStyleAsInternal() { internalStyle = true; }
		public virtual void FillRectangle(GraphicsCache cache, Rectangle rect) {
			// Goes through the cache's painter with BackBrush, which is the stored brush once
			// resources exist.
			cache.Paint.FillRectangle(cache.Graphics, BackBrush, rect);
		}
		public virtual Brush GetBackBrush(GraphicsCache cache, Rectangle rect) {
			return BackBrush;
		}
		public void BeginUpdate() { lockUpdate++; }
		/// <summary>
		/// Changed fires only when the outermost EndUpdate brings the lock count back to zero.
		/// OnChanged runs even if nothing was modified.
		/// </summary>
		public void EndUpdate() { if(--lockUpdate == 0) OnChanged(); }
		/// <summary>
		/// Leaves the update block without raising Changed. Any changes made meanwhile stay applied
		/// but unannounced.
		/// </summary>
		public void CancelUpdate() { lockUpdate--; }
		#region draw methods
		public virtual void DrawRectangle(Graphics g, Rectangle r) {
			XPaint.Graphics.DrawRectangle(g, BackPen, r);
		}
		/// <summary>
		/// Fills the rectangle.
		/// </summary>
		public virtual void FillRectangle(Graphics g, Rectangle r) {
			// Uses BackBrush, so without created resources a new brush is built for this call.
			XPaint.Graphics.FillRectangle(g, BackBrush, r);
		}
		public virtual void DrawString(Graphics g, string s, Rectangle r, StringFormat strFormat) {
			DrawString(g, s, r, Font, ForeBrush, strFormat);
		}
		public virtual void DrawString(Graphics g, string s, Rectangle r, Font font, Brush foreBrush, StringFormat strFormat) {
			XPaint.Graphics.DrawString(g, s, font, foreBrush, r, strFormat);
		}
		public virtual void DrawString(Graphics g, string s, Rectangle r, Font font, Brush foreBrush) {
			// The cached format is aligned from HAlignment, where Default maps through the table.
			// Here the alignment is temporarily replaced by DefaultHorzAlignment, which lets the
			// GetDefaultHorzAlignment handler decide, then restored in finally.
			StringAlignment sa = StrFormat.Alignment;
			try {
				StrFormat.Alignment = HorzAlignmentToStringAlignment(DefaultHorzAlignment);
				DrawString(g, s, r, font, foreBrush, StrFormat);
			}
			finally {
				StrFormat.Alignment = sa;
			}
		}
		public virtual void DrawString(Graphics g, string s, Rectangle r, Brush foreBrush) {
			DrawString(g, s, r, Font, foreBrush);
		}
		public virtual void DrawString(Graphics g, string s, Rectangle r) {
			DrawString(g, s, r, ForeBrush);
		}
		/// <summary>
		/// Same temporary alignment swap as DrawString, so a measured size matches the layout used
		/// when drawing.
		/// </summary>
		public virtual SizeF CalcTextSize(Graphics g, string s, int width) {
			StringAlignment sa = StrFormat.Alignment;
			try {
				StrFormat.Alignment = HorzAlignmentToStringAlignment(DefaultHorzAlignment);
				return CalcTextSize(g, StrFormat, s, width);
			}
			finally {
				StrFormat.Alignment = sa;
			}
		}
		public virtual SizeF CalcTextSize(Graphics g, StringFormat sf, string s, int width) {
			return XPaint.Graphics.CalcTextSize(g, s, Font, sf, width);
		}
		#endregion
		protected virtual void RaiseGetDefaultHorzAlignment(out HorzAlignment align) {
			// Near is the answer when no handler is attached. A handler's out value overrides it.
			align = HorzAlignment.Near;
			if(GetDefaultHorzAlignment != null)
				GetDefaultHorzAlignment(this, out align);
		}
		protected virtual void OnChanged() {
			// The format is cleared even while updates are locked, so reads inside a BeginUpdate
			// block still see current settings. Only the event is deferred.
			ClearStringFormat();
			if (lockUpdate > 0) return;
			if(Changed != null)
				Changed(this, new EventArgs());
		}
		protected bool IsExistsParentStyle { get { return RealParent != null; } }
		protected ViewStyle GetStyleByOption(StyleOptions option, int level) {
			// Returns the style whose field should be used. This style answers when it has the
			// flag set, or once the walk reaches level 6, so at most six parent hops are taken.
			if ((Options & option) != 0 || level > 5) return this;
			if (!IsExistsParentStyle) return this;
			ViewStyle style = RealParent;
			// A parent that lacks the flag and has no parent of its own is skipped, and this
			// style's own field is used instead of the parent's. Otherwise the walk continues
			// upward one level.
			if ((style.Options & option) == 0 && style.RealParent == null) return this;
			return style.GetStyleByOption(option, level + 1);
		}
		#region Resource management
		[Browsable(false)]
		public virtual GraphicsCache Cache {
			get { return cache; }
			set {
				// Assigning a cache takes one resource reference; clearing it gives one back
				// through ReleaseCacheResources.
				if(Cache == value) return;
				cache = value;
				if(Cache != null) CreateResources();
				else ReleaseCacheResources();
			}
		}
		protected virtual void ReleaseCacheResources() {
			// Cache-supplied brushes and pens belong to the cache, so the references are dropped
			// before ReleaseResources to keep them from being disposed here.
			backBrush = foreBrush = null;
			backPen = forePen = null;
			ReleaseResources();
		}
		protected virtual void InternalCreateResources() {
			ClearStringFormat();
			// With a cache, shared brushes and pens are fetched from it. Without one, new GDI+
			// objects are created, and this style later disposes them.
			if(Cache != null) {
				backBrush = Cache.GetSolidBrush(BackColor);
				foreBrush = Cache.GetSolidBrush(ForeColor);
				backPen = Cache.GetPen(BackColor);
				forePen = Cache.GetPen(ForeColor);
			} else {
				backBrush = new SolidBrush(BackColor);
				foreBrush = new SolidBrush(ForeColor);
				backPen = new Pen(BackColor);
				forePen = new Pen(ForeColor);
			}
			strFormat = CreateStringFormat();
		}
		protected virtual void InternalReleaseResources() {
			// When a cache is attached, the references are nulled first so the Dispose calls below
			// skip cache-owned objects.
			if(Cache != null) { backBrush = foreBrush = null; backPen = forePen = null; }
			if(backBrush != null) backBrush.Dispose(); backBrush = null;
			if(foreBrush != null) foreBrush.Dispose(); foreBrush = null;
			if(backPen != null) backPen.Dispose(); backPen = null;
			if(forePen != null) forePen.Dispose(); forePen = null;
			ClearStringFormat();
		}
		#endregion
		#region properties
		static int counter = 0;
		#endregion
		#region StringFormat methods
		/// <summary>
		/// Indexed by the enum's integer value; a HorzAlignment outside 0–3 throws
		/// IndexOutOfRangeException. This table is static, while the vertical one is per instance.
		/// </summary>
		static StringAlignment[] horzA = {StringAlignment.Near, StringAlignment.Near, StringAlignment.Center, StringAlignment.Far };
		public StringAlignment HorzAlignmentToStringAlignment(HorzAlignment horz) {
			return horzA[(int)horz];
		}
		readonly StringAlignment[] vertA = { StringAlignment.Center, StringAlignment.Near, StringAlignment.Center, StringAlignment.Far };
		public StringAlignment VertAlignmentToStringAlignment(VertAlignment vert) {
			return vertA[(int)vert];
		}
		[Browsable(false)]
		public HorzAlignment DefaultHorzAlignment {
			get {
				// Default is resolved through RaiseGetDefaultHorzAlignment; any explicit alignment
				// is returned unchanged.
				HorzAlignment align = HAlignment;
				if(align == HorzAlignment.Default) RaiseGetDefaultHorzAlignment(out align);
				return align;
			}
		}
		#endregion
		int resCounter = 0;
		Brush backBrush = null, foreBrush = null;
		Pen backPen = null, forePen = null;
		StringFormat strFormat = null;
		internal StringFormat CreateStringFormat() {
			// Flags are read through the resolving getters. Trimming adds an ellipsis when
			// DrawEndEllipsis is set, NoWrap applies unless WordWrap is set, and '&' is drawn
			// literally because HotkeyPrefix is None.
			StringFormat sf = new StringFormat();
			if(DrawEndEllipsis) sf.Trimming = StringTrimming.EllipsisCharacter;
			if(!WordWrap) sf.FormatFlags = StringFormatFlags.NoWrap;
			sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			sf.Alignment = HorzAlignmentToStringAlignment(HAlignment);
			sf.LineAlignment = VertAlignmentToStringAlignment(VAlignment);
			return sf;
		}
		/// <summary>
		/// Set by the owning hashtable. RealParent uses it to find the parent by name.
		/// </summary>
		internal ViewStyleHashtable collection = null;
		/// <summary>
		/// Nesting depth of BeginUpdate calls; OnChanged suppresses Changed while it is positive.
		/// </summary>
		int lockUpdate;
	}
	/// <summary>
	/// Adds BackColor2 and GradientMode. A non-empty BackColor2 turns the background into a linear
	/// gradient from BackColor to BackColor2.
	/// </summary>
	[TypeConverter("DevExpress.Utils.ViewStyleTypeConverterEx, DevExpress.Utils")]
	public class ViewStyleEx : ViewStyle {
		#region CTORs
		public ViewStyleEx() : this("", null) { }
		public ViewStyleEx(string name) : this(name, null) { }
		public ViewStyleEx(string name, string creatorClass) : 
			this(name, creatorClass, null, "", DefaultStyleOptions, true, false, false, HorzAlignment.Default, VertAlignment.Default,
			null, SystemColors.Window, SystemColors.WindowText) { }
		/// <summary>
		/// Color.Empty as the second colour means no gradient, because IsGradientBack requires a
		/// non-empty BackColor2.
		/// </summary>
		public ViewStyleEx(string name, string creatorClass, 
			Font font, string parentStyleName, StyleOptions options, bool drawEndEllipsis, bool wordWrap, bool drawFocusRect,
			HorzAlignment horzAlignment, VertAlignment vertAlignment, Image img, Color backColor, Color foreColor)
			: this(name, creatorClass, font, parentStyleName, options, drawEndEllipsis, wordWrap, drawFocusRect, horzAlignment, vertAlignment,
			 img, backColor, foreColor, Color.Empty, LinearGradientMode.Horizontal) { }
		public ViewStyleEx(string name, string creatorClass, 
			Font font, string parentStyleName, StyleOptions options, bool drawEndEllipsis, bool wordWrap, bool drawFocusRect,
			HorzAlignment horzAlignment, VertAlignment vertAlignment, Image img, Color backColor, Color foreColor, 
			Color backColor2, LinearGradientMode gradientMode)
			: base(name, creatorClass, font, parentStyleName, options, drawEndEllipsis, wordWrap, drawFocusRect, horzAlignment, vertAlignment,
			 img, backColor, foreColor) {
			this.backColor2 = backColor2;
			this.gradientMode = gradientMode;
		}
		public ViewStyleEx(string name, string creatorClass,
			string parentStyleName, StyleOptions options, bool drawEndEllipsis, bool wordWrap, bool drawFocusRect,
			HorzAlignment horzAlignment, VertAlignment vertAlignment, Image img, Color backColor, Color foreColor,
			Color backColor2, LinearGradientMode gradientMode)
			: this(name, creatorClass, DefaultFont, parentStyleName, options, drawEndEllipsis, wordWrap, drawFocusRect, horzAlignment, vertAlignment,
			 img, backColor, foreColor, backColor2, gradientMode) { }
		public ViewStyleEx(string name, string creatorClass,
			 string parentStyleName, bool drawEndEllipsis, bool wordWrap, bool drawFocusRect,
			HorzAlignment horzAlignment, VertAlignment vertAlignment, Image img, Color backColor, Color foreColor,
			Color backColor2, LinearGradientMode gradientMode) :
			this(name, creatorClass, DefaultFont, parentStyleName, DefaultStyleOptions, drawEndEllipsis, wordWrap, drawFocusRect, horzAlignment, vertAlignment,
			 img, backColor, foreColor, backColor2, gradientMode) { }
		public ViewStyleEx(string name, string creatorClass, 
			Font font, string parentStyleName, bool drawEndEllipsis, bool wordWrap, bool drawFocusRect,
			HorzAlignment horzAlignment, VertAlignment vertAlignment, Image img, Color backColor, Color foreColor, 
			Color backColor2, LinearGradientMode gradientMode) :
			this(name, creatorClass, font, parentStyleName, DefaultStyleOptions, drawEndEllipsis, wordWrap, drawFocusRect, horzAlignment, vertAlignment,
			 img, backColor, foreColor, backColor2, gradientMode) { }
		#endregion
		public override void AssignTo(ViewStyle vs) {
			// The outer BeginUpdate keeps base.AssignTo's own EndUpdate from reaching zero, so the
			// target raises Changed once for the whole copy. Gradient settings are copied only
			// when the target is also a ViewStyleEx.
			vs.BeginUpdate();
			try {
				ViewStyleEx vsEx = vs as ViewStyleEx;
				if(vsEx != null) {
					vsEx.BackColor2 = BackColor2;
					vsEx.GradientMode = GradientMode;
				}
				base.AssignTo(vs);
			}
			finally {
				vs.EndUpdate();
			}
		}
		public override bool IsEqualTo(ViewStyle vs) {
			// The gradient fields are compared only when both the base comparison passes and the
			// other style is a ViewStyleEx. Against a plain ViewStyle, the base result stands.
			bool res = base.IsEqualTo(vs);
			ViewStyleEx vsEx = vs as ViewStyleEx;
			if(res && vsEx != null) {
				res = (BackColor2 == vsEx.BackColor2) && (GradientMode == vsEx.GradientMode);
			}
			return res;
		}
		public override bool IsFieldsEqualTo(ViewStyle vs) {
			bool res = base.IsFieldsEqualTo(vs);
			ViewStyleEx vsEx = vs as ViewStyleEx;
			if(res && vsEx != null) {
				res = (backColor2 == vsEx.backColor2) && (gradientMode == vsEx.gradientMode);
			}
			return res;
		}
		internal void ResetBackColor2() { BackColor2 = Color.Empty; }
		Color backColor2;
		public Color BackColor2 {
			get { 
				// Inherited together with BackColor through the UseBackColor flag. If the resolved
				// style is a plain ViewStyle, this style's own value is used.
				ViewStyleEx p = GetStyleByOption(StyleOptions.UseBackColor, 0) as ViewStyleEx;
				if(p == null) return backColor2;
				return p.backColor2; 
			}
			set {
				if(backColor2 == value) return;
				backColor2 = value;
				OnChanged();
			}
		}
		LinearGradientMode gradientMode = LinearGradientMode.Horizontal;
		[DefaultValue(LinearGradientMode.Horizontal)]
		public LinearGradientMode GradientMode {
			get { 
				ViewStyleEx p = GetStyleByOption(StyleOptions.UseBackColor, 0) as ViewStyleEx;
				if(p == null) return gradientMode;
				return p.gradientMode; 
			}
			set { 
				if(gradientMode == value) return;
				gradientMode = value;
				OnChanged();
			}
		}
		public override Brush GetBackBrush(GraphicsCache cache, Rectangle rect) {
			if(!IsGradientBack) return base.GetBackBrush(cache, rect);
			// Without a cache, a new gradient brush is created for this rectangle each call. With
			// one, the cache supplies a brush for the rectangle, colours and mode.
			if(cache == null) return new LinearGradientBrush(rect, BackColor, BackColor2, GradientMode);
			return cache.GetGradientBrush(rect, BackColor, BackColor2, GradientMode);
		}
		public virtual Brush GetBackBrush(Rectangle rect) {
			return GetBackBrush(null, rect);
		}
		[Browsable(false)]
		public bool IsGradientBack { get { return (Options & StyleOptions.UseBackColor) != 0 && BackColor2 != Color.Empty; } }
		public override void FillRectangle(Graphics g, Rectangle r) {
			// The brush is disposed only in the gradient case, where GetBackBrush created it for
			// this call. Otherwise it is BackBrush and is left alone.
			Brush b = GetBackBrush(null, r);
			XPaint.Graphics.FillRectangle(g, b, r);
			if(IsGradientBack) b.Dispose();
		}
		public override void FillRectangle(GraphicsCache cache, Rectangle rect) {
			// With a cache, the gradient brush comes from the cache and is not disposed here.
			cache.Paint.FillRectangle(cache.Graphics, GetBackBrush(cache, rect), rect);
		}
		public override void Reset() {
			// Gradient fields are cleared before base.Reset, so its single Changed notification
			// covers them too.
			backColor2 = Color.Empty;
			gradientMode = LinearGradientMode.Horizontal;
			base.Reset();
		}
	}
	#region Type Conveters 
	/// <summary>
	/// Lets a designer serialize a style as a call to the 13-argument constructor, and shows its
	/// properties as expandable sub-properties.
	/// </summary>
	public class ViewStyleTypeConverter : ExpandableObjectConverter {
		#region Type Converters
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			// InstanceDescriptor is what designer code serialization asks for to emit a
			// constructor call.
			if(destinationType == typeof(InstanceDescriptor)) {
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			if(destinationType == null) {
				throw new ArgumentNullException("destinationType");
			}
			if(destinationType == typeof(InstanceDescriptor) && value is ViewStyle) {
				ViewStyle vs = (ViewStyle)value;
				// Looked up on the runtime type, so ViewStyleEx is matched through its own
				// 13-argument constructor. Without a matching constructor, the base converter
				// handles the request.
				ConstructorInfo ctor = value.GetType().GetConstructor(new Type[] { 
						typeof(string), typeof(string), typeof(Font), typeof(string), typeof(StyleOptions),
						typeof(bool), typeof(bool), typeof(bool), 
						typeof(HorzAlignment), typeof(VertAlignment), typeof(Image), typeof(Color), typeof(Color) });
				if(ctor != null) {
					// Arguments are the resolved getter values in constructor order, so inherited
					// values are written as explicit ones.
					return new InstanceDescriptor(ctor, new object[] { vs.StyleName, vs.StyleCreator, vs.Font, vs.ParentStyleName, vs.Options,
						vs.DrawEndEllipsis, vs.WordWrap, vs.DrawFocusRect,
						vs.HAlignment, vs.VAlignment, vs.Image, vs.BackColor, vs.ForeColor });
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
		#endregion
	}
	#endregion Type Converters
}
