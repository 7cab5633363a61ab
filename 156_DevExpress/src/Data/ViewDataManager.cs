/*
 * Ties DataManager to a grid view and a WinForms BindingContext, resolving sources and DataViews
 * through the CurrencyManager the context supplies. The grid's current row and
 * CurrencyManager.Position are kept in step both ways, and the inCurrentEvent counter stops each
 * direction from feeding back into the other. Editing, adding and deleting rows are handed to the
 * CurrencyManager, and ItemChanged from it becomes ListChanged or a controller reset.
 * SetDataSource supplies the binding context and attaches the currency manager between building
 * the controller and reloading columns.
 */
namespace DevExpress.Data{
	using System;
	using System.Data;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DevExpress.Data;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Views.Base;


	public class ViewDataManager: DataManager {
		BindingContext bindingContext;
		public ViewDataManager(BaseView view) : base() { 
			this.view = view;
		}
		/// <summary>
		/// Clearing CurrencyManager first removes the handlers attached to it.
		/// </summary>
		public override void Dispose() {
			CurrencyManager = null;
			base.Dispose ();
		}
		BaseView view;
		public virtual BaseView View { get { return view; }}
		public override System.Collections.IList GetChildDataView(int rowHandle, int relationIndex) { 
			return view.GetChildDataViewCore(rowHandle, relationIndex); 
		}

		/// <summary>
		/// The value -888888 only re-reads the position through OnCurrentChanged. Otherwise,
		/// example: Count 5, Position 4 and index 4 move Position to 3 and return true; all other
		/// cases return false.
		/// </summary>
		public override bool UpdateCurrentPosition(int index) {
			if(CurrencyManager == null) return false;
			if(index == -888888) { 
				OnCurrentChanged(null, EventArgs.Empty);
				return false;
			}
			if(index > 0 && CurrencyManager.Position >= CurrencyManager.Count - 1 && index == CurrencyManager.Count - 1) {
				CurrencyManager.Position = CurrencyManager.Count - 2;
				return true;
			}
			return false;
		}
		/// <summary>
		/// Indexes outside 0..Count-1 return false. Example: Count 3, Position 2, deleting index 2
		/// moves Position to 1 before RemoveAt(2).
		/// </summary>
		public override bool DeletePosition(int index) {
			if(CurrencyManager == null) return false;
			if(index >= 0 && index < CurrencyManager.Count) {
				// The position is moved off the last row before it is removed, so the
				// CurrencyManager does not keep pointing past the end. A binding list moves the
				// position itself when an earlier row goes, so there only the last row counts.
				if(CurrencyManager.Position > 0 && CurrencyManager.Position >= CurrencyManager.Count - 1 && (index == CurrencyManager.Count - 1 || !(CurrencyManager.List is IBindingList))) 
					CurrencyManager.Position = CurrencyManager.Count - 2;
				CurrencyManager.RemoveAt(index);
				return true;
			}
			return false;
		}		
		bool showNewItemRow = false;
		public override bool ShowNewItemRow {
			get { return showNewItemRow; }
			set {
				if(ShowNewItemRow == value) return;
				showNewItemRow = value;
			}
		}

		/// <summary>
		/// The CurrencyManager's list is preferred to the raw source; if the binding context lookup
		/// throws, the raw source is used instead.
		/// </summary>
		protected override object ExtractRealSource(object dataSource, string dataMember) {
			if(dataSource != null && bindingContext != null) {
				try {
					CurrencyManager cm;
					cm = bindingContext[dataSource, dataMember] as CurrencyManager;
					if( cm != null && cm.List != null) {
						dataSource = cm.List;
					}
				} catch {}
			}
			if(dataSource is System.ComponentModel.IListSource)
				return (dataSource as System.ComponentModel.IListSource).GetList();
			return dataSource;
		}

		/// <summary>
		/// A DataView exposed by the CurrencyManager is used directly; otherwise, or if the lookup
		/// throws, the base resolution applies.
		/// </summary>
		protected override DataView GetValidDataView(object dataSource, string dataMember) {
            if (dataSource == null) return null;
            try {
                if (bindingContext != null) {
                    CurrencyManager cm = bindingContext[dataSource, dataMember] as CurrencyManager;
                    if (cm != null && cm.List is DataView) return cm.List as DataView;
                }
            }
            catch {}
            return base.GetValidDataView(dataSource, dataMember);
		}

		/// <summary>
		/// Null or DataView controller sources, and IListSource originals, are looked up by source
		/// and member; any other list is looked up as its own binding source.
		/// </summary>
		protected CurrencyManager GetValidCurrencyManager(object controllerSource, object dataSource, string dataMember) {
			if(bindingContext == null) return null;
			if(controllerSource == null ||	controllerSource is System.Data.DataView || dataSource is System.ComponentModel.IListSource)
				return bindingContext[dataSource, dataMember] as CurrencyManager;
			return bindingContext[controllerSource] as CurrencyManager;
		}
		/// <summary>
		/// The currency manager is fetched again after the controller's view is refreshed, so base
		/// Reset listeners see both up to date.
		/// </summary>
		protected override void OnController_Reset(object sender, EventArgs e) {
			UpdateDataControllerDataSource();
			if(bindingContext != null && DataController.DataSource != null) {
				CurrencyManager = GetValidCurrencyManager(DataController.DataSource, DataSource, DataMember);
			} else {
				CurrencyManager = null;
			}
			base.OnController_Reset (sender, e);
		}
		public override void BeginEdit() {
			if(IsEditingMode) return;
			editingMode = true;
			DataController.SetEditingMode(EditingModeEnum.Start);
		}
		/// <summary>
		/// Guards against re-entry, since CancelCurrentEdit and EndCurrentEdit can raise events
		/// that call back into these methods.
		/// </summary>
		int lockEditingModeSet = 0;
		/// <summary>
		/// Editing mode is cleared in finally even if the cancel throws, and the current row is
		/// then reported as changed.
		/// </summary>
		public override void CancelEdit() {
			if(lockEditingModeSet != 0 || CurrencyManager == null) return;
			lockEditingModeSet ++;
			try {
				CurrencyManager.CancelCurrentEdit();
				if(editingMode) DataController.UpdateCurrentRowSorting();
			} finally {
				lockEditingModeSet --;
				editingMode = false;
			}
			RaiseListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, CurrentRow, CurrentRow));
		}
		/// <summary>
		/// Position -1 means there is no current item, so EndCurrentEdit is skipped. If committing
		/// throws, editing mode is restored through BeginEdit and the exception is rethrown.
		/// </summary>
		public override void EndEdit() {
			if(lockEditingModeSet != 0 || CurrencyManager == null) return;
			bool updateSorting = IsEditingMode;
			editingMode = false;
			try {
				lockEditingModeSet ++;
				if(CurrencyManager.Position > -1) CurrencyManager.EndCurrentEdit();
				if(updateSorting) DataController.UpdateCurrentRowSorting();
			} catch {
				lockEditingModeSet --;
				BeginEdit();
				editingMode = true;
				throw;
			}
			lockEditingModeSet --;
		}

		/// <summary>
		/// InAddNewRow is reset only when AddNew throws, before the exception is rethrown.
		/// </summary>
		public override void AddNewRow(bool immediateAdd) {
			if(CurrencyManager != null) {
				if(immediateAdd) DataController.InAddNewRow = true;
				try {
					CurrencyManager.AddNew();
				} catch {
					DataController.InAddNewRow = false;
					throw;
				}
			}
		}

		public override void ForceRefresh() {
			base.ForceRefresh ();
			if(CurrencyManager != null) CurrencyManager.Refresh();
		}
		public override System.ComponentModel.PropertyDescriptorCollection DataSourceItemProperties {
			get { return CurrencyManager == null ? base.DataSourceItemProperties : CurrencyManager.GetItemProperties(); }
		}
		CurrencyManager currencyManager = null;

		public event SelectionChangedEventHandler SelectionChanged;
		/// <summary>
		/// Handlers move from the old manager to the new one, so only one manager drives this
		/// object at a time.
		/// </summary>
		public CurrencyManager CurrencyManager { 
			get { return currencyManager; }
			set {
				if(CurrencyManager == value) return;
				if(CurrencyManager != null) {
					CurrencyManager.CurrentChanged -= new EventHandler(OnCurrentChanged);
					CurrencyManager.ItemChanged -= new ItemChangedEventHandler(OnItemChanged);
				}
				currencyManager = value;
				if(CurrencyManager != null) {
					CurrencyManager.CurrentChanged += new EventHandler(OnCurrentChanged);
					CurrencyManager.ItemChanged += new ItemChangedEventHandler(OnItemChanged);
				}
			}
		}
		/// <summary>
		/// Index -1 reports the whole list; it is ignored while editing or adding, and otherwise
		/// resets the controller only when its source is no longer the manager's list. A real index
		/// becomes a ListChanged ItemChanged for that row.
		/// </summary>
		protected virtual void OnItemChanged(object sender, System.Windows.Forms.ItemChangedEventArgs e) {
			if(e.Index == -1) {
				if(IsEditingMode || DataController.InAddNewRow)
					return;
				if(DataController.DataSource == null || CurrencyManager == null)
					return;
                if(!DataController.DataSource.Equals(CurrencyManager.List)) {
					DataController.DoReset();
                }
			}
			else 
				RaiseListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, e.Index, e.Index));
		}
		
		/// <summary>
		/// Fields are set directly rather than through the properties so no rebuild runs before
		/// bindingContext is stored. OnDataSourceChangeEnd sits in finally, so columns and events
		/// still finish if the currency manager lookup throws.
		/// </summary>
		public virtual void SetDataSource(object dataSource, string dataMember, BindingContext bindingContext, bool always) {
			if(!always) {
				if(DataSource == dataSource && DataMember == dataMember) return;
			}
			this.bindingContext = bindingContext;
			this.dataSource = dataSource;
			this.dataMember = dataMember;
			CurrencyManager = null;
			OnDataSourceChangeStart();
			try {
				if(bindingContext != null && DataController.DataSource != null) {
					CurrencyManager = GetValidCurrencyManager(DataController.DataSource, dataSource, dataMember);
				} else {
					CurrencyManager = null;
				}
			} finally {
				OnDataSourceChangeEnd();
			}
		}
		/// <summary>
		/// Inside OnCurrentChanged only the handle is stored, so the position is not pushed back to
		/// the CurrencyManager. A data row maps to its list index through DataAdapter, and a
		/// new-item row leaves Position alone. A group row keeps its own handle while Position
		/// moves to the data row GetDataRowHandleByGroupInfo picks for that group.
		/// </summary>
		public override void InternalSetCurrentRow(int value) {
			if(inCurrentEvent > 0) {
				base.InternalSetCurrentRow(value);
				return;
			}
			inCurrentEvent ++;
			try {
				if(!DataController.IsGroupMode || !DataController.IsGroupRow(value)) {
					if(CurrencyManager != null && !DataController.IsNewRow(value))
						CurrencyManager.Position = DataController.DataAdapter.GetRowHandle(value);
					this.currentRowHandle = value;
					return;
				}
				this.currentRowHandle = value;
				CustomDataController.GroupRowInfo groupInfo = DataController.GetGroupRowInfo(value);
				if(groupInfo != null) {
					if(CurrencyManager != null)
						CurrencyManager.Position = DataController.DataAdapter.GetRowHandle(
							DataController.GetDataRowHandleByGroupInfo(groupInfo));
				}
			} finally {
				inCurrentEvent --;
			}
		}
		int inCurrentEvent = 0;
		/// <summary>
		/// The position is converted to a grid handle and set through CurrentRow, which ends
		/// editing mode and raises CurrentChanged; the counter stops InternalSetCurrentRow from
		/// moving Position again.
		/// </summary>
		protected virtual void OnCurrentChanged(object sender, EventArgs e) {
			if(inCurrentEvent > 0) return;
			int rowHandle = DataController.DataAdapter.RealRowHandleToAdapterHandle(CurrencyManager.Position);
			inCurrentEvent ++;
			try {
				CurrentRow = rowHandle;
			} finally {
				inCurrentEvent --;
			}
		}

		/// <summary>
		/// Notifications are dropped while selection is locked; EndSelection lowers the counter
		/// before calling here, so its summary notification goes through.
		/// </summary>
		protected override void OnSelectionChanged(int rowHandle, bool added) {
			if(IsSelectionLocked) return;
			if(SelectionChanged != null) SelectionChanged(this, new SelectionChangedEventArgs(rowHandle, added));
		}
	}
}
