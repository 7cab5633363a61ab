using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.UI.Proj
{
	public class ExtendedListBoxItem : ListBoxItem
	{
		#region Properties

        public MultiTemplateListBox ParentListBox { get; set; }
        public bool WasSelected { get; set; }

	    #endregion

		#region Event handlers

		/// <summary>
		/// When the user selects an item, we need to make sure the parent listbox is updated accordingly
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
	        // Records the selection state before the base handler changes it; OnMouseLeftButtonUp
	        // reads it.
	        WasSelected = IsSelected;

	        // With no ParentListBox the base handler never runs, so the click doesn't select.
	        if (ParentListBox != null)
	        {
	            bool ignoreBindings = PlatformHelpers.IsControlOrCommandPressed() || PlatformHelpers.IsShiftPressed();
                // Keeps a multi-selection intact on a plain click so the whole set can be dragged.
                if (ParentListBox.SelectedItems.Count > 1 && !ignoreBindings && IsSelected)
	                return; // For multiple selection, don't change the selection if this element is actually selected

	            // We also don't want to clear the selection on a mouse down if that item isn't selected
                // This allows a user to drag items out without affecting the active item in the selection
	            if (!IsSelected || (ParentListBox.SelectedItems.Count == 1 && ParentListBox.SelectedItem.Equals(this.Content)))
                    base.OnMouseLeftButtonDown(e);
	        }
		}

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
	        // If we are in a single selection scenario, we want to ensure multi items aren't selected
	        // This fixes a selection and drag issue that a user could encounter
	        if ((WasSelected && PlatformHelpers.IsControlOrCommandPressed()) || PlatformHelpers.IsShiftPressed()) // This is an important special case just for mouse down
	            base.OnMouseLeftButtonDown(e);

	        // Reached without a modifier only on a plain click in a multi-selection. The deferred
	        // single-select happens here, on release, instead of on press.
	        IList selectedItems = ParentListBox.SelectedItems;
	        if (selectedItems.Count == 1 || PlatformHelpers.IsControlOrCommandPressed() || Keyboard.Modifiers == ModifierKeys.Shift)
	        {
	            base.OnMouseLeftButtonUp(e);
	            return;
	        }

	        // Iterates backwards because items are removed from the same list while indexing it.
	        for (int count = selectedItems.Count - 1; count >= 0; count--)
	        {
	            // Every selected item must be a PhotoObject; any other type throws
	            // InvalidCastException.
	            PhotoObject po = (PhotoObject)selectedItems[count];
	            // Reference comparison: only this item's own content survives.
	            if ((object)po != Content)
	                selectedItems.Remove(po);
	        }
		}
		#endregion
	}
}
