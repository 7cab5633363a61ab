/*
 * Picks the row template for the inventory grid. An add row gets AddRowTemplate and a detached
 * note gets DetachedNoteTemplate. Anything else falls back to ModifyRowTemplate, including null or
 * non-row items.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Ixrerio.MP.EWD.Model.XactContents;

namespace Ixrerio.UI.EWD.XactContents.InventoryGrid
{
	public class InventoryRowTemplateSelector : DataTemplateSelector
	{
		public override DataTemplate SelectTemplate([CanBeNull]object item, [CanBeNull]DependencyObject container)
		{
			InventoryGridRow gridRow = item as InventoryGridRow;

			if (gridRow != null)
			{
				// IsAddRow is checked first, so a row flagged as both add row and detached note
				// gets the add template.
				if (gridRow.IsAddRow)
				{
					return AddRowTemplate;
				}

				if (gridRow.IsDetachedNote)
				{
					return DetachedNoteTemplate;
				}
			}

			return ModifyRowTemplate;
		}

		[CanBeNull]
		public DataTemplate ModifyRowTemplate { get; set; }

		[CanBeNull]
		public DataTemplate AddRowTemplate { get; set; }

		[CanBeNull]
		public DataTemplate DetachedNoteTemplate { get; set; }
	}
}
