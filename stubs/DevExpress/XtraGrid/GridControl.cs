// Stand-in, written for this project: the grid control, a real Windows Forms control that hosts a
// main view (and the detail views it opens), binds them to a data source, lays them out over its
// client area, paints them and passes mouse and keyboard input to them. Written from how the
// project's grid code and its callers use it. Not the vendor's code.
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Painters;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid {
	[ToolboxItem(true)]
	public class GridControl : Control, ISupportInitialize {
		// The handle of "no row"; the views use the same value.
		public const int InvalidRowHandle = -999999;

		BaseView mainView, defaultView, keyboardFocusView;
		ArrayList views = new ArrayList();
		GridLevels levelDefaults;
		ViewStyleHashtable styles = new ViewStyleHashtable();
		Hashtable painters = new Hashtable();
		PersistentRepository editorsRepository;
		object dataSource;
		string dataMember = string.Empty;
		XPThemeSupport xpThemeSupport = XPThemeSupport.Default;
		int lockUpdate, initCount;
		bool gridDisposing;
		internal int printIndent = 0;
		internal HorzAlignment currentObjectAlignment = HorzAlignment.Near;
		internal bool HandlingMouseDown, ForceRowVisible;

		public event KeyEventHandler ProcessGridKey;

		public GridControl() {
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
				ControlStyles.DoubleBuffer | ControlStyles.Selectable, true);
			levelDefaults = new GridLevels(this);
			styles.StyleAdded += new EventHandler(OnStyleAdded);
			TabStop = true;
		}

		#region views
		// The view the control shows; a GridView is created for it when none is assigned.
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public BaseView MainView {
			get {
				if(mainView == null && !gridDisposing) MainView = new DevExpress.XtraGrid.Views.Grid.GridView();
				return mainView;
			}
			set {
				if(mainView == value) return;
				if(mainView != null) UnregisterView(mainView);
				mainView = value;
				defaultView = value;
				keyboardFocusView = value;
				if(value != null) {
					if(value.GridControl != this) value.SetGridControl(this);
					RegisterView(value);
					if(dataSource != null) value.DataManager.SetDataSource(dataSource, dataMember, BindingContext, false);
				}
				LayoutViews();
			}
		}
		// The view filling the control: the main view, or a zoomed detail view.
		[Browsable(false)]
		public BaseView DefaultView { get { return defaultView == null ? MainView : defaultView; } }
		// The view that gets the keyboard input.
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BaseView KeyboardFocusView {
			get { return keyboardFocusView == null ? DefaultView : keyboardFocusView; }
			set {
				if(keyboardFocusView == value) return;
				BaseView old = keyboardFocusView;
				keyboardFocusView = value;
				if(old != null && !old.IsDisposingCore) old.OnLostFocusCore();
				if(value != null && Focused) value.OnGotFocusCore();
			}
		}
		// Every view the control owns: the main view and the detail views opened from it.
		[Browsable(false)]
		public ICollection Views { get { return views; } }
		// The views used as templates for the detail levels, by relation name.
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridLevels LevelDefaults { get { return levelDefaults; } }

		public void RegisterView(BaseView view) {
			if(view == null || views.Contains(view)) return;
			if(view.GridControl != this) view.SetGridControl(this);
			views.Add(view);
		}
		internal void UnregisterView(BaseView view) {
			views.Remove(view);
			if(keyboardFocusView == view) keyboardFocusView = view.ParentView != null ? view.ParentView : mainView == view ? null : mainView;
			if(defaultView == view) defaultView = mainView == view ? null : mainView;
		}
		// Shows a detail view in place of the whole grid.
		public void ZoomView(BaseView view) {
			if(view == null) return;
			BaseView old = DefaultView;
			defaultView = view;
			KeyboardFocusView = view;
			if(old != null && old != view) old.InternalSetViewRectCore(Rectangle.Empty);
			LayoutViews();
		}
		// Goes back from a zoomed detail view to prevView, or to the main view.
		public void NormalView(BaseView prevView) {
			BaseView old = DefaultView;
			defaultView = prevView == null ? mainView : prevView;
			KeyboardFocusView = defaultView;
			if(old != null && old != defaultView) old.InternalSetViewRectCore(Rectangle.Empty);
			LayoutViews();
		}
		#endregion

		#region data
		[DefaultValue(null), AttributeProvider(typeof(IListSource))]
		public object DataSource {
			get { return dataSource; }
			set {
				if(dataSource == value) return;
				dataSource = value;
				if(mainView != null) mainView.DataManager.SetDataSource(dataSource, dataMember, BindingContext, false);
			}
		}
		[DefaultValue("")]
		public string DataMember {
			get { return dataMember; }
			set {
				if(value == null) value = string.Empty;
				if(dataMember == value) return;
				dataMember = value;
				if(mainView != null) mainView.DataManager.SetDataSource(dataSource, dataMember, BindingContext, false);
			}
		}
		// Binds the main view to the data source again, so it reflects a list that changed without
		// telling anyone.
		public void RefreshDataSource() {
			if(mainView == null) return;
			mainView.DataManager.SetDataSource(dataSource, dataMember, BindingContext, true);
			mainView.LayoutChanged();
		}
		protected override void OnBindingContextChanged(EventArgs e) {
			base.OnBindingContextChanged(e);
			if(mainView != null && dataSource != null) mainView.DataManager.SetDataSource(dataSource, dataMember, BindingContext, true);
		}
		#endregion

		#region styles and editors
		// The named styles the views draw with.
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ViewStyleHashtable Styles { get { return styles; } }
		void OnStyleAdded(object sender, EventArgs e) {
			ViewStyle style = sender as ViewStyle;
			if(style != null) style.Changed += new EventHandler(OnStyleChanged);
		}
		void OnStyleChanged(object sender, EventArgs e) {
			foreach(BaseView view in views) view.OnStyleChangedCore(sender, e);
		}
		// The repository of the editors that the columns use.
		public PersistentRepository EditorsRepository { get { return editorsRepository; } set { editorsRepository = value; } }
		public XPThemeSupport XPThemeSupport { get { return xpThemeSupport; } set { xpThemeSupport = value; Invalidate(); } }
		internal bool CanUseTheme { get { return xpThemeSupport != XPThemeSupport.Never && DevExpress.Utils.WXPaint.Painter.ThemesEnabled; } }
		internal bool IsFocused { get { return Focused || ContainsFocus; } }
		// One painter per kind of editor settings, shared by all cells with that kind.
		internal PainterBaseEdit GetPainter(PersistentBaseEdit persistent) {
			Type t = persistent.GetType();
			PainterBaseEdit p = painters[t] as PainterBaseEdit;
			if(p == null) painters[t] = p = persistent.CreatePainter();
			return p;
		}
		// Tells the designer, when there is one, that the grid's settings changed.
		internal void FireChanged() {
			if(Site == null || !Site.DesignMode) return;
			IComponentChangeService srv = Site.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if(srv != null) srv.OnComponentChanged(this, null, null, null);
		}
		#endregion

		#region update and init
		public void BeginUpdate() {
			lockUpdate++;
			foreach(BaseView view in views) view.BeginUpdate();
		}
		public void EndUpdate() {
			if(lockUpdate == 0) return;
			lockUpdate--;
			foreach(BaseView view in (ArrayList)views.Clone()) view.EndUpdate();
			if(lockUpdate == 0) LayoutViews();
		}
		public void BeginInit() {
			initCount++;
			if(mainView != null) mainView.BeginInit();
		}
		public void EndInit() {
			if(initCount == 0) return;
			if(--initCount != 0) return;
			if(mainView != null) mainView.EndInit();
			foreach(BaseView view in (ArrayList)views.Clone()) view.OnGridControlLoadedCore();
			LayoutViews();
		}
		internal bool IsInitializing { get { return initCount != 0; } }
		[Browsable(false)]
		public bool GridDisposing { get { return gridDisposing; } }
		#endregion

		#region layout and painting
		void LayoutViews() {
			if(lockUpdate != 0 || initCount != 0 || gridDisposing) return;
			BaseView view = DefaultView;
			if(view == null) return;
			view.InternalSetViewRectCore(ClientRectangle);
			view.LayoutChanged();
			Invalidate();
		}
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			LayoutViews();
		}
		protected override void OnCreateControl() {
			base.OnCreateControl();
			LayoutViews();
		}
		protected override void OnEnabledChanged(EventArgs e) {
			base.OnEnabledChanged(e);
			Invalidate();
		}
		protected override void OnPaint(PaintEventArgs e) {
			BaseView view = DefaultView;
			if(view == null || gridDisposing) {
				e.Graphics.FillRectangle(SystemBrushes.Window, ClientRectangle);
				return;
			}
			DevExpress.Utils.Paint.XPaint.Graphics.BeginPaint(e.Graphics);
			try {
				view.Draw(e.Graphics, e.ClipRectangle);
				// Opened detail views are drawn over the rows they belong to.
				foreach(BaseView detail in (ArrayList)views.Clone())
					if(detail != view && detail.IsDetailView && detail.IsVisible) detail.Draw(e.Graphics, e.ClipRectangle);
			} finally {
				DevExpress.Utils.Paint.XPaint.Graphics.EndPaint(e.Graphics);
			}
		}
		#endregion

		#region input
		// The view under the point: the deepest visible detail view, or the default view.
		BaseView ViewAt(Point p) {
			BaseView res = DefaultView;
			for(int i = views.Count - 1; i >= 0; i--) {
				BaseView view = (BaseView)views[i];
				if(view != DefaultView && view.IsDetailView && view.IsVisible && view.ViewRect.Contains(p)) return view;
			}
			return res;
		}
		BaseViewHandler HandlerAt(Point p) {
			BaseView view = ViewAt(p);
			return view == null ? null : view.HandlerCore;
		}
		BaseViewHandler FocusHandler {
			get {
				BaseView view = KeyboardFocusView;
				return view == null ? null : view.HandlerCore;
			}
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			if(!Focused && CanFocus) Focus();
			BaseView view = ViewAt(new Point(e.X, e.Y));
			if(view != null && view != KeyboardFocusView) KeyboardFocusView = view;
			HandlingMouseDown = true;
			try {
				BaseViewHandler h = view == null ? null : view.HandlerCore;
				if(h != null) h.OnMouseDownCore(e);
			} finally {
				HandlingMouseDown = false;
			}
			base.OnMouseDown(e);
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			BaseViewHandler h = Capture && KeyboardFocusView != null ? FocusHandler : HandlerAt(new Point(e.X, e.Y));
			if(h != null) h.OnMouseUpCore(e);
			base.OnMouseUp(e);
		}
		protected override void OnMouseMove(MouseEventArgs e) {
			BaseViewHandler h = e.Button != MouseButtons.None ? FocusHandler : HandlerAt(new Point(e.X, e.Y));
			if(h != null) h.OnMouseMoveCore(e);
			base.OnMouseMove(e);
		}
		protected override void OnMouseWheel(MouseEventArgs e) {
			BaseViewHandler h = FocusHandler;
			if(h != null) h.OnMouseWheelCore(e);
			base.OnMouseWheel(e);
		}
		protected override void OnMouseEnter(EventArgs e) {
			BaseViewHandler h = FocusHandler;
			if(h != null) h.OnMouseEnterCore(e);
			base.OnMouseEnter(e);
		}
		protected override void OnMouseLeave(EventArgs e) {
			foreach(BaseView view in (ArrayList)views.Clone())
				if(view.HandlerCore != null) view.HandlerCore.OnMouseLeaveCore(e);
			base.OnMouseLeave(e);
		}
		protected override void OnClick(EventArgs e) {
			BaseViewHandler h = FocusHandler;
			if(h != null) h.OnClickCore(e);
			base.OnClick(e);
		}
		protected override void OnDoubleClick(EventArgs e) {
			BaseViewHandler h = FocusHandler;
			if(h != null) h.OnDoubleClickCore(e);
			base.OnDoubleClick(e);
		}
		protected override bool IsInputKey(Keys keyData) {
			BaseViewHandler h = FocusHandler;
			switch(keyData & Keys.KeyCode) {
				case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right:
				case Keys.PageUp: case Keys.PageDown: case Keys.Home: case Keys.End:
					return true;
				case Keys.Tab: return h != null && h.NeedTabCore();
				case Keys.Escape: return h != null && h.NeedEscapeCore();
				case Keys.Enter: return h != null && h.NeedEnterKeyCore();
			}
			return base.IsInputKey(keyData);
		}
		// Takes a key pressed elsewhere (a search box over the grid) as if pressed in the grid.
		public void ReceiveKey(KeyEventArgs e) { OnKeyDown(e); }
		protected override void OnKeyDown(KeyEventArgs e) {
			if(ProcessGridKey != null) ProcessGridKey(this, e);
			BaseViewHandler h = FocusHandler;
			if(!e.Handled && h != null) {
				h.OnKeyDownCore(e);
				if(!e.Handled && h.ProcessGridKeyCore(e)) e.Handled = true;
			}
			base.OnKeyDown(e);
		}
		protected override void OnKeyUp(KeyEventArgs e) {
			BaseViewHandler h = FocusHandler;
			if(h != null) h.OnKeyUpCore(e);
			base.OnKeyUp(e);
		}
		protected override void OnKeyPress(KeyPressEventArgs e) {
			BaseViewHandler h = FocusHandler;
			if(h != null) h.OnKeyPressCore(e);
			base.OnKeyPress(e);
		}
		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			if(KeyboardFocusView != null) KeyboardFocusView.OnGotFocusCore();
		}
		protected override void OnLostFocus(EventArgs e) {
			base.OnLostFocus(e);
			if(KeyboardFocusView != null) KeyboardFocusView.OnLostFocusCore();
		}
		#endregion

		protected override void Dispose(bool disposing) {
			if(disposing && !gridDisposing) {
				gridDisposing = true;
				levelDefaults.Clear();
				foreach(BaseView view in (ArrayList)views.Clone()) view.Dispose();
				views.Clear();
				mainView = defaultView = keyboardFocusView = null;
			}
			base.Dispose(disposing);
		}
	}
}
