/*
 * Holds the persistent settings of a base editor: format, style, borders, colors, menus, enabled
 * and read-only state. It also holds a full set of input and drag events that callers fire through
 * the public Raise methods. Every property setter reports its change by name through the
 * XtraMessageCenter created in the constructor, and that center's Changed event is relayed to the
 * public Changed event. A StyleController, once attached, pushes its colors, font, border and
 * theme settings into this object whenever it changes. Assign copies another instance's settings
 * and event handlers, and the Create methods build the matching editor, painter, view info and
 * repository item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using DevExpress.XtraEditors.Repository;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Painters;
namespace DevExpress.XtraEditors.Persistent {
	#region PersistentBaseEdit
	[
	TypeConverter(typeof(ExpandableObjectConverter))
	, DesignTimeVisible(false), ToolboxItem(false)
	]
	public class PersistentBaseEdit : IDisposable {
		/// <summary>
		/// Kept consistent with format: each setter of FormatType or Format updates the other.
		/// </summary>
		protected FormatType formatType;
		/// <summary>
		/// A single args object reused on every RaiseQueryXPThemeSupport call.
		/// </summary>
		protected QueryXPThemeSupportEventArgs queryXPThemeSupportEventArgs=new QueryXPThemeSupportEventArgs();
		XPThemeSupport xpThemeSupport;
		/// <summary>
		/// Static and shared by all instances. Each constructor takes the current value as its id
		/// and then increments it.
		/// </summary>
		static int idCounter = 0;
		int id;
		protected bool readOnly = false;
		ContextMenu contextMenu;
		ContextMenuStrip contextMenuStrip;
		bool enabled;
		StyleController styleController;
		protected ViewStyle style;
		/// <summary>
		/// borderDefault is used in place of borderStyle when borderStyle's value is
		/// BorderStyles.Default; see BorderStyleTranslated.
		/// </summary>
		Borders borderStyle, borderDefault = new Borders(BorderStyles.Flat);
		protected string ClassNameCore;
		bool autoHeight;
		bool allowFocused = false;
		protected IFormatProvider format;
		protected IFormatProvider customFormat;
		protected string formatString;
		/// <summary>
		/// Created first in the constructor. Every setter and BeginUpdate/EndUpdate depend on it,
		/// so it must not be null.
		/// </summary>
		public XtraMessageCenter MessageCenter;
		/// <summary>
		/// Set by StyleChanged and reset at the end of the constructor; it alone decides
		/// ShouldSerializeStyle.
		/// </summary>
		bool isStyleModified;
		protected HorzAlignment defaultAlignment;
		protected bool isRequiredUpdateOnMouseMove = false;
		Color disabledBackColor;
		Color disabledForeColor;
		Color layerColor;
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DefaultValue(XtraEditors.Controls.FormatType.None), Localizable(true)]
		public XtraEditors.Controls.FormatType FormatType {
			get { return formatType; }
			// Picks the current culture's date or number format info for the matching type, and
			// clears format for None.
			set {
				if(formatType != value) {
					formatType = value;
					switch(formatType) {
						case FormatType.DateTime:
							format = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
							break;
						case FormatType.Numeric:
							format = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
							break;
						case FormatType.None:
							format = null;
							break;
					}
					MessageCenter.RaiseChanged(this, "FormatType");
				}
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public HorzAlignment DefaultAlignment { get { return defaultAlignment; } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsRequiredUpdateOnMouseMove { get { return isRequiredUpdateOnMouseMove; } }
		#region events
		/// <summary>
		/// Subscriptions go straight to MessageCenter.Changed rather than to a field of this class.
		/// </summary>
		protected event PropertiesChangedEventHandler ChangedCore { add { MessageCenter.Changed += value; } remove { MessageCenter.Changed -= value; } }
		protected event EventHandler click;
		[Browsable(false)]
		public event QueryXPThemeSupportEventHandler QueryXPThemeSupport;
		/// <summary>
		/// The args are first seeded with the stored XPThemeSupport, then each handler may replace
		/// the value. The final value is returned, and the stored property itself is not changed.
		/// </summary>
		public XPThemeSupport RaiseQueryXPThemeSupport() {
			queryXPThemeSupportEventArgs.XPThemeSupport = XPThemeSupport;
			if(QueryXPThemeSupport != null) QueryXPThemeSupport(this, queryXPThemeSupportEventArgs);
			return queryXPThemeSupportEventArgs.XPThemeSupport;
		}
		[Browsable(false)]
		public event PropertiesChangedEventHandler Changed;
		/// <summary>
		/// Internal alias of ChangedCore, so internal subscribers listen on MessageCenter directly.
		/// </summary>
		internal event PropertiesChangedEventHandler iChanged {
			add {
				ChangedCore += value;
			}
			remove {
				ChangedCore -= value;
			}
		}
		internal event EventHandler iClick {
			add {
				click += value;
			}
			remove {
				click -= value;
			}
		}
		[Browsable(false)]
		public event EventHandler ValueChanged;
		[Browsable(false)]
		public event ChangingEventHandler ValueChanging;
		[Browsable(false)]
		public event EventHandler Click;
		/// <summary>
		/// Each Raise method forwards the given sender and args unchanged to its event, and does
		/// nothing when the event has no handlers.
		/// </summary>
		public void RaiseClick(object sender, EventArgs e) {
			if(Click != null) Click(sender, e);
		}
		[Browsable(false)]
		public event CancelEventHandler Validating;
		public void RaiseValidating(object sender, CancelEventArgs e) {
			if(Validating != null) Validating(sender, e);
		}
		[Browsable(false)]
		public event EventHandler DoubleClick;
		public void RaiseDoubleClick(object sender, EventArgs e) {
			if(DoubleClick != null) DoubleClick(sender, e);
		}
		[Browsable(false)]
		public event DragEventHandler DragDrop;
		public void RaiseDragDrop(object sender, DragEventArgs e) {
			if(DragDrop != null) DragDrop(sender, e);
		}
		[Browsable(false)]
		public event DragEventHandler DragEnter;
		public void RaiseDragEnter(object sender, DragEventArgs e) {
			if(DragEnter != null) DragEnter(sender, e);
		}
		[Browsable(false)]
		public event EventHandler DragLeave;
		public void RaiseDragLeave(object sender, EventArgs e) {
			if(DragLeave != null) DragLeave(sender, e);
		}
		[Browsable(false)]
		public event DragEventHandler DragOver;
		public void RaiseDragOver(object sender, DragEventArgs e) {
			if(DragOver != null) DragOver(sender, e);
		}
		[Browsable(false)]
		public event EventHandler Enter;
		public void RaiseEnter(object sender, EventArgs e) {
			if(Enter != null) Enter(sender, e);
		}
		[Browsable(false)]
		public event GiveFeedbackEventHandler GiveFeedback;
		public void RaiseGiveFeedback(object sender, GiveFeedbackEventArgs e) {
			if(GiveFeedback != null) GiveFeedback(sender, e);
		}
		[Browsable(false)]
		public event HelpEventHandler HelpRequested;
		public void RaiseHelpRequested(object sender, HelpEventArgs e) {
			if(HelpRequested != null) HelpRequested(sender, e);
		}
		[Browsable(false)]
		public event KeyEventHandler KeyDown;
		public void RaiseKeyDown(object sender, KeyEventArgs e) {
			if(KeyDown != null) KeyDown(sender, e);
		}
		[Browsable(false)]
		public event KeyPressEventHandler KeyPress;
		public void RaiseKeyPress(object sender, KeyPressEventArgs e) {
			if(KeyPress != null) KeyPress(sender, e);
		}
		[Browsable(false)]
		public event KeyEventHandler KeyUp;
		public void RaiseKeyUp(object sender, KeyEventArgs e) {
			if(KeyUp != null) KeyUp(sender, e);
		}
		[Browsable(false)]
		public event EventHandler Leave;
		public void RaiseLeave(object sender, EventArgs e) {
			if(Leave != null) Leave(sender, e);
		}
		[Browsable(false)]
		public event MouseEventHandler MouseDown;
		public void RaiseMouseDown(object sender, MouseEventArgs e) {
			if(MouseDown != null) MouseDown(sender, e);
		}
		[Browsable(false)]
		public event EventHandler MouseEnter;
		public void RaiseMouseEnter(object sender, EventArgs e) {
			if(MouseEnter != null) MouseEnter(sender, e);
		}
		[Browsable(false)]
		public event EventHandler MouseHover;
		public void RaiseMouseHover(object sender, EventArgs e) {
			if(MouseHover != null) MouseHover(sender, e);
		}
		[Browsable(false)]
		public event EventHandler MouseLeave;
		public void RaiseMouseLeave(object sender, EventArgs e) {
			if(MouseLeave != null) MouseLeave(sender, e);
		}
		[Browsable(false)]
		public event MouseEventHandler MouseMove;
		public void RaiseMouseMove(object sender, MouseEventArgs e) {
			if(MouseMove != null) MouseMove(sender, e);
		}
		[Browsable(false)]
		public event MouseEventHandler MouseUp;
		public void RaiseMouseUp(object sender, MouseEventArgs e) {
			if(MouseUp != null) MouseUp(sender, e);
		}
		[Browsable(false)]
		public event MouseEventHandler MouseWheel;
		public void RaiseMouseWheel(object sender, MouseEventArgs e) {
			if(MouseWheel != null) MouseWheel(sender, e);
		}
		[Browsable(false)]
		public event QueryContinueDragEventHandler QueryContinueDrag;
		public void RaiseQueryContinueDrag(object sender, QueryContinueDragEventArgs e) {
			if(QueryContinueDrag != null) QueryContinueDrag(sender, e);
		}
		#endregion
		void IDisposable.Dispose() { DisposeCore(); }
		/// <summary>
		/// Removes the relay that InitializeComponent added, so MessageCenter changes no longer
		/// reach Changed.
		/// </summary>
		protected virtual void DisposeCore() {
			this.ChangedCore -= raiseChanged;
		}
		[Browsable(false)]
		public virtual IFormatProvider Format {
			get { return format; }
			// Infers formatType from the provider's type: a DateTimeFormatInfo gives DateTime, a
			// NumberFormatInfo gives Numeric, and any other value, null included, gives None. Only
			// one "Format" change is raised, not a separate "FormatType" one.
			set {
				if(value != format) {
					format = value;
					if(format is DateTimeFormatInfo) { formatType = FormatType.DateTime; }
					else if(format is NumberFormatInfo) { formatType = FormatType.Numeric; }
					else { formatType = FormatType.None; }
					MessageCenter.RaiseChanged(this, "Format");
				}
			}
		}
		internal bool ShouldSerializeCustomFormat() { return shouldSerializeCustomFormat(); }
		protected virtual bool shouldSerializeCustomFormat() { return customFormat != null; }
		[Browsable(false)]
		public virtual IFormatProvider CustomFormat {
			get { return customFormat; }
			set {
				if(value != customFormat) {
					customFormat = value;
					MessageCenter.RaiseChanged(this, "CustomFormat");
				}
			}
		}
		internal bool ShouldSerializeFormat() { return shouldSerializeFormat(); }
		protected virtual bool shouldSerializeFormat() { return format != null; }
		[Localizable(true)]
		public string FormatString {
			get { return formatString; }
			set {
				if(value != FormatString) {
					formatString = value;
					MessageCenter.RaiseChanged(this, "FormatString");
				}
			}
		}
		/// <summary>
		/// True only for a non-null, non-empty string.
		/// </summary>
		internal bool ShouldSerializeFormatString() {
			if(formatString != null && formatString.Length > 0) return true;
			return false;
		}
		/// <summary>
		/// Relays MessageCenter notifications to subscribers of the public Changed event.
		/// </summary>
		void raiseChanged(object sender, PropertiesChangedEventArgs e) { if(Changed != null) Changed(sender, e); }
		/// <summary>
		/// Sets the defaults that the ShouldSerialize methods and DefaultValue attributes compare
		/// against, such as SystemColors.Control for DisabledBackColor and LayerColor. It also
		/// wires the change relay. StyleChanged is attached only after the style's colors are set,
		/// so setting the defaults does not pass through it.
		/// </summary>
		protected virtual void InitializeComponent() {
			xpThemeSupport = XPThemeSupport.Default;
			isRequiredUpdateOnMouseMove = false;
			defaultAlignment = HorzAlignment.Default;
			ChangedCore += raiseChanged;
			contextMenu = null;
			format = null;
			customFormat = null;
			readOnly = false;
			enabled = true;
			borderStyle = new Borders(BorderStyles.Default);
			ClassNameCore = "BaseEdit";
			autoHeight = true;
			disabledBackColor = SystemColors.Control;
			disabledForeColor = SystemColors.ControlDark;
			layerColor = SystemColors.Control;
			allowFocused = false;
			style = new ViewStyle("ControlStyle", ClassName);
			style.ForeColor = SystemColors.WindowText;
			style.BackColor = SystemColors.Window;
			style.Changed += StyleChanged;
		}
		public virtual bool IsNeededKey(KeyEventArgs e) { return false; }
		/// <summary>
		/// Copies the controller's settings through the public setters, so each one raises its own
		/// named change. The copies are bracketed by BeginUpdate/EndUpdate. With no Style or no
		/// controller nothing is copied.
		/// </summary>
		protected virtual void SyncStyleController() {
			if(Style == null || StyleController == null) return;
			BeginUpdate();
			Style.BackColor = StyleController.BackColor;
			Style.ForeColor = StyleController.ForeColor;
			Style.Font = StyleController.Font;
			BorderStyle = StyleController.BorderStyle;
			XPThemeSupport = StyleController.XPThemeSupport;
			DisabledBackColor = StyleController.DisabledBackColor;
			DisabledForeColor = StyleController.DisabledForeColor;
			LayerColor = StyleController.LayerColor;
			EndUpdate();
		}
		private void StyleControllerChanged(object sender, PropertiesChangedEventArgs e) { SyncStyleController(); }
		internal bool ShouldSerializeStyleController() { return StyleController != null; }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public StyleController StyleController {
			get { return styleController; }
			// The Changed handler moves from the old controller to the new one, and the new
			// controller's values are pushed in at once. Setting null only detaches and keeps the
			// values already copied.
			set {
				if(styleController != value) {
					BeginUpdate();
					if(styleController != null) styleController.Changed -= StyleControllerChanged;
					styleController = value;
					if(styleController != null) {
						styleController.Changed += StyleControllerChanged;
						SyncStyleController();
					}
					MessageCenter.RaiseChanged(this, "StyleController");
					EndUpdate();
				}
			}
		}
		/// <summary>
		/// Covers both menu kinds, so one check decides whether either menu is written.
		/// </summary>
		internal bool ShouldSerializeContextMenu() { return ContextMenuStrip != null || ContextMenu != null; }
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual ContextMenu ContextMenu {
			get { return contextMenu; }
			set {
				if(contextMenu == null || !contextMenu.Equals(value)) {
					contextMenu = value;
					MessageCenter.RaiseChanged(this, "ContextMenu");
				}
			}
		}
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual ContextMenuStrip ContextMenuStrip {
			get { return contextMenuStrip; }
			set {
				if(contextMenuStrip == null || !contextMenuStrip.Equals(value)) {
					contextMenuStrip = value;
					// Reports under the same "ContextMenu" name as the ContextMenu property.
					MessageCenter.RaiseChanged(this, "ContextMenu");
				}
			}
		}
		[DefaultValue(XPThemeSupport.Default), Localizable(true)]
		public XPThemeSupport XPThemeSupport {
			get { return xpThemeSupport; }
			set {
				if(xpThemeSupport != value) {
					xpThemeSupport = value;
					MessageCenter.RaiseChanged(this, "XPThemeSupport");
				}
			}
		}
		[DefaultValue(true), Localizable(true)]
		public virtual bool Enabled {
			get { return enabled; }
			set {
				if(enabled != value) {
					enabled = value;
					MessageCenter.RaiseChanged(this, "Enabled");
				}
			}
		}
		[DefaultValue(true), Localizable(true)]
		public virtual bool AllowFocused {
			get { return allowFocused; }
			set {
				if(allowFocused != value) {
					allowFocused = value;
					MessageCenter.RaiseChanged(this, "AllowFocused");
				}
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ClassName { get { return ClassNameCore;} }
		[DefaultValue(true), Localizable(true)]
		public virtual bool AutoHeight {
			get { return autoHeight; }
			set {
				if(autoHeight != value) {
					autoHeight = value;
					MessageCenter.RaiseChanged(this, "AutoHeight");
				}
			}
		}
		/// <summary>
		/// Raised with the style object as sender, not this editor.
		/// </summary>
		protected virtual void StyleChanged(object sender, EventArgs e) {
			isStyleModified = true;
			MessageCenter.RaiseChanged(sender, "Style");
		}
		public void RaiseValueChanged(object sender) { if(ValueChanged != null) ValueChanged(sender, EventArgs.Empty); }
		public void RaiseValueChanging(object sender, ChangingEventArgs e) { if(ValueChanging != null) ValueChanging(sender, e); }
		/// <summary>
		/// These three forward to MessageCenter. Each BeginUpdate here is paired with EndUpdate,
		/// including inside try/finally in Assign.
		/// </summary>
		public void BeginUpdate() { MessageCenter.BeginUpdate(); }
		public void CancelUpdate() { MessageCenter.CancelUpdate(); }
		public void EndUpdate() { MessageCenter.EndUpdate(); }
		/// <summary>
		/// Assigning to itself returns false without changes. Any exception from AssignCore, for
		/// example a null sample, is caught and discarded, EndUpdate still runs, and false is
		/// returned.
		/// </summary>
		public bool Assign(PersistentBaseEdit sample) {
			if(sample == this) return false;
			bool res = false;
			BeginUpdate();
			try {
				res = AssignCore(sample);
			}
			catch { }
			finally { EndUpdate(); }
			return res;
		}
		/// <summary>
		/// Most fields are copied directly, so no per-property change is raised for them.
		/// StyleController goes through its setter after Style.AssignTo, so an attached
		/// controller's colors override the copied style. Event delegates are copied as well, so
		/// the sample's handlers also fire for this instance. Changed and id are not copied.
		/// </summary>
		protected virtual bool AssignCore(PersistentBaseEdit sample) {
			if(sample == this) return false;
			readOnly = sample.readOnly;
			enabled = sample.enabled;
			format = sample.format;
			customFormat = sample.customFormat;
			formatString = sample.formatString;
			borderStyle.Value = sample.borderStyle.Value;
			sample.Style.AssignTo(Style);
			StyleController = sample.StyleController;
			autoHeight = sample.autoHeight;
			xpThemeSupport = sample.xpThemeSupport;
			disabledBackColor = sample.disabledBackColor;
			disabledForeColor = sample.disabledForeColor;
			layerColor = sample.layerColor;
			formatType = sample.formatType;
			contextMenu = sample.ContextMenu;
			contextMenuStrip = sample.ContextMenuStrip;
			DoubleClick = sample.DoubleClick;
			DragDrop = sample.DragDrop;
			DragEnter = sample.DragEnter;
			DragLeave = sample.DragLeave;
			DragOver = sample.DragOver;
			Enter = sample.Enter;
			GiveFeedback = sample.GiveFeedback;
			HelpRequested = sample.HelpRequested;
			KeyDown = sample.KeyDown;
			KeyPress = sample.KeyPress;
			KeyUp = sample.KeyUp;
			Leave = sample.Leave;
			MouseDown = sample.MouseDown;
			MouseEnter = sample.MouseEnter;
			MouseHover = sample.MouseHover;
			MouseLeave = sample.MouseLeave;
			MouseMove = sample.MouseMove;
			MouseUp = sample.MouseUp;
			MouseWheel = sample.MouseWheel;
			QueryContinueDrag = sample.QueryContinueDrag;
			ValueChanged = sample.ValueChanged;
			ValueChanging = sample.ValueChanging;
			Click = sample.Click;
			Validating = sample.Validating;
			QueryXPThemeSupport = sample.QueryXPThemeSupport;
			return true;
		}
		internal bool ShouldSerializeStyle() { return isStyleModified; }
		/// <summary>
		/// These defaults match the values set in InitializeComponent, so an untouched instance
		/// serializes none of them.
		/// </summary>
		internal bool ShouldSerializeDisabledBackColor() { return DisabledBackColor != SystemColors.Control; }
		public Color DisabledBackColor {
			get { return disabledBackColor; }
			set {
				if(disabledBackColor != value) {
					disabledBackColor = value;
					MessageCenter.RaiseChanged(this, "DisabledBackColor");
				}
			}
		}
		internal bool ShouldSerializeDisabledForeColor() { return DisabledForeColor != SystemColors.ControlDark; }
		public Color DisabledForeColor {
			get { return disabledForeColor; }
			set {
				if(disabledForeColor != value) {
					disabledForeColor = value;
					MessageCenter.RaiseChanged(this, "DisabledForeColor");
				}
			}
		}
		internal bool ShouldSerializeLayerColor() { return LayerColor != SystemColors.Control; }
		public Color LayerColor {
			get { return layerColor; }
			set {
				if(layerColor != value) {
					layerColor = value;
					MessageCenter.RaiseChanged(this, "LayerColor");
				}
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), TypeConverter(typeof(ExpandableObjectConverter))]
		public ViewStyle Style {
			get { return style; }
			set {
				// A null value is ignored. The Changed handler moves to the new style, and then
				// the controller is re-synced so its values override the new style's. Finally
				// StyleChanged marks the style modified and raises "Style".
				if(style != value && value != null) {
					BeginUpdate();
					if(style != null) style.Changed -= StyleChanged;
					style = value;
					if(style != null) style.Changed += StyleChanged;
					SyncStyleController();
					StyleChanged(style, EventArgs.Empty);
					EndUpdate();
				}
			}
		}
		[DefaultValue(BorderSide.All), Editor("DevExpress.Utils.Editors.AttributesEditor, DevExpress.Utils", typeof(System.Drawing.Design.UITypeEditor)), Localizable(true)]
		public BorderSide BorderSides {
			get { return BorderStyleTranslated.Sides; }
			// Writes the sides to both border objects, so BorderStyleTranslated reports the same
			// sides whichever one it returns. The setter always raises a change, even when the
			// value is the same.
			set {
				borderStyle.Sides = value;
				borderDefault.Sides = value;
				MessageCenter.RaiseChanged(this, "BorderSides");
			}
		}
		[DefaultValue(BorderStyles.Default), Localizable(true)]
		public virtual BorderStyles BorderStyle {
			get { return borderStyle == null ? BorderStyles.Default : borderStyle.Value; }
			set {
				if(borderStyle.Value != value) {
					borderStyle.Value = value;
					MessageCenter.RaiseChanged(this, "BorderStyle");
				}
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Borders BorderStyleTranslated { get { return borderStyle.Value == BorderStyles.Default ? borderDefault : borderStyle; } }
		[DefaultValue(false), Localizable(true)]
		public virtual bool ReadOnly {
			get { return readOnly;}
			set{
				if(readOnly !=value){
					readOnly = value;
					MessageCenter.RaiseChanged(this, "ReadOnly");
				}
			}
		}
		/// <summary>
		/// Each public Create method below calls its protected virtual Core counterpart, so
		/// subclasses supply their own repository item, painter, view info and editor.
		/// </summary>
		protected virtual RepositoryItem CreateRepositoryItemCore() { return new RepositoryItem(this); }
		protected virtual XtraEditors.Painters.PainterBaseEdit CreatePainterCore() { return new PainterBaseEdit(); }
		protected virtual ViewInfo.BaseEditViewInfo CreateViewInfoCore() { return new ViewInfo.BaseEditViewInfo(this); }
		protected virtual BaseEdit CreateEditorCore() { return new BaseEdit(this); }
		public RepositoryItem CreateRepositoryItem() { return CreateRepositoryItemCore(); }
		public BaseEdit CreateEditor() { return CreateEditorCore(); }
		public ViewInfo.BaseEditViewInfo CreateViewInfo() { return CreateViewInfoCore(); }
		public PainterBaseEdit CreatePainter() { return CreatePainterCore(); }
		public enum CompareResult { None, Partial, Exactly };
		/// <summary>
		/// Compares against GetDisplayText(val). For a display text of "Apple", "Apple" gives
		/// Exactly, "App" gives Partial, and "pple" gives None. A null val displays as an empty
		/// string.
		/// </summary>
		public CompareResult CompareStringWithEditvalue(string str, object val) {
			string dispStr = GetDisplayText(val);
			CompareResult rslt = CompareResult.None;
			if(dispStr == str) 
				rslt = CompareResult.Exactly;
			else if(dispStr.StartsWith(str)) 
				rslt = CompareResult.Partial;
			return rslt;
		}
		public string GetDisplayText(object val) { return GetDisplayText(val, Format, CustomFormat, FormatString); }
		public string GetDisplayText(object val, IFormatProvider format, IFormatProvider customFormat, string formatString) {
			return GetDisplayTextCore(val, format, customFormat, formatString);
		}
		/// <summary>
		/// Builds a composite format such as "{0:N2}", or "{0}" when formatString is empty, and
		/// applies it with CustomFormat or else Format. For example, 3.5 with "N2" and a number
		/// format info gives "3.50" in a culture that uses "." as the decimal separator. When both
		/// providers are null, val.ToString() is used and formatString is ignored.
		/// </summary>
		protected virtual string GetDisplayTextCore(object val, IFormatProvider format, IFormatProvider customFormat, string formatString) {
			if(val == null) return string.Empty;
			IFormatProvider formatProvider = null;
			string res = "{0" + (formatString != null && formatString.Length > 0 ? ":" + formatString : string.Empty) + "}";
			if(customFormat != null) {
				formatProvider = customFormat;
			}
			else {
				formatProvider = format;
			}
			if(formatProvider != null) {
				res = string.Format(formatProvider, res, val);
			}
			else {
				res = val.ToString();
			}
			return res;
		}
		protected virtual void LocalizatorChanged(object sender, EventArgs e) {
			raiseChanged(this, EventArgs.Empty as PropertiesChangedEventArgs);
		}
		/// <summary>
		/// MessageCenter is created before BeginUpdate and InitializeComponent because both use it.
		/// isStyleModified is cleared afterward so that a newly built instance does not serialize
		/// its default style.
		/// </summary>
		public PersistentBaseEdit() {
			this.MessageCenter = new XtraMessageCenter();
			BeginUpdate();
			id = idCounter;
			idCounter++;
			InitializeComponent();
			LocalizatorChanged(null, EventArgs.Empty);
			isStyleModified = false;
			EndUpdate();
		}
	}
	#endregion
}
