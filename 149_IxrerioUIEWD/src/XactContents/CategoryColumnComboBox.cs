using System;
using Core.Data;
using Ixrerio.Data.ProjPLShared;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Ixrerio.UI.EWD.XactContents
{
	public class CategoryColumnComboBox : UsableRadComboBox
	{
		public CategoryColumnComboBox()
		{
			// These settings let the user type to search categories case-insensitively by prefix,
			// with typed matches selecting the item.
			IsEditable = true;
			OpenDropDownOnFocus = true;
			IsTextSearchCaseSensitive = false;
			TextSearchMode = TextSearchMode.StartsWith;
			CanKeyboardNavigationSelectItems = true;
			StaysOpenOnEdit = true;
			CanAutocompleteSelectItems = true;
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			var textBox = GetTemplateChild("PART_EditableTextBox") as TextBox;
			if ( textBox != null )
				textBox.SetValue( TextBox.MaxLengthProperty, 3 );
		}

        protected override bool HandleKeyDown(System.Windows.Input.Key systemKey, int platformKeyCode)
        {
            // OX-2932: in RadGridView (Contents and Trades), press enter in combo box
            switch (systemKey)
            {
                case System.Windows.Input.Key.Tab:
                case System.Windows.Input.Key.Enter:
                    // Tab or Enter commits the highlighted item before closing, so the grid gets
                    // that item instead of the typed text.
                    if (IsDropDownOpen)
                    {
                        var item = HighlightedItem;
                        if (item != null)
                        {
                            SelectedItem = item;
                        }
                        IsDropDownOpen = false;
                    }
                    break;
                case System.Windows.Input.Key.Space:
                    if (IsDropDownOpen == false)
                    {
                        IsDropDownOpen = true;
                        // Returning false here means Space only opens the list, without passing
                        // the key on to the base handler.
                        return false;
                    }
                    break;
                case System.Windows.Input.Key.Up:
                case System.Windows.Input.Key.Down:
                    if (IsDropDownOpen == false)
                        IsDropDownOpen = true;
                    break;
            }
            return base.HandleKeyDown(systemKey, platformKeyCode);
        }

        /// <summary>
        /// Prepares the Combobox for use as a cell editor: automatically selects the first match on first keystroke
        /// sent by the user to the cell editor.  
        /// https://telerikinc.freshdesk.com/support/solutions/articles/17471-creating-a-combo-cell-editor
        /// </summary>
        /// <param name="e">Keystroke message that is being sent to the cell editor via the editing TextBox</param>
        public void PrepCellForEdit( System.Windows.Input.TextCompositionEventArgs e)
        {
            //Cast the template part for our editing textbox in the cell to the correct type.
            TextBox textBox = this.GetTemplateChild("PART_EditableTextBox") as TextBox;
            if (textBox == null)
            {
                return;
            }//Try to base the text selection on the inital value written into the cell
            // With no keystroke, all the text is selected so the next key replaces it.
            if (e == null)
            {
                if (textBox != null)
                { 
                    textBox.SelectAll();
                    return;
                }
            }
            //Get the string passed in the keystroke message from the cell editor textbox.
            string updatedText = e.Text;

            //Use the display code of the currently selected category.
            var match = SelectedItem as CategoryInfo;
            string test = null;
            if (match != null)
                test = match.DisplayCode;
            if (test != null)
            {
                // Match is against the box text, but selection uses the typed length: with code
                // "ABC" and "A" typed, the text becomes "ABC" with "BC" selected.
                if (test.StartsWith(textBox.Text, StringComparison.CurrentCultureIgnoreCase))
                {
                    //Just for pizazz, add the part of the match that wasn't typed and select it.
                    int lenTyped = updatedText.Length;
                    int lenRem = test.Length - lenTyped;
                    Text = test;
                    textBox.Select(lenTyped, lenRem);
                }
            }
        }
	}
}
