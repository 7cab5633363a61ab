/*
 * Implements a Windows Forms editor control that holds an edit value, draws through a painter and
 * view-info pair, and passes most of its public events through to a PersistentBaseEdit settings
 * object. The constructor runs InitializeComponent, which creates that settings object, subscribes
 * to its change notifications and asks it for the painter and view info. Mouse, focus, resize and
 * settings changes all end in RefreshViewInfo, which recalculates the view info, may adjust
 * Height, and invalidates all or part of the control so that OnPaint can draw it. A value change
 * runs SetEditValueCore, which raises a cancellable changing event, stores the value, raises the
 * changed events and marks the control modified. BeginInit and EndInit hold the settings object in
 * update mode and suppress refreshes until initialization ends.
 */
using System;
using DevExpress.Utils;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;


using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Painters;
using DevExpress.XtraEditors.Localization;

namespace DevExpress.XtraEditors {
	/// <summary>
	/// Hidden from the toolbox. Settings, appearance and event subscriptions live on the Properties
	/// object, and this control mainly feeds input into it and redraws from it.
	/// </summary>
	[ToolboxItem(false)]
	public class BaseEdit : Control, ISupportInitialize {
		/// <summary>
		/// Exists only between handle creation and destruction. CheckAutoHeight measures with it,
		/// so before a handle exists the auto height step keeps the current Height.
		/// </summary>
		protected Graphics innerGraphics = null;
		/// <summary>
		/// Each constructed edit copies the current count into id and then increments it, so the
		/// first edit gets 0.
		/// </summary>
		static int idCounter = default(int);
		int id;
		protected InplaceType inplaceType;
		/// <summary>
		/// Counts left-button releases in one click sequence. OnMouseDown resets it when a new
		/// sequence starts, and OnMouseUp resets it after the second click.
		/// </summary>
		protected int mouseClicks;
		/// <summary>
		/// Environment.TickCount when the current click sequence started. It is not updated on a
		/// mouse-down that continues a sequence.
		/// </summary>
		long lastMouseDownTime;
		/// <summary>
		/// When true, OnMouseDown does not capture the mouse.
		/// </summary>
		protected bool noMouseCapture;
		/// <summary>
		/// True only while SendMouse runs, so RefreshViewInfo keeps the simulated button state even
		/// for an unfocused standalone edit.
		/// </summary>
		protected bool defectiveMouse;
		protected object editValue;
		/// <summary>
		/// Keyed by key code. It is consulted only for edits that are not standalone.
		/// </summary>
		protected Hashtable neededKeys;
		/// <summary>
		/// True between BeginInit and EndInit. PropertiesChanged ignores all notifications while it
		/// is set.
		/// </summary>
		bool initInProgress;
		protected PersistentBaseEdit PropertiesCore;
		protected PainterBaseEdit painter;
		protected BaseEditViewInfo viewInfo;
		bool isModified;
		PersistentBaseEdit parentPersistent;
		/// <summary>
		/// Baseline for OldEditValue. A successful EditValue assignment, validation, and the first
		/// accepted change after construction or Reset all overwrite it.
		/// </summary>
		protected object oldEditValueCore;
		protected int beginInitCount;
		IPopupServiceControl serviceObject;
		/// <summary>
		/// Plain storage. Nothing else in this class reads it.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IPopupServiceControl ServiceObject {
			get { return serviceObject; }
			set { serviceObject = value; }
		}
		/// <summary>
		/// Detaches PropertiesChanged before disposing Properties, so notifications raised during
		/// that disposal no longer reach this edit.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				Properties.BeginUpdate();
				Properties.iChanged -= new PropertiesChangedEventHandler(PropertiesChanged);
				((IDisposable)Properties).Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Creates the measuring Graphics first, so the refresh that follows can apply auto height.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated(e);
			innerGraphics = CreateGraphics();
			RefreshViewInfo();
		}
		protected override void OnHandleDestroyed(EventArgs e) {
			base.OnHandleDestroyed(e);
			innerGraphics.Dispose();
			innerGraphics = null;
		}
		/// <summary>
		/// The menus are stored on Properties. OnMouseDown reads them back through these properties
		/// on a right click.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ContextMenu ContextMenu {
			get { return Properties.ContextMenu; }
			set { Properties.ContextMenu = value; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ContextMenuStrip ContextMenuStrip {
			get { return Properties.ContextMenuStrip; }
			set { Properties.ContextMenuStrip = value; }
		}
		protected virtual void Clicks(MouseEventArgs e) {
		}
		/// <summary>
		/// Calls Clicks only when this release falls inside the time and distance limits measured
		/// from the sequence start and the last mouse-down position.
		/// </summary>
		void clicks(int clicks) {
			Point mousePos = PointToClient(Control.MousePosition);
			bool isMultiClick;
			// The time limit is DoubleClickTime/2 for the first click and the full DoubleClickTime
			// from the second on. With 500 ms: press at 0 and release at 200 gives Clicks(1),
			// press at 300 and release at 400 gives Clicks(2), but a first release at 300 gives
			// nothing. The elapsed time is cast to int.
			if((int)(Environment.TickCount - lastMouseDownTime) <= SystemInformation.DoubleClickTime / (3 - Math.Min(clicks, 2)) && Math.Abs(mousePos.X - lastMouseDownPosition.X) < SystemInformation.DoubleClickSize.Width)
				isMultiClick = Math.Abs(mousePos.Y - lastMouseDownPosition.Y) < SystemInformation.DoubleClickSize.Height;
			else
				isMultiClick = false;
			if(isMultiClick) Clicks(new MouseEventArgs(Control.MouseButtons, clicks, mousePos.X, mousePos.Y, 0));
		}
		/// <summary>
		/// The next EditValue assignment or accepted change becomes the OldEditValue baseline.
		/// </summary>
		public virtual void Reset() {
			oldEditValueNotInitialized = true;
		}
		public virtual void SelectAll() {
		}
		/// <summary>
		/// These events hide the Control events of the same name. Handlers are stored on Properties
		/// and fired by the matching On... overrides below through Properties.Raise.... If
		/// Properties is null, the subscription is dropped without notice.
		/// </summary>
		public event ChangingEventHandler ValueChanging {
			add { if(Properties != null) Properties.ValueChanging += value; }
			remove { if(Properties != null) Properties.ValueChanging -= value; }
		}
		public event EventHandler ValueChanged {
			add { if(Properties != null) Properties.ValueChanged += value; }
			remove { if(Properties != null) Properties.ValueChanged -= value; }
		}
		public event EventHandler Click {
			add { if(Properties != null) Properties.Click += value; }
			remove { if(Properties != null) Properties.Click -= value; }
		}
		/// <summary>
		/// The old value is snapshotted after the Validating handlers run, even when they set
		/// Cancel.
		/// </summary>
		protected virtual void OnValidatingCore(CancelEventArgs e) {
			Properties.RaiseValidating(this, e);
			oldEditValueCore = EditValue;
		}
		/// <summary>
		/// Only standalone edits validate here. Other edits reach the same core through DoValidate.
		/// </summary>
		protected override void OnValidating(CancelEventArgs e) {
			base.OnValidating(e);
			if(InplaceType == InplaceType.Standalone) OnValidatingCore(e);
		}
		public event CancelEventHandler Validating {
			add { if(Properties != null) Properties.Validating += value; }
			remove { if(Properties != null) Properties.Validating -= value; }
		}
		public event EventHandler DoubleClick {
			add { if(Properties != null) Properties.DoubleClick += value; }
			remove { if(Properties != null) Properties.DoubleClick -= value; }
		}
		public event DragEventHandler DragDrop {
			add { if(Properties != null) Properties.DragDrop += value; }
			remove { if(Properties != null) Properties.DragDrop -= value; }
		}
		public event DragEventHandler DragEnter {
			add { if(Properties != null) Properties.DragEnter += value; }
			remove { if(Properties != null) Properties.DragEnter -= value; }
		}
		public event EventHandler DragLeave {
			add { if(Properties != null) Properties.DragLeave += value; }
			remove { if(Properties != null) Properties.DragLeave -= value; }
		}
		public event DragEventHandler DragOver {
			add { if(Properties != null) Properties.DragOver += value; }
			remove { if(Properties != null) Properties.DragOver -= value; }
		}
		public event EventHandler Enter {
			add { if(Properties != null) Properties.Enter += value; }
			remove { if(Properties != null) Properties.Enter -= value; }
		}
		public event GiveFeedbackEventHandler GiveFeedback {
			add { if(Properties != null) Properties.GiveFeedback += value; }
			remove { if(Properties != null) Properties.GiveFeedback -= value; }
		}
		public event HelpEventHandler HelpRequested {
			add { if(Properties != null) Properties.HelpRequested += value; }
			remove { if(Properties != null) Properties.HelpRequested -= value; }
		}
		public event KeyEventHandler KeyDown {
			add { if(Properties != null) Properties.KeyDown += value; }
			remove { if(Properties != null) Properties.KeyDown -= value; }
		}
		public event KeyPressEventHandler KeyPress {
			add { if(Properties != null) Properties.KeyPress += value; }
			remove { if(Properties != null) Properties.KeyPress -= value; }
		}
		public event KeyEventHandler KeyUp {
			add { if(Properties != null) Properties.KeyUp += value; }
			remove { if(Properties != null) Properties.KeyUp -= value; }
		}
		public event EventHandler Leave {
			add { if(Properties != null) Properties.Leave += value; }
			remove { if(Properties != null) Properties.Leave -= value; }
		}
		public event MouseEventHandler MouseDown {
			add { if(Properties != null) Properties.MouseDown += value; }
			remove { if(Properties != null) Properties.MouseDown -= value; }
		}
		public event EventHandler MouseEnter {
			add { if(Properties != null) Properties.MouseEnter += value; }
			remove { if(Properties != null) Properties.MouseEnter -= value; }
		}
		public event EventHandler MouseHover {
			add { if(Properties != null) Properties.MouseHover += value; }
			remove { if(Properties != null) Properties.MouseHover -= value; }
		}
		public event EventHandler MouseLeave {
			add { if(Properties != null) Properties.MouseLeave += value; }
			remove { if(Properties != null) Properties.MouseLeave -= value; }
		}
		public event MouseEventHandler MouseMove {
			add { if(Properties != null) Properties.MouseMove += value; }
			remove { if(Properties != null) Properties.MouseMove -= value; }
		}
		public event MouseEventHandler MouseUp {
			add { if(Properties != null) Properties.MouseUp += value; }
			remove { if(Properties != null) Properties.MouseUp -= value; }
		}
		public event MouseEventHandler MouseWheel {
			add { if(Properties != null) Properties.MouseWheel += value; }
			remove { if(Properties != null) Properties.MouseWheel -= value; }
		}
		public event QueryContinueDragEventHandler QueryContinueDrag {
			add { if(Properties != null) Properties.QueryContinueDrag += value; }
			remove { if(Properties != null) Properties.QueryContinueDrag -= value; }
		}
		/// <summary>
		/// Returns true when a handler cancelled validation. An unmodified edit returns false
		/// without raising Validating. IsModified is left unchanged either way.
		/// </summary>
		public virtual bool DoValidate() {
			if(IsModified) {
				CancelEventArgs args = new CancelEventArgs();
				OnValidatingCore(args);
				return args.Cancel;
			}
			return false;
		}
		public event EventHandler Modified;
		/// <summary>
		/// This hides Control.Enabled rather than overriding it. It reads Properties.Enabled when
		/// Properties exists, and the setter writes both. PropertiesChanged copies an "Enabled"
		/// change back through here.
		/// </summary>
		public bool Enabled {
			get {
				if(Properties != null) return Properties.Enabled;
				return base.Enabled;
			}
			set {
				if(Properties != null) Properties.Enabled = value;
				base.Enabled = value;
			}
		}
		/// <summary>
		/// Overridden only to hide it from the property grid and from code serialization. The same
		/// applies to Font, ForeColor and BackgroundImage below.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BackColor {
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Font Font {
			get { return base.Font; }
			set { base.Font = value; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color ForeColor {
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Image BackgroundImage {
			get { return base.BackgroundImage; }
			set { base.BackgroundImage = value; }
		}
		/// <summary>
		/// Null unless EditValue is data-bound.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BindingManagerBase BindingManager {
			get {
				if(DataBindings["EditValue"] == null) return null;
				return DataBindings["EditValue"].BindingManagerBase;
			}
		}
		[Bindable(false)]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text {
			get { return GetDisplayText(); }
			set { EditValue = ConvertDisplayTextToEditValue(value); }
		}
		protected virtual void RaiseEditValueChanged() {
			if(EditValueChanged != null) EditValueChanged(this, EventArgs.Empty);
		}
		[Browsable(false)]
		public event EventHandler EditValueChanged;
		[Bindable(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object EditValue {
			get { return EditValueCore; }
			set {
				if(EditValueCore != value) {
					EditValueCore = value;
					oldEditValueCore = EditValueCore;
				}
				if(oldEditValueNotInitialized) {
					oldEditValueCore = EditValueCore;
					oldEditValueNotInitialized = false;
				}
			}
		}
		[Bindable(false)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object EditValueCore {
			get { return editValue; }
			set { SetEditValueCore(value, true); }
		}
		/// <summary>
		/// Does nothing when both values are null or Equals finds them equal. A changing handler
		/// may cancel or replace NewValue, and the replacement is what gets stored. With
		/// raiseEvents false no events fire, but IsModified is still set. Modified fires after
		/// ValueChanged. Returns the value now held.
		/// </summary>
		protected object SetEditValueCore(object newVal, bool raiseEvents) {
			if(editValue != null || newVal != null) {
				if(editValue == null || !editValue.Equals(newVal)) {
					ChangingEventArgs args = new ChangingEventArgs(newVal, false);
					if(raiseEvents) RaiseValueChanging(args);
					if(!args.Cancel) {
						editValue = args.NewValue;
						if(oldEditValueNotInitialized) {
							oldEditValueCore = EditValue;
							oldEditValueNotInitialized = false;
						}
						if(raiseEvents) RaiseValueChanged();
						IsModified = true;
					}
				}
			}
			return EditValueCore;
		}
		/// <summary>
		/// CustomFormat wins over Format. The provider only selects the target type:
		/// NumberFormatInfo gives decimal, DateTimeFormatInfo gives DateTime, and parsing uses the
		/// current culture. With a number format, "12.5" becomes 12.5m, while "abc" fails and stays
		/// the string "abc". Any other provider returns the string unchanged.
		/// </summary>
		protected virtual object ConvertDisplayTextToEditValue(string str) {
			IFormatProvider provider = null;
			object result = str;
			if(Properties.CustomFormat != null) provider = Properties.CustomFormat;
			else provider = Properties.Format;
			if(provider is System.Globalization.NumberFormatInfo) {
				try {
					result = Convert.ToDecimal(str);
				} catch {
				}
			} else if(provider is System.Globalization.DateTimeFormatInfo) {
				try {
					result = Convert.ToDateTime(str);
				} catch {
				}
			}
			return result;
		}
		/// <summary>
		/// Simulates a single-click mouse-down at a client point. No matching mouse-up is sent, so
		/// capture set here stays until a real release.
		/// </summary>
		public void SendMouse(Point mousePos, MouseButtons buttons) {
			MouseEventArgs args = new MouseEventArgs(buttons, 1, mousePos.X, mousePos.Y, 0);
			defectiveMouse = true;
			OnMouseDown(args);
			defectiveMouse = false;
		}
		public virtual void SendKeyUp(KeyEventArgs e) {
			OnKeyUp(e);
		}
		public virtual void SendKey(KeyEventArgs e) {
			OnKeyDown(e);
		}
		public virtual void SendKey(KeyPressEventArgs e) {
			OnKeyPress(e);
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsModified {
			get { return isModified; }
			set {
				if(isModified != value) {
					isModified = value;
					if(isModified && Modified != null) Modified(this, new EventArgs());
				}
			}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object OldEditValue {
			get { return oldEditValueCore; }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsFocused {
			get { return ContainsFocus; }
		}
		/// <summary>
		/// Answers from the view info's most recent Calc.
		/// </summary>
		public ObjectType HitTestInfo(int x, int y) {
			return viewInfo.HitTestInfo(x, y);
		}
		public ObjectType HitTestInfo(Point pt) {
			return HitTestInfo(pt.X, pt.Y);
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public InplaceType InplaceType {
			get { return inplaceType; }
			set {
				if(inplaceType != value) inplaceType = value;
			}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsNeedFocus {
			get { return false; }
		}
		protected virtual void BeginInitCore() {
			beginInitCount++;
		}
		protected virtual void EndInitCore() {
		}
		/// <summary>
		/// The "Init" notice goes out while Properties is in update mode, and PropertiesChanged
		/// ignores it because initInProgress is already set.
		/// </summary>
		public void BeginInit() {
			initInProgress = true;
			if(Properties != null) {
				Properties.BeginUpdate();
				Properties.MessageCenter.RaiseChanged(this, "Init");
			}
			BeginInitCore();
		}
		/// <summary>
		/// initInProgress is cleared before Properties.EndUpdate, so any notification EndUpdate
		/// raises is handled normally. A message list holding only "EndUpdate" is still skipped.
		/// </summary>
		public void EndInit() {
			EndInitCore();
			initInProgress = false;
			if(Properties != null) Properties.EndUpdate();
		}
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Appearance")]
		public PersistentBaseEdit Properties {
			get { return PropertiesCore; }
			// The new value is not checked for null. Other handlers on the previous object stay there,
			// while iChanged is moved to the new one. A first assignment, made by CreateProperties
			// during construction, subscribes nothing: InitializeComponent does that afterwards.
			set {
				PersistentBaseEdit old = PropertiesCore;
				if(old != null) old.iChanged -= new PropertiesChangedEventHandler(PropertiesChanged);
				PropertiesCore = value;
				if(old != null) PropertiesCore.iChanged += new PropertiesChangedEventHandler(PropertiesChanged);
				PropertiesCore.MessageCenter.RaiseChanged(this, "Itself");
			}
		}
		protected virtual void RaiseLostFocus(EventArgs e) {
			OnLostFocus(e);
		}
		protected virtual void RaiseKeyPress(KeyPressEventArgs e) {
			OnKeyPress(e);
		}
		protected virtual void RaiseKeyDown(KeyEventArgs e) {
			OnKeyDown(e);
		}
		/// <summary>
		/// The edit updates itself first (EditValueChanged, view info sync, repaint), and then the
		/// ValueChanged handlers on Properties run.
		/// </summary>
		protected virtual void RaiseValueChanged() {
			OnValueChanged();
			Properties.RaiseValueChanged(this);
		}
		/// <summary>
		/// Properties handlers run after the edit's own hook and can set Cancel or change NewValue,
		/// which SetEditValueCore reads afterwards.
		/// </summary>
		protected virtual void RaiseValueChanging(ChangingEventArgs e) {
			OnValueChanging(e);
			Properties.RaiseValueChanging(this, e);
		}
		protected virtual void SyncEditValueToViewInfo() {
			viewInfo.EditValue = EditValue;
		}
		protected virtual void OnValueChanging(ChangingEventArgs e) {
		}
		/// <summary>
		/// Refreshes without comparing, so the whole control is invalidated.
		/// </summary>
		protected virtual void OnValueChanged() {
			RaiseEditValueChanged();
			SyncEditValueToViewInfo();
			RefreshViewInfo(false);
		}
		/// <summary>
		/// Returns the current Height when there is no Graphics. RefreshViewInfo passes false and
		/// sets Height itself, after recalculating the layout with the new height.
		/// </summary>
		protected int CheckAutoHeight(bool setHeight) {
			int minHeight = Height;
			if(innerGraphics != null) {
				minHeight = viewInfo.CalcMinHeight(innerGraphics);
				if(Height != minHeight && setHeight) Height = minHeight;
			}
			return minHeight;
		}
		/// <summary>
		/// A notice with messages, such as ["Enabled"], copies Enabled and redraws the whole
		/// control. A notice with no messages refreshes with comparison and redraws only what
		/// changed.
		/// </summary>
		protected virtual void PropertiesChanged(object sender, PropertiesChangedEventArgs e) {
			if(initInProgress || (e.Messages.Count == 1 && e.Messages[0].Name == "EndUpdate")) return;
			if(e.IsExists("Enabled")) Enabled = Properties.Enabled;
			if(e.Messages.Count > 0) {
				RefreshViewInfo();
				return;
			}
			RefreshViewInfo(true);
		}
		protected virtual void LocalizatorChanged(object sender, EventArgs e) {
		}
		/// <summary>
		/// Assigns the field directly, bypassing the Properties setter. Construction therefore
		/// neither moves iChanged nor raises "Itself". Subclasses override this to supply their own
		/// settings type.
		/// </summary>
		protected virtual void CreateProperties() {
			PropertiesCore = new PersistentBaseEdit();
		}
		protected virtual void SetupDefaultProperties() {
			Properties.AllowFocused = true;
		}
		/// <summary>
		/// Runs from the constructor, so subclass overrides of the virtual calls here execute
		/// before the subclass constructor body. The order matters: Properties must exist before
		/// Assign or the defaults, and viewInfo must exist before RefreshViewInfo. A settings
		/// object passed to the constructor is copied with Assign instead of applying the defaults.
		/// </summary>
		protected virtual void InitializeComponent() {
			LocalizatorChanged(Localizer.Active, EventArgs.Empty);
			inplaceType = InplaceType.Standalone;
			neededKeys = new Hashtable();
			initInProgress = false;
			isModified = false;
			CreateProperties();
			if(parentPersistent != null) Properties.Assign(parentPersistent);
			else SetupDefaultProperties();
			Properties.iChanged += new PropertiesChangedEventHandler(PropertiesChanged);
			Painter = Properties.CreatePainter();
			viewInfo = Properties.CreateViewInfo();
			viewInfo.StartUseRegion();
			RefreshViewInfo();
		}
		protected virtual PainterBaseEdit Painter {
			get { return painter; }
			set { painter = value; }
		}
		protected virtual void ValidatingCore(object sender, CancelEventArgs e) {
		}
		/// <summary>
		/// The resize is reported as an "OnResize" message through Properties' message center
		/// rather than by refreshing directly.
		/// </summary>
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			Properties.MessageCenter.RaiseChanged(this, "OnResize");
		}
		/// <summary>
		/// Locking the shared XPaint type lets only one edit paint at a time. Properties stays in
		/// update mode during Paint and is released with CancelUpdate. A painting exception is
		/// shown in a message box instead of propagating.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) {
			lock(typeof(DevExpress.Utils.Paint.XPaint)) {
				try {
					Properties.BeginUpdate();
					try {
						Painter.Paint(e.Graphics, viewInfo);
					} finally {
						Properties.CancelUpdate();
					}
				} catch(Exception ex) {
					MessageBox.Show("The object cannot be drawn.  Error:\n\n" + ex.ToString());
				}
			}
		}
		/// <summary>
		/// Background erasing is suppressed, and all drawing is left to the painter in OnPaint.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e) {
		}
		protected override void OnSystemColorsChanged(EventArgs e) {
			base.OnSystemColorsChanged(e);
			DevExpress.Utils.WXPaint.Painter.ThemeChanged();
		}
		/// <summary>
		/// The point (-1, -1) lies outside the client area, so the recalculated view info no longer
		/// sees the pointer over any element.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);
			RefreshViewInfo(true, -1, -1, MouseButtons.None);
			Properties.RaiseMouseLeave(this, e);
		}
		protected override void OnMouseEnter(EventArgs e) {
			base.OnMouseEnter(e);
			RefreshViewInfo(true, 0, 0, MouseButtons.None);
			Properties.RaiseMouseEnter(this, e);
		}
		/// <summary>
		/// Every character except tab is treated as input for the edit.
		/// </summary>
		protected override bool IsInputChar(char charCode) {
			if(charCode == '\t') return false;
			return true;
		}
		/// <summary>
		/// Tab is masked from its modifiers, so Shift+Tab also goes to the form. Return and Escape
		/// are left to the form only when pressed without modifiers, so Shift+Return stays input.
		/// </summary>
		protected override bool IsInputKey(Keys keyData) {
			return (keyData & Keys.KeyCode) != Keys.Tab && keyData != Keys.Return && keyData != Keys.Escape;
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			RefreshViewInfo(true, e.X, e.Y, e.Button);
			Properties.RaiseMouseMove(this, e);
		}
		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			RefreshViewInfo(true);
		}
		protected override void OnLostFocus(EventArgs e) {
			base.OnLostFocus(e);
			RefreshViewInfo(true);
		}
		/// <summary>
		/// A new click sequence starts when more than DoubleClickTime has passed since the last
		/// start or the button is not left. Bars edits neither capture the mouse nor take focus
		/// unless IsNeedFocus is true. On a right click, a ContextMenuStrip is preferred over a
		/// ContextMenu, and both open after the MouseDown handlers have run.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e) {
			if(Environment.TickCount - lastMouseDownTime > SystemInformation.DoubleClickTime || e.Button != MouseButtons.Left) {
				lastMouseDownTime = Environment.TickCount;
				mouseClicks = 0;
			}
			lastMouseDownPosition = PointToClient(Control.MousePosition);
			if(!noMouseCapture && InplaceType != InplaceType.Bars) Capture = true;
			base.OnMouseDown(e);
			if(!ContainsFocus) {
				if(IsNeedFocus || InplaceType != InplaceType.Bars) Focus();
			}
			RefreshViewInfo(true, e.X, e.Y, e.Button);
			Properties.RaiseMouseDown(this, e);
			if(e.Button == MouseButtons.Right) {
				if(ContextMenuStrip != null) {
					ContextMenuStrip.Show(this, new Point(e.X, e.Y));
					return;
				}
				if(ContextMenu != null) ContextMenu.Show(this, new Point(e.X, e.Y));
			}
		}
		/// <summary>
		/// Clicks are counted and MouseUp is raised only while focused. After the second click the
		/// count returns to 0, so a third click starts over at 1. Capture is always released.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			if(IsFocused) {
				if(e.Button == MouseButtons.Left) {
					mouseClicks++;
					if(ClientRectangle.Contains(e.X, e.Y)) clicks(mouseClicks);
					if(mouseClicks > 1) mouseClicks = 0;
				}
				RefreshViewInfo(true, e.X, e.Y, MouseButtons.None);
				Properties.RaiseMouseUp(this, e);
			}
			Capture = false;
		}
		protected override void OnClick(EventArgs e) {
			base.OnClick(e);
			Properties.RaiseClick(this, e);
		}
		protected override void OnDoubleClick(EventArgs e) {
			base.OnDoubleClick(e);
			Properties.RaiseDoubleClick(this, e);
		}
		protected override void OnDragDrop(DragEventArgs e) {
			base.OnDragDrop(e);
			Properties.RaiseDragDrop(this, e);
		}
		protected override void OnDragEnter(DragEventArgs e) {
			base.OnDragEnter(e);
			Properties.RaiseDragEnter(this, e);
		}
		protected override void OnDragLeave(EventArgs e) {
			base.OnDragLeave(e);
			Properties.RaiseDragLeave(this, e);
		}
		protected override void OnDragOver(DragEventArgs e) {
			base.OnDragOver(e);
			Properties.RaiseDragOver(this, e);
		}
		protected override void OnEnter(EventArgs e) {
			base.OnEnter(e);
			Properties.RaiseEnter(this, e);
		}
		protected override void OnGiveFeedback(GiveFeedbackEventArgs e) {
			base.OnGiveFeedback(e);
			Properties.RaiseGiveFeedback(this, e);
		}
		protected override void OnHelpRequested(HelpEventArgs e) {
			base.OnHelpRequested(e);
			Properties.RaiseHelpRequested(this, e);
		}
		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown(e);
			Properties.RaiseKeyDown(this, e);
		}
		protected override void OnKeyPress(KeyPressEventArgs e) {
			base.OnKeyPress(e);
			Properties.RaiseKeyPress(this, e);
		}
		protected override void OnKeyUp(KeyEventArgs e) {
			base.OnKeyUp(e);
			Properties.RaiseKeyUp(this, e);
		}
		protected override void OnLeave(EventArgs e) {
			base.OnLeave(e);
			Properties.RaiseLeave(this, e);
		}
		protected override void OnMouseHover(EventArgs e) {
			base.OnMouseHover(e);
			Properties.RaiseMouseHover(this, e);
		}
		protected override void OnMouseWheel(MouseEventArgs e) {
			base.OnMouseWheel(e);
			Properties.RaiseMouseWheel(this, e);
		}
		protected override void OnQueryContinueDrag(QueryContinueDragEventArgs e) {
			base.OnQueryContinueDrag(e);
			Properties.RaiseQueryContinueDrag(this, e);
		}
		protected void RefreshViewInfo() {
			RefreshViewInfo(false);
		}
		/// <summary>
		/// Uses the live pointer position and buttons. Before a handle exists, the position is (0,
		/// 0).
		/// </summary>
		protected void RefreshViewInfo(bool compare) {
			Point mousePos;
			if(IsHandleCreated) mousePos = PointToClient(Control.MousePosition);
			else mousePos = Point.Empty;
			RefreshViewInfo(compare, mousePos.X, mousePos.Y, Control.MouseButtons);
		}
		protected virtual bool CheckResize() { return Properties.AutoHeight; }
		/// <summary>
		/// An unfocused standalone edit ignores pressed buttons unless SendMouse is running. With
		/// compare, a copy of the previous view info is kept. If only part of the control changed
		/// and UpdateRegion is set, just that region is invalidated, and if nothing changed nothing
		/// is. Without compare or without a region, the whole control is invalidated. With auto
		/// height, a mismatched height triggers a second Calc at the minimum height and a Height
		/// change.
		/// </summary>
		protected virtual void RefreshViewInfo(bool compare, int x, int y, MouseButtons mouseButtons) {
			BaseEditViewInfo saveViewInfo = null;
			if(InplaceType == InplaceType.Standalone && !defectiveMouse && !IsFocused) mouseButtons = MouseButtons.None;
			if(compare) {
				saveViewInfo = Properties.CreateViewInfo();
				saveViewInfo.Assign(viewInfo);
			}
			SetupViewInfo();
			viewInfo.Calc(mouseButtons, new Point(x, y), ClientRectangle);
			if(CheckResize()) {
				int minHeight = CheckAutoHeight(false);
				if (minHeight != viewInfo.Bounds.Height) {
					viewInfo.Calc(mouseButtons, new Point(x, y), new Rectangle(ClientRectangle.Location, new Size(Bounds.Width, minHeight)));
					Height = minHeight;
				}
			}
			if(compare && viewInfo.UpdateRegion != null && saveViewInfo != null && !viewInfo.Compare(saveViewInfo)) Invalidate(viewInfo.UpdateRegion);
			else if(!compare || (viewInfo.UpdateRegion == null)) Invalidate();
		}
		/// <summary>
		/// Copies focus, format and style from Properties on every refresh. The focus rectangle is
		/// drawn only when focused and AllowFocused is true. Bars sets AlwaysHotTrack and nothing
		/// resets it. Only standalone edits take Enabled from Properties.
		/// </summary>
		protected virtual void SetupViewInfo() {
			if(viewInfo != null) {
				viewInfo.Focused = this.ContainsFocus;
				viewInfo.DrawFocusRect = viewInfo.Focused && Properties.AllowFocused;
				if(InplaceType == InplaceType.Bars) viewInfo.AlwaysHotTrack = true;
				if(InplaceType == InplaceType.Standalone) viewInfo.Enabled = Properties.Enabled;
				viewInfo.Persistent = Properties;
				viewInfo.Style = Properties.Style;
				viewInfo.Format = Properties.Format;
				viewInfo.CustomFormat = Properties.CustomFormat;
				viewInfo.FormatString = Properties.FormatString;
			}
		}
		/// <summary>
		/// Standalone edits accept every key. Other edits accept only key codes registered in
		/// neededKeys, and modifiers are ignored.
		/// </summary>
		protected virtual bool IsNeededKeyCore(KeyEventArgs e) { 
			if(InplaceType == InplaceType.Standalone) return true;
			return neededKeys != null && neededKeys.ContainsKey(e.KeyCode); 
		}
		public bool IsNeededKey(KeyEventArgs e) { return IsNeededKeyCore(e); }
		protected string GetDisplayText() {
			return Properties.GetDisplayText(EditValue);
		}
		#region AboutInfo
		static BaseEdit() {
		}
		public static void About() {
			DevExpress.Utils.About.AboutSN.Show("XtraEditors", typeof(BaseEdit), new int[] {62, 63} );
		}
		#endregion
		/// <summary>
		/// Starts true, so the first value set becomes the OldEditValue baseline.
		/// </summary>
		bool oldEditValueNotInitialized = true;
		/// <summary>
		/// Updated on every mouse-down, unlike lastMouseDownTime. The distance check in clicks
		/// measures from it.
		/// </summary>
		Point lastMouseDownPosition = Point.Empty;
		/// <summary>
		/// A null persistent, as passed by the parameterless constructor, means the defaults are
		/// applied instead of copying settings.
		/// </summary>
		public BaseEdit(PersistentBaseEdit persistent) {
			this.id = idCounter;
			idCounter ++;
			this.beginInitCount = 0;
			parentPersistent = persistent;
			InitializeComponent();
		}
		public BaseEdit() : this(null) {
		}
		IComponentChangeService changeService = null;
		/// <summary>
		/// GetService resolves through the current site. Handlers are therefore removed from the
		/// old designer's change service before base.Site changes and added to the new one
		/// afterwards, so they are never registered twice. A null site yields no service and no
		/// subscriptions.
		/// </summary>
		public override ISite Site {
			get { return base.Site; }
			set {
				#region remove event handlers
				changeService = (IComponentChangeService)this.GetService(typeof(IComponentChangeService));
				if (changeService != null) {
					changeService.ComponentChanged -= new ComponentChangedEventHandler(OnComponentChanged);
					changeService.ComponentChanging -= new ComponentChangingEventHandler(OnComponentChanging);
					changeService.ComponentAdded -= new ComponentEventHandler(OnComponentAdded);
					changeService.ComponentAdding -= new ComponentEventHandler(OnComponentAdding);
					changeService.ComponentRemoved -= new ComponentEventHandler(OnComponentRemoved);
					changeService.ComponentRemoving -= new ComponentEventHandler(OnComponentRemoving);
					changeService.ComponentRename -= new ComponentRenameEventHandler(OnComponentRename);
				}
				#endregion
				base.Site = value;
				#region add event handlers
				changeService = (IComponentChangeService)this.GetService(typeof(IComponentChangeService));
				if (changeService != null) {
					changeService.ComponentChanged += new ComponentChangedEventHandler(OnComponentChanged);
					changeService.ComponentChanging += new ComponentChangingEventHandler(OnComponentChanging);
					changeService.ComponentAdded += new ComponentEventHandler(OnComponentAdded);
					changeService.ComponentAdding += new ComponentEventHandler(OnComponentAdding);
					changeService.ComponentRemoved += new ComponentEventHandler(OnComponentRemoved);
					changeService.ComponentRemoving += new ComponentEventHandler(OnComponentRemoving);
					changeService.ComponentRename += new ComponentRenameEventHandler(OnComponentRename);
				}
				#endregion
			}
		}
		/// <summary>
		/// Each designer change handler forwards its event name and arguments to OnUserChange.
		/// </summary>
		protected virtual void OnComponentChanged(object sender, ComponentChangedEventArgs ce) {
			OnUserChange("OnComponentChanged", ce);
		}
		protected virtual void OnComponentChanging(object sender, ComponentChangingEventArgs ce) {
			OnUserChange("OnComponentChanging", ce);
		}		
		protected virtual void OnComponentAdded(object sender, ComponentEventArgs ce) {
			OnUserChange("OnComponentAdded", ce);
		}		
		protected virtual void OnComponentAdding(object sender, ComponentEventArgs ce) {
			OnUserChange("OnComponentAdding", ce);
		}		
		protected virtual void OnComponentRemoved(object sender, ComponentEventArgs ce) {
			OnUserChange("OnComponentRemoved", ce);
		}		
		protected virtual void OnComponentRemoving(object sender, ComponentEventArgs ce) {
			OnUserChange("OnComponentRemoving", ce);
		}		
		protected virtual void OnComponentRename(object sender, ComponentRenameEventArgs ce) {
			OnUserChange("OnComponentRename", ce);
		}
		/// <summary>
		/// Empty here. Subclasses override it to react to designer changes.
		/// </summary>
		protected virtual void OnUserChange(string text1, object eventArgs) {
		}		
	}
}
