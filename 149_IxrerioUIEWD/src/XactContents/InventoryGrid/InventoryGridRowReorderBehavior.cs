/*
 * Keeps inventory-grid rows whose IsAddRow is set from being dragged, and lets them take drops
 * only above them.
 */
using System.Collections.Generic;
using System.Windows;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.DragDrop;
using Ixrerio.MP.EWD.Model.XactContents;

namespace Ixrerio.UI.EWD.XactContents.InventoryGrid 
{
	public class InventoryGridRowReorderBehavior : RowReorderBehavior
	{
		protected override void OnDragInitialize(object sender, DragInitializeEventArgs e)
		{
			var selectedAddRows = new List<InventoryGridRow>();
			foreach (var item in AssociatedObject.SelectedItems)
			{
				var row = item as InventoryGridRow;
				if (row != null && row.IsAddRow)
				{
					selectedAddRows.Add(row);
				}
			}

			// If any selected item is an add row, the base is skipped, so no payload is set and
			// the drag is ignored.
			if (selectedAddRows.Count == 0)
			{
				base.OnDragInitialize(sender, e);
			}
		}
		
		protected override DropPosition GetDropPosition(Point position, GridViewRow row)
		{
			// An add row always yields Before, so nothing can be dropped below it.
			if (((InventoryGridRow) row.DataContext).IsAddRow) return DropPosition.Before;

			return GetDropPositionFromPoint(position,row);
		}
	}
}
