/*
 * Editable Telerik combo box that opens on focus, autocompletes and commits the highlighted choice
 * from the keyboard. Select and SelectAll act on the text box inside its template.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace Ixrerio.UI.EWD.XactContents.InventoryGrid
{
	public class XCRadComboBox : UsableRadComboBox
	{
		public XCRadComboBox()
			: base()
		{
			this.IsEditable = true;
			this.OpenDropDownOnFocus = true;
			this.CanKeyboardNavigationSelectItems = true;
			this.StaysOpenOnEdit = true;
			this.CanAutocompleteSelectItems = true;
        }

		public void Select(int start, int length)
		{
			// The template part exists only after the template is applied; before that, both
			// methods do nothing.
			TextBox tb = this.GetTemplateChild("PART_EditableTextBox") as TextBox;

			if (tb != null)
			{
				tb.Select(start, length);
			}
		}

		public void SelectAll()
		{
			TextBox tb = this.GetTemplateChild("PART_EditableTextBox") as TextBox;

			if (tb != null)
			{
				tb.SelectAll();
			}
		}

		/// <summary>
		/// Return and Tab commit the highlighted item and close an open drop-down, and Up and Down
		/// open a closed one. Every key is still passed to the base handler, whose result is
		/// returned.
		/// </summary>
		protected override bool HandleKeyDown(Key systemKey, int platformKeyCode)
		{
			switch (systemKey)
			{
				case Key.Return:
				case Key.Tab:
					if (this.IsDropDownOpen)
					{
						this.SelectedItem = this.HighlightedItem;
						this.IsDropDownOpen = false;
					}
					break;
				case Key.Down:
				case Key.Up:
					{
						if (!this.IsDropDownOpen)
						{
							this.IsDropDownOpen = true;
						}
					}
					break;
				case Key.Right:
				default:
					break;

			}

			return base.HandleKeyDown(systemKey, platformKeyCode);
		}
	}
}
