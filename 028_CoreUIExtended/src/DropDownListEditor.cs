/*
 * Provides a text-box style editor whose value is picked from a fixed array of ListItem entries,
 * shown in a popup list or stepped through from the keyboard and by double-click. The selected
 * value lives in _selectedItem, and Text always mirrors it through the SelectedItem setter or the
 * drop-down close handler. GetPopup builds the list popup, PrepareDropDownForShowing fills and
 * sizes it before each showing, and choosing an entry closes the popup with ItemClicked so
 * OnDropDownClosed can commit the choice. Item lookup goes through GetItemIndex, so matching
 * depends on how ListItem compares instances.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Core.Sys;

namespace Core.UI.Extended
{
	/// <summary>
	///		DropDownListEditor that is an editable drop down list.
	/// </summary>
	public class DropDownListEditor : DropDownBaseEditor
	{
		/// <summary>
		/// Item count above which the drop-down becomes resizable and shows a scrolling window of
		/// this many rows instead of every row.
		/// </summary>
		private const int ITEM_THRESHOLD = 12;

		private DropDownList _listBox;
		/// <summary>
		/// May be null; every lookup and key handler checks for null or empty before indexing.
		/// </summary>
		private ListItem[] _items;
		/// <summary>
		/// Held separately from Text so the shown string can differ from the value, and so a value
		/// missing from the list can still be held.
		/// </summary>
		private object _selectedItem;
		private string _itemNotInListString;
		private bool _allowItemChangeOnlyWithDropDown;

		/// <summary>
		/// Notifies the client that an item was chosen from the list.
		/// </summary>
		public event EventHandler ItemChosenFromList;

		/// <summary>
		/// Gets or sets the selected item.
		/// </summary>
		[DefaultValue(null)]
		public object SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				// Text comes from the matching entry's display string; an unlisted value shows
				// ItemNotInListString when set, else its ToString, and null shows an empty string.
				_selectedItem = value;
				if (_selectedItem != null)
				{
					int index = GetItemIndex(_selectedItem);
					if (index >= 0)
						Text = _items[index].DisplayString;
					else
						Text = ItemNotInListString != null ? ItemNotInListString : _selectedItem.ToString();
				}
				else
					Text = String.Empty;
			}
		}

		/// <summary>
		/// Gets or sets the drop down list items.
		/// </summary>
		[DefaultValue(null)]
		public ListItem[] DropDownItems
		{
			get { return _items; }
			set { _items = value; }
		}

		/// <summary>
		/// Gets or sets the string to display when an item is not in the list of items.
		/// </summary>
		[DefaultValue(null)]
		public string ItemNotInListString
		{
			get { return _itemNotInListString; }
			set { _itemNotInListString = value; }
		}

		/// <summary>
		/// Indicates whether the drop-down list is the only way to change the selected item.
		/// </summary>
		[DefaultValue(false)]
		public bool AllowItemChangeOnlyWithDropDown
		{
			get { return _allowItemChangeOnlyWithDropDown; }
			set { _allowItemChangeOnlyWithDropDown = value; }
		}

		private void DropDownList_ItemChosen(object sender, EventArgs e)
		{
			// Closing with ItemClicked is the signal OnDropDownClosed uses to commit the list's
			// selection.
			if (_dropDown != null)
				_dropDown.Close(ToolStripDropDownCloseReason.ItemClicked);
		}

		protected virtual void OnItemChosenFromList(object sender, EventArgs e)
		{
			if (ItemChosenFromList != null)
				ItemChosenFromList(this, EventArgs.Empty);
		}

		private int GetItemIndex(object item)
		{
			int index = -1;
			// The probe ListItem carries an empty display string, so it can only match through the
			// item it wraps; -1 means no list or no match.
			if (_items != null && _items.Length > 0)
				index = Array.IndexOf(_items, new ListItem(item, string.Empty));

			return index;
		}

		private object GetNextItem(object currItem, bool wrap)
		{
			// If the list is null or empty, the current value is returned unchanged.
			object nextItem = currItem;
			int index = GetItemIndex(currItem);
			if (index >= 0)
			{
				int newIndex = 0;
				// With 3 items at index 2, wrap gives index 0, and no wrap keeps index 2.
				if (index < _items.Length - 1)
					newIndex = index + 1;
				else
				{
					if (wrap)
						newIndex = 0;
					else
						newIndex = index;
				}

				nextItem = _items[newIndex].Item;
			}
			else if (_items != null && _items.Length > 0)
				nextItem = _items[0].Item;

			return nextItem;
		}

		private object GetPrevItem(object currItem, bool wrap)
		{
			object prevItem = currItem;
			int index = GetItemIndex(currItem);
			if (index >= 0)
			{
				// Index 0 with wrap moves to the last entry, without wrap stays put.
				int newIndex = _items.Length - 1;
				if (index != 0)
					newIndex = index - 1;
				else
				{
					if (wrap)
						newIndex = _items.Length - 1;
					else
						newIndex = index;
				}

				prevItem = _items[newIndex].Item;
			}
			else if (_items != null && _items.Length > 0)
				prevItem = _items[0].Item;

			return prevItem;
		}

		private object GetNextItemWithFirstChar(object currItem, char c)
		{
			if (_items == null || _items.Length == 0)
				return null;

			object nextItem = currItem;
			int index = GetItemIndex(currItem);
			// For an unlisted value, entry 0 is tested first; the scan below then starts at 1 and
			// stops when it comes back to 0.
			if (index < 0)
			{
				index = 0;
				string dispString = _items[index].DisplayString;
				if (dispString.Length > 0 &&
					Char.ToLower(dispString[0]) == Char.ToLower(c))
				{
					return _items[index].Item;
				}
			}

			int start = index;
			index++;
			if (index >= _items.Length)
				index = 0;

			bool foundFirstChar = false;
			// The scan starts after the current entry and wraps, so with "Apple", "Banana",
			// "Avocado" and "Apple" selected, typing 'a' lands on "Avocado", and typing it again
			// returns to "Apple". The start entry is never tested again, so a one-item list keeps
			// its value. Entries with empty display strings are skipped.
			while (index != start && !foundFirstChar)
			{
				string displayString = _items[index].DisplayString;
				if (displayString.Length > 0 &&
					Char.ToLower(displayString[0]) == Char.ToLower(c))
				{
					foundFirstChar = true;
				}
				else
				{
					index++;
					if (index >= _items.Length)
						index = 0;
				}
			}

			if (foundFirstChar)
				nextItem = _items[index].Item;

			return nextItem;
		}

		/// <summary>
		/// Sets the drop down size given its list of items.
		/// </summary>
		private void SetDropDownSize()
		{
			if (_listBox != null && _dropDown != null && _items != null)
			{
				int numItems = _items.Length;
				// The width is at least the editor's own width, widened to fit the longest entry.
				int width = Math.Max(_listBox.GetLongestItemWidth(_items), Width);
				if (numItems > ITEM_THRESHOLD)
				{
					// With an item height of 13 and 20 items, the popup opens at 12 rows (13*12+15
					// = 171 pixels high) and can be resized down to 3 rows or up to the virtual
					// screen.
					_dropDown.MinimumSize = new Size(75, (_listBox.ItemHeight * 3) + 15);
					_dropDown.MaximumSize = new Size(SystemInformation.VirtualScreen.Width, SystemInformation.VirtualScreen.Height);
					_dropDown.Size = new Size(width, (_listBox.ItemHeight * ITEM_THRESHOLD) + 15);
				}
				else
				{
					// basically, make the drop down just big enough to fit all the items
					Size sz = new Size(width, (_listBox.ItemHeight * _items.Length) + 2);
					// Minimum, maximum and size are equal, so the popup cannot be resized; 5 items
					// at height 13 give 67 pixels.
					_dropDown.MinimumSize = sz;
					_dropDown.MaximumSize = sz;
					_dropDown.Size = sz;
				}
			}
		}

		protected override Popup GetPopup()
		{
			_listBox = new DropDownList();
			// This handler is what turns a choice in the list into a close of the popup.
			_listBox.ItemChosen += new EventHandler(DropDownList_ItemChosen);
			Popup p = new Popup(_listBox);
			p.AcceptAlt = false;

			return p;
		}

		/// <summary>
		/// The setter ignores its value.
		/// </summary>
		public override bool NotEditable { set { } }

		protected override Rectangle GetAdjustedRect()
		{
			int x = 0;
			int y = 0;
			switch (BorderStyle)
			{
				case BorderStyle.Fixed3D:
					x = SystemInformation.Border3DSize.Width;
					y = SystemInformation.Border3DSize.Height;
					break;
				case BorderStyle.FixedSingle:
					x = SystemInformation.BorderSize.Width;
					y = SystemInformation.BorderSize.Height;
					break;
			}

			// Moves the rectangle up and left by the border size; with a 2 by 2 border on a 100 by
			// 20 editor it gives (-2, -2, 98, 18).
			return new Rectangle(
				0 - x,
				0 - y,
				Width - x,
				Height - y);
		}

		protected override void PrepareDropDownForShowing()
		{
			if (_listBox != null && _dropDown != null && _items != null)
			{
				_listBox.DropDownItems = _items;
				// Resizable is set before SetDropDownSize, and both use the same threshold.
				_dropDown.Resizable = _items.Length > ITEM_THRESHOLD;

				SetDropDownSize();
				if (_selectedItem != null)
					_listBox.SelectedItem = new ListItem(_selectedItem, string.Empty);
			}
		}

		protected override void OnDropDownClosed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			base.OnDropDownClosed(sender, e);
			if (_listBox != null)
			{
				switch (e.CloseReason)
				{
					// Only a close caused by choosing an item commits; other close reasons keep
					// the previous value.
					case ToolStripDropDownCloseReason.ItemClicked:
						if (_listBox.SelectedItem != null)
						{
							ListItem item = _listBox.SelectedItem as ListItem;
							if (item != null)
							{
								// Sets the field and Text directly, so the list's display string
								// is used without a second lookup.
								_selectedItem = item.Item;
								Text = item.DisplayString;
								if (ItemChosenFromList != null)
									ItemChosenFromList(this, EventArgs.Empty);
							}
						}
						break;
				}
			}
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			// A double-click cycles forward and wraps from the last entry to the first.
			if (!ReadOnly && !AllowItemChangeOnlyWithDropDown)
				SelectedItem = GetNextItem(SelectedItem, true);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Arrow, Home and End stepping stops at the ends rather than wrapping, and is off
			// while the popup is open.
			if (!DropDownIsVisible && !ReadOnly && !AllowItemChangeOnlyWithDropDown)
			{
				switch (e.KeyCode)
				{
					case Keys.Down:
						SelectedItem = GetNextItem(SelectedItem, false);
						e.Handled = true;
						break;
					case Keys.Up:
						SelectedItem = GetPrevItem(SelectedItem, false);
						e.Handled = true;
						break;
					case Keys.End:
					case Keys.Home:
						{
							object item = null;
							if (_items != null && _items.Length > 0)
								item = _items[e.KeyCode == Keys.Home ? 0 : (_items.Length - 1)].Item;

							// Handled is set only when the value actually changes.
							if (item != SelectedItem)
							{
								SelectedItem = item;
								e.Handled = true;
							}
						}
						break;
				}
			}

			base.OnKeyDown(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!DropDownIsVisible && !ReadOnly && !AllowItemChangeOnlyWithDropDown)
			{
				object item = GetNextItemWithFirstChar(SelectedItem, e.KeyChar);
				if (item != SelectedItem)
					SelectedItem = item;

				// Marking every key press as handled keeps typed characters out of the text, so
				// typing only selects by first letter.
				e.Handled = true;
			}

			base.OnKeyPress(e);
		}
	}
}
