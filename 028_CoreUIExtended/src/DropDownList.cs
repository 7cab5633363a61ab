using System;
using System.Windows.Forms;

using Core.Sys;

namespace Core.UI.Extended
{
	#region DropDownList

	public class DropDownList : UserControl
	{
		public event EventHandler ItemChosen;

		//Hardcoded const displaying the number of items that will show
		//without a scroll bar
		const int ITEM_THRESHOLD = 12;

		private ListBox _listBox;

		public DropDownList()
		{
			InitializeComponent();

			ResizeRedraw = true;
			_listBox.IntegralHeight = false;
		}

		private void InitializeComponent()
		{
			this._listBox = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// _listBox
			// 
			this._listBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this._listBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._listBox.Location = new System.Drawing.Point(0, 0);
			this._listBox.Name = "_listBox";
			this._listBox.Size = new System.Drawing.Size(150, 143);
			this._listBox.TabIndex = 0;
			this._listBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListBox_KeyDown);
			this._listBox.Click += new System.EventHandler(this.ListBox_Click);
			// 
			// DropDownList
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this._listBox);
			this.Name = "DropDownList";
			this.ResumeLayout(false);
		}

		protected override void WndProc(ref Message m)
		{
			//Populate parent popup's options (required for resizable popups)
			var popUp = this.Parent as Core.UI.Extended.Popup;
			// Lets the parent popup, when there is one, handle resize messages first.
			if (popUp != null && popUp.ProcessResizing(ref m))
				return;

			base.WndProc(ref m);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			AdjustSizes();
			base.OnSizeChanged(e);
		}

		/// <summary>
		/// Gets or sets the selected item in the list.
		/// </summary>
		public object SelectedItem
		{
			get
			{
				return _listBox.SelectedItem;
			}
			set
			{
				_listBox.SelectedItem = value;
			}
		}

		/// <summary>
		/// Gets or sets the items shown in the list.
		/// </summary>
		public ListItem[] DropDownItems
		{
			get
			{
				ListItem[] items = null;
				// Returns null, not an empty array, when the list has no items.
				if (_listBox.Items.Count > 0)
				{
					items = new ListItem[_listBox.Items.Count];
					_listBox.Items.CopyTo(items, 0);
				}
				return items;
			}
			set
			{
				_listBox.Items.Clear();
				if (value != null && value.Length > 0)
				{
					_listBox.Items.AddRange(value);
					// A non-empty list always starts with the first item selected.
					_listBox.SelectedIndex = 0;
				}
			}
		}

		public int ItemHeight
		{
			get
			{
				return _listBox.ItemHeight;
			}
			set
			{
				_listBox.ItemHeight = value;
			}
		}

		/// <summary>
		/// Returns the pixel width of the longest item in the items array.
		/// It provides room for a "worst case" vertical scroll bar if the number of items is more than 12.
		/// </summary>
		public int GetLongestItemWidth(ListItem[] items)
		{
			// Starts at 1 so an empty list still yields a positive width.
			int longestWidth = 1;
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(_listBox.Handle))
			{
				int currentStringWidth;
				foreach (ListItem i in items)
				{
					currentStringWidth = (int)g.MeasureString(i.DisplayString, _listBox.Font).Width;
					if (currentStringWidth > longestWidth)
						longestWidth = currentStringWidth;
				}
			}

			// Adds a scroll bar's width once there are more than ITEM_THRESHOLD items, e.g. 13 or
			// more.
			if (items.Length > ITEM_THRESHOLD)
				longestWidth += SystemInformation.VerticalScrollBarWidth;

			return longestWidth;
		}

		private void AdjustSizes()
		{
			//Adjust the listbox according to the number of items and size
			if (_listBox.Items.Count > ITEM_THRESHOLD)
				_listBox.Size = new System.Drawing.Size(Width - 2, Height - 15);
			else
				_listBox.Size = new System.Drawing.Size(Width - 2, Height - 2);
		}

		void ListBox_Click(object sender, EventArgs e)
		{
			//If we've actually clicked on an item (rather than the blank area) take an action
			if (_listBox.IndexFromPoint(_listBox.PointToClient(Control.MousePosition)) != -1)
			{
				if (ItemChosen != null)
					ItemChosen(this, EventArgs.Empty);
			}
		}

		void ListBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				if (ItemChosen != null)
					ItemChosen(this, EventArgs.Empty);
				e.Handled = true;
			}
		}
	}

	#endregion DropDownList
}
