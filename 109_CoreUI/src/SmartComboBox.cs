/*
 * A user control that wraps an ImprovedComboBox and keeps a rectangular string table in _data
 * whose row order mirrors the inner combo's Items, with column 0 of each row used as that item's
 * text. Every data method (Data, SetData, AddDataRow, SetDataRow, RemoveDataRow) edits _data and
 * Items together, and SortData realigns _data to the Items order whenever the combo reorders
 * itself. The owner-draw handler paints each row as columns while dropped down and only the
 * DisplayIndex column when closed. When DisplaySpaceKey is on, a sentinel item is appended on
 * drop-down, and choosing it or pressing Space raises SmartListClick instead of a normal
 * selection. Events of the inner combo are passed on through same-named events declared with new.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.Data.Res;

namespace Core.UI
{
	public class SmartComboBox: System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Raised with this control as sender, from a Space key press or from choosing the sentinel
		/// item, and only while DisplaySpaceKey is true.
		/// </summary>
		public delegate void SmartListClickEvent( object sender );
		public event SmartListClickEvent SmartListClick;

		/// <summary>
		/// When several handlers are attached to DropDownQueued, only the return value of the last
		/// one invoked decides whether the mouse activation goes through.
		/// </summary>
		public delegate bool AllowDropDownHandler( object sender );

		#region Data Members
		protected ImprovedComboBox _comboBox;
		/// <summary>
		/// Pixel widths per column for drop-down drawing; columns past the end of the array get an
		/// even share of DropDownWidth, and a width of 0 here hides that column.
		/// </summary>
		protected int[] _columnWidths = new int[0];
		protected int _spaceBetweenCols = 3;		// default value is 3
		/// <summary>
		/// Index that was selected when the drop-down opened; it is restored when the sentinel item
		/// is chosen.
		/// </summary>
		protected int _lastKnownSelected;
		/// <summary>
		/// Sentinel item text; it is recognised only by exact text comparison in SelectedItem,
		/// KeyDown and SelectionChangeCommitted.
		/// </summary>
		protected string _lowAlphabeticalSpaceKeyText 
			= "ZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZZ";
		protected bool _displaySpaceKey;
		/// <summary>
		/// One-shot flag: while true, the next SelectedIndexChanged from the inner combo is not
		/// passed on, and the handler clears it on every call.
		/// </summary>
		protected bool _skipSelectedIndexChanged;
		
		
		/// <summary>
		/// Rows by columns; row i belongs to _comboBox.Items[i], so any change to one must be
		/// mirrored in the other.
		/// </summary>
		protected string [,] _data;
		/// <summary>
		/// Cached for drop-down drawing, replaced only when the fore color changes, and disposed in
		/// Dispose.
		/// </summary>
		protected System.Drawing.SolidBrush _foreColorBrush ;
		protected int _displayIndex;
		protected int _keyIndex;
		#endregion

		#region Events
		/// <summary>
		/// These forwarded events pass the inner combo box as sender, not this control.
		/// </summary>
		[Description( "Occurs when the control is clicked" ),
		 Category( "Misc" )]
		public new event System.EventHandler Click;

		[Description( "Indicates that the dropdown portion of the ComboBox has dropped" ),
		 Category( "Misc" )]
		public new event System.EventHandler DropDown;

		[Description( "Occurs when the control becomes the active control of the form" ),
		 Category( "Misc" )]
		public new event System.EventHandler Enter;

		[Description( "Occurs when a key is first pressed" ),
		 Category( "Misc" )]
		public new event System.Windows.Forms.KeyEventHandler KeyDown;

		[Description( "Occurs after a user if finished pressing a key" ),
		 Category( "Misc" )]
		public new event System.Windows.Forms.KeyEventHandler KeyUp;
		
		[Description( "Occurs when a key is released" ),
		 Category( "Misc" )]
		public new event System.Windows.Forms.KeyPressEventHandler KeyPress;

		[Description( "Occurs when the control is no longer the active control of the form" ),
		 Category( "Misc" )]
		public new event System.EventHandler Leave;

		[Description( "Occurs whenever the 'SelectedIndex' property for this control changes" ),
		 Category( "Misc" )]
		public new event System.EventHandler SelectedIndexChanged;

		[Description( "Event fired when the value of 'SelectedValue' property is changed on ListControl" ),
		 Category( "Misc" )]
        public new event System.EventHandler SelectedValueChanged;

		[Description( "Occurs when an item is chosen from the dropdown and the dropdown is closed" ),
		 Category( "Misc" )]
        public new event System.EventHandler SelectionChangeCommitted;


		[Description( "Event fired when the value of the 'Size' property is changed on control" ),
		 Category( "Misc" )]
        public new event System.EventHandler SizeChanged;

		#endregion

		#region Public Properties
		[Description("Gets or sets array of integer values representing how much space each column will take up"),
		 Category("ComboBox")]
		public int[] ColumnWidths
		{
			get 
			{ 
				return _columnWidths; 
			}
			set 
			{ 
				_columnWidths = value; 
			}
		}

		[Description("Gets or sets amount of extra white space between each column"),
		 Category("ComboBox")]
		[DefaultValue(3)]
		public int SpaceBetweenCols
		{
			get 
			{ 
				return _spaceBetweenCols; 
			}
			set 
			{ 
				_spaceBetweenCols = value; 
			}
		}

		[Description("Gets or sets whether Space Key Text will appear at bottom of list"),
		 Category("ComboBox")]
		[DefaultValue(false)]
		public bool DisplaySpaceKey
		{
			get 
			{ 
				return _displaySpaceKey; 
			}
			set 
			{ 
				_displaySpaceKey = value; 
			}
		}
		
		[Description("Gets or sets the index of the column in the data to draw in the combo box when it is not dropped down."), 
		 Category("ComboBox"), Browsable(true), DefaultValue(0)]
		public int DisplayIndex 
		{
			get
			{
				return _displayIndex;
			}
			set
			{
				_displayIndex = value;
			}
		}
		
		[Description("Gets or sets the index of the key column in the selected item (data row)."),
		 Category("ComboBox"), Browsable(true), DefaultValue(0)]
		public int KeyIndex
		{
			get
			{
				return _keyIndex;
			}
			set
			{
				_keyIndex = value;
			}
		}

		[Description("Gets or sets a rectangular array of strings that will be displayed in different columns.  The first column only will appear until the comboBox is dropped down"),
		 Category("ComboBox"),
		 DefaultValue(null),
		 Browsable(false)]
		public string[,] Data
		{
			get { return _data; }
			// Clears first so old rows never linger, then adds column 0 of each row to Items in
			// row order; a null value leaves the control empty.
			set 
			{
				Clear();
				_data = value;
				if(_data != null)
				{
					for(int i = 0; i < _data.GetLength(0); i++)
						_comboBox.Items.Add(_data[i,0]);
			
					// When Sorted, the combo has reordered the items, so SortData reorders _data
					// rows to match.
					if(Sorted)
						SortData();
				}
			}
		}

		[Description("Gets or sets how wide the ComboBox will be when dropped down"),
		 Category("ComboBox")]
		public int DropDownWidth
		{
			get { return _comboBox.DropDownWidth; }
			set { _comboBox.DropDownWidth = value; }
		}

		[Description("Gets or sets whether the items in the drop down list will appear sorted"),
		 Category("ComboBox"),
		 DefaultValue(false)]
		public bool Sorted
		{
			get { return _comboBox.Sorted; }
			set 
			{  
				// The selected text is captured before re-sorting so the same entry can be
				// reselected by its text afterwards, since its index may move.
				string str = (string)_comboBox.SelectedItem;
				
				_comboBox.Sorted = value;
				SortData();

				if(str != null)
					_comboBox.SelectedItem = str;
			}
		}

		[Description("Gets or sets SelectedIndex"),
		 Category("ComboBox"),
		 Browsable(false)]
		public int SelectedIndex
		{
			get { return _comboBox.SelectedIndex; }
			set { _comboBox.SelectedIndex = value; }
		}

		[Description("Gets or sets SelectedItem"),
		 Category("ComboBox"),
		 Browsable(false)]
		public object SelectedItem
		{
			get 
			{ 
				// The sentinel is reported as no selection, so callers never see it as a real
				// item.
				object item = _comboBox.SelectedItem;
				if( item == null )
					return null;
				else if( item.ToString() == _lowAlphabeticalSpaceKeyText )
					return null;
				else
					return item; 
			}
			set { _comboBox.SelectedItem = value; }
		}

		[Description("Gets the SelectedKey"),
		 Category("ComboBox"),
		 Browsable(false)]
		public object SelectedKey
		{
			get
			{
				// Uses the combo's selected index as the _data row, which holds only because _data
				// rows are kept in Items order.
				if(SelectedItem != null)
					return _data[_comboBox.SelectedIndex, KeyIndex];
				return null;
			}
			set
			{
				// Compares the key column of each row with value cast to string; the first match
				// is selected, and no match leaves the selection unchanged.
				if(_data != null)
				{
					int numRow = _data.GetLength(0);
					for(int i = 0; i < numRow; i++)
					{
						if((string)value == _data[i, KeyIndex])
						{
							this.SelectedIndex = i;
							return;
						}
					}
				}
			}
		}

		[Description("Gets or sets SelectedText"),
		 Category("ComboBox"),
		 Browsable(false)]
		public string SelectedText
		{
			get { return _comboBox.SelectedText; }
			set { _comboBox.SelectedText = value; }
		}

		[Description("Gets or sets SelectedValue"),
		 Category("ComboBox"),
		 Browsable(false)]
		public object SelectedValue
		{
			get { return _comboBox.SelectedValue; }
			set { _comboBox.SelectedValue = value; }
		}

		[Description("Gets or sets whether the ComboBox is dropped down"),
		 Category("ComboBox"),
		 Browsable(false)]
		public bool DroppedDown
		{
			get { return _comboBox.DroppedDown; }
			set { _comboBox.DroppedDown = value; }
		}
		
		[Description("Gets the Inner ComboBox control"),
		 Category("ComboBox"),
		 Browsable(false)]
		public ImprovedComboBox InnerComboBox
		{
			get { return _comboBox; }
		}

		[Description("Gets or sets whether or not the ComboBox is ReadOnly"),
		 Category("ComboBox")]
		public bool ReadOnly
		{
			get { return _comboBox.ReadOnly; }
			set 
			{ 
				_comboBox.ReadOnly = value;
				// Read-only switches to normal drawing so the owner-draw handler no longer runs;
				// leaving read-only restores the fixed owner-draw mode.
				if(value)
					_comboBox.DrawMode = DrawMode.Normal;
				else
					_comboBox.DrawMode = DrawMode.OwnerDrawFixed;
			}
		}

		/// <summary>
		/// Raised from WndProc on a mouse activation; returning false keeps the drop-down from
		/// opening.
		/// </summary>
		[Description( "Event fired when user clicks on the control to cause the drop down to appear.  User function should return false to prevent drop down from happening." )]
		public event AllowDropDownHandler DropDownQueued;

		public int ItemCount
		{
			// Counts combo items, which includes the sentinel while it is in the list.
			get{ return _comboBox.Items.Count; }
		}

		
		[Description( "Indicates that the dropdown portion of the combobox has closed" ),
		 Category( "Misc" )]
		public new event System.EventHandler DropDownClosed;
		#endregion

		#region Public Methods
		//Reinitialize data
		public void Clear()
		{
			// Both are reset together so _data and Items stay aligned; the Data setter and SetData
			// rely on this.
			_data = null;
			_comboBox.Items.Clear();
		}

		public void SetData(string [,] data)
		{
			Data = data;
		}

		/// <summary>
		/// Ragged rows are padded to the widest row; e.g. {"a","b"} and {"c"} become a 2 by 2 table
		/// whose second row is "c","".
		/// </summary>
		public void SetData(string[][] data)
		{
			Clear();
			if(data != null)
			{
				int row = data.Length;
				int col = 0;
				for(int i = 0; i < row; i++)
				{
					if(data[i].Length > col)
						col = data[i].Length;
				}

				_data = new string[row,col];
				for(int i = 0; i < row; i++)
				{
					for(int j = 0; j < data[i].Length; j++)
						_data[i,j] = data[i][j];

					for(int j = data[i].Length; j < col; j++)
						_data[i,j] = "";
				}

				for(int r = 0; r < _data.GetLength(0); r++)
					_comboBox.Items.Add(_data[r,0]);

				if(Sorted)
					SortData();
			}
		}

		/// <summary>
		/// Hands out the live array, so edits by the caller change this control's data without
		/// updating the combo items.
		/// </summary>
		public void GetData(out string [,] data)
		{
			data = Data;
		}

		/// <summary>
		/// Builds new arrays row by row, so the caller gets a copy it can change freely.
		/// </summary>
		public void GetData(out string [][] data)
		{
			if(_data == null)
			{
				data = null;
				return;
			}
			data = new string[_data.GetLength(0)][];
			for(int i = 0; i < data.Length; i++)
			{
				data[i] = new string[_data.GetLength(1)];
				for(int j = 0; j < data[i].Length; j++)
					data[i][j] = _data[i,j];
			}
		}

		/// <summary>
		/// Removing before adding keeps at most one sentinel in the list.
		/// </summary>
		public void AddSpaceKeyDataRow()
		{
			_comboBox.Items.Remove( _lowAlphabeticalSpaceKeyText );
			_comboBox.Items.Add( _lowAlphabeticalSpaceKeyText );
		}
		/// <summary>
		/// data must hold at least one value, since data[0] becomes the item text; shorter rows are
		/// padded with "", and values past the current column count are dropped.
		/// </summary>
		public void AddDataRow(string[] data)
		{
			if(_data != null && _data.GetLength(0) > 0)
			{
				//Normalize the dimension of the insert row with the current _data.
				if(data.Length < _data.GetLength(1))
				{
					string[] temp = data;
					data = new string[_data.GetLength(1)];
					temp.CopyTo(data, 0);
					for(int i = temp.Length; i < data.Length; i++)
						data[i] = "";				
				}

				string [,] temp2 = _data;
				_data = new string[temp2.GetLength(0) + 1, temp2.GetLength(1)];
				// Merges the new row in by first-column order; e.g. existing "b","d" plus "c": "b"
				// is copied, "c" compares below "d" and is placed next, then "d" follows.
				if(Sorted)		//if Sorted, then insert the data at appropriate location.
				{
					
					bool inserted = false;
					int j = 0;
					for(int i = 0; i < _data.GetLength(0); i++)
					{
						if(!inserted)
							if(j >= temp2.GetLength(0) || String.Compare(data[0], temp2[j,0]) < 0)
							{
								for(int k = 0; k < _data.GetLength(1); k++)
								{
									_data[i,k] = data[k];
								}
								inserted = true;
								continue;
							}
						
						for(int k = 0; k < _data.GetLength(1); k++)
						{
							_data[i,k] = temp2[j,k];
						}
						j++;

					}

				}
				else		//append data at the end.
				{	
					int j = 0;
					for(; j < temp2.GetLength(0); j++)
					{
						for(int i = 0; i < temp2.GetLength(1); i++)
						{
							_data[j,i] = temp2[j,i];
						}

					}
					for(int i = 0; i < _data.GetLength(1); i++)
						_data[j,i] = data[i];
				}
				// The combo places the new text by its own ordering when Sorted, otherwise at the
				// end.
				_comboBox.Items.Add(data[0]);
			}
			else		// _data is null (empty or not initialized)
			{
				// With no rows yet, the table takes its column count from this row.
				_data = new string[1, data.Length];
				for(int i = 0; i < data.Length; i++)
					_data[0,i] = data[i];

				_comboBox.Items.Add(data[0]);
			}
		}

		// returns true if operation was successful
		public bool RemoveDataRow(string firstCol)
		{
			// An unknown first-column value gives -1, which the index overload rejects with false.
			int index = GetRowIndex(firstCol);
			return RemoveDataRow(index);
		}

		// returns true if operation was successful
		public bool RemoveDataRow(int index)
		{
			// Null data or an index out of range returns false and changes nothing.
			if(_data != null && (index >= 0) && (index < _data.GetLength(0)))
			{
				string [,] temp = _data;
				_data = new string[temp.GetLength(0)-1, temp.GetLength(1)];
				int j = 0;
				for(int i = 0; i < temp.GetLength(0); i++)
				{
					if(i != index)
					{
						for(int k = 0; k < temp.GetLength(1); k++)
						{
							_data[j,k] = temp[i,k];
						}
						j++;
					}// end if
				}

				// A removed selected row moves the selection to the row that takes its place, or
				// to the previous one if it was last; e.g. removing selected index 2 of 3 items
				// selects 1, and removing the only item sets -1.
				if(_comboBox.SelectedIndex == index)
				{
					int newSel = (index == _comboBox.Items.Count-1)?index-1:index;
					_comboBox.Items.RemoveAt(index);
					_comboBox.SelectedIndex = newSel;
				}
				else
					_comboBox.Items.RemoveAt(index);
	
				return true;
			}//end if

			return false;
		}


		public bool SetDataRow(string firstCol, string[] newData)
		{
			int index = GetRowIndex(firstCol);
			return SetDataRow(index, newData);
		}

		/// <summary>
		/// Returns false on null data or a bad index; newData is padded like AddDataRow, and values
		/// past the column count are ignored.
		/// </summary>
		public bool SetDataRow(int index, string[] newData)
		{
			if(_data != null && (index < _data.GetLength(0)) && (index >= 0))
			{
				//Normalize the dimension of the insert row with the current _data.
				if(newData.Length < _data.GetLength(1))
				{
					string[] temp = newData;
					newData = new string[_data.GetLength(1)];
					temp.CopyTo(newData, 0);
					for(int i = temp.Length; i < newData.Length; i++)
						newData[i] = "";				
				}

				// Only a change in column 0 touches Items; edits to other columns need only the
				// _data update below.
				bool strChanged = !String.Equals( _data[index,0], newData[0]);

				for(int i = 0; i < _data.GetLength(1); i++)
					_data[index,i] = newData[i];

				if(strChanged)
				{	
					bool _sorted = false;
					string str ="";
					if(Sorted)
					{
						// If the edited row is the selected one, its new text is what must be
						// reselected after sorting.
						str = (string)_comboBox.SelectedItem;
						if(_comboBox.SelectedIndex == index)
							str = newData[0];

						_sorted = true;
					}
					
					_comboBox.Items[index] = newData[0];

					if(Sorted)
					{
						// Turning Sorted off and on makes the combo re-sort the replaced item,
						// after which SortData realigns the rows to the new order.
						_comboBox.Sorted = false;
						_comboBox.Sorted = true;
						SortData();
					}

					if(_sorted && str != null)
						_comboBox.SelectedItem = str;
				}//end if
				return true;
			}
			return false;
		}

		public bool GetDataRow(string firstCol, out string[] data)
		{
			int index = GetRowIndex(firstCol);
			return GetDataRow(index, out data);
		}

		/// <summary>
		/// Returns a copy of the row, or false with data set to null when there is no such row.
		/// </summary>
		public bool GetDataRow(int index, out string[] data)
		{
			if(_data != null)
			{
				if(index >= 0 && index < _data.GetLength(0))
				{
					data = new string[_data.GetLength(1)];
					for(int i = 0; i < data.Length; i++)
						data[i] = _data[index,i];

					return true;
				}
			}
			data = null;
			return false;
		}

		/// <summary>
		/// Searches the item texts, not _data, and returns the first match; the result is a valid
		/// _data row only because both share one order.
		/// </summary>
		public int GetRowIndex(string firstCol)
		{
			if(_data != null)
				for(int i = 0; i < _comboBox.Items.Count; i++)
					if(_comboBox.Items[i].ToString() == firstCol)
						return i;

			return -1;
		}

		/// <summary>
		/// Rebuilds _data in the current Items order by matching each item text against column 0;
		/// an item with no matching row, such as the sentinel, writes nothing, and duplicate texts
		/// all take the first matching row.
		/// </summary>
		private void SortData()
		{
			if(_data != null && _data.GetLength(0) > 0)
			{
				string [,] temp = _data;
				_data = new string[temp.GetLength(0),temp.GetLength(1)];
				for(int i = 0; i < _comboBox.Items.Count; i++)
				{
					string key = _comboBox.Items[i].ToString();
					bool found = false;
					for(int j = 0; !found && j < temp.GetLength(0); j++)
						if(key == temp[j,0])
						{
							for(int k = 0; k < temp.GetLength(1); k++)
							{
								_data[i,k] = temp[j,k];
							}
							found = true;
						}
				}
			}
		}

		#endregion

		#region Private drawing functions
        /// <summary>
        /// Paints rows as columns while dropped down, the sentinel or add text for items without a
        /// row, and only the DisplayIndex column in the closed box.
        /// </summary>
        protected void _comboBox_DrawItem( object sender, System.Windows.Forms.DrawItemEventArgs e ) 
        {
            if( e.Index >= 0 )
            {
                System.Drawing.Brush foreBrush;
                if( _comboBox.DroppedDown )
                {
                    // Draw the text on the dropped down window

                    if( _foreColorBrush == null )
                    {
                        // The brush is kept between calls and only rebuilt when the requested fore
                        // color differs.
                        _foreColorBrush = new System.Drawing.SolidBrush( e.ForeColor );
                    }
                    else if( _foreColorBrush.Color != e.ForeColor )
                    {
                        _foreColorBrush.Dispose();
                        _foreColorBrush = new System.Drawing.SolidBrush( e.ForeColor );
                    }

                    // If the item is selected, use highlight text brush
                    if( ( e.State & System.Windows.Forms.DrawItemState.Selected ) == System.Windows.Forms.DrawItemState.Selected )
                        foreBrush = System.Drawing.SystemBrushes.HighlightText;
                    else
                        foreBrush = _foreColorBrush;

                    e.DrawBackground();

                    if( _data != null && _data.GetLength(0) > 0 )
                    {
                        if( e.Index < _data.GetLength( 0 ) )
                        {
                            // Draw table rows
                            int colWidth = (this._comboBox.DropDownWidth / _data.GetLength(1)) - _spaceBetweenCols;
                            int prevColEnd = 2;
                            for( int i = 0; i < _data.GetLength(1); i++ )
                            {
                                bool userDef = false;
                                if( _columnWidths != null )
                                {
                                    if( i < _columnWidths.Length )
                                    {
                                        colWidth = _columnWidths[i];
                                        userDef = true;
                                    }
                                    else
                                        colWidth = _comboBox.DropDownWidth / _data.GetLength(1) - _spaceBetweenCols;
                                }

                                // A user width of 0 skips the column and its spacing; e.g. widths
                                // {50,0} over 3 columns draw column 0 at x 2 and column 2 at x 55
                                // with the default 97.
                                if( userDef == false || colWidth != 0 )
                                {
                                    e.Graphics.DrawString( _data[e.Index, i], e.Font, foreBrush, 
                                        new System.Drawing.Rectangle( prevColEnd, e.Bounds.Y, colWidth, 
                                        e.Bounds.Height) );
                                    e.DrawFocusRectangle();
                                    prevColEnd += colWidth + _spaceBetweenCols;
                                }
                            }
                        }
                        else
                        {
                            // Draw String (not a table)
                            if( e.Bounds.Y < e.Bounds.Height ) 
                            {
                                e.Graphics.DrawString( "", e.Font, foreBrush, e.Bounds );
                            }
                            else
                            {
                                System.Drawing.Font font = new System.Drawing.Font(e.Font.FontFamily, e.Font.Size+1f, System.Drawing.FontStyle.Bold|System.Drawing.FontStyle.Italic );
                                using(font)
                                {
                                    string spaceKeyText = Core.Data.Res.RS.SPACE_KEY_SMARTLIST;
                                    e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                                    e.Graphics.DrawString( spaceKeyText, font, foreBrush, e.Bounds );
                                }
                            }

                            e.DrawFocusRectangle();
                        }
                    }
                    else // _data == null || _data.GetLength(0) == 0
                    {
                        // Draw String (not a table)
                        string addKeyText = Core.Data.Res.RS.SPACE_KEY_ADD;
                        System.Drawing.Font font = new System.Drawing.Font(e.Font.FontFamily, e.Font.Size+1f, System.Drawing.FontStyle.Bold|System.Drawing.FontStyle.Italic );
                        using(font)
                        {
                            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                            e.Graphics.DrawString( addKeyText, font, foreBrush, e.Bounds );
                        }
                        e.DrawFocusRectangle();
                    }
                }
                else	//draw the selected item in the ComboBox
                {
                    // Disabled closed box: control background with gray text from the DisplayIndex
                    // column.
                    if( !this.Enabled )
                    {
                        e.Graphics.FillRectangle( System.Drawing.SystemBrushes.Control, _comboBox.ClientRectangle );
                        if( _data != null && e.Index < _data.GetLength( 0 ) )
                        { 
                            System.Drawing.SolidBrush theBrush = new SolidBrush(Color.FromKnownColor(KnownColor.GrayText));
                            using(theBrush)
                            {
                                e.Graphics.DrawString( _data[e.Index, DisplayIndex], e.Font, theBrush, e.Bounds ); 
                            }
                        }
                    }
                    else
                    {
                        e.DrawBackground();
                        if( _data != null && e.Index < _data.GetLength( 0 ) )
                        {
                            System.Drawing.SolidBrush theBrush = new SolidBrush(e.ForeColor);
                            using(theBrush)
                            {
                                e.Graphics.DrawString( _data[e.Index, DisplayIndex], e.Font, theBrush, e.Bounds ); 
                            }
                        }
                    }
                }
            }
            else
            {
                // Index -1 means no item; a focused closed box still gets the highlight fill and
                // focus rectangle.
                if( _comboBox.Enabled )
                {
                    if( !_comboBox.DroppedDown && _comboBox.Focused )
                    {
                        e.Graphics.FillRectangle( System.Drawing.SystemBrushes.Highlight, _comboBox.ClientRectangle );
                        e.DrawFocusRectangle();
                    }
                }
                else
                    e.Graphics.FillRectangle( System.Drawing.SystemBrushes.Control, _comboBox.ClientRectangle );
            }
        }
		#endregion

		#region Overridden Event Handlers

        /// <summary>
        /// Disposes the cached drop-down brush before the base control releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) 
        {
            if( disposing ) 
            {
                if( _foreColorBrush != null )
                {
                    _foreColorBrush.Dispose();
                    _foreColorBrush = null;
                }
            }
            base.Dispose(disposing);
        }
		/// <summary>
		/// Handlers attached outside see the key before the Space handling below.
		/// </summary>
		private void _comboBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(KeyDown != null)
				KeyDown(sender, e);

			if( e.KeyCode == Keys.Space && e.Modifiers == Keys.None && this.DisplaySpaceKey == true ) 
			{
				if( (string)_comboBox.SelectedItem == _lowAlphabeticalSpaceKeyText ) 
				{
					// A stored index that no longer exists becomes -1, clearing the selection.
					int revertIndex = _lastKnownSelected < _comboBox.Items.Count?_lastKnownSelected:-1;
					// cancel out the SelectedIndexChanged event
					_skipSelectedIndexChanged = SmartListClick != null && revertIndex != _comboBox.SelectedIndex;
					_comboBox.SelectedIndex = revertIndex;
					if( SmartListClick != null ) 
					{
						SmartListClick( this );

						e.Handled = true;
						return;
					}
				}
				else if( SmartListClick != null ) 
				{
					SmartListClick(this);
				}

				// Marks Space as handled so the combo does not act on it.
				e.Handled = true;
			}
		}

		/// <summary>
		/// Removes any leftover sentinel first, so it never appears twice, then re-adds it and
		/// restores the index remembered for later reverts.
		/// </summary>
		private void _comboBox_DropDown(object sender, System.EventArgs e)
		{
			_comboBox.Items.Remove( _lowAlphabeticalSpaceKeyText );
			if(DropDown != null)
				DropDown(sender,e);

			if( _displaySpaceKey ) 
			{
				_lastKnownSelected = _comboBox.SelectedIndex;
				_comboBox.Items.Add( _lowAlphabeticalSpaceKeyText );
				_comboBox.SelectedIndex = _lastKnownSelected;
			}
		}

		private void _comboBox_DropDownClosed(object sender, System.EventArgs e)
		{
			if( this.DropDownClosed != null )
				this.DropDownClosed( sender, e );
		}

		private void _comboBox_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// Choosing the sentinel reverts the selection and raises SmartListClick without
			// passing SelectionChangeCommitted on; any other choice removes the sentinel before
			// the event is passed on.
			if( _displaySpaceKey ) 
			{
				if( (string)_comboBox.SelectedItem == _lowAlphabeticalSpaceKeyText ) 
				{
                    _comboBox.SelectedIndex = _lastKnownSelected;

                    if (SmartListClick != null)
                    {
                        SmartListClick(this);
                        // Set after the revert, so the next SelectedIndexChanged passed through
                        // here is hidden.
                        _skipSelectedIndexChanged = true;
                        return;
                    }

				}

				// otherwise continue
				_comboBox.Items.Remove( _lowAlphabeticalSpaceKeyText );
			}

			if( SelectionChangeCommitted != null )
				SelectionChangeCommitted( sender, e );
		}

		private void _comboBox_Click(object sender, System.EventArgs e)
		{
			if(Click != null)
				Click(sender,e);
		}
		private void _comboBox_Enter(object sender, System.EventArgs e)
		{
			if(Enter != null)
				Enter(sender,e);
		}
		private void _comboBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(KeyPress != null)
				KeyPress(sender, e);
		}
		private void _comboBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(KeyUp != null)
				KeyUp(sender,e);
		}
		private void _comboBox_Leave(object sender, System.EventArgs e)
		{
			if(Leave != null)
				Leave(sender,e);
		}

		/// <summary>
		/// Clears the skip flag after every call, so it hides only one event.
		/// </summary>
		private void _comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( !_skipSelectedIndexChanged && SelectedIndexChanged != null )
				SelectedIndexChanged( sender, e );

			_skipSelectedIndexChanged = false;
		}

		private void _comboBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if(SelectedValueChanged != null)
				SelectedValueChanged(sender,e);
		}

		private void _comboBox_SizeChanged(object sender, System.EventArgs e)
		{
			if(SizeChanged != null)
				SizeChanged(sender,e);
		}
		#endregion

		#region Constructor and $designer generated code

		/// <summary>
		/// All child setup and event wiring happens in InitializeComponent.
		/// </summary>
		public SmartComboBox()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Uses owner-draw fixed mode so DrawItem paints the columns, and a drop-down list style so
		/// the text can only be picked, not typed; every inner event is wired to a forwarding
		/// handler.
		/// </summary>
		private void InitializeComponent()
		{
			this._comboBox = new ImprovedComboBox();
			this.SuspendLayout();
			// 
			// _comboBox
			// 
			this._comboBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this._comboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comboBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._comboBox.Location = new System.Drawing.Point(0, 0);
			this._comboBox.Name = "_comboBox";
			this._comboBox.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
			this._comboBox.ReadOnlyForeColor = System.Drawing.SystemColors.WindowText;
			this._comboBox.Size = new System.Drawing.Size(32, 21);
			this._comboBox.TabIndex = 0;
			this._comboBox.DrawItem += new DrawItemEventHandler(_comboBox_DrawItem);
			this._comboBox.SelectionChangeCommitted += new System.EventHandler(this._comboBox_SelectionChangeCommitted);
			this._comboBox.SelectedIndexChanged += new System.EventHandler(this._comboBox_SelectedIndexChanged);
			this._comboBox.SizeChanged += new System.EventHandler(this._comboBox_SizeChanged);
			this._comboBox.Leave += new System.EventHandler(this._comboBox_Leave);
			this._comboBox.Enter += new System.EventHandler(this._comboBox_Enter);
			this._comboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._comboBox_KeyPress);
			this._comboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this._comboBox_KeyUp);
			this._comboBox.SelectedValueChanged += new System.EventHandler(this._comboBox_SelectedValueChanged);
			this._comboBox.DropDownClosed += new System.EventHandler(this._comboBox_DropDownClosed);
			this._comboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._comboBox_KeyDown);
			this._comboBox.DropDown += new System.EventHandler(this._comboBox_DropDown);
			this._comboBox.Click += new System.EventHandler(this._comboBox_Click);
			// 
			// SmartComboBox
			// 
			this.Controls.Add(this._comboBox);
			this.Name = "SmartComboBox";
			this.Size = new System.Drawing.Size(32, 168);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Lets DropDownQueued veto a mouse activation before the control handles it.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			int MSG = m.Msg;

			// 33 = WM_MOUSEACTIVATE
			if( MSG == 33  && this.DropDownQueued != null && this.DropDownQueued( this ) == false ) 
			{
				// Setting a result and returning without calling the base handler keeps the
				// message from being processed further.
				m.Result = new IntPtr(4);
				return;
			}

			base.WndProc(ref m);
		}
		#endregion
	}
}
