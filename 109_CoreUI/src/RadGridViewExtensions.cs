/*
 * Converts a Telerik RadGridView's column layout into a ViewDoc of ColumnDoc entries and applies
 * one back to a grid, covering order, width, visibility and sorting. SaveColumnSettings and
 * LoadColumnSettings take a delegate that converts between the grid's sort descriptors and a map
 * of 1-based sort positions. When that delegate is null, DefaultGetSortState and
 * DefaultSortingAction are used. Loading matches columns to documents by the name stored in
 * FieldName. GetCurrentColumnSettings and GetViewWithColumns build a ViewDoc from columns alone,
 * without reading the sort descriptors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Core.Data;
using Core.Sys;

namespace Core.UI {

	public static class RadGridViewExtensions {

		/// <summary>
		/// Numbers sort descriptors from 1 in collection order: sorted by Price then Name gives
		/// Price=1, Name=2. Dictionary.Add throws if two descriptors share a column name.
		/// </summary>
		private static void DefaultGetSortState(RadGridView grid, Dictionary<string, int> nameToSortIndexMap) {
			int sortIndex = 1;
			foreach (ColumnSortDescriptor d in grid.SortDescriptors.OfType<ColumnSortDescriptor>()) {
				string name = (string)d.Column.GetValue(Telerik.Windows.Controls.RadGridView.NameProperty);
				nameToSortIndexMap.Add(name, sortIndex);
				checked { sortIndex++; }
			}
		}

		public static ViewDoc SaveColumnSettings(this Telerik.Windows.Controls.RadGridView grid) {
			return grid.SaveColumnSettings(DefaultGetSortState);
		}

		public static ViewDoc SaveColumnSettings(this Telerik.Windows.Controls.RadGridView grid, Action<RadGridView, Dictionary<string, int>> populateNameToSortIndexMethod) {
			if (populateNameToSortIndexMethod == null) {
				populateNameToSortIndexMethod = DefaultGetSortState;
			}
			int colNum = 0;
			ViewDoc view = new ViewDoc();
			Dictionary<string, int> nameToSortIndexMap = new Dictionary<string, int>();
			// The map is requested before the loop because each column's lookup below reads it.
			SysAction.RunAction(populateNameToSortIndexMethod, grid, nameToSortIndexMap);
			foreach (GridViewColumn column in grid.Columns) {
				ColumnDoc doc = new ColumnDoc();
				doc.VisibleIndex = column.DisplayIndex;
				doc.ColNum = checked(colNum++);
				var width = column.Width;
				doc.Hidden = !column.IsVisible;
				// Auto width is stored as Width 0 with IsAutoWidth set. A hidden column with a
				// fixed width leaves both fields unset.
				if (width.IsAuto) {
					doc.IsAutoWidth = true;
					doc.Width = 0;
				} else if (column.IsVisible) {
					doc.IsAutoWidth = false;
					// When DisplayValue is NaN, the rendered ActualWidth is used instead,
					// truncated to int.
					if (double.IsNaN(column.Width.DisplayValue)) {
						doc.Width = checked((int)column.ActualWidth);
					} else {
						doc.Width = checked((int)column.Width.DisplayValue);
					}
				}
				string name = (string)column.GetValue(Telerik.Windows.Controls.RadGridView.NameProperty);
				int index;
				// Columns absent from the map keep the ColumnDoc default SortIndex.
				if (nameToSortIndexMap.TryGetValue(name, out index)) {
					doc.SortIndex = index;
				}
				doc.SortOrder = (int)column.SortingState;
				doc.FieldName = name;
				view.Columns.Add(doc);
			}
			return view;
		}

		public static ViewDoc GetCurrentColumnSettings(this Telerik.Windows.Controls.RadGridView grid) {
			var columns = grid.Columns.OfType<GridViewDataColumn>();
			return GetViewWithColumns(columns);
		}

		/// <summary>
		/// ColNum is the column's position in the given sequence, not in the grid.
		/// GetCurrentColumnSettings resolves to this overload, since GridViewDataColumn is the more
		/// specific match.
		/// </summary>
		public static ViewDoc GetViewWithColumns(IEnumerable<GridViewBoundColumnBase> columns) {
			int index = 0;
			var view = new ViewDoc();
			foreach (var column in columns) AddDocToView(view, column, checked(index++));
			return view;
		}

		private static void AddDocToView([NotNull] ViewDoc view, [NotNull] GridViewColumn column, [NotNull] int index) {
			var columnDoc = new ColumnDoc();
			columnDoc.VisibleIndex = column.DisplayIndex;
			// A non-string header, such as a UI element, is stored as an empty ColName.
			string header = column.Header as string;
			if (string.IsNullOrEmpty(header)) header = string.Empty;
			columnDoc.ColName = header;
			columnDoc.ColNum = index;
			columnDoc.Width = checked((int)column.Width.DisplayValue);
			columnDoc.SortIndex = column.DisplayIndex;
			columnDoc.SortOrder = (int)column.SortingState;
			columnDoc.Hidden = !column.IsVisible;
			columnDoc.FieldName = (string)column.GetValue(Telerik.Windows.Controls.RadGridView.NameProperty);
			columnDoc.IsAutoWidth = column.Width.IsAuto;
			view.Columns.Add(columnDoc);
		}

		public static ViewDoc GetViewWithColumns(IEnumerable<GridViewColumn> columns) {
			int index = 0;
			var view = new ViewDoc();
			foreach (var column in columns) AddDocToView(view, column, checked(index++));
			return view;
		}

		public static void LoadColumnSettings(this Telerik.Windows.Controls.RadGridView grid, ViewDoc view) {
			grid.LoadColumnSettings(view, DefaultSortingAction);
		}

		public static void LoadColumnSettings(this Telerik.Windows.Controls.RadGridView grid, ViewDoc view, Action<RadGridView, Dictionary<int, GridViewColumn>> doSortingAction) {
			if (doSortingAction == null) {
				doSortingAction = DefaultSortingAction;
			}
			// Display indexes outside 0 to n-1 are ignored. With 5 columns, a stored VisibleIndex
			// of 7 leaves the column where it is.
			int n = grid.Columns.Count;
			var sortIndexToColumnMap = new Dictionary<int, GridViewColumn>();
			foreach (GridViewColumn column in grid.Columns) {
				string name = (string)column.GetValue(Telerik.Windows.Controls.RadGridView.NameProperty);
				// Unnamed columns cannot be matched and are skipped. For named columns, the first
				// document with an equal FieldName wins.
				if (string.IsNullOrEmpty(name)) continue;
				foreach (ColumnDoc doc in view.Columns) {
					if (doc.FieldName == name) {
						int index = doc.VisibleIndex;
						if ((index >= 0) && (index < n)) {
							column.DisplayIndex = index;
						}
						// Width 0 maps back to Auto, mirroring how SaveColumnSettings stores auto
						// widths.
						if (doc.IsAutoWidth || doc.Width == 0) {
							column.Width = GridViewLength.Auto;
						} else {
							column.Width = new GridViewLength((double)doc.Width);
						}
						column.SortingState = (SortingState)doc.SortOrder;
						// Only sorted columns with a positive SortIndex join the map. Two
						// documents with the same SortIndex make Add throw.
						if (column.SortingState != SortingState.None && doc.SortIndex > 0) {
							sortIndexToColumnMap.Add(doc.SortIndex, column);
						}
						column.IsVisible = !doc.Hidden;
						break;
					}
				}
			}
			SysAction.RunAction(doSortingAction, grid, sortIndexToColumnMap);
		}

		/// <summary>
		/// Rebuilds the descriptors in ascending key order, so {2: B, 1: A} adds A first. Any state
		/// other than Ascending is added as Descending.
		/// </summary>
		private static void DefaultSortingAction(RadGridView grid, Dictionary<int, GridViewColumn> sortIndexToColumnMap) {
			grid.SortDescriptors.Clear();
			sortIndexToColumnMap
        .OrderBy((kvp) => kvp.Key)
        .ForEach((orderedKvp) => {
					var descriptor = new ColumnSortDescriptor() {
						Column = orderedKvp.Value,
						SortDirection = orderedKvp.Value.SortingState == SortingState.Ascending ? System.ComponentModel.ListSortDirection.Ascending : System.ComponentModel.ListSortDirection.Descending
					};
					grid.SortDescriptors.Add(descriptor);
				});
		}
	}
}
