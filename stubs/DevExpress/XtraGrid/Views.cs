// Stand-in, written for this project: the view base classes of the grid (BaseView, ColumnView),
// the view-info and painter bases, with the members that GridView, the grid's other classes and
// the project's callers use. A view binds to its data through a ViewDataManager, keeps the focused
// row, hosts the in-place editor and keeps its columns; GridView does the layout and drawing. Not
// the vendor's code.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid.Views.Base {
	/// <summary>
	/// Supplies the base view classes of a grid. BaseView binds to its data through a
	/// ViewDataManager, and that manager's reset, list, current-row and data-source events move the
	/// focused row and call LayoutChanged. ColumnView adds columns, the in-place editor, and cell
	/// values read and written through the DataController. The handlers of the views' events are
	/// kept in the component's Events list under static keys, which lets AssignTo copy them to
	/// another view. BeginUpdate/EndUpdate, BeginInit/EndInit and BeginSort/EndSort are nesting
	/// counters, and the closing call that brings a counter back to zero lays the view out once.
	/// The painter base draws borders and indents, and it narrows the Graphics clip through
	/// ClipInfo, which remembers one saved clip at a time.
	/// </summary>
	public class CellValueChangedEventArgs : CustomRowCellEventArgs {
		object value;
		public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) : base(rowHandle, column) {
			this.value = value;
		}
		public object Value { get { return value; } }
	}
	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

	[ToolboxItem(false), DesignTimeVisible(false)]
	public abstract class BaseView : Component, ISupportInitialize {
		static readonly object focusedRowChanged = new object(), dataManagerReset = new object(), keyDown = new object(),
			keyUp = new object(), keyPress = new object(), mouseDown = new object(), mouseUp = new object(), mouseMove = new object(),
			mouseWheel = new object(), mouseEnter = new object(), mouseLeave = new object(), click = new object(), doubleClick = new object(),
			gotFocus = new object(), lostFocus = new object(), startSorting = new object(), endSorting = new object(),
			startGrouping = new object(), endGrouping = new object(), invalidRowException = new object();

		GridControl gridControl;
		ViewDataManager dataManager;
		// The editor open in a cell (Ixrerio.UI.Reporting's property window asks the grid's main view); only a
		// ColumnView opens one.
		[Browsable(false)]
		public virtual BaseEdit ActiveEditor { get { return null; } }
		string name = string.Empty;
		int detailHeight = 350;
		int isPainting;
		bool sizerLineVisible;
		internal BaseView parentView;
		internal string levelName = string.Empty;
		internal BaseView sourceView;
		DetailInfo parentInfo;
		protected internal int _lockUpdate;
		protected internal int initializeCounter;
		protected internal bool _viewDisposing;
		protected internal int _focusedRowHandle = GridControl.InvalidRowHandle;
		protected internal bool _allowCloseEditor = true;
		protected internal int _currentSizerPos = -1000, _startSizerPos = -1000;
		protected internal int internalFocusLock;

		protected BaseView(GridControl ownerGrid) {
			dataManager = new ViewDataManager(this);
			dataManager.Reset += new EventHandler(OnDataManagerReset);
			dataManager.ListChanged += new ListChangedEventHandler(OnDataManagerListChanged);
			dataManager.CurrentChanged += new EventHandler(OnDataManagerCurrentChanged);
			dataManager.DataSourceChanged += new EventHandler(OnDataManagerDataSourceChanged);
			dataManager.VisibleListChanged += new EventHandler(OnDataManagerVisibleListChanged);
			dataManager.StartSorting += new EventHandler(OnDataManagerStartSorting);
			dataManager.EndSorting += new EventHandler(OnDataManagerEndSorting);
			dataManager.StartGrouping += new EventHandler(OnDataManagerStartGrouping);
			dataManager.EndGrouping += new EventHandler(OnDataManagerEndGrouping);
		}

		public string Name { get { return Site != null ? Site.Name : name; } set { name = value == null ? string.Empty : value; } }

		#region grid control
		[Browsable(false)]
		public GridControl GridControl { get { return gridControl; } }
		// Attaches the view to a grid control, or detaches it with null.
		public virtual void SetGridControl(GridControl grid) {
			if(gridControl == grid) return;
			if(gridControl != null) {
				RemoveFromGridControl();
				gridControl.UnregisterView(this);
			}
			gridControl = grid;
			if(gridControl != null) {
				AddToGridControl();
				gridControl.RegisterView(this);
			}
			OnGridControlChanged();
		}
		protected virtual void OnGridControlChanged() { }
		protected virtual void OnGridControlLoaded() { }
		internal void OnGridControlLoadedCore() { OnGridControlLoaded(); }
		protected virtual void AddToGridControl() { }
		protected virtual void RemoveFromGridControl() { }
		#endregion

		#region data
		[Browsable(false)]
		public ViewDataManager DataManager { get { return dataManager; } }
		[Browsable(false)]
		public CustomDataController DataController { get { return dataManager.DataController; } }
		// The list the view shows; normally the grid control's data source is used.
		[Browsable(false), DefaultValue(null)]
		public object DataSource {
			get { return dataManager.DataSource; }
			set { dataManager.SetDataSource(value, dataManager.DataMember, gridControl == null ? null : gridControl.BindingContext, false); }
		}
		[Browsable(false)]
		public int RowCount { get { return DataController != null && DataController.IsReady ? DataController.VisibleRowCount : 0; } }
		// The handle of the row shown at a visible position, or InvalidRowHandle.
		public virtual int GetVisibleRowHandle(int visibleIndex) {
			if(visibleIndex < 0 || visibleIndex >= RowCount) return GridControl.InvalidRowHandle;
			return DataController.GetVisibleRowHandle(visibleIndex);
		}
		// The visible position after visibleIndex, or InvalidRowHandle past the last row.
		public int GetNextVisibleRow(int visibleIndex) {
			if(visibleIndex < 0 || visibleIndex + 1 >= RowCount) return GridControl.InvalidRowHandle;
			return visibleIndex + 1;
		}
		public int GetVisibleIndex(int rowHandle) { return DataController.RowHandle2VisibleIndex(rowHandle); }
		// The list object of a data row; null for group rows and invalid handles.
		public virtual object GetRow(int rowHandle) {
			if(DataController == null || !DataController.IsValidRowHandle(rowHandle) || DataController.IsGroupRow(rowHandle) || DataController.IsNewRow(rowHandle)) return null;
			return DataController.GetRow(rowHandle);
		}
		public DataRow GetDataRow(int rowHandle) {
			DataRowView rv = GetRow(rowHandle) as DataRowView;
			return rv == null ? null : rv.Row;
		}
		public object GetFocusedRow() { return GetRow(FocusedRowHandle); }
		public DataRow GetFocusedDataRow() { return GetDataRow(FocusedRowHandle); }
		public virtual void DeleteRow(int rowHandle) {
			if(!DataController.IsValidRowHandle(rowHandle) || DataController.IsGroupRow(rowHandle)) return;
			if(!DataController.CanDeleteRow(rowHandle)) return;
			DataController.DeleteRow(rowHandle);
		}
		protected virtual IList GetChildDataView(int rowHandle, int relationIndex) {
			MasterViewDataController mc = DataController as MasterViewDataController;
			return mc == null ? null : mc.GetChildDataView(rowHandle, relationIndex);
		}
		internal IList GetChildDataViewCore(int rowHandle, int relationIndex) { return GetChildDataView(rowHandle, relationIndex); }

		void OnDataManagerReset(object sender, EventArgs e) { OnDataManager_Reset(sender, e); }
		void OnDataManagerListChanged(object sender, ListChangedEventArgs e) { OnDataManager_ListChanged(sender, e); }
		void OnDataManagerCurrentChanged(object sender, EventArgs e) { OnDataManager_CurrentChanged(sender, e); }
		void OnDataManagerDataSourceChanged(object sender, EventArgs e) { OnDataManager_DataSourceChanged(sender, e); }
		void OnDataManagerVisibleListChanged(object sender, EventArgs e) { OnDataManager_VisibleListChanged(sender, e); }
		void OnDataManagerStartSorting(object sender, EventArgs e) { RaiseEvent(startSorting, EventArgs.Empty); }
		void OnDataManagerEndSorting(object sender, EventArgs e) { RaiseEvent(endSorting, EventArgs.Empty); }
		void OnDataManagerStartGrouping(object sender, EventArgs e) { RaiseEvent(startGrouping, EventArgs.Empty); }
		void OnDataManagerEndGrouping(object sender, EventArgs e) { RaiseEvent(endGrouping, EventArgs.Empty); }

		// The data was rebuilt: the focused row is checked again and the view laid out.
		protected virtual void OnDataManager_Reset(object sender, EventArgs e) {
			if(!DataController.IsValidRowHandle(_focusedRowHandle)) DoChangeFocusedRowInternal(CheckNewRow(DataManager.CurrentRow), false);
			LayoutChanged();
			RaiseEvent(dataManagerReset, EventArgs.Empty);
		}
		protected virtual void OnDataManager_ListChanged(object sender, ListChangedEventArgs e) {
			if(e.ListChangedType == ListChangedType.ItemDeleted && !DataController.IsValidRowHandle(_focusedRowHandle))
				DoChangeFocusedRowInternal(CheckNewRow(DataManager.CurrentRow), false);
			LayoutChanged();
		}
		protected virtual void OnDataManager_CurrentChanged(object sender, EventArgs e) {
			DoChangeFocusedRowInternal(CheckNewRow(DataManager.CurrentRow), false);
		}
		// A new source: the focus goes to the source's current row and the view is laid out again.
		protected virtual void OnDataManager_DataSourceChanged(object sender, EventArgs e) {
			_focusedRowHandle = GridControl.InvalidRowHandle;
			OnDataSourceChangedCore();
			int current = DataManager.CurrentRow;
			if(!DataController.IsValidRowHandle(current)) current = CheckNewRow(current);
			if(current == GridControl.InvalidRowHandle && RowCount > 0) current = GetVisibleRowHandle(0);
			DoChangeFocusedRowInternal(current, false);
			LayoutChanged();
		}
		internal virtual void OnDataSourceChangedCore() { }
		protected virtual void OnDataManager_VisibleListChanged(object sender, EventArgs e) { LayoutChanged(); }
		#endregion

		#region focused row
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int FocusedRowHandle {
			get { return _focusedRowHandle; }
			set { DoChangeFocusedRowInternal(value, true); }
		}
		internal void DoChangeFocusedRowInternal(int newRowHandle, bool raiseUpdateCurrentRow) {
			if(newRowHandle != GridControl.InvalidRowHandle && DataController != null && !DataController.IsValidRowHandle(newRowHandle)) return;
			if(newRowHandle == _focusedRowHandle) return;
			DoChangeFocusedRow(_focusedRowHandle, newRowHandle, raiseUpdateCurrentRow);
		}
		// Moves the focus; GridView first saves the row and scrolls, then calls this to report it.
		protected virtual void DoChangeFocusedRow(int currentRowHandle, int newRowHandle, bool raiseUpdateCurrentRow) {
			_focusedRowHandle = newRowHandle;
			RaiseFocusedRowChanged(currentRowHandle, newRowHandle);
		}
		// Keeps a valid handle and turns any other into InvalidRowHandle.
		protected virtual int CheckNewRow(int newRowHandle) {
			return DataController != null && DataController.IsValidRowHandle(newRowHandle) ? newRowHandle : GridControl.InvalidRowHandle;
		}
		public virtual void RaiseFocusedRowChanged(int prevFocused, int focused) {
			FocusedRowChangedEventHandler handler = (FocusedRowChangedEventHandler)Events[focusedRowChanged];
			if(handler != null) handler(this, new FocusedRowChangedEventArgs(prevFocused, focused));
		}
		protected virtual void DoMoveFocusedRow(int delta, Keys byKey) {
			int index = FocusedRowHandle == GridControl.InvalidRowHandle ? -1 : DataController.RowHandle2VisibleIndex(FocusedRowHandle);
			index += delta;
			if(index >= RowCount) index = RowCount - 1;
			if(index < 0) index = 0;
			FocusedRowHandle = GetVisibleRowHandle(index);
		}
		internal void DoMoveFocusedRowCore(int delta, Keys byKey) { DoMoveFocusedRow(delta, byKey); }
		protected virtual BaseView CanMoveFocusedRow(int delta) { return this; }
		internal BaseView CanMoveFocusedRowCore(int delta) { return CanMoveFocusedRow(delta); }
		public void MoveFirst() { FocusedRowHandle = GetVisibleRowHandle(0); }
		public void MoveLast() { FocusedRowHandle = GetVisibleRowHandle(RowCount - 1); }
		public void MoveNext() { DoMoveFocusedRow(1, Keys.None); }
		public void MovePrev() { DoMoveFocusedRow(-1, Keys.None); }
		public void MoveBy(int delta) { DoMoveFocusedRow(delta, Keys.None); }
		// Selection changes between BeginSelection and EndSelection are reported once, at the end.
		public void BeginSelection() { DataManager.BeginSelection(); }
		public void EndSelection() { DataManager.EndSelection(); }
		// Saves the edited row; false when the data source refused it.
		public virtual bool UpdateCurrentRow() {
			CloseEditor();
			if(DataController == null) return true;
			try {
				DataController.UpdateCurrentRow();
				return true;
			} catch(Exception ex) {
				InvalidRowExceptionEventArgs e = new InvalidRowExceptionEventArgs(ex, ex.Message);
				InvalidRowExceptionEventHandler handler = (InvalidRowExceptionEventHandler)Events[invalidRowException];
				if(handler != null) handler(this, e);
				if(e.CancelRowUpdate) {
					DataController.CancelUpdateCurrentRow();
					return true;
				}
				return false;
			}
		}
		public void CancelUpdateCurrentRow() {
			HideEditor();
			if(DataController != null) DataController.CancelUpdateCurrentRow();
		}
		#endregion

		#region update lock and init
		public virtual void BeginUpdate() { _lockUpdate++; }
		public virtual void EndUpdate() {
			if(_lockUpdate == 0) return;
			if(--_lockUpdate == 0) LayoutChanged();
		}
		public virtual void CancelUpdate() { if(_lockUpdate > 0) _lockUpdate--; }
		internal void CancelUpdateCore() { CancelUpdate(); }
		[Browsable(false)]
		public bool IsLockUpdate { get { return _lockUpdate != 0; } }
		public virtual void BeginInit() {
			if(initializeCounter++ == 0) DataManager.BeginInit();
		}
		public virtual void EndInit() {
			if(initializeCounter == 0) return;
			if(--initializeCounter != 0) return;
			OnEndInit();
			DataManager.EndInit();
			OnLoaded();
			LayoutChanged();
		}
		internal virtual void OnEndInit() { }
		protected virtual void OnLoaded() { }
		[Browsable(false)]
		public bool ViewDisposing { get { return _viewDisposing; } }
		internal bool IsDisposingCore { get { return _viewDisposing; } }
		#endregion

		#region layout and drawing
		/// <summary>
		/// In this stub BaseView.LayoutChanged has an empty body, so the many calls to it in this
		/// file only have an effect in a derived view that overrides it, such as GridView. In
		/// DevExpress, LayoutChanged recalculates the view's layout and repaints it.
		/// </summary>
		public virtual void LayoutChanged() { }
		[Browsable(false)]
		public virtual Rectangle ViewRect { get { return Rectangle.Empty; } }
		protected virtual void SetViewRect(Rectangle newValue) { }
		internal void InternalSetViewRectCore(Rectangle newValue) { SetViewRect(newValue); }
		[Browsable(false)]
		public virtual bool IsVisible { get { return !ViewRect.IsEmpty; } }
		protected virtual bool NeedReLayout { get { return false; } }
		internal bool NeedReLayoutCore { get { return NeedReLayout; } }
		protected virtual void OnChildLayoutChanged(BaseView childView) { }
		internal void OnChildLayoutChangedCore(BaseView childView) { OnChildLayoutChanged(childView); }
		protected virtual int CalcRealViewHeight(Rectangle viewRect) { return viewRect.Height; }
		internal int CalcRealViewHeightCore(Rectangle viewRect) { return CalcRealViewHeight(viewRect); }
		// The height a detail view takes under its master row.
		[DefaultValue(350)]
		public int DetailHeight {
			get { return detailHeight; }
			set {
				if(value < 50) value = 50;
				if(detailHeight == value) return;
				detailHeight = value;
				if(ParentView != null) ParentView.LayoutChanged();
			}
		}
		protected virtual bool CheckViewInfo() { return true; }
		// True when rows take the height their content needs.
		protected virtual bool IsAutoHeight { get { return false; } }
		// Repaints a row after its data changed.
		protected virtual void RefreshRow(int rowHandle, bool updateEditor) { }
		protected virtual void ClearViewInfo() { }
		protected virtual BaseViewInfo BaseViewInfo { get { return null; } }
		protected virtual BaseViewPainter Painter { get { return null; } }
		protected virtual BaseViewHandler Handler { get { return null; } }
		internal BaseViewHandler HandlerCore { get { return Handler; } }
		internal BaseViewPainter PainterCore { get { return Painter; } }
		[Browsable(false)]
		public bool IsPainting { get { return isPainting != 0; } }
		// Paints the view on the grid control.
		internal void Draw(Graphics g, Rectangle clipRectangle) {
			if(ViewRect.IsEmpty || Painter == null) return;
			if(!CheckViewInfo()) return;
			isPainting++;
			try {
				Painter.DoDraw(g, clipRectangle, BaseViewInfo);
			} finally {
				isPainting--;
			}
		}
		public void InvalidateRect(Rectangle r) {
			if(gridControl == null || r.IsEmpty || _lockUpdate != 0) return;
			gridControl.Invalidate(r);
		}
		public void Invalidate() { InvalidateRect(ViewRect); }
		// The sizer is a reversible line: drawing it twice removes it.
		protected virtual void DrawSizerLine() { }
		public void ShowSizerLine() {
			if(sizerLineVisible) return;
			DrawSizerLine();
			sizerLineVisible = true;
		}
		public void HideSizerLine() {
			if(!sizerLineVisible) return;
			DrawSizerLine();
			sizerLineVisible = false;
		}
		protected virtual void StopSizing() { HideSizerLine(); }
		protected virtual void OnVisibleChanged() { }
		protected virtual void OnCreateControl() { }
		#endregion

		#region focus
		[Browsable(false)]
		public virtual bool IsFocusedView { get { return gridControl != null && gridControl.KeyboardFocusView == this && gridControl.Focused; } }
		// While non-zero, the view ignores focus changes of the grid control.
		[Browsable(false)]
		public int InternalFocusLock { get { return internalFocusLock; } }
		protected virtual void OnGotFocus() { RaiseEvent(gotFocus, EventArgs.Empty); }
		protected virtual void OnLostFocus() { RaiseEvent(lostFocus, EventArgs.Empty); }
		internal void OnGotFocusCore() { OnGotFocus(); }
		internal void OnLostFocusCore() { OnLostFocus(); }
		public void Focus() {
			if(gridControl == null) return;
			gridControl.KeyboardFocusView = this;
			if(gridControl.CanFocus) gridControl.Focus();
		}
		#endregion

		#region master-detail
		[Browsable(false)]
		public BaseView ParentView { get { return parentView; } internal set { parentView = value; } }
		internal DetailInfo ParentInfoCore { get { return parentInfo; } set { parentInfo = value; } }
		[Browsable(false)]
		public string LevelName { get { return levelName; } }
		[Browsable(false)]
		public bool IsDetailView { get { return parentView != null; } }
		[Browsable(false)]
		public virtual bool IsZoomedView { get { return false; } }
		public virtual void ZoomView() { }
		public virtual void NormalView() { }
		protected virtual bool IsAllowZoomDetail { get { return false; } }
		internal bool IsAllowZoomDetailCore { get { return IsAllowZoomDetail; } }
		protected virtual bool IsAutoCollapseDetail { get { return false; } }
		internal bool IsAutoCollapseDetailCore { get { return IsAutoCollapseDetail; } }
		protected virtual void CollapseDetail(BaseView view) { }
		protected abstract BaseView CreateInstance();
		internal BaseView CreateInstanceCore() { return CreateInstance(); }
		// Copies the view's settings (and, on request, its event handlers) to another view.
		public virtual void AssignTo(BaseView v, bool copyEvents) {
			if(v == null) return;
			v.DetailHeight = DetailHeight;
			if(copyEvents) {
				foreach(object key in new object[] { focusedRowChanged, dataManagerReset, keyDown, keyUp, keyPress, mouseDown, mouseUp,
					mouseMove, mouseWheel, mouseEnter, mouseLeave, click, doubleClick, gotFocus, lostFocus, startSorting, endSorting,
					startGrouping, endGrouping, invalidRowException })
					v.Events.AddHandler(key, Events[key]);
			}
		}
		#endregion

		#region styles
		// Maps the view's style names to the names of the grid control's styles.
		[Browsable(false)]
		public virtual ViewStyles ViewStyles { get { return null; } }
		public virtual ViewStyle GetStyleByViewName(string name) { return null; }
		// Gives every name without a mapping a mapping to the style of the same name.
		protected void FillViewStyles(ViewStyles viewStyles, string[] names) {
			if(viewStyles == null) return;
			foreach(string name in names) viewStyles.AddReplace(name, name);
		}
		protected void CheckViewStylesLoaded(ViewStyles viewStyles, string[] names) {
			if(viewStyles == null) return;
			foreach(string name in names)
				if(!viewStyles.ContainsKey(name) || viewStyles[name] == null) viewStyles.AddReplace(name, name);
		}
		protected virtual void OnStyleChanged(object sender, EventArgs e) { }
		internal void OnStyleChangedCore(object sender, EventArgs e) { OnStyleChanged(sender, e); }
		// A print style was added: it is redrawn with the view.
		protected void OnStyleAdded(object sender, EventArgs e) {
			if(gridControl != null) gridControl.FireChanged();
		}
		// Print styles that keep their default values need not be written by the designer.
		protected void OnCheckIsNeedSerializeStyle(object sender, CheckIsNeedSerializeStyleEventArgs e) {
			StyleDefaults def = FindPrintStyleDefaults(e.Style == null ? null : e.Style.StyleName);
			if(def == null) return;
			ViewStyle sample = new ViewStyle(e.Style.StyleName, e.Style.StyleCreator);
			def.AssignTo(sample);
			e.NeedSerialize = !sample.IsFieldsEqualTo(e.Style);
		}
		protected virtual StyleDefaults[] GetDefaultPrintStyles() { return new StyleDefaults[0]; }
		StyleDefaults FindPrintStyleDefaults(string name) {
			if(name == null) return null;
			foreach(StyleDefaults def in GetDefaultPrintStyles()) if(def.Name == name) return def;
			return null;
		}
		protected virtual void AddPrintStyle(StyleDefaults def, bool refresh) { }
		// Gives a print style the default values of its name.
		protected void AddPrintStyle(ViewStyle style, bool refresh) {
			StyleDefaults def = FindPrintStyleDefaults(style.StyleName);
			if(def != null) def.AssignTo(style);
		}
		protected void RegisterDefaultPrintStyles(bool refresh) {
			foreach(StyleDefaults def in GetDefaultPrintStyles()) AddPrintStyle(def, refresh);
		}
		public virtual void RestoreDefaultStyles() { }
		#endregion

		#region printing
		protected virtual bool IsSupportPrinting { get { return false; } }
		protected virtual UserControl PrintDesigner { get { return null; } }
		protected virtual void CreatePrintArea(IPrintingSystem ps, string areaName, IBrickGraphics graph) { }
		#endregion

		#region editor
		[Browsable(false)]
		public virtual bool IsEditing { get { return false; } }
		/// <summary>
		/// In this stub ShowEditor and PostEditor have empty bodies in both BaseView and
		/// ColumnView. ColumnView overrides only HideEditor, so CloseEditor on a view that
		/// overrides neither method hides the editor without saving its value. In DevExpress,
		/// PostEditor saves the active editor's value to the focused cell.
		/// </summary>
		public virtual void ShowEditor() { }
		public virtual void HideEditor() { }
		public virtual void PostEditor() { }
		// Saves the editor's value and closes it.
		public virtual void CloseEditor() {
			PostEditor();
			HideEditor();
		}
		#endregion

		#region events
		void RaiseEvent(object key, EventArgs e) {
			EventHandler handler = (EventHandler)Events[key];
			if(handler != null) handler(this, e);
		}
		public event FocusedRowChangedEventHandler FocusedRowChanged { add { Events.AddHandler(focusedRowChanged, value); } remove { Events.RemoveHandler(focusedRowChanged, value); } }
		public event EventHandler DataManagerReset { add { Events.AddHandler(dataManagerReset, value); } remove { Events.RemoveHandler(dataManagerReset, value); } }
		public event InvalidRowExceptionEventHandler InvalidRowException { add { Events.AddHandler(invalidRowException, value); } remove { Events.RemoveHandler(invalidRowException, value); } }
		public event EventHandler StartSorting { add { Events.AddHandler(startSorting, value); } remove { Events.RemoveHandler(startSorting, value); } }
		public event EventHandler EndSorting { add { Events.AddHandler(endSorting, value); } remove { Events.RemoveHandler(endSorting, value); } }
		public event EventHandler StartGrouping { add { Events.AddHandler(startGrouping, value); } remove { Events.RemoveHandler(startGrouping, value); } }
		public event EventHandler EndGrouping { add { Events.AddHandler(endGrouping, value); } remove { Events.RemoveHandler(endGrouping, value); } }
		public event EventHandler GotFocus { add { Events.AddHandler(gotFocus, value); } remove { Events.RemoveHandler(gotFocus, value); } }
		public event EventHandler LostFocus { add { Events.AddHandler(lostFocus, value); } remove { Events.RemoveHandler(lostFocus, value); } }
		public event KeyEventHandler KeyDown { add { Events.AddHandler(keyDown, value); } remove { Events.RemoveHandler(keyDown, value); } }
		public event KeyEventHandler KeyUp { add { Events.AddHandler(keyUp, value); } remove { Events.RemoveHandler(keyUp, value); } }
		public event KeyPressEventHandler KeyPress { add { Events.AddHandler(keyPress, value); } remove { Events.RemoveHandler(keyPress, value); } }
		public event MouseEventHandler MouseDown { add { Events.AddHandler(mouseDown, value); } remove { Events.RemoveHandler(mouseDown, value); } }
		public event MouseEventHandler MouseUp { add { Events.AddHandler(mouseUp, value); } remove { Events.RemoveHandler(mouseUp, value); } }
		public event MouseEventHandler MouseMove { add { Events.AddHandler(mouseMove, value); } remove { Events.RemoveHandler(mouseMove, value); } }
		public event MouseEventHandler MouseWheel { add { Events.AddHandler(mouseWheel, value); } remove { Events.RemoveHandler(mouseWheel, value); } }
		public event EventHandler MouseEnter { add { Events.AddHandler(mouseEnter, value); } remove { Events.RemoveHandler(mouseEnter, value); } }
		public event EventHandler MouseLeave { add { Events.AddHandler(mouseLeave, value); } remove { Events.RemoveHandler(mouseLeave, value); } }
		public event EventHandler Click { add { Events.AddHandler(click, value); } remove { Events.RemoveHandler(click, value); } }
		public event EventHandler DoubleClick { add { Events.AddHandler(doubleClick, value); } remove { Events.RemoveHandler(doubleClick, value); } }

		internal void RaiseKeyDown(KeyEventArgs e) { KeyEventHandler h = (KeyEventHandler)Events[keyDown]; if(h != null) h(this, e); }
		internal void RaiseKeyUp(KeyEventArgs e) { KeyEventHandler h = (KeyEventHandler)Events[keyUp]; if(h != null) h(this, e); }
		internal void RaiseKeyPress(KeyPressEventArgs e) { KeyPressEventHandler h = (KeyPressEventHandler)Events[keyPress]; if(h != null) h(this, e); }
		internal void RaiseMouseDown(MouseEventArgs e) { MouseEventHandler h = (MouseEventHandler)Events[mouseDown]; if(h != null) h(this, e); }
		internal void RaiseMouseUp(MouseEventArgs e) { MouseEventHandler h = (MouseEventHandler)Events[mouseUp]; if(h != null) h(this, e); }
		internal void RaiseMouseMove(MouseEventArgs e) { MouseEventHandler h = (MouseEventHandler)Events[mouseMove]; if(h != null) h(this, e); }
		internal void RaiseMouseWheel(MouseEventArgs e) { MouseEventHandler h = (MouseEventHandler)Events[mouseWheel]; if(h != null) h(this, e); }
		internal void RaiseMouseEnter(EventArgs e) { RaiseEvent(mouseEnter, e); }
		internal void RaiseMouseLeave(EventArgs e) { RaiseEvent(mouseLeave, e); }
		internal void RaiseClick(EventArgs e) { RaiseEvent(click, e); }
		internal void RaiseDoubleClick(EventArgs e) { RaiseEvent(doubleClick, e); }
		#endregion

		protected override void Dispose(bool disposing) {
			if(disposing) {
				_viewDisposing = true;
				if(gridControl != null) {
					RemoveFromGridControl();
					gridControl.UnregisterView(this);
				}
				if(dataManager != null) dataManager.Dispose();
			}
			base.Dispose(disposing);
		}
	}

	[ToolboxItem(false), DesignTimeVisible(false)]
	public abstract class ColumnView : BaseView {
		// When the cells' editor buttons show (set by Core.UI (109)'s OptionEditor and SkPropItemList; the stand-in draws none).
		public ShowButtonModeEnum ShowButtonMode { get; set; }

		static readonly object focusedColumnChanged = new object(), cellValueChanged = new object(), showingEditor = new object(),
			shownEditor = new object(), hiddenEditor = new object(), validatingEditor = new object(), customDrawEmptyForeground = new object(),
			invalidValueException = new object();

		GridColumns columns;
		ArrayList visibleColumns = new ArrayList();
		RepositoryItem defaultEdit;
		BaseEdit activeEditor;
		Color disabledBackColor = SystemColors.Control;
		bool useDisabledBackColor;
		bool readOnly;
		int sortLock;

		protected ColumnView(GridControl ownerGrid) : base(ownerGrid) {
			columns = new GridColumns(this);
		}

		#region columns
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridColumns Columns { get { return columns; } }
		// The shown columns, in the order of their VisibleIndex.
		[Browsable(false)]
		public ArrayList VisibleColumns { get { return visibleColumns; } }
		[Browsable(false)]
		public int VisibleColumnCount { get { return visibleColumns.Count; } }
		public GridColumn GetVisibleColumn(int index) {
			if(index < 0 || index >= visibleColumns.Count) return null;
			return (GridColumn)visibleColumns[index];
		}
		// Rebuilds the list of shown columns and numbers them 0, 1, 2... in their order. While the
		// view is being initialized the numbers are kept as they were set, so columns set up in any
		// order end in the order of their VisibleIndex values.
		public void RefreshVisibleColumnsList() {
			ArrayList list = new ArrayList();
			foreach(GridColumn col in columns) if(col.visibleIndex >= 0) list.Add(col);
			list.Sort(new VisibleIndexComparer());
			if(initializeCounter == 0)
				for(int i = 0; i < list.Count; i++) ((GridColumn)list[i]).visibleIndex = i;
			visibleColumns = list;
		}
		class VisibleIndexComparer : IComparer {
			public int Compare(object a, object b) {
				GridColumn ca = (GridColumn)a, cb = (GridColumn)b;
				int res = ca.visibleIndex.CompareTo(cb.visibleIndex);
				return res != 0 ? res : ca.AbsoluteIndex.CompareTo(cb.AbsoluteIndex);
			}
		}
		public GridColumn GetColumnByHandle(int columnHandle) {
			if(columnHandle < 0) return null;
			foreach(GridColumn col in columns) if(col.ColumnHandle == columnHandle) return col;
			return null;
		}
		// Builds one shown column for every field of the data source.
		public virtual void PopulateColumns() {
			if(DataController == null || !DataController.IsReady) return;
			BeginUpdate();
			try {
				columns.Clear();
				int index = 0;
				foreach(DataColumnInfo info in DataController.Columns) {
					GridColumn col = columns.Add(info.Name);
					col.Caption = info.Caption == null || info.Caption.Length == 0 ? info.Name : info.Caption;
					col.VisibleIndex = index++;
				}
			} finally {
				EndUpdate();
			}
		}
		internal override void OnEndInit() { RefreshVisibleColumnsList(); }
		// A view without columns gets one for every field when its data source is set.
		internal override void OnDataSourceChangedCore() {
			if(columns.Count == 0 && !DesignMode) PopulateColumns();
		}
		[Browsable(false)]
		public int GroupedColumnCount {
			get {
				if(DataController != null && DataController.IsReady) return DataController.GroupColumnCount;
				int count = 0;
				foreach(GridColumn col in columns) if(col.groupIndex >= 0) count++;
				return count;
			}
		}
		[Browsable(false)]
		public int SortedColumnCount {
			get {
				if(DataController != null && DataController.IsReady) return DataController.SortColumnCount;
				int count = 0;
				foreach(GridColumn col in columns) if(col.sortOrder != ColumnSortOrder.None) count++;
				return count;
			}
		}

		internal void OnColumnAddedCore(GridColumn column) { OnColumnAdded(column); }
		internal void OnColumnDeletedCore(GridColumn column) { OnColumnDeleted(column); }
		internal void OnColumnChangedCore(GridColumn column) { OnColumnChanged(column); }
		internal void OnColumnSizeChangedCore(GridColumn column) { OnColumnSizeChanged(column); }
		internal void SetColumnVisibleIndexCore(GridColumn column, int value) { SetColumnVisibleIndex(column, value); }
		internal int GetColumnGroupIndexCore(GridColumn column) { return GetColumnGroupIndex(column); }
		internal void SetColumnGroupIndexCore(GridColumn column, int value) { SetColumnGroupIndex(column, value); }
		internal ColumnSortOrder GetColumnSortOrderCore(GridColumn column) { return GetColumnSortOrder(column); }
		internal void SetColumnSortOrderCore(GridColumn column, ColumnSortOrder value) { SetColumnSortOrder(column, value); }
		internal int GetColumnSortIndexCore(GridColumn column) { return GetColumnSortIndex(column); }
		internal void ApplyColumnFilterCore(GridColumn column, ColumnFilterInfo info) { ApplyColumnFilter(column, info); }
		internal int GetColumnMinWidthCore(GridColumn column) { return GetColumnMinWidth(column); }
		internal int CalcColumnBestWidthCore(GridColumn column) { return CalcColumnBestWidth(column); }

		protected virtual void OnColumnAdded(GridColumn column) {
			RefreshVisibleColumnsList();
			LayoutChanged();
		}
		protected virtual void OnColumnDeleted(GridColumn column) {
			if(FocusedColumn == column) FocusedColumn = null;
			RefreshVisibleColumnsList();
			LayoutChanged();
		}
		protected virtual void OnColumnChanged(GridColumn column) {
			LayoutChanged();
			if(GridControl != null) GridControl.FireChanged();
		}
		protected virtual void OnColumnSizeChanged(GridColumn column) { LayoutChanged(); }
		// Shows the column at the position value, moving the others aside; a negative value hides it.
		protected virtual void SetColumnVisibleIndex(GridColumn column, int newValue) {
			if(newValue < 0) newValue = -1;
			if(initializeCounter != 0) {
				column.visibleIndex = newValue;
				RefreshVisibleColumnsList();
				return;
			}
			RefreshVisibleColumnsList();
			if(column.visibleIndex == newValue) return;
			visibleColumns.Remove(column);
			column.visibleIndex = -1;
			if(newValue >= 0) {
				if(newValue > visibleColumns.Count) newValue = visibleColumns.Count;
				visibleColumns.Insert(newValue, column);
			}
			for(int i = 0; i < visibleColumns.Count; i++) ((GridColumn)visibleColumns[i]).visibleIndex = i;
			if(column.visibleIndex < 0 && FocusedColumn == column) FocusedColumn = null;
			LayoutChanged();
		}
		protected virtual int GetColumnGroupIndex(GridColumn column) { return column.groupIndex; }
		protected virtual void SetColumnGroupIndex(GridColumn column, int newValue) { column.groupIndex = newValue < 0 ? -1 : newValue; }
		protected virtual ColumnSortOrder GetColumnSortOrder(GridColumn column) { return column.sortOrder; }
		protected virtual void SetColumnSortOrder(GridColumn column, ColumnSortOrder newValue) { column.sortOrder = newValue; }
		protected virtual int GetColumnSortIndex(GridColumn column) { return column.sortIndex; }
		protected virtual void ApplyColumnFilter(GridColumn column, ColumnFilterInfo newInfo) { column.filterInfo = newInfo; }
		protected virtual int GetColumnMinWidth(GridColumn column) { return column.MinWidth; }
		/// <summary>
		/// In this stub the best width is simply the column's current Width, and no cell or header
		/// text is measured. In DevExpress, the best width is computed from the column's contents.
		/// </summary>
		protected virtual int CalcColumnBestWidth(GridColumn column) { return column.Width; }
		public virtual bool CanGroupColumn(GridColumn column) { return column != null && column.IsOption(ColumnOptions.CanGrouped); }
		public virtual bool CanSortColumn(GridColumn column) { return column != null && column.IsOption(ColumnOptions.CanSorted); }
		public virtual bool CanResizeColumn(GridColumn column) { return column != null && column.IsOption(ColumnOptions.CanResized); }
		public GridColumn GetSortColumn(int sortIndex) {
			if(DataController == null || !DataController.IsReady) return null;
			return GetColumnByHandle(DataController.GetSortColumnHandle(sortIndex));
		}

		// Sorting and grouping changes between BeginSort and EndSort are applied once, at EndSort.
		public virtual void BeginSort() {
			sortLock++;
			if(DataController != null) DataController.BeginSort();
		}
		public virtual void EndSort() {
			if(sortLock == 0) return;
			sortLock--;
			if(DataController != null) DataController.EndSort();
			if(sortLock == 0) LayoutChanged();
		}
		protected virtual void InternalUpdateSorting() { }
		#endregion

		#region focused column
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual GridColumn FocusedColumn { get { return null; } set { } }
		protected virtual void DoFocusedColumnChanged(GridColumn prevFocusedColumn, GridColumn focusedColumn) {
			FocusedColumnChangedEventHandler handler = (FocusedColumnChangedEventHandler)Events[focusedColumnChanged];
			if(handler != null) handler(this, new FocusedColumnChangedEventArgs(prevFocusedColumn, focusedColumn));
		}
		protected virtual GridColumn GetNearestCanFocusedColumn(GridColumn col, int delta, bool allowChangeFocusedRow) { return col; }
		#endregion

		#region cells
		// The editor cells use when their column has none.
		public RepositoryItem DefaultEdit {
			get {
				if(defaultEdit == null) defaultEdit = new RepositoryItemTextEdit();
				return defaultEdit;
			}
			set { defaultEdit = value; LayoutChanged(); }
		}
		internal RepositoryItem GetRowCellRepositoryItemCore(int rowHandle, GridColumn column) { return GetRowCellRepositoryItem(rowHandle, column); }
		protected virtual RepositoryItem GetRowCellRepositoryItem(int rowHandle, GridColumn column) {
			if(column == null) return null;
			return column.ColumnEdit != null ? column.ColumnEdit : DefaultEdit;
		}
		// A fresh view info of the editor the cell uses, with the column's format applied.
		protected BaseEditViewInfo CreateColumnEditViewInfo(GridColumn column, int rowHandle) {
			RepositoryItem ri = GetRowCellRepositoryItem(rowHandle, column);
			if(ri == null || ri.Properties == null) return null;
			BaseEditViewInfo info = ri.Properties.CreateViewInfo();
			return info;
		}
		public object GetRowCellValue(int rowHandle, GridColumn column) {
			if(column == null || DataController == null) return null;
			return DataController.GetRowValue(rowHandle, column.ColumnHandle);
		}
		public object GetRowCellValue(int rowHandle, string fieldName) { return GetRowCellValue(rowHandle, Columns[fieldName]); }
		[Browsable(false)]
		public object FocusedValue { get { return GetRowCellValue(FocusedRowHandle, FocusedColumn); } }
		// Stores a cell value in the data source and reports it through CellValueChanged.
		public virtual void SetRowCellValue(int rowHandle, GridColumn column, object value) {
			if(column == null || DataController == null) return;
			DataController.SetRowValue(rowHandle, column.ColumnHandle, value);
			CellValueChangedEventHandler handler = (CellValueChangedEventHandler)Events[cellValueChanged];
			if(handler != null) handler(this, new CellValueChangedEventArgs(rowHandle, column, value));
		}
		public void SetRowCellValue(int rowHandle, string fieldName, object value) { SetRowCellValue(rowHandle, Columns[fieldName], value); }
		public void SetFocusedRowCellValue(GridColumn column, object value) { SetRowCellValue(FocusedRowHandle, column, value); }
		public string GetRowCellDisplayText(int rowHandle, GridColumn column) {
			return GetRowCellDisplayText(rowHandle, column, GetRowCellValue(rowHandle, column));
		}
		public string GetRowCellDisplayText(int rowHandle, string fieldName) { return GetRowCellDisplayText(rowHandle, Columns[fieldName]); }
		// The text a cell shows for value, formatted by the cell's editor and the column's format.
		public string GetRowCellDisplayText(int rowHandle, GridColumn column, object value) {
			if(column == null) return string.Empty;
			RepositoryItem ri = GetRowCellRepositoryItem(rowHandle, column);
			if(ri != null && ri.Properties != null) return ri.Properties.GetDisplayText(value, column.Format, column.CustomFormat, column.FormatString);
			return value == null || value is DBNull ? string.Empty : value.ToString();
		}
		// The alignment a cell's text takes: the column style's, else the given default.
		internal HorzAlignment GetRowCellDefaultAlignmentCore(int rowHandle, GridColumn column, HorzAlignment defaultAlignment) {
			if(column != null && column.Style != null && column.Style.HAlignment != HorzAlignment.Default) return column.Style.HAlignment;
			return defaultAlignment;
		}
		[DefaultValue(false)]
		public bool ReadOnly { get { return readOnly; } set { readOnly = value; } }
		public Color DisabledBackColor { get { return disabledBackColor; } set { disabledBackColor = value; Invalidate(); } }
		[DefaultValue(false)]
		public bool UseDisabledBackColor { get { return useDisabledBackColor; } set { useDisabledBackColor = value; Invalidate(); } }
		internal void RaiseCustomDrawEmptyForegoundCore(CustomDrawEventArgs e) {
			CustomDrawEventHandler handler = (CustomDrawEventHandler)Events[customDrawEmptyForeground];
			if(handler != null) handler(this, e);
		}
		#endregion

		#region editor
		[Browsable(false)]
		public override BaseEdit ActiveEditor { get { return activeEditor; } }
		[Browsable(false)]
		public virtual object EditingValue {
			get { return activeEditor == null ? null : activeEditor.EditValue; }
			set { if(activeEditor != null) activeEditor.EditValue = value; }
		}
		[Browsable(false)]
		public bool EditingValueModified { get { return activeEditor != null && activeEditor.IsModified; } }
		[Browsable(false)]
		public bool IsEditorFocused { get { return activeEditor != null && activeEditor.ContainsFocus; } }
		// An editor opens unless the view is read-only or a ShowingEditor handler cancels it.
		[Browsable(false)]
		public virtual bool CanShowEditor {
			get {
				if(ReadOnly) return false;
				CancelEventArgs e = new CancelEventArgs();
				CancelEventHandler handler = (CancelEventHandler)Events[showingEditor];
				if(handler != null) handler(this, e);
				return !e.Cancel;
			}
		}
		// Opens the in-place editor of the cell over bounds, showing value.
		protected void UpdateEditor(RepositoryItem ri, PersistentBaseEdit persistent, Rectangle bounds, ViewStyle style, object value,
			IFormatProvider format, string formatString) {
			HideActiveEditor();
			PersistentBaseEdit props = ri != null ? ri.Properties : persistent;
			if(props == null || GridControl == null) return;
			BaseEdit editor = props.CreateEditor();
			if(editor == null) return;
			editor.Properties.Assign(props);
			if(style != null) {
				editor.Properties.Style.BackColor = style.BackColor;
				editor.Properties.Style.ForeColor = style.ForeColor;
				editor.Properties.Style.HAlignment = style.HAlignment;
				editor.Properties.Style.Font = style.Font;
			}
			if(format != null) editor.Properties.Format = format;
			if(formatString != null && formatString.Length > 0) editor.Properties.FormatString = formatString;
			editor.Bounds = bounds;
			editor.EditValue = value;
			activeEditor = editor;
			editor.ValueChanged += new EventHandler(OnActiveEditorValueChanged);
			internalFocusLock++;
			try {
				GridControl.Controls.Add(editor);
				SetEditingState();
				editor.Focus();
			} finally {
				internalFocusLock--;
			}
			RaiseShownEditor();
		}
		// With updateEditor set, an editor open on the row shows the row's current value again.
		protected override void RefreshRow(int rowHandle, bool updateEditor) {
			if(updateEditor && activeEditor != null && rowHandle == FocusedRowHandle && FocusedColumn != null)
				activeEditor.EditValue = GetRowCellValue(rowHandle, FocusedColumn);
		}
		void OnActiveEditorValueChanged(object sender, EventArgs e) { OnActiveEditor_ValueModified(sender, e); }
		protected virtual void OnActiveEditor_ValueModified(object sender, EventArgs e) { }
		protected virtual void SetEditingState() { }
		protected virtual void RaiseShownEditor() {
			EventHandler handler = (EventHandler)Events[shownEditor];
			if(handler != null) handler(this, EventArgs.Empty);
		}
		void HideActiveEditor() {
			BaseEdit editor = activeEditor;
			if(editor == null) return;
			activeEditor = null;
			editor.ValueChanged -= new EventHandler(OnActiveEditorValueChanged);
			bool hadFocus = editor.ContainsFocus;
			internalFocusLock++;
			try {
				if(GridControl != null) {
					GridControl.Controls.Remove(editor);
					if(hadFocus && GridControl.CanFocus) GridControl.Focus();
				}
				editor.Dispose();
			} finally {
				internalFocusLock--;
			}
			EventHandler handler = (EventHandler)Events[hiddenEditor];
			if(handler != null) handler(this, EventArgs.Empty);
		}
		public override void HideEditor() { HideActiveEditor(); }
		// Asks the ValidatingEditor handlers whether the edited value may be saved; they may change it.
		public virtual bool ValidateEditor() {
			if(activeEditor == null) return true;
			// DoValidate reports whether a Validating handler cancelled.
			if(activeEditor.DoValidate()) return false;
			ValidatingEditorEventArgs e = new ValidatingEditorEventArgs(EditingValue, true);
			ValidatingEditorEventHandler handler = (ValidatingEditorEventHandler)Events[validatingEditor];
			if(handler != null) {
				handler(this, e);
				if(e.Valid && !object.Equals(e.Value, EditingValue)) EditingValue = e.Value;
			}
			if(!e.Valid) {
				// A rejected value: the InvalidValueException handlers may take another value instead.
				InvalidValueExceptionEventArgs ie = new InvalidValueExceptionEventArgs(null, "Invalid Value", e.Value);
				InvalidValueExceptionEventHandler invalid = (InvalidValueExceptionEventHandler)Events[invalidValueException];
				if(invalid != null) invalid(this, ie);
				if(ie.IgnoreValue) {
					EditingValue = ie.Value;
					return true;
				}
			}
			return e.Valid;
		}
		// Turns the editor's value into the type of the column's field; an empty value becomes null.
		protected object ExtractEditingValue(GridColumn column, object value) {
			if(value == null || value is DBNull) return value;
			Type type = column.ColumnType;
			if(type == null || type == typeof(object) || type.IsInstanceOfType(value)) return value;
			Type target = Nullable.GetUnderlyingType(type) ?? type;
			if(value is string && ((string)value).Length == 0 && target != typeof(string)) return null;
			try {
				if(target.IsEnum) return value is string ? Enum.Parse(target, (string)value) : Enum.ToObject(target, value);
				if(value is IConvertible) return Convert.ChangeType(value, target);
			} catch(FormatException) {
			} catch(InvalidCastException) {
			} catch(OverflowException) {
			}
			return value;
		}
		#endregion

		#region events
		public event FocusedColumnChangedEventHandler FocusedColumnChanged { add { Events.AddHandler(focusedColumnChanged, value); } remove { Events.RemoveHandler(focusedColumnChanged, value); } }
		public event CellValueChangedEventHandler CellValueChanged { add { Events.AddHandler(cellValueChanged, value); } remove { Events.RemoveHandler(cellValueChanged, value); } }
		public event CancelEventHandler ShowingEditor { add { Events.AddHandler(showingEditor, value); } remove { Events.RemoveHandler(showingEditor, value); } }
		public event EventHandler ShownEditor { add { Events.AddHandler(shownEditor, value); } remove { Events.RemoveHandler(shownEditor, value); } }
		public event EventHandler HiddenEditor { add { Events.AddHandler(hiddenEditor, value); } remove { Events.RemoveHandler(hiddenEditor, value); } }
		public event ValidatingEditorEventHandler ValidatingEditor { add { Events.AddHandler(validatingEditor, value); } remove { Events.RemoveHandler(validatingEditor, value); } }
		public event InvalidValueExceptionEventHandler InvalidValueException { add { Events.AddHandler(invalidValueException, value); } remove { Events.RemoveHandler(invalidValueException, value); } }
		public event CustomDrawEventHandler CustomDrawEmptyForeground { add { Events.AddHandler(customDrawEmptyForeground, value); } remove { Events.RemoveHandler(customDrawEmptyForeground, value); } }
		#endregion

		public override void AssignTo(BaseView v, bool copyEvents) {
			base.AssignTo(v, copyEvents);
			ColumnView cv = v as ColumnView;
			if(cv == null) return;
			cv.ReadOnly = ReadOnly;
			cv.defaultEdit = defaultEdit;
			cv.DisabledBackColor = DisabledBackColor;
			cv.UseDisabledBackColor = UseDisabledBackColor;
			cv.BeginUpdate();
			try {
				Columns.AssignTo(cv.Columns);
				cv.RefreshVisibleColumnsList();
			} finally {
				cv.CancelUpdate();
			}
			if(copyEvents) {
				foreach(object key in new object[] { focusedColumnChanged, cellValueChanged, showingEditor, shownEditor, hiddenEditor,
					validatingEditor, customDrawEmptyForeground })
					cv.Events.AddHandler(key, Events[key]);
			}
		}

		protected override void Dispose(bool disposing) {
			if(disposing) HideActiveEditor();
			base.Dispose(disposing);
		}
	}

	// The layout of a view, computed by the view's own view info class.
	public class BaseViewInfo {
	}

	// Draws a view; it keeps the clip of the drawing surface while parts are drawn.
	public abstract class BaseViewPainter {
		protected ClipInfo clip = new ClipInfo();
		public abstract void DoDraw(Graphics g, Rectangle clipRectangle, BaseViewInfo baseViewInfo);
		// True when r reaches into the area being repainted.
		protected bool IsNeedDrawRect(ref Rectangle r, Rectangle clipRectangle) {
			if(r.IsEmpty) return false;
			return clipRectangle.IsEmpty || r.IntersectsWith(clipRectangle);
		}
		protected void DrawBorder(Graphics g, DevExpress.XtraGrid.Views.Grid.ViewBorderStyle style, Rectangle bounds) {
			if(bounds.Width <= 0 || bounds.Height <= 0) return;
			switch(style) {
				case DevExpress.XtraGrid.Views.Grid.ViewBorderStyle.NoBorder: return;
				case DevExpress.XtraGrid.Views.Grid.ViewBorderStyle.Style3D:
					ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.Sunken);
					return;
				default:
					g.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
					return;
			}
		}
		// Fills the indent areas (rectangles of the indent list) left of a row.
		protected void DrawIndents(Graphics g, ArrayList indents) {
			if(indents == null) return;
			foreach(object o in indents) {
				DevExpress.XtraGrid.Views.Grid.ViewInfo.IndentInfo info = o as DevExpress.XtraGrid.Views.Grid.ViewInfo.IndentInfo;
				if(info == null || info.Bounds.IsEmpty || info.Style == null) continue;
				DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(g, info.Style.BackBrush, info.Bounds);
			}
		}
	}

	// The clip of the drawing surface: SetClip narrows it (within MaxClipBounds) and RestoreClip
	// goes back to the clip saved by the last SetClip.
	public class ClipInfo {
		Region saveClip;
		Rectangle maxClipBounds = Rectangle.Empty;
		public Rectangle MaxClipBounds { get { return maxClipBounds; } set { maxClipBounds = value; } }
		public Region SaveClip { get { return saveClip; } set { saveClip = value; } }
		public Region SetClip(Graphics g, Rectangle r) {
			saveClip = g.Clip;
			if(!maxClipBounds.IsEmpty) r.Intersect(maxClipBounds);
			g.SetClip(r, System.Drawing.Drawing2D.CombineMode.Intersect);
			return saveClip;
		}
		public void RestoreClip(Graphics g) {
			if(saveClip != null) g.Clip = saveClip;
			else g.ResetClip();
			saveClip = null;
		}
	}
}

namespace DevExpress.XtraGrid.Views.Base.ViewInfo {
	// The format-condition state of one row or card; the grid keeps one per laid-out row.
	public class ConditionInfo {
	}
}
