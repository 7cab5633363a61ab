using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Core.Data.Res;
using Core.MP.Model;
using Core.Sys;
using Core.UI.Extended;
using Core.UI.WinForms;

namespace Core.UI.WinForms
{
	#region SmartListColumn
	/// <summary>
	/// Smartlist column definition
	/// </summary>
	[ToolboxItem(false), TypeConverter(typeof(ExpandableObjectConverter))]
	public class SmartListColumn : Component
	{
		protected string _fieldName;
		protected string _displayName;
		private string _formatString;
		protected int _width;
		protected bool _unique;
		protected DataType _type;
		protected ColumnStyleEnum[] _columnStyles;
		protected bool _noneStandard;
		protected bool _cannotHide;
		/// <summary>
		/// Shared empty array used as the default styles, so ColumnStyles is never null unless a
		/// caller passes null.
		/// </summary>
		private static ColumnStyleEnum[] _defColumnStyles = new ColumnStyleEnum[0];

		#region SmartListColumn()
		/// <summary>
		/// Initialize SmartListColumn() object 
		/// </summary>
		/// <param name="fieldName">field name</param>
		/// <param name="displayName">display name</param>
		/// <param name="width">column width</param>
		/// <param name="type">data type of the column</param>
		/// <param name="unique">true if the column contains unique values</param>
		/// <param name="columnStyles">column styles</param>
		/// <param name="formatString">string used internally for formatting</param>
		/// <param name="noneStandard">this column is not standard</param>
		public SmartListColumn(string fieldName, string displayName, int width, DataType type, bool unique, ColumnStyleEnum[] columnStyles, string formatString, bool noneStandard)
		{
			// Full constructor; the overloads below leave fields they do not take at their
			// defaults: false for Unique, NoneStandard and CannotHide, and the default DataType
			// unless String is set.
			_fieldName = fieldName;
			_displayName = displayName;
			_width = width;
			_type = type;
			_unique = unique;
			_columnStyles = columnStyles;
			_formatString = formatString;
			_noneStandard = noneStandard;
		}

		/// <summary>
		/// Initialize SmartListColumn() object 
		/// </summary>
		/// <param name="fieldName">field name</param>
		/// <param name="displayName">display name</param>
		/// <param name="width">column width</param>
		/// <param name="type">data type of the column</param>
		/// <param name="unique">true if the column contains unique values</param>
		/// <param name="columnStyles">column styles</param>
		/// <param name="formatString">string used internally for formatting</param>
		public SmartListColumn(string fieldName, string displayName, int width, DataType type, bool unique, ColumnStyleEnum[] columnStyles, string formatString)
		{
			_fieldName = fieldName;
			_displayName = displayName;
			_width = width;
			_type = type;
			_unique = unique;
			_columnStyles = columnStyles;
			_formatString = formatString;
		}

		/// <summary>
		/// Initialize SmartListColumn() object 
		/// </summary>
		/// <param name="fieldName">field name</param>
		/// <param name="displayName">display name</param>
		/// <param name="width">column width</param>
		/// <param name="type">data type of the column</param>
		/// <param name="unique">true if the column contains unique values</param>
		/// <param name="columnStyles">column styles</param>
		public SmartListColumn(string fieldName, string displayName, int width, DataType type, bool unique, params ColumnStyleEnum[] columnStyles)
		{
			// ColumnStyles is stored as given, so a null array here stays null.
			_fieldName = fieldName;
			_displayName = displayName;
			_width = width;
			_type = type;
			_unique = unique;
			_columnStyles = columnStyles;
			_formatString = "";
		}

		/// <summary>
		/// Initialize SmartListColumn() object 
		/// </summary>
		/// <param name="fieldName">field name</param>
		/// <param name="displayName">display name</param>
		/// <param name="width">column width</param>
		/// <param name="type">data type of the column</param>
		/// <param name="unique">true if the column contains unique values</param>
		public SmartListColumn(string fieldName, string displayName, int width, DataType type, bool unique)
		{
			_fieldName = fieldName;
			_displayName = displayName;
			_width = width;
			_type = type;
			_unique = unique;
			_formatString = "";
			_columnStyles = _defColumnStyles;
		}

		/// <summary>
		/// Initialize SmartListColumn() object 
		/// </summary>
		/// <param name="fieldName">field name</param>
		/// <param name="displayName">display name</param>
		/// <param name="width">column width</param>
		/// <param name="type">data type of the column</param>
		public SmartListColumn(string fieldName, string displayName, int width, DataType type)
		{
			_fieldName = fieldName;
			_displayName = displayName;
			_width = width;
			_type = type;
			_formatString = "";
			_columnStyles = _defColumnStyles;
		}

		/// <summary>
		/// Initialize SmartListColumn() object 
		/// </summary>
		/// <param name="fieldName">field name</param>
		/// <param name="displayName">display name</param>
		/// <param name="width">column width</param>
		/// <param name="unique">true if the column contains unique values</param>
		public SmartListColumn(string fieldName, string displayName, int width, bool unique)
		{
			_fieldName = fieldName;
			_displayName = displayName;
			_width = width;
			_unique = unique;
			_formatString = "";
			_type = DataType.String;
			_columnStyles = _defColumnStyles;
		}

		/// <summary>
		/// Initialize SmartListColumn() object 
		/// </summary>
		/// <param name="fieldName">field name</param>
		/// <param name="displayName">display name</param>
		/// <param name="width">column width</param>
		public SmartListColumn(string fieldName, string displayName, int width)
		{
			_fieldName = fieldName;
			_displayName = displayName;
			_width = width;
			_formatString = "";
			_type = DataType.String;
			_columnStyles = _defColumnStyles;
		}

		/// <summary>
		/// Initialize SmartListColumn() object 
		/// </summary>
		/// <param name="displayName">display name</param>
		/// <param name="width">column width</param>
		/// <param name="type">data type of the column</param>
		/// <param name="unique">true if the column contains unique values</param>
		/// <param name="columnStyles">column styles</param>
		/// <param name="formatString">string used internally for formatting</param>
		public SmartListColumn(string displayName, int width, DataType type, bool unique, ColumnStyleEnum[] columnStyles, string formatString)
		{
			// Overloads without a field name set FieldName to an empty string rather than null.
			_displayName = displayName;
			_width = width;
			_type = type;
			_unique = unique;
			_columnStyles = columnStyles;
			_formatString = formatString;
			_fieldName = "";
		}

		/// <summary>
		/// Initialize SmartListColumn() object 
		/// </summary>
		/// <param name="displayName">display name</param>
		/// <param name="width">column width</param>
		/// <param name="type">data type of the column</param>
		/// <param name="unique">true if the column contains unique values</param>
		/// <param name="columnStyles">column styles</param>
		public SmartListColumn(string displayName, int width, DataType type, bool unique, ColumnStyleEnum[] columnStyles)
		{
			_displayName = displayName;
			_width = width;
			_type = type;
			_unique = unique;
			_columnStyles = columnStyles;
			_fieldName = "";
			_formatString = "";
		}

		/// <summary>
		/// Initialize SmartListColumn() object 
		/// </summary>
		/// <param name="displayName">display name</param>
		/// <param name="width">column width</param>
		/// <param name="type">data type of the column</param>
		/// <param name="unique">true if the column contains unique values</param>
		public SmartListColumn(string displayName, int width, DataType type, bool unique)
		{
			_displayName = displayName;
			_width = width;
			_type = type;
			_unique = unique;
			_fieldName = "";
			_formatString = "";
			_columnStyles = _defColumnStyles;
		}

		/// <summary>
		/// Initialize SmartListColumn() object 
		/// </summary>
		/// <param name="displayName">display name</param>
		/// <param name="width">column width</param>
		/// <param name="type">data type of the column</param>
		public SmartListColumn(string displayName, int width, DataType type)
		{
			_displayName = displayName;
			_width = width;
			_type = type;
			_fieldName = "";
			_formatString = "";
			_columnStyles = _defColumnStyles;
		}

		/// <summary>
		/// Initialize SmartListColumn() object 
		/// </summary>
		/// <param name="displayName">display name</param>
		/// <param name="width">column width</param>
		/// <param name="unique">true if the column contains unique values</param>
		public SmartListColumn(string displayName, int width, bool unique)
		{
			_displayName = displayName;
			_width = width;
			_unique = unique;
			_fieldName = "";
			_formatString = "";
			_type = DataType.String;
			_columnStyles = _defColumnStyles;
		}

		/// <summary>
		/// Initialize SmartListColumn() object 
		/// </summary>
		/// <param name="displayName">display name</param>
		/// <param name="width">column width</param>
		public SmartListColumn(string displayName, int width)
		{
			_displayName = displayName;
			_width = width;
			_fieldName = "";
			_formatString = "";
			_type = DataType.String;
			_columnStyles = _defColumnStyles;
		}

		/// <summary>
		/// Initialize SmartListColumn() object 
		/// </summary>
		public SmartListColumn()
		{
			// Parameterless form for the designer: empty names and format, width 100, String type.
			_fieldName = "";
			_displayName = "";
			_formatString = "";
			_width = 100;
			_type = DataType.String;
			_columnStyles = _defColumnStyles;
		}
		#endregion

		/// <summary>
		/// field name
		/// </summary>
		public string FieldName
		{
			get
			{
				return _fieldName;
			}
			set
			{
				_fieldName = value;
			}
		}

		/// <summary>
		/// display name
		/// </summary>
		public string DisplayName
		{
			get
			{
				return _displayName;
			}
			set
			{
				_displayName = value;
			}
		}

		/// <summary>
		/// string used internally for formatting
		/// </summary>
		public string FormatString
		{
			get
			{
				return _formatString;
			}
			set
			{
				_formatString = value;
			}
		}

		/// <summary>
		/// column width
		/// </summary>
		public int Width
		{
			get
			{
				return _width;
			}
			set
			{
				_width = value;
			}
		}

		/// <summary>
		/// true if the column contains unique values
		/// </summary>
		public bool Unique
		{
			get
			{
				return _unique;
			}
			set
			{
				_unique = value;
			}
		}

		/// <summary>
		/// data type of the column
		/// </summary>
		public DataType Type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}

		/// <summary>
		/// column styles
		/// </summary>
		public ColumnStyleEnum[] ColumnStyles
		{
			get
			{
				return _columnStyles;
			}
			set
			{
				_columnStyles = value;
			}
		}

		protected Color _borderColor = Color.DarkGray;
		public Color ColumnBorderColor
		{
			get
			{
				return _borderColor;
			}
			set
			{
				_borderColor = value;
			}
		}

		/// <summary>
		/// not standard
		/// </summary>
		public bool NoneStandard
		{
			get
			{
				return _noneStandard;
			}
			set
			{
				_noneStandard = value;
			}
		}

		/// <summary>
		/// cannot hide
		/// </summary>
		public bool CannotHide
		{
			get
			{
				return _cannotHide;
			}
			set
			{
				_cannotHide = value;
			}
		}
	}
	#endregion
	/// <summary>
	/// SmartListControl2 able to act as display only, one SmartList or multiple SmartList using a combobox to switch between them.  
	/// Use this version if you want to place a group of SmartLists into a parent control.  
	/// </summary>
	public class SmartListControl2 : XactUserControl
	{
		#region private variables
		/// <summary>
		/// The three lists are parallel: index i of values, names and SmartLists describes the same
		/// entry, and the combo box index is that same i.
		/// </summary>
		protected List<int> _valueArray = new List<int>();
		protected List<string> _nameArray = new List<string>();
		protected List<SmartList3> _smartListArray = new List<SmartList3>();
		protected SmartList3 _currentSmartList;
		private DataTable _comboBoxTable;
		/// <summary>
		/// True until the first focus tick after dialog load, so mnemonic keys are ignored while
		/// the dialog is still appearing.
		/// </summary>
		private bool _ignoreKeys = true;
		#endregion

		public SmartList3 CurrentSmartList
		{
			get { return _currentSmartList; }
			set { _currentSmartList = value; }
		}

		public List<SmartList3> SmartListArray
		{
			get { return _smartListArray; }
			set { _smartListArray = value; }
		}

		public List<int> ValueArray
		{
			get { return _valueArray; }
			set { _valueArray = value; }
		}

		public List<string> NameArray
		{
			get { return _nameArray; }
			set { _nameArray = value; }
		}

		public DataTable ComboBoxTable
		{
			get { return _comboBoxTable; }
			set { _comboBoxTable = value; }
		}


		#region GetSelectedRows(), SelectedRowsCount
		/// <summary>
		/// Get the list of selected DataRows
		/// </summary>
		/// <returns></returns>
		public DataRow[] GetSelectedRows()
		{
			return GetSelectedRows(false);
		}

		[Browsable(false)]
		public DataRow[] GetSelectedRows(bool forDeletion)
		{
			if (_currentSmartList != null)
			{
				return _currentSmartList.GetSelectedRows(forDeletion);
			}

			return new DataRow[0];
		}

		/// <summary>
		/// The count of grids that have a value set to true in the check box column.
		/// </summary>
		[Browsable(false)]
		public int SelectedRowsCount
		{
			get
			{
				if (_currentSmartList != null)
				{
					return _currentSmartList.SelectedRowsCount;
				}
				return 0;
			}
		}
		#endregion

		#region SmartListControl2()
		/// <summary>
		/// Base constructor.
		/// </summary>
		public SmartListControl2()
		{
			InitializeComponent();
		}
		#endregion
		#region Dispose()
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// free other disposable objects
				DisposeSLs();
			}
			// release unmanaged memory - none
			base.Dispose(disposing);
		}
		#endregion

		#region Add()
		/// <summary>
		/// Add a new SmartList to the list
		/// </summary>
		/// <param name="name">Name (label) on the SmartList tab</param>
		/// <param name="smartList">SmartList</param>
		public void Add(SmartList3 smartList, int value1, string name)
		{
			// Every list after the first starts disabled; the first stays enabled because it is
			// the default current list. A null SmartList still takes a slot so the parallel lists
			// stay aligned.
			if (_valueArray.Count > 0 && smartList != null)
			{
				smartList.Enabled = false;  // Prevent premature instantiation
			}
			_valueArray.Add(value1);
			_nameArray.Add(name);
			_smartListArray.Add(smartList);
		}
		#endregion
		#region AttachToExistingSlot()
		/// <summary>
		/// Attach a temporary SL to an existing slot
		/// </summary>
		/// <param name="smartList">the SL object to be attached</param>
		/// <param name="pos">pos of the existing slot</param>
		public void AttachToExistingSlot(SmartList3 smartList, int pos)
		{
			// Replaces the slot in place so its value and name still match; the old SmartList is
			// neither disposed nor removed from Controls here.
			_smartListArray.RemoveAt(pos);
			_smartListArray.Insert(pos, smartList);
			SetSmartListState(smartList, true, pos);
			Controls.Add(smartList);
		}
		#endregion

		public void ClearSLs()
		{
			// Clears values and names before disposing; DisposeSLs walks only the SmartList list,
			// which is cleared afterwards.
			_valueArray.Clear();
			_nameArray.Clear();
			DisposeSLs();
			_smartListArray.Clear();
		}

		#region DisposeSL()
		private void DisposeSLs()
		{
			// The current list is dropped first so nothing holds a disposed SmartList.
			_currentSmartList = null;
			foreach (SmartList3 smartList in _smartListArray)
			{
				if (smartList != null)
				{
					// Handlers are detached before Dispose so a disposed list cannot call back
					// into this control.
					smartList.ComboBoxSelectedIndexChanged -= smartList_ComboBoxSelectedIndexChanged;
					smartList.GridDefaultsRestored -= smartList_GridDefaultsRestored;
					if (Controls.Contains(smartList))
					{
						Controls.Remove(smartList);
					}
					smartList.Dispose();
				}
			}
		}
		#endregion
		#region InitForm()
		/// <summary>
		/// Finish setting up before showing the form
		/// </summary>
		public bool InitForm()
		{
			return InitForm(0);
		}
		/// <summary>
		/// Returns false only when no lists were added; in that case the current list stays null.
		/// </summary>
		public bool InitForm(int initialSmartList)
		{
			// Create a temporary combo box so we don't have to use the combo box on the smartlist
			CreateComboboxTable();

			// if only one item, don't show a combobox.
			if (_nameArray.Count == 1)
			{
				// With one list, initialSmartList is passed on as the combo index but the first
				// list is always used, and the combo box is hidden.
				_currentSmartList = _smartListArray[0];

				SuspendLayout();

				SetSmartListState(_currentSmartList, false, initialSmartList);

				Controls.Add(_currentSmartList);
				_currentSmartList.BringToFront();

				_currentSmartList.Enabled = true;
				ResumeLayout();

				StartTimerToMakeCurrentVisible();
				
				return true;
			}
			if (_nameArray.Count > 1)
			{
				// An out-of-range start index falls back to the first list. A negative index is
				// not checked and would throw.
				if (initialSmartList >= _nameArray.Count)
				{
					initialSmartList = 0;
				}

				SuspendLayout();
				_currentSmartList = _smartListArray[initialSmartList];
				// Read before SetSmartListState, which sets NoAutoCombo on every list in multi
				// mode. Read afterwards, the flag would always be on and auto add would never
				// fire.
				bool forceComboRefresh =
					_currentSmartList.IsEmptyList() &&
					SysMath.IsFlagOff((ulong)(long)_currentSmartList.Flags, (ulong)SmartListModel.SLFlags.NoAutoCombo);
				for (int i = 0; i < _nameArray.Count; i++)
				{
					SmartList3 smartList = _smartListArray[i];
					if (smartList != null)
					{
						SetSmartListState(smartList, true, i);

						// Disabled while being added so only the current list is active; the
						// others are enabled on demand in the combo handler.
						smartList.Enabled = false; // Forcing instantiation here, just before I would do that anyway
						Controls.Add(smartList);
					}
				}

				// Set after the loop because each SetSmartListState call also sets this index.
				_currentSmartList.ComboBoxSelectedIndex = initialSmartList;
				_currentSmartList.BringToFront();

				_currentSmartList.Enabled = true;

				if (forceComboRefresh)
				{
					// A one-millisecond timer defers AutoAdd to the message loop, after layout, so
					// the form is shown before the add dialog opens.
					Timer autoAddTimer = new Timer {Interval = 1};
					autoAddTimer.Tick += autoAddTimer_Tick;
					autoAddTimer.Start();
				}

				ResumeLayout();
				StartTimerToMakeCurrentVisible();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Deferred with a timer because the grid cannot scroll to the focused row until it has
		/// been laid out.
		/// </summary>
		private void StartTimerToMakeCurrentVisible()
		{
			Timer focusTimer = new Timer
			{
				Interval = 1
			};
			focusTimer.Tick += MakeCurrentVisible_Tick;
			focusTimer.Start();
		}
		#endregion InitForm() 

		#region CreateComboboxTable()
		private void CreateComboboxTable()
		{
			_comboBoxTable = new DataTable("ComboBoxTable");
			DataColumnCollection cols = _comboBoxTable.Columns;
			cols.AddRange(new[] { new DataColumn("value", typeof(int)), new DataColumn("name", typeof(string)) });

			for (int i = 0; i < _nameArray.Count; i++)
			{
				DataRow r = _comboBoxTable.NewRow();
				r[0] = _valueArray[i];
				r[1] = _nameArray[i];
				_comboBoxTable.Rows.Add(r);
			}
		}
		#endregion

		#region SetSmartListState()
		/// <summary>
		/// mult selects combo mode; initialSmartList becomes the combo index only in that mode.
		/// Each call adds another GridDefaultsRestored handler, so calling twice for one list
		/// resets settings twice.
		/// </summary>
		public void SetSmartListState(SmartList3 smartList, bool mult, int initialSmartList)
		{
			// Update combobox to reflect mode.
			smartList.ComboBoxDataSource = _comboBoxTable;
			smartList.ComboBoxValueMember = "value";
			smartList.ComboBoxDisplayMember = "name";
			// Keeps a 9-pixel margin on each side and 11 at the top, with 12 at the bottom. For
			// the default 548x328 client this gives 530x305.
			smartList.Location = new System.Drawing.Point(9, 11);
			smartList.SmartSize = new System.Drawing.Size(ClientSize.Width - 18, ClientSize.Height - 23);
			if (smartList.Dock == DockStyle.None)
			{
				smartList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			}
			smartList.GridDefaultsRestored += smartList_GridDefaultsRestored;
			if (mult)
			{
				// In multi mode the list's own automatic combo handling is switched off; this
				// control handles switching.
				smartList.Flags |= SmartListModel.SLFlags.NoAutoCombo;
				smartList.ComboBoxVisible = true;
				smartList.ComboBoxSelectedIndex = initialSmartList;
				// Hooking up event after SelectedIndex has been set.
				smartList.ComboBoxSelectedIndexChanged += smartList_ComboBoxSelectedIndexChanged;
			}
			else
			{
				smartList.ComboBoxVisible = false;

			}
		}
		#endregion

		#region RefreshSL()
		/// <summary>
		/// Update grid data
		/// </summary>
		public void RefreshSL()
		{
			if (_currentSmartList != null)
			{
				_currentSmartList.RefreshSL();
			}
		}
		#endregion

		#region ResetToDefaultSettings()
		/// <summary>
		/// Reset to SmartList controls to original settings
		/// </summary>
		public void ResetToDefaultSettings()
		{
			foreach (SmartList3 smartList in _smartListArray)
			{
				if (smartList != null)
				{
					smartList.ResetToDefaultSettings();
				}
			}
		}
		#endregion

		#region Events
		private void smartList_ComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// Matches the combo value against the value list, not the combo index. If values
			// repeat, the last match wins, but each match is enabled and brought to front.
			if (_nameArray != null) 
			{
				object id = ((ComboBox)sender).SelectedValue;
				SuspendLayout();

				for (int i = 0; i < _valueArray.Count; i++)
				{
					if (_valueArray[i].Equals(id))
					{
						_currentSmartList = _smartListArray[i];
						_currentSmartList.Enabled = true; // Instantiate only when needed.
						_currentSmartList.ComboBoxSelectedIndex = i;
						_currentSmartList.BringToFront();
						
					}
					else if (_smartListArray[i] != null)
						_smartListArray[i].Enabled = false;

				}
				ResumeLayout();
			}
			// Focuses the grid first and then the search field, so typing goes to the search box
			// of the list now shown.
			if (_currentSmartList != null)
			{
				SelectionGrid grid = _currentSmartList.Grid;
				grid.GridControl.Focus();
				grid.SearchField.Focus();
			}
		}
		/// <summary>
		/// A timer used to call AutoAdd. This is put in place so that the form is visible, then the add takes 
		/// place if nothing is found.
		/// </summary>
		private void autoAddTimer_Tick(object sender, EventArgs e)
		{
			// Each timer fires only once: it unsubscribes and disposes on the first tick.
			Timer timer = sender as Timer;
			timer.Tick -= autoAddTimer_Tick;
			timer.Dispose();

			if (_currentSmartList != null && _currentSmartList.CanAdd())
			{
				_currentSmartList.AutoAdd();
			}
		}
		private void MakeCurrentVisible_Tick(object sender, EventArgs e)
		{
			Timer timer = sender as Timer;
			timer.Tick -= MakeCurrentVisible_Tick;
			timer.Dispose();

			if (_currentSmartList != null)
			{
				SelectionGrid grid = _currentSmartList.Grid;
				grid.GridView.MakeRowVisible(grid.GridView.FocusedRowHandle, false);
			}
		}

		/// <summary>
		/// If the "None" item text is not set, it is built from the dialog title (or a generic text for other cultures)
		/// </summary>
		/// <param name="dialogsTitle"></param>
		public void OnSmartListDialogLoad(string dialogsTitle)
		{
			// Builds the "None" text only when the list has none. For en-US this is the prefix
			// plus the title with "SmartList"/"Smartlist" removed; a title "Customer SmartList"
			// gives the prefix plus "Customer ". Other cultures get a generic text.
			if (_currentSmartList != null && _currentSmartList.NoneItemText.Length == 0)
			{
				const string replaceString = "SmartList";
				if (Cultures.IsEnglishUS)
				{
					string preStuffed = dialogsTitle.Replace(replaceString, "");
					preStuffed = preStuffed.Replace("Smartlist", "");
					_currentSmartList.NoneItemText = RS.NONE_PREFIX + " " + preStuffed;
				}
				else
				{
					_currentSmartList.NoneItemText = RS.SL_NO_SELECTION;
				}
			}

			Timer focusTimer = new Timer
			{
				Interval = 1
			};
			focusTimer.Tick += focusTimer_Tick;
			focusTimer.Start();
		}

		private void focusTimer_Tick(object sender, EventArgs e)
		{
			Timer autoAddTimer = sender as Timer;
			autoAddTimer.Tick -= focusTimer_Tick;
			autoAddTimer.Dispose();
			if (_currentSmartList != null)
			{
				_currentSmartList.Grid.SearchField.Focus();
			}

			// Mnemonics are enabled only from here on, after focus has reached the search field.
			_ignoreKeys = false;
		}

		private void smartList_GridDefaultsRestored(object sender, EventArgs e)
		{
			ResetToDefaultSettings();
		}
		#endregion

		protected override bool ProcessMnemonic(char charCode)
		{
			// Returning false reports the key as unhandled, so no mnemonic fires during startup.
			if (_ignoreKeys)
			{
				return false;
			}
			return base.ProcessMnemonic(charCode);
		}

		#region InitializeComponent() (generated)
		void InitializeComponent()
		{
			SuspendLayout();
			// 
			// SmartListControl2
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Name = "SmartListControl2";
			Size = new System.Drawing.Size(548, 328);
			ResumeLayout(false);
		}
		#endregion
	}
}
