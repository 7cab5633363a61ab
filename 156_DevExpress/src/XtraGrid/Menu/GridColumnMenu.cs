/*
 * Builds and drives the context menu for a grid column header. The constructor loads the icons and
 * creates the reusable items once. InitMenu then rebuilds the item list and binds the menu to a
 * column and a view, and InitMenuEx sets each item's enabled, checked and text state from them.
 * Each click handler first passes the click to the view through DoMenuClick and does its default
 * action only when the view leaves the click unhandled. The column and view fields are shared
 * state set by InitMenu, so InitMenu must run before the menu is shown.
 */
namespace DevExpress.XtraGrid.Menu {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Grid;
	using System.Resources;
	using System.Reflection;

	[ToolboxItem(false)]
	public class GridColumnMenu : ContextMenu {
		private ResourceManager res;
		private GridColumn gColumn;
		private GridView sGridView;
		private GridMenuItem itemGroup, itemColumns, itemFilter, itemClearFilter, itemBestFit, itemBestFitColumn;
		/// <summary>
		/// Icons by position: sort ascending, sort descending, group, columns, best fit, filter,
		/// clear filter; an entry stays null if loading fails.
		/// </summary>
		private Bitmap[] im = new Bitmap[7];
		public GridColumnMenu() {
			// Any failure while loading resources is swallowed, so the images not yet loaded stay
			// null and their items are built without icons.
			try {
				res = new ResourceManager("DevExpress.XtraGrid.Menu.GridMenuItem",
					Assembly.GetExecutingAssembly());
				im[0] = (Bitmap)res.GetObject("sort_a");
				im[1] = (Bitmap)res.GetObject("sort_d");
				im[2] = (Bitmap)res.GetObject("group");
				im[3] = (Bitmap)res.GetObject("columns");
				im[4] = (Bitmap)res.GetObject("best_fit");
				im[5] = (Bitmap)res.GetObject("filter");
				im[6] = (Bitmap)res.GetObject("clearfilter");
			} catch{}

			// These six items are created once and reused each time CreateMenuItems refills the
			// list; InitMenuEx sets the group item's text later.
			itemGroup = new GridMenuItem("", new System.EventHandler(this.OnClickedGroup), im[2]);
			itemColumns = new GridMenuItem("Runtime Column Customization", new System.EventHandler(this.OnClickedColumnCustomization), im[3]);
			itemBestFitColumn = new GridMenuItem("Best Fit", new System.EventHandler(this.OnClickedBestFit), im[4]);
			itemFilter = new GridMenuItem("Can Filter", new System.EventHandler(this.OnClickedFilter), im[5]);
			itemClearFilter = new GridMenuItem("Clear Filter", new System.EventHandler(this.OnClickedClearFilter), im[6]);
			itemBestFit = new GridMenuItem("Best Fit (all columns)", new System.EventHandler(this.OnClickedBestFitAll), null);
		}
		/// <summary>
		/// Order matters: InitMenuEx reaches the sort items by positions 0 and 1, so they must stay
		/// first.
		/// </summary>
		private void CreateMenuItems() {
			MenuItems.Clear();
			MenuItems.Add(new GridMenuItem("Sort Ascending", new System.EventHandler(this.OnClickedSortAscending), im[0]));
			MenuItems.Add(new GridMenuItem("Sort Descending", new System.EventHandler(this.OnClickedSortDescending), im[1]));
			MenuItems.Add(new GridMenuItem("-"));
			MenuItems.Add(itemGroup);
			MenuItems.Add(itemColumns);
			MenuItems.Add(itemBestFitColumn);
			MenuItems.Add(new GridMenuItem("-"));
			MenuItems.Add(itemFilter);
			MenuItems.Add(itemClearFilter);
			MenuItems.Add(new GridMenuItem("-"));
			MenuItems.Add(itemBestFit);
		}
		public void InitMenu(GridColumn col, GridView sView) {
			CreateMenuItems();
			gColumn = col;
			sGridView = sView;
			MenuItems[1].Enabled = MenuItems[0].Enabled = sGridView.CanSortColumn(col);
			InitMenuEx();
		}
		private void InitMenuEx() {
			// Starts from a uniform state, with every item unchecked and enabled only when a
			// column is bound, before the specific rules below override it.
			foreach(MenuItem item in MenuItems) {
				item.Enabled = gColumn != null;
				item.Checked = false;
			}
			itemColumns.Enabled = sGridView != null;
			itemFilter.Enabled = false;
			itemBestFit.Enabled = sGridView != null;
			int checkedIndex = -1;
			if(gColumn != null) {
				itemBestFitColumn.Enabled = sGridView.CanResizeColumn(gColumn);
				// checkedIndex maps the sort order to the matching sort item's position; with no
				// sort order it stays -1 and no item is checked.
				if(gColumn.SortOrder == ColumnSortOrder.Ascending) checkedIndex = 0;
				if(gColumn.SortOrder == ColumnSortOrder.Descending) checkedIndex = 1;
				// GroupIndex -1 means the column is not grouped, so the item offers grouping;
				// otherwise it offers ungrouping.
				if(gColumn.GroupIndex == -1)  {
					itemGroup.Text = "Group By This Field";
					if(!sGridView.CanGroupColumn(gColumn)) itemGroup.Enabled = false;
				}
				else itemGroup.Text = "UnGroup";
				// Clear Filter is available only when the column's filter string is not empty.
				itemClearFilter.Enabled = (gColumn.FilterInfo.FilterString.Length > 0);
			}
			if(checkedIndex != -1) MenuItems[checkedIndex].Checked = true;
			if(sGridView != null && gColumn != null) {
				if(!sGridView.CanSortColumn(gColumn)) {
					MenuItems[0].Enabled = false;
					MenuItems[1].Enabled = false;
				}
				if(sGridView.IsBehaviorOption(BehaviorOptionsFlags.AllowFilter)) itemFilter.Enabled = true;
				// The filter item's check mark shows whether the view can show a filter button for
				// this column.
				itemFilter.Checked = sGridView.CanShowFilterButton(gColumn);
			}
		}
		protected virtual void OnClickedSortAscending(object sender, EventArgs e) {
			// A true result means the view handled the click, or no view is bound, so the default
			// action is skipped.
			if(DoMenuClick(gColumn, sender as MenuItem)) return;
			if(!gColumn.ColumnView.CanSortColumn(gColumn)) return;
			gColumn.SortOrder = ColumnSortOrder.Ascending;
		}

		protected virtual void OnClickedSortDescending(object sender, EventArgs e) {
			if(DoMenuClick(gColumn, sender as MenuItem)) return;
			if(!gColumn.ColumnView.CanSortColumn(gColumn)) return;
			gColumn.SortOrder = ColumnSortOrder.Descending;
		}
		protected virtual void OnClickedGroup(object sender, EventArgs e) {
			if(DoMenuClick(gColumn, sender as MenuItem)) return;
			if(!gColumn.ColumnView.CanGroupColumn(gColumn)) return;
			// New grouping puts the column after the existing groups: with 2 grouped columns it
			// gets GroupIndex 2, and with no view it gets 0.
			if(gColumn.GroupIndex == -1)  {
				if(sGridView == null)
					gColumn.GroupIndex = 0;
				else gColumn.GroupIndex = sGridView.GroupedColumnCount;
			}
			else {
				// Ungrouping clears the group index and gives the column visible index 0.
				gColumn.GroupIndex = -1;
				gColumn.VisibleIndex = 0;
			}
		}
		protected virtual void OnClickedColumnCustomization(object sender, EventArgs e) {
			if(DoMenuClick(gColumn, sender as MenuItem)) return;
			sGridView.ColumnsCustomization();
		}
		protected virtual void OnClickedBestFit(object sender, EventArgs e) {
			if(DoMenuClick(gColumn, sender as MenuItem)) return;
			gColumn.BestFit();
		}
		protected virtual void OnClickedBestFitAll(object sender, EventArgs e) {
			if(DoMenuClick(gColumn, sender as MenuItem)) return;
			sGridView.BestFitColumns();
		}
		protected virtual void OnClickedFilter(object sender, EventArgs e) {
			if(DoMenuClick(gColumn, sender as MenuItem)) return;
			// Toggles only the CanFiltered flag in the column options, leaves the other flags
			// unchanged, and then reports a layout change to the view.
			if(gColumn.IsOption(ColumnOptions.CanFiltered)) {
				gColumn.Options &= ~ColumnOptions.CanFiltered;
			}
			else {
				gColumn.Options |= ColumnOptions.CanFiltered;
			}
			sGridView.LayoutChanged();
		}
		protected virtual void OnClickedClearFilter(object sender, EventArgs e) {
			if(DoMenuClick(gColumn, sender as MenuItem)) return;
			gColumn.ClearFilter();
		}
		/// <summary>
		/// Raises the view's menu click with the column and the clicked item, and returns Handled;
		/// it returns true when no view is bound.
		/// </summary>
		private bool DoMenuClick(GridColumn column, MenuItem mitem) {
			if(sGridView != null) {
				GridMenuItemClickEventArgs e = new GridMenuItemClickEventArgs(column, null, null, 
					SummaryItemType.Custom, "", GridMenuType.Column, mitem);
				sGridView.InvokeMenuItemClick(e);
				return e.Handled;
			}
			return true;
		}
	}
}
