/*
 * Adds to RadDropDownButton a call that clears StaysOpen on its template's "DropDownPopup",
 * caching the popup after the first lookup.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;
using Ixrerio.UI.EWD.XactContents.InventoryGrid;

namespace Ixrerio.UI.EWD.XactContents.InventoryGrid
{
	public class XCDropDownButton : RadDropDownButton
	{
		private Popup popup;
		public void SetStaysOpenToFalse()
		{
			if (popup == null)
			{
				popup = GetTemplateChild("DropDownPopup") as Popup;
			}
			popup.StaysOpen = false;
		}
	}
}
