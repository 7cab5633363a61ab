/*
 * Builds the footer context menu that picks the summary shown under a grid column. InitMenu
 * rebuilds the items, binds the column and the summary collection, finds the column's existing
 * summary item and sets SumExist. InitMenuEx then enables and checks the items from that state.
 * Each click goes through DoMenuClick, which lets the column's GridView handle the click first;
 * otherwise SetSummaryType applies the chosen type and display format. SetSummaryType clears
 * SumExist, so InitMenu must run again before another change takes effect.
 */
namespace DevExpress.XtraGrid.Menu {
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Grid;
	using System.Resources;
	using System.Reflection;

	[ToolboxItem(false)]
	public class GridFooterMenu : ContextMenu {
		private ResourceManager res;
		private GridSummaryItem gsItem;
		private GridSummaryItems gsItems;
		private GridColumn gColumn;
		/// <summary>
		/// True only between an InitMenu call with a non-null column and the next applied summary
		/// change.
		/// </summary>
		private bool SumExist;
		private GridMenuItem itemSum, itemAvr;
		private Bitmap[] im = new Bitmap[5];
		public GridFooterMenu() {
			try {
				res = new ResourceManager("DevExpress.XtraGrid.Menu.GridMenuItem",
					Assembly.GetExecutingAssembly());
				im[0] = (Bitmap)res.GetObject("sum");
				im[1] = (Bitmap)res.GetObject("min");
				im[2] = (Bitmap)res.GetObject("max");
				im[3] = (Bitmap)res.GetObject("count");
				im[4] = (Bitmap)res.GetObject("avr");
			} catch{}
			// Sum and Average are kept in fields because InitMenuEx enables them by column type.
			itemSum = new GridMenuItem("Sum", new System.EventHandler(this.OnClickedSum), im[0]);
			itemAvr = new GridMenuItem("Average", new System.EventHandler(this.OnClickedAvr), im[4]);
		}
		private void CreateMenuItems() {
			MenuItems.Clear();
			MenuItems.Add(itemSum);
			MenuItems.Add(new GridMenuItem("Min", new System.EventHandler(this.OnClickedMin), im[1]));
			MenuItems.Add(new GridMenuItem("Max", new System.EventHandler(this.OnClickedMax), im[2]));
			MenuItems.Add(new GridMenuItem("Count", new System.EventHandler(this.OnClickedCount), im[3]));
			MenuItems.Add(itemAvr);
			MenuItems.Add(new GridMenuItem("-"));
			MenuItems.Add(new GridMenuItem("None", new System.EventHandler(this.OnClickedNone), null));
		}
		public void InitMenu(GridColumn col, GridSummaryItems gsi) {
			CreateMenuItems();
			gColumn = col;
			gsItems = gsi;
			gsItem = null;
			if(col != null) {
				if(gsi != null) {
					foreach(GridSummaryItem item in gsi) {
						// Takes the first summary item shown in this column, matched by column
						// handle.
						if(item.ShowInColumn != null && item.ShowInColumn.ColumnHandle == col.ColumnHandle) {
							gsItem = item;
							break;
						}
					}
				}
				else {
					gsItem = col.SummaryItem;
				}
				SumExist = true;
			}
			else SumExist = false;
			InitMenuEx();
		}
		/// <summary>
		/// Summary types in the same positions as the menu items, so IndexOf gives the item to
		/// check; for example, Average maps to position 4, the Average item.
		/// </summary>
		static ArrayList menuItemDescription = new ArrayList(new object[]{SummaryItemType.Sum, SummaryItemType.Min, SummaryItemType.Max, SummaryItemType.Count, SummaryItemType.Average,
																		SummaryItemType.Custom, SummaryItemType.None});

		/// <summary>
		/// Sum and Average are offered only for value-type columns, such as an int column but not a
		/// string column.
		/// </summary>
		bool SumEnabled(Type t) {
			return t.IsValueType;
		}
		private void InitMenuEx() {
			foreach(MenuItem item in MenuItems) {
				item.Checked = false;
				item.Enabled = SumExist;
			}
			if(gColumn != null) {
				bool enabled = SumEnabled(gColumn.ColumnType);
				itemSum.Enabled = enabled;
				itemAvr.Enabled = enabled;
			}

			// mark selected Summary Type
			int j = -1;
			if(gsItem != null) j = menuItemDescription.IndexOf(gsItem.SummaryType);
			// With no summary item, or a type not in the list, the None item at position 6 is
			// checked.
			if(j == -1) j = 6;
			MenuItems[j].Checked = true;
		}
		private void SetSummaryType(GridSummaryItem i, SummaryItemType type, string s) {
			if(SumExist) {
				// With no existing item, a new one is added for the column and then read from the
				// end of the collection.
				if(i == null) {
					gsItems.Add(type, gColumn.FieldName, gColumn);
					i = gsItems[gsItems.Count - 1];
				}
				else i.SummaryType = type;
				i.DisplayFormat = s;
			}
			SumExist = false;
		}
		protected virtual void OnClickedSum(object sender, EventArgs e) {
			DoMenuClick(gsItem, SummaryItemType.Sum, "SUM={0:#.##}", sender as MenuItem);
		}
		protected virtual void OnClickedMin(object sender, EventArgs e) {
			DoMenuClick(gsItem, SummaryItemType.Min, "MIN={0}", sender as MenuItem);
		}
		protected virtual void OnClickedMax(object sender, EventArgs e) {
			DoMenuClick(gsItem, SummaryItemType.Max, "MAX={0}", sender as MenuItem);
		}
		protected virtual void OnClickedCount(object sender, EventArgs e) {
			DoMenuClick(gsItem, SummaryItemType.Count, "{0}", sender as MenuItem);
		}
		protected virtual void OnClickedAvr(object sender, EventArgs e) {
			DoMenuClick(gsItem, SummaryItemType.Average, "AVR={0:#.##}", sender as MenuItem);
		}
		protected virtual void OnClickedNone(object sender, EventArgs e) {
			DoMenuClick(gsItem, SummaryItemType.None, "", sender as MenuItem);
		}
		private void DoMenuClick(GridSummaryItem item, SummaryItemType type, string format, MenuItem mitem) {
			if(gColumn != null && gColumn.ColumnView is GridView) {
				GridView view = gColumn.ColumnView as GridView;
				GridMenuItemClickEventArgs e = new GridMenuItemClickEventArgs(gColumn, gsItems, item, type, format, GridMenuType.Summary,mitem);
				view.InvokeMenuItemClick(e);
				// Applies the item, type and format read back from the event args, so a handler
				// can change them without marking the click handled.
				if(!e.Handled) {
					SetSummaryType(e.SummaryItem, e.SummaryType, e.SummaryFormat);
				}
			}
		}
	}
}
