/*
 * Binds a grid to a data source by building a data controller suited to that source, relaying the
 * controller's events, tracking selected row handles and holding group and total summary
 * collections. A source is routed to a DataView-based controller when it resolves to a DataView,
 * and to a list-based controller when it is a plain IList. Changing DataSource or DataMember
 * destroys the old controller and builds a new one, then reloads columns, recomputes the total
 * summary, clears the selection and raises DataSourceChanged. BeginInit/EndInit defer that rebuild
 * until the outermost EndInit. Selection is a Hashtable used as a set of row handles, and
 * UpdateSelection renumbers it when rows are inserted or removed.
 */
namespace DevExpress.Data{
	using System;
	using System.Collections;
	using System.Data;
	using System.ComponentModel;
	using DevExpress.XtraGrid;
	
	/// <summary>
	/// Derived managers override the empty virtual hooks here (edit, add row, position, selection
	/// notification) to connect to a real binding layer.
	/// </summary>
	public class DataManager: ISupportInitialize, IDisposable {
		/// <summary>
		/// The controller is created at once, so DataController is never null after construction.
		/// With DataSource still null, GetValidDataView returns null and null is not an IList, so a
		/// DataViewDataController with a null source is built.
		/// </summary>
		public DataManager(){
			controlDataSource = true;
			saveExpandedGroups = false;
			selectedRows = new Hashtable();
			groupSummary = null;
			totalSummary = null;
			editingMode = false;
			currentRowHandle = 0;
			lockSelect = lockInitialize = 0;
			dataController = null;
			CreateDataController();
		}
		
		/// <summary>
		/// Handlers are removed from the controller before it is disposed.
		/// </summary>
		public virtual void Dispose() {
			DestroyDataController();
		}
		
		CustomDataController dataController;

		protected object dataSource;
		protected string dataMember;
		protected bool editingMode;
		protected bool saveExpandedGroups, controlDataSource;
		/// <summary>
		/// Keys are row handles and values are always null, so the table acts as a set;
		/// Hashtable.Add throws on an existing key.
		/// </summary>
		protected System.Collections.Hashtable selectedRows;
		
		public virtual void ForceRefresh() { }

		public virtual System.Collections.IList GetChildDataView(int rowHandle, int relationIndex) { return null; }
		public virtual bool ControlDataSource { get { return controlDataSource; } set { controlDataSource = value; }}
			
		public event EventHandler Reset;
		public event EventHandler DataSourceChanged, CurrentChanged, VisibleListChanged, 
					GroupSummaryChanged, TotalSummaryChanged, StartSorting, EndSorting, 
					StartGrouping, EndGrouping;

		public event System.ComponentModel.ListChangedEventHandler ListChanged;
		public event CustomSummaryEventHandler CustomSummary;
		public event CustomSummaryExistEventHandler CustomSummaryExists;
		int lockInitialize, lockSelect;
	#region Init
		/// <summary>
		/// A counter rather than a flag lets init blocks nest: two BeginInit calls need two EndInit
		/// calls before the rebuild runs.
		/// </summary>
		public virtual void BeginInit() { lockInitialize ++; }
		public virtual void EndInit() {
			// While initializing, the DataSource and DataMember setters store their values but
			// OnDataSourceChanged returns early, so only this call rebuilds the controller.
			if(-- lockInitialize == 0) OnDataSourceChanged();
		}
		public virtual bool IsInitializing { get { return lockInitialize != 0; }}
	#endregion
	#region EditingMode
		public virtual bool IsEditingMode { get { return editingMode; }}
		internal void SetEditingMode() { editingMode = true; }
		public bool SaveExpandedGroups {
			get { return saveExpandedGroups; }
			set { saveExpandedGroups = value; }
		}
		/// <summary>
		/// The base version only sets the flag; the view-bound subclass also tells the controller.
		/// </summary>
		public virtual void BeginEdit() {
			if(IsEditingMode) return;
			editingMode = true;
		}
		public virtual void CancelEdit() {
		}
		public virtual void EndEdit() {
		}
	#endregion
	#region DataSource
		public virtual object DataSource {
			get { return dataSource; }
			set {
				// Comparison is by reference, so assigning the same object again does not rebuild,
				// while an equal but distinct object does.
				if(DataSource == value) return;
				dataSource = value;
				OnDataSourceChanged();
			}
		}
		public virtual string DataMember {
			get { return dataMember; }
			set {
				// Strings compare by value here, so the same member name given again causes no
				// rebuild.
				if(DataMember == value) return;
				dataMember = value;
				OnDataSourceChanged();
			}
		}
	#endregion
		/// <summary>
		/// New-item rows and handles the controller rejects cannot be selected.
		/// </summary>
		public virtual bool CanSelect(int rowHandle) { return !DataController.IsNewRow(rowHandle) && DataController.IsValidRowHandle(rowHandle); }
		/// <summary>
		/// The IsRowSelected check is required because InternalSelectRow would throw on a duplicate
		/// key.
		/// </summary>
		public virtual void AddSelected(int rowHandle) {
			if(!CanSelect(rowHandle)) return;
			if(IsRowSelected(rowHandle)) return;
			InternalSelectRow(rowHandle);
			OnSelectionChanged(rowHandle, true);
		}

		/// <summary>
		/// Unselected handles are ignored without notification.
		/// </summary>
		public virtual void RemoveSelected(int rowHandle) {
			if(!IsRowSelected(rowHandle)) return;
			SelectedRows.Remove(rowHandle);
			OnSelectionChanged(rowHandle, false);
		}
			
		public virtual bool UpdateCurrentPosition(int rowHandle) {
			return false;
		}

		public virtual bool DeletePosition(int index) {
			return false;
		}		
		/// <summary>
		/// Group rows are added first, by converting group indexes 0..GroupRows.Count-1 to handles,
		/// then data rows 0..RealDataRowCount-1. One notification with -999999 covers the whole
		/// change instead of one per row.
		/// </summary>
		public virtual void SelectAll() {
			SelectedRows.Clear();
			int count;
			if (DataController.GroupRows != null) {
				count = DataController.GroupRows.Count;
				for(int i = 0; i < count; i++) {
					InternalSelectRow(DataController.GroupIndex2RowHandle(i));
				}
			}
			count = DataController.RealDataRowCount;
			for(int i = 0; i < count; i++) {
				InternalSelectRow(i);
			}
			OnSelectionChanged(-999999, true);
		}
		/// <summary>
		/// Returns null rather than an empty array when nothing is selected; the order follows
		/// Hashtable enumeration and is not sorted.
		/// </summary>
		public virtual int[] GetSelectedRows() {
			if(SelectedRowsCount == 0) return null;
			var res = new int[SelectedRowsCount];
			int j = 0;
			foreach(DictionaryEntry en in SelectedRows) {
				res[j++] = (int)en.Key;
			}
			return res;
		}

		/// <summary>
		/// Unlike EndSelection, this lowers the counter without raising a notification, so changes
		/// made inside the block go unreported.
		/// </summary>
		public virtual void CancelSelection() { lockSelect --; }
		public virtual bool IsSelectionLocked { get { return lockSelect != 0; }}
		public virtual void BeginSelection() { lockSelect ++; }
		/// <summary>
		/// The notification goes out only when the outermost EndSelection brings the counter back
		/// to zero.
		/// </summary>
		public virtual void EndSelection() { if(--lockSelect == 0) OnSelectionChanged(-999999, true); }

		public virtual int SelectedRowsCount { get { return SelectedRows.Count; }}

		/// <summary>
		/// Keys are copied to an array first because removing from the Hashtable during enumeration
		/// would invalidate the enumerator; each removal sends its own notification.
		/// </summary>
		public virtual void ClearSelectionByRow() {
			int[] rows = GetSelectedRows();
			if(rows == null) return;
			for(int i = rows.Length - 1; i >= 0; i --) {
				RemoveSelected(rows[i]);
			}
		}

		/// <summary>
		/// With exactly one selected row the clear goes through RemoveSelected, so listeners get
		/// that row's real handle; larger selections are cleared at once and reported with -999999
		/// and added=false.
		/// </summary>
		public virtual void ClearSelection() {
			if(SelectedRows.Count == 0) return;
			if(SelectedRows.Count == 1) {
				ClearSelectionByRow();
				return;
			}
			SelectedRows.Clear();
			OnSelectionChanged(-999999, false);
		}

		public virtual bool IsRowSelected(int rowHandle) {
			return SelectedRows.ContainsKey(rowHandle);
		}

		public virtual CustomDataController DataController { get { return dataController; }}

		protected int currentRowHandle;
		/// <summary>
		/// Moving to another row leaves editing mode before the move; setting the same handle does
		/// nothing.
		/// </summary>
		public virtual int CurrentRow { 
			get { return currentRowHandle; }
			set { 
				if(currentRowHandle == value) return;
				editingMode = false;
				DoSetCurrentRow(value);
			}
		}
		public virtual System.ComponentModel.PropertyDescriptorCollection DataSourceItemProperties {
			get { return null; }
		}
		
		/// <summary>
		/// Stores the handle without raising CurrentChanged; DoSetCurrentRow adds the event.
		/// </summary>
		public virtual void InternalSetCurrentRow(int value) {
			currentRowHandle = value;
		}
		public virtual void AddNewRow(bool immediateAdd) {
		}
		public virtual bool ShowNewItemRow {
			get { return false ;}
			set {
			}
		}
		protected virtual void OnSelectionChanged(int rowHandle, bool added) {
		}
		protected virtual void DoSetCurrentRow(int value) {
			InternalSetCurrentRow(value);
			RaiseCurrentChanged();
		}

		protected virtual Hashtable SelectedRows { get { return selectedRows; }}
	#region DataSource event
		/// <summary>
		/// The two halves are public to the assembly so ViewDataManager.SetDataSource can attach a
		/// currency manager between building the controller and reloading columns.
		/// </summary>
		internal void OnDataSourceChanged() {
			if(IsInitializing) return;
			OnDataSourceChangeStart();
			OnDataSourceChangeEnd();
		}
		
		internal void OnDataSourceChangeStart() {
			if(IsInitializing) return;
			// The current row goes back to 0 because handles from the old controller mean nothing
			// to the new one.
			currentRowHandle = 0;
			CreateDataController();
		}
	
		/// <summary>
		/// Columns must be reloaded before the total summary is calculated, and listeners hear
		/// DataSourceChanged only after the selection has been cleared.
		/// </summary>
		internal void OnDataSourceChangeEnd() {
			if(IsInitializing) return;
			DataController.ReloadColumns();
			DataController.CalcTotalSummary();
			ClearSelection();
			RaiseDataSourceChanged();
		}

		/// <summary>
		/// Only a DataView-based controller gets the freshly resolved view; a list controller keeps
		/// the source it was built with.
		/// </summary>
		protected virtual void UpdateDataControllerDataSource() {
			DataView dataView = GetValidDataView(DataSource, DataMember);
			if(dataController is DataViewDataController) {
				dataController.DataSource = dataView;
			}
		}
		protected virtual void DestroyDataController() {
			RemoveControllerEvents();
			if(dataController != null)
				dataController.Dispose();
			dataController = null;
		}

		/// <summary>
		/// Example: a DataTable source resolves to its DefaultView, so a DataViewDataController is
		/// built; a plain ArrayList yields no DataView but is an IList, so a ListDataContoller gets
		/// the list itself. Anything else, null included, gets a DataViewDataController with
		/// whatever view was found.
		/// </summary>
		protected virtual void CreateDataController() {
			DestroyDataController();
			DataView dataView = GetValidDataView(DataSource, DataMember);
			object dataSourceReal = ExtractRealSource(DataSource, DataMember);
			if(dataSourceReal is System.Collections.IList && dataView == null) {
				dataController = new ListDataContoller(this);
				dataController.DataSource = dataSourceReal;
			}
			else {
				dataController = new DataViewDataController(this);
				dataController.DataSource = dataView;
			}
			SetControllerEvents();
		}

		/// <summary>
		/// The nine handlers here match those added in SetControllerEvents, so both lists must
		/// change together.
		/// </summary>
		protected virtual void RemoveControllerEvents() {
			if(DataController == null) return;
			DataController.Reset -= new EventHandler(OnController_Reset);
			DataController.VisibleListChanged -= new EventHandler(OnController_VisibleListChanged);
			DataController.CustomSummary -= new CustomSummaryEventHandler(OnController_CustomSummary);
			DataController.CustomSummaryExists -= new CustomSummaryExistEventHandler(OnController_CustomSummaryExists);
			DataController.ListChanged -= new System.ComponentModel.ListChangedEventHandler(OnController_ListChanged);
			DataController.StartGrouping -= new EventHandler(OnController_StartGrouping);
			DataController.EndGrouping -= new EventHandler(OnController_EndGrouping);
			DataController.StartSorting -= new EventHandler(OnController_StartSorting);
			DataController.EndSorting -= new EventHandler(OnController_EndSorting);
		}

		protected virtual void SetControllerEvents() {
			if(DataController == null) return;
			DataController.StartGrouping += new EventHandler(OnController_StartGrouping);
			DataController.EndGrouping += new EventHandler(OnController_EndGrouping);
			DataController.StartSorting += new EventHandler(OnController_StartSorting);
			DataController.EndSorting += new EventHandler(OnController_EndSorting);
			DataController.Reset += new EventHandler(OnController_Reset);
			DataController.VisibleListChanged += new EventHandler(OnController_VisibleListChanged);
			DataController.CustomSummary += new CustomSummaryEventHandler(OnController_CustomSummary);
			DataController.CustomSummaryExists += new CustomSummaryExistEventHandler(OnController_CustomSummaryExists);
			DataController.ListChanged += new System.ComponentModel.ListChangedEventHandler(OnController_ListChanged);
		}

		protected virtual void OnController_StartSorting(object sender, EventArgs e) {
			if(StartSorting != null) StartSorting(sender, e);
		}
		protected virtual void OnController_EndSorting(object sender, EventArgs e) {
			if(EndSorting != null) EndSorting(sender, e);
		}
		protected virtual void OnController_StartGrouping(object sender, EventArgs e) {
			if(StartGrouping != null) StartGrouping(sender, e);
		}
		protected virtual void OnController_EndGrouping(object sender, EventArgs e) {
			if(EndGrouping != null) EndGrouping(sender, e);		
		}
		protected virtual void OnController_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e) {
			RaiseListChanged(e);
		}
		protected virtual void OnController_CustomSummary(object sender, CustomSummaryEventArgs e) {
			if(CustomSummary != null) CustomSummary(sender, e);		
		}
		protected virtual void OnController_CustomSummaryExists(object sender, CustomSummaryExistEventArgs e) {
			if(CustomSummaryExists != null) CustomSummaryExists(sender, e);		
		}
		/// <summary>
		/// The controller's view is re-resolved before Reset is forwarded, so handlers see the
		/// updated source.
		/// </summary>
		protected virtual void OnController_Reset(object sender, EventArgs e) {
			UpdateDataControllerDataSource();
			if(Reset != null) Reset(sender, e);		
		}
		protected virtual void OnController_VisibleListChanged(object sender, EventArgs e) {
			if(VisibleListChanged != null) VisibleListChanged(sender, e);		
		}
	#endregion

		private object ExtractRealSource(object source) {
			if(source is System.ComponentModel.IListSource)
				return (source as System.ComponentModel.IListSource).GetList();
			return source;
		}

		protected virtual object ExtractRealSource(object dataSource, string dataMember) {
			if(dataSource is System.ComponentModel.IListSource)
				return (dataSource as System.ComponentModel.IListSource).GetList();
			return dataSource;
		}
		/// <summary>
		/// DataSet, DataView and DataTable are excluded from the IListSource unwrap so they reach
		/// their own branches below; other IListSource objects are replaced by their list, and a
		/// DataViewManager is replaced by its DataSet.
		/// </summary>
		protected virtual DataView GetValidDataView(object dataSource, string dataMember) {
			if(dataSource == null) return null;
			if(!(dataSource is System.Data.DataSet) && 
					dataSource is System.ComponentModel.IListSource &&
					!(dataSource is System.Data.DataView) && !(dataSource is System.Data.DataTable)) {
				dataSource = (dataSource as System.ComponentModel.IListSource).GetList();
			}
			if(dataSource is DataViewManager) dataSource = (dataSource as DataViewManager).DataSet;
			// Example: a DataSet with dataMember "Orders" returns that table's DefaultView when
			// the table exists; if it does not exist, no later branch matches and the result is
			// null.
			if(dataSource is System.Data.DataSet) {
				System.Data.DataSet ds = dataSource as System.Data.DataSet;
				if(ds.Tables.Contains(dataMember)) return ds.Tables[dataMember].DefaultView;
			}
			if(dataSource is System.Data.DataView) return dataSource as DataView;
			if(dataSource is System.Data.DataTable) return ((DataTable)dataSource).DefaultView;
			return null;
		}
	#region Raise
		protected virtual void RaiseListChanged(System.ComponentModel.ListChangedEventArgs e) {
			if(ListChanged != null) ListChanged(this, e);
		}

		protected virtual void RaiseDataSourceChanged() {
			if(DataSourceChanged != null) DataSourceChanged(this, EventArgs.Empty);
		}

		public virtual void RaiseCurrentChanged() {
			if(CurrentChanged != null) CurrentChanged(this, EventArgs.Empty);
		}
	#endregion
		protected SummaryItems groupSummary, totalSummary;
		/// <summary>
		/// The old collection is detached (owner cleared, handler removed) before the new one is
		/// attached, and group summaries are recalculated even when the new value is null.
		/// </summary>
		public virtual SummaryItems GroupSummary {
			get { return groupSummary; }
			set {
				if(GroupSummary == value) return;
				if(GroupSummary != null) {
					GroupSummary.SetDataManager(null);
					GroupSummary.SummaryChanged -= new EventHandler(groupSummary_SummaryChanged);
				}
				groupSummary = value;
				if(GroupSummary != null) {
					GroupSummary.SetDataManager(this);
					GroupSummary.SummaryChanged += new EventHandler(groupSummary_SummaryChanged);
				}
				DataController.CalcGroupsSummary();
			}
		}
		/// <summary>
		/// Same detach-attach order as GroupSummary, ending with a total summary recalculation.
		/// </summary>
		public virtual SummaryItems TotalSummary {
			get { return totalSummary; }
			set {
				if(TotalSummary == value) return;
				if(TotalSummary != null) {
					TotalSummary.SetDataManager(null);
					TotalSummary.SummaryChanged -= new EventHandler(TotalSummary_SummaryChanged);
				}
				totalSummary = value;
				if(TotalSummary != null) {
					TotalSummary.SetDataManager(this);
					TotalSummary.SummaryChanged += new EventHandler(TotalSummary_SummaryChanged);
				}
				DataController.CalcTotalSummary();
			}
		}

		/// <summary>
		/// Any change raised by the group summary collection triggers a full recalculation of group
		/// summaries.
		/// </summary>
		protected virtual void groupSummary_SummaryChanged(object sender, EventArgs e) {
			DataController.CalcGroupsSummary();
		}
		protected virtual void TotalSummary_SummaryChanged(object sender, EventArgs e) {
			DataController.CalcTotalSummary();
		}
		
		/// <summary>
		/// Returns null when the handle has no group info, when the group has no summary, or when
		/// the summary is not a Hashtable.
		/// </summary>
		internal virtual Hashtable GetGroupSummaryValues(int rowHandle) {
			CustomDataController.GroupRowInfo info = DataController.GetGroupRowInfo(rowHandle);
			if(info == null || info.Summary == null) return null;
			return info.Summary as Hashtable;
		}

		/// <summary>
		/// Shifts selected data-row handles after a row is inserted (added=true) or removed at
		/// rowHandle; negative handles are left as they are. Example: selection {2,5}, removing row
		/// 2 turns 2 into -999999, which is then dropped, and 5 into 4, giving {4}; inserting at 3
		/// turns {2,5} into {2,6}.
		/// </summary>
		internal virtual void UpdateSelection(int rowHandle, bool added) {
			int[] rows = GetSelectedRows();
			if(rows == null) return;
			bool needUpdate = false;
			for(int i = rows.Length - 1; i >= 0; i --) {
				int srh = rows[i];
				int srhn = srh;
				if(srhn >= 0) {
					if(added) {
						if(srhn >= rowHandle) srhn ++;
					}
					else {
						if(srhn == rowHandle) srhn = -999999;
						if(srhn >= rowHandle) srhn --;
					}
					if(srh != srhn) {
						needUpdate = true;
						rows[i] = srhn;
					}
				}
			}
			// The set is rebuilt only when a handle moved, and no selection notification is raised
			// either way.
			if(!needUpdate) return;
			SelectedRows.Clear();
			for(int i = rows.Length - 1; i >= 0; i --) {
				int handle = rows[i];
				if(handle != -999999)
					InternalSelectRow(handle);
			}
		}

		internal void InternalSelectRow(int rowHandle) { 
			SelectedRows.Add(rowHandle, null); 
		}
	}
}
