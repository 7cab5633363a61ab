using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
namespace DevExpress.XtraGrid.Columns {
	/// <summary>
	/// A collection of the columns that belong to a view.
	/// </summary>
	[ToolboxItem(false)]	
	public class GridColumns : BaseCollection {
		protected ArrayList columns;
		protected ColumnView columnView;
		public GridColumns(ColumnView ownerGrid) {
			this.columnView = ownerGrid;
			this.columns = new ArrayList();
		}
		/// <summary>
		/// Internal Use only
		/// </summary>
		[Browsable(false)]
		public ColumnView ColumnView { get {return columnView;} }
		/// <summary>
		/// Returns the column with the specified field name.
		/// </summary>
		public GridColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }
		/// <summary>
		/// Returns the column with the specified index. 
		/// </summary>
		public GridColumn this[int index] { get {return (GridColumn)List[index];} }
		/// <summary>
		/// Gets a GridColumn object with the specified name, if a column with 
		/// such name is in the collection.
		/// </summary>
		/// <remarks>
		/// If a column with such name is not in the collection, null is returned. 
		/// If there are several columns with the specified name in the 
		/// collection, the last column with this name will be returned.
		/// </remarks>
		/// <param name="columnName">
		/// A String value specifying the name of a column to access.
		/// </param>
		/// <returns>
		/// A GridColumn object representing the column which has 
		/// the specified name.
		/// </returns>
		public GridColumn ColumnByName(string columnName) {
			// The search runs from the end, so the last column with a matching name wins. It
			// returns null if no column matches.
			for(int i = Count - 1; i >= 0; i--) {
				GridColumn col = this[i];
				if(col.Name == columnName) return col;
			}
			return null;
		}
		/// <summary>
		/// Gets a GridColumn object with the specified field name, if a column bound with 
		/// this field is in the collection.
		/// </summary>
		/// <remarks>
		/// If a column bound with this field is not in the collection, null is returned. 
		/// If there are several columns bound with the specified field in the 
		/// collection, the last column with the specified field name will be returned.
		/// </remarks>
		/// <param name="fieldName">
		/// A String value specifying the field name of a column to access.
		/// </param>
		/// <returns>
		/// A GridColumn object representing the column which has 
		/// the specified field.
		/// </returns>
		public GridColumn ColumnByFieldName(string fieldName) {
			for(int i = Count - 1; i >= 0; i--) {
				GridColumn col = this[i];
				if(col.FieldName == fieldName) return col;
			}
			return null;
		}
		/// <summary>
		/// Copies all the collection elements to another collection.
		/// </summary>
		/// <param name="columns">
		/// A GridColumns object specifying the target of the copy.
		/// </param>
		public void AssignTo(GridColumns columns) {
			columns.Clear();
			// The target first gets as many empty columns as this set has, so each column can copy
			// its settings into the target column at the same index.
			for(int i = 0; i < Count; i++) columns.Add();
			for(int i = 0; i < Count; i++) this[i].AssignTo(columns[i]);
		}
		/// <summary>
		/// Adds a column bound to the given field name. This column is added as the last 
		/// column in the collection.
		/// </summary>
		/// <remarks>
		/// You can use the Add method to add new GridColumns to a collection.
		/// </remarks>
		/// <param name="fieldName">
		/// A string specifying the field name.
		/// </param>
		/// <returns>
		/// A GridColumn object representing the added column.
		/// </returns>
		public GridColumn Add(string fieldName) { 
			GridColumn res = new GridColumn(); res.FieldName = fieldName; res.Caption = fieldName;
			List.Add(res); 
			AddColumn(res);
			return res; 
		}
		/// <summary>
		/// Adds an empty column to the 'Columns' collection. 
		/// This column is appended to the collection as the last column.
		/// </summary>
		/// <remarks>
		/// You can use the Add method to add new GridColumn objects to a collection.
		/// </remarks>
		/// <returns>
		/// A GridColumn object representing the added column.
		/// </returns>
		public GridColumn Add() { 
			return Add("");
		}
		/// <summary>
		/// Adds an empty column to the specified position in the collection.
		/// By changing the index, a new column can be placed in the beginning of the 
		/// collection of columns, or in the end
		/// </summary>
		/// <remarks>
		/// You can use the Insert method to add new GridColumn objects to a collection.
		/// </remarks>
		/// <param name="index">
		/// A zero-based Integer value specifying the position within the collection of columns 
		/// at which to create a new column.
		/// </param>
		/// <returns>
		/// A GridColumn object representing the created column.
		/// </returns>
		public GridColumn Insert(int index) { 
			if(index < 0) index = 0;
			if(index >= Count) return Add();
			GridColumn res = new GridColumn();
			List.Insert(index, res); 
			AddColumn(res);
			// Inserting shifts later columns, so every cached absolute index is reset to -1. An
			// index at or past Count appends through Add instead, which skips this reset.
			ClearAbsoluteIndexes();
			return res; 
		}
		/// <summary>
		/// Returns the index of a column in the collection.
		/// </summary>
		/// <param name="column">A GridColumn to locate within the collection.</param>
		/// <returns>
		/// A zero-based index within the GridColumns collection that corresponds to the position of the column 
		/// identified.
		/// </returns>
		public int IndexOf(GridColumn column) { return List.IndexOf(column); }
		/// <summary>
		/// Adds an array of columns to a collection.
		/// </summary>
		/// <param name="columns">
		/// An array of GridColumn objects that specify the columns to add.
		/// </param>
		[Browsable(false)]	
		public virtual void AddRange(GridColumn[] columns) {
			IEnumerator e = columns.GetEnumerator();
			while(e.MoveNext()) {				
				GridColumn column = (GridColumn)e.Current;
				// Here the view is told of each column before it enters the list, unlike Add. The
				// view gets one change notice after the whole batch.
				AddColumn(column);
				List.Add(e.Current);
			}
			Changed(null);
		}
		/// <summary>
		/// Removes all columns from a column collection.
		/// </summary>
		public new void Clear() {
			// Sort updates are suspended only when the view has grouped or sorted columns, and the
			// finally block always resumes them even if disposing a column throws.
			bool doSortBlock = this.ColumnView.GroupedColumnCount > 0 || this.ColumnView.SortedColumnCount > 0;
			if(doSortBlock) this.ColumnView.BeginSort();
			try {
				// Columns are disposed from last to first, so the indexes still to be visited stay
				// valid if disposing a column removes it from this list.
				for(int n = List.Count - 1; n >= 0; n--) {
					this[n].Dispose();
				}
			}
			finally {
				if(doSortBlock) this.ColumnView.EndSort();
			}
		}
		protected override ArrayList List { get {return columns;}}
		protected void AddColumn(GridColumn source) {
			if(source == null) return;
			source.columns = this;
			ColumnView.OnColumnAddedCore(source);
			// Columns are registered with the control's container under the name "col" plus the
			// field name, so field "Price" gives "colPrice". If the named add throws, for example
			// because that name is already taken, the column is registered without a name.
			if(ColumnView.GridControl != null && ColumnView.GridControl.Container != null) {
				try {
					if(source.FieldName.Length > 0) {
						ColumnView.GridControl.Container.Add(source, "col" + source.FieldName);
					}
					else {
						ColumnView.GridControl.Container.Add(source);
					}
				}
				catch {
					ColumnView.GridControl.Container.Add(source);
				}
			}
			// A column with no name but a field name gets the same "col" prefix name, set through
			// the field directly.
			if(source.Name.Length == 0 && source.FieldName.Length > 0) {			
			    source.name = "col" + source.FieldName;
			}
		}
		internal void SetItemIndex(GridColumn column, int value) {
			if(value < 0) value = 0;			
			if(value > Count) value = Count;
			int oldIndex = List.IndexOf(column);
			if(oldIndex < 0 || oldIndex == value) return;
			// After removal Count is one smaller, so the target is clamped again. With three
			// columns, moving the first to index 3 leaves Count at 2, and the column lands at
			// index 2, the end.
			List.RemoveAt(oldIndex);
			if(value > Count) value = Count;
			List.Insert(value, column);
			ClearAbsoluteIndexes();
			Changed(column);
		}
		internal virtual void DeleteColumn(GridColumn column) {
			columns.Remove(column);			
			if(ColumnView != null) {
				ColumnView.OnColumnDeletedCore(column);
				if(ColumnView.GridControl != null && ColumnView.GridControl.Container != null) ColumnView.GridControl.Container.Remove(column);
			}
			Changed(null);
		}
		internal virtual void ClearAbsoluteIndexes() {
			foreach(GridColumn col in this) col.absoluteIndex = -1;
		}
		internal virtual void Changed(GridColumn column) {
			// A null column means the whole set changed, so all cached absolute indexes are reset.
			if(column == null) ClearAbsoluteIndexes();
			if(ColumnView != null) ColumnView.OnColumnChangedCore(column);
		}
	}
}
