/*
 * Wraps a plain IList, optionally also an IBindingList or IXtraList, as a grid data adapter. Lists
 * without IXtraSortable are sorted locally: visibleIndexes maps each visible position to an index
 * in the underlying list. List-change notifications are rewritten through that map, renumbering
 * stored indexes and re-inserting changed rows at their sorted place. A list that sorts itself
 * receives a text sort expression instead. Lists that raise no change events get ItemChanged and
 * ItemDeleted notifications synthesized after edits and deletes.
 */
namespace DevExpress.Data {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Text;
	using DevExpress.XtraGrid;

	public class ListDataAdapter : CustomDataAdapter {
		/// <summary>
		/// Returned for a visible position beyond the sorted map; GetRow turns it into null.
		/// </summary>
		const int InvalidRowHandle = -999999;
		/// <summary>
		/// Null means unsorted, so a visible position equals the list index; otherwise entry n is
		/// the list index shown at position n.
		/// </summary>
		List<int> visibleIndexes; // used for sorting list 
		IBindingList bindingList = null;
		IList list = null;
		IXtraList xtraList = null;

		// List
		public IList List { get { return list; } }

		public IBindingList BindingList { get { return bindingList; } }
		public override IRelationList RelationList { get { return List as IRelationList; } }
		public IXtraRowFilter XtraRowFilter { get { return List as IXtraRowFilter; } }
		public IXtraSortable XtraSortable { get { return List as IXtraSortable; } }
		public IXtraList XtraList { get { return xtraList; } }

		public ListDataAdapter(CustomDataController c) : base(c) {
			this.visibleIndexes = null;
			this.bindingList = null;
			this.list = null;
			this.xtraList = null;
		}
		public override int TotalRowCount { get { return List.Count; } }
		public override string RowFilter {
			get { return XtraRowFilter != null ? XtraRowFilter.RowFilter : ""; }
			set {
				if(XtraRowFilter != null && RowFilter != value) {
					XtraRowFilter.RowFilter = value;
					if(BindingList == null)
						DataController.DataManager.ForceRefresh();
				}
			}
		}
		/// <summary>
		/// Reverse lookup through the map with a linear IndexOf, so a list index not in the map
		/// gives -1.
		/// </summary>
		public override int RealRowHandleToAdapterHandle(int realRow) {
			if(visibleIndexes == null) return realRow;
			return visibleIndexes.IndexOf(realRow);
		}
		/// <summary>
		/// Negative handles pass through unmapped, so special handles are never looked up in the
		/// map.
		/// </summary>
		public override int GetRowHandle(int index) {
			if(index < 0 || visibleIndexes == null) return index;
			if(index >= visibleIndexes.Count) return InvalidRowHandle;
			return visibleIndexes[index];
		}

		/// <summary>
		/// A new-row handle has no list item yet and yields null.
		/// </summary>
		public override object GetRow(int rowHandle) {
			if(DataController.IsNewRow(rowHandle)) return null;
			if(visibleIndexes != null) rowHandle = GetRowHandle(rowHandle);
			if(rowHandle == InvalidRowHandle) return null;
			return List[rowHandle];
		}
		public override object GetRowValue(int rowHandle, int columnHandle) {
			if(columnHandle < 0) return null;
			// IXtraList rows are read by list position without going through GetRow, so the
			// new-row check there does not apply.
			if(XtraList != null) {
				if(visibleIndexes != null) rowHandle = GetRowHandle(rowHandle);
				return XtraList.GetRowValue(rowHandle, columnHandle);
			}
			object row = GetRow(rowHandle);
			if(row == null) return null;
			return DataController.Columns[columnHandle].PropertyDescriptor.GetValue(row);
		}
		/// <summary>
		/// When an IXtraList throws NotImplementedException, the property-descriptor path below is
		/// used instead. Any other exception is rethrown, and a successful call returns early.
		/// </summary>
		public override void SetRowValue(int rowHandle, int columnHandle, object value) {
			if(XtraList != null) {
				int realRow = rowHandle;
				bool resetStandardVariant = true;
				if(visibleIndexes != null) realRow = GetRowHandle(realRow);
				try {
					XtraList.SetRowValue(realRow, columnHandle, value);
				} catch(Exception e) {
					if(e is NotImplementedException) {
						resetStandardVariant = false;
					} else throw e;
				}
				if(resetStandardVariant) return;
			}
			object row = GetRow(rowHandle);
			if(row == null) return;
			if(!DataController.Columns[columnHandle].ReadOnly) {
				DataColumnInfo columnInfo = DataController.Columns[columnHandle];
				Type colType = columnInfo.Type;
				Type vt = value == null ? null : value.GetType();
				object res;
				// Values are converted only when not directly assignable: the property's
				// TypeConverter is tried first, then Convert.ChangeType. E.g. the string "5" for
				// an int column goes through the converter if it accepts strings.
				if(value == null || colType == null || colType.IsAssignableFrom(vt)) res = value;
				else {
					TypeConverter cvt = columnInfo.PropertyDescriptor != null ? columnInfo.PropertyDescriptor.Converter : null;
					if(cvt != null && cvt.CanConvertFrom(vt))
						res = cvt.ConvertFrom(value);
					else
						res = Convert.ChangeType(value, colType);
				}
				DataController.Columns[columnHandle].PropertyDescriptor.SetValue(row, res);
			}
			// Without a binding list nothing reports the edit, so an ItemChanged is raised here
			// for the list index, letting the sorted map reposition the row.
			if(!SupportsNotification) {
				int listIndex = GetRowHandle(rowHandle);
				OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, listIndex, listIndex));
			}
		}

		/// <summary>
		/// Shifts stored list indexes above stopIndex by one, so that after an insert or removal in
		/// the list the map still points at the same items. E.g. an insert at 3 calls this with
		/// stopIndex 2, turning entries 3 and 5 into 4 and 6.
		/// </summary>
		void RenumberIndexes(int stopIndex, bool increment) {
			if(visibleIndexes == null) return;
			for(int n = 0; n < visibleIndexes.Count; n++) {
				int index = visibleIndexes[n];
				if(increment) {
					if(index > stopIndex) visibleIndexes[n] = index + 1;
				} else {
					if(index > stopIndex) visibleIndexes[n] = index - 1;
				}
			}
		}

		/// <summary>
		/// OldIndex, when set, wins over NewIndex as the list index the event refers to.
		/// </summary>
		int GetIndex(ListChangedEventArgs e) {
			if(e.OldIndex == -1) return e.NewIndex;
			else return e.OldIndex;
		}
		/// <summary>
		/// Re-places one row in the sorted map after its values changed. ItemMoved is raised with
		/// the new and old visible positions only when the position really changed.
		/// </summary>
		public override void UpdateRowSorting(int rowIndex) {
			if(this.visibleIndexes == null) return;
			int listIndex = GetRowHandle(rowIndex);
			ListChangedEventArgs e = new ListChangedEventArgs(ListChangedType.ItemMoved, listIndex, listIndex);
			int index = (int)listIndex;
			int oldDI = visibleIndexes.IndexOf(index);
			if(oldDI != -1) {
				visibleIndexes.RemoveAt(oldDI);
				int newDI = FindInsertIndex(visibleIndexes, DataController.SortColumns, index);
				visibleIndexes.Insert(newDI, index);
				if(oldDI != newDI) {
					e = new ListChangedEventArgs(ListChangedType.ItemMoved, newDI, oldDI);
					base.OnListChanged(e);
				}
			}
		}
		/// <summary>
		/// With a sorted map, Reset passes straight through. ItemAdded renumbers and inserts the
		/// new list index at its sorted slot. ItemDeleted drops the entry and renumbers.
		/// ItemChanged re-sorts the row, raising ItemMoved first if its position changes. Added and
		/// changed events are re-issued with visible positions in place of list indexes, as are
		/// deleted ones found in the map.
		/// </summary>
		protected override void OnListChanged(ListChangedEventArgs e) {
			bool needVisibleListUpdate = false;
			if(this.visibleIndexes != null) {
				switch(e.ListChangedType) {
					case ListChangedType.Reset: break;
					case ListChangedType.ItemAdded:
						needVisibleListUpdate = true;
						int ni = GetIndex(e);
						int di = -1;
						if(ni != -1) {
							RenumberIndexes(ni - 1, true);
							// A row being added stays at the end of the visible list instead of
							// jumping to its sorted place.
							if(DataController.InAddNewRow)
								di = visibleIndexes.Count;
							else
								di = FindInsertIndex(visibleIndexes, DataController.SortColumns, ni);
							visibleIndexes.Insert(di, ni);
						}
						e = new ListChangedEventArgs(e.ListChangedType, di, -1);
						break;
					case ListChangedType.ItemDeleted:
						needVisibleListUpdate = true;
						ni = GetIndex(e);
						di = visibleIndexes.IndexOf(ni);
						if(di != -1) {
							visibleIndexes.RemoveAt(di);
							RenumberIndexes(ni, false);
							e = new ListChangedEventArgs(e.ListChangedType, di, -1);
						}
						break;
					case ListChangedType.ItemChanged:
						ni = GetIndex(e);
						di = visibleIndexes.IndexOf(ni);
						if(di != -1) {
							// The current row under edit keeps its visible position, so it does
							// not move while being edited.
							if(!DataController.DataManager.IsEditingMode || di != DataController.DataManager.CurrentRow) {
								visibleIndexes.RemoveAt(di);
								int ds = FindInsertIndex(visibleIndexes, DataController.SortColumns, ni);
								visibleIndexes.Insert(ds, ni);
								if(di != ds) {
									base.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemMoved, ds, di));
								}
								di = ds;
							}
						}
						e = new ListChangedEventArgs(e.ListChangedType, di, di);
						break;
				}
			}
			base.OnListChanged(e);
			if(needVisibleListUpdate) DataController.RaiseVisibleListChanged();
		}

		/// <summary>
		/// The visible handle is converted to a list index before deleting; the current position is
		/// refreshed only when DeletePosition returns true.
		/// </summary>
		public override void DeleteRow(int rowHandle) {
			if(!IsReady) return;
			rowHandle = GetRowHandle(rowHandle);
			bool moveDataManager = this.DataController.DataManager.DeletePosition(rowHandle);
			if(!SupportsNotification) {
				OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, rowHandle, rowHandle));
			}
			if(moveDataManager) this.DataController.DataManager.UpdateCurrentPosition(-888888);
		}

		public override bool SupportsNotification { get { return BindingList != null; } }

		// Editing
		public override bool GetRowEditing(int rowHandle) {
			GetRow(rowHandle);
			return false;
		}
		/// <summary>
		/// Only items implementing IEditableObject take part in editing; other items are ignored.
		/// </summary>
		public override void SetRowEditing(int rowHandle, EditingModeEnum editingMode) {
			IEditableObject row = GetRow(rowHandle) as IEditableObject;
			if(row == null) return;
			SetEditingMode(row, editingMode);
		}
		public override bool GetRowModified(int rowHandle) {
			return false;
		}
		public override void UpdateRow(int rowHandle) {
		}
		public override void CancelUpdateRow(int rowHandle) {
		}

		public override void Dispose() {
			if(BindingList != null)
				BindingList.ListChanged -= new ListChangedEventHandler(OnBindingList_ListChanged);
			base.Dispose();
		}
		/// <summary>
		/// Unhooks the old binding list before swapping sources, so its events stop reaching this
		/// adapter. The IBindingList and IXtraList capabilities are then re-detected for the new
		/// source. Source-changed handling runs only when the list instance actually differs.
		/// </summary>
		public override void InitDataSource(object dataSource) {
			if(BindingList != null)
				BindingList.ListChanged -= new ListChangedEventHandler(OnBindingList_ListChanged);
			IList old = List;
			list = dataSource as IList;
			bindingList = list as IBindingList;
			xtraList = list as IXtraList;
			if(BindingList != null)
				BindingList.ListChanged += new ListChangedEventHandler(OnBindingList_ListChanged);
			if(old != list) OnDataAdapterSourceChanged();
		}
		public override bool IsReady { get { return List != null; } }
		public override int RowCount { get { return IsReady ? (List == null ? 0 : List.Count) : 0; } }
		protected override void OnDataAdapterSourceChanged() {
			base.OnDataAdapterSourceChanged();
		}

		void OnBindingList_ListChanged(object sender, ListChangedEventArgs e) {
			OnListChanged(e);
		}

		public override void InternalClearSorting() {
			visibleIndexes = null;
		}
		/// <summary>
		/// Builds the identity map 0..RowCount-1 and sorts it with the comparer; returns null,
		/// meaning unsorted, when there are no sort columns or no rows.
		/// </summary>
		protected virtual List<int> CreateSortedIndexes(ArrayList sortColumns) {
			if(sortColumns.Count == 0 || !IsReady || RowCount == 0)
				return null;
			List<int> list = new List<int>(List.Count);
			for(int i = 0, cnt = RowCount; i < cnt; i++) list.Add(i);
			MyListComparer comparer = new MyListComparer(this, sortColumns);
			list.Sort(comparer);
			return list;
		}
		/// <summary>
		/// Linear search for the first visible position whose row sorts at or after realIndex;
		/// returns the count when the row belongs at the end. The map is nulled during comparison
		/// so GetRowValue treats the arguments as raw list indexes. The finally block restores the
		/// map even if a comparison throws.
		/// </summary>
		protected virtual int FindInsertIndex(List<int> oldVisibleIndexes, ArrayList sortColumns, int realIndex) {
			int total = oldVisibleIndexes.Count;
			if(sortColumns.Count == 0 || RowCount == 0)
				return total;
			MyListComparer comparer = new MyListComparer(this, sortColumns);
			List<int> savedVisibleIndexes = visibleIndexes;
			visibleIndexes = null; // to prevent conversions
			try {
				for(int i = 0; i < total; i++) {
					if(comparer.Compare(realIndex, oldVisibleIndexes[i]) < 1) return i;
				}
			} finally {
				visibleIndexes = savedVisibleIndexes;
			}
			return total;
		}

		/// <summary>
		/// Self-sorting lists receive a comma-separated expression like "Name,Price DESC" inside an
		/// update block. Other lists get a freshly built local map and a Reset notification.
		/// Clearing the map first means a stale map is never used on either path.
		/// </summary>
		public override void DoSort(ArrayList sortColumns) {
			visibleIndexes = null;
			if(XtraSortable != null) {
				if(!IsReady) return;
				StringBuilder sb = new StringBuilder();
				foreach(DataColumnInfo col in sortColumns) {
					if(sb.Length > 0) sb.Append(",");
					sb.Append(col.Name);
					if(col.SortOrder == ColumnSortOrder.Descending) sb.Append(" DESC");
				}
				DataController.InternalBeginUpdate();
				try {
					XtraSortable.Sort = sb.ToString();
				} finally {
					DataController.InternalEndUpdate();
				}
			} else {
				visibleIndexes = CreateSortedIndexes(sortColumns);
				DataController.InternalBeginUpdate();
				try {
					OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1, -1));
				} finally {
					DataController.InternalEndUpdate();
				}
			}
		}
		/// <summary>
		/// Compares two list indexes column by column through the adapter's GetRowValue, and ties
		/// move on to the next column. A tie in the last column is broken by the indexes
		/// themselves, making the order deterministic. Descending columns flip the sign; e.g. a
		/// result of 1 becomes -1.
		/// </summary>
		protected class MyListComparer : IComparer<int> {
			CustomDataAdapter dataAdapter;
			ArrayList sortColumns;
			int sortColumnsCount;
			public MyListComparer(CustomDataAdapter adapter, ArrayList sortColumns) {
				this.dataAdapter = adapter;
				this.sortColumns = sortColumns;
				this.sortColumnsCount = sortColumns.Count;
			}
			public int Compare(int x, int y) {
				int res = 0;
				for(int i = 0; i < sortColumnsCount; i++) {
					DataColumnInfo column = sortColumns[i] as DataColumnInfo;
					int fieldIndex = column.Handle;
					object xValue = dataAdapter.GetRowValue(x, fieldIndex);
					object yValue = dataAdapter.GetRowValue(y, fieldIndex);
					res = CustomDataController.comparer.Compare(xValue, yValue);
					if(res == 0) {
						if(i == sortColumnsCount - 1) res = Comparer.Default.Compare(x, y);
						if(res == 0) continue;
					}
					if(column.SortOrder == ColumnSortOrder.Ascending) return res;
					else {
						res = res > 0 ? -1 : 1;
						return res;
					}
				}
				return res;
			}
		}
	}
}
