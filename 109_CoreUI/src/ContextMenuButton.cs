/*
 * A split button that shows a drop-down panel of checkboxes, arranged as group checkboxes with
 * indented children. Clicking near the right edge, or pressing Space, opens or closes the panel;
 * any other click, or Return, raises ButtonClick. SetAvailableSelectionItems builds the checkboxes
 * into _checkBoxes keyed by ID, sizes the panel and applies an initial checked set. The other Set,
 * Get and Clear methods then read or write check states by text or by ID. Those bulk methods raise
 * _loading so that cb_CheckedChanged neither cascades to children nor raises ItemChecked while
 * they run.
 */
using System;
using System.Windows.Forms;
using Xceed.Editors;
using Xceed.UI;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Resources;

namespace Core.UI
{
	public class ContextMenuButton : UserControl
	{
		/// <summary>
		/// Group checkboxes sit 4 pixels from the left and children 16 pixels, so children show
		/// indented 12 pixels past their group.
		/// </summary>
		const int PARENT_OFFSET = 4, CHILD_OFFSET = 16; //offset for checkboxes in dropdown
		/// <summary>
		/// Added past the measured text width in CreateCheckBox when computing how wide the panel
		/// must be.
		/// </summary>
		const int RIGHT_EXTRA = 16;// +(16 for expand button) + (scrollbar)+(padding) //sigh feel like theres some trial and error over here
		/// <summary>
		/// When the stacked checkboxes are taller than this, the panel is clamped to this height
		/// and scrolls.
		/// </summary>
		const int MAX_DROP_DOWN_HEIGHT = 475; //don't want to better than most dropdown.  Makes using a combobox easier

		public delegate void ItemCheckedHandler(ContextMenuButton button, int id, string itemText, bool itemChecked);

        /// <summary>
        /// Describes one group. GroupID and GroupName become the parent checkbox. SearchSubTypes
        /// and SearchIDs are paired by index to become children, but only when SearchSubTypes is
        /// non-null, and SearchIDs needs at least as many entries.
        /// </summary>
        public class DropdownInitStruct
        {
            public string GroupName;
            public int GroupID;
            public string[] SearchSubTypes = null; //optional, if set, assumed to be parsed same as searchIDs
            public int[] SearchIDs = null;
        }

		/// <summary>
		/// Stored in each checkbox's Tag. Children stays null for leaves and for groups without sub
		/// types, and holds the child IDs otherwise.
		/// </summary>
		class TagInfo
		{
			public readonly int ID;
			public int[] Children; //this likely should be a list, or collection
			public TagInfo(int id, int[] children)
			{
				ID = id; Children = children;
			}

		}


		/// <summary>
		/// Backing delegates for the public events, whose accessors lock on this instance.
		/// </summary>
		private event EventHandler _onButtonClicked, _onDropDownClicked;
		private event ItemCheckedHandler _onItemChecked;
		public event EventHandler BeforeOpenDropDown
		{
            add { lock (this) { _onDropDownClicked += value; } }
            remove { lock (this) { _onDropDownClicked -= value; } }
		}
		public event EventHandler ButtonClick
		{
            add { lock (this) { _onButtonClicked += value; } }
            remove { lock (this) { _onButtonClicked -= value; } }
		}
		
		

        public event ItemCheckedHandler ItemChecked
        {
            add { lock (this) { _onItemChecked += value; } }
            remove { lock (this) { _onItemChecked -= value; } }
        }

		private WinPanel _dropPanel;
		/// <summary>
		/// True while code changes checks in bulk, so cb_CheckedChanged ignores those changes.
		/// </summary>
		private bool _loading = false;
		/// <summary>
		/// Parent and child IDs share one key space, and Add throws if an ID repeats.
		/// </summary>
		Dictionary<int, WinCheckBox> _checkBoxes = new Dictionary<int, WinCheckBox>();


		public ContextMenuButton()
		{
			LanguageReplacer.Replace(this);
			InitializeComponent();
			_winButton.LostFocus += _winButton_LostFocus;
			_winButton.Image = (Image)_imageList.Images[0]; 
			CreateDropDownPanel();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                // Each checkbox is unhooked before disposal so disposal-time changes reach no
                // handler.
                foreach (KeyValuePair<int, WinCheckBox> cb in _checkBoxes)
                {                    
                    cb.Value.CheckedChanged -= cb_CheckedChanged; 
                    cb.Value.Dispose();
                }
                if (_dropPanel != null)
                    _dropPanel.Dispose();

                if ((_winButton != null) && (!_winButton.IsDisposed) && (_winButton.Image != null))
                {
                    _winButton.Image.Dispose();
                    _winButton.Image = null;
                }

                if( components != null )
					components.Dispose();

			}

			base.Dispose( disposing );

		}

		IContainer components;
		private ImageList _imageList;
		private WinButton _winButton;
		/// <summary>
		/// Never shown as an item; CreateCheckBox only borrows its Height for every row.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBox1;

		
		#region Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ContextMenuButton));
			this._imageList = new System.Windows.Forms.ImageList(this.components);
			this._winButton = new Xceed.Editors.WinButton();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			//
			//_imageList
			//
			this._imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this._imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageList.ImageStream")));
			this._imageList.TransparentColor = System.Drawing.Color.White;
			//
			//_winButton
			//
			this._winButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this._winButton.DropDownResizable = false;
			this._winButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this._winButton.Location = new System.Drawing.Point(0, 0);
			this._winButton.Name = "_winButton";
			this._winButton.Size = new System.Drawing.Size(75, 24);
			this._winButton.TabIndex = 1;
			this._winButton.Text = " Search";
			this._winButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._winButton.DropDownOpening += new System.ComponentModel.CancelEventHandler(this._winButton_DropDownOpening);
			this._winButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this._winButton_MouseUp);
			this._winButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this._winButton_KeyUp);
			//
			//checkBox1
			//
			this.checkBox1.Location = new System.Drawing.Point(0, 32);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.TabIndex = 2;
			this.checkBox1.Text = "checkBox1";
			//
			//Controls
			//
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this._winButton);
			this.Name = "ContextMenuButton";
			this.Size = new System.Drawing.Size(75, 24);
			this.ResumeLayout(false);

		}
		#endregion		

		/// <summary>
		/// Starts at 200 by 16 and is resized by SetAvailableSelectionItems; it becomes the
		/// button's drop-down content.
		/// </summary>
		private void CreateDropDownPanel()
		{
			_dropPanel = new WinPanel();
			_dropPanel.Size = new Size(200, 16);
			_dropPanel.AutoScroll = false;
			_dropPanel.BackColor = SystemColors.Window;
			_winButton.DropDownControl = _dropPanel;
		}
		/// <summary>
		/// Matches by Text, so every checkbox with a listed label changes, and a group's children
		/// follow it even if their own labels are not listed.
		/// </summary>
		public void SetItemsAndChildrenEnabled(List<string> disabledItems, bool enabled)
		{
			foreach (KeyValuePair<int, WinCheckBox> cb in _checkBoxes)
			{
				if (disabledItems.Contains(cb.Value.Text))
				{
					cb.Value.Enabled = enabled;
					TagInfo info = cb.Value.Tag as TagInfo;
					if (info != null && info.Children != null)
					{
						foreach (int id in info.Children)
						{
							_checkBoxes[id].Enabled = enabled;
						}
					}

				}
			}
		}
		
		public bool AreNoChildrenChecked(int id)
		{
			// Throws KeyNotFoundException for an unknown id. Leaves and childless groups return
			// true.
			WinCheckBox parent = _checkBoxes[id];
			TagInfo info = parent.Tag as TagInfo;
			if (info != null && info.Children != null)
			{
				foreach (int childId in info.Children)
				{
					if (_checkBoxes[childId].Checked)
						return false;
				}
			}
			return true;
		}

		//*Kind* of misnamed.  This is to hide a checkbox used as a category header
		public bool CheckBoxHasChildren(int id)
		{
			// True only when the Tag is a TagInfo whose Children were assigned. An unknown id
			// throws.
			WinCheckBox cb = _checkBoxes[id];
			TagInfo info = cb.Tag as TagInfo;
			if (info != null && info.Children == null)
				return false;
			else if (info != null && info.Children != null)
				return true;
			return false;
		}


		public void SetSelectionsUnchecked(string[] uncheckedItems)
		{
			// With _loading set, unchecking a group here leaves its children unchanged and raises
			// no ItemChecked.
			_loading = true;
			List<string> uncheckedItemsToCompare = new List<string>(uncheckedItems);

			foreach (KeyValuePair<int, WinCheckBox> cb in _checkBoxes)
			{
				if (uncheckedItemsToCompare.Contains(cb.Value.Text))
				{
					cb.Value.Checked = false; ;
				}

			}
			_loading = false;
		}

		public void SetSelectionsUnchecked(int[] uncheckedItems)
		{
			if (uncheckedItems != null)
			{
				_loading = true;

				// Unknown IDs throw here, whereas SetSelectionsChecked(int[]) skips them.
				foreach (int id in uncheckedItems)
					_checkBoxes[id].Checked = false;

				_loading = false;
			}
		}

		public void SetSelectionsChecked(string[] checkedItems)
		{
			//Obliterates all checkings
			_loading = true;
			List<string> checkedItemsToCompare = new List<string>(checkedItems);

			foreach (KeyValuePair<int, WinCheckBox> cb in _checkBoxes)
			{
				// Every checkbox is assigned, so anything not in the list ends up unchecked.
				cb.Value.Checked = checkedItemsToCompare.Contains(cb.Value.Text);
			}
			_loading = false;
		}
		
		public void SetSelectionsChecked(int[] checkedItems)
		{
			if (checkedItems != null)
			{
				_loading = true;
				// Only adds checks; boxes already checked stay checked.
				foreach (int id in checkedItems)
				{
					if (_checkBoxes.ContainsKey(id))
						_checkBoxes[id].Checked = true;
				}
				_loading = false;
			}
		}

		public string[] GetCheckedItems()
		{
			List<string> checkedItems = new List<string>();
			foreach (KeyValuePair<int, WinCheckBox> cb in _checkBoxes)
			{
				WinCheckBox checkBox = cb.Value;
				if (checkBox.Checked)
					checkedItems.Add(checkBox.Text);
			}

			return checkedItems.ToArray();
		}
		public int[] GetCheckedItemIDs()
		{
			List<int> checkedItems = new List<int>();
			foreach (KeyValuePair<int, WinCheckBox> cb in _checkBoxes)
			{
				WinCheckBox checkBox = cb.Value;
				if (checkBox.Checked)
					checkedItems.Add(cb.Key);
			}

			return checkedItems.ToArray();

		}

		/// <summary>
		/// The parent is placed at curY and its children directly below it, all advancing the same
		/// curY and widening neededWidth.
		/// </summary>
		private void CreateGroupControls(DropdownInitStruct initStruct, ref int curY, ref int neededWidth)
		{
			WinCheckBox groupCheckBox = CreateParentCheckBox(initStruct.GroupID, initStruct.GroupName, ref curY, ref neededWidth);
			if (initStruct.SearchSubTypes != null)
			{
				int[] ids = CreateChildCheckBoxes(initStruct.SearchIDs, initStruct.SearchSubTypes, ref curY, ref neededWidth);
				((TagInfo)groupCheckBox.Tag).Children = ids;
			}
		}

		private WinCheckBox CreateParentCheckBox(int id, string text, ref int curY, ref int neededWidth)
		{
			WinCheckBox groupCheckBox = CreateCheckBox(id, text, PARENT_OFFSET, ref curY, ref neededWidth);
			return groupCheckBox;
		}

		private int[] CreateChildCheckBoxes(int[] ids, string[] textStrings, ref int curY, ref int neededWidth)
		{
			// The count comes from textStrings, so a shorter ids array throws
			// IndexOutOfRangeException.
			int numToMake = textStrings.Length;
			int[] subIDs = new int[numToMake];

			for (int i = 0; i < numToMake; i++)
			{
				CreateCheckBox(ids[i], textStrings[i], CHILD_OFFSET, ref curY, ref neededWidth);	
				subIDs[i] = ids[i];
			}

			return subIDs;
		}

		/// <summary>
		/// Places the box at (x, curY), registers it, and advances curY by its height. neededWidth
		/// keeps the largest of left + text width + RIGHT_EXTRA; for example, a child at 16 with
		/// 100-pixel text needs 132.
		/// </summary>
		private WinCheckBox CreateCheckBox(int id, string text, int x, ref int curY, ref int neededWidth)
		{
			WinCheckBox cb = new WinCheckBox();
			cb.Size = new Size(_dropPanel.Width, checkBox1.Height);
			cb.Left = x;
			cb.Top = curY;
			cb.UIStyle = UIStyle.Standard;
			cb.Text = text;
			cb.BackColor = SystemColors.Window;			
			cb.Visible = true;
			cb.Tag = new TagInfo(id, null);

			cb.CheckedChanged += new EventHandler(cb_CheckedChanged);
			_checkBoxes.Add(id, cb);
			_dropPanel.Controls.Add(cb);

			using (Graphics g = cb.CreateGraphics())
			{

				SizeF sizeOfText = g.MeasureString(cb.Text, cb.Font);
				neededWidth = Math.Max(neededWidth, cb.Left + (int)sizeOfText.Width + RIGHT_EXTRA);
			}

			curY += cb.Height;
			return cb;
		}





		/// <summary>
		/// Every ID in dropDownGroups must be new to _checkBoxes, because CreateCheckBox adds them
		/// without clearing earlier ones.
		/// </summary>
		public void SetAvailableSelectionItems(DropdownInitStruct[] dropDownGroups, string[] itemChecked)
		{
			SuspendLayout();
			_loading = true;

			int totalHeight = 0, maxToRight = 0;
			foreach (DropdownInitStruct initStruct in dropDownGroups)
				CreateGroupControls(initStruct, ref totalHeight, ref maxToRight);
			

			if (totalHeight > MAX_DROP_DOWN_HEIGHT)
			{
				// The extra 35 pixels give room for the scrollbar. For example, 30 rows of 20
				// pixels is 600, which exceeds 475, so the panel becomes maxToRight + 35 by 475
				// and scrolls.
				_dropPanel.Size = new Size(maxToRight + 35, MAX_DROP_DOWN_HEIGHT);
				_dropPanel.AutoScroll = true;
			}
			else
			{
				_dropPanel.Size = new Size(maxToRight,totalHeight);
				_dropPanel.AutoScroll = false;
			}

			//if checked previously, set checked
			List<string> itemCheckedList = new List<string>(itemChecked);
			foreach (KeyValuePair<int, WinCheckBox> c in _checkBoxes)
			{
				// Matching is by label, and SetChildChecked then copies this box's state onto any
				// children it has at that point in the loop.
				c.Value.Checked = itemCheckedList.Contains(c.Value.Text);
				// Widens every row to the widest needed width so the clickable area spans the
				// panel.
				c.Value.Width = maxToRight;
				SetChildChecked(c.Value);
			}

			_loading = false;
			ResumeLayout(true);
		}
		public void SetAvailableSelectionItems(DropdownInitStruct[] dropDownGroups, int[] itemChecked)
		{
			SuspendLayout();
			_loading = true;			

			int totalHeight = 0, maxToRight = 0;
			foreach (DropdownInitStruct initStruct in dropDownGroups)
				CreateGroupControls(initStruct, ref totalHeight, ref maxToRight);

			if (totalHeight > MAX_DROP_DOWN_HEIGHT)
			{
				_dropPanel.Size = new Size(maxToRight + 35, MAX_DROP_DOWN_HEIGHT);
				_dropPanel.AutoScroll = true;
			}
			else
			{
				_dropPanel.Size = new Size(maxToRight, totalHeight);
				_dropPanel.AutoScroll = false;
			}

			//if checked previously, set checked
			List<int> itemCheckedList = new List<int>(itemChecked);
			foreach (KeyValuePair<int, WinCheckBox> keyValuePair in _checkBoxes)
			{
				// Unlike the text overload, this version does not copy group states to children.
				keyValuePair.Value.Checked = itemCheckedList.Contains(keyValuePair.Key);
				keyValuePair.Value.Width = maxToRight;
			}

			_loading = false;
			ResumeLayout(true);
		}

		/// <summary>
		/// Scans every entry, so a key that is absent changes nothing.
		/// </summary>
		public void SetCheckboxEnabled(bool enabled, int key)
		{
			foreach (KeyValuePair<int, WinCheckBox> keyValuePair in _checkBoxes)
			{
				if (keyValuePair.Key == key)
					keyValuePair.Value.Enabled = enabled;
			}
		}

		/// <summary>
		/// Sets each child to the group's state. When _loading is false, each child change
		/// re-enters cb_CheckedChanged, so ItemChecked fires for the children as well.
		/// </summary>
		void SetChildChecked(WinCheckBox groupCB)
		{

			if (((TagInfo)groupCB.Tag).Children != null)
			{
				TagInfo tags = groupCB.Tag as TagInfo;
				if (tags != null && tags.Children != null)
				{
					int[] subs = tags.Children;
					bool willBeChecked = groupCB.Checked;

					foreach (int id in subs)
					{
						_checkBoxes[id].Checked = willBeChecked;
					}
				}
			}
		}

		/// <summary>
		/// Unchecks every box silently, with no cascade and no ItemChecked.
		/// </summary>
		public void ClearChecks()
		{
			_loading = true;          
			
			foreach (KeyValuePair<int, WinCheckBox> cb in _checkBoxes)
			{
                WinCheckBox c = cb.Value;
				c.Checked = false;
			}
			_loading = false;
		}


		/// <summary>
		/// The button text is stored with a leading space. The getter strips the first character,
		/// so setting "Find" stores " Find" and reads back "Find"; text of one character or less
		/// reads as "".
		/// </summary>
		[Category("Appearance")]
		public string Text
		{
			get { 
                string retString = _winButton.Text;
                if (retString.Length > 1)
                    return retString.Substring(1);
                else
                    return "";
            }
			set { _winButton.Text = ' ' + value; }
		}



		void cb_CheckedChanged(object sender, EventArgs e)
		{
			// Changes made by the bulk methods stop here. Other changes cascade to children first
			// and are then reported with the box's ID, label and new state.
			if (!_loading)
			{
				WinCheckBox check = (WinCheckBox)sender;
				SetChildChecked(check);
				if (_onItemChecked != null)
				{
					_onItemChecked(this, ((TagInfo)check.Tag).ID, check.Text, check.Checked);
				}
			}

		}

		/// <summary>
		/// Return acts as a main-button click. Space opens or closes the drop-down only when there
		/// are items.
		/// </summary>
		private void _winButton_KeyUp(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Return:
					MainButtonPartClicked();
					break;
				case Keys.Space:
					if(_checkBoxes.Count > 0)
						DropDownPartClicked();
					break;
			}
		}

		private void _winButton_MouseUp(object sender, MouseEventArgs e)
		{
			//0.5 hack!!!!!
			if (_checkBoxes.Count > 0 && e.X > _winButton.Width - 16)
				DropDownPartClicked();
			else
				MainButtonPartClicked();

		}

		/// <summary>
		/// Toggles the drop-down. BeforeOpenDropDown fires before OpenDropDown, so handlers can
		/// update the checks before they are shown.
		/// </summary>
		private void DropDownPartClicked()
		{
			if (_winButton.DroppedDown)
				_winButton.CloseDropDown();
			else
			{
				if (_onDropDownClicked != null)
					_onDropDownClicked(this, new EventArgs());

				_winButton.OpenDropDown();
			}
		}

		/// <summary>
		/// Closes an open drop-down before raising ButtonClick.
		/// </summary>
		private void MainButtonPartClicked()
		{
			if (_winButton.DroppedDown)
				_winButton.CloseDropDown();

			if (_onButtonClicked != null)
				_onButtonClicked(this, new EventArgs());
			
		}

		/// <summary>
		/// Closes the drop-down when the button loses focus.
		/// </summary>
		private void _winButton_LostFocus(object sender, EventArgs e)
		{
			if (_winButton.DroppedDown)
				_winButton.CloseDropDown();
		}

		private void _winButton_DropDownOpening(object sender, CancelEventArgs e)
		{
			// The screen is chosen from the button's upper-right corner, while the overflow test
			// below uses the button's left edge in screen coordinates.
			Point upperRight = PointToScreen(new Point(_winButton.Right, _winButton.Top));
			Screen screen = Screen.FromPoint(upperRight);

			int ButtonLeft = this.PointToScreen(_winButton.Location).X;
			// If a drop-down starting at the button's left edge would run past the screen's
			// working area, the anchor is flipped to the button's right edge.
			if (ButtonLeft + _winButton.DropDownSize.Width > screen.WorkingArea.Right)
			{
				_winButton.DropDownAnchor = DropDownAnchor.Right;
			}
			else
			{
				_winButton.DropDownAnchor = DropDownAnchor.Left;
			}

		}
	}
}
