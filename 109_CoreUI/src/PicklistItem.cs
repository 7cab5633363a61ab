/*
 * Builds one picklist row from a check box, a drop-down list, a numeric spinner, a percent or "sf"
 * label and an add/remove link, and reports user actions through four events. Each drop-down entry
 * carries a key, an item type, a limit and an increment in four parallel lists at the same index.
 * While the drop-down is shown and has a selection, Key, ItemType, Limit and Increment read those
 * lists. Otherwise they fall back to the row's own fields. The ItemType setter turns these values
 * into spinner settings. Spinner or drop-down activity ticks the check box.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Resources;
using System.Drawing;
using System.Reflection.Emit;

namespace Core.UI
{   
	public partial class PicklistItem : UserControl
	{
        /// <summary>
        /// Extra pixels added to the drop-down width once a vertical scroll bar appears, so item
        /// text is not hidden behind it.
        /// </summary>
        private const int SCROLL_BAR_ADJUST = 20;
		private System.Drawing.Color _backColor;
		private	System.Drawing.Color _alternatingBackColor;
        private bool _addRemoveIsVisible;
	
		/// <summary>
		/// -1 and 0 both mean "no limit". A limit of 1 hides the spinner. Any other positive value
		/// becomes the spinner maximum and blocks later UpDownMax writes.
		/// </summary>
		private int _limit = -1;
		private bool _isPercent = true;

		/// <summary>
		/// -1 means Increment works out a default from the item type instead of using this field.
		/// </summary>
		private int _increment = -1;
		private string _key;
		private bool _visible;
		private bool _comboBoxIsVisible;

		private PicklistItemType _picklistItemType;

		private bool _spinBoxHasBeenEdited;		
		private int _errorStatus;
		/// <summary>
		/// Starts at 0, so the first selection of index 0 only counts as a change after a click on
		/// the drop-down.
		/// </summary>
		private int _oldSelectedIndex;
		private bool _comboBoxClicked;
		/// <summary>
		/// These four lists run parallel to the drop-down items. Index i in each list describes
		/// drop-down item i. Every add or remove must touch all of them at the same index.
		/// </summary>
		public List<string> _comboBoxKeyList = new List<string>(); 
		public List<PicklistItemType> _comboBoxPicklistItemList = new List<PicklistItemType>();
		public List<int> _comboBoxLimitList = new List<int>();
		public List<int> _comboBoxIncrementList = new List<int>();
		private bool _isAddItem = true;
		// dynamic column resizing for picklistitems
		private int _greatestWidth;

		public event	AddRemoveClickedEventHandler AddRemoveClicked;
		public event	CheckBoxCheckedChangedEventHandler CheckBoxCheckedChanged;
		public event	ComboBoxSelectedIndexChangedEventHandler ComboBoxSelectedIndexChanged;
		public event	UpDownValueChangedEventHandler NumericUpDownValueChanged;

		public PicklistItem()
		{
			InitializeComponent();
			// Runs after InitializeComponent, because the designer-created children must exist
			// before their text can be replaced.
			LanguageReplacer.Replace("Core.UI.PicklistItem", this);
			
			this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			_addRemoveIsVisible = true;
			this.ComboBoxIsVisible = true;
			this.CheckBoxIsVisible = true;
			this.UpDownIsVisible = true;
			// _addRemoveIsVisible is set first, then each visibility property is pushed to its
			// child control. UpDownIsVisible takes effect here because Limit is still -1, not 1.
			this.AddRemoveIsVisible = true;
			this.PercentSignIsVisible = true;

			this.IsPercent = true;
			_comboBox.SelectedIndexChanged += new EventHandler(OnComboBoxItemSelected);
			_comboBox.Click += new EventHandler(OnComboBoxClicked);
			// The spinner's mouse and key events all lead to SetCheckBoxChecked, so editing the
			// value ticks or clears the check box.
			_upDown.Spinner2MouseUp += new Spinner2MouseUpEventHandler(OnSpinner2MouseUp);
			_upDown.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(OnSpinnerValueChanged);
			_upDown.Spinner2KeyUp += new Spinner2KeyUpEventHandler(OnSpinnerKeyUp);
			_upDown.Spinner2MouseDown += new Spinner2MouseDownEventHandler(OnSpinnerMouseDown);
            this.ShowAlways = true;


            this.AmVisible = true;

            _checkBox.GotFocus += new EventHandler(MyCheckBoxGotFocus);
            _comboBox.GotFocus += new EventHandler(MyComboBoxGotFocus);
            _upDown.GotFocus += new EventHandler(MyUpDownGotFocus);
            _lblAddRemove.GotFocus += new EventHandler(MyAddRemoveGotFocus);
            // Error icons from SetErrorStatus appear to the left of the spinner, not over the
            // labels to its right.
            _ep.SetIconAlignment(_upDown, ErrorIconAlignment.MiddleLeft);
        }

        public PicklistItemType ItemType
		{
			// Returns the selected drop-down entry's type when there is one; otherwise returns the
			// type last set through this property.
			get
			{
				if (this.ComboBoxIsVisible && (_comboBox.SelectedIndex != -1))
				{
					return _comboBoxPicklistItemList[_comboBox.SelectedIndex];
				}
				
				return _picklistItemType;
			}
			set
			{
				// The previous type is kept so that a switch from Default or Percent to Count or
				// SquareFootage can reset the value to 1.
				PicklistItemType oldPicklistItemType = _picklistItemType;
                this._picklistItemType = value;

                switch (_picklistItemType)
				{
					case PicklistItemType.Default:
						// For Default, IsPercent is checked before IsSquareFootage. When both are
						// true, the row behaves as a 0–100 percent row.
						if(this.IsPercent)
						{
							UpDownIncrement = Increment;
							UpDownDecrement = 1;
							PercentSignIsVisible = true;
							SquareFootageIsVisible = false;
							// UpDownMax only takes effect while _limit is below 1. With a positive
							// limit, the maximum set by Limit stays in force.
							UpDownMax = 100;
							UpDownMaxLength = 3;
						}
						else if (this.IsSquareFootage)
						{
							UpDownIncrement = Increment;
							UpDownDecrement = 1;
							PercentSignIsVisible = false;
							SquareFootageIsVisible = true;
							if ((Limit != -1) && (Limit != 0))
							{
								UpDownMax = Limit;
								// The digit count of the limit bounds typed input; for example, a
								// limit of 250 gives a maximum length of 3.
								UpDownMaxLength = Limit.ToString().Length;
							}
						}
						else
						{
							UpDownIncrement = Increment;
							UpDownDecrement = 1;
							PercentSignIsVisible = false;
							SquareFootageIsVisible = false;
							if ((Limit != -1) && (Limit != 0))
							{
								UpDownMax = Limit;
								UpDownMaxLength = Limit.ToString().Length;
							}
						}
						break;
					case PicklistItemType.Count:
                        // A percent value such as 50 would make no sense as a count, so the
                        // spinner restarts at 1.
                        if (oldPicklistItemType == PicklistItemType.Default || oldPicklistItemType == PicklistItemType.Percent) {
                            UpDownValue = 1;
                        }
                        UpDownIncrement = Increment;
						UpDownDecrement = 1;
						PercentSignIsVisible = false;
						SquareFootageIsVisible = false;
						if ((Limit != -1) && (Limit != 0))
						{
							UpDownMax = Limit;
							UpDownMaxLength = Limit.ToString().Length;
						}
						break;
					case PicklistItemType.Percent:
						UpDownIncrement = Increment;
						UpDownDecrement = 1;
						PercentSignIsVisible = true;
						SquareFootageIsVisible = false;
                        UpDownMax = 100;
                        UpDownMaxLength = 3;
						break;
					case PicklistItemType.SquareFootage:
                        if (oldPicklistItemType == PicklistItemType.Default || oldPicklistItemType == PicklistItemType.Percent) {
                            UpDownValue = 1;
                        }
                        UpDownIncrement = Increment;
						UpDownDecrement = 1;
						PercentSignIsVisible = false;
						SquareFootageIsVisible = true;
						if ((Limit != -1) && (Limit != 0))
						{
							UpDownMax = Limit;
							UpDownMaxLength = Limit.ToString().Length;
						}	
                        break;
				}
			}
		}

		public bool IsPercent
		{
			get { return this._isPercent; }
			set { this._isPercent = value; }
		}

		/// <summary>
		/// Only consulted when the item type is Default and IsPercent is false. It selects the "sf"
		/// label and the limit-based maximum.
		/// </summary>
		public bool IsSquareFootage { get; set; }

		public int Increment
		{
			get
			{
				// Lookup order: the selected drop-down entry's increment, then an explicit non -1
				// value, then a default from the type. For example, with no selection, _increment
				// -1 and type Percent, the result is 5. Count gives 1.
				if( (this.ComboBoxIsVisible == true) && (_comboBox.SelectedIndex != -1))
				{
					return _comboBoxIncrementList[_comboBox.SelectedIndex];
				}

				if (_increment != -1)
				{
					return _increment;
				}

				switch (_picklistItemType)
				{
					case PicklistItemType.Default:
						if (this.IsPercent == true)
						{
							return 5;
						}
						else
						{
							return 1;
						}
					case PicklistItemType.Count:
						return 1;
					case PicklistItemType.Percent:
						return 5;
					case PicklistItemType.SquareFootage:
						return 1;
					default:
						return 1;
				}
			}
			set
			{
				this._increment = value;
				if (value != -1)
				{
					// -1 only clears the override. The spinner keeps its current step until
					// ItemType is set again.
					this.UpDownIncrement = value;
				}
			}
		}


		public string Key
		{
			get
			{
				if (this.ComboBoxIsVisible && (_comboBox.SelectedIndex != -1))
				{
					// Uses the selected entry's key from the parallel list; falls back to the
					// stored key when the drop-down is hidden or has no selection.
					return _comboBoxKeyList[_comboBox.SelectedIndex];
				}
				return _key;
			}
			set { _key = value; }
		}
		


		/// <summary>
		/// Hides Control.BackColor. The colour goes to the panel, check box and labels, not to the
		/// drop-down or the spinner.
		/// </summary>
		new public System.Drawing.Color BackColor
		{
			get
			{
				return _backColor;
			}
			set
			{
				_backColor = value;
				UpdateBackColors(_backColor);
			}
		}
		/// <summary>
		/// Hides Control.ForeColor. The value is stored in _alternatingBackColor and pushed to
		/// every child control by UpdateForeColors.
		/// </summary>
		new public System.Drawing.Color ForeColor
		{
			get
			{
				return _alternatingBackColor;
			}
			set
			{
				_alternatingBackColor = value;
				UpdateForeColors(_alternatingBackColor);
			}
		}

        public bool ShowAlways {
            get;
            set;
        }

        public bool AmVisible
		{
			get { return _visible; }
			// Keeps its own copy of the flag and also sets the control's real Visible state.
			set
			{
				_visible = value;
				this.Visible = _visible;
			}
		}
  

		public int Limit
		{
			get
			{
				// The selected drop-down entry's limit wins over the field, so the same row can
				// switch limits as the selection changes.
				if (this.ComboBoxIsVisible==true && (_comboBox.SelectedIndex != -1))
				{
					return _comboBoxLimitList[_comboBox.SelectedIndex];
				}
				
				return _limit;
			}
			set
			{
				_limit = value;
				
				// A limit of 1 leaves nothing to choose, so the spinner is hidden. A later change
				// of limit does not show it again here.
				if (_limit == 1)
				{
					_upDown.Visible = false;
				}

				if ((_limit != -1) && (_limit != 0))
				{
					_upDown.MaxValue = _limit;
				}
			}
		}


		public	bool CheckBoxIsVisible
		{
			get { return _checkBox.Visible; }
			set { _checkBox.Visible = value; }
		}	
		
		public	int CheckBoxLeft
		{
			get { return _checkBox.Left; }
			set { _checkBox.Left = value; }
		}
		
		public	int CheckBoxWidth
		{
			get { return _checkBox.Width; }
			set { _checkBox.Width = value; }
		}
		
		public	bool CheckBoxChecked
		{
			get { return _checkBox.Checked; }
			set { _checkBox.Checked = value; }
		}
		
		public	string CheckBoxText
		{
			get { return _checkBox.Text; }
			set { _checkBox.Text = value; }
		}

		public	int CheckBoxTop
		{
			get { return _checkBox.Top; }
			set { _checkBox.Top = value; }
		}
		public	int CheckBoxHeight
		{
			get { return _checkBox.Height; }
			set { _checkBox.Height = value; }
		}
		public	bool ComboBoxIsVisible
		{
			get { return _comboBoxIsVisible; }
			set
			{
				_comboBoxIsVisible = value;
				_comboBox.Visible = _comboBoxIsVisible;
			}
		}

		public	bool ComboBoxIsEnabled
		{
			get { return _comboBox.Enabled; }
			set { _comboBox.Enabled = value; }
		}
		
		
		public	int ComboBoxLeft
		{
			get { return _comboBox.Left; }
			set { _comboBox.Left = value; }
		}		
		
		public	int ComboBoxWidth
		{
			get { return _comboBox.Width; }
			set { _comboBox.Width = value; }
		}
		
		public	int ComboBoxDropdownWidth
		{
			get { return _comboBox.DropDownWidth; }
			set { _comboBox.DropDownWidth = value; }
		}
		
		public	int ComboBoxItemCount
		{
			get { return _comboBox.Items.Count; }
		}

		public	int ComboBoxSelectedIndex
		{
			get { return _comboBox.SelectedIndex; }
			set { _comboBox.SelectedIndex = value; }
		}

		public	string ComboBoxText
		{
			get { return _comboBox.Text; }
			set { _comboBox.Text = value; }
		}

		public	int ComboBoxTop
		{
			get { return _comboBox.Top; }
			set { _comboBox.Top = value; }
		}
		
		public	int ComboBoxHeight
		{
			get { return _comboBox.Height; }
			set { _comboBox.Height = value; }
		}
		
		public void ClearComboBoxItems()
		{
			_comboBox.Items.Clear();
			_comboBoxKeyList.Clear();
			_comboBoxPicklistItemList.Clear();
			_comboBoxLimitList.Clear();
			_comboBoxIncrementList.Clear();
		}
		

		public	bool UpDownIsVisible
		{
			
			get { return _upDown.Visible; }
			set
			{
				// While Limit is 1, visibility requests are ignored so the spinner stays hidden.
				// Limit here may come from the selected drop-down entry.
				if (this.Limit != 1)
				{
					_upDown.Visible = value;
				}
			}
		}	
		
		public	bool UpDownIsEnabled
		{
			get { return _upDown.Enabled; }
			set { _upDown.Enabled = value; }
		}	
	
		
		public	int UpDownValue
		{
			get { return _upDown.Value; }
			set { _upDown.Value = value; }
		}	
		
		public	int UpDownLeft
		{
			get { return _upDown.Left; }
			set 
			{	_upDown.Left = value;
				// Places the percent label directly right of the spinner; for example, left 368
				// plus width 42 puts it at 410. The "sf" label shares that position.
				_lblPercentSign.Left = _upDown.Left + _upDown.Width;
				_lblSF.Left = _lblPercentSign.Left;
			}
		}
		
		public	int UpDownWidth
		{
			get { return _upDown.Width; }
			set { _upDown.Width = value; }
		}
		
		public	int UpDownIncrement
		{
			get { return _upDown.Increment; }
			set { _upDown.Increment = value; }
		}	
		
		public	int UpDownDecrement
		{
			get { return _upDown.Decrement; }
			set { _upDown.Decrement = value; }
		}	
		
		public	int UpDownMin
		{
			get { return _upDown.MinValue; }
			set { _upDown.MinValue = value; }
		}	
		
		public	int UpDownMax
		{
			get { return _upDown.MaxValue; }
			set 
			{ 
				// Negative, -1 or 0 means no limit is in force. Otherwise the maximum stays at the
				// value the Limit setter gave the spinner.
				if (_limit < 1)
				{
					_upDown.MaxValue = value;	
				} 	
			}
		}
		
		public	int UpDownMaxLength
		{
			get { return _upDown.MaxLength; }
			set { _upDown.MaxLength = value; }
		}	
		
		public	int UpDownTop
		{
			get { return _upDown.Top; }
			set { _upDown.Top = value; }
		}
		
		public	bool UpDownUseCommas
		{
			get { return _upDown.UseCommas; }
			set { _upDown.UseCommas = value; }
		}	
		
		public	int UpDownHeight
		{
			get { return _upDown.Height; }
			set { _upDown.Height = value; }
		}	
	
		
		public	bool PercentSignIsVisible
		{
			get { return _lblPercentSign.Visible; }
			set { _lblPercentSign.Visible = value; }
		}		
	
		public	int PercentSignLeft
		{
			get { return _lblPercentSign.Left; }
			set { _lblPercentSign.Left = value; }
		}	
		
		public	int PercentSignWidth
		{
			get { return _lblPercentSign.Width; }
			set { _lblPercentSign.Width = value; }
		}
		public  int PercentSignTop
		{
			get { return _lblPercentSign.Top; }
			set { _lblPercentSign.Top = value;}
		}
		public	int PercentSignHeight
		{
			get { return _lblPercentSign.Height; }
			set { _lblPercentSign.Height = value;}
		}
	

		public	bool SquareFootageIsVisible
		{
			get { return _lblSF.Visible; }
			set 
			{ 	_lblSF.Visible = value;
				// The "sf" label sits over the same area as the percent label, so it is raised
				// above it when shown.
				_lblSF.BringToFront();
			}
		}		
	
		public	int SquareFootageLeft
		{
			get { return _lblSF.Left; }
			set { _lblSF.Left = value; }
		}	
		
		public	int SquareFootageWidth
		{
			get { return _lblSF.Width; }
			set { _lblSF.Width = value; }
		}
		public  int SquareFootageTop
		{
			get { return _lblSF.Top; }
			set { _lblSF.Top = value;}
		}
		public	int SquareFootageHeight
		{
			get { return _lblSF.Height; }
			set { _lblSF.Height = value;}
		}

		public	bool AddRemoveIsVisible
		{
			get { return _addRemoveIsVisible; }
			set 
			{ 
				_addRemoveIsVisible = value;
				_lblAddRemove.Visible = _addRemoveIsVisible;
			}
		}	
		
		public	bool AddRemoveIsEnabled
		{
			get { return _lblAddRemove.Enabled; }
			set { _lblAddRemove.Enabled = value; }
		}	
	
		
		public	int AddRemoveLeft
		{
			get { return _lblAddRemove.Left; }
			set { _lblAddRemove.Left = value; }
		}	
		
		public	int AddRemoveWidth
		{
			get { return _lblAddRemove.Width; }
			set { _lblAddRemove.Width = value; }
		}	
	
		public	string AddRemoveText
		{
			get { return _lblAddRemove.Text; }
			set { _lblAddRemove.Text = value; }
		}


		public bool IsAddItem
		{
			get { return _isAddItem; }
			set { _isAddItem = value; }
		}

		public	int AddRemoveTop
		{
			get { return _lblAddRemove.Top; }
			set { _lblAddRemove.Top = value; }
		}
		
		public	int AddRemoveHeight
		{
			get { return _lblAddRemove.Height; }
			set { _lblAddRemove.Height = value; }
		}
		
		
		
		// set panel stuff
		public	int PanelLeft
		{
			get { return _panel.Left; }
			set { _panel.Left = value; }
		}	
		
		public	int PanelWidth
		{
			get { return _panel.Width; }
			set { _panel.Width = value; }
		}

		public	int PanelHeight
		{
			get { return _panel.Height; }
			set { _panel.Height = value; }
		}

		// set control stuff
		public	int ControlHeight
		{
			get { return this.Height; }
			set { this.Height = value; }
		}
	
		public	void SetComboBoxFocus()
		{
			_comboBox.Focus();
		}
		
		/// <summary>
		/// The flag is set by SetCheckBoxChecked or by callers, and is only read back through
		/// GetSpinBoxHasBeenEdited.
		/// </summary>
		public	void SetSpinBoxHasBeenEdited(bool b)
		{
			_spinBoxHasBeenEdited = b;
		}
		public	bool GetSpinBoxHasBeenEdited()
		{
			return _spinBoxHasBeenEdited;
		}
		
		/// <summary>
		/// Takes an ErrorStatus value as an int. Only Error (2) shows an icon on the spinner. None,
		/// Warning or any other number clears it by setting an empty message.
		/// </summary>
		public	void SetErrorStatus(int eStatus)
		{
			_errorStatus = eStatus;
			if (_errorStatus == (int)ErrorStatus.Error)
			{
				_ep.SetError(_upDown, Core.Data.Res.RS.INVALID_VALUE);
			}

			else
			{
				_ep.SetError(_upDown, "");
			}
		}
		
		/// <summary>
		/// Adds only to the visible list; the four parallel lists are not extended. Key, ItemType,
		/// Limit and Increment read those lists at SelectedIndex. Entries that can be selected
		/// therefore need ComboBoxAddItemKeyTypeLimitIncrement.
		/// </summary>
		public	void AddComboBoxItem(object item)
		{
			_comboBox.Items.Add(item);
			
			AdjustDropdownWidth(_comboBox, item.ToString());
		}
		
		public	object GetComboBoxItem(int index)
		{
			return _comboBox.Items[index];		
		}
		
		public	object GetComboBoxKey(int index)
		{
			return _comboBoxKeyList[index];
		}
		
		public  PicklistItemType GetComboBoxItemType(int index)
		{
			return _comboBoxPicklistItemList[index];
		}
		
		public  int GetComboBoxLimit(int index)
		{
			return _comboBoxLimitList[index];
		}
		
		public  int GetComboBoxIncrement(int index)
		{
			return _comboBoxIncrementList[index];
		}
		
		/// <summary>
		/// Removes at the first index holding the key in all four lists and in the drop-down,
		/// keeping them aligned. An unknown key does nothing.
		/// </summary>
		public	void RemoveComboBoxItem(string tag)
		{
			if (_comboBoxKeyList.Contains(tag))
			{
				int index = _comboBoxKeyList.IndexOf(tag);	
				_comboBoxKeyList.RemoveAt(index);
				_comboBoxPicklistItemList.RemoveAt(index);
				_comboBoxLimitList.RemoveAt(index);
				_comboBoxIncrementList.RemoveAt(index);
				_comboBox.Items.RemoveAt(index);
			}
		}
		
		public	int GetComboBoxItemCount()
		{
			return _comboBox.Items.Count;
		}
		
		/// <summary>
		/// Inserts only into the drop-down, so later items shift against the parallel lists.
		/// </summary>
		public	void InsertComboBoxItem(int index, object item)
		{
			_comboBox.Items.Insert(index, item);
		}
		
		public	void UpdateBackColors(System.Drawing.Color c)
		{
			_panel.BackColor = c;
			_checkBox.BackColor = c;
			_lblPercentSign.BackColor = c;
			_lblSF.BackColor = c;
			_lblAddRemove.BackColor = c;
		}
		
		public	void UpdateForeColors(System.Drawing.Color c)
		{
			_panel.ForeColor = c;
			_checkBox.ForeColor = c;
			_comboBox.ForeColor = c;
            _upDown.ForeColor = c;
			_lblPercentSign.ForeColor = c;
			_lblSF.ForeColor = c;
			_lblAddRemove.ForeColor = c;
		}
		
		public	void ComboBoxAddItem(object item)
		{
			_comboBox.Items.Add(item);
			
			AdjustDropdownWidth(_comboBox, item.ToString());
		}

        /// <summary>
        /// Width rules depend on the item count relative to MaxDropDownItems (10 here). Up to 10
        /// items, _greatestWidth tracks the widest text. The 11th item is the first to bring in a
        /// scroll bar, so the stored widest width grows by 20 and the new item's width gets 20 too.
        /// Past 11, each measured width just gets 20 added. Empty text changes nothing.
        /// </summary>
        private void AdjustDropdownWidth(ComboBox cb, string text) {
            if (text.Length > 0) {
                int w = TextRenderer.MeasureText(text, cb.Font).Width;
                if (cb.Items.Count == (cb.MaxDropDownItems + 1)) // adding one more item to the dropdown screws it up because of the scroll bar
                {
                    if ((_greatestWidth + SCROLL_BAR_ADJUST) > cb.Width) {
                        _greatestWidth += SCROLL_BAR_ADJUST;
                        cb.DropDownWidth = _greatestWidth;
                    }
                    w += SCROLL_BAR_ADJUST;
                }
                else if (cb.Items.Count > (cb.MaxDropDownItems + 1)) // just keep adjusting for the scroll bar
                {
                    w += SCROLL_BAR_ADJUST;
                }
                else if (w > _greatestWidth) // this keeps track of the greatest width for when the scrollbar is turned off because we changed the data in the dropdown
                {
                    _greatestWidth = w;
                }

                // Applies only when the new width is at least the widest seen and wider than both
                // the box and the current drop-down. For example, with the box at 152, text
                // measuring 170 sets DropDownWidth to 170.
                if (w >= _greatestWidth && w > cb.Width && w > cb.DropDownWidth) {
                    cb.DropDownWidth = w;
                    _greatestWidth = w;
                }
            }
        }
		
		public	void ComboBoxAddItemKeyTypeLimitIncrement(string item, string key, PicklistItemType itemType, int limit, int increment)
		{
			_comboBox.Items.Add(item);
			this.AdjustDropdownWidth(_comboBox, item);
			_comboBoxKeyList.Add(key);
			_comboBoxPicklistItemList.Add(itemType);
			_comboBoxLimitList.Add(limit);
			// An increment of -1 asks for a default: 5 for Percent, or for Default while IsPercent
			// is true; 1 otherwise. The result is stored now, so later IsPercent changes do not
			// alter it.
			if (increment != -1)
			{
				_comboBoxIncrementList.Add(increment);
			}
			else
			{
				switch (itemType)
				{
					case PicklistItemType.Default:
						if (this.IsPercent == true)
						{
							increment = 5;
						}
                        else if (this.IsSquareFootage == true) {
                            increment = 1;
                        }
						else
						{
							increment = 1;
						}
						break;
					case PicklistItemType.Percent:
						increment = 5;
						break;
					default:
						increment = 1;
						break;
				}

				_comboBoxIncrementList.Add(increment);

			}
		}
		
		/// <summary>
		/// The key is not used; the current spinner value is returned whatever is passed.
		/// </summary>
		public	int GetValueByComboBoxKey(string key)
		{
			return UpDownValue;
		}
		
		public	void ComboBoxInsertItem(int index, object item)
		{
			_comboBox.Items.Insert(index, item);
		}
		
		private void _lblAddRemove_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			OnAddRemoveClicked();
		}

		private	void _checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			OnCheckBoxCheckedChanged();
		}

		private void _comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			OnComboBoxSelectedIndexChanged();
		}

		private void OnSpinnerValueChanged(object sender, System.EventArgs e)
		{
			OnNumericUpDownValueChanged();
		}
		
        private void OnComboBoxItemSelected(object sender, EventArgs e)
        {
            // Ticks the check box when the selection differs from the one remembered here, or
            // after the drop-down has been clicked. Ticking it in turn raises
            // CheckBoxCheckedChanged.
            if ((_comboBox.SelectedIndex != _oldSelectedIndex) || _comboBoxClicked)
            {
                _oldSelectedIndex = _comboBox.SelectedIndex;
                _checkBox.Checked = true;
            }

            // Moves focus to this row after a selection.
            this.Select();
        }

        private void OnComboBoxClicked(object sender, EventArgs e)
        {
            _comboBoxClicked = true;
        }

        public void SetCheckBoxChecked()
		{
			{
				// A value left at the spinner minimum counts as unedited and unchecks the row. Any
				// other value marks it edited and checks it.
				if ( this._upDown.Value != this._upDown.MinValue )
				{
					this.SetSpinBoxHasBeenEdited(true);
					_checkBox.Checked = true;
				}
				else
				{
					this.SetSpinBoxHasBeenEdited(false);
					_checkBox.Checked = false;
				}
			}
		}
		
		
		protected	virtual void OnAddRemoveClicked()
		{
			if (AddRemoveClicked != null)
			{
				AddRemoveClicked(this, new EventArgs());
			}
		}

		protected	virtual void OnCheckBoxCheckedChanged()
		{
			if (CheckBoxCheckedChanged != null)
			{
				CheckBoxCheckedChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Raises ComboBoxSelectedIndexChanged without a real selection change, so the check box
		/// logic in OnComboBoxItemSelected does not run.
		/// </summary>
		public void ForceComboBoxSelectedIndexChanged()
		{
			OnComboBoxSelectedIndexChanged();
		}

		/// <summary>
		/// SelectedIndexChanged is handled twice. The designer hookup calling this method is
		/// registered first, so this event fires before OnComboBoxItemSelected ticks the check box.
		/// </summary>
		protected	virtual void OnComboBoxSelectedIndexChanged()
		{
			if (ComboBoxSelectedIndexChanged != null)
			{
				ComboBoxSelectedIndexChanged(this, new EventArgs());
			}
		} 

		protected	virtual void OnNumericUpDownValueChanged()
		{
			if (NumericUpDownValueChanged != null)
			{
				NumericUpDownValueChanged(this, new EventArgs());
			}
		}

        protected virtual void OnSpinner2MouseUp(object sender, EventArgs e)
        {
            this.SetCheckBoxChecked();
        }

        protected virtual void OnSpinnerMouseDown(object sender, EventArgs e)
        {
            this.SetCheckBoxChecked();
        }

        protected virtual void OnSpinnerKeyUp(object sender, EventArgs e)
        {
            this.SetCheckBoxChecked();
        }

        /// <summary>
        /// Each child's GotFocus is passed on as this row's own GotFocus, so listeners on the row
        /// see focus entering any of its parts.
        /// </summary>
        private void MyCheckBoxGotFocus(object sender, EventArgs e) {
            this.OnGotFocus(e);
        }
        private void MyComboBoxGotFocus(object sender, EventArgs e) {
            this.OnGotFocus(e);
        }
        private void MyUpDownGotFocus(object sender, EventArgs e) {
            this.OnGotFocus(e);
        }
        private void MyAddRemoveGotFocus(object sender, EventArgs e) {
            this.OnGotFocus(e);
        }
    }// end of PicklistItem
}//end of namespace
