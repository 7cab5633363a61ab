/*
 * Keeps a grid's view of a data adapter's rows: it sorts through the adapter, builds a flat list
 * of group rows from the group columns, and derives the visible row list from the groups that are
 * expanded. Data rows use non-negative handles in adapter order, and group index i uses handle
 * -(i+1). Adapter ListChanged events drive either a full rebuild (DoReset, DoSort, DoGroupColumn)
 * or an in-place patch of the group list (InternalRowAdded, InternalRowDeleted, CreateNewGroup).
 * Each is followed by summary recalculation and a visible-list rebuild, all reading the shared
 * groupRows and visibleRows.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Globalization;
using System.Data;

using DevExpress.XtraGrid;

namespace DevExpress.Data
{
	#region CustomDataController
	/// <summary>
	/// Abstract base: subclasses supply IsReady, the adapter and column loading. The constructor
	/// calls the virtual CreateDataAdapter and CreateDataColumnsInfo, so overrides run before the
	/// subclass constructor body and cannot use fields that body sets.
	/// </summary>
	public abstract class CustomDataController : IDisposable
	{
		/// <summary>
		/// Sentinel for no row. It is negative, but IsGroupRow excludes it explicitly, so it is
		/// never treated as a group handle.
		/// </summary>
		public const int InvalidRowHandle = -999999;

		/// <summary>
		/// Culture used for string equality while grouping; DoReset refreshes it from the current
		/// culture on every reset.
		/// </summary>
		protected CultureInfo locale;

		/// <summary>
		/// Orders null and DBNull before every other value, then falls back to Comparer.Default.
		/// Reference-equal arguments, including two nulls, compare as 0. Used for Min/Max summaries
		/// and for sorting unique column values.
		/// </summary>
		internal class MyComparer : IComparer 
		{
			public int Compare(object x, object y)
			{
				if (x == y) return 0;

				if (x == null || x is DBNull) return -1;
				if (y == null || y is DBNull) return 1;

				return Comparer.Default.Compare(x, y);
			}
		}

		/// <summary>
		/// Single stateless instance shared by CalcSummaryInfo and GetUniqueColumnValues.
		/// </summary>
		static internal IComparer comparer = new MyComparer();

		DataManager dataManager;
		CustomDataAdapter dataAdapter;
		DataColumnsInfo columns;
		object dataSource;

		/// <summary>
		/// Maps a visible index to a row handle. Null means no grouping, and then the visible index
		/// equals the data row handle.
		/// </summary>
		ArrayList visibleRows;
		/// <summary>
		/// Flat group list that DoGroupColumn fills depth-first: each group is followed by its
		/// subgroups before its next sibling.
		/// </summary>
		ArrayList groupRows;

		/// <summary>
		/// Group columns in grouping order. After UpdateSortedList, the same DataColumnInfo objects
		/// also lead SortColumns.
		/// </summary>
		ArrayList groupColumns;
		ArrayList sortColumns;

		/// <summary>
		/// Nesting counters. lockSort defers DoSort until EndSort. lockUpdate makes DoReset return
		/// early until EndUpdate. internalLock lets DoReset skip re-sorting.
		/// </summary>
		int lockSort, lockUpdate, internalLock;

		bool inAddNewRow;
		bool caseSensitive;

		/// <summary>
		/// Level is the group column index, with 0 the outermost. ChildRowHandle is the first
		/// child: a data row handle for deepest-level groups and a group handle otherwise, and
		/// ChildRowCount counts data rows or child groups to match. ParentRowHandle is 0 for
		/// top-level groups, since 0 is never a group handle. Summary holds the Hashtable built by
		/// CalcGroupSummary.
		/// </summary>
		internal class GroupRowInfo
		{
			public byte Level;
			public bool Expanded;
			public int  ChildRowHandle, ParentRowHandle, ChildRowCount;
			public object Summary;

			public GroupRowInfo() : this((byte)0, false, 0, 0) {}

			/// <summary>
			/// ChildRowCount starts at 1 because a group is created for the row that opens it.
			/// </summary>
			public GroupRowInfo(byte level, bool expanded, int childRowHandle, int parentRowHandle ){
				Summary = null;
				Level = level;
				Expanded = expanded;
				ChildRowHandle = childRowHandle;
				ChildRowCount = 1;
				ParentRowHandle = parentRowHandle;
			}
		}

		/// <summary>
		/// Snapshot taken by DoBeforeGrouping so that DoAfterGrouping can restore expansion after
		/// regrouping.
		/// </summary>
		ArrayList oldGrouping;
		Hashtable oldGroupsHash;

		/// <summary>
		/// Selection state of one row, kept between PushSelection and PopSelection while
		/// DoRowChanged or DoRowMoved removes and re-adds that row.
		/// </summary>
		bool prevRowSelected;

		/// <summary>
		/// The adapter is created before the column info, and the ListChanged handler is attached
		/// last, once DataAdapter returns the new adapter.
		/// </summary>
		public CustomDataController(DataManager dataManager)
		{
			this.caseSensitive = false;
			this.locale = CultureInfo.CurrentCulture;
			this.dataManager = dataManager;
			inAddNewRow = false;
			groupColumns = new ArrayList();
			sortColumns = new ArrayList();
			internalLock = lockUpdate = lockSort = 0;
			groupRows = null;
			visibleRows = null;
			dataSource = null;

			dataAdapter = CreateDataAdapter();
			columns = CreateDataColumnsInfo();
			DataAdapter.ListChanged += new ListChangedEventHandler(OnDataAdapter_ListChanged);
		}

		/// <summary>
		/// Removing a newly created delegate works because delegates compare equal by target and
		/// method. dataAdapter is set to null so that a second call skips the detach.
		/// </summary>
		public virtual void Dispose()
		{
			CollapseAllDetails();
			if(dataAdapter != null) {
				DataAdapter.ListChanged -= new ListChangedEventHandler(OnDataAdapter_ListChanged);
				dataAdapter.Dispose();
			}
			dataAdapter = null;
		}

		public abstract bool IsReady { get; }
		protected abstract CustomDataAdapter CreateDataAdapter();
		protected abstract void LoadColumnDefinitions();

		public virtual CultureInfo Locale { 
			get { return locale; }
		}

		public virtual bool CaseSensitive {
			get { return caseSensitive; }
			set { caseSensitive = value; }
		}

		/// <summary>
		/// Reset triggers a full rebuild and is not forwarded, since DoReset raises its own Reset
		/// event. Item changes patch the grouping and are then passed on through ListChanged.
		/// Schema changes refresh column names and notify the DataManager instead of being
		/// forwarded.
		/// </summary>
		protected virtual void OnDataAdapter_ListChanged(object sender, ListChangedEventArgs e) {
			if(e.ListChangedType == ListChangedType.Reset) {
				DoReset();
				return;
			}
			if(e.ListChangedType == ListChangedType.ItemChanged) {
				DoRowChanged(e.NewIndex);
			}
			if(e.ListChangedType == ListChangedType.ItemMoved) {
				DoRowMoved(e.OldIndex, e.NewIndex);
			}
			if(e.ListChangedType == ListChangedType.ItemDeleted) {
				DoRowDeleted(e.NewIndex);
			}
			if(e.ListChangedType == ListChangedType.ItemAdded) {
				DoRowAdded(e.NewIndex);
			}
			if(e.ListChangedType == ListChangedType.PropertyDescriptorAdded || 
				e.ListChangedType == ListChangedType.PropertyDescriptorChanged || 
				e.ListChangedType == ListChangedType.PropertyDescriptorDeleted) {
					Columns.UpdateNames();
					DataManager.OnDataSourceChanged();
					return;
			}
			RaiseListChanged(e);
		}

		public virtual bool AllowNew { get { return true; } }
		public virtual bool AllowEdit { get { return true; } }
		public virtual bool AllowDelete { get { return true; } }
		/// <summary>
		/// The new-item row is never shown while any group column exists.
		/// </summary>
		public virtual bool ShowNewItemRow {
			get { return DataManager.ShowNewItemRow && GroupColumnCount == 0 && AllowNew; }
		}

		public virtual DataManager DataManager {
			get {
				return dataManager;
			}
		}

		/// <summary>
		/// Assigning the same reference does nothing. Otherwise the adapter is pointed at the new
		/// source before columns are reloaded from it.
		/// </summary>
		public virtual object DataSource {
			get { return dataSource; }
			set {
				if(DataSource == value) return;
				dataSource = value;
				DataAdapter.InitDataSource(DataSource);
				LoadColumnDefinitions();
			}
		}

		public virtual void ReloadColumns() {
			LoadColumnDefinitions();
		}

		public virtual void BeginSort() {
			lockSort++;
		}

		public virtual bool IsSortLocked { 
			get { return lockSort != 0; }
		}
		public virtual void EndSort() { 
			// Only the outermost EndSort sorts. Changes made while the lock was held are covered
			// by this single DoSort.
			if(--lockSort == 0) DoSort();
		}

		public virtual bool InAddNewRow {
			get { return inAddNewRow; }
			set { 
				if(InAddNewRow == value) return;
				// When new rows are not allowed, a request to enter add-new mode is stored as
				// false.
				if(!AllowNew) value = false;
				inAddNewRow = value;
			}
		}
		public virtual bool CanDeleteRow(int rowHandle) { 
			// Group rows and the new-item row have no deletable data row behind them.
			if(IsGroupRow(rowHandle)) return false;
			if(IsNewRow(rowHandle)) return false;
			return true;
		}
		public virtual void DeleteRow(int rowHandle) {
			if(!AllowDelete) return;
			if(!CanDeleteRow(rowHandle)) return;
			if(IsValidRowHandle(rowHandle)) DataAdapter.DeleteRow(rowHandle);
		}
		public virtual void AddNewRow(bool immediateAdd) {
			if(!AllowNew) return;
			DataManager.AddNewRow(immediateAdd);
		}

		public virtual void AddNewRow() { AddNewRow(false); }

		public virtual CustomDataAdapter DataAdapter { get { return dataAdapter; } }
		public virtual DataColumnsInfo Columns { get { return columns; } }

		public virtual ArrayList VisibleRows { get { return visibleRows; } }
		public virtual ArrayList GroupRows { get { return groupRows; } }

		/// <summary>
		/// Adapter rows that carry data: DataRowCount minus the new-item row and minus detached
		/// rows. Example: 10 adapter rows with ShowNewItemRow on give DataRowCount 11 and
		/// RealDataRowCount 10 when no rows are detached.
		/// </summary>
		public virtual int RealDataRowCount { 
			get {
				int result = DataRowCount;
				if(ShowNewItemRow) result--;
				result -= DetachedRowCount;
				return result;
			}
		}

		/// <summary>
		/// The new-item row counts as one extra handle, equal to DataAdapter.RowCount.
		/// </summary>
		public virtual int DataRowCount { get { return DataAdapter.RowCount + (ShowNewItemRow ? 1 : 0); } }
		public virtual int VisibleRowCount { 
			get { 
				if(VisibleRows != null) return VisibleRows.Count;
				return DataRowCount;
			}
		}

		protected void BeginUpdate() { lockUpdate++; }
		protected void EndUpdate() {
			// Only the outermost EndUpdate runs the deferred reset.
			if(--lockUpdate == 0) DoReset();
		}

		/// <summary>
		/// Releasing this lock triggers nothing. It only tells DoReset to skip re-sorting while a
		/// caller such as SetRowFilter sorts on its own.
		/// </summary>
		internal virtual void InternalBeginUpdate() { internalLock++; }
		internal virtual void InternalEndUpdate() { internalLock--; }

		/// <summary>
		/// Hook that DoReset runs after clearing grouping and sorting, so a subclass can rebuild
		/// its sort columns before DoSort.
		/// </summary>
		protected virtual void UpdateControllerSorting(){}

		protected virtual void UpdateLocale() {
			locale = CultureInfo.CurrentCulture;
		}

		/// <summary>
		/// Details are collapsed even when BeginUpdate defers the rest of the reset. When the
		/// DataManager does not control the data source, grouping and sorting are discarded and
		/// rebuilt through UpdateControllerSorting. Summaries are computed before the current row
		/// moves and before Reset and CurrentChanged are raised.
		/// </summary>
		internal void DoReset() {
			CollapseAllDetails();
			if(lockUpdate != 0) return;
			this.UpdateLocale();
			if(internalLock == 0) {
				if(!DataManager.ControlDataSource) {
					InternalClearGrouping();
					InternalClearSorting();
					UpdateControllerSorting();
				}
				DoSort();
			}
			CalcTotalSummary();
			// With no rows this is InvalidRowHandle.
			int firstRowHandle = GetVisibleRowHandle(0);
			DataManager.InternalSetCurrentRow(firstRowHandle);
			RaiseReset();
			DataManager.RaiseCurrentChanged();
		}

		#region creating info objects
		protected virtual DataColumnsInfo CreateDataColumnsInfo() { return new DataColumnsInfo(); }
		protected virtual DataColumnInfo CreateDataColumnInfo() { return new DataColumnInfo(Columns); }
		#endregion

		protected virtual ArrayList GroupColumns { get { return groupColumns; } }
		internal virtual ArrayList SortColumns { get { return sortColumns; } }
		public virtual int GroupColumnCount { get { return GroupColumns.Count; } }
		public virtual int SortColumnCount { get { return SortColumns.Count; } }

		/// <summary> Returns the rowHandle for rowIndex passed.</summary>
		public virtual int GetVisibleRowHandle(int rowIndex)
		{
			// Without grouping, the visible index is the data handle itself, bounded by
			// DataRowCount, which includes the new-item row. With grouping, the handle is looked
			// up in VisibleRows.
			if(!IsReady) return InvalidRowHandle;
			if(VisibleRows == null) {
				if(rowIndex >= DataRowCount)
					return InvalidRowHandle;
				return rowIndex;
			}
			if(rowIndex >= VisibleRowCount) return InvalidRowHandle;
			return (int)VisibleRows[rowIndex];
		}

		/// <summary>
		/// Full rebuild in this order: snapshot expansion, sort through the adapter, group rows
		/// recursively, restore expansion, build the visible list, then compute group summaries.
		/// Selection is cleared even when sorting is locked or the controller is not ready.
		/// </summary>
		protected virtual void DoSort()
		{
			DataManager.ClearSelection();

			if(IsSortLocked)
				return;
			if(!IsReady)
				return;
			// Must run before groupRows is replaced below, because it reads the old groups.
			DoBeforeGrouping();
			
			RaiseOnStartSorting();
			try {
				UpdateSorting();
				
				// groupRows is replaced even when no grouping follows, which leaves an empty list
				// rather than null.
				groupRows = new ArrayList();				
				int count = this.RealDataRowCount;
				// With no group columns or no data rows, visibleRows stays null, so handles map
				// one-to-one to visible indexes.
				if(GroupColumnCount == 0 || count == 0)	{
					visibleRows = null;
					return;
				}
				RaiseOnStartGrouping();
				try {
					// Grouping relies on the sort just done. UpdateSortedList puts group columns
					// first, so rows with equal group values are adjacent.
					DoGroupColumn(0, 0, count, 0);
					DoAfterGrouping();
					MakeVisibleRowList();
					CalcGroupsSummary();
				}
				finally {
					RaiseOnEndGrouping();
				}
			}
			finally {
				RaiseOnEndSorting();
			}
		}

		/// <summary>
		/// Records each expanded group under the row object of its first data row, unwrapping a
		/// DataRowView to its DataRow so the key is the row itself. The level is boxed as a byte
		/// and DoAfterGrouping unboxes it as byte, so the stored type must not change. An empty
		/// snapshot becomes null.
		/// </summary>
		protected virtual void DoBeforeGrouping() {
			oldGroupsHash = null;
			oldGrouping = null;
			if(!DataManager.SaveExpandedGroups || GroupColumnCount == 0) return;
			if(groupRows == null || groupRows.Count == 0) return;
			oldGrouping = (ArrayList)GroupColumns.Clone();
			int count = groupRows.Count;
			oldGroupsHash = new Hashtable();
			for(int n = 0; n < count; n ++) {
				GroupRowInfo info = groupRows[n] as GroupRowInfo;
				if(info.Expanded) {
					int handle = GetDataRowHandleByGroupInfo(info);
					if(IsValidRowHandle(handle)) {
						object row = DataAdapter.GetRow(handle);
						if(row != null) {
							if(row is DataRowView) row = ((DataRowView)row).Row;
							oldGroupsHash[row] = (object)info.Level;
						}
					}
				}
			}
			if(oldGroupsHash.Count == 0) oldGroupsHash = null;
		}

		/// <summary>
		/// Restores expansion only when the group columns are the same objects in the same order as
		/// before. For each data row in the snapshot, it climbs from the row's deepest group to the
		/// top and expands every group whose Level is not greater than the recorded one. Example: a
		/// row recorded at level 1, under groups of levels 2, 1 and 0, expands the level 1 and
		/// level 0 groups.
		/// </summary>
		protected virtual void DoAfterGrouping() {
			if(!DataManager.SaveExpandedGroups) return;
			if(oldGroupsHash == null || oldGrouping == null || oldGrouping.Count != GroupColumnCount) return;
			for(int i = 0; i < oldGrouping.Count; i ++) if(oldGrouping[i] != GroupColumns[i]) return;
			int count = DataRowCount;
			for(int handle = 0; handle < count; handle ++) {
				object row = GetRow(handle);
				if(row is DataRowView) row = ((DataRowView)row).Row;
				if(!oldGroupsHash.ContainsKey(row)) continue;
				byte level = (byte)oldGroupsHash[row];
				GroupRowInfo info = GetGroupInfoByDataRowHandle(handle);
				while(info != null) {
					if(info.Level <= level) info.Expanded = true;
					// ParentRowHandle 0 marks a top-level group and ends the climb.
					if(info.ParentRowHandle == 0) break;
					info = GetGroupRowInfo(info.ParentRowHandle);
				}
			}
		}

		protected virtual void RaiseOnStartSorting() {
			if (StartSorting != null) StartSorting(this, EventArgs.Empty);
		}

		protected virtual void RaiseOnEndSorting() {
			if (EndSorting != null) EndSorting(this, EventArgs.Empty);
		}
		protected virtual void RaiseOnStartGrouping() {
			if (StartGrouping != null) StartGrouping(this, EventArgs.Empty);
		}

		protected virtual void RaiseOnEndGrouping() {
			if (EndGrouping != null) EndGrouping(this, EventArgs.Empty);
		}

		/// <summary>
		/// Rebuilds visibleRows in place, starting from each top-level group in order. nCurRow
		/// tracks the group index of every entry, whether or not it is top-level.
		/// </summary>
		protected virtual void MakeVisibleRowList()
		{		
			if(!IsGroupMode) {
				visibleRows = null;
				return;
			}
			int nCurRow = 0;
			int rCount = GroupRows.Count;
			if(VisibleRows != null) 
				VisibleRows.Clear(); 
			else 
				visibleRows = new ArrayList(rCount);
			for(int i = 0; i < rCount; i++)	{
				GroupRowInfo ri = groupRows[i] as GroupRowInfo;
				if(ri.Level == 0)
					AddGroupToVisibleRowList(VisibleRows, ri, nCurRow, ri.Expanded, false);
				nCurRow++;
			}
		}

		/// <summary>
		/// Adds the group's handle, then adds its children if the group is expanded or alwaysExpand
		/// is set. Child groups are found by walking handles downward from ChildRowHandle (c--
		/// moves to the next group index): groups one level deeper are taken, and the walk stops at
		/// the next group of the same level or at the list end. Deepest groups add ChildRowCount
		/// consecutive data handles; for example, ChildRowHandle 4 with count 3 adds 4, 5 and 6.
		/// </summary>
		internal void AddGroupToVisibleRowList(ArrayList visibleRows, GroupRowInfo ri, int index, bool expanded, bool alwaysExpand) {
			if(ri == null) return;
			// index is a group index in the top call and GroupIndex2RowHandle(c) in recursion. The
			// conversion is its own inverse, so both cases yield the group's handle here.
			visibleRows.Add(GroupIndex2RowHandle(index));
			if(!expanded && !alwaysExpand) return;
			if(IsGroupRow(ri.ChildRowHandle)) {
				int c = ri.ChildRowHandle;
				for(;;) {
					GroupRowInfo child = GetGroupRowInfo(c);
					if(child == null || child.Level == ri.Level) break;
					if(child.Level == ri.Level + 1) {
						AddGroupToVisibleRowList(visibleRows, child, GroupIndex2RowHandle(c), child.Expanded, alwaysExpand);
					}
					c--;
				}
				return;
			}
			for(int c = 0; c < ri.ChildRowCount; c++)
				visibleRows.Add(ri.ChildRowHandle + c);
		}

		/// <summary>
		/// Non-negative handles are data rows and give null. Handles whose index lies beyond
		/// GroupRows also give null, which covers InvalidRowHandle whenever there are fewer than
		/// 999999 groups.
		/// </summary>
		internal GroupRowInfo GetGroupRowInfo(int rowHandle) { 
			if(rowHandle > -1) return null;
			int groupIndex = RowHandle2GroupIndex(rowHandle);
			if(GroupRows != null && groupIndex < GroupRows.Count)
				return GroupRows[groupIndex] as GroupRowInfo;
			return null;
		}

		public bool IsGroupMode { get { return GroupColumnCount > 0; } }

		public bool IsGroupExpanded(int rowHandle) { 
			GroupRowInfo info = GetGroupRowInfo(rowHandle);
			if(info == null) return false;
			return info.Expanded;
		}

		public bool IsNewRow(int rowHandle) { 
			if(IsGroupRow(rowHandle)) return false;
			// The new-item row is the last data handle, DataRowCount - 1, and it exists only while
			// ShowNewItemRow holds.
			if(ShowNewItemRow && rowHandle == DataRowCount - 1)
				return true;
			return false;
		}
		/// <summary>
		/// Every negative value except InvalidRowHandle counts as a group row. The range is checked
		/// in IsValidRowHandle, not here.
		/// </summary>
		public bool IsGroupRow(int rowHandle) { return rowHandle < 0 && rowHandle != InvalidRowHandle; }

		public bool IsValidRowHandle(int rowHandle) { 
			if(!IsReady) return false;
			if(rowHandle == InvalidRowHandle) return false;
			if(IsGroupRow(rowHandle)) {
				if(GroupRows == null) return false;
				return (GroupRows.Count > 0 && RowHandle2GroupIndex(rowHandle) < GroupRows.Count);
			}
			// The new-item row's handle passes, because DataRowCount includes it.
			if(rowHandle >= DataRowCount) 
				return false;
			return true;
		}

		public bool IsValidColumnName(string columnName) {
			if(!IsReady) return false;
			return (Columns[columnName]) != null;
		}
		public bool IsValidColumnHandle(int columnHandle) { 
			return columnHandle > -1 && columnHandle < Columns.Count;
		}

		public virtual bool CanFilter { get { return false; } }
		public virtual bool CanSort { get { return false; } }
		public virtual bool CanSortColumn(int columnHandle) { return CanSort; }

		/// <summary>
		/// Nests both locks. A reset raised while the filter changes stops early under lockUpdate,
		/// and GroupRows is emptied so no expansion is carried over. DoSort then rebuilds the
		/// groups. EndUpdate's DoReset skips sorting because internalLock is still held, but it
		/// still computes totals, moves the current row and raises Reset.
		/// </summary>
		protected virtual void SetRowFilter(string newFilter) {
			InternalBeginUpdate();
			try {
				BeginUpdate();
				try {
					DataAdapter.RowFilter = newFilter;
					if(GroupRows != null) GroupRows.Clear();
					DoSort();
				}
				finally {
					EndUpdate();
				}
			}
			finally {
				InternalEndUpdate();
			}
		}

		/// <summary>
		/// Returns -1 for a row hidden inside a collapsed group. The lookup is a linear search.
		/// </summary>
		public virtual int RowHandle2VisibleIndex(int rowHandle)	{
			if(VisibleRows == null)
				return rowHandle;
			return VisibleRows.IndexOf(rowHandle);
		}

		/// <summary>
		/// Group index 0 maps to handle -1 and index 2 to handle -3. Both methods compute -(x+1),
		/// so each is its own inverse and the two are interchangeable.
		/// </summary>
		internal int GroupIndex2RowHandle(int groupIndex) { return 0 - (groupIndex + 1); }
		internal int RowHandle2GroupIndex(int rowHandle) { return 0 - rowHandle - 1; }

		/// <summary>
		/// Moves each group column to the sort position equal to its group position. A column moved
		/// or inserted here is forced to Ascending, while one already in place keeps its order.
		/// Example: groups [B] and sorts [A, B descending] become sorts [B ascending, A].
		/// </summary>
		private void UpdateSortedList()	{
			for(int i = 0; i < GroupColumnCount; i++)	{
				DataColumnInfo columninfo = GetGroupColumn(i);
				int k = SortColumns.IndexOf(columninfo);
				if(k != i)	{
					if(k != -1)
						SortColumns.RemoveAt(k);
					columninfo.SortOrder = ColumnSortOrder.Ascending;
					SortColumns.Insert(i, columninfo);
				}
			}
		}

		public string GetRowDisplayText(int rowHandle, int columnHandle) {
			object o = GetRowValue(rowHandle, columnHandle);
			if(o != null) return o.ToString();
			return "";
		}

		public int GetDataRowHandleByGroupRowHandle(int groupRowHandle) {
			// A group handle resolves to the first data row beneath it, descending through nested
			// groups.
			if(IsGroupRow(groupRowHandle)) return GetDataRowHandleByGroupInfo(GetGroupRowInfo(groupRowHandle));
			return groupRowHandle;
		}

		internal int GetDataRowHandleByGroupInfo(GroupRowInfo ri) {
			if(ri == null) return InvalidRowHandle;
			if(IsGroupRow(ri.ChildRowHandle)) return GetDataRowHandleByGroupInfo(GetGroupRowInfo(ri.ChildRowHandle));
			return ri.ChildRowHandle;
		}

		/// <summary>
		/// A group's value is read from its first data row, in the column grouped at the group's
		/// level.
		/// </summary>
		public virtual object GetGroupRowValue(int rowHandle) {
			GroupRowInfo groupInfo = GetGroupRowInfo(rowHandle);
			int dataRowHandle = GetDataRowHandleByGroupInfo(groupInfo);
			return DataAdapter.GetRowValue(dataRowHandle, GetGroupColumnHandle(groupInfo.Level));
		}

		public virtual object GetRow(int rowHandle) { return DataAdapter.GetRow(rowHandle); }

		public virtual object GetRowValue(int rowHandle, int columnHandle) {
			if(IsNewRow(rowHandle)) return null;
			if(IsValidRowHandle(rowHandle) && IsValidColumnHandle(columnHandle))
				if(IsGroupRow(rowHandle)) return GetGroupRowValue(rowHandle);
				else return DataAdapter.GetRowValue(rowHandle, columnHandle);
			return null;
		}

		public virtual void SetRowValue(int rowHandle, int columnHandle, object value)
		{
			// Writing into the new-item row first has the DataManager add the row immediately. The
			// handle is then checked against the counts as they stand after that add. Group rows
			// are never written, and BeginEdit precedes each write.
			if(IsNewRow(rowHandle)) AddNewRow(true);
			if(IsValidRowHandle(rowHandle) && IsValidColumnHandle(columnHandle) && !IsGroupRow(rowHandle)) {
				DataManager.BeginEdit();
				DataAdapter.SetRowValue(rowHandle, columnHandle, value);
			}
		}

		public int GetSortColumnHandle(int sortIndex)
		{
			DataColumnInfo columninfo = GetSortColumn(sortIndex);
			if(columninfo != null)
				return columninfo.Handle;
			return -1;
		}

		public int GetGroupColumnHandle(int groupIndex)
		{
			DataColumnInfo columninfo = GetGroupColumn(groupIndex);
			if(columninfo != null)
				return columninfo.Handle;
			return -1;
		}

		public int GetGroupIndexByColumnHandle(int columnHandle)	{
			if(!IsGroupMode) return -1;
			for(int i = 0; i < GroupColumnCount; i++)	{
				if(GetGroupColumn(i).Handle == columnHandle)
					return i;
			}
			return -1;
		}

		public int GetSortIndexByColumnHandle(int columnHandle)	{
			if(SortColumnCount < 1)	return -1;
			for(int i = 0; i < SortColumnCount; i++)	{
				if(GetSortColumn(i).Handle == columnHandle)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Reads the order stored on the column. SortByColumn and UpdateSortedList keep it in step
		/// with SortColumns.
		/// </summary>
		public ColumnSortOrder GetColumnSortOrder(int columnHandle) {
			DataColumnInfo column = Columns[columnHandle];
			if(column != null) return column.SortOrder;
			return DevExpress.XtraGrid.ColumnSortOrder.None;
		}

		/// <summary>
		/// Data rows sit one level below the deepest group. With two group columns, groups have
		/// levels 0 and 1 and data rows report 2.
		/// </summary>
		public int GetRowLevel(int rowHandle) {
			if(!IsGroupMode) return 0;
			if(rowHandle == InvalidRowHandle) return 0;
			if(IsGroupRow(rowHandle)) return GetGroupRowInfo(rowHandle).Level;
			return GroupColumnCount;
		}

		/// <summary>
		/// Returns null when nothing is grouped. An out-of-range index throws from the ArrayList
		/// indexer.
		/// </summary>
		protected DataColumnInfo GetGroupColumn(int groupIndex) { 
			if(!IsGroupMode) return null;
			return (DataColumnInfo)GroupColumns[groupIndex]; 
		}
		protected DataColumnInfo GetSortColumn(int sortIndex)	{ return (DataColumnInfo)SortColumns[sortIndex]; }

		/// <summary>
		/// Scans count sorted rows from startRow, opens a group at each change of value in this
		/// level's column, and returns how many groups it opened. The extra pass at i == count
		/// closes the last group. When deeper group columns exist, a closed group is regrouped
		/// recursively: ChildRowHandle becomes the handle of the next group to be added, which is
		/// its first subgroup, and ChildRowCount becomes the subgroup count. Example: values x, x,
		/// y give groups starting at rows 0 and 2, with counts 2 and 1.
		/// </summary>
		protected virtual int DoGroupColumn(int groupColumnIndex, int startRow, int count, int parentRow)
		{
			int prevParentRow = parentRow;
			int columnhandle = GetGroupColumn(groupColumnIndex).Handle;
			int prevStartRow = startRow;
			int groupColCount = GroupColumnCount;
			object oldValue = null;
			GroupRowInfo ri = null;
			int result = 0;
			for(int i = 0; i < count + 1; i++) {
				object curValue = null;
				if(i != count){
					curValue = DataAdapter.GetRowValue(i + startRow, columnhandle);
					if(i != 0 && IsEqualValues(curValue, oldValue)) {
						ri.ChildRowCount++;
						continue;
					}
					oldValue = curValue;
				}
				if(i != 0) {
					if(groupColumnIndex + 1 < groupColCount){
						ri.ChildRowHandle = GroupIndex2RowHandle(groupRows.Count);
						// prevParentRow still holds the index of the group being closed, because
						// the next group is only added after this. Its subgroups therefore get
						// that group as their parent.
						ri.ChildRowCount = DoGroupColumn(groupColumnIndex + 1, prevStartRow, ri.ChildRowCount, GroupIndex2RowHandle(prevParentRow));
						prevStartRow = startRow + i;
					}
				}
				if(i == count) break;
				ri = new GroupRowInfo((byte)groupColumnIndex, false, i + startRow, parentRow);
				prevParentRow = groupRows.Add(ri);
				result ++;
			}
			return result;
		}

		protected virtual bool IsEqualValues(object val1, object val2){
			// Two nulls are equal, and null never equals a non-null value.
			if(val1 == null || val2 == null) return val1 == val2;
			return IsEqualNonNullValues(val1, val2);
		}

		/// <summary>
		/// Strings are compared under Locale, ignoring case unless CaseSensitive is set. Other
		/// values use Equals, so boxed values of different types, such as int 1 and long 1, are not
		/// equal.
		/// </summary>
		protected virtual bool IsEqualNonNullValues(object val1, object val2) {
			if(val1 is string && val2 is string)
				return Locale.CompareInfo.Compare((string)val1, (string)val2, CaseSensitive ? CompareOptions.None: CompareOptions.IgnoreCase) == 0;
			return val1.Equals(val2);
		}

		public virtual void UpdateSorting(){
			DoInternalSort();
		}

		/// <summary>
		/// A sort lock skips adapter sorting. Otherwise the group columns are moved to the front of
		/// SortColumns before the adapter sorts.
		/// </summary>
		protected virtual void DoInternalSort(){
			if(IsSortLocked) return;
			UpdateSortedList();
			DataAdapter.DoSort(SortColumns);
		}

		/// <summary>
		/// Both methods rebuild at once through DoSort.
		/// </summary>
		public void ClearGrouping() { InternalClearGrouping(); DoSort(); }
		public void ClearSorting() { InternalClearSorting(); DoSort(); }

		/// <summary>
		/// Grouping needs its columns sorted, so the sort list is reset to the group columns and
		/// every other column's SortOrder becomes None.
		/// </summary>
		protected virtual void InternalClearSorting()
		{
			DataAdapter.InternalClearSorting();
			SortColumns.Clear();
			SortColumns.AddRange(GroupColumns);
			foreach(DataColumnInfo info in Columns) {
				if(!GroupColumns.Contains(info)) {
					info.SortOrder = ColumnSortOrder.None;
				}
			}
		}

		/// <summary>
		/// SortColumns is left as it is. Setting visibleRows to null returns the view to one row
		/// per handle.
		/// </summary>
		protected virtual void InternalClearGrouping() {
			groupColumns.Clear();
			groupRows = new ArrayList();
			visibleRows = null;
		}

		/// <summary>
		/// The flags are changed first and the visible list is rebuilt once afterwards.
		/// </summary>
		public void CollapseAllGroups()
		{
			if(!IsGroupMode) return;
			foreach (GroupRowInfo group in GroupRows) group.Expanded = false;
			MakeVisibleRowList();
		}

		public void CollapseGroupLevel(byte lev)
			{
				if(!IsGroupMode) return;
				for (int i = 0; i < GroupRows.Count; i++) {
					GroupRowInfo group = GroupRows[i] as GroupRowInfo;
					if (group.Level == lev)	group.Expanded = false;
				}
				MakeVisibleRowList();
		}

		/// <summary>
		/// The visible list is rebuilt only when some flag actually changed.
		/// </summary>
		public void CollapseGroup(int rowHandle, bool recursive) {
			if(SetGroupExpanded(rowHandle, false, recursive))
				MakeVisibleRowList();
		}

		public void ExpandGroup(int rowHandle, bool recursive) {
			if(SetGroupExpanded(rowHandle, true, recursive))
				MakeVisibleRowList();
		}

		public void ExpandAllGroups()
		{
			if(!IsGroupMode) return;
			foreach(GroupRowInfo group in GroupRows) 
				group.Expanded = true;
			MakeVisibleRowList();
		}

		public void ExpandGroupLevel(byte lev)
		{
			if(!IsGroupMode) return;
			for(int i = 0; i < GroupRows.Count; i++)
			{
				GroupRowInfo group = GroupRows[i] as GroupRowInfo;
				if(group.Level == lev)
					group.Expanded = true;
			}
			MakeVisibleRowList();
		}

		/// <summary>
		/// Does nothing when the row is already in the visible list. Otherwise it expands each
		/// ancestor, from the nearest group upward. The loop ends after a top-level group, whose
		/// ParentRowHandle 0 is not a group handle. Each ExpandGroup call rebuilds the visible
		/// list.
		/// </summary>
		public virtual void MakeRowVisible(int rowHandle)
		{
			if(!IsGroupMode) return;
			if(RowHandle2VisibleIndex(rowHandle) != -1) return;
			rowHandle = GetParentRowHandle(rowHandle);
			while (rowHandle != InvalidRowHandle && IsGroupRow(rowHandle)) {
				ExpandGroup(rowHandle, false);
				rowHandle = GetParentRowHandle(rowHandle);
			}
		}

		/// <summary>
		/// Returns true if this group changed state or, when recursive, if any descendant did.
		/// Children after the first are found with GetChildRowHandle, and data-row children are
		/// skipped.
		/// </summary>
		protected bool SetGroupExpanded(int rowHandle, bool expanded, bool recursive) {
			bool result = false;
			GroupRowInfo ri = GetGroupRowInfo(rowHandle);
			if(ri == null) return false;
			if(ri.Expanded != expanded) {
				result = true;
				ri.Expanded = expanded;
			}
			if(recursive){
				for(int i = 0; i < ri.ChildRowCount; i ++){
					int childRow = ri.ChildRowHandle;
					if(i != 0) childRow = GetChildRowHandle(rowHandle, i);
					if(IsGroupRow(childRow))
						result = SetGroupExpanded(childRow, expanded, recursive) | result;
				}
			}
			return result;
		}


		/// <summary>
		/// Unless ri is top-level, climbs at least one parent, stopping at the first ancestor whose
		/// level is at most reqLevel. Example: from a level 2 group with reqLevel 0, it passes the
		/// level 1 parent and returns the level 0 grandparent.
		/// </summary>
		private GroupRowInfo GetParentGroupInfoByLevel(GroupRowInfo ri, int reqLevel)
		{
			while(ri.Level != 0) {
				ri = GroupRows[this.RowHandle2GroupIndex(ri.ParentRowHandle)] as GroupRowInfo;
				if (ri.Level <= reqLevel) return ri;
			}
			return ri;
		}

		/// <summary>
		/// Linear scan for the group with a data-row child whose range [ChildRowHandle,
		/// ChildRowHandle + ChildRowCount) contains the handle. Returns -1 for group handles and
		/// for rows that belong to no group.
		/// </summary>
		protected int GetGroupIndexByDataRowHandle(int rowHandle)
		{
			if(IsGroupRow(rowHandle)) return -1;
			for(int i = 0; i < groupRows.Count; i++) {
				GroupRowInfo ri = groupRows[i] as GroupRowInfo;
				if(ri.ChildRowHandle > -1 && 
					ri.ChildRowHandle <= rowHandle && 
					ri.ChildRowHandle + ri.ChildRowCount > rowHandle)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// A data row's parent is its deepest group, and a group's parent is its ParentRowHandle,
		/// which is 0 at the top level. Any other input yields InvalidRowHandle.
		/// </summary>
		public int GetParentRowHandle(int rowHandle) {
			GroupRowInfo ri = null;
			if(IsGroupRow(rowHandle)) {
				ri = GetGroupRowInfo(rowHandle);
			}else{
				int groupIndex = GetGroupIndexByDataRowHandle(rowHandle);
				if(groupIndex != -1) return GroupIndex2RowHandle(groupIndex);
			}
			if(ri == null) return InvalidRowHandle;
			return ri.ParentRowHandle;
		}

		public int GetChildRowCount(int rowHandle) {
			GroupRowInfo ri = GetGroupRowInfo(rowHandle);
			if(ri == null) return 0;
			return ri.ChildRowCount;
		}

		/// <summary>
		/// For a group with subgroups, scans forward from the group's position, counting groups one
		/// level deeper and stopping at any group of the same or a lower level number. For a
		/// deepest group, the child is an offset from the first data row: ChildRowHandle 5 with
		/// childIndex 2 gives 7.
		/// </summary>
		public int GetChildRowHandle(int rowHandle, int childIndex) {
			GroupRowInfo ri = GetGroupRowInfo(rowHandle);
			if(ri == null) return InvalidRowHandle;
			if(childIndex >= ri.ChildRowCount) return InvalidRowHandle;
			if(IsGroupRow(ri.ChildRowHandle)) {
				int p = GroupRows.IndexOf(ri);
				int cnt = 0;
				for(int i = p + 1; i < GroupRows.Count; i++) {
					GroupRowInfo child = GroupRows[i] as GroupRowInfo;
					if(ri.Level == child.Level - 1) {
						if(cnt++ == childIndex) return GroupIndex2RowHandle(i);
					}
					if(ri.Level >= child.Level) break;
				}
				return InvalidRowHandle;
			}
			return ri.ChildRowHandle + childIndex;
		}

		public virtual int GetColumnGroupIndex(int columnHandle) { 
			return GroupColumns.IndexOf(Columns[columnHandle]);
		}

		/// <summary>
		/// index is clamped to the range -1..GroupColumnCount, and -1 removes the column. A move
		/// inserts first and removes the old entry afterwards, shifting the old position when the
		/// insert lands before it. Example: moving C to 0 in [A, B, C] gives [C, A, B, C], then
		/// removing index 3 gives [C, A, B].
		/// </summary>
		public void GroupByColumn(int columnHandle, int index)
		{
			if(!CanSortColumn(columnHandle)) return;
			DataColumnInfo info = Columns[columnHandle];
			if(info == null) return;
			int prevIndex = GetColumnGroupIndex(columnHandle);
			if(index < 0) index = -1;
			if(index > GroupColumnCount) index = GroupColumnCount;
			if(index == prevIndex) return;
			if(index == -1) GroupColumns.RemoveAt(prevIndex);
			else {
				GroupColumns.Insert(index, info); 
				if(prevIndex != -1) {
					if(index < prevIndex) prevIndex ++;
					GroupColumns.RemoveAt(prevIndex);
				}
			}
			DoSort();
		}

		/// <summary>
		/// None removes the column from the sort list. Any other order appends the column if it is
		/// absent; a column already present keeps its position with the new order.
		/// </summary>
		public void SortByColumn(int columnHandle, ColumnSortOrder order)
		{
			if(!CanSortColumn(columnHandle)) return;
			DataColumnInfo info = Columns[columnHandle];
			if(info == null) return;
			if(GetColumnSortOrder(columnHandle) == order)	return;
			if(order == DevExpress.XtraGrid.ColumnSortOrder.None)
				SortColumns.Remove(info);
			else {
				if(!SortColumns.Contains(info))
					SortColumns.Add(info);
			}
			info.SortOrder = order;
			DoSort();
		}

		public virtual bool CanRowEdited(int rowHandle) {
			// Editing requires the DataManager's current row to be a valid data row.
			if(!IsValidRowHandle(DataManager.CurrentRow)) return false;
			if(IsGroupRow(DataManager.CurrentRow)) return false;
			return true;
		}

		public bool CurrentRowEditing { 
			get { 
				if(!CanRowEdited(DataManager.CurrentRow)) return false;
				return DataAdapter.GetRowEditing(DataManager.CurrentRow);
			}
		}

		public virtual void SetEditingMode(EditingModeEnum editingMode) {
			if(!CanRowEdited(DataManager.CurrentRow)) return;
			DataAdapter.SetRowEditing(DataManager.CurrentRow, editingMode);
		}

		public bool CurrentRowModified { 
			get { 
				if(!IsValidRowHandle(DataManager.CurrentRow)) return false;
				if(IsGroupRow(DataManager.CurrentRow)) return false;
				// The new-item row reports itself as unmodified, as group rows do.
				if(IsNewRow(DataManager.CurrentRow)) return false;
				return DataAdapter.GetRowModified(DataManager.CurrentRow);
			}
		}

		protected virtual void RaiseReset() {
			if (Reset != null) Reset(this, EventArgs.Empty);
		}

		protected virtual void RaiseListChanged(ListChangedEventArgs e) {
			if (ListChanged != null) ListChanged(this, e);
		}

		internal virtual void RaiseVisibleListChanged() {
			if (VisibleListChanged != null) VisibleListChanged(this, EventArgs.Empty);
		}

		#region Row editing
		public virtual void CancelUpdateCurrentRow() {
			// The edit is cancelled in both branches, and add-new mode is also cleared in the
			// first.
			if(InAddNewRow) {
				DataManager.CancelEdit();
				InAddNewRow = false;
			}else {
				DataManager.CancelEdit();
			}
		}

		public virtual void UpdateCurrentRowSorting() {
			DataAdapter.UpdateRowSorting(DataManager.CurrentRow);
		}

		public virtual void UpdateCurrentRow() {
			// The edit is ended in both branches, and add-new mode is also cleared in the first.
			if(InAddNewRow) {
				DataManager.EndEdit();
				InAddNewRow = false;
			}else {
				DataManager.EndEdit();
			}
		}
		#endregion

		#region Summary
		public virtual void CalcSummary() {
			CalcGroupsSummary();
			CalcTotalSummary();
		}

		/// <summary>
		/// Builds a new Hashtable keyed by SummaryItem from the first sCount group summary items
		/// that have a resolved column. Results vetoed through CustomSummaryExists are left out.
		/// The table replaces the group's Summary.
		/// </summary>
		internal virtual void CalcGroupSummary(int groupRowHandle, GroupRowInfo groupInfo, int sCount) {
			Hashtable summary = new Hashtable();
			for(int i = 0; i < sCount; i ++) {
				SummaryItem item = this.DataManager.GroupSummary[i];
				if(item.ColumnHandle != -1) {
					bool validResult = true;
					object val = CalcSummaryInfo(groupRowHandle, item, groupInfo.ChildRowHandle,
						groupInfo.ChildRowCount, ref validResult);
					if(validResult) summary.Add(item, val);
				}
			}
			groupInfo.Summary = summary;
		}

		/// <summary>
		/// Resolves each item's column handle once, then summarises every group by its group handle
		/// and raises GroupSummaryChanged.
		/// </summary>
		public virtual void CalcGroupsSummary() {
			if(!ShouldCalcGroupSummary) return;
			if(GroupColumnCount == 0) return;
			if(GroupRows.Count == 0) return;
			int groupRowsCount = GroupRows.Count;
			int sCount = DataManager.GroupSummary.Count;
			for(int i = 0; i < sCount; i ++)
				DataManager.GroupSummary[i].UpdateColumnHandle();

			for(int n = 0; n < groupRowsCount; n ++) {
				GroupRowInfo groupInfo = GroupRows[n] as GroupRowInfo;
				CalcGroupSummary(GroupIndex2RowHandle(n), groupInfo, sCount);
			}
			if(GroupSummaryChanged != null) GroupSummaryChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Totals cover data rows 0 to RealDataRowCount - 1, so the new-item row is excluded, and
		/// items of type None are skipped. Each result is stored in the item's summaryValue.
		/// </summary>
		public virtual void CalcTotalSummary() {
			if(!ShouldCalcTotalSummary) return;
			int rowCount = RealDataRowCount;
			for(int i = 0; i < DataManager.TotalSummary.Count; i ++) {
				SummaryItem sum = DataManager.TotalSummary[i];
				if(sum.SummaryType == SummaryItemType.None) continue;
				sum.UpdateColumnHandle();
				bool validResult = true;
				sum.summaryValue = CalcSummaryInfo(0, sum, 0, rowCount, ref validResult);
			}
			if(TotalSummaryChanged != null) TotalSummaryChanged(this, EventArgs.Empty);
		}

		protected virtual void UpdateTotalSummary(int rowHandle) {
		}

		/// <summary>
		/// Recomputes summaries along a group chain, from the deepest group of a data row (or from
		/// the given group) up to its top-level group. Example: data row 7 in the group at index 4,
		/// whose parent is handle -1, recomputes index 4 and then index 0, and stops because that
		/// group's ParentRowHandle is 0.
		/// </summary>
		protected virtual void UpdateGroupSummary(int rowHandle) {
			GroupRowInfo groupInfo = null;
			int sCount = this.DataManager.GroupSummary.Count;
			do {
				int groupRowHandle = rowHandle;
				if(!IsGroupRow(rowHandle)) {
					groupInfo = GetGroupInfoByDataRowHandle(rowHandle);
					if(groupInfo == null) break;
					groupRowHandle = GroupIndex2RowHandle(GroupRows.IndexOf(groupInfo));
					rowHandle = groupInfo.ParentRowHandle;
				}else {
					groupInfo = GetGroupRowInfo(rowHandle);
					if(groupInfo != null) rowHandle = groupInfo.ParentRowHandle;
				}
				if(groupInfo == null) break;
				CalcGroupSummary(groupRowHandle, groupInfo, sCount);
			}while(groupInfo.ParentRowHandle != 0);
		}

		/// <summary>
		/// None yields 0, and a missing column yields null, except for Count, which needs no column
		/// and returns the row count. A group handle passed as the start is first turned into that
		/// group's data row range. A CustomSummaryExists handler can veto the result by clearing
		/// Exists.
		/// </summary>
		protected virtual object CalcSummaryInfo(int groupRowHandle, SummaryItem sum, int startRowHandle, int rowCount, ref bool validResult) {
			validResult = true;
			SummaryItemType type = sum.SummaryType;
			int columnHandle = sum.ColumnHandle;
			if(type == SummaryItemType.None) return 0;
			if(columnHandle == -1 && type != SummaryItemType.Count)
				return null;
			if(IsGroupRow(startRowHandle))
				CalcDataRowCountInGroup(ref startRowHandle, ref rowCount);
			if(type == SummaryItemType.Count) return rowCount;
			CustomSummaryExistEventArgs ce = new CustomSummaryExistEventArgs(groupRowHandle, true);
			if(CustomSummaryExists != null)
			{
				CustomSummaryExists(this, ce);
				if(!ce.Exists)
				{
					validResult = false;
					return null;
				}
			}
			CustomSummaryEventArgs args = new CustomSummaryEventArgs(0, null, null, groupRowHandle);
			decimal sVal = 0;
			decimal rVal = 0;
			object summaryVal = null;
			// Sum and Average convert each value to decimal, counting null, DBNull and
			// unconvertible values as 0, and Average still divides by every row. Example: 2, null
			// and 4 give Sum 6 and Average 2.
			bool dataSummary = type == SummaryItemType.Average || type == SummaryItemType.Sum;
			for(int i = startRowHandle; i < startRowHandle + rowCount; i++) {
				object fieldValue = DataAdapter.GetRowValue(i, columnHandle);
				if(dataSummary) {
					try {
						sVal = 0;
						if(fieldValue != null && fieldValue is DBNull) fieldValue = null;
						if(fieldValue != null) sVal = Convert.ToDecimal(fieldValue);
					}catch{
						sVal = 0;
					}
				}
				switch(type) {
					case SummaryItemType.Min: 
					case SummaryItemType.Max: 
						// The first row seeds Min and Max. Later values that are not IComparable
						// are treated as null, and MyComparer ranks null lowest, so a null becomes
						// the Min and never replaces a non-null Max.
						if(i == startRowHandle) {
							summaryVal = fieldValue;
							break;
						}
						if(type == SummaryItemType.Min) {
							if(!(fieldValue is IComparable))
								fieldValue = null;
							if(comparer.Compare(summaryVal, fieldValue) > 0)
								summaryVal = fieldValue;
						}
						if(type == SummaryItemType.Max) {
							if(!(fieldValue is IComparable))
								fieldValue = null;
							if(comparer.Compare(summaryVal, fieldValue) < 0)
								summaryVal = fieldValue;
						}
						break;
					// The handler is called once per row with the same args object, and the result
					// is TotalValue after the last row.
					case SummaryItemType.Custom: 
						if(CustomSummary != null) {
							args.rowHandle = i;
							args.fieldValue = fieldValue;
							CustomSummary(sum, args); 
							summaryVal = args.TotalValue;
						}
						break;
					default:
						rVal += sVal;
						break;
				}
			}
			if(dataSummary)	summaryVal = rVal;
			// With zero rows, Average keeps the decimal 0 from rVal.
			if(type == SummaryItemType.Average && rowCount > 0)	summaryVal = rVal / rowCount;
			return summaryVal;
		}

		/// <summary>
		/// Replaces a group handle and its child count with a data row range. The range runs from
		/// the group's first data row to the first data row of the next group with a lower level
		/// number, or to DataRowCount when no such group follows.
		/// </summary>
		protected virtual void CalcDataRowCountInGroup(ref int startRowHandle, ref int rowCount) {
			int si = RowHandle2GroupIndex(startRowHandle);
			GroupRowInfo GroupInfo = GroupRows[si] as GroupRowInfo;
			int prevRowHandle =  GetDataRowHandleByGroupInfo(GroupInfo);
			int newRowHandle = DataRowCount;
			int count = GroupRows.Count;
			for(int i = si + 1; i < count; i ++) {
				GroupRowInfo curInfo = GroupRows[i] as GroupRowInfo;
				if(curInfo.Level < GroupInfo.Level) {
					newRowHandle = GetDataRowHandleByGroupInfo(curInfo);
					break;
				}
			}
			startRowHandle = prevRowHandle;
			rowCount = newRowHandle - prevRowHandle;			
		}

		internal virtual Hashtable GetGroupSummaryValues(int rowHandle) {
			GroupRowInfo groupInfo = GetGroupRowInfo(rowHandle);
			if(groupInfo == null || groupInfo.Summary == null) return null;
			return groupInfo.Summary as Hashtable;
		}

		public virtual bool ShouldCalcGroupSummary { 
			get { return DataManager.GroupSummary != null && DataManager.GroupSummary.Count > 0; }
		}

		public virtual bool ShouldCalcTotalSummary { 
			// Only active total items count, through ActiveCount.
			get { return DataManager.TotalSummary != null && DataManager.TotalSummary.ActiveCount > 0; }
		}

		#endregion

		/// <summary>
		/// Reads the first count data rows in adapter order, where maxCount -1 means no limit.
		/// Null, DBNull and non-IComparable values leave their slot null. Returns null when the
		/// controller is not ready, the column handle is invalid or there are no rows.
		/// </summary>
		protected virtual object[] GetColumnValues(int columnHandle, int maxCount, bool bIncludeFilteredOut) {
			if(!IsReady) return null;
			int count = RealDataRowCount;
			if(maxCount != -1 && count > maxCount) count = maxCount;
			if(!IsValidColumnHandle(columnHandle) || count < 1) 
				return null;
			object[] val = new object[count];
			for(int i = 0; i < count; i++) {
				object res = DataAdapter.GetRowValue(i, columnHandle);
				if(res != null && !(res is DBNull) && (res as IComparable) != null)
					val[i] = res;
			}
			return val;
		}

		/// <summary>
		/// Sorts with MyComparer, then keeps the first value of each run of values equal under
		/// IsEqualValues. Example: [3, null, 1, 3] sorts to [null, 1, 3, 3] and yields [null, 1,
		/// 3]. Arrays shorter than 2 are returned unchanged.
		/// </summary>
		public virtual object[] GetUniqueColumnValues(int columnHandle, int maxCount, bool bIncludeFilteredOut) {
			object[] val = GetColumnValues(columnHandle, maxCount, bIncludeFilteredOut);
			if(val == null || val.Length < 2) return val;
			Array.Sort(val, comparer);
			object[] res = new object[val.Length];
			int resCount = 0;
			object oldVal = null;
			for(int i = 0; i < val.Length; i++)
			{
				object newVal = val[i];
				if(i == 0 || !IsEqualValues(newVal, oldVal))
					res[resCount++] = newVal;
				oldVal = newVal;
			}
			val = new object[resCount];
			Array.Copy(res, 0, val, 0, resCount);
			return val;
		}

		/// <summary>
		/// For filters, every ']' is escaped as '\]', and backConvert turns '\]' back into ']'.
		/// Outside filters, only a ']' at position 0 with a '[' somewhere after it is escaped.
		/// </summary>
		public virtual string ConvertColumnName(string name, bool forFilter, bool backConvert) { 
			if(!backConvert) {
				if(name.IndexOfAny(new char[]{']', '['}) != -1) {
					if(!forFilter) {
						int fi = name.IndexOf("["), li = name.IndexOf("]");
						if(li == 0 && li < fi)
							name = name.Substring(0, li) + "\\]" + name.Substring(li + 1);
					}else
						name = name.Replace("]", "\\]");
				}
			}else name = name.Replace("\\]", "]");
			return name;
		}

		/// <summary>
		/// Builds a filter expression of the form [Name] = value, or [Name] &lt;&gt; value when
		/// equal is false. Null and DBNull give Is Null or Is Not Null. String and Guid values are
		/// wrapped in single quotes, with embedded quotes doubled and characters below code 32
		/// dropped: it's becomes 'it''s'. DateTime columns use # delimiters. Other values use
		/// invariant-culture text, so 1.5 stays 1.5 in any locale.
		/// </summary>
		public string CalcColumnFilterStringByValue(int columnHandle, object columnValue, bool equal) {
			if(!this.IsValidColumnHandle(columnHandle)) return "";
			string propName = Columns[columnHandle].Name;
			Type columnType = Columns[columnHandle].Type;
			string str = @"[" + ConvertColumnName(propName, true, false) + "]";
			string strChar =  "";
			if(columnValue == null || columnValue is DBNull) str += @" Is " + (equal ? "" : "Not ") + "Null";
			else {
				bool viaString = false;
				string s = columnValue.ToString(), res = s;
				if(columnType.Equals(typeof(string)) || columnType.Equals(typeof(Guid))) {
					strChar = "'";
					res = "";
					for(int i = 0; i < s.Length; i ++) {
						if(s[i] == '\'') res += '\'';
						if(s[i] >= 32) res += s[i];
					}
					viaString = true;
				}
				if(columnType.Equals(typeof(DateTime))) {
					strChar = "#";
					// A DateTime value is formatted with the invariant short date pattern. Any
					// other value in a DateTime column is parsed as text and rewritten as
					// month/day/year.
					if(columnValue is DateTime) 
						res = ConvertDateToString(columnValue);
					else {
						res = StringDateToUFormat(res);
					}
					viaString = true;
				}
				if(!viaString) res = ConvertValueToString(columnValue);
				str += (equal ? " = " : " <> ") + strChar + res + strChar;
			}
			return str;
		} 

		/// <summary>
		/// Falls back to plain ToString text if the invariant conversion throws.
		/// </summary>
		protected virtual string ConvertValueToString(object columnValue) {
			string res = columnValue.ToString();
			try {
				res = Convert.ToString(columnValue, CultureInfo.InvariantCulture);
			}catch{}
			return res;
		} 

		public virtual string ConvertDateToString(object val) {
			string res = val.ToString();
			try {
				res = string.Format(CultureInfo.InvariantCulture.DateTimeFormat, "{0:" + CultureInfo.InvariantCulture.DateTimeFormat.ShortDatePattern + "}", val);
			}catch{}
			return res;
		} 

		/// <summary>
		/// Parses with the current culture and returns month/day/year without zero padding. Text
		/// that fails to parse is returned unchanged.
		/// </summary>
		static public string StringDateToUFormat(string s) {
			try {
				DateTime time = DateTime.Parse(s);
				return time.Month.ToString() + "/" + time.Day.ToString() + "/" + time.Year.ToString();
			}catch{
				return s;
			}
		} 

		private GroupRowInfo GetGroupInfoByDataRowHandle(int rowHandle) { 
			int gi = GetGroupIndexByDataRowHandle(rowHandle);
			if(gi == -1) return null;
			return GroupRows[gi] as GroupRowInfo;
		}

		/// <summary>
		/// Raised once per row while a Custom summary is computed. CustomSummaryExists is asked
		/// first and can cancel a summary.
		/// </summary>
		internal event CustomSummaryEventHandler CustomSummary;
		internal event CustomSummaryExistEventHandler CustomSummaryExists;

		public event EventHandler Reset;
		/// <summary>
		/// Raised after an added, changed, deleted or moved row forces the visible list to be
		/// rebuilt.
		/// </summary>
		public event EventHandler VisibleListChanged;

		public event EventHandler GroupSummaryChanged;
		public event EventHandler TotalSummaryChanged;

		public event EventHandler StartSorting;
		public event EventHandler EndSorting;

		public event EventHandler StartGrouping;
		public event EventHandler EndGrouping;

		public event ListChangedEventHandler ListChanged;

		#region Master-detail
		public virtual void CollapseAllDetails() {}
		public virtual void CollapseDetails(int rowHandle) {}
		public virtual void CollapseDetails(object controller) {}

		public virtual bool HasMasterDetailSupport { get { return false; } }

		public virtual bool IsMasterDataView { 
			get {return false;}
		}
		#endregion

		/// <summary>
		/// The getter reports an empty filter when filtering is unsupported. The setter ignores a
		/// differing value only while the controller is ready and unable to filter; otherwise the
		/// value goes through SetRowFilter.
		/// </summary>
		public virtual string RowFilter {
			get { 
				if(!CanFilter) return "";
				return DataAdapter.RowFilter;
			}
			set {
				if(IsReady && !CanFilter && RowFilter != value) return;
				SetRowFilter(value);
			}
		}

		/// <summary>
		/// Subtracted in RealDataRowCount.
		/// </summary>
		protected virtual int DetachedRowCount { get { return 0; } }
		protected virtual bool CanRowAdded(int rowHandle) {
			return true;
		}

		/// <summary>
		/// Patches the group list for one added row instead of regrouping everything. It then
		/// updates summaries along the row's group chain and rebuilds the visible list when the
		/// patch reports a change. Outside add-new mode, CanRowAdded can reject the row.
		/// </summary>
		protected virtual bool DoRowAdded(int rowHandle) {
			if(!InAddNewRow && !CanRowAdded(rowHandle)) return false;
			bool changed = InternalRowAdded(rowHandle);
			if(IsGroupMode) UpdateGroupSummary(rowHandle);
			UpdateTotalSummary(rowHandle);
			if(changed) {
				MakeVisibleRowList();
				RaiseVisibleListChanged();
			}
			return changed;
		}

		/// <summary>
		/// Treats an edit as a removal and reinsertion at the same handle, so a changed group value
		/// moves the row between groups. The non-short-circuit | makes both steps run, with the row
		/// state pushed and then popped around them. Without grouping, no visible change is
		/// reported.
		/// </summary>
		protected bool DoRowChanged(int rowHandle) {
			bool changed = InternalRowDeleted(rowHandle, false) | InternalRowAdded(rowHandle, false);
			if(!IsGroupMode) changed = false;
			else UpdateGroupSummary(rowHandle);
			UpdateTotalSummary(rowHandle);
			if(changed) {
				MakeVisibleRowList();
				RaiseVisibleListChanged();
			}
			return changed;
		}

		protected bool DoRowDeleted(int rowHandle) {
			DataManager.RemoveSelected(rowHandle);
			bool changed = InternalRowDeleted(rowHandle);
			if(IsGroupMode) UpdateGroupSummary(rowHandle);
			UpdateTotalSummary(rowHandle);
			if(changed) {
				MakeVisibleRowList();
				RaiseVisibleListChanged();
			}
			return changed;
		}

		/// <summary>
		/// Ignores negative targets and rows that cannot be read. The removal uses the old index
		/// and the insertion uses the new one. All group summaries are recalculated, because two
		/// group chains may have changed.
		/// </summary>
		protected virtual bool DoRowMoved(int oldIndex, int newIndex) {
			bool changed = false;
			DataManager.ClearSelection();
			if(newIndex < 0) return false;
			object oldRow = DataAdapter.GetRow(oldIndex);
			object newRow = DataAdapter.GetRow(newIndex);
			if(oldRow == null || newRow == null) return false;
			bool internalChange = InternalRowDeleted(oldIndex, false) | InternalRowAdded(newIndex, false);
			changed = changed | internalChange;
			if(IsGroupMode) CalcGroupsSummary();
			UpdateTotalSummary(newIndex);
			if(changed) {
				MakeVisibleRowList();
				RaiseVisibleListChanged();
			}
			return changed;
		}

		/// <summary>
		/// Checks visibility before removal, then shifts every group reference above groupIndex
		/// down by one and removes the entry. Returns whether the group was visible.
		/// </summary>
		protected bool InternalDeleteGroup(int groupIndex){ 
			object groupInfo = GroupRows[groupIndex];
			int visibleIndex= visibleRows.IndexOf(GroupIndex2RowHandle(groupIndex));
			RenumberGroupInfoIndexes(groupIndex, true, false);
			GroupRows.RemoveAt(groupIndex);
			return visibleIndex != -1;
		}

		protected virtual void PushDetail(int rowHandle) { }
		protected virtual void PopDetail(int rowHandle) { }
		/// <summary>
		/// Saved before a row is removed and restored after it is re-added. Selection goes through
		/// the single prevRowSelected slot, so only one pushed state is kept at a time.
		/// </summary>
		protected virtual void PushRowState(int rowHandle) { 
			PushDetail(rowHandle);
			PushSelection(rowHandle);
		}
		protected virtual void PopRowState(int rowHandle) { 
			PopDetail(rowHandle);
			PopSelection(rowHandle);
		}

		protected virtual void PushSelection(int rowHandle) {
			prevRowSelected = DataManager.IsRowSelected(rowHandle);
		}

		protected virtual void PopSelection(int rowHandle) {
			if(prevRowSelected) DataManager.InternalSelectRow(rowHandle);
		}


		protected virtual void UpdateDetails(int rowHandle, bool added) {
		}

		protected virtual void UpdateSelection(int rowHandle, bool added) {
			DataManager.UpdateSelection(rowHandle, added);
		}

		protected bool InternalRowAdded(int rowHandle) { return InternalRowAdded(rowHandle, true); }
		/// <summary>
		/// First shifts data ranges starting at rowHandle up by one. The row then joins the group
		/// shared by both neighbours, or the previous neighbour's group if all its group values
		/// match, or else the next neighbour's group, whose first handle was shifted past the new
		/// row and is moved back. Otherwise CreateNewGroup builds the groups the row needs.
		/// </summary>
		protected bool InternalRowAdded(int rowHandle, bool reallyAdded)
		{
			UpdateSelection(rowHandle, true);
			UpdateDetails(rowHandle, true);
			if(!reallyAdded) PopRowState(rowHandle);
			if(!IsGroupMode) return true;
			RenumberGroupInfoIndexes(rowHandle - 1, false, true);
			GroupRowInfo prev = GetGroupInfoByDataRowHandle(rowHandle - 1);
			GroupRowInfo next = GetGroupInfoByDataRowHandle(rowHandle + 1);
			if(prev == next && prev != null) {
				next.ChildRowCount++;
				return true;
			}
			// nextLevel holds the first group level where the row differs from the row before it,
			// and prevLevel the first where it differs from the row after it.
			// CompareGroupColumnRows returns -1 when all group values match.
			int prevLevel = 0, nextLevel = 0;
			if(prev != null) {
				nextLevel = CompareGroupColumnRows(rowHandle - 1, rowHandle);
				if(nextLevel == -1) {
					if(prev.ChildRowHandle > rowHandle) prev.ChildRowHandle--;
					prev.ChildRowCount++;
					return true;
				}
			}
			if(next != null) {
				prevLevel = CompareGroupColumnRows(rowHandle, rowHandle + 1);
				if(prevLevel == -1) {
					if(next.ChildRowHandle > rowHandle) next.ChildRowHandle--;
					next.ChildRowCount++;
					return true;
				}
			}
			// The arguments map in order to groupLevelNext and groupLevelPrev, so CreateNewGroup's
			// groupLevelPrev is the level found against the preceding row.
			CreateNewGroup(rowHandle, prev, next, prevLevel, nextLevel);
			return true;	
		}

		protected bool InternalRowDeleted(int rowHandle) { return InternalRowDeleted(rowHandle, true); }
		/// <summary>
		/// Removes the row from its deepest group, deleting that group and any ancestors left
		/// empty, then shifts the remaining data ranges above rowHandle down by one. Reports a
		/// change when a group was removed or when the row was visible. vi is read before the
		/// visible list is rebuilt.
		/// </summary>
		protected bool InternalRowDeleted(int rowHandle, bool reallyDeleted)
		{
			if(!reallyDeleted)
				PushRowState(rowHandle);
			UpdateSelection(rowHandle, false);
			UpdateDetails(rowHandle, false);
			if(!IsGroupMode) return true;
			bool changed = false;
			GroupRowInfo gri = GetGroupInfoByDataRowHandle(rowHandle);
			if(gri == null) return false;
			if(--gri.ChildRowCount == 0)
			{
				DeleteGroup(GroupRows.IndexOf(gri));
				changed = true;
			}
			int vi = visibleRows.IndexOf(rowHandle);
			RenumberGroupInfoIndexes(rowHandle, false, false);
			changed |= (vi > -1);
			return changed;
		}

		/// <summary>
		/// Chooses the deeper of the two differing levels as the new group's level, finds the
		/// parent one level up through a neighbour's ancestors, and picks an insert position prn.
		/// The insert shifts group references from prn, points the parent's first child at the new
		/// group if it now comes first, and raises the parent's child count. Groups are then
		/// chained below it down to the deepest group column, each starting at rowHandle with one
		/// child and created expanded.
		/// </summary>
		private GroupRowInfo CreateNewGroup(int rowHandle,  GroupRowInfo riPrev, GroupRowInfo riNext, int groupLevelNext, int groupLevelPrev) {
			GroupRowInfo ngr = null;
			GroupRowInfo pri = null;
			int prn = -1;
			int prh = 0;
			byte nlvl = 0;

			if(groupLevelPrev > groupLevelNext) {
				pri = GetParentGroupInfoByLevel(riPrev, groupLevelPrev - 1);
				nlvl = (byte)groupLevelPrev;
				prn = GroupRows.IndexOf(riPrev) + 1;
			}
			if(groupLevelPrev < groupLevelNext) {
				GroupRowInfo tmpgri = GetParentGroupInfoByLevel(riNext, groupLevelNext);
				pri = GetParentGroupInfoByLevel(riNext, groupLevelNext - 1);
				nlvl = (byte)groupLevelNext;
				if(tmpgri != null && riNext.Level > nlvl) prn = GroupRows.IndexOf(tmpgri);
				else prn = GroupRows.IndexOf(riNext);
			}
			if(groupLevelPrev == groupLevelNext) {
				if(groupLevelPrev != 0) {
					nlvl = (byte)groupLevelNext;
					pri = GetParentGroupInfoByLevel(riNext, groupLevelNext - 1);
				}
				if(riPrev != null) prn = GroupRows.IndexOf(riPrev) + 1;
				else if(riNext == null)	prn = 0;
				else { 
					GroupRowInfo tmpgri = GetParentGroupInfoByLevel(riNext, nlvl);
					if(tmpgri != null && riNext.Level > nlvl) prn = GroupRows.IndexOf(tmpgri);
					else prn = GroupRows.IndexOf(riNext);
				}
			}
			// A parent handle of 0 marks a top-level group.
			prh = pri == null ? 0 : GroupIndex2RowHandle(GroupRows.IndexOf(pri));
			ngr = new GroupRowInfo(nlvl, true, rowHandle, prh);
			ngr.ChildRowCount = 1;
			if(prn != -1) {
				RenumberGroupInfoIndexes(prn - 1, true, true);
				if(pri != null) {
					if(RowHandle2GroupIndex(pri.ChildRowHandle) > prn)
						pri.ChildRowHandle = GroupIndex2RowHandle(prn);
				}
				GroupRows.Insert(prn, ngr);
				GroupAdded(prn);
			}else GroupRows.Add(ngr);
			ngr.ParentRowHandle = prh;
			while(ngr.Level < GroupColumnCount - 1) {
				int con = GroupRows.IndexOf(ngr);
				GroupRowInfo pgr = ngr;
				RenumberGroupInfoIndexes(con, true, true);
				pgr.ChildRowHandle = GroupIndex2RowHandle(con + 1);
				// RowHandle2GroupIndex computes the same value as GroupIndex2RowHandle, so the
				// parent is the group handle of con.
				ngr = new GroupRowInfo((byte)(pgr.Level + 1), true, rowHandle, RowHandle2GroupIndex(con));
				GroupRows.Insert(con + 1, ngr);
			}
			return ngr;
		}

		/// <summary>
		/// Shifts by one every child pointer of the given kind (group or data) whose index is above
		/// middleIndex. For group shifts, parent handles move as well, while parents of 0 stay.
		/// Example: inserting a group at index 3 passes middleIndex 2, which turns handle -4 into
		/// -5 and shifts every higher index the same way.
		/// </summary>
		protected void RenumberGroupInfoIndexes(int middleIndex, bool isGroup, bool asc)
		{
			for(int l = 0; l < GroupRows.Count; l++) {
				GroupRowInfo ri = GroupRows[l] as GroupRowInfo;
				if (IsGroupRow(ri.ChildRowHandle) == isGroup) {
					int index = isGroup ? RowHandle2GroupIndex(ri.ChildRowHandle) : ri.ChildRowHandle;
					if(index > middleIndex)
					{
						index += asc ? 1 : -1;
						ri.ChildRowHandle = isGroup ? GroupIndex2RowHandle(index) : index;
					}
				}
				if(ri.ParentRowHandle != 0) {
					if(isGroup) {
						int index = RowHandle2GroupIndex(ri.ParentRowHandle);
						if(index > middleIndex)	{
							index += asc ? 1 : -1;
							ri.ParentRowHandle = GroupIndex2RowHandle(index);
						}
					}
				}
			}
		}

		/// <summary>
		/// Raises only the immediate parent's ChildRowCount; the loop exits after one step.
		/// </summary>
		protected bool GroupAdded(int groupIndex) {
			GroupRowInfo ri = GroupRows[groupIndex] as GroupRowInfo;
			while(ri != null && ri.ParentRowHandle != 0) {
				int gi = RowHandle2GroupIndex(ri.ParentRowHandle);
				ri = GroupRows[gi] as GroupRowInfo;
				ri.ChildRowCount++;
				break;
			}
			return true;
		}

		/// <summary>
		/// Removes the group, then removes each ancestor whose child count drops to zero.
		/// DoGroupColumn places parents before their children, so removing a child leaves the
		/// parent index gi just computed unchanged.
		/// </summary>
		protected bool DeleteGroup(int groupIndex) {
			GroupRowInfo ri = GroupRows[groupIndex] as GroupRowInfo;
			InternalDeleteGroup(groupIndex);
			while(ri != null && ri.ParentRowHandle != 0) {
				int gi = RowHandle2GroupIndex(ri.ParentRowHandle);
				ri = GroupRows[gi] as GroupRowInfo;
				if(--ri.ChildRowCount != 0) break;
				InternalDeleteGroup(gi);
			}
			return true;
		}

		/// <summary>
		/// Returns the first group level whose values differ between the two rows, or -1 when all
		/// match. Example: with groups [A, B], rows that are equal in A but differ in B give 1.
		/// </summary>
		protected int CompareGroupColumnRows(int rowHandle1, int rowHandle2)
		{
			for(int gr = 0; gr < GroupColumns.Count; gr++)
			{
				int columnhandle = GetGroupColumnHandle(gr);
				object value1 = DataAdapter.GetRowValue(rowHandle1, columnhandle);
				object value2 = DataAdapter.GetRowValue(rowHandle2, columnhandle);
				if(!IsEqualValues(value1, value2))
					return gr;
			}
			return -1;
		}
	}
	#endregion
}
