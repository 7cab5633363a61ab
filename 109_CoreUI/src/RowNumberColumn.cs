/*
 * Adds a grid column that shows each row's 1-based position in the grid's item list, and refreshes
 * the column when items are removed so later rows renumber.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Core.Sys;

namespace Core.UI {

	public class RowNumberColumn : GridViewColumn {

		public override System.Windows.FrameworkElement CreateCellElement(GridViewCell cell, object dataItem) {
			var tb = cell.Content as System.Windows.Controls.TextBlock;
			if (tb == null) tb = new System.Windows.Controls.TextBlock();
			// The third item shows "3". An item not found gives IndexOf -1, so the cell shows "0".
			tb.Text = string.Format("{0}", (checked(this.DataControl.Items.IndexOf(dataItem) + 1)));
			return tb;
		}

		protected override void OnPropertyChanged(PropertyChangedEventArgs args) {
			base.OnPropertyChanged(args);
			if (args.PropertyName == "DataControl") {
				if (this.DataControl != null) {
					if (this.DataControl.Items != null) {
						DataItemCollection items = this.DataControl.Items;
						// Only removals trigger Refresh, so rows below a deleted one shift down by
						// one.
						items.CollectionChanged += (s, e) => { if (e.Action == NotifyCollectionChangedAction.Remove) { this.Refresh(); } };
					}
				}
			}
		}
	}
}
