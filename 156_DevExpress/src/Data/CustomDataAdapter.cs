/*
 * Wraps a tabular data source behind integer row and column handles, so a data controller can
 * read, write, delete, edit, filter and sort rows without knowing the source type.
 * CustomDataAdapter defines the contract and supplies identity handle mapping, an editing-mode
 * helper, list-change forwarding and a reset path. DataViewDataAdapter implements that contract
 * over an ADO.NET DataView. Until InitDataSource receives a DataView, IsReady is false and reads
 * return null, zero or false. The view's ListChanged events are re-raised through the adapter,
 * which also answers master-detail queries from the table's child relations.
 */
namespace DevExpress.Data {
	using System;
	using System.Data;
	using System.Collections;
	using System.ComponentModel;
	using DevExpress.XtraGrid;

	public abstract class CustomDataAdapter : IDisposable {
		CustomDataController dataController;
		public CustomDataAdapter(CustomDataController controller) {
			dataController = controller;
		}
		public virtual void Dispose() {
		}
		public virtual IRelationList RelationList { get { return null;} }

		/// <summary>
		/// Handles pass through unchanged by default; derived adapters override these to remap
		/// between controller rows and source positions.
		/// </summary>
		public virtual int RealRowHandleToAdapterHandle(int realRow) { return realRow;}

		public virtual int GetRowHandle(int index) { return index; }

		public abstract int TotalRowCount { get; }
		public abstract void DeleteRow(int rowHandle);
		public abstract object GetRow(int rowHandle);
		public abstract object GetRowValue(int rowHandle, int columnHandle);
		public abstract void SetRowValue(int rowHandle, int columnHandle, object value);

		public abstract void InitDataSource(object dataSource);
		public abstract int RowCount { get; }
		public abstract bool IsReady { get;}
		public abstract bool SupportsNotification { get; }

		public virtual CustomDataController DataController { get { return dataController; } }

		public abstract bool GetRowModified(int rowHandle);

		public abstract bool GetRowEditing(int rowHandle);
		public abstract void SetRowEditing(int rowHandle, EditingModeEnum editingMode);
		public abstract void UpdateRow(int rowHandle);
		public abstract void CancelUpdateRow(int rowHandle);

		public virtual void UpdateRowSorting(int rowHandle) {
		}

		/// <summary>
		/// The base adapter has no filter: it reports an empty string and ignores assignments.
		/// </summary>
		public virtual string RowFilter { get { return "";} set {} }
		public abstract void DoSort(ArrayList sortColumns);

		/// <summary>
		/// Maps the controller's editing mode onto IEditableObject: Start begins an edit, End
		/// commits it, and any other value cancels it; a null object is ignored.
		/// </summary>
		protected virtual void SetEditingMode(IEditableObject ed, EditingModeEnum editingMode) {
			if(ed == null) return;
			switch(editingMode) {
				case EditingModeEnum.Start:
					ed.BeginEdit();
					break;
				case EditingModeEnum.End:
					ed.EndEdit();
					break;
				default:
					ed.CancelEdit();
					break;
			}
		}
		protected virtual void OnListChanged(ListChangedEventArgs e) {
			if(ListChanged != null)
				ListChanged(this, e);
		}
		public event ListChangedEventHandler ListChanged;

		/// <summary>
		/// A new data source invalidates earlier state, so the adapter resets, which by default
		/// clears sorting through InternalClearSorting.
		/// </summary>
		protected virtual void OnDataAdapterSourceChanged() {
			Reset();
		}


		public virtual void Reset() {
			InternalClearSorting();
		}
		public virtual void InternalClearSorting() {
		}
	}

	public class DataViewDataAdapter : CustomDataAdapter, IRelationList {
		private DataView dataView;
		public DataViewDataAdapter(CustomDataController c) : base(c) {}
		public DataRowView GetDataRowView(int rowHandle) { return GetRow(rowHandle) as DataRowView; }
		public DataRow GetDataRow(int rowHandle) {
			DataRowView view = GetDataRowView(rowHandle);
			if(view == null) return null;
			return view.Row;
		}
		public override int TotalRowCount { get { return DataView.Count; } }

		public override bool SupportsNotification { get { return true; } }

		public override void DeleteRow(int rowHandle) {
			if(!IsReady) return;
			DataView.Delete(rowHandle);
		}
		public override object GetRow(int rowHandle) {
			// This handle value yields no row and is checked before the new-row test.
			if(rowHandle == -999999) 
				return null;
			if(DataController.IsNewRow(rowHandle)) 
				return null;
			if(rowHandle < 0) return null;
			return DataView[rowHandle];
		}
		public override object GetRowValue(int rowHandle, int columnHandle) {
			if(columnHandle < 0) return null;
			// GetRow gives null for the no-row, new-row and negative handles.
			DataRowView view = GetDataRowView(rowHandle);
			if(view == null) return null;
			return view[columnHandle];
		}
		public override bool GetRowEditing(int rowHandle) {
			DataRowView view = GetRow(rowHandle) as DataRowView;
			if(view == null) return false;
			return view.IsEdit;
		}
		public override void SetRowEditing(int rowHandle, EditingModeEnum editingMode) {
			DataRowView view = GetRow(rowHandle) as DataRowView;
			if(view == null) return;
			SetEditingMode(view, editingMode);
		}
		/// <summary>
		/// Only DataRowState.Modified counts, so rows that are Added, Deleted or Unchanged report
		/// false.
		/// </summary>
		public override bool GetRowModified(int rowHandle) {
			DataRowView view = GetRow(rowHandle) as DataRowView;
			if(view == null) return false;
			DataRow row = view.Row;
			if(row == null) return false;
			if(row.RowState == DataRowState.Modified) return true;
			return false;
		}
		public override void SetRowValue(int rowHandle, int columnHandle, object value) {
			// A null value is stored as DBNull.Value, and the write is skipped when the cell
			// already holds DBNull.
			if(value == null) {
				if(DataView[rowHandle][columnHandle] != DBNull.Value)
					DataView[rowHandle][columnHandle] = DBNull.Value;
			} else {
				DataView[rowHandle][columnHandle] = value;
			}
		}
		public override int RowCount {
			get {
				if(DataView != null) return DataView.Count;
				return 0;
			}
		}
		public override bool IsReady { get { return DataView != null; } }
		public override void Dispose() {
			if(DataView != null)
				DataView.ListChanged -= new ListChangedEventHandler(OnDataView_ListChanged);
			base.Dispose();
		}

		/// <summary>
		/// Detaches from the previous view first so its events stop reaching this adapter; any
		/// source that is not a DataView leaves no view. Reset runs only when the view reference
		/// changes, so passing the same view again keeps its sorting.
		/// </summary>
		public override void InitDataSource(object dataSource) {
			if(DataView != null) {
				DataView.ListChanged -= new ListChangedEventHandler(OnDataView_ListChanged);
			}
			DataView old = dataView;
			dataView = dataSource as DataView;
			if(DataView != null) {
				DataView.ListChanged += new ListChangedEventHandler(OnDataView_ListChanged);
			}
			if(old != dataView) {
				OnDataAdapterSourceChanged();
			}
		}

		/// <summary>
		/// AcceptChanges commits the row's current values as its originals, so GetRowModified then
		/// reports false.
		/// </summary>
		public override void UpdateRow(int rowHandle) {
			// GetRow gives back a DataRowView, so the underlying DataRow is taken from it.
			DataRow row = GetDataRow(rowHandle);
			if(row != null) row.AcceptChanges();
		}
		public override void CancelUpdateRow(int rowHandle) {
			DataRow row = GetDataRow(rowHandle);
			if(row != null) row.RejectChanges();
		}

		private void OnDataView_ListChanged(object sender, ListChangedEventArgs e) {
			OnListChanged(e);
		}

		public override string RowFilter {
			get {
				if(IsReady) return DataView.RowFilter;
				return "";
			}
			set {
				if(IsReady) DataView.RowFilter = value;
			}
		}

		/// <summary>
		/// Builds a DataView.Sort expression in column order, bracketing each converted name and
		/// appending " DESC" for descending ones. For example, Name ascending then Age descending
		/// gives "[Name],[Age] DESC" if the names convert unchanged. An empty list gives an empty
		/// string, which clears the sort.
		/// </summary>
		public override void DoSort(ArrayList sortColumns)
        {
			if(!IsReady) return;
			string res = "";
			foreach(DataColumnInfo d in sortColumns) {
				if(res.Length > 0) res += ",";
				res += string.Format("[{0}]{1}", DataController.ConvertColumnName(d.Name, false, false),
					d.SortOrder == ColumnSortOrder.Descending ? " DESC" : "");
			}
			// The sort runs inside the controller's internal update bracket, and finally closes
			// the bracket even if Sort throws on a bad column name.
			DataController.InternalBeginUpdate();
			try {
				DataView.Sort = res;
			} finally {
				DataController.InternalEndUpdate();
			}
		}
		public virtual DataView DataView {get {return dataView;}}
		/// <summary>
		/// Uses the view's table when the table implements IRelationList itself; otherwise this
		/// adapter answers relation queries from the table's ChildRelations.
		/// </summary>
		public override IRelationList RelationList {
			get {
				if(DataView != null && DataView.Table is IRelationList) return DataView.Table as IRelationList;
				return this;
			}
		}
		#region IRelationList
		/// <summary>
		/// Returns a child DataView for the row through the given relation. It returns null if the
		/// row is missing or the relation index is past the table's relation count.
		/// </summary>
		IList IRelationList.GetDetailList(int index, int relationIndex) {
			DataRowView drv = GetDataRowView(index);
			if(drv == null) return null;
			if(DataView.Table.ChildRelations.Count <= relationIndex) return null;
			return drv.CreateChildView(DataView.Table.ChildRelations[relationIndex]);
		}
		string IRelationList.GetRelationName(int index, int relationIndex) {
			DataRelation rel = GetRelation(relationIndex);
			if(rel != null) return rel.RelationName;
			return "";
		}

		int IRelationList.RelationCount { get { return DataView.Table.ChildRelations.Count; } }

		/// <summary>
		/// The bounds check uses RelationList.RelationCount, which can come from the table rather
		/// than this adapter.
		/// </summary>
		public DataRelation GetRelation(int n) {
			if(n < 0 || n >= RelationList.RelationCount) return null;
			return DataView.Table.ChildRelations[n];
		}
		/// <summary>
		/// A master row counts as empty when the relation index is too high, the row cannot be
		/// found, or the row has no child rows through that relation.
		/// </summary>
		bool IRelationList.IsMasterRowEmpty(int index, int relationIndex) {
			if(relationIndex >= RelationList.RelationCount) return true;
			DataRow row = GetDataRow(index);
			if(row != null) {
				DataRow[] childs = row.GetChildRows(GetRelation(relationIndex));
				if(childs != null && childs.Length > 0) return false;
			}
			return true;
		}
		#endregion
	}
}
