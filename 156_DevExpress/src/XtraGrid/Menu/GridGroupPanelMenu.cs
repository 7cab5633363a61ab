/*
 * Builds the context menu for the grid's group panel, which offers full expand, full collapse and
 * clear grouping. InitMenu rebuilds the items and binds the view. Each click handler lets the view
 * handle the click through DoMenuClick before calling the matching view method.
 */
namespace DevExpress.XtraGrid.Menu {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DevExpress.XtraGrid.Views.Grid;
	using System.Resources;
	using System.Reflection;

	[ToolboxItem(false)]
	public class GridGroupPanelMenu : ContextMenu {
		private ResourceManager res;
		private GridView sGridView;
		private Bitmap[] im = new Bitmap[3];
		public GridGroupPanelMenu() {

			// Resource load failures are ignored, and the icons not loaded stay null.
			try {
				res = new ResourceManager("DevExpress.XtraGrid.Menu.GridMenuItem",
					Assembly.GetExecutingAssembly());
				im[0] = (Bitmap)res.GetObject("fullexpand");
				im[1] = (Bitmap)res.GetObject("fullcollapse");
				im[2] = (Bitmap)res.GetObject("cleargrouping");
			} catch{}
		}
		private void CreateMenuItems() {
			MenuItems.Clear();
			MenuItems.Add(new GridMenuItem("Full Expand", new System.EventHandler(OnClickedFullExpand), im[0]));
			MenuItems.Add(new GridMenuItem("Full Collapse", new System.EventHandler(OnClickedFullCollapse), im[1]));
			MenuItems.Add(new GridMenuItem("-"));
			MenuItems.Add(new GridMenuItem("Clear Grouping", new System.EventHandler(OnClickedClearGrouping), im[2]));
		}

		public void InitMenu(GridView sView) {
			CreateMenuItems();
			sGridView = sView;
			// Together the two loops enable the items only when a view is bound and at least one
			// column is grouped; the separator follows the same rule.
			foreach(object item in MenuItems) {
				((MenuItem)item).Enabled = sGridView != null;
			}
			if(sGridView != null) {
				foreach(object mi in MenuItems) {
					((MenuItem)mi).Enabled = sGridView.GroupedColumnCount != 0;
				}
			}
		}
		protected virtual void OnClickedFullExpand(object sender, EventArgs e) { 
			if(DoMenuClick(sender as MenuItem)) return;
			sGridView.ExpandAllGroups();
		}

		protected virtual void OnClickedFullCollapse(object sender, EventArgs e) { 
			if(DoMenuClick(sender as MenuItem)) return;
			sGridView.CollapseAllGroups();
		}
		protected virtual void OnClickedClearGrouping(object sender, EventArgs e) { 
			if(DoMenuClick(sender as MenuItem)) return;
			sGridView.ClearGrouping();
		}

		/// <summary>
		/// Raises a group-type menu click on the view and returns Handled; it returns true when no
		/// view is bound, so the handlers do nothing.
		/// </summary>
		private bool DoMenuClick(MenuItem mitem) {
			if(sGridView != null) {
				GridMenuItemClickEventArgs e = new GridMenuItemClickEventArgs(null, null, null, SummaryItemType.Custom, "", GridMenuType.Group, mitem);
				sGridView.InvokeMenuItemClick(e);
				return e.Handled;
			}
			return true;
		}
	}
}
